using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "Wzór16" that RapDruk fills from DsRapZlecenia: orders.
    /// The header fields are set by the print code.
    /// </summary>
    public class XtraRe16 : XtraReport
    {
        public DsRapZlecenia dsRapZlec;
        private readonly UkladKartyZlecenia uklad;

        public XtraRe16()
        {
            uklad = new UkladKartyZlecenia(this, "Wzór16");
            uklad.DodajKolumnyZlecen("Wyrob", "Wykonawca", "Nazwa", "KodProduktu", "NazwaProduktu", "Produkt", "Ilosc", "DataZak", "Status", "Opis", "IloscGlowna", "Wydzial", "KodKresk");
        }
    }
}
