/*
 * Computes planned and actual production costs (materials, labour, machines and overheads) for
 * whole orders, production orders, products and product variants, and records deferred costs
 * against production orders. Planned figures walk the product structure recursively, from variant
 * to component to sub-variant, with a depth limit and a cycle check, and apply percentage labour
 * and material markups at each level. Actual labour is priced by consuming date-sorted work
 * reports per operation. Actual materials are either summed from issue documents with source
 * Reczny, or allocated oldest-first over cost document positions, and that allocation writes the
 * consumed quantities back through the session. Param.KosztProduktu,
 * Param.CzyKontrolowacKosztyMaszyn and the global config flag NaliczajKosztyWedlugPlanowanych
 * choose which formulas run.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Alrizo.Baza.Exceptions;
using Alrizo.Baza.Progs;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Dokumenty;
using Alrizo.Baza.Tabele.Zlecenia.Koszty;
using Alrizo.Tools.Logowanie;
using Alrizo.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrizo.Baza.Serwisy
{
    /// <summary>
    /// Every member is static, so the class keeps no per-instance state; the logger is its only
    /// shared field.
    /// </summary>
    public class KosztySerwis
    {

        /// <summary>
        /// Shared by all calls and written to only by WyliczKosztPracyPlanowany, which traces each
        /// step of its sum so a planned labour figure can be followed term by term.
        /// </summary>
        static Logger _logger = new Logger("KosztySerwis");

        #region GetKosztMaszyny
        /// <summary>
        /// Returns the mean hourly machine rate for the production order, not a total; callers
        /// multiply it by hours and quantity. It is 0 when the order has no machine links, when
        /// machine control is off, or when every link is skipped by the filter below.
        /// </summary>
        public static decimal GetKosztMaszyny(XpoZleceniaProdukcyjne zlecenieProdukcyjne)
        {
            if (zlecenieProdukcyjne.Maszyny.Count == 0 || !Param.CzyKontrolowacKosztyMaszyn)
            {
                return 0;
            }
            decimal koszt = 0;
            int liczbaMaszyn = 0;
            foreach (XpoZleceniaMaszyny znak in zlecenieProdukcyjne.Maszyny)
            {
                // Links with a null entry or null machine are neither summed nor counted. Links
                // bound to an operation are excluded as well, so they do not dilute the average.
                if (znak != null && znak.Maszyna != null && znak.Operacja == null)
                {
                    koszt += znak.Maszyna.KosztGodz;
                    liczbaMaszyn++;
                }
            }
            // The average covers only machines without an operation; machines tied to operations
            // are left out. Example: rates 40 and 60 with one more operation-bound link give 100 / 2.
            koszt = liczbaMaszyn == 0 ? 0 : koszt / liczbaMaszyn;
            return koszt;
        }

        /// <summary>
        /// Product-level average over all machine links, with no null or operation filter. Rates 30
        /// and 50 give 80 / 2 = 40. The Count check above means the divisor is never zero here.
        /// </summary>
        public static decimal GetKosztMaszyny(XpoTowary produkt)
        {
            if (produkt.Maszyny.Count == 0 || !Param.CzyKontrolowacKosztyMaszyn)
            {
                return 0;
            }
            decimal koszt = 0;
            foreach (XpoTowarMaszyny maszyna in produkt.Maszyny)
            {
                koszt += maszyna.Maszyna.KosztGodz;
            }
            koszt = koszt / produkt.Maszyny.Count;
            return koszt;
        }
        #endregion

        #region GetKosztMaterialow
        /// <summary>
        /// Recursive material cost of one structure component, including its own quantity.
        /// poziomZaglebienia grows by one per level, so a structure deeper than
        /// XpoWarianty.MaksymalnyPoziom ends in PrzekroczonaMaksymalnaGlebokoscStruktury instead of
        /// unbounded recursion.
        /// </summary>
        public static decimal GetKosztMaterialow(XpoSkladniki skladnik, int poziomZaglebienia = 0)
        {
            if (poziomZaglebienia > XpoWarianty.MaksymalnyPoziom)
            {
                throw new PrzekroczonaMaksymalnaGlebokoscStruktury();
            }
            decimal koszt = 0;
            if (skladnik.Skladnik != null)
            {
                // A component of type "M" is priced directly: unit price from PobierzCene times
                // Ilosc, with no markup. Any other type is costed through its variant's
                // components.
                if (skladnik.Skladnik.TypSkladnika == "M")
                {
                    koszt = skladnik.PobierzCene() * skladnik.Ilosc;
                }
                else
                {
                    // A non-"M" component without a variant adds 0, and the markup below keeps it
                    // at 0.
                    if (skladnik.WariantSkladnika != null)
                    {
                        foreach (XpoSkladniki skladnikInny in skladnik.WariantSkladnika.Skladniki)
                        {

                            // Each sub-component's cost is scaled by this component's quantity.
                            // With Ilosc 2 and sub-costs 5 and 3, the sum is 2*5 + 2*3 = 16.
                            koszt += skladnik.Ilosc * GetKosztMaterialow(skladnikInny,poziomZaglebienia+1);
                        }
                    }
                    // NarzutMat is a percentage of the component's product. Continuing the
                    // example, a markup of 25 gives (1 + 25/100) * 16 = 20.
                    koszt = (1 + skladnik.Skladnik.NarzutMat / 100) * koszt;
                }
            }
            return koszt;
        }

        /// <summary>
        /// Uses the product's last purchase price as the unit material cost, with no quantity or
        /// markup applied.
        /// </summary>
        public static decimal GetKosztMaterialu(XpoTowary towar)
        {
            return towar.OstatniaCenaZakupu;
        }

        /// <summary>
        /// Material cost for one unit of a variant: the sum over its components, each recursing one
        /// level deeper, then the variant product's own NarzutMat on top. Callers multiply the
        /// result by the quantity they need.
        /// </summary>
        public static decimal GetKosztMaterialow(XpoWarianty wariant, int poziomZaglebienia = 0)
        {
            if (poziomZaglebienia > XpoWarianty.MaksymalnyPoziom)
            {
                throw new PrzekroczonaMaksymalnaGlebokoscStruktury();
            }
            decimal koszt = 0;
            foreach (XpoSkladniki skladnik in wariant.Skladniki)
            {
                koszt += GetKosztMaterialow(skladnik, poziomZaglebienia+1);
            }
            // This markup is applied once at variant level, on top of any markups the components
            // already carry.
            koszt = (1 + wariant.Produkt.NarzutMat / 100) * koszt;
            return koszt;
        }

        #endregion

        #region GetKosztPracy
        /// <summary>
        /// Planned labour for a production order. Shipping orders and orders whose product is a
        /// material ("M") return 0. The product is the order's main product for the main production
        /// order, otherwise the product of its component.
        /// </summary>
        public static decimal GetKosztPracy(XpoZleceniaProdukcyjne zlecenieProdukcyjne, decimal iloscCalkowitaWZleceniu)
        {
            if (zlecenieProdukcyjne.ZlecenieWysylki)
            {
                return 0;
            }
            decimal koszt = (decimal)0.00;
            XpoTowary towar;
            if (zlecenieProdukcyjne.ZlecenieGlowne)
            {
                towar = zlecenieProdukcyjne.Zlecenie.ProduktGlowny;
            }
            else
            {
                towar = zlecenieProdukcyjne.Skladnik.Towar;
            }
            if (towar.TypSkladnika == "M")
            {
                return koszt;
            }

            // zlecenieProdukcyjne.Ilosc goes to the overload's total-quantity parameter, which
            // sets the unit time. The caller's iloscCalkowitaWZleceniu becomes the quantity
            // actually being costed.
            koszt = GetKosztPracy(zlecenieProdukcyjne, zlecenieProdukcyjne.Ilosc, iloscCalkowitaWZleceniu);
            return koszt;
        }
        /// <summary>
        /// Fixes the cost mode to Param.KosztProduktu and adds nothing else.
        /// </summary>
        public static decimal GetKosztPracy(XpoZleceniaProdukcyjne zlecenieProdukcyjne, decimal iloscCalkowitaWZleceniu,
            decimal iloscNaKtoraLiczymyKosztPracy)
        {
            return WyliczKosztPracyPlanowany(zlecenieProdukcyjne, iloscCalkowitaWZleceniu,
                iloscNaKtoraLiczymyKosztPracy, Param.KosztProduktu);      

        }

        /// <summary>
        /// Planned labour for a quantity of a production order. iloscCalkowitaWZleceniu only sets
        /// the per-unit time through CzasySerwis.WyliczCzasJednostkowy, and
        /// iloscNaKtoraLiczymyKosztPracy scales every term. Every path ends with NarzutRob and
        /// rounding to 4 places.
        /// </summary>
        public static decimal WyliczKosztPracyPlanowany(XpoZleceniaProdukcyjne zlecenieProdukcyjne,
            decimal iloscCalkowitaWZleceniu,
            decimal iloscNaKtoraLiczymyKosztPracy,
            RodzajKosztuProduktu? rodzajKosztu)
        {
            _logger.Trace($"WyliczKosztPracyPlanowany dla zlecenia {zlecenieProdukcyjne.PelnyNumer} na ilosc {iloscNaKtoraLiczymyKosztPracy} przy ilosc w zleceniu {iloscCalkowitaWZleceniu}");

            // A zero or negative quantity in either argument returns 0 early, before any logging
            // of the cost mode and before the markup.
            if(iloscCalkowitaWZleceniu <= 0)
            {
                return 0;
            }

            if(iloscNaKtoraLiczymyKosztPracy <= 0)
            {
                return 0;
            }

            if(rodzajKosztu == null)
            {
                rodzajKosztu = Param.KosztProduktu;
            }

            _logger.Trace($"WyliczKosztPracyPlanowany - rodzaj kosztu : {rodzajKosztu}");

            decimal koszt = 0;

            // Only the two listed cost-producing modes compute a value. PobieranieKosztuMaterialu,
            // Brak and any other value leave koszt at 0, which the final markup keeps at 0.
            switch (rodzajKosztu)
            {
                case RodzajKosztuProduktu.Zlecenie:

                    // A non-zero Tkw is used as a fixed labour cost per unit and bypasses rate and
                    // time. Otherwise a flat-rate (Ryczalt) order charges Stawka per unit, and any
                    // other rate type charges Stawka per hour of unit time.
                    if (zlecenieProdukcyjne.Tkw == 0)
                    {
                        if (zlecenieProdukcyjne.TypStawki == TypStawkiEnum.Ryczalt)
                        {
                            koszt = iloscNaKtoraLiczymyKosztPracy * zlecenieProdukcyjne.Stawka;
                        }
                        else
                        {
                            TimeSpan czasJednStaly = CzasySerwis.WyliczCzasJednostkowy(zlecenieProdukcyjne.Tpz, zlecenieProdukcyjne.Tj, iloscCalkowitaWZleceniu);
                            // The hour-based cost adds TransportNarzut as a percentage of time.
                            // For 0.5 h per unit, TransportNarzut 10, 4 units and rate 30: 0.5 *
                            // 110/100 * 4 * 30 = 66.
                            koszt = (decimal)czasJednStaly.TotalHours * (100 + zlecenieProdukcyjne.TransportNarzut) / 100 * iloscNaKtoraLiczymyKosztPracy * zlecenieProdukcyjne.Stawka;
                        }
                    }
                    else
                    {
                        koszt = iloscNaKtoraLiczymyKosztPracy * zlecenieProdukcyjne.Tkw;
                    }

                    _logger.Trace($"WyliczKosztPracyPlanowany - koszt pracy : {koszt}");
                    // Machine cost is quantity times the averaged machine rate times unit hours.
                    // It is 0 when machine control is off, because GetKosztMaszyny then returns 0.
                    koszt += iloscNaKtoraLiczymyKosztPracy * GetKosztMaszyny(zlecenieProdukcyjne) * (decimal)CzasySerwis.WyliczCzasJednostkowy(zlecenieProdukcyjne.Tpz, zlecenieProdukcyjne.Tj, iloscCalkowitaWZleceniu).TotalHours;
                    _logger.Trace($"WyliczKosztPracyPlanowany - z narzutem maszynowym : {koszt}");
                    // KosztyNarzutZarzadu and DodatkowyKosztWariantu are nullable, so the product
                    // is null when the field is null. The ?? 0 turns that into no addition instead
                    // of a null result.
                    koszt += (iloscNaKtoraLiczymyKosztPracy * zlecenieProdukcyjne.KosztyNarzutZarzadu) ?? 0;
                    _logger.Trace($"WyliczKosztPracyPlanowany - z narzutem zarzadu : {koszt}");
                    koszt += (iloscNaKtoraLiczymyKosztPracy * zlecenieProdukcyjne.DodatkowyKosztWariantu) ?? 0;
                    _logger.Trace($"WyliczKosztPracyPlanowany - z kosztem wariantu : {koszt}");

                    break;
                case RodzajKosztuProduktu.ProduktOptymalny:

                    // Same terms as the Zlecenie mode, plus the planned cost of every operation of
                    // the order scaled to the costed quantity.
                    if (zlecenieProdukcyjne.Tkw == 0)
                    {
                        if (zlecenieProdukcyjne.TypStawki == TypStawkiEnum.Ryczalt)
                        {
                            koszt = iloscNaKtoraLiczymyKosztPracy * zlecenieProdukcyjne.Stawka;
                        }
                        else
                        {
                            TimeSpan czasJednStaly = CzasySerwis.WyliczCzasJednostkowy(zlecenieProdukcyjne.Tpz, zlecenieProdukcyjne.Tj, iloscCalkowitaWZleceniu);
                            koszt = (decimal)czasJednStaly.TotalHours * (100 + zlecenieProdukcyjne.TransportNarzut) / 100 * iloscNaKtoraLiczymyKosztPracy * zlecenieProdukcyjne.Stawka;
                        }
                    }
                    else
                    {
                        koszt = iloscNaKtoraLiczymyKosztPracy * zlecenieProdukcyjne.Tkw;
                    }

                    _logger.Trace($"WyliczKosztPracyPlanowany - koszt pracy produktu : {koszt}");
                    decimal kosztOperacji = 0;
                    foreach (XpoZleceniaOperacje operacja in zlecenieProdukcyjne.Operacje)
                    {
                        // Each operation prices one unit for the whole-order quantity through its
                        // own GetKoszt, and the result is multiplied by the costed quantity.
                        decimal wyliczonyKosztPracyOperacji = operacja.GetKoszt(iloscCalkowitaWZleceniu) * iloscNaKtoraLiczymyKosztPracy;
                        _logger.Trace($"WyliczKosztPracyPlanowany - koszt pracy operacji {operacja.Operacja.Symbol} : {wyliczonyKosztPracyOperacji}");
                        kosztOperacji += wyliczonyKosztPracyOperacji;
                    }
                    _logger.Trace($"WyliczKosztPracyPlanowany - koszt sumaryczny operacji : {kosztOperacji}");
                    koszt += kosztOperacji;
                    koszt += iloscNaKtoraLiczymyKosztPracy * GetKosztMaszyny(zlecenieProdukcyjne) * (decimal)CzasySerwis.WyliczCzasJednostkowy(zlecenieProdukcyjne.Tpz, zlecenieProdukcyjne.Tj, iloscCalkowitaWZleceniu).TotalHours;
                    _logger.Trace($"WyliczKosztPracyPlanowany - z narzutem maszynowym : {koszt}");
                    koszt += (iloscNaKtoraLiczymyKosztPracy * zlecenieProdukcyjne.KosztyNarzutZarzadu) ?? 0;
                    _logger.Trace($"WyliczKosztPracyPlanowany - z narzutem zarzadu : {koszt}");
                    koszt += (iloscNaKtoraLiczymyKosztPracy * zlecenieProdukcyjne.DodatkowyKosztWariantu) ?? 0;
                    _logger.Trace($"WyliczKosztPracyPlanowany - z kosztem wariantu : {koszt}");

                    break;
                // Both modes compute no labour cost here.
                case RodzajKosztuProduktu.PobieranieKosztuMaterialu:
                case RodzajKosztuProduktu.Brak:
                    koszt = 0;
                    break;
            }

            // NarzutRob is a percentage on the whole sum, applied after management and variant
            // costs. With a sum of 200 and NarzutRob 10, the result is 220 before rounding to 4
            // places.
            koszt = ObliczeniaMatematyczne.ZaokraglWGore(koszt * (1 + zlecenieProdukcyjne.NarzutRob / 100), 4);
            _logger.Trace($"WyliczKosztPracyPlanowany - z narzutem narzutem robocizny i zakraglony : {koszt}");
            return koszt;
        }

        /// <summary>
        /// Public entry point. It starts the recursion at depth 0 with an empty structure path, so
        /// cycle detection begins fresh for each call.
        /// </summary>
        public static decimal GetKosztPracyPlanowany(XpoWarianty wariant, decimal argIlosc, decimal argIloscProd)
        {
            return GetKosztPracyPlanowany(wariant, argIlosc, argIloscProd, 0,"");
        }

        /// <summary>
        /// argIlosc is the batch size that sets unit time, and argIloscProd is the quantity being
        /// costed. Both are scaled by component quantity on the way down the structure.
        /// </summary>
        private static decimal GetKosztPracyPlanowany(XpoWarianty wariant, decimal argIlosc, decimal argIloscProd,int poziomZaglebienia=0,string galazDrzewaStruktury ="")
        {
            // The cycle check runs before the depth check, so a looping structure raises
            // CyklicznaStrukturaException rather than the depth exception.
            galazDrzewaStruktury = SprawdzCyklicznoscStruktury(wariant.Produkt.Kod,wariant.Nazwa,galazDrzewaStruktury);

            if (poziomZaglebienia > XpoWarianty.MaksymalnyPoziom)
            {
                throw new PrzekroczonaMaksymalnaGlebokoscStruktury();
            }
            // A non-positive batch returns 0 at once. Sub-components are then not visited either,
            // so nothing below this level contributes.
            if (argIlosc <= 0)
            {
                return 0;
            }
            decimal koszt = 0;
            // Mode is always read from Param.KosztProduktu here; there is no override argument as
            // in WyliczKosztPracyPlanowany.
            switch (Param.KosztProduktu)
            {
                case RodzajKosztuProduktu.Zlecenie:
                    koszt = wyliczPlanowanyKosztPracyZaProdukt(wariant, argIlosc, argIloscProd, koszt);
                    koszt += argIloscProd * GetKosztMaszyny(wariant.Produkt)
                        * (decimal)CzasySerwis.WyliczCzasJednostkowy(wariant.Produkt.Tpz, wariant.Produkt.Tj, argIlosc).TotalHours;
                    koszt += argIloscProd * wariant.Produkt.KosztyZarzadu;
                    break;
                case RodzajKosztuProduktu.ProduktOptymalny:
                    koszt = wyliczPlanowanyKosztPracyZaProdukt(wariant, argIlosc, argIloscProd, koszt);
                    foreach (Tabele.Operacje.OperacjaWariantu operacja in wariant.Operacje)
                    {
                        // Each operation is priced with its own Ilosc as the quantity argument,
                        // then scaled by the costed quantity argIloscProd.
                        koszt += operacja.GetKoszt(operacja.Ilosc) * argIloscProd;
                    }
                    koszt += argIloscProd * GetKosztMaszyny(wariant.Produkt)
                        * (decimal)CzasySerwis.WyliczCzasJednostkowy(wariant.Produkt.Tpz, wariant.Produkt.Tj, argIlosc).TotalHours;
                    koszt += argIloscProd * wariant.Produkt.KosztyZarzadu;
                    break;
                case RodzajKosztuProduktu.PobieranieKosztuMaterialu:
                case RodzajKosztuProduktu.Brak:
                    koszt = 0;
                    break;
            }
            // Only components of type "P" that have a variant recurse. Material components add no
            // labour at all.
            foreach (XpoSkladniki skladnik in wariant.Skladniki)
            {
                if (skladnik.WariantSkladnika != null && skladnik.Skladnik.TypSkladnika == "P")
                {
                    // Child quantities are the parent's multiplied by the component's Ilosc.
                    // Costing 4 parents where each uses 3 of a child asks the child for 12 units.
                    koszt += GetKosztPracyPlanowany(skladnik.WariantSkladnika, argIlosc * skladnik.Ilosc, argIloscProd * skladnik.Ilosc, poziomZaglebienia + 1, galazDrzewaStruktury);
                }
            }
            // Markup is applied at every level, so a child's cost that already includes its
            // NarzutRob is marked up again by the parent. A child cost of 10 at 10% becomes 11; a
            // parent's own 20 plus 11 at 10% becomes 34.1.
            koszt = (1 + wariant.Produkt.NarzutRob / 100) * koszt;
            koszt = ObliczeniaMatematyczne.ZaokraglWGore(koszt, 4);
            return koszt;
        }

        /// <summary>
        /// Builds the path of product-and-variant markers from the root to the current node and
        /// throws if the current marker is already on it. A path A → B → A fails on the second A.
        /// </summary>
        public static string SprawdzCyklicznoscStruktury(string kodProduktu,string nazwaProduktu, string galazDrzewaStruktury)
        {
            string nowyElDrzewa = $"##{kodProduktu}::{nazwaProduktu}##";

            if(galazDrzewaStruktury.Contains(nowyElDrzewa))
                throw new CyklicznaStrukturaException($"Element {nowyElDrzewa} wystepuje juz w strukturze {galazDrzewaStruktury}");
            
            // Strings are immutable, and each recursive call passes its own extended copy.
            // Siblings therefore never see each other's markers, and the same sub-assembly may
            // appear in separate branches.
            galazDrzewaStruktury += nowyElDrzewa;
            return galazDrzewaStruktury;
        }

        /// <summary>
        /// Base labour of the variant's product, using the same Tkw, Ryczalt and hourly-rate rules
        /// as the production-order formula. The incoming koszt value is overwritten on every path.
        /// </summary>
        private static decimal wyliczPlanowanyKosztPracyZaProdukt(Tabele.XpoWarianty wariant,
            decimal iloscCalkowita, decimal iloscNaKtoraLiczymyKosztPracy, decimal koszt)
        {
            if (wariant.Produkt.Tkw == 0)
            {
                if (wariant.Produkt.TypStawki == TypStawkiEnum.Ryczalt)
                {
                    koszt = iloscNaKtoraLiczymyKosztPracy * wariant.Produkt.Stawka;
                }
                else
                {
                    TimeSpan czasJednStaly = CzasySerwis.WyliczCzasJednostkowy(wariant.Produkt.Tpz, wariant.Produkt.Tj, iloscCalkowita);
                    koszt = (decimal)czasJednStaly.TotalHours * (100 + wariant.Produkt.TransportNarzut) / 100 * iloscNaKtoraLiczymyKosztPracy * wariant.Produkt.Stawka;
                }
            }
            else
            {
                koszt = iloscNaKtoraLiczymyKosztPracy * wariant.Produkt.Tkw;
            }
            // The variant's extra cost is per unit and null counts as 0. It is added before
            // rounding, and the caller then adds machines and management costs.
            koszt = koszt + (wariant.DodatkowyKosztWariantu ?? 0) * iloscNaKtoraLiczymyKosztPracy;
            koszt = ObliczeniaMatematyczne.ZaokraglWGore(koszt, 4);
            return koszt;
        }
        #endregion

        #region #koszty rzecz wytworzone
        /// <summary>
        /// Actual material cost of a production order for argIle units, with the order's NarzutMat
        /// applied at the end.
        /// </summary>
        public static decimal GetKosztSkladnikow(XpoZleceniaProdukcyjne zlecenieProdukcyjne, decimal argIle)
        {
            decimal koszt = 0;
            // When an internal issue (RW) is raised at reporting, cost comes from allocating cost
            // document positions. That allocation also persists consumed quantities, so calling it
            // twice for the same units charges different positions.
            if (zlecenieProdukcyjne.CzyWystawiamyRWPrzyRaportowaniu())
            {
                koszt = NaliczKosztZPozycjiNaIlosc(zlecenieProdukcyjne, argIle);
            }
            else
            {                
                var collSkladniki = zlecenieProdukcyjne.GetCollSklad();
                foreach (Tabele.XpoZleceniaSkladniki zlSkl in collSkladniki)
                {
                    // Otherwise cost is each component's price times its per-unit quantity times
                    // argIle. For price 2.5, quantity 4 and 10 units that gives 100.
                    koszt += zlSkl.Cena * zlSkl.Ilosc * argIle;
                }
            }
            // Applying NarzutMat 20 to 100 gives 120, rounded to 4 places.
            koszt = ObliczeniaMatematyczne.ZaokraglWGore(koszt * (1 + zlecenieProdukcyjne.NarzutMat / 100), 4);
            return koszt;
        }

        /// <summary>
        /// Before charging argIle it may first consume what was already produced, so that the
        /// charge for argIle starts from positions not yet used.
        /// </summary>
        private static decimal NaliczKosztZPozycjiNaIlosc(XpoZleceniaProdukcyjne zlecenieProdukcyjne, decimal argIle)
        {
            decimal koszt;

            if (zlecenieProdukcyjne.IloscWykonana + zlecenieProdukcyjne.IloscBrakow > 0)
            {
                // Detects whether any cost document position already carries a realised quantity.
                // If none does, the positions have never been allocated, and the produced and
                // scrapped quantity must be written off first.
                bool czyKosztyOdrebne = zlecenieProdukcyjne.Dokumenty.Cast<Alrizo.Baza.Tabele.XpoDokumenty>()
                        .Where(d => d.CzyDokumentKosztowy)
                        .SelectMany(d => d.Pozycje)
                        .Any(p => p.IloscProduktuZrealizowanaPozycja.HasValue);

                if(!czyKosztyOdrebne)
                {
                    decimal iloscZWyprodukowana = zlecenieProdukcyjne.IloscWykonana + zlecenieProdukcyjne.IloscBrakow;
                    // The returned cost is discarded on purpose. Only the side effect is wanted
                    // here: raising IloscProduktuZrealizowanaPozycja on the positions and saving
                    // them.
                    _ = NaliczKosztNaIlosc(zlecenieProdukcyjne, iloscZWyprodukowana);
                }
            }

            koszt = NaliczKosztNaIlosc(zlecenieProdukcyjne, argIle);
            return koszt;
        }

        /// <summary>
        /// Allocates argIle units per product across cost document positions, oldest document
        /// first, and returns the summed cost of the allocations. Each allocated quantity is added
        /// to the position and saved through the order's session.
        /// </summary>
        private static decimal NaliczKosztNaIlosc(XpoZleceniaProdukcyjne zlecenieProdukcyjne, decimal argIle)
        {
            decimal koszt = 0;
            var listaDokumentow = zlecenieProdukcyjne.Dokumenty
                .Cast<Alrizo.Baza.Tabele.XpoDokumenty>()
                .Where(d => d.CzyDokumentKosztowy)
                .ToList();
            // Positions are grouped by product id. Each product is a separate material, and each
            // needs its own full argIle allocation.
            var grupy = listaDokumentow
                .SelectMany(d => d.Pozycje)
                .GroupBy(p => p.Towar.TowId)
                .Select(p => new { Towar = p.Key, Pozycje = p});
            var realizacja = new List<RealizacjaPozycjDokumentu>();
            foreach (var grp in grupy)
            {
                // The remaining quantity is reset per product, so every material is charged for
                // the same produced quantity.
                decimal pozostalaIlosc = argIle;
                var pozycje = grp.Pozycje.OrderBy(p => p.Dokument.Data);
                foreach (var pozycja in pozycje)
                {
                    if (pozostalaIlosc <= 0)
                        break;
                    // A document with quantity 0 and no prior realisation is charged for the full
                    // argIle. pozostalaIlosc is not reduced, so later positions of the same
                    // product are still consumed.
                    if(pozycja.Dokument.Ilosc == 0 && pozycja.IloscProduktuZrealizowanaPozycja == null)
                    {
                        realizacja.Add(new RealizacjaPozycjDokumentu { NaIlosc = argIle, Pozycja = pozycja });
                    }
                    else
                    {
                        // Positions whose document quantity is exhausted, or that have a
                        // non-positive quantity, are skipped.
                        if (pozycja.Dokument.Ilosc <= 0 || pozycja.IloscProduktuZrealizowanaPozycja >= pozycja.Dokument.Ilosc)
                            continue;
                        decimal iloscWPozycji = pozycja.Dokument.Ilosc - (pozycja.IloscProduktuZrealizowanaPozycja ?? 0);
                        // Takes the smaller of what remains to charge and what the position still
                        // holds. For argIle 10, a first position with 6 (2 realised) gives 4; a
                        // second with 8 then gives the remaining 6.
                        decimal iloscNaKtoraLiczymyKoszt = System.Math.Max(0, System.Math.Min(pozostalaIlosc, iloscWPozycji));
                        if (iloscNaKtoraLiczymyKoszt > 0)
                        {
                            realizacja.Add(new RealizacjaPozycjDokumentu
                            {
                                Pozycja = pozycja,
                                NaIlosc = iloscNaKtoraLiczymyKoszt,
                            });
                            pozostalaIlosc -= iloscNaKtoraLiczymyKoszt;
                        }
                    }
                }
            }
            var doZapisania = new List<PozycjaDokumentu>();
            foreach (var r in realizacja)
            {
                koszt += r.WyliczKoszt();
                var pozycja = r.Pozycja;
                // The allocated quantity is added to any already realised. This is what makes
                // repeated calls continue where the last one stopped.
                pozycja.IloscProduktuZrealizowanaPozycja = (pozycja.IloscProduktuZrealizowanaPozycja ?? 0) + r.NaIlosc;
                doZapisania.Add(pozycja);
            }
            // All touched positions are saved in one call on the production order's session.
            zlecenieProdukcyjne.Session.Save(doZapisania);
            return koszt;
        }

        #endregion

        #region #koszty planowane
        /// <summary>
        /// Planned labour for argIlosc units of a production order. With no component link, only
        /// the main order's product variant is costed. Otherwise each "P" child of the component is
        /// costed and summed.
        /// </summary>
        public static decimal LiczKosztPlanPracy(XpoZleceniaProdukcyjne zlecenie, decimal argIlosc)
        {
            decimal koszt = 0;
            XpoTowary towarWyrobiony;
            XpoWarianty wariant = null;
            if (zlecenie.Skladnik == null)
            {
                if (zlecenie.ZlecenieGlowne && zlecenie.Zlecenie.ProduktGlowny != null)
                {
                    // The variant is found by product and variant name. If none matches, the cost
                    // stays 0.
                    wariant = zlecenie.Session.FindObject<XpoWarianty>(new GroupOperator(new BinaryOperator("Produkt", zlecenie.Zlecenie.ProduktGlowny), new BinaryOperator("Nazwa", zlecenie.Zlecenie.NazwaWariantu)));
                    towarWyrobiony = zlecenie.Produkt;
                    towarWyrobiony.Reload();
                    if (wariant != null)
                    {
                        koszt = GetKosztPracyPlanowany(wariant, zlecenie.Ilosc, argIlosc);
                    }
                }
            }
            else
            {
                foreach (Tabele.XpoZleceniaSkladniki zlecenieSubProdukt in zlecenie.Skladnik.Skladniki)
                {
                    if (zlecenieSubProdukt.Towar.TypSkladnika == "P" && zlecenieSubProdukt.Wariant != null && zlecenieSubProdukt.Wariant != null)
                    {
                        // zlecenie.Ilosc sets the unit time and argIlosc is the costed quantity.
                        // Children are costed at the parent's quantity, not scaled by their own
                        // Ilosc.
                        decimal kosztSub = GetKosztPracyPlanowany(zlecenieSubProdukt.Wariant, zlecenie.Ilosc, argIlosc);
                        koszt += kosztSub;
                    }
                }
            }
            return koszt;
        }

        /// <summary>
        /// Planned labour for a whole order. A non-standard order costs its main product's variant
        /// for the order quantity. A standard order sums its top-level "P" components.
        /// </summary>
        public static decimal LiczKosztPlanPracy(XpoZlecenia zlecenie, SposobRealizacjiEnum argSposReal, XpoTowary argProdGlowny)
        {
            decimal koszt = 0;
            decimal razemKoszt = 0;
            XpoWarianty wariant = null;
            if (zlecenie.SposobRealizacji != SposobRealizacjiEnum.Standardowy && zlecenie.ProduktGlowny != null)
            {
                wariant = zlecenie.Session.FindObject<XpoWarianty>(new GroupOperator(new BinaryOperator("Produkt", zlecenie.ProduktGlowny), new BinaryOperator("Nazwa", zlecenie.NazwaWariantu)));
                if (wariant != null)
                {
                    koszt = GetKosztPracyPlanowany(wariant, zlecenie.Ilosc, zlecenie.Ilosc);
                }
            }
            else
            {
                foreach (Tabele.XpoZleceniaSkladniki skl in zlecenie.Skladniki)
                {
                    if (skl.Poziom == 0 && skl.Wariant != null
                                        && skl.Towar.TypSkladnika == "P")
                    {
                        // The costed quantity is ParentIlosc (1 when 0) times component quantity
                        // times order quantity. ParentIlosc 0, Ilosc 3 and an order of 5 give 15
                        // units.
                        razemKoszt = (skl.ParentIlosc == 0 ? 1.0m : skl.ParentIlosc) * skl.Ilosc * zlecenie.Ilosc;
                        koszt += GetKosztPracyPlanowany(skl.Wariant, zlecenie.Ilosc, razemKoszt);
                    }
                }
            }
            return koszt;
        }

        /// <summary>
        /// Planned material cost of a whole order, split the same way as the planned labour: whole
        /// main variant, or top-level components with status other than "u".
        /// </summary>
        public static decimal LiczKosztPlanSur(XpoZlecenia zlecenie)
        {
            decimal koszt = 0;
            XpoTowary prod;
            XpoWarianty wariant = null;
            decimal razemKoszt = 0;
            if (zlecenie.SposobRealizacji != SposobRealizacjiEnum.Standardowy && zlecenie.ProduktGlowny != null)
            {
                wariant = zlecenie.Session.FindObject<XpoWarianty>(new GroupOperator(new BinaryOperator("Produkt", zlecenie.ProduktGlowny), new BinaryOperator("Nazwa", zlecenie.NazwaWariantu)));
                prod = zlecenie.ProduktGlowny;
                prod.Reload();
                if (wariant != null)
                {
                    koszt = GetKosztMaterialow(wariant);
                }
                // GetKosztMaterialow returns a per-unit cost, so it is scaled by the order
                // quantity here. Without a variant this stays 0.
                koszt *= zlecenie.Ilosc;
            }
            else
            {
                zlecenie.GetSklad();
                foreach (Types.SkladnikZlecenia skl in zlecenie.SkladnikiZlecenia)
                {
                    if (skl.Poziom == 0)
                    {
                        if (skl.Status != "u" && skl.Typ == "P")
                        {
                            // The product is reloaded from the store by key before use. Components
                            // whose product is not found add nothing.
                            prod = (Tabele.XpoTowary)zlecenie.Session.GetObjectByKey(typeof(Tabele.XpoTowary), skl.TowarId, true);
                            if (prod != null)
                            {
                                wariant = null;
                                if (skl.WariantId > 0)
                                {
                                    wariant = zlecenie.Session.GetObjectByKey<Tabele.XpoWarianty>(skl.WariantId);
                                }
                                // Uses the same quantity formula as the planned labour, with
                                // ParentIl 0 treated as 1.
                                razemKoszt = (skl.ParentIl == 0 ? 1.0m : skl.ParentIl) * skl.Ilosc * zlecenie.Ilosc;
                                // wariant is reset for each component, so a "P" component
                                // without WariantId adds no variant material cost.
                                if (wariant != null)
                                {
                                    koszt += GetKosztMaterialow(wariant) * razemKoszt;
                                }
                            }
                        }
                        else if (skl.Status != "u" && skl.Typ == "M" && skl.IdTowaru > 0)
                        {
                            // The warehouse price arrives as text. If TryParse fails, cen is 0 and
                            // the component adds nothing.
                            string cena = Db.Mag.GetTow(skl.IdTowaru, null, PoleTowaruEnum.Cena);
                            decimal cen = 0;
                            decimal.TryParse(cena, out cen);
                            // Material components are scaled by component quantity and order
                            // quantity only, without the ParentIl factor used for "P" components.
                            koszt += skl.Ilosc * zlecenie.Ilosc * cen;
                        }
                    }
                }
            }
            return koszt;
        }

        /// <summary>
        /// Planned material cost of a production order for naIlosc units, which defaults to the
        /// order's own quantity. Client and shipping orders return 0.
        /// </summary>
        public static decimal LiczKosztPlanSur(XpoZleceniaProdukcyjne zlecenie, decimal? naIlosc = null)
        {
            decimal koszt = 0;
            if (zlecenie.ZlecenieKl || zlecenie.ZlecenieWysylki)
            {
                return koszt;
            }
            XpoTowary prod;
            XpoWarianty wariant = null;
            if(naIlosc == null)
            {
                naIlosc = zlecenie.Ilosc;
            }
            if (zlecenie.Skladnik == null)
            {
                if (zlecenie.ZlecenieGlowne && zlecenie.Zlecenie.ProduktGlowny != null)
                {
                    wariant = zlecenie.Session.FindObject<XpoWarianty>(new GroupOperator(new BinaryOperator("Produkt", zlecenie.Zlecenie.ProduktGlowny), new BinaryOperator("Nazwa", zlecenie.Zlecenie.NazwaWariantu)));
                    prod = zlecenie.Produkt;
                    prod.Reload();
                    if (wariant != null)
                    {
                        koszt = GetKosztMaterialow(wariant);
                    }
                    koszt *= naIlosc.Value;
                }
            }
            else
            {
                foreach (Tabele.XpoZleceniaSkladniki zlecenieSubProdukt in zlecenie.Skladnik.Skladniki)
                {
                    if (zlecenieSubProdukt.Towar.TypSkladnika == "P" && zlecenieSubProdukt.Wariant != null)
                    {
                        // Sub-product quantity is its per-unit Ilosc times the costed quantity,
                        // and the per-unit variant material cost is multiplied by it.
                        decimal iloscWieleciu = zlecenieSubProdukt.Ilosc * naIlosc.Value;
                        if (zlecenieSubProdukt.Wariant != null)
                        {
                            decimal kosztSub = GetKosztMaterialow(zlecenieSubProdukt.Wariant);
                            koszt += kosztSub * iloscWieleciu;
                        }
                    }
                    else
                    {
                        // Every child that is not a "P" with a variant, including a "P" without
                        // one, is priced from the warehouse. A failed parse leaves the price at 0.
                        string cena = Db.Mag.GetTow(zlecenieSubProdukt.Towar.TowId, null, PoleTowaruEnum.Cena);
                        decimal cen = 0;
                        decimal.TryParse(cena, out cen);
                        koszt += zlecenieSubProdukt.Ilosc * naIlosc.Value * cen;
                    }
                }
            }
            return koszt;
        }
        #endregion

        #region #koszty rzeczywiste
        /// <summary>
        /// Actual labour of a whole order. argWszystko adds the main production order and every
        /// non-main sub-order. Without it, only a standard order's top-level sub-orders count.
        /// </summary>
        public static KosztPracy LiczKosztRzeczPracy(XpoZlecenia zlecenie, bool argWszystko)
        {
            KosztPracy k = new KosztPracy();
            decimal koszt = 0;
            decimal narzut = 0;
            XpoZleceniaProdukcyjne zlProdGl = null;

            if (argWszystko && zlecenie.SposobRealizacji != SposobRealizacjiEnum.Standardowy && zlecenie.ProduktGlowny != null && zlecenie.ZlecenieGlowne != null)
            {
                // Any exception from pricing the main production order is swallowed. koszt then
                // stays 0 and the sub-order loop below still runs.
                try
                {
                    zlProdGl = zlecenie.ZlecenieGlowne;
                    decimal ilosc = zlecenie.ZlecenieGlowne.IloscWykonana + zlecenie.ZlecenieGlowne.IloscBrakow;
                    // Passing 0 as already done and true for closing prices every report of the
                    // order. The unit price times the produced quantity (done plus scrap) gives
                    // the total.
                    koszt = (WyliczCenePracy(zlecenie.ZlecenieGlowne, ilosc, 0,
                        new List<XpoRaporty>(), true) * ilosc);
                }
                catch
                {
                }
            }

            if (argWszystko || zlecenie.SposobRealizacji == SposobRealizacjiEnum.Standardowy)
            {
                foreach (XpoZleceniaProdukcyjne zlProd in zlecenie.ZlecProd)
                {
                    if (!zlProd.ZlecenieGlowne && !zlProd.ZlecenieKl && !zlProd.ZlecenieWysylki)
                    {
                        // When argWszystko is false and the order is standard, only sub-orders
                        // whose component level is 0 or below are included.
                        if (argWszystko || zlecenie.SposobRealizacji != SposobRealizacjiEnum.Standardowy || zlProd.Skladnik.Poziom <= 0)
                        {
                            decimal ilosc = zlProd.IloscWykonana + zlProd.IloscBrakow;
                            koszt += (WyliczCenePracy(zlProd, ilosc, 0,
                                    new List<XpoRaporty>(), true) * ilosc);
                        }
                    }
                }
            }
            // narzut stays 0 in this overload, so the split in KosztPracy puts the whole amount
            // into Podstawa.
            k = KosztPracy(narzut, koszt);
            return k;
        }

        /// <summary>
        /// Actual labour of a single production order, split into base and NarzutRob markup. Client
        /// and shipping orders return an empty KosztPracy.
        /// </summary>
        public static KosztPracy LiczKosztRzeczPracy(XpoZleceniaProdukcyjne zlecenie, bool argWszystko)
        {
            KosztPracy k = new KosztPracy();
            decimal koszt = 0;
            decimal narzut = 0;

            if (zlecenie.ZlecenieKl || zlecenie.ZlecenieWysylki)
            {
                return k;
            }

            decimal ilosc = zlecenie.IloscWykonana + zlecenie.IloscBrakow;
            koszt = (WyliczCenePracy(zlecenie, ilosc, 0, new List<XpoRaporty>(), true) * ilosc);
            narzut = zlecenie.NarzutRob;
            k = KosztPracy(narzut, koszt);
            return k;
        }

        /// <summary>
        /// Actual material cost of a whole order from internal issue documents. Standard orders
        /// take the documents of their top-level production orders with no markup. Other orders
        /// take those of the main production order with its NarzutMat.
        /// </summary>
        public static KosztSurowcow LiczKosztRzeczSur(XpoZlecenia zlecenie)
        {
            DevExpress.Xpo.XPCollection dokumenty;
            decimal narzut = 0;
            if (zlecenie.SposobRealizacji == SposobRealizacjiEnum.Standardowy)
            {
                dokumenty = new XPCollection(zlecenie.Session, typeof(Tabele.XpoDokumenty),
                new GroupOperator(GroupOperatorType.And, new BinaryOperator("Typ", TypDokumentu.WydanieWewnetrzne),
                new BinaryOperator("ZlecProd.Skladnik.Poziom", 0), new BinaryOperator("ZlecProd.Zlecenie", zlecenie)),
                new SortProperty("Numer", DevExpress.Xpo.DB.SortingDirection.Ascending));
            }
            else
            {
                dokumenty = new XPCollection(zlecenie.Session, typeof(Tabele.XpoDokumenty),
                new GroupOperator(GroupOperatorType.And, new GroupOperator(new BinaryOperator("Typ", TypDokumentu.WydanieWewnetrzne), new BinaryOperator("ZlecProd.Zlecenie", zlecenie)),
                new BinaryOperator("ZlecProd.ZlecenieGlowne", true)), new SortProperty("Numer", DevExpress.Xpo.DB.SortingDirection.Ascending));
                if (zlecenie.ZlecenieGlowne != null)
                {
                    narzut = zlecenie.ZlecenieGlowne.NarzutMat;
                }
            }
            KosztSurowcow ks = new KosztSurowcow();
            ks = LiczKosztRzeczSur(dokumenty, narzut);
            return ks;
        }

        /// <summary>
        /// Uses every document of the production order, so external issues (WZ) can reduce the
        /// total here. The whole-order overload filters to internal issues only.
        /// </summary>
        public static KosztSurowcow LiczKosztRzeczSur(XpoZleceniaProdukcyjne zlecenie)
        {
            KosztSurowcow ks = new KosztSurowcow();
            if (zlecenie.ZlecenieKl || zlecenie.ZlecenieWysylki)
            {
                return ks;
            }

            DevExpress.Xpo.XPCollection dokumenty = zlecenie.Dokumenty;
            ks = LiczKosztRzeczSur(dokumenty, zlecenie.NarzutMat);
            return ks;
        }
        #endregion

        #region # WyliczCenePracy
        /// <summary>
        /// Treats the order's produced plus scrapped quantity as already done, so the price covers
        /// only the newly reported units.
        /// </summary>
        public static decimal WyliczCenePracy(XpoZleceniaProdukcyjne zlecenieProdukcyjne,
            decimal raportowanaIlosc, List<XpoRaporty> noweRaporty, bool czyZamykamyZlecenie)
        {
            return WyliczCenePracy(zlecenieProdukcyjne, raportowanaIlosc,
                zlecenieProdukcyjne.IloscWykonana + zlecenieProdukcyjne.IloscBrakow, noweRaporty,
                czyZamykamyZlecenie);
        }

        /// <summary>
        /// Returns a per-unit labour price for raportowanaIlosc. Quantities already covered by
        /// iloscJuzWykonana are skipped report by report, and the cost of the following reports is
        /// taken until the reported quantity is used up.
        /// </summary>
        public static decimal WyliczCenePracy(XpoZleceniaProdukcyjne zlecenieProdukcyjne,
            decimal raportowanaIlosc, decimal iloscJuzWykonana, List<XpoRaporty> noweRaporty, bool czyZamykamyZlecenie)
        {
            decimal koszt = 0;
            if (raportowanaIlosc <= 0)
            {
                return 0;
            }

            KonfigAplikacjiGlobalny konf = KonfigAplikacjiGlobalny.PobierzKonfig();
            // With the global flag set, actual labour is replaced by the planned formula for the
            // reported quantity, divided back to a unit price.
            if (konf.NaliczajKosztyWedlugPlanowanych)
            {
                koszt = WyliczKosztPracyPlanowany(zlecenieProdukcyjne, zlecenieProdukcyjne.Ilosc, raportowanaIlosc, Param.KosztProduktu);
                koszt = ObliczeniaMatematyczne.ZaokraglWGore(koszt / raportowanaIlosc, 4);
                return koszt;
            }

            List<XpoRaporty> uzytkRaporty = new List<XpoRaporty>();
            // Reports are sorted by date so the oldest are consumed first. The sorting is cleared
            // again after the loop.
            zlecenieProdukcyjne.Raporty.Sorting.Clear();
            zlecenieProdukcyjne.Raporty.Sorting.Add(new SortProperty("Data", DevExpress.Xpo.DB.SortingDirection.Ascending));
            foreach (XpoZleceniaOperacje op in zlecenieProdukcyjne.Operacje)
            {
                // Both amounts are in operation units: per-unit operation quantity times product
                // quantity. For op.Ilosc 2, 3 done and 4 reported, that gives 6 already done and 8
                // to charge.
                decimal aktJuzWyk = op.Ilosc * iloscJuzWykonana;
                decimal aktRap = op.Ilosc * raportowanaIlosc;
                if (czyZamykamyZlecenie)
                {
                    // When closing, the cap is lifted, so every remaining matching report is
                    // charged and the new reports are always scanned too.
                    aktRap = decimal.MaxValue;
                }
                foreach (XpoRaporty rap in zlecenieProdukcyjne.Raporty)
                {
                    // uzytkRaporty is shared across operations, so a report is consumed at most
                    // once even if several operations match it.
                    if (rap.CzyPoprawnyRaport && rap.Operacja != null
                      && rap.Operacja.Oid == op.Operacja.Oid
                      && rap.IloscOperacji > 0 && !uzytkRaporty.Contains(rap))
                    {
                        uzytkRaporty.Add(rap);
                        // Reports wholly covered by the already-done amount are skipped and reduce
                        // it. With 6 done, a report of 5 leaves 1.
                        if (aktJuzWyk > 0 && (aktJuzWyk >= rap.IloscOperacji))
                        {
                            aktJuzWyk -= rap.IloscOperacji;
                        }
                        else
                        {
                            // A partly covered report charges only the remainder, proportionally.
                            // The next report of 4 charges 3/4 of its cost and leaves 5 to charge;
                            // a report of 10 then charges 5/10 and ends the loop.
                            decimal aktIlosc = rap.IloscOperacji - aktJuzWyk;
                            aktIlosc = (aktIlosc < aktRap ? aktIlosc : aktRap);
                            aktJuzWyk = 0;
                            koszt += rap.GetKosztPracy() * aktIlosc / rap.IloscOperacji;
                            aktRap -= aktIlosc;
                            if (aktRap == 0)
                                break;
                        }
                    }
                }
                // Reports passed in but not yet stored are used only for what the stored reports
                // did not cover.
                if (aktRap > 0)
                {
                    foreach (XpoRaporty rap in noweRaporty)
                    {
                        if (rap.CzyPoprawnyRaport && rap.Operacja != null
                            && rap.Operacja.Oid == op.Operacja.Oid
                            && rap.IloscOperacji > 0 && !uzytkRaporty.Contains(rap))
                        {
                            uzytkRaporty.Add(rap);
                            if (aktJuzWyk > 0 && (aktJuzWyk >= rap.IloscOperacji))
                            {
                                aktJuzWyk -= rap.IloscOperacji;
                            }
                            else
                            {
                                decimal aktIlosc = rap.IloscOperacji - aktJuzWyk;
                                aktIlosc = (aktIlosc < aktRap ? aktIlosc : aktRap);
                                aktJuzWyk = 0;
                                koszt += rap.GetKosztPracy() * aktIlosc / rap.IloscOperacji;
                                aktRap -= aktIlosc;
                                if (aktRap == 0)
                                    break;
                            }
                        }
                    }
                }
            }

            zlecenieProdukcyjne.Raporty.Sorting.Clear();

            // New reports without an operation carry their full cost, with no proportional split.
            foreach (XpoRaporty rap in noweRaporty)
            {
                if (rap.Operacja == null && rap.Ilosc > 0)
                {
                    koszt += rap.GetKosztPracy();
                }
            }

            // Machine cost comes from the machine hours of new reports when any report names a
            // machine. Otherwise it is the average machine rate times unit time (Tj only) times
            // the reported quantity.
            if (Param.CzyKontrolowacKosztyMaszyn)
            {
                bool czyNaliczylismyMaszyny = false;
                foreach (XpoRaporty rap in noweRaporty)
                {
                    if (rap.Ilosc > 0 && rap.Maszyna != null)
                    {
                        czyNaliczylismyMaszyny = true;
                        koszt += rap.Maszyna.KosztGodz * (decimal)rap.GetCzasPracy().TotalHours;
                    }
                }
                if (!czyNaliczylismyMaszyny)
                {
                    koszt += GetKosztMaszyny(zlecenieProdukcyjne) 
                        * (decimal)CzasySerwis.WyliczCzasJednostkowy(0, zlecenieProdukcyjne.Tj, 0).TotalHours 
                        * raportowanaIlosc;
                }
            }

            // Management overhead and variant extra are per-unit amounts and are added only when
            // set.
            if (zlecenieProdukcyjne.KosztyNarzutZarzadu.HasValue)
            {
                koszt += raportowanaIlosc * (decimal) zlecenieProdukcyjne.KosztyNarzutZarzadu;
            }


            if (zlecenieProdukcyjne.DodatkowyKosztWariantu.HasValue)
            {
                koszt += raportowanaIlosc * (decimal)zlecenieProdukcyjne.DodatkowyKosztWariantu;
            }

            // The total is turned into a unit price before markup. 200 over 4 units is 50, and
            // NarzutRob 10 makes it 55, rounded to 4 places.
            koszt /= raportowanaIlosc;
            koszt = ObliczeniaMatematyczne.ZaokraglWGore(koszt * (1 + zlecenieProdukcyjne.NarzutRob / 100), 4);
            return koszt;
        }
        #endregion

        #region # koszty produktu oraz zlecenia
        /// <summary>
        /// Planned total of an order: planned materials, planned labour and planned extraordinary
        /// costs, rounded to 4 places.
        /// </summary>
        public static decimal WyliczKosztPlanowany(XpoZlecenia zlecenie)
        {
            decimal koszt = LiczKosztPlanSur(zlecenie);
            decimal kosztP = LiczKosztPlanPracy(zlecenie, zlecenie.SposobRealizacji, zlecenie.ProduktGlowny);
            return (ObliczeniaMatematyczne.ZaokraglWGore(koszt + kosztP + zlecenie.KosztyNadzwyczajnePlanowane,4));
        }

        /// <summary>
        /// Same as the production-order overload of LiczKosztRzeczPracy, but without the client and
        /// shipping exclusion.
        /// </summary>
        public static KosztPracy WyliczKosztPracy(XpoZleceniaProdukcyjne zlecenie)
        {
            decimal koszt = 0;
            decimal narzut = 0;
            decimal ilosc = zlecenie.IloscWykonana + zlecenie.IloscBrakow;
            koszt = (WyliczCenePracy(zlecenie, ilosc, 0, new List<XpoRaporty>(), true) * ilosc);
            narzut = zlecenie.NarzutRob;
            KosztPracy k = KosztPracy(narzut, koszt);
            return k;
        }

        /// <summary>
        /// Actual total of an order: actual materials with markup, all actual labour, and actual
        /// extraordinary costs, rounded to 4 places.
        /// </summary>
        public static decimal WyliczKosztRzeczywisty(XpoZlecenia zlecenie)
        {
            decimal ilosc = zlecenie.Ilosc;
            decimal koszt = LiczKosztRzeczSur(zlecenie).Koszt;
            decimal kosztP = LiczKosztRzeczPracy(zlecenie, true).Koszt;
            return (ObliczeniaMatematyczne.ZaokraglWGore(koszt + kosztP + zlecenie.KosztyNadzwyczajneRzeczywiste, 4));
        }
        #endregion

        #region # private methods
        /// <summary>
        /// Splits an amount that already includes the labour markup back into base and markup. 110
        /// at 10% gives a base of 110 * 100/110 = 100 and a markup of 10.
        /// </summary>
        private static KosztPracy KosztPracy(decimal narzutRobociznyWProcentach, decimal koszt)
        {
            KosztPracy k = new KosztPracy();
            // A zero or negative amount returns a KosztPracy with its default values.
            if (koszt > 0)
            {
                k.Podstawa = ObliczeniaMatematyczne.ZaokraglWGore(koszt * (100 / (100 + narzutRobociznyWProcentach)), 4);
                k.NarzutNaRobocizne = koszt - k.Podstawa;
                k.Koszt = koszt;
                if (k.NarzutNaRobocizne < 0)
                {
                    k.NarzutNaRobocizne = 0;
                }
            }
            return k;
        }

        /// <summary>
        /// Nets the values of the given documents into a base and adds the material markup on top.
        /// </summary>
        private static KosztSurowcow LiczKosztRzeczSur(XPCollection kolekacjaDokumentow, decimal narzutMaterialowyWProcentach)
        {
            decimal koszt = 0;
            foreach (XpoDokumenty dokument in kolekacjaDokumentow)
            {
                // Only the order's own issues count (source Reczny: the RW that PutRw writes for it);
                // internal issues add value and external issues subtract it.
                if (dokument.Zrodlo == ZrodloDokumentu.Reczny)
                {
                    if (dokument.Typ == TypDokumentu.WydanieWewnetrzne)
                    {
                        koszt += dokument.Wartosc;
                    }
                    else if (dokument.Typ == TypDokumentu.WydanieZewnetrzne)
                    {
                        koszt -= dokument.Wartosc;
                    }
                }
            }
            KosztSurowcow ks = new KosztSurowcow();
            ks.Podstawa = koszt;
            // The markup is clamped at 0 for a negative base, while Koszt keeps the negative base.
            // For RW 100 and WZ 30 at 10%: base 70, markup 7, cost 77.
            ks.NarzutNaSurowce = ObliczeniaMatematyczne.ZaokraglWGore(koszt * (narzutMaterialowyWProcentach / 100), 4);
            if (ks.NarzutNaSurowce < 0)
            {
                ks.NarzutNaSurowce = 0;
            }
            ks.Koszt = koszt + ks.NarzutNaSurowce;
            return ks;
        }
        #endregion

        #region Metody ustawiajace koszty na dokumenty produkcyjne
        /// <summary>
        /// Marks every not-yet-realised deferred cost of the order as realised by the given
        /// document and saves them together. A second call finds none left and saves an empty list.
        /// </summary>
        public static void ZrealizujOdlozoneKoszty(XpoDokumenty dokumentRealizujacy, XpoZleceniaProdukcyjne zlecenieProdukcyjne)
        {
            Session session = zlecenieProdukcyjne.Session;
            var kosztyDoZrealizowania = zlecenieProdukcyjne.OdlozoneKoszty
                .Where(ok => ok.Zrealizowany == false).ToList();
            foreach (ZlecenieOdlozonyKoszt odlozonyKoszt in kosztyDoZrealizowania)
            {
                odlozonyKoszt.Zrealizowany = true;
                odlozonyKoszt.DokumentRealizujacyKoszt = dokumentRealizujacy;
            }
            session.Save(kosztyDoZrealizowania);
        }

        /// <summary>
        /// Creates a deferred cost stamped with the current local time, links it to the order and
        /// the document that generated it, and saves it at once.
        /// </summary>
        public static void UtworzOdlozonyKoszt(decimal koszt, XpoZleceniaProdukcyjne zlecenieProdukcyjne, string opis, XpoDokumenty dokumentGenerujacyKoszt)
        {
            Session session = zlecenieProdukcyjne.Session;

            ZlecenieOdlozonyKoszt odlozonyKoszt = new ZlecenieOdlozonyKoszt(session)
            {
                WartoscKosztu = koszt,
                DataUtworzenia = DateTime.Now,
                DokumentGenerujacyKoszt = dokumentGenerujacyKoszt,
                Opis = opis,
                ZlecenieProdukcyjne = zlecenieProdukcyjne
            };
            zlecenieProdukcyjne.OdlozoneKoszty.Add(odlozonyKoszt);
            odlozonyKoszt.Save();
        }
        #endregion

        #region metody pomocnicze
        /// <summary>
        /// Zwraca koszt pracy wyliczony na podstawie poprawnych raportów 
        /// pracownika z podanego okresu
        /// </summary>
        public static decimal WyliczKosztPracyPracownikaZaOkres(DateTime dataOd, DateTime dataDo, Pracownik pracownik)
        {
            decimal koszt = 0;
            Session sesja = pracownik.Session;
            // A report counts if its start and end both fall in the range, or if its date does.
            // Because the two tests are joined with OR, a report that meets both is still summed
            // only once.
            var raporty = sesja.Query<XpoRaporty>().Where(raport => raport.CzyPoprawnyRaport
                    && raport.PracId == pracownik
                    && (raport.CzasOd >= dataOd && raport.CzasDo <= dataDo
                    || raport.Data >= dataOd && raport.Data <= dataDo));
            foreach (XpoRaporty raport in raporty)
            {
                koszt += raport.GetKosztPracy();
            }
            return koszt;
        }
        #endregion
    }
}
