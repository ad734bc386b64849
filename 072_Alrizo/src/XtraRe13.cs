using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "Wzór13" that RapDruk fills from DsRapZlecenia: orders, operations, components.
    /// The header fields are set by the print code.
    /// </summary>
    public class XtraRe13 : XtraReport
    {
        public DsRapZlecenia dsRapZlec;
        private readonly UkladKartyZlecenia uklad;

        public XtraRe13()
        {
            uklad = new UkladKartyZlecenia(this, "Wzór13");
            uklad.DodajKolumnyZlecen("Nazwa", "Wykonawca", "Produkt", "KodProduktu", "NazwaProduktu", "Wyrob", "Ilosc", "Data", "DataZak", "Status", "Opis");
            uklad.DodajPodraport("Zlecenia.Zlecenia_Operacje", "Lp", "Nr", "Nazwa", "Kolejnosc", "Ilosc", "Tpz", "Tj", "Tc", "Opis", "Norma", "Uwagi");
            uklad.DodajPodraport("Zlecenia.Skladniki_Zlecenia", "Lp", "Kod", "Nazwa", "Uwagi", "Ilosc", "IloscNetto", "Jm");
        }
    }
}
