/*
 * Handles the toolbar buttons and menu commands of the orders grid form. Most handlers first check
 * a permission with Upraw.GetAuth. They then resolve orders from the rows of AdvBandedGridView1
 * and open a fresh XPO session from FabrykaSesjiXpo, loading objects into it by Oid. The loaded
 * data goes to an edit dialog, a report or a print routine, and most handlers end by reloading the
 * grid with OdswiezZlecenia(false). The sub-order commands read the form state
 * wybraneZlecenieGlowne and wybranePodzlecenieNumer. Menu(true) and Menu(false) must be called in
 * pairs, because removal finds the submenu only by its position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Alrizo.Baza;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Helpers;
using AppTools;
using Alrizo.UI.Forms;
using Alrizo.GUI.Forms;
using Alrizo.Baza.Serwisy;
using DevExpress.Xpo;
using Alrizo.Baza.Core;
using System.Text;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Xpo.DB;
using System.Text.RegularExpressions;
using static Alrizo.Baza.Db;
using DevExpress.XtraBars;
using Alrizo.UI;
using Alrizo.UI.Reports;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraSplashScreen;

namespace Alrizo
{
    public partial class Zlecenia : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Builds or removes the "Działania" submenu in parentMenu; with false it removes whatever
        /// link sits at index 3, so it assumes an earlier Menu(true) inserted the submenu there and
        /// nothing has shifted it since.
        /// </summary>
        void Menu(Boolean argActivate)
        {
            if (argActivate)
            {
                Bar bar1 = this.parentMenu;
                //Dodajemy do niego przycisk
                BarItem[] przyciski = new BarItem[]{
             new BarButtonItem(bar1.Manager, "Operacje - sumowanie"),
             new BarButtonItem(bar1.Manager, "Materiały - sumowanie Plus"),
             new BarButtonItem(bar1.Manager, "Drukuj specjalnie karty - różnicowo"),
             new BarButtonItem(bar1.Manager, "Drukuj specjalnie karty - wszystkie"),
             new BarButtonItem(bar1.Manager, "Drukować Kartę Zlecenia"),
             new BarButtonItem(bar1.Manager, "Materiały w zleceniach")
         };
                // Handlers are bound by array index, so reordering the captions above without
                // reordering these lines would attach the wrong action to a button.
                przyciski[0].ItemClick += simpleButtonOperacje_Click;
                przyciski[1].ItemClick += simpleButtonMaterialyPlus_Click;
                przyciski[2].ItemClick += simpleButtonWydrukKart_Click;
                przyciski[3].ItemClick += simpleButtonWydrukKartWszystkich_Click;
                przyciski[4].ItemClick += simpleButtonWydrukKartyZlecenia_Click;
                przyciski[5].ItemClick += simpleButtonMaterialyWZleceniach_Click;

                // The submenu constructor creates the links for the buttons, so Links[0] is only
                // available after this line, which is why the separator is set afterwards.
                BarSubItem bsi1 = new BarSubItem(bar1.Manager, "Działania", 0, przyciski);
                //Rysujemy między linkami

                przyciski[2].Links[0].BeginGroup = true;

                //Dodajemy do kolekcji
                bar1.InsertItem(bar1.ItemLinks[3], bsi1);


            }
            else
            {
                //Usuwamy
                this.parentMenu.ItemLinks.Remove(this.parentMenu.ItemLinks[3]);
            }
        }

        private void simpleButtonOdswiez_Click(object sender, EventArgs e)
        {
            // The wait form is shown around the reload and closed right after; if odswiezWidok
            // threw, the close call would be skipped.
            this.splashScreenManager1.ShowWaitForm();
            odswiezWidok();
            this.splashScreenManager1.CloseWaitForm();
        }

        private void odswiezWidok()
        {
            OdswiezZlecenia(false);
        }


        private void simpleButtonKopiuj_Click(object sender, EventArgs e)
        {
            // Returns quietly when the permission check fails.
            if (!Upraw.GetAuth("zlec_kopiuj"))
            {
                return;
            }

            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var z = zwrocZlecenieZWierszaONumerze(AdvBandedGridView1.FocusedRowHandle, sesja);

                // The returns inside the using block also skip the grid reload at the end of the
                // method.
                if (z == null) return;

                // Rows with Poziom above 1 are refused here and in the edit, preview and delete
                // paths.
                if (z.Poziom > 1)
                {
                    MyMsgBox.Mess("Nie można kopiować");
                    return;
                }

                XpoZlecenia newZle;


                try
                {
                    // The copy is saved before the dialog opens, so EditZlecenie can load it by
                    // its Oid in the same session.
                    newZle = (XpoZlecenia)ZleceniaLogika.Instancja.wykonajKopieObiektu(z);
                    newZle.Save();
                }
                catch (Exception er)
                {
                    MyMsgBox.Uwaga("Błąd kopiowania zlecenia", er.ToString());
                    return;
                }

                // If the user does not confirm the dialog with OK, the saved copy is deleted and
                // the deletion saved, so a cancelled copy does not stay in the database.
                if (new EditZlecenie(newZle.Oid, true, sesja, true).ShowDialog(this) != DialogResult.OK)
                {
                    newZle.Delete();
                    newZle.Save();
                }
            }
            OdswiezZlecenia(false);
        }

        private void rgWyborListy_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 selects the short list and index 1 the full list; any other index leaves
            // pelnaListaZlecen as it was.
            if (rgWyborListy.SelectedIndex == 0) pelnaListaZlecen = false;
            else if (rgWyborListy.SelectedIndex == 1) pelnaListaZlecen = true;

            // Reloads only when the choice differs from the stored configuration, and stores it
            // first, so picking the same option again does no work.
            if (KonfigAplikacji.PobierzKonfig().PelnaListaZamowien != pelnaListaZlecen)
            {
                MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
                KonfigAplikacji.PobierzKonfig().PelnaListaZamowien = pelnaListaZlecen;
                OdswiezZlecenia(true);
                MyMsgBox.Wait();
            }
        }

        private void cmdExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            dodajZlecenie();
        }

        private void dodajZlecenie()
        {
            if (!Upraw.GetAuth("zlec_dodaj")) return;
            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                // The dialog gets key 0 here, where edit and preview pass the Oid of the chosen
                // row.
                if (new EditZlecenie(0, true, sesja, true).ShowDialog(this) == DialogResult.OK)
                {
                    odswiezWidok();
                }
            }
        }

        /// <summary>
        /// Rows may not be loaded yet, so the focus change runs in the EnsureRowLoaded callback;
        /// clearing the selection first leaves only the target row marked.
        /// </summary>
        private void UstawFocusNaWiersz(int wiersz)
        {
            if (AdvBandedGridView1.IsValidRowHandle(wiersz))
            {
                AdvBandedGridView1.EnsureRowLoaded(wiersz, (object arguments) =>
                {
                    AdvBandedGridView1.ClearSelection();
                    AdvBandedGridView1.FocusedRowHandle = wiersz;
                });
            }
        }

        private void cmdEdit_Click(object sender, EventArgs e)
        {
            poprawWybraneZlecenie();
        }

        private void poprawWybraneZlecenie()
        {
            if (!Upraw.GetAuth("zlec_popraw")) return;

            // The order is resolved from the grid before the new session is opened, and only its
            // Oid is carried into that session for the dialog.
            if (AdvBandedGridView1.FocusedRowHandle != -1)
            {
                var z = zwrocZlecenieZWierszaONumerze(AdvBandedGridView1.FocusedRowHandle, sesja);

                if (z == null) return;

                if (z.Poziom > 1)
                {
                    MyMsgBox.Mess("Nie można poprawiać linii statusowej");
                    return;
                }

                Int32 oid = z.Oid;

                using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    if (new EditZlecenie(oid, true, sesja, true).ShowDialog(this) == DialogResult.OK)
                    {
                        odswiezWidok();
                    }
                }
            }
            else
            {
                MyMsgBox.Uwaga("Nie wybrano żadnego wiersza");
            }
        }

        private void cmdDel_Click(object sender, EventArgs e)
        {
            usunWybraneZlecenia();
        }

        private void usunWybraneZlecenia()
        {
            if (!Upraw.GetAuth("zlec_usun")) return;
            using (Session s = FabrykaSesjiXpo.PobierzNowaSesje())
            {

                // The deletion runs in two passes: the first checks every selected order and
                // collects the problems, and the second deletes only if no order failed a check.
                XpoZlecenia[] listaUsuwanychZlecen = ZwrocWybraneZlecenia(s);

                // jeżeli nie wybrano żadnego przedmiotu to exit
                if (listaUsuwanychZlecen != null && listaUsuwanychZlecen.Length == 0)
                {
                    MyMsgBox.Mess("Proszę wybrać zlecenia");
                    return;
                }

                StringBuilder sb = new StringBuilder();
                Boolean error = false;
                foreach (var item in listaUsuwanychZlecen)
                {
                    // Both checks run for each order, so a single order can add two lines to the
                    // report.
                    if (item.Poziom > 1)
                    {
                        sb.AppendLine("Nie można usunąć linii statusowej : " + item.Numer);
                        error = true;
                    }

                    if (ZleceniaSerwis.CzySaOtwarteRaportyDlaZlecenia(item))
                    {
                        sb.AppendLine("Są otwarte raporty dla zlecen : " + item.Numer);
                        error = true;
                    }
                }

                if (error)
                {
                    MyMsgBox.Uwaga("Wystąpiły problemy - nie można usunać", sb.ToString(), FmUwaga.RodzajKomunikatu.Blad);
                    return;
                }


                // Two confirmations are needed: the first must be answered yes, and a true answer
                // to the second, which asks whether to abandon, stops the deletion.
                if (MyMsgBox.NieTak("Czy usunąć te zlecenia ?") == false) return;

                if (MyMsgBox.TakNie("Operacja nieodwracalna, czy porzucić?")) return;

                s.OptimisticLockingReadBehavior = OptimisticLockingReadBehavior.Ignore;
                sb = new StringBuilder();
                error = false;
                // Each Delete is tried on its own, so one failure is logged to sb and the loop
                // carries on with the rest; the final message appears even when some deletions
                // failed.
                foreach (var item in listaUsuwanychZlecen)
                {
                    if (item is object)
                    {
                        try
                        {
                            item.Delete();
                        }
                        catch (Exception e1)
                        {
                            error = true;
                            sb.AppendLine("Błąd usunięcia zlecenia " + item.Numer + " : " + e1.ToString());
                        }
                    }
                }
                if (error)
                {
                    MyMsgBox.Uwaga("Wystąpiły problemy przy usuwaniu", sb.ToString(), FmUwaga.RodzajKomunikatu.Blad);
                }
                MyMsgBox.Mess("Zlecenia usunięte, proszę pamiętać że proces nie usunął wystawionych już dokumentów.");
            }
            OdswiezZlecenia(false);
        }

        private void buttonBlyskawica_Click(object sender, EventArgs e)
        {

            // Looks for the first row whose colNumer value starts with "M/", for example
            // "M/12/2023" matches and "Z/5" does not.
            Regex regex = new Regex(@"^M/.*");

            var gridColumn = AdvBandedGridView1.Columns.ColumnByName("colNumer");

            int rows = AdvBandedGridView1.DataRowCount;
            Boolean foundRow = false;
            int rowIndex = 0;
            for (int i = 0; i < rows; i++)
            {
                // In a partially loaded grid the scan stops at the first row not yet loaded, so a
                // match further down is not found.
                if (!AdvBandedGridView1.IsRowLoaded(i))
                {
                    // Dalsza część danych jest nieznana
                    break;
                }

                var val = AdvBandedGridView1.GetRowCellValue(i, gridColumn);


                if (regex.IsMatch((string)val))
                {
                    foundRow = true;
                    rowIndex = i;
                    break;
                }
            }

            if (foundRow)
            {
                UstawFocusNaWiersz(rowIndex);
            }

        }

        private void buttonabc_Click(object sender, EventArgs e)
        {

            var gridColumn = AdvBandedGridView1.Columns.ColumnByName("colNr");

            var gridColumn_Typ = AdvBandedGridView1.Columns.ColumnByName("colTypZlecenia");

            var gridColumn_Rok = AdvBandedGridView1.Columns.ColumnByName("colRok");

            var gridColumn_Poziom = AdvBandedGridView1.Columns.ColumnByName("colPoziom");

            // The direction of colNr is read before ClearSorting resets it. Unsorted or ascending
            // becomes descending, and descending becomes ascending, so repeated clicks alternate
            // the order.
            Boolean isSortAsc = false;
            if (gridColumn.SortOrder != DevExpress.Data.ColumnSortOrder.Descending)
            {
                isSortAsc = true;
            }

            // All four sort orders are set between BeginSort and EndSort, so the grid re-sorts
            // once. The sort goes by order type and year (both descending), then number in the
            // toggled direction, then Poziom ascending.
            AdvBandedGridView1.BeginSort();
            AdvBandedGridView1.ClearSorting();

            gridColumn_Typ.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
            gridColumn_Rok.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
            if (isSortAsc)
            {
                gridColumn.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
            }
            else
            {
                gridColumn.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            }
            gridColumn_Poziom.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;

            AdvBandedGridView1.EndSort();
        }

        private void buttonPodglad_Click(object sender, EventArgs e)
        {
            if (!Upraw.GetAuth("zlec_pokaz")) return;
            var z = zwrocZlecenieZWierszaONumerze(AdvBandedGridView1.FocusedRowHandle, sesja);

            if (z == null) return;
            if (z.Poziom > 1)
            {
                MyMsgBox.Mess("Nie można podglądać linii statusowej");
                return;
            }

            Int32 oid = z.Oid;

            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                new EditZlecenie(oid, false, sesja, true).ShowDialog(this);
            }
        }

        private void cmdWysylka_Click(object sender, EventArgs e)
        {
            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var listaZlecenWyslanych = new XPEmptyCollection(sesja, typeof(XpoZlecenia));

                // Builds the list of rows to send: if no data rows are selected only the focused
                // row is used, and if the focused row is not among them it is appended. For
                // example, selection {2, 5} with focus on 7 becomes {2, 5, 7}.
                int[] selectedRows = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(AdvBandedGridView1);

                var focusedRow = AdvBandedGridView1.FocusedRowHandle;

                if (selectedRows == null)
                {
                    selectedRows = new int[1] { focusedRow };
                }
                else if (Array.IndexOf(selectedRows, focusedRow) == -1)
                {
                    // Arrays cannot grow, so the selection is copied into an array one element
                    // longer and the focused row is written into the last slot.
                    int[] selectedRowsNew = new int[selectedRows.GetLength(0) + 1];
                    selectedRows.CopyTo(selectedRowsNew, 0);
                    selectedRows = selectedRowsNew;
                    selectedRows[selectedRows.GetLength(0) - 1] = focusedRow;
                }

                foreach (var item in selectedRows)
                {
                    var z = zwrocZlecenieZWierszaONumerze(item, sesja);

                    // Rows that resolve to no order are skipped; if none remain the method returns
                    // without opening the dialog or reloading the grid.
                    if (z == null) continue;

                    listaZlecenWyslanych.Add(z);
                }

                if (listaZlecenWyslanych.Count == 0) return;

                new UtrzworzWysylke(listaZlecenWyslanych).ShowDialog(this);
            }

            OdswiezZlecenia(false);
        }

        /************************************************************************/
        /* pozostałe funkcje z paska Przyciski                                  */
        /************************************************************************/

        private void cmdDokumentyNaZadanie(object sender, EventArgs e)
        {
            // The sub-order is found from the main order and the sub-order number in form state;
            // if no sub-order matches, nothing opens.
            var zp = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
            if (zp is null) return;
            new DokumentyNaZadanie(zp).ShowDialog(this);
        }

        private void cmdRaportZbiorczy(object sender, EventArgs e)
        {
            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                // The main order is loaded into the new session by Oid so the report works on
                // objects from that session.
                var zwGlowne = sesja.GetObjectByKey<XpoZlecenia>(wybraneZlecenieGlowne.Oid);
                //Podajem wiele poniewaz ze podana lista
                Raporty r = new Raporty(zwGlowne, wybranePodzlecenieNumer, true);

                if (r is null)
                {
                    MyMsgBox.Wait();
                    return;
                }

                r.ShowDialog(this);
            }
            OdswiezZlecenia(false);
        }

        private void cmdPojedynczeZlecenieRaport(object sender, EventArgs e)
        {
            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var zwGlowne = sesja.GetObjectByKey<XpoZlecenia>(wybraneZlecenieGlowne.Oid);
                // Same path as the summary report above, but with false as the third argument to
                // Raporty.
                new Raporty(zwGlowne, wybranePodzlecenieNumer, false).ShowDialog(this);
            }
            OdswiezZlecenia(false);
        }

        private void cmdPojedynczeZlecenieRozchodWewnetrznySurowcow(object sender, EventArgs e)
        {
            // The sub-order is found through the service and then loaded again by Oid into the new
            // session that is handed to the view.
            if (!Upraw.GetAuth("zlec_materialy")) return;
            var zp = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
            if (zp is null) return;
            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                zp = sesja.GetObjectByKey<XpoZleceniaProdukcyjne>(zp.Oid);
                new RozchodWewnetrznySurowcowView(zp).ShowDialog(this);
            }
            OdswiezZlecenia(false);
        }

        private void cmdDrukujKarteZbiorcza(object sender, EventArgs e)
        {
            using (Session s = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var zp = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
                if (zp is null) return;
                zp = s.GetObjectByKey<XpoZleceniaProdukcyjne>(zp.Oid);
                // The department is taken from the currently chosen sub-order; sub-orders of every
                // selected order are then collected for that department only.
                XpoWydzialy w = zp.Wydzial;
                var zlecenia = new List<XpoZlecenia>();
                // Status rows (Poziom above 1) are replaced by their parent order, reloaded from
                // the database. The session returns one instance per key, so Contains removes
                // duplicates: selecting order A, a status line of A and order B yields [A, B].
                foreach (XpoZlecenia item in pobierzWybraneZlecenia(s))
                {
                    XpoZlecenia xz = item;
                    if (item.Poziom > 1)
                    {
                        var ParentId = item.ParentId;
                        xz = s.GetObjectByKey<XpoZlecenia>(ParentId, true);
                    }
                    if (!zlecenia.Contains(xz)) zlecenia.Add(xz);
                }

                List<XpoZleceniaProdukcyjne> zplist = new List<XpoZleceniaProdukcyjne>();

                foreach (var zlecenie in zlecenia)
                {
                    foreach (XpoZleceniaProdukcyjne zpitem in ZleceniaLogika.Instancja.ZnajdzPodzleceniaNaWydziale(zlecenie, w, false))
                    {
                        // Sub-orders flagged ZlecenieKl or ZlecenieWysylki, or with StanZlecenia
                        // "Z", are left off the printout.
                        if (zpitem.ZlecenieKl || zpitem.ZlecenieWysylki || zpitem.StanZlecenia == "Z") continue;
                        zplist.Add(zpitem);
                    }
                }

                EditRealizacja.WydrukZbiorczyZlecenNaWydziale(zplist);
            }
            OdswiezZlecenia(false);
        }

        private void cmdDrukujKarteLimitowa(object sender, EventArgs e)
        {
            var zleceniaGlowne = new List<XpoZlecenia>();
            using (Session s = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                // Same parent-mapping and duplicate removal as the summary card, but here every
                // sub-order of each main order is taken, regardless of department.
                foreach (XpoZlecenia item in pobierzWybraneZlecenia(s))
                {
                    XpoZlecenia xz = item;
                    if (item.Poziom > 1)
                    {
                        var ParentId = item.ParentId;
                        xz = s.GetObjectByKey<XpoZlecenia>(ParentId, true);
                    }
                    if (!zleceniaGlowne.Contains(xz)) zleceniaGlowne.Add(xz);
                }

                List<XpoZleceniaProdukcyjne> zplist = new List<XpoZleceniaProdukcyjne>();

                foreach (var zlecenie in zleceniaGlowne)
                {
                    foreach (XpoZleceniaProdukcyjne zpitem in zlecenie.ZlecProd)
                    {
                        if (zpitem.ZlecenieKl || zpitem.ZlecenieWysylki || zpitem.StanZlecenia == "Z") continue;
                        zplist.Add(zpitem);
                    }
                }

                // The report data is built from the filtered sub-orders and shown in a print
                // preview; the grid is reloaded after the using block closes.
                var dt = RapDruk.ZaladujDaneRaportuZeZlecenProdukcyjnych(zplist);
                var report = new KartaLimitowa();
                report.DataSource = dt;

                var preview = new ReportPrintTool(report, false);
                preview.ShowPreview();
            }

            OdswiezZlecenia(false);
        }

        private void simpleButtonMaterialyWZleceniach_Click(object sender, ItemClickEventArgs e)
        {
            var zleceniaGlowne = new List<XpoZlecenia>();
            using (Session s = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                // Collects the distinct main orders of the selection, mapping status rows to their
                // parent, and passes them to the materials dialog without reloading the grid
                // afterwards.
                foreach (XpoZlecenia item in pobierzWybraneZlecenia(s))
                {
                    XpoZlecenia xz = item;
                    if (item.Poziom > 1)
                    {
                        var ParentId = item.ParentId;
                        xz = s.GetObjectByKey<XpoZlecenia>(ParentId, true);
                    }
                    if (!zleceniaGlowne.Contains(xz)) zleceniaGlowne.Add(xz);
                }

                new UI.Forms.MaterialyWZleceniach(zleceniaGlowne).ShowDialog(this);
            }
        }

        private void cmdDrukujKarteMontazowa(object sender, EventArgs e)
        {
            var zp = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
            if (zp is null) return;

            // Prints only the sub-order chosen in form state, with no new session opened.
            EditRealizacja.Wydruk(zp);
            OdswiezZlecenia(false);
        }

        private void cmdDrukujWszystkieKartyMontazowe(object sender, EventArgs e)
        {
            var zleceniaGlowne = new List<XpoZlecenia>();

            using (Session s = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                // Builds the list the same way as the limit card (parents only, no duplicates, the
                // same three exclusions) before printing every assembly card.
                foreach (XpoZlecenia item in pobierzWybraneZlecenia(s))
                {
                    XpoZlecenia xz = item;
                    if (item.Poziom > 1)
                    {
                        var ParentId = item.ParentId;
                        xz = s.GetObjectByKey<XpoZlecenia>(ParentId, true);
                    }
                    if (!zleceniaGlowne.Contains(xz)) zleceniaGlowne.Add(xz);
                }

                List<XpoZleceniaProdukcyjne> zplist = new List<XpoZleceniaProdukcyjne>();

                foreach (var zlecenie in zleceniaGlowne)
                {
                    foreach (XpoZleceniaProdukcyjne zpitem in zlecenie.ZlecProd)
                    {
                        if (zpitem.ZlecenieKl || zpitem.ZlecenieWysylki || zpitem.StanZlecenia == "Z") continue;
                        zplist.Add(zpitem);
                    }
                }

                EditRealizacja.WydrukZlecenProdukcyjnych(zplist);
            }
            OdswiezZlecenia(false);
        }

        private void cmdDrukujKarteMontazowa_Wiele(object sender, EventArgs e)
        {
            var selectedZp = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
            if (selectedZp is null) return;
            var selectedWydzial = selectedZp.Wydzial;
            var zleceniaGlowne = new List<XpoZlecenia>();
            var allzp = new List<XpoZleceniaProdukcyjne>();
            using (Session s = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                // The department is loaded into session s so that the reference comparison in the
                // Where below matches departments of sub-orders from the same session.
                selectedWydzial = s.GetObjectByKey<XpoWydzialy>(selectedWydzial.Oid);


                // Unlike the other print commands, this one adds selected rows as they are,
                // without mapping status rows to parents or removing duplicates, and it does not
                // drop flagged or "Z" sub-orders.
                foreach (XpoZlecenia item in pobierzWybraneZlecenia(s))
                {
                    zleceniaGlowne.Add(item);
                }

                foreach (var zlecen in zleceniaGlowne)
                {
                    List<XpoZleceniaProdukcyjne> zplist = new List<XpoZleceniaProdukcyjne>();
                    foreach (XpoZleceniaProdukcyjne zpitem in zlecen.ZlecProd)
                    {
                        zplist.Add(zpitem);
                    }

                    allzp.AddRange(zplist.Where((zp) => zp.Wydzial == selectedWydzial).ToList());
                }
                EditRealizacja.WydrukZlecenNaWydziale(allzp);
            }
            OdswiezZlecenia(false);
        }

        private void cmdUsunRezerwacjeZlecenia(object sender, EventArgs e)
        {
            var zp = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
            if (zp is null) return;
            using (Session s = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                zp = s.GetObjectByKey<XpoZleceniaProdukcyjne>(zp.Oid);
                // The reservations are removed only if the user confirms, but the main order is
                // saved in either case.
                if (MyMsgBox.NieTak("Czy na pewno chcesz usunąć rezerwacje zlecnia " + zp.PelnyNumer))
                    zp.DelDokRez(true);
                wybraneZlecenieGlowne.Save();
            }
            OdswiezZlecenia(false);
        }

        private void cmdUsunWszystkieRezerwacje(object sender, EventArgs e)
        {
            // Returns when no main order is chosen; otherwise, as above, the save and the grid
            // reload run whether or not the removal was confirmed.
            if (wybraneZlecenieGlowne is null) return;


            if (MyMsgBox.NieTak("Czy na pewno chcesz usunąć rezerwacje zlecnia " + wybraneZlecenieGlowne.Numer))
                wybraneZlecenieGlowne.DelRezerw();
            wybraneZlecenieGlowne.Save();
            OdswiezZlecenia(false);
        }
    }
}
