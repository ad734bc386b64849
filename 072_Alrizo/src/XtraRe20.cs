using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "Wzór20" that RapDruk fills from DsRapZlecenia: orders, components.
    /// The header fields are set by the print code.
    /// </summary>
    public class XtraRe20 : XtraReport
    {
        public DsRapZlecenia dsRapZlec;
        public XRBarCode xrBarCode;
        public XRLabel xrLaNrZlecenia;
        public XRLabel xrLaData;
        public XRLabel xrLaNazwaPro;
        public XRLabel xrLaDataWy;
        public XRLabel xrLaUwagi;
        private readonly UkladKartyZlecenia uklad;

        public XtraRe20()
        {
            uklad = new UkladKartyZlecenia(this, "Wzór20");
            xrBarCode = uklad.DodajKodKreskowy();
            xrLaNrZlecenia = uklad.DodajPole("Zlecenie produkcyjne nr:");
            xrLaData = uklad.DodajPole("Data wydruku zlecenia:");
            xrLaNazwaPro = uklad.DodajPole("Produkt:");
            xrLaDataWy = uklad.DodajPole("Data wysyłki:");
            xrLaUwagi = uklad.DodajPole("Uwagi:");
            uklad.DodajKolumnyZlecen("Wykonawca", "Nazwa", "Produkt", "Ilosc", "DataZak", "Status", "Wydzial", "ZlecGlKontrahent", "ZlecGlProdukt", "Opis");
            uklad.DodajPodraport("Zlecenia.Skladniki_Zlecenia", "Lp", "Nazwa", "Kod", "Jm", "Uwagi", "Ilosc");
        }
    }
}
