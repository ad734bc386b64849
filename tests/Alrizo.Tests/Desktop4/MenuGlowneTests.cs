using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppTools;
using Alrizo.API;
using Alrizo.API.Plugins;
using Alrizo.Baza.Controls;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting;
using Xunit;

namespace Alrizo.Tests.Desktop4
{
    /// <summary>An add-on of the newer contract, as an add-on library holds it: it notes what the program hands it.</summary>
    public class DodatekOknaTestowy : IWindowsWlasnePlugin
    {
        public static Form Okno;
        public static IAlrizoApi Api;

        public System.Threading.Tasks.Task Uruchom(Form mainForm, IAlrizoApi alrizoApi)
        {
            Okno = mainForm;
            Api = alrizoApi;
            return System.Threading.Tasks.Task.FromResult(0);
        }
    }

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

        [Fact]
        public void MenuWlasneUruchamiaDodatekIWindowsWlasnePluginZApiProgramu()
        {
            // the add-ons of the program's folder (here the tests' own library), as the menu lists them
            var katalog = System.IO.Path.GetDirectoryName(typeof(DodatekOknaTestowy).Assembly.Location);
            var typ = Assert.Single(MainForm.ZnajdzDodatki(katalog), t => t.FullName == typeof(DodatekOknaTestowy).FullName);

            using (var okno = new MainForm())
            {
                // as its menu item runs it
                typeof(MainForm).GetMethod("uruchomDodatek", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(okno, new object[] { typ });

                Assert.Same(okno, typ.GetField("Okno").GetValue(null));
                Assert.Same(Alrizo.Baza.NewApi.FabrykaApi.ZwrocFasadeApi(), typ.GetField("Api").GetValue(null));
            }
        }
    }
}
