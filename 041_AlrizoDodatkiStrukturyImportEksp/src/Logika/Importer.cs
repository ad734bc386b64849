/*
 * Imports rows from the lists in ZserializowaneDane, or from lists passed in, into the XPO
 * database through the given Session. Each row is matched to an existing record by code, name or
 * key fields, and a new record is created only when nothing matches. Catalogue items go through
 * Baza.Db.Mag.AddTowar on a BackgroundWorker shown in a progress dialog, and their failures
 * collect in ListaBledow. The other imports look up catalogue items, variants, operations and
 * machines that must already be in the database and skip rows whose references are not found.
 * Those records therefore have to be imported before the rows that point at them.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Alrizo.Baza.Tabele;
using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using System.Linq;
using System.Text;
using Alrizo.Types;
using AppTools;
using System.ComponentModel;
using System.Windows.Forms;
using Alrizo.Dodatki.StrukturyImportEksportJson.Modele;
using Alrizo.Baza.Tabele.Operacje;
using TypTowaru = Alrizo.Types.TypTowaru;
using Alrizo.Tools.Logowanie;
using Alrizo.Baza.Serwisy;
using KonfigAplikacji = Alrizo.Baza.KonfigAplikacjiGlobalny;
using Alrizo.Baza.Core;
using DevExpress.Utils;

namespace Alrizo.Dodatki.StrukturyImportEksportJson.Logika
{

    public class Importer
    {
        /// <summary>
        /// Collects the messages of failed or missing catalogue rows from ImportujKartoteke. The
        /// class never clears it, so errors from several runs accumulate unless a caller assigns a
        /// new builder.
        /// </summary>
        private StringBuilder listaBledow = new StringBuilder();
        private Logger logger = new Logger("Importer");
        /// <summary>
        /// Defaults to true: catalogue rows are added or updated through AddTowar. When false,
        /// ImportujKartoteke only updates items that already exist and reports missing codes in
        /// ListaBledow.
        /// </summary>
        bool dodawacPozycjeDoKartoteki = true;

        public StringBuilder ListaBledow
        {
            get
            {
                return listaBledow;
            }

            set
            {
                listaBledow = value;
            }
        }

        public bool DodawacPozycjeDoKartoteki
        {
            get
            {
                return dodawacPozycjeDoKartoteki;
            }

            set
            {
                dodawacPozycjeDoKartoteki = value;
            }
        }

        /// <summary>
        /// Every parameterless import method reads its rows from this object. If it is not set,
        /// those methods throw NullReferenceException on the first access.
        /// </summary>
        public ZserializowaneDane ZserializowaneDane { get; set; }

        public Importer()
        {
        }

        /// <summary>
        /// Upserts operation dictionary rows keyed by Symbol, which is filled from the row's Kod.
        /// Operation types are matched by exact, case-sensitive name against a list loaded once up
        /// front.
        /// </summary>
        public void ImportujSlownikOperacji(Session session)
        {

            var typyOperacji = session.Query<XpoTypyOperacji>().ToList();

            foreach (var wczytanyWiersz in ZserializowaneDane.SlownikOperacji)
            {
                var operacja = ZnajdzOperacjePoKodzie(wczytanyWiersz.Kod, session);
                // No operation with this symbol exists, so a new one is created; otherwise the
                // existing record is overwritten field by field.
                if (operacja == null)
                    operacja = new XpoOperacje(session);
                operacja.Symbol = wczytanyWiersz.Kod;
                operacja.Nazwa = wczytanyWiersz.Nazwa;
                operacja.Tj = wczytanyWiersz.Tj;
                operacja.Tpz = wczytanyWiersz.Tpz;
                operacja.StawkaAkord = wczytanyWiersz.StawkaAkordowa;
                operacja.StawkaGodz = wczytanyWiersz.StawkaGodzinowa;
                operacja.MiejscePowstawaniaKosztow = wczytanyWiersz.MiejscePowstawaniaKosztow;
                operacja.Opis = wczytanyWiersz.Opis;

                // An empty or null type name leaves the operation's current TypOperacji unchanged
                // rather than clearing it.
                if (!string.IsNullOrEmpty(wczytanyWiersz.TypOperacji))
                {
                    var typOperacji = typyOperacji.FirstOrDefault(to => to.Nazwa == wczytanyWiersz.TypOperacji);
                    if (typOperacji == null)
                    {
                        typOperacji = new XpoTypyOperacji(session)
                        {
                            Nazwa = wczytanyWiersz.TypOperacji
                        };
                        typyOperacji.Add(typOperacji);
                    }

                    operacja.TypOperacji = typOperacji;
                }

                // Runs after the explicit assignments, so any property it writes on the operation
                // takes precedence over the values set above.
                RozszerzonyObiektySerwis.KopiujObiekt(wczytanyWiersz, operacja);

                operacja.Save();
            }
            
        }

        public static XpoOperacje ZnajdzOperacjePoKodzie(string symbol, Session session)
        {
            // XPO's FindObject returns the first object matching the criteria, or null when none
            // does. Callers rely on that null to decide between creating and updating.
            return session.FindObject<XpoOperacje>(new BinaryOperator("Symbol", symbol));

        }

        public static XpoMaszyny ZnajdzMaszynePoKodzie(string symbol, Session session)
        {
            return session.FindObject<XpoMaszyny>(new BinaryOperator("Symbol", symbol));

        }

        public static XpoWydzialy ZnajdzWydzialPoKodzie(string symbol, Session session)
        {
            // FirstOrDefault yields null when no department has the symbol. With several matches,
            // which one comes back is not fixed because there is no ordering.
            return (from w in session.Query<XpoWydzialy>()
                    where w.Symbol.Equals(symbol)
                    select w
                   ).FirstOrDefault();
        }

        /// <summary>
        /// Employees are identified only by first and last name, so two people with identical names
        /// collapse onto one record during import.
        /// </summary>
        public static Pracownik ZnajdzPracownikaPoImieniuINazwisku(string imie, string nazwisko, Session session)
        {
            return (from p in session.Query<Pracownik>()
                    where p.Imie == imie && p.Nazwisko == nazwisko
                    select p
                   ).FirstOrDefault();
        }

        public static XpoTowView ZnajdzTowarPoKodzie(string kod, Session session)
        {
            return (from w in session.Query<XpoTowView>()
                    where w.Kod.Equals(kod)
                    select w
                   ).FirstOrDefault();
        }

        public static XpoWarianty ZnajdzWariantPoTowarzeINazwieWariantu(string nazwaWariantu, XpoTowView towar, Session session)
        {
            // Only active variants are searched. A variant deactivated earlier, for example by
            // ImportujStrukture, is invisible here and causes callers to treat the name as
            // missing.
            return (from w in session.Query<XpoWarianty>()
                    where w.Nazwa == nazwaWariantu 
                    && w.AktywnyWariant
                    && w.Produkt.Oid == towar.Towar.Oid
                    select w
                   ).FirstOrDefault();
        }

        public static OperacjaWariantu ZnajdzOperacjeWariantuPoOperacjiWariancieINumerzeOperacji(string numerOperacji, XpoWarianty wariant, XpoOperacje operacja, Session sesja)
        {
            // GroupOperator defaults to AND, so operation, variant and operation number must all
            // match. The same operation appearing twice in a variant is told apart by NrOperacji.
            return sesja.FindObject<OperacjaWariantu>(new GroupOperator(
                new BinaryOperator("Operacja", operacja),
                new BinaryOperator("Wariant", wariant),
                new BinaryOperator("NrOperacji", numerOperacji)
                ));
        }

        public static SkladnikOperacjiWariantu ZnajdzSkladnikOperacji(OperacjaWariantu operacjaWariantu,
            XpoTowary towar, XpoWarianty wariant, Session session)
        {
            // A null wariant matches a component of any variant. When the component row names no
            // resolvable variant, an existing component of that item on the operation is reused
            // whatever its variant.
            return (from s in session.Query<SkladnikOperacjiWariantu>()
                    where s.Operacja == operacjaWariantu
                    && s.Skladnik == towar
                    && (wariant == null || s.Wariant == wariant)
                    select s
                   ).FirstOrDefault();
        }

        /// <summary>
        /// Upserts machines keyed by Symbol, taking Kod, name, description and hourly cost from
        /// each row.
        /// </summary>
        public void ImportujSlownikMaszyn(Session session)
        {

            foreach (var wczytanyWiersz in ZserializowaneDane.SlownikMaszyn)
            {
                var maszyna = ZnajdzMaszynePoKodzie(wczytanyWiersz.Kod, session);

                if (maszyna == null)
                    maszyna = new XpoMaszyny(session);

                maszyna.Symbol = wczytanyWiersz.Kod;
                maszyna.Nazwa = wczytanyWiersz.Nazwa;
                maszyna.Opis = wczytanyWiersz.Opis;
                maszyna.KosztGodz = wczytanyWiersz.KosztGodzinowy;
                maszyna.Save();
            }
        }

        /// <summary>
        /// Upserts employees by first and last name and copies every listed field, including Haslo,
        /// onto the record.
        /// </summary>
        public void ImportujPracownikow(Session session)
        {
            foreach (var wczytanyWiersz in ZserializowaneDane.Pracownicy)
            {
                var pracownik = ZnajdzPracownikaPoImieniuINazwisku(wczytanyWiersz.Imie, wczytanyWiersz.Nazwisko, session);

                if (pracownik == null)
                    pracownik = new Pracownik(session);

                pracownik.Aktywny = wczytanyWiersz.Aktywny;
                pracownik.CzasPracyDzienny = wczytanyWiersz.CzasPracyDzienny;
                pracownik.CzasPracyMiesieczny = wczytanyWiersz.CzasPracyMiesieczny;
                pracownik.Haslo = wczytanyWiersz.Haslo;
                pracownik.IdWSystemieMagazynowym = wczytanyWiersz.IdWSystemieMagazynowym;
                pracownik.Imie = wczytanyWiersz.Imie;
                pracownik.Kod = wczytanyWiersz.Kod;
                pracownik.KodKreskowy = wczytanyWiersz.KodKreskowy;
                pracownik.Mnoznik = wczytanyWiersz.Mnoznik;
                pracownik.Nazwisko = wczytanyWiersz.Nazwisko;
                pracownik.Nip = wczytanyWiersz.NIP;
                pracownik.Opis = wczytanyWiersz.Opis;
                pracownik.Stanowisko = wczytanyWiersz.Stanowisko;
                pracownik.Wydzial = wczytanyWiersz.Wydzial;

                pracownik.Save();
            }
        }

        /// <summary>
        /// Upserts departments keyed by Symbol. Each flag on the row overwrites the stored one, so
        /// false in the data clears a previously set flag.
        /// </summary>
        public void ImportujWydzialy(Session session)
        {
            foreach (var wczytanyWiersz in ZserializowaneDane.Wydzialy)
            {

                var wydzial = ZnajdzWydzialPoKodzie(wczytanyWiersz.Kod, session);
                if (wydzial == null)
                    wydzial = new XpoWydzialy(session);
                wydzial.Symbol = wczytanyWiersz.Kod;
                wydzial.Nazwa = wczytanyWiersz.Nazwa;
                wydzial.Numer = wczytanyWiersz.Numer;
                wydzial.WzorWydruku = wczytanyWiersz.WzorzecWydruku;
                wydzial.SposobZakon = wczytanyWiersz.SposobZakonczenia;
                wydzial.Kolejnosc = wczytanyWiersz.Kolejnosc;
                wydzial.IsZaopatrzenie = wczytanyWiersz.CzyZaopatrzenie;
                wydzial.IsRealizacja = wczytanyWiersz.CzyRealizacja;
                wydzial.IsWysylka = wczytanyWiersz.CzyWysylka;
                wydzial.IsKl = wczytanyWiersz.CzyKl;
                wydzial.IsExpress = wczytanyWiersz.CzyExpress;
                wydzial.CzyZlecZbior = wczytanyWiersz.CzyZlecenieZbiorcze;
                wydzial.CzyZmienneMagazyny = wczytanyWiersz.CzyZmienneMagazyny;
                wydzial.CzyMagazynAlrizo = wczytanyWiersz.CzyMagazynAlrizo;
                wydzial.CzyKooperacja = wczytanyWiersz.CzyKooperacja;
                wydzial.CzyBlokadaIlosci = wczytanyWiersz.CzyBlokadaIlosci;
                wydzial.BezDokum = wczytanyWiersz.CzyBezDokumentow;
                wydzial.Etykieta = wczytanyWiersz.Etykieta;

                wydzial.Save();
            }
        }

        /// <summary>
        /// Imports the whole Kartoteka list from ZserializowaneDane with the same options.
        /// </summary>
        public void ImportujKartoteke(Session session, int idGrupy = 0, bool przycinajNazwe = false, bool kopiujNazweDoOpisu = false)
        {
            ImportujKartoteke(session, ZserializowaneDane.Kartoteka, idGrupy, przycinajNazwe, kopiujNazweDoOpisu);
        }

        /// <summary>
        /// Each row is upserted in two stages. First AddTowar writes the warehouse catalogue entry;
        /// then the matching XpoTowView is looked up again and its Towar receives the production
        /// fields. A failure in either stage is logged in listaBledow and the loop moves on to the
        /// next row.
        /// </summary>
        public void ImportujKartoteke(Session session, List<WierszTowar> lista, int idGrupy = 0, bool przycinajNazwe = false, bool kopiujNazweDoOpisu = false)
        {
            var obecnyWiersz = 0;
            var komunikat = string.Empty;
            var iloscWierszy = lista.Count;
            var bledy = new StringBuilder();
            // When the worker runs, DoWork executes on a thread-pool thread, so session,
            // listaBledow and the captured counters are touched off the UI thread. The using block
            // disposes the worker once the dialog closes.
            using (var workerDodawaniePozycjiKartoteki = new BackgroundWorker())
            {
                workerDodawaniePozycjiKartoteki.WorkerSupportsCancellation = true;
                workerDodawaniePozycjiKartoteki.WorkerReportsProgress = true;
                workerDodawaniePozycjiKartoteki.DoWork += (sender, args) =>
                {
                    // Reports 0 before the first row so the dialog starts from an empty bar.
                    workerDodawaniePozycjiKartoteki.ReportProgress(0);
                    foreach (var wiersz in lista)
                    {
                        try
                        {
                            // Cancellation is checked once per row. Setting args.Cancel and
                            // returning leaves every remaining row unprocessed, while rows already
                            // saved stay saved.
                            if (workerDodawaniePozycjiKartoteki.CancellationPending)
                            {
                                args.Cancel = true;
                                return;
                            }

                            // Looked up before AddTowar so that an existing item's TowId can be
                            // passed on and the same code is not treated as new.
                            var towar = ZnajdzTowarPoKodzie(wiersz.Kod, session);
                            komunikat = $"Dodawanie towaru : {wiersz.Kod}";
                            // This branch rewrites the catalogue entry from the row. The else
                            // branch only requires that the item already exists.
                            if (dodawacPozycjeDoKartoteki)
                            {
                                try
                                {
                                    //to nie jest najlżejszy sposób na dodawanie pozycji do kartoteki. 
                                    //Jeśli pozycja jest dodana, a do seriarli chce się dodać np. kolejną grupę cech to należy też zaktualizować grupę cech dla tej pozycji.
                                    //Ale ważne, że dodaje jeśli go nie ma.
                                    TowRow towar1 = default(TowRow);
                                    // Without an existing item, Id keeps the default of TowRow.
                                    if (towar != null)
                                        towar1.Id = towar.TowId;
                                    // Maps the row's Rodzaj to TypTowaru by name. A name that is
                                    // not a member of the enum makes Enum.Parse throw, and the
                                    // inner catch logs the row and skips it.
                                    towar1.Typ = (TypTowaru)Enum.Parse(typeof(TypTowaru), wiersz.Rodzaj.ToString());
                                    towar1.Kod = wiersz.Kod;
                                    towar1.Nazwa = wiersz.Nazwa;
                                    // Starts from an empty description when the row has none, so
                                    // the name appended below is not preceded by anything.
                                    towar1.Opis = wiersz.Opis ?? string.Empty;

                                    // The single & evaluates JestPoprawny on every row, so its
                                    // messages reach bledy even when trimming is off. Trimming
                                    // happens only when the row fails validation and
                                    // przycinajNazwe is set. Example: with a limit of 50 and a
                                    // 60-character name, the first 50 characters are kept.
                                    if (!wiersz.JestPoprawny(bledy) & przycinajNazwe)
                                    {
                                        if (towar1.Nazwa.Length > Baza.Db.Mag.MaxDlugoscNazwaTowaru)
                                            towar1.Nazwa = towar1.Nazwa.Substring(0, Baza.Db.Mag.MaxDlugoscNazwaTowaru);
                                    }

                                    // The original, untrimmed wiersz.Nazwa is appended, so the
                                    // description keeps the full name after a cut. With
                                    // kopiujNazweDoOpisu the name is appended even when nothing
                                    // was trimmed.
                                    if (przycinajNazwe || kopiujNazweDoOpisu)
                                        towar1.Opis += wiersz.Nazwa;

                                    towar1.Jm = wiersz.Jednostka;
                                    // These fields are always sent empty and do not come from the
                                    // row.
                                    towar1.Uwagi = string.Empty;
                                    towar1.Ean = string.Empty;
                                    towar1.Pkwiu = string.Empty;
                                    towar1.Sww = string.Empty;
                                    towar1.CenaEw = wiersz.CenaEwidencyjna;
                                    towar1.IdGrupy = idGrupy;
                                    // The row's feature list is copied into a fresh list. A null
                                    // or empty Cechy sends an empty ArrayList rather than null.
                                    var cechyStru = new List<CechaStru>();
                                    if (wiersz.Cechy != null && wiersz.Cechy.Count > 0)
                                    {
                                        cechyStru.AddRange(wiersz.Cechy);
                                    }

                                    if (wiersz.IdGrupy > 0)
                                    {
                                        towar1.IdGrupy = wiersz.IdGrupy;
                                    }

                                    Baza.Db.Mag.AddTowar(ref towar1, new System.Collections.ArrayList(cechyStru));
                                }
                                catch (Exception e)
                                {
                                    listaBledow.AppendLine(
                                        $"Wystąpił błąd przy próbie dodania towaru : {wiersz.Kod}. {e.ToString()}");
                                    // Skips the production update and the progress counter for
                                    // this row.
                                    continue;
                                }

                            }
                            else
                            {
                                if (towar == null)
                                {
                                    // In update-only mode a missing item is only reported; nothing
                                    // is created.
                                    listaBledow.AppendLine($"Brak towaru w kartotece : {wiersz.Kod}");
                                    continue;
                                }
                            }

                            // Looked up again because AddTowar may have just created the item, and
                            // the first lookup would still be null for a new code.
                            towar = ZnajdzTowarPoKodzie(wiersz.Kod, session);
                            if(towar != null)
                            {
                                var towarMart = towar.Towar;
                                towarMart.TypSkladnika = wiersz.Typ;
                                towarMart.KosztyZarzadu = wiersz.KosztyZarzadu;
                                towarMart.MiejscePowstawaniaKosztow = wiersz.MiejscePowstawaniaKosztow;
                                towarMart.NormaNaGodzine = wiersz.NormaNaGodzine;
                                towarMart.NarzutMat = wiersz.NarzutMaterialowy;
                                towarMart.NarzutRob = wiersz.NarzutRobocizny;
                                towarMart.Notatki = wiersz.Notatki;
                                towarMart.NrRysunku = wiersz.NrRysunku;
                                towarMart.Precyzja = wiersz.Precyzja;
                                towarMart.ProduktGotowy = wiersz.ProduktGotowy;
                                towarMart.Tpz = wiersz.Tpz;
                                towarMart.Tj = wiersz.Tj;
                                towarMart.Tkw = wiersz.Tkw;
                                towarMart.TypStawki = wiersz.TypStawki;
                                towarMart.Stawka = wiersz.Stawka;

                                // The warehouse follows from the component type and the
                                // finished-product flag; see GetMagazynId for the mapping and the
                                // -1 fallback.
                                towarMart.MagazynId = GetMagazynId(wiersz.Typ, wiersz.ProduktGotowy);
                            
                                // The product group comes from wiersz.IdGrupy when it is set,
                                // otherwise from the idGrupy argument, as for the catalogue group
                                // above. A group that is not found leaves the current one.
                                var grupaProduktow = ZnajdzGrupeProduktow(wiersz.IdGrupy > 0 ? wiersz.IdGrupy : idGrupy, session);
                                if (grupaProduktow != null)
                                    towarMart.GrupaProduktow = grupaProduktow;
                                
                                // A row whose department code is not found keeps the item's
                                // current department instead of clearing it.
                                var wydzial = ZnajdzWydzialPoKodzie(wiersz.KodWydzialu, session);
                                if (wydzial != null)
                                    towarMart.Wydzial = wydzial;

                                // Called after the explicit assignments, so any property it sets
                                // on the item overrides them.
                                RozszerzonyObiektySerwis.KopiujObiekt(wiersz, towarMart);

                                towarMart.Save();
                            }
                            // Counts only rows that reached this point; rows skipped by continue
                            // or caught below are not counted.
                            obecnyWiersz++;

                            var procent = (int) Math.Ceiling(obecnyWiersz/(decimal) iloscWierszy);
                            workerDodawaniePozycjiKartoteki.ReportProgress(procent, komunikat);

                        }
                        catch (Exception e)
                        {
                            // Catches failures outside the AddTowar block, such as in the lookups
                            // or the save. The row is logged and the loop continues with the next
                            // one.
                            listaBledow.AppendLine(
                                $"Wystąpił błąd przy próbie dodania towaru : {wiersz.Kod}. {e.ToString()}");
                        }
                    }
                };

                var form = new AppTools.UI.RaportowaniePostepuPracView(workerDodawaniePozycjiKartoteki, 0, iloscWierszy, 1);
                form.Text = "Dodawanie pozycji kartoteki do bazy";
                // ShowDialog blocks the caller until the dialog is closed. The method returns only
                // after that, with listaBledow holding any errors.
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Looks up the product group whose Oid equals the given id. An id of 0 or one that is not
        /// found returns null, and the caller then keeps the item's current group.
        /// </summary>
        private XpoProdukty ZnajdzGrupeProduktow(int id, Session session)
        {
            return session.FindObject<XpoProdukty>(new BinaryOperator("Oid", id));
        }

        /// <summary>
        /// Maps component type and finished flag to a warehouse id: "M" gives the materials
        /// warehouse, "P" without the flag the product warehouse, and "P" with the flag the
        /// finished-product warehouse. The comparison is exact and case-sensitive, so "p", an empty
        /// string or any other code yields -1.
        /// </summary>
        private int GetMagazynId(string typ, bool produktGotowy)
        {
            var konfig = KonfigAplikacji.PobierzKonfig();
            var result = -1;
            if (typ == "M")
            {
                result = Baza.Param.GetMagId(RodzajMagazynu.Materialowy);
            }
            else if(typ == "P" && !produktGotowy)
            {
                result = Baza.Param.GetMagId(RodzajMagazynu.Produkt);
            }else if(typ == "P" && produktGotowy)
            {
                result = Baza.Param.GetMagId(RodzajMagazynu.ProduktGotowy);
            }

            return result;
        }

        /// <summary>
        /// Links machines to catalogue items. A row is skipped silently when the item, its Towar or
        /// the machine cannot be found.
        /// </summary>
        public void ImportujMaszynyTowarow(Session session)
        {
           
            foreach(var wierszMT in ZserializowaneDane.MaszynyTowarow)
            {

                var towar = ZnajdzTowarPoKodzie(wierszMT.TowarKod, session);

                var maszyna = ZnajdzMaszynePoKodzie(wierszMT.MaszynaSymbol, session);



                if (towar != null && maszyna != null && towar.Towar != null)
                {
                    // The pair of machine and item identifies the link, so a repeated row for the
                    // same pair updates one record instead of adding another.
                    var maszynyTowara = session
                        .FindObject<XpoTowarMaszyny>
                        (new GroupOperator(
                        new BinaryOperator("Maszyna", maszyna),
                        new BinaryOperator("Towar", towar.Towar))
                        );

                    if (maszynyTowara == null)
                    {
                        maszynyTowara = new XpoTowarMaszyny(session);
                        maszynyTowara.Towar = towar.Towar;
                        // Added to the item's Maszyny collection as well as pointing at it, so the
                        // in-memory collection already shows the new link before it is reloaded.
                        maszynyTowara.Towar.Maszyny.Add(maszynyTowara);
                        maszynyTowara.Maszyna = maszyna;
                    }

                    // Quantity, order, workstation and times are overwritten on every row. With
                    // duplicate rows for one pair, the last row wins.
                    maszynyTowara.Ilosc = wierszMT.MaszynaIlosc;
                    maszynyTowara.Kolejnosc = wierszMT.MaszynaKolejnosc;
                    maszynyTowara.Stanowisko = wierszMT.MaszynaStanowisko;
                    maszynyTowara.Tj = wierszMT.MaszynaTj;
                    maszynyTowara.Tpz = wierszMT.MaszynaTpz;

                    maszynyTowara.Save();
                }
            }
        }

        /// <summary>
        /// Links machines to variant operations. The chain item, active variant, operation and
        /// operation number must all resolve, and a missing link anywhere skips the row without any
        /// message.
        /// </summary>
        public void ImportujMaszynyOperacji(Session session)
        {
            foreach (var wierszMO in ZserializowaneDane.MaszynyOperacji)
            {
                var towar = ZnajdzTowarPoKodzie(wierszMO.TowarKod, session);

                if(towar != null && towar.Towar != null)
                {
                    var maszyna = ZnajdzMaszynePoKodzie(wierszMO.MaszynaSymbol, session);

                    var wariant  = ZnajdzWariantPoTowarzeINazwieWariantu(wierszMO.TowarWariant, towar, session);
                    
                    var operacja = ZnajdzOperacjePoKodzie(wierszMO.OperacjaKod, session);

                    if (maszyna != null && wariant != null && operacja != null)
                    {
                        var operacjaWariantu = ZnajdzOperacjeWariantuPoOperacjiWariancieINumerzeOperacji(wierszMO.OperacjaNumer, wariant, operacja, session);

                        if (operacjaWariantu != null)
                        {
                            // The pair of machine and variant operation is the key, so reimporting
                            // the same row updates the existing link.
                            var operacjaMaszyny = 
                                    session.FindObject<OperacjaWariantuMaszyna>
                                    (new GroupOperator(
                                     new BinaryOperator("Maszyna", maszyna),
                                     new BinaryOperator("Operacja", operacjaWariantu))
                                    );

                            if (operacjaMaszyny == null)
                            {
                                operacjaMaszyny = new OperacjaWariantuMaszyna(session);
                                operacjaMaszyny.Operacja = operacjaWariantu;
                                // Registers the new link in the operation's Maszyny collection so
                                // the in-memory operation reflects it immediately.
                                operacjaMaszyny.Operacja.Maszyny.Add(operacjaMaszyny);
                                operacjaMaszyny.Maszyna = maszyna;
                            }

                            operacjaMaszyny.Ilosc = wierszMO.Ilosc;
                            operacjaMaszyny.Kolejnosc = wierszMO.Kolejnosc;
                            operacjaMaszyny.Stanowisko = wierszMO.Stanowisko;
                            operacjaMaszyny.Tj = wierszMO.Tj;
                            operacjaMaszyny.Tpz = wierszMO.Tpz;

                            operacjaMaszyny.Save();
                        }

                    }
                    
                }
            }
        }

        public void ImportujOperacje(bool usuwacStareOperacjeWariantu, Session session)
        {
            // Imports the Operacje list from ZserializowaneDane, optionally deleting the variants'
            // existing operations first.
            ImportujOperacjeWariantow(ZserializowaneDane.Operacje, usuwacStareOperacjeWariantu, session);
        }

        public void ImportujOperacjeWariantow(List<WierszOperacjaWariantu> lista, bool usuwacStareOperacjeWariantu, Session session)
        {

            // Deletion runs before any row is matched. With the flag set, every operation in the
            // list is created afresh instead of updating the old one.
            if (usuwacStareOperacjeWariantu)
                UsunStareOperacjeWariantu(lista, session);

            // Rows are still processed in the order of lista below, not by Kolejnosc.
            var wierszeWgTowaruIWariantu = lista.OrderBy(op => op.Kolejnosc);

            logger.Trace($"ImportujOperacjeWariantow - start. Ilosc wierszy {wierszeWgTowaruIWariantu.Count()}");

            var i = 0;

            foreach (var wierszOP in lista)
            {
                i = i + 1;
                logger.Trace($"Import wiersza {i}");
                var towar = ZnajdzTowarPoKodzie(wierszOP.KodTowaru, session);

                if(towar == null || towar.Towar == null)
                {
                    logger.Trace($"Brak towaru o kodzie {wierszOP.KodTowaru}");
                    continue;
                }

                var wariant = ZnajdzWariantPoTowarzeINazwieWariantu(wierszOP.NazwaWariantuTowaru, towar, session);

                var operacja = ZnajdzOperacjePoKodzie(wierszOP.KodOperacji, session);

                // A missing variant is logged here. The next check then also writes the
                // missing-operation message and skips the row.
                if(wariant == null)
                {
                    logger.Trace($"Brak wariantu o nazwie |{wierszOP.NazwaWariantuTowaru}|  dla towaru |{wierszOP.KodTowaru}|");
                }

                if (wariant == null || operacja == null)
                {
                    logger.Trace($"Brak operacji o symbolu |{wierszOP.KodOperacji}|  dla towaru |{wierszOP.KodTowaru}|");
                    continue;
                }

                // Keyed by operation, variant and operation number. Example: two rows with
                // operation CUT on one variant, numbered 10 and 20, become two separate variant
                // operations.
                var operacjaWariantu = ZnajdzOperacjeWariantuPoOperacjiWariancieINumerzeOperacji(wierszOP.NumerOperacji, wariant, operacja, session);

                if (operacjaWariantu == null)
                {
                    operacjaWariantu = OperacjeWariantuSerwis.UtworzNowaOperacje(session);
                    operacjaWariantu.Operacja = operacja;
                    operacjaWariantu.Wariant = wariant;
                    // Adds the new operation to the variant's Operacje collection so the variant
                    // sees it before reload.
                    operacjaWariantu.Wariant.Operacje.Add(operacjaWariantu);
                }

                operacjaWariantu.Ilosc = wierszOP.Ilosc;
                operacjaWariantu.NrOperacji = wierszOP.NumerOperacji;
                operacjaWariantu.Kolejnosc = wierszOP.Kolejnosc;
                operacjaWariantu.Tj = wierszOP.Tj;
                operacjaWariantu.Tpz = wierszOP.Tpz;
                operacjaWariantu.Uwagi = wierszOP.Uwagi;
                operacjaWariantu.Opis = wierszOP.Opis;
                operacjaWariantu.MiejscePowstawaniaKosztow = wierszOP.MiejscePowstawaniaKosztow;
                operacjaWariantu.NormaNaGodzine = wierszOP.NormaNaGodzine;
                operacjaWariantu.StawkaAkord = wierszOP.StawkaAkordowa;
                operacjaWariantu.StawkaGodz = wierszOP.StawkaGodzinowa;

                // Runs after the field assignments, so values it copies onto the operation take
                // precedence.
                RozszerzonyObiektySerwis.KopiujObiekt(wierszOP, operacjaWariantu);

                operacjaWariantu.Save();
            }
            logger.Trace($"ImportujOperacjeWariantow - koniec");


        }

        /// <summary>
        /// Deletes every operation of each distinct item and variant pair named in the list. Pairs
        /// whose item or active variant cannot be found are left alone.
        /// </summary>
        private void UsunStareOperacjeWariantu(List<WierszOperacjaWariantu> lista, Session session)
        {
            AppTools.MyMsgBox.Wait("Usuwam stare operacje - proszę czekać...");
            // Tuple equality compares both components, so Distinct keeps one entry per pair.
            // Example: three rows for item A, variant V1 lead to one deletion pass for that
            // variant.
            var distinct = lista.Select(x => new Tuple<string, string>(x.KodTowaru, x.NazwaWariantuTowaru)).Distinct();
            foreach (var kodNazwaWariantu in distinct)
            {
                var towar = ZnajdzTowarPoKodzie(kodNazwaWariantu.Item1, session);
                if (towar != null)
                {
                    var wariant = ZnajdzWariantPoTowarzeINazwieWariantu(kodNazwaWariantu.Item2, towar, session);
                    if (wariant != null)
                    {
                        // Only Oids are collected, because XPO objects belong to the session that
                        // loaded them. They are reloaded by key in the separate UnitOfWork below
                        // before being deleted.
                        var operacjeWariantu = wariant.Operacje.Select(x => x.Oid).Distinct().ToList();

                        // The parameterless UnitOfWork uses XPO's default data layer. These
                        // deletions are committed on their own, independent of whatever later
                        // happens to the session passed in.
                        using (UnitOfWork unitOfWork = new UnitOfWork())
                        {
                            foreach (var oid in operacjeWariantu)
                            {
                                unitOfWork.Delete(unitOfWork.GetObjectByKey<OperacjaWariantu>(oid));
                            }
                            unitOfWork.CommitChanges();
                        }
                    }

                }

            }
            // Paired with the Wait call at the start of the method.
            AppTools.MyMsgBox.Wait();
        }

        /// <summary>
        /// Upserts components used by variant operations. A row needs the item, its active variant,
        /// the operation, the numbered variant operation and the component item to resolve;
        /// otherwise it is skipped.
        /// </summary>
        public void ImportujSkladnikiOperacji(Session session)
        {
            // Records components already written during this call, to tell a component's first row
            // from its repeats.
            var zaimportowane = new HashSet<SkladnikOperacjiWariantu>();
            foreach (var wierszSO in ZserializowaneDane.SkladnikiOperacji)
            {
                var towar = ZnajdzTowarPoKodzie(wierszSO.KodTowaru, session);

                if (towar == null || towar.Towar == null)
                    continue;

                var wariant = ZnajdzWariantPoTowarzeINazwieWariantu(wierszSO.NazwaWariantuTowaru, towar, session);

                var operacja = ZnajdzOperacjePoKodzie(wierszSO.KodOperacji, session);

                if(wariant != null && operacja != null)
                {
                
                    var operacjaWariantu = ZnajdzOperacjeWariantuPoOperacjiWariancieINumerzeOperacji(wierszSO.NumerOperacji, wariant, operacja, session);

                    if (operacjaWariantu != null)
                    {
                        var towarSkladnika = ZnajdzTowarPoKodzie(wierszSO.KodSkladnik, session);
                        if (towarSkladnika == null || towarSkladnika.Towar == null)
                            continue;
                        // The component's variant may come back null. The lookup below then
                        // matches an existing component regardless of variant, and a new component
                        // gets a null Wariant.
                        var wariantSkladnika = ZnajdzWariantPoTowarzeINazwieWariantu(wierszSO.NazwaWariantuSkladnika, towarSkladnika, session);

                        // A component is identified by operation, component item and, when given,
                        // variant.
                        var skladnikOperacji = ZnajdzSkladnikOperacji(operacjaWariantu, towarSkladnika.Towar, wariantSkladnika, session);
                        
                        if (skladnikOperacji == null)
                        {
                            skladnikOperacji = new SkladnikOperacjiWariantu(session);
                            skladnikOperacji.Operacja = operacjaWariantu;
                            operacjaWariantu.Skladniki.Add(skladnikOperacji);
                            skladnikOperacji.Skladnik = towarSkladnika.Towar;
                            skladnikOperacji.Wariant = wariantSkladnika;
                        }

                        // The first row of a component in this set replaces its stored quantities;
                        // duplicate rows in one set are summed.
                        var pierwszyWiersz = zaimportowane.Add(skladnikOperacji);
                        skladnikOperacji.Ilosc = (pierwszyWiersz ? 0 : skladnikOperacji.Ilosc) + wierszSO.Ilosc;
                        
                        // A row without a value leaves the stored one as it is.
                        if(wierszSO.IloscNaPartie != null)
                        {
                            // On repeat rows a stored null counts as 0. Example: stored null plus
                            // 1.5 gives 1.5.
                            skladnikOperacji.IloscNaPartie = (pierwszyWiersz ? 0 : skladnikOperacji.IloscNaPartie ?? 0) + wierszSO.IloscNaPartie;
                        }
                        if (wierszSO.IloscWProcentach != null)
                        {
                            skladnikOperacji.IloscWProcentach = (pierwszyWiersz ? 0 : skladnikOperacji.IloscWProcentach ?? 0) + wierszSO.IloscWProcentach;
                        }

                        skladnikOperacji.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Imports the Struktura list from ZserializowaneDane.
        /// </summary>
        public void ImportujStrukture(bool usuwacStareWarianty, Session session, bool oznaczajTowaryJakoDomyslne = false)
        {
            ImportujStrukture(ZserializowaneDane.Struktura, usuwacStareWarianty, session, oznaczajTowaryJakoDomyslne);
        }

        /// <summary>
        /// Builds variant structures. Rows are grouped by finished item and variant name, and the
        /// elements of each group become components with summed quantities. Missing variants of the
        /// item and its elements are created along the way. With usuwacStareWarianty, the named
        /// variants are deactivated first, so the second pass no longer finds them and creates new
        /// ones under the same names.
        /// </summary>
        public void ImportujStrukture(IEnumerable<WierszSkladnik> skladniki, bool usuwacStareWarianty, Session session, bool oznaczajTowaryJakoDomyslne = false)
        {

            AppTools.MyMsgBox.Wait();

            // pogrupuj skladniki wg wyrobu gotowego/wariantu i jego elementu (skladnik, odpad)
            var wyrobyGotowe = skladniki.ToList()
                .GroupBy(w => new { Kod = w.TowarKod, Wariant = w.TowarNazwaWariantu })
                .Select(w => new { Towar = w.Key, Elementy = w.ToList() });
                
            
            if (usuwacStareWarianty)
            {
                // dezaktywuje warianty przypisane do artykułu jako wyrób gotowy i skladników

                foreach (var wg in wyrobyGotowe)
                {
                    var towar = ZnajdzTowarPoKodzie(wg.Towar.Kod, session);
                    if (towar == null || towar.Towar == null) 
                        continue;

                    // Elements are merged by code. Fields other than the quantities come from the
                    // first row of each element. Example: two rows for element X with Ilosc 2 and
                    // 3 and waste 0.1 and 0.2 give Ilosc 5 and OdpadIlosc 0.3.
                    var elementyWyrobu = wg.Elementy
                        .GroupBy(w => w.ElementKod)
                        .Select(w =>
                            new
                            {
                                Element = w.FirstOrDefault(),
                                Ilosc = w.Sum(gw => gw.Ilosc),
                                OdpadIlosc = w.Sum(gw => gw.OdpadIlosc)
                            }
                        );

                    // The finished item's variant is deactivated inside this loop, so it is
                    // deactivated only when at least one element of the group resolves to an
                    // existing item.
                    foreach (var ew in elementyWyrobu)
                    {
                        var towarElementu = ZnajdzTowarPoKodzie(ew.Element.ElementKod, session);
                        if (towarElementu == null || towarElementu.Towar == null)
                            continue;

                        var wariantWyrobu = wg.Towar.Wariant;
                        if (!string.IsNullOrEmpty(wariantWyrobu))
                        {
                            var wariant = ZnajdzWariantPoTowarzeINazwieWariantu(wariantWyrobu, towar, session);
                            if (wariant != null)
                            {
                                wariant.AktywnyWariant = false;
                                wariant.Save();
                            }
                        }

                        // dezaktywuj wariant przypisany do elementu - skladnika lub odpadu

                        var wariantElementu = WyliczNazweWariantuDlaElementuSkladnika(ew.Element, skladniki);
                        if (!string.IsNullOrEmpty(wariantElementu))
                        {
                            var wariant = ZnajdzWariantPoTowarzeINazwieWariantu(wariantElementu, towarElementu, session);
                            if (wariant != null)
                            {
                                wariant.AktywnyWariant = false;
                                wariant.Save();
                            }
                        }
                    }
                }
            }

            foreach (var wg in wyrobyGotowe)
            {
                var towar = ZnajdzTowarPoKodzie(wg.Towar.Kod, session);
                if (towar == null || towar.Towar == null)
                    continue;

                // jeżeli wyrób gotowy ma dzielony zapis to dodaj wariant wyrobu gotowego

                XpoWarianty wariantWyrobu = null;
                // An empty variant name leaves wariantWyrobu null, and the element loop below then
                // adds no components for this group.
                if (!string.IsNullOrEmpty(wg.Towar.Wariant))
                {
                    wariantWyrobu = ZnajdzWariantPoTowarzeINazwieWariantu(wg.Towar.Wariant, towar, session);
                    // && binds tighter than ||: a new variant is made when none is found, or when
                    // the flag is off and the found variant already has components.
                    if (wariantWyrobu == null || !usuwacStareWarianty && wariantWyrobu.Skladniki.Count>0 )
                    {
                        var nazwaWariantu = wg.Towar.Wariant;
                        if (wariantWyrobu != null && !usuwacStareWarianty)
                        {
                            // Avoids reusing a populated variant by adding a suffix with the
                            // current variant count. Example: item with 2 variants and an existing
                            // populated "A" gives a new variant "A+2".
                            nazwaWariantu = $"{wg.Towar.Wariant}+{towar.Towar.Warianty.Count}";
                        }

                        wariantWyrobu = new XpoWarianty(session);
                        wariantWyrobu.Nazwa = nazwaWariantu;
                        wariantWyrobu.Produkt = towar.Towar;
                        
                        towar.Towar.Warianty.Add(wariantWyrobu);
                        wariantWyrobu.Save();

                        if (oznaczajTowaryJakoDomyslne)
                        {
                            WariantySerwis.OznaczWariantJakoDomyslny(wariantWyrobu);
                        }
                        
                        WariantySerwis.UsunPusteWarianty(towar.Towar, new XpoWarianty[] { wariantWyrobu });
                    }
                }

                var elementyWyrobu = wg.Elementy
                    .GroupBy(w => w.ElementKod)
                    .Select(w =>
                        new
                        {
                            Element = w.FirstOrDefault(),
                            Ilosc = w.Sum(gw => gw.Ilosc),
                            OdpadIlosc = w.Sum(gw => gw.OdpadIlosc)
                        }
                    );

                foreach (var ew in elementyWyrobu)
                {
                    var towarElementu = ZnajdzTowarPoKodzie(ew.Element.ElementKod, session);
                    if (towarElementu == null || towarElementu.Towar == null)
                        continue;

                    // jeżeli element ma dzielony zapis to dodaj jego wariant

                    XpoWarianty wariantElementu = null;
                    var wariantElementuNazwa = WyliczNazweWariantuDlaElementuSkladnika(ew.Element, skladniki);
                    if (!string.IsNullOrEmpty(wariantElementuNazwa))
                    {
                        wariantElementu = ZnajdzWariantPoTowarzeINazwieWariantu(wariantElementuNazwa, towarElementu, session);
                        // Unlike the finished item, an existing element variant is reused even
                        // when it already has components.
                        if (wariantElementu == null)
                        {                            
                            wariantElementu = new XpoWarianty(session);
                            wariantElementu.Nazwa = wariantElementuNazwa;
                            wariantElementu.Produkt = towarElementu.Towar;
                            towarElementu.Towar.Warianty.Add(wariantElementu);
                            wariantElementu.Save();
                            if (oznaczajTowaryJakoDomyslne)
                            {
                                WariantySerwis.OznaczWariantJakoDomyslny(wariantElementu);
                            }

                            WariantySerwis.UsunPusteWarianty(towarElementu.Towar
                                , new[]
                                {
                                    wariantElementu,
                                }
                            );
                            
                        }
                    }

                    // dodaj skladnik iilosc i odpad do wyrzobu gotowego

                    var towarOdpadu = ZnajdzTowarPoKodzie(ew.Element.OdpadKod, session);

                    // Components are attached only to a resolved finished-item variant; rows
                    // without a finished-item variant name add nothing.
                    if (wariantWyrobu != null)
                    {
                        var skladnik = session
                            .FindObject<XpoSkladniki>
                            (new GroupOperator(
                            new BinaryOperator("Skladnik", towarElementu.Towar),
                            new BinaryOperator("ParentWariant", wariantWyrobu))
                            );

                        if (skladnik == null)
                        {
                            skladnik = new XpoSkladniki(session);
                            skladnik.Skladnik = towarElementu.Towar;
                            skladnik.ParentWariant = wariantWyrobu;
                            wariantWyrobu.Skladniki.Add(skladnik);
                        }


                        // Ilosc always takes the summed value. IloscNetto is filled from it only
                        // while it is 0, so a net quantity set earlier survives reimports.
                        skladnik.Ilosc = ew.Ilosc;

                        if(skladnik.IloscNetto == 0)
                            skladnik.IloscNetto = ew.Ilosc;

                        skladnik.WariantSkladnika = wariantElementu;
                        if (towarOdpadu != null)
                            skladnik.Odpad = towarOdpadu.Towar;
                        // The waste quantity is always overwritten with the sum, even when the
                        // waste item was not found.
                        skladnik.OdpadIlosc = ew.OdpadIlosc;
                        skladnik.IloscWProcentach = ew.Element.IloscWProcentach;
                        skladnik.Kolejnosc = ew.Element.Kolejnosc;
                        skladnik.Uwagi = ew.Element.Uwagi;
                        skladnik.Opis = ew.Element.Opis;

                        // An empty unit in the row keeps the component's current unit.
                        if (!string.IsNullOrEmpty(ew.Element.Jednostka))
                        {
                            skladnik.Jednostka = ew.Element.Jednostka;
                        }
                          
                          
                        skladnik.Save();
                    }
                };

            }

        }


        /// <summary>
        /// Returns the element row's own variant name. When that is empty, it returns the variant
        /// name of the first row in which the element appears as the finished item, or the empty
        /// value when no such row exists.
        /// </summary>
        private string WyliczNazweWariantuDlaElementuSkladnika(WierszSkladnik skladnik, IEnumerable<WierszSkladnik> skladniki)
        {
            var wariantElementu = skladnik.ElementNazwaWariantu;
            if (string.IsNullOrEmpty(wariantElementu))
            {

                // Only the first matching row is used. If that row has no variant name, the
                // element gets no variant even when later rows name one.
                var skladnikElementuStruktury =
                    skladniki
                    .FirstOrDefault(sk => sk.TowarKod == skladnik.ElementKod);

                if (skladnikElementuStruktury != null)
                    wariantElementu = skladnikElementuStruktury.TowarNazwaWariantu;

            }

            return wariantElementu;
        }

    }
}
