using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppTools;
using Alrizo.Baza.Tabele;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    [Collection("OknaProgramu")]
    public class SlownikDodawanieTests
    {
        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        [Fact]
        public void SlownikMaszynDodajeNowaMaszyneZOknaEdycji()
        {
            MyMsgBox.CzyWyswietlac = false;
            var warstwa = Session.DefaultSession.DataLayer;
            var istniejaca = "M" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            var nowa = "N" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var uow = new UnitOfWork(warstwa))
            {
                new XpoMaszyny(uow) { Symbol = istniejaca, Nazwa = "Tokarka", Opis = "" };
                uow.CommitChanges();
            }

            // the windows run on a UI thread of their own (see WatekOkien)
            Desktop.WatekOkien.Uruchom(() =>
            {
                using (var okno = new SlowMaszyny(null, false, new Session(warstwa)))
                {
                    okno.Show();
                    var widok = pole<GridView>(okno, "gridView");
                    var przed = widok.RowCount;

                    // the add button adds a row through the grid and opens the edit dialog for it
                    // the dialog is filled only once it is up and can take the click; a step that did not take is
                    // tried again on the next tick, and after a minute the dialog is left so that the test fails
                    var czas = System.Diagnostics.Stopwatch.StartNew();
                    var timer = new Timer { Interval = 50 };
                    timer.Tick += (s, e) =>
                    {
                        var edycja = Application.OpenForms.OfType<EditMaszyny>().FirstOrDefault(f => f.Modal && f.Visible);
                        if (edycja == null) return;
                        if (czas.Elapsed.TotalSeconds > 60) { timer.Stop(); edycja.Close(); return; }
                        var zapisz = pole<SimpleButton>(edycja, "btnZapisz");
                        if (!zapisz.CanSelect) return;
                        pole<TextEdit>(edycja, "textEditSymbol").Text = nowa;
                        pole<TextEdit>(edycja, "textEditNazwa").Text = "Szlifierka";
                        pole<TextEdit>(edycja, "textEditKoszt").EditValue = 7m;
                        if (pole<TextEdit>(edycja, "textEditSymbol").Text != nowa || pole<TextEdit>(edycja, "textEditNazwa").Text != "Szlifierka") return;
                        zapisz.PerformClick();
                        if (edycja.DialogResult == DialogResult.OK) timer.Stop();
                    };
                    timer.Start();
                    pole<SimpleButton>(okno, "cmdAdd").PerformClick();

                    Assert.Equal(przed + 1, widok.RowCount);
                    okno.Close();
                }
            });

            using (var sesja = new Session(warstwa))
            {
                var maszyny = new XPCollection<XpoMaszyny>(sesja).ToList();
                Assert.Equal("Szlifierka", maszyny.Single(m => m.Symbol == nowa).Nazwa);
                Assert.Equal("Tokarka", maszyny.Single(m => m.Symbol == istniejaca).Nazwa);
            }
        }
    }
}
