using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "Evrinix" that RapDruk fills from DsRapZlecenia: orders, operations, materials of each operation, components.
    /// The header fields are set by the print code.
    /// </summary>
    public partial class RapEvrinix
    {
        public XRBarCode xrBarCode;
        public XRLabel xrLaNrZlecenia;
        private readonly UkladKartyZlecenia uklad;

        public DsRapZlecenia DsRapZlec { get; set; }

        /// <summary>
        /// Batch size the materials of the operations were computed for.
        /// </summary>
        public decimal WielkoscPartii
        {
            get { return wielkoscPartii; }
            set { wielkoscPartii = value; xrLaWielkoscPartii.Text = value.ToString(); }
        }
        private decimal wielkoscPartii;
        private XRLabel xrLaWielkoscPartii;

        public RapEvrinix()
        {
            uklad = new UkladKartyZlecenia(this, "Evrinix");
            xrBarCode = uklad.DodajKodKreskowy();
            xrLaNrZlecenia = uklad.DodajPole("Zlecenie produkcyjne nr:");
            xrLaWielkoscPartii = uklad.DodajPole("Wielkość partii:");
            uklad.DodajKolumnyZlecen("Nazwa", "Wykonawca", "Produkt", "KodProduktu", "NazwaProduktu", "Wyrob", "Rysunek", "Numer", "Ilosc", "Data", "DataZak", "Status", "Wydzial", "KodKresk", "Opis");
            uklad.DodajPodraport("Zlecenia.Zlecenia_Operacje", "Lp", "Nr", "Nazwa", "Kolejnosc", "Ilosc", "Tpz", "Tj", "Tc", "Opis", "Uwagi", "Norma", "Maszyna");
            uklad.DodajPodraport("Zlecenia.Zlecenia_Operacje.Operacje_SkladnikiOperacji", "Lp", "Kod", "Symbol", "Nazwa", "Ilosc", "Jm");
            uklad.DodajPodraport("Zlecenia.Skladniki_Zlecenia", "Lp", "Kod", "Symbol", "Nazwa", "Uwagi", "Ilosc", "IloscNetto", "Jm", "Cecha", "IloscJed", "Magazyn");
        }
    }
}
