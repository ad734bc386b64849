using System.Linq;
using System.Reflection;
using AppTools;
using Alrizo.Baza.Controls;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting;
using Xunit;

namespace Alrizo.Tests.Desktop4
{
    [Collection("OknaProgramu")]
    public class MenuGlowneTests
    {
        public MenuGlowneTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        private static BarButtonItem pozycja(MainForm okno, string ekran)
        {
            return okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == ekran);
        }

        [Fact]
        public void RaportZbiorczyOtwieraSieZNaglowkiemWydruku()
        {
            using (var okno = new MainForm())
            {
                okno.Show();
                pozycja(okno, "Alrizo.UI.Reports.Raport24").PerformClick();

                var raport = Assert.Single(okno.MdiChildren);
                Assert.Equal("Raport24", raport.GetType().Name);
                var formLay = (FormLay)raport.GetType().GetField("formLay", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(raport);
                var naglowek = (PageHeaderFooter)formLay.PrintableComponentLink.PageHeaderFooter;
                Assert.Contains("Polecenie wykonania części", naglowek.Header.Content);

                foreach (var dziecko in okno.MdiChildren)
                    dziecko.Close();
                okno.Close();
            }
        }
    }
}
