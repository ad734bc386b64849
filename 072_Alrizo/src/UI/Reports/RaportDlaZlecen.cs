using DevExpress.XtraReports.UI;

namespace Alrizo.UI.Reports
{
    /// <summary>
    /// General order report (template 28): one section per order (ZlecenieRaport) with its production orders,
    /// their operations and components, built from the list RapDruk loads from the picked production orders.
    /// </summary>
    public class RaportDlaZlecen : XtraReport
    {
        private readonly UkladKartyZlecenia uklad;

        public RaportDlaZlecen()
        {
            uklad = new UkladKartyZlecenia(this, "Raport dla zleceń");
            uklad.DodajKolumny("", "NumerZlecenia", "KodProduktu", "NazwaProduktu", "Ilosc", "Jm", "NumerZamowienia", "KodOdbiorcy", "Uwagi");
            uklad.DodajPodraport("ZleceniaProdukcyjne", "NumerZleceniaPelny", "KodProduktu", "NazwaProduktu", "Ilosc", "NazwaWydzialu");
            uklad.DodajPodraport("ZleceniaProdukcyjne.ListaOperacji", "LiczbaPorzadkowa", "SymbolOperacji", "NazwaOperacji", "Ilosc", "KodKreskowy");
            uklad.DodajPodraport("ZleceniaProdukcyjne.ListaSkladnikow", "LiczbaPorzadkowa", "KodSkladnika", "NazwaSkladnika", "Ilosc", "Jm");
        }
    }
}
