using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "Wzór17" that RapDruk fills from DsRapZlecenia: orders, operations, components.
    /// The header fields are set by the print code.
    /// </summary>
    public class XtraRe17 : XtraReport
    {
        public DsRapZlecenia dsRapZlec;
        private readonly UkladKartyZlecenia uklad;

        public XtraRe17()
        {
            uklad = new UkladKartyZlecenia(this, "Wzór17");
            uklad.DodajKolumnyZlecen("Nazwa", "Produkt", "KodProduktu", "NazwaProduktu", "Wyrob", "Ilosc", "Data", "DataZak", "Status", "Wydzial", "Uwagi", "Opis", "Uwagi1", "NumerZamowienia", "NumerZamowieniaOryginalny", "WydzialNazwa", "Rysunek", "KodKresk");
            uklad.DodajPodraport("Zlecenia.Zlecenia_Operacje", "Lp", "Nr", "Nazwa", "Kolejnosc", "Ilosc", "Tpz", "Tj", "Tc", "Opis", "Uwagi", "Norma", "KodKresk", "Maszyna");
            uklad.DodajPodraport("Zlecenia.Skladniki_Zlecenia", "Lp", "Kod", "Nazwa", "Uwagi", "Ilosc", "IloscNetto", "Jm", "Cecha", "IloscJed", "Magazyn");
        }
    }
}
