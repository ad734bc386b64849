using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;

namespace Alrizo
{
    /// <summary>
    /// Common layout of the order printouts that RapDruk fills (from DsRapZlecenia or from the order report models),
    /// built into a report: a page header with the fields the print code sets, one line per order, and one
    /// sub-report per child table or list (operations, components, materials, custom fields). Sizes are hundredths of an inch.
    /// </summary>
    internal class UkladKartyZlecenia
    {
        private const float Szerokosc = 627f;
        private const float WysokoscWiersza = 20f;
        private const float SzerokoscOpisu = 160f;

        private readonly PageHeaderBand naglowek = new PageHeaderBand();
        private readonly DetailBand szczegoly = new DetailBand();
        private readonly Dictionary<string, DetailReportBand> podraporty = new Dictionary<string, DetailReportBand>();

        private readonly XtraReport raport;

        public UkladKartyZlecenia(XtraReport raport, string nazwa)
        {
            this.raport = raport;
            raport.DisplayName = nazwa;
            raport.Name = raport.GetType().Name;
            naglowek.Name = "PageHeader";
            szczegoly.Name = "Detail";
            raport.Bands.Add(naglowek);
            raport.Bands.Add(szczegoly);
        }

        /// <summary>
        /// A caption and the label beside it in the page header; the print code sets the label's text.
        /// </summary>
        public XRLabel DodajPole(string opis)
        {
            float y = naglowek.HeightF;
            naglowek.Controls.Add(new XRLabel { Text = opis, LocationFloat = new PointFloat(0f, y), SizeF = new SizeF(SzerokoscOpisu, WysokoscWiersza) });
            var pole = new XRLabel { LocationFloat = new PointFloat(SzerokoscOpisu, y), SizeF = new SizeF(Szerokosc - SzerokoscOpisu, WysokoscWiersza) };
            naglowek.Controls.Add(pole);
            naglowek.HeightF = y + WysokoscWiersza;
            return pole;
        }

        /// <summary>
        /// The order's barcode at the top of the page header.
        /// </summary>
        public XRBarCode DodajKodKreskowy()
        {
            float y = naglowek.HeightF;
            var kod = new XRBarCode { LocationFloat = new PointFloat(0f, y), SizeF = new SizeF(300f, 60f) };
            naglowek.Controls.Add(kod);
            naglowek.HeightF = y + 60f;
            return kod;
        }

        /// <summary>
        /// One line per order with the given columns of table Zlecenia, their captions closing the page header.
        /// </summary>
        public void DodajKolumnyZlecen(params string[] kolumny)
        {
            DodajKolumny("Zlecenia", kolumny);
        }

        /// <summary>
        /// One line per row of the report's data (sciezka: the table or list member, empty for the data source
        /// itself) with the given columns, their captions closing the page header.
        /// </summary>
        public void DodajKolumny(string sciezka, params string[] kolumny)
        {
            float y = naglowek.HeightF;
            DodajWiersz(naglowek, y, null, kolumny);
            naglowek.HeightF = y + WysokoscWiersza;
            DodajWiersz(szczegoly, 0f, sciezka, kolumny);
            szczegoly.HeightF = WysokoscWiersza;
        }

        /// <summary>
        /// A sub-report over a child table of the data set (a relation path such as "Zlecenia.Zlecenia_Operacje"):
        /// a header with the column captions and one line per child row; parents are added before their children.
        /// </summary>
        public DetailReportBand DodajPodraport(string sciezka, params string[] kolumny)
        {
            var podraport = new DetailReportBand { DataMember = sciezka, Level = podraporty.Count, Name = "DetailReport" + podraporty.Count };
            podraport.ReportPrintOptions.PrintOnEmptyDataSource = false;
            var naglowekPodraportu = new GroupHeaderBand { HeightF = WysokoscWiersza };
            DodajWiersz(naglowekPodraportu, 0f, null, kolumny);
            var wiersz = new DetailBand { HeightF = kolumny.Length > 0 && System.Array.IndexOf(kolumny, "KodKresk") >= 0 ? 50f : WysokoscWiersza };
            DodajWiersz(wiersz, 0f, sciezka, kolumny);
            podraport.Bands.Add(naglowekPodraportu);
            podraport.Bands.Add(wiersz);
            // A sub-report over a child of another sub-report's table is printed inside that sub-report.
            DetailReportBand nadrzedny;
            int kropka = sciezka.LastIndexOf('.');
            if (kropka > 0 && podraporty.TryGetValue(sciezka.Substring(0, kropka), out nadrzedny))
                nadrzedny.Bands.Add(podraport);
            else
                raport.Bands.Add(podraport);
            podraporty.Add(sciezka, podraport);
            return podraport;
        }

        /// <summary>
        /// Shows or hides the sub-report over the given relation path (none is a no-op).
        /// </summary>
        public void UstawWidocznoscPodraportu(string sciezka, bool widoczny)
        {
            DetailReportBand podraport;
            if (podraporty.TryGetValue(sciezka, out podraport))
                podraport.Visible = widoczny;
        }

        /// <summary>
        /// Shows or hides the barcode column of the sub-report over the given relation path.
        /// </summary>
        public void UstawWidocznoscKodowKreskowych(string sciezka, bool widoczne)
        {
            DetailReportBand podraport;
            if (!podraporty.TryGetValue(sciezka, out podraport))
                return;
            foreach (var pasmo in podraport.Bands)
                foreach (var kontrolka in pasmo.Controls)
                    if (kontrolka is XRBarCode)
                        kontrolka.Visible = widoczne;
        }

        /// <summary>
        /// Labels side by side across the page: captions (no data path) or values bound to path.column;
        /// the column KodKresk is printed as a barcode.
        /// </summary>
        private static void DodajWiersz(Band pasmo, float y, string sciezka, string[] kolumny)
        {
            if (kolumny.Length == 0)
                return;
            float szerokosc = Szerokosc / kolumny.Length;
            for (int i = 0; i < kolumny.Length; i++)
            {
                XRControl kontrolka;
                if (sciezka != null && kolumny[i] == "KodKresk")
                    kontrolka = new XRBarCode { SizeF = new SizeF(szerokosc, 50f) };
                else
                    kontrolka = new XRLabel { SizeF = new SizeF(szerokosc, WysokoscWiersza) };
                kontrolka.LocationFloat = new PointFloat(i * szerokosc, y);
                if (sciezka == null)
                    kontrolka.Text = kolumny[i];
                else
                    kontrolka.DataBindings.Add(new XRBinding("Text", null, sciezka.Length == 0 ? kolumny[i] : sciezka + "." + kolumny[i]));
                pasmo.Controls.Add(kontrolka);
            }
        }
    }
}
