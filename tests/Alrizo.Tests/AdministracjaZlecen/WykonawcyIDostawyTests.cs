using System;
using System.Linq;
using Alrizo.Baza;
using Alrizo.Baza.Tabele;
using Alrizo.Tests.SqlServer;
using Xunit;
using static Alrizo.Tests.DokumentyZlecen.DokumentyZlecenTests;

namespace Alrizo.Tests.AdministracjaZlecen
{
    /// <summary>
    /// The order list's "Przypisz wykonawcę" and "Blokady dostaw" (A12) from the list opened from the main window's menu
    /// Zlecenia, on an order set up as in <see cref="DokumentyZlecen.DokumentyZlecenTests"/>.
    /// </summary>
    [Collection("OknaProgramu")]
    public class WykonawcyIDostawyTests
    {
        /// <summary>
        /// A worker chosen and assigned in the workers' window is saved on the production order, and the deliveries
        /// window shows the deliveries of the order's material BLACHA-2.
        /// </summary>
        [Fact]
        public void PrzypisanieWykonawcyIDostawyTowarow()
        {
            Alrizo.Baza.Forms.Dostawy.DostawyTowarowView dostawy = null;
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                using (var sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje())
                    new Pracownik(sesja) { Kod = "W1", Imie = "Adam", Nazwisko = "Wykonawca" }.Save();
                Akcja(lista, "przypiszWykonawce");
                Assert.Equal("Wykonawca", Convert.ToString(SerwerSql.Wykonaj(Db.SqlBaza,
                    "SELECT p.Nazwisko FROM PracownicyPrzypisaniDoZlecen w JOIN Pracownicy p ON p.OID = w.Pracownik WHERE w.ZlecenieProdukcyjne = " + podzlecenie.Oid)));
                Akcja(lista, "cmdBlokadyDostaw");
                Assert.Contains(dostawy.Dostawy, d => d.Towar != null && d.Towar.Kod == "BLACHA-2");
            }, okno =>
            {
                if (okno is PrzypiszWykonawceZleceniaView wykonawcy)
                {
                    var pracownicy = Pole<DevExpress.XtraEditors.ComboBoxEdit>(wykonawcy, "cmbPracownik");
                    pracownicy.SelectedItem = pracownicy.Properties.Items.Cast<Pracownik>().Single(p => p.Nazwisko == "Wykonawca");
                    Pole<DevExpress.XtraEditors.SimpleButton>(wykonawcy, "cmdPrzypisz").PerformClick();
                    Pole<DevExpress.XtraEditors.SimpleButton>(wykonawcy, "cmdZamknij").PerformClick();
                    return true;
                }
                if (okno is Alrizo.Baza.Forms.Dostawy.DostawyTowarowView dostawyOkno)
                {
                    dostawy = dostawyOkno;
                    Pole<DevExpress.XtraEditors.SimpleButton>(dostawyOkno, "cmdZamknij").PerformClick();
                    return true;
                }
                return false;
            });
        }
    }
}
