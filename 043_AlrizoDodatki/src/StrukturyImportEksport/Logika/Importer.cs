/*
 * Imports production master data from spreadsheet workbooks read with NPOI into an XPO session.
 * The data covers operation and machine dictionaries, employees, departments, catalogue items,
 * item and operation machine links, variant operations, operation components and product
 * structures. Most public Importuj methods follow one path: open the file, collect the sheets for
 * a base name through SheetManagementHelper.GetSplitSheets, turn each row into a Wiersz object
 * with WczytajDaneZWiersza, then match each row to a stored record by a key, create one when none
 * is found, copy the values and save it. The static Znajdz methods are the lookups these matches
 * share. The catalogue import does its work in BackgroundWorker handlers behind a progress dialog
 * and gathers failures in listaBledow, and the operation, catalogue and structure imports also
 * accept already-read row lists.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using static Alrizo.Baza.Db;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.Dodatki.StrukturyImportEksport.Modele;
using Alrizo.Dodatki.StrukturyImportEksportXlsx.Helpers;
using Alrizo.Tools.Logowanie;
using NPOI;
using NPOI.SS.UserModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static AppTools.UI.RaportowaniePostepuPracView;

namespace Alrizo.Dodatki.StrukturyImportEksport.Logika
{
    /// <summary>
    /// Holds the shared error log and the add-to-catalogue switch used by the catalogue import; the
    /// other imports keep no instance state apart from the logger.
    /// </summary>
    public class Importer
    {
        /// <summary>
        /// Collects error text from the catalogue import across calls on the same instance; no
        /// method here clears it, and the setter is the only way to replace it. Entries are
        /// appended from inside the background worker's handler.
        /// </summary>
        private StringBuilder listaBledow = new StringBuilder();
        public StringBuilder ListaBledow
        {
            get { return listaBledow; }
            set { listaBledow = value; }
        }
        private Logger logger = new Logger("Importer");
        /// <summary>
        /// When true, the catalogue import creates or updates items through Mag.AddTowar before
        /// writing the extended fields; when false it only updates items that already exist and
        /// records missing codes in listaBledow. It also decides whether the file-based
        /// ImportujKartoteke stops on invalid rows.
        /// </summary>
        private bool dodawacPozycjeDoKartoteki = true;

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

        public Importer()
        {

        }

        /// <summary>
        /// Czyta plik exportu do kartoteki i wczytuje je do bazy
        /// </summary>
        /// <param name="plikEksportu"></param>
        public void ImportujSlownikOperacji(string plikEksportu, Session session)
        {


            // The file is opened read-only and closed as soon as the workbook object has been
            // built; all further reads go to the workbook. Every file-based import below starts
            // with this same sequence.
            IWorkbook workBook = null;
            using (var fs = new FileStream(plikEksportu, FileMode.Open, FileAccess.Read))
            {
                workBook = WorkbookFactory.Create(fs, ImportOption.All);
            }

            var originalSheetName = "slownikOperacji";
            // GetSplitSheets gives the sheets that belong to the base name, so one logical table
            // may span several sheets; all of them are read into one list before any database work
            // starts.
            var sheets =
                SheetManagementHelper.GetSplitSheets(originalSheetName, workBook);


            var stworzonyPlikiWierszeWszystkie = new List<WierszOperacja>();

            foreach (var sheet in sheets)
            {
                IRow odczytanyWierszArkusza;
                // Sheets named exactly with the base name, or with the base name followed by 1,
                // start at row index 1, so their row 0 is never read; any other sheet from the
                // split set starts at row 0. For example slownikOperacji1 starts at 1 and
                // slownikOperacji2 at 0. The other imports apply the same rule.
                int i = sheet.SheetName != "slownikOperacji" && sheet.SheetName != "slownikOperacji1" ? 0 : 1;
                bool kontynuujOdczyt = true;

                // Reading a sheet stops at the first row index that has no row, or whose first or
                // second cell is missing, and rows after such a gap are not read. With rows 1 to 5
                // filled and row 6 empty, only rows 1 to 5 are read even if row 7 holds data.
                while (kontynuujOdczyt)
                {
                    // The wait message is updated with the row index before each read.
                    AppTools.MyMsgBox.Wait($"Import wiersza slownika operacji : {i.ToString()}");
                    odczytanyWierszArkusza = sheet.GetRow(i);
                    if (odczytanyWierszArkusza == null)
                    {
                        kontynuujOdczyt = false;
                    }
                    else
                    {
                        if (odczytanyWierszArkusza.GetCell(0) == null || odczytanyWierszArkusza.GetCell(1) == null)
                        {
                            kontynuujOdczyt = false;
                        }
                        else
                        {
                            var wczytanyWiersz = new WierszOperacja();
                            wczytanyWiersz.WczytajDaneZWiersza(odczytanyWierszArkusza);
                            stworzonyPlikiWierszeWszystkie.Add(wczytanyWiersz);
                            i++;
                        }
                    }
                }
            }

            AppTools.MyMsgBox.Wait();
            // All operation types are loaded once before the loop; a type created for the file is
            // appended to this list, so later rows naming the same new type reuse that object
            // instead of creating another XpoTypyOperacji.
            var operacjeWSystemie = session
                .Query<XpoTypyOperacji>()
                .ToList();

            foreach (var wczytanyWiersz in stworzonyPlikiWierszeWszystkie)
            {
                // Rows are matched to stored operations by Symbol equal to the row's Kod; an
                // unmatched code creates a new XpoOperacje, and operations not named in the file
                // are left untouched.
                var operacjaZSubiekta = ZnajdzOperacjePoKodzie(wczytanyWiersz.Kod, session);
                if (operacjaZSubiekta == null)
                {
                    operacjaZSubiekta = new XpoOperacje(session);
                }


                operacjaZSubiekta.Symbol = wczytanyWiersz.Kod;
                operacjaZSubiekta.Nazwa = wczytanyWiersz.Nazwa;
                operacjaZSubiekta.Tj = wczytanyWiersz.Tj;
                operacjaZSubiekta.Tpz = wczytanyWiersz.Tpz;
                operacjaZSubiekta.StawkaAkord = wczytanyWiersz.StawkaAkordowa;
                operacjaZSubiekta.StawkaGodz = wczytanyWiersz.StawkaGodzinowa;
                operacjaZSubiekta.MiejscePowstawaniaKosztow = wczytanyWiersz.MiejscePowstawaniaKosztow;
                operacjaZSubiekta.Opis = wczytanyWiersz.Opis;

                // An empty type name leaves the operation's current type as it is; a non-empty one
                // is matched against Nazwa of the loaded types by exact, case-sensitive
                // comparison.
                if (!string.IsNullOrEmpty(wczytanyWiersz.TypOperacji))
                {
                    var operacjaDlaTypuZSysemu = operacjeWSystemie.FirstOrDefault(to => to.Nazwa == wczytanyWiersz.TypOperacji);
                    if (operacjaDlaTypuZSysemu == null)
                    {
                        operacjaDlaTypuZSysemu = new XpoTypyOperacji(session) { Nazwa = wczytanyWiersz.TypOperacji };
                        operacjeWSystemie.Add(operacjaDlaTypuZSysemu);
                    }

                    operacjaZSubiekta.TypOperacji = operacjaDlaTypuZSysemu;
                }

                // KopiujObiekt runs after the explicit assignments, so any property it sets on the
                // operation ends up with the value it gives rather than the one assigned above.
                RozszerzonyObiektySerwis.KopiujObiekt(wczytanyWiersz, operacjaZSubiekta);
                operacjaZSubiekta.Save();
            }
        }

        /// <summary>
        /// Resolves an operation code for every import that needs one; null means no operation has
        /// that Symbol, which the dictionary import treats as a new record and the link imports
        /// treat as a row to skip.
        /// </summary>
        public static XpoOperacje ZnajdzOperacjePoKodzie(string symbol, Session session)
        {
            return session.FindObject<XpoOperacje>(new BinaryOperator("Symbol", symbol, BinaryOperatorType.Equal));
        }

        /// <summary>
        /// Machine lookup by Symbol; null means no match, which the machine dictionary import turns
        /// into a new machine and the link imports into a skipped row.
        /// </summary>
        public static XpoMaszyny ZnajdzMaszynePoKodzie(string symbol, Session session)
        {
            return session.FindObject<XpoMaszyny>(new BinaryOperator("Symbol", symbol, BinaryOperatorType.Equal));
        }

        /// <summary>
        /// Department lookup by Symbol through a LINQ query; FirstOrDefault gives null when none
        /// matches, and ImportujWydzialy then creates a department while the catalogue import keeps
        /// the item's current one.
        /// </summary>
        public static XpoWydzialy ZnajdzWydzialPoKodzie(string symbol, Session session)
        {
            return session.Query<XpoWydzialy>().FirstOrDefault(w => w.Symbol.Equals(symbol));
        }
        /// <summary>
        /// Employees are matched by exact first name and surname with no other key, so rows with
        /// equal first name and surname update one and the same employee.
        /// </summary>
        public static Pracownik ZnajdzPracownikaPoImieniuINazwisku(string imie, string nazwisko, Session session)
        {
            return session.Query<Pracownik>().FirstOrDefault(p => p.Imie == imie && p.Nazwisko == nazwisko);
        }

        /// <summary>
        /// Catalogue lookup by Kod on XpoTowView; the imports then work on its Towar property,
        /// which they check for null separately.
        /// </summary>
        public static XpoTowView ZnajdzTowarPoKodzie(string kod, Session session)
        {
            return session.Query<XpoTowView>().FirstOrDefault(w => w.Kod.Equals(kod));
        }
        /// <summary>
        /// Only active variants are candidates: a variant with AktywnyWariant false is never
        /// returned, which is what lets the structure import hide old variants and create fresh
        /// ones under the same name. The product is compared by towar.Towar.Oid, so towar and its
        /// Towar must not be null.
        /// </summary>
        public static XpoWarianty ZnajdzWariantPoTowarzeINazwieWariantu(string nazwaWariantu, XpoTowView towar, Session session)
        {
            return
                session
                .Query<XpoWarianty>()
                .Where(w => w.Nazwa == nazwaWariantu && w.AktywnyWariant && w.Produkt.Oid == towar.Towar.Oid)
                .FirstOrDefault();
        }
        /// <summary>
        /// A variant operation is found only by operation, variant and operation number together,
        /// so the same operation in one variant under a different NrOperacji is a separate match.
        /// </summary>
        public static OperacjaWariantu ZnajdzOperacjeWariantuPoOperacjiWariancieINumerzeOperacji(string numerOperacji, XpoWarianty wariant, XpoOperacje operacja, Session sesja)
        {
            return sesja.FindObject<OperacjaWariantu>(
                new GroupOperator(
                    new BinaryOperator("Operacja", operacja),
                    new BinaryOperator("Wariant", wariant),
                    new BinaryOperator("NrOperacji", numerOperacji)));
        }
        /// <summary>
        /// A null wariant drops the variant condition, so any component of that item on the
        /// operation matches whatever its variant; a non-null wariant must match exactly.
        /// </summary>
        public static SkladnikOperacjiWariantu ZnajdzSkladnikOperacji(OperacjaWariantu operacjaWariantu, XpoTowary towar, XpoWarianty wariant, Session session)
        {
            var skladnikOperacji = session.Query<SkladnikOperacjiWariantu>()
                    .Where(s => s.Operacja == operacjaWariantu && s.Skladnik == towar && (wariant == null || s.Wariant == wariant)).FirstOrDefault();

            return skladnikOperacji;
        }
        /// <summary>
        /// Czyta plik exportu do kartoteki i wczytuje je do bazy
        /// </summary>
        /// <param name="plikEksportu"></param>
        public void ImportujSlownikMaszyn(string plikEksportu, Session session)
        {
            // Reads the machine dictionary sheets and creates or updates XpoMaszyny by Symbol;
            // only Symbol, Nazwa, Opis and KosztGodz are written.
            IWorkbook workBook = null;
            using (var fs = new FileStream(plikEksportu, FileMode.Open, FileAccess.Read))
            {
                workBook = WorkbookFactory.Create(fs, ImportOption.All);

            }

            var originalSheetName = "slownikMaszyn";
            var sheets =
                SheetManagementHelper.GetSplitSheets(originalSheetName, workBook);


            var stworzonyPlikiWierszeWszystkie = new List<WierszMaszyna>();

            foreach (var sheet in sheets)
            {
                IRow odczytanyWierszArkusza;
                int i = sheet.SheetName != originalSheetName && sheet.SheetName != originalSheetName + "1" ? 0 : 1;
                bool kontynuujOdczyt = true;

                while (kontynuujOdczyt)
                {
                    AppTools.MyMsgBox.Wait($"Import wiersza slownika maszyn : {i.ToString()}");
                    odczytanyWierszArkusza = sheet.GetRow(i);
                    if (odczytanyWierszArkusza == null)
                    {
                        kontynuujOdczyt = false;
                    }
                    else
                    {
                        if (odczytanyWierszArkusza.GetCell(0) == null || odczytanyWierszArkusza.GetCell(1) == null)
                        {
                            kontynuujOdczyt = false;
                        }
                        else
                        {
                            var wczytanyWiersz = new WierszMaszyna();
                            wczytanyWiersz.WczytajDaneZWiersza(odczytanyWierszArkusza);
                            stworzonyPlikiWierszeWszystkie.Add(wczytanyWiersz);
                            i++;
                        }
                    }
                }
            }

            AppTools.MyMsgBox.Wait();
            foreach (var wczytanyWiersz in stworzonyPlikiWierszeWszystkie)
            {
                // Unknown codes create a new machine; nothing is deleted, so machines missing from
                // the file stay as they are.
                var maszynaZSubiekta = ZnajdzMaszynePoKodzie(wczytanyWiersz.Kod, session);
                if (maszynaZSubiekta == null)
                {
                    maszynaZSubiekta = new XpoMaszyny(session);
                }


                maszynaZSubiekta.Symbol = wczytanyWiersz.Kod;
                maszynaZSubiekta.Nazwa = wczytanyWiersz.Nazwa;
                maszynaZSubiekta.Opis = wczytanyWiersz.Opis;
                maszynaZSubiekta.KosztGodz = wczytanyWiersz.KosztGodzinowy;


                maszynaZSubiekta.Save();

            }
        }

        /// <summary>
        /// Czyta plik exportu do kartoteki i wczytuje je do bazy
        /// </summary>
        /// <param name="plikEksportu"></param>
        public void ImportujPracownikow(string plikEksportu, Session session)
        {
            // Creates or updates employees from the pracownicy sheets; since the key is first name
            // plus surname, changing either in the file leads to a new employee rather than a
            // renamed one.
            IWorkbook workBook = null;
            using (var fs = new FileStream(plikEksportu, FileMode.Open, FileAccess.Read))
            {
                workBook = WorkbookFactory.Create(fs, ImportOption.All);

            }

            var originalSheetName = "pracownicy";
            var sheets =
                SheetManagementHelper.GetSplitSheets(originalSheetName, workBook);


            var stworzonyPlikiWierszeWszystkie = new List<WierszPracownik>();

            foreach (var sheet in sheets)
            {
                IRow odczytanyWierszArkusza;
                int i = sheet.SheetName != originalSheetName && sheet.SheetName != originalSheetName + "1" ? 0 : 1;
                bool kontynuujOdczyt = true;

                while (kontynuujOdczyt)
                {
                    AppTools.MyMsgBox.Wait($"Import wiersza wydzialow : {i.ToString()}");
                    odczytanyWierszArkusza = sheet.GetRow(i);
                    if (odczytanyWierszArkusza == null)
                    {
                        kontynuujOdczyt = false;
                    }
                    else
                    {
                        if (odczytanyWierszArkusza.GetCell(0) == null || odczytanyWierszArkusza.GetCell(1) == null)
                        {
                            kontynuujOdczyt = false;
                        }
                        else
                        {
                            var wczytanyWiersz = new WierszPracownik();
                            wczytanyWiersz.WczytajDaneZWiersza(odczytanyWierszArkusza);
                            stworzonyPlikiWierszeWszystkie.Add(wczytanyWiersz);
                            i++;
                        }
                    }
                }
            }

            AppTools.MyMsgBox.Wait();
            foreach (var wczytanyWiersz in stworzonyPlikiWierszeWszystkie)
            {
                var pracownikZSubiekta = ZnajdzPracownikaPoImieniuINazwisku(wczytanyWiersz.Imie, wczytanyWiersz.Nazwisko, session);
                if (pracownikZSubiekta == null)
                {
                    pracownikZSubiekta = new Pracownik(session);
                }


                pracownikZSubiekta.Aktywny = wczytanyWiersz.Aktywny;
                pracownikZSubiekta.CzasPracyDzienny = wczytanyWiersz.CzasPracyDzienny;
                pracownikZSubiekta.CzasPracyMiesieczny = wczytanyWiersz.CzasPracyMiesieczny;
                pracownikZSubiekta.Haslo = wczytanyWiersz.Haslo;
                pracownikZSubiekta.IdWSystemieMagazynowym = wczytanyWiersz.IdWSystemieMagazynowym;
                pracownikZSubiekta.Imie = wczytanyWiersz.Imie;
                pracownikZSubiekta.Kod = wczytanyWiersz.Kod;
                pracownikZSubiekta.KodKreskowy = wczytanyWiersz.KodKreskowy;
                pracownikZSubiekta.Mnoznik = wczytanyWiersz.Mnoznik;
                pracownikZSubiekta.Nazwisko = wczytanyWiersz.Nazwisko;
                pracownikZSubiekta.Nip = wczytanyWiersz.NIP;
                pracownikZSubiekta.Opis = wczytanyWiersz.Opis;
                pracownikZSubiekta.Stanowisko = wczytanyWiersz.Stanowisko;
                pracownikZSubiekta.Wydzial = wczytanyWiersz.Wydzial;

                pracownikZSubiekta.Save();

            }
        }
        /// <summary>
        /// Czyta plik exportu do kartoteki i wczytuje je do bazy
        /// </summary>
        /// <param name="plikEksportu"></param>
        public void ImportujWydzialy(string plikEksportu, Session session)
        {
            // Creates or updates departments from the wydzialy sheets by Symbol, copying the
            // numeric, flag and print settings field by field.
            IWorkbook workBook = null;
            using (var fs = new FileStream(plikEksportu, FileMode.Open, FileAccess.Read))
            {
                workBook = WorkbookFactory.Create(fs, ImportOption.All);

            }

            var originalSheetName = "wydzialy";
            var sheets =
                SheetManagementHelper.GetSplitSheets(originalSheetName, workBook);


            var stworzonyPlikiWierszeWszystkie = new List<WierszWydzial>();

            foreach (var sheet in sheets)
            {
                IRow odczytanyWierszArkusza;
                int i = sheet.SheetName != originalSheetName && sheet.SheetName != originalSheetName + "1" ? 0 : 1;
                bool kontynuujOdczyt = true;

                while (kontynuujOdczyt)
                {
                    AppTools.MyMsgBox.Wait($"Import wiersza wydzialow : {i.ToString()}");
                    odczytanyWierszArkusza = sheet.GetRow(i);
                    if (odczytanyWierszArkusza == null)
                    {
                        kontynuujOdczyt = false;
                    }
                    else
                    {
                        if (odczytanyWierszArkusza.GetCell(0) == null || odczytanyWierszArkusza.GetCell(1) == null)
                        {
                            kontynuujOdczyt = false;
                        }
                        else
                        {
                            var wczytanyWiersz = new WierszWydzial();
                            wczytanyWiersz.WczytajDaneZWiersza(odczytanyWierszArkusza);
                            stworzonyPlikiWierszeWszystkie.Add(wczytanyWiersz);
                            i++;
                        }
                    }
                }
            }

            AppTools.MyMsgBox.Wait();
            foreach (var wczytanyWiersz in stworzonyPlikiWierszeWszystkie)
            {
                // Departments missing from the file are neither removed nor changed.
                var wydzialZSubiekta = ZnajdzWydzialPoKodzie(wczytanyWiersz.Kod, session);
                if (wydzialZSubiekta == null)
                {
                    wydzialZSubiekta = new XpoWydzialy(session);
                }


                wydzialZSubiekta.Symbol = wczytanyWiersz.Kod;
                wydzialZSubiekta.Nazwa = wczytanyWiersz.Nazwa;
                wydzialZSubiekta.Numer = wczytanyWiersz.Numer;
                wydzialZSubiekta.WzorWydruku = wczytanyWiersz.WzorzecWydruku;
                wydzialZSubiekta.SposobZakon = wczytanyWiersz.SposobZakonczenia;
                wydzialZSubiekta.Kolejnosc = wczytanyWiersz.Kolejnosc;
                wydzialZSubiekta.IsZaopatrzenie = wczytanyWiersz.CzyZaopatrzenie;
                wydzialZSubiekta.IsRealizacja = wczytanyWiersz.CzyRealizacja;
                wydzialZSubiekta.IsWysylka = wczytanyWiersz.CzyWysylka;
                wydzialZSubiekta.IsKl = wczytanyWiersz.CzyKl;
                wydzialZSubiekta.IsExpress = wczytanyWiersz.CzyExpress;
                wydzialZSubiekta.CzyZlecZbior = wczytanyWiersz.CzyZlecenieZbiorcze;
                wydzialZSubiekta.CzyZmienneMagazyny = wczytanyWiersz.CzyZmienneMagazyny;
                wydzialZSubiekta.CzyMagazynAlrizo = wczytanyWiersz.CzyMagazynAlrizo;
                wydzialZSubiekta.CzyKooperacja = wczytanyWiersz.CzyKooperacja;
                wydzialZSubiekta.CzyBlokadaIlosci = wczytanyWiersz.CzyBlokadaIlosci;
                wydzialZSubiekta.BezDokum = wczytanyWiersz.CzyBezDokumentow;
                wydzialZSubiekta.Etykieta = wczytanyWiersz.Etykieta;


                wydzialZSubiekta.Save();

            }
        }


        /// <summary>
        /// Czyta plik exportu do kartoteki i wczytuje je do bazy
        /// </summary>
        /// <param name="plikEksportu"></param>
        public void ImportujKartoteke(string plikEksportu, Session session, int idGrupy = 0, bool przycinajNazwe = false, bool kopiujNazweDoOpisu = false)
        {
            // Works in two phases: the DoWork handler below reads the kartoteka sheets into
            // WierszTowar rows behind a progress dialog, then the rows are validated and the list
            // overload writes them to the database.
            IWorkbook workBook = null;
            using (var fs = new FileStream(plikEksportu, FileMode.Open, FileAccess.Read))
            {
                workBook = WorkbookFactory.Create(fs, ImportOption.All);
            }

            var originalSheetName = "kartoteka";
            var sheets = SheetManagementHelper.GetSplitSheets(originalSheetName, workBook);
            // The total used for progress and as a row limit is the sum of LastRowNum over the
            // split sheets; LastRowNum is zero-based, so a sheet with rows 0 to 99 contributes 99.
            var iloscWierszy = sheets.Sum(s => s.LastRowNum);

            var lista = new List<WierszTowar>();
            int wierszGlobalny = 0;

            using (var worker = new BackgroundWorker())
            {
                worker.WorkerSupportsCancellation = true;
                worker.WorkerReportsProgress = true;
                worker.DoWork += (sender, args) =>
                {
                    foreach (var sheet in sheets)
                    {
                        // Only sheets whose name contains kartoteka are read here, a check the
                        // other imports do not make.
                        if (sheet.SheetName.Contains(originalSheetName))
                        {
                            logger.Trace($"Import zakladki {sheet.SheetName} wczytywanie danych");
                            IRow odczytanyWierszArkusza;
                            int i = sheet.SheetName != originalSheetName && sheet.SheetName != originalSheetName + "1" ? 0 : 1;
                            var progress = pobierzProgress(wierszGlobalny, iloscWierszy);
                            // The first report for each sheet passes the running row count
                            // together with the sheet name as user state.
                            worker.ReportProgress(wierszGlobalny, sheet.SheetName);
                            bool kontynuujOdczyt = true;

                            while (kontynuujOdczyt)
                            {
                                logger.Trace($"Import wiersza {i}  z zakladki {sheet.SheetName} ");
                                // Cancellation is checked before each row; setting args.Cancel
                                // ends this sheet, and the outer loop still moves to the next
                                // matching sheet, where the same check stops it at once.
                                if (worker.CancellationPending)
                                {
                                    args.Cancel = true;
                                    kontynuujOdczyt = false;
                                }
                                else
                                {
                                    odczytanyWierszArkusza = sheet.GetRow(i);
                                    // Besides the usual empty-row stop, reading also ends once the
                                    // row index within the sheet passes the total taken over all
                                    // sheets.
                                    if (odczytanyWierszArkusza == null || odczytanyWierszArkusza.GetCell(0) == null || odczytanyWierszArkusza.GetCell(1) == null || i > iloscWierszy)
                                    {
                                        kontynuujOdczyt = false;
                                    }
                                    else
                                    {
                                        var wczytanyWiersz = new WierszTowar();
                                        wczytanyWiersz.WczytajDaneZWiersza(odczytanyWierszArkusza);
                                        lista.Add(wczytanyWiersz);
                                        i++;
                                        // wierszGlobalny is captured by the handler and counts
                                        // rows across all sheets, so progress continues from one
                                        // sheet into the next.
                                        progress = pobierzProgress(++wierszGlobalny, iloscWierszy);
                                        worker.ReportProgress(progress);
                                    }
                                }
                            }

                            worker.ReportProgress(100);
                        }
                    }
                };

                var frmProgress = new AppTools.UI.RaportowaniePostepuPracView(worker, 0, iloscWierszy, 1, false) { Text = "Wczytywanie pozycji kartoteki z arkusza" };
                // ShowDialog is modal, so the code after it runs only once the dialog has been
                // closed.
                frmProgress.ShowDialog();
            }

            var bledy = new StringBuilder();
            // listaDoImportu holds the rows for which JestPoprawny returns false; JestPoprawny
            // receives the shared bledy builder, and that builder's text is what the warning below
            // shows.
            var listaDoImportu = lista.Where(w => !w.JestPoprawny(bledy)).ToList();

            // The import stops with an exception when items are to be added, at least one such row
            // exists and name trimming is off; with trimming on, or with adding disabled, the read
            // rows go on to the database phase.
            if (DodawacPozycjeDoKartoteki && listaDoImportu.Count > 0 && !przycinajNazwe)
            {
                AppTools.MyMsgBox.Uwaga("Import kartotek : Wystąpiły błędy przy imporcie", bledy.ToString());
                throw new Exception("Wystąpily bledy przy imporcie kartotek");
            }

            // The whole list of read rows is passed on, not only listaDoImportu.
            ImportujKartoteke(session, lista, idGrupy, przycinajNazwe, kopiujNazweDoOpisu);
        }

        private static int pobierzProgress(int obecnyWiersz, int iloscWierszy)
        {
            // Divides the rows reached by the total and rounds up: 3 of 10 gives 0.3, rounded to
            // 1, and 0 rows gives 0. A total of zero makes the decimal division throw
            // DivideByZeroException.
            var progress = (int)Math.Ceiling((decimal)obecnyWiersz / (decimal)iloscWierszy);
            return progress;
        }

        public void ImportujKartoteke(Session session, List<WierszTowar> lista, int idGrupy = 0, bool przycinajNazwe = false, bool kopiujNazweDoOpisu = false)
        {
            // Each row is written inside its own try block in the BackgroundWorker handler, so a
            // failing item is recorded in listaBledow and the loop moves on to the next one.
            int obecnyWiersz = 0;
            string komunikat = string.Empty;
            var iloscWierszy = lista.Count;
            var bledy = new StringBuilder();

            using (var workerDodawaniePozycjiKartoteki = new BackgroundWorker())
            {
                workerDodawaniePozycjiKartoteki.WorkerSupportsCancellation = true;
                workerDodawaniePozycjiKartoteki.WorkerReportsProgress = true;

                workerDodawaniePozycjiKartoteki.DoWork += (sender, args) =>
                {
                    workerDodawaniePozycjiKartoteki.ReportProgress(0);
                    foreach (var pozycja in lista)
                    {
                        try
                        {
                            // A cancel request ends the whole handler at the next item; items
                            // already saved stay saved.
                            if (workerDodawaniePozycjiKartoteki.CancellationPending)
                            {
                                args.Cancel = true;
                                return;
                            }

                            logger.Trace("Import towaru dane w subiekcie " + pozycja.Kod);
                            // This first lookup only decides whether Mag.AddTowar receives an
                            // existing Id and whether a missing item is skipped when adding is
                            // off.
                            var pozycjaXpo = ZnajdzTowarPoKodzie(pozycja.Kod, session);

                            komunikat = $"Dodawanie towaru : {pozycja.Kod}";

                            if (dodawacPozycjeDoKartoteki)
                            {
                                try
                                {
                                    // TowRow carries the basic item data for Mag.AddTowar; a found
                                    // item contributes its TowId, otherwise Id keeps its default
                                    // value.
                                    var towarStru = new Alrizo.Types.TowRow();
                                    if (pozycjaXpo != null)
                                    {
                                        towarStru.Id = pozycjaXpo.TowId;
                                    }

                                    // Rodzaj is mapped to TypTowaru by name through Enum.Parse; a
                                    // name with no matching member throws, and the inner catch
                                    // records it and skips the row.
                                    towarStru.Typ = (Alrizo.Types.TypTowaru)Enum.Parse(typeof(Alrizo.Types.TypTowaru), pozycja.Rodzaj.ToString());
                                    towarStru.Kod = pozycja.Kod;
                                    towarStru.Nazwa = pozycja.Nazwa;
                                    towarStru.Opis = pozycja.Opis ?? string.Empty;

                                    // & binds tighter than &&, so the test reads (row invalid and
                                    // trimming on) and name too long; JestPoprawny runs for every
                                    // row here and may add text to the local bledy builder. With a
                                    // limit of 100, a 120-character name is cut to its first 100
                                    // characters.
                                    if (!pozycja.JestPoprawny(bledy) & przycinajNazwe && towarStru.Nazwa.Length > Mag.MaxDlugoscNazwaTowaru)
                                    {
                                        towarStru.Nazwa = towarStru.Nazwa.Substring(0, Mag.MaxDlugoscNazwaTowaru);
                                    }

                                    // Whenever trimming or copying is on, the full, untrimmed name
                                    // from the row is appended to the description after any text
                                    // already there: Opis X and name Y give XY.
                                    if (przycinajNazwe | kopiujNazweDoOpisu)
                                    {
                                        towarStru.Opis += pozycja.Nazwa;
                                    }
                                    towarStru.Jm = pozycja.Jednostka;
                                    // These four fields are set to empty strings for every row.
                                    towarStru.Uwagi = string.Empty;
                                    towarStru.Ean = string.Empty;
                                    towarStru.Pkwiu = string.Empty;
                                    towarStru.Sww = string.Empty;
                                    towarStru.CenaEw = pozycja.CenaEwidencyjna;
                                    towarStru.IdGrupy = idGrupy;


                                    // The row's features are copied into a fresh list that goes to
                                    // AddTowar as an ArrayList; a null or empty Cechy gives an
                                    // empty list.
                                    var cechyStru = new List<Alrizo.Types.CechaStru>();
                                    if (pozycja.Cechy != null && pozycja.Cechy.Count > 0)
                                    {
                                        cechyStru.AddRange(pozycja.Cechy);
                                    }

                                    // A positive IdGrupy on the row overrides the idGrupy
                                    // argument; zero or less keeps the argument.
                                    if (pozycja.IdGrupy > 0)
                                    {
                                        towarStru.IdGrupy = pozycja.IdGrupy;
                                    }

                                    // towarStru is passed by ref, so AddTowar can change it; the
                                    // item is still looked up again below by the row's Kod, not by
                                    // anything AddTowar returns.
                                    Mag.AddTowar(ref towarStru, new ArrayList(cechyStru));
                                    logger.Trace("Zakutalizowane dane w subiekcie " + towarStru.Kod);
                                }
                                catch (System.Exception ex)
                                {
                                    // A failure while adding skips the extended fields and the
                                    // progress step for this row.
                                    listaBledow.AppendLine(string.Format("Wystąpił błąd przy próbie dodania towaru : {0}. {1}", pozycja.Kod, ex.ToString()));
                                    continue;
                                }
                            }
                            else
                            {
                                // With adding disabled, unknown codes are recorded as errors and
                                // skipped, and known ones go on to the extended fields.
                                if (pozycjaXpo == null)
                                {
                                    listaBledow.AppendLine($"Brak towaru w kartotece : {pozycja.Kod}");
                                    continue;
                                }
                            }

                            // Looked up again because AddTowar may have just created the item that
                            // the first lookup did not find.
                            pozycjaXpo = ZnajdzTowarPoKodzie(pozycja.Kod, session);
                            if (pozycjaXpo != null)
                            {
                                var towar = pozycjaXpo.Towar;
                                towar.TypSkladnika = pozycja.Typ;
                                towar.KosztyZarzadu = pozycja.KosztyZarzadu;
                                towar.MiejscePowstawaniaKosztow = pozycja.MiejscePowstawaniaKosztow;
                                towar.NormaNaGodzine = pozycja.NormaNaGodzine;
                                towar.NarzutMat = pozycja.NarzutMaterialowy;
                                towar.NarzutRob = pozycja.NarzutRobocizny;
                                towar.Notatki = pozycja.Notatki;
                                towar.NrRysunku = pozycja.NrRysunku;
                                towar.Precyzja = pozycja.Precyzja;
                                towar.ProduktGotowy = pozycja.ProduktGotowy;
                                towar.Tpz = pozycja.Tpz;
                                towar.Tj = pozycja.Tj;
                                towar.Tkw = pozycja.Tkw;
                                towar.TypStawki = pozycja.TypStawki;
                                towar.Stawka = pozycja.Stawka;
                                // The warehouse Id comes from the type code and the
                                // finished-product flag; GetMagazynId gives -1 for types it does
                                // not map.
                                towar.MagazynId = GetMagazynId(pozycja.Typ, pozycja.ProduktGotowy);
                                // The product group comes from the row's IdGrupy when it is set,
                                // otherwise from the idGrupy argument. A group that is not found
                                // leaves the current one.
                                var grupaProduktow = ZnajdzGrupeProduktow(pozycja.IdGrupy > 0 ? pozycja.IdGrupy : idGrupy, session);
                                if (grupaProduktow != null)
                                    towar.GrupaProduktow = grupaProduktow;

                                // An empty or unknown department code leaves the item's current
                                // department.
                                var wydzial = ZnajdzWydzialPoKodzie(pozycja.KodWydzialu, session);
                                if (wydzial != null)
                                {
                                    towar.Wydzial = wydzial;
                                }
                                // KopiujObiekt runs last before Save, so any property it copies
                                // from the row overrides the field assignments made above.
                                RozszerzonyObiektySerwis.KopiujObiekt(pozycja, towar);
                                towar.Save();
                            }

                            // obecnyWiersz counts only rows that reach this point; rows left by
                            // continue or by an exception caught below do not advance progress.
                            var progress = pobierzProgress(++obecnyWiersz, iloscWierszy);
                            workerDodawaniePozycjiKartoteki.ReportProgress(progress, komunikat);
                        }
                        catch (System.Exception ex)
                        {
                            // Any other failure for this item is recorded with its code and the
                            // exception text, and the loop goes on with the next item.
                            listaBledow.AppendLine(string.Format("Wystąpił błąd przy próbie dodania towaru : {0}. {1}", pozycja.Kod, ex.ToString()));
                        }
                    }
                };

                var frmProgress = new AppTools.UI.RaportowaniePostepuPracView(workerDodawaniePozycjiKartoteki, 0, iloscWierszy, 1, false);
                frmProgress.Text = "Dodawanie pozycji kartoteki do bazy";
                // The worker is started before ShowDialog, so the handler runs while the modal
                // dialog is open.
                workerDodawaniePozycjiKartoteki.RunWorkerAsync();
                frmProgress.ShowDialog();
            }
        }

        /// <summary>
        /// Product group lookup by Oid; the caller keeps the item's current group when this returns
        /// null.
        /// </summary>
        private XpoProdukty ZnajdzGrupeProduktow(int id, Session session)
        {
            return session.FindObject<XpoProdukty>(new BinaryOperator("Oid", id));
        }

        private int GetMagazynId(string typ, bool produktGotowy)
        {
            // The global configuration is loaded on each call, before Param.GetMagId reads the
            // warehouse ids.
            KonfigAplikacjiGlobalny.PobierzKonfig();
            int idMagazynu = -1;
            // Mapping: M gives the machines warehouse, P with produktGotowy the products
            // warehouse, P without it the raw-materials warehouse; any other value, including
            // null, returns -1. Comparison is exact, so p in lower case also gives -1.
            if (typ == "M")
            {
                idMagazynu = Param.GetMagId(Alrizo.Types.RodzajMagazynu.Maszyny);
            }
            else if (typ == "P" & produktGotowy)
            {
                idMagazynu = Param.GetMagId(Alrizo.Types.RodzajMagazynu.Produkty);
            }
            else if (typ == "P")
            {
                idMagazynu = Param.GetMagId(Alrizo.Types.RodzajMagazynu.Surowce);
            }
            return idMagazynu;
        }

        public void ImportujMaszynyTowarow(string plikEksportu, Session session)
        {
            // Links items to machines from the maszynyTowarow sheets; a row is applied only when
            // its item code, the item's Towar and the machine symbol all resolve, and unresolved
            // rows are dropped without a message.
            IWorkbook workBook = null;
            using (var fs = new FileStream(plikEksportu, FileMode.Open, FileAccess.Read))
            {
                workBook = WorkbookFactory.Create(fs, ImportOption.All);

            }

            var originalSheetName = "maszynyTowarow";
            var sheets =
                SheetManagementHelper.GetSplitSheets(originalSheetName, workBook);


            var stworzonyPlikiWierszeWszystkie = new List<WierszMaszynaTowar>();

            foreach (var sheet in sheets)
            {
                IRow odczytanyWierszArkusza;
                int i = sheet.SheetName != originalSheetName && sheet.SheetName != originalSheetName + "1" ? 0 : 1;
                bool kontynuujOdczyt = true;

                while (kontynuujOdczyt)
                {
                    AppTools.MyMsgBox.Wait($"Import wiersza maszyny towaru : {i.ToString()}");
                    odczytanyWierszArkusza = sheet.GetRow(i);
                    if (odczytanyWierszArkusza == null)
                    {
                        kontynuujOdczyt = false;
                    }
                    else
                    {
                        if (odczytanyWierszArkusza.GetCell(0) == null || odczytanyWierszArkusza.GetCell(1) == null)
                        {
                            kontynuujOdczyt = false;
                        }
                        else
                        {
                            var wczytanyWiersz = new WierszMaszynaTowar();
                            wczytanyWiersz.WczytajDaneZWiersza(odczytanyWierszArkusza);
                            stworzonyPlikiWierszeWszystkie.Add(wczytanyWiersz);
                            i++;
                        }
                    }
                }
            }

            AppTools.MyMsgBox.Wait();
            foreach (var wczytanyWiersz in stworzonyPlikiWierszeWszystkie)
            {
                var towarZSubiekta = ZnajdzTowarPoKodzie(wczytanyWiersz.TowarKod, session);
                var maszynaZSubiekta = ZnajdzMaszynePoKodzie(wczytanyWiersz.MaszynaSymbol, session);

                if (towarZSubiekta != null && maszynaZSubiekta != null
                    && towarZSubiekta.Towar != null)
                {

                    // The link is found by the machine and item pair; an existing pair is updated
                    // in place, and a new one is also added to the item's Maszyny collection so it
                    // shows there in memory.
                    var maszynaTowaru = session.FindObject<XpoTowarMaszyny>(new GroupOperator(
                            new BinaryOperator("Maszyna", maszynaZSubiekta),
                            new BinaryOperator("Towar", towarZSubiekta.Towar)));
                    if (maszynaTowaru == null)
                    {
                        maszynaTowaru = new XpoTowarMaszyny(session);
                        maszynaTowaru.Towar = towarZSubiekta.Towar;
                        maszynaTowaru.Towar.Maszyny.Add(maszynaTowaru);
                        maszynaTowaru.Maszyna = maszynaZSubiekta;
                    }


                    maszynaTowaru.Ilosc = wczytanyWiersz.MaszynaIlosc;
                    maszynaTowaru.Kolejnosc = wczytanyWiersz.MaszynaKolejnosc;
                    maszynaTowaru.Stanowisko = wczytanyWiersz.MaszynaStanowisko;
                    maszynaTowaru.Tj = wczytanyWiersz.MaszynaTj;
                    maszynaTowaru.Tpz = wczytanyWiersz.MaszynaTpz;
                    maszynaTowaru.Save();

                }

            }
        }

        public void ImportujMaszynyOperacji(string plikEksportu, Session session)
        {
            // Links machines to variant operations from the maszynyOperacji sheets. A row needs
            // the whole chain to resolve: item code with its Towar, active variant by name,
            // operation code, then the variant operation for that operation and number; a break at
            // any step drops the row silently.
            IWorkbook workBook = null;
            using (var fs = new FileStream(plikEksportu, FileMode.Open, FileAccess.Read))
            {
                workBook = WorkbookFactory.Create(fs, ImportOption.All);

            }

            var originalSheetName = "maszynyOperacji";
            var sheets =
                SheetManagementHelper.GetSplitSheets(originalSheetName, workBook);


            var stworzonyPlikiWierszeWszystkie = new List<WierszMaszynaOperacja>();

            foreach (var sheet in sheets)
            {
                IRow odczytanyWierszArkusza;
                int i = sheet.SheetName != originalSheetName && sheet.SheetName != originalSheetName + "1" ? 0 : 1;
                bool kontynuujOdczyt = true;

                while (kontynuujOdczyt)
                {
                    AppTools.MyMsgBox.Wait($"Import wiersza maszyny operacji : {i.ToString()}");
                    odczytanyWierszArkusza = sheet.GetRow(i);
                    if (odczytanyWierszArkusza == null)
                    {
                        kontynuujOdczyt = false;
                    }
                    else
                    {
                        if (odczytanyWierszArkusza.GetCell(0) == null || odczytanyWierszArkusza.GetCell(1) == null)
                        {
                            kontynuujOdczyt = false;
                        }
                        else
                        {
                            var wczytanyWiersz = new WierszMaszynaOperacja();
                            wczytanyWiersz.WczytajDaneZWiersza(odczytanyWierszArkusza);
                            stworzonyPlikiWierszeWszystkie.Add(wczytanyWiersz);
                            i++;
                        }
                    }
                }
            }

            AppTools.MyMsgBox.Wait();
            foreach (var wczytanyWiersz in stworzonyPlikiWierszeWszystkie)
            {
                var towarZSubiekta = ZnajdzTowarPoKodzie(wczytanyWiersz.TowarKod, session);
                if (towarZSubiekta != null && towarZSubiekta.Towar != null)
                {
                    var maszynaZSubiekta = ZnajdzMaszynePoKodzie(wczytanyWiersz.MaszynaSymbol, session);
                    var wariantZSubiekta = ZnajdzWariantPoTowarzeINazwieWariantu(wczytanyWiersz.TowarWariant, towarZSubiekta, session);
                    var operacjaZSubiekta = ZnajdzOperacjePoKodzie(wczytanyWiersz.OperacjaKod, session);
                    if (maszynaZSubiekta != null && wariantZSubiekta != null && operacjaZSubiekta != null)
                    {
                        var operacjaWariantuZSubiekta = ZnajdzOperacjeWariantuPoOperacjiWariancieINumerzeOperacji(wczytanyWiersz.OperacjaNumer, wariantZSubiekta, operacjaZSubiekta, session);
                        if (operacjaWariantuZSubiekta != null)
                        {
                            // The record is found by machine and variant operation; a new one is
                            // also added to the operation's Maszyny collection.
                            var maszynaOperacjiWariantuZSubiekta = session.FindObject<OperacjaWariantuMaszyna>(new GroupOperator(
                            new BinaryOperator("Maszyna", maszynaZSubiekta),
                            new BinaryOperator("Operacja", operacjaWariantuZSubiekta)));
                            if (maszynaOperacjiWariantuZSubiekta == null)
                            {
                                maszynaOperacjiWariantuZSubiekta = new OperacjaWariantuMaszyna(session);
                                maszynaOperacjiWariantuZSubiekta.Operacja = operacjaWariantuZSubiekta;
                                maszynaOperacjiWariantuZSubiekta.Operacja.Maszyny.Add(maszynaOperacjiWariantuZSubiekta);
                                maszynaOperacjiWariantuZSubiekta.Maszyna = maszynaZSubiekta;
                            }


                            maszynaOperacjiWariantuZSubiekta.Ilosc = wczytanyWiersz.Ilosc;
                            maszynaOperacjiWariantuZSubiekta.Kolejnosc = wczytanyWiersz.Kolejnosc;
                            maszynaOperacjiWariantuZSubiekta.Stanowisko = wczytanyWiersz.Stanowisko;
                            maszynaOperacjiWariantuZSubiekta.Tj = wczytanyWiersz.Tj;
                            maszynaOperacjiWariantuZSubiekta.Tpz = wczytanyWiersz.Tpz;
                            maszynaOperacjiWariantuZSubiekta.Save();
                        }
                    }
                }

            }
        }

        public void ImportujOperacje(string plikEksportu, bool usuwacStareOperacjeWariantu, Session session)
        {
            // The operacje sheets are read completely before ImportujOperacjeWariantow runs, so a
            // requested deletion of old operations happens only after the whole file has been
            // parsed.
            IWorkbook workBook = null;
            using (var fs = new FileStream(plikEksportu, FileMode.Open, FileAccess.Read))
            {
                workBook = WorkbookFactory.Create(fs, ImportOption.All);

            }

            var originalSheetName = "operacje";
            var sheets =
                SheetManagementHelper.GetSplitSheets(originalSheetName, workBook);


            var stworzonyPlikiWierszeWszystkie = new List<WierszOperacjaWariantu>();

            foreach (var sheet in sheets)
            {
                IRow odczytanyWierszArkusza;
                int i = sheet.SheetName != originalSheetName && sheet.SheetName != originalSheetName + "1" ? 0 : 1;
                bool kontynuujOdczyt = true;

                while (kontynuujOdczyt)
                {
                    AppTools.MyMsgBox.Wait($"Import wiersza operacji : {i.ToString()}");
                    odczytanyWierszArkusza = sheet.GetRow(i);
                    if (odczytanyWierszArkusza == null)
                    {
                        kontynuujOdczyt = false;
                    }
                    else
                    {
                        if (odczytanyWierszArkusza.GetCell(0) == null || odczytanyWierszArkusza.GetCell(1) == null)
                        {
                            kontynuujOdczyt = false;
                        }
                        else
                        {
                            var wczytanyWiersz = new WierszOperacjaWariantu();
                            wczytanyWiersz.WczytajDaneZWiersza(odczytanyWierszArkusza);
                            stworzonyPlikiWierszeWszystkie.Add(wczytanyWiersz);
                            i++;
                        }
                    }
                }
            }

            AppTools.MyMsgBox.Wait();
            // The rows go to the list overload, which can also be called directly with rows from
            // another source.
            ImportujOperacjeWariantow(stworzonyPlikiWierszeWszystkie, usuwacStareOperacjeWariantu, session);
        }
        public void ImportujOperacjeWariantow(List<WierszOperacjaWariantu> lista, bool usuwacStareOperacjeWariantu, Session session)
        {
            // Old operations are deleted before any row is written, so each item and variant pair
            // named in the list is rebuilt from its rows alone; pairs not in the list keep their
            // operations.
            if (usuwacStareOperacjeWariantu)
            {
                UsunStareOperacjeWariantu(lista, session);
            }

            var wczytaneOperacjeWszystkie = lista.OrderBy(op => op.Kolejnosc);
            logger.Trace($"ImportujOperacjeWariantow - start. Ilosc wierszy {wczytaneOperacjeWszystkie.Count()}");
            var nrWiersza = 0;
            // Rows are processed in the order of lista.
            foreach (var wczytanyWiersz in lista)
            {
                nrWiersza++;
                logger.Trace($"Import wiersza {nrWiersza}");
                // Rows whose item, variant or operation cannot be found are logged with Trace and
                // skipped, so they never stop the import.
                var towarZSubiekta = ZnajdzTowarPoKodzie(wczytanyWiersz.KodTowaru, session);
                if (towarZSubiekta == null || towarZSubiekta.Towar == null)
                {
                    logger.Trace("Brak towaru o kodzie " + wczytanyWiersz.KodTowaru);
                    continue;
                }

                var wariantZSubiekta = ZnajdzWariantPoTowarzeINazwieWariantu(wczytanyWiersz.NazwaWariantuTowaru, towarZSubiekta, session);
                var operacjaZSubiekta = ZnajdzOperacjePoKodzie(wczytanyWiersz.KodOperacji, session);
                if (wariantZSubiekta == null)
                {
                    logger.Trace("Brak wariantu o nazwie |" + wczytanyWiersz.NazwaWariantuTowaru + "|  dla towaru |" + wczytanyWiersz.KodTowaru + "|");
                }
                if (wariantZSubiekta == null || operacjaZSubiekta == null)
                {
                    logger.Trace("Brak operacji o symbolu |" + wczytanyWiersz.KodOperacji + "|  dla towaru |" + wczytanyWiersz.KodTowaru + "|");
                    continue;
                }
                // Operation, variant and number together find a record to update; otherwise
                // OperacjeWariantuSerwis.UtworzNowaOperacje creates one, which is linked to the
                // operation and variant and added to the variant's Operacje.
                var operacjaTowaru = ZnajdzOperacjeWariantuPoOperacjiWariancieINumerzeOperacji(wczytanyWiersz.NumerOperacji, wariantZSubiekta, operacjaZSubiekta, session);
                if (operacjaTowaru == null)
                {
                    operacjaTowaru = OperacjeWariantuSerwis.UtworzNowaOperacje(session);
                    operacjaTowaru.Operacja = operacjaZSubiekta;
                    operacjaTowaru.Wariant = wariantZSubiekta;
                    operacjaTowaru.Wariant.Operacje.Add(operacjaTowaru);
                }

                operacjaTowaru.Ilosc = wczytanyWiersz.Ilosc;
                // NrOperacji is part of the match key, so on a found record this assignment keeps
                // the same number.
                operacjaTowaru.NrOperacji = wczytanyWiersz.NumerOperacji;
                operacjaTowaru.Kolejnosc = wczytanyWiersz.Kolejnosc;
                operacjaTowaru.Tj = wczytanyWiersz.Tj;
                operacjaTowaru.Tpz = wczytanyWiersz.Tpz;
                operacjaTowaru.Uwagi = wczytanyWiersz.Uwagi;
                operacjaTowaru.Opis = wczytanyWiersz.Opis;
                operacjaTowaru.MiejscePowstawaniaKosztow = wczytanyWiersz.MiejscePowstawaniaKosztow;
                operacjaTowaru.NormaNaGodzine = wczytanyWiersz.NormaNaGodzine;
                operacjaTowaru.StawkaAkord = wczytanyWiersz.StawkaAkordowa;
                operacjaTowaru.StawkaGodz = wczytanyWiersz.StawkaGodzinowa;

                RozszerzonyObiektySerwis.KopiujObiekt(wczytanyWiersz, operacjaTowaru);
                operacjaTowaru.Save();





            }
            logger.Trace($"ImportujOperacjeWariantow - koniec");
        }

        private void UsunStareOperacjeWariantu(List<WierszOperacjaWariantu> lista, Session session)
        {
            // Deletes every operation of each distinct item and variant pair named in the rows.
            // Distinct compares the tuples by value, so ten rows for one pair give a single
            // deletion pass.
            AppTools.MyMsgBox.Wait("Usuwam stare operacje - proszę czekać...");
            var towaryWarianty = lista
                       .Select(x => new Tuple<string, string>(x.KodTowaru, x.NazwaWariantuTowaru))
                       .Distinct();
            foreach (var towarWariant in towaryWarianty)
            {
                var towar = ZnajdzTowarPoKodzie(towarWariant.Item1, session);
                if (towar != null)
                {
                    var wariantTowaru = ZnajdzWariantPoTowarzeINazwieWariantu(towarWariant.Item2, towar, session);
                    if (wariantTowaru != null)
                    {
                        // Oids are collected from the variant as seen through session, then each
                        // object is loaded by key and deleted in a separate UnitOfWork that is
                        // committed on its own for each pair.
                        var listaOidOperacjiWariantuDoUsuniecia = wariantTowaru.Operacje.Select(x => x.Oid).Distinct().ToList();
                        using (var usunaczOpercji = new DevExpress.Xpo.UnitOfWork())
                        {
                            foreach (var oid in listaOidOperacjiWariantuDoUsuniecia)
                            {
                                usunaczOpercji.Delete(usunaczOpercji.GetObjectByKey<OperacjaWariantu>(oid));
                            }
                            usunaczOpercji.CommitChanges();
                        }
                    }
                }
            }
            AppTools.MyMsgBox.Wait();
        }

        /// <summary>
        /// Czyta plik exportu i wczytuje je do bazy
        /// </summary>
        /// <param name="plikEksportu"></param>
        public void ImportujSkladnikiOperacji(string plikEksportu, Session session)
        {
            // Imports components of variant operations from the skladnikiOperacji sheets. A row is
            // applied only when its item, active variant, operation and variant operation resolve
            // and the component code has a Towar; the component's own variant may be missing.
            IWorkbook workBook = null;
            using (var fs = new FileStream(plikEksportu, FileMode.Open, FileAccess.Read))
            {
                workBook = WorkbookFactory.Create(fs, ImportOption.All);

            }

            var originalSheetName = "skladnikiOperacji";
            var sheets =
                SheetManagementHelper.GetSplitSheets(originalSheetName, workBook);


            var stworzonyPlikiWierszeWszystkie = new List<WierszSkladnikOperacjiWariantu>();

            foreach (var sheet in sheets)
            {
                IRow odczytanyWierszArkusza;
                int i = sheet.SheetName != originalSheetName && sheet.SheetName != originalSheetName + "1" ? 0 : 1;
                bool kontynuujOdczyt = true;

                while (kontynuujOdczyt)
                {
                    AppTools.MyMsgBox.Wait($"Import wiersza skladnik operacji : {i.ToString()}");
                    odczytanyWierszArkusza = sheet.GetRow(i);
                    if (odczytanyWierszArkusza == null)
                    {
                        kontynuujOdczyt = false;
                    }
                    else
                    {
                        if (odczytanyWierszArkusza.GetCell(0) == null || odczytanyWierszArkusza.GetCell(1) == null)
                        {
                            kontynuujOdczyt = false;
                        }
                        else
                        {
                            var wczytanyWiersz = new WierszSkladnikOperacjiWariantu();
                            wczytanyWiersz.WczytajDaneZWiersza(odczytanyWierszArkusza);
                            stworzonyPlikiWierszeWszystkie.Add(wczytanyWiersz);
                            i++;
                        }
                    }
                }
            }

            AppTools.MyMsgBox.Wait();
            // Holds the components already touched during this call, which decides between
            // replacing and adding the quantities below.
            var zaimportowane = new HashSet<SkladnikOperacjiWariantu>();
            foreach (var wczytanyWiersz in stworzonyPlikiWierszeWszystkie)
            {
                var towarZSubiekta = ZnajdzTowarPoKodzie(wczytanyWiersz.KodTowaru, session);
                if (towarZSubiekta != null && towarZSubiekta.Towar != null)
                {
                    var wariantZSubiekta = ZnajdzWariantPoTowarzeINazwieWariantu(wczytanyWiersz.NazwaWariantuTowaru, towarZSubiekta, session);
                    var operacjaZSubiekta = ZnajdzOperacjePoKodzie(wczytanyWiersz.KodOperacji, session);
                    if (wariantZSubiekta != null && operacjaZSubiekta != null)
                    {
                        var operacjaWariantuZSubiekta = ZnajdzOperacjeWariantuPoOperacjiWariancieINumerzeOperacji(wczytanyWiersz.NumerOperacji, wariantZSubiekta, operacjaZSubiekta, session);
                        if (operacjaWariantuZSubiekta != null)
                        {
                            var skladnikZSubiekta = ZnajdzTowarPoKodzie(wczytanyWiersz.KodSkladnik, session);
                            if (skladnikZSubiekta == null || skladnikZSubiekta.Towar == null)
                            {
                                continue;
                            }
                            // A missing or unknown component variant name gives null; the lookup
                            // then matches the component under any variant, and a newly created
                            // component is stored with no variant.
                            var wariantSkladnikaZSubiekta = ZnajdzWariantPoTowarzeINazwieWariantu(wczytanyWiersz.NazwaWariantuSkladnika, skladnikZSubiekta, session);
                            var skladnikOperacji = ZnajdzSkladnikOperacji(operacjaWariantuZSubiekta, skladnikZSubiekta.Towar, wariantSkladnikaZSubiekta, session);
                            if (skladnikOperacji == null)
                            {
                                skladnikOperacji = new SkladnikOperacjiWariantu(session);
                                skladnikOperacji.Operacja = operacjaWariantuZSubiekta;
                                skladnikOperacji.Operacja.Skladniki.Add(skladnikOperacji);
                                skladnikOperacji.Skladnik = skladnikZSubiekta.Towar;
                                skladnikOperacji.Wariant = wariantSkladnikaZSubiekta;
                            }
                            // The first row of a component in this file replaces its stored
                            // quantities; duplicate rows in one file add up. For example, rows of
                            // 2 and 3 give 5, whatever was stored.
                            var pierwszyWiersz = zaimportowane.Add(skladnikOperacji);
                            skladnikOperacji.Ilosc = (pierwszyWiersz ? 0 : skladnikOperacji.Ilosc) + wczytanyWiersz.Ilosc;
                            // The batch and percentage quantities change only when the row has a
                            // value; an empty cell leaves the stored figure, even for the first
                            // row of a component.
                            if (wczytanyWiersz.IloscNaPartie != null)
                                skladnikOperacji.IloscNaPartie = (pierwszyWiersz ? 0 : skladnikOperacji.IloscNaPartie ?? 0) + (decimal)wczytanyWiersz.IloscNaPartie;
                            if (wczytanyWiersz.IloscWProcentach != null)
                                skladnikOperacji.IloscWProcentach = (pierwszyWiersz ? 0 : skladnikOperacji.IloscWProcentach ?? 0) + (decimal)wczytanyWiersz.IloscWProcentach;
                            skladnikOperacji.Save();
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Czyta plik exportu i wczytuje je do bazy
        /// </summary>
        /// <param name="plikEksportu"></param>
        public void ImportujStrukture(string plikEksportu, bool usuwacStareWarianty, Session session,
                                      bool oznaczajTowaryJakoDomyslne = false)
        {
            // Reads the struktura sheets into WierszSkladnik rows and hands them to the list
            // overload.
            IWorkbook workBook = null;
            using (var fs = new FileStream(plikEksportu, FileMode.Open, FileAccess.Read))
            {
                workBook = WorkbookFactory.Create(fs, ImportOption.All);

            }

            var originalSheetName = "struktura";
            var sheets =
                SheetManagementHelper.GetSplitSheets(originalSheetName, workBook);


            var wszystkieWierszeStruktury = new List<WierszSkladnik>();

            foreach (var sheet in sheets)
            {
                IRow odczytanyWierszArkusza;
                int i = sheet.SheetName != originalSheetName && sheet.SheetName != originalSheetName + "1" ? 0 : 1;
                bool kontynuujOdczyt = true;

                while (kontynuujOdczyt)
                {
                    AppTools.MyMsgBox.Wait($"Import wiersza struktury : {i.ToString()}");
                    odczytanyWierszArkusza = sheet.GetRow(i);
                    if (odczytanyWierszArkusza == null)
                    {
                        kontynuujOdczyt = false;
                    }
                    else
                    {
                        if (odczytanyWierszArkusza.GetCell(0) == null || odczytanyWierszArkusza.GetCell(1) == null)
                        {
                            kontynuujOdczyt = false;
                        }
                        else
                        {
                            var wczytanyWiersz = new WierszSkladnik();
                            // A row that fails to parse aborts the whole import with an exception
                            // naming its row index within the sheet; nothing from the file has
                            // been written to the database at that point.
                            try
                            {
                                wczytanyWiersz.WczytajDaneZWiersza(odczytanyWierszArkusza);
                            }
                            catch (Exception ex)
                            {
                                throw new Exception($"Blad import struktur w wierszu {i}", ex);
                            }

                            wszystkieWierszeStruktury.Add(wczytanyWiersz);
                            i++;
                        }
                    }
                }
            }

            AppTools.MyMsgBox.Wait();

            ImportujStrukture(wszystkieWierszeStruktury, usuwacStareWarianty, session, oznaczajTowaryJakoDomyslne: oznaczajTowaryJakoDomyslne);
        }

        public void ImportujStrukture(IEnumerable<WierszSkladnik> skladniki, bool usuwacStareWarianty, Session session,
                                      bool oznaczajTowaryJakoDomyslne = false)
        {
            AppTools.MyMsgBox.Wait();
            // Rows are grouped by product code and product variant name, so each group is one bill
            // of materials. The query is lazy and each foreach below runs it again, rebuilding the
            // groups from the list.
            var skladnikiPogrupowane = skladniki
                .ToList()
                .GroupBy(w => new { Kod = w.TowarKod, Wariant = w.TowarNazwaWariantu })
                .Select(w => new { Towar = w.Key, Elementy = w.ToList() });

            // With usuwacStareWarianty, a first pass sets AktywnyWariant false on the named
            // product variant and on the named component variants of items that resolve. Since the
            // variant lookup returns only active variants, the second pass then finds none of them
            // and creates new variants under the same names.
            if (usuwacStareWarianty)
            {
                foreach (var skladnik in skladnikiPogrupowane)
                {
                    var towar = ZnajdzTowarPoKodzie(skladnik.Towar.Kod, session);
                    if (towar != null && towar.Towar != null)
                    {
                        // Rows with the same element code in one group are merged: quantities and
                        // waste quantities are summed, and the other fields come from the first
                        // such row. For example rows of 2 and 3 for one element give 5.
                        var skladnikiGrupowaneAndSumowane = skladnik.Elementy.GroupBy(w => w.ElementKod).Select(w => new { Element = w.FirstOrDefault(), Ilosc = w.Sum(gw => gw.Ilosc), OdpadIlosc = w.Sum(gw => gw.OdpadIlosc) });
                        foreach (var skladnikTowaru in skladnikiGrupowaneAndSumowane)
                        {
                            var towarSkladnik = ZnajdzTowarPoKodzie(skladnikTowaru.Element.ElementKod, session);
                            if (towarSkladnik != null && towarSkladnik.Towar != null)
                            {
                                XpoWarianty wariantProduktu = null;
                                // The product variant is switched off inside the element loop, so
                                // this happens only when at least one element code in the group
                                // resolves to an item with a Towar.
                                if (!string.IsNullOrEmpty(skladnik.Towar.Wariant))
                                {
                                    //Sprawdzanie nazwy wariantu w celu wylaczenia aktywnosci wariantu
                                    wariantProduktu = ZnajdzWariantPoTowarzeINazwieWariantu(skladnik.Towar.Wariant, towar, session);
                                    if (wariantProduktu != null)
                                    {
                                        wariantProduktu.AktywnyWariant = false;
                                        wariantProduktu.Save();
                                    }
                                }

                                XpoWarianty wariantSkladnika = null;
                                var nazwaWariantu = wyliczNazweWariantuDlaElementuSkladnika(skladnikTowaru.Element, skladniki);
                                if (!string.IsNullOrEmpty(nazwaWariantu))
                                {
                                    //sprawdzanie nazwy wariantu w celu wylaczanie aktywnosci wariantu
                                    wariantSkladnika = ZnajdzWariantPoTowarzeINazwieWariantu(nazwaWariantu, towarSkladnik, session);
                                    if (wariantSkladnika != null)
                                    {
                                        wariantSkladnika.AktywnyWariant = false;
                                        wariantSkladnika.Save();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Second pass: finds or creates the product variant, then writes one XpoSkladniki per
            // merged element.
            foreach (var skladnik in skladnikiPogrupowane)
            {
                var towar = ZnajdzTowarPoKodzie(skladnik.Towar.Kod, session);
                if (towar != null && towar.Towar != null)
                {
                    XpoWarianty wariantProduktu = null;
                    if (!string.IsNullOrEmpty(skladnik.Towar.Wariant))
                    {
                        //sprawdzenie nazwy wariantu w celu utworzenia nowego
                        wariantProduktu = ZnajdzWariantPoTowarzeINazwieWariantu(skladnik.Towar.Wariant, towar, session);
                        // A new product variant is made when none is active under that name or,
                        // when old variants are kept, when the one found already has components.
                        // In the second case the name gets the current variant count: variant A on
                        // an item with 3 variants becomes A+3.
                        if (wariantProduktu == null || (!usuwacStareWarianty && wariantProduktu.Skladniki.Count > 0))
                        {
                            var nazwaWariantu = skladnik.Towar.Wariant;
                            if (wariantProduktu != null && !usuwacStareWarianty)
                            {
                                nazwaWariantu = $"{skladnik.Towar.Wariant}+{towar.Towar.Warianty.Count}";
                            }
                            wariantProduktu = new XpoWarianty(session);
                            wariantProduktu.Nazwa = nazwaWariantu;
                            wariantProduktu.Produkt = towar.Towar;
                            towar.Towar.Warianty.Add(wariantProduktu);
                            wariantProduktu.Save();
                            // After the new variant is saved it may be marked as default, and
                            // WariantySerwis.UsunPusteWarianty is then called for the item with
                            // the new variant passed in its array argument.
                            if (oznaczajTowaryJakoDomyslne)
                            {
                                WariantySerwis.OznaczWariantJakoDomyslny(wariantProduktu);
                            }
                            WariantySerwis.UsunPusteWarianty(towar.Towar, new[] { wariantProduktu });
                        }
                    }


                    var skladnikiGrupowaneAndSumowane = skladnik.Elementy.GroupBy(w => w.ElementKod).Select(w => new { Element = w.FirstOrDefault(), Ilosc = w.Sum(gw => gw.Ilosc), OdpadIlosc = w.Sum(gw => gw.OdpadIlosc) });
                    foreach (var skladnikTowaru in skladnikiGrupowaneAndSumowane)
                    {
                        var towarSkladnik = ZnajdzTowarPoKodzie(skladnikTowaru.Element.ElementKod, session);
                        if (towarSkladnik != null && towarSkladnik.Towar != null)
                        {
                            XpoWarianty wariantSkladnika = null;
                            // The component's variant name comes from the element's own column or,
                            // if empty, from the group in which the element is itself the product;
                            // a name with no active variant creates one on the component item.
                            var nazwaWariantu = wyliczNazweWariantuDlaElementuSkladnika(skladnikTowaru.Element, skladniki);
                            if (!string.IsNullOrEmpty(nazwaWariantu))
                            {
                                //sprawdzanie nazwy wariantu w celu utworzenia nowego
                                wariantSkladnika = ZnajdzWariantPoTowarzeINazwieWariantu(nazwaWariantu, towarSkladnik, session);
                                if (wariantSkladnika == null)
                                {
                                    wariantSkladnika = new XpoWarianty(session);
                                    wariantSkladnika.Nazwa = nazwaWariantu;
                                    wariantSkladnika.Produkt = towarSkladnik.Towar;
                                    towarSkladnik.Towar.Warianty.Add(wariantSkladnika);
                                    wariantSkladnika.Save();
                                    if (oznaczajTowaryJakoDomyslne)
                                    {
                                        WariantySerwis.OznaczWariantJakoDomyslny(wariantSkladnika);
                                    }
                                    WariantySerwis.UsunPusteWarianty(towarSkladnik.Towar, new[] { wariantSkladnika });
                                }
                            }


                            // An empty or unknown waste code gives null, which keeps the stored
                            // Odpad, while OdpadIlosc is still overwritten with the summed figure.
                            var odpad = ZnajdzTowarPoKodzie(skladnikTowaru.Element.OdpadKod, session);

                            // When the group has no product variant name, wariantProduktu stays
                            // null and no components are written for that group.
                            if (wariantProduktu != null)
                            {
                                // A component line is found by component item and product variant;
                                // a new one is added to the variant's Skladniki.
                                var skladnikTowaruZSubiekta = session.FindObject<XpoSkladniki>(new GroupOperator(new BinaryOperator("Skladnik", towarSkladnik.Towar),
                                                       new BinaryOperator("ParentWariant", wariantProduktu)));
                                if (skladnikTowaruZSubiekta == null)
                                {
                                    skladnikTowaruZSubiekta = new XpoSkladniki(session);
                                    skladnikTowaruZSubiekta.Skladnik = towarSkladnik.Towar;
                                    skladnikTowaruZSubiekta.ParentWariant = wariantProduktu;
                                    wariantProduktu.Skladniki.Add(skladnikTowaruZSubiekta);
                                }

                                skladnikTowaruZSubiekta.Ilosc = skladnikTowaru.Ilosc;
                                // IloscNetto is filled from the summed quantity only while it is
                                // zero, so a net quantity already set is kept even though Ilosc is
                                // overwritten.
                                if (skladnikTowaruZSubiekta.IloscNetto == 0)
                                {
                                    skladnikTowaruZSubiekta.IloscNetto = skladnikTowaru.Ilosc;
                                }
                                // WariantSkladnika is always assigned, so an element without a
                                // variant name clears a component variant stored earlier.
                                skladnikTowaruZSubiekta.WariantSkladnika = wariantSkladnika;
                                if (odpad != null)
                                {
                                    skladnikTowaruZSubiekta.Odpad = odpad.Towar;
                                }
                                skladnikTowaruZSubiekta.OdpadIlosc = skladnikTowaru.OdpadIlosc;
                                skladnikTowaruZSubiekta.IloscWProcentach = skladnikTowaru.Element.IloscWProcentach;
                                skladnikTowaruZSubiekta.Kolejnosc = skladnikTowaru.Element.Kolejnosc;
                                skladnikTowaruZSubiekta.Uwagi = skladnikTowaru.Element.Uwagi;
                                skladnikTowaruZSubiekta.Opis = skladnikTowaru.Element.Opis;
                                // An empty unit in the file keeps the stored unit.
                                if (!string.IsNullOrEmpty(skladnikTowaru.Element.Jednostka))
                                {
                                    skladnikTowaruZSubiekta.Jednostka = skladnikTowaru.Element.Jednostka;
                                }
                                skladnikTowaruZSubiekta.Save();

                            }
                        }
                    }
                }
            }
        }

        private string wyliczNazweWariantuDlaElementuSkladnika(WierszSkladnik skladnik, IEnumerable<WierszSkladnik> skladniki)
        {
            // The element's own variant name comes first; if it is empty, the first row in the
            // full set whose product code equals the element code supplies its product variant
            // name. For example element B with no variant name, and rows where B is the product
            // with variant X, gives X; with neither, the empty or null value is returned
            // unchanged.
            var nazwaWariantu = skladnik.ElementNazwaWariantu;
            if (string.IsNullOrEmpty(nazwaWariantu))
            {
                var skladnikKod = skladnik.ElementKod;
                var wierszSkladowaTrewy = skladniki.FirstOrDefault(sk => sk.TowarKod == skladnikKod);
                if (wierszSkladowaTrewy != null)
                {
                    nazwaWariantu = wierszSkladowaTrewy.TowarNazwaWariantu;
                }
            }

            return nazwaWariantu;
        }
    }
}
