/*
 * Builds the data behind the production-order report from orders, their production orders and the
 * articles they use. The two field-copy methods read an article's extra data through
 * SerwisDaneDodatkoweDlaRaportow and turn it into name/value rows of the report's typed dataset.
 * Product-level rows are keyed by the order id and component rows by the component id. The rows
 * are only collected in the caller's list, not added to a table. The public loader clears that
 * service's cache and then groups production orders under their order. It fills operations,
 * components and optional stock for each one, copies the components up to the order and runs an
 * optional epilog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;

using PLib = Alrizo.Tools;

using DB = Alrizo.Baza.Db;
using Alrizo.UI.Reports;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Alrizo.Baza;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.UI.Modele.RaportyZlecen;
using Alrizo.UI.Logika;
using Alrizo.UI.Tasks;

namespace Alrizo
{
    public partial class RapDruk
    {
        /// <summary>
        /// Makes name/value rows for the order's main product: first every custom field from
        /// PolaWlasne, whatever its value, then each of PoleExStandard1 to 8 whose Wartosc is not
        /// null or empty. For example, two custom fields plus values only in slots 3 and 7 add four
        /// rows, in that order. Zlecenie.ProduktGlowny is read without a null check, so the caller
        /// must make sure it is set; only its TowarWidok is tested.
        /// </summary>
        private void DodajPolaWlasneRozszerzoneIStandardoweDlaProduktuZlecenia(XtraRe22 report, List<DsRapZlecenia.PolaWlasneProduktuZleceniaRow> polaWlasneProduktuZleceniaList, XpoZlecenia Zlecenie)
        {
            XpoTowView twView = Zlecenie.ProduktGlowny.TowarWidok;
            if (twView != null)
            {
                var daneDodatkoweTowaru = SerwisDaneDodatkoweDlaRaportow.ZwrocDaneDodatkoweDlaTowaru(twView);
                foreach (var poleWlasne in daneDodatkoweTowaru.PolaWlasne)
                {
                    DsRapZlecenia.PolaWlasneProduktuZleceniaRow polaWlasneProduktuZleceniaRow = report.DsRapZlec.PolaWlasneProduktuZlecenia.NewPolaWlasneProduktuZleceniaRow();

                    // The order id comes from the first row of report.DsRapZlec.Zlecenia, not from
                    // the Zlecenie argument. That table must already hold at least one row before
                    // this is called, and every row made here carries that first row's id.
                    DsRapZlecenia.ZleceniaRow zlecRow = (DsRapZlecenia.ZleceniaRow)report.DsRapZlec.Zlecenia.Rows[0];
                    
                    polaWlasneProduktuZleceniaRow.IdZlecenia = zlecRow.Id;
                    polaWlasneProduktuZleceniaRow.Nazwa = poleWlasne.Nazwa;
                    polaWlasneProduktuZleceniaRow.Wartosc = poleWlasne.Wartosc;

                    polaWlasneProduktuZleceniaList.Add(polaWlasneProduktuZleceniaRow);
                }

                // The eight standard slots are checked one by one. A slot with an empty value adds
                // no row, so the row count depends only on which slots hold text.
                if (!String.IsNullOrEmpty(daneDodatkoweTowaru.PoleExStandard1.Wartosc))
                {
                    DsRapZlecenia.PolaWlasneProduktuZleceniaRow polaWlasneProduktuZleceniaRow = report.DsRapZlec.PolaWlasneProduktuZlecenia.NewPolaWlasneProduktuZleceniaRow();
                    DsRapZlecenia.ZleceniaRow zlecRow = (DsRapZlecenia.ZleceniaRow)report.DsRapZlec.Zlecenia.Rows[0];
                    polaWlasneProduktuZleceniaRow.IdZlecenia = zlecRow.Id;
                    polaWlasneProduktuZleceniaRow.Nazwa = daneDodatkoweTowaru.PoleExStandard1.Nazwa;
                    polaWlasneProduktuZleceniaRow.Wartosc = daneDodatkoweTowaru.PoleExStandard1.Wartosc;

                    polaWlasneProduktuZleceniaList.Add(polaWlasneProduktuZleceniaRow);
                }

                if (!String.IsNullOrEmpty(daneDodatkoweTowaru.PoleExStandard2.Wartosc))
                {
                    DsRapZlecenia.PolaWlasneProduktuZleceniaRow polaWlasneProduktuZleceniaRow = report.DsRapZlec.PolaWlasneProduktuZlecenia.NewPolaWlasneProduktuZleceniaRow();
                    DsRapZlecenia.ZleceniaRow zlecRow = (DsRapZlecenia.ZleceniaRow)report.DsRapZlec.Zlecenia.Rows[0];
                    polaWlasneProduktuZleceniaRow.IdZlecenia = zlecRow.Id;
                    polaWlasneProduktuZleceniaRow.Nazwa = daneDodatkoweTowaru.PoleExStandard2.Nazwa;
                    polaWlasneProduktuZleceniaRow.Wartosc = daneDodatkoweTowaru.PoleExStandard2.Wartosc;

                    polaWlasneProduktuZleceniaList.Add(polaWlasneProduktuZleceniaRow);
                }

                if (!String.IsNullOrEmpty(daneDodatkoweTowaru.PoleExStandard3.Wartosc))
                {
                    DsRapZlecenia.PolaWlasneProduktuZleceniaRow polaWlasneProduktuZleceniaRow = report.DsRapZlec.PolaWlasneProduktuZlecenia.NewPolaWlasneProduktuZleceniaRow();
                    DsRapZlecenia.ZleceniaRow zlecRow = (DsRapZlecenia.ZleceniaRow)report.DsRapZlec.Zlecenia.Rows[0];
                    polaWlasneProduktuZleceniaRow.IdZlecenia = zlecRow.Id;
                    polaWlasneProduktuZleceniaRow.Nazwa = daneDodatkoweTowaru.PoleExStandard3.Nazwa;
                    polaWlasneProduktuZleceniaRow.Wartosc = daneDodatkoweTowaru.PoleExStandard3.Wartosc;

                    polaWlasneProduktuZleceniaList.Add(polaWlasneProduktuZleceniaRow);
                }

                if (!String.IsNullOrEmpty(daneDodatkoweTowaru.PoleExStandard4.Wartosc))
                {
                    DsRapZlecenia.PolaWlasneProduktuZleceniaRow polaWlasneProduktuZleceniaRow = report.DsRapZlec.PolaWlasneProduktuZlecenia.NewPolaWlasneProduktuZleceniaRow();
                    DsRapZlecenia.ZleceniaRow zlecRow = (DsRapZlecenia.ZleceniaRow)report.DsRapZlec.Zlecenia.Rows[0];
                    polaWlasneProduktuZleceniaRow.IdZlecenia = zlecRow.Id;
                    polaWlasneProduktuZleceniaRow.Nazwa = daneDodatkoweTowaru.PoleExStandard4.Nazwa;
                    polaWlasneProduktuZleceniaRow.Wartosc = daneDodatkoweTowaru.PoleExStandard4.Wartosc;

                    polaWlasneProduktuZleceniaList.Add(polaWlasneProduktuZleceniaRow);
                }

                if (!String.IsNullOrEmpty(daneDodatkoweTowaru.PoleExStandard5.Wartosc))
                {
                    DsRapZlecenia.PolaWlasneProduktuZleceniaRow polaWlasneProduktuZleceniaRow = report.DsRapZlec.PolaWlasneProduktuZlecenia.NewPolaWlasneProduktuZleceniaRow();
                    DsRapZlecenia.ZleceniaRow zlecRow = (DsRapZlecenia.ZleceniaRow)report.DsRapZlec.Zlecenia.Rows[0];
                    polaWlasneProduktuZleceniaRow.IdZlecenia = zlecRow.Id;
                    polaWlasneProduktuZleceniaRow.Nazwa = daneDodatkoweTowaru.PoleExStandard5.Nazwa;
                    polaWlasneProduktuZleceniaRow.Wartosc = daneDodatkoweTowaru.PoleExStandard5.Wartosc;

                    polaWlasneProduktuZleceniaList.Add(polaWlasneProduktuZleceniaRow);
                }

                if (!String.IsNullOrEmpty(daneDodatkoweTowaru.PoleExStandard6.Wartosc))
                {
                    DsRapZlecenia.PolaWlasneProduktuZleceniaRow polaWlasneProduktuZleceniaRow = report.DsRapZlec.PolaWlasneProduktuZlecenia.NewPolaWlasneProduktuZleceniaRow();
                    DsRapZlecenia.ZleceniaRow zlecRow = (DsRapZlecenia.ZleceniaRow)report.DsRapZlec.Zlecenia.Rows[0];
                    polaWlasneProduktuZleceniaRow.IdZlecenia = zlecRow.Id;
                    polaWlasneProduktuZleceniaRow.Nazwa = daneDodatkoweTowaru.PoleExStandard6.Nazwa;
                    polaWlasneProduktuZleceniaRow.Wartosc = daneDodatkoweTowaru.PoleExStandard6.Wartosc;

                    polaWlasneProduktuZleceniaList.Add(polaWlasneProduktuZleceniaRow);
                }

                if (!String.IsNullOrEmpty(daneDodatkoweTowaru.PoleExStandard7.Wartosc))
                {
                    DsRapZlecenia.PolaWlasneProduktuZleceniaRow polaWlasneProduktuZleceniaRow = report.DsRapZlec.PolaWlasneProduktuZlecenia.NewPolaWlasneProduktuZleceniaRow();
                    DsRapZlecenia.ZleceniaRow zlecRow = (DsRapZlecenia.ZleceniaRow)report.DsRapZlec.Zlecenia.Rows[0];
                    polaWlasneProduktuZleceniaRow.IdZlecenia = zlecRow.Id;
                    polaWlasneProduktuZleceniaRow.Nazwa = daneDodatkoweTowaru.PoleExStandard7.Nazwa;
                    polaWlasneProduktuZleceniaRow.Wartosc = daneDodatkoweTowaru.PoleExStandard7.Wartosc;

                    polaWlasneProduktuZleceniaList.Add(polaWlasneProduktuZleceniaRow);
                }

                if (!String.IsNullOrEmpty(daneDodatkoweTowaru.PoleExStandard8.Wartosc))
                {
                    DsRapZlecenia.PolaWlasneProduktuZleceniaRow polaWlasneProduktuZleceniaRow = report.DsRapZlec.PolaWlasneProduktuZlecenia.NewPolaWlasneProduktuZleceniaRow();
                    DsRapZlecenia.ZleceniaRow zlecRow = (DsRapZlecenia.ZleceniaRow)report.DsRapZlec.Zlecenia.Rows[0];
                    polaWlasneProduktuZleceniaRow.IdZlecenia = zlecRow.Id;
                    polaWlasneProduktuZleceniaRow.Nazwa = daneDodatkoweTowaru.PoleExStandard8.Nazwa;
                    polaWlasneProduktuZleceniaRow.Wartosc = daneDodatkoweTowaru.PoleExStandard8.Wartosc;

                    polaWlasneProduktuZleceniaList.Add(polaWlasneProduktuZleceniaRow);
                }
            }
        }

        /// <summary>
        /// Works like the product version but for one component. The rows are keyed by
        /// skladRow.IdSkladnika, so nothing here depends on the Zlecenia table. The report is used
        /// only to create rows of the PolaWlasne schema.
        /// </summary>
        private static void DodajPolaWlasneRozszerzoneIStandardoweDlaSkladnikowZlecenia(XtraRe22 report, List<Alrizo.UI.Reports.DsRapZlecenia.PolaWlasneRow> polaWlasneList, DsRapZlecenia.SkladnikiRow skladRow, XpoTowView towarWidok)
        {
            // With no article view the method adds nothing and the list is left as it was.
            if (towarWidok != null)
            {
                var daneDodatkoweTowaru = SerwisDaneDodatkoweDlaRaportow.ZwrocDaneDodatkoweDlaTowaru(towarWidok);
                // Custom fields come first and are copied even when their value is empty. The
                // standard slots that follow are filtered on a non-empty Wartosc.
                foreach (var poleWlasne in daneDodatkoweTowaru.PolaWlasne)
                {
                    DsRapZlecenia.PolaWlasneRow polaWlasneSkladnikaRow = report.DsRapZlec.PolaWlasne.NewPolaWlasneRow();
                    polaWlasneSkladnikaRow.IdSkladnika = skladRow.IdSkladnika;
                    polaWlasneSkladnikaRow.Nazwa = poleWlasne.Nazwa;
                    polaWlasneSkladnikaRow.Wartosc = poleWlasne.Wartosc;
                    polaWlasneList.Add(polaWlasneSkladnikaRow);
                }

                if (!String.IsNullOrEmpty(daneDodatkoweTowaru.PoleExStandard1.Wartosc))
                {
                    DsRapZlecenia.PolaWlasneRow polaWlasneSkladnikaRow = report.DsRapZlec.PolaWlasne.NewPolaWlasneRow();
                    polaWlasneSkladnikaRow.IdSkladnika = skladRow.IdSkladnika;
                    polaWlasneSkladnikaRow.Nazwa = daneDodatkoweTowaru.PoleExStandard1.Nazwa;
                    polaWlasneSkladnikaRow.Wartosc = daneDodatkoweTowaru.PoleExStandard1.Wartosc;
                    polaWlasneList.Add(polaWlasneSkladnikaRow);
                }

                if (!String.IsNullOrEmpty(daneDodatkoweTowaru.PoleExStandard2.Wartosc))
                {
                    DsRapZlecenia.PolaWlasneRow polaWlasneSkladnikaRow = report.DsRapZlec.PolaWlasne.NewPolaWlasneRow();
                    polaWlasneSkladnikaRow.IdSkladnika = skladRow.IdSkladnika;
                    polaWlasneSkladnikaRow.Nazwa = daneDodatkoweTowaru.PoleExStandard2.Nazwa;
                    polaWlasneSkladnikaRow.Wartosc = daneDodatkoweTowaru.PoleExStandard2.Wartosc;
                    polaWlasneList.Add(polaWlasneSkladnikaRow);
                }

                if (!String.IsNullOrEmpty(daneDodatkoweTowaru.PoleExStandard3.Wartosc))
                {
                    DsRapZlecenia.PolaWlasneRow polaWlasneSkladnikaRow = report.DsRapZlec.PolaWlasne.NewPolaWlasneRow();
                    polaWlasneSkladnikaRow.IdSkladnika = skladRow.IdSkladnika;
                    polaWlasneSkladnikaRow.Nazwa = daneDodatkoweTowaru.PoleExStandard3.Nazwa;
                    polaWlasneSkladnikaRow.Wartosc = daneDodatkoweTowaru.PoleExStandard3.Wartosc;
                    polaWlasneList.Add(polaWlasneSkladnikaRow);
                }

                if (!String.IsNullOrEmpty(daneDodatkoweTowaru.PoleExStandard4.Wartosc))
                {
                    DsRapZlecenia.PolaWlasneRow polaWlasneSkladnikaRow = report.DsRapZlec.PolaWlasne.NewPolaWlasneRow();
                    polaWlasneSkladnikaRow.IdSkladnika = skladRow.IdSkladnika;
                    polaWlasneSkladnikaRow.Nazwa = daneDodatkoweTowaru.PoleExStandard4.Nazwa;
                    polaWlasneSkladnikaRow.Wartosc = daneDodatkoweTowaru.PoleExStandard4.Wartosc;
                    polaWlasneList.Add(polaWlasneSkladnikaRow);
                }

                if (!String.IsNullOrEmpty(daneDodatkoweTowaru.PoleExStandard5.Wartosc))
                {
                    DsRapZlecenia.PolaWlasneRow polaWlasneSkladnikaRow = report.DsRapZlec.PolaWlasne.NewPolaWlasneRow();
                    polaWlasneSkladnikaRow.IdSkladnika = skladRow.IdSkladnika;
                    polaWlasneSkladnikaRow.Nazwa = daneDodatkoweTowaru.PoleExStandard5.Nazwa;
                    polaWlasneSkladnikaRow.Wartosc = daneDodatkoweTowaru.PoleExStandard5.Wartosc;
                    polaWlasneList.Add(polaWlasneSkladnikaRow);
                }

                if (!String.IsNullOrEmpty(daneDodatkoweTowaru.PoleExStandard6.Wartosc))
                {
                    DsRapZlecenia.PolaWlasneRow polaWlasneSkladnikaRow = report.DsRapZlec.PolaWlasne.NewPolaWlasneRow();
                    polaWlasneSkladnikaRow.IdSkladnika = skladRow.IdSkladnika;
                    polaWlasneSkladnikaRow.Nazwa = daneDodatkoweTowaru.PoleExStandard6.Nazwa;
                    polaWlasneSkladnikaRow.Wartosc = daneDodatkoweTowaru.PoleExStandard6.Wartosc;
                    polaWlasneList.Add(polaWlasneSkladnikaRow);
                }

                if (!String.IsNullOrEmpty(daneDodatkoweTowaru.PoleExStandard7.Wartosc))
                {
                    DsRapZlecenia.PolaWlasneRow polaWlasneSkladnikaRow = report.DsRapZlec.PolaWlasne.NewPolaWlasneRow();
                    polaWlasneSkladnikaRow.IdSkladnika = skladRow.IdSkladnika;
                    polaWlasneSkladnikaRow.Nazwa = daneDodatkoweTowaru.PoleExStandard7.Nazwa;
                    polaWlasneSkladnikaRow.Wartosc = daneDodatkoweTowaru.PoleExStandard7.Wartosc;
                    polaWlasneList.Add(polaWlasneSkladnikaRow);
                }

                if (!String.IsNullOrEmpty(daneDodatkoweTowaru.PoleExStandard8.Wartosc))
                {
                    DsRapZlecenia.PolaWlasneRow polaWlasneSkladnikaRow = report.DsRapZlec.PolaWlasne.NewPolaWlasneRow();
                    polaWlasneSkladnikaRow.IdSkladnika = skladRow.IdSkladnika;
                    polaWlasneSkladnikaRow.Nazwa = daneDodatkoweTowaru.PoleExStandard8.Nazwa;
                    polaWlasneSkladnikaRow.Wartosc = daneDodatkoweTowaru.PoleExStandard8.Wartosc;
                    polaWlasneList.Add(polaWlasneSkladnikaRow);
                }

            }
        }


        /// <summary>
        /// Turns a flat list of production orders into one ZlecenieRaport per distinct order
        /// number, keeping the order of first appearance. Each production order gets its extra
        /// data, operations sorted by number and components. Stock figures are added when the
        /// global config asks for them. An empty input returns an empty list, but the cache is
        /// still cleared and the warehouses still loaded.
        /// </summary>
        public static List<ZlecenieRaport> ZaladujDaneRaportuZeZlecenProdukcyjnych(List<XpoZleceniaProdukcyjne> zleceniaProdukcyjne)
        {
            var zleceniaRaportList = new List<ZlecenieRaport>();
            //Czyszczenie cache przy drukowaniu raportu leceń
            SerwisDaneDodatkoweDlaRaportow.WyczyscCache();

            // Runs before the loop, which looks warehouses up in Mag.DsMagazyn.Magazyny and reads
            // stock through Mag.GetStan for each component.
            Alrizo.Baza.Db.Mag.FillMagazyny();

            // Keyed by the order's Numer, so production orders sharing a number are gathered under
            // one ZlecenieRaport. zleceniaRaportList keeps the same objects in first-seen order
            // for the result.
            Dictionary<string, ZlecenieRaport> zlecenieRaportDict = new Dictionary<string, ZlecenieRaport>();

            // indeksZlecenia counts distinct orders and indeksZlecenProdukcyjnych counts every
            // production order across the whole call. For input with order numbers A, A, B, the
            // orders get Index 1 and 2 and the production orders get Indeks 1, 2 and 3.
            var indeksZlecenia = 1;
            var indeksZlecenProdukcyjnych = 1;
            foreach (var zp in zleceniaProdukcyjne)
            {
                ZlecenieRaport zlecenie = null;

                if (!zlecenieRaportDict.ContainsKey(zp.Zlecenie.Numer))
                {
                    zlecenie = new ZlecenieRaport(zp.Zlecenie);
                    zlecenie.Index = indeksZlecenia++;
                    zleceniaRaportList.Add(zlecenie);

                    // Order-level extra data is fetched once per order number, from the first
                    // production order that brings it.
                    zlecenie.AlrizoDaneDaneDodatkowe = SerwisDaneDodatkoweDlaRaportow.ZwrocDaneDodatkoweDlaZlecenie(zp.Zlecenie);

                    // Without a main product, the order's DaneDodatkowe is left as the
                    // ZlecenieRaport constructor set it.
                    if (zp.Zlecenie.ProduktGlowny != null)
                    {
                        zlecenie.DaneDodatkowe = SerwisDaneDodatkoweDlaRaportow.ZwrocDaneDodatkoweDlaTowaru(zp.Zlecenie.ProduktGlowny.TowarWidok);
                    }
                    
                    zlecenieRaportDict.Add(zp.Zlecenie.Numer, zlecenie);
                }

                // Reading back from the dictionary gives the new order and an already-seen order
                // the same path from here on.
                zlecenie = zlecenieRaportDict[zp.Zlecenie.Numer];

                ZlecenieProdukcyjneRaport zlecenieProdukcyjne = new ZlecenieProdukcyjneRaport(zp);
                zlecenieProdukcyjne.Indeks = indeksZlecenProdukcyjnych++;

                // Product extra data is fetched only for production orders that have a product and
                // are neither ZlecenieKl nor ZlecenieWysylki. Other production orders still get
                // their own order-level data on the next line.
                if (!zp.ZlecenieKl && !zp.ZlecenieWysylki && zp.Produkt != null)
                {
                    zlecenieProdukcyjne.DaneDodatkowe = SerwisDaneDodatkoweDlaRaportow.ZwrocDaneDodatkoweDlaTowaru(zp.Produkt.TowarWidok);
                }

                zlecenieProdukcyjne.AlrizoDaneDaneDodatkowe = SerwisDaneDodatkoweDlaRaportow.ZwrocDaneDodatkoweDlaZlecenieProdukcyjne(zp);
                
                // Operations are numbered in two ways: Indeks runs 1, 2, 3 and LiczbaPorzadkowa
                // runs 10, 20, 30.
                var licznikPor = 0;

                var indeks = 1;
                if (zp.Produkt != null)
                {
                    
                    // The sort is set on zp.Operacje itself before enumerating it, so the
                    // numbering follows NrOperacji ascending. The collection stays sorted for any
                    // later use of zp.
                    var sort = new SortingCollection();
                    sort.Add(new SortProperty("NrOperacji", SortingDirection.Ascending));
                    zp.Operacje.Sorting = sort;

                    foreach (XpoZleceniaOperacje op in zp.Operacje)
                    {
                        var operacjaRaport = new OperacjaZleceniaProdukcyjnegoRaport(op, true);
                        operacjaRaport.Indeks = indeks++;

                        zlecenieProdukcyjne.ListaOperacji.Add(operacjaRaport);

                        licznikPor += 10;
                        operacjaRaport.LiczbaPorzadkowa = licznikPor;
                    }
                }

                // Both counters restart for components and rise together by 1. Each component
                // therefore ends up with equal Indeks and LiczbaPorzadkowa, starting at 1 in every
                // production order.
                licznikPor = 1;
                indeks = 1;
                // Components come from zp.Skladnik when it is set. Otherwise they come from the
                // components of the parent order, read through zp.Zlecenie in the else branch.
                if (zp.Skladnik != null)
                {
                    foreach (XpoZleceniaSkladniki sklad in zp.Skladnik.Skladniki)
                    {
                        var skladnikRaport = new SkladnikZleceniaProdukcyjnegoRaport(sklad, null);

                        skladnikRaport.Indeks = indeks++;

                        zlecenieProdukcyjne.ListaSkladnikow.Add(skladnikRaport);
                        skladnikRaport.LiczbaPorzadkowa = licznikPor++;
                        skladnikRaport.DaneDodatkowe = SerwisDaneDodatkoweDlaRaportow.ZwrocDaneDodatkoweDlaTowaru(sklad.Towar.TowarWidok);

                        // The config is read once per component. In this branch the warehouse
                        // fields are filled only when stock reading is on, while the other branch
                        // fills them always.
                        if (KonfigAplikacjiGlobalny.PobierzKonfig().RaportZleceniaPobierajStany)
                        {
                            decimal stan, rezerwacja;
                            // Stock and reservation are read for the warehouse returned by
                            // ZleceniaSerwis.PobierzMagazynDlaTowaru. The warehouse id, name and
                            // symbol below come from the article's own MagazynId.
                            Alrizo.Baza.Db.Mag.GetStan(ZleceniaSerwis.PobierzMagazynDlaTowaru(sklad.Towar, zp), sklad.Towar.TowId, out stan, out rezerwacja);

                            skladnikRaport.Stan = stan;
                            skladnikRaport.StanRezerwacji = rezerwacja;

                            // A null Towar maps to id -1. A warehouse the list does not hold
                            // leaves the three warehouse fields unset.
                            var magazyn = Alrizo.Baza.Db.Mag.DsMagazyn.Magazyny.FirstOrDefault(m => m.ID == (sklad.Towar != null ? sklad.Towar.MagazynId : -1));

                            if (magazyn != null)
                            {
                                skladnikRaport.MagazynId = magazyn.ID;
                                skladnikRaport.MagazynNazwa = magazyn.Nazwa;
                                skladnikRaport.MagazynSymbol = magazyn.Symbol;
                            }
                        }                        
                    }
                }
                else
                {
                    // GetSklad is called before SkladnikiZlecenia is passed to GetList, so the
                    // list is read after that call.
                    zp.Zlecenie.GetSklad();

                    Session ses = zp.Session;

                    foreach (Alrizo.Types.SkladnikZlecenia skladnik in zp.Zlecenie.GetList(zp.Zlecenie.SkladnikiZlecenia, 0))
                    {
                        // The article view is looked up by IdTowaru in the production order's own
                        // session. A component whose id finds no object is skipped without using
                        // up an Indeks or LiczbaPorzadkowa number.
                        var towarWidok = ses.GetObjectByKey<XpoTowView>(skladnik.IdTowaru);

                        if (towarWidok != null)
                        {
                            var skladnikRaport = new SkladnikZleceniaProdukcyjnegoRaport(skladnik, towarWidok.Towar, zp.Zlecenie);

                            skladnikRaport.Indeks = indeks++;

                            zlecenieProdukcyjne.ListaSkladnikow.Add(skladnikRaport);
                            skladnikRaport.LiczbaPorzadkowa = licznikPor++;
                            skladnikRaport.DaneDodatkowe = SerwisDaneDodatkoweDlaRaportow.ZwrocDaneDodatkoweDlaTowaru(towarWidok);

                            // Here the warehouse comes from the view's MagazynId and is filled
                            // whether or not stock reading is enabled.
                            var magazyn = Alrizo.Baza.Db.Mag.DsMagazyn.Magazyny.FirstOrDefault(m => m.ID == towarWidok.MagazynId);

                            if (magazyn != null)
                            {
                                skladnikRaport.MagazynId = magazyn.ID;
                                skladnikRaport.MagazynNazwa = magazyn.Nazwa;
                                skladnikRaport.MagazynSymbol = magazyn.Symbol;
                            }

                            if (KonfigAplikacjiGlobalny.PobierzKonfig().RaportZleceniaPobierajStany)
                            {
                                decimal stan = (decimal)0;
                                decimal rezerwacja = (decimal)0;
                                Alrizo.Baza.Db.Mag.GetStan(ZleceniaSerwis.PobierzMagazynDlaTowaru(towarWidok.Towar, zp), towarWidok.TowId, out stan, out rezerwacja);

                                skladnikRaport.Stan = stan;
                                skladnikRaport.StanRezerwacji = rezerwacja;
                            }
                        }
                    }
                }

                // Each production order is attached to its order only after its operations and
                // components are complete.
                zlecenie.ZleceniaProdukcyjne.Add(zlecenieProdukcyjne);
            }

            //Przerzucam skladnike ze zleceń produkcyjnych do zbiorowog zlecenia na skladniki
            foreach (var zlecenieReport in zleceniaRaportList)
            {
                // Runs after all production orders are built. Each order's component list is
                // created if missing and gets the components of all its production orders
                // appended, in sequence. Nothing is merged, so a component used by two production
                // orders appears twice. The numbering restarts per production order, giving
                // sequences such as 1, 2, 1, 2, 3.
                foreach (var zlecenieProdukcyjne in zlecenieReport.ZleceniaProdukcyjne)
                {
                    if (zlecenieReport.ListaSkladnikow == null)
                    {
                        zlecenieReport.ListaSkladnikow = new List<SkladnikZleceniaProdukcyjnegoRaport>();
                    }

                    if (zlecenieProdukcyjne.ListaSkladnikow != null &&
                        zlecenieProdukcyjne.ListaSkladnikow.Count > 0)
                    {
                        zlecenieReport.ListaSkladnikow.AddRange(zlecenieProdukcyjne.ListaSkladnikow);
                    }
                }
            }

            // The epilog may be null, in which case the list is returned as built. When present,
            // it gets both the finished report list and the original input list before the return.
            var epilog = Alrizo.Types.Fabryka.FabrykaObiektow.FabrykaObiektow.Fabryka.GetInstance<EpilogLadowaniaDanychDoRaportuZlecen>(false);

            if (epilog != null)
            {
                epilog.Wykonaj(zleceniaRaportList, zleceniaProdukcyjne);
            }
            
            return zleceniaRaportList;
        }
    }
}
