using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order printout "ModelMaking" that RapDruk fills from DsRapZlecenia: orders, operations, components.
    /// The header fields are set by the print code.
    /// </summary>
    public class RapModelMaking : XtraReport
    {
        public XRBarCode xrBarCode;
        private readonly UkladKartyZlecenia uklad;

        public DsRapZlecenia DsRapZlec { get; set; }

        public RapModelMaking()
        {
            uklad = new UkladKartyZlecenia(this, "ModelMaking");
            xrBarCode = uklad.DodajKodKreskowy();
            uklad.DodajKolumnyZlecen("Wykonawca", "Rysunek", "Nazwa", "Produkt", "Wyrob", "Ilosc", "Data", "DataZak", "Status", "Opis", "NazwaWariantu", "Uwagi", "NumerZamowienia", "Numer", "KodKresk");
            uklad.DodajPodraport("Zlecenia.Zlecenia_Operacje", "Lp", "Nr", "Norma", "Symbol", "Nazwa", "Tpz", "Tj", "Opis", "Uwagi", "Kolejnosc", "KodKresk");
            uklad.DodajPodraport("Zlecenia.Skladniki_Zlecenia", "Ilosc", "IloscNetto", "Lp", "Nazwa", "Symbol", "Uwagi", "Jm");
        }
    }
}
