using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "BRIVIRIO" that RapDruk fills from DsRapZlecenia: orders, operations, components.
    /// The header fields are set by the print code.
    /// </summary>
    public class XtraBRIVIRIO : XtraReport
    {
        private readonly UkladKartyZlecenia uklad;

        public DsRapZlecenia DsRapZlec { get; set; }

        public XtraBRIVIRIO()
        {
            uklad = new UkladKartyZlecenia(this, "BRIVIRIO");
            uklad.DodajKolumnyZlecen("Nazwa", "Wykonawca", "Produkt", "KodProduktu", "NazwaProduktu", "Wyrob", "Rysunek", "Numer", "Ilosc", "Data", "DataZak", "Status", "Wydzial", "KodKresk", "Opis");
            uklad.DodajPodraport("Zlecenia.Zlecenia_Operacje", "Lp", "KodKresk", "Symbol", "Nr", "Nazwa", "Kolejnosc", "Ilosc", "Tpz", "Tj", "Tc", "Opis", "Uwagi", "Norma", "StawkaAkordowa", "MPK", "Maszyna");
            uklad.DodajPodraport("Zlecenia.Skladniki_Zlecenia", "Lp", "Kod", "Symbol", "Nazwa", "Uwagi", "Ilosc", "IloscNetto", "Jm", "Cecha", "IloscJed", "Magazyn");
        }
    }
}
