/*
 * Handles the order grid on the Zlecenia form: mouse presses on the banded grid record the hit
 * row, the selected top-level order and a sub-order number decoded from a department cell. The
 * context menu built by editRealizacja and the command handlers then act on those fields. Handlers
 * that change data mostly load the object again by Oid into a new XPO session, save it there, and
 * then refresh the list. Other handlers open dialogs on objects from the form's own sesja session.
 * The file also keeps the sort-description label in step with the grid's sorted columns.
 */
using AppTools;
using DevExpress.Data;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Xpo;
using DevExpress.XtraBars.Docking2010.Customization;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using static Alrizo.Baza.Db;
using Alrizo.Baza.Helpers;
using Alrizo.Baza.Tabele;
using Alrizo.GUI.Forms.Dokumenty;
using Alrizo.GUI.Forms.Zalaczniki;
using Alrizo.Types;
using Alrizo.UI;
using Alrizo.UI.Forms.Komentarze;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
namespace Alrizo
{
    public partial class Zlecenia : XtraForm
    {

        /// <summary>
        /// Builds and shows the context menu for a grid cell. The entries depend on StatB of
        /// wybraneZlecenieGlowne, on the first and fourth characters of argStr, on how many
        /// sub-orders the department lookup returns, and on the zlec_popraw permission.
        /// wybraneZlecenieGlowne is dereferenced without a check, so it must already be set.
        /// </summary>
        private void editRealizacja(BandedGridHitInfo hitInfo, string argStr)
        {
            GridViewMenu menu = new GridViewMenu(AdvBandedGridView1);
            // Clearing makes the menu start empty, whatever the constructor put in it, so it holds
            // only the entries added below.
            menu.Items.Clear();

            try
            {
                // The result is kept in a field, not a local. A failing lookup is treated like no
                // result: the field becomes null, daneOkres stays false and the "all in this
                // order" entry is not offered.
                podZleceniaNaWydziale = ZleceniaLogika.Instancja.ZnajdzPodzleceniaNaWydziale(wybraneZlecenieGlowne, wybranePodzlecenieNumer, false);
            }
            catch
            {
                podZleceniaNaWydziale = null;
            }


            bool daneOkres = false;

            // daneOkres comes from the department only when exactly one sub-order is found. With
            // zero or several it stays false, which later selects "Raport zbiorczy".
            if (podZleceniaNaWydziale != null && podZleceniaNaWydziale.Count == 1)
            {
                daneOkres = podZleceniaNaWydziale[0].GetWydzial().BezDokum;
            }

            if (wybraneZlecenieGlowne.StatB)
            {
                // PadRight(4) guarantees four characters, so Substring(0,1) and Substring(3,1)
                // cannot throw. An empty argStr becomes four spaces and matches none of "A", "W"
                // or "Z". A first character "A" skips this block, "W" goes to the report branch,
                // and anything else gets the assignment entries.
                if (argStr.PadRight(4).Substring(0, 1) != "A")
                {

                    if (argStr.PadRight(4).Substring(0, 1) != "W")
                    {

                        // podzlecenie
                        menu.Items.Add(new DXMenuItem("Przydziel : tylko wskazane podzlecenie", cmdPojedynczeZlecenieRealizacja));

                        // The whole-order entry needs more than one sub-order on the department
                        // and at most one selected row.
                        if (podZleceniaNaWydziale != null && podZleceniaNaWydziale.Count > 1
                            && AdvBandedGridView1.SelectedRowsCount <= 1)
                        {
                            //jeżeli jest więcej niż jedno podzlecenie to możliwa realizacja samego głównego zlecenia
                            menu.Items.Add(new DXMenuItem("Przydziel : wszystkie w ramach tego zlecenia", cmdRealizacjaWszystkichPodzlecen));

                        }

                        // With several rows selected, only level-1 orders are collected and deeper
                        // rows are skipped. The list is stored in listaWybranychZlecenGlownych for
                        // the entry's handler.
                        if (AdvBandedGridView1.SelectedRowsCount > 1)
                        {
                            //Realizacja w wielu widokach...
                            int[] zaznaczoneWiersze = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(AdvBandedGridView1);
                            ArrayList zaznaczoneZlecenia = new ArrayList();
                            bool odebranoZlecenie = false;
                            foreach (int r in zaznaczoneWiersze)
                            {
                                // Each order is taken through the form's sesja session.
                                XpoZlecenia zlecenie = zwrocZlecenieZWierszaONumerze(r,sesja);
                                // reloaded, as the right-clicked order is: balanced in another session, the list's copy is stale
                                zlecenie.Reload();
                                if (zlecenie.Poziom == 1)
                                {
                                    zaznaczoneZlecenia.Add(zlecenie);
                                }
                            }

                            if (!odebranoZlecenie)
                            {
                                listaWybranychZlecenGlownych = zaznaczoneZlecenia;
                                menu.Items.Add(new DXMenuItem("Przydziel : wszystkie w zaznaczone wierszach", cmdRealizacjaZaznaczonychPodZlecen));
                            }
                        }

                    }
                    else if (argStr.PadRight(4).Substring(3, 1) != "Z")
                    {
                        // Reached when the first character is "W" and the fourth is not "Z". For
                        // example, "W  Z" adds nothing in this branch.
                        menu.Items.Add(new DXMenuItem("Raport", cmdPojedynczeZlecenieRaport));
                        menu.Items.Add(new DXMenuItem("Rozchód wewnętrzny surowców", cmdPojedynczeZlecenieRozchodWewnetrznySurowcow));
                        // BeginGroup on the item just added draws a separator above it. The same
                        // last-item pattern recurs below.
                        menu.Items[menu.Items.Count - 1].BeginGroup = true;

                        // A single sub-order whose department has BezDokum set gets "Dokumenty na
                        // żądanie". Every other case gets "Raport zbiorczy".
                        if (daneOkres)
                        {
                            menu.Items.Add(new DXMenuItem("Dokumenty na żądanie", cmdDokumentyNaZadanie));
                            menu.Items[menu.Items.Count - 1].BeginGroup = true;

                        }
                        else
                        {
                            menu.Items.Add(new DXMenuItem("Raport zbiorczy", cmdRaportZbiorczy));

                        }

                    }


                    // This applies to every first character except "A". A fourth character "Z"
                    // leaves out the reservation entry.
                    if (argStr.PadRight(4).Substring(3, 1) != "Z")
                    {
                        menu.Items.Add(new DXMenuItem("Usuń rezerwację TEGO podzlecenia", cmdUsunRezerwacjeZlecenia));
                    }

                    // The guard matters here: for "W  Z" nothing has been added yet, and Count - 1
                    // would be -1.
                    if (menu.Items.Count > 0)
                    {
                        menu.Items[menu.Items.Count - 1].BeginGroup = true;
                    }
                }


                // The printing and card entries are added for every StatB order, including fields
                // whose first character is "A".
                menu.Items.Add(new DXMenuItem("Drukuj kartę", cmdDrukujKarteMontazowa));

                if (menu.Items.Count > 0)
                {
                    menu.Items[menu.Items.Count - 1].BeginGroup = true;
                }

                menu.Items.Add(new DXMenuItem("Drukuj karty na wydziale", cmdDrukujKarteMontazowa_Wiele));
                menu.Items.Add(new DXMenuItem("Drukuj wszystkie karty", cmdDrukujWszystkieKartyMontazowe));
                menu.Items.Add(new DXMenuItem("Drukuj kartę zbiorczą", cmdDrukujKarteZbiorcza));

                menu.Items.Add(new DXMenuItem("Drukuj kartę limitową", cmdDrukujKarteLimitowa));


                menu.Items.Add(new DXMenuItem("Formularz 'Do wydania'", wyswietlFormularzDoWydania));

                if (menu.Items.Count > 0)
                {
                    menu.Items[menu.Items.Count - 1].BeginGroup = true;
                }

                menu.Items.Add(new DXMenuItem("Karta wykonania", wyswietlKarteWykonania));
            }

            // The entries from here on appear whether or not StatB is set.
            menu.Items.Add(new DXMenuItem("Info o zleceniu", wyswietlInfoZleceniaProd));

            // This entry is shown only when GetAuth grants zlec_popraw. The machine and executor
            // entries below use the same check.
            if (Upraw.GetAuth("zlec_popraw", false))
            {
                menu.Items.Add(new DXMenuItem("Zmień ilość do produkcji", cmdZmienIloscDoProd));
            }

            menu.Items.Add(new DXMenuItem("Załączniki produktu", wyswietlZalacznikiProduktu));
            menu.Items.Add(new DXMenuItem("Załączniki zlecenia", wyswietlZalacznikiZlecenie));

            menu.Items.Add(new DXMenuItem("Wybór magazynów", cmdWyborMagazynow));
            menu.Items.Add(new DXMenuItem("Wybór składników do produkcji", cmdWyborProdukowanychSkladnikow));
            menu.Items.Add(new DXMenuItem("Wydanie składników na produkcję", cmdWydanieSkladnikowNaProdukcje));



            // The submenu currently holds a single RW entry.
            DXSubMenuItem menuItemDokumenty = new DXSubMenuItem("Dodaj dokument");
            menuItemDokumenty.Items.Add(new DXMenuItem("RW", dodajDokumentRWDoZleceniaProdukcyjnego));

            menu.Items.Add(menuItemDokumenty);
            menu.Items.Add(new DXMenuItem("Grupowe koszty zlecenia", cmdGrupoweKosztyZlecenia));

            if (Upraw.GetAuth("zlec_popraw", false))
            {
                menu.Items.Add(new DXMenuItem("Przydziel maszynę", cmdPrzydzielMaszyne));
            }

            if (Upraw.GetAuth("zlec_popraw", false))
            {
                menu.Items.Add(new DXMenuItem("Przypisz wykonawcę", przypiszWykonawce));
            }

            // Puts separators above the last two entries. With zlec_popraw these are the machine
            // and executor entries; without it they are "Dodaj dokument" and "Grupowe koszty
            // zlecenia". At least eight entries are always added unconditionally above, so both
            // indexes exist.
            if (menu.Items.Count > 2)
            {
                menu.Items[menu.Items.Count - 2].BeginGroup = true;
            }

            menu.Items[menu.Items.Count - 1].BeginGroup = true;

            // Task entries are appended after the fixed items.
            uiHelper.DodajZadaniaDoMenu(menu, zadania, this);

            if (wybraneZlecenieGlowne.StatB)
            {
                // The separator goes on whatever item is last after the tasks, before the close or
                // open entry is appended.
                menu.Items[menu.Items.Count - 1].BeginGroup = true;
                // A fourth character "Z" offers "Otwarcie zlecenia", and any other character
                // offers "Zamknięcie zlecenia". Both require zlec_popraw.
                if (Upraw.GetAuth("zlec_popraw", false) && argStr.PadRight(4).Substring(3, 1) != "Z")
                {
                    menu.Items.Add(new DXMenuItem("Zamknięcie zlecenia", cmdZamknijZlecenie));

                }
                else if (Upraw.GetAuth("zlec_popraw", false) && argStr.PadRight(4).Substring(3, 1) == "Z")
                {
                    menu.Items.Add(new DXMenuItem("Otwarcie zlecenia", cmdOtworzZlecenie));
                }
            }


            // The menu opens at the point where the grid was pressed.
            menu.Show(hitInfo.HitPoint);


        }


