using System;
using System.Linq;
using System.Reflection;
using AppTools;
using Alrizo.Baza.Tabele;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    [Collection("OknaProgramu")]
    public class SlownikWydzialowTests
    {
        public SlownikWydzialowTests()
        {
            // the program's state after login (a department reads the program's parameters)
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
        }

        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        private static void ustawNaWydzial(GridView widok, XpoWydzialy wydzial)
        {
            widok.FocusedRowHandle = Enumerable.Range(0, widok.RowCount)
                .Single(w => widok.GetRow(w).GetType().GetProperty("Wydzial").GetValue(widok.GetRow(w), null) == wydzial);
        }

        [Fact]
        public void WyborWydzialuZwracaWskazanyAWydzialuZeZleceniaNieMoznaUsunac()
        {
            MyMsgBox.CzyWyswietlac = false;
            var sesja = Session.DefaultSession;
            var symbol = "W" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var wolny = new XpoWydzialy(sesja) { Symbol = symbol, Nazwa = "Montaż" };
            wolny.Save();
            var zajety = new XpoWydzialy(sesja) { Symbol = symbol + "Z", Nazwa = "Lakiernia" };
            zajety.Save();
            new XpoZleceniaProdukcyjne(sesja) { Wydzial = zajety, Ilosc = 1 }.Save();

            // as the order components window opens it: a picker without a parent
            using (var okno = new SlowWydzialy(null, true))
            {
                okno.Show();
                var widok = pole<GridView>(okno, "gridView");

                ustawNaWydzial(widok, zajety);
                pole<SimpleButton>(okno, "cmdUsun").PerformClick();
                Assert.False(zajety.IsDeleted);

                ustawNaWydzial(widok, wolny);
                pole<SimpleButton>(okno, "cmdWybierz").PerformClick();
                Assert.Same(wolny, okno.WybranyWydzial);
            }
        }
    }
}
