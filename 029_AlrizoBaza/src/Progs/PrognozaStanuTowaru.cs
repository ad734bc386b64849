/*
 * Forecasts how the stock of one item will change over time. It starts from current stock in
 * chosen warehouses, then adds incomes and reservations from production orders and from purchase
 * and sale orders. These are sorted by date and run into a running balance. The constructor or
 * Inicjalizuj must set the item first, and WyliczPrognoze then builds the whole list on each call.
 * The production pass runs before the order pass and records document numbers in
 * dokumentyRezerwacji, so the order pass skips documents already counted. Totals are kept in
 * fields exposed through properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DevExpress.Data.Filtering;
using DevExpress.Xpo;

using Alrizo.Baza.Modele.Towary;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Types;

namespace Alrizo.Baza.Progs
{
    /// <summary>
    /// One instance can be reused: Inicjalizuj retargets it to another item and warehouse list, and
    /// each WyliczPrognoze call rebuilds the rows and the income and outflow totals from scratch.
    /// </summary>
    public class PrognozaStanuTowaru
    {
        #region Fields

        /// <summary>
        /// The Key is compared with IdMagazynu in the computed stock, and the Value becomes the row
        /// description. The list order gives the order of the stock rows at the top of the
        /// forecast.
        /// </summary>
        List<KeyValuePair<Int32, String>> idINazwyMagazynow;

        /// <summary>
        /// Numbers of documents already accounted for in the current run. The production pass adds
        /// production and cooperation document numbers of the orders it touched, and the order
        /// passes add each order number they process; an order whose number is already here is
        /// skipped, so it yields rows at most once.
        /// </summary>
        System.Collections.Specialized.StringCollection dokumentyRezerwacji = new System.Collections.Specialized.StringCollection();

        /// <summary>
        /// Total income over all described rows, stock rows included; recomputed by the balance
        /// loop in WyliczPrognoze.
        /// </summary>
        Decimal sumaPrzychodu = 0;
        /// <summary>
        /// Added to only in the production pass, from the "ZLC PRD" income rows; it is zeroed by
        /// Inicjalizuj but not at the start of WyliczPrognoze.
        /// </summary>
        Decimal sumaPrzychoduZeZlecen = 0;
        /// <summary>
        /// Total outflow over all described rows; recomputed by the balance loop in WyliczPrognoze.
        /// </summary>
        Decimal sumaRozchodu = 0;

        #region Towar

        /// <summary>
        /// Towar, dla którego estymujemy stan.
        /// </summary>
        XpoTowary towarDoAnalizy;

        #endregion

        #region Session

        DevExpress.Xpo.Session _session;

        #endregion

        #endregion

        #region Constructors

        /// <param name="towarDoAnalizy">
        /// Towar, dla którego estymujemy stan.
        /// </param>
        /// <param name="idINazwyMagazynow">
        /// Magazyny, na których będziemy szukać stanów magazynowych - null jeżeli nie będziemy szukac w bazie
        /// </param>
        public PrognozaStanuTowaru(XpoTowary towarDoAnalizy, List<KeyValuePair<Int32, String>> idINazwyMagazynow)
        {
            _session = towarDoAnalizy.Session;
            // Construction and re-initialisation share one reset path, so a new instance starts in
            // the same state as one retargeted later through Inicjalizuj.
            Inicjalizuj(towarDoAnalizy, idINazwyMagazynow);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Suma przychodów na magazynach i ze zleceń
        /// </summary>
        public Decimal SumaPrzychodu
        {
            // Meaningful only after WyliczPrognoze; a value set here is overwritten by the next
            // run.
            get
            {
                return this.sumaPrzychodu;
            }
            set
            {
                this.sumaPrzychodu = value;
            }
        }

        /// <summary>
        /// Holds only income from production orders of the item, not from purchase orders, so it is
        /// at most part of SumaPrzychodu.
        /// </summary>
        public Decimal SumaPrzychoduZeZlecen
        {
            get
            {
                return this.sumaPrzychoduZeZlecen;
            }
            set
            {
                this.sumaPrzychoduZeZlecen = value;
            }
        }

        /// <summary>
        /// Suma wydań i rezerwacji wygenerowanych przez dokumenty, zamówienia, oraz zlecenia
        /// </summary>
        public Decimal SumaRozchodu
        {
            // Meaningful only after WyliczPrognoze; it includes reservations from production as
            // well as from orders.
            get
            {
                return this.sumaRozchodu;
            }
            set
            {
                this.sumaRozchodu = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Metoda inicjalizująca rezerwacje
        /// </summary>
        public void Inicjalizuj(XpoTowary towarDoAnalizy, List<KeyValuePair<Int32, String>> idINazwyMagazynow)
        {
            this.towarDoAnalizy = towarDoAnalizy;
            this.idINazwyMagazynow = idINazwyMagazynow;
            // Replacing the collection, not just the item, keeps document numbers from a previous
            // item from suppressing orders of the new one.
            this.dokumentyRezerwacji = new System.Collections.Specialized.StringCollection();

            this.sumaPrzychodu = 0;
            this.sumaPrzychoduZeZlecen = 0;
            // The item field set above is required by every query in WyliczPrognoze, so this
            // method (or the constructor) must run first.
            this.sumaRozchodu = 0;
        }

        /// <summary>
        /// Metoda wylicza ruchy na towarze 
        /// tak żeby można było wygenerować prognozę zmiany stanu towaru
        /// </summary>
        public List<ZmianaStanu> WyliczPrognoze()
        {
            // Uses every source: warehouse stock, production orders and purchase and sale orders.
            return this.WyliczPrognoze(true, true, true);
        }

        /// <summary>
        /// Row order in the result is: one stock row per chosen warehouse, a spacer, dated events
        /// sorted ascending, a spacer again and a summary. Example: stock 10, a reservation of 20
        /// dated day 1 and an income of 5 dated day 2 give balances 10, -10 and -5. The summary is
        /// then "ZAGROŻENIE", with income 15, outflow 20 and balance -5.
        /// </summary>
        public List<ZmianaStanu> WyliczPrognoze(Boolean liczStanyMagazynowe, Boolean liczZeZlecen, Boolean liczZZamowien)
        {
            // Deduplication is per run: numbers recorded in an earlier run do not hide orders from
            // this one.
            this.dokumentyRezerwacji = new System.Collections.Specialized.StringCollection();

            var prgnoza = new List<ZmianaStanu>();

            if (liczStanyMagazynowe == true)
            {
                // The stock service works on lists, so the item's view is wrapped in a one-element
                // list and the first result is taken. If no result comes back, no stock rows are
                // added at all.
                var towXpoView = new List<XpoTowView>() { this.towarDoAnalizy.TowarWidok };
                var stanyMagazynowe = StanySerwis.PobierzMagazyny();
                var stanSkladnika = StanySerwis.WyliczStanyDlaTowarow(towXpoView, stanyMagazynowe).FirstOrDefault();

                if (stanSkladnika != null)
                {
                    // Every chosen warehouse gets a row, even one where the item has no stock;
                    // such a row has income 0.
                    foreach (var idINazwaMagazynu in this.idINazwyMagazynow)
                    {
                        var element = new ZmianaStanu();
                        element.OpisZdarzenia = idINazwaMagazynu.Value;
                        // A warehouse missing from the computed stock yields 0 through the
                        // null-conditional and coalesce, e.g. stock only on warehouse 2 gives
                        // warehouse 5 a row of 0.
                        var przychod = stanSkladnika.StanyNaMagazynach.FirstOrDefault(s => s.IdMagazynu == idINazwaMagazynu.Key)?.Stan ?? 0;
                        element.Przychod = przychod;
                        prgnoza.Add(element);
                    }
                }
            }

            // The spacer has no description, so the balance loop skips it and its Balans stays
            // null.
            var elementBalans = new ZmianaStanu();
            prgnoza.Add(elementBalans); //pusta linia

            var zmianyWynikajaceZeZlecen = new List<ZmianaStanu>();

            // Production events must be gathered before order events: GetZmianyWynikajaceZeZlecen
            // fills dokumentyRezerwacji, which GetZmianyWynikajaceZZamowien checks to skip
            // documents already counted.
            if (liczZeZlecen == true) zmianyWynikajaceZeZlecen.AddRange(GetZmianyWynikajaceZeZlecen());
            if (liczZZamowien == true) zmianyWynikajaceZeZlecen.AddRange(GetZmianyWynikajaceZZamowien());

            // Sorts ascending by Termin. List.Sort is not stable, so events with the same date may
            // end up in any relative order.
            zmianyWynikajaceZeZlecen.Sort(PorownajZmianyStanuPoDacie);

            prgnoza.AddRange(zmianyWynikajaceZeZlecen);

            // The balance starts at zero, so stock rows act as the opening income and the balance
            // after them equals total stock in the chosen warehouses.
            var saldo = (decimal)0;

            this.sumaPrzychodu = 0;
            this.sumaRozchodu = 0;

            foreach (var zmianaStanu in prgnoza)
            {
                // Rows without a description, i.e. the spacers, neither change the totals nor get
                // a balance.
                if (!String.IsNullOrEmpty(zmianaStanu.OpisZdarzenia))
                {
                    if (zmianaStanu.Przychod != null)
                    {
                        saldo += zmianaStanu.Przychod.Value;
                        this.sumaPrzychodu += zmianaStanu.Przychod.Value;
                    }

                    if (zmianaStanu.Rozchod != null)
                    {
                        saldo -= zmianaStanu.Rozchod.Value;
                        this.sumaRozchodu += zmianaStanu.Rozchod.Value;
                    }

                    // Each described row gets the balance after its own income and outflow, so
                    // reading down the list shows when stock would go below zero.
                    zmianaStanu.Balans = saldo;
                }
            }

            var element3 = new ZmianaStanu();
            // Only a negative final balance gives "ZAGROŻENIE"; exactly zero counts as a plain
            // summary.
            if (saldo < 0)
            {
                element3.OpisZdarzenia = "ZAGROŻENIE";
            }
            else
            {
                element3.OpisZdarzenia = "PODSUMOWANIE";
            }
            element3.Przychod = this.sumaPrzychodu;
            element3.Rozchod = this.sumaRozchodu;
            element3.Balans = saldo;
            // The same spacer object already added earlier is added again, so it appears twice in
            // the list.
            prgnoza.Add(elementBalans); //pusta linia
            prgnoza.Add(element3);

            return prgnoza; 
        }

        #region Zlecenia

        /// <summary>
        /// Builds dated events from production orders. If the item is of type "P", it collects
        /// income from production orders making it, plus reservations of it as a component from two
        /// component queries. Otherwise it collects only component reservations. Every order
        /// touched goes into zleceniaZRezerwacjami. The numbers of their production and cooperation
        /// documents are then written to dokumentyRezerwacji for the order pass.
        /// </summary>
        private List<ZmianaStanu> GetZmianyWynikajaceZeZlecen()
        {
            var listaZmian = new List<ZmianaStanu>();
            // Kept distinct with Contains checks, so each order queries its documents once at the
            // end.
            var zleceniaZRezerwacjami = new List<XpoZlecenia>();

            if (this.towarDoAnalizy.TypSkladnika == "P") //jeżeli towar jest produktem
            {
                // Production orders making this product whose parent order does not have status
                // "Z".
                var criteriaProdukty = new GroupOperator(GroupOperatorType.And,
                    new BinaryOperator("Produkt.TowId", towarDoAnalizy.TowId),
                    new BinaryOperator("Zlecenie.Status", "Z", BinaryOperatorType.NotEqual)
                );

                var rezerwacjeZProdukcji = new XPCollection<XpoZleceniaProdukcyjne>(towarDoAnalizy.Session, criteriaProdukty);

                // Loads each order's documents and their lines in bulk for the whole collection
                // instead of one query per object.
                rezerwacjeZProdukcji.PreFetch("Dokumenty", "Dokumenty.Pozycje");

                foreach (var rezerwacja in rezerwacjeZProdukcji)
                {
                    if (rezerwacja.Zlecenie != null && !zleceniaZRezerwacjami.Contains(rezerwacja.Zlecenie))
                    {
                        zleceniaZRezerwacjami.Add(rezerwacja.Zlecenie);
                    }

                    // Aggregating entries still have their order recorded above, but produce no
                    // rows.
                    if (!rezerwacja.CzyAgregujace)
                    {
                        // A main order that is not closed yields income of the quantity still to
                        // be made, e.g. Ilosc 100 with IloscWykonana 30 gives 70.
                        if (rezerwacja.ZlecenieGlowne && rezerwacja.StanZlecenia != "Z")
                        {
                            var element = new ZmianaStanu();
                            element.OpisZdarzenia = "ZLC PRD " + rezerwacja.PelnyNumer;
                            element.Przychod = rezerwacja.Ilosc - rezerwacja.IloscWykonana;

                            // The computed end date is preferred, and the parent order's shipment
                            // date is the fallback.
                            if (rezerwacja.DataZakonczeniaWyliczona != null)
                            {
                                element.Termin = (DateTime)rezerwacja.DataZakonczeniaWyliczona;
                            }
                            else
                            {
                                element.Termin = rezerwacja.Zlecenie.DataWysylki;
                            }

                            // Lifted comparisons with a null Rozchod are false, so the row is kept
                            // only when the income is positive; a fully made order (100 - 100 = 0)
                            // is dropped.
                            if (element.Przychod > 0 || element.Rozchod > 0)
                            {
                                listaZmian.Add(element);

                                this.sumaPrzychoduZeZlecen += (Decimal)element.Przychod;
                            }
                        }
                        else
                        {
                            // Reached by non-main orders and by main orders that are closed. A
                            // related production order is looked for first through the parent
                            // component, then through the order's main production order.
                            ZmianaStanu pomocnicze = null;
                            XpoZleceniaProdukcyjne zPomocniczegoZlecenia = null;
                            if (rezerwacja.Skladnik != null && rezerwacja.Skladnik.SkladnikNadrzedny != null && rezerwacja.Skladnik.SkladnikNadrzedny.Zlecprod != null)
                            {
                                zPomocniczegoZlecenia = rezerwacja.Skladnik.SkladnikNadrzedny.Zlecprod;
                            }
                            if (zPomocniczegoZlecenia == null)
                            {
                                if (rezerwacja.Zlecenie.ZlecenieGlowne != null)
                                {
                                    zPomocniczegoZlecenia = rezerwacja.Zlecenie.ZlecenieGlowne;
                                }
                            }

                            // The reservation row is made if this production order or the related
                            // one is not closed.
                            if (rezerwacja.StanZlecenia != "Z" || (zPomocniczegoZlecenia != null && zPomocniczegoZlecenia.StanZlecenia != "Z"))
                            {
                                pomocnicze = new ZmianaStanu();

                                if (zPomocniczegoZlecenia != null)
                                {
                                    // The related order's number is shown when one was found, so
                                    // the reservation is labelled by the order that consumes the
                                    // item.
                                    pomocnicze.OpisZdarzenia = "REZ PRD " + zPomocniczegoZlecenia.PelnyNumer;
                                }
                                else
                                {
                                    pomocnicze.OpisZdarzenia = "REZ PRD " + rezerwacja.PelnyNumer;
                                }

                                pomocnicze.Rozchod = rezerwacja.Ilosc - rezerwacja.IloscWykonana;

                                // With a component link, the quantity that stays is the
                                // component's IlPotrzeb minus IlRozchod, e.g. 12 needed and 4
                                // issued give 8. Without the link, ordered minus done stays.
                                if (rezerwacja.Skladnik != null)
                                {

                                    pomocnicze.Rozchod = pomocnicze.Rozchod + rezerwacja.Skladnik.IlRezerw;
                                    pomocnicze.Rozchod = rezerwacja.Skladnik.IlPotrzeb - rezerwacja.Skladnik.IlRozchod;

                                }

                                if (rezerwacja.DataZakonczeniaWyliczona != null)
                                {
                                    pomocnicze.Termin = (DateTime)rezerwacja.DataZakonczeniaWyliczona;
                                }
                                else
                                {
                                    pomocnicze.Termin = rezerwacja.Zlecenie.DataWysylki;
                                }

                                if (pomocnicze.Przychod > 0 || pomocnicze.Rozchod > 0)
                                {
                                    listaZmian.Add(pomocnicze);
                                }
                            }

                            // For an open order, an income row is made in addition to the
                            // reservation, so the same production order can both consume and yield
                            // the item.
                            if (rezerwacja.StanZlecenia != "Z")
                            {
                                pomocnicze = new ZmianaStanu();

                                pomocnicze.OpisZdarzenia = "ZLC PRD " + rezerwacja.PelnyNumer;
                                pomocnicze.Przychod = rezerwacja.Ilosc - rezerwacja.IloscWykonana;

                                if (rezerwacja.DataZakonczeniaWyliczona != null)
                                {
                                    pomocnicze.Termin = (DateTime)rezerwacja.DataZakonczeniaWyliczona;
                                }
                                else
                                {
                                    pomocnicze.Termin = rezerwacja.Zlecenie.DataWysylki;
                                }

                                if (pomocnicze.Przychod > 0 || pomocnicze.Rozchod > 0)
                                {
                                    listaZmian.Add(pomocnicze);

                                    // Only income rows add to this total; reservation rows do not.
                                    this.sumaPrzychoduZeZlecen += (Decimal)pomocnicze.Przychod;
                                }
                            }
                        }
                    }
                }

                // Component lines of this product with no production order of their own, whose
                // order does not have status "Z" and has StatB false.
                var criteriaSkladniki = new GroupOperator(GroupOperatorType.And,
                    new BinaryOperator("Towar.TowId", this.towarDoAnalizy.TowId),
                    new NullOperator("Zlecprod"),
                    new BinaryOperator("zlecenie.Status", 'Z', BinaryOperatorType.NotEqual),
                    new BinaryOperator("zlecenie.StatB", false)
                );

                var rezerwacjeZeSkladnikow = new XPCollection<XpoZleceniaSkladniki>(this.towarDoAnalizy.Session, criteriaSkladniki);

                foreach (var rezerwacja in rezerwacjeZeSkladnikow)
                {
                    if (rezerwacja.zlecenie != null && !zleceniaZRezerwacjami.Contains(rezerwacja.zlecenie))
                    {
                        zleceniaZRezerwacjami.Add(rezerwacja.zlecenie);
                    }

                    // Components of aggregating orders add their order to the list, but produce no
                    // reservation.
                    if (rezerwacja.zlecenie != null && !rezerwacja.zlecenie.CzyAgregujace)
                    {
                        ZmianaStanu pomocnicze = null;

                        pomocnicze = new ZmianaStanu();

                        pomocnicze.OpisZdarzenia = "REZ PRD " + rezerwacja.zlecenie.Numer;
                        // Outflow is what is still needed and not yet issued, e.g. IlPotrzeb 50
                        // and IlRozchod 20 give 30; if the result is not positive, the row is
                        // dropped below.
                        pomocnicze.Rozchod = rezerwacja.IlPotrzeb - rezerwacja.IlRozchod;
                        // These rows use the order's shipment date, since no production order is
                        // attached.
                        pomocnicze.Termin = rezerwacja.zlecenie.DataWysylki;

                        if (pomocnicze.Przychod > 0 || pomocnicze.Rozchod > 0)
                        {
                            listaZmian.Add(pomocnicze);
                        }
                    }
                }

                // Second component query: StatB true, a positive IlPotrzeb, IlProd equal to 0 and
                // a non-aggregating order.
                var criteriaSkladnikiAgregujace = new GroupOperator(GroupOperatorType.And,
                    new BinaryOperator("Towar.TowId", this.towarDoAnalizy.TowId),
                    new NullOperator("Zlecprod"),
                    new BinaryOperator("zlecenie.Status", 'Z', BinaryOperatorType.NotEqual),
                    new BinaryOperator("zlecenie.StatB", true),
                    new BinaryOperator("IlPotrzeb", 0, BinaryOperatorType.Greater),
                    new BinaryOperator("IlProd", 0),
                    new BinaryOperator("zlecenie.CzyAgregujace", false)
                );

                var rezerwacjeZeSkladnikowAgregujacych = new XPCollection<XpoZleceniaSkladniki>(this.towarDoAnalizy.Session, criteriaSkladnikiAgregujace);

                foreach (XpoZleceniaSkladniki rezerwacja in rezerwacjeZeSkladnikowAgregujacych)
                {
                    XpoZleceniaProdukcyjne zlecenieProdukcyjne = null;
                    // The production order is resolved through the parent component only; without
                    // a parent, the row is labelled with the order number.
                    if (rezerwacja.SkladnikNadrzedny != null)
                    {
                        zlecenieProdukcyjne = rezerwacja.SkladnikNadrzedny.Zlecprod;
                    }

                    if (!zleceniaZRezerwacjami.Contains(rezerwacja.zlecenie))
                    {
                        zleceniaZRezerwacjami.Add(rezerwacja.zlecenie);
                    }

                    // The row is skipped only when a parent production order exists and has status
                    // "Z".
                    if (zlecenieProdukcyjne == null || zlecenieProdukcyjne.StanZlecenia != "Z")
                    {
                        ZmianaStanu pomocnicze = null;

                        pomocnicze = new ZmianaStanu();

                        if (zlecenieProdukcyjne != null)
                        {
                            pomocnicze.OpisZdarzenia = "REZ PRD " + zlecenieProdukcyjne.PelnyNumer;
                        }
                        else
                        {
                            pomocnicze.OpisZdarzenia = "REZ PRD " + rezerwacja.zlecenie.Numer;
                        }

                        pomocnicze.Rozchod = rezerwacja.IlPotrzeb - rezerwacja.IlRozchod;
                        pomocnicze.Termin = rezerwacja.zlecenie.DataWysylki;

                        if (pomocnicze.Przychod > 0 || pomocnicze.Rozchod > 0)
                        {
                            listaZmian.Add(pomocnicze);
                        }
                    }
                }
            }
            else
            {
                // For items other than products: component lines of this item whose own production
                // order is not closed or absent, within orders not having status "Z".
                var criteriaIlosci = new GroupOperator(GroupOperatorType.And,
                    new BinaryOperator("Towar.TowId", this.towarDoAnalizy.TowId),
                    new GroupOperator(GroupOperatorType.Or,
                    new BinaryOperator("Zlecprod.StanZlecenia", "Z", BinaryOperatorType.NotEqual),
                    new NullOperator("Zlecprod")),
                    new BinaryOperator("zlecenie.Status", 'Z', BinaryOperatorType.NotEqual)
                );

                var zleceniaSkladniki = new XPCollection<XpoZleceniaSkladniki>(towarDoAnalizy.Session, criteriaIlosci);

                foreach (var rezerwacja in zleceniaSkladniki)
                {
                    if (rezerwacja.zlecenie != null && !zleceniaZRezerwacjami.Contains(rezerwacja.zlecenie))
                    {
                        zleceniaZRezerwacjami.Add(rezerwacja.zlecenie);
                    }

                    // The production order is taken from the line itself, else from its parent
                    // component, else (with no parent and a main product set) from the order's
                    // main production order.
                    XpoZleceniaProdukcyjne zleceniaProdukcyjne = rezerwacja.Zlecprod;

                    if (zleceniaProdukcyjne == null && rezerwacja.SkladnikNadrzedny != null)
                    {
                        zleceniaProdukcyjne = rezerwacja.SkladnikNadrzedny.Zlecprod;
                    }
                    if (zleceniaProdukcyjne == null && rezerwacja.SkladnikNadrzedny == null && rezerwacja.zlecenie.ProduktGlowny != null)
                    {
                        zleceniaProdukcyjne = rezerwacja.zlecenie.ZlecenieGlowne;
                    }

                    // An open, non-aggregating production order gives a reservation dated by its
                    // computed end date. A closed one gives nothing, because the else branch below
                    // requires no production order at all.
                    if (zleceniaProdukcyjne != null && zleceniaProdukcyjne.StanZlecenia != "Z")
                    {
                        ZmianaStanu element = null;
                        if (!zleceniaProdukcyjne.CzyAgregujace)
                        {
                            element = new ZmianaStanu();
                            element.OpisZdarzenia = "REZ PRD " + zleceniaProdukcyjne.PelnyNumer;
                            element.Rozchod = rezerwacja.IlPotrzeb - rezerwacja.IlRozchod;

                            if (zleceniaProdukcyjne.DataZakonczeniaWyliczona != null)
                            {
                                element.Termin = (DateTime)zleceniaProdukcyjne.DataZakonczeniaWyliczona;
                            }
                            else
                            {
                                element.Termin = zleceniaProdukcyjne.Zlecenie.DataWysylki;
                            }

                            if (element.Przychod > 0 || element.Rozchod > 0)
                            {
                                listaZmian.Add(element);
                            }
                        }
                    }
                    else if (zleceniaProdukcyjne == null && !rezerwacja.zlecenie.CzyAgregujace)
                    {
                        ZmianaStanu element = null;
                        element = new ZmianaStanu();
                        element.OpisZdarzenia = "REZ PRD " + rezerwacja.zlecenie.Numer;
                        element.Rozchod = rezerwacja.IlPotrzeb - rezerwacja.IlRozchod;
                        element.Termin = rezerwacja.zlecenie.DataWysylki;

                        if (element.Przychod > 0 || element.Rozchod > 0)
                        {
                            listaZmian.Add(element);
                        }
                    }
                }
            }

            //zapamiętujemy numery dokumentów produkcyjnych i kooperacyjnych ze zleceń
            foreach (XpoZlecenia jedno in zleceniaZRezerwacjami)
            {
                // For each collected order, this fetches production and cooperation documents
                // whose production order belongs to it.
                var wszystkieDokumenty = new XPCollection<XpoDokumenty>(this.towarDoAnalizy.Session,
                    new GroupOperator(GroupOperatorType.And,
                    new BinaryOperator("ZlecProd.Zlecenie", jedno),
                    new GroupOperator(GroupOperatorType.Or, new BinaryOperator("Zrodlo", ZrodloDokumentu.Produkcja), new BinaryOperator("Zrodlo", ZrodloDokumentu.Kooperacja))));

                foreach (XpoDokumenty dok in wszystkieDokumenty)
                {
                    // Numbers are stored once each, so a document linked through several
                    // production orders is recorded once.
                    if (!dokumentyRezerwacji.Contains(dok.Numer))
                    {
                        dokumentyRezerwacji.Add(dok.Numer);
                    }
                }
            }

            return listaZmian;
        }

        #endregion

        #region Zamówienia i dokumenty

        /// <summary>
        /// Fills the shared order dataset with unfulfilled orders for this item, using the main
        /// ZD_TOW and RW document types. Each order not already recorded and having a contractor is
        /// turned into dated rows. Quantities of its lines for this item are summed per date. The
        /// ZD type gives income ("ZLC ZAK") and the RW type gives outflow ("REZ TOW").
        /// </summary>
        private List<ZmianaStanu> GetZmianyWynikajaceZZamowien()
        {
            var result = new List<ZmianaStanu>();

            var typZamowienia = Param.GetMainTypDokumentu(TypDokumentu.ZD_TOW);
            var typDokumentu = Param.GetMainTypDokumentu(TypDokumentu.RW);

            Db.Mag.FillZamowienia(typZamowienia, typDokumentu, Param.GetMainTypDokumentu(TypDokumentu.ZK_TOW),
                                     TypZamowienia.WSZYSTKIE, StatusZamowienia.NIEZREALIZOWANE, true, null, null, new Int32[] { this.towarDoAnalizy.TowId }, true);

            foreach (var zamowienie in Db.Mag.DsMagazyn.Zamowienia)
            {
                // Skips orders whose number was recorded by the production pass or earlier in this
                // loop, so one order never yields rows twice.
                if (!dokumentyRezerwacji.Contains(zamowienie.Numer))
                {
                    dokumentyRezerwacji.Add(zamowienie.Numer);
                    ///grupujemy terminami realizacji i sumujemy ilość towaru zamówienia
                    var idZiGrupowanePrzezTerminRealizacji = new Dictionary<DateTime, decimal>();

                    // An order without a contractor yields no rows, but its number is still
                    // recorded above.
                    if (!zamowienie.IsKontrahentNull())
                    {
                        foreach (DatasetMagazyn.ZamowieniaPozycjeRow pozycjaZamowienia in zamowienie.GetChildRows(Db.Mag.DsMagazyn.Relations["ZamowieniaPozycjeZamowien"]))
                        {
                            if (pozycjaZamowienia.IdTowaru == this.towarDoAnalizy.TowId)
                            {
                                // The order's realization date is the default. A non-empty "Termin
                                // dostawy" feature on the line overrides it, and the first such
                                // value that parses in the current culture wins. Text that does
                                // not parse is skipped.
                                var terminRealizacji = (DateTime?)zamowienie.DataRealizacji;
                                var iloscTowaru = pozycjaZamowienia.IloscTowaru;

                                //pobieramy datę z dodatkowej pozycji 
                                foreach (var pozycjaZamowieniaCecha in pozycjaZamowienia.GetZamowieniaPozycjeCechyRows())
                                {
                                    if (pozycjaZamowieniaCecha.NazwaCechy == "Termin dostawy")
                                    {
                                        DateTime terminZCechy;
                                        if (!String.IsNullOrEmpty(pozycjaZamowieniaCecha.WartoscCechy) && DateTime.TryParse(pozycjaZamowieniaCecha.WartoscCechy, out terminZCechy))
                                        {
                                            terminRealizacji = terminZCechy;
                                            break;
                                        }
                                    }
                                }
                                // Lines sharing a date are merged: lines of 5 and 3 due on the
                                // same day give one row of 8. A line whose feature gives another
                                // date forms its own row.
                                if (!idZiGrupowanePrzezTerminRealizacji.ContainsKey(terminRealizacji.Value))
                                {
                                    idZiGrupowanePrzezTerminRealizacji.Add(terminRealizacji.Value, 0);
                                }
                                idZiGrupowanePrzezTerminRealizacji[terminRealizacji.Value] += iloscTowaru;
                            }
                        }

                        //tworzymy zmiany stanu magazynowego
                        foreach (var zgrupowane in idZiGrupowanePrzezTerminRealizacji)
                        {
                            // Groups summing to zero or less are dropped.
                            if (zgrupowane.Value > 0)
                            {
                                // Codes are compared after trimming, so padded type codes still
                                // match. An order of any other type yields no row.
                                if (zamowienie.Typ.Trim() == typZamowienia.Trim())
                                {
                                    var element = new ZmianaStanu();
                                    element.OpisZdarzenia = "ZLC ZAK " + zamowienie.Numer;
                                    element.Przychod = zgrupowane.Value;
                                    // Uwagi carries the order's NrOryg, which only order rows set.
                                    element.Uwagi = zamowienie.NrOryg;

                                    element.Termin = zgrupowane.Key;

                                    if (element.Przychod > 0 || element.Rozchod > 0)
                                    {
                                        result.Add(element);
                                    }
                                }
                                else
                                    if (zamowienie.Typ.Trim() == typDokumentu.Trim())
                                {
                                    var element = new ZmianaStanu();
                                    element.OpisZdarzenia = "REZ TOW " + zamowienie.Numer;
                                    element.Rozchod = zgrupowane.Value;
                                    element.Uwagi = zamowienie.NrOryg;
                                    element.Termin = zgrupowane.Key;

                                    if (element.Przychod > 0 || element.Rozchod > 0)
                                    {
                                        result.Add(element);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // A second order pass that acts only on a database whose name contains the text tested
            // there. It appends to the same result and shares dokumentyRezerwacji, so orders
            // processed above are not counted again.
            PelvavexHack(typZamowienia, typDokumentu, result);
            return result;
        }

        /// <summary>
        /// The caller passes the ZD main type and the RW main type. The second becomes
        /// typDokumentuZK and selects outflow rows, and rows are appended to the given list.
        /// </summary>
        private void PelvavexHack(String typDokumentuZD, String typDokumentuZK, List<ZmianaStanu> zmianyStanuZDokumentow)
        {
            // The passed value is replaced, so income rows here always match this fixed type code.
            typDokumentuZD = "ZDMSR";

            // The name is lowercased before the test, so the match ignores letter case.
            if (Db.Mag.MagazynDbName.ToLower().Contains("pelvavex"))
            {
                try
                {
                    // Refills the shared order dataset, now with the fixed type code as the first
                    // type.
                    Db.Mag.FillZamowienia(typDokumentuZD, typDokumentuZK, Param.GetMainTypDokumentu(TypDokumentu.ZK_TOW),
                                             TypZamowienia.WSZYSTKIE, StatusZamowienia.NIEZREALIZOWANE, true, null, null, new Int32[] { this.towarDoAnalizy.TowId }, true);
                }
                catch (Exception)
                {
                    // If the fill throws, the method ends without adding rows, leaving the rows
                    // from the main pass as they are.
                    return;
                }

                foreach (var zamowienie in Db.Mag.DsMagazyn.Zamowienia)
                {
                    // Same rules as the main pass: recorded numbers are skipped, orders without a
                    // contractor give no rows and quantities are grouped by date.
                    if (!dokumentyRezerwacji.Contains(zamowienie.Numer))
                    {
                        dokumentyRezerwacji.Add(zamowienie.Numer);
                        ///grupujemy terminami realizacji i sumujemy ilość towaru zamówienia
                        var idZiGrupowanePrzezTerminRealizacji = new Dictionary<DateTime, decimal>();

                        if (!zamowienie.IsKontrahentNull())
                        {
                            foreach (DatasetMagazyn.ZamowieniaPozycjeRow pozycjaZamowienia in zamowienie.GetChildRows(Db.Mag.DsMagazyn.Relations["ZamowieniaPozycjeZamowien"]))
                            {
                                if (pozycjaZamowienia.IdTowaru == this.towarDoAnalizy.TowId)
                                {
                                    var terminRealizacji = (DateTime?)zamowienie.DataRealizacji;
                                    var iloscTowaru = pozycjaZamowienia.IloscTowaru;

                                    //pobieramy datę z dodatkowej pozycji 
                                    foreach (var pozycjaZamowieniaCecha in pozycjaZamowienia.GetZamowieniaPozycjeCechyRows())
                                    {
                                        if (pozycjaZamowieniaCecha.NazwaCechy == "Termin dostawy")
                                        {
                                            DateTime terminZCechy;
                                            if (!String.IsNullOrEmpty(pozycjaZamowieniaCecha.WartoscCechy) && DateTime.TryParse(pozycjaZamowieniaCecha.WartoscCechy, out terminZCechy))
                                            {
                                                terminRealizacji = terminZCechy;
                                                break;
                                            }
                                        }
                                    }
                                    if (!idZiGrupowanePrzezTerminRealizacji.ContainsKey(terminRealizacji.Value))
                                    {
                                        idZiGrupowanePrzezTerminRealizacji.Add(terminRealizacji.Value, 0);
                                    }
                                    idZiGrupowanePrzezTerminRealizacji[terminRealizacji.Value] += iloscTowaru;
                                }
                            }

                            //tworzymy zmiany stanu magazynowego
                            foreach (var zgrupowane in idZiGrupowanePrzezTerminRealizacji)
                            {
                                if (zgrupowane.Value > 0)
                                {
                                    // Income rows come from the fixed type code, and outflow rows
                                    // from the type passed as typDokumentuZK.
                                    if (zamowienie.Typ.Trim() == typDokumentuZD.Trim())
                                    {
                                        var element = new ZmianaStanu();
                                        element.OpisZdarzenia = "ZLC ZAK " + zamowienie.Numer;
                                        element.Przychod = zgrupowane.Value;
                                        element.Uwagi = zamowienie.NrOryg;
                                        element.Termin = zgrupowane.Key;

                                        if (element.Przychod > 0 || element.Rozchod > 0)
                                        {
                                            zmianyStanuZDokumentow.Add(element);
                                        }
                                    }
                                    else
                                        if (zamowienie.Typ.Trim() == typDokumentuZK.Trim())
                                    {
                                        var element = new ZmianaStanu();
                                        element.OpisZdarzenia = "REZ TOW " + zamowienie.Numer;
                                        element.Rozchod = zgrupowane.Value;
                                        element.Uwagi = zamowienie.NrOryg;
                                        element.Termin = zgrupowane.Key;

                                        if (element.Przychod > 0 || element.Rozchod > 0)
                                        {
                                            zmianyStanuZDokumentow.Add(element);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Utility Class

        /// <summary>
        /// One row of the forecast. Null Przychod or Rozchod means the row has no income or no
        /// outflow. A row without OpisZdarzenia is a spacer that the balance loop ignores.
        /// </summary>
        public class ZmianaStanu
        {
            #region Fields

            private Decimal? przychod;
            private Decimal? rozchod;
            private DateTime? termin;
            private String opisZdarzenia;
            private Decimal? balans;
            private String uwagi;

            #endregion

            #region Properties

            /// <summary>
            /// The running balance after this row, set by WyliczPrognoze. It stays null on spacers.
            /// </summary>
            public Decimal? Balans
            {
                get
                {
                    return this.balans;
                }
                set
                {
                    this.balans = value;
                }
            }

            public String OpisZdarzenia
            {
                get
                {
                    return this.opisZdarzenia;
                }
                set
                {
                    this.opisZdarzenia = value;
                }
            }

            /// <summary>
            /// Nullable; the "&gt; 0" checks used before adding rows treat null as not positive.
            /// </summary>
            public Decimal? Przychod
            {
                get
                {
                    return this.przychod;
                }
                set
                {
                    this.przychod = value;
                }
            }

            public Decimal? Rozchod
            {
                get
                {
                    return this.rozchod;
                }
                set
                {
                    this.rozchod = value;
                }
            }

            /// <summary>
            /// The sort key for dated events. Stock rows and the summary have none, but they are
            /// never passed to the sort.
            /// </summary>
            public DateTime? Termin
            {
                get
                {
                    return this.termin;
                }
                set
                {
                    this.termin = value;
                }
            }

            public String Uwagi
            {
                get
                {
                    return this.uwagi;
                }
                set
                {
                    this.uwagi = value;
                }
            }

            #endregion
        }

        private int PorownajZmianyStanuPoDacie(ZmianaStanu x, ZmianaStanu y)
        {
            // Orders by date ascending, e.g. an event on day 1 comes before one on day 5. It reads
            // Termin.Value, so both rows must have a date.
            return x.Termin.Value.CompareTo(y.Termin.Value);
        }

        #endregion
    }
}