        /// <summary>
        /// Maps each order to its ZlecenieGlowne property, keeping input order and count. An empty
        /// call yields an empty array.
        /// </summary>
        private XpoZleceniaProdukcyjne[] WyciagnijZleceniaProdukcyjne(params XpoZlecenia[] zlecenia)
        {
            List<XpoZleceniaProdukcyjne> spisZlecenProdukcyjnych = new List<XpoZleceniaProdukcyjne>();

            foreach (XpoZlecenia zGlowne in zlecenia)
            {
                spisZlecenProdukcyjnych.Add(zGlowne.ZlecenieGlowne);
            }

            return spisZlecenProdukcyjnych.ToArray();
        }




        /// <summary>
        /// Turns the grid selection into orders loaded through the given session, one per selected
        /// data row and in selection order.
        /// </summary>
        private XpoZlecenia[] ZwrocWybraneZlecenia(DevExpress.Xpo.Session _sesja)
        {


            int[] zaznaczoneWiersze = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(AdvBandedGridView1);
            XpoZlecenia[] zaznaczoneZlecenia = new XpoZlecenia[zaznaczoneWiersze.Length];
            for (int i = 0; i < zaznaczoneZlecenia.Length; ++i)
            {
                zaznaczoneZlecenia[i] = zwrocZlecenieZWierszaONumerze(zaznaczoneWiersze[i], _sesja);
            }

            return zaznaczoneZlecenia;
        }

