using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "Wzór11" that RapDruk fills from DsRapZlecenia: orders, components.
    /// The header fields are set by the print code.
    /// </summary>
    public class XtraRe11 : XtraReport
    {
        public DsRapZlecenia dsRapZlec;
        public XRLabel xrLaNazwaPro;
        private readonly UkladKartyZlecenia uklad;

        public XtraRe11()
        {
            uklad = new UkladKartyZlecenia(this, "Wzór11");
            xrLaNazwaPro = uklad.DodajPole("Produkt:");
            uklad.DodajKolumnyZlecen("Wykonawca", "Nazwa", "Produkt", "Ilosc", "Status", "Opis", "Numer", "Uwagi1", "Data", "DataZak", "NumerZamowienia", "NumerZamowieniaOryginalny");
            uklad.DodajPodraport("Zlecenia.Skladniki_Zlecenia", "Lp", "Nazwa", "Kod", "Jm", "Uwagi", "Ilosc");
        }
    }
}
