using System.Linq;
using AppTools;
using Alrizo.Baza.Tabele;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    [Collection("OknaProgramu")]
    public class MenuEkranowTests
    {
        public MenuEkranowTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        private static BarButtonItem pozycja(MainForm okno, string ekran)
        {
            return okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == ekran);
        }

        [Fact]
        public void MenuGlowneOtwieraRaportowanieOperacjiISlownikWydzialow()
        {
            var symbol = "M" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
            new XpoWydzialy(Session.DefaultSession) { Symbol = symbol, Nazwa = "Pakowanie" }.Save();

            using (var okno = new MainForm())
            {
                okno.Show();
                Assert.True(pozycja(okno, "Alrizo.SlowGrupyCen").Enabled);

                pozycja(okno, "Alrizo.RapOper").PerformClick();
                Assert.IsType<RapOper>(Assert.Single(okno.MdiChildren));

                pozycja(okno, "Alrizo.SlowWydzialy").PerformClick();
                var slownik = okno.MdiChildren.OfType<SlowWydzialy>().Single();
                var widok = (DevExpress.XtraGrid.Views.Grid.GridView)typeof(SlowWydzialy)
                    .GetField("gridView", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(slownik);
                Assert.Contains(Enumerable.Range(0, widok.RowCount).Select(widok.GetRow),
                    w => (string)w.GetType().GetProperty("Symbol").GetValue(w, null) == symbol);

                foreach (var dziecko in okno.MdiChildren)
                    dziecko.Close();
                okno.Close();
            }
        }
    }
}
