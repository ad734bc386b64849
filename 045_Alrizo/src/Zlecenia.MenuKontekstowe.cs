/*
 * Builds the right-click menus of the orders grid on the Zlecenia form and runs the commands those
 * menus trigger. wyswietlMenuDlaKontekstu reads the clicked cell and stores state in form fields:
 * the row's order in wybraneZlecenieGlowne, and for department cells the column and sub-order
 * number. It then picks menu items from the cell text. Handlers later act either on that stored
 * order or on the grid selection collected by PobierzListeWybranychZlecen, so the menu must be
 * built before they run. Most bulk commands open a fresh XPO session from FabrykaSesjiXpo, load
 * the selected orders into it, change and save them, and call odswiezWidok at the end. Balancing
 * and express realisation also call ZleceniaLogika.Instancja.KonwertujObiekty on that session
 * before the refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Text;
using AppTools;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.Xpo;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Db;
using Alrizo.Baza.Forms;
using Alrizo.Baza.Forms.Dostawy;
using Alrizo.Baza.Forms.Ustawienia;
using Alrizo.Baza.Helpers;
using Alrizo.Baza.Users;
using Alrizo.Forms;
using Alrizo.GUI.Forms.Zlecenia;
using Alrizo.GUI.Helpers;
using Alrizo.HarmonogramowanieDodatek.Helpers;
using Alrizo.HarmonogramowanieDodatek.Views;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Serwisy.Tools.ExceptionServices;
using Alrizo.Baza.Wyjatki;
using Alrizo.UI;
using Core = Alrizo.Baza.Core;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.Utils.Drawing;

namespace Alrizo
{
    public partial class Zlecenia : DevExpress.XtraEditors.XtraForm
    {

        /// <summary>
        /// Builds the cell context menu for the row under hitTest. Department columns (field name
        /// matching wyrRegularneWydzial) get items chosen from the cell text, and every other
        /// column gets Add/Edit/Advanced print. Common items, some gated by permissions, are then
        /// appended. The menu is shown at the click point unless the click opened in-place editing
        /// instead.
        /// </summary>
        private void wyswietlMenuDlaKontekstu(BandedGridHitInfo hitTest, string colFieldName)
        {

            // Set to false only when the click starts realisation editing; the items are still
            // built but never shown.
            Boolean pokazMenu = true;
            DevExpress.XtraGrid.Menu.GridViewMenu menu;
            menu = new DevExpress.XtraGrid.Menu.GridViewMenu(this.AdvBandedGridView1);
            //czyścimy menu
            menu.Items.Clear();
            //tym sie bedziemy kierowac 
            object val2 = this.AdvBandedGridView1.GetRowCellValue(hitTest.RowHandle, hitTest.Column);
            //pobieramy obiekt dla naszego kliknięcia
			wybraneZlecenieGlowne = zwrocZlecenieZWierszaONumerze(hitTest.RowHandle, sesja);
			// Reload re-reads the order so the Poziom and ParentId checks below see stored values,
			// not whatever the session had cached.
			if (wybraneZlecenieGlowne != null)
				wybraneZlecenieGlowne.Reload();
            // Only department columns carry the coded cell text parsed below.
            if (wyrRegularneWydzial.IsMatch(colFieldName))
            {
                //jezeli komorka nie jest pusta
                if (val2 != null)
                {
                    // A department cell with an empty string gets only Add/Edit, while a null cell
                    // also gets Advanced print.
                    if ((string)val2 != "")
                    {
                        //jaki mamy numer kolumny wydzialowej
                        numerWybranejKolumnyWydzialu = hitTest.Column;

                        //jezeli zaklikniete jest przecinkowanie to ignoruj z 
                        if (wybraneZlecenieGlowne.Poziom > 1)
                        {
                            //pobieramy obiekt o oid równym parent
                            int oidpom = wybraneZlecenieGlowne.ParentId;
                            // Cells of split rows (Poziom above 1) act on the parent order; the
                            // true argument forces the parent to be reloaded rather than taken
                            // from the cache.
                            wybraneZlecenieGlowne = sesja.GetObjectByKey<XpoZlecenia>(oidpom, true);
                        }
                        //mamy magiczny znacznik lock a literami maja być kody kresowe operacji
                        StringBuilder left = new StringBuilder();
                        try
                        {
                            // Cell text may start with an "A" prefix, which is dropped before the
                            // two-character code is taken.
                            string pomocnicza = val2.ToString();
                            if (pomocnicza.StartsWith("A"))
                            {
                                pomocnicza = pomocnicza.Substring(1);
                            }
                            // StringBuilder(value, 1, 2, 2) copies the characters at positions 1
                            // and 2, e.g. "AW12x" becomes "W12x" and then "12". A string shorter
                            // than three characters makes the constructor throw. The catch then
                            // sets -1 and leaves left empty, so none of the marker branches below
                            // match.
                            left = new StringBuilder(pomocnicza, 1, 2, 2);
                            wybranePodzlecenieNumer = XpoZleceniaProdukcyjne.GetIntFromNr(left.ToString());
                        }
                        catch
                        {
                            // -1 marks the code as a non-numeric marker such as "()", ")(" or "EX"
                            // rather than a sub-order number.
                            wybranePodzlecenieNumer = -1;
                        }
                        //jezeli empty tzn że klik na literę
                        if (wybraneZlecenieGlowne != null)
                        {

                            // A numeric code opens realisation editing for that sub-order directly
                            // instead of a menu.
                            if (wybranePodzlecenieNumer >= 0)
                            {
                                //jezeli jest intem to wtedy zezwalam na ediycje[edit]
                                editRealizacja(hitTest, val2.ToString());
                                pokazMenu = false;
                            }
                            else
							if (left.ToString() == "()")
							{
								// Balancing items appear only for users holding the zlec_bilans
								// right.
								if (Db.Upraw.GetAuth("zlec_bilans", false))
								{
									menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Wstępne bilansowanie", wykonajBilansowanieWstepne));
									menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Właściwe bilansowanie", wykonajBilansowanieWlasciwe));

									// Tests the first character of the unstripped cell value, so a
									// cell starting with "A" never offers reservation removal;
									// e.g. "W()…" does.
									if (new StringBuilder(((string)val2).ToString(), 0, 1, 1).ToString() == "W")
										menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Usuń wszystkie rezerwacje zlecenia", cmdUsunWszystkieRezerwacje));
								}
							}
							else
							if (left.ToString() == ")(")
							{
								// The ")(" marker offers shipment and edit.
								menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Wysyłka", cmdWysylka_Click));
								menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Popraw", cmdEdit_Click));
							}
							else
							if (left.ToString() == "EX")
							{
								// The "EX" marker offers express realisation and the order info
								// view.
								menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Realizacja ekspresowa", wykonajRealizacjeEkspresowa));
								menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Info o zleceniu", wyswietlInfoZleceniaGlownego));
							}
						}
					}
                    else
                    {
                        // Empty department cell: only Add and Edit, without Advanced print.
                        menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Dodaj", cmdAdd_Click));
                        menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Popraw", cmdEdit_Click));

                    }
                }
                else
                {
                    // Null department cell gets the same three items as a non-department column.
                    menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Dodaj", cmdAdd_Click));
                    menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Popraw", cmdEdit_Click));
                    menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Wydruk Zaawansowany", cmdWydrukZaawansowany_Click));
                }
            }
            else
            {
                //dodajemy opcje w menu
                menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Dodaj", cmdAdd_Click));
                menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Popraw", cmdEdit_Click));
                menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Wydruk Zaawansowany", cmdWydrukZaawansowany_Click));
            }
            // The items from here on are added for every kind of cell, after the cell-specific
            // ones.
            menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Komentarze do zlecenia", cmdKomentarzeDoZlecenia));
            menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Koszty zlecenia", cmdKosztyZlecenia));
            menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Blokady dostawy", cmdBlokadyDostaw));
            menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Przelicz", cmdPrzeliczZlecenia));
            menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Przelicz kody operacji", cmdPrzeliczKodOperacjiZlecenia));
			menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Wydruk wybranych podzleceń", wydrukPodzlecenWybierzPodzlecenia));
			// zlec_popraw is checked separately for each item, so close-selected, custom fields
			// and block/unblock all follow that one right.
			if (Db.Upraw.GetAuth("zlec_popraw", false))
				menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Zamknij wybrane zlecenia", zamknijWybraneZlecenia));

            if (Db.Upraw.GetAuth("zlec_popraw", false))
                menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Edytuj pola własne", edytujPolaWlasne));

            // The scheduling submenu is added only with the zlec_harmon right; BeginGroup draws a
            // separator before it.
            if (Db.Upraw.GetAuth("zlec_harmon", false))
            {
                DevExpress.Utils.Menu.DXSubMenuItem DXHarm = new DevExpress.Utils.Menu.DXSubMenuItem("Harmonogramowanie");
                DXHarm.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Przelicz harmonogram", przeliczlHarmonogram));
                DXHarm.BeginGroup = true;
                menu.Items.Add(DXHarm);
            }

            // The "Dodatkowe" submenu is always added; without zlec_popraw it holds only the
            // order-components item.
            DevExpress.Utils.Menu.DXSubMenuItem DXDops = new DevExpress.Utils.Menu.DXSubMenuItem("Dodatkowe");
            if (Db.Upraw.GetAuth("zlec_popraw", false))
                DXDops.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Zablokuj zlecenie", zablokuj));
            if (Db.Upraw.GetAuth("zlec_popraw", false))
                DXDops.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Odblokuj zlecenie", odblokuj));
            DXDops.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Składniki zlecenia", cmdSkladnikiZlecenia));
            DXDops.BeginGroup = true;
            menu.Items.Add(DXDops);



            // Skipped after editRealizacja so the editor is not covered by a popup.
            if (pokazMenu == true)
                menu.Show(hitTest.HitPoint);
        }

        /// <summary>
        /// Extends the grid's own column-header menu with a "Kolumny" submenu. Other menu types are
        /// left as the grid built them.
        /// </summary>
        private void AdvBandedGridView1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == GridMenuType.Column)
            {
                DevExpress.XtraGrid.Menu.GridViewMenu menu = e.Menu;
                DevExpress.Utils.Menu.DXSubMenuItem DXPWK = new DevExpress.Utils.Menu.DXSubMenuItem("Kolumny");
                DXPWK.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Pokaż/Ukryj kolumny", modyfikujWidocznoscKolumn));
                // Best fit runs on all columns of the view, not just the clicked one.
                DXPWK.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Auto-Dopasuj kolumny", delegate (object o, EventArgs args) { AdvBandedGridView1.BestFitColumns(); }));
                // Each click flips ColumnAutoWidth, so the same item switches full-width mode on
                // and off.
                DXPWK.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Pełna szerokość kolumn", delegate (object o, EventArgs args) { AdvBandedGridView1.OptionsView.ColumnAutoWidth = !AdvBandedGridView1.OptionsView.ColumnAutoWidth; }));

                if (e.HitInfo != null && e.HitInfo.Column != null)
                {
                    // The clicked column is stored in wybranaKolumna for the "Prosta edycja"
                    // handler to read later.
                    wybranaKolumna = e.HitInfo.Column as BandedGridColumn;
                    string colFieldName = wybranaKolumna.FieldName;
                    // Department columns are excluded from simple editing; only other columns get
                    // the item.
                    if (!wyrRegularneWydzial.IsMatch(colFieldName))
                    {
                        DXPWK.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Prosta edycja", edytujUstawieniaKolumny));
                    }
                }

                menu.Items.Add(DXPWK);
            }
        }

        /// <summary>
        /// Replaces the English captions of the group-panel menu with Polish ones by matching the
        /// exact caption text; items with any other caption keep theirs.
        /// </summary>
        private void AdvBandedGridView1_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            if (e.MenuType == GridMenuType.Group)
            {
                DevExpress.XtraGrid.Menu.GridViewGroupPanelMenu menu = e.Menu as DevExpress.XtraGrid.Menu.GridViewGroupPanelMenu;

                foreach (DevExpress.Utils.Menu.DXMenuItem item in menu.Items)
                {
                    switch (item.Caption)
                    {
                        case "Full Expand":
                            item.Caption = "Rozwiń wszystkie"; break;
                        case "Full Collapse":
                            item.Caption = "Zwiń wszystkie"; break;
                        case "Clear Grouping":
                            item.Caption = "Wyczyść grupowanie"; break;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the Zablokowany flag on every selected top-level order in a new session and saves
        /// them together. Nothing happens, not even a refresh, when nothing is selected.
        /// </summary>
        private void odblokuj(object sender, EventArgs e)
        {
            using (Session _session = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                List<XpoZlecenia> listaZlecen = PobierzListeWybranychZlecen(_session);
                if (listaZlecen.Count > 0)
                {
                    foreach (XpoZlecenia zl in listaZlecen)
                    {
                        zl.Zablokowany = false;
                    }
                    // The cast selects the Save overload that takes a collection, so all changed
                    // orders are saved in one call.
                    _session.Save((ICollection)listaZlecen);
                    odswiezWidok();
                }
            }
        }

        /// <summary>
        /// Mirror of odblokuj that sets Zablokowany to true on the selected top-level orders.
        /// </summary>
        private void zablokuj(object sender, EventArgs e)
        {
            using (Session _session = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                List<XpoZlecenia> listaZlecen = PobierzListeWybranychZlecen(_session);
                if (listaZlecen.Count > 0)
                {
                    foreach (XpoZlecenia zl in listaZlecen)
                    {
                        zl.Zablokowany = true;
                    }
                    _session.Save((ICollection)listaZlecen);
                    odswiezWidok();
                }
            }
        }

        /// <summary>
        /// Opens the components view only when exactly one top-level order is selected; zero or
        /// several selections do nothing.
        /// </summary>
        private void cmdSkladnikiZlecenia(object sender, EventArgs e)
        {
			using (Session _session = FabrykaSesjiXpo.PobierzNowaSesje())
			{
				List<XpoZlecenia> listaZlecen = PobierzListeWybranychZlecen(_session);
				if (listaZlecen.Count == 1)
				{
					// This local variable hides the form field of the same name, so the field
					// keeps the order from the last right-click.
					XpoZlecenia wybraneZlecenieGlowne = listaZlecen.First();
					SklanikiZleceniaWidok skladnikiZleceniaWidok = new SklanikiZleceniaWidok(wybraneZlecenieGlowne);
					// The dialog is modal, so the session stays open until it closes and the order
					// stays usable inside it.
					skladnikiZleceniaWidok.ShowDialog(this);
				}
			}
		}

        /// <summary>
        /// Toggles one of the numbered FlagaN properties of wybraneZlecenieGlowne through
        /// reflection, then saves and refreshes.
        /// </summary>
        private void zmienWartoscFlagiWlasnej(Int32 wybranyNumerFlagi)
        {
            // Builds the property name, e.g. 3 gives "Flaga3".
            String nazwaFlagi = String.Format("Flaga{0}", wybranyNumerFlagi);

            Object buforZmiennejAktualizowaej = typeof(XpoZlecenia).GetProperty(nazwaFlagi).GetValue(wybraneZlecenieGlowne);

            Boolean flaga;
            if (buforZmiennejAktualizowaej == null)
            {
                // An unset (null) flag counts as false, so the first toggle sets it to true.
                flaga = true;
            }
            else
            {
                // The value is parsed from its text, so "True" becomes false and "False" becomes
                // true.
                flaga = !Boolean.Parse(buforZmiennejAktualizowaej.ToString());
            }

            typeof(XpoZlecenia).GetProperty(nazwaFlagi).SetValue(wybraneZlecenieGlowne, flaga);

            // Saved through the order's own session, i.e. the one it was loaded in, not a fresh
            // one.
            wybraneZlecenieGlowne.Save();

            odswiezWidok();
        }

        private void przypiszWykonawce(object sender, EventArgs e)
        {
            // Finds the production sub-order with the number and parent order stored by the last
            // right-click. If none matches, null is passed to the view as it is.
            var zlecProd =
   (from zp in sesja.Query<XpoZleceniaProdukcyjne>()
    where zp.Numer == WybranePodzlecenieNumer && zp.Zlecenie.Equals(WybraneZlecenieGlowne)
    select zp).FirstOrDefault();
            PrzypiszWykonawceZleceniaView przypiszWykonawceZleceniaView = new PrzypiszWykonawceZleceniaView(zlecProd);
            przypiszWykonawceZleceniaView.ShowDialog();
        }

        private void cmdBlokadyDostaw(Object sender, EventArgs e)
        {
            // Uses the order stored by the last right-click, not the grid selection.
            DostawyTowarowView dtv = new DostawyTowarowView(WybraneZlecenieGlowne);
            dtv.ShowDialog(this);
        }

        private void cmdKosztyZlecenia(Object sender, EventArgs e)
        {
            // Only the first selected order is used, loaded in the form's session because null
            // falls back to sesja.
            XpoZlecenia zlec = PobierzListeWybranychZlecen(null).FirstOrDefault();
            if (zlec != null && zlec.ZlecenieGlowne != null)
            {
                // The costs view takes an array, here holding just this order's main production
                // order.
                KosztyZleceniaView kosztyZleceniaView = new KosztyZleceniaView(new XpoZleceniaProdukcyjne[] { zlec.ZlecenieGlowne });
                kosztyZleceniaView.ShowDialog(this);
            }
        }
        /// <summary>
        /// Saves each selected order in a fresh session without setting any property here, so the
        /// effect is whatever XpoZlecenia's save does.
        /// </summary>
        private void cmdPrzeliczZlecenia(Object sender, EventArgs e)
        {
            using (Session _session = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                foreach (XpoZlecenia zl in PobierzListeWybranychZlecen(_session))
                {
                    zl.Save();
                }
            }
            odswiezWidok();
        }

      
        private void cmdPrzeliczKodOperacjiZlecenia(Object sender, EventArgs e)
        {
            using (Session _session = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                foreach (XpoZlecenia zl in PobierzListeWybranychZlecen(_session))
                {
                    // Flattens the operations of all production sub-orders of the order into one
                    // list.
                    List<XpoZleceniaOperacje> operacje = zl.ZlecProd.Cast<XpoZleceniaProdukcyjne>().SelectMany(zp => zp.Operacje.Cast<XpoZleceniaOperacje>()).ToList();
                    // Clearing KodKresk on each operation empties the stored operation codes
                    // before saving.
                    operacje.ForEach(op => op.KodKresk = null);
                    _session.Save(operacje);
                }
            }
            odswiezWidok();
        }

        private void cmdWydrukZaawansowany_Click(Object sender, EventArgs e)
        {
            // Opened modeless and given the form's session, so it keeps using sesja after this
            // handler returns.
            WydrukZaawansowany wydruk = new WydrukZaawansowany(PobierzListeWybranychZlecen(null), sesja);
            wydruk.Show();
        }

        /// <summary>
        /// ArrayList wrapper around pobierzListeWybranychZlecen for callers that take an untyped
        /// list. It shows a wait message while loading and reports any error with the application
        /// version.
        /// </summary>
        private System.Collections.ArrayList pobierzWybraneZlecenia(Session _session)
        {
            MyMsgBox.Wait("Proszę czekać... pobieram listę zleceń");
            try
            {
                // The ArrayList copies the typed list's items.
                return new ArrayList(pobierzListeWybranychZlecen(_session));
            }
            catch (Exception _)
            {
                MyMsgBox.Uwaga(string.Format("Wystąpił błąd w trakcie ładowania zleceń, \nwersja Mozarta: {0} podwersja: {1}", App.AppNumVer, App.AppSubNumVer), _.ToString(), FmUwaga.RodzajKomunikatu.BlokadaAplikacji);
                // On failure the caller gets an empty list after the error dialog, so bulk
                // commands simply process nothing.
                return new ArrayList();
            }
            finally
            {
                // The argument-less Wait runs on success and failure alike and closes the message
                // opened above.
                MyMsgBox.Wait();
            }
        }

        /// <summary>
        /// Collects the selected rows that hold data plus the focused row, maps each to its order
        /// in the given session, and keeps only top-level orders (Poziom 1). Rows of split
        /// sub-orders are dropped here, not replaced by their parent.
        /// </summary>
        private List<XpoZlecenia> pobierzListeWybranychZlecen(Session _session)
        {
            int[] wierszeZDanymi = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(AdvBandedGridView1);
            List<XpoZlecenia> lista = new List<XpoZlecenia>();
            foreach (int wierszZDanymi in wierszeZDanymi)
            {
                XpoZlecenia zlec = zwrocZlecenieZWierszaONumerze(wierszZDanymi, _session);
                if (zlec != null && zlec.Poziom == 1)
                    lista.Add(zlec);
            }
            // The focused row is added too, so a right-click without a selection still yields one
            // order. E.g. with rows 3 and 5 selected and row 7 focused, all three are returned;
            // with row 5 focused, only two.
            XpoZlecenia zlecenieStandardowe = zwrocZlecenieZWierszaONumerze(AdvBandedGridView1.FocusedRowHandle, _session);
            // Contains prevents the focused order from appearing twice when it is also selected.
            if (zlecenieStandardowe != null && zlecenieStandardowe.Poziom == 1 && !lista.Contains(zlecenieStandardowe))
                lista.Add(zlecenieStandardowe);
            return lista;
        }

        /// <summary>
        /// Public entry point used by the menu handlers; a null session means the form's own sesja.
        /// </summary>
        public List<XpoZlecenia> PobierzListeWybranychZlecen(Session _session = null)
        {
            MyMsgBox.Wait("Proszę czekać... pobieram listę zleceń");
            try
            {
                // Loading errors are caught here and shown to the user, and an empty list is
                // returned instead.
                return pobierzListeWybranychZlecen(_session ?? sesja);
            }
            catch (Exception _)
            {
                MyMsgBox.Uwaga(string.Format("Wystąpił błąd w trakcie ładowania zleceń, \nwersja Mozarta: {0} podwersja: {1}", App.AppNumVer, App.AppSubNumVer), _.ToString(), FmUwaga.RodzajKomunikatu.BlokadaAplikacji);
                return new List<XpoZlecenia>();
            }
            finally
            {
                MyMsgBox.Wait();
            }
        }

        /// <summary>
        /// Runs the full balancing. Several selected orders are balanced together as a list;
        /// otherwise the order stored by the last right-click is balanced alone.
        /// </summary>
        private void wykonajBilansowanieWlasciwe(object sender, EventArgs e)
        {
            // The right is checked again here because the handler can be reached from more than
            // the permission-gated menu item.
            if (!Db.Upraw.GetAuth("zlec_bilans"))
                return;
            MyMsgBox.Wait("Rozpoczęcie bilansowania");
            using (Session _session = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                List<XpoZlecenia> listaZlecenLubZlecenie = PobierzListeWybranychZlecen(_session);

                // Db.CurrentForm is set before balancing starts.
                Db.CurrentForm = this;

                // With one or zero selected orders this branch is skipped and the else branch uses
                // the wybraneZlecenieGlowne field, not the list.
                if (listaZlecenLubZlecenie.Count > 1)
                {
                    List<XpoZlecenia> tempZlecenia = new List<XpoZlecenia>();
                    foreach (XpoZlecenia zleceniaBilans in listaZlecenLubZlecenie)
                    {
                        // Each order is fetched by Oid from the same session that balancing and
                        // KonwertujObiekty will use.
                        XpoZlecenia objekt = _session.GetObjectByKey<XpoZlecenia>(zleceniaBilans.Oid);
                        tempZlecenia.Add(objekt);
                    }

                    Bilansowanie bilans = new Bilansowanie(tempZlecenia);

                    if (bilans != null)
                    {
                        try
                        {
                            // Bilans returns a text of problems. The missing-raw-materials
                            // sentence is removed, and a warning appears only if other text
                            // remains.
                            String odp = bilans.Bilans(false);
                            odp = odp.Replace("Nie ma wszystkich surowców dla tego zlecenia", String.Empty);
                            if (!String.IsNullOrEmpty(odp))
                                MyMsgBox.Uwaga("Wystąpiły problemy podczas bilansowania", odp, FmUwaga.RodzajKomunikatu.Ostrzezenie);
                        }

                        catch (Alrizo.Baza.Wyjatki.UsunietyTowarException exc)
                        {
                            // Only the deleted-goods exception is handled by the exception
                            // service; any other exception leaves this handler.
                            _exSrv.HandleException(exc);
                        }
                        // Objects are converted in the balancing session before the grid is
                        // refreshed.
                        ZleceniaLogika.Instancja.KonwertujObiekty(_session);
                        odswiezWidok();
                    }
                }
                else
                    if (wybraneZlecenieGlowne != null)
                {
                    // Balances just the order from the last right-click, reloaded into this
                    // session by its Oid.
                    XpoZlecenia objekt = _session.GetObjectByKey<XpoZlecenia>(wybraneZlecenieGlowne.Oid);
                    Bilansowanie bilans = new Bilansowanie(objekt);
                    if (bilans != null)
                    {
                        try
                        {
                            String odp = bilans.Bilans(false);
                            odp = odp.Replace("Nie ma wszystkich surowców dla tego zlecenia", String.Empty);
                            if (!String.IsNullOrEmpty(odp))
                                MyMsgBox.Uwaga("Wystąpiły problemy podczas bilansowania", odp, FmUwaga.RodzajKomunikatu.Ostrzezenie);
                        }

                        catch (Alrizo.Baza.Wyjatki.UsunietyTowarException exc)
                        {
                            _exSrv.HandleException(exc);
                        }
                        ZleceniaLogika.Instancja.KonwertujObiekty(_session);

                        odswiezWidok();
                    }
                }
            }
            MyMsgBox.Wait();
        }

        /// <summary>
        /// Preliminary balancing for the selected orders. The WyborBil dialog opens only when
        /// bilansWst returns true, and the form is disposed either way.
        /// </summary>
        private void wykonajBilansowanieWstepne(object sender, EventArgs e)
        {
            if (!Db.Upraw.GetAuth("zlec_bilans"))
                return;
            using (Session _session = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                // Uses the ArrayList variant, which shows its own wait message and returns an
                // empty list on error.
                ArrayList listaZlecenLubZlecenie = pobierzWybraneZlecenia(_session);
                List<XpoZlecenia> temp = new List<XpoZlecenia>();
                foreach (XpoZlecenia zlecenie in listaZlecenLubZlecenie)
                {
                    // Orders are fetched again by Oid so that WyborBil gets objects from this
                    // session.
                    XpoZlecenia objekt = _session.GetObjectByKey<XpoZlecenia>(zlecenie.Oid);
                    temp.Add(objekt);
                }
                WyborBil bilans = new WyborBil(temp);
                if (bilans.bilansWst())
                {
                    bilans.ShowDialog(this);
                }
                bilans.Dispose();

                // Conversion runs even when the dialog was not shown, before the session is
                // disposed.
                ZleceniaLogika.Instancja.KonwertujObiekty(_session);
            }

            odswiezWidok();
        }

        /// <summary>
        /// Passes the selected orders to Express and runs it. A separate wait message covers only
        /// that step, since the list loader closes its own message first.
        /// </summary>
        private void wykonajRealizacjeEkspresowa(object sender, EventArgs e)
        {
            using (Session _session = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                ArrayList listaZlecenLubZlecenie = pobierzWybraneZlecenia(_session);

                MyMsgBox.Wait("Proszę czekać... Przygotowuję realizację ekspresową");
                Express rwyk = new Express(listaZlecenLubZlecenie);
                rwyk.Wykonaj();
                MyMsgBox.Wait();

                // Objects are converted in the same session before it is disposed and the view
                // refreshed.
                ZleceniaLogika.Instancja.KonwertujObiekty(_session);
            }
            odswiezWidok();
        }

        /// <summary>
        /// Sets the caption of the grid's column customization window when it opens.
        /// </summary>
        private void AdvBandedGridView1_ShowCustomizationForm(object sender, EventArgs e)
        {
            this.AdvBandedGridView1.CustomizationForm.Text = "Pokaż/Ukryj kolumny";
        }

        private void modyfikujWidocznoscKolumn(object sender, EventArgs e)
        {
            // Opens the column chooser at the point stored in lastHitTest.
            this.AdvBandedGridView1.ColumnsCustomization(lastHitTest.HitPoint);
        }

        /// <summary>
        /// On each activation this form becomes App.CurrentForm and its menu is switched on.
        /// </summary>
        private void Form_Activated(object sender, EventArgs e)
        {
            App.CurrentForm = this;
            this.Menu(true);
        }
    }
}
