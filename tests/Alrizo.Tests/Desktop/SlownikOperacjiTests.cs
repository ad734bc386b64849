using System;
using System.Linq;
using System.Reflection;
using AppTools;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    [Collection("OknaProgramu")]
    public class SlownikOperacjiTests
    {
        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        [Fact]
        public void OknoEdycjiOperacjiPrzepisujePoprawkeDoOperacji()
        {
            MyMsgBox.CzyWyswietlac = false;
            var symbol = "O" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var sesjaProgramu = Session.DefaultSession;
            var nowa = OperacjeSerwis.UtworzNowaOperacje(sesjaProgramu);
            nowa.Symbol = symbol;
            nowa.Nazwa = "Cięcie";
            nowa.Opis = "";
            nowa.Save();

            // the dictionary's edit dialog (SlowOperacje.EditRecord) on the focused operation:
            // it shows the operation and writes the corrected fields into it
            using (var edycja = new EditOperacje(nowa))
            {
                edycja.Show();
                Assert.Equal("Cięcie", pole<TextEdit>(edycja, "textEditNazwa").Text);
                pole<TextEdit>(edycja, "textEditNazwa").Text = "Cięcie laserowe";
                pole<SimpleButton>(edycja, "btnZapisz").PerformClick();
                edycja.Close();
            }
            Assert.Equal("Cięcie laserowe", nowa.Nazwa);
            Assert.Equal(symbol, nowa.Symbol);
        }
    }
}
