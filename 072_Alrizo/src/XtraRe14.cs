using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "Wzór14" that RapDruk fills from DsRapZlecenia: orders, components.
    /// The header fields are set by the print code.
    /// </summary>
    public class XtraRe14 : XtraReport
    {
        public DsRapZlecenia dsRapZlec;
        private readonly UkladKartyZlecenia uklad;

        public XtraRe14()
        {
            uklad = new UkladKartyZlecenia(this, "Wzór14");
            uklad.DodajKolumnyZlecen("KodProduktu", "Wykonawca", "Nazwa", "Produkt", "Ilosc", "DataZak", "Status", "Opis", "Uwagi", "KodKresk");
            uklad.DodajPodraport("Zlecenia.Skladniki_Zlecenia", "Lp", "Nazwa", "Kod", "Jm", "Uwagi", "Ilosc");
        }
    }
}
