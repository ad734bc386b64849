/*
 * Lists attachments (Zalacznik objects) in a master grid whose detail level shows each
 * attachment's HistoriaZalacznika entries, and passes user actions to a ZalacznikiPresenter that
 * must be assigned through Presenter before the form is shown, since every handler except Popraw
 * calls it without a check. Adding runs a file picker, local or after choosing a network folder,
 * then a ZalacznikWidok dialog for name and category, and hands the result to the presenter's
 * DodajZalacznik. Editing skips the presenter: it changes the focused object, appends a history
 * entry and saves it directly. Pokaz binds ListaZalacznikow to the grid, and closing the form
 * always asks the presenter to save the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.Xpo;
using System.Windows.Forms;
using Alrizo.Baza.Tabele;
using Alrizo.GUI.Forms.Zalaczniki;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Core;
using AppTools;
using Alrizo.Baza;

namespace Alrizo.GUI.Forms.Zalaczniki
{
    [DataObject]
    public partial class ZalacznikiWidok : DevExpress.XtraEditors.XtraForm, IZalacznikiWidok
    {
        #region Fields
        /// <summary>
        /// Backs ListaZalacznikow; Pokaz binds it to the grid, and the WybranyZalacznik setter
        /// looks values up in it by index.
        /// </summary>
        private IList<Zalacznik> _listaZalacznikow;
        ZalacznikiPresenter _presenter = null;
        #endregion
        #region Ctor
        public ZalacznikiWidok()
        {
            InitializeComponent();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            // PopupMenu needs a BarManager, and binding the manager to this form lets the menu
            // open over it.
            BarManager barManager = new BarManager();
            barManager.Form = this;
            PopupMenu popupMenu = new PopupMenu(barManager);
            BarButtonItem singleDataInputBarButtonItem = new BarButtonItem(barManager, "Ścieżka globalna(sieciowa)");
            singleDataInputBarButtonItem.ItemClick += new ItemClickEventHandler(sbDodajSciezkeGlobalna_Click);
            BarButtonItem importFromTxtCsvBarButtonItem = new BarButtonItem(barManager, "Ścieżka");
            importFromTxtCsvBarButtonItem.ItemClick += new ItemClickEventHandler(sbDodajSciezkeLokalna_Click);
            // The local "Ścieżka" item is added first, so it appears above the network item; the
            // button's own click also runs the local flow.
            popupMenu.AddItem(importFromTxtCsvBarButtonItem);
            popupMenu.AddItem(singleDataInputBarButtonItem);
            dropDownBtnDodaj.DropDownControl = popupMenu;
            // Sizes the history detail columns to their content at start instead of the widths set
            // in the designer.
            gvHistoriaZalacznika.BestFitColumns();
        }
        #endregion

        #region Events

        private void sbDodajSciezkeLokalna_Click(object sender, EventArgs e)
        {
            dodajSciezkeLokalna();
        }
        private void dropDownBtnDodaj_Click(object sender, EventArgs e)
        {
            dodajSciezkeLokalna();
        }
        private void dodajSciezkeLokalna()
        {
            // Utworzenie okna dialogowego otwierającego plik
            string nazwaPliku = PobierzSciezkeDoPliku();
            string nazwaZalacznika = System.IO.Path.GetFileName(nazwaPliku);
            //Utworzenie okna wyboru kategorii pliku
            ZalacznikWidok zalacznikWidok = new ZalacznikWidok(false);
            zalacznikWidok.NazwaPliku = nazwaPliku;
            zalacznikWidok.NazwaZalacznika = nazwaZalacznika;
            //Dodanie załącznika do bazy
            if (zalacznikWidok.ShowDialog(this) == DialogResult.OK)
            {
                // The dialog may have changed the path or the name, so both are read back before
                // saving.
                nazwaPliku = zalacznikWidok.NazwaPliku;
                nazwaZalacznika = zalacznikWidok.NazwaZalacznika;
                try
                {
                    // Local adds pass an empty string as the last argument, while the network flow
                    // passes the full path there.
                    _presenter.DodajZalacznik(nazwaPliku, nazwaZalacznika, zalacznikWidok.KategoriaZalacznika, "");
                }
                catch (Exception)
                {
                    // Any exception from the presenter ends here as a message, so the list stays
                    // as it was.
                    MyMsgBox.Mess("Nie udało się dodać załącznika. Upewnij się, że posiadasz uprawnienia do otwarcia wskazanego pliku.");
                }
            }
        }
        private void sbDodajSciezkeGlobalna_Click(object sender, EventArgs e)
        {
            dodajSciezkeGlobalna();
        }
        private void dodajSciezkeGlobalna()
        {
            //Najpierw wybór sciezki do urządzenia sieciowego;
            WyborSciezkiSieciowejWidok wybSciez = new WyborSciezkiSieciowejWidok(FabrykaSesjiXpo.PobierzNowaSesje());
            wybSciez.ShowDialog();

            //Utworzenie okna dialogowego otwierającego plik z wybranego urządzenia sieciowego
            OpenFileDialog pDialog = new OpenFileDialog();
            pDialog.InitialDirectory = wybSciez.sciezkaSieciowa;
            pDialog.ShowDialog();
            string nazwaPliku = pDialog.FileName;
            string nazwaZalacznika = System.IO.Path.GetFileName(nazwaPliku);
            //Utworzenie okna wyboru kategorii pliku
            ZalacznikWidok zalacznikWidok = new ZalacznikWidok(false);
            zalacznikWidok.NazwaPliku = nazwaPliku;
            zalacznikWidok.NazwaZalacznika = nazwaZalacznika;
            //Dodanie załącznika do bazy
            if (zalacznikWidok.ShowDialog(this) == DialogResult.OK)
            {
                nazwaPliku = zalacznikWidok.NazwaPliku;
                nazwaZalacznika = zalacznikWidok.NazwaZalacznika;
                try
                {
                    // Unlike the local flow, the chosen path is passed a second time as the last
                    // argument.
                    _presenter.DodajZalacznik(nazwaPliku, nazwaZalacznika, zalacznikWidok.KategoriaZalacznika, nazwaPliku);
                }
                catch (Exception)
                {
                    MyMsgBox.Mess("Nie udało się dodać załącznika. Upewnij się, że posiadasz uprawnienia do otwarcia wskazanego pliku.");
                }
            }
        }
        private void sbPopraw_Click(object sender, EventArgs e)
        {
            // Reads the focused row; nothing happens when no attachment is focused.
            Zalacznik wybranyZalacznik = WybranyZalacznik;
            if (wybranyZalacznik != null)
            {
                // The dialog is built with true here, while both add flows build it with false.
                ZalacznikWidok zalacznikWidok = new ZalacznikWidok(true);
                zalacznikWidok.KategoriaZalacznika = wybranyZalacznik.Kategoria;
                zalacznikWidok.NazwaZalacznika = wybranyZalacznik.Nazwa;

                if (zalacznikWidok.ShowDialog(this) == DialogResult.OK)
                {
                    wybranyZalacznik.Kategoria = zalacznikWidok.KategoriaZalacznika;
                    wybranyZalacznik.Nazwa = zalacznikWidok.NazwaZalacznika;
                    // The history entry is created in the attachment's own session so that it
                    // belongs to the same XPO unit and is linked through HistoriaZalacznika.
                    wybranyZalacznik.HistoriaZalacznika.Add(new ZalacznikHistoria(wybranyZalacznik.Session)
                    {
                        Akcja = Akcja.Modyfikacja,
                        DataWpisu = DateTime.Now,
                        Operator = Db.Mag.Operator
                    });
                    wybranyZalacznik.Save();
                }
            }
        }
        private void sbUsun_Click(object sender, EventArgs e)
        {
            // Which attachment is removed is decided by the presenter; the view only asks for
            // confirmation.
            if (MyMsgBox.NieTak("Czy na pewno chcesz usunąć"))
            {
                _presenter.UsunZalacznik();
            }
        }
        private void sbWyswietl_Click(object sender, EventArgs e)
        {
            _presenter.OtworzZalacznik();
        }
        private void sbZamknij_Click(object sender, EventArgs e)
        {
            // The designer also sets DialogResult.OK on this button; Close then raises
            // FormClosing, which saves the list.
            Close();
        }
        private void ZalacznikiWidok_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whether through Zamknij or the window frame, so the presenter
            // saves each time the form is dismissed.
            _presenter.ZapiszListeZalacznikow();
        }
        #endregion

        #region Properties
        public ZalacznikiPresenter Presenter
        {
            get
            {
                return _presenter;
            }
            set
            {
                _presenter = value;
            }
        }
        [Bindable(true)]
        [Browsable(true)]
        public IList<Zalacznik> ListaZalacznikow
        {
            get { return _listaZalacznikow; }
            set
            {
                _listaZalacznikow = value;
            }
        }

        public Zalacznik WybranyZalacznik
        {
            get
            {
                // Uses the focused row, not the selection; GetRow gives null when there is no such
                // row, and the cast then yields null.
                return gvZalaczniki.GetRow(gvZalaczniki.FocusedRowHandle) as Zalacznik;
            }
            set
            {
                // The list index is turned into a grid row handle, since they differ once the grid
                // is sorted; the row is selected, while the getter reads the focused row.
                gvZalaczniki.SelectRow(gvZalaczniki.GetRowHandle(_listaZalacznikow.IndexOf(value)));
            }
        }
        public bool TylkoDoOdczytu
        {
            set 
            {
                if (value)
                {
                    // layoutControlItem4 holds dropDownBtnDodaj, so read-only mode hides both
                    // adding and deleting; Popraw and Wyświetl stay visible.
                    lciUsun.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    layoutControlItem4.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                }
                else
                {
                    lciUsun.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    layoutControlItem4.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                }
            }
        }
        #endregion

        #region Metody
        public void Pokaz()
        {
            // Binding the list directly replaces the designer's BindingSource as the grid's
            // source.
            gcZalaczniki.DataSource = ListaZalacznikow;
            // Uses the application's current form as owner when it is still alive, so the modal
            // window opens over it.
            if (Db.CurrentForm != null && !Db.CurrentForm.IsDisposed)
            { this.ShowDialog(Db.CurrentForm); }
            else
            { this.ShowDialog(); }
        }
        public void OdswiezWidok()
        {
            // Redraws rows from the bound list after the presenter has added or removed items.
            gcZalaczniki.RefreshDataSource();
        }
        public void WyswietlInfoBrakWybranegoZalacznika()
        {
            MyMsgBox.Mess("Brak wybranego załącznika");
        }
        public string PobierzSciezkeDoPliku()
        {
            string sciezkaDoPliku = null;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Returns null when the picker is cancelled.
                sciezkaDoPliku = openFileDialog.FileName;
            }
            return sciezkaDoPliku;
        }
        public string PobierzNazweZalacznika(string nazwa)
        {
            PoprawTekstView poprawTekstDilw = new PoprawTekstView("");
            poprawTekstDilw.Tekst = nazwa;
            // Cancelling the rename dialog returns an empty string, not the original name.
            string nowaNazwa = string.Empty;
            if (poprawTekstDilw.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                nowaNazwa = poprawTekstDilw.Tekst;
            }
            return nowaNazwa;
        }
        public void WyswietlInfoBrakTakiegoPliku(Zalacznik zalacznik)
        {
            // The message names the attachment, so the caller must pass a non-null object.
            MyMsgBox.Mess("Problem z otworzeniem zalacznika : " + zalacznik.Nazwa);
        }
        #endregion

        private void gvZalaczniki_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Row)
            {
                int handle = e.HitInfo.RowHandle;
                if (handle > -1)
                {
                    Zalacznik zalacznik = (Zalacznik)gvZalaczniki.GetRow(handle);
                }
            }
        }
        private void gvZalaczniki_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
        }
    }
}
