using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppTools;
using Alrizo.API;
using Alrizo.API.Plugins;
using Alrizo.Baza.Controls;
using DevExpress.XtraPrinting;
using Xunit;

namespace Alrizo.Tests.Desktop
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

        /// <summary>The summary report as the order card's print (RapDruk, template 24) opens it: with its print header.</summary>
        [Fact]
        public void RaportZbiorczyOtwieraSieZNaglowkiemWydruku()
        {
            using (var raport = new Alrizo.UI.Reports.Raport24())
            {
                raport.Show();
                var formLay = (FormLay)raport.GetType().GetField("formLay", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(raport);
                var naglowek = (PageHeaderFooter)formLay.PrintableComponentLink.PageHeaderFooter;
                Assert.Contains("Polecenie wykonania części", naglowek.Header.Content);
                raport.Close();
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
