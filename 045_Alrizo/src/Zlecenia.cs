/*
 * Builds the context menus and runs the commands of the production-order grid on this form. A left
 * mouse-down on AdvBandedGridView1 records the clicked row and sets wybraneZlecenieGlowne; on a
 * non-empty cell in a department column it also sets wybranePodzlecenieNumer from the cell text. A
 * right-click hands the hit to wyswietlMenuDlaKontekstu. editRealizacja fills a GridViewMenu whose
 * items point at the cmd handlers, and those handlers read the shared selection fields rather than
 * taking parameters, so the mouse-down has to run before they are useful. Handlers that change
 * data mostly load the object by key in a new XPO session, save it there and then refresh the
 * grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Alrizo.Baza;
using Alrizo.Baza.Db;
using Alrizo.Baza.Helpers;
using Alrizo.GUI.Forms.Dokumenty;
using Alrizo.Harmonogramowanie.Core;
using Alrizo.Wlasne;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Core;
using Alrizo.GUI;
using Alrizo.UI.Forms.Komentarze;
using Alrizo.Dodatki.NowyModulHarmonogramowania.Logika;
using Alrizo.Dodatki.NowyModulHarmonogramowania.Widoki;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Raporty.Konfiguracja;
using DevExpress.XtraBars.Navigation;
using Alrizo.Baza.Forms;
using AppTools;
using Alrizo.Baza.Forms.OrganizatorPracy;
using Alrizo.Forms;
using Alrizo.Baza.Forms.Stany;
using Alrizo.GUI.Forms.Magazyn;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraEditors.Controls;
using Alrizo.Baza.Specyfikacje;
using Alrizo.Types;
using Alrizo.Baza.Kody;
using Alrizo.GUI.Forms.Specyfikacje;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Xpo;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using MathNet.Numerics;
using Alrizo.Baza.Raporty;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraEditors;
using Alrizo.UI.Forms.Obiegi;
using Alrizo.UI.Forms.Załączniki;
using Alrizo.Zewnetrzne.SynchroMag.UI;
using Alrizo.Dodatki.AnalizaZuzycia.Widoki;
using Alrizo.Dodatki.AwizacjeDostaw.Widoki;
using Alrizo.Importer.Widoki;
using Alrizo.Dodatki.FakturyDlaDostaw.Widoki;
using Alrizo.Dodatki.TowaryMiedzywydzialy.Widoki;
using Alrizo.Dodatki.FakturyDlaDostaw.Logika;
using Alrizo.Dodatki.OrganizatorPracy;
using Alrizo.Dodatki.OrganizerPracy.NowyModul;
using Newtonsoft.Json;
using Alrizo.UI.Utils;
using Alrizo.UI.Core;
using Alrizo.Harmonogramowanie.UwolnijRezerwacje;
using Alrizo.Dodatki.ProgBudPer.UzyciaPrzyszle;

namespace Alrizo
{
    public partial class Zlecenia : DevExpress.XtraEditors.XtraForm
    {

        #region ContextMenu 

        /// <summary>
        /// Builds and shows the popup for a department cell. argStr is the cell text. It is padded
        /// to four characters so that Substring(0,1) and Substring(3,1) cannot throw: an empty
        /// string becomes four spaces, which counts as neither "A" nor "W" and is not "Z". Its
        /// first character picks the assignment items (neither "A" nor "W") or the report items
        /// ("W"). A fourth character of "Z" hides the report items and the reservation removal, and
        /// offers reopening instead of closing. For example "W12Z" gives no assignment, report or
        /// reservation items, and with permission it ends with "Otwarcie zlecenia".
        /// </summary>
        private void editRealizacja(BandedGridHitInfo hitInfo, string argStr)
        {
            // The menu is tied to the grid view, and Clear makes it start empty before items are
            // added in a fixed order.
            GridViewMenu popupMenu = new GridViewMenu(AdvBandedGridView1);
            popupMenu.Items.Clear();
            try
            {
                // Any exception from the lookup counts as "no sub-orders", so every later use
                // checks for null before reading Count.
                podZleceniaNaWydziale = ZleceniaLogika.Instancja.ZnajdzPodzleceniaNaWydziale(wybraneZlecenieGlowne, wybranePodzlecenieNumer, false);
            }
            catch
            {
                podZleceniaNaWydziale = null;
            }

            // Set to true only when exactly one sub-order is on the department and that department
            // has BezDokum. It then swaps "Raport zbiorczy" for "Dokumenty na żądanie".
            bool stanMagazynu = false;
            if (podZleceniaNaWydziale != null && podZleceniaNaWydziale.Count == 1)
            {
                XpoZleceniaProdukcyjne zlecenieProd = podZleceniaNaWydziale[0];
                XpoWydzialy wydz = zlecenieProd.GetWydzial();
                stanMagazynu = wydz.BezDokum;
            }

            // When StatB is false, none of the assignment, report, printing or close/open items
            // are added; only the general items below remain.
            if (wybraneZlecenieGlowne.StatB)
            {
                if (argStr.PadRight(4).Substring(0, 1) != "A")
                {
                    if (argStr.PadRight(4).Substring(0, 1) != "W")
                    {

                        popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Przydziel : tylko wskazane podzlecenie", cmdPojedynczeZlecenieRealizacja));
                        // The "whole order" assignment is offered only when the department holds
                        // more than one sub-order and at most one row is selected.
                        if (podZleceniaNaWydziale != null && podZleceniaNaWydziale.Count > 1 && AdvBandedGridView1.SelectedRowsCount <= 1)
                        {
                            popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Przydziel : wszystkie w ramach tego zlecenia", cmdRealizacjaWszystkichPodzlecen));
                        }

                        // With several rows selected, only the level-1 orders (Poziom == 1) among
                        // them are gathered. The list is stored in listaWybranychZlecenGlownych
                        // for cmdRealizacjaZaznaczonychPodZlecen to read after the menu closes.
                        if (AdvBandedGridView1.SelectedRowsCount > 1)
                        {
                            int[] zaznaczoneLP = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(AdvBandedGridView1);

                            ArrayList zaznaczoneZG = new ArrayList();
                            Boolean blad = false;

                            foreach (int i in zaznaczoneLP)
                            {
                                XpoZlecenia zlecenie = zwrocZlecenieZWierszaONumerze(i, sesja);
                                if (zlecenie.Poziom == 1)
                                {
                                    zaznaczoneZG.Add(zlecenie);
                                }
                            }
                            if (!blad)
                            {
                                listaWybranychZlecenGlownych = zaznaczoneZG;
                                popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Przydziel : wszystkie w zaznaczone wierszach", cmdRealizacjaZaznaczonychPodZlecen));
                            }
                        }
                    }

                    else if (argStr.PadRight(4).Substring(3, 1) != "Z")
                    {
                        // Reached only when the cell starts with "W" and its fourth character is
                        // not "Z".
                        popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Raport", cmdPojedynczeZlecenieRaport));
                        popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Rozchód wewnętrzny surowców", cmdPojedynczeZlecenieRozchodWewnetrznySurowcow));
                        // BeginGroup on the item just added draws a separator above it in the
                        // popup.
                        popupMenu.Items[popupMenu.Items.Count - 1].BeginGroup = true;
                        if (stanMagazynu)
                        {
                            popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Dokumenty na żądanie", cmdDokumentyNaZadanie));
                            popupMenu.Items[popupMenu.Items.Count - 1].BeginGroup = true;
                        }
                        else
                        {
                            popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Raport zbiorczy", cmdRaportZbiorczy));
                        }

                    }

                    // This check applies to both the assignment and "W" branches inside the
                    // non-"A" block, so closed ("Z") cells never offer reservation removal.
                    if (argStr.PadRight(4).Substring(3, 1) != "Z")
                    {
                        popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Usuń rezerwację TEGO podzlecenia", cmdUsunRezerwacjeZlecenia));
                    }

                    // The Count guard keeps the index from becoming -1; for "A" cells nothing has
                    // been added at this point.
                    if (popupMenu.Items.Count > 0)
                    {
                        popupMenu.Items[popupMenu.Items.Count - 1].BeginGroup = true;
                    }

                }

                // The printing items follow for every StatB order, including cells that start with
                // "A".
                popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Drukuj kartę", cmdDrukujKarteMontazowa));
                if (popupMenu.Items.Count > 0)
                {
                    popupMenu.Items[popupMenu.Items.Count - 1].BeginGroup = true;
                }

                popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Drukuj karty na wydziale", cmdDrukujKarteMontazowa_Wiele));
                popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Drukuj wszystkie karty", cmdDrukujWszystkieKartyMontazowe));
                popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Drukuj kartę zbiorczą", cmdDrukujKarteZbiorcza));

                popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Drukuj kartę limitową", cmdDrukujKarteLimitowa));

                popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Formularz 'Do wydania'", wyswietlFormularzDoWydania));

                if (popupMenu.Items.Count > 0)
                {
                    popupMenu.Items[popupMenu.Items.Count - 1].BeginGroup = true;
                }
                popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Karta wykonania", wyswietlKarteWykonania));

            }

            // Added for every clicked row, whatever its status or the cell text.
            popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Info o zleceniu", wyswietlInfoZleceniaProd)); 

            // "zlec_popraw" is checked with a second argument of false here and for the machine
            // and executor items below. The same key gates close/open at the end.
            if (Upraw.GetAuth("zlec_popraw", false))
            {
                popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Zmień ilość do produkcji", cmdZmienIloscDoProd));
            }


            popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Załączniki produktu", wyswietlZalacznikiProduktu));
            popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Załączniki zlecenia", wyswietlZalacznikiZlecenie));
            popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Wybór magazynów", cmdWyborMagazynow));
            popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Wybór składników do produkcji", cmdWyborProdukowanychSkladnikow));
            popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Wydanie składników na produkcję", cmdWydanieSkladnikowNaProdukcje));

            // A submenu that holds a single RW entry. It opens the document view for the clicked
            // sub-order.
            DevExpress.Utils.Menu.DXSubMenuItem podmenuDokument = new DevExpress.Utils.Menu.DXSubMenuItem("Dodaj dokument");
            podmenuDokument.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("RW", dodajDokumentRWDoZleceniaProdukcyjnego));
            popupMenu.Items.Add(podmenuDokument);

            popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Grupowe koszty zlecenia", cmdGrupoweKosztyZlecenia));

            if (Upraw.GetAuth("zlec_popraw", false))
            {
                popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Przydziel maszynę", cmdPrzydzielMaszyne));
            }

            if (Upraw.GetAuth("zlec_popraw", false))
            {
                popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Przypisz wykonawcę", przypiszWykonawce));
            }

            // By this point at least eight items have been added unconditionally, so both the last
            // and the second-to-last index are valid.
            if (popupMenu.Items.Count > 2)
            {
                popupMenu.Items[popupMenu.Items.Count - 2].BeginGroup = true;
            }
            popupMenu.Items[popupMenu.Items.Count - 1].BeginGroup = true;

            // Task items from zadania are added after the fixed items, so the close/open group
            // below comes after them.
            uiHelper.DodajZadaniaDoMenu(popupMenu, zadania, this);

            if (wybraneZlecenieGlowne.StatB)
            {
                // Marks the item that is last at this moment, before close or open is added.
                popupMenu.Items[popupMenu.Items.Count - 1].BeginGroup = true;
                // Close and open exclude each other through the fourth character of argStr, and
                // both need "zlec_popraw". Without it, neither is added.
                if (Upraw.GetAuth("zlec_popraw", false) && argStr.PadRight(4).Substring(3, 1) != "Z")
                {
                    popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Zamknięcie zlecenia", cmdZamknijZlecenie));
                }
                else if (Upraw.GetAuth("zlec_popraw", false) && argStr.PadRight(4).Substring(3, 1) == "Z")
                {
                    popupMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Otwarcie zlecenia", cmdOtworzZlecenie));
                }
            }
            // The popup opens at the point stored in the hit info, which is in the grid's
            // coordinates.
            popupMenu.Show(hitInfo.HitPoint);

        }

        /// <summary>
        /// Maps each order to its ZlecenieGlowne production order, keeping the input order. An
        /// empty input gives an empty array.
        /// </summary>
        private XpoZleceniaProdukcyjne[] WyciagnijZleceniaProdukcyjne(params XpoZlecenia[] zlecenia)
        {
            var zleceniaProdukcyjne = new List<XpoZleceniaProdukcyjne>();
            foreach (var zlec in zlecenia)
            {
                zleceniaProdukcyjne.Add(zlec.ZlecenieGlowne);
            }
            return zleceniaProdukcyjne.ToArray();
        }

        /// <summary>
        /// The array is sized to the number of selected data rows, and each row handle is resolved
        /// to an order in the given session. The result follows the helper's row order.
        /// </summary>
        private XpoZlecenia[] ZwrocWybraneZlecenia(DevExpress.Xpo.Session _sesja)
        {
            var wierszyL = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(AdvBandedGridView1);
            var zlecenies = new XpoZlecenia[wierszyL.Length]; 

            for (int i =0; i< zlecenies.Length; i++)
            {
                zlecenies[i] = zwrocZlecenieZWierszaONumerze(wierszyL[i], _sesja);
            }
            return zlecenies;
        }

        #region cmd 

        /// <summary>
        /// Finds the sub-order from wybraneZlecenieGlowne and wybranePodzlecenieNumer. It reloads
        /// it by Oid in a new session so that the new XpoZleceniaMaszyny and the sub-order it
        /// references belong to the same XPO session when both are saved.
        /// </summary>
        private void cmdPrzydzielMaszyne(object sender, EventArgs e)
        {
            XpoZleceniaProdukcyjne znalezionePodzlecenie = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
            if (znalezionePodzlecenie != null)
            {
                using (DevExpress.Xpo.Session session = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    znalezionePodzlecenie = session.GetObjectByKey<XpoZleceniaProdukcyjne>(znalezionePodzlecenie.Oid);

                    var slow = new SlowMaszyny(null, true, session);
                    slow.ShowDialog(this);

                    // The machine record is created and saved after the dialog closes only when a
                    // machine was chosen.
                    if (slow.Maszyna != null)
                    {
                        XpoZleceniaMaszyny m = new XpoZleceniaMaszyny(session) { Maszyna = slow.Maszyna, Zlecenie = znalezionePodzlecenie };
                        m.Save();
                        znalezionePodzlecenie.PrzydzielonaMaszyna = m;
                        znalezionePodzlecenie.Save();
                    }
                }
            }

            // The grid is refreshed even when no sub-order was found or no machine was chosen.
            OdswiezZlecenia(false); 
        }

        /// <summary>
        /// Works on every selected grid row, not only the clicked one. It loads the orders in the
        /// form's session and passes their main production orders to the cost view.
        /// </summary>
        private void cmdGrupoweKosztyZlecenia(object sender, EventArgs e)
        {
            var wybraneZlecenia = ZwrocWybraneZlecenia(sesja);
            var wybraneZlecProd = WyciagnijZleceniaProdukcyjne(wybraneZlecenia);
            


            var grupowyKoszt = new KosztyZleceniaView(wybraneZlecProd); 
            grupowyKoszt.ShowDialog();

        }

        /// <summary>
        /// Comments are keyed by the order's Oid together with its full type name. Nothing opens
        /// when no order is selected.
        /// </summary>
        private void cmdKomentarzeDoZlecenia(object sender, EventArgs e)
        {
            if (wybraneZlecenieGlowne != null)
            {
                var listaKom = new ListaKomentarzyView(wybraneZlecenieGlowne.Oid, wybraneZlecenieGlowne.GetType().FullName, sesja); 
                listaKom.ShowDialog(this); 
            }


        }
        /// <summary>
        /// The document view gets a one-element list with the clicked sub-order and
        /// TypDokumentu.Wydanie. Nothing happens when the sub-order lookup returns null.
        /// </summary>
        private void dodajDokumentRWDoZleceniaProdukcyjnego(object sender, EventArgs e)
        {
            XpoZleceniaProdukcyjne znalezionePodzlecenie = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);

            if (znalezionePodzlecenie != null)
            {
                var widok = new DodajDokumentView(new List<XpoZleceniaProdukcyjne>() { znalezionePodzlecenie }, Types.TypDokumentu.Wydanie);
                widok.ShowDialog(this);
            }
        }

        private void cmdWydanieSkladnikowNaProdukcje(object sender, EventArgs e)
        {
            if (wybraneZlecenieGlowne != null)
            {
                var przesuniecieMMView = new Alrizo.Forms.PrzesuniecieMMSurowcowView(wybraneZlecenieGlowne);
                przesuniecieMMView.ShowDialog(this);
            }
        }

        /// <summary>
        /// The modal dialog edits a copy of the order loaded in a separate session. The form's own
        /// object is reloaded after the dialog closes, so changes saved through the other session
        /// show in this form.
        /// </summary>
        private void cmdWyborMagazynow(object sender, EventArgs e)
        {
            if (wybraneZlecenieGlowne != null)
            {
                using (var _sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var zlecenie = _sesja.GetObjectByKey<XpoZlecenia>(wybraneZlecenieGlowne.Oid);
                    var towaryZleceniaView = new TowaryZleceniaView(zlecenie);
                    towaryZleceniaView.ShowDialog(this);
                    wybraneZlecenieGlowne.Reload();
                }
            }
        }

        /// <summary>
        /// Passes only the clicked order, wrapped in a one-element list.
        /// </summary>
        private void cmdWyborProdukowanychSkladnikow(object sender, EventArgs e)
        {
            if (wybraneZlecenieGlowne != null)
            {
                var skladnikiView = new SkladnikiZleceniaView(new List<XpoZlecenia>() { wybraneZlecenieGlowne });
                skladnikiView.ShowDialog(this); 
            }
        }


        /// <summary>
        /// The product whose attachments are shown depends on the sub-order. When it is the main
        /// one (ZlecenieGlowne), the order's ProduktGlowny is used; otherwise the component's Towar
        /// is used. If neither is set, no view opens.
        /// </summary>
        private void wyswietlZalacznikiProduktu(object sender, EventArgs e)
        {
            XpoZleceniaProdukcyjne znalezionePodzlecenie = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
            if (znalezionePodzlecenie != null)
            {
                XpoTowary towar = null;
                if (znalezionePodzlecenie.ZlecenieGlowne)
                {
                    if (znalezionePodzlecenie.Zlecenie.ProduktGlowny != null)
                    {
                        towar = znalezionePodzlecenie.Zlecenie.ProduktGlowny;
                    }
                }
                else
                {
                    if (znalezionePodzlecenie.Skladnik != null && znalezionePodzlecenie.Skladnik.Towar != null)
                    {
                        towar = znalezionePodzlecenie.Skladnik.Towar;
                    }
                }

                if (towar != null)
                {
                    var _widok = new Alrizo.Forms.Zalaczniki.ZalacznikiWidok();
                    var _prezenter = new Alrizo.Forms.ZalacznikiPresenter();
                    _widok.Presenter = _prezenter;
                    _prezenter.ObiektZZalacznikami = towar;
                    _prezenter.Widok = _widok;
                    // Product attachments open read-only here, while the order's attachments below
                    // open editable.
                    _prezenter.TylkoDoOdczytu = true;
                    _prezenter.WyswietlWidok();
                }
            }
        }

        /// <summary>
        /// Reads the WybraneZlecenieGlowne property, not the field used by the other handlers.
        /// </summary>
        private void wyswietlZalacznikiZlecenie(object sender, EventArgs e)
        {
            var zlecenie = WybraneZlecenieGlowne;

            if (zlecenie != null)
            {
                var _widok = new Alrizo.Forms.Zalaczniki.ZalacznikiWidok();
                var _prezenter = new Alrizo.Forms.ZalacznikiPresenter();
                _widok.Presenter = _prezenter;
                _prezenter.ObiektZZalacznikami = zlecenie;
                _prezenter.Widok = _widok;
                _prezenter.TylkoDoOdczytu = false;
                _prezenter.WyswietlWidok();
            }
        }

        /// <summary>
        /// Returns without change unless MyMsgBox.NieTak returns true for the prompt. The order is
        /// closed in the form's session and the grid is then refreshed.
        /// </summary>
        private void cmdZamknijZlecenie(object sender, EventArgs e)
        {
            if (!MyMsgBox.NieTak("Czy chcesz zamknąć to zlecenie i wszystkie jego podzlecenia?"))
                return;

            zamknijZlecenie(wybraneZlecenieGlowne);

            OdswiezZlecenia(false);
        }

        /// <summary>
        /// Sets StanZlecenia to "Z" on each production order in ZlecProd and saves each one, then
        /// saves the order itself. "Z" is the state cmdOtworzZlecenie requires before it reopens.
        /// An order with no production orders is only saved.
        /// </summary>
        private static void zamknijZlecenie(XpoZlecenia zlecenie)
        {
            foreach (XpoZleceniaProdukcyjne item in zlecenie.ZlecProd)
            {
                item.StanZlecenia = "Z";
                item.Save();
            }
            zlecenie.Save();
        }


        /// <summary>
        /// Reload first so that the custom-field editor shows the stored values. The editor is
        /// opened modeless.
        /// </summary>
        private void edytujPolaWlasne(object sender, EventArgs e)
        {
            wybraneZlecenieGlowne.Reload();
            EditDodatkowePolaStandardowe edytWl = new EditDodatkowePolaStandardowe(typeof(XpoZlecenia), wybraneZlecenieGlowne);
            edytWl.Show(this);
        }
        #endregion

        /// <summary>
        /// Bulk close of all selected orders. They are loaded in a new session and each is closed
        /// through zamknijZlecenie. The wait form shows the number of the order being closed, is
        /// closed after the session is disposed, and is followed by the refresh.
        /// </summary>
        private void zamknijWybraneZlecenia(object sender, EventArgs e)
        {
            if (!MyMsgBox.NieTak("Czy chcesz zamknąć te wybrane zlecenia w całości?"))
                return;

            splashScreenManager1.ShowWaitForm();
            splashScreenManager1.SetWaitFormDescription("Zamykanie zleceń");

            using (var _sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var wybraneZlecenia = pobierzListeWybranychZlecen(_sesja);

                foreach (var zlecenie in wybraneZlecenia)
                {
                    splashScreenManager1.SetWaitFormDescription($"Zamykanie zlecenia {zlecenie.Numer}");
                    zamknijZlecenie(zlecenie);
                }
            }
            splashScreenManager1.CloseWaitForm();
            OdswiezZlecenia(false);
        }

        /// <summary>
        /// Reopens the clicked sub-order only when it is currently "Z". The state check comes
        /// before the confirmation, so no prompt appears for orders that are not closed. On success
        /// the state becomes "W" and the parent order is saved as well. Each early return skips the
        /// refresh.
        /// </summary>
        private void cmdOtworzZlecenie(object sender, EventArgs e)
        {
            //Sprawdz czy moze otworzyc w ogole 
            if (!Upraw.GetAuth("zlec_otworz"))
                return;

            XpoZleceniaProdukcyjne znalezionePodzlecenie = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
            if (znalezionePodzlecenie == null)
                return;

            using (DevExpress.Xpo.Session session = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                znalezionePodzlecenie = session.GetObjectByKey<XpoZleceniaProdukcyjne>(znalezionePodzlecenie.Oid);
                if (znalezionePodzlecenie.StanZlecenia != "Z")
                {
                    return;
                }

                if (!MyMsgBox.NieTak("Czy chcesz otworzyć to zlecenie ?"))
                    return;

                znalezionePodzlecenie.StanZlecenia = "W";
                znalezionePodzlecenie.Save();
                znalezionePodzlecenie.Zlecenie.Save();
            }
            OdswiezZlecenia(false);
        }
        private bool sprawdzZlecenieDoPrzydzialuPracownika(XpoZlecenia sprawdzaneZlecenie)
        {


            return true;
        }


        #endregion


        /// <summary>
        /// When ZawansowaneFiltrowanie is on, Handled is set to false so the grid draws the header
        /// itself; otherwise Handled is left as it came in.
        /// </summary>
        private void AdvBandedGridView1_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            KonfigAplikacji k = KonfigAplikacji.PobierzKonfig();
            if (k.ZawansowaneFiltrowanie)
                e.Handled = false;
        }

        /// <summary>
        /// Rewrites the sort label from the sorted columns that are visible; columns with
        /// VisibleIndex -1 are skipped. i counts the appended columns, so commas appear only
        /// between entries. Example: Numer ascending and then Data descending gives "sortowanie
        /// Numer [+], Data [-]". Any order other than Ascending is shown as [-].
        /// </summary>
        private void AdvBandedGridView1_EndSorting(object sender, EventArgs e)
        {
            StringBuilder stringSort = new StringBuilder(@"sortowanie  ");
            int i = 0;
            foreach (DevExpress.XtraGrid.Columns.GridColumn kolumna in AdvBandedGridView1.SortedColumns)
            {
                if (kolumna.VisibleIndex != -1)
                {
                    if (i != 0)
                        stringSort.Append(", ");
                    string s = " [-]";
                    if (kolumna.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending)
                    {
                        s = " [+]";
                    }

                    stringSort.Append(kolumna.Caption + s);
                    i++;
                }
            }

            labelSortowanie.Text = stringSort.ToString();
        }

        #region Harmonogram

        /// <summary>
        /// Recalculates the schedule for the selected orders loaded in a new session, then
        /// refreshes the view after that session is disposed.
        /// </summary>
        private void wyswietlHarmonogram(bool wyswietlTylko)
        {
            using (var _sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var listaZlecenWybranych = PobierzListeWybranychZlecen(_sesja);
                var alrizoAdapter = new AlrizoAdapter();
                alrizoAdapter.PrzeliczHarmonogramDlaZlecen(listaZlecenWybranych, this);

                ArrayList wszystkieIDZlec = new ArrayList();
            }
            odswiezWidok();
        }

        private void przeliczlHarmonogram(object sender, EventArgs e)
        {
            wyswietlHarmonogram(false);
        }

        #endregion

        /// <summary>
        /// Runs on every mouse press over the grid. Right presses open the context menu for a data
        /// cell. Left presses set the selected order, and on a department column also the sub-order
        /// number, for the menu commands to read.
        /// </summary>
        private void gridControl1_MouseDown(object sender, MouseEventArgs e)
        {
            // Reset on every press so that a sub-order number from an earlier click is not reused
            // when this click is not on a department cell.
            wybranePodzlecenieNumer = -1;
            Boolean pokazMenu = true;

            BandedGridHitInfo hitInfo = AdvBandedGridView1.CalcHitInfo(new Point(e.X, e.Y));
            lastHitTest = hitInfo;
            ostatnioWybranyWiersz = lastHitTest.RowHandle;
            var m_FielName = hitInfo.Column?.FieldName ?? string.Empty;

            // Only valid row handles update IndexWybranegoWiersza; clicks outside rows keep the
            // previous value.
            if (AdvBandedGridView1.IsValidRowHandle(hitInfo.RowHandle))
                IndexWybranegoWiersza = hitInfo.RowHandle;

            if (e.Button == MouseButtons.Right)
            {
                // Non-negative handles exclude grid group rows, whose handles are negative, so the
                // menu opens only for data rows with a column under the pointer. This branch does
                // not change wybraneZlecenieGlowne itself.
                if (!hitInfo.InGroupPanel && (hitInfo.RowHandle >= 0) && (hitInfo.Column != null) && (hitInfo.RowHandle != -1))
                {
                    wyswietlMenuDlaKontekstu(hitInfo, m_FielName);
                }
            }
            else if (e.Button == MouseButtons.Left)
            {

                if (!hitInfo.InGroupPanel && (hitInfo.Column != null) && (hitInfo.RowHandle != -1))
                {
                    wybraneZlecenieGlowne = zwrocZlecenieZWierszaONumerze(hitInfo.RowHandle, sesja);
                    object o = AdvBandedGridView1.GetRowCellValue(hitInfo.RowHandle, hitInfo.Column);

                    // The regex on the field name marks department columns. The cell must also
                    // hold a non-empty value before a sub-order number is taken from it.
                    if (wyrRegularneWydzial.IsMatch(m_FielName) && (o != null) && (o.ToString() != string.Empty))
                    {
                        numerWybranejKolumnyWydzialu = hitInfo.Column;
                        if (listaWybranychZlecenGlownych != null)
                        {
                            // Rows below level 1 are replaced by their parent order, loaded by
                            // ParentId with the XPO overload that always reads from the database.
                            if (wybraneZlecenieGlowne.Poziom > 1)
                            {
                                int idZlecenia = wybraneZlecenieGlowne.ParentId;
                                wybraneZlecenieGlowne = sesja.GetObjectByKey<XpoZlecenia>(idZlecenia, true);
                            }

                            StringBuilder sb = new StringBuilder(); 
                            try
                            {
                                // A leading "A" is dropped, and then the characters at index 1 and
                                // 2 are taken. For example "A1234" becomes "1234", then "23",
                                // which goes to GetIntFromNr. Text shorter than three characters
                                // after the strip makes the StringBuilder constructor throw, and
                                // the catch sets -1.
                                var stringWydz = o.ToString();
                                if (stringWydz.StartsWith("A"))
                                {
                                    stringWydz = stringWydz.Substring(1);
                                }
                                sb = new StringBuilder(stringWydz, 1, 2, 2);
                                wybranePodzlecenieNumer = XpoZleceniaProdukcyjne.GetIntFromNr(sb.ToString());
                            }
                            catch
                            {
                                wybranePodzlecenieNumer = -1;
                            }
                        }

                    }

                    #region FlagiWlasne

                    // Field names containing "Flaga" take the character at index 5 as the flag
                    // number, so "Flaga3" toggles flag 3. int.Parse needs a digit at that
                    // position.
                    if (m_FielName.Contains("Flaga") && wybraneZlecenieGlowne != null)
                    {
                        int flagaNr = int.Parse(m_FielName.Substring(5, 1));
                        zmienWartoscFlagiWlasnej(flagaNr);
                    }

                    #endregion

                }
            }



        }

    }
}
