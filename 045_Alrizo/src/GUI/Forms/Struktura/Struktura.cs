/*
 * Builds a bindable list of production-structure rows, starting from a product or a single
 * variant, and fills it with operations and component products along with their quantities, costs,
 * prices and attachments. A Struktura is filled as a side effect of the element constructors. Each
 * ElementStrukturySkladnik or ElementStrukturyOperacja takes the next number from LastId, derives
 * its totals from its parent and adds itself to the structure. Component elements recurse into the
 * components of their variant, so children reach the list before their parent. Per-product prices
 * and custom fields are cached in the structure's dictionaries keyed by TowId and shared across
 * the whole tree.
 */
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.Tools.Logowanie;
using Alrizo.Types.ModeleV2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Alrizo.GUI.Forms.Struktura
{
    public class Struktura : BindingList<IElementStruktury>
    {
        /// <summary>
        /// Among the element classes here, only ElementStrukturySkladnik instances that have a
        /// variant are added, whether or not they are expanded further.
        /// </summary>
        public List<IElementStruktury> ListaProduktow { get; set; }
        /// <summary>
        /// A component with a variant lands here only when expansion was declined, or when no
        /// expansion predicate was given.
        /// </summary>
        public List<IElementStruktury> ListaProduktowOdfiltrowana { get; set; }
        public bool SumujPowtarzajaceElementy { get; set; }
        public XpoTowary Produkt { get; set; }
        /// <summary>
        /// Each element constructor pre-increments this, so ids start at 1 and 0 stays free to mean
        /// "no parent" in ParentId.
        /// </summary>
        public int LastId { get; set; }
        /// <summary>
        /// Maps a TowId to that product's net prices by price name; component constructors write it
        /// when warehouse data is requested.
        /// </summary>
        public Dictionary<int, Dictionary<string, decimal>> CacheCeny { get; set; } = new Dictionary<int, Dictionary<string, decimal>>();

        /// <summary>
        /// Maps a TowId to that product's custom fields; the first list stored for a TowId is kept
        /// and reused by later components.
        /// </summary>
        public Dictionary<int, List<MagazynPoleWlasne>> CachePolaWlasne { get; set; } = new Dictionary<int, List<MagazynPoleWlasne>>();

        #region Constructors
        public Struktura()
        {
            inicjalizuj();
        }

        public Struktura(XpoTowary produkt)
        {
            inicjalizuj();
            InicjalizujDlaProduktu(produkt);
        }

        public Struktura(XpoTowary produkt, XpoWarianty wariant)
        {
            inicjalizuj();
            InicjalizujDlaWariantu(produkt, wariant);
        }

        /// <summary>
        /// BindingList wraps the given list rather than copying it, so elements added later also
        /// land in the caller's list.
        /// </summary>
        public Struktura(XpoTowary produkt, IList<IElementStruktury> list) : base(list)
        {
            inicjalizuj();
            InicjalizujDlaProduktu(produkt);
        }
        #endregion Constructors

        private void inicjalizuj()
        {
            ListaProduktow = new List<IElementStruktury>();
            ListaProduktowOdfiltrowana = new List<IElementStruktury>();
        }

        /// <summary>
        /// One variant element is built for each active variant, and all of them share this
        /// structure and its LastId counter.
        /// </summary>
        private void InicjalizujDlaProduktu(XpoTowary produkt)
        {
            Produkt = produkt;
            foreach (XpoWarianty wariant in Produkt.AktywneWarianty)
            {
                InicjalizujDlaWariantu(produkt, wariant);
            }
        }
        private void InicjalizujDlaWariantu(XpoTowary produkt, XpoWarianty wariant)
        {
            Produkt = produkt;

            // The instance is not kept; this structure changes only through what that constructor
            // does with the passed structure, as the element classes below do by adding
            // themselves.
            var slw = new ElementStrukturyWariant(wariant, null, this, true);
        }

    }

    public class ElementStrukturySkladnik : IElementStruktury
    {
        private Logger logger = new Logger("ElementStrukturySkladnik");
        private decimal iloscPowtorzen = 1M;

        public decimal IloscCalkowita { get; set; }

        public decimal IloscPowtorzen { get => iloscPowtorzen; set => iloscPowtorzen = value; }

        public XpoSkladniki Skladnik { get; set; }

        public List<Zalacznik> Zalaczniki { get; } = new List<Zalacznik>();

        /// <summary>
        /// Builds one component row and, recursively, its whole subtree, then registers itself.
        /// With a variant, it creates operations first and then child components if expansion is
        /// allowed, so the binding list receives children before the parent. When
        /// czyPobieracDaneZMagazynu is set, it loads prices and custom fields per TowId, and it
        /// either sums the price from the children or looks it up by price name.
        /// </summary>
        public ElementStrukturySkladnik(XpoSkladniki skladnik,
            IElementStruktury parent,
            Struktura struktura,
            bool czyPobieracDaneZMagazynu,
            Func<XpoTowary, bool> czyRozwijacPolProdukt = null,
            Func<XpoSkladniki, XpoWarianty> wyliczWariantDlaSkladnika = null)
        {
            Id = ++struktura.LastId;
            Skladnik = skladnik;
            Parent = parent;
            Wariant = Skladnik.WariantSkladnika;
            Ilosc = Skladnik.Ilosc;
            // Example: a parent IloscCalkowita of 3 and a component Ilosc of 2 give 6, and a
            // grandchild with Ilosc 4 then gets 24; a root component uses a ParentIlosc of 1.
            IloscCalkowita = Ilosc * ParentIlosc;
            Childs = new List<IElementStruktury>();
            Ceny = new Dictionary<string, decimal>();

            // Only sibling components count, so operations keep their own numbering. The parent
            // adds this element to Childs only after the constructor returns, so the siblings are
            // the components built before it.
            var siblings = Parent?.Childs.Where(c => c is ElementStrukturySkladnik);
            Kolejnosc = 1;
            if (siblings != null && siblings.Any())
            {
                Kolejnosc = siblings.Max(c => c.Kolejnosc) + 1;
            }

            bool liczDale = true;

            if (wyliczWariantDlaSkladnika != null)
            {
                // The selector may return null, which skips costs, operations and recursion below.
                // It is not passed on to child components, so they use their own WariantSkladnika.
                Wariant = wyliczWariantDlaSkladnika(Skladnik);
            }

            logger.Trace($"liczDale : {liczDale}" +
                $" , Wariant != nul {(Wariant != null)}, " +
                $"czyRozwijacPolProdukt != null {(czyRozwijacPolProdukt != null)}");

            if (liczDale && Wariant != null)
            {
                PrzeliczyKosztyICzas(Wariant);
                foreach (OperacjaWariantu operacja in Wariant.Operacje)
                {
                    var operacjaStruktury = new ElementStrukturyOperacja(operacja, this, struktura);
                    Childs.Add(operacjaStruktury);
                }

                // If the predicate throws, liczDale stays true and the component is expanded; if
                // only the feature logging throws, the predicate's result is kept.
                try
                {
                    if (czyRozwijacPolProdukt != null)
                    {
                        liczDale = czyRozwijacPolProdukt(Towar);
                        string t = string.Concat(Towar.Cechy
                            .Where(c => !string.IsNullOrEmpty(c.Cecha))
                            .Select(c => $"{c.Nazwa}:{c.Cecha}##"));
                        logger.Trace($"Licz dalej dla : {Towar.Kod} = {liczDale} || Cechy : {t}");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error($"Licz dalej blad : {ex.ToString()}");
                }


                if (liczDale)
                {
                    foreach (XpoSkladniki skladnikNiz in Wariant.Skladniki)
                    {
                        var skladnikStruktury = new ElementStrukturySkladnik(skladnikNiz,
                            this,
                            struktura,
                            czyPobieracDaneZMagazynu,
                            czyRozwijacPolProdukt);
                        Childs.Add(skladnikStruktury);
                    }
                }

                // With a predicate, only the components it declines to expand become rows, which
                // cuts the view at that depth; without one, every component with a variant becomes
                // a row.
                if (!liczDale || czyRozwijacPolProdukt == null)
                {
                    struktura.Add(this);
                    struktura.ListaProduktowOdfiltrowana.Add(this);
                }

                struktura.ListaProduktow.Add(this);
            }
            else
            {
                // Components without a variant become rows but stay out of both product lists.
                struktura.Add(this);
            }

            // pobierz dane z magazynu
            if (czyPobieracDaneZMagazynu)
            {
                try
                {
                    var towarySrw = new TowaryMagazynoweSerwis();
                    var towar = towarySrw.PobierzTowarMagazynowyCached(Towar.TowId);
                    // ceny
                    try
                    {
                        // ToDictionary throws on a duplicate price name or a missing price list;
                        // the catch then stores an empty map, so the read below still finds the
                        // key.
                        var ceny = towar.Ceny.ToDictionary(c => c.Nazwa, c => c.Netto);
                        // A second component with the same product stores the prices again under
                        // the same TowId, replacing the earlier entry with the same values.
                        struktura.CacheCeny[Towar.TowId] = ceny;
                    }
                    catch (Exception)
                    {
                        struktura.CacheCeny[Towar.TowId] = new Dictionary<string, decimal>();
                    }

                    // Ceny keeps the dictionary cached at this moment; a later component with the
                    // same TowId replaces the cache entry but not this reference.
                    Ceny = struktura.CacheCeny[Towar.TowId];
                    Cena = 0;
                    if (Wariant != null)
                    {
                        // Children are summed by Ilosc, not IloscCalkowita, so the price is per
                        // unit of this element, and operations add nothing because their Cena is
                        // 0. Example: child components priced 10 x 2 and 5 x 1 give 25. If
                        // expansion was declined there are no component children, and Cena stays
                        // 0.
                        decimal suma = 0;
                        foreach (var element in Childs)
                        {
                            suma += element.Cena * element.Ilosc;
                        }

                        Cena = suma;
                    }
                    else
                    {
                        try
                        {
                            // Price name priority is this product's own setting, then the
                            // parent's, then the last purchase price; a name missing from Ceny
                            // yields 0 through PobierzCene.
                            if (string.IsNullOrEmpty(Towar.CenaDoWyswietlaniaNaStrukturze))
                            {
                                if (Parent != null && !string.IsNullOrEmpty(Parent.Towar.CenaDoWyswietlaniaNaStrukturze))
                                {
                                    Cena = PobierzCene(Parent.Towar.CenaDoWyswietlaniaNaStrukturze, Ceny);
                                }
                                else
                                {
                                    Cena = Towar.OstatniaCenaZakupu;
                                }
                            }
                            else
                            {
                                Cena = PobierzCene(Towar.CenaDoWyswietlaniaNaStrukturze, Ceny);
                            }
                        }

                        catch (Exception exi)
                        {
                            logger.Error(exi.ToString());
                        }
                    }

                    // pola wlasne
                    try
                    {
                        if (!struktura.CachePolaWlasne.ContainsKey(Towar.TowId))
                        {
                            struktura.CachePolaWlasne.Add(Towar.TowId, towar.PolaWlasne);
                        }

                        PolaWlasne = struktura.CachePolaWlasne[Towar.TowId];
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex.ToString());
                    }
                }
                catch (Exception ex)
                {
                    // A failure in the service call leaves Ceny as the empty map set earlier and
                    // Cena at 0; the error is only logged.
                    logger.Error(ex.ToString());
                }
            }

            // Attachments are loaded whether or not warehouse data was requested.
            InicjalizujZalaczniki();
        }

        /// <summary>
        /// Public, so costs can be recomputed for another variant; both quantity arguments are the
        /// element's total quantity.
        /// </summary>
        public void PrzeliczyKosztyICzas(XpoWarianty wariant)
        {
            KosztPracy = KosztySerwis.GetKosztPracyPlanowany(wariant, IloscCalkowita, IloscCalkowita);
            CzasPracy = WariantySerwis.WyliczCzasProdukcji(wariant, IloscCalkowita);
        }

        /// <summary>
        /// Returns 0 when the name is not one of the product's price names.
        /// </summary>
        private static decimal PobierzCene(string cenaDoWyswietlaniaNaStrukturze, Dictionary<string, decimal> ceny)
        {
            decimal cena = 0;
            if (ceny.ContainsKey(cenaDoWyswietlaniaNaStrukturze))
            {
                cena = ceny[cenaDoWyswietlaniaNaStrukturze];
            }

            return cena;
        }

        private void InicjalizujZalaczniki()
        {
            // The product's attachments come first, then the variant's when there is one.
            var singleton = new ZalacznikiSrw();
            Zalaczniki.AddRange(singleton.PobierzZalacznikiDlaObiektu<Zalacznik>(Towar));
            if (Wariant != null)
            {
                Zalaczniki.AddRange(singleton.PobierzZalacznikiDlaObiektu<Zalacznik>(Wariant));
            }
        }

        public Dictionary<string, decimal> Ceny { get; set; }
        public List<MagazynPoleWlasne> PolaWlasne { get; set; }

        #region IElementStruktury

        public string Kod => Towar.Kod;

        public string Nazwa => Towar.Nazwa;

        public string NazwaWariantu => Wariant?.Nazwa ?? string.Empty;

        public string Jednostka => Skladnik.Jednostka;

        /// <summary>
        /// Copied from the component at construction; changing it updates neither Skladnik nor
        /// IloscCalkowita, KosztPracy or the children.
        /// </summary>
        public decimal Ilosc { get; set; }

        /// <summary>
        /// Reads and writes go straight to the underlying component.
        /// </summary>
        public string Opis { get => Skladnik.Opis; set => Skladnik.Opis = value; }

        /// <summary>
        /// Refilled from Skladnik.Uwagi whenever the local value is null or empty, so setting an
        /// empty string brings back the component's remark on the next read.
        /// </summary>
        public string Uwagi { 
            get {
                if (string.IsNullOrEmpty(uwagi))
                {
                    uwagi = Skladnik.Uwagi;
                }
                return uwagi;
            } 
            set => uwagi = value; 
        }

        private string uwagi;

        public string Grupa => Towar?.Grupa;

        public string GrupaProduktowNazwa => Towar?.GrupaProduktow?.Nazwa;

        public string GrupaProduktowSymbol => Towar?.GrupaProduktow?.Symbol;

        /// <summary>
        /// Kod, Nazwa, the group properties and the per-TowId caches all go through this product of
        /// the component.
        /// </summary>
        public XpoTowary Towar => Skladnik.Skladnik;

        public XpoWarianty Wariant { get; set; }

        public string NazwaSkladnika => Skladnik.NazwaSkladnika;

        public decimal KosztPracy { get; set; }

        public TimeSpan CzasPracy { get; set; }

        public decimal CzasPracyTotalMinutes => (decimal)CzasPracy.TotalMinutes;

        public decimal Cena { get; set; }

        public decimal Wartosc { get; set; }

        public int Kolejnosc { get; set; }

        public bool WariantDomyslny => Wariant?.DomyslnyWariant ?? false;

        public IElementStruktury Parent { get; set; }

        /// <summary>
        /// Uses the parent's stored total, so a component's total multiplies down the whole chain
        /// of ancestors.
        /// </summary>
        public decimal ParentIlosc
        {
            get
            {
                if (Parent == null)
                {
                    return 1;
                }

                return Parent.IloscCalkowita;
            }
        }

        public int Id { get; set; }

        /// <summary>
        /// 0 marks a root, since ids handed out through LastId start at 1.
        /// </summary>
        public int ParentId
        {
            get
            {
                if (Parent == null)
                {
                    return 0;
                }

                return Parent.Id;
            }
        }

        public List<IElementStruktury> Childs { get; set; }

        public string PoleDodatkowe1 { get; set; }

        public string PoleDodatkowe2 { get; set; }

        public string PoleDodatkowe3 { get; set; }

        public string PoleDodatkowe4 { get; set; }

        public string PoleDodatkowe5 { get; set; }

        public string PoleDodatkowe6 { get; set; }

        public string PoleDodatkowe7 { get; set; }

        public string PoleDodatkowe8 { get; set; }

        public string PoleDodatkowe9 { get; set; }

        public string PoleDodatkowe10 { get; set; }
        #endregion
    }


    public class ElementStrukturyOperacja : IElementStruktury
    {
        private decimal iloscPowtorzen = 1M;

        public decimal IloscCalkowita { get; set; }

        public decimal IloscPowtorzen { get => iloscPowtorzen; set => iloscPowtorzen = value; }

        public OperacjaWariantu Operacja { get; set; }

        public List<Zalacznik> Zalaczniki { get; } = new List<Zalacznik>();

        /// <summary>
        /// Builds one operation row and adds it to the binding list at once, before its parent adds
        /// itself. Its price is always 0, so it adds nothing to a parent's summed Cena, and its
        /// cost is scaled by the parent's quantity.
        /// </summary>
        public ElementStrukturyOperacja(OperacjaWariantu operacja,
            IElementStruktury parent,
            Struktura struktura)
        {
            Id = ++struktura.LastId;
            Operacja = operacja;
            Parent = parent;
            // Ilosc reads the operation's own quantity, so it is already available before anything
            // else is set.
            IloscCalkowita = Ilosc * ParentIlosc;

            Childs = new List<IElementStruktury>();
            Ceny = new Dictionary<string, decimal>();

            // A positive Kolejnosc on the operation is used as is; otherwise numbering continues
            // after the operations already in the parent's Childs, counting operations only.
            if (operacja.Kolejnosc <= 0)
            {
                var siblings = Parent?.Childs.Where(c => c is ElementStrukturyOperacja);
                Kolejnosc = 1;
                if (siblings != null && siblings.Any())
                {
                    Kolejnosc = siblings.Max(c => c.Kolejnosc) + 1;
                }
            }
            else
            {
                Kolejnosc = operacja.Kolejnosc;
            }


            // Example: GetKoszt(2) returning 15 with a parent total quantity of 3 gives 45.
            KosztPracy = operacja.GetKoszt(Ilosc) * ParentIlosc;

            Cena = 0;

            // Operations go only into the binding list, never into ListaProduktow or the filtered
            // list.
            struktura.Add(this);

            InicjalizujZalaczniki();
        }

        private void InicjalizujZalaczniki()
        {
            var singleton = new ZalacznikiSrw();
            Zalaczniki.AddRange(singleton.PobierzZalacznikiDlaObiektu<Zalacznik>(Operacja));
        }

        public Dictionary<string, decimal> Ceny { get; set; }
        public List<MagazynPoleWlasne> PolaWlasne { get; set; }

        #region IElementStruktury

        public string Kod => Operacja.Operacja.Symbol;

        public string Nazwa => Operacja.Operacja.Nazwa;

        public string NazwaWariantu => string.Empty;

        public string Jednostka => string.Empty;

        /// <summary>
        /// Writes change the underlying operation; IloscCalkowita and KosztPracy are not
        /// recomputed.
        /// </summary>
        public decimal Ilosc
        {
            get => Operacja.Ilosc;
            set => Operacja.Ilosc = value;
        }

        public string Opis
        {
            get => Operacja.Opis;
            set => Operacja.Opis = value;
        }

        public string Uwagi => Operacja.Uwagi;

        public string Grupa => Towar?.Grupa;

        public string GrupaProduktowNazwa => Towar?.GrupaProduktow?.Nazwa;

        public string GrupaProduktowSymbol => Towar?.GrupaProduktow?.Symbol;

        /// <summary>
        /// There is no product, so Grupa and both group names are always null for operations.
        /// </summary>
        public XpoTowary Towar => null;

        public XpoWarianty Wariant { get; set; }

        public string NazwaSkladnika => string.Empty;

        public decimal KosztPracy { get; set; }

        public TimeSpan CzasPracy { get; set; }

        public decimal CzasPracyTotalMinutes => (decimal)CzasPracy.TotalMinutes;

        public decimal Cena { get; set; }

        public decimal Wartosc { get; set; }

        public int Kolejnosc { get; set; }

        public bool WariantDomyslny => false;

        public IElementStruktury Parent { get; set; }

        /// <summary>
        /// Computed live from the parent's Ilosc and ParentIlosc, so it follows later changes to
        /// the parent's Ilosc; for a component parent it equals that parent's IloscCalkowita at
        /// construction.
        /// </summary>
        public decimal ParentIlosc
        {
            get
            {
                if (Parent == null)
                {
                    return 1;
                }

                return Parent.Ilosc * Parent.ParentIlosc;
            }
        }

        public int Id { get; set; }

        public int ParentId
        {
            get
            {
                if (Parent == null)
                {
                    return 0;
                }

                return Parent.Id;
            }
        }

        public List<IElementStruktury> Childs { get; set; }

        public string PoleDodatkowe1 { get; set; }

        public string PoleDodatkowe2 { get; set; }

        public string PoleDodatkowe3 { get; set; }

        public string PoleDodatkowe4 { get; set; }

        public string PoleDodatkowe5 { get; set; }

        public string PoleDodatkowe6 { get; set; }

        public string PoleDodatkowe7 { get; set; }

        public string PoleDodatkowe8 { get; set; }

        public string PoleDodatkowe9 { get; set; }

        public string PoleDodatkowe10 { get; set; }
        #endregion
    }
}
