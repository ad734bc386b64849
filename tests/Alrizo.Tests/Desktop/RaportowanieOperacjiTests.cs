using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppTools;
using Alrizo.Baza.Tabele;
using Alrizo.GUI.Forms.Raporty;
using Alrizo.Types;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    [Collection("OknaProgramu")]
    public class RaportowanieOperacjiTests
    {
        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        private static object wartosc(object wiersz, string nazwa)
        {
            return wiersz.GetType().GetProperty(nazwa).GetValue(wiersz, null);
        }

        [Fact]
        public void RaportowanieOperacjiPokazujeRozpoczeteANieZatwierdzoneRaporty()
        {
            MyMsgBox.CzyWyswietlac = false;
            var kod = "#" + System.Guid.NewGuid().ToString("N").Substring(0, 12);
            using (var uow = new UnitOfWork(XpoDefault.DataLayer))
            {
                var pracownik = new Pracownik(uow) { Imie = "Jan", Nazwisko = "Kowalski" };
                new XpoRapOper(uow) { PracId = pracownik, KodKreskowy = kod };
                new XpoRapOper(uow) { PracId = pracownik, KodKreskowy = kod + "Z", Status = EnumStatus.Zatwierdzona };
                uow.CommitChanges();
            }

            // as the main menu opens it: the scanner reporting window, then its "open reports" button
            using (var okno = new RapOper())
            {
                okno.Show();
                pole<SimpleButton>(okno, "buttonOtwarteRaporty").PerformClick();
                var lista = Application.OpenForms.OfType<PokazOtwarteRaportyOperacjiView>().Single();
                var widok = pole<GridView>(lista, "gridView");
                var wiersze = Enumerable.Range(0, widok.RowCount).Select(widok.GetRow).ToList();

                var otwarty = wiersze.Single(w => (string)wartosc(w, "KodKreskowy") == kod);
                Assert.Equal("Jan Kowalski", wartosc(otwarty, "Pracownik"));
                Assert.DoesNotContain(wiersze, w => (string)wartosc(w, "KodKreskowy") == kod + "Z");
                lista.Close();
                okno.Close();
            }
        }
    }
}
