/*
 * Exports database records into sheets of an Excel .xlsx workbook using NPOI. A caller first calls
 * PrzygotujArkusz to load or create the workbook and add one empty named sheet, then passes that
 * sheet to one of the Wylicz methods, and finally calls ZapiszArkusz. Each Wylicz method walks a
 * collection, wraps every accepted record in its own row object, writes a header row at index 0
 * from the first accepted record and then one data row per record. Saving first splits any sheet
 * longer than the row limit into numbered sheets, then rewrites the whole file and closes the
 * workbook. The methods share no state apart from the workbook and sheet passed in, and each row
 * counter is local to one call.
 */
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.Dodatki.StrukturyImportEksport.Modele;
using NPOI.SS.UserModel;
using NPOI.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Alrizo.Dodatki.StrukturyImportEksportXlsx.Helpers
{
    /// <summary>
    /// Stateless helpers; every method works only on the workbook, sheet and collection it is
    /// given.
    /// </summary>
    public static class SheetManagementHelper
    {
        /// <summary>
        /// Row limit used by ZapiszArkusz; a sheet is split only when its LastRowNum is above this
        /// value, so a sheet of exactly 10001 rows (LastRowNum 10000) stays whole.
        /// </summary>
        private const int _maxSheetRowCount = 10000;

        /// <summary>
        /// Przygotowuje nowy arkusz w pliku Excela
        /// </summary>
        /// <param name="plikEksportu">Właściwa ścieżka do pliku (stąd zapis i odczyt)</param>
        /// <param name="workbook">Właściwy plik (wyjście)</param>
        /// <param name="sheet">Utworzony arkusz (wyjście)</param>
        public static void PrzygotujArkusz(string plikEksportu, out IWorkbook workbook, out ISheet sheet, string sheetName)
        {
            workbook = null;
            // A missing file is created empty here so that ZapiszArkusz can later open it with
            // FileMode.Truncate; nothing is written yet, so it holds zero bytes until saving.
            if (File.Exists(plikEksportu) == false)
            {
                using (var plik = new FileStream(plikEksportu, FileMode.Create, FileAccess.ReadWrite))
                {

                    workbook = new XSSFWorkbook();
                    plik.Close();
                }
            }
            else
            {
                // An existing file is read into a workbook so the new sheet is added next to the
                // sheets already in it; the stream is released before returning, and ZapiszArkusz
                // later overwrites the file as a whole.
                using (var plik = new FileStream(plikEksportu, FileMode.Open, FileAccess.Read))
                {
                    plik.Position = 0;

                    workbook = new XSSFWorkbook(plik, false);
                    plik.Close();
                }
            }

            // The sheet is appended after any existing sheets and returned empty. Both out
            // parameters are set on every path that returns normally.
            sheet = workbook.CreateSheet(sheetName);
        }

        /// <summary>
        /// Each cursor element is cast to XpoTowView, so an element of another type throws
        /// InvalidCastException. Items with Usuniety set are skipped and use no row number. For
        /// items A (deleted), B and C the header goes to row 0, B to row 1 and C to row 2. With no
        /// kept items the sheet stays empty, without a header.
        /// </summary>
        public static void WyliczKartoteke(DevExpress.Xpo.XPCursor kartoteka, ISheet sheet)
        {
            var counter = 0;
            foreach (XpoTowView towar in kartoteka)
            {
                if (towar.Usuniety == false)
                {
                    // ustawianie nagłówka.
                    var wierszTowaru = new WierszTowar();
                    wierszTowaru.ZaladujDaneTowaru(towar);
                    IRow row;
                    // counter is zero only before the first kept item, so the header is written
                    // once, from that item's row object; incrementing here moves its data row down
                    // to row 1.
                    if (counter == 0)
                    {
                        var rowNaglowek = sheet.CreateRow(0);
                        wierszTowaru.UtworzKolumnyWiersza(rowNaglowek);
                        wierszTowaru.WypelnijWierszNaglowek(rowNaglowek);
                        counter++;
                    }


                    // Columns are created on the row before values are loaded into it, the same
                    // order used for the header row.
                    row = sheet.CreateRow(counter);
                    wierszTowaru.UtworzKolumnyWiersza(row);
                    wierszTowaru.ZaladujDaneDoWiersza(row);
                    counter++;
                }
            }
        }

        /// <summary>
        /// Same layout and Usuniety filter as the cursor overload, for a list held in memory; a
        /// null list throws when the loop starts.
        /// </summary>
        public static void WyliczKartoteke(List<XpoTowView> kartoteka, ISheet sheet)
        {
            var counter = 0;
            foreach (XpoTowView towar in kartoteka)
            {
                if (towar.Usuniety == false)
                {
                    // ustawianie nagłówka.
                    var wierszTowaru = new WierszTowar();
                    wierszTowaru.ZaladujDaneTowaru(towar);
                    IRow row;
                    if (counter == 0)
                    {
                        var rowNaglowek = sheet.CreateRow(0);
                        wierszTowaru.UtworzKolumnyWiersza(rowNaglowek);
                        wierszTowaru.WypelnijWierszNaglowek(rowNaglowek);
                        counter++;
                    }


                    row = sheet.CreateRow(counter);
                    wierszTowaru.UtworzKolumnyWiersza(row);
                    wierszTowaru.ZaladujDaneDoWiersza(row);
                    counter++;
                }
            }
        }

        /// <summary>
        /// Takes row objects already loaded with data, so no Usuniety filter runs here and every
        /// element becomes a row. The header reflects only the first element.
        /// </summary>
        public static void WyliczKartoteke(IEnumerable<WierszTowar> towary, ISheet sheet)
        {
            var counter = 0;
            foreach (var wierszTowaru in towary)
            {
                IRow row;
                if (counter == 0)
                {
                    var rowNaglowek = sheet.CreateRow(0);
                    wierszTowaru.UtworzKolumnyWiersza(rowNaglowek);
                    wierszTowaru.WypelnijWierszNaglowek(rowNaglowek);
                    counter++;
                }


                row = sheet.CreateRow(counter);
                wierszTowaru.UtworzKolumnyWiersza(row);
                wierszTowaru.ZaladujDaneDoWiersza(row);
                counter++;
            }
        }

        /// <summary>
        /// Employees are not filtered: a cursor of n employees fills the header at row 0 and data
        /// rows 1 to n.
        /// </summary>
        public static void WyliczPracownikow(DevExpress.Xpo.XPCursor slownikPracownikow, ISheet sheet)
        {
            var counter = 0;
            foreach (Pracownik pracownik in slownikPracownikow)
            {
                // ustawianie nagłówka.
                var wierszPracownika = new WierszPracownik();
                wierszPracownika.ZaladujDanePracownika(pracownik);
                IRow row;
                if (counter == 0)
                {
                    var rowNaglowek = sheet.CreateRow(0);
                    wierszPracownika.UtworzKolumnyWiersza(rowNaglowek);
                    wierszPracownika.WypelnijWierszNaglowek(rowNaglowek);
                    counter++;
                }


                row = sheet.CreateRow(counter);
                wierszPracownika.UtworzKolumnyWiersza(row);
                wierszPracownika.ZaladujDaneDoWiersza(row);
                counter++;
            }
        }

        /// <summary>
        /// List form of the employee export, with the same unfiltered layout.
        /// </summary>
        public static void WyliczPracownikow(List<Pracownik> slownikPracownikow, ISheet sheet)
        {
            var counter = 0;
            foreach (Pracownik pracownik in slownikPracownikow)
            {
                // ustawianie nagłówka.
                var wierszPracownika = new WierszPracownik();
                wierszPracownika.ZaladujDanePracownika(pracownik);
                IRow row;
                if (counter == 0)
                {
                    var rowNaglowek = sheet.CreateRow(0);
                    wierszPracownika.UtworzKolumnyWiersza(rowNaglowek);
                    wierszPracownika.WypelnijWierszNaglowek(rowNaglowek);
                    counter++;
                }


                row = sheet.CreateRow(counter);
                wierszPracownika.UtworzKolumnyWiersza(row);
                wierszPracownika.ZaladujDaneDoWiersza(row);
                counter++;
            }
        }

        /// <summary>
        /// Every machine becomes a row; note the sheet is the first parameter here, unlike the
        /// employee and product overloads.
        /// </summary>
        public static void WyliczSlownikMaszyn(ISheet sheet, DevExpress.Xpo.XPCursor slownikMaszyn)
        {
            var counter = 0;
            foreach (XpoMaszyny maszyna in slownikMaszyn)
            {
                // ustawianie nagłówka.
                var wierszMaszyny = new WierszMaszyna();
                wierszMaszyny.ZaladujDaneMaszyny(maszyna);
                IRow row;
                if (counter == 0)
                {
                    var rowNaglowek = sheet.CreateRow(0);
                    wierszMaszyny.UtworzKolumnyWiersza(rowNaglowek);
                    wierszMaszyny.WypelnijWierszNaglowek(rowNaglowek);
                    counter++;
                }


                row = sheet.CreateRow(counter);
                wierszMaszyny.UtworzKolumnyWiersza(row);
                wierszMaszyny.ZaladujDaneDoWiersza(row);
                counter++;
            }
        }
        /// <summary>
        /// Exports every operation from the cursor through WierszOperacja rows, unfiltered, header
        /// first.
        /// </summary>
        public static void WyliczSlownikOperacji(DevExpress.Xpo.XPCursor operacje, ISheet sheet)
        {
            var counter = 0;
            foreach (XpoOperacje operacja in operacje)
            {
                // ustawianie nagłówka.
                var wierszMaszyny = new WierszOperacja();
                wierszMaszyny.ZaladujDaneOperacji(operacja);
                IRow row;
                if (counter == 0)
                {
                    var rowNaglowek = sheet.CreateRow(0);
                    wierszMaszyny.UtworzKolumnyWiersza(rowNaglowek);
                    wierszMaszyny.WypelnijWierszNaglowek(rowNaglowek);
                    counter++;
                }


                row = sheet.CreateRow(counter);
                wierszMaszyny.UtworzKolumnyWiersza(row);
                wierszMaszyny.ZaladujDaneDoWiersza(row);
                counter++;
            }
        }

        /// <summary>
        /// List form of the operation export, with identical row numbering.
        /// </summary>
        public static void WyliczSlownikOperacji(List<XpoOperacje> operacje, ISheet sheet)
        {
            var counter = 0;
            foreach (XpoOperacje operacja in operacje)
            {
                // ustawianie nagłówka.
                var wierszMaszyny = new WierszOperacja();
                wierszMaszyny.ZaladujDaneOperacji(operacja);
                IRow row;
                if (counter == 0)
                {
                    var rowNaglowek = sheet.CreateRow(0);
                    wierszMaszyny.UtworzKolumnyWiersza(rowNaglowek);
                    wierszMaszyny.WypelnijWierszNaglowek(rowNaglowek);
                    counter++;
                }


                row = sheet.CreateRow(counter);
                wierszMaszyny.UtworzKolumnyWiersza(row);
                wierszMaszyny.ZaladujDaneDoWiersza(row);
                counter++;
            }
        }

        /// <summary>
        /// Each product-machine link becomes a row built by WierszMaszynaTowar; there is no filter.
        /// </summary>
        public static void WyliczMaszynyTowarow(ISheet sheet, DevExpress.Xpo.XPCursor lista)
        {
            var counter = 0;
            foreach (XpoTowarMaszyny maszyna in lista)
            {
                // ustawianie nagłówka.
                var wierszMaszyny = new WierszMaszynaTowar();
                wierszMaszyny.ZaladujDaneMaszyny(maszyna);
                IRow row;
                if (counter == 0)
                {
                    var rowNaglowek = sheet.CreateRow(0);
                    wierszMaszyny.UtworzKolumnyWiersza(rowNaglowek);
                    wierszMaszyny.WypelnijWierszNaglowek(rowNaglowek);
                    counter++;
                }


                row = sheet.CreateRow(counter);
                wierszMaszyny.UtworzKolumnyWiersza(row);
                wierszMaszyny.ZaladujDaneDoWiersza(row);
                counter++;
            }
        }

        /// <summary>
        /// Keeps only entries whose Operacja has a Towar set; skipped entries leave no gap, since
        /// counter advances only for written rows.
        /// </summary>
        public static void WyliczMaszynyOperacji(ISheet sheet, DevExpress.Xpo.XPCursor lista)
        {
            var counter = 0;
            foreach (OperacjaWariantuMaszyna operacja in lista)
            {
                if (operacja.Operacja.Towar != null)
                {
                    // ustawianie nagłówka.
                    var wierszMaszyny = new WierszMaszynaOperacja();
                    wierszMaszyny.ZaladujDaneMaszyny(operacja);
                    IRow row;
                    if (counter == 0)
                    {
                        var rowNaglowek = sheet.CreateRow(0);
                        wierszMaszyny.UtworzKolumnyWiersza(rowNaglowek);
                        wierszMaszyny.WypelnijWierszNaglowek(rowNaglowek);
                        counter++;
                    }


                    row = sheet.CreateRow(counter);
                    wierszMaszyny.UtworzKolumnyWiersza(row);
                    wierszMaszyny.ZaladujDaneDoWiersza(row);
                    counter++;
                }
            }
        }

        /// <summary>
        /// Only operations belonging to a present and active variant are written; the null test
        /// comes first, so AktywnyWariant is read only when Wariant exists.
        /// </summary>
        public static void WyliczOperacje(ISheet sheet, DevExpress.Xpo.XPCursor lista)
        {
            var counter = 0;
            foreach (OperacjaWariantu operacja in lista)
            {
                if (operacja.Wariant != null && operacja.Wariant.AktywnyWariant)
                {
                    // ustawianie nagłówka.
                    var wierszOperacji = new WierszOperacjaWariantu();
                    wierszOperacji.ZaladujDaneOperacji(operacja);
                    IRow row;
                    if (counter == 0)
                    {
                        var rowNaglowek = sheet.CreateRow(0);
                        wierszOperacji.UtworzKolumnyWiersza(rowNaglowek);
                        wierszOperacji.WypelnijWierszNaglowek(rowNaglowek);
                        counter++;
                    }


                    row = sheet.CreateRow(counter);
                    wierszOperacji.UtworzKolumnyWiersza(row);
                    wierszOperacji.ZaladujDaneDoWiersza(row);
                    counter++;
                }
            }
        }

        /// <summary>
        /// List form of the operation export, applying the same active-variant filter.
        /// </summary>
        public static void WyliczOperacje(ISheet sheet, List<OperacjaWariantu> lista)
        {
            var counter = 0;
            foreach (OperacjaWariantu operacja in lista)
            {
                if (operacja.Wariant != null && operacja.Wariant.AktywnyWariant)
                {
                    // ustawianie nagłówka.
                    var wierszOperacji = new WierszOperacjaWariantu();
                    wierszOperacji.ZaladujDaneOperacji(operacja);
                    IRow row;
                    if (counter == 0)
                    {
                        var rowNaglowek = sheet.CreateRow(0);
                        wierszOperacji.UtworzKolumnyWiersza(rowNaglowek);
                        wierszOperacji.WypelnijWierszNaglowek(rowNaglowek);
                        counter++;
                    }


                    row = sheet.CreateRow(counter);
                    wierszOperacji.UtworzKolumnyWiersza(row);
                    wierszOperacji.ZaladujDaneDoWiersza(row);
                    counter++;
                }
            }
        }

        /// <summary>
        /// Every component from the cursor becomes a row, with no filter.
        /// </summary>
        public static void WyliczSkladnikiOperacji(ISheet sheet, DevExpress.Xpo.XPCursor lista)
        {
            var counter = 0;
            foreach (SkladnikOperacjiWariantu skladnik in lista)
            {
                // ustawianie nagłówka.
                var wierszSkladnika = new WierszSkladnikOperacjiWariantu();
                wierszSkladnika.ZaladujDaneSkladnika(skladnik);
                IRow row;
                if (counter == 0)
                {
                    var rowNaglowek = sheet.CreateRow(0);
                    wierszSkladnika.UtworzKolumnyWiersza(rowNaglowek);
                    wierszSkladnika.WypelnijWierszNaglowek(rowNaglowek);
                    counter++;
                }


                row = sheet.CreateRow(counter);
                wierszSkladnika.UtworzKolumnyWiersza(row);
                wierszSkladnika.ZaladujDaneDoWiersza(row);
                counter++;
            }
        }

        /// <summary>
        /// A component is written only if its parent variant exists, is active and has a Produkt;
        /// the conditions short-circuit left to right, so the later ones never read a missing
        /// variant.
        /// </summary>
        public static void WyliczStrukture(ISheet sheet, DevExpress.Xpo.XPCursor lista)
        {
            var counter = 0;
            foreach (XpoSkladniki skladnik in lista)
            {
                if (skladnik.ParentWariant != null && skladnik.ParentWariant.AktywnyWariant && skladnik.ParentWariant.Produkt != null)
                {
                    // ustawianie nagłówka.
                    var wierszSkladnika = new WierszSkladnik();
                    wierszSkladnika.ZaladujDaneSkladnika(skladnik);
                    IRow row;
                    if (counter == 0)
                    {
                        var rowNaglowek = sheet.CreateRow(0);
                        wierszSkladnika.UtworzKolumnyWiersza(rowNaglowek);
                        wierszSkladnika.WypelnijWierszNaglowek(rowNaglowek);
                        counter++;
                    }


                    row = sheet.CreateRow(counter);
                    wierszSkladnika.UtworzKolumnyWiersza(row);
                    wierszSkladnika.ZaladujDaneDoWiersza(row);
                    counter++;
                }
            }
        }

        /// <summary>
        /// List form of the structure export, with the same three-part filter.
        /// </summary>
        public static void WyliczStrukture(ISheet sheet, List<XpoSkladniki> lista)
        {
            var counter = 0;
            foreach (XpoSkladniki skladnik in lista)
            {
                if (skladnik.ParentWariant != null && skladnik.ParentWariant.AktywnyWariant && skladnik.ParentWariant.Produkt != null)
                {
                    // ustawianie nagłówka.
                    var wierszSkladnika = new WierszSkladnik();
                    wierszSkladnika.ZaladujDaneSkladnika(skladnik);
                    IRow row;
                    if (counter == 0)
                    {
                        var rowNaglowek = sheet.CreateRow(0);
                        wierszSkladnika.UtworzKolumnyWiersza(rowNaglowek);
                        wierszSkladnika.WypelnijWierszNaglowek(rowNaglowek);
                        counter++;
                    }


                    row = sheet.CreateRow(counter);
                    wierszSkladnika.UtworzKolumnyWiersza(row);
                    wierszSkladnika.ZaladujDaneDoWiersza(row);
                    counter++;
                }
            }
        }

        /// <summary>
        /// Every department in the cursor becomes a row, header first.
        /// </summary>
        public static void WyliczWydzialy(ISheet sheet, DevExpress.Xpo.XPCursor lista)
        {
            var counter = 0;
            foreach (Baza.Tabele.XpoWydzialy t in lista)
            {
                // ustawianie nagłówka.
                var wierszWydzial = new WierszWydzial();
                wierszWydzial.ZaladujDaneWydzialu(t);
                IRow row;
                if (counter == 0)
                {
                    var rowNaglowek = sheet.CreateRow(0);
                    wierszWydzial.UtworzKolumnyWiersza(rowNaglowek);
                    wierszWydzial.WypelnijWierszNaglowek(rowNaglowek);
                    counter++;
                }


                row = sheet.CreateRow(counter);
                wierszWydzial.UtworzKolumnyWiersza(row);
                wierszWydzial.ZaladujDaneDoWiersza(row);
                counter++;
            }
        }

        /// <summary>
        /// Sheets are checked by index while the loop may change the sheet count, so NumberOfSheets
        /// is read again each pass. For sheets [A with 25001 rows, B], A is removed and A1, A2, A3
        /// are appended, giving [B, A1, A2, A3]; i-- makes the loop look again at index 0, now B.
        /// The appended parts have LastRowNum at most 9999, so they are never split again.
        /// </summary>
        public static void ZapiszArkusz(string plikEksportu, IWorkbook workbook)
        {
            for (int i = 0; i < workbook.NumberOfSheets; i++)
            {
                ISheet currentSheet = workbook.GetSheetAt(i);
                if(currentSheet != null && currentSheet.LastRowNum > _maxSheetRowCount)
                {
                    SplitAndReplaceSheet(workbook, currentSheet, _maxSheetRowCount);
                    i--;
                }
            }
            // FileMode.Truncate needs the file to exist already. PrzygotujArkusz creates it when it is
            // missing.
            using (var plik = new FileStream(plikEksportu, FileMode.Truncate, FileAccess.Write))
            {
                // The whole workbook replaces the truncated file contents; the workbook is closed
                // right after, so each PrzygotujArkusz call pairs with one ZapiszArkusz call.
                workbook.Write(plik, false);
            }
            ((ICloseable)workbook).Close();
        }
        /// <summary>
        /// Replaces one sheet by ceil(totalRows / maxRowsPerSheet) new sheets. With LastRowNum
        /// 25000 there are 25001 rows, giving 3 sheets named after the original plus 1, 2 and 3,
        /// e.g. Towary1, Towary2, Towary3. The parts are appended at the end of the workbook, so
        /// the original position is not kept, and only the first part holds the header row.
        /// </summary>
        private static void SplitAndReplaceSheet(IWorkbook workbook, ISheet sheet, int maxRowsPerSheet)
        {
            int totalRows = sheet.LastRowNum + 1;
            int numberOfSheets = (int)Math.Ceiling((double)totalRows / maxRowsPerSheet);
            // store the original sheet name
            string originalSheetName = sheet.SheetName;
            // find the index of the original sheet
            int originalSheetIndex = workbook.GetSheetIndex(sheet);
            // remove the original sheet
            workbook.RemoveSheetAt(originalSheetIndex);
            for (int sheetIndex = 0; sheetIndex < numberOfSheets; sheetIndex++)
            {
                // create a new sheet with name like original sheet name + index
                ISheet newSheet = workbook.CreateSheet($"{originalSheetName}{sheetIndex + 1}");
                // For the third part of the example, startRow is 20000 and endRow is min(30000,
                // 25001) = 25001, so source rows 20000 to 25000 become rows 0 to 5000.
                int startRow = sheetIndex * maxRowsPerSheet;
                int endRow = Math.Min(startRow + maxRowsPerSheet, totalRows);
                for (int i = startRow; i < endRow; i++)
                {
                    IRow row = sheet.GetRow(i);
                    // A target row is created even where the source row is missing, so every part
                    // keeps the same relative row positions.
                    IRow newRow = newSheet.CreateRow(i - startRow);
                    if (row != null)
                    {
                        // LastCellNum is one past the last cell index, so j covers every cell
                        // position; missing cells still get an empty target cell.
                        for (int j = 0; j < row.LastCellNum; j++)
                        {
                            ICell cell = row.GetCell(j);
                            ICell newCell = newRow.CreateCell(j);
                            if (cell != null)
                            {
                                // Values are copied as the text from cell.ToString(), so the parts
                                // hold string cells rather than the original cell types or styles.
                                newCell.SetCellValue(cell.ToString());
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns, in workbook order, every sheet whose name begins with the given text, so an
        /// unsplit sheet of that name matches as well as its numbered parts, and so does any other
        /// sheet sharing the prefix. No match gives an empty list.
        /// </summary>
        public static List<ISheet> GetSplitSheets(string originalSheetName, IWorkbook workbook)
        {
            List<ISheet> splitSheets = new List<ISheet>();
            for (int i = 0; i < workbook.NumberOfSheets; i++)
            {
                ISheet currentSheet = workbook.GetSheetAt(i);
                // StartsWith without a StringComparison argument compares using the current
                // culture.
                if (currentSheet.SheetName.StartsWith(originalSheetName))
                {
                    splitSheets.Add(currentSheet);
                }
            }
            return splitSheets;
        }
    }
}
