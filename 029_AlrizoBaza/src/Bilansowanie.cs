/*
 * Balances one order or a list of orders: it walks each order's component tree, splits every
 * semi-product's need between stock, surplus planned earlier in the run, free quantities of other
 * balanced orders and new production, regenerates production orders, checks material stock and,
 * when enabled, writes reservations. A constructor fixes the order or the list; a Bilans overload
 * may override the configured flags, then Bilans(bool, bool) validates, locks real runs and calls
 * bilans. The recursion in bilansSubSkladnikow fills run-wide lists and the stock cache
 * _wypelnioneStanyTowarow, so later components see what earlier ones took. Preliminary runs save
 * no components, and Dispose undoes them.
 */
using DevExpress.Xpo;
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Windows.Forms;
using Alrizo.Baza.Forms;
using AppTools;
using Alrizo.Types;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Core;
using Alrizo.Baza.Serwisy;
using Alrizo.Tools.Logowanie;
using Alrizo.Baza.Modele.Towary;
using Alrizo.Types.Modele.Stany;
using Alrizo.Baza.Tabele.Logowanie;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using Alrizo.Baza.Tabele.Zlecenia;
using DevExpress.Xpo.DB;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using Alrizo.Baza.Wyjatki;
using Alrizo.Baza.Tasks;
using Alrizo.Baza.Progs;
using System.Text;

namespace Alrizo.Baza
{
    public partial class Bilansowanie : IDisposable
    {
        /// <summary>
        /// Filled only by the list constructors; with the single-order constructor it stays an
        /// empty list, not null, so the Count checks below are what tell the two modes apart.
        /// </summary>
        List<XpoZlecenia> listaZlecen = new List<XpoZlecenia>();

        /// <summary>
        /// These flags are read once at construction from parameters or global configuration; the
        /// Bilans overloads and the parameters dialog may overwrite them before bilans reads them.
        /// </summary>
        bool czyRez = Param.GetCzyWystawiac(TypDokumentu.RezerwacjeMa);
        KonfigAplikacji konfig = KonfigAplikacji.PobierzKonfig();
        /// <summary>
        /// When false, bilansSubSkladnikow counts no free stock for semi-products, so whatever
        /// other sources do not cover is produced.
        /// </summary>
        bool czyBilansStany = KonfigAplikacjiGlobalny.PobierzKonfig().CzyBilansStan;
        /// <summary>
        /// Comma-separated warehouse ids read by WypelnijStanyMagazynow; entries that do not parse
        /// as int are skipped there.
        /// </summary>
        string listaMag = KonfigAplikacjiGlobalny.PobierzKonfig().ListaMagazynowBilansu;
        /// <summary>
        /// Gates both getIlSzmr and the claims added to listaRezProd, and so whether rezZlec writes
        /// any reservations on other orders' production orders.
        /// </summary>
        bool czyBilanZlecProd = Param.CzyBilansZlecMag;
        /// <summary>
        /// When true, towar.WielkoscPartii becomes the lowest planned production quantity of a
        /// semi-product in bilansSubSkladnikow.
        /// </summary>
        bool czyBilansEuwp = Param.CzyBilansEuwp;
        /// <summary>
        /// Takes effect only together with czyBilansStany; towar.StanMin is then kept as a stock
        /// level to top up after the need is taken.
        /// </summary>
        bool czyBilansStanMin = Param.CzyBilansStMin;

        /// <summary>
        /// Cleared through the four-argument Bilans; when false no semi-product is reserved, so
        /// each one is produced in its full need.
        /// </summary>
        private bool czyPelenBilans = true;

        /// <summary>
        /// Set by bilans at the start of every run; in a preliminary run components are not saved,
        /// production orders go only to collZlecProd, no reservations are written, and Dispose
        /// undoes the changes.
        /// </summary>
        bool czyWstepne;
        /// <summary>
        /// Set by the overloads that pass flags explicitly, so the parameters dialog in
        /// Bilans(bool, bool) does not replace them.
        /// </summary>
        bool niePokazujParamtrow;

        /// <summary>
        /// ZawDok entries of semi-product quantity planned beyond the need (minimum-stock top-ups
        /// and batch rounding); getIlProdProd sums them per product as already available to later
        /// components.
        /// </summary>
        ArrayList listaStanowPolproduktow;
        /// <summary>
        /// Production orders built in a preliminary run; they are not linked to components or
        /// saved, and ZlecProd exposes them.
        /// </summary>
        XPEmptyCollection collZlecProd;
        /// <summary>
        /// Quantities already taken from stock per component in this run; read back through
        /// getIloscInList as ilZrez so one product's stock is not handed out twice.
        /// </summary>
        ArrayList listaSklad;
        /// <summary>
        /// skladRezProd claims on other orders' free quantities, added in bilansSubSkladnikow only
        /// when czyBilanZlecProd is set and turned into XpoZlecRez records by rezZlec.
        /// </summary>
        ArrayList listaRezProd;
        /// <summary>
        /// Filled only by the preliminary list run, which copies it into the checked position list.
        /// </summary>
        ArrayList listaSur;
        /// <summary>
        /// The order being processed; list runs point it at each order in turn and set it back to
        /// null afterwards, and collInneZlec reads its Oid, so it must be set whenever that query
        /// runs.
        /// </summary>
        XpoZlecenia aktualnieWybraneZlecenie;

        /// <summary>
        /// Stock states keyed by TowId, shared by the balancing recursion, CheckStan and
        /// WypelnijStanyMagazynow; each of them adds only products not yet present, so an entry is
        /// not recalculated until bilans replaces the dictionary.
        /// </summary>
        private Dictionary<int, StanSkladnikaRozszerzony> _wypelnioneStanyTowarow = new Dictionary<int, StanSkladnikaRozszerzony>();

        static Logger logger = new Logger("Alrizo-Bilansowanie");

        /// <summary>
        /// Null until the first run of bilans or RebilansujZlecenieProdukcyjne creates the
        /// collection.
        /// </summary>
        public XPEmptyCollection ZlecProd { get { return collZlecProd; } }
        /// <summary>
        /// Its values feed the shortage view in Braki and the delivery assignment in bilans; bilans
        /// replaces the dictionary before filling states for the whole need list.
        /// </summary>
        public Dictionary<int, StanSkladnikaRozszerzony> WypelnioneStanyTowarow
        {
            get { return _wypelnioneStanyTowarow; }
            set { _wypelnioneStanyTowarow = value; }
        }

        /// <summary>
        /// One claim of a component's quantity on other orders' free production; the constructor
        /// clamps negatives to zero, so skladRezProd(s, -3) stores 0 and rezZlec skips it.
        /// </summary>
        struct skladRezProd
        {
            public XpoZleceniaSkladniki sklad;
            public decimal ilosc;

            public skladRezProd(XpoZleceniaSkladniki argSklad, decimal argIlosc)
            {
                sklad = argSklad;
                ilosc = argIlosc < 0 ? 0 : argIlosc;
            }
        }

        /// <summary>
        /// The session from FabrykaSesjiXpo remains only when a list constructor receives no usable
        /// order; otherwise it is replaced by an order's session, the list constructors keeping the
        /// last order's.
        /// </summary>
        Session _sesja = FabrykaSesjiXpo.PobierzNowaSesje();

        /// <summary>
        /// Uses the order's own session for the collections built later; Reload refreshes the order
        /// from the database before any balancing.
        /// </summary>
        public Bilansowanie(XpoZlecenia argZlec)
        {
            aktualnieWybraneZlecenie = argZlec;
            _sesja = argZlec.Session;

            aktualnieWybraneZlecenie.Reload();
        }

