using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "Wzór9" that RapDruk fills from DsRapZlecenia: orders, operations, components.
    /// The header fields are set by the print code.
    /// </summary>
    public class XtraRe9 : XtraReport
    {
        public DsRapZlecenia dsRapZlec;
        public XRBarCode xrBarCode;
        public XRLabel xrLaNrZlecenia;
        private readonly UkladKartyZlecenia uklad;

        public XtraRe9()
        {
            uklad = new UkladKartyZlecenia(this, "Wzór9");
            xrBarCode = uklad.DodajKodKreskowy();
            xrLaNrZlecenia = uklad.DodajPole("Zlecenie produkcyjne nr:");
            uklad.DodajKolumnyZlecen("Nazwa", "Wykonawca", "Produkt", "Wyrob", "Ilosc", "Data", "DataZak", "Status", "Opis");
            uklad.DodajPodraport("Zlecenia.Zlecenia_Operacje", "Lp", "Nr", "Symbol", "Nazwa", "Tpz", "Tj", "Opis", "Uwagi", "Kolejnosc", "KodKresk", "Norma");
            uklad.DodajPodraport("Zlecenia.Skladniki_Zlecenia", "Lp", "Nazwa", "Uwagi", "Ilosc", "IloscJed", "IloscNetto", "Jm");
        }
    }
}
