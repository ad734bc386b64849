/*
 * Builds the right-click menus for the banded order grid and carries out the order actions those
 * menus offer. When a data cell is right-clicked, the method that builds the context menu picks an
 * order from the row, reads an operation code out of department cells and chooses the items to
 * show, or opens the cell's realization editor and shows no menu at all. It stores the picked
 * order, sub-order number and column in form fields that the later handlers read. Most handlers
 * fetch the selected top-level orders through the selection helpers, often into a fresh XPO
 * session, change and save them, then refresh the view.
 */
using AppTools;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Forms;
using Alrizo.Baza.Forms.Dostawy;
using Alrizo.Baza.Helpers;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Wyjatki;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Alrizo
{
    public partial class Zlecenia
    {
        #region Edycja

        /// <summary>
        ///     Wyświetla się przy naciśnięciu prawego przycisku myszki w tabeli zleceń
        /// </summary>
        /// <seealso cref="Zlecenia" />
        private void wyswietlMenuDlaKontekstu(BandedGridHitInfo hitTest, string colFieldName)
        {
            // Cleared only when the clicked cell opens the realization editor; the whole menu is
            // still built, but it is shown only while this stays true.
            var okazalisieCoModyfikowalismy = true;
            // Built new on every right-click and bound to the grid view, so items from an earlier
            // click never carry over.
            var submenu = new DevExpress.XtraGrid.Menu.GridViewMenu(AdvBandedGridView1);
            submenu.Items.Clear();
            object cellValue = AdvBandedGridView1.GetRowCellValue(hitTest.RowHandle, hitTest.Column);
            // Sets the form-wide selected order that later handlers such as delivery blocks and
            // balancing read; Reload re-reads its persisted values so the menu decisions below use
            // current data.
            wybraneZlecenieGlowne = zwrocZlecenieZWierszaONumerze(hitTest.RowHandle, sesja);
            if(wybraneZlecenieGlowne != null)
                wybraneZlecenieGlowne.Reload();
            // Only department columns whose field name matches the regex get code-based items. A
            // null cell, or a row the grid has not loaded yet, falls to the generic add/edit/print
            // menu.
            if (wyrRegularneWydzial.IsMatch(colFieldName) && cellValue != null && !(cellValue is DevExpress.Data.NotLoadedObject))
            {
                // An empty department cell offers only add and edit.
                if (cellValue.ToString() != "")
                {
                    // Remembered so handlers run from this menu know which department column was
                    // clicked.
                    numerWybranejKolumnyWydzialu = hitTest.Column;
                    //jeżeli jest to zlecenie składowe, to pozyskaj zlecenie główne
                    if (wybraneZlecenieGlowne != null && wybraneZlecenieGlowne.Poziom > 1)
                    {
                        // Level above 1 marks a component order; its parent is loaded by ParentId
                        // and replaces it, so the actions below work on the top-level order.
                        var numerZleceniaGlownegoNaPozycjiManualnej = wybraneZlecenieGlowne.ParentId;
                        wybraneZlecenieGlowne =
                            sesja.GetObjectByKey<XpoZlecenia>(numerZleceniaGlownegoNaPozycjiManualnej, true);
                    }

                    // Stays empty if reading the code throws before it is rebuilt, and then none
                    // of the special codes below can match.
                    var kodOperacji = new System.Text.StringBuilder();
                    try
                    {
                        var temp = cellValue.ToString();
                        // A leading "A" is dropped before the code is cut, so "AX05..." and
                        // "X05..." both give the code "05".
                        if (temp.StartsWith("A"))
                        {
                            temp = temp.Substring(1);
                        }
                        // Copies the two characters at index 1 and 2 of the cell text; a text
                        // shorter than three characters throws here and ends in the catch.
                        kodOperacji = new System.Text.StringBuilder(temp, 1, 2, 2);

                        wybranePodzlecenieNumer = XpoZleceniaProdukcyjne.GetIntFromNr(kodOperacji.ToString());
                    }
                    catch
                    {
                        // -1 marks a code that is not a sub-order number; symbolic codes such as
                        // "()" reach the branches below this way, by a throw or a negative result
                        // from the parser.
                        wybranePodzlecenieNumer = -1;
                    }

                    if (wybraneZlecenieGlowne != null)

                    {
                        // A valid sub-order number opens the cell's realization editor in place of
                        // the context menu.
                        if (wybranePodzlecenieNumer >= 0)
                        {
                            editRealizacja(hitTest, cellValue.ToString());
                            okazalisieCoModyfikowalismy = false;
                        }
                        else
                        if (kodOperacji.ToString() == "()")
                        {
                            // Balancing items need the balancing permission; without it a "()"
                            // cell adds no items of its own.
                            if (Db.Upraw.GetAuth("zlec_bilans", false))
                            {
                                submenu.Items.Add(new DXMenuItem("Wstępne bilansowanie",
                                    wykonajBilansowanieWstepne));
                                submenu.Items.Add(new DXMenuItem("Właściwe bilansowanie",
                                    wykonajBilansowanieWlasciwe));
                                // Checks the first character of the original cell text, taken
                                // before any "A" is stripped, so a value starting with "W" also
                                // offers removal of all the order's reservations.
                                if (new System.Text.StringBuilder(cellValue.ToString(), 0, 1, 1).ToString()
                                    == "W")
                                {
                                    submenu.Items.Add(new DXMenuItem("Usuń wszystkie rezerwacje zlecenia",
                                        cmdUsunWszystkieRezerwacje));
                                }
                            }
                        }
                        else
                        if (kodOperacji.ToString() == ")(")
                        {
                            // The ")(" code offers shipping and edit.
                            submenu.Items.Add(new DXMenuItem("Wysyłka", cmdWysylka_Click));
                            submenu.Items.Add(new DXMenuItem("Popraw", cmdEdit_Click));
                        }
                        else
                        if (kodOperacji.ToString() == "EX")
                        {
                            // The "EX" code offers express realization and the main order's info.
                            submenu.Items.Add(new DXMenuItem("Realizacja ekspresowa", wykonajRealizacjeEkspresowa));
                            submenu.Items.Add(new DXMenuItem("Info o zleceniu", wyswietlInfoZleceniaGlownego));
                        }
                    }
                }
                else
                {
                    submenu.Items.Add(new DXMenuItem("Dodaj", cmdAdd_Click));
                    submenu.Items.Add(new DXMenuItem("Popraw", cmdEdit_Click));
                }
            }
            else
            {
                // Non-department columns, null cells and rows not yet loaded also get advanced
                // printing.
                submenu.Items.Add(new DXMenuItem("Dodaj", cmdAdd_Click));
                submenu.Items.Add(new DXMenuItem("Popraw", cmdEdit_Click));
                submenu.Items.Add(new DXMenuItem("Wydruk Zaawansowany",
                    cmdWydrukZaawansowany_Click));
            }
            // The items from here on are added in every case, after the code-specific ones.
            submenu.Items.Add(new DXMenuItem("Komentarze do zlecenia",
                   cmdKomentarzeDoZlecenia));
            submenu.Items.Add(new DXMenuItem("Koszty zlecenia",
                    cmdKosztyZlecenia));
            submenu.Items.Add(new DXMenuItem("Blokady dostawy",
                    cmdBlokadyDostaw));
            submenu.Items.Add(new DXMenuItem("Przelicz",
                    cmdPrzeliczZlecenia));
            submenu.Items.Add(new DXMenuItem("Przelicz kody operacji",
                    cmdPrzeliczKodOperacjiZlecenia));
            submenu.Items.Add(new DXMenuItem("Wydruk wybranych podzleceń",
                    wydrukPodzlecenWybierzPodzlecenia));
            // Closing and custom-field editing each need the order edit permission.
            if (Db.Upraw.GetAuth("zlec_popraw", false))
            {
                submenu.Items.Add(new DXMenuItem("Zamknij wybrane zlecenia",
                    zamknijWybraneZlecenia));
            }
            if (Db.Upraw.GetAuth("zlec_popraw", false))
            {
                submenu.Items.Add(new DXMenuItem("Edytuj pola własne",
                    edytujPolaWlasne));
            }
        

            // The scheduling submenu needs its own permission; BeginGroup draws a separator above
            // it.
            if (Db.Upraw.GetAuth("zlec_harmon", false)) //menu harmonogramowania
            {
                var maMenu = new DXSubMenuItem("Harmonogramowanie");
                maMenu.Items.Add(new DXMenuItem("Przelicz harmonogram", przeliczlHarmonogram));
                maMenu.BeginGroup = true;
                submenu.Items.Add(maMenu);
            }

            //definiujemy menu dodatkowe w kontekście zleceń
            var dodatkoweMenu = new DXSubMenuItem("Dodatkowe");
            // Blocking and unblocking need the edit permission; the descriptions and components
            // items are always added.
            if (Db.Upraw.GetAuth("zlec_popraw", false))
            {
                dodatkoweMenu.Items.Add(new DXMenuItem("Zablokuj zlecenie",
                               zablokuj));
            }
            if (Db.Upraw.GetAuth("zlec_popraw", false))
            {
                dodatkoweMenu.Items.Add(new DXMenuItem("Odblokuj zlecenie",
                               odblokuj));
            }
            dodatkoweMenu.Items.Add(new DXMenuItem("Ustaw opisy",
                    ustawOpisyZlecen));
            dodatkoweMenu.Items.Add(new DXMenuItem("Składniki zlecenia",cmdSkladnikiZlecenia));
            dodatkoweMenu.BeginGroup = true;
            submenu.Items.Add(dodatkoweMenu);
            //blokujemy menu, aby nie zostało wyświetlone, jeżeli wystąpi flaga
            if (okazalisieCoModyfikowalismy)
            {
                // Opened at the point that was clicked in the grid.
                submenu.Show(hitTest.HitPoint);
            }
        }

        /// <summary>
        /// Adds a "Kolumny" submenu to the column-header menu only; other grid menus are left as
        /// the grid builds them.
        /// </summary>
        private void AdvBandedGridView1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == GridMenuType.Column)
            {

                var menu = e.Menu as DevExpress.XtraGrid.Menu.GridViewMenu;

                var subMenuItemForShowingColumns = new DXSubMenuItem("Kolumny");
                subMenuItemForShowingColumns.Items.Add(new DXMenuItem("Pokaż/Ukryj kolumny", modyfikujWidocznoscKolumn));
                subMenuItemForShowingColumns.Items.Add(new DXMenuItem("Auto-Dopasuj kolumny", (o, args) =>
                {
                    // Sizes every column to fit its content.
                    AdvBandedGridView1.BestFitColumns();
                }));
                subMenuItemForShowingColumns.Items.Add(new DXMenuItem("Pełna szerokość kolumn", (o, args) =>
                {
                    // Each click flips automatic column width, so a second click undoes the first.
                    AdvBandedGridView1.OptionsView.ColumnAutoWidth = !AdvBandedGridView1.OptionsView.ColumnAutoWidth;
                }));

                // The clicked header column is kept in a form field for the simple column edit
                // handler, which is offered only for columns that are not department columns.
                if (e.HitInfo != null && e.HitInfo.Column != null)
                {
                    wybranaKolumna = e.HitInfo.Column as DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn;
                    string colFName = wybranaKolumna.FieldName;
                    if (!wyrRegularneWydzial.IsMatch(colFName))
                    {
                        subMenuItemForShowingColumns.Items.Add(new DXMenuItem("Prosta edycja", edytujUstawieniaKolumny));
                    }
                }
                menu.Items.Add(subMenuItemForShowingColumns);
            }
        }

        /// <summary>
        /// Renames three group-panel items from their English captions to Polish by exact caption
        /// match; any other item keeps its caption.
        /// </summary>
        private void AdvBandedGridView1_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            if (e.MenuType == GridMenuType.Group)
            {
                foreach (DXMenuItem item in (e.Menu as DevExpress.XtraGrid.Menu.GridViewGroupPanelMenu).Items)
                {
                    string resourceString;
                    switch (item.Caption)
                    {
                        case "Full Expand":
                            resourceString = "Rozwiń wszystkie";
                            break;
                        case "Full Collapse":
                            resourceString = "Zwiń wszystkie";
                            break;
                        case "Clear Grouping":
                            resourceString = "Wyczyść grupowanie";
                            break;
                        default:
                            resourceString = item.Caption;
                            break;
                    }
                    item.Caption = resourceString;
                }
            }
        }

        /// <summary>
        /// Unblocks every selected top-level order in a fresh session and saves them together; an
        /// empty selection changes nothing and skips the refresh.
        /// </summary>
        private void odblokuj(object sender, EventArgs e)
        {
            using (var ses = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var zleceniaGlowne = PobierzListeWybranychZlecen(ses);
                if (zleceniaGlowne.Count > 0)
                {
                    foreach (var zleceniaGlowne1 in zleceniaGlowne)
                    {
                        zleceniaGlowne1.Zablokowany = false;
                    }
                    ses.Save(zleceniaGlowne);
                    odswiezWidok();
                }
            }
        }
        /// <summary>
        /// The descriptions dialog is opened once and its values are copied to every selected
        /// order, which are saved only if the dialog returns OK; the view is refreshed either way.
        /// </summary>
        private void ustawOpisyZlecen(object sender, EventArgs e)
        {
            using (var ses = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                List<XpoZlecenia> zleceniaGlowne = PobierzListeWybranychZlecen(ses);
                if (zleceniaGlowne.Count > 0)
                {
                    EditUwagiIOpisZlecenia euioz = new EditUwagiIOpisZlecenia(ses);
                    if (euioz.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        foreach (var zleceniaGlowne1 in zleceniaGlowne)
                        {
                            euioz.AktualizujZlecenieWartosciami(zleceniaGlowne1);
                        }
                        ses.Save(zleceniaGlowne);
                    }
                    odswiezWidok();
                }
            }
        }
        /// <summary>
        /// Mirror of the unblock handler; sets the blocked flag on every selected top-level order.
        /// </summary>
        private void zablokuj(object sender, EventArgs e)
        {
            using (var ses = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var zleceniaGlowne = PobierzListeWybranychZlecen(ses);
                if (zleceniaGlowne.Count > 0)
                {
                    foreach (var zleceniaGlowne1 in zleceniaGlowne)
                    {
                        zleceniaGlowne1.Zablokowany = true;
                    }
                    ses.Save(zleceniaGlowne);
                    odswiezWidok();
                }
            }
        }
        /// <summary>
        /// The components view opens only when exactly one top-level order is selected; zero or
        /// several selections do nothing.
        /// </summary>
        private void cmdSkladnikiZlecenia(object sender, EventArgs e)
        {
            using (var ses = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var zleceniaGlowne = PobierzListeWybranychZlecen(ses);
                if (zleceniaGlowne.Count == 1)
                {
                    var tablicaZlecen = zleceniaGlowne.ToArray();
                    GUI.Forms.ZleceniaForms.SklanikiZleceniaWidok styk = new GUI.Forms.ZleceniaForms.SklanikiZleceniaWidok(tablicaZlecen[0]);
                    styk.ShowDialog(this);
                }
            }
                  
        }
        /// <summary>
        /// Toggles the custom flag property named "Flaga" plus the number, found by reflection on
        /// the selected order. For number 3 the property "Flaga3" holding true becomes false; a
        /// null value becomes true. The order is saved in the form's main session, then the view is
        /// refreshed.
        /// </summary>
        private void zmienWartoscFlagiWlasnej(int wybranyNumerFlagi)
        {
            string nazwaFlagi = $"Flaga{wybranyNumerFlagi}";
            var wartoscFlagi = typeof(XpoZlecenia).GetProperty(nazwaFlagi).GetValue(wybraneZlecenieGlowne);

            bool ustawionaFlaga = true;
            if (wartoscFlagi == null)
            { 
                ustawionaFlaga = true; 
            }
            else
            {
                ustawionaFlaga = bool.Parse(wartoscFlagi.ToString()) ? false : true;
            }
            typeof(XpoZlecenia).GetProperty(nazwaFlagi).SetValue(wybraneZlecenieGlowne, ustawionaFlaga);
            wybraneZlecenieGlowne.Save();
            odswiezWidok();
        }
        /// <summary>
        /// Looks up, in the main session, the production order whose number equals the sub-order
        /// number taken from the clicked cell and that belongs to the selected order; when none
        /// matches, the view gets null.
        /// </summary>
        private void przypiszWykonawce(object sender, EventArgs e)
        {
            PrzypiszWykonawceZleceniaView pwzv = new PrzypiszWykonawceZleceniaView(sesja.Query<XpoZleceniaProdukcyjne>().
                  FirstOrDefault(z => z.Numer.Equals(this.WybranePodzlecenieNumer) && z.Zlecenie.Equals(WybraneZlecenieGlowne)));
            pwzv.ShowDialog();
        }

        /// <summary>
        /// Works on the order picked by the last right-click, not on the grid selection.
        /// </summary>
        private void cmdBlokadyDostaw(object sender, EventArgs e)
        {
            var bdtw = new DostawyTowarowView(WybraneZlecenieGlowne);
            bdtw.ShowDialog(this);
        }
        /// <summary>
        /// Takes only the first selected order from the main session and passes its main production
        /// order, as a one-element array, to the cost view; nothing opens when there is no
        /// selection or no production order.
        /// </summary>
        private void cmdKosztyZlecenia(object sender, EventArgs e)
        {
            
                var zleceniaGlowne = PobierzListeWybranychZlecen().FirstOrDefault();
                var zleceniaProd = zleceniaGlowne?.ZlecenieGlowne;
                if (zleceniaProd != null)
                {
                    KosztyZleceniaView kzv = new KosztyZleceniaView(new XpoZleceniaProdukcyjne[] { zleceniaProd });
                    kzv.ShowDialog(this);
                }   
            
        }
        /// <summary>
        /// Saves each selected order without changing any field, so any recalculation comes from
        /// what the order object does when saved; the refresh runs after the session is disposed.
        /// </summary>
        private void cmdPrzeliczZlecenia(object sender, EventArgs e)
        {
            using (var ses = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var zleceniaGlowne = PobierzListeWybranychZlecen(ses);
                foreach (var zleceniaGlowne1 in zleceniaGlowne)
                {
                    zleceniaGlowne1.Save();
                }
            }
            odswiezWidok();
        }
        /// <summary>
        /// Clears the barcode on every operation of every production order of each selected order,
        /// saving once per order, so the codes can be built again.
        /// </summary>
        private void cmdPrzeliczKodOperacjiZlecenia(object sender, EventArgs e)
        {
            using (var ses = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var wybraneZleceniaGl = PobierzListeWybranychZlecen(ses);
                foreach (var zlecGl in wybraneZleceniaGl)
                {   
                    var wszystkieOperacje = zlecGl.ZlecProd.Cast<XpoZleceniaProdukcyjne>().SelectMany(zp => zp.Operacje.Cast<XpoZleceniaOperacje>()).ToList();
                    wszystkieOperacje.ForEach(op => { op.KodKresk = null; });
                    ses.Save(wszystkieOperacje);
                }
            }
            odswiezWidok();
        }

        /// <summary>
        /// Uses the main session and opens the print window without blocking the form.
        /// </summary>
        private void cmdWydrukZaawansowany_Click(object sender, EventArgs e)
        {
            WydrukZaawansowany zaaWydruk = new WydrukZaawansowany(PobierzListeWybranychZlecen(), sesja);
            zaaWydruk.Show();
        }

        /// <summary>
        /// ArrayList form of the selection used by preliminary balancing and express realization. A
        /// wait message covers the load; on any error it shows the error details with the app
        /// version and returns an empty list, and the finally block closes the wait message on both
        /// paths.
        /// </summary>
        private ArrayList pobierzWybraneZlecenia(DevExpress.Xpo.Session _session)
        {
            MyMsgBox.Wait("Proszę czekać... pobieram listę zleceń");
            try
            {
                return new ArrayList(this.pobierzListeWybranychZlecen(_session));
            }
            catch (Exception exs)
            {
                MyMsgBox.Uwaga($"Wystąpił błąd w trakcie ładowania zleceń, \nwersja Mozarta: {App.AppNumVer} podwersja: {App.AppSubNumVer}", exs.ToString(), FmUwaga.RodzajKomunikatu.Error);
                return new ArrayList();
            }

            finally
            {
                MyMsgBox.Wait();
            }
        }

        /// <summary>
        /// metoda zwraca listę wybranych zleceń
        /// </summary>
        /// <returns>lista wybranych zleceń</returns>
        private List<XpoZlecenia> pobierzListeWybranychZlecen(DevExpress.Xpo.Session _session)
        {
            {
                var wybraneWierszeURL = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(AdvBandedGridView1);
                List<XpoZlecenia> wybraneZlecenia = new List<XpoZlecenia>();
                foreach (var wybranyRow in wybraneWierszeURL)
                {
                    var znalezioneZlecenie = zwrocZlecenieZWierszaONumerze(wybranyRow, _session);
                    if (znalezioneZlecenie != null && znalezioneZlecenie.Poziom == 1)
                    {
                        wybraneZlecenia.Add(znalezioneZlecenie);
                    }
                }
                var dodatkowoDolaczZlecenieAktywneNaTerazUStrzalki = zwrocZlecenieZWierszaONumerze(AdvBandedGridView1.FocusedRowHandle, _session);
                if (dodatkowoDolaczZlecenieAktywneNaTerazUStrzalki != null && dodatkowoDolaczZlecenieAktywneNaTerazUStrzalki.Poziom == 1)
                {
                    //spr czy już nie zostało dodane wcześniej z pętli powyżej
                    if (!wybraneZlecenia.Contains(dodatkowoDolaczZlecenieAktywneNaTerazUStrzalki))
                    {
                        wybraneZlecenia.Add(dodatkowoDolaczZlecenieAktywneNaTerazUStrzalki);
                    }
                }
                return wybraneZlecenia;
            }
        }
        /// <summary>
        /// Public entry point with the same wait-message and error handling; when no session is
        /// passed, the form's main session is used.
        /// </summary>
        public List<XpoZlecenia> PobierzListeWybranychZlecen(DevExpress.Xpo.Session _session=null)
        {
            MyMsgBox.Wait("Proszę czekać... pobieram listę zleceń");
            try
            {
                return this.pobierzListeWybranychZlecen(_session ?? this.sesja);
            }
            catch (Exception exs)
            {
                MyMsgBox.Uwaga($"Wystąpił błąd w trakcie ładowania zleceń, \nwersja Mozarta: {App.AppNumVer} podwersja: {App.AppSubNumVer}", exs.ToString(), FmUwaga.RodzajKomunikatu.Error);
                return new List<XpoZlecenia>();
            }

            finally
            {
                MyMsgBox.Wait();
            }
        }

        /// <summary>
        /// Needs the balancing permission. Several selected orders are balanced together; with one
        /// or none, the order picked by the last right-click is balanced alone, and with no such
        /// order nothing runs.
        /// </summary>
        private void wykonajBilansowanieWlasciwe(object sender, EventArgs e)
        {
            if (!Db.Upraw.GetAuth("zlec_bilans"))
            {
                return;
            }
            MyMsgBox.Wait("Rozpoczęcie bilansowania");

            {
                using (var ses = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var wybraneZlecenia = PobierzListeWybranychZlecen(ses);
                    // The current form is set on Db before balancing starts.
                    Db.CurrentForm = this;
                    if (wybraneZlecenia.Count > 1)
                    {
                        List<XpoZlecenia> mojeListaWybranychZlecen = new List<XpoZlecenia>();
                        foreach (var wybraneZlecenie in wybraneZlecenia)
                        {
                            mojeListaWybranychZlecen.Add(ses.GetObjectByKey<XpoZlecenia>(wybraneZlecenie.Oid));
                        }

                        var bilansowanie = new Bilansowanie(mojeListaWybranychZlecen);

                        if (bilansowanie != null)
                        {
                            try
                            {
                                string komunikat = bilansowanie.Bilans(false);
                                // The missing-materials text is removed from the result, so a
                                // message box appears only when other problems remain.
                                komunikat = komunikat.Replace("Nie ma wszystkich surowców dla tego zlecenia", string.Empty);
                                if (!string.IsNullOrEmpty(komunikat))
                                {
                                    MyMsgBox.Uwaga("Wystąpiły problemy podczas bilansowania", komunikat,
                                        FmUwaga.RodzajKomunikatu.OK);
                                }
                            }
                            catch (UsunietyTowarException ex)
                            {
                                this._exSrv.HandleException(ex);
                            }

                           // Runs after balancing, inside the same session, before the grid is
                           // refreshed.
                           ZleceniaLogika.Instancja.KonwertujObiekty(ses);

                            odswiezWidok();
                        }
                    }
                    else if (wybraneZlecenieGlowne != null)
                    {
                        // The right-clicked order is fetched again by Oid so that it belongs to
                        // the new session.
                        var bilansowanie = new Bilansowanie(ses.GetObjectByKey<XpoZlecenia>(wybraneZlecenieGlowne.Oid));

                        if (bilansowanie != null)
                        {
                            try
                            {
                                string komunikat = bilansowanie.Bilans(false);
                                komunikat = komunikat.Replace("Nie ma wszystkich surowców dla tego zlecenia", string.Empty);
                                if (!string.IsNullOrEmpty(komunikat))
                                {
                                    MyMsgBox.Uwaga("Wystąpiły problemy podczas bilansowania", komunikat, FmUwaga.RodzajKomunikatu.OK);
                                }
                            }
                            catch (UsunietyTowarException ex)
                            {
                                this._exSrv.HandleException(ex);
                            }
                            ZleceniaLogika.Instancja.KonwertujObiekty(ses);
                            odswiezWidok();
                        }
                    }
                }
            }
          
            MyMsgBox.Wait();
        }

        /// <summary>
        /// Metoda odpowiadająca za wykonanie bilansowania wstepnego
        /// </summary>
        private void wykonajBilansowanieWstepne(object sender, EventArgs e)
        {
            if (!Db.Upraw.GetAuth("zlec_bilans"))
            {
                return;
            }
            {
                using (var ses = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var wybraneZlecenia = pobierzWybraneZlecenia(ses);
                    List<XpoZlecenia> mojeListaWybranychZlecen = new List<XpoZlecenia>();
                    foreach (XpoZlecenia wybraneZlecenie in wybraneZlecenia)
                    {
                        var bielansowanieZlecenie = ses.GetObjectByKey<XpoZlecenia>(wybraneZlecenie.Oid);
                        mojeListaWybranychZlecen.Add(bielansowanieZlecenie);
                    }
                    var wyborNawiazek = new WyborBil(mojeListaWybranychZlecen);

                    if (wyborNawiazek.bilansWst())
                    {
                        wyborNawiazek.ShowDialog(this);
                    }
                    wyborNawiazek.Dispose();
                    Alrizo.Baza.Tabele.ZleceniaLogika.Instancja.KonwertujObiekty(ses);
                }
            }
            odswiezWidok();
        }

        /// <summary>
        /// metoda realizuje wykonywanie realizacji zlecenia w sposób ekspresowy
        /// </summary>
        private void wykonajRealizacjeEkspresowa(object sender, EventArgs e)
        {
            // Runs express realization for the selected orders behind a wait message, then
            // converts objects in the same session and refreshes after the session is disposed.
            using (var ses = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var zlecenia = pobierzWybraneZlecenia(ses);
                MyMsgBox.Wait("Proszę czekać... Przygotowuję realizację ekspresową");
                var relizacjaEkspresowa = new Express(zlecenia);
                relizacjaEkspresowa.Wykonaj();
                MyMsgBox.Wait();
                Alrizo.Baza.Tabele.ZleceniaLogika.Instancja.KonwertujObiekty(ses);
            }
            odswiezWidok();
        }



        /// <summary>
        /// Renames the column customization window each time it opens.
        /// </summary>
        private void AdvBandedGridView1_ShowCustomizationForm(object sender, EventArgs e)
        {
            AdvBandedGridView1.CustomizationForm.Text = "Pokaż/Ukryj kolumny";
        }



        /// <summary>
        /// Modyfikacja widoczności kolumn
        /// </summary>
        private void modyfikujWidocznoscKolumn(object sender, EventArgs e)
        {
            // Opens the column chooser at the point stored in lastHitTest.
            AdvBandedGridView1.ColumnsCustomization(lastHitTest.HitPoint);
        }
        #endregion




        /// <summary>
        /// Registers this form as the application's current form each time it is activated, then
        /// calls Menu with true.
        /// </summary>
        private void Form_Activated(object sender, EventArgs e)
        {
            App.CurrentForm = this;

            Menu(true);
        }

    }



}