        /// <summary>
        /// A null list leaves listaZlecen empty; elements that are not XpoZlecenia, nulls included,
        /// are skipped without error.
        /// </summary>
        public Bilansowanie(ArrayList argListaZlecen)
        {
            if (argListaZlecen != null)
            {
                for (int i = 0; i < argListaZlecen.Count; i++)
                {
                    XpoZlecenia zlec = argListaZlecen[i] as XpoZlecenia;
                    if (zlec != null)
                    {
                        _sesja = zlec.Session;
                        listaZlecen.Add(zlec);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the ArrayList overload, a null argument throws NullReferenceException in the
        /// foreach, and so does a null item when its Session is read.
        /// </summary>
        public Bilansowanie(List<XpoZlecenia> argListaZlecen)
        {

            foreach (var item in argListaZlecen)
            {
                _sesja = item.Session;
                listaZlecen.Add(item);
            }
        }

        /// <summary>
        /// Undoes only a preliminary run; RestoreZlec works on aktualnieWybraneZlecenie, or on
        /// every listed order when it is null, as it is after a preliminary list run.
        /// </summary>
        public void Dispose()
        {
            if (czyWstepne)
            {
                RestoreZlec(aktualnieWybraneZlecenie);
            }
        }

        /// <summary>
        /// True when the selected order, or every listed order, has an empty StatZlecProd; an empty
        /// list also gives true.
        /// </summary>
        bool checkZlecProd()
        {
            if (aktualnieWybraneZlecenie != null)
            {
                return aktualnieWybraneZlecenie.StatZlecProd == "";
            }
            else if (listaZlecen != null)
            {
                foreach (XpoZlecenia item in listaZlecen)
                {
                    if (item.StatZlecProd != "")
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Wykonuje bilansowanie a następnie bilansowanie wstepnie
        /// </summary>
        /// <param name="argCzyRez">rezerwować surowce</param>
        /// <param name="argZlecMag">rezerwować składnik z ZM</param>
        /// <param name="argCzyPelen">czy wykonać pelne bilansowanie, czy z pominięciem podzleceń</param>
        public void Bilans(bool argCzyWstepne, bool argCzyRez, bool argZlecMag, bool argCzyPelen)
        {
            // These override the construction-time values for this and later runs on the same
            // instance; the string result of Bilans is dropped, and Bilans(bool) still asks the
            // user for confirmation.
            czyRez = argCzyRez;
            czyBilanZlecProd = argZlecMag;
            czyPelenBilans = argCzyPelen;

            niePokazujParamtrow = true;
            Bilans(argCzyWstepne);
        }

        /// <summary>
        /// Wykonuje bilansowanie a następnie bilansowanie wstepnie
        /// </summary>
        /// <returns></returns>
        public string Bilans(bool argCzyWstepne)
        {
            // The interactive form: confirmation questions, wait messages and error dialogs are
            // shown.
            return Bilans(argCzyWstepne, true);
        }

        /// <summary>
        /// Replaces the warehouse list and four balancing flags and suppresses the parameters
        /// dialog; czyRez keeps its earlier value.
        /// </summary>
        public string Bilans(bool argCzyWstepne, bool argCzyPytac, bool argCzyZlecMag, bool argCzyEuwp, bool argCzyStanMin, bool argCzyStan, string artListaMag)
        {

            niePokazujParamtrow = true;
            listaMag = artListaMag;
            czyBilanZlecProd = argCzyZlecMag;
            czyBilansEuwp = argCzyEuwp;
            czyBilansStanMin = argCzyStanMin;
            czyBilansStany = argCzyStan;

            return Bilans(argCzyWstepne, argCzyPytac);
        }

        /// <summary>
        /// Steps run in this order: optional parameters dialog, validation, database locks for a
        /// real run, bilans inside a UnitOfWork, then unlocking. Returns bilans's message, a
        /// validation or lock message, or for an interactive run an error text; an empty string
        /// means bilans reported nothing.
        /// </summary>
        public string Bilans(bool argCzyWstepne, bool argCzyPytac)
        {
            string wynik = "";


            // Shown only when the global configuration asks for it and no overload set the flags;
            // closing the dialog without OK keeps the current values.
            if (KonfigAplikacjiGlobalny.PobierzKonfig().CzyParametryBilansu && !niePokazujParamtrow)
            {
                var fm = new BilansParam();
                if (aktualnieWybraneZlecenie != null)
                {
                    fm.ListaZlecen.Add(aktualnieWybraneZlecenie);
                }
                else if (listaZlecen != null)
                {
                    foreach (var item in listaZlecen)
                    {
                        fm.ListaZlecen.Add(item);
                    }
                }
                if (fm.ShowDialog(Db.CurrentForm) == DialogResult.OK)
                {
                    listaMag = fm.BilansListaMag;
                    czyBilanZlecProd = fm.BilansZlecMag;
                    czyBilansEuwp = fm.BilansEUWP;
                    czyBilansStanMin = fm.BilansStanMin;
                    czyBilansStany = fm.BilansStan;
                }
            }

            // Validation runs before any lock is taken, so invalid orders are reported without
            // locking anything; Problemy lists every problem found, one per line.
            var result = ZwalidujZlecenia();
            if (!result.Poprawny)
            {
                return result.Problemy;
            }

            // Only a real balancing locks the orders in XPOZLECENIA; a preliminary run goes ahead
            // without locks.
            if (!argCzyWstepne)
            {
                if (aktualnieWybraneZlecenie != null)
                {
                    // On failure it calls DbUnLock as every other exit does, then Dispose, and
                    // returns without balancing.
                    if (!AppLock.DbLock(Db.AppSqlConn, Db.SqlBaza, "XPOZLECENIA", aktualnieWybraneZlecenie.Oid.ToString(), "Zlecenie jest już edytowane na innym stanowisku\nNie można przeprowadzić bilansowania"))
                    {
                        AppLock.DbUnLock(Db.AppSqlConn, Db.SqlBaza, "XPOZLECENIA", "");
                        Dispose();
                        return "Nie udało się zablokować zleceń";
                    }
                }
                else if (listaZlecen != null && listaZlecen.Count != 0)
                {
                    // Locks the orders one by one by Oid; the first refused lock ends the loop and
                    // the run.
                    foreach (XpoZlecenia item in listaZlecen)
                    {
                        if (!AppLock.DbLock(Db.AppSqlConn, Db.SqlBaza, "XPOZLECENIA", item.Oid.ToString(), "Zlecenie " + item.Numer.TrimEnd() + "jest już edytowane na innym stanowisku\nNie można przeprowadzić bilansowania"))
                        {
                            AppLock.DbUnLock(Db.AppSqlConn, Db.SqlBaza, "XPOZLECENIA", "");
                            Dispose();
                            return "Nie udało się zablokować zleceń";
                        }
                    }
                }

            }

            if (argCzyPytac)
            {
                MyMsgBox.Wait("Proszę czekać... Bilansowanie zlecenia");
            }
            // CommitChanges runs only when bilans returns without an exception.
            using (UnitOfWork uow = new UnitOfWork())
            {
                uow.OptimisticLockingReadBehavior = OptimisticLockingReadBehavior.ReloadObject;

                try
                {
                    wynik = bilans(argCzyWstepne, argCzyPytac);
                    uow.CommitChanges();
                }
                catch (UsunietyTowarException)
                {
                    // A deleted product, raised by MakeList or fillList, always propagates after
                    // unlocking, even in an interactive run.
                    AppLock.DbUnLock(Db.AppSqlConn, Db.SqlBaza, "XPOZLECENIA", "");
                    throw;
                }
                catch (Exception e)
                {
                    // Every other exception is logged; an interactive run turns it into the
                    // returned text and a dialog and goes on to the normal unlock, while a silent
                    // run unlocks and rethrows.
                    logger.Error(e.ToString());

                    if (argCzyPytac)
                    {
                        wynik = "Bład bilansowania " + e.Message;
                        MyMsgBox.Uwaga("Bład bilansowania", e.ToString());
                    }
                    else
                    {
                        AppLock.DbUnLock(Db.AppSqlConn, Db.SqlBaza, "XPOZLECENIA", "");
                        throw;
                    }
                }
            }
            // Reached on every path out of the try that does not rethrow, including after an
            // interactive error.
            AppLock.DbUnLock(Db.AppSqlConn, Db.SqlBaza, "XPOZLECENIA", "");
            if (argCzyPytac)
            {
                MyMsgBox.Wait();
            }
            return wynik;
        }

        /// <summary>
        /// Gathers the problems of all listed orders and of the selected order into one text
        /// instead of stopping at the first, so every missing department is reported at once.
        /// </summary>
        private WynikWalidacji ZwalidujZlecenia()
        {
            var wynik = new WynikWalidacji() { Poprawny = true };
            var sb = new StringBuilder();
            bool czyOk = true;
            var zleceniaDoSprawdzenia = new List<XpoZlecenia>();

            if (listaZlecen != null)
            {
                zleceniaDoSprawdzenia.AddRange(listaZlecen);
            }
            if (aktualnieWybraneZlecenie != null)
            {
                zleceniaDoSprawdzenia.Add(aktualnieWybraneZlecenie);
            }

            foreach (var zlecenie in zleceniaDoSprawdzenia)
            {
                // For an order under a main order, the main order's product is checked as well as
                // each component's product.
                if (zlecenie.ZlecenieGlowne != null)
                {
                    var towarZlecenia = zlecenie.ZlecenieGlowne.Produkt;
                    var wynikWalidacji = zwalidujTowarDlaZlecennia(towarZlecenia, sb, zlecenie);
                    if (!wynikWalidacji)
                    {
                        czyOk = false;
                    }
                }

                foreach (XpoZleceniaSkladniki skladnik in zlecenie.Skladniki.Cast<XpoZleceniaSkladniki>())
                {
                    var towarZlecenia = skladnik.Towar;
                    var wynikWalidacji = zwalidujTowarDlaZlecennia(towarZlecenia, sb, zlecenie);
                    if (!wynikWalidacji)
                    {
                        czyOk = false;
                    }
                }

                // Every production order of the order must have a department; the message points
                // the user to 'Składniki zlecenia'.
                foreach (XpoZleceniaProdukcyjne zlecenieProdukcyjne in zlecenie.ZlecProd.Cast<XpoZleceniaProdukcyjne>())
                {
                    var wynikWalidacji = zwalidujZlecenieProdukcyjne(zlecenieProdukcyjne, sb, zlecenie);
                    if (!wynikWalidacji)
                    {
                        czyOk = false;
                    }
                }
            }

            if (!czyOk)
            {
                wynik.Poprawny = false;
                wynik.Problemy = sb.ToString();
            }
            return wynik;
        }

        /// <summary>
        /// Appends one line per problem to problemyWWalidacji and returns false when a line was
        /// added.
        /// </summary>
        private static bool zwalidujZlecenieProdukcyjne(XpoZleceniaProdukcyjne zlecenieProdukcyjne, StringBuilder problemyWWalidacji, XpoZlecenia walidowaneZlecenie)
        {
            bool czyOk = true;
            if (zlecenieProdukcyjne.Wydzial == null)
            {
                problemyWWalidacji.AppendLine(string.Format("{0} - zlecenie produkcyjne {1} nie ma przypisanego wydziału - skorzystaj z funkcji 'Składniki zlecenia'", walidowaneZlecenie.Numer, zlecenieProdukcyjne.PelnyNumer));
                czyOk = false;
            }

            return czyOk;
        }

        /// <summary>
        /// Only semi-products (TypSkladnika "P") are checked: a missing department or a technical
        /// one is a problem. A "P" product whose department has CzyWydzialTechniczny set yields the
        /// line "&lt;order number&gt; - skladnik &lt;code&gt; ma przypisany wydział techniczny";
        /// other types always pass.
        /// </summary>
        private static bool zwalidujTowarDlaZlecennia(XpoTowary towar, StringBuilder problemyWWalidacji, XpoZlecenia walidowaneZlecenie)
        {
            bool czyOk = true;
            if (towar.TypSkladnika == "P" && towar.Wydzial == null)
            {
                problemyWWalidacji.AppendLine(string.Format("{0} - skladnik {1} nie ma przypisanego wydziału", walidowaneZlecenie.Numer, towar.Kod));
                czyOk = false;
            }

            if (towar.TypSkladnika == "P" && towar.Wydzial != null && towar.Wydzial.CzyWydzialTechniczny)
            {
                problemyWWalidacji.AppendLine(string.Format("{0} - skladnik {1} ma przypisany wydział techniczny", walidowaneZlecenie.Numer, towar.Kod));
                czyOk = false;
            }

            return czyOk;
        }

        /// <summary>
        /// Chooses among three shapes of run: preliminary list, real list and single order. Each
        /// fills the need list, then checks stock, optionally reserves and assigns deliveries, and
        /// saves and logs the orders. Returns an empty string on success, otherwise a message;
        /// several checks end the run early with their message.
        /// </summary>
        string bilans(bool argCzyWstepne, bool argCzyPytac)
        {
            logger.Trace("Bilansowanie Start");
            string wynik = "";


            if (aktualnieWybraneZlecenie == null)
            {
                if (listaZlecen == null || listaZlecen.Count == 0)
                {
                    if (argCzyPytac)
                    {
                        MyMsgBox.Mess("Nie wybrano żadnych zleceń do zbilansowania");
                    }
                    return "Nie wybrano żadnych zleceń do zbilansowania";
                }
            }


            // Set before the confirmations, so bilansSkladnikow, PrzegenerujZleceniaProdukcyjne
            // and a later Dispose all see the mode of this run.
            czyWstepne = argCzyWstepne;

            if (argCzyPytac)
            {
                if (!MyMsgBox.TakNie(czyWstepne ? "Czy wykonać wstępne bilansowanie zleceń ?" : aktualnieWybraneZlecenie != null ? "Czy wykonać bilansowanie zlecenia " + aktualnieWybraneZlecenie.Numer + " ?" : "Czy wykonać bilansowanie zleceń?"))
                {
                    return "Nie wykonano bilansowania";
                }
            }
            // Asked only for a single order whose supply state is WszystkoZarezerwowane; declining
            // ends the run before any accumulator is reset.
            if (czyRez && !czyWstepne && aktualnieWybraneZlecenie != null && aktualnieWybraneZlecenie.StatZ == StatusZaopatrzenia.WszystkoZarezerwowane && argCzyPytac)
            {
                if (!MyMsgBox.NieTak("Zostały już zarezerwowane wszystkie surowce do realizacji zlecenia\nCzy mimo to chcesz powtótrzyć rezerwacje surowców ?"))
                {
                    MyMsgBox.Wait();
                    return "Zlecenie jest już całkowicie zbilansowane";
                }
            }


            // The run-wide accumulators are rebuilt here, so what one order of a list took from
            // stock or planned as surplus stays visible to the next order of the same run but not
            // to a later run.
            listaSklad = new ArrayList();
            listaSur = new ArrayList();
            listaStanowPolproduktow = new ArrayList();
            collZlecProd = new XPEmptyCollection(_sesja, typeof(XpoZleceniaProdukcyjne));
            Db.Mag.FillMagazyny();
            listaRezProd = new ArrayList();
            ArrayList alBrakiSklTows = new ArrayList();
            ZawDok[] zawartoscDokumentu = null;


            // For a non-empty list: whether any order has StatB set; otherwise the selected
            // order's StatB. A null selected order with an empty list has already returned above.
            bool czyJuzZbilansowanoWczesniej = ((listaZlecen != null) && (listaZlecen.Count > 0)) ? listaZlecen.Select(s => s.StatB).Contains(true) : aktualnieWybraneZlecenie.StatB;
            // Preliminary balancing of a list: already balanced orders are only reported, and each
            // of the others is balanced without saving, its material needs going to listaSur and
            // all its needs to alBrakiSklTows.
            if ((czyWstepne) && (listaZlecen != null) && (listaZlecen.Count > 0))
            {
                foreach (XpoZlecenia zlec in listaZlecen)
                {
                    if (zlec.StatB)
                    {
                        if (argCzyPytac)
                        {
                            MyMsgBox.Mess("Zlecenie " + zlec.Numer.Trim() + " zostało już zbilansowane\nWstępne bilansowanie można przeprowadzić tylko dla zleceń,\nktóre nie są zbilansowane");
                        }
                    }
                    else
                    {
                        if (argCzyPytac)
                        {
                            MyMsgBox.Wait("Proszę czekać... przygotowuję bilans");
                        }
                        // bilansSkladnikow runs with this order selected, since getIlSzmr reaches
                        // collInneZlec through it; the field is cleared again after each order.
                        aktualnieWybraneZlecenie = zlec;
                        bilansSkladnikow(argCzyPytac, aktualnieWybraneZlecenie);
                        fillList(ref listaSur, "M", aktualnieWybraneZlecenie.Skladniki.Cast<XpoZleceniaSkladniki>(), true, 0, true);
                        fillList(ref alBrakiSklTows, string.Empty, aktualnieWybraneZlecenie.Skladniki.Cast<XpoZleceniaSkladniki>(), true, 0, true);
                        aktualnieWybraneZlecenie = null;
                    }
                }
                // Holds the material needs of every processed order, with zero quantities dropped.
                zawartoscDokumentu = copyListToZaw(listaSur);
                aktualnieWybraneZlecenie = null;
            }
            else if (aktualnieWybraneZlecenie == null && listaZlecen != null)
            {
                // If some order is already balanced, a silent run allows rebalancing and an
                // interactive run asks; otherwise the value is false, which only matters for
                // orders that are already balanced.
                bool zezwolonoNaBilansowanieJuzZbilansowanychZlecen = czyJuzZbilansowanoWczesniej ? !argCzyPytac || MyMsgBox.NieTak("Część ze wskazanych zleceń zostało już zbilansowane.\nCzy powtórzyć bilansowanie ?") : czyJuzZbilansowanoWczesniej;

                string listaWynikow = string.Empty;
                // The first order that fails ends the run with its message, after the orders
                // before it in the list have been balanced. zawartoscDokumentu is replaced by each
                // call, while alBrakiSklTows grows with every order's needs.
                foreach (var item in listaZlecen)
                {
                    aktualnieWybraneZlecenie = item;
                    string wynikZlecenia = WykonajBilansowanieWlasciwe(argCzyPytac, zezwolonoNaBilansowanieJuzZbilansowanychZlecen, item, ref zawartoscDokumentu, ref alBrakiSklTows);
                    if (!string.IsNullOrWhiteSpace(wynikZlecenia))
                    {
                        return wynikZlecenia;
                    }
                    listaWynikow += $"{wynikZlecenia};";
                }
                aktualnieWybraneZlecenie = null;
                if (!string.IsNullOrWhiteSpace(listaWynikow))
                {
                    wynik = listaWynikow.Split(';')[0];
                }
            }
            else if (aktualnieWybraneZlecenie != null)
            {
                // Same rule as for a list, asked about the single order.
                bool zezwolonoNaBilansowanieJuzZbilansowanychZlecen = czyJuzZbilansowanoWczesniej ? !argCzyPytac || MyMsgBox.NieTak("Zlecenie zostało już zbilansowane.\nCzy powtórzyć bilansowanie ?") : czyJuzZbilansowanoWczesniej;

                string listaWynikow = WykonajBilansowanieWlasciwe(argCzyPytac, zezwolonoNaBilansowanieJuzZbilansowanychZlecen, aktualnieWybraneZlecenie, ref zawartoscDokumentu, ref alBrakiSklTows);
                if (!string.IsNullOrWhiteSpace(listaWynikow))
                {
                    return listaWynikow;
                }
            }
            else
            {
                if (argCzyPytac)
                {
                    MyMsgBox.Mess("Nie wskazano zlecenia do bilansowania");
                    MyMsgBox.Wait();
                }
                return "Nie wskazano zlecenia do bilansowania";
            }


            // Published through the ZawDok property before the reservation branch recalculates its
            // local copy.
            ZawDok = zawartoscDokumentu;

            // Replaces the stock cache built during component balancing with states calculated for
            // every need collected in this run, of any component type.
            List<ZawDok> alBrakiSklTowsTmp = new List<ZawDok>();
            alBrakiSklTowsTmp.AddRange(alBrakiSklTows.Cast<ZawDok>());
            _wypelnioneStanyTowarow = new Dictionary<int, StanSkladnikaRozszerzony>();
            WypelnijStanyMagazynow(alBrakiSklTowsTmp);

            //Jeśli chcemy rezerwować
            if (czyRez && !czyWstepne)
            {
                XpoZlecenia[] zleceniaDoRezerwacji;
                // A non-empty list is reserved as a whole; otherwise only the selected order.
                if (listaZlecen != null && listaZlecen.Count > 0)
                {
                    zleceniaDoRezerwacji = listaZlecen.ToArray();
                }
                else
                {
                    zleceniaDoRezerwacji = new XpoZlecenia[] { aktualnieWybraneZlecenie };
                }


                logger.Trace("Start weryfikacji stanu");
                if (aktualnieWybraneZlecenie != null)
                {
                    // Stored only for a single order; after a list run aktualnieWybraneZlecenie is
                    // null here.
                    aktualnieWybraneZlecenie.ZdesarializowanyWynikOstatniegoBilansowania = _wypelnioneStanyTowarow.Values.ToList();
                }

                // sprawdzStan may replace positions with ones spread over additional warehouses;
                // the new array replaces zawartoscDokumentu but not the published ZawDok.
                var wynikWeryfikacji = sprawdzStan(zawartoscDokumentu, _wypelnioneStanyTowarow);
                zawartoscDokumentu = wynikWeryfikacji.PrzeliczonePozycje.ToArray();

                if (wynikWeryfikacji.StanyOk)
                {
                    // Reservations are written whether or not the stock check passes; a shortage
                    // only sets the returned message and offers the Braki view.
                    rezerwuj(zleceniaDoRezerwacji);
                }
                else
                {
                    wynik = "Nie ma wszystkich surowców dla tego zlecenia";
                    if (argCzyPytac)
                    {
                        if (MyMsgBox.NieTak(" Nie ma wszystkich surowców dla tego zlecenia \n Czy wyświetlić bilans surowców ?"))
                        {
                            Braki();
                        }
                    }
                    rezerwuj(zleceniaDoRezerwacji);
                }
                logger.Trace("Koniec weryfikacji stanu");

                // Assigns deliveries only for a single order and only for products whose cached
                // state still shows Potrzeby above zero, grouped by the warehouse of each product.
                if (KonfigAplikacjiGlobalny.PobierzKonfig().CzyWybieracDostawyPodczasBilansowania && aktualnieWybraneZlecenie != null)
                {
                    logger.Trace("Start wybierania dostaw");
                    Session session = aktualnieWybraneZlecenie.Session;
                    Dictionary<int, List<int>> towaryNaMagazynach = new Dictionary<int, List<int>>();
                    foreach (var stan in _wypelnioneStanyTowarow.Values)
                    {
                        if (stan.Potrzeby > 0)
                        {
                            if (!towaryNaMagazynach.ContainsKey(stan.MagazynTowaru))
                            {
                                towaryNaMagazynach.Add(stan.MagazynTowaru, new List<int>());
                            }

                            towaryNaMagazynach[stan.MagazynTowaru].Add(stan.IdTowaruWSystemiMagazynowym);
                        }
                    }
                    foreach (var towaryNaMagazynie in towaryNaMagazynach)
                    {
                        int magazyn = towaryNaMagazynie.Key;
                        List<int> trescDokumentu = towaryNaMagazynie.Value;
                        // Deliveries with an empty or null KodDostawy are ignored.
                        var dostawy = Db.Mag.KonkretnyMagazyn.PobierzDostawyDlaTowarow(trescDokumentu.ToArray(), null, magazyn).Where(d => !string.IsNullOrEmpty(d.KodDostawy));
                        var grupyDostaw = dostawy.GroupBy(d => d.IdMagazynoweTowaru).Select(dostawyPogrupowane => new { IdMagazynoweTowaru = dostawyPogrupowane.Key, Dostawy = dostawyPogrupowane });
                        foreach (var towarDostawyPogrupowane in grupyDostaw)
                        {
                            int idMagazynoweTowaru = towarDostawyPogrupowane.IdMagazynoweTowaru;
                            // Oldest DataDostawy first, so the assignment follows
                            // first-in-first-out.
                            List<Dostawa> wszystkieDostawy = towarDostawyPogrupowane.Dostawy.OrderBy(d => d.DataDostawy).ToList();
                            // The outstanding need is taken from the first cached state with this
                            // warehouse product id; zero skips the product.
                            decimal ilosc = _wypelnioneStanyTowarow.Values.Where(s => s.IdTowaruWSystemiMagazynowym == idMagazynoweTowaru).Select(s => s.Potrzeby).FirstOrDefault();
                            if (ilosc > 0)
                            {
                                // Every order line of this product gets its own allocation of the
                                // full need, after its previous assignments are deleted.
                                List<TowarZlecenia> towarZlecenieLista = aktualnieWybraneZlecenie.Towary.Where(t => t.Towar.TowId == idMagazynoweTowaru).ToList();
                                foreach (TowarZlecenia towarZlecenia in towarZlecenieLista)
                                {
                                    if (towarZlecenia.DostawyDlaTowaru.Count > 0)
                                    {
                                        // The line's old assignments are deleted and saved before
                                        // the new ones are added.
                                        towarZlecenia.Session.Delete(towarZlecenia.DostawyDlaTowaru);
                                        towarZlecenia.Session.Save(towarZlecenia.DostawyDlaTowaru);
                                    }

                                    decimal iloscPozostalaDoWykorzytania = ilosc;
                                    var kolejnoscDoPrzypisania = 1;
                                    // Example: need 10 and deliveries with 4 (older) and 8 left
                                    // give assignments of 4 with KolejnoscDostawy 1 and 6 with
                                    // KolejnoscDostawy 2; further deliveries are not touched once
                                    // the remainder is zero.
                                    foreach (Dostawa dostawa in wszystkieDostawy)
                                    {
                                        if (iloscPozostalaDoWykorzytania <= 0)
                                        {
                                            break;
                                        }


                                        decimal iloscZDostawy = dostawa.IloscPozostala;
                                        if (iloscZDostawy > iloscPozostalaDoWykorzytania)
                                        {
                                            iloscZDostawy = iloscPozostalaDoWykorzytania;
                                        }

                                        DostawaDlaTowarZlecenia dostawaDlaTowaruZlecenia = new DostawaDlaTowarZlecenia(session);
                                        dostawaDlaTowaruZlecenia.Towar = towarZlecenia;
                                        towarZlecenia.DostawyDlaTowaru.Add(dostawaDlaTowaruZlecenia);
                                        dostawaDlaTowaruZlecenia.IloscZDostawy = iloscZDostawy;
                                        // The assignment's IloscPozostala starts equal to the
                                        // quantity taken from the delivery.
                                        dostawaDlaTowaruZlecenia.IloscPozostala = iloscZDostawy;
                                        dostawaDlaTowaruZlecenia.IdDostawy = dostawa.IdDostawy;
                                        dostawaDlaTowaruZlecenia.KodDostawy = dostawa.KodDostawy;
                                        dostawaDlaTowaruZlecenia.KolejnoscDostawy = kolejnoscDoPrzypisania;
                                        iloscPozostalaDoWykorzytania -= iloscZDostawy;
                                        kolejnoscDoPrzypisania++;
                                    }
                                    towarZlecenia.Save();
                                }
                            }
                        }
                    }
                    logger.Trace("Koniec wybierania dostaw");
                }
            }
            else
            {
                // No reservations here: either czyRez is off or the run is preliminary.
                if (czyWstepne)
                {

                    // A preliminary run always returns from this block after the stock check, so
                    // it saves and logs no order and runs no epilog; an empty string means every
                    // material is in stock.
                    var wynikWeryfikacji = sprawdzStan(zawartoscDokumentu, _wypelnioneStanyTowarow);
                    zawartoscDokumentu = wynikWeryfikacji.PrzeliczonePozycje.ToArray();

                    if (wynikWeryfikacji.StanyOk)
                    {
                        MyMsgBox.Wait();
                        return "";
                    }
                    else
                    {
                        MyMsgBox.Wait();
                        if (listaZlecen != null)
                        {
                            return " Nie ma wszystkich surowców dla zaznaczonyc zleceń";
                        }
                        else
                        {
                            return " Nie ma wszystkich surowców dla tego zlecenia";
                        }
                    }
                }
                // A real run without reservations: the check only sets the message and offers the
                // list.
                var wynikWeryf = sprawdzStan(zawartoscDokumentu, _wypelnioneStanyTowarow);
                zawartoscDokumentu = wynikWeryf.PrzeliczonePozycje.ToArray();
                if(wynikWeryf.StanyOk)
                {
                    // The notice that all materials are present appears only when
                    // konfig.komunikatSaWszystkieSurowce is set.
                    if (argCzyPytac && konfig.komunikatSaWszystkieSurowce)
                    {
                        if (MyMsgBox.TakNie((listaZlecen == null ? " Są wszystkie surowce dla tego zlecenia \n" : " Są wszystkie surowce dla tych zleceń \n") + " Czy wyświetlić listę ?"))
                        {
                            Braki();
                        }
                    }
                }
                else
                {
                    wynik = "Nie ma wszystkich surowców dla tego zlecenia";
                    if (argCzyPytac)
                    {
                        if (MyMsgBox.TakNie((listaZlecen == null ? " Nie ma wszystkich surowców dla tego zlecenia \n" : " Nie ma wszystkich surowców dla tych zleceń \n") + " Czy wyświetlić listę ?"))
                        {
                            Braki();
                        }
                    }
                }
            }

            // Clears the order's SkladnikiZlecenia collection before it is saved.
            if (aktualnieWybraneZlecenie != null)
            {
                aktualnieWybraneZlecenie.SkladnikiZlecenia.Clear();
            }

            // A single-order run: save, log the operation and run the epilog; a list run does the
            // same for each order below.
            if (aktualnieWybraneZlecenie != null && (listaZlecen == null || listaZlecen.Count < 1))
            {
                if (!czyWstepne)
                {
                    aktualnieWybraneZlecenie.Save();

                    var logSerwis = new LogowanieOperacjiSerwis();
                    // UtworzLog ties the entry to the order's Oid and type name in the order's
                    // session; Komentarz names the kind of run.
                    LogOperacji log = logSerwis.UtworzLog(aktualnieWybraneZlecenie.Oid, aktualnieWybraneZlecenie.GetType().FullName, aktualnieWybraneZlecenie.Session);
                    log.Komentarz = "Bilansowanie zlecenia";
                    log.Save();
                }
                else
                {
                    aktualnieWybraneZlecenie.Save();

                    var logSerwis = new LogowanieOperacjiSerwis();
                    LogOperacji log = logSerwis.UtworzLog(aktualnieWybraneZlecenie.Oid, aktualnieWybraneZlecenie.GetType().FullName, aktualnieWybraneZlecenie.Session);
                    log.Komentarz = "Bilansowanie wstępne zlecenia";
                    log.Save();
                }

                logger.Trace("Bilansowanie-Epilog Start");
                // The epilog runs only when Fabryka returns an instance, and it receives the saved
                // order.
                var obj = Fabryka.GetInstance<EpilogBilansowania>(false);
                if (obj != null)
                {
                    obj.Wykonaj(aktualnieWybraneZlecenie);
                }
                logger.Trace("Bilansowanie-Epilog Koniec");
            }
            else if (listaZlecen != null && listaZlecen.Count > 0)
            {
                // Each listed order is saved and logged as a real balancing, since a preliminary
                // list run has already returned.
                foreach (var zlecenie in listaZlecen)
                {
                    zlecenie.Save();

                    var logSerwis = new LogowanieOperacjiSerwis();
                    LogOperacji log = logSerwis.UtworzLog(zlecenie.Oid, zlecenie.GetType().FullName, zlecenie.Session);
                    log.Komentarz = "Bilansowanie zlecenia";
                    log.Save();

                    logger.Trace("Bilansowanie-Epilog Start");
                    var obj = Fabryka.GetInstance<EpilogBilansowania>(false);
                    if (obj != null)
                    {
                        obj.Wykonaj(zlecenie);
                    }
                    logger.Trace("Bilansowanie-Epilog Koniec");
                }
            }


            if (argCzyPytac)
            {
                MyMsgBox.Wait();
            }
            logger.Trace("Bilansowanie Koniec");
            return wynik;
        }


        /// <summary>
        /// Reloads the order, its components and production orders so the run starts from stored
        /// data. An unbalanced order is balanced; a balanced one is rebalanced only when allowed,
        /// after its reservations are removed; otherwise its stored quantities are used as they
        /// are. Returns an empty string on success or a failure message.
        /// </summary>
        string WykonajBilansowanieWlasciwe(bool argCzyPytac, bool czyZezwolonoNaBilansowanie, XpoZlecenia zlecenie, ref ZawDok[] zawartoscDokumentu, ref ArrayList pelnaListSkladnikow)
        {
            zlecenie.Reload();
            zlecenie.Skladniki.Reload();
            zlecenie.ZlecProd.Reload();

            logger.Trace($"Start bilansu skladnikow");
            if (!zlecenie.StatB)
            {
                if (!bilansSkladnikow(argCzyPytac, zlecenie))
                {
                    return "Nie udało się zbilansować zlecenia " + zlecenie.Numer.Trim();
                }
            }
            else if (czyZezwolonoNaBilansowanie)
            {
                MyMsgBox.Wait("Usuwam rezerwację ze zlecenia");
                zlecenie.DelRezerw();
                MyMsgBox.Wait();
                if (!bilansSkladnikow(argCzyPytac, zlecenie))
                {
                    return "Nie udało się zbilansować zlecenia " + zlecenie.Numer.Trim();
                }
            }
            logger.Trace($"Koniec bilansu skladnikow");
            // Runs for every order after the balancing branch, whether or not it was rebalanced.
            zlecenie.GetSklad();
            zlecenie.SetStatZ(true);


            // Materials only, less what is already reserved and issued; all component types are
            // then appended to pelnaListSkladnikow for the stock states.
            zawartoscDokumentu = makeList("M", zlecenie.Skladniki.Cast<XpoZleceniaSkladniki>(), true);
            fillList(ref pelnaListSkladnikow, string.Empty, zlecenie.Skladniki.Cast<XpoZleceniaSkladniki>(), true, 0, true);

            zlecenie.SkladnikiZlecenia.Clear();
            return "";
        }

        /// <summary>
        /// Rebalances the subtree of one production order: its component's children are balanced
        /// for the quantity still unreserved, production orders of the whole order are regenerated,
        /// and stock and reservations are worked out for the production order and all its
        /// sub-orders. It takes no database lock, writes no operation log and keeps the existing
        /// stock cache.
        /// </summary>
        public string RebilansujZlecenieProdukcyjne(XpoZleceniaProdukcyjne zlecenieProdukcyjne, bool argCzyPytac)
        {
            string wynik = "";

            aktualnieWybraneZlecenie = zlecenieProdukcyjne.Zlecenie;
            if (aktualnieWybraneZlecenie == null)
            {
                if (listaZlecen == null || listaZlecen.Count == 0)
                {
                    if (argCzyPytac)
                    {
                        MyMsgBox.Mess("Nie wybrano żadnych zleceń do zbilansowania");
                    }
                    return "Nie wybrano żadnych zleceń do zbilansowania";
                }
            }


            // Always a real run here, so the confirmation text names the production order.
            czyWstepne = false;

            if (argCzyPytac)
            {
                if (!MyMsgBox.TakNie(czyWstepne ? "Czy wykonać wstępne bilansowanie zleceń ?" : "Czy wykonać bilansowanie zlecenia " + zlecenieProdukcyjne.PelnyNumer + " ?"))
                {
                    return "Nie wykonano bilansowania";
                }
            }
            // The same fresh run-wide accumulators as in bilans.
            listaSklad = new ArrayList();
            listaSur = new ArrayList();
            listaStanowPolproduktow = new ArrayList();
            collZlecProd = new XPEmptyCollection(_sesja, typeof(XpoZleceniaProdukcyjne));
            Db.Mag.FillMagazyny();
            listaRezProd = new ArrayList();
            ArrayList alBrakiSklTows = new ArrayList();
            ZawDok[] zawartoscDokumentu = null;


            if (zlecenieProdukcyjne != null && zlecenieProdukcyjne.Skladnik != null)
            {
                // The quantity is the component's need less what is already reserved: IlPotrzeb 10
                // with IlRezerw 4 balances the children for 6. Children are reserved only when the
                // component product's department has none of CzyKooperacja, CzyMagazynAlrizo and
                // CzyZmienneMagazyny; that department must be set.
                bilansSubSkladnikow(zlecenieProdukcyjne.Skladnik.Skladniki, _wypelnioneStanyTowarow, zlecenieProdukcyjne.Skladnik.IlPotrzeb - zlecenieProdukcyjne.Skladnik.IlRezerw, !zlecenieProdukcyjne.Skladnik.Towar.Wydzial.CzyKooperacja && !zlecenieProdukcyjne.Skladnik.Towar.Wydzial.CzyMagazynAlrizo && !zlecenieProdukcyjne.Skladnik.Towar.Wydzial.CzyZmienneMagazyny, zlecenieProdukcyjne.Skladnik);
                PrzegenerujZleceniaProdukcyjne(aktualnieWybraneZlecenie); 
                // Materials are gathered from every level below the component, not descending into
                // semi-products whose production order has an Agregujace order.
                IEnumerable<XpoZleceniaSkladniki> wszystkieSkladnikiNaKolejnychPoziomach = PobierzPelnaListeMaterialowDlaZleceniaZeWszystkichPoziomow(zlecenieProdukcyjne);
                zawartoscDokumentu = makeList("M", wszystkieSkladnikiNaKolejnychPoziomach, true);
                fillList(ref alBrakiSklTows, string.Empty, wszystkieSkladnikiNaKolejnychPoziomach, true, 0, true);
            }
            else
            {
                if (argCzyPytac)
                {
                    MyMsgBox.Mess("Nie wskazano zlecenia do bilansowania");
                    MyMsgBox.Wait();
                }
                return "Nie wskazano zlecenia do bilansowania";
            }

            ZawDok = zawartoscDokumentu;

            List<ZawDok> alBrakiSklTowsTmp = new List<ZawDok>();
            alBrakiSklTowsTmp.AddRange(alBrakiSklTows.Cast<ZawDok>());
            // States are added only for products missing from the cache.
            WypelnijStanyMagazynow(alBrakiSklTowsTmp);

            List<XpoZleceniaProdukcyjne> zlecenieProdukcyjneWszystkiePoziomy = new List<XpoZleceniaProdukcyjne>();
            zlecenieProdukcyjneWszystkiePoziomy.Add(zlecenieProdukcyjne);
            // The production order and every sub-order from ZnajdzPodzlecenia are reserved
            // together.
            zlecenieProdukcyjneWszystkiePoziomy.AddRange(ZleceniaProdukcyjneSerwis.ZnajdzPodzlecenia(zlecenieProdukcyjne));


            //Jeśli chcemy rezerwować
            if (czyRez && !czyWstepne)
            {
                var wynikWeryfikacji = sprawdzStan(zawartoscDokumentu, _wypelnioneStanyTowarow);
                zawartoscDokumentu = wynikWeryfikacji.PrzeliczonePozycje.ToArray();
                if(wynikWeryfikacji.StanyOk)
                {
                    WykonajRezerwacjeDlaZlecenProdukcyjnych(zlecenieProdukcyjneWszystkiePoziomy, czyWstepne);
                }
                else
                {
                    wynik = "Nie ma wszystkich surowców dla tego zlecenia";
                    if (argCzyPytac)
                    {
                        if (MyMsgBox.NieTak(" Nie ma wszystkich surowców dla tego zlecenia \n Czy wyświetlić bilans surowców ?"))
                        {
                            Braki();
                        }
                    }
                    // As in bilans, reservations are written even when the check fails.
                    WykonajRezerwacjeDlaZlecenProdukcyjnych(zlecenieProdukcyjneWszystkiePoziomy, czyWstepne);
                }
            }

            // Both the production order and its parent order are saved here.
            zlecenieProdukcyjne.Save();
            aktualnieWybraneZlecenie.Save();
            if (argCzyPytac)
            {
                MyMsgBox.Wait();
            }

            return wynik;

        }

        /// <summary>
        /// Positions of the last run's material needs; bilans and RebilansujZlecenieProdukcyjne set
        /// it before their stock checks.
        /// </summary>
        public ZawDok[] ZawDok
        {
            get;
            set;
        }

        // Kasuje uczynione zmiany W zleceniu
        void RestoreZlec(XpoZlecenia zlecenie)
        {
            // Only orders without StatB are restored: every component loses its production order
            // and has IlPotrzeb and IlProd set to zero. Balanced orders are left untouched.
            if (zlecenie != null)
            {
                if (!zlecenie.StatB)
                {
                    // Iterates a copied list, so deleting production orders and saving components
                    // does not act on the collection being enumerated.
                    List<XpoZleceniaSkladniki> lista = new List<XpoZleceniaSkladniki>();
                    foreach (XpoZleceniaSkladniki sklad in zlecenie.Skladniki)
                    {
                        lista.Add(sklad);
                    }
                    foreach (XpoZleceniaSkladniki sklad in lista)
                    {
                        if (sklad.Zlecprod != null)
                        {
                            sklad.Zlecprod.Delete();
                            sklad.Zlecprod = null;
                        }
                        sklad.IlPotrzeb = 0;
                        sklad.IlProd = 0;
                        sklad.Save();
                    }
                }
            }
            else if (listaZlecen != null)
            {
                foreach (XpoZlecenia item in listaZlecen)
                {
                    if (!item.StatB)
                    {
                        List<XpoZleceniaSkladniki> lista = new List<XpoZleceniaSkladniki>();
                        foreach (XpoZleceniaSkladniki sklad in item.Skladniki)
                        {
                            lista.Add(sklad);
                        }
                        foreach (XpoZleceniaSkladniki sklad in lista)
                        {
                            if (sklad.Zlecprod != null)
                            {
                                sklad.Zlecprod.Delete();
                                sklad.Zlecprod = null;
                            }
                            sklad.IlPotrzeb = 0;
                            sklad.IlProd = 0;
                            sklad.Save();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Brings production orders in line with the balanced components. A semi-product component
        /// with IlProd above zero gets a new or updated production order carrying IlProdPlan,
        /// IlProd, IlWymagana and Numer 0; a new one is made only if
        /// CzyGenerowacZlecenieDlaSkladnika is set. Any other component loses its production order.
        /// In a preliminary run the orders only go to collZlecProd and nothing is saved.
        /// </summary>
        void PrzegenerujZleceniaProdukcyjne(XpoZlecenia zlecenie)
        {
            foreach (XpoZleceniaSkladniki zlecenieSkladnik in zlecenie.Skladniki)
            {
                if (zlecenieSkladnik.Towar != null && zlecenieSkladnik.Towar.TypSkladnika == "P" && !zlecenieSkladnik.IsDeleted && zlecenieSkladnik.IlProd > 0)
                {
                    if (zlecenieSkladnik.Zlecprod == null)
                    {
                        if (zlecenieSkladnik.CzyGenerowacZlecenieDlaSkladnika)
                        {
                            if (czyWstepne)
                            {
                                // Preliminary: the new production order is not linked to the
                                // component, so RestoreZlec finds nothing to delete for it.
                                XpoZleceniaProdukcyjne zlecProd = new XpoZleceniaProdukcyjne(zlecenie.Session);
                                zlecProd.Zlecenie = zlecenie;
                                zlecProd.Skladnik = zlecenieSkladnik;
                                zlecProd.IloscPlan = zlecenieSkladnik.IlProdPlan;
                                zlecProd.Ilosc = zlecenieSkladnik.IlProd;
                                zlecProd.IloscWymagana = zlecenieSkladnik.IlWymagana;
                                zlecProd.Numer = 0;
                                collZlecProd.Add(zlecProd);
                            }
                            else
                            {
                                // Real run: linked both ways, saved and added to the order's
                                // ZlecProd.
                                zlecenieSkladnik.Zlecprod = new XpoZleceniaProdukcyjne(zlecenie.Session);
                                zlecenieSkladnik.Zlecprod.Skladnik = zlecenieSkladnik;
                                zlecenieSkladnik.Zlecprod.Zlecenie = zlecenie;
                                zlecenieSkladnik.Zlecprod.IloscPlan = zlecenieSkladnik.IlProdPlan;
                                zlecenieSkladnik.Zlecprod.Ilosc = zlecenieSkladnik.IlProd;
                                zlecenieSkladnik.Zlecprod.IloscWymagana = zlecenieSkladnik.IlWymagana;
                                zlecenieSkladnik.Zlecprod.Numer = 0;
                                zlecenieSkladnik.Zlecprod.Save();

                                zlecenieSkladnik.zlecenie.ZlecProd.Add(zlecenieSkladnik.Zlecprod);
                            }
                        }
                    }
                    else
                    {
                        if (czyWstepne)
                        {
                            // An existing production order is updated in place; in a preliminary
                            // run the change is not saved.
                            var zlecProd = zlecenieSkladnik.Zlecprod;
                            zlecProd.Zlecenie = zlecenie;
                            zlecProd.Skladnik = zlecenieSkladnik;
                            zlecProd.IloscPlan = zlecenieSkladnik.IlProdPlan;
                            zlecProd.Ilosc = zlecenieSkladnik.IlProd;
                            zlecProd.IloscWymagana = zlecenieSkladnik.IlWymagana;
                            zlecProd.Numer = 0;
                            collZlecProd.Add(zlecProd);
                        }
                        else
                        {
                            zlecenieSkladnik.Zlecprod.Zlecenie = zlecenie;
                            zlecenieSkladnik.Zlecprod.Skladnik = zlecenieSkladnik;
                            zlecenieSkladnik.Zlecprod.IloscPlan = zlecenieSkladnik.IlProdPlan;
                            zlecenieSkladnik.Zlecprod.Ilosc = zlecenieSkladnik.IlProd;
                            zlecenieSkladnik.Zlecprod.IloscWymagana = zlecenieSkladnik.IlWymagana;
                            zlecenieSkladnik.Zlecprod.Numer = 0;
                            zlecenieSkladnik.Zlecprod.Save();
                        }
                    }
                }
                else
                {
                    if (zlecenieSkladnik.Zlecprod != null)
                    {
                        // The link to the component is cleared before Delete, and Save persists
                        // the deletion.
                        zlecenieSkladnik.Zlecprod.Skladnik = null;
                        zlecenieSkladnik.Zlecprod.Delete();
                        zlecenieSkladnik.Zlecprod.Save();
                        zlecenieSkladnik.Zlecprod = null;
                    }
                }
                if (!czyWstepne)
                {
                    zlecenieSkladnik.Save();
                }
            }
        }

        /// <summary>
        /// Counts other reservations against stock.
        /// </summary>
        public static bool CheckStan(ZawDok[] pozycje, Dictionary<int, StanSkladnikaRozszerzony> stanyMagazynowePozycji)
        {
            return CheckStan(pozycje, stanyMagazynowePozycji, false);
        }

        /// <summary>
        /// The plain CheckStan result stands unless additional warehouses are allowed; then
        /// StanySerwis.RozbijBrakiNaDodatkoweMagazyny decides the result and supplies recalculated
        /// positions.
        /// </summary>
        private WynikWeryfikacjiStanow sprawdzStan(ZawDok[] pozycje, Dictionary<int, StanSkladnikaRozszerzony> stanyMagazynowePozycji)
        {
            var wynik = new WynikWeryfikacjiStanow();
            wynik.PrzeliczonePozycje = pozycje.ToList();
            wynik.StanyOk = CheckStan(pozycje, stanyMagazynowePozycji, false);

            if (KonfigAplikacjiGlobalny.PobierzKonfig().CzyUmozliwiacPobieranieStanowZDodatkowychMagazynow)
            {
                var wynikWeryfikacji = StanySerwis.RozbijBrakiNaDodatkoweMagazyny(pozycje.Select(z => new ZawDokumentu(z)).ToList(), this.WypelnioneStanyTowarow);
                wynik.StanyOk = wynikWeryfikacji.StanPoprawny;
                wynik.PrzeliczonePozycje = wynikWeryfikacji.PrzeliczonePozycjeDokumentow.Select(z => new ZawDok(z)).ToList();
            }

            return wynik;
        }

        /// <summary>
        /// Returns false when any position, after the order's own reservation, needs more than is
        /// free on its warehouse, or when a cached material state already shows Braki. Missing
        /// states are calculated and added to the caller's dictionary. With czyPomijacRezerwacje
        /// the bare stock is compared with the full quantity.
        /// </summary>
        public static bool CheckStan(ZawDok[] pozycje, Dictionary<int, StanSkladnikaRozszerzony> stanyMagazynowePozycji, bool czyPomijacRezerwacje)
        {
            logger.Trace(string.Format("CheckStan Start : {0}", string.Concat(pozycje.Select(p => p.ToString()))));
            bool czyStanyOk = true; //wynik do zwrócenia, narazie założenie że OK
            var magKlMbMagazyn = Param.GetMagId(RodzajMagazynu.Klient); //lista magazynow klienta
            var magMbMagazyn = Param.GetMagId(RodzajMagazynu.Surowce); //magazyn surowców

            // A null dictionary becomes a local one, so the states calculated here are not
            // returned to the caller.
            if (stanyMagazynowePozycji == null)
            {
                stanyMagazynowePozycji = new Dictionary<int, StanSkladnikaRozszerzony>();
            }

            else
            {
                // Any cached material state with Braki above zero makes the result false even if
                // every position passes below.
                foreach (var pozycja in stanyMagazynowePozycji)
                {
                    if (pozycja.Value.Typ.Equals("M") && pozycja.Value.Braki > 0)
                    {
                        czyStanyOk = false; //brak surowca
                    }
                }
            }

            //Zbieramy magazyny dla których przeprowadzamy badanie
            var magazyny = KonfigAplikacjiGlobalny.PobierzKonfig().ZwrocMagazynyBilansu();
            // Warehouses checked: the configured balance warehouses, each position's own
            // warehouse, and the client and raw-material warehouses.
            foreach (var poz in pozycje) //lista nr magazynów dla ktorych zostanie wyliczony stan
            {
                if (!magazyny.Contains(poz.IdMagazynu)) magazyny.Add(poz.IdMagazynu);
            }
            if (!magazyny.Contains(magKlMbMagazyn)) magazyny.Add(magKlMbMagazyn);
            if (!magazyny.Contains(magMbMagazyn)) magazyny.Add(magMbMagazyn);

            var listaPozycji = new List<ZawDok>();

            foreach (var towar in pozycje)
            {
                if (!stanyMagazynowePozycji.ContainsKey(towar.TowId))
                {
                    listaPozycji.Add(towar);
                }
            }
            if (listaPozycji.Count > 0)
            {
                var magazynyDlaKazdegoTowaru = StanySerwis.WyliczStanyDlaZawartosciDokumentu(listaPozycji, magazyny);
                foreach (var item in magazynyDlaKazdegoTowaru)
                {
                    // Dictionary.Add throws ArgumentException if the service returns an id that is
                    // already a key.
                    stanyMagazynowePozycji.Add(item.IdTowaruWSystemiMagazynowym, item);
                }
            }

            //czy dla kazdej pozycji jest stan na zdefiniowanym magazynie produkcyjnym lub magazynie klienta
            foreach (var towar in pozycje)
            {
                int magId;

                //skip uslugi
                if (towar.Rodzaj == RodzajTowaru.Usluga)
                {
                    // Positions of RodzajTowaru.Usluga never fail the check.
                    continue;
                }

                // Default warehouse: raw materials for semi-products, the client warehouse for
                // everything else; a position's own IdMagazynu above zero takes precedence.
                if (towar.Typ == "P")
                {
                    magId = magMbMagazyn;
                }
                else
                {
                    magId = magKlMbMagazyn;
                }
                if (towar.IdMagazynu > 0)
                {
                    magId = towar.IdMagazynu;
                }

                // A warehouse missing from the state counts as stock 0 and reservations 0.
                decimal aktualnyStanWMagazynie = stanyMagazynowePozycji[towar.TowId].StanyNaMagazynach.Where(s => s.IdMagazynu == magId).FirstOrDefault()?.Stan ?? 0;
                decimal rezerwacje = stanyMagazynowePozycji[towar.TowId].RezerwacjeNaMagazynach.Where(s => s.IdMagazynu == magId).FirstOrDefault()?.Rezerwacja ?? 0;

                //czy wymagac rezerwacji
                if (czyPomijacRezerwacje)
                {
                    //jakis stan jest potrzebny dla tej pozycji A pozadany stan jest mniejszy niz stan magazynowy
                    if ((towar.Ilosc > 0) && (towar.Ilosc > aktualnyStanWMagazynie))
                    {
                        // The first shortage ends the loop; later positions are not examined.
                        czyStanyOk = false;
                        break;
                    }
                }
                else
                {
                    // Only the part not yet reserved by this order is compared with stock less all
                    // reservations. Example: Ilosc 10, Rezerwacja 3, stock 12, reservations 6: 7 >
                    // 6, so the check fails; with reservations 5 it passes.
                    if (towar.Ilosc - towar.Rezerwacja > 0 && towar.Ilosc - towar.Rezerwacja > aktualnyStanWMagazynie - rezerwacje)
                    {
                        czyStanyOk = false;
                        break;
                    }
                }
            }

            logger.Trace("CheckStan Koniec");
            return czyStanyOk;
        }

        /// <summary>
        /// Fills _wypelnioneStanyTowarow for products of towary not yet cached, over the same
        /// warehouse set as CheckStan except that the configured warehouses come from listaMag.
        /// </summary>
        void WypelnijStanyMagazynow(List<ZawDok> towary)
        {
            var magKlMbMagazyn = Param.GetMagId(RodzajMagazynu.Klient);
            var magMbMagazyn = Param.GetMagId(RodzajMagazynu.Surowce);

            //Zbieramy magazyny dla którychprzeprowadzamy badanie
            var magazyny = new List<int>();
            // Example: "3,5,x" gives warehouses 3 and 5.
            var magList = listaMag.Split(',');
            foreach (var item in magList)
            {
                int magId = 0;
                if (int.TryParse(item, out magId))
                {
                    magazyny.Add(magId);
                }
            }

            foreach (var poz in towary) //lista nr magazynów dla ktorych zostanie wyliczony stan
            {
                if (!magazyny.Contains(poz.IdMagazynu)) magazyny.Add(poz.IdMagazynu);
            }
            if (!magazyny.Contains(magKlMbMagazyn)) magazyny.Add(magKlMbMagazyn);
            if (!magazyny.Contains(magMbMagazyn)) magazyny.Add(magMbMagazyn);

            var listaPozycji = new List<ZawDok>();

            foreach (var towar in towary)
            {
                if (!_wypelnioneStanyTowarow.ContainsKey(towar.TowId))
                {
                    listaPozycji.Add(towar);
                }
            }

            if (listaPozycji.Count > 0)
            {
                var magazynyDlaKazdegoTowaru = StanySerwis.WyliczStanyDlaZawartosciDokumentu(listaPozycji, magazyny);

                foreach (var item in magazynyDlaKazdegoTowaru)
                {
                    _wypelnioneStanyTowarow.Add(item.IdTowaruWSystemiMagazynowym, item);
                }
            }
        }

        /// <summary>
        /// Writes reservations for every production order of the given orders that passes the
        /// filter below; returns false for a preliminary run, an empty array or an exception.
        /// </summary>
        bool rezerwuj(XpoZlecenia[] zleceniaDoRezerwacji)
        {
            if (czyWstepne || zleceniaDoRezerwacji.Length < 1)
            {
                return false;
            }


            bool sukces = true;
            try
            {
                logger.Trace("Wystawianie rezerwacji - start");
                foreach (var zlecenie in zleceniaDoRezerwacji)
                {
                    foreach (XpoZleceniaProdukcyjne zlecProd in zlecenie.ZlecProd)
                    {
                        // Orders for the client or for shipping, orders without a product, and
                        // products from cooperation, variable-warehouse or Alrizo-warehouse
                        // departments get no reservations. Produkt.Wydzial must be set.
                        if (!zlecProd.ZlecenieKl && !zlecProd.ZlecenieWysylki && zlecProd.Produkt != null && !zlecProd.Produkt.Wydzial.CzyZmienneMagazyny && !zlecProd.Produkt.Wydzial.CzyKooperacja && !zlecProd.Produkt.Wydzial.CzyMagazynAlrizo)
                        {
                            var sklad = zlecProd.GetCollSklad();
                            // Stock reservations use MakeList over GetCollSklad, where
                            // semi-products take IlDoRezerwacji when positive; the plus
                            // reservation for materials subtracts what is already reserved. Each
                            // kind is written only while its document type is enabled.
                            if (Param.GetCzyWystawiac(TypDokumentu.RezerwacjeMa))
                            {
                                PutRez("P", zlecProd, false, MakeList("P", sklad));
                                PutRez("M", zlecProd, false, MakeList("M", sklad));
                            }
                            if (Param.GetCzyWystawiac(TypDokumentu.RezerwacjePz))
                            {
                                PutRez("M", zlecProd, true, MakeList("M", sklad.Cast<XpoZleceniaSkladniki>(), true, 0, true));
                            }
                        }
                    }
                    // the supply state once its reservations are written (balancing set it before them)
                    zlecenie.SetStatZ(true);
                }
                logger.Trace("Wystawianie rezerwacji - koniec");
            }
            catch (Exception e)
            {
                // The first exception stops the loop; it is logged and shown in a dialog that
                // refers the user to 'Raport błędu'.
                logger.Error($"Wystawianie rezerwacji błąd : {e.ToString()}");
                MyMsgBox.Wait();
                MyMsgBox.Uwaga("Nie mogę wykonać rezerwacji tego zlecenia.\r\nPo więcej szczegółów sprawdź 'Raport błędu'", e.Message + "\r\n\r\n" + e.StackTrace);
                sukces = false;
            }
            return sukces;
        }

        /// <summary>
        /// The same reservation rules as rezerwuj for a given list of production orders, without
        /// SetStatZ or logging.
        /// </summary>
        private static bool WykonajRezerwacjeDlaZlecenProdukcyjnych(IList<XpoZleceniaProdukcyjne> zleceniaProdukcyjne, bool czyWstepne)
        {
            if (czyWstepne)
            {
                return false;
            }

            bool sukces = true;
            try
            {
                foreach (var zlecProd in zleceniaProdukcyjne)
                {
                    if (!zlecProd.ZlecenieKl && !zlecProd.ZlecenieWysylki && zlecProd.Produkt != null && !zlecProd.Produkt.Wydzial.CzyZmienneMagazyny && !zlecProd.Produkt.Wydzial.CzyKooperacja && !zlecProd.Produkt.Wydzial.CzyMagazynAlrizo)
                    {
                        var sklad = zlecProd.GetCollSklad();
                        if (Param.GetCzyWystawiac(TypDokumentu.RezerwacjeMa))
                        {
                            PutRez("P", zlecProd, false, MakeList("P", sklad));
                            PutRez("M", zlecProd, false, MakeList("M", sklad));
                        }
                        if (Param.GetCzyWystawiac(TypDokumentu.RezerwacjePz))
                        {
                            PutRez("M", zlecProd, true, MakeList("M", sklad.Cast<XpoZleceniaSkladniki>(), true, 0, true));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MyMsgBox.Wait();
                MyMsgBox.Uwaga("Nie mogę wykonać rezerwacji tego zlecenia", e.ToString());
                sukces = false;
            }
            return sukces;
        }

        /// <summary>
        /// Balances one order: removes its reservations, recomputes every level-0 component, lets
        /// the recursion decide lower levels, claims on other orders, regenerates production orders
        /// and, in a real run, marks the order balanced. Returns false only when rezZlec fails,
        /// leaving StatB unchanged.
        /// </summary>
        bool bilansSkladnikow(bool argCzyPytac, XpoZlecenia zlecenie)
        {
            // A Bezskladnikow order treats its level-0 components as direct children of the main
            // product.
            var czyNieMaSkladnikow = zlecenie.SposobRealizacji == SposobRealizacjiEnum.Bezskladnikow;
            zlecenie.ClearRez();               //pozbywamy się rezerwacji
            // Level-0 components in Oid order; the order matters because the run-wide lists give
            // stock to earlier components first.
            XPCollection collSklad = new XPCollection(zlecenie.Session, typeof(XpoZleceniaSkladniki), new GroupOperator(new BinaryOperator("zlecenie", zlecenie), new BinaryOperator("Poziom", 0)), new SortProperty("Oid", SortingDirection.Ascending)); //pobieramy wszystkie pozycje skladników zlecenia
            if (!czyNieMaSkladnikow)
            {
                foreach (XpoZleceniaSkladniki skladnik in collSklad)
                {
                    // Example: 2 per unit for an order of 50 gives IlPotrzeb 100.
                    skladnik.IlPotrzeb = skladnik.Ilosc * zlecenie.Ilosc;
                    if (skladnik.Towar.TypSkladnika == "P" && skladnik.Towar.Wydzial != null)
                    {
                        // A top-level semi-product is produced in full without a stock check; only
                        // its children go through the stock split, reserved when its department
                        // has none of CzyKooperacja, CzyMagazynAlrizo and CzyZmienneMagazyny.
                        skladnik.IlProd = skladnik.IlPotrzeb;
                        bilansSubSkladnikow(skladnik.Skladniki, _wypelnioneStanyTowarow, skladnik.IlPotrzeb, !skladnik.Towar.Wydzial.CzyKooperacja && !skladnik.Towar.Wydzial.CzyMagazynAlrizo && !skladnik.Towar.Wydzial.CzyZmienneMagazyny, skladnik);
                    }
                    if (!czyWstepne)
                    {
                        skladnik.Save();
                    }
                }
            }
            else
            {
                // Reservation of these components depends on the main product's department, which
                // must be set; with no parent component the quantity is never zeroed.
                bilansSubSkladnikow(collSklad, _wypelnioneStanyTowarow, zlecenie.Ilosc, !zlecenie.ProduktGlowny.Wydzial.CzyKooperacja && !zlecenie.ProduktGlowny.Wydzial.CzyMagazynAlrizo && ! zlecenie.ProduktGlowny.Wydzial.CzyZmienneMagazyny, null);
            }


            // In a real run a failed claim stops the balancing before production orders are
            // regenerated.
            if (!czyWstepne && !rezZlec(argCzyPytac)) //Rezerwacja na polprodukty z innych zleceń
            {
                return false;
            }

            logger.Trace("Start - generowanie zlecen produkcyjnych");
            PrzegenerujZleceniaProdukcyjne(zlecenie);
            logger.Trace("Koniec - generowanie zlecen produkcyjnych");

            if (!czyWstepne)
            {
                // StatB is what later runs read as already balanced and what RestoreZlec leaves
                // alone.
                zlecenie.StatB = true;
                zlecenie.Save();
            }
            return true;
        }

        /// <summary>
        /// Recursive core. For each component of the collection it sets IlPotrzeb from the parent
        /// quantity and, for semi-products with a department, splits the need between stock,
        /// surplus planned earlier, other orders and production, then recurses into the component's
        /// own children with the quantity to be produced.
        /// </summary>
        void bilansSubSkladnikow(XPCollection argCollSklad, Dictionary<int, StanSkladnikaRozszerzony> stanyTowarow, decimal argParentIl, bool argCzyRezerwSklad, XpoZleceniaSkladniki skladnikRodzic)
        {
            // A parent that does not generate a production order passes zero to its children, so
            // their needs become zero.
            if (skladnikRodzic != null && !skladnikRodzic.CzyGenerowacZlecenieDlaSkladnika)
            {
                argParentIl = 0;
            }

            // States are fetched once for products not yet cached, passing the first component's
            // GetParentZlecProd result; the collection is non-empty whenever this list is.
            List<XpoTowView> listaTowarow = argCollSklad.Cast<XpoZleceniaSkladniki>().Where(s => !stanyTowarow.Keys.Contains(s.Towar.TowId)).Select(s => s.Towar.TowarWidok).ToList();
            if (listaTowarow.Count > 0)
            {
                var pierwszyZlecprod = argCollSklad.Cast<XpoZleceniaSkladniki>().FirstOrDefault().GetParentZlecProd();
                var magazyny = StanySerwis.PobierzMagazyny();
                IList<StanSkladnikaRozszerzony> stanyTowarowDlaTowarow = StanySerwis.WyliczStanyDlaTowarow(listaTowarow, magazyny, pierwszyZlecprod);

                foreach (var item in stanyTowarowDlaTowarow)
                {
                    stanyTowarow.Add(item.IdTowaruWSystemiMagazynowym, item);
                }
            }

            foreach (XpoZleceniaSkladniki skladnik in argCollSklad)
            {
                // Example: parent quantity 6 and 2.5 per unit give 15; materials stop here with
                // IlProd 0.
                skladnik.IlPotrzeb = argParentIl * skladnik.Ilosc;
                skladnik.IlProd = 0;
                // Reservable only when the caller allows reservation and the need is positive.
                skladnik.IlDoRezerwacji = argCzyRezerwSklad && skladnik.IlPotrzeb > 0 ? skladnik.IlPotrzeb : 0;

                if (skladnik.Towar.TypSkladnika == "P" && skladnik.Towar.Wydzial != null)
                {
                    // Reservation also needs the component's own flag and czyPelenBilans; a
                    // component whose production order has an Agregujace order is never reserved.
                    bool czyRezerwowac = argCzyRezerwSklad && skladnik.CzyWykonywacRezerwacjeDlaSkladnika && czyPelenBilans;
                    if (skladnik.Zlecprod?.Agregujace != null)
                    {
                        czyRezerwowac = false;
                    }

                    if (czyRezerwowac)        //trzeba rezerwować polpprodukty
                    {
                        skladnik.IlProd = skladnik.IlPotrzeb;
                        skladnik.IlWymagana = skladnik.IlPotrzeb;
                        decimal stanMagazynowyTowarow = 0;

                        if (czyBilansStany)
                        {
                            int magId = ZleceniaSerwis.PobierzMagazynDlaTowaru(skladnik);
                            if (magId <= 0)
                            {
                                //jeżeli brak magazynu w pozycji dokumentu to zakładamy że SUROWCE
                                magId = Param.GetMagId(RodzajMagazynu.Surowce);
                            }

                            decimal aktualnyStanWMagazynie = stanyTowarow[skladnik.Towar.TowId].StanyNaMagazynach.Where(s => s.IdMagazynu == magId).FirstOrDefault()?.Stan ?? 0;
                            decimal rezerwacje = stanyTowarow[skladnik.Towar.TowId].RezerwacjeNaMagazynach.Where(s => s.IdMagazynu == magId).FirstOrDefault()?.Rezerwacja ?? 0;

                            // Free stock is stock less all reservations on the component's
                            // warehouse, never below zero; without czyBilansStany it stays 0.
                            stanMagazynowyTowarow = Math.Max(aktualnyStanWMagazynie - rezerwacje, 0);
                        }


                        decimal ilZrez;            //zarezerwowano z magazynu
                        // ilZrez is what earlier components of this run already took from stock
                        // for the same product; ilRezWPro is what they already claimed from other
                        // orders.
                        ilZrez = getIloscInList(listaSklad, skladnik);
                        decimal ilRezWPro = getIlRezProd(skladnik);

                        XpoTowary towar = skladnik.Towar;
                        //minimalny stan magazynowy na polproduktach
                        decimal iMin = czyBilansStanMin && czyBilansStany ? towar.StanMin : 0;

                        //Ewidencyjna wielkość partii
                        decimal partiaEywInMag = czyBilansEuwp ? towar.WielkoscPartii : 0;

                        //ilość w innych zleceniach magazynowego
                        decimal ilSzmr = getIlSzmr(towar);

                        //Ilości półproduktów wyprodukowanych w ramach innego zlecenia produkcyjnego
                        decimal iPol = getIlProdProd(skladnik);

                        //ile jest dostepne "fizycznie"
                        decimal dostepnaIloscMagazynowa = stanMagazynowyTowarow + ilSzmr + iPol - ilZrez - ilRezWPro;
                        // The total from all sources after earlier takings, floored at zero; the
                        // branches below compare the need with parts of it.
                        dostepnaIloscMagazynowa = dostepnaIloscMagazynowa > 0 ? dostepnaIloscMagazynowa : 0;

                        // Children are reserved only when this semi-product's department is not
                        // cooperation, variable warehouses or Alrizo warehouse.
                        bool czySkladnikMaSkladniki = !skladnik.Towar.Wydzial.CzyKooperacja && !skladnik.Towar.Wydzial.CzyMagazynAlrizo && !skladnik.Towar.Wydzial.CzyZmienneMagazyny;
                        // Branch 1: stock plus surplus planned earlier covers the need, so the
                        // full need is reserved from stock and nothing is produced apart from a
                        // minimum-stock top-up.
                        if (skladnik.IlPotrzeb <= stanMagazynowyTowarow + iPol - ilZrez)     //ilość dostępna w magazynie + wyprodukowanych polproduktów w ramach innego zlecenia produkcyjnego >= ilości potrzebnych skladników
                        {
                            skladnik.IlProd = 0;
                            skladnik.IlProdPlan = 0;
                            skladnik.IlWymagana = 0;
                            skladnik.IlDoRezerwacji = skladnik.IlPotrzeb;
                            addToList(ref listaSklad, skladnik, skladnik.IlPotrzeb);                                                                     //do rezerwacji z magazynu

                            //jeśli pozostanie stan na polproduktach pozniejszy niz wartosc partii to dodaj do zlecenia filler na polprodukte
                            if (iMin > 0 && dostepnaIloscMagazynowa - skladnik.IlPotrzeb < iMin)
                            {
                                // Example: available 20, need 15 and StanMin 10 leave 5, so
                                // IlProdPlan is 5; GetIloscDoProd rounds it, and a larger batch
                                // size raises both quantities to that size.
                                skladnik.IlProdPlan = iMin - (dostepnaIloscMagazynowa - skladnik.IlPotrzeb);
                                skladnik.IlProd = skladnik.Towar.GetIloscDoProd(skladnik.IlProdPlan);
                                if (skladnik.IlProd < partiaEywInMag)
                                {
                                    skladnik.IlProdPlan = partiaEywInMag;
                                    skladnik.IlProd = partiaEywInMag;
                                }
                                addToList(ref listaStanowPolproduktow, skladnik, skladnik.IlProdPlan);
                            }

                            // Children are balanced for the top-up quantity only, which is 0 when
                            // no top-up is planned.
                            bilansSubSkladnikow(skladnik.Skladniki, stanyTowarow, skladnik.IlProd, czySkladnikMaSkladniki, skladnik); //szukamy skladników wyżej skladnika materialu
                        }
                        else if (skladnik.IlPotrzeb <= stanMagazynowyTowarow + ilSzmr + iPol - ilZrez - ilRezWPro)  //ilość dostępna w magazynie + wyprod półprodukt. ramach innego zlecenia produkcyjnege + Zdefiniowana ilość polproduktów z innych zleceń jako dostępne nadal >= ilości Potrzebnych skladników
                        {
                            // Branch 2: stock falls short but other orders' free quantities cover
                            // the rest. Example: stock 10, nothing taken yet, other orders free 8,
                            // need 15: 10 is reserved from stock and a claim of 5 is recorded.
                            skladnik.IlProd = 0;
                            skladnik.IlProdPlan = 0;
                            skladnik.IlWymagana = 0;
                            skladnik.IlDoRezerwacji = stanMagazynowyTowarow - ilZrez;
                            addToList(ref listaSklad, skladnik, stanMagazynowyTowarow - ilZrez); //do rezerwacji z magazynu

                            if (czyBilanZlecProd) //do rezerwacji z innego zlecenia magazynowego
                            {
                                listaRezProd.Add(new skladRezProd(skladnik, skladnik.IlPotrzeb - (stanMagazynowyTowarow - ilZrez)));
                            }

                            //jeśli pozostanie stan na polproduktach pozniejszy niz wartosc partii to dodaj do zlecenia filler na polprodukte
                            if (iMin > 0 && dostepnaIloscMagazynowa - skladnik.IlPotrzeb < iMin)
                            {
                                skladnik.IlProdPlan = iMin - (dostepnaIloscMagazynowa - skladnik.IlPotrzeb);
                                skladnik.IlProd = skladnik.Towar.GetIloscDoProd(skladnik.IlProdPlan);
                                if (skladnik.IlProd < partiaEywInMag)
                                {
                                    skladnik.IlProdPlan = partiaEywInMag;
                                    skladnik.IlProd = partiaEywInMag;
                                }
                                addToList(ref listaStanowPolproduktow, skladnik, skladnik.IlProdPlan);
                            }
                            bilansSubSkladnikow(skladnik.Skladniki, stanyTowarow, skladnik.IlProd, czySkladnikMaSkladniki, skladnik);    //szukamy skladników wyżej skladnika materialu
                        }
                        else
                        {
                            // Branch 3: the need exceeds everything available, so stock and claims
                            // take what they can and the rest is produced. Example: need 30, stock
                            // 8, other orders 4: 8 reserved, a claim of 4, doProdukcji 18,
                            // IlWymagana 18, IlProdPlan 18 plus StanMin.
                            decimal doProdukcji = skladnik.IlPotrzeb - dostepnaIloscMagazynowa;       //ilość potrzebna do wyprodukowania
                            skladnik.IlDoRezerwacji = stanMagazynowyTowarow - ilZrez;
                            addToList(ref listaSklad, skladnik, stanMagazynowyTowarow - ilZrez);      //do rezerwacji z magazynu
                            if (czyBilanZlecProd)
                            {
                                listaRezProd.Add(new skladRezProd(skladnik, dostepnaIloscMagazynowa - (stanMagazynowyTowarow - ilZrez)));       //do rezerwacji z innego zlecenia magazynowego
                            }
                            skladnik.IlProdPlan = doProdukcji + iMin;
                            skladnik.IlProd = skladnik.Towar.GetIloscDoProd(skladnik.IlProdPlan);
                            skladnik.IlWymagana = doProdukcji;
                            if (skladnik.IlProd < partiaEywInMag)
                            {
                                skladnik.IlProdPlan = partiaEywInMag;
                                skladnik.IlProd = partiaEywInMag;
                            }
                            // Only the planned quantity above the need is recorded as surplus for
                            // later components of the same product.
                            addToList(ref listaStanowPolproduktow, skladnik, skladnik.IlProdPlan - doProdukcji);
                            bilansSubSkladnikow(skladnik.Skladniki, stanyTowarow, skladnik.IlProd, czySkladnikMaSkladniki, skladnik);     //szukamy skladników wyżej skladnika materialu
                        }
                    }
                    else
                    {
                        // Not reserved: the full need is produced and the children are balanced
                        // for it.
                        skladnik.IlProd = skladnik.IlPotrzeb;
                        skladnik.IlWymagana = skladnik.IlPotrzeb;
                        bilansSubSkladnikow(skladnik.Skladniki, stanyTowarow, skladnik.IlPotrzeb, !skladnik.Towar.Wydzial.CzyKooperacja && !skladnik.Towar.Wydzial.CzyMagazynAlrizo && !skladnik.Towar.Wydzial.CzyZmienneMagazyny, skladnik);// do przegladania najnizej podzlecenia z tej galezi
                    }
                }
                // Preliminary runs change the components in memory only.
                if (!czyWstepne)
                {
                    skladnik.Save();
                }
            }
        }

        private IEnumerable<XpoZleceniaSkladniki> PobierzPelnaListeMaterialowDlaZleceniaZeWszystkichPoziomow(XpoZleceniaProdukcyjne zlecenieProdukcyjne)
        {
            var listaMaterialowZUwzglednieniemPodzlecen = new List<XpoZleceniaSkladniki>();
            listaMaterialowZUwzglednieniemPodzlecen.AddRange(PobierzPelnaListeMaterialowDlaSkladnikaZleceniaZeWszystkichPoziomow(zlecenieProdukcyjne.Skladnik));
            return listaMaterialowZUwzglednieniemPodzlecen;
        }

        /// <summary>
        /// Recursive: materials are collected at each level, and semi-products with a department
        /// are descended unless their production order has an Agregujace order. The given component
        /// itself is not included.
        /// </summary>
        private IEnumerable<XpoZleceniaSkladniki> PobierzPelnaListeMaterialowDlaSkladnikaZleceniaZeWszystkichPoziomow(XpoZleceniaSkladniki skladnik)
        {
            var listaMaterialowZUwzglednieniemPodzlecen = new List<XpoZleceniaSkladniki>();
            foreach (XpoZleceniaSkladniki zlecenieSkladnik in skladnik.Skladniki)
            {
                if (zlecenieSkladnik.Towar.TypSkladnika == "M")
                {
                    listaMaterialowZUwzglednieniemPodzlecen.Add(zlecenieSkladnik);
                }
                if (zlecenieSkladnik.Towar.TypSkladnika == "P" && zlecenieSkladnik.Towar.Wydzial != null)
                {
                    // Semi-products without a department are neither listed nor descended.
                    if ((zlecenieSkladnik.Zlecprod == null) || ((zlecenieSkladnik.Zlecprod != null) && (zlecenieSkladnik.Zlecprod.Agregujace == null)))
                    {
                        listaMaterialowZUwzglednieniemPodzlecen.AddRange(PobierzPelnaListeMaterialowDlaSkladnikaZleceniaZeWszystkichPoziomow(zlecenieSkladnik));
                    }
                }
            }
            return listaMaterialowZUwzglednieniemPodzlecen;
        }

        XPCollection collInneZlec(XpoTowary argTow)
        {
            // Other orders' production orders that can supply argTow: main production orders of an
            // order whose main product is argTow, or ones whose component product is argTow. The
            // current order, StanZlecenia "Z" and parent orders without StatB are excluded.
            // Sorting by Oid makes rezZlec draw from the earliest first.
            return new XPCollection(argTow.Session, typeof(XpoZleceniaProdukcyjne), new GroupOperator(new GroupOperator(GroupOperatorType.Or, new GroupOperator(new BinaryOperator("ZlecenieGlowne", true), new BinaryOperator("Zlecenie.ProduktGlowny", argTow)), new GroupOperator(new NotOperator(new NullOperator("Skladnik.Towar")), new BinaryOperator("Skladnik.Towar", argTow))), new BinaryOperator("Zlecenie.Oid", aktualnieWybraneZlecenie.Oid, BinaryOperatorType.NotEqual), new BinaryOperator("StanZlecenia", "Z", BinaryOperatorType.NotEqual), new BinaryOperator("Zlecenie.StatB", true)), new SortProperty("Oid", SortingDirection.Ascending));
        }

        /// <summary>
        /// Sum of GetIlFree over collInneZlec; always 0 when czyBilanZlecProd is off.
        /// </summary>
        decimal getIlSzmr(XpoTowary argTow)             //ilosc towaru w innym zleceniu magazynowym
        {
            decimal ilSzmr = 0;
            if (!czyBilanZlecProd)
                return ilSzmr;
            XPCollection collZlecInne = collInneZlec(argTow);
            foreach (XpoZleceniaProdukcyjne zlecProd in collZlecInne)
            {
                try
                {
                    ilSzmr += zlecProd.GetIlFree();
                }
                catch (Exception e)
                {
                    // A failing production order is logged and reported, and the sum continues
                    // without it.
                    logger.Error(e.ToString());
                    MyMsgBox.Uwaga("Błąd sumowania zlecenia magazynowego " + zlecProd.Numer, e.ToString());
                }
            }
            return ilSzmr;
        }

        /// <summary>
        /// Wystawia rezerwację na zlecenie magazynie lub plus 
        /// </summary>
        /// <param name="argTyp">"P" lub "M"</param>
        /// <param name="argZlecProd"></param>
        /// <param name="argCzyPp">Rezerwacja na plus na magazynie</param>
        /// <param name="zawartoscDokumentu"></param>
        public static void PutRez(string argTyp, XpoZleceniaProdukcyjne argZlecProd, bool argCzyPp, ZawDok[] zawartoscDokumentu)
        {
            // Delegates to ZleceniaProdukcyjneSerwis.PutRez with the same arguments.
            ZleceniaProdukcyjneSerwis.PutRez(argTyp,argZlecProd,argCzyPp,zawartoscDokumentu);
        }

        public void Braki()
        {
            // Shows the cached states of the last run; the current form owns the dialog when it
            // exists and is not disposed.
            ListaBrakowView fm = new ListaBrakowView(WypelnioneStanyTowarow.Values.ToList(), true, true, aktualnieWybraneZlecenie);
            if (Db.CurrentForm != null && !Db.CurrentForm.IsDisposed)
            {
                fm.ShowDialog(Db.CurrentForm);
            }
            else
            {
                fm.ShowDialog();
            }
        }
 
        /// <summary>
        /// Total already claimed from other orders in this run for the product of argSklad,
        /// matching the Towar references with ==.
        /// </summary>
        decimal getIlRezProd(XpoZleceniaSkladniki argSklad)
        {
            decimal wyn = 0;
            foreach (skladRezProd pos in listaRezProd)
            {
                if (pos.sklad.Towar == argSklad.Towar)
                {
                    wyn += pos.ilosc;
                }
            }
            return wyn;
        }

        /// <summary>
        /// Total surplus planned earlier in this run for the product, matching by TowId.
        /// </summary>
        decimal getIlProdProd(XpoZleceniaSkladniki argSklad)
        {
            decimal wyn = 0;
            foreach (ZawDok pos in listaStanowPolproduktow)
            {
                if (pos.TowId == argSklad.Towar.TowId)
                {
                    wyn += pos.Ilosc;
                }
            }
            return wyn;
        }

        /// <summary>
        /// Builds reservation positions from a component collection: optional type filter,
        /// components with no need skipped, and the quantity less what was issued, rounded up to
        /// the product's precision. A deleted product throws UsunietyTowarException.
        /// </summary>
        public static ZawDok[] MakeList(string argTyp, XPCollection argColl)
        {
            //Fill tables
            ArrayList alBrakiSklTows = new ArrayList();
            foreach (XpoZleceniaSkladniki skladnik in argColl)
            {
                // An empty or blank argTyp keeps every component type.
                if (argTyp.Trim().Length > 0 && skladnik.Towar.TypSkladnika != argTyp)
                    continue;

                if (skladnik.Towar.Usuniety)
                {
                    throw new UsunietyTowarException(skladnik);
                }

                if (skladnik.IlPotrzeb <= 0)
                    continue;

                decimal ilPotrzeb = 0;

                if (argTyp == "P")
                {
                    // Semi-products use IlDoRezerwacji when it is positive: IlDoRezerwacji 7 and
                    // IlRozchod 2 give 5; with IlDoRezerwacji 0, IlPotrzeb 9 and IlRozchod 2 it
                    // gives 7.
                    ilPotrzeb = (skladnik.IlDoRezerwacji > 0 ? skladnik.IlDoRezerwacji : skladnik.IlPotrzeb) - skladnik.IlRozchod;
                }
                else
                {
                    ilPotrzeb = skladnik.IlPotrzeb - skladnik.IlRozchod;
                }

                // A negative result becomes 0 and is then dropped by copyListToZaw.
                ilPotrzeb = ObliczeniaMatematyczne.ZaokraglWGore(ilPotrzeb > 0 ? ilPotrzeb : 0, skladnik.Towar.GetPrecyzja(null));
                addToList(ref alBrakiSklTows, skladnik, ilPotrzeb);
            }

            ZawDok[] wynik = copyListToZaw(alBrakiSklTows);
            return wynik;
        }

        public static ZawDok[] MakeList(string argTyp, IEnumerable<XpoZleceniaSkladniki> skladniki, bool argCzyRezerw, decimal argIlosc, bool argCzyPomijać)
        {
            return makeList(argTyp, skladniki, argCzyRezerw, argIlosc, argCzyPomijać);
        }

        private static ZawDok[] makeList(string argTyp, IEnumerable<XpoZleceniaSkladniki> skladniki, bool argCzyRezerw)
        {
            return makeList(argTyp, skladniki, argCzyRezerw, 0, true);
        }

        /// <summary>
        /// fillList on a fresh list, keeping only positive quantities.
        /// </summary>
        private static ZawDok[] makeList(string argTyp, IEnumerable<XpoZleceniaSkladniki> skladniki, bool argCzyRezerw, decimal argIlosc, bool argCzyPomijać)
        {
            ArrayList alBrakiSklTows = new ArrayList();
            fillList(ref alBrakiSklTows, argTyp, skladniki, argCzyRezerw, argIlosc, argCzyPomijać);
            return copyListToZaw(alBrakiSklTows);
        }

        /// <summary>
        /// Appends need positions to the caller's list, so several calls can build one list across
        /// orders; zero quantities stay until copyListToZaw removes them.
        /// </summary>
        private static void fillList(ref ArrayList argLista, string argTyp, IEnumerable<XpoZleceniaSkladniki> skladniki, bool argCzyRezerw, decimal argIlosc, bool argCzyPomijać)
        {
            //Fill tables
            foreach (XpoZleceniaSkladniki skladnik in skladniki)
            {
                if (argTyp.Trim().Length > 0 && skladnik.Towar.TypSkladnika != argTyp)
                    continue;

                if (skladnik.Towar.Usuniety)
                {
                    throw new UsunietyTowarException(skladnik);
                }

                // With argCzyPomijać, components whose parent's department has any of the three
                // department flags are skipped, as are level-0 components of an order under a main
                // order whose main product's department has one of them; that department must be
                // set.
                if (argCzyPomijać)
                {
                    // Components under a cooperation, variable-warehouse or Alrizo-warehouse
                    // parent are left out of the list.
                    if (skladnik.SkladnikNadrzedny != null)
                    {
                        if (skladnik.SkladnikNadrzedny.Towar.Wydzial != null && (skladnik.SkladnikNadrzedny.Towar.Wydzial.CzyKooperacja || skladnik.SkladnikNadrzedny.Towar.Wydzial.CzyZmienneMagazyny || skladnik.SkladnikNadrzedny.Towar.Wydzial.CzyMagazynAlrizo))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (skladnik.Poziom == 0 && skladnik.zlecenie.ZlecenieGlowne != null &&
                            (skladnik.zlecenie.ProduktGlowny.Wydzial.CzyZmienneMagazyny ||
                            skladnik.zlecenie.ProduktGlowny.Wydzial.CzyKooperacja || skladnik.zlecenie.ProduktGlowny.Wydzial.CzyMagazynAlrizo))
                        {
                            continue;
                        }
                    }
                }

                decimal ilPotrzeb = 0;
                // Example: IlPotrzeb 12, IlRezerw 5 and IlRozchod 3 give 4 when argCzyRezerw is
                // true and 9 when false; with argIlosc 4 and Ilosc 2 the base becomes 8 instead of
                // IlPotrzeb.
                if (argIlosc > 0)
                {
                    ilPotrzeb = (argIlosc * skladnik.Ilosc) - (argCzyRezerw ? skladnik.IlRezerw : 0) - skladnik.IlRozchod;
                }
                else
                {
                    ilPotrzeb = skladnik.IlPotrzeb - (argCzyRezerw ? skladnik.IlRezerw : 0) - skladnik.IlRozchod;
                }

                // Rounded up to the product's precision after flooring at zero.
                ilPotrzeb = Alrizo.Baza.Progs.ObliczeniaMatematyczne.ZaokraglWGore(ilPotrzeb > 0 ? ilPotrzeb : 0, skladnik.Towar.GetPrecyzja(null));
                // A need that still holds the order's own reservation (an issue's line) carries it, so that the
                // stock check counts it as the order's and not as another order's.
                addToList(ref argLista, skladnik, ilPotrzeb, argCzyRezerw ? 0 : skladnik.IlRezerw);
            }
        }

        private static ZawDok[] copyListToZaw(ArrayList argLista)
        {
            // Positions with a quantity of zero or below are removed.
            return argLista.Cast<ZawDok>().Where(zaw => zaw.Ilosc > 0).ToArray();
        }

        /// <summary>
        /// Turns the run's claims into XpoZlecRez reservations on other orders' production orders,
        /// taking from each what it has free until the claim is met. Preliminary runs and runs
        /// without czyBilanZlecProd return true at once.
        /// </summary>
        private bool rezZlec(bool argCzyPytac)
        {
            if (czyWstepne)
                return true;
            if (czyBilanZlecProd)
            {
                foreach (skladRezProd pos in listaRezProd)
                {
                    if (pos.ilosc > 0)
                    {
                        decimal ilPotrzeb = pos.ilosc;
                        XPCollection collZlecInne = collInneZlec(pos.sklad.Towar);
                        foreach (XpoZleceniaProdukcyjne zlecProd in collZlecInne)
                        {
                            if (ilPotrzeb <= 0)
                                break;
                            decimal ilFree = zlecProd.GetIlFree();
                            if (ilFree <= 0)
                                continue;

                            // Example: a claim of 10 against free quantities 4 and then 8 writes
                            // reservations of 4 and 6.
                            if (ilFree >= ilPotrzeb)
                            {
                                XpoZlecRez zlecRez = new XpoZlecRez(zlecProd.Session, zlecProd, pos.sklad, ilPotrzeb);
                                zlecRez.Save();
                                ilPotrzeb = 0;
                                break;
                            }
                            else
                            {
                                XpoZlecRez zlecRez = new XpoZlecRez(zlecProd.Session, zlecProd, pos.sklad, ilFree);
                                zlecRez.Save();
                                ilPotrzeb = ilPotrzeb - ilFree;
                            }
                        }
                        // An unmet claim removes every reservation of the current order and fails
                        // the balancing; the claim list is kept in that case.
                        if (ilPotrzeb > 0)
                        {
                            aktualnieWybraneZlecenie.ClearRez();
                            if (argCzyPytac)
                            {
                                MyMsgBox.Mess("Nie udało się zarezerwować wszyskich potrzebnych składników na zleceiach produkcyjnych\nNależy powtórzyć bilansowanie");
                            }
                            return false;
                        }
                    }
                }
                // The claims are saved now and lower the other orders' free quantities, so the
                // next order of the run starts with an empty list.
                listaRezProd.Clear();
            }
            return true;
        }

        internal class WynikWalidacji
        {
            /// <summary>
            /// Problemy is set only when Poprawny is false.
            /// </summary>
            public bool Poprawny { get; set; }
            public string Problemy { get; set; }
        }

        class WynikWeryfikacjiStanow
        {
            /// <summary>
            /// PrzeliczonePozycje holds either the input positions or those from the
            /// additional-warehouse split.
            /// </summary>
            public bool StanyOk { get; set; }
            public List<ZawDok> PrzeliczonePozycje { get; set; }
        }
    }
}
