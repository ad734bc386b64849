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
    public class SlownikiTests
    {
        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        [Fact]
        public void SlownikMaszynPokazujeZapisaneIZapisujePoprawkeZOknaEdycji()
        {
            MyMsgBox.CzyWyswietlac = false;
            // the program's data layer (the XPO replacement keeps it in memory)
            var warstwa = Session.DefaultSession.DataLayer;
            var symbol = "M" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var uow = new UnitOfWork(warstwa))
            {
                new XpoMaszyny(uow) { Symbol = symbol, Nazwa = "Tokarka", Opis = "" };
                uow.CommitChanges();
            }

            // as the main menu opens it: a dictionary window (not a picker) with its own session
            // the windows run on a UI thread of their own (see WatekOkien)
            Desktop.WatekOkien.Uruchom(() =>
            {
                using (var okno = new SlowMaszyny(null, false, new Session(warstwa)))
                {
                    okno.Show();
                    var widok = pole<GridView>(okno, "gridView");
                    var przed = widok.RowCount;
                    Assert.Contains(Enumerable.Range(0, przed), w => ((XpoMaszyny)widok.GetRow(w)).Symbol == symbol);

                    // the edit button opens the machine edit dialog for the focused row; it is changed and saved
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
                        pole<TextEdit>(edycja, "textEditNazwa").Text = "Frezarka";
                        pole<TextEdit>(edycja, "textEditKoszt").EditValue = 12.5m;
                        if (pole<TextEdit>(edycja, "textEditNazwa").Text != "Frezarka") return;
                        zapisz.PerformClick();
                        if (edycja.DialogResult == DialogResult.OK) timer.Stop();
                    };
                    timer.Start();
                    widok.FocusedRowHandle = Enumerable.Range(0, przed).First(w => ((XpoMaszyny)widok.GetRow(w)).Symbol == symbol);
                    pole<SimpleButton>(okno, "cmdEdit").PerformClick();

                    Assert.Equal(przed, widok.RowCount);
                    okno.Close();
                }
            });

            using (var sesja = new Session(warstwa))
            {
                var zapisana = new XPCollection<XpoMaszyny>(sesja).Single(m => m.Symbol == symbol);
                Assert.Equal("Frezarka", zapisana.Nazwa);
                Assert.Equal(12.5m, zapisana.KosztGodz);
            }
        }
    }
}
