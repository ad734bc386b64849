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
    public class SlownikGrupCenTests
    {
        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        [Fact]
        public void SlownikGrupCenPokazujeZapisaneGrupyAOknoEdycjiPrzepisujePoprawke()
        {
            MyMsgBox.CzyWyswietlac = false;
            var symbol = "G" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var grupa = new XpoGrupaCen(Session.DefaultSession) { Symbol = symbol, Opis = "Hurt" };
            grupa.Save();

            // as the main menu opens it (the main window is the parent; null leaves it a plain window)
            using (var okno = new SlowGrupyCen(null))
            {
                okno.Show();
                var widok = pole<GridView>(okno, "gridView");
                var wiersz = Enumerable.Range(0, widok.RowCount).Select(w => widok.GetRow(w)).OfType<XpoGrupaCen>().Single(g => g.Symbol == symbol);

                // the dictionary's edit dialog writes the corrected description; an empty symbol is refused
                using (var edycja = new EditGrupyCen(wiersz))
                {
                    edycja.Show();
                    Assert.Equal("Hurt", pole<TextEdit>(edycja, "textEditOpis").Text);
                    pole<TextEdit>(edycja, "textEditSymbol").Text = "";
                    pole<SimpleButton>(edycja, "btnZapisz").PerformClick();
                    Assert.Equal(symbol, wiersz.Symbol);

                    pole<TextEdit>(edycja, "textEditSymbol").Text = symbol;
                    pole<TextEdit>(edycja, "textEditOpis").Text = "Detal";
                    pole<SimpleButton>(edycja, "btnZapisz").PerformClick();
                    Assert.Equal(System.Windows.Forms.DialogResult.OK, edycja.DialogResult);
                }
                Assert.Equal("Detal", wiersz.Opis);
                okno.Close();
            }
        }
    }
}
