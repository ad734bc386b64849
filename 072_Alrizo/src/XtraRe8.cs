using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "Wzór8" that RapDruk fills from DsRapZlecenia: orders, operations.
    /// The header fields are set by the print code.
    /// </summary>
    public class XtraRe8 : XtraReport
    {
        public DsRapZlecenia dsRapZlec;
        public XRBarCode xrBarCode;
        public XRLabel xrLaNrZlecenia;
        public XRLabel xrLaData;
        public XRLabel xrLaPracownikWy;
        private readonly UkladKartyZlecenia uklad;

        public XtraRe8()
        {
            uklad = new UkladKartyZlecenia(this, "Wzór8");
            xrBarCode = uklad.DodajKodKreskowy();
            xrLaNrZlecenia = uklad.DodajPole("Zlecenie produkcyjne nr:");
            xrLaData = uklad.DodajPole("Data wydruku zlecenia:");
            xrLaPracownikWy = uklad.DodajPole("Pracownik wykonujący:");
            uklad.DodajKolumnyZlecen("Nazwa", "Produkt", "Wykonawca", "Ilosc", "DataZak", "Status");
            uklad.DodajPodraport("Zlecenia.Zlecenia_Operacje", "Nr", "Nazwa", "Norma");
        }
    }
}
