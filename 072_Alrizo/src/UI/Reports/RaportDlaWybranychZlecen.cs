using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using Alrizo.UI.Modele.RaportyZlecen;

namespace Alrizo.UI.Reports
{
    /// <summary>
    /// Report for the picked orders (template 32): the orders of one ZleceniaRaport and the summed
    /// components they need.
    /// </summary>
    public class RaportDlaWybranychZlecen : XtraReport, IRaportInicjalizujDomyslneDane
    {
        private readonly UkladKartyZlecenia uklad;

        /// <summary>
        /// With inicjalizujDomyslneDane the report is bound to an empty selection until the caller sets its data.
        /// </summary>
        public RaportDlaWybranychZlecen(bool inicjalizujDomyslneDane)
        {
            uklad = new UkladKartyZlecenia(this, "Raport dla wybranych zleceń");
            uklad.DodajPodraport("Zlecenia", "NumerZlecenia", "KodProduktu", "NazwaProduktu", "Ilosc", "Jm", "NumerZamowienia");
            uklad.DodajPodraport("PodsumowaniaSkladnikow", "KodSkladnika", "NazwaSkladnika", "Ilosc", "Jm");
            if (inicjalizujDomyslneDane)
                InicjalizujDomyslneDane();
        }

        public void InicjalizujDomyslneDane()
        {
            DataSource = new List<ZleceniaRaport> { new ZleceniaRaport() };
        }
    }
}
