using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "Wzór5" that RapDruk fills from DsRapZlecenia: orders.
    /// The header fields are set by the print code.
    /// </summary>
    public class XtraRe5 : XtraReport
    {
        public DsRapZlecenia dsRapZlec;
        public XRBarCode xrBarCode;
        public XRLabel xrLaNrZlecenia;
        public XRLabel xrLaData;
        public XRLabel xrLaNazwaDz;
        public XRLabel xrLaNazwaMe;
        public XRLabel xrLaOpisMe;
        public XRLabel xrLaIloscSzt;
        public XRLabel xrLaDataWy;
        public XRLabel xrLaPracownikWy;
        private readonly UkladKartyZlecenia uklad;

        public XtraRe5()
        {
            uklad = new UkladKartyZlecenia(this, "Wzór5");
            xrBarCode = uklad.DodajKodKreskowy();
            xrLaNrZlecenia = uklad.DodajPole("Zlecenie produkcyjne nr:");
            xrLaData = uklad.DodajPole("Data wydruku zlecenia:");
            xrLaNazwaDz = uklad.DodajPole("Dział:");
            xrLaNazwaMe = uklad.DodajPole("Nazwa produktu:");
            xrLaOpisMe = uklad.DodajPole("Opis produktu:");
            xrLaIloscSzt = uklad.DodajPole("Ilość szt.:");
            xrLaDataWy = uklad.DodajPole("Data wysyłki:");
            xrLaPracownikWy = uklad.DodajPole("Pracownik wykonujący:");
            uklad.DodajKolumnyZlecen("Nazwa", "Wykonawca", "Ilosc");
        }
    }
}