        private void cmdPrzydzielMaszyne(object sender, EventArgs e)
        {


            // Finds the sub-order from the selected order and sub-order number. When nothing is
            // found, only the refresh at the end runs.
            XpoZleceniaProdukcyjne zlecenieProdukcyjne = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);

            if (zlecenieProdukcyjne != null)
            {

                using (Session session = FabrykaSesjiXpo.PobierzNowaSesje())
                {

                    // Re-fetched by Oid into the new session so that the new assignment can
                    // reference it, since XPO does not link objects from different sessions.
                    zlecenieProdukcyjne = session.GetObjectByKey<XpoZleceniaProdukcyjne>(zlecenieProdukcyjne.Oid);

                    var slownikMaszyn = new SlowMaszyny(null, true, session);
                    slownikMaszyn.ShowDialog(this);

                    // The assignment is built from the machine chosen in the dictionary; when no
                    // machine was chosen nothing is saved.
                    if (slownikMaszyn.Maszyna == null) return;
                    var przydzial = new XpoZleceniaMaszyny(session) { Maszyna = slownikMaszyn.Maszyna, Zlecenie = zlecenieProdukcyjne };

                    // The assignment is saved first, then set as the sub-order's
                    // PrzydzielonaMaszyna, and the sub-order is saved. A cancelled dialog returns
                    // inside the using block, so OdswiezZlecenia below is skipped.
                    przydzial.Save();
                    zlecenieProdukcyjne.PrzydzielonaMaszyna = przydzial;
                    zlecenieProdukcyjne.Save();
                }
            }
            OdswiezZlecenia(false);
        }

