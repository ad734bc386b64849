using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppTools;
using Alrizo.Baza.Tabele;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.Kartoteki
{
    /// <summary>
    /// Departments (A31) from the main menu's "Wydziały", with the Subiekt GT connector behind Db.Mag on a company
    /// database (the department window lists the company's warehouses).
    /// </summary>
    [Collection("OknaProgramu")]
    public class WydzialyTests
    {
        public WydzialyTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        /// <summary>
        /// "Dodaj" opens the department window, whose number is read-only: the new department is saved with the
        /// symbol and name typed there and the first number no other department has (never 0, which no order's
        /// department column has).
        /// </summary>
        [Fact]
        public void DodanyZMenuWydzialDostajePierwszyWolnyNumer()
        {
            var symbol = "W" + Guid.NewGuid().ToString("N").Substring(0, 4);
            Alrizo.Tests.Companies.KartotekaTowarowTests.NaFirmie(baza => Desktop.WatekOkien.Uruchom(() =>
            {
                var zajete = new XPCollection<XpoWydzialy>(Session.DefaultSession).Select(w => w.Numer).ToList();
                var wolny = Enumerable.Range(1, XpoWydzialy.IloscWydzialow).First(n => !zajete.Contains(n));
                using (var okno = new MainForm())
                {
                    okno.Show();
                    okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.SlowWydzialy").PerformClick();
                    var slownik = Assert.IsType<SlowWydzialy>(Assert.Single(okno.MdiChildren));

                    // the department window is filled once it is up; after a minute it is left so that the test fails
                    var czas = System.Diagnostics.Stopwatch.StartNew();
                    var timer = new Timer { Interval = 50 };
                    timer.Tick += (s, e) =>
                    {
                        var edycja = Application.OpenForms.OfType<EditWydzial>().FirstOrDefault(f => f.Modal && f.Visible);
                        if (edycja == null) return;
                        if (czas.Elapsed.TotalSeconds > 60) { timer.Stop(); edycja.Close(); return; }
                        var zapisz = pole<SimpleButton>(edycja, "btnZapisz");
                        if (!zapisz.CanSelect) return;
                        pole<TextEdit>(edycja, "textEditSymbolWydzialu").Text = symbol;
                        pole<TextEdit>(edycja, "textEditNazwaWydzialu").Text = "Montaż";
                        zapisz.PerformClick();
                        if (edycja.DialogResult == DialogResult.OK) timer.Stop();
                    };
                    timer.Start();
                    pole<SimpleButton>(slownik, "cmdDodaj").PerformClick();
                    slownik.Close();
                    okno.Close();
                }
                using (var sesja = new Session(Session.DefaultSession.DataLayer))
                {
                    var dodany = new XPCollection<XpoWydzialy>(sesja).Single(w => w.Symbol == symbol);
                    Assert.Equal("Montaż", dodany.Nazwa);
                    Assert.Equal(wolny, dodany.Numer);
                }
            }));
        }
    }
}
