using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "Mitarix" that RapDruk fills from DsRapZlecenia: orders, components.
    /// The header fields are set by the print code.
    /// </summary>
    public class RaportMitarix : XtraReport
    {
        public DsRapZlecenia dsRapZlec;
        public XRBarCode xrBarCode;
        public XRLabel xrLaNrZlecenia;
        public XRLabel xrLaData;
        public XRLabel xrLaNazwaPro;
        public XRLabel xrLaDataWy;
        private readonly UkladKartyZlecenia uklad;

        public RaportMitarix()
        {
            uklad = new UkladKartyZlecenia(this, "Mitarix");
            xrBarCode = uklad.DodajKodKreskowy();
            xrLaNrZlecenia = uklad.DodajPole("Zlecenie produkcyjne nr:");
            xrLaData = uklad.DodajPole("Data wydruku zlecenia:");
            xrLaNazwaPro = uklad.DodajPole("Produkt:");
            xrLaDataWy = uklad.DodajPole("Data wysyłki:");
            uklad.DodajKolumnyZlecen("Wykonawca", "Nazwa", "KodProduktu", "Produkt", "DodatkowePole1", "Uwagi", "UwagiDoProduktu", "Opis", "Ilosc", "DataZak", "Status", "Operator", "NumerZamowienia", "NumerZamowieniaOryginalny", "ZamowienieMagazyn", "ZamowienieCechy", "Wydzial", "ZlecGlKontrahent", "ZlecGlProdukt");
            uklad.DodajPodraport("Zlecenia.Skladniki_Zlecenia", "Lp", "Nazwa", "Kod", "Jm", "Uwagi", "Ilosc", "KodKreskowy");
        }
    }
}
