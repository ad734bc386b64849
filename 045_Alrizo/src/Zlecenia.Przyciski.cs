/*
 * Button and menu handlers for the orders form: each action reads the grid's focused or selected
 * rows, or the selected main order and sub-order number (wybraneZlecenieGlowne,
 * wybranePodzlecenieNumer), and opens an editor, report or print. Most handlers work in a fresh
 * XPO session from FabrykaSesjiXpo and reload objects by Oid into it, so dialogs edit objects
 * owned by that session. Most then reload the grid with OdswiezZlecenia(false) after the session
 * is disposed. Several print actions first map status lines (Poziom > 1) to their parent order,
 * remove repeats, and filter the production sub-orders by the same three flags. Menu(true) must
 * run before Menu(false), because removal works by link position.
 */
using AppTools;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Db;
using Alrizo.Baza.Helpers;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Forms;
using Alrizo.UI.Forms;
using Alrizo.UI.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Alrizo
{
    public partial class Zlecenia : XtraForm
    {
        /// <summary>
        /// Menu(true) builds a "Działania" submenu of six bar buttons wired to this form's handlers
        /// and inserts it before the link now at index 3 of parentMenu, so the submenu takes index
        /// 3. Menu(false) removes whatever link is at index 3. The calls must be paired, with no
        /// links added or removed before that position in between, or a different link is removed.
        /// </summary>
        void Menu(bool argActivate)
        {
            if (argActivate)
            {
                DevExpress.XtraBars.BarItem[] items = new DevExpress.XtraBars.BarItem[6];
                items[0] = new DevExpress.XtraBars.BarButtonItem(parentMenu.Manager, "Operacje - sumowanie");
                items[0].ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.simpleButtonOperacje_Click);
                items[1] = new DevExpress.XtraBars.BarButtonItem(parentMenu.Manager, "Materiały - sumowanie Plus");
                items[1].ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.simpleButtonMaterialyPlus_Click);
                items[2] = new DevExpress.XtraBars.BarButtonItem(parentMenu.Manager, "Drukuj specjalnie karty - różnicowo");
                items[2].ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.simpleButtonWydrukKart_Click);
                items[3] = new DevExpress.XtraBars.BarButtonItem(parentMenu.Manager, "Drukuj specjalnie karty - wszystkie");
                items[3].ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.simpleButtonWydrukKartWszystkich_Click);
                items[4] = new DevExpress.XtraBars.BarButtonItem(parentMenu.Manager, "Drukować Kartę Zlecenia");
                items[4].ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.simpleButtonWydrukKartyZlecenia_Click);
                items[5] = new DevExpress.XtraBars.BarButtonItem(parentMenu.Manager, "Materiały w zleceniach");
                items[5].ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.simpleButtonMaterialyWZleceniach_Click);
                DevExpress.XtraBars.BarSubItem parent = new DevExpress.XtraBars.BarSubItem(parentMenu.Manager, "Działania", 0, items);
                ((DevExpress.XtraBars.BarButtonItem)items[2]).Links[0].BeginGroup = true;
                parentMenu.InsertItem(parentMenu.ItemLinks[3], parent);
            }
            else
            {
                parentMenu.ItemLinks.Remove(parentMenu.ItemLinks[3]);
            }
        }
        private void simpleButtonOdswiez_Click(object sender, EventArgs e)
        {
            splashScreenManager1.ShowWaitForm();
            odswiezWidok();
            splashScreenManager1.CloseWaitForm();
        }
        /// <summary>
        /// Passes false, unlike the list-mode switch in rgWyborListy_SelectedIndexChanged, which
        /// reloads with true.
        /// </summary>
        void odswiezWidok()
        {
            this.OdswiezZlecenia(false);
        }
        /// <summary>
        /// Copies the focused order. Status lines (Poziom &gt; 1) are refused, the copy is saved
        /// and then opened in the editor, and if the editor does not return OK the copy is deleted
        /// again, so a cancelled copy leaves no record. The early returns skip the final grid
        /// refresh.
        /// </summary>
        private void simpleButtonKopiuj_Click(object sender, EventArgs e)
        {
            if (!Upraw.GetAuth("zlec_kopiuj")) { return; }

            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var zlecenie = this.zwrocZlecenieZWierszaONumerze(AdvBandedGridView1.FocusedRowHandle, sesja);
                if (zlecenie == null) return;
                if (zlecenie.Poziom > 1)
                {
                    MyMsgBox.Mess("Nie można kopiować");
                    return;
                }

                XpoZlecenia noweZlecenie;
                try
                {
                    // If the copy or its save throws, the full exception text is shown and the
                    // editor is never opened.
                    noweZlecenie = (XpoZlecenia) ZleceniaLogika.Instancja.wykonajKopieObiektu(zlecenie);
                    noweZlecenie.Save();
                }
                catch (Exception w)
                {
                    MyMsgBox.Uwaga("Błąd kopiowania zlecenia", w.ToString(), FmUwaga.RodzajKomunikatu.Warning);
                    return;
                }

                // The Oid is read after Save, so the editor gets the key the save assigned to the
                // new record.
                int nowyOid = noweZlecenie.Oid;

                // The editor shares this session with the copy, so the Delete below acts on the
                // same object the editor worked with.
                EditZlecenie edycja = new EditZlecenie(nowyOid, true, sesja);

                if (edycja.ShowDialog(this) != DialogResult.OK)
                {
                    // Delete followed by Save persists the removal of the record stored at the
                    // earlier Save.
                    noweZlecenie.Delete();
                    noweZlecenie.Save();
                }
            }

            this.OdswiezZlecenia(false);

        }
        /// <summary>
        /// Index 0 selects the short list and index 1 the full list; any other index leaves
        /// pelnaListaZlecen as it was. The config is updated and the grid reloaded only when the
        /// choice differs from the stored setting, so picking the current option again does no
        /// work.
        /// </summary>
        private void rgWyborListy_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rgWyborListy.SelectedIndex == 0)
            {
                pelnaListaZlecen = false;
            }
            else
                if (rgWyborListy.SelectedIndex == 1)
            {
                pelnaListaZlecen = true;
            }

            if (KonfigAplikacji.PobierzKonfig().PelnaListaZamowien != pelnaListaZlecen)
            {
                MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");

                KonfigAplikacji.PobierzKonfig().PelnaListaZamowien = pelnaListaZlecen;

                this.OdswiezZlecenia(true);

                // The call without an argument pairs with the earlier call that shows the waiting
                // message.
                MyMsgBox.Wait();
            }
        }


        private void cmdExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            dodajZlecenie();
        }

        /// <summary>
        /// Opens the editor without an Oid, using only the named arguments, and refreshes the grid
        /// only when the dialog returns OK.
        /// </summary>
        void dodajZlecenie()
        {
            if (!Upraw.GetAuth("zlec_dodaj")) { return; }

            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                EditZlecenie e = new EditZlecenie(edycja: true, sesja: sesja);

                if (e.ShowDialog(this) == DialogResult.OK)
                {
                    odswiezWidok();
                }
            }
        }


        /// <summary>
        /// Handles that are not valid are ignored. EnsureRowLoaded runs the delegate once the row
        /// is loaded, so focus is set only on a row that exists in the view. Clearing the selection
        /// first keeps an earlier multi-row selection from lingering beside the new focus.
        /// </summary>
        void UstawFocusNaWiersz(int wiersz)
        {
            if (AdvBandedGridView1.IsValidRowHandle(wiersz))
            {
                AdvBandedGridView1.EnsureRowLoaded(wiersz, delegate (object arguments)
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

        /// <summary>
        /// A focused handle of -1 means no row, which triggers the warning in the else branch. The
        /// order is read only to check Poziom and get its Oid. The editor then loads it by Oid in
        /// its own fresh session.
        /// </summary>
        void poprawWybraneZlecenie()
        {
            if (!Upraw.GetAuth("zlec_popraw")) { return; }

            if (AdvBandedGridView1.FocusedRowHandle != -1)
            {
                var zlecenie = this.zwrocZlecenieZWierszaONumerze(AdvBandedGridView1.FocusedRowHandle, sesja);

                if (zlecenie == null) return;
                if (zlecenie.Poziom > 1)
                {
                    MyMsgBox.Mess("Nie można poprawiać linii statusowej");
                    return;
                }

                int oid = zlecenie.Oid;
                using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    EditZlecenie e = new EditZlecenie(oid, true, sesja);

                    if (e.ShowDialog(this) == DialogResult.OK)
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

        /// <summary>
        /// Works in two passes. First every selected order is checked (status line, open reports),
        /// and any problem cancels the whole operation before anything is deleted. After two
        /// confirmations, each order is deleted in turn, failures are collected, and the loop
        /// continues with the rest.
        /// </summary>
        void usunWybraneZlecenia()
        {
            if (!Upraw.GetAuth("zlec_usun")) { return; }

            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var zlecenia = this.ZwrocWybraneZlecenia(sesja);

                if (zlecenia != null
                    && zlecenia.Length == 0)
                {
                    MyMsgBox.Mess("Proszę wybrać zlecenia");
                    return;
                }

                StringBuilder bladyUzytkownika = new StringBuilder();
                bool bladUsuniecia = false;
                // Both rules are checked for each order, so one order can add two lines to the
                // report.
                foreach (var zl in zlecenia)
                {
                    if (zl.Poziom > 1)
                    {
                        bladyUzytkownika.AppendLine(String.Format("Nie można usunąć linii statusowej : {0}", zl.Numer));
                        bladUsuniecia = true;
                    }

                    if (ZleceniaSerwis.CzySaOtwarteRaportyDlaZlecenia(zl))
                    {
                        bladyUzytkownika.AppendLine(String.Format("Są otwarte raporty dla zlecen : {0}", zl.Numer));
                        bladUsuniecia = true;
                    }
                }

                if (bladUsuniecia)
                {
                    MyMsgBox.Uwaga("Wystąpiły problemy - nie można usunać", bladyUzytkownika.ToString(), FmUwaga.RodzajKomunikatu.Error);
                    return;
                }

                // Continues only when NieTak returns true. The second prompt asks whether to
                // abandon, and a true answer stops here.
                if (!MyMsgBox.NieTak("Czy usunąć te zlecenia ?")) return;
                if (MyMsgBox.TakNie("Operacja nieodwracalna, czy porzucić?")) return;

                // ustawienie try lokowania
                sesja.OptimisticLockingReadBehavior = OptimisticLockingReadBehavior.Ignore;

                // Starts a fresh report for the delete loop, separate from the validation
                // messages.
                bladyUzytkownika = new StringBuilder();
                bladUsuniecia = false;
                foreach (var zlecenie in zlecenia)
                {
                    if (zlecenie != null)
                    {
                        try
                        {
                            // A failing Delete is recorded with the order number and exception
                            // text, and the remaining orders are still processed.
                            zlecenie.Delete();
                        }
                        catch (Exception wyjatek)
                        {
                            bladUsuniecia = true;
                            bladyUzytkownika.AppendLine(String.Format("Błąd usunięcia zlecenia {0} : {1}", zlecenie.Numer, wyjatek.ToString()));
                        }
                    }
                }

                if (bladUsuniecia)
                {
                    MyMsgBox.Uwaga("Wystąpiły problemy przy usuwaniu", bladyUzytkownika.ToString(), FmUwaga.RodzajKomunikatu.Error);
                }

                // Shown even when the error dialog above was shown, so the user sees both.
                MyMsgBox.Mess("Zlecenia usunięte, proszę pamiętać że proces nie usunął wystawionych już dokumentów.");
            }

            this.OdswiezZlecenia(false);

        }

        /// <summary>
        /// Scans rows from the top for the first colNumer value starting with "M/" and focuses it.
        /// The scan stops at the first row not yet loaded, so only the loaded prefix is searched.
        /// Example: values "Z/1", "M/5", "M/9" focus row 1. With no match, the focus stays
        /// unchanged.
        /// </summary>
        private void buttonBlyskawica_Click(object sender, EventArgs e)
        {
            Regex sprawdzenieCzyToMarki = new Regex(@"^M/.*");
            var kolumnaNumer = AdvBandedGridView1.Columns.ColumnByName("colNumer");
            int ilosc = AdvBandedGridView1.DataRowCount;
            bool znaleziono = false;
            int numerWiersza = 0;
            for (int i = 0; i < ilosc; i++)
            {
                if (!AdvBandedGridView1.IsRowLoaded(i))
                {
                    break;
                }
                object dane = AdvBandedGridView1.GetRowCellValue(i, kolumnaNumer);
                if (sprawdzenieCzyToMarki.IsMatch((string)dane))
                {
                    znaleziono = true;
                    numerWiersza = i;
                    break;
                }
            }

            if (znaleziono)
            {
                this.UstawFocusNaWiersz(numerWiersza);
            }
        }

        /// <summary>
        /// Rebuilds the grid sort with keys set in this order: type descending, year descending,
        /// Nr, then Poziom ascending. Nr toggles on each click: ascending or unsorted becomes
        /// descending, and descending becomes ascending.
        /// </summary>
        private void buttonabc_Click(object sender, EventArgs e)
        {
            var kolumnaNr = AdvBandedGridView1.Columns.ColumnByName("colNr");
            var kolumnaTyp = AdvBandedGridView1.Columns.ColumnByName("colTypZlecenia");
            var kolumnaRok = AdvBandedGridView1.Columns.ColumnByName("colRok");
            var kolumnaPoziom = AdvBandedGridView1.Columns.ColumnByName("colPoziom");

            bool stanKolumnaNr = false;
            // The current Nr direction must be read before ClearSorting, which resets it.
            if (kolumnaNr.SortOrder != ColumnSortOrder.Descending)
            {
                stanKolumnaNr = true;
            }

            // BeginSort and EndSort batch the changes, so the grid re-sorts once instead of once
            // per column.
            AdvBandedGridView1.BeginSort();
            AdvBandedGridView1.ClearSorting();
            kolumnaTyp.SortOrder = ColumnSortOrder.Descending;
            kolumnaRok.SortOrder = ColumnSortOrder.Descending;
            if (stanKolumnaNr)
            {
                kolumnaNr.SortOrder = ColumnSortOrder.Descending;
            }
            else
            {
                kolumnaNr.SortOrder = ColumnSortOrder.Ascending;
            }
            kolumnaPoziom.SortOrder = ColumnSortOrder.Ascending;
            AdvBandedGridView1.EndSort();
        }
        /// <summary>
        /// Opens the editor with false instead of the true used by edit and copy. Status lines
        /// cannot be previewed, and no grid refresh follows.
        /// </summary>
        private void buttonPodglad_Click(object sender, EventArgs e)
        {
            if (!Upraw.GetAuth("zlec_pokaz")) { return; }

            var zlecenie = this.zwrocZlecenieZWierszaONumerze(AdvBandedGridView1.FocusedRowHandle, sesja);

            if (zlecenie == null) return;
            if (zlecenie.Poziom > 1)
            {
                MyMsgBox.Mess("Nie można podglądać linii statusowej");
                return;
            }


            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                EditZlecenie podglad = new EditZlecenie(zlecenie.Oid, false, sesja);
                podglad.ShowDialog(this);
            }
        }



        #region Wysyłki

        //Procedura dostarczania do wysyłki
        private void cmdWysylka_Click(object sender, EventArgs e)
        {
            // Builds the shipment list from the selected data rows plus the focused row. If the
            // helper returns null, only the focused row is used. Otherwise the focused row is
            // appended when it is not already selected. Example: selected {2, 5} with focus on 7
            // gives {2, 5, 7}.
            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var lista = new XPEmptyCollection(sesja, typeof(XpoZlecenia));

                int[] wybraneWiersze = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(AdvBandedGridView1);

                int focusedRow = AdvBandedGridView1.FocusedRowHandle;
                if (wybraneWiersze == null)
                {
                    wybraneWiersze = new int[1];
                    wybraneWiersze[0] = focusedRow;
                }
                else
                {
                    int indexOf = Array.IndexOf(wybraneWiersze, focusedRow);
                    if (indexOf == -1)
                    {
                        // Grows the array by one, copies the existing handles, and puts the
                        // focused row in the last slot.
                        int[] nowetablice = new int[wybraneWiersze.GetLength(0) + 1];
                        wybraneWiersze.CopyTo(nowetablice, 0);
                        wybraneWiersze = nowetablice;
                        wybraneWiersze[wybraneWiersze.GetLength(0) - 1] = focusedRow;
                    }
                }

                foreach (int gridRow in wybraneWiersze)
                {
                    var zlecenie = this.zwrocZlecenieZWierszaONumerze(gridRow, sesja);
                    // Rows that yield no order are skipped. If none remain, the method returns
                    // before the dialog and the refresh.
                    if (zlecenie != null) lista.Add(zlecenie);
                }

                if (lista.Count == 0) return;

                UtrzworzWysylke u = new UtrzworzWysylke(lista);
                u.ShowDialog(this);
            }

            this.OdswiezZlecenia(false);
        }

        /// <summary>
        /// Looks up the production sub-order from the selected main order and sub-order number. If
        /// none is found, nothing happens. No session is opened and no refresh follows.
        /// </summary>
        private void cmdDokumentyNaZadanie(object sender, EventArgs e)
        {
            var zleceniaProduckyjne = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
            if (zleceniaProduckyjne == null) return;

            DokumentyNaZadanie dokumentyNaZadanie = new DokumentyNaZadanie(zleceniaProduckyjne);
            dokumentyNaZadanie.ShowDialog(this);
        }

        /// <summary>
        /// Reloads the main order by Oid into a new session so the report form works on an object
        /// owned by that session. It passes true, where cmdPojedynczeZlecenieRaport passes false
        /// for the same main order and number.
        /// </summary>
        private void cmdRaportZbiorczy(object sender, EventArgs e)
        {
            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                XpoZlecenia zlecenie = sesja.GetObjectByKey<XpoZlecenia>(wybraneZlecenieGlowne.Oid);
                Raporty rapo = new Raporty(zlecenie, wybranePodzlecenieNumer, true);

                if (rapo == null)
                {
                    MyMsgBox.Wait();
                    return;
                }

                rapo.ShowDialog(this);
            }

            this.OdswiezZlecenia(false);
        }

        private void cmdPojedynczeZlecenieRaport(object sender, EventArgs e)
        {
            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                XpoZlecenia zlecenie = sesja.GetObjectByKey<XpoZlecenia>(wybraneZlecenieGlowne.Oid);
                Raporty rapo = new Raporty(zlecenie, wybranePodzlecenieNumer, false);

                rapo.ShowDialog(this);
            }

            this.OdswiezZlecenia(false);
        }

        /// <summary>
        /// Requires the zlec_materialy permission. The sub-order is found first, and only its Oid
        /// is carried into the new session.
        /// </summary>
        private void cmdPojedynczeZlecenieRozchodWewnetrznySurowcow(object sender, EventArgs e)
        {
            if (!Upraw.GetAuth("zlec_materialy")) { return; }
            XpoZleceniaProdukcyjne zlecenieProd = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
            if (zlecenieProd == null) return;
            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                zlecenieProd = sesja.GetObjectByKey<XpoZleceniaProdukcyjne>(zlecenieProd.Oid); //aby edytować dany element przez sesję, nie powinno się edytować elementu będąego w pamięci, ponieważ to narąża się na zdublowane obiekty
                Alrizo.Forms.RozchodWewnetrznySurowcowView rozchodWewnetrznySurowcow = new Alrizo.Forms.RozchodWewnetrznySurowcowView(zlecenieProd);
                rozchodWewnetrznySurowcow.ShowDialog(this);
            }

            this.OdswiezZlecenia(false);
        }

        /// <summary>
        /// The department comes from the selected sub-order. Each selected row is mapped to its top
        /// order: a status line is replaced by the parent loaded by ParentId, with true so it is
        /// read from the database. Contains then drops repeats, so two status lines of one order
        /// give one entry. Each order's sub-orders on that department are then filtered and printed
        /// in one collective printout.
        /// </summary>
        private void cmdDrukujKarteZbiorcza(object sender, EventArgs e)
        {
            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                //Pobranie pierwszego zlecenia
                var zlecenieProd = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
                if (zlecenieProd == null) return;

                zlecenieProd = sesja.GetObjectByKey<XpoZleceniaProdukcyjne>(zlecenieProd.Oid);

                var wybranyWydzial = zlecenieProd.Wydzial;

                List<XpoZlecenia> zlecenia = new List<XpoZlecenia>();
                foreach (var zlecenie in pobierzWybraneZlecenia(sesja))
                {
                    XpoZlecenia zleceniePodsatawowe = zlecenie;
                    if (zlecenie.Poziom > 1)
                    {
                        int OidRodzeica = zlecenie.ParentId;
                        zleceniePodsatawowe = sesja.GetObjectByKey<XpoZlecenia>(OidRodzeica, true);
                    }

                    if (!zlecenia.Contains(zleceniePodsatawowe))
                    {
                        zlecenia.Add(zleceniePodsatawowe);
                    }
                }

                List<XpoZleceniaProdukcyjne> zleceniaProdukcyjne = new List<XpoZleceniaProdukcyjne>();

                foreach (var zlecenie in zlecenia)
                {
                    foreach (var zleceniaProd in ZleceniaLogika.Instancja.ZnajdzPodzleceniaNaWydziale(zlecenie, wybranyWydzial, false))
                    {
                        // Keeps a sub-order only when ZlecenieKl and ZlecenieWysylki are false and
                        // StanZlecenia is not "Z". The other print actions use the same filter.
                        if (zleceniaProd.ZlecenieKl == false
                            && zleceniaProd.ZlecenieWysylki == false
                            && zleceniaProd.StanZlecenia != "Z")
                        {
                            zleceniaProdukcyjne.Add(zleceniaProd);
                        }
                    }
                }

                EditRealizacja.WydrukZbiorczyZlecenNaWydziale(zleceniaProdukcyjne);
            }

            this.OdswiezZlecenia(false);
        }
        /// <summary>
        /// Uses the same mapping to top orders as the collective card. It takes sub-orders from
        /// every department through ZlecProd rather than one department, applies the same
        /// three-flag filter, loads the rows through RapDruk, and shows a print preview of the
        /// limit card.
        /// </summary>
        private void cmdDrukujKarteLimitowa(object sender, EventArgs e)
        {
            List<XpoZlecenia> zlecenia = new List<XpoZlecenia>();
            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {


                foreach (var zlecenie in pobierzWybraneZlecenia(sesja))
                {
                    XpoZlecenia zleceniePodsatawowe = zlecenie;
                    if (zlecenie.Poziom > 1)
                    {
                        int OidRodzeica = zlecenie.ParentId;
                        zleceniePodsatawowe = sesja.GetObjectByKey<XpoZlecenia>(OidRodzeica, true);
                    }

                    if (!zlecenia.Contains(zleceniePodsatawowe))
                    {
                        zlecenia.Add(zleceniePodsatawowe);
                    }
                }

                List<XpoZleceniaProdukcyjne> zleceniaProdukcyjne = new List<XpoZleceniaProdukcyjne>();

                foreach (var zlecenie in zlecenia)
                {
                    foreach (XpoZleceniaProdukcyjne zleceniaProd in zlecenie.ZlecProd)
                    {
                        if (zleceniaProd.ZlecenieKl == false
                            && zleceniaProd.ZlecenieWysylki == false
                            && zleceniaProd.StanZlecenia != "Z")
                        {
                            zleceniaProdukcyjne.Add(zleceniaProd);
                        }
                    }
                }

                Alrizo.UI.Reports.KartaLimitowa rap = new Alrizo.UI.Reports.KartaLimitowa();
                rap.DataSource = RapDruk.ZaladujDaneRaportuZeZlecenProdukcyjnych(zleceniaProdukcyjne);

                DevExpress.XtraReports.UI.ReportPrintTool pt = new DevExpress.XtraReports.UI.ReportPrintTool(rap, false);
                pt.ShowPreview();
            }

            this.OdswiezZlecenia(false);
        }

        #endregion

        /// <summary>
        /// Maps the selected rows to unique top orders, as the print actions do, and passes that
        /// list to the materials form. Unlike those actions, it does not refresh the grid
        /// afterwards.
        /// </summary>
        private void simpleButtonMaterialyWZleceniach_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            List<XpoZlecenia> zlecenia = new List<XpoZlecenia>();
            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                foreach (var zlecenie in pobierzWybraneZlecenia(sesja))
                {
                    XpoZlecenia zleceniePodsatawowe = zlecenie;
                    if (zlecenie.Poziom > 1)
                    {
                        int OidRodzeica = zlecenie.ParentId;
                        zleceniePodsatawowe = sesja.GetObjectByKey<XpoZlecenia>(OidRodzeica, true);
                    }

                    if (!zlecenia.Contains(zleceniePodsatawowe))
                    {
                        zlecenia.Add(zleceniePodsatawowe);
                    }
                }
                var uciazliwyPaseczekDoMaterialy = new Alrizo.UI.Forms.MaterialyWZleceniach(zlecenia);
                uciazliwyPaseczekDoMaterialy.ShowDialog(this);
            }
        }

        /// <summary>
        /// Prints the card for just the selected sub-order, then refreshes the grid.
        /// </summary>
        private void cmdDrukujKarteMontazowa(object sender, EventArgs e)
        {
            var zlecenie = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
            if (zlecenie == null) return;

            EditRealizacja.Wydruk(zlecenie);

            this.OdswiezZlecenia(false);
        }
        /// <summary>
        /// Same mapping and three-flag filter as the limit card, across all departments, but the
        /// sub-orders go to EditRealizacja.WydrukZlecenProdukcyjnych for printing.
        /// </summary>
        private void cmdDrukujWszystkieKartyMontazowe(object sender, EventArgs e)
        {
            List<XpoZlecenia> zlecenia = new List<XpoZlecenia>();
            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                foreach (var zlecenie in pobierzWybraneZlecenia(sesja))
                {
                    XpoZlecenia zleceniePodsatawowe = zlecenie;
                    if (zlecenie.Poziom > 1)
                    {
                        int OidRodzeica = zlecenie.ParentId;
                        zleceniePodsatawowe = sesja.GetObjectByKey<XpoZlecenia>(OidRodzeica, true);
                    }

                    if (!zlecenia.Contains(zleceniePodsatawowe))
                    {
                        zlecenia.Add(zleceniePodsatawowe);
                    }
                }

                List<XpoZleceniaProdukcyjne> zleceniaProdukcyjne = new List<XpoZleceniaProdukcyjne>();

                foreach (var zlecenie in zlecenia)
                {
                    foreach (XpoZleceniaProdukcyjne zleceniaProd in zlecenie.ZlecProd)
                    {
                        if (zleceniaProd.ZlecenieKl == false
                            && zleceniaProd.ZlecenieWysylki == false
                            && zleceniaProd.StanZlecenia != "Z")
                        {
                            zleceniaProdukcyjne.Add(zleceniaProd);
                        }
                    }
                }

                EditRealizacja.WydrukZlecenProdukcyjnych(zleceniaProdukcyjne);
            }

            this.OdswiezZlecenia(false);

        }

        /// <summary>
        /// Prints, for every selected row, the sub-orders on the department of the selected
        /// sub-order. Unlike the other print actions, status lines are not mapped to parents and no
        /// three-flag filter is applied.
        /// </summary>
        private void cmdDrukujKarteMontazowa_Wiele(object sender, EventArgs e)
        {
            var zlecenie = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
            // Wydzial is read only when a sub-order is selected.
            if (zlecenie == null) return;
            XpoWydzialy selectedWydzial = zlecenie.Wydzial;

            List<XpoZlecenia> zlecenia = new List<XpoZlecenia>();
            List<XpoZleceniaProdukcyjne> zleceniaProdukcyjne = new List<XpoZleceniaProdukcyjne>();



            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                // The department is reloaded into the same session as the orders, so both sides of
                // the comparison in the Where below come from one session.
                selectedWydzial = sesja.GetObjectByKey<XpoWydzialy>(selectedWydzial.Oid);

                foreach (var selectedZlecenie in pobierzWybraneZlecenia(sesja))
                {
                    zlecenia.Add(selectedZlecenie);
                }


                foreach (var realizationOrder in zlecenia)
                {
                    // Copies the sub-order collection into a typed list so that LINQ Where can
                    // filter it by department.
                    List<XpoZleceniaProdukcyjne> Dept = new List<XpoZleceniaProdukcyjne>();
                    foreach (XpoZleceniaProdukcyjne realizationOrderProd in realizationOrder.ZlecProd)
                    {
                        Dept.Add(realizationOrderProd);
                    }

                    zleceniaProdukcyjne.AddRange(Dept.Where((zp) => zp.Wydzial == selectedWydzial).ToList());
                }

                EditRealizacja.WydrukZlecenNaWydziale(zleceniaProdukcyjne);
            }

            this.OdswiezZlecenia(false);
        }


        /// <summary>
        /// The sub-order is reloaded into the new session, and its reservations are removed only
        /// when NieTak returns true. The main order is saved whether or not the prompt was
        /// accepted, and the grid is refreshed in both cases.
        /// </summary>
        private void cmdUsunRezerwacjeZlecenia(object sender, EventArgs e)
        {
            var zlecenieProd = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
            if (zlecenieProd == null) return;

            using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {

                zlecenieProd = sesja.GetObjectByKey<XpoZleceniaProdukcyjne>(zlecenieProd.Oid);

                if (MyMsgBox.NieTak("Czy na pewno chcesz usunąć rezerwacje zlecnia " + zlecenieProd.PelnyNumer))
                {
                    zlecenieProd.DelDokRez(true);
                }

                
                wybraneZlecenieGlowne.Save();
                
            }

            

            this.OdswiezZlecenia(false);
        }

        /// <summary>
        /// Returns at once when no main order is selected. DelRezerw runs only when NieTak returns
        /// true, while Save and the refresh run in both cases. This works directly on the stored
        /// main order without opening a new session.
        /// </summary>
        private void cmdUsunWszystkieRezerwacje(object sender, EventArgs e)
        {
            if (wybraneZlecenieGlowne == null) return;

            if (MyMsgBox.NieTak("Czy na pewno chcesz usunąć rezerwacje zlecnia " + wybraneZlecenieGlowne.Numer))
            {
                wybraneZlecenieGlowne.DelRezerw();
            }
            wybraneZlecenieGlowne.Save();
            

            this.OdswiezZlecenia(false);
        }
    }
}
