using DevExpress.XtraReports.UI;

namespace Alrizo.UI.Reports
{
    /// <summary>
    /// Order report "Cyretor" (template 31): production orders grouped under their parent order, with the
    /// picked operations and the components with their stock and reservations.
    /// </summary>
    public class RapCyretor : XtraReport
    {
        private readonly UkladKartyZlecenia uklad;

        public RapCyretor()
        {
            uklad = new UkladKartyZlecenia(this, "Cyretor");
            uklad.DodajKolumny("", "NumerZlecenia", "KodProduktu", "NazwaProduktu", "Ilosc", "NumerZamowienia", "KodOdbiorcy");
            uklad.DodajPodraport("ZleceniaProdukcyjne", "NumerZleceniaPelny", "KodProduktu", "NazwaProduktu", "Ilosc", "NazwaWydzialu");
            uklad.DodajPodraport("ZleceniaProdukcyjne.ListaOperacji", "LiczbaPorzadkowa", "SymbolOperacji", "NazwaOperacji", "Ilosc");
            uklad.DodajPodraport("ZleceniaProdukcyjne.ListaSkladnikow", "LiczbaPorzadkowa", "KodSkladnika", "NazwaSkladnika", "Ilosc", "Jm", "Stan", "StanRezerwacji");
        }
    }
}
