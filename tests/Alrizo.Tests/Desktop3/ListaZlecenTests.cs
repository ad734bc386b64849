using System.Linq;
using AppTools;
using DevExpress.XtraBars;
using Xunit;

namespace Alrizo.Tests.Desktop3
{
    [Collection("OknaProgramu")]
    public class ListaZlecenTests
    {
        public ListaZlecenTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        /// <summary>
        /// The main menu's "Zlecenia" item opens the order list as a child window of the main window.
        /// </summary>
        [Fact]
        public void MenuGlowneOtwieraListeZlecen()
        {
            using (var okno = new MainForm())
            {
                okno.Show();
                var pozycja = okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.Zlecenia");
                Assert.True(pozycja.Enabled);

                pozycja.PerformClick();
                Assert.IsType<Zlecenia>(Assert.Single(okno.MdiChildren));

                foreach (var dziecko in okno.MdiChildren)
                    dziecko.Close();
                okno.Close();
            }
        }
    }
}
