using System.Linq;
using AppTools;
using DevExpress.XtraBars;
using Xunit;

namespace Alrizo.Tests.Desktop3
{
    [Collection("OknaProgramu")]
    public class MenuKartotekiTests
    {
        public MenuKartotekiTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        /// <summary>
        /// The main menu's items open the order list and the goods and structures card as child windows of the main window.
        /// </summary>
        [Theory]
        [InlineData("Alrizo.Zlecenia", typeof(Zlecenia))]
        [InlineData("Alrizo.GUI.Forms.WybSkladnik", typeof(Alrizo.GUI.Forms.WybSkladnik))]
        public void MenuGlowneOtwieraEkran(string ekran, System.Type typOkna)
        {
            // the order list reads the goods' features from the warehouse system
            Alrizo.Tests.Prognoza.MagazynPrognozy.ZMagazynem(_ => OtworzZMenu(ekran, typOkna));
        }

        private static void OtworzZMenu(string ekran, System.Type typOkna)
        {
            using (var okno = new MainForm())
            {
                okno.Show();
                var pozycja = okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == ekran);
                Assert.True(pozycja.Enabled);

                pozycja.PerformClick();
                Assert.IsType(typOkna, Assert.Single(okno.MdiChildren));

                foreach (var dziecko in okno.MdiChildren)
                    dziecko.Close();
                okno.Close();
            }
        }
    }
}
