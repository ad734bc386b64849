using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraBars;
using Xunit;

namespace Alrizo.Tests.Desktop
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
        /// The main menu's item opens the goods and structures card as a dialog of the main window (the order list needs SQL Server for its own queries).
        /// </summary>
        [Theory]
        [InlineData("Alrizo.GUI.Forms.WybSkladnik", typeof(Alrizo.GUI.Forms.WybSkladnik))]
        public void MenuGlowneOtwieraEkran(string ekran, System.Type typOkna)
        {
            // the screens read the goods' features from the warehouse system
            Alrizo.Tests.Prognoza.MagazynPrognozy.ZMagazynem(_ => OtworzZMenu(ekran, typOkna));
        }

        private static void OtworzZMenu(string ekran, System.Type typOkna)
        {
            using (var okno = new MainForm())
            {
                okno.Show();
                var pozycja = okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == ekran);
                Assert.True(pozycja.Enabled);

                // the card opens as a dialog of the main window
                ListaZlecen.EkranZMenu.Otworz<Form>(okno, ekran, dialog => Assert.IsType(typOkna, dialog));
                okno.Close();
            }
        }
    }
}