        private void cmdGrupoweKosztyZlecenia(object sender, EventArgs e)
        {



            // Orders come from the form's session. iloscWybranych is the array of their
            // ZlecenieGlowne values, one per selected row, handed to the costs view.
            XpoZlecenia[] wybraneZlecenia = ZwrocWybraneZlecenia(sesja);


            XpoZleceniaProdukcyjne[] iloscWybranych = WyciagnijZleceniaProdukcyjne(wybraneZlecenia);

            Alrizo.Baza.Forms.KosztyZleceniaView kosztyZleceniaView = new Alrizo.Baza.Forms.KosztyZleceniaView(iloscWybranych);
            kosztyZleceniaView.ShowDialog();
        }

        private void cmdKomentarzeDoZlecenia(object sender, EventArgs e)
        {
            if (wybraneZlecenieGlowne != null)
            {

                // Comments are identified by the order's Oid together with its full CLR type name.
                new ListaKomentarzyView(wybraneZlecenieGlowne.Oid, wybraneZlecenieGlowne.GetType().FullName, this.sesja).ShowDialog(this);
            }
        }

        private void dodajDokumentRWDoZleceniaProdukcyjnego(object sender, EventArgs e)
        {
            XpoZleceniaProdukcyjne zleceniePoProdukcyjne = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
            if (zleceniePoProdukcyjne != null)
            {
                // The single sub-order is wrapped in a list because the view takes a collection.
                // The document type is fixed to RW.
                var record = new List<XpoZleceniaProdukcyjne> { zleceniePoProdukcyjne };
                DodajDokumentView dodajDokumentView = new DodajDokumentView(record, TypDokumentu.RW);
                dodajDokumentView.ShowDialog(this);
            }

        }

        private void cmdWydanieSkladnikowNaProdukcje(Object sender, EventArgs e)
        {

            if (wybraneZlecenieGlowne != null)
            {
                // The view receives the whole selected top-level order.
                PrzesuniecieMMSurowcowView zamianaMM = new PrzesuniecieMMSurowcowView(wybraneZlecenieGlowne);
                zamianaMM.ShowDialog(this);
            }
        }


        private void cmdWyborMagazynow(Object sender, EventArgs e)
        {
            if (wybraneZlecenieGlowne != null)
            {
                using (Session session = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    // The view edits a separate copy loaded in its own session. Afterwards the
                    // form's copy is reloaded so it reflects what the view stored.
                    XpoZlecenia zlecenieDlaMagazynow = session.GetObjectByKey<XpoZlecenia>(wybraneZlecenieGlowne.Oid);
                    Alrizo.Baza.Forms.TowaryZleceniaView towaryZlecenia = new Alrizo.Baza.Forms.TowaryZleceniaView(zlecenieDlaMagazynow);
                    towaryZlecenia.ShowDialog(this);
                    wybraneZlecenieGlowne.Reload();
                }


            }
        }

