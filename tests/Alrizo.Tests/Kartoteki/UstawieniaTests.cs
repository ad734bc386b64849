using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppTools;
using Alrizo.Baza;
using Alrizo.Types;
using DevExpress.XtraBars;
using Xunit;

namespace Alrizo.Tests.Kartoteki
{
    /// <summary>
    /// Settings (A41) from the main menu's "Konfiguracja", with the Subiekt GT connector behind Db.Mag on a company
    /// database, and the prolog code written there (A46).
    /// </summary>
    [Collection("OknaProgramu")]
    public class UstawieniaTests
    {
        public UstawieniaTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        /// <summary>
        /// The positions' prolog written in the settings and saved there is the code that the program compiles and
        /// runs over a document's positions.
        /// </summary>
        [Fact]
        public void PrologPozycjiZapisanyWUstawieniachDzialaNaPozycjachDokumentu()
        {
            Alrizo.Tests.Companies.KartotekaTowarowTests.NaFirmie(baza =>
            {
                // the logged-in operator, whose own settings are saved under their name, as the login keeps them
                using (var sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje())
                    new Alrizo.Baza.Tabele.XpoOperator(sesja) { Nazwa = "Szef" }.Save();
                try
                {
                    Desktop4.WatekOkien.Uruchom(() =>
                    {
                        using (var okno = new MainForm())
                        {
                            okno.Show();
                            okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.Konfiguracja").PerformClick();
                            var ustawienia = Assert.IsType<Konfiguracja>(Assert.Single(okno.MdiChildren));
                            pole<RichTextBox>(ustawienia, "richTextBoxPrologPozycji").Text = "pozycje.RemoveAll(p => p.Ilosc == 0);";
                            pole<BarButtonItem>(ustawienia, "barButtonItemZapisz").PerformClick();
                            Assert.Empty(okno.MdiChildren);
                            okno.Close();
                        }
                    });
                    Assert.Equal("pozycje.RemoveAll(p => p.Ilosc == 0);", KonfigAplikacjiGlobalny.PobierzKonfig().PrologPozycji);

                    var pozycje = new[] { new ZawDok { Kod = "BLACHA-2", Ilosc = 2 }, new ZawDok { Kod = "FARBA", Ilosc = 0 } };
                    var prolog = new PrologPozycji();
                    prolog.InicjalizujProlog(null, 1, ref pozycje, TypDokumentu.RW, default(ZrodloDokumentu));
                    Assert.Equal(new[] { "BLACHA-2" }, prolog.WykonajProlog().Select(p => p.Kod));
                }
                finally
                {
                    var konfig = KonfigAplikacjiGlobalny.PobierzKonfig();
                    konfig.PrologPozycji = "";
                    konfig.zapiszSie();
                }
            });
        }
    }
}
