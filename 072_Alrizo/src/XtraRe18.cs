using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "Wzór18" that RapDruk fills from DsRapZlecenia: orders, operations, components.
    /// The header fields are set by the print code.
    /// </summary>
    public class XtraRe18 : XtraReport
    {
        public XRBarCode xrBarCode;
        public XRLabel xrLaNrZlecenia;
        public XRLabel xrLabelNazwaOsobyProwadzacej;
        private readonly UkladKartyZlecenia uklad;

        public DsRapZlecenia DsRapZlec { get; set; }

        public XtraRe18()
        {
            uklad = new UkladKartyZlecenia(this, "Wzór18");
            xrBarCode = uklad.DodajKodKreskowy();
            xrLaNrZlecenia = uklad.DodajPole("Zlecenie produkcyjne nr:");
            xrLabelNazwaOsobyProwadzacej = uklad.DodajPole("Osoba prowadząca:");
            uklad.DodajKolumnyZlecen("Rysunek", "Nazwa", "Produkt", "Wyrob", "Ilosc", "Data", "DataZak", "Status", "Opis");
            uklad.DodajPodraport("Zlecenia.Zlecenia_Operacje", "Lp", "Nr", "Norma", "Symbol", "Nazwa", "Tpz", "Tj", "Opis", "Uwagi", "Kolejnosc", "KodKresk");
            uklad.DodajPodraport("Zlecenia.Skladniki_Zlecenia", "Ilosc", "IloscNetto", "Lp", "Nazwa", "Symbol", "Uwagi", "Jm");
        }

        /// <summary>
        /// Applies the print options chosen for the card once the data is loaded: the operations' barcodes
        /// and the components section are printed only when ticked.
        /// </summary>
        public void InicjalizujPoZaladowaniuDanych(KonfiguracjaWydrukuKartyZlecenia konfiguracja)
        {
            uklad.UstawWidocznoscKodowKreskowych("Zlecenia.Zlecenia_Operacje", konfiguracja.PokazKodyKreskowe);
            uklad.UstawWidocznoscPodraportu("Zlecenia.Skladniki_Zlecenia", konfiguracja.PokazMaterialy);
        }
    }
}