        private void cmdWyborProdukowanychSkladnikow(Object sender, EventArgs e)
        {

            if (wybraneZlecenieGlowne != null)
            {


                // The view takes a list, here holding just the selected order.
                Alrizo.Baza.Forms.SkladnikiZleceniaView skladnikiZleceniaView = new Alrizo.Baza.Forms.SkladnikiZleceniaView(new List<XpoZlecenia> { wybraneZlecenieGlowne });
                skladnikiZleceniaView.ShowDialog(this);

            }

        }


        private void wyswietlZalacznikiProduktu(Object sender, EventArgs e)
        {
            // Which product's attachments are shown depends on the sub-order found.
            XpoZleceniaProdukcyjne zlecenieProdukcyjne = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);
            if (zlecenieProdukcyjne != null)
            {

                XpoTowary xpoTowary = null;
                // For a main sub-order this is the order's main product; otherwise it is the
                // component's goods. If the chosen one is missing, no window opens.
                if (zlecenieProdukcyjne.ZlecenieGlowne)
                {
                    if (zlecenieProdukcyjne.Zlecenie.ProduktGlowny != null)
                    {
                        xpoTowary = zlecenieProdukcyjne.Zlecenie.ProduktGlowny;
                    }

                }
                else
                {
                    if (zlecenieProdukcyjne.Skladnik != null && zlecenieProdukcyjne.Skladnik.Towar != null)
                    {
                        xpoTowary = zlecenieProdukcyjne.Skladnik.Towar;
                    }
                }
                if (xpoTowary != null)
                {
                    // The view and presenter are wired to each other before the object and the
                    // read-only flag are set, then the view is shown. Product attachments open
                    // read-only.
                    IZalacznikiWidok Widok = new Alrizo.GUI.Forms.Zalaczniki.ZalacznikiWidok();
                    ZalacznikiPresenter presenter = new Alrizo.GUI.Forms.Zalaczniki.ZalacznikiPresenter();
                    Widok.Presenter = presenter;
                    presenter.ObiektZZalacznikami = xpoTowary;
                    presenter.Widok = Widok;
                    presenter.TylkoDoOdczytu = true;
                    presenter.WyswietlWidok();

                }

            }
        }

        /// <summary>
        /// The null check guards against no order being selected.
        /// </summary>
        private void wyswietlZalacznikiZlecenie(Object sender, EventArgs e)
        {
            XpoZlecenia zlecenie = WybraneZlecenieGlowne;

            if (zlecenie != null)
            {
                IZalacznikiWidok Widok = new Alrizo.GUI.Forms.Zalaczniki.ZalacznikiWidok();
                ZalacznikiPresenter presenter = new Alrizo.GUI.Forms.Zalaczniki.ZalacznikiPresenter();
                Widok.Presenter = presenter;
                presenter.ObiektZZalacznikami = zlecenie;


                presenter.Widok = Widok;
                // Unlike product attachments, order attachments open editable.
                presenter.TylkoDoOdczytu = false;
                presenter.WyswietlWidok();
            }
        }

        private void cmdZamknijZlecenie(object sender, EventArgs e)
        {
            // Continues only when NieTak returns true; otherwise nothing is changed.
            if (! AppTools.MyMsgBox.NieTak("Czy chcesz zamknąć to zlecenie i wszystkie jego podzlecenia?")) return;


                // Closes the form's own copy of the order, then reloads the list.
                zamknijZlecenie(wybraneZlecenieGlowne);
                OdswiezZlecenia(false);

        }

        /// <summary>
        /// Sets StanZlecenia to "Z" on every sub-order in ZlecProd, saving each one, then saves the
        /// order. It works in whichever session the order belongs to. "Z" is the state that
        /// cmdOtworzZlecenie requires before reopening.
        /// </summary>
        private static void zamknijZlecenie(XpoZlecenia zlecenie)
        {
            foreach (XpoZleceniaProdukcyjne zp in zlecenie.ZlecProd)
            {
                zp.StanZlecenia = "Z";
                zp.Save();
            }

            zlecenie.Save();
        }

        private void edytujPolaWlasne(object sender, EventArgs e)
        {
            // Reloaded so the editor starts from stored values. Show opens it modeless, so the
            // form stays usable.
            wybraneZlecenieGlowne.Reload();
            EditDodatkowePolaStandardowe edytowaniePol = new EditDodatkowePolaStandardowe(typeof(XpoZlecenia), wybraneZlecenieGlowne);
            edytowaniePol.Show(this);
        }

        private void zamknijWybraneZlecenia(object sender, EventArgs e)
        {
            if (! AppTools.MyMsgBox.NieTak("Czy chcesz zamknąć te wybrane zlecenia w całości?")) return;

                splashScreenManager1.ShowWaitForm();
                splashScreenManager1.SetWaitFormDescription("Zamykanie zleceń");
                // Orders are taken in a new session. That session is disposed before the wait form
                // closes and the list refreshes.
                using (DevExpress.Xpo.Session session = FabrykaSesjiXpo.PobierzNowaSesje())
                {

                    var listaZlecen = pobierzListeWybranychZlecen(session);
                    foreach (var zlecenie in listaZlecen)
                    {
                        // The wait form names each order as it is closed.
                        splashScreenManager1.SetWaitFormDescription("Zamykanie zlecenia " + zlecenie.Numer);
                        zamknijZlecenie(zlecenie);
                    }
                }
                splashScreenManager1.CloseWaitForm();

                OdswiezZlecenia(false);
        }

        private void cmdOtworzZlecenie(object sender, EventArgs e)
        {
            // Reopening also requires zlec_otworz, on top of the zlec_popraw that showed the menu
            // entry.
            if (!Upraw.GetAuth("zlec_otworz"))
                return;

            XpoZleceniaProdukcyjne zpp = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);

            if (zpp == null)
                return;

            using (DevExpress.Xpo.Session session = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                // The state is checked on this freshly loaded copy. Only a sub-order stored as "Z"
                // is reopened; any other state returns without a prompt.
                zpp = session.GetObjectByKey<XpoZleceniaProdukcyjne>(zpp.Oid);

                if (zpp.StanZlecenia != "Z")
                    return;
                if (! AppTools.MyMsgBox.NieTak("Czy chcesz otworzyć to zlecenie ?")) return;

                // Reopening sets "W", then saves the sub-order and its parent order in the new
                // session.
                zpp.StanZlecenia = "W";
                zpp.Save();
                zpp.Zlecenie.Save();
            }
            OdswiezZlecenia(false);
        }

        

        private bool sprawdzZlecenieDoPrzydzialuPracownika(XpoZlecenia sprawdzaneZlecenie)
        {
            return true;
        }

        private void AdvBandedGridView1_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            // With advanced filtering, Handled stays false, so the grid draws the header itself.
            if (KonfigAplikacji.PobierzKonfig().ZawansowaneFiltrowanie)
            {
                e.Handled = false;
            }

        }

        /// <summary>
        /// Rebuilds the label from the sorted columns. For example, Numer ascending then Data
        /// descending gives "sortowanie  Numer [+], Data [-]".
        /// </summary>
        private void AdvBandedGridView1_EndSorting(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder("sortowanie  ");
            int begin = 0;
            foreach (GridColumn column in AdvBandedGridView1.SortedColumns)
            {
                // Hidden columns (VisibleIndex -1) are skipped. begin counts appended columns, so
                // commas appear only between them.
                if (column.VisibleIndex != -1)
                {
                    if (begin != 0)
                        sb.Append(", ");

                    string whatSortOrder = " [-]";
                    // Only Ascending gets "[+]"; every other sort order shows "[-]".
                    if (column.SortOrder == ColumnSortOrder.Ascending)
                        whatSortOrder = " [+]";
                    sb.Append(column.Caption + whatSortOrder);
                    begin++;
                }
            }
            labelSortowanie.Text = sb.ToString();
        }


        private void wyswietlHarmonogram(bool wyswietlTylko)
        {
            // This local sesja shadows the form's field. The selected orders are loaded in it, and
            // the view is refreshed only after it is disposed.
            using (DevExpress.Xpo.Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var listaZlecenDoPrzeliczenia = PobierzListeWybranychZlecen(sesja);

                AlrizoAdapter assigner = new AlrizoAdapter();
                assigner.PrzeliczHarmonogramDlaZlecen(listaZlecenDoPrzeliczenia, this);
            }

            odswiezWidok();
        }

        private void przeliczlHarmonogram(object sender, EventArgs e)
        {
            wyswietlHarmonogram(false);
        }



        private void gridControl1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            // Every press resets the sub-order number. Only a left click on a non-empty department
            // cell sets it again.
            wybranePodzlecenieNumer = -1;

            BandedGridHitInfo hitInfo = AdvBandedGridView1.CalcHitInfo(new Point(e.X, e.Y));


            // The hit and row handle are recorded on every press, even outside rows.
            lastHitTest = hitInfo;

            ostatnioWybranyWiersz = lastHitTest.RowHandle;



            // argStr is the column's field name, empty when no column was hit. This string is what
            // editRealizacja inspects by character.
            string argStr = hitInfo.Column?.FieldName ?? string.Empty;

            if (AdvBandedGridView1.IsValidRowHandle(hitInfo.RowHandle))
            {
                // Only a valid row handle updates IndexWybranegoWiersza.
                IndexWybranegoWiersza = hitInfo.RowHandle;
            }

            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // A right click needs a non-negative row handle and a column. A left click accepts
                // any handle except -1.
                if (!hitInfo.InGroupPanel && hitInfo.RowHandle >= 0 && hitInfo.Column != null && hitInfo.RowHandle != -1)
                {
                    wyswietlMenuDlaKontekstu(hitInfo, argStr);

                }
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (!hitInfo.InGroupPanel && hitInfo.Column != null && hitInfo.RowHandle != -1)
                {


                    // The row's order comes from the form's sesja session and may be null, which
                    // is checked below.
                    wybraneZlecenieGlowne = zwrocZlecenieZWierszaONumerze(hitInfo.RowHandle, sesja);

                    object valObject = AdvBandedGridView1.GetRowCellValue(hitInfo.RowHandle, hitInfo.Column);

                    // The field name must match the department pattern and the cell must hold a
                    // non-empty value.
                    if (wyrRegularneWydzial.IsMatch(argStr) && valObject != null && valObject.ToString() != "")
                    {


                        numerWybranejKolumnyWydzialu = hitInfo.Column;

                        // Department decoding runs only when the clicked row gave an order.
                        if(wybraneZlecenieGlowne != null) {
                            // For a sub-level row, the order is replaced by its parent.
                            // GetObjectByKey with true reloads it from the database, so the
                            // selection is a top-level order afterwards.
                            if (wybraneZlecenieGlowne.Poziom > 1)
                            {
                                int parentId = wybraneZlecenieGlowne.ParentId;
                                wybraneZlecenieGlowne = this.sesja.GetObjectByKey<XpoZlecenia>(parentId, true);
                            }


                            StringBuilder numerZleceniaProd = new StringBuilder();
                            try
                            {
                                string strWydzial = valObject.ToString();
                                if (strWydzial.StartsWith("A"))
                                {
                                    strWydzial = strWydzial.Substring(1);
                                }

                                // Copies two characters starting at index 1 after an optional
                                // leading "A" is removed; for example, "A712" becomes "712" and
                                // then "12". A value like "A1" leaves "1", which is too short, so
                                // the constructor throws and the number falls back to -1.
                                numerZleceniaProd = new StringBuilder(strWydzial, 1, 2, 2);

                                // Any failure in parsing the number also resets it to -1.
                                wybranePodzlecenieNumer = XpoZleceniaProdukcyjne.GetIntFromNr(numerZleceniaProd.ToString());

                            }
                            catch
                            {
                                wybranePodzlecenieNumer = -1;
                            }

                        }
                    }
                    //jeżeli klinimy menu związany z flagą

                    if (argStr.Contains("Flaga") && wybraneZlecenieGlowne != null)
                    {

                        // The flag number is the sixth character of the field name, parsed as an
                        // integer; for example, "Flaga3" gives 3.
                        int numerFlagi = int.Parse(argStr.Substring(5, 1));
                        zmienWartoscFlagiWlasnej(numerFlagi);
                    }

                }
            }
        }




    }
}
