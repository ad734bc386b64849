using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "Wzór21" that RapDruk fills from DsRapZlecenia: orders, components.
    /// The header fields are set by the print code.
    /// </summary>
    public class XtraRe21 : XtraReport
    {
        public DsRapZlecenia dsRapZlec;
        public XRLabel xrLaUwagi;
        private readonly UkladKartyZlecenia uklad;

        public XtraRe21()
        {
            uklad = new UkladKartyZlecenia(this, "Wzór21");
            xrLaUwagi = uklad.DodajPole("Uwagi:");
            uklad.DodajKolumnyZlecen("Wykonawca", "Nazwa", "Produkt", "Ilosc", "DataZak", "Data", "KodKresk", "Numer", "Status", "Wydzial", "ZlecGlKontrahent", "ZlecGlProdukt", "Opis");
            uklad.DodajPodraport("Zlecenia.Skladniki_Zlecenia", "Lp", "Nazwa", "Kod", "Jm", "Uwagi", "Ilosc");
        }
    }
}
