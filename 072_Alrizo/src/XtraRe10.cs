using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "Wzór10" that RapDruk fills from DsRapZlecenia: orders, components.
    /// The header fields are set by the print code.
    /// </summary>
    public class XtraRe10 : XtraReport
    {
        public DsRapZlecenia dsRapZlec;
        public XRBarCode xrBarCode;
        public XRLabel xrNazwaFirmy;
        public XRLabel xrLaData;
        public XRLabel xrLaNazwaDz;
        public XRLabel xrLaNazwaMe;
        public XRLabel xrLaOpisMe;
        public XRLabel xrLaDataWy;
        private readonly UkladKartyZlecenia uklad;

        public XtraRe10()
        {
            uklad = new UkladKartyZlecenia(this, "Wzór10");
            xrBarCode = uklad.DodajKodKreskowy();
            xrNazwaFirmy = uklad.DodajPole("Firma:");
            xrLaData = uklad.DodajPole("Data wydruku zlecenia:");
            xrLaNazwaDz = uklad.DodajPole("Dział:");
            xrLaNazwaMe = uklad.DodajPole("Nazwa produktu:");
            xrLaOpisMe = uklad.DodajPole("Opis produktu:");
            xrLaDataWy = uklad.DodajPole("Data wysyłki:");
            uklad.DodajKolumnyZlecen("Nazwa", "Wykonawca", "Produkt", "Ilosc", "DataZak", "Status", "Opis");
            uklad.DodajPodraport("Zlecenia.Skladniki_Zlecenia", "Lp", "Nazwa", "Uwagi", "Ilosc");
        }
    }
}
