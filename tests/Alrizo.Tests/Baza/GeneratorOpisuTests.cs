using System.Windows.Forms;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Pririlia.Narzedzia;
using Xunit;

namespace Alrizo.Tests.Baza
{
    /// <summary>
    /// The edit-screen descriptor generator (EkranKonfiguracjiEdycji): its second screen, and where a generated
    /// configuration is saved.
    /// </summary>
    [Collection("Baza")]
    public class GeneratorOpisuTests
    {
        public GeneratorOpisuTests()
        {
            BazaTestowa.Przygotuj();
        }

        [Fact]
        public void ConfigurationForARoleIsSavedUnderTheRolesPrefix()
        {
            using (var wybor = new EkranWyboruPrzeznaczeniaKonfiguracji())
            {
                ((RadioButton)wybor.Controls["radioButtonRola"]).Checked = true;
                var role = (ComboBox)wybor.Controls["comboBoxRola"];
                // A role has to be picked once "for a role" is chosen.
                Assert.False(wybor.Zatwierdz());
                role.SelectedIndex = role.FindStringExact("Magazynier");
                Assert.True(wybor.Zatwierdz());
                Assert.Equal("Magazynier", wybor.przedrostekKonfigu);
                Assert.Null(wybor.wybranyOperator);

                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    XpoKonfiguracja.zapiszKonfigDlaRoli(sesja, "Alrizo.EditZlecenie", "<lista/>", wybor.wybranaRola);
                    Assert.Equal("<lista/>", XpoKonfiguracja.znajdzKonfig(sesja, wybor.przedrostekKonfigu + "Alrizo.EditZlecenie").Konfiguracja);
                }
            }
        }

        [Fact]
        public void SecondScreenWithoutFieldsDoesNotOpenALookupEditor()
        {
            using (var ekran = new EkranKonfiguracjiEdycji(typeof(XpoTowary), null, null, null, "Alrizo.EditTowar"))
            {
                ekran.Show();
                ((Button)ekran.Controls.Find("buttonDalejEkran1", true)[0]).PerformClick();
                // no field was picked, so there is no field whose lookup could be edited
                ((Button)ekran.Controls.Find("buttonEdycjaSlownika", true)[0]).PerformClick();
            }
        }
    }
}
