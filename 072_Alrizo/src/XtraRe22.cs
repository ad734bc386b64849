using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "Wzór22" that RapDruk fills from DsRapZlecenia: orders, operations, components, custom fields of components, custom fields of the order's product.
    /// The header fields are set by the print code.
    /// </summary>
    public class XtraRe22 : XtraReport
    {
        public XRBarCode xrBarCode;
        public XRLabel xrLaNrZlecenia;
        public XRLabel xrLabelNazwaOsobyProwadzacej;
        private readonly UkladKartyZlecenia uklad;

        public DsRapZlecenia DsRapZlec { get; set; }

        public XtraRe22()
        {
            uklad = new UkladKartyZlecenia(this, "Wzór22");
            xrBarCode = uklad.DodajKodKreskowy();
            xrLaNrZlecenia = uklad.DodajPole("Zlecenie produkcyjne nr:");
            xrLabelNazwaOsobyProwadzacej = uklad.DodajPole("Osoba prowadząca:");
            uklad.DodajKolumnyZlecen("Wykonawca", "Rysunek", "Nazwa", "Numer", "Produkt", "Wyrob", "Ilosc", "Data", "DataZak", "Status", "Opis", "NazwaWariantu", "Uwagi", "NumerZamowienia", "KodKresk");
            uklad.DodajPodraport("Zlecenia.Zlecenia_Operacje", "Lp", "Nr", "Norma", "Symbol", "Nazwa", "Tj", "Tc", "Ilosc", "Tpz", "Opis", "Uwagi", "Kolejnosc", "KodKresk");
            uklad.DodajPodraport("Zlecenia.Skladniki_Zlecenia", "Ilosc", "IloscNetto", "Lp", "Nazwa", "Symbol", "Uwagi", "Jm", "Stan");
            uklad.DodajPodraport("Zlecenia.Skladniki_Zlecenia.Skladniki_PolaWlasne", "Nazwa", "Wartosc");
            uklad.DodajPodraport("Zlecenia.Zlecenia_PolaWlasneProduktuZlecenia", "Nazwa", "Wartosc");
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
