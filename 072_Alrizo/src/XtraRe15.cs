using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "Wzór15" that RapDruk fills from DsRapZlecenia: orders, operations, components.
    /// The header fields are set by the print code.
    /// </summary>
    public class XtraRe15 : XtraReport
    {
        public DsRapZlecenia dsRapZlec;
        public XRBarCode xrBarCode;
        public XRLabel xrLaNrZlecenia;
        private readonly UkladKartyZlecenia uklad;

        public XtraRe15()
        {
            uklad = new UkladKartyZlecenia(this, "Wzór15");
            xrBarCode = uklad.DodajKodKreskowy();
            xrLaNrZlecenia = uklad.DodajPole("Zlecenie produkcyjne nr:");
            uklad.DodajKolumnyZlecen("Nazwa", "Wykonawca", "Produkt", "Wyrob", "Ilosc", "Data", "DataZak", "Status", "Opis");
            uklad.DodajPodraport("Zlecenia.Zlecenia_Operacje", "Lp", "Nr", "Symbol", "Nazwa", "Tpz", "Tj", "Opis", "Uwagi", "Kolejnosc", "Norma", "KodKresk");
            uklad.DodajPodraport("Zlecenia.Skladniki_Zlecenia", "Lp", "Nazwa", "Uwagi", "Ilosc", "IloscNetto", "Jm");
        }
    }
}
