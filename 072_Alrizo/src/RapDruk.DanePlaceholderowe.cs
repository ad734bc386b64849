/*
 * Builds sample report data from product variants so that a print layout can be previewed without
 * a real production order. The public method first clears the cache of additional report data and
 * fills the warehouse list. Then, for each variant, it builds one ZlecenieRaport holding fixed
 * sample texts, the variant's operations and machines, and a component tree. That tree comes from
 * a private method that recurses through each component's own variant, so its nesting follows the
 * variant structure to any depth. A separate helper applies a department's print-variant
 * configuration to a report, taking the department from the first production order in a
 * collection.
 */
using DevExpress.Xpo;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Alrizo.UI.Utils.Reports;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.UI.Logika;
using Alrizo.UI.Modele.RaportyZlecen;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Alrizo.Baza;
using Alrizo.UI.Modele;

namespace Alrizo
{
    public partial class RapDruk
    {
        /// <summary>
        /// Turns the components of variant w into a tree of report components and returns it as a
        /// single-element list holding the tree's top item. With no parent, that top item is a new
        /// root built from the variant's product. With a parent, the parent itself is the top item,
        /// and this call only appends to its SkladnikiPodrzedne. Example: a variant with components
        /// A and B, where A has its own variant with component C, gives root.SkladnikiPodrzedne =
        /// [A, B] and A.SkladnikiPodrzedne = [C].
        /// </summary>
        private static List<SkladnikZleceniaProdukcyjnegoRaport> PobierzStruktureDlaPlaceholderowegoWydruku(XpoWarianty w,
            SkladnikZleceniaProdukcyjnegoRaport skladnikNadrzedny = null)
        {
            // Every report item built below is hung under this item through SkladnikNadrzedny and
            // SkladnikiPodrzedne.
            SkladnikZleceniaProdukcyjnegoRaport item;
            if (skladnikNadrzedny == null)
            {
                // The root stands for the finished product: quantities 1, Indeks 0, RodzicId -1
                // and fixed sample texts such as KodDostawy. The warehouse name and symbol are
                // looked up in Mag.DsMagazyn.Magazyny by the product's MagazynId, so that list
                // must already be filled, as the public method does before calling here.
                item = new SkladnikZleceniaProdukcyjnegoRaport
                {
                    DaneDodatkowe = null,
                    DodatkowyOpis = w.Produkt.DodatkowaNotatka,
                    Dostawy = null,
                    Ilosc = 1,
                    IloscNetto = 1,
                    IloscZeStruktury = 1,
                    Indeks = 0,
                    Jm = w.Produkt.Jednostka,
                    KodDostawy = "123456",
                    KodSkladnika = w.Produkt.Kod,
                    Kolejnosc = 0,
                    LiczbaPorzadkowa = 0,
                    MagazynId = w.Produkt.MagazynId,
                    MagazynNazwa = Alrizo.Baza.Db.Mag.DsMagazyn.Magazyny.FirstOrDefault(m => m.ID == w.Produkt.MagazynId).Nazwa,
                    MagazynSymbol = Alrizo.Baza.Db.Mag.DsMagazyn.Magazyny.FirstOrDefault(m => m.ID == w.Produkt.MagazynId).Symbol,
                    NazwaSkladnika = w.Produkt.Nazwa,
                    NormaNaGodzine = w.Produkt.NormaNaGodzine,
                    Notatki = w.Produkt.Notatki,
                    NrRysunku = w.Produkt.NrRysunku,
                    Opis = w.Opis,
                    PoleDodatkowe1 = w.Produkt.PoleDodatkowe1,
                    PoleDodatkowe2 = w.Produkt.PoleDodatkowe2,
                    PoleDodatkowe3 = w.Produkt.PoleDodatkowe3,
                    PoleDodatkowe4 = w.Produkt.PoleDodatkowe4,
                    PoleDodatkowe5 = w.Produkt.PoleDodatkowe5,
                    PoleDodatkowe6 = w.Produkt.PoleDodatkowe6,
                    PoleDodatkowe7 = w.Produkt.PoleDodatkowe7,
                    PoleDodatkowe8 = w.Produkt.PoleDodatkowe8,
                    ProduktGlownyIlosc = 1,
                    ProduktGlownyKod = w.Produkt.Kod,
                    ProduktGlownyNazwa = w.Produkt.Nazwa,
                    RodzicId = -1,
                    SkladnikiPodrzedne = new List<SkladnikZleceniaProdukcyjnegoRaport>(),
                    SkladnikNadrzedny = null,
                    Stan = 100,
                    StanRezerwacji = 0M,
                    Towar = w.Produkt,
                    TowarOpis = w.Produkt.Opis,
                    Uwagi = w.Uwagi
                };
            }
            else
            {
                // On a recursive call the caller's freshly built child becomes the item, so the
                // sub-variant's components are attached directly to it.
                item = skladnikNadrzedny;
            }
            // A variant may carry no component collection, so null is carried through to the check
            // below.
            XPCollection skladnikiWariantu = w.Skladniki;
            List<XpoSkladniki> skladniki;
            if (skladnikiWariantu != null)
            {
                // The untyped XPCollection is cast once into a list so the loop works on typed
                // components.
                skladniki = skladnikiWariantu.Cast<XpoSkladniki>().ToList<XpoSkladniki>();
            }
            else
            {
                skladniki = null;
            }
            // A null or empty component list skips the loop, so the method returns the top item
            // with no new children.
            if (skladniki?.Count > 0)
            {
                // Indeks is 1-based and restarts at 1 on each level of recursion. In the example
                // above, A is 1 and B is 2 under the root, and C is 1 under A.
                int index = 1;
                using (List<XpoSkladniki>.Enumerator enumerator = skladniki.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        XpoSkladniki skladnik = enumerator.Current;
                        // The Produkt* fields and RodzicId use w.Produkt, meaning the product of
                        // the variant being walked at this level. Nested components therefore name
                        // their immediate variant's product, not the top product. Warehouse
                        // lookups need the filled warehouse list, as for the root.
                        SkladnikZleceniaProdukcyjnegoRaport skladnikRaportu = new SkladnikZleceniaProdukcyjnegoRaport
                        {
                            DodatkowyOpis = skladnik.Skladnik.DodatkowaNotatka,
                            Ilosc = skladnik.Ilosc,
                            IloscNetto = skladnik.IloscNetto,
                            IloscZeStruktury = skladnik.Ilosc,
                            Jm = skladnik.Skladnik.Jednostka,
                            KodSkladnika = skladnik.Skladnik.Kod,
                            Kolejnosc = (int)skladnik.Kolejnosc,
                            MagazynId = skladnik.Skladnik.MagazynId,
                            MagazynNazwa = Alrizo.Baza.Db.Mag.DsMagazyn.Magazyny.FirstOrDefault(m => m.ID == skladnik.Skladnik.MagazynId).Nazwa,
                            MagazynSymbol = Alrizo.Baza.Db.Mag.DsMagazyn.Magazyny.FirstOrDefault(m => m.ID == skladnik.Skladnik.MagazynId).Symbol,
                            NazwaSkladnika = skladnik.Skladnik.Nazwa,
                            NormaNaGodzine = skladnik.Skladnik.NormaNaGodzine,
                            Notatki = skladnik.Skladnik.Notatki,
                            NrRysunku = skladnik.Skladnik.NrRysunku,
                            Opis = skladnik.Opis,
                            PoleDodatkowe1 = skladnik.Skladnik.PoleDodatkowe1,
                            PoleDodatkowe2 = skladnik.Skladnik.PoleDodatkowe2,
                            PoleDodatkowe3 = skladnik.Skladnik.PoleDodatkowe3,
                            PoleDodatkowe4 = skladnik.Skladnik.PoleDodatkowe4,
                            PoleDodatkowe5 = skladnik.Skladnik.PoleDodatkowe5,
                            PoleDodatkowe6 = skladnik.Skladnik.PoleDodatkowe6,
                            PoleDodatkowe7 = skladnik.Skladnik.PoleDodatkowe7,
                            PoleDodatkowe8 = skladnik.Skladnik.PoleDodatkowe8,
                            ProduktGlownyIlosc = 1,
                            ProduktGlownyKod = w.Produkt.Kod,
                            ProduktGlownyNazwa = w.Produkt.Nazwa,
                            RodzicId = (int)w.Produkt.Oid,
                            Stan = 100,
                            StanRezerwacji = 0M,
                            Towar = skladnik.Skladnik,
                            TowarOpis = skladnik.Skladnik.Opis,
                            Uwagi = skladnik.Uwagi,
                            DaneDodatkowe = null,
                            Dostawy = null,
                            Indeks = index,
                            KodDostawy = "1234567890",
                            LiczbaPorzadkowa = 0,
                            SkladnikNadrzedny = item,
                            SkladnikiPodrzedne = new List<SkladnikZleceniaProdukcyjnegoRaport>()
                        };
                        // Recurses with skladnikRaportu as the parent. The call fills
                        // skladnikRaportu.SkladnikiPodrzedne itself and returns [skladnikRaportu], so the tree
                        // goes as deep as the variant structure.
                        List<SkladnikZleceniaProdukcyjnegoRaport> skladnikiDlaWariantu = skladnik.WariantSkladnika != null ? PobierzStruktureDlaPlaceholderowegoWydruku(skladnik.WariantSkladnika, skladnikRaportu) : null;
                        // A result comes back only when the component has its own variant.
                        // Components without one are leaves.
                        if (skladnikiDlaWariantu != null)
                        {
                            // Flattening [skladnikRaportu] one level yields exactly the children the
                            // recursive call just added. The result is a new list holding the same
                            // items, so the order of the structure is kept.
                            skladnikRaportu.SkladnikiPodrzedne = (from o in skladnikiDlaWariantu
                                                            from x in o.SkladnikiPodrzedne
                                                            select x).ToList<SkladnikZleceniaProdukcyjnegoRaport>();
                        }
                        else
                        {
                            // A leaf gets an empty child list, so report code can iterate
                            // SkladnikiPodrzedne without a null check.
                            skladnikRaportu.SkladnikiPodrzedne = new List<SkladnikZleceniaProdukcyjnegoRaport>();
                        }
                        // The child is appended only after its whole subtree is built, so each
                        // parent's children stay in the order of the variant's component
                        // collection.
                        item?.SkladnikiPodrzedne.Add(skladnikRaportu);
                        // Advances the 1-based position for the next sibling on this level.
                        index++;
                    }
                }
            }
            // Wrapping the item in a list lets callers flatten [item] through SkladnikiPodrzedne
            // to get its direct children.
            return new List<SkladnikZleceniaProdukcyjnegoRaport>
            {
                item
            };
        }
        /// <summary>
        /// Builds one sample ZlecenieRaport for each variant, in the order given, with Index
        /// numbered from 1. Real data comes from the variant, its product, components, operations
        /// and machines. Order numbers, dates, people and notes are fixed sample values. Numbers
        /// use the current year, four digits in NumerZamowienia and two in NumerZlecenia. The
        /// component cache and warehouse list are reset before the loop, so every call works from
        /// freshly loaded helper data.
        /// </summary>
        public static List<ZlecenieRaport> ZaladujPlaceholderoweDaneRaportuZeZWariantuTowaru(List<XpoWarianty> warianty)
        {
            // An empty variants list yields an empty result list.
            List<ZlecenieRaport> lista = new List<ZlecenieRaport>();
            // Clearing the cache first makes ZwrocDaneDodatkoweDlaTowaru below load the additional
            // data again instead of reusing entries from an earlier call.
            SerwisDaneDodatkoweDlaRaportow.WyczyscCache();
            // The warehouse list must be filled before the structure builder runs, because it
            // looks up warehouse names and symbols in it.
            Alrizo.Baza.Db.Mag.FillMagazyny();
            // Report numbering starts at 1 and rises by one per variant through the post-increment
            // in the initializer.
            int index = 1;
            foreach (XpoWarianty w in warianty)
            {
                // Called without a parent, so the result is [root], and the root's direct children
                // are the variant's top-level components.
                List<SkladnikZleceniaProdukcyjnegoRaport> listaSkladnikow = PobierzStruktureDlaPlaceholderowegoWydruku(w);
                // ListaSkladnikow flattens [root] one level, giving the top-level components,
                // while deeper components stay inside their parents' SkladnikiPodrzedne. Towary
                // lists only the variant's direct components as goods, without walking the tree.
                // The same flattening also feeds the production order's ListaSkladnikow, so both
                // lists are separate List objects sharing the same component items.
                ZlecenieRaport item = new ZlecenieRaport
                {
                    Index = index++,
                    DataPrzyjecia = new DateTime?(DateTime.Now),
                    DataWysylki = new DateTime?(DateTime.Now),
                    Ilosc = 1,
                    IloscPlanowana = 1,
                    IloscWykonana = 0,
                    KodOdbiorcy = "Przykładowy_Odbiorca",
                    Jm = w.Produkt.Jednostka,
                    KodProduktu = w.Produkt.Kod,
                    ListaSkladnikow = listaSkladnikow != null ? (from o in listaSkladnikow from s in o.SkladnikiPodrzedne select s).ToList<SkladnikZleceniaProdukcyjnegoRaport>() : null,
                    NazwaProduktu = w.Produkt.Nazwa,
                    NazwaWariantu = w.Nazwa,
                    NormaNaGodzine = w.Produkt.NormaNaGodzine,
                    Notatki = w.Produkt.Notatki,
                    NumerZamowienia = "ZK X/" + DateTime.Now.ToString("yyyy"),
                    NumerZamowieniaOryginalny = "",
                    NumerZlecenia = "X/" + DateTime.Now.ToString("yy") + "/XXXX",
                    Opis = w.Opis,
                    PoleDodatkowe1 = w.Produkt.PoleDodatkowe1,
                    PoleDodatkowe2 = w.Produkt.PoleDodatkowe2,
                    PoleDodatkowe3 = w.Produkt.PoleDodatkowe3,
                    PoleDodatkowe4 = w.Produkt.PoleDodatkowe4,
                    PoleDodatkowe5 = w.Produkt.PoleDodatkowe5,
                    PoleDodatkowe6 = w.Produkt.PoleDodatkowe6,
                    PoleDodatkowe7 = w.Produkt.PoleDodatkowe7,
                    PoleDodatkowe8 = w.Produkt.PoleDodatkowe8,
                    DaneDodatkowe = null,
                    GrupaCenowa = "",
                    Id = -1,
                    Komentarze = new List<KomentarzObiektu>(),
                    AlrizoDaneDaneDodatkowe = null,
                    NumerPartii = "123456",
                    ProduktGlowny = new TowarZleceniaRaport(w.Produkt),
                    ProduktGlowny_SymbolUDostawcy = w.Produkt?.TowarWidok?.SymbolUDostawcy,
                    PrzydzielonaMaszynaZleceniaGlownego = null,
                    Towary = (from s in w.Skladniki.Cast<XpoSkladniki>()
                              select new TowarZleceniaRaport(s.Skladnik)).ToList<TowarZleceniaRaport>(),
                    Uwagi = "Przykładowa_Uwaga",
                    Uwagi1 = "Przykładowa_Uwaga",
                    ZalogowanyOperator = "Przykładowy_Operator",
                    ZleceniaProdukcyjne = new List<ZlecenieProdukcyjneRaport>
                    {
                        new ZlecenieProdukcyjneRaport
                        {
                            // The single sample production order takes its operations from the
                            // variant, numbered from 1 in collection order, and each operation's
                            // machines are also numbered from 1. Tc is quantity times unit time,
                            // for example Ilosc 5 and Tj 2 give Tc 10. Its Maszyny come from the
                            // product's own machine list, not from the operations, and
                            // NumerZleceniaPelny extends NumerZlecenia with a fixed suffix.
                            DaneDodatkowe = null,
                            Dokumenty = null,
                            Id = -1,
                            Ilosc = 1,
                            IloscBrakow = 0,
                            IloscPlanowana = 1,
                            IloscWydana = 0,
                            IloscWykonana = 0,
                            IloscWymagana = 1,
                            ImiePrzypisanegoPracownika = "Przykładowy_Pracownik",
                            Indeks = 0,
                            Kodkreskowy = "123456",
                            KodProduktu = w.Produkt.Kod,
                            ListaOperacji = w.Operacje.Cast<OperacjaWariantu>()
                                             .Select((o, index2) => new OperacjaZleceniaProdukcyjnegoRaport
                                             {
                                                 GrupaOperacji = "",
                                                 Ilosc = o.Ilosc,
                                                 Indeks = (index2 + 1),
                                                 KodKreskowy = "123456",
                                                 Kolejnosc = o.Kolejnosc,
                                                 LiczbaPorzadkowa = 0,
                                                 ListaRaportow = null,
                                                 Maszyny = o.Maszyny.Cast<OperacjaWariantuMaszyna>()
                                                            .Select((m, index3) => new Maszyna()
                                                            {
                                                                Symbol = m.Maszyna.Symbol,
                                                                Nazwa = m.Maszyna.Nazwa,
                                                                Ilosc = m.Ilosc,
                                                                Indeks = (index3 + 1),
                                                                Kolejnosc = m.Kolejnosc,
                                                                KosztGodz = m.Maszyna.KosztGodz,
                                                                Opis = m.Maszyna.Opis,
                                                                Stanowisko = m.Stanowisko,
                                                                Tj = m.Tj,
                                                                Tpz = m.Tpz
                                                            }).ToList<Maszyna>(),
                                                 Narzedzia = null,
                                                 NazwaOperacji = o.Operacja.Nazwa,
                                                 NormaNaGodzine = o.NormaNaGodzine,
                                                 NrOperacji = o.NrOperacji,
                                                 Opis = o.Opis,
                                                 PoleDodatkowe1 = o.Operacja.PoleDodatkowe1,
                                                 PoleDodatkowe2 = o.Operacja.PoleDodatkowe2,
                                                 PoleDodatkowe3 = o.Operacja.PoleDodatkowe3,
                                                 PoleDodatkowe4 = o.Operacja.PoleDodatkowe4,
                                                 PoleDodatkowe5 = o.Operacja.PoleDodatkowe5,
                                                 PoleDodatkowe6 = o.Operacja.PoleDodatkowe6,
                                                 PoleDodatkowe7 = o.Operacja.PoleDodatkowe7,
                                                 PoleDodatkowe8 = o.Operacja.PoleDodatkowe8,
                                                 Skladniki = null,
                                                 SymbolOperacji = o.Operacja.Symbol,
                                                 Tc = o.Ilosc * o.Tj,
                                                 Tj = o.Tj,
                                                 Tpz = o.Tpz,
                                                 Uwagi = o.Uwagi
                                             }).ToList<OperacjaZleceniaProdukcyjnegoRaport>(),
                            ListaRaportow = null,
                            ListaSkladnikow = listaSkladnikow != null ? (from o in listaSkladnikow from s in o.SkladnikiPodrzedne select s).ToList<SkladnikZleceniaProdukcyjnegoRaport>() : null,
                            ListaZalacznikow = null,
                            Maszyny = w.Produkt.Maszyny.Cast<XpoTowarMaszyny>()
                                       .Select((m, index4) => new Maszyna()
                                       {
                                           Symbol = m.Maszyna.Symbol,
                                           Nazwa = m.Maszyna.Nazwa,
                                           Ilosc = m.Ilosc,
                                           Indeks = (index4 + 1),
                                           Kolejnosc = m.Kolejnosc,
                                           KosztGodz = m.Maszyna.KosztGodz,
                                           Opis = m.Maszyna.Opis,
                                           Stanowisko = m.Stanowisko,
                                           Tj = m.Tj,
                                           Tpz = m.Tpz
                                       }).ToList<Maszyna>(),
                            AlrizoDaneDaneDodatkowe = null,
                            NazwaProduktu = w.Produkt.Nazwa,
                            NazwaWydzialu = w.Produkt.Wydzial.Nazwa,
                            NazwiskoPrzypisanegoPracownika = "Przykładowy_Pracownik",
                            NormaNaGodzine = w.Produkt.NormaNaGodzine,
                            Notatki = "",
                            NumerPartii = "123456",
                            NumerZlecenia = "X/" + DateTime.Now.ToString("yy") + "/XXXX",
                            NumerZleceniaPelny = "X/" + DateTime.Now.ToString("yy") + "/XXXX/XX",
                            PoleDodatkowe1 = "",
                            PoleDodatkowe2 = "",
                            PoleDodatkowe3 = "",
                            PoleDodatkowe4 = "",
                            PoleDodatkowe5 = "",
                            PoleDodatkowe6 = "",
                            PoleDodatkowe7 = "",
                            PoleDodatkowe8 = "",
                            Priorytet = "",
                            Produkt = new TowarZleceniaRaport(w.Produkt),
                            PrzydzielonaMaszyna = null,
                            Rysunek = w.Produkt.NrRysunku,
                            Status = "W",
                            SymbolWydzialu = w.Produkt.Wydzial.Nazwa,
                            WariantProduktu = w.Nazwa,
                            WielkoscPartii = w.WielkoscPartii,
                            Wykonawca = "Przykładowy_Wykonawca"
                        }
                    }
                };
                // Additional data is attached only when the variant has a product. Otherwise
                // DaneDodatkowe stays null, as set in the initializer.
                if (w.Produkt != null)
                {
                    // The service works on the product's view object and runs against the cache
                    // cleared at the start of this method.
                    item.DaneDodatkowe = SerwisDaneDodatkoweDlaRaportow.ZwrocDaneDodatkoweDlaTowaru(w.Produkt.TowarWidok);
                }
                // Items are added in input order, matching their Index values.
                lista.Add(item);
            }
            return lista;
        }
        /// <summary>
        /// Loads a saved report configuration chosen by a department's print-variant name. Only the
        /// first production order in the collection is read, and its department decides the
        /// configuration for the whole report. A null or empty collection, a missing department or
        /// an empty variant name leaves the report unchanged.
        /// </summary>
        private static void ZaladujKonfiguracjeRaportuNaWydziale(XPEmptyCollection listaZlecenProdukcyjnych, XtraReport report)
        {
            if (listaZlecenProdukcyjnych != null && listaZlecenProdukcyjnych.Count > 0)
            {
                // The first element is cast to XpoZleceniaProdukcyjne, so the collection is
                // expected to hold production orders.
                XpoWydzialy wydzial = (listaZlecenProdukcyjnych[0] as XpoZleceniaProdukcyjne).Wydzial;
                if (wydzial != null && !string.IsNullOrEmpty(wydzial.WariantWydruku))
                {
                    // LoadConfiguration applies the named configuration to the report object
                    // passed in, changing that report directly instead of returning a new one.
                    ReportsConfiguration.LoadConfiguration(report, wydzial.WariantWydruku);
                }
            }
        }
    }
}
