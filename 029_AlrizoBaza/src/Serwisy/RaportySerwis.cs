/*
 * Static service for production-order reports, built on DevExpress XPO sessions. It totals
 * reported operation quantities, prices labour, checks that operations cover a quantity and
 * derives finished-product counts from them. It builds component lists, turns them into document
 * positions, and realizes an order by issuing RW and PW documents according to a completion mode.
 * It also creates and closes operation work reports with breaks and helper sub-reports, and splits
 * reports across aggregated orders. For deferred reports it passes one Guid through the run and
 * uses it afterwards to link, confirm or clean up that run's documents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using Alrizo.Baza.Modele.Raporty;
using Alrizo.Baza.Modele.Towary;
using Alrizo.Baza.Prologs;
using Alrizo.Baza.Progs;
using Alrizo.Baza.Serwisy.Cache;
using Alrizo.Baza.Serwisy.Raporty;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Audit;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.Baza.Tabele.Pracownicy;
using Alrizo.Baza.Tabele.Raporty;
using Alrizo.Baza.Tabele.Zdarzenia;
using Alrizo.Baza.Tasks;
using Alrizo.Tools.Logowanie;
using Alrizo.Baza.Tabele.Zlecenia;
using Alrizo.Types;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using Alrizo.Types.Modele.Stany;

namespace Alrizo.Baza.Serwisy
{
    /// <summary>
    /// All members are static; the two static fields below are the only state, and they are shared
    /// by every caller in the process.
    /// </summary>
    public class RaportySerwis
    {
        /// <summary>
        /// Logger used by ZrealizujOdlozonyRaport and WywolajEpilog; the realization overload that
        /// takes a RaportZleceniaProdukcyjnego creates its own local Logger with the same name
        /// instead.
        /// </summary>
        private static Logger logger = new Logger("RaportySerwis");
        /// <summary>
        /// XPO class that UtworzRaport(Session) instantiates through the session's class
        /// dictionary; it starts as XpoRaporty and can be replaced through TypRaportu so that
        /// reports created here are of a derived type.
        /// </summary>
        private static Type typRaportu = typeof(XpoRaporty);

        /// <summary>
        /// Setting this affects all later UtworzRaport calls in the process; the type has to be
        /// XpoRaporty or derive from it, because the created object is cast with as and a mismatch
        /// yields null.
        /// </summary>
        public static Type TypRaportu
        {
            get { return typRaportu; }
            set { typRaportu = value; }
        }

        /// <summary>
        /// Fixed span of 1095 days, built anew on each read as an expression-bodied property.
        /// </summary>
        public static TimeSpan MaksymalnyCzasPracy => TimeSpan.FromDays(1095);

        /// <summary>
        /// Works in two passes: first it totals IloscOperacji per order operation over the order's
        /// reports, then it emits one AnalizaRaportOperacjiZlecenia per entry of Operacje carrying
        /// that total. For example, valid reports A=5, A=3 and B=2 give A 8 and B 2, while an
        /// operation C with no reports keeps the default IloscZaraportowana. A total for an
        /// operation that is not in Operacje is computed but dropped, because the second pass walks
        /// Operacje and not the dictionary.
        /// </summary>
        public static AnalizaRaportowOperacjiDlaZlecenia AnalizujRaportyOperacjiDlaZlecenia(
            XpoZleceniaProdukcyjne zlecenieProdukcyjne)
        {
            var wynik = new AnalizaRaportowOperacjiDlaZlecenia();
            wynik.ZlecenieProdukcyjne = zlecenieProdukcyjne;
            var raporty = new Dictionary<XpoZleceniaOperacje, decimal>();
            foreach (XpoRaporty rap in zlecenieProdukcyjne.Raporty)
            {
                // Reports not tied to an order operation, or rejected by CzyPoprawnyRaport, add
                // nothing to the totals.
                if (rap.ZlecenieOperacja == null) continue;
                if (!rap.CzyPoprawnyRaport) continue;

                // Keys are the operation entities, compared with their Equals and GetHashCode; the
                // second pass looks them up with the entities from Operacje.
                if (!raporty.ContainsKey(rap.ZlecenieOperacja))
                {
                    raporty.Add(rap.ZlecenieOperacja, decimal.Zero);
                }

                raporty[rap.ZlecenieOperacja] += rap.IloscOperacji;
            }

            foreach (XpoZleceniaOperacje operacja in zlecenieProdukcyjne.Operacje)
            {
                var analiza = new AnalizaRaportOperacjiZlecenia();
                analiza.Operacja = operacja;

                // Operations nobody reported on still get an entry, with IloscZaraportowana left
                // at the value the analysis object starts with.
                if (raporty.ContainsKey(operacja))
                {
                    analiza.IloscZaraportowana = raporty[operacja];
                }

                wynik.AnalizyOperacji.Add(analiza);
            }

            return wynik;
        }

        /// <summary>
        /// Asks the object factory for a registered IStrategiaRealizacjiRaportow and falls back to
        /// DomyslnaStrategiaRealizacjiRaportow when it returns null, so callers get a result with
        /// or without a registration; the chosen strategy alone decides the returned value.
        /// </summary>
        public static SposobRealizacjiRaportow ZwrocSposobRealizacjiRaport(
            XpoZleceniaProdukcyjne zlecenieProdukcyjne)
        {
            var strategia = FabrykaObiektow.Fabryka.GetInstance<IStrategiaRealizacjiRaportow>(false);

            if (strategia == null)
            {
                strategia = new DomyslnaStrategiaRealizacjiRaportow();
            }
            SposobRealizacjiRaportow wynik = strategia.WyliczSposobRealizacjiDlaZlecenia(zlecenieProdukcyjne);
            return wynik;
        }

        /// <summary>
        /// Checks run in order: an order with Agregujace set is refused before its state is read,
        /// and an order whose StanZlecenia string equals the Zakonczone value is refused next;
        /// orders in any other state may be reported.
        /// </summary>
        public static bool CzyMoznaRaportowacZlecenie(XpoZleceniaProdukcyjne zlecenieProdukcyjne)
        {
            // nie raportuje tylko agregatow
            if (zlecenieProdukcyjne.Agregujace != null)
            {
                return false;
            }

            // nie raportuje zakonczonych zlecen
            if (zlecenieProdukcyjne.StanZlecenia == (string) StanZleceniaEnum.Zakonczone)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sums GetKosztPracy over the collection. With argTylkoNowe set, only reports whose
        /// Dokument equals the empty string are priced; a report with a document number, and also
        /// one whose Dokument is null, is skipped. An empty collection returns zero at once.
        /// </summary>
        public static decimal GetKoszt(XPCollection argRaporty, bool argTylkoNowe)
        {
            decimal koszt = default(decimal);
            if (argRaporty.Count == 0) return koszt;

            foreach (XpoRaporty raport in argRaporty)
            {
                if (argTylkoNowe && raport.Dokument != string.Empty) continue;

                koszt += raport.GetKosztPracy();
            }

            return koszt;
        }

        /// <summary>
        /// Adds a piecework part and a time part, each passed through ZaokraglWGore with 4. The
        /// time part uses the recorded work hours when there are any; otherwise it takes hours per
        /// piece from CzasySerwis.WyliczCzasJednostkowy (Tpz, Tj, order quantity) and multiplies by
        /// the piece count. Example: 10 operations at akord 2 give 20, and 1.5 h at hourly 40 add
        /// 60, total 80; with no recorded time and 0.1 h per piece the time part is 10 × 0.1 × 40 =
        /// 40.
        /// </summary>
        public static decimal GetKosztPracy(TypStawkiEnum argTypStawki, decimal argIlosOperacji, decimal argIloscProd,
            decimal argIloscWZlec, decimal argStawkaAkordowa, decimal argStawkaGodzinowa, TimeSpan argCzasPracy,
            decimal argTpz, decimal argTj)
        {
            decimal koszt = default(decimal);
            // A zero or negative operation count falls back to the produced quantity as the number
            // of pieces priced.
            decimal iloscStawek = argIlosOperacji > 0 ? argIlosOperacji : argIloscProd;
            koszt += ObliczeniaMatematyczne.ZaokraglWGore(iloscStawek * argStawkaAkordowa, 4);

            // A zero or negative work time counts as none and switches to the normative estimate
            // below.
            if (argCzasPracy.TotalHours > 0)
            {
                koszt += ObliczeniaMatematyczne.ZaokraglWGore((decimal)argCzasPracy.TotalHours * argStawkaGodzinowa, 4);
            }
            else
            {
                koszt += ObliczeniaMatematyczne.ZaokraglWGore(
                             (decimal)CzasySerwis.WyliczCzasJednostkowy(argTpz, argTj, argIloscWZlec).TotalHours *
                             iloscStawek * argStawkaGodzinowa, 4);
            }

            return koszt;
        }


        /// <summary>
        /// Builds hh:mm:ss from the Hours, Minutes and Seconds components, so whole days are
        /// dropped: 1 day 2 h 3 min 4 s gives 02:03:04. A negative span yields components such as
        /// -01, the string grows past 8 characters, and the fixed 00:00:00 is returned instead.
        /// </summary>
        public static string GetStringFromTimeSpam(TimeSpan argTime)
        {
            string wynik = argTime.Hours.ToString("00") + ":" + argTime.Minutes.ToString("00") + ":" +
                           argTime.Seconds.ToString("00");

            if (wynik.Length != 8)
            {
                wynik = "00:00:00";
            }

            return wynik;
        }

        /// <summary>
        /// Ponow realizację odłożonego raportu
        /// </summary>
        /// <param name="raport"></param>
        public static void PonowRealizacjeOdlozonegoRaportu(OdlozonyRaport raport)
        {
            // Clears the error text and the three status flags so the record looks unprocessed
            // again; GotowyDoProcesowania is left as it is, so a record set not ready by
            // ZrealizujOdlozonyRaport stays not ready.
            raport.BledyRaportowania = string.Empty;
            raport.Bledny = false;
            raport.Wykonany = false;
            raport.Anulowany = false;
            raport.Save();
        }

        /// <summary>
        /// Sets both Bledny and Wykonany, so the record counts as finished and failed at once;
        /// ZrealizujOdlozonyRaport still refuses a record that lists this one among
        /// PoprzedzajaceRaporty, because its check fails on Bledny.
        /// </summary>
        public static void OznaczJakoBledny(OdlozonyRaport raport)
        {
            raport.BledyRaportowania = "Oznaczony jako błędny przez użytkownika";
            raport.Bledny = true;
            raport.Wykonany = true;
            raport.Save();
        }

        /// <summary>
        /// Issues a PW for the given component positions through the order's PutPw only when the
        /// array has entries, and returns the amount PutPw reports; with an empty array nothing is
        /// issued and zero comes back. The balancing branches of RealizujZlecenie subtract this
        /// amount from the RW value. The PW document number is discarded and the message flag comes
        /// from the application configuration.
        /// </summary>
        public static decimal PrzychodujSkladniki(XpoZleceniaProdukcyjne zlecProd, ZawDok[] listaPozycjiDoPrzychodu,
            decimal argIlosc, decimal argKosztRW, decimal argCenaPracy)
        {
            decimal wynik = decimal.Zero;

            if (listaPozycjiDoPrzychodu.Length > 0)
            {
                string argDokument;
                // argCenaPracy is passed before argKosztRW here, the reverse of this method's own
                // parameter order.
                wynik = zlecProd.PutPw(listaPozycjiDoPrzychodu, argIlosc, KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument,
                    argCenaPracy, argKosztRW, out argDokument);
            }

            return wynik;
        }

        /// <summary>
        /// Runs only when the order aggregates others and the global configuration allows moving
        /// reports. It splits each non-archived report of the order across the aggregated orders in
        /// proportion to their Ilosc, creating one new report per aggregated order, and archives
        /// the original. Quantities and seconds of work time are split with ZaokraglWGore to 0
        /// places and capped by what is still left of the original, so the parts never sum to more
        /// than the original. New reports are saved first, then the archived originals.
        /// </summary>
        public static void PrzeniesRaportyNaAgregowaneZlecenia(XpoZleceniaProdukcyjne zlecenieAgregujace)
        {
            if (zlecenieAgregujace.CzyAgregujace &&
                KonfigAplikacjiGlobalny.PobierzKonfig().AgregacjaCzyPrzenosicRaportyNaAgregowane)
            {
                // The order is reloaded by Oid in a new session so the objects read and created
                // below belong to that session.
                using (Session sesja = Core.FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var aktualneZlecenie = sesja.GetObjectByKey<XpoZleceniaProdukcyjne>(zlecenieAgregujace.Oid);
                    // Archived reports are excluded, so a report already moved by an earlier call
                    // is not split again.
                    var raporty = aktualneZlecenie.Raporty.Cast<XpoRaporty>().Where(r => !r.Archiwalny).ToList();
                    // Aggregated orders are sorted by Priorytet, and the share dictionary below is
                    // built from this sorted list.
                    var agregowane = aktualneZlecenie.Agregowane.OrderBy(z => z.Priorytet).ToList();
                    var lacznaIlosc = agregowane.Sum(z => z.Ilosc);

                    // A zero total would turn the shares below into a division by zero, so nothing
                    // is moved in that case.
                    if (lacznaIlosc == 0)
                    {
                        return;
                    }

                    // Share of each aggregated order: orders of 4 and 6 pieces make a total of 10
                    // and shares of 0.4 and 0.6.
                    var kalkulatorIlosciDlaZlecen = agregowane.ToDictionary(z => z, z => z.Ilosc / lacznaIlosc);
                    var nowe = new List<XpoRaporty>();

                    foreach (var raportDoPrzeniesienia in raporty)
                    {
                        if (raportDoPrzeniesienia.Operacja != null)
                        {
                            // With shares 0.4 and 0.6, 5 operations give 2 and 3, and 100 s of
                            // work give 40 s and 60 s; when rounding makes a share exceed what is
                            // left it is cut to that remainder, so the entries visited later
                            // absorb the difference.
                            decimal iloscRaportowana = raportDoPrzeniesienia.IloscOperacji;
                            decimal iloscDoUzycia = iloscRaportowana;
                            // A report with no work time is treated as zero seconds here.
                            decimal czasRaportowany = (decimal)(raportDoPrzeniesienia.CzasPracy?.TotalSeconds ?? 0);
                            decimal czasDoUzycia = czasRaportowany;

                            foreach (var item in kalkulatorIlosciDlaZlecen)
                            {
                                var procent = item.Value;

                                var zlecenie = item.Key;
                                // The matching operation of the aggregated order is found by the
                                // Oid of the shared Operacja reference, since each order has its
                                // own operation rows.
                                var operacja = zlecenie.Operacje.Cast<XpoZleceniaOperacje>().FirstOrDefault(op => op.Operacja.Oid == raportDoPrzeniesienia.Operacja.Oid);

                                // The new report takes the worker of the original; machine, date
                                // and time range are copied just below.
                                var raport = UtworzRaport(sesja, operacja, raportDoPrzeniesienia.PracId);

                                raport.Maszyna = raportDoPrzeniesienia.Maszyna;
                                raport.ZlecenieMaszyna = raportDoPrzeniesienia.ZlecenieMaszyna;
                                raport.Data = raportDoPrzeniesienia.Data;
                                raport.CzasOd = raportDoPrzeniesienia.CzasOd;
                                raport.CzasDo = raportDoPrzeniesienia.CzasDo;

                                var ilosc = ObliczeniaMatematyczne.ZaokraglWGore(procent * iloscRaportowana, 0);

                                if (ilosc > iloscDoUzycia)
                                {
                                    ilosc = iloscDoUzycia;
                                }

                                iloscDoUzycia -= ilosc;

                                decimal czas = default(decimal);

                                // When the original has no CzasPracy, czas stays zero and the copy
                                // gets TimeSpan.Zero rather than no time.
                                if (raportDoPrzeniesienia.CzasPracy != null)
                                {
                                    czas = ObliczeniaMatematyczne.ZaokraglWGore(czasRaportowany * procent, 0);
                                    if (czas > czasDoUzycia)
                                    {
                                        czas = czasDoUzycia;
                                    }

                                    czasDoUzycia -= czas;
                                }

                                raport.IloscOperacji = ilosc;
                                raport.CzasPracy = TimeSpan.FromSeconds((double)czas);
                                nowe.Add(raport);
                            }
                        }
                        else
                        {
                            // Reports without an operation are split by Ilosc instead of
                            // IloscOperacji and are created for each aggregated order directly.
                            decimal iloscRaportowana = raportDoPrzeniesienia.Ilosc;
                            decimal iloscDoUzycia = iloscRaportowana;
                            decimal czasRaportowany = (decimal)(raportDoPrzeniesienia.CzasPracy?.TotalSeconds ?? 0);
                            decimal czasDoUzycia = czasRaportowany;

                            foreach (var item in kalkulatorIlosciDlaZlecen)
                            {
                                var procent = item.Value;
                                var zlecenie = item.Key;

                                var raport = UtworzRaport(sesja, zlecenie, raportDoPrzeniesienia.PracId);

                                raport.Maszyna = raportDoPrzeniesienia.Maszyna;
                                raport.ZlecenieMaszyna = raportDoPrzeniesienia.ZlecenieMaszyna;
                                raport.Data = raportDoPrzeniesienia.Data;
                                raport.CzasOd = raportDoPrzeniesienia.CzasOd;
                                raport.CzasDo = raportDoPrzeniesienia.CzasDo;

                                var ilosc = ObliczeniaMatematyczne.ZaokraglWGore(procent * iloscRaportowana, 0);

                                if (ilosc > iloscDoUzycia)
                                {
                                    ilosc = iloscDoUzycia;
                                }

                                iloscDoUzycia -= ilosc;

                                decimal czas = default(decimal);

                                if (raportDoPrzeniesienia.CzasPracy != null)
                                {
                                    czas = ObliczeniaMatematyczne.ZaokraglWGore(czasRaportowany * procent, 0);
                                    if (czas > czasDoUzycia)
                                    {
                                        czas = czasDoUzycia;
                                    }

                                    czasDoUzycia -= czas;

                                }

                                raport.Ilosc = ilosc;
                                raport.CzasPracy = TimeSpan.FromSeconds((double)czas);
                                nowe.Add(raport);
                            }
                        }
                        // The original is archived in both branches, after its copies exist, so a
                        // later run skips it.
                        raportDoPrzeniesienia.Archiwalny = true;
                    }

                    // Both lists are saved through the same session, new reports first.
                    sesja.Save(nowe);
                    sesja.Save(raporty);
                }
            }
        }

        /// <summary>
        /// Splits the components computed for raportowanaIlosc by sign: positive quantities go to
        /// the RW list, negative ones to the PW list, zero quantities to neither. Each list is
        /// turned into document positions with no warehouse override and no XpoZlecenia, so
        /// warehouses are derived per goods item, and the positions are copied into arrays sized by
        /// the list counts.
        /// </summary>
        public static ListySkladnikowZlecenia PrzygotujListySkladnikowPWiRW(
            XpoZleceniaProdukcyjne zlecenieProdukcyjne,
            decimal raportowanaIlosc)
        {
            var wynik = new ListySkladnikowZlecenia();

            List<SkladnikZlecenia> listaRWSkladnikow = new List<SkladnikZlecenia>();
            List<SkladnikZlecenia> listaPWSkladnikow = new List<SkladnikZlecenia>();

            IList<SkladnikZlecenia> wyliczonSkladnikow =
                WyliczListeSkladnikowZleceniaDlaIlosci(zlecenieProdukcyjne, raportowanaIlosc);

            foreach (var skladnik in wyliczonSkladnikow)
            {
                if (skladnik.Ilosc > decimal.Zero)
                {
                    listaRWSkladnikow.Add(skladnik);
                }

                if (skladnik.Ilosc < decimal.Zero)
                {
                    listaPWSkladnikow.Add(skladnik);
                }
            }

            IList<ZawDok> pozycje = UtworzPozycjeDokumentuZListySkladnikow(listaRWSkladnikow,
                TypDokumentu.Rozchod, null, zlecenieProdukcyjne, null);

            // The conversion applies the same sign test, so the number of positions matches the
            // array length.
            wynik.ListaRW = new ZawDok[listaRWSkladnikow.Count];
            int i = 0;
            foreach (var pozycja in pozycje)
            {
                wynik.ListaRW[i] = pozycja;
                i++;
            }

            pozycje = UtworzPozycjeDokumentuZListySkladnikow(listaPWSkladnikow, TypDokumentu.Przychod,
                null, zlecenieProdukcyjne, null);

            wynik.ListaPW = new ZawDok[listaPWSkladnikow.Count];
            i = 0;

            foreach (var pozycja in pozycje)
            {
                wynik.ListaPW[i] = pozycja;
                i++;

            }

            return wynik;
        }

        /// <summary>
        /// Realizuje dane zlecenie : Wystawia dokumenty RW i PW , koryguje stan zlecenia – jesli raportujemy ostatnia ilosc moze zlecenie zmienic swoj stan na zakonczone.
        /// </summary>
        /// <param name="zlecProd">Zlecenie ktore raportujemy </param>
        /// <param name="argIloscPozostala">Ilosc pozostala do wykonania ( Jakosc wykonana - ilosc wymagana)</param>
        /// <param name="argIloscBrakow">Ilosc brakow</param>
        /// <param name="argIloscWykonana">Ilosc wykonana przez pracownika</param>
        /// <param name="czyEdytowacRw">Czy przy wystawianiu RW zezwolic na modyfikacje platnosci i cen w cenniku w dokumencie RW</param>
        /// <returns></returns>
        public static WynikRealizacjiZlecenia RealizujZlecenie(XpoZleceniaProdukcyjne zlecProd, ZawDok[] listaPwSkladnikow, ZawDok[] listaRwSkladnikow, decimal argIloscPozostala, decimal argIloscBrakow, decimal argIloscWykonana, decimal cenaPracy,
            decimal dodatkoweKoszty, bool czyZakonczycZlecenie, TypyZakonczenia sposobZakonczenia, bool czyEdytowacRw, int? idMagazynuPw = null, Guid? guidRealizacji = default(Guid?))
            => RealizujZlecenie(zlecProd, listaPwSkladnikow, listaRwSkladnikow, argIloscPozostala, argIloscBrakow,
                argIloscWykonana, cenaPracy, dodatkoweKoszty, czyZakonczycZlecenie, sposobZakonczenia, czyEdytowacRw,
                true, null, null, true, idMagazynuPw, guidRealizacji);

        /// <summary>
        /// Dispatches on sposobZakonczenia, with the order's Zbiorcze flag taking precedence over
        /// every mode tested after the first two. Depending on the branch it issues RW through
        /// Wydaj or PutRw, PW for components, defects, waste and product through PutPw, and may set
        /// the order to Zakonczone. A mode that matches no branch issues nothing and returns Wynik
        /// false. NumerDokumentuPw carries only the number of the product PW and stays empty when
        /// none is issued.
        /// </summary>
        public static WynikRealizacjiZlecenia RealizujZlecenie(XpoZleceniaProdukcyjne zlecProd, ZawDok[] listaPwSkladnikow,
            ZawDok[] listaRwSkladnikow,
            decimal argIloscPozostala, decimal argIloscBrakow, decimal argIloscWykonana, decimal cenaPracy, decimal dodatkoweKoszty, bool czyZakonczycZlecenie,
            TypyZakonczenia sposobZakonczenia, bool czyEdytowacRw, bool czyGenerowacPWDlaProduktu, EpilogDokumentu nadpisujacyEpilog,
            PrologPozycji nadpisujacyProlog, bool czyWyswietlacKomunikaty, int? idMagazynuPw = null, Guid? guidRealizacji = default(Guid?))
        {
            string argDokument = "";
            string argRwIloscDokument;
            bool wynik = false;
            // A new Guid is made per call unless the caller supplies one; it is stamped into the
            // order's Sguid, and callers such as ZrealizujOdlozonyRaport use the same Guid
            // afterwards to find, confirm or clean up the documents.
            Guid guidRealizacjiWewnetrzny = Guid.Empty;
            if (guidRealizacji.HasValue)
                guidRealizacjiWewnetrzny = guidRealizacji.Value;
            else
                guidRealizacjiWewnetrzny = Guid.NewGuid();

            // Extra costs are folded into the labour price before branching, so every PutPw that
            // takes cenaPracy receives the sum.
            cenaPracy += dodatkoweKoszty;
            // This mode issues only an RW through Wydaj for the executed quantity and no PW; the
            // order is finished only when asked.
            if (sposobZakonczenia == TypyZakonczenia.NowyNaPodstawieRWPW)
            {
                if (argIloscWykonana > decimal.Zero)
                {
                    // The non-short-circuit & combines the configuration flag with the caller's
                    // flag; messages show only when both are true.
                    zlecProd.Wydaj(listaRwSkladnikow, argIloscWykonana, KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument & czyWyswietlacKomunikaty);
                }


                if (czyZakonczycZlecenie)
                {
                    zlecProd.StanZlecenia = (string)(StanZleceniaEnum.Zakonczone);
                }

                wynik = true;
            }
            else if (sposobZakonczenia == TypyZakonczenia.WszystkieWydane)
            {
                // This mode issues no documents and only changes the order state on request.
                if (czyZakonczycZlecenie)
                {
                    zlecProd.StanZlecenia = (string)(StanZleceniaEnum.Zakonczone);
                }

                wynik = true;
            }
            else if (zlecProd.Zbiorcze || sposobZakonczenia == TypyZakonczenia.Zbiorczy)

            {
                // Reached for a collective order (unless one of the first two modes matched) or
                // for the Zbiorczy mode. argIloscPozostala drives the component PW, the waste PW
                // and the product PW, and the order is finished unconditionally, whatever
                // czyZakonczycZlecenie says.
                zlecProd.Sguid = guidRealizacjiWewnetrzny;

                if (argIloscPozostala > decimal.Zero)
                {
                    PrzychodujSkladniki(zlecProd, listaPwSkladnikow, argIloscPozostala, decimal.Zero, cenaPracy);
                }

                if (czyGenerowacPWDlaProduktu)
                {
                    // The waste PW is issued before the product PW; both need a positive remaining
                    // quantity.
                    if (argIloscPozostala > decimal.Zero)
                    {
                        zlecProd.PutPw(argIloscPozostala, TypPrzychodu.Odpad, out argRwIloscDokument, nadpisujacyEpilog, nadpisujacyProlog);
                    }

                    if (argIloscPozostala > decimal.Zero)
                    {
                        zlecProd.PutPw(argIloscPozostala, TypPrzychodu.Wyrob, KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument & czyWyswietlacKomunikaty, cenaPracy, out argDokument, nadpisujacyEpilog, nadpisujacyProlog, null, idMagazynuPw);
                    }
                }

                zlecProd.StanZlecenia = (string)StanZleceniaEnum.Zakonczone;
                wynik = true;

            }
            else if (sposobZakonczenia == TypyZakonczenia.WykonaneNaPodstawieRWPW)
            {
                // The component PW for executed plus defects is attempted unconditionally
                // (PrzychodujSkladniki skips an empty list), then the defects PW, the waste PW for
                // the total and the product PW for the executed quantity. Example: 8 executed and
                // 2 defects give a defects PW of 2, a waste PW of 10 and a product PW of 8.
                zlecProd.Sguid = guidRealizacjiWewnetrzny;
                PrzychodujSkladniki(zlecProd, listaPwSkladnikow, (argIloscWykonana + argIloscBrakow), decimal.Zero, cenaPracy);

                if (czyGenerowacPWDlaProduktu)
                {
                    if (argIloscBrakow > decimal.Zero)
                    {
                        zlecProd.PutPw(argIloscBrakow, TypPrzychodu.Braki, KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument & czyWyswietlacKomunikaty,
                            cenaPracy, out argRwIloscDokument, nadpisujacyEpilog, nadpisujacyProlog);
                    }

                    if ((argIloscWykonana + argIloscBrakow) > decimal.Zero)
                    {
                        zlecProd.PutPw((argIloscWykonana + argIloscBrakow), TypPrzychodu.Odpad, out argRwIloscDokument, nadpisujacyEpilog, nadpisujacyProlog);
                    }

                    if (argIloscWykonana > decimal.Zero)
                    {
                        zlecProd.PutPw(argIloscWykonana, TypPrzychodu.Wyrob, KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument & czyWyswietlacKomunikaty, cenaPracy, out argDokument, nadpisujacyEpilog, nadpisujacyProlog, null, idMagazynuPw);
                    }
                }

                if (czyZakonczycZlecenie)
                {
                    zlecProd.StanZlecenia = (string)(StanZleceniaEnum.Zakonczone);
                }

                wynik = true;
            }
            else if (sposobZakonczenia == TypyZakonczenia.BilansujacyWszystkieTowary)
            {
                // Balancing mode: the RW value is carried into the product PW as its material
                // cost. Example: an RW worth 100 and a component PW returning 30 leave 70 for the
                // product PW; if the component PW returned 120 the remainder is clamped to 0. The
                // order is finished unconditionally.
                zlecProd.Sguid = guidRealizacjiWewnetrzny;

                decimal wartoscRW = default;

                // wynik is true at this point, so the block below always runs.
                wynik = true;

                // No RW is issued when materials were already issued by hand, when nothing remains
                // or when the RW list is empty; wartoscRW then stays zero and the product PW gets
                // no material cost.
                if (!zlecProd.WykorzystanoRozchodRecznySurowcow &&
                    argIloscPozostala > decimal.Zero && listaRwSkladnikow.Length > 0)
                {
                    // The warehouse move for the component positions runs first, with the same
                    // list and Guid, and PutRw then returns the RW value used below.
                    DokumentySerwis.WykonajPrzesuniecieMagazynoweNaSkladniki(zlecProd, listaRwSkladnikow, czyWyswietlacKomunikaty, guidRealizacjiWewnetrzny);
                    wartoscRW = zlecProd.PutRw(listaRwSkladnikow, argIloscPozostala, czyEdytowacRw, czyWyswietlacKomunikaty);
                }

                if (wynik)
                {
                    wynik = false;

                    if (czyGenerowacPWDlaProduktu && argIloscPozostala > decimal.Zero)
                    {
                        zlecProd.PutPw(argIloscPozostala, TypPrzychodu.Odpad, out argRwIloscDokument, nadpisujacyEpilog, nadpisujacyProlog);
                    }
                    // The component PW is given the whole RW value and its returned amount is
                    // subtracted.
                    wartoscRW -= PrzychodujSkladniki(zlecProd, listaPwSkladnikow, argIloscPozostala, wartoscRW, cenaPracy);
                    // A negative remainder is clamped to zero, so the product PW is never given a
                    // negative cost.
                    wartoscRW = wartoscRW < default(decimal) ? decimal.Zero : wartoscRW;

                    if (czyGenerowacPWDlaProduktu && argIloscPozostala > decimal.Zero)
                    {
                        zlecProd.PutPw(argIloscPozostala, TypPrzychodu.Wyrob, KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument & czyWyswietlacKomunikaty,
                                        cenaPracy, wartoscRW,
                                        out argDokument, nadpisujacyEpilog, nadpisujacyProlog, null, idMagazynuPw);
                    }

                    zlecProd.StanZlecenia = (string)StanZleceniaEnum.Zakonczone;
                    wynik = true;
                }
            }
            else if (sposobZakonczenia == TypyZakonczenia.BilansujËšacyZPodzialemNaBrakII)
            {
                // Balancing with a split into defects: RW for executed plus defects, then the RW
                // value is shared between the defects PW and the product PW by their proportion.
                // Example: RW 100, 8 executed and 2 defects: the defects PW gets 100 × 2 / 10 =
                // 20; if the component PW returns 10, the remainder is 90 and the product PW gets
                // 90 × 8 / 10 = 72. The defects share uses the full RW value, the product share
                // the remainder; finishing depends on czyZakonczycZlecenie.
                zlecProd.Sguid = guidRealizacjiWewnetrzny;

                decimal wartoscRW = default;
                wynik = true;

                if (!zlecProd.WykorzystanoRozchodRecznySurowcow &&
                    (argIloscWykonana + argIloscBrakow) > decimal.Zero && listaRwSkladnikow.Length > 0)
                {
                    DokumentySerwis.WykonajPrzesuniecieMagazynoweNaSkladniki(zlecProd, listaRwSkladnikow, czyWyswietlacKomunikaty, guidRealizacjiWewnetrzny);
                    wartoscRW = zlecProd.PutRw(listaRwSkladnikow, argIloscWykonana + argIloscBrakow, czyEdytowacRw, czyWyswietlacKomunikaty);
                }


                if (wynik)
                {
                    wynik = false;

                    if (czyGenerowacPWDlaProduktu)
                    {
                        if (argIloscBrakow > decimal.Zero)
                        {
                            // The divisor is positive here because argIloscBrakow is tested above
                            // zero just before.
                            zlecProd.PutPw(argIloscBrakow, TypPrzychodu.Braki, KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument & czyWyswietlacKomunikaty,
                                cenaPracy, ObliczeniaMatematyczne.ZaokraglWGore(wartoscRW * argIloscBrakow / (argIloscBrakow + argIloscWykonana), 4), out argRwIloscDokument, nadpisujacyEpilog, nadpisujacyProlog);
                        }

                        if ((argIloscWykonana + argIloscBrakow) > decimal.Zero)
                        {
                            zlecProd.PutPw((argIloscWykonana + argIloscBrakow), TypPrzychodu.Odpad, out argRwIloscDokument, nadpisujacyEpilog, nadpisujacyProlog);
                        }
                    }
                    wartoscRW -= PrzychodujSkladniki(zlecProd, listaPwSkladnikow, (argIloscWykonana + argIloscBrakow), wartoscRW, cenaPracy);
                    wartoscRW = wartoscRW < default(decimal) ? decimal.Zero : wartoscRW;

                    if (czyGenerowacPWDlaProduktu && argIloscWykonana > decimal.Zero)
                    {
                        // The enclosing test requires argIloscWykonana above zero, so the divisor
                        // is positive.
                        zlecProd.PutPw(argIloscWykonana, TypPrzychodu.Wyrob,
                            KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument & czyWyswietlacKomunikaty, cenaPracy,
                            ObliczeniaMatematyczne.ZaokraglWGore(wartoscRW * argIloscWykonana / (argIloscBrakow + argIloscWykonana), 4), out argDokument, nadpisujacyEpilog, nadpisujacyProlog, null, idMagazynuPw);
                    }

                    if (czyZakonczycZlecenie)
                    {
                        zlecProd.StanZlecenia = (string)StanZleceniaEnum.Zakonczone;
                    }
                    wynik = true;
                }
            }

            WynikRealizacjiZlecenia wynikRealizacjiZlecenia = new WynikRealizacjiZlecenia();
            wynikRealizacjiZlecenia.Wynik = wynik;
            wynikRealizacjiZlecenia.NumerDokumentuPw = argDokument;
            return wynikRealizacjiZlecenia;
        }

        /// <summary>
        /// Same completion modes as the overload above, but quantities, position lists, labour
        /// price and flags come from the RaportZleceniaProdukcyjnego; the ilosc argument replaces
        /// the reported quantities in the Zbiorczy branch and the first balancing branch. An
        /// optional factory prolog may alter the report first. Afterwards the report gets its PW
        /// number and, when it has an order, an audit record holding the report is created in the
        /// order's session. The report object is returned in DlaRaportu.
        /// </summary>
        public static WynikRealizacjiZlecenia RealizujZlecenie(RaportZleceniaProdukcyjnego raport, bool czyWyswietlacKomunikaty, EpilogDokumentu nadpisujacyEpilog,
            PrologPozycji nadpisujacyProlog, decimal ilosc, Guid? guidRealizacji)
        {
            var sl = new Logger("RaportySerwis");
            string argDokument = "";
            string argRwIloscDokument;
            bool wynik = false;

            // A registered prolog runs before any field is read, so it can change the quantities,
            // lists or mode used below.
            PrologDlaRaportZleceniaProdukcyjnego prolog = FabrykaObiektow.Fabryka.GetInstance<PrologDlaRaportZleceniaProdukcyjnego>(false);

            if (prolog != null)
            {
                prolog.Wykonaj(raport);
            }

            sl.Info($"Realizuj zlecenie zawartosc raport : {raport.ToString()}");
            Guid guidRealizacjiWewnetrzny = Guid.Empty;
            if (guidRealizacji.HasValue)
                guidRealizacjiWewnetrzny = guidRealizacji.Value;
            else
                guidRealizacjiWewnetrzny = Guid.NewGuid();

            // The Guid is stamped on the report and on the order's Sguid; callers later use it to
            // find this run's documents.
            raport.RaportGuid = guidRealizacjiWewnetrzny;
            if (raport.RaportowaneZlecenieProdukcyjne != null)
            {
                raport.RaportowaneZlecenieProdukcyjne.Sguid = guidRealizacjiWewnetrzny;
            }


            // The total (defects plus product) drives the RW, the component PW and the waste PW,
            // while the product PW uses the product quantity alone. Example: 8 products and 2
            // defects give 10 and 8.
            var iloscRWdoSkarktowania = raport.RaportowanaIloscBrakow + raport.RaportowanaIloscProduktu;
            var iloscPWProdukcjiGorwego = raport.RaportowanaIloscProduktu;

            // Report positions are turned into ZawDok arrays through the ZawDok constructor for
            // the document calls below.
            ZawDok[] listaSkladnikowDoRozchodowania = raport.ListaSkladnikowDoRozchodowania.Select(zaw =>
                new ZawDok(zaw)).ToArray();
            ZawDok[] listaSkladnikowDoPrzychodowania =
                raport.ListaSkladnikowDoPrzychodowania.Select(zaw => new ZawDok(zaw)).ToArray();
            bool czyWystawiacPw = raport.CzyWystawiacPw;
            var iloscBrakow = raport.RaportowanaIloscBrakow;

            // When a lot code is set, it is written to every product position before any PW is
            // built from them.
            if (raport.ListaProduktowDoPrzychodowania != null && !string.IsNullOrEmpty(raport.KodDostawyPW))
            {
                raport.ListaProduktowDoPrzychodowania.ForEach(poz => poz.NumerPartii = raport.KodDostawyPW);
            }

            if (raport.SposobZakonczenia == TypyZakonczenia.NowyNaPodstawieRWPW)
            {
                if (iloscRWdoSkarktowania > decimal.Zero)
                {
                    raport.RaportowaneZlecenieProdukcyjne.Wydaj(listaSkladnikowDoRozchodowania,
                        iloscRWdoSkarktowania, KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument & czyWyswietlacKomunikaty);
                }


                if (raport.CzyZakonczycZlecenie)
                {
                    raport.RaportowaneZlecenieProdukcyjne.StanZlecenia = (string)(StanZleceniaEnum.Zakonczone);
                }

                wynik = true;
            }
            else if (raport.SposobZakonczenia == TypyZakonczenia.WszystkieWydane)
            {
                // This mode issues no documents and only changes the order state on request.
                if (raport.CzyZakonczycZlecenie)
                {
                    raport.RaportowaneZlecenieProdukcyjne.StanZlecenia = (string)(StanZleceniaEnum.Zakonczone);
                }

                wynik = true;
            }
            else if (raport.RaportowaneZlecenieProdukcyjne.Zbiorcze || raport.SposobZakonczenia == TypyZakonczenia.Zbiorczy)

            {
                // Collective branch: the component PW, waste PW and product PW all use the ilosc
                // argument rather than the reported quantities, and the order is finished
                // unconditionally.
                raport.RaportowaneZlecenieProdukcyjne.Sguid = guidRealizacjiWewnetrzny;

                if (ilosc > decimal.Zero)
                {
                    PrzychodujSkladniki(raport.RaportowaneZlecenieProdukcyjne, listaSkladnikowDoPrzychodowania, ilosc, decimal.Zero, raport.CenaPracy);
                }

                if (czyWystawiacPw)
                {
                    if (ilosc > decimal.Zero)
                    {
                        raport.RaportowaneZlecenieProdukcyjne.PutPw(ilosc, TypPrzychodu.Odpad, out argRwIloscDokument, nadpisujacyEpilog, nadpisujacyProlog, raport.ListaOdpadowDoPrzychodowania
                            .Select(zaw => new ZawDok(zaw)).ToArray());
                    }

                    if (ilosc > decimal.Zero)
                    {
                        raport.RaportowaneZlecenieProdukcyjne.PutPw(ilosc, TypPrzychodu.Wyrob, KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument & czyWyswietlacKomunikaty, raport.CenaPracy, out argDokument, nadpisujacyEpilog, nadpisujacyProlog);
                    }
                }

                raport.RaportowaneZlecenieProdukcyjne.StanZlecenia = (string)StanZleceniaEnum.Zakonczone;
                wynik = true;

            }
            else if (raport.SposobZakonczenia == TypyZakonczenia.WykonaneNaPodstawieRWPW)
            {
                // Component PW and waste PW for the total, defects PW with the report's defects
                // positions, product PW with its product positions. Example: 8 products and 2
                // defects give a waste PW of 10, a defects PW of 2 and a product PW of 8.
                raport.RaportowaneZlecenieProdukcyjne.Sguid = guidRealizacjiWewnetrzny;
                PrzychodujSkladniki(raport.RaportowaneZlecenieProdukcyjne, listaSkladnikowDoPrzychodowania, (iloscRWdoSkarktowania), decimal.Zero, raport.CenaPracy);

                if (czyWystawiacPw)
                {
                    if (iloscBrakow > decimal.Zero)
                    {
                        raport.RaportowaneZlecenieProdukcyjne.PutPw(iloscBrakow, TypPrzychodu.Braki, 
                            KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument & czyWyswietlacKomunikaty,
                            raport.CenaPracy, out argRwIloscDokument, nadpisujacyEpilog, nadpisujacyProlog, raport.ListaBrakowDoPrzychodowania
                            .Select(zaw => new ZawDok(zaw)).ToArray());
                    }

                    if (iloscRWdoSkarktowania > decimal.Zero)
                    {
                        raport.RaportowaneZlecenieProdukcyjne.PutPw(iloscRWdoSkarktowania, TypPrzychodu.Odpad, out argRwIloscDokument, nadpisujacyEpilog, nadpisujacyProlog, raport.ListaOdpadowDoPrzychodowania
                            .Select(zaw => new ZawDok(zaw)).ToArray());
                    }

                    if (iloscRWdoSkarktowania > decimal.Zero)
                    {
                        raport.RaportowaneZlecenieProdukcyjne.PutPw(iloscPWProdukcjiGorwego, TypPrzychodu.Wyrob, 
                            KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument & czyWyswietlacKomunikaty, raport.CenaPracy, out argDokument, nadpisujacyEpilog, nadpisujacyProlog, raport.ListaProduktowDoPrzychodowania
                            .Select(zaw => new ZawDok(zaw)).ToArray());
                    }
                }


                if (raport.CzyZakonczycZlecenie)
                {
                    raport.RaportowaneZlecenieProdukcyjne.StanZlecenia = (string)(StanZleceniaEnum.Zakonczone);
                }

                wynik = true;
            }
            else if (raport.SposobZakonczenia == TypyZakonczenia.BilansujacyWszystkieTowary)
            {
                // Balancing branch driven by ilosc: the RW and the product PW use that argument,
                // and the product PW receives the RW value left after the component PW plus the
                // report's lot code as numerPartii.
                raport.RaportowaneZlecenieProdukcyjne.Sguid = guidRealizacjiWewnetrzny;

                decimal wartoscRW = default;

                wynik = true;

                if (!raport.RaportowaneZlecenieProdukcyjne.WykorzystanoRozchodRecznySurowcow &&
                   ilosc > decimal.Zero && listaSkladnikowDoRozchodowania.Length > 0)
                {
                    DokumentySerwis.WykonajPrzesuniecieMagazynoweNaSkladniki(raport.RaportowaneZlecenieProdukcyjne, listaSkladnikowDoRozchodowania, czyWyswietlacKomunikaty, guidRealizacjiWewnetrzny);
                    wartoscRW = raport.RaportowaneZlecenieProdukcyjne.PutRw(listaSkladnikowDoRozchodowania, ilosc,
                        raport.CzyEdytowacRw, czyWyswietlacKomunikaty);
                }

                if (wynik)
                {
                    wynik = false;

                    if (czyWystawiacPw && ilosc > decimal.Zero)
                    {
                        raport.RaportowaneZlecenieProdukcyjne.PutPw(ilosc, TypPrzychodu.Odpad, out argRwIloscDokument, nadpisujacyEpilog, nadpisujacyProlog, raport.ListaOdpadowDoPrzychodowania
                            .Select(zaw => new ZawDok(zaw)).ToArray());
                    }

                    wartoscRW -= PrzychodujSkladniki(raport.RaportowaneZlecenieProdukcyjne, listaSkladnikowDoPrzychodowania, ilosc, wartoscRW, raport.CenaPracy);
                    wartoscRW = wartoscRW < default(decimal) ? decimal.Zero : wartoscRW;

                    if (czyWystawiacPw)
                    {
                        if (ilosc > decimal.Zero)
                        {
                            raport.RaportowaneZlecenieProdukcyjne.PutPw(ilosc, TypPrzychodu.Wyrob, KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument & czyWyswietlacKomunikaty, raport.CenaPracy, wartoscRW,
                                out argDokument, nadpisujacyEpilog, nadpisujacyProlog, raport.ListaProduktowDoPrzychodowania
                                .Select(zaw => new ZawDok(zaw)).ToArray(), numerPartii: raport.KodDostawyPW);
                        }
                    }

                    raport.RaportowaneZlecenieProdukcyjne.StanZlecenia = (string)StanZleceniaEnum.Zakonczone;
                    wynik = true;
                }
            }
            else if (raport.SposobZakonczenia == TypyZakonczenia.BilansujËšacyZPodzialemNaBrakII)
            {
                // Balancing with a defects split over the total quantity, with Trace markers
                // around each stage. The defects PW gets wartoscRW × defects / total from the full
                // RW value, and the product PW gets wartoscRW × product / total from the value
                // left after the component PW. Example: RW 100, 8 products and 2 defects: defects
                // PW 20; the component PW returns 10, so the product PW gets 90 × 8 / 10 = 72.
                raport.RaportowaneZlecenieProdukcyjne.Sguid = guidRealizacjiWewnetrzny;

                decimal wartoscRW = default;

                sl.Trace($"Start - wystawianie RW");

                wynik = true;

                if (!raport.RaportowaneZlecenieProdukcyjne.WykorzystanoRozchodRecznySurowcow &&
                    iloscRWdoSkarktowania > decimal.Zero && listaSkladnikowDoRozchodowania.Length > 0)
                {
                    DokumentySerwis.WykonajPrzesuniecieMagazynoweNaSkladniki(raport.RaportowaneZlecenieProdukcyjne, listaSkladnikowDoRozchodowania, czyWyswietlacKomunikaty, guidRealizacjiWewnetrzny);
                    wartoscRW = raport.RaportowaneZlecenieProdukcyjne.PutRw(listaSkladnikowDoRozchodowania, iloscRWdoSkarktowania,
                        raport.CzyEdytowacRw, czyWyswietlacKomunikaty);
                }

                sl.Trace($"Koniec - wystawianie RW");

                if (wynik)
                {
                    wynik = false;

                    sl.Trace($"Start - wystawianie PW brakow");
                    if (czyWystawiacPw)
                    {
                        if (iloscBrakow > decimal.Zero)
                        {
                            // The divisor iloscRWdoSkarktowania includes the defects quantity
                            // tested as positive just above.
                            raport.RaportowaneZlecenieProdukcyjne.PutPw(iloscBrakow, TypPrzychodu.Braki, KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument & czyWyswietlacKomunikaty,
                                raport.CenaPracy, ObliczeniaMatematyczne.ZaokraglWGore(wartoscRW * iloscBrakow / iloscRWdoSkarktowania , 4), out argRwIloscDokument, nadpisujacyEpilog,
                                nadpisujacyProlog, raport.ListaBrakowDoPrzychodowania
                                .Select(zaw => new ZawDok(zaw)).ToArray());
                        }

                        if ((iloscRWdoSkarktowania + iloscBrakow) > decimal.Zero)
                        {
                            raport.RaportowaneZlecenieProdukcyjne.PutPw(iloscRWdoSkarktowania, TypPrzychodu.Odpad, out argRwIloscDokument, nadpisujacyEpilog, nadpisujacyProlog, raport.ListaOdpadowDoPrzychodowania
                                .Select(zaw => new ZawDok(zaw)).ToArray());
                        }
                    }
                    sl.Trace($"Koniec - wystawianie PW brakow");

                    wartoscRW -= PrzychodujSkladniki(raport.RaportowaneZlecenieProdukcyjne, listaSkladnikowDoPrzychodowania, iloscRWdoSkarktowania, wartoscRW, raport.CenaPracy);
                    wartoscRW = wartoscRW < default(decimal) ? decimal.Zero : wartoscRW;

                    sl.Trace($"Start - wystawianie PW produktu");
                    if (czyWystawiacPw && iloscRWdoSkarktowania > decimal.Zero && iloscPWProdukcjiGorwego>decimal.Zero)
                    {
                        if (raport.ListaProduktowDoPrzychodowania?.Count > 0)
                        {
                            // The first product position's quantity is overwritten with the
                            // product quantity before the list is converted for PutPw, so the call
                            // sees the updated value.
                            raport.ListaProduktowDoPrzychodowania[0].Ilosc = iloscPWProdukcjiGorwego;
                        }

                        if (raport.ListaBrakowDoPrzychodowania?.Count > 0)
                        {
                            // Total minus product equals the defects quantity, which is written to
                            // the first defects position.
                            raport.ListaBrakowDoPrzychodowania[0].Ilosc = iloscRWdoSkarktowania - iloscPWProdukcjiGorwego;
                        }

                        var wynikPutPw = raport.RaportowaneZlecenieProdukcyjne.PutPw(iloscPWProdukcjiGorwego, TypPrzychodu.Wyrob,
                                        KonfigAplikacji.PobierzKonfig().wyswietlajKomRaportWystawionoDokument & czyWyswietlacKomunikaty, raport.CenaPracy, ObliczeniaMatematyczne.ZaokraglWGore(wartoscRW * iloscPWProdukcjiGorwego /  iloscRWdoSkarktowania, 4),
                                        out argDokument, nadpisujacyEpilog, nadpisujacyProlog, raport.ListaProduktowDoPrzychodowania
                            .Select(zaw => new ZawDok(zaw)).ToArray(), numerPartii: raport.KodDostawyPW);

                        // ListaPW takes the positions of the issued document only when PutPw
                        // returned an object.
                        if(wynikPutPw!=null)
                         raport.ListaPW = wynikPutPw.Pozycje;
                    }
                    sl.Trace($"Koniec - wystawianie PW produktu");


                    if (raport.CzyZakonczycZlecenie)
                    {
                        raport.RaportowaneZlecenieProdukcyjne.StanZlecenia = (string)StanZleceniaEnum.Zakonczone;
                    }
                    wynik = true;
                }
            }

            // The PW number is written even when empty, so the report reflects this run.
            raport.NumerDokumentuPw = argDokument;
            if (raport.RaportowaneZlecenieProdukcyjne != null)
            {
                // The audit record is created in the order's session and holds the whole report,
                // including the positions and Guid set above.
                var raportAudit = new RaportZleceniaAudit(raport.RaportowaneZlecenieProdukcyjne.Session);
                raportAudit.ZdeserializowanDane = raport;
                raportAudit.Save();
            }

            WynikRealizacjiZlecenia wynikRealizacjiZlecenia = new WynikRealizacjiZlecenia();
            wynikRealizacjiZlecenia.Wynik = wynik;
            wynikRealizacjiZlecenia.NumerDokumentuPw = argDokument;
            wynikRealizacjiZlecenia.DlaRaportu = raport;
            return wynikRealizacjiZlecenia;
        }

        /// <summary>
        /// Builds an unsaved RaportZleceniaProdukcyjnego for produced plus defective quantity. The
        /// mode comes from the department's SposobZakon, both document flags start true, and the
        /// labour price comes from KosztySerwis for the total and the given reports (an empty list
        /// when none). Components for all realizations are split by sign into RW and PW positions,
        /// both with idMagazynuRW as warehouse override; waste positions are computed for the
        /// total, defects positions for the defects and product positions for the product quantity.
        /// Building the RW positions throws when a delivery on them is blocked.
        /// </summary>
        public static RaportZleceniaProdukcyjnego InicjalizujRaportZleceniaProdukcyjnego(
            XpoZleceniaProdukcyjne zlecenieProdukcyjne, decimal iloscProduktow, decimal iloscBrakow, int? idMagazynuRW,
            bool czyZakonczycZlecenie, List<XpoRaporty> noweRaporty = null)
        {
            var wynik = new RaportZleceniaProdukcyjnego();
            wynik.RaportowaneZlecenieProdukcyjne = zlecenieProdukcyjne;
            wynik.RaportowanyProdukt = zlecenieProdukcyjne.Produkt;
            // The department is read through Wydzial directly, so the order needs one.
            wynik.SposobZakonczenia = zlecenieProdukcyjne.Wydzial.SposobZakon;
            wynik.RaportowanaIloscProduktu = iloscProduktow;
            wynik.RaportowanaIloscBrakow = iloscBrakow;
            wynik.NoweRaporty = noweRaporty;
            wynik.CzyWystawiacPw = true;
            wynik.CzyWystawiacRw = true;
            wynik.CzyZakonczycZlecenie = czyZakonczycZlecenie;
            wynik.CenaPracy = KosztySerwis.WyliczCenePracy(zlecenieProdukcyjne, iloscProduktow + iloscBrakow, noweRaporty != null ? noweRaporty : new List<XpoRaporty>(), czyZakonczycZlecenie);
            IList<SkladnikZlecenia> wyliczonSkladnikow =
                WyliczListeSkladnikowZleceniaDlaIlosciDlaWszystkichRealizacji(zlecenieProdukcyjne, iloscProduktow + iloscBrakow);

            // The sign filter here plus the one inside the conversion keeps zero quantities out of
            // both lists.
            var listaRWSkladnikow = InicjalizujPozycjeDokumentuZListySkladnikow(wyliczonSkladnikow.Where(s => s.Ilosc > decimal.Zero).ToList(),
                TypDokumentu.Rozchod, idMagazynuRW, zlecenieProdukcyjne, zlecenieProdukcyjne.Zlecenie);
            var listaPWSkladnikow = InicjalizujPozycjeDokumentuZListySkladnikow(wyliczonSkladnikow.Where(s => s.Ilosc < decimal.Zero).ToList(),
                TypDokumentu.Przychod, idMagazynuRW, zlecenieProdukcyjne, zlecenieProdukcyjne.Zlecenie);
            wynik.ListaSkladnikowDoRozchodowania = listaRWSkladnikow.ToList();
            wynik.ListaSkladnikowDoPrzychodowania = listaPWSkladnikow.ToList();

            // Waste and defects positions with zero or negative quantity are dropped below;
            // product positions are kept whatever their quantity.
            var wiliczonaZawartosc = XpoZleceniaProdukcyjne.WyliczZawartoscPW(iloscProduktow + iloscBrakow, TypPrzychodu.Odpad, zlecenieProdukcyjne.CzyJestNaWyrobGotowy, zlecenieProdukcyjne);

            foreach (ZawDok pwOdpadow in wiliczonaZawartosc.ZawartoscDokumentu)
            {
                if (pwOdpadow.Ilosc > decimal.Zero)
                {
                    wynik.ListaOdpadowDoPrzychodowania.Add(new ZawDokumentu(pwOdpadow));
                }
            }

            wiliczonaZawartosc = XpoZleceniaProdukcyjne.WyliczZawartoscPW(iloscBrakow, TypPrzychodu.Braki, zlecenieProdukcyjne.CzyJestNaWyrobGotowy, zlecenieProdukcyjne);

            foreach (ZawDok pwOdpadow in wiliczonaZawartosc.ZawartoscDokumentu)
            {
                if (pwOdpadow.Ilosc > decimal.Zero)
                {
                    wynik.ListaBrakowDoPrzychodowania.Add(new ZawDokumentu(pwOdpadow));
                }
            }

            wiliczonaZawartosc = XpoZleceniaProdukcyjne.WyliczZawartoscPW(iloscProduktow, TypPrzychodu.Wyrob, zlecenieProdukcyjne.CzyJestNaWyrobGotowy, zlecenieProdukcyjne);

            foreach (ZawDok pw in wiliczonaZawartosc.ZawartoscDokumentu)
            {
                wynik.ListaProduktowDoPrzychodowania.Add(new ZawDokumentu(pw));
            }

            return wynik;
        }

        /// <summary>
        /// Allowed only from Rozpoczeta; any other status throws. Opens a break starting now, links
        /// it to the report and adds it to Przerwy, switches the status to Przerwa and calls Save
        /// on the report only. ZakonczPrzerwePracyNadOperacja is the matching close and accepts
        /// only Przerwa.
        /// </summary>
        public static PrzerwaWPracyNadOperacja RozpocznijPrzerwePracyNadOperacja(XpoRapOper raportPracyNadOperacja)
        {
            if (raportPracyNadOperacja.Status != EnumStatus.Rozpoczeta)
            {
                throw new Exception("Błędny status raportu - poprawny jest tylko Rozpoczeta");
            }

            PrzerwaWPracyNadOperacja przerwa = new PrzerwaWPracyNadOperacja(raportPracyNadOperacja.Session);
            przerwa.StartPrzerwy = DateTime.Now;
            przerwa.RaportOperacji = raportPracyNadOperacja;
            raportPracyNadOperacja.Przerwy.Add(przerwa);
            raportPracyNadOperacja.Status = EnumStatus.Przerwa;
            raportPracyNadOperacja.Save();

            return przerwa;
        }

        /// <summary>
        /// Same as the manual break except that the status becomes PrzerwaAutomatyczna, which only
        /// ZakonczAutomatycznaPrzerwePracyNadOperacja accepts; neither kind of break can be closed
        /// by the other kind's method.
        /// </summary>
        public static PrzerwaWPracyNadOperacja RozpocznijAutomatycznaPrzerwePracyNadOperacja(
            XpoRapOper raportPracyNadOperacja)
        {
            if (raportPracyNadOperacja.Status != EnumStatus.Rozpoczeta)
            {
                throw new Exception("Błędny status raportu - poprawny jest tylko Rozpoczeta");
            }

            PrzerwaWPracyNadOperacja przerwa = new PrzerwaWPracyNadOperacja(raportPracyNadOperacja.Session);
            przerwa.StartPrzerwy = DateTime.Now;
            przerwa.RaportOperacji = raportPracyNadOperacja;
            raportPracyNadOperacja.Przerwy.Add(przerwa);
            raportPracyNadOperacja.Status = EnumStatus.PrzerwaAutomatyczna;
            raportPracyNadOperacja.Save();

            return przerwa;
        }

        /// <summary>
        /// A null operation list makes the check cover every operation of the order.
        /// </summary>
        public static WynikSprawdzaniaIloscOperacji SprawdzIloscOperacji(XpoZleceniaProdukcyjne zlecenieProdukcyjne,
            decimal raportowanaIlosc, IList<XpoRaporty> noweRaportyOperacji)
        {
            return SprawdzIloscOperacji(zlecenieProdukcyjne, raportowanaIlosc, noweRaportyOperacji, null);
        }

        /// <summary>
        /// For each operation the required count is its Ilosc × (order IloscWykonana + IloscBrakow
        /// + raportowanaIlosc) rounded to 2 places, and the executed count is the IloscOperacji of
        /// stored and new reports with the same Operacja. Every operation lands in wynik.Operacje;
        /// only those short of the requirement also get a DataTable row, and any such row makes
        /// CzyIloscPoprawna false. Example: Ilosc 2 with 10 done, 0 defects and 5 reported requires
        /// 30, so reports totalling 25 produce the row 30 / 25.
        /// </summary>
        public static WynikSprawdzaniaIloscOperacji SprawdzIloscOperacji(XpoZleceniaProdukcyjne zlecenieProdukcyjne,
            decimal raportowanaIlosc, IList<XpoRaporty> noweRaportyOperacji, List<XpoZleceniaOperacje> listaOperacjiDoWeryfikacji)
        {
            DataTable dt = new DataTable("Operacje");
            DataColumn c = new DataColumn("Operacja", typeof(string));
            DataColumn c1 = new DataColumn("Ilość wymagana", typeof(decimal));
            DataColumn c2 = new DataColumn("Ilość wykonana", typeof(decimal));

            dt.Columns.Add(c);
            dt.Columns.Add(c1);
            dt.Columns.Add(c2);

            WynikSprawdzaniaIloscOperacji wynik = new WynikSprawdzaniaIloscOperacji();
            wynik.ZaraportowaneOperacjeZIlosciami = dt;
            wynik.CzyIloscPoprawna = true;

            decimal iloscWykonana = zlecenieProdukcyjne.IloscWykonana + zlecenieProdukcyjne.IloscBrakow +
                                    raportowanaIlosc;

            // A report counts toward at most one operation: when two order operations share the
            // same Operacja, the first one visited takes every matching report and the second sees
            // none.
            List<XpoRaporty> zweryfikowaneRaport = new List<XpoRaporty>();
            List<XpoZleceniaOperacje> operacjeDoWeryfikacji = zlecenieProdukcyjne.Operacje.Cast<XpoZleceniaOperacje>().ToList();

            if (listaOperacjiDoWeryfikacji != null)
            {
                operacjeDoWeryfikacji = listaOperacjiDoWeryfikacji;
            }

            foreach (XpoZleceniaOperacje operacja in operacjeDoWeryfikacji)
            {
                decimal iloscWymagana = ObliczeniaMatematyczne.Zaokragl(operacja.Ilosc * iloscWykonana, 2);
                decimal iloscWykonana4Operacja = 0;

                // The collection is reloaded on every pass, so reports saved since the order was
                // loaded are counted.
                zlecenieProdukcyjne.Raporty.Reload();

                foreach (XpoRaporty raport in zlecenieProdukcyjne.Raporty)
                {
                    // Operacja is compared by reference, not by Oid.
                    if (!zweryfikowaneRaport.Contains(raport) && raport.Operacja == operacja.Operacja)
                    {
                        iloscWykonana4Operacja += raport.IloscOperacji;
                        zweryfikowaneRaport.Add(raport);
                    }
                }

                if (noweRaportyOperacji != null)
                {
                    foreach (XpoRaporty raport in noweRaportyOperacji)
                    {
                        if (!zweryfikowaneRaport.Contains(raport) && raport.Operacja == operacja.Operacja)
                        {
                            iloscWykonana4Operacja += raport.IloscOperacji;
                            zweryfikowaneRaport.Add(raport);
                        }
                    }
                }


                if (iloscWykonana4Operacja < iloscWymagana)
                {
                    DataRow dw = dt.NewRow();

                    dw[0] = operacja.Operacja.Nazwa;
                    dw[1] = iloscWymagana;
                    dw[2] = iloscWykonana4Operacja;

                    dt.Rows.Add(dw);
                }

                WeryfikacjaIlosciOperacji weryfikacjaIlosciOperacji = new WeryfikacjaIlosciOperacji()
                {
                    IloscWymagana = iloscWymagana,
                    IloscWykonana = iloscWykonana4Operacja,
                    Operacja = operacja
                };

                wynik.Operacje.Add(weryfikacjaIlosciOperacji);
            }

            if (dt.Rows.Count > 0)
            {
                wynik.CzyIloscPoprawna = false;
            }

            return wynik;
        }

        /// <summary>
        /// For each operation not skipped and with non-zero Ilosc, sums IloscOperacji of the
        /// reports tied to it by Oid and divides by Ilosc, with the divisor raised to at least 1;
        /// the smallest quotient, unrounded, is the number of finished products. Example: operation
        /// A with Ilosc 2 and 10 reported gives 5, B with Ilosc 1 and 7 reported gives 7, so the
        /// result is 5. With no eligible operation the result is zero.
        /// </summary>
        public static decimal WyliczIloscProduktowGotowychNaPodstawieRaportowOperacji(XpoZleceniaProdukcyjne zlecenieProdukcyjne, List<XpoRaporty> raporty, List<XpoZleceniaOperacje> operacjeDoPominiecia = null)
        {
            decimal? wynik = null;

            if (operacjeDoPominiecia == null)
            {
                operacjeDoPominiecia = new List<XpoZleceniaOperacje>();
            }

            List<XpoRaporty> zweryfikowaneRaporty = new List<XpoRaporty>();
            foreach (XpoZleceniaOperacje oper in zlecenieProdukcyjne.Operacje)
            {
                if (!operacjeDoPominiecia.Contains(oper) && oper.Ilosc!=decimal.Zero)
                {
                    decimal sumaOperacji = 0;
                    foreach (XpoRaporty r in raporty)
                    {
                        // Reports without an order operation are ignored, and a report already
                        // counted is not counted again.
                        if (r.ZlecenieOperacja != null && !zweryfikowaneRaporty.Contains(r) && r.ZlecenieOperacja.Oid == oper.Oid)
                        {
                            sumaOperacji += r.IloscOperacji;
                            zweryfikowaneRaporty.Add(r);
                        }
                    }

                    // Math.Max keeps the divisor at 1 for Ilosc below 1: Ilosc 0.5 with 10
                    // reported yields 10, not 20.
                    var ileProduktow= sumaOperacji / Math.Max(1, oper.Ilosc);

                    if (wynik == null)
                    {
                        wynik = ileProduktow;
                    }
                    else
                    {
                        wynik = Math.Min(wynik.Value, ileProduktow);
                    }
                }
            }

            return wynik ?? decimal.Zero;
        }

        /// <summary>
        /// Wylicza ilosc produktow gotowych, na podstawie ilosci i rozdzialu operacji
        /// </summary>
        /// <param name="zlecenieProdukcyjne"></param>
        /// <param name="raporty">1-Operacja , 2 ilosc </param>
        /// <param name="operacjeDoPominiecia"></param>
        /// <returns></returns>
        public static decimal WyliczIloscProduktowGotowychNaPodstawieRaportowOperacji(XpoZleceniaProdukcyjne zlecenieProdukcyjne, Dictionary<XpoZleceniaOperacje, decimal> raporty, List<XpoZleceniaOperacje> operacjeDoPominiecia = null)
        {
            // Same minimum rule over a ready map from order operation to quantity, matched by Oid.
            // Unlike the list overload it does not skip operations with Ilosc zero; such an
            // operation divides by 1, so one with no entry gives 0 and pulls the result down to 0.
            decimal? wynik = null;

            if (operacjeDoPominiecia == null)
            {
                operacjeDoPominiecia = new List<XpoZleceniaOperacje>();
            }

            List<XpoRaporty> zweryfikowaneRaporty = new List<XpoRaporty>();
            foreach (XpoZleceniaOperacje oper in zlecenieProdukcyjne.Operacje)
            {
                if (!operacjeDoPominiecia.Contains(oper))
                {
                    decimal sumaOperacji = raporty.Where(r=>r.Key.Oid== oper.Oid).Sum(r => r.Value);
                    var ileProduktow = sumaOperacji / Math.Max(1, oper.Ilosc);

                    if (wynik == null)
                    {
                        wynik = ileProduktow;
                    }
                    else
                    {
                        wynik = Math.Min(wynik.Value, ileProduktow);

                    }
                }
            }

            return wynik ?? decimal.Zero;
        }
        /// <summary>
        /// Warehouses change only for positive ids. Departments with variable warehouses or
        /// cooperation take both the RW and PW ids, a realization department takes only the PW id,
        /// and others keep the order's warehouses. The order's goods record for its product is then
        /// looked up, created for the whole order if missing, and given the PW warehouse; it is
        /// saved even when the id is not positive.
        /// </summary>
        public static void UstawMagazynDlaZleceniaProdukcyjnego(XpoZleceniaProdukcyjne zlecenieProdukcyjne,
            int idMagazynRw, int idMagazynPw)
        {
            XpoWydzialy wydzial = zlecenieProdukcyjne.GetWydzial();

            if (wydzial.CzyZmienneMagazyny || wydzial.CzyKooperacja)
            {
                if (idMagazynRw > 0)
                {
                    zlecenieProdukcyjne.MagazynRw = idMagazynRw;
                }

                if (idMagazynPw > 0)
                {
                    zlecenieProdukcyjne.MagazynPw = idMagazynPw;
                }
            }
            else if (wydzial.IsRealizacja)
            {
                if (idMagazynPw > 0)
                {
                    zlecenieProdukcyjne.MagazynPw = idMagazynPw;
                }
            }

            // The second lookup, after initialization, is the one used below; if initialization
            // creates no record, nothing is saved.
            var towarZlecenia = ZleceniaSerwis.WyszukujTowarZlecenia(zlecenieProdukcyjne.Produkt,
                zlecenieProdukcyjne.Zlecenie);

            if (towarZlecenia == null)
            {
                ZleceniaSerwis.InicjalizujTowaryZleceniaDlaZlecenia(zlecenieProdukcyjne.Zlecenie,
                    zlecenieProdukcyjne.Session);
            }

            towarZlecenia = ZleceniaSerwis.WyszukujTowarZlecenia(zlecenieProdukcyjne.Produkt,
                zlecenieProdukcyjne.Zlecenie);

            if (towarZlecenia != null)
            {
                if (idMagazynPw > 0)
                {
                    towarZlecenia.IdMagazynuPw = idMagazynPw;
                }

                towarZlecenia.Save();
            }
        }

        /// <summary>
        /// Deferred report for the product quantity only, with zero defects.
        /// </summary>
        public static OdlozonyRaport UtworzOdlozonyRaport(XpoZleceniaProdukcyjne zlecenieProdukcyjne,
            decimal ilosc,
            Pracownik pracownik)
        {
            return UtworzOdlozonyRaport(zlecenieProdukcyjne, ilosc, decimal.Zero, pracownik);
        }

        public static OdlozonyRaport UtworzOdlozonyRaport(XpoZleceniaProdukcyjne zlecenieProdukcyjne,
            decimal iloscProdutku, decimal iloscBrakow, Pracownik pracownik)
        {
            // The new record is marked ready for processing.
            return UtworzOdlozonyRaport(zlecenieProdukcyjne, iloscProdutku, iloscBrakow, pracownik, true);
        }

        /// <summary>
        /// Creates the record in the order's session with empty error text and Wykonany false;
        /// nothing is saved here, so the caller has to save it.
        /// </summary>
        public static OdlozonyRaport UtworzOdlozonyRaport(XpoZleceniaProdukcyjne zlecenieProdukcyjne,
            decimal iloscProdutku, decimal iloscBrakow, Pracownik pracownik, bool gotowyDoPrzetwarzania)
        {
            var wynik = new OdlozonyRaport(zlecenieProdukcyjne.Session);
            wynik.BledyRaportowania = string.Empty;
            wynik.ZlecenieProdukcyjne = zlecenieProdukcyjne;
            wynik.Pracownik = pracownik;
            wynik.RaportowanaIlosc = iloscProdutku;
            wynik.RaportowanaIloscBrakow = iloscBrakow;
            wynik.Wykonany = false;
            wynik.GotowyDoProcesowania = gotowyDoPrzetwarzania;
            return wynik;
        }

        /// <summary>
        /// Same positions as InicjalizujPozycjeDokumentuZListySkladnikow, converted to ZawDok
        /// through its constructor; it throws in the same blocked-delivery case.
        /// </summary>
        public static IList<ZawDok> UtworzPozycjeDokumentuZListySkladnikow(IList<SkladnikZlecenia> listaSkladnikow,
            TypDokumentu typ, int? idMagazynuRw, XpoZleceniaProdukcyjne zlecenieProdukcyjne, XpoZlecenia zlecenie)
        {
            IList<ZawDokumentu> pozycje = InicjalizujPozycjeDokumentuZListySkladnikow(listaSkladnikow, typ, idMagazynuRw,
                zlecenieProdukcyjne, zlecenie);
            return pozycje.Select(p => new ZawDok(p)).ToList();
        }

        /// <summary>
        /// Builds positions for one document type from components filtered by sign: Rozchod takes
        /// positive quantities, Przychod takes negative ones with the sign flipped, and any other
        /// type returns null. The session comes from the production order when given, else from the
        /// order, and goods data is read through XpoTowView by component Id. For Rozchod, a blocked
        /// delivery on any position makes the whole call throw with a message listing them.
        /// </summary>
        public static IList<ZawDokumentu> InicjalizujPozycjeDokumentuZListySkladnikow(
            IList<SkladnikZlecenia> listaSkladnikow, TypDokumentu typ, int? idMagazynuRw,
            XpoZleceniaProdukcyjne zlecenieProdukcyjne, XpoZlecenia zlecenie)
        {
            ZawDokumentu[] wynik = null;
            Session sesja = null;

            if (zlecenieProdukcyjne != null)
            {
                sesja = zlecenieProdukcyjne.Session;
            }
            else if (zlecenie != null)
            {
                sesja = zlecenie.Session;
            }

            ArrayList listaRW = new ArrayList();
            ArrayList listaPW = new ArrayList();

            foreach (var s in listaSkladnikow)
            {
                if (s.Ilosc > decimal.Zero)
                {
                    listaRW.Add(s);
                }

                if (s.Ilosc < decimal.Zero)
                {
                    listaPW.Add(s);
                }
            }

            if (typ == TypDokumentu.Rozchod)
            {
                wynik = new ZawDokumentu[listaRW.Count];

                for (int i = 0; i != listaRW.Count; i++)
                {
                    var towKardRWSkladnikow = (SkladnikZlecenia)listaRW[i];
                    var tow = sesja.GetObjectByKey<XpoTowView>(towKardRWSkladnikow.Id);

                    wynik[i] = new ZawDokumentu();
                    wynik[i].TowId = towKardRWSkladnikow.Id;
                    wynik[i].Typ = towKardRWSkladnikow.Typ;
                    wynik[i].Jm = towKardRWSkladnikow.Jednostka;
                    // The quantity is passed through ZaokraglWGore with the goods' own precision.
                    wynik[i].Ilosc = ObliczeniaMatematyczne.ZaokraglWGore(towKardRWSkladnikow.Ilosc,
                        tow.Towar.GetPrecyzja(null));
                    wynik[i].Kod = tow.Kod;
                    wynik[i].Nazwa = tow.Nazwa;
                    // Warehouse precedence: the goods' default, replaced by the order's goods
                    // record when no override is given and a record exists, and by idMagazynuRw
                    // whenever it is given.
                    wynik[i].IdMagazynu = tow.Towar.MagazynId;

                    var towarZlecenia = ZleceniaSerwis.WyszukujTowarZlecenia(tow.Towar, zlecenieProdukcyjne);


                    if (idMagazynuRw == null)
                    {
                        if (towarZlecenia != null)
                        {
                            wynik[i].IdMagazynu = towarZlecenia.IdMagazynu;
                        }
                    }
                    else
                    {
                        wynik[i].IdMagazynu = idMagazynuRw.Value;
                    }

                    if (towarZlecenia != null)
                    {
                        wynik[i].DodatkoweMagazyny = towarZlecenia.ZwrocDodatkoweMagazyny();
                    }

                    wynik[i].IdMagazynuPosredniego = tow.Towar.MagazynPosredniId;
                    int? idDostawy = null;

                    // Delivery and description are looked up only with a production order; without
                    // one the position keeps its default IdDostawy.
                    if (zlecenieProdukcyjne != null)
                    {
                        idDostawy = ZleceniaSerwis.PobierzIdDostawyDlaTowaru(tow.Towar, zlecenieProdukcyjne);
                        wynik[i].Opis = ZleceniaSerwis.PobierzOpisPozycjiDlaTowaru(tow.Towar, zlecenieProdukcyjne);
                    }

                    if (idDostawy != null)
                    {
                        wynik[i].IdDostawy = idDostawy.Value;
                    }

                    if (tow != null)
                    {
                        wynik[i].Rodzaj = tow.Rodzaj;

                        // Service items take the last purchase price as their price; other goods
                        // get no price here.
                        if (tow.Rodzaj == RodzajTowaru.Usluga)
                        {
                            wynik[i].Cena = tow.Towar.OstatniaCenaZakupu;
                        }
                    }

                    wynik[i].Typ = towKardRWSkladnikow.Typ;
                }

                // Only positions with a positive delivery id are checked for blocks.
                var wszystkieDostawyIds = wynik.Where(w => w.IdDostawy > 0).Select(w => w.IdDostawy).ToList();

                if (wszystkieDostawyIds.Count > 0)
                {
                    // The order used for the block check is the explicit one, else the production
                    // order's parent order.
                    var zablokowaneDostawy =
                        DostawySerwis.ZwrocZablokowaneDostawy(wszystkieDostawyIds, zlecenie ?? zlecenieProdukcyjne?.Zlecenie, sesja);

                    if (zablokowaneDostawy.Count > 0)
                    {
                        StringBuilder bledy = new StringBuilder();
                        bledy.AppendLine("Na dokumencie sa zablokowane dostawy");

                        zablokowaneDostawy.ForEach(d =>
                        {
                            // Each blocked delivery is reported once, with the first position that
                            // uses it.
                            var poz = wynik.First(w => w.IdDostawy == d.Item1);
                            bledy.AppendLine($"Ta dostawa jest zablokowana : Kod - {poz.Kod}/Nazwa - {poz.Nazwa}/Kod dostawy -{d.Item2}");
                        });

                        throw new Exception(bledy.ToString());
                    }
                }
            }
            else if (typ == TypDokumentu.Przychod)
            {
                wynik = new ZawDokumentu[listaPW.Count];

                for (int i = 0; i != wynik.Length; i++)
                {
                    var skl = (SkladnikZlecenia)listaPW[i];
                    var tc = sesja.GetObjectByKey<XpoTowView>(skl.Id);

                    wynik[i] = new ZawDokumentu();
                    wynik[i].TowId = skl.Id;
                    wynik[i].Typ = skl.Typ;
                    wynik[i].Jm = skl.Jednostka;
                    // Components to be received carry negative quantities; negating makes the PW
                    // quantity positive, so -3 becomes 3.
                    wynik[i].Ilosc = -skl.Ilosc;
                    wynik[i].Typ = skl.Typ;
                    wynik[i].IdMagazynu = tc.Towar.MagazynId;
                    wynik[i].Kod = tc.Kod;
                    wynik[i].Nazwa = tc.Nazwa;

                    // Without an override, the PW warehouse comes from ZleceniaSerwis for the
                    // goods and production order.
                    if (idMagazynuRw == null)
                    {
                        wynik[i].IdMagazynu =
                            ZleceniaSerwis.PobierzMagazynDlaTowaru(tc.Towar, zlecenieProdukcyjne);
                    }
                    else
                    {
                        wynik[i].IdMagazynu = idMagazynuRw.Value;
                    }

                    if (zlecenieProdukcyjne != null)
                    {
                        wynik[i].Opis = ZleceniaSerwis.PobierzOpisPozycjiDlaTowaru(tc.Towar, zlecenieProdukcyjne);
                    }

                    wynik[i].IdMagazynuPosredniego = tc.Towar.MagazynPosredniId;
                }
            }

            return wynik;
        }

        /// <summary>
        /// Delegates entirely to TowarySerwis.
        /// </summary>
        public static ZawDokumentu UtworzPozycjeDokumentuDlaTowaru(XpoTowary towar)
        {
            return TowarySerwis.ZwrocZawartoscDokumentuNaPodstawieTowaru(towar);
        }

        /// <summary>
        /// Creates an instance of the configured TypRaportu through XPO class metadata, so a
        /// derived report class is created when one is set; the result is neither initialized nor
        /// saved.
        /// </summary>
        public static XpoRaporty UtworzRaport(Session sesja)
        {
            XPClassInfo classInfo = sesja.Dictionary.GetClassInfo(TypRaportu);
            object raport = classInfo.CreateNewObject(sesja);

            return raport as XpoRaporty;
        }

        public static XpoRaporty UtworzRaport(Session session, XpoZleceniaProdukcyjne zlec)
        {
            // Initialized for the production order without a worker.
            XpoRaporty raport = UtworzRaport(session);

            raport.InicjalizujRaport(zlec);

            return raport;
        }

        public static XpoRaporty UtworzRaport(Session session, XpoZleceniaProdukcyjne zlec,
            Pracownik pracownik)
        {
            XpoRaporty raport = UtworzRaport(session);

            raport.InicjalizujRaport(zlec, pracownik);

            return raport;
        }

        public static XpoRaporty UtworzRaport(Session session, XpoZleceniaOperacje operacja,
            Pracownik pracownik)
        {
            // Initialized for an order operation and a worker, the form used for operation-level
            // reports.
            XpoRaporty raport = UtworzRaport(session);

            raport.InicjalizujRaport(operacja, pracownik);

            return raport;
        }

        /// <summary>
        /// Tworzy nowy raport ilościowy na podstawie danych ze starego .
        /// </summary>
        /// <param name="raportOperacji">Raport operacji</param>
        /// <param name="iloscOperacji">Ilosc operacji do raportowania</param>
        /// <returns></returns>
        public static XpoRaporty UtworzRaportDlaIlosciIMaszyny(XpoRapOper raportOperacji,
            decimal iloscOperacji)
        {
            // Works in its own UnitOfWork: reloads the operation report by Oid, creates a quantity
            // report for its operation, worker and machine with the given operation count, fills
            // the end date when missing, saves it through ZapiszRaport, then marks the operation
            // report approved and finished by the worker, all committed together. The returned
            // report belongs to that UnitOfWork, which is disposed on return.
            XpoRaporty raport = null;

            using (UnitOfWork uow = new UnitOfWork())
            {
                XpoRapOper otwartyRaportOperacji = uow.GetObjectByKey<XpoRapOper>(raportOperacji.Oid);
                XpoZleceniaMaszyny maszyna = otwartyRaportOperacji.Maszyna;
                Pracownik pracownik = otwartyRaportOperacji.PracId;

                raport = UtworzRaport(uow, otwartyRaportOperacji.Operacja, pracownik);
                raport.SetFromZlec(otwartyRaportOperacji.Zlecenie);
                raport.ZlecenieOperacja = otwartyRaportOperacji.Operacja;

                if (raport.ZlecenieOperacja != null)
                {
                    raport.Operacja = raport.ZlecenieOperacja.Operacja;
                    // Rates and normative times are copied from the order operation onto the
                    // report.
                    raport.Tpz = raport.ZlecenieOperacja.Tpz;
                    raport.Tj = raport.ZlecenieOperacja.Tj;
                    raport.StawkaAkord = raport.ZlecenieOperacja.StawkaAkord;
                    raport.StawkaGodz = raport.ZlecenieOperacja.StawkaGodz;
                }

                raport.Operacja = otwartyRaportOperacji.Operacja.Operacja;
                raport.PracId = pracownik;
                raport.Dokument = "";
                raport.Ilosc = decimal.Zero;
                raport.IloscOperacji = iloscOperacji;
                // Remarks are appended to whatever initialization put there.
                raport.Uwagi += otwartyRaportOperacji.Uwagi;

                if (maszyna != null)
                {
                    raport.Maszyna = maszyna.Maszyna;
                    raport.ZlecenieMaszyna = maszyna;
                }

                // The shift number is set to 1.
                raport.Zmiana = 1;
                raport.Data = DateTime.Now;

                // The end date is filled before CzasDo is computed, so the report's range ends at
                // the stored end date.
                if (otwartyRaportOperacji.DataKonca == DateTime.MinValue)
                {
                    otwartyRaportOperacji.DataKonca = DateTime.Now;
                }

                raport.CzasOd = otwartyRaportOperacji.DataStartu != DateTime.MinValue
                    ? otwartyRaportOperacji.DataStartu
                    : DateTime.Now;

                raport.CzasDo = otwartyRaportOperacji.DataKonca != DateTime.MinValue
                    ? otwartyRaportOperacji.DataKonca
                    : DateTime.Now;


                raport.CzasPracy = otwartyRaportOperacji.CzasPracy;

                // The report is saved, with its epilog, before the operation report is updated.
                ZapiszRaport(raport);

                otwartyRaportOperacji.Status = EnumStatus.Zatwierdzona;
                otwartyRaportOperacji.OperacjaZakonczonaPrzezPracownika = true;
                if (otwartyRaportOperacji.PracId == null)
                {
                    otwartyRaportOperacji.PracId = pracownik;
                }

                otwartyRaportOperacji.IloscOperacji = iloscOperacji;
                otwartyRaportOperacji.Maszyna = maszyna;
                otwartyRaportOperacji.Save();

                // Changes made in this UnitOfWork reach the database at this commit.
                uow.CommitChanges();
            }

            return raport;
        }

        /// <summary>
        /// Merges the order's component rows by goods TowId: each row's Ilosc and IloscNetto per
        /// unit are multiplied by ilosc and passed through ZaokraglWGore at the goods' precision,
        /// then added to any earlier row for the same goods, while IlRozchod and IlRezerw are
        /// summed as they are. Example: two rows of the same goods at 0.5 and 0.25 per unit with
        /// ilosc 4 give 2 + 1 = 3. Unit, variant, code and type come from the first row of each
        /// goods item.
        /// </summary>
        public static IList<SkladnikZlecenia> WyliczListeSkladnikowZleceniaDlaIlosci(
            XpoZleceniaProdukcyjne zlecProd, decimal ilosc)
        {
            List<SkladnikZlecenia> wynikPomocniczy = new List<SkladnikZlecenia>();
            int stawkaWZadnaWWohm = 1;

            XPCollection zbiorSkladnikow = zlecProd.GetCollSklad();

            foreach (XpoZleceniaSkladniki elementSkladu in zbiorSkladnikow)
            {
                SkladnikZlecenia tsk = null;

                // Linear search over the merged list; the first entry with the same Id is reused.
                foreach (var pomoc in wynikPomocniczy)
                {
                    if (pomoc.Id == elementSkladu.Towar.TowId)
                    {
                        tsk = pomoc;
                        break;
                    }
                }

                if (tsk == null)
                {
                    tsk = new SkladnikZlecenia(elementSkladu);
                    tsk.Id = elementSkladu.Towar.TowId;
                    tsk.TowarId = elementSkladu.Towar.Oid;

                    if (elementSkladu.Wariant != null)
                    {
                        tsk.WariantId = elementSkladu.Wariant.Oid;
                    }

                    tsk.Ilosc = ObliczeniaMatematyczne.ZaokraglWGore(elementSkladu.Ilosc * ilosc * stawkaWZadnaWWohm,
                        elementSkladu.Towar.GetPrecyzja(null));
                    tsk.IloscNetto = ObliczeniaMatematyczne.ZaokraglWGore(
                        elementSkladu.IloscNetto * ilosc * stawkaWZadnaWWohm,
                        elementSkladu.Towar.GetPrecyzja(null));
                    tsk.Jednostka = elementSkladu.Jednostka;
                    tsk.Kod = elementSkladu.Towar.Kod;
                    tsk.Nazwa = elementSkladu.Towar.Nazwa;
                    tsk.Typ = elementSkladu.Towar.TypSkladnika;
                    tsk.IlRozchod = elementSkladu.IlRozchod;
                    tsk.IlRezerw = elementSkladu.IlRezerw;
                    wynikPomocniczy.Add(tsk);
                }
                else
                {
                    // Each row is rounded before it is added, so the sum can differ from rounding
                    // the combined quantity once.
                    tsk.Ilosc += ObliczeniaMatematyczne.ZaokraglWGore(elementSkladu.Ilosc * ilosc * stawkaWZadnaWWohm,
                        elementSkladu.Towar.GetPrecyzja(null));
                    tsk.IloscNetto += ObliczeniaMatematyczne.ZaokraglWGore(
                        elementSkladu.IloscNetto * ilosc * stawkaWZadnaWWohm,
                        elementSkladu.Towar.GetPrecyzja(null));
                    tsk.IlRozchod += elementSkladu.IlRozchod;
                    tsk.IlRezerw += elementSkladu.IlRezerw;
                }
            }

            return wynikPomocniczy;
        }

        /// <summary>
        /// The body runs unless WykorzystanoRozchodRecznySurowcow, ZlecenieKl and ZlecenieWysylki
        /// are all true; otherwise the list is empty. For RW-type departments components are
        /// computed for ilosc alone. For other departments they are computed for ilosc plus the
        /// quantity already done, and the already issued IlRozchod is subtracted. Example: 2 per
        /// unit, ilosc 5 and 10 done give 30, minus 20 issued leaves 10.
        /// </summary>
        public static IList<SkladnikZlecenia> WyliczListeSkladnikowZleceniaDlaIlosciDlaWszystkichRealizacji(
            XpoZleceniaProdukcyjne zlecProd, decimal ilosc)
        {
            List<SkladnikZlecenia> wynikPomocniczy = new List<SkladnikZlecenia>();

            if ((!zlecProd.WykorzystanoRozchodRecznySurowcow || !zlecProd.ZlecenieKl || !zlecProd.ZlecenieWysylki))
            {
                var wydzial = zlecProd.GetWydzial();
                if (wydzial.CzyTypuRw())
                {
                    wynikPomocniczy.AddRange(WyliczListeSkladnikowZleceniaDlaIlosci(zlecProd, ilosc));
                }
                else
                {
                    wynikPomocniczy.AddRange(WyliczListeSkladnikowZleceniaDlaIlosci(zlecProd,
                        ilosc + zlecProd.IloscWykonana));
                    foreach (var s in wynikPomocniczy)
                    {
                        s.Ilosc -= s.IlRozchod;
                        s.IloscNetto = -s.IlRozchod;
                    }
                }
            }

            return wynikPomocniczy;
        }

        /// <summary>
        /// Allowed only from Przerwa. Closes the first break that has no end, at the current time,
        /// and returns the report to Rozpoczeta; when no open break is found only the status
        /// changes.
        /// </summary>
        public static void ZakonczPrzerwePracyNadOperacja(XpoRapOper raportPracyNadOperacja)
        {
            if (raportPracyNadOperacja.Status != EnumStatus.Przerwa)
            {
                throw new Exception("Błędny status raportu - poprawny jest tylko Przerwa");
            }

            PrzerwaWPracyNadOperacja przerwa =
                raportPracyNadOperacja.Przerwy.Cast<PrzerwaWPracyNadOperacja>()
                    .Where(przer => !przer.KoniecPrzerwy.HasValue)
                    .FirstOrDefault();

            if (przerwa != null)
            {
                przerwa.KoniecPrzerwy = DateTime.Now;
                przerwa.Save();
            }

            raportPracyNadOperacja.Status = EnumStatus.Rozpoczeta;
            raportPracyNadOperacja.Save();
        }

        /// <summary>
        /// Automatic counterpart: requires PrzerwaAutomatyczna and otherwise does the same.
        /// </summary>
        public static void ZakonczAutomatycznaPrzerwePracyNadOperacja(XpoRapOper raportPracyNadOperacja)
        {
            if (raportPracyNadOperacja.Status != EnumStatus.PrzerwaAutomatyczna)
            {
                throw new Exception("Błędny status raportu - poprawny jest tylko PrzerwaAutomatyczna");
            }

            PrzerwaWPracyNadOperacja przerwa =
                raportPracyNadOperacja.Przerwy.Cast<PrzerwaWPracyNadOperacja>()
                    .Where(przer => !przer.KoniecPrzerwy.HasValue)
                    .FirstOrDefault();

            if (przerwa != null)
            {
                przerwa.KoniecPrzerwy = DateTime.Now;
                przerwa.Save();
            }

            raportPracyNadOperacja.Status = EnumStatus.Rozpoczeta;
            raportPracyNadOperacja.Save();
        }

        /// <summary>
        /// Closes with a zero operation count and marks the report finished by the worker.
        /// </summary>
        public static void ZamknijRaportOperacjiBezIlosciIRaportuKoncowego(int idRaportuOperacji, int idPracownika,
            int idMaszynyZlecenia, Session sesja = null)
        {
            ZamknijRaportOperacjiBezIRaportuKoncowego(idRaportuOperacji, idPracownika, idMaszynyZlecenia, decimal.Zero, true, sesja);
        }

        /// <summary>
        /// Runs ZamknijRaportOperacji inside a transaction on the given or a new session, loading
        /// report, machine and worker by id. An id that matches no machine falls back to the
        /// report's current machine, and a missing worker is passed as null. Any exception rolls
        /// the transaction back and is rethrown.
        /// </summary>
        public static void ZamknijRaportOperacjiBezIRaportuKoncowego(int idRaportuOperacji, int idPracownika,
            int idMaszynyZlecenia, decimal iloscOperacji, bool automatycznieZatwierdzRaport = true, Session sesja = null)
        {

            if (sesja == null)
            {
                sesja = Core.FabrykaSesjiXpo.PobierzNowaSesje();
            }

            try
            {
                sesja.BeginTransaction();
                XpoRapOper otwartyRaportOperacji = sesja.GetObjectByKey<XpoRapOper>(idRaportuOperacji);
                XpoZleceniaMaszyny maszyna = sesja.GetObjectByKey<XpoZleceniaMaszyny>(idMaszynyZlecenia);

                if (maszyna == null)
                {
                    maszyna = otwartyRaportOperacji.Maszyna;
                }

                Pracownik pracownik = sesja.GetObjectByKey<Pracownik>(idPracownika);

                ZamknijRaportOperacji(otwartyRaportOperacji, pracownik, maszyna, iloscOperacji, automatycznieZatwierdzRaport);

                sesja.CommitTransaction();
            }
            catch (Exception)
            {
                sesja.RollbackTransaction();
                throw;
            }

        }

        /// <summary>
        /// Throws for a null report. An already approved report is left unchanged except that, when
        /// automatic approval is requested, it is marked finished by the worker; its quantity
        /// stays. Otherwise an open break of either kind is ended, the end date is set to now when
        /// missing, and quantity, status Zatwierdzona and the finished flag are written; a worker
        /// is set only when none is assigned and a machine only when one is given.
        /// </summary>
        public static void ZamknijRaportOperacji(XpoRapOper otwartyRaportOperacji,
            Pracownik rPracownik, XpoZleceniaMaszyny rMasz,
            decimal iloscOperacji, bool automatycznieZatwierdzRaport)
        {
            if (otwartyRaportOperacji == null)
            {
                throw new NullReferenceException("Raport operacji nie może być pusty");
            }

            if (otwartyRaportOperacji.Status == EnumStatus.Zatwierdzona)
            {
                // & evaluates both sides; for these bool values the result matches &&.
                if (!otwartyRaportOperacji.OperacjaZakonczonaPrzezPracownika & automatycznieZatwierdzRaport)
                {
                    otwartyRaportOperacji.OperacjaZakonczonaPrzezPracownika = true;
                    otwartyRaportOperacji.Save();
                }

                return;
            }

            // Both a manual and an automatic break are ended, each through its own method.
            if (otwartyRaportOperacji.Status == EnumStatus.Przerwa)
            {
                // The break-closing methods save the report with status Rozpoczeta before it is
                // set to Zatwierdzona below.
                ZakonczPrzerwePracyNadOperacja(otwartyRaportOperacji);
            }
            else if (otwartyRaportOperacji.Status == EnumStatus.PrzerwaAutomatyczna)
            {
                ZakonczAutomatycznaPrzerwePracyNadOperacja(otwartyRaportOperacji);
            }

            if (otwartyRaportOperacji.DataKonca == DateTime.MinValue)
            {
                otwartyRaportOperacji.DataKonca = DateTime.Now;
            }

            // CzasKonca keeps only the time of day of DataKonca.
            otwartyRaportOperacji.CzasKonca = otwartyRaportOperacji.DataKonca.TimeOfDay;
            otwartyRaportOperacji.IloscOperacji = iloscOperacji;
            otwartyRaportOperacji.Status = EnumStatus.Zatwierdzona;

            // The flag follows the argument, so passing false clears a flag set earlier.
            otwartyRaportOperacji.OperacjaZakonczonaPrzezPracownika = automatycznieZatwierdzRaport;

            if (otwartyRaportOperacji.PracId == null)
            {
                otwartyRaportOperacji.PracId = rPracownik;
            }

            if (rMasz != null)
            {
                otwartyRaportOperacji.Maszyna = rMasz;
            }

            otwartyRaportOperacji.Save();
        }

        /// <summary>
        /// No explicit work time, so the operation report's own CzasPracy is used.
        /// </summary>
        public static List<XpoRaporty> ZamknijRaportOperacjiIWygenerujRaport(int idRaportuOperacji, int idPracownika,
            decimal iloscOperacji, int idMaszyny, Session sesja = null)
        {
            return ZamknijRaportOperacjiIWygenerujRaport(idRaportuOperacji, idPracownika, iloscOperacji, idMaszyny,
                null, sesja);
        }

        /// <summary>
        /// Same transaction pattern as the closing method above; the machine is loaded as
        /// XpoMaszyny and matched to the order's machine rows later.
        /// </summary>
        public static List<XpoRaporty> ZamknijRaportOperacjiIWygenerujRaport(int idRaportuOperacji, int idPracownika,
            decimal iloscOperacji, int idMaszyny, TimeSpan? czasPracy, Session sesja = null)
        {
            List<XpoRaporty> wynik = new List<XpoRaporty>();
            if (sesja == null)
            {
                sesja = Core.FabrykaSesjiXpo.PobierzNowaSesje();
            }

            try
            {
                sesja.BeginTransaction();

                Pracownik pracownik = sesja.GetObjectByKey<Pracownik>(idPracownika);
                XpoRapOper otwartyRaportOperacji = sesja.GetObjectByKey<XpoRapOper>(idRaportuOperacji);
                XpoMaszyny maszyna = sesja.GetObjectByKey<XpoMaszyny>(idMaszyny);

                wynik.AddRange(ZamknijRaportOperacjiIWygenerujRaport(otwartyRaportOperacji, maszyna, pracownik,
                    iloscOperacji, czasPracy, sesja));

                sesja.CommitTransaction();
            }
            catch (Exception)
            {
                sesja.RollbackTransaction();
                throw;
            }

            return wynik;
        }

        /// <summary>
        /// Finds or creates the order machine row, closes the operation report with automatic
        /// approval, and builds a main report for the worker plus zero-quantity sub-reports for
        /// current co-workers and for assigned workers. When sub-reports exist, the main report
        /// keeps the operation count but loses its work time and time range. Only the main report
        /// goes through ZapiszRaport; sub-reports are linked through PodRaporty. The returned list
        /// holds the main report first, then co-workers, then assigned workers.
        /// </summary>
        public static List<XpoRaporty> ZamknijRaportOperacjiIWygenerujRaport(XpoRapOper rOp, XpoMaszyny maszyna,
            Pracownik rPracownik, decimal iloscOperacji, TimeSpan? czasPracy,
            Session uw)
        {
            List<XpoRaporty> wynik = new List<XpoRaporty>();

            XpoZleceniaMaszyny rozMasz = null;
            if (rOp.Zlecenie != null && maszyna != null)
            {
                rozMasz = rOp.Zlecenie.Maszyny.Cast<XpoZleceniaMaszyny>()
                    .Where(m => m.Maszyna == maszyna)
                    .FirstOrDefault();
            }

            // A machine unknown to the order gets a new order machine row in the given session.
            if (rozMasz == null && maszyna != null)
            {
                rozMasz = new XpoZleceniaMaszyny(uw);
                rozMasz.Zlecenie = rOp.Zlecenie;
                rozMasz.Operacja = rOp.Operacja;
                rozMasz.Maszyna = maszyna;
            }

            // Without a machine argument the report's current machine row is kept.
            if (rozMasz == null)
            {
                rozMasz = rOp.Maszyna;
            }

            ZamknijRaportOperacji(rOp, rPracownik, rozMasz, iloscOperacji, true);

            XpoRaporty rap = UtworzRaport(uw, rOp.Operacja, rPracownik);

            rap.RaportOperacji = rOp;
            wynik.Add(rap);
            rap.SetFromZlec(rOp.Zlecenie);
            rap.ZlecenieOperacja = rOp.Operacja;
            if (rap.ZlecenieOperacja != null)
            {
                rap.SetFromOperacja(rap.ZlecenieOperacja);
            }

            rap.Operacja = rOp.Operacja.Operacja;
            rap.PracId = rPracownik;
            rap.Dokument = "";
            rap.Ilosc = decimal.Zero;
            rap.IloscOperacji = iloscOperacji;

            if (rozMasz != null)
            {
                rap.Maszyna = rozMasz.Maszyna;
                rap.ZlecenieMaszyna = rozMasz;
            }

            rap.Zmiana = 1;
            rap.Data = DateTime.Now;
            rap.CzasOd = rOp.DataStartu;
            rap.CzasDo = rOp.DataKonca;
            rap.Uwagi += rOp.Uwagi;
            rap.CzasPracy = rOp.CzasPracy;

            // An explicit work time replaces the operation report's own.
            if (czasPracy != null)
            {
                rap.CzasPracy = czasPracy;
            }
            // Snapshot of the main report's time after the override.
            var czasPracyRaportu = rap.CzasPracy;


            if (rPracownik != null)
            {
                List<Pracownik> pomocnicy = new List<Pracownik>();


                if (rPracownik != null)
                {
                    var wspolnikiSerwis = new WspolpracownicySerwis();

                    // Co-workers are taken for the current date, not for the report's dates.
                    var wspolpracownicy = wspolnikiSerwis.PobierzListeWspolPracownikowDlaDaty(rPracownik, DateTime.Now);
                    pomocnicy.AddRange(wspolpracownicy.Select(ws => ws.Pracownik));
                }

                if (pomocnicy.Count > 0)
                {
                    foreach (Pracownik p in pomocnicy)
                    {
                        XpoRaporty r = UtworzRaport(uw, rOp.Operacja, p);

                        r.RaportOperacji = rOp;
                        r.SetFromZlec(rOp.Zlecenie);
                        r.ZlecenieOperacja = rOp.Operacja;

                        if (r.ZlecenieOperacja != null)
                        {
                            r.Operacja = rap.ZlecenieOperacja.Operacja;
                            r.Tpz = rap.ZlecenieOperacja.Tpz;
                            r.Tj = rap.ZlecenieOperacja.Tj;
                            r.StawkaAkord = rap.ZlecenieOperacja.StawkaAkord;
                            r.StawkaGodz = rap.ZlecenieOperacja.StawkaGodz;
                        }

                        r.Operacja = rOp.Operacja.Operacja;
                        r.PracId = p;
                        r.Dokument = "";
                        r.Ilosc = decimal.Zero;
                        r.IloscOperacji = decimal.Zero;

                        r.Data = DateTime.Now;
                        r.CzasOd = rOp.DataStartu;
                        r.CzasDo = rOp.DataKonca;

                        // Co-workers copy the main report's time, which is still set because it is
                        // cleared only after this loop.
                        r.CzasPracy = rap.CzasPracy;
                        r.RaportGlowny = rap;
                        rap.PodRaporty.Add(r);
                        wynik.Add(r);
                    }

                    // Example: 2 h on the main report with one co-worker leaves the co-worker 2 h
                    // and the main report zero.
                    rap.CzasPracy = TimeSpan.Zero;
                    rap.CzasOd = null;
                    rap.CzasDo = null;
                }
            }

            // Example: 2 h, one co-worker and one assigned worker give 2 h to each sub-report and
            // zero to the main report.
            if (rOp.PrzypisaniPracownicy.Count > 0)
            {
                List<Pracownik> przypisania = new List<Pracownik>();
                przypisania.AddRange(rOp.PrzypisaniPracownicy.Select(pp => pp.PrzypisanyPracownik));

                if (przypisania.Count > 0)
                {
                    foreach (Pracownik prac in przypisania)
                    {
                        XpoRaporty raport = UtworzRaport(uw, rOp.Operacja, prac);
                        raport.RaportOperacji = rOp;
                        raport.SetFromZlec(rOp.Zlecenie);
                        raport.ZlecenieOperacja = rOp.Operacja;

                        if (raport.ZlecenieOperacja != null)
                        {
                            raport.Operacja = rap.ZlecenieOperacja.Operacja;
                            raport.Tpz = rap.ZlecenieOperacja.Tpz;
                            raport.Tj = rap.ZlecenieOperacja.Tj;
                            raport.StawkaAkord = rap.ZlecenieOperacja.StawkaAkord;
                            raport.StawkaGodz = rap.ZlecenieOperacja.StawkaGodz;
                        }

                        raport.Operacja = rOp.Operacja.Operacja;
                        raport.PracId = prac;
                        raport.Dokument = "";
                        raport.Ilosc = decimal.Zero;
                        raport.IloscOperacji = decimal.Zero;
                        raport.Data = DateTime.Now;
                        raport.CzasOd = rOp.DataStartu;
                        raport.CzasDo = rOp.DataKonca;
                        // Assigned workers copy the main report's time from before the helper step
                        // above cleared it.
                        raport.CzasPracy = czasPracyRaportu;
                        raport.RaportGlowny = rap;
                        rap.PodRaporty.Add(raport);
                        wynik.Add(raport);
                    }
                }

                rap.CzasPracy = TimeSpan.Zero;
                rap.CzasOd = null;
                rap.CzasDo = null;
            }

            // The main report is saved last, after all its sub-reports are attached.
            ZapiszRaport(rap);

            return wynik;
        }

        /// <summary>
        /// Product quantity only, with zero defects and no machine.
        /// </summary>
        public static XpoRaporty InicjalizujRaport(string argDokPw, decimal argIle, Pracownik pracownik,
            Session session, XpoZleceniaProdukcyjne zlecenieProdukcyjne)
        {
            return InicjalizujRaport(argDokPw, argIle, decimal.Zero, pracownik, session, zlecenieProdukcyjne,
                null);
        }

        /// <summary>
        /// Creates an unsaved report for the production order, with the worker when one is given,
        /// and sets machine, quantity, defects and document number.
        /// </summary>
        public static XpoRaporty InicjalizujRaport(string argDokPw,
            decimal argIleProduktu,
            decimal iloscBrakow,
            Pracownik pracownik, Session session, XpoZleceniaProdukcyjne zlecenieProdukcyjne, XpoMaszyny maszyna)
        {
            XpoRaporty wynik = null;

            if (pracownik != null)
            {
                wynik = UtworzRaport(session, zlecenieProdukcyjne, pracownik);
            }
            else
            {
                wynik = UtworzRaport(session, zlecenieProdukcyjne);
            }

            wynik.Maszyna = maszyna;
            wynik.Ilosc = argIleProduktu;
            wynik.IlBrak = iloscBrakow;

            wynik.Dokument = argDokPw;

            return wynik;
        }

        /// <summary>
        /// Processes one deferred record under one Guid. It refuses to run while a preceding report
        /// is unfinished or failed, sets the document date from the record, prepares RW and PW
        /// lists from the order and the record's own component rows, checks stock, and on success
        /// realizes the order, links the issued documents and saves the created report. Past the
        /// precedence check and without an exception, the record is marked processed; with errors
        /// the run's documents are cleaned up, an error event stored and the created report
        /// deleted, otherwise the documents are confirmed. Reservations are then removed and a
        /// dependent report may be released.
        /// </summary>
        public static void ZrealizujOdlozonyRaport(OdlozonyRaport odlozonyRaport, EpilogDokumentu nadpisujacyEpilog = null)
        {
            Guid guid = Guid.NewGuid();

            var sesja = odlozonyRaport.Session;

            try
            {
                // A preceding report blocks processing while it is not Wykonany or is Bledny; the
                // record is then set not ready with an explanatory error text and saved.
                if (odlozonyRaport.PoprzedzajaceRaporty.Any(d => !d.Wykonany || d.Bledny))
                {
                    foreach (var poprzedzajace in odlozonyRaport.PoprzedzajaceRaporty)
                    {
                        logger.Trace($"Poprzedzający raport oid : {poprzedzajace.Oid}");
                    }

                    odlozonyRaport.BledyRaportowania = "Nie mogę przetwarzać raportu - są poprzedzające";
                    odlozonyRaport.GotowyDoProcesowania = false;
                    odlozonyRaport.Save();
                    logger.Info($"Nie mogę przetwarzać raportu {odlozonyRaport.Oid} - są poprzedzające");

                    return;
                }

                // The record's date becomes the document date for the run and is cleared in the
                // finally block.
                if (odlozonyRaport.DataRaportu != null)
                {
                    Db.Mag.DataDokumentow = odlozonyRaport.DataRaportu;
                }

                // RW rows with a delivery code but no id get an id resolved before the lists are
                // read.
                uzupelnijIdDostawSkladnikowNaPodstawieKodowDostaw(odlozonyRaport);

                RozszerzonyPrologDokumentowDlaRealizacjiOdlozonychRaportow prolog = new RozszerzonyPrologDokumentowDlaRealizacjiOdlozonychRaportow();

                if (!string.IsNullOrEmpty(odlozonyRaport.KodDostawyDlaPw))
                {
                    // Several codes become a list on the prolog; a single code, or a string that
                    // splits into nothing, is passed on as the raw string.
                    var kody= odlozonyRaport.KodDostawyDlaPw.Split(new string[] { OdlozonyRaport.KodyDostawSplitter }, StringSplitOptions.RemoveEmptyEntries);

                    if (kody != null && kody.Length >1)
                    {
                        prolog.KodyDostawDlaPW=new List<string>();
                        prolog.KodyDostawDlaPW.AddRange(kody) ;
                    }
                    else
                    {
                        prolog.KodDostawyDlaPw = odlozonyRaport.KodDostawyDlaPw;
                    }

                }

                if (odlozonyRaport.CenaPozycjiDlaPw != null)
                {
                    prolog.CenaPozycjiDlaPw = odlozonyRaport.CenaPozycjiDlaPw;
                }

                prolog.Raport = odlozonyRaport;

                decimal iloscProdukt = odlozonyRaport.RaportowanaIlosc;
                decimal iloscBrakow = odlozonyRaport.RaportowanaIloscBrakow;
                StringBuilder bledy = new StringBuilder();

                var zlecenieProdukcyjne = odlozonyRaport.ZlecenieProdukcyjne;

                // BezDokum selects the base for the remaining quantity: order quantity minus
                // issued when set, minus executed otherwise. Example: 100 ordered and 60 executed
                // leave 40.
                bool czyZakonczeniePoDokumentach = zlecenieProdukcyjne.GetWydzial().BezDokum;
                decimal iloscRwCalkowita = default(decimal);

                if (czyZakonczeniePoDokumentach)
                {
                    iloscRwCalkowita = zlecenieProdukcyjne.Ilosc - zlecenieProdukcyjne.IloscWydana;
                }
                else
                {
                    iloscRwCalkowita = zlecenieProdukcyjne.Ilosc - zlecenieProdukcyjne.IloscWykonana;
                }

                // Default lists come from the order's components for product plus defects.
                var listyRW_PW = PrzygotujListySkladnikowPWiRW(zlecenieProdukcyjne, iloscProdukt + iloscBrakow);

                ZawDok[] PWProd = listyRW_PW.ListaPW;
                ZawDok[] RW_PW = listyRW_PW.ListaRW;

                ZawDok[] PWprodPrzychod = new ZawDok[0];
                ZawDok[] PWbrakiPrzychod = new ZawDok[0];
                ZawDok[] PWodpadyPrzychod = new ZawDok[0];


                // The record's own rows replace the defaults per category only when that category
                // has rows; the RW list is also replaced, possibly with an empty list, when
                // PustaListaRW is set. Component PW positions are not taken from these rows.
                if (odlozonyRaport.ListaSkladnikow.Count > 0 || odlozonyRaport.PustaListaRW)
                {
                    var pwSkladnikDoPrzychodowania = odlozonyRaport.ListaSkladnikow.Where(s =>
                        s.Typ == TypSkladnikaOdlozonego.PW && s.TypPrzychodu ==
                        TypPrzychodu.Odpad)
                        .Select(s => s.ZwrocZawDok(zlecenieProdukcyjne)).ToArray();

                    if (pwSkladnikDoPrzychodowania.Length > 0)
                    {
                        PWodpadyPrzychod = pwSkladnikDoPrzychodowania;
                    }

                    var pwBrakiDoPrzychodowania = odlozonyRaport.ListaSkladnikow.Where(s =>
                        s.Typ == TypSkladnikaOdlozonego.PW && s.TypPrzychodu ==
                        TypPrzychodu.Braki)
                        .Select(s => s.ZwrocZawDok(zlecenieProdukcyjne)).ToArray();

                    if (pwBrakiDoPrzychodowania.Length > 0)
                    {
                        PWbrakiPrzychod = pwBrakiDoPrzychodowania;
                    }

                    var rwSkladnikDoPrzychodowania = odlozonyRaport.ListaSkladnikow.Where(s =>
                        s.Typ == TypSkladnikaOdlozonego.RW)
                        .Select(s => s.ZwrocZawDok(zlecenieProdukcyjne)).ToArray();

                    if (rwSkladnikDoPrzychodowania.Length > 0 || odlozonyRaport.PustaListaRW)
                    {
                        RW_PW = rwSkladnikDoPrzychodowania;
                    }

                    var pwWyrobDoPrzychodowania = odlozonyRaport.ListaSkladnikow.Where(s =>
                        s.Typ == TypSkladnikaOdlozonego.PW && s.TypPrzychodu ==
                        TypPrzychodu.Wyrob)
                        .Select(s => s.ZwrocZawDok(zlecenieProdukcyjne)).ToArray();

                    if (pwWyrobDoPrzychodowania.Length > 0)
                    {
                        PWprodPrzychod = pwWyrobDoPrzychodowania;
                    }
                }

                // Turning off RW generation empties the RW list after any override.
                if (odlozonyRaport.GenerowacRw == false)
                {
                    RW_PW = new ZawDok[0];
                }

                // Zero-quantity positions are dropped from every list.
                PWProd = PWProd.Where(p => p.Ilosc != 0).ToArray();
                RW_PW = RW_PW.Where(p => p.Ilosc != 0).ToArray();

                PWprodPrzychod = PWprodPrzychod.Where(p => p.Ilosc != 0).ToArray();
                PWbrakiPrzychod = PWbrakiPrzychod.Where(p => p.Ilosc != 0).ToArray();
                PWodpadyPrzychod = PWodpadyPrzychod.Where(p => p.Ilosc != 0).ToArray();


                bool czySprawdzacRw = false;
                // A missing, empty or unparsable czyZwalniacRezerwacje setting leaves the flag
                // false.
                string czyZwalniacRezerwacje = ConfigurationManager.AppSettings["czyZwalniacRezerwacje"];

                if (!string.IsNullOrEmpty(czyZwalniacRezerwacje))
                {
                    bool.TryParse(czyZwalniacRezerwacje, out czySprawdzacRw);
                }

                WynikWeryfikacjiStanow wynikWeryfikacji =
                                    StanySerwis.SprawdzStan(zlecenieProdukcyjne, RW_PW, czySprawdzacRw, false);

                // Stock shortages block processing only when RW generation is on; the error text
                // lists each component with a positive shortage.
                if (odlozonyRaport.GenerowacRw && !wynikWeryfikacji.StanPoprawny)
                {
                    bledy.AppendLine(
                        $"{zlecenieProdukcyjne.Produkt.Nazwa} - brak materiałów do wykonania ilości :{iloscProdukt + iloscBrakow}");
                    bledy.AppendLine("Brak wystarczającej ilości składników : ");
                    var bledneStany = wynikWeryfikacji.WypelnioneStanyTowarow.Where(s => s.Braki > 0);

                    foreach (StanSkladnikaRozszerzony stan in bledneStany)
                    {
                        bledy.AppendLine(stan.ToString());
                    }
                }
                else
                {
                    bool czyZakonczycZlecenie = true;

                    // The order is finished unless the product quantity is below the remaining
                    // quantity; KonczycZlecenie set to true forces finishing, false leaves the
                    // computed value. Example: 30 products against 40 remaining do not finish the
                    // order.
                    if (iloscProdukt < iloscRwCalkowita)
                    {
                        czyZakonczycZlecenie = false;
                    }

                    if (RW_PW != null)
                    {
                        if (RW_PW.Count() > 0)
                        {
                            // Positions are checked for available deliveries and the list is
                            // replaced with the checked result.
                            RW_PW = DokumentySerwis.ZweryfikujDostepnoscDostawDlaPozycjiDokumentu(RW_PW).ToArray();
                        }
                    }

                    if (odlozonyRaport.KonczycZlecenie)
                    {
                        czyZakonczycZlecenie = odlozonyRaport.KonczycZlecenie;
                    }

                    // The created report is attached to the record before the order report is
                    // built, so the labour price is computed with it.
                    odlozonyRaport.UtworzonyRaport = InicjalizujRaport(null, iloscProdukt, iloscBrakow,
                        odlozonyRaport.Pracownik, zlecenieProdukcyjne.Session,
                        zlecenieProdukcyjne, odlozonyRaport.RealizowanyNaMaszynie);

                    if (odlozonyRaport.Zmiana != null)
                    {
                        odlozonyRaport.UtworzonyRaport.Zmiana = odlozonyRaport.Zmiana.Value;
                    }

                    RaportZleceniaProdukcyjnego raportZPr = InicjalizujRaportZleceniaProdukcyjnego(zlecenieProdukcyjne,
                        iloscProdukt, iloscBrakow, null, czyZakonczycZlecenie, new List<XpoRaporty>() { odlozonyRaport.UtworzonyRaport });

                    if (RW_PW != null)
                    {
                        // The computed RW positions are replaced when the list has entries, when
                        // PustaListaRW is set or when RW generation is on; with generation off and
                        // no empty-list flag the object keeps its own RW positions, while the
                        // order is told to skip RW below.
                        if (RW_PW.Count() > 0 || odlozonyRaport.PustaListaRW || odlozonyRaport.GenerowacRw==true)
                        {
                            raportZPr.ListaSkladnikowDoRozchodowania = RW_PW.Select(dok => new ZawDokumentu(dok))
                            .ToList();
                        }
                    }

                    if (PWProd.Count() > 0)
                    {
                        raportZPr.ListaSkladnikowDoPrzychodowania = PWProd.Select(dok => new ZawDokumentu(dok))
                            .ToList();
                    }

                    if (PWbrakiPrzychod.Count() > 0)
                    {
                        raportZPr.ListaBrakowDoPrzychodowania = PWbrakiPrzychod.Select(dok => new ZawDokumentu(dok))
                            .ToList();
                    }

                    if (PWodpadyPrzychod.Count() > 0)
                    {
                        raportZPr.ListaOdpadowDoPrzychodowania = PWodpadyPrzychod.Select(dok => new ZawDokumentu(dok))
                            .ToList();
                    }

                    if (PWprodPrzychod.Count() > 0)
                    {
                        raportZPr.ListaProduktowDoPrzychodowania = PWprodPrzychod.Select(dok => new ZawDokumentu(dok))
                            .ToList();
                    }


                    // Extra costs are spread per piece over product plus defects: 50 over 20
                    // pieces adds 2.5 to the labour price; with no pieces the whole amount is
                    // added.
                    decimal kosztNaSztuke = odlozonyRaport.DodatkoweKoszty;
                    if (iloscBrakow + iloscProdukt > 0)
                    {
                        kosztNaSztuke = ObliczeniaMatematyczne.ZaokraglWGore(odlozonyRaport.DodatkoweKoszty / (iloscBrakow + iloscProdukt),
                            4);
                    }

                    raportZPr.CenaPracy += kosztNaSztuke;
                    raportZPr.CenaPracy += odlozonyRaport.CenaPracy;

                    raportZPr.CzyEdytowacRw = false;

                    zlecenieProdukcyjne.CzyPomijacWystawianieRW = !odlozonyRaport.GenerowacRw;
                    // The default epilog is used unless one is passed in, and it is given the
                    // deferred record.
                    var epilogDokumentu = DokumentySerwis.ZwrocEpilogDokumentu();
                    if (nadpisujacyEpilog != null)
                    {
                        epilogDokumentu = nadpisujacyEpilog;
                    }

                    if (epilogDokumentu != null)
                    {
                        epilogDokumentu.OdlozonyRaport = odlozonyRaport;
                    }
                    // Messages are off, the prolog overrides positions, and the remaining quantity
                    // is passed as ilosc, which the Zbiorczy and first balancing branches use
                    // instead of the reported quantities.
                    WynikRealizacjiZlecenia wynik = RealizujZlecenie(raportZPr,
                                                false, epilogDokumentu, prolog, iloscRwCalkowita, guid);

                    if (wynik.Wynik)
                    {
                        var raport = odlozonyRaport.UtworzonyRaport;
                        // On success the report takes the PW number and the record's error reason,
                        // remarks and date, and is linked to the documents issued under the Guid
                        // before it is saved.
                        raport.Dokument = wynik.NumerDokumentuPw;
                        raport.PrzyczynaBledu = odlozonyRaport.PrzyczynaBledu;
                        raport.Uwagi += odlozonyRaport.Uwagi;

                        if (odlozonyRaport.DataRaportu != null)
                        {
                            raport.Data = odlozonyRaport.DataRaportu.Value;
                        }


                        UzupelnijWystawioneDokumentyDlaRaportu(raport, guid);
                        ZapiszRaport(odlozonyRaport.UtworzonyRaport);

                        zlecenieProdukcyjne.Save();
                        zlecenieProdukcyjne.SaveLastDocs();
                        zlecenieProdukcyjne.Zlecenie.Save();
                        odlozonyRaport.Wykonany = true;
                        zlecenieProdukcyjne.Save();
                    }
                    else
                    {
                        bledy.AppendLine($"{zlecenieProdukcyjne.Produkt.Nazwa} - błąd raportowaniu ilości :{iloscProdukt}:");
                    }
                }

                // These are set whether realization succeeded or stock failed, so a failed run is
                // still Wykonany, with Bledny set from the error text below.
                odlozonyRaport.Wykonany = true;
                odlozonyRaport.Bledny = false;
                odlozonyRaport.DataRealizacji = DateTime.Now;
                odlozonyRaport.BledyRaportowania = bledy.ToString();

                if (!string.IsNullOrEmpty(odlozonyRaport.BledyRaportowania))
                {
                    // Documents issued under this run's Guid are cleaned up, an error event is
                    // stored, and the created report is unlinked from the record before it is
                    // deleted.
                    DokumentySerwis.PosprzatajBledneDokumentyDlaSesji(guid, sesja);

                    odlozonyRaport.Bledny = true;
                    ZdarzenieOdlozonyRaport zdarzenie = new ZdarzenieOdlozonyRaport(sesja);
                    zdarzenie.Raport = odlozonyRaport;
                    zdarzenie.TypZdarzenia = Zdarzenie.TypZdarzeniaEnum.Blad;
                    zdarzenie.Opis = $"Wystąpił błąd przy przy przetwarzaniu odłożonego raportu dla zlecenia : {odlozonyRaport?.ZlecenieProdukcyjne?.PelnyNumer}";
                    zdarzenie.Save();

                    if (odlozonyRaport.UtworzonyRaport != null)
                    {
                        var utworzonyRaport = odlozonyRaport.UtworzonyRaport;
                        odlozonyRaport.UtworzonyRaport = null;
                        utworzonyRaport.Delete();
                        ZapiszRaport(utworzonyRaport);
                    }
                }
                else
                {
                    // With no errors, the documents issued under the Guid are confirmed.
                    DokumentySerwis.ZatwierdzDokumentyDlaSesji(guid, sesja);
                }

                // Reservations for the record are removed in both outcomes.
                CacheStanySerwis.UsunRezerwacjePodRaport(odlozonyRaport, sesja);
                CacheDostawSerwis.UsunRezerwacjePodRaport(odlozonyRaport, sesja);
                odlozonyRaport.Save();

                // A dependent report still waiting is released only when none of its preceding
                // reports is unfinished or failed; with two preceding reports, the first to finish
                // leaves it waiting.
                if (odlozonyRaport.RaportZalezny != null && !odlozonyRaport.RaportZalezny.GotowyDoProcesowania)
                {
                    var raportZalezny = odlozonyRaport.RaportZalezny;

                    if (!raportZalezny.PoprzedzajaceRaporty.Any(d => !d.Wykonany || d.Bledny))
                    {
                        raportZalezny.GotowyDoProcesowania = true;
                        raportZalezny.Save();
                    }
                }
            }
            finally
            {
                // Resets the document date even after the early return or an exception.
                Db.Mag.DataDokumentow = null;
            }
        }

        /// <summary>
        /// Links each document found for the Guid in the report's session that is not already
        /// linked by DokId; nothing is saved here.
        /// </summary>
        public static void UzupelnijWystawioneDokumentyDlaRaportu(XpoRaporty utworzonyRaport, Guid guidSesji)
        {
            var dokumentySesji = DokumentySerwis.PobierzDokumentyDlaSesji(guidSesji, utworzonyRaport.Session);
            var sesja = utworzonyRaport.Session;

            foreach (var dokument in dokumentySesji)
            {
                if (!utworzonyRaport.WystawioneDokumenty.Any(wd => wd.Dokument.DokId == dokument.DokId))
                {
                    var nowe = new WystawionyDokument(sesja);
                    nowe.Dokument = dokument;
                    nowe.WystawioneDlaRaportu = utworzonyRaport;

                    utworzonyRaport.WystawioneDokumenty.Add(nowe);
                }
            }
        }

        /// <summary>
        /// For RW rows with a delivery code and IdDostawy 0, picks the delivery of that goods, code
        /// and warehouse with the largest remaining quantity and saves the row; rows whose code
        /// matches nothing keep 0. Example: deliveries with 5 and 12 left resolve to the one with
        /// 12.
        /// </summary>
        static void uzupelnijIdDostawSkladnikowNaPodstawieKodowDostaw(OdlozonyRaport odlozonyRaport)
        {
            var rozchody = odlozonyRaport.ListaSkladnikow.Where(skl =>
                skl.Typ == TypSkladnikaOdlozonego.RW).ToList();

            foreach (var rw in rozchody)
            {
                if (!string.IsNullOrEmpty(rw.KodDostawy) && rw.IdDostawy == 0)
                {
                    var dostawaPoKodzie = Db.Mag.KonkretnyMagazyn.PobierzDostawyTowaru(rw.Towar.TowId, rw.KodDostawy, rw.IdMagazynu)
                        .OrderByDescending(d => d.IloscPozostala)
                        .FirstOrDefault();

                    if (dostawaPoKodzie != null)
                    {
                        rw.IdDostawy = dostawaPoKodzie.IdDostawy;
                        rw.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Stock is checked for RW except in the NowyNaPodstawieRWPW, Zbiorczy and
        /// WykonaneNaPodstawieRWPW modes, and not at all when materials were issued by hand.
        /// </summary>
        public static bool CzySprawdzacStanyDlaRW(TypyZakonczenia sposobZakonczenia,
            XpoZleceniaProdukcyjne zlecenieProdukcyjne)
        {
            bool wynik = true;

            switch (sposobZakonczenia)
            {
                case TypyZakonczenia.NowyNaPodstawieRWPW:
                    wynik = false;
                    break;
                case TypyZakonczenia.Zbiorczy:
                    wynik = false;
                    break;
                case TypyZakonczenia.WykonaneNaPodstawieRWPW:
                    wynik = false;
                    break;
            }

            if (zlecenieProdukcyjne.WykorzystanoRozchodRecznySurowcow)
            {
                wynik = false;
            }

            return wynik;
        }

        /// <summary>
        /// Runs the epilog first, then adds the report to its production order's Raporty if
        /// missing, then saves, so changes made by the epilog are saved too.
        /// </summary>
        public static void ZapiszRaport(XpoRaporty raport)
        {
            WywolajEpilog(raport);

            if (raport.ZlecProd != null && !raport.ZlecProd.Raporty.Contains(raport))
            {
                raport.ZlecProd.Raporty.Add(raport);
            }

            raport.Save();
        }

        /// <summary>
        /// Uses the factory's EpilogRaportu when one is registered, else a plain EpilogRaportu.
        /// </summary>
        public static void WywolajEpilog(XpoRaporty raport)
        {
            EpilogRaportu wystawianieDokumentow = Alrizo.Types.Fabryka.FabrykaObiektow.Fabryka.GetInstance<EpilogRaportu>(false);

            if (wystawianieDokumentow != null)
            {
                logger.Trace("Wykonuje epilog");
                wystawianieDokumentow.Wykonaj(raport);
            }
            else
            {
                logger.Trace("Wykonuje domyślny epilog");
                wystawianieDokumentow = new EpilogRaportu();
                wystawianieDokumentow.Wykonaj(raport);
            }
        }

        /// <summary>
        /// Sum of the variant's production time for Ilosc, when positive and the order has a
        /// variant, and the order operation's time for IloscOperacji, when positive and an
        /// operation is set; zero when neither applies.
        /// </summary>
        public static TimeSpan WyliczCzasNormatywny(XpoRaporty raport)
        {
            TimeSpan wynik = TimeSpan.Zero;

            if (raport.Ilosc > decimal.Zero)
            {
                if (raport.ZlecProd.WariantZlecenia != null)
                {
                    wynik = wynik.Add(WariantySerwis.WyliczCzasProdukcji(raport.ZlecProd.WariantZlecenia,
                    raport.Ilosc));
                }
            }

            if (raport.IloscOperacji > decimal.Zero)
            {
                if (raport.ZlecenieOperacja != null)
                {
                    OperacjeZleceniaSerwis serwis = new OperacjeZleceniaSerwis(raport.Session);
                    wynik = wynik.Add(
                        serwis.WyliczCzasWykonywaniaOperacji(raport.ZlecenieOperacja, raport.IloscOperacji));
                }
            }

            return wynik;
        }
    }
}
