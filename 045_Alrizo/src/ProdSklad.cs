/*
 * Shows every component row (XpoSkladniki) that uses one given item, so the item can be changed in
 * bulk across all product structures that contain it. The constructor takes the item and its
 * session. initData limits the bound collection to rows whose Skladnik is that item and whose
 * parent variant is active. Each edit button checks the "skladzmien" permission and takes the
 * selected grid rows. It refetches them by Oid into a nested unit of work opened on the item's
 * session, applies any change inside a transaction, and reloads the collection after a change.
 * Print and export act on the grid as displayed.
 */
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using Alrizo.Baza.Controls;
using static Alrizo.Baza.Db;
using Alrizo.Baza.Helpers;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.GUI;
using Alrizo.GUI.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace Alrizo
{


    public class ProdSklad : XtraForm
    {
        /// <summary>
        /// The item's own session. The grid collection resolves to it and every nested unit of work
        /// is opened on it, so row objects from the grid can be refetched into those units by Oid.
        /// </summary>
        private Session sesja;
        /// <summary>
        /// The item whose uses are listed; its code and name go into the title and the result
        /// messages. Loop locals named sklad shadow it inside the handlers.
        /// </summary>
        private XpoTowary sklad;
        private IContainer components = null;
        private PanelControl panelControl;
        private SimpleButton cmdExit;
        private GridControl grid;
        private GridView gridView;
        private FormLay formLay;
        private XPCollection collSklad;
        private GridColumn colIlosc;
        private GridColumn colJednostka;
        private GridColumn colKod;
        private GridColumn colNazwa;
        private SimpleButton cmdZmien;
        private GridColumn collWariant;
        private SimpleButton cmdEksport;
        private SimpleButton cmdDruk;
        private SaveFileDialog saveFileExcel;
        private SimpleButton cmdDodaj;
        private SimpleButton cmdUsun;
        private GridColumn colWariantSkladnika;
        private SimpleButton buttonZmienIlosc;
        private SimpleButton buttonZmienJednostke;

        /// <summary>
        /// sesja is set before InitializeComponent because the collection's ResolveSession handler
        /// returns it. initData runs afterwards because it configures collSklad, which
        /// InitializeComponent creates. AutoScaleMode is set to Dpi here, replacing the Font mode
        /// the designer code assigns.
        /// </summary>
        public ProdSklad(XpoTowary argSklad)
        {
            sklad = argSklad;
            sesja = argSklad.Session;

            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;

            initData();
        }

        /// <summary>
        /// Rescales the quantity of each selected component with ZmienIloscView.PrzeliczIlosc and
        /// copies the result into IloscNetto, so net equals gross afterwards. Rows without a parent
        /// variant are skipped. If the dialog is cancelled, the transaction is still committed,
        /// with nothing changed.
        /// </summary>
        private void buttonZmienIlosc_Click(object sender, EventArgs e)
        {
            if (!Upraw.GetAuth("skladzmien"))
                return;

            // Indexes of the selected rows that carry data; an empty selection stops the handler
            // with a message.
            int[] selWiersze = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(gridView);

            if (selWiersze.Length == 0)
            {
                MyMsgBox.Mess("Proszę zaznaczyć rekordy do zmiany");
                return;
            }

            TowarySerwis serwis = new();

            using (NestedUnitOfWork nuof = sesja.BeginNestedUnitOfWork())
            {
                nuof.BeginTransaction();

                var lstSkladniki = new List<XpoSkladniki>();

                foreach (int idx in selWiersze)
                {
                    var sklad = (XpoSkladniki)gridView.GetRow(idx);
                    if (sklad != null)
                    {
                        // The grid row belongs to sesja, so it is refetched by Oid into the nested
                        // unit. Edits then stay there until CommitTransaction.
                        sklad = nuof.GetObjectByKey<XpoSkladniki>(sklad.Oid);
                        XpoWarianty wariant = sklad.ParentWariant;
                        if (wariant != null)
                        {
                            lstSkladniki.Add(sklad);
                        }
                    }
                }

                ZmienIloscView formZmien = new();
                if (formZmien.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (XpoSkladniki sklad in lstSkladniki)
                    {
                        XpoWarianty wariant = sklad.ParentWariant;
                        // Only an active parent variant is archived before its row's quantity
                        // changes; a row under an inactive variant is changed without archiving.
                        if (wariant != null && wariant.AktywnyWariant)
                        {
                            serwis.ArchiwizujWariant(wariant);
                        }

                        sklad.Ilosc = formZmien.PrzeliczIlosc(sklad.Ilosc);
                        sklad.IloscNetto = sklad.Ilosc;
                        sklad.Save();
                    }
                }

                nuof.CommitTransaction();
            }

            collSklad.Reload();
            // The count is the number of selected rows, not of rows actually changed. The code and
            // name are those of the form's item field, since the loop locals are out of scope
            // here.
            MyMsgBox.Mess("Zmodyfikowano skladniki " + sklad.Kod + " / " + sklad.Nazwa + " z " + selWiersze.Length.ToString() + " struktur");
            MyMsgBox.Wait();
        }

        /// <summary>
        /// Sets the unit chosen in ZmienJednostkeSkladnikaView on every selected component that has
        /// a parent variant. Unlike the quantity change, no variant is archived, and the
        /// transaction is opened only when the dialog returns OK.
        /// </summary>
        private void buttonZmienJednostke_Click(object sender, EventArgs e)
        {
            if (!Upraw.GetAuth("skladzmien"))
                return;

            int[] selWiersze = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(gridView);

            if (selWiersze.Length == 0)
            {
                MyMsgBox.Mess("Proszę zaznaczyć rekordy do zmiany");
                return;
            }

            using (NestedUnitOfWork nuofWorking = sesja.BeginNestedUnitOfWork())
            {
                var lstSkladniki = new List<XpoSkladniki>();

                foreach (int idx in selWiersze)
                {
                    var sklad = (XpoSkladniki)gridView.GetRow(idx);
                    if (sklad != null)
                    {
                        sklad = nuofWorking.GetObjectByKey<XpoSkladniki>(sklad.Oid);
                        XpoWarianty wariant = sklad.ParentWariant;
                        if (wariant != null)
                        {
                            lstSkladniki.Add(sklad);
                        }
                    }
                }

                var formZmJednostki = new ZmienJednostkeSkladnikaView();

                if (formZmJednostki.ShowDialog(this) == DialogResult.OK)
                {
                    nuofWorking.BeginTransaction();
                    foreach (XpoSkladniki sklad in lstSkladniki)
                    {
                        sklad.Jednostka = formZmJednostki.Jednostka;
                        sklad.Save();
                    }

                    nuofWorking.CommitTransaction();
                }
            }

            collSklad.Reload();
        }

        /// <summary>
        /// Adds one chosen item, with quantities from EditSkladIlosc, to every distinct parent
        /// variant of the selected rows. The picker opens preselected with the form's item.
        /// Cancelling the quantity dialog or entering a net quantity of 0 leaves without saving
        /// anything.
        /// </summary>
        private void cmdDodaj_Click(object sender, EventArgs e)
        {
            if (!Upraw.GetAuth("skladzmien"))
                return;

            int[] selWiersze = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(gridView);

            if (selWiersze.Length == 0)
            {
                MyMsgBox.Mess("Proszę zaznaczyć rekordy do których należy dodać składnik");
                return;
            }

            MyMsgBox.Wait("Wybierz składnik, który chcesz dodać do wybranych");

            using (NestedUnitOfWork nuofWorking = sesja.BeginNestedUnitOfWork())
            {
                // The picker runs on sesja; its chosen item and variant are refetched by Oid into
                // the nested unit before use.
                WybSkladnik wybSkladnik = new(sesja);
                wybSkladnik.WybranySkladnik = sklad;

                if (wybSkladnik.ShowDialog(this) == DialogResult.OK &&
                    wybSkladnik.WybranySkladnik != null &&
                    MyMsgBox.NieTak("Czy jesteś pewien, że chcesz dodać składnik " + wybSkladnik.WybranySkladnik.Kod +
                    " / " + wybSkladnik.WybranySkladnik.Nazwa + " ?"))
                {
                    XpoTowary wybSkladnik2 = nuofWorking.GetObjectByKey<XpoTowary>(wybSkladnik.WybranySkladnik.Oid);

                    XpoWarianty wybWariant = null;
                    if (wybSkladnik.WybranyWariant != null)
                    {
                        wybWariant = nuofWorking.GetObjectByKey<XpoWarianty>(wybSkladnik.WybranyWariant.Oid);
                    }

                    EditSkladIlosc editSklad = new(wybSkladnik2, false);
                    if (editSklad.ShowDialog(this) != DialogResult.OK)
                        return;

                    decimal il_net = editSklad.IlNetto;
                    decimal il_brt = editSklad.IlBrutto;
                    decimal il_odp = editSklad.IlOdpad;

                    // The waste item is optional. A null Odpad gives a null key, so no XpoTowView
                    // is looked up and null waste is passed to AddSklad.
                    int? indeks = editSklad.Odpad?.TowId;
                    if (il_net == 0) return;

                    XpoTowView odpad = indeks == null ? null : nuofWorking.GetObjectByKey<XpoTowView>(indeks.Value);
                    XpoTowary towarOdpad = odpad == null ? null : odpad.Towar;

                    nuofWorking.BeginTransaction();

                    // Several selected rows can share a parent variant, and the Contains check
                    // keeps each variant once so it gets the new component once. For example,
                    // three rows from two variants give two additions, while the message still
                    // reports three.
                    var lstWarianty = new List<XpoWarianty>();
                    foreach (int idx in selWiersze)
                    {
                        var sklad = (XpoSkladniki)gridView.GetRow(idx);
                        if (sklad != null)
                        {
                            sklad = nuofWorking.GetObjectByKey<XpoSkladniki>(sklad.Oid);
                            if (sklad.ParentWariant != null)
                            {
                                if (!lstWarianty.Contains(sklad.ParentWariant))
                                {
                                    lstWarianty.Add(sklad.ParentWariant);
                                }
                            }
                        }
                    }

                    TowarySerwis serwis = new();
                    foreach (XpoWarianty wariant in lstWarianty)
                    {
                        // Every collected variant is archived before AddSklad, whether or not it
                        // is active.
                        serwis.ArchiwizujWariant(wariant);
                        wariant.AddSklad(wybSkladnik2, wybWariant, il_net, il_brt, towarOdpad, il_odp);
                        wariant.Save();
                    }

                    nuofWorking.CommitTransaction();

                    collSklad.Reload();
                    MyMsgBox.Mess("Dodano składnik " + wybSkladnik2.Kod + " / " + wybSkladnik2.Nazwa + " do " +
                        selWiersze.Length.ToString() + " struktur");
                }

            }
            MyMsgBox.Wait();
        }

        /// <summary>
        /// Previews the grid in landscape. The header gets an empty first cell and the form title
        /// second, which puts the title in the middle slot, in 13-point bold.
        /// </summary>
        private void cmdDruk_Click(object sender, EventArgs e)
        {
            PrintingSystem ps = new();
            PrintableComponentLink pcl = new(ps);
            pcl.Component = grid;
            pcl.Landscape = true;

            PageHeaderFooter phf = new();
            phf.Header.Content.Add("");
            phf.Header.Content.Add(this.Text);
            phf.Header.Font = new System.Drawing.Font(this.Font.FontFamily, 13, System.Drawing.FontStyle.Bold);
            pcl.PageHeaderFooter = phf;

            pcl.ShowPreviewDialog(this);
        }

        /// <summary>
        /// Exports the grid's main view, with its current columns and filter, to the chosen .xlsx
        /// file, then opens that file with Process.Start.
        /// </summary>
        private void cmdEksport_Click(object sender, EventArgs e)
        {
            if (saveFileExcel.ShowDialog(this) != DialogResult.OK)
                return;

            string nazwa = saveFileExcel.FileName;
            if (nazwa != "")
            {
                grid.MainView.ExportToXlsx(nazwa);
                Process.Start(nazwa);
            }
        }

        private void cmdExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Removes each selected component through TowarySerwis.UsunSkladnik after one confirmation
        /// that names the form's item. Rows without a parent variant are skipped. This handler
        /// itself archives no variant.
        /// </summary>
        private void cmdUsun_Click(object sender, EventArgs e)
        {
            if (!Upraw.GetAuth("skladzmien"))
                return;

            int[] selWiersze = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(gridView);

            if (selWiersze.Length == 0)
            {
                MyMsgBox.Mess("Proszę zaznaczyć rekordy do zmiany");
                return;
            }

            TowarySerwis serwis = new();

            using (NestedUnitOfWork nuofWorking = sesja.BeginNestedUnitOfWork())
            {
                if (MyMsgBox.NieTak("Czy jesteś pewien, że chcesz usunąć składnik " + sklad.Kod + " / " + sklad.Nazwa + " ?"))
                {
                    nuofWorking.BeginTransaction();

                    var lstSkladniki = new List<XpoSkladniki>();

                    foreach (int idx in selWiersze)
                    {
                        var sklad = (XpoSkladniki)gridView.GetRow(idx);
                        if (sklad != null)
                        {
                            sklad = nuofWorking.GetObjectByKey<XpoSkladniki>(sklad.Oid);
                            XpoWarianty wariant = sklad.ParentWariant;
                            if (wariant != null)
                            {
                                lstSkladniki.Add(sklad);
                            }
                        }
                    }

                    foreach (XpoSkladniki sklad in lstSkladniki)
                    {
                        serwis.UsunSkladnik(sklad);
                    }

                    nuofWorking.CommitTransaction();

                    collSklad.Reload();
                    MyMsgBox.Mess("Usunięto skladnik " + sklad.Kod + " / " + sklad.Nazwa + " z " + selWiersze.Length.ToString() + " struktur");
                }

            }
            MyMsgBox.Wait();
        }

        /// <summary>
        /// Replaces the component in each selected row with the chosen item and optional variant,
        /// after moving the matching operation-structure entries with
        /// ZamienNaStrukturzeOperacyjnej. The reload and the count message run even when the picker
        /// or the confirmation is cancelled.
        /// </summary>
        private void cmdZmien_Click(object sender, EventArgs e)
        {
            if (!Upraw.GetAuth("skladzmien"))
                return;

            int[] selWiersze = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(gridView);

            if (selWiersze.Length == 0)
            {
                MyMsgBox.Mess("Proszę zaznaczyć rekordy do zmiany");
                return;
            }

            MyMsgBox.Wait("Wybierz składnik, na który chcesz zmienić wybrane");

            using (NestedUnitOfWork nuofWorking = sesja.BeginNestedUnitOfWork())
            {
                TowarySerwis serwis = new();

                WybSkladnik wybSkladnik = new(sesja);
                wybSkladnik.WybranySkladnik = sklad;

                if (wybSkladnik.ShowDialog(this) == DialogResult.OK &&
                    wybSkladnik.WybranySkladnik != null &&
                    MyMsgBox.NieTak("Czy jesteś pewien, że chcesz dokonać zamiany na " + wybSkladnik.WybranySkladnik.Kod +
                    " / " + wybSkladnik.WybranySkladnik.Nazwa + " ?"))
                {
                    XpoTowary wybSkladnik2 = nuofWorking.GetObjectByKey<XpoTowary>(wybSkladnik.WybranySkladnik.Oid);

                    XpoWarianty wybWariant = null;
                    if (wybSkladnik.WybranyWariant != null)
                    {
                        wybWariant = nuofWorking.GetObjectByKey<XpoWarianty>(wybSkladnik.WybranyWariant.Oid);
                    }

                    nuofWorking.BeginTransaction();
                    foreach (int idx in selWiersze)
                    {
                        var sklad = (XpoSkladniki)gridView.GetRow(idx);
                        if (sklad != null)
                        {
                            // This runs before Skladnik is reassigned and receives the grid's own
                            // row, whose Skladnik is still the old item. The query inside matches
                            // on that old component's Oid.
                            ZamienNaStrukturzeOperacyjnej(sklad, wybSkladnik2, wybWariant);
                            sklad = nuofWorking.GetObjectByKey<XpoSkladniki>(sklad.Oid);

                            if (sklad.ParentWariant != null)
                            {
                                // This archives the structure's parent variant, before its
                                // component is replaced.
                                serwis.ArchiwizujWariant(sklad.ParentWariant);
                            }

                            sklad.Skladnik = wybSkladnik2;
                            sklad.WariantSkladnika = wybWariant;
                            sklad.Save();
                            sklad = null;
                        }
                    }

                    nuofWorking.CommitTransaction();
                }

                collSklad.Reload();
                MyMsgBox.Mess("Zmieniono " + selWiersze.Length.ToString() + " struktur");
            }
            MyMsgBox.Wait();
        }

        /// <summary>
        /// Moves the operation-level entries of one structure row to a new component. Every
        /// SkladnikOperacjiWariantu whose component is the row's current item, and whose operation
        /// belongs to the row's parent variant, is deleted and recreated with the new item and
        /// variant. The query and the new objects use newSklad's session, which in cmdZmien is the
        /// nested unit, so all of it commits or is dropped together. Operacja, Ilosc and
        /// IloscNaPartie are copied unchanged.
        /// </summary>
        private void ZamienNaStrukturzeOperacyjnej(XpoSkladniki sklad, XpoTowary newSklad, XpoWarianty newWar)
        {
            List<SkladnikOperacjiWariantu> lstSop = new XPQuery<SkladnikOperacjiWariantu>(newSklad.Session)
                .Where(x => x.Skladnik.Oid == sklad.Skladnik.Oid && x.Operacja.Wariant.Oid == sklad.ParentWariant.Oid).ToList();

            foreach (SkladnikOperacjiWariantu item in lstSop)
            {
                SkladnikOperacjiWariantu newSop = new(newSklad.Session);

                newSop.Operacja = item.Operacja;
                newSop.Skladnik = newSklad;
                newSop.Wariant = newWar;
                newSop.Ilosc = item.Ilosc;
                newSop.IloscNaPartie = item.IloscNaPartie;

                // The batch size is read from the old entry's operation before that entry is
                // deleted.
                decimal wielkoscPartii = item.Operacja.Wariant.WielkoscPartii;
                item.Delete();
                item.Save();

                // The quantity per piece is copied unchanged: Ilosc 3 gives 300 percent. With a
                // batch size of 0 the percentage is not set.
                if (wielkoscPartii != 0)
                {
                    newSop.IloscWProcentach = newSop.Ilosc * 100;
                }

                newSop.Save();
            }
        }

        /// <summary>
        /// Criteria is a server-side condition, so only rows that use this item are loaded. Filter
        /// then hides, on the client, rows whose parent variant is not active. The title gets the
        /// item's code and name with trailing whitespace trimmed, so code "AB  " shows as (AB).
        /// </summary>
        private void initData()
        {
            Text = Text + " : (" + sklad.Kod.TrimEnd(Array.Empty<char>()) + ") " + sklad.Nazwa.TrimEnd(Array.Empty<char>());
            int id = sklad.Oid;
            collSklad.Criteria = new DevExpress.Data.Filtering.GroupOperator(new DevExpress.Data.Filtering.BinaryOperator("Skladnik.Oid", id));
            collSklad.Filter = new DevExpress.Data.Filtering.BinaryOperator("ParentWariant.AktywnyWariant", true);
        }

        private void ProdSklad_Activated(object sender, EventArgs e)
        {
            // Registers this form as the application's current form each time it is activated.
            App.CurrentForm = this;
        }

        private void ProdSklad_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void ProdSklad_Load(object sender, EventArgs e)
        {
            MyMsgBox.Wait();
        }

        /// <summary>
        /// Makes collSklad load through the item's session, the same one the nested units are
        /// opened on.
        /// </summary>
        private void collSklad_ResolveSession(object sender, ResolveSessionEventArgs e)
        {
            e.Session = sesja;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is bound to collSklad of XpoSkladniki with multi-row selection, which is what
        /// lets the handlers act on many rows. All six columns are read-only and read through
        /// ParentWariant or WariantSkladnika paths. Each button's Click is wired to its handler,
        /// and formLay is tied to gridView under LayName prodsklad.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProdSklad));
            panelControl = new PanelControl();
            grid = new GridControl();
            collSklad = new XPCollection(components);
            gridView = new GridView();
            colKod = new GridColumn();
            colNazwa = new GridColumn();
            colJednostka = new GridColumn();
            colIlosc = new GridColumn();
            collWariant = new GridColumn();
            colWariantSkladnika = new GridColumn();
            cmdExit = new SimpleButton();
            formLay = new FormLay();
            cmdZmien = new SimpleButton();
            cmdEksport = new SimpleButton();
            cmdDruk = new SimpleButton();
            saveFileExcel = new SaveFileDialog();
            cmdDodaj = new SimpleButton();
            cmdUsun = new SimpleButton();
            buttonZmienIlosc = new SimpleButton();
            buttonZmienJednostke = new SimpleButton();
            ((ISupportInitialize)panelControl).BeginInit();
            panelControl.SuspendLayout();
            ((ISupportInitialize)grid).BeginInit();
            ((ISupportInitialize)collSklad).BeginInit();
            ((ISupportInitialize)gridView).BeginInit();
            SuspendLayout();
            // 
            // panelControl
            // 
            panelControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelControl.Controls.Add(grid);
            panelControl.Location = new System.Drawing.Point(12, 22);
            panelControl.Name = "panelControl";
            panelControl.Size = new System.Drawing.Size(763, 421);
            panelControl.TabIndex = 0;
            // 
            // grid
            // 
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grid.DataSource = collSklad;
            grid.Location = new System.Drawing.Point(5, 11);
            grid.MainView = gridView;
            grid.Name = "grid";
            grid.ShowOnlyPredefinedDetails = true;
            grid.Size = new System.Drawing.Size(753, 405);
            grid.TabIndex = 0;
            grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView });
            // 
            // collSklad
            // 
            collSklad.DisplayableProperties = resources.GetString("collSklad.DisplayableProperties");
            collSklad.ObjectType = typeof(XpoSkladniki);
            collSklad.ResolveSession += new ResolveSessionEventHandler(collSklad_ResolveSession);
            // 
            // gridView
            // 
            gridView.Columns.AddRange(new GridColumn[] { colKod, colNazwa, colJednostka, colIlosc, collWariant, colWariantSkladnika });
            gridView.GridControl = grid;
            gridView.Name = "gridView";
            gridView.OptionsSelection.MultiSelect = true;
            // 
            // colKod
            // 
            colKod.Caption = "Kod produktu";
            colKod.FieldName = "ParentWariant.Produkt.Kod";
            colKod.Name = "colKod";
            colKod.OptionsColumn.AllowEdit = false;
            colKod.OptionsColumn.ReadOnly = true;
            colKod.Visible = true;
            colKod.VisibleIndex = 0;
            colKod.Width = 110;
            // 
            // colNazwa
            // 
            colNazwa.Caption = "Nazwa produktu";
            colNazwa.FieldName = "ParentWariant.Produkt.Nazwa";
            colNazwa.Name = "colNazwa";
            colNazwa.OptionsColumn.AllowEdit = false;
            colNazwa.OptionsColumn.ReadOnly = true;
            colNazwa.Visible = true;
            colNazwa.VisibleIndex = 1;
            colNazwa.Width = 160;
            // 
            // colJednostka
            // 
            colJednostka.Caption = "Jednostka";
            colJednostka.FieldName = "Jednostka";
            colJednostka.Name = "colJednostka";
            colJednostka.OptionsColumn.AllowEdit = false;
            colJednostka.OptionsColumn.ReadOnly = true;
            colJednostka.Visible = true;
            colJednostka.VisibleIndex = 3;
            colJednostka.Width = 71;
            // 
            // colIlosc
            // 
            colIlosc.Caption = "Ilosc";
            colIlosc.FieldName = "Ilosc";
            colIlosc.Name = "colIlosc";
            colIlosc.OptionsColumn.AllowEdit = false;
            colIlosc.OptionsColumn.ReadOnly = true;
            colIlosc.Visible = true;
            colIlosc.VisibleIndex = 4;
            colIlosc.Width = 148;
            // 
            // collWariant
            // 
            collWariant.Caption = "Wariant produktu";
            collWariant.FieldName = "ParentWariant.Nazwa";
            collWariant.Name = "collWariant";
            collWariant.OptionsColumn.AllowEdit = false;
            collWariant.OptionsColumn.ReadOnly = true;
            collWariant.Visible = true;
            collWariant.VisibleIndex = 2;
            collWariant.Width = 179;
            // 
            // colWariantSkladnika
            // 
            colWariantSkladnika.Caption = "Wariant składnika";
            colWariantSkladnika.FieldName = "WariantSkladnika.Nazwa";
            colWariantSkladnika.Name = "colWariantSkladnika";
            colWariantSkladnika.OptionsColumn.AllowEdit = false;
            colWariantSkladnika.OptionsColumn.ReadOnly = true;
            colWariantSkladnika.ToolTip = "Wskazuje który z wariantów badanego towaru został przypisany do struktury";
            colWariantSkladnika.Visible = true;
            colWariantSkladnika.VisibleIndex = 5;
            colWariantSkladnika.Width = 162;
            // 
            // cmdExit
            // 
            cmdExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdExit.Location = new System.Drawing.Point(781, 420);
            cmdExit.Name = "cmdExit";
            cmdExit.Size = new System.Drawing.Size(88, 23);
            cmdExit.TabIndex = 1;
            cmdExit.Text = "&Wyjdź";
            cmdExit.Click += new EventHandler(cmdExit_Click);
            // 
            // formLay
            // 
            formLay.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            formLay.AutoSize = true;
            formLay.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            formLay.LayName = "prodsklad";
            formLay.Layout1 = null;
            formLay.Location = new System.Drawing.Point(740, -2);
            formLay.Name = "formLay";
            formLay.SaveDetailViews = true;
            formLay.Size = new System.Drawing.Size(143, 29);
            formLay.TabIndex = 2;
            formLay.Tree = null;
            formLay.View = gridView;
            formLay.wybranaKolumnaTree = null;
            // 
            // cmdZmien
            // 
            cmdZmien.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdZmien.Location = new System.Drawing.Point(781, 91);
            cmdZmien.Name = "cmdZmien";
            cmdZmien.Size = new System.Drawing.Size(88, 23);
            cmdZmien.TabIndex = 3;
            cmdZmien.Text = "&Zmień na";
            cmdZmien.Click += new EventHandler(cmdZmien_Click);
            // 
            // cmdEksport
            // 
            cmdEksport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdEksport.Location = new System.Drawing.Point(781, 391);
            cmdEksport.Name = "cmdEksport";
            cmdEksport.Size = new System.Drawing.Size(88, 23);
            cmdEksport.TabIndex = 12;
            cmdEksport.Text = "&Eksport XLS";
            cmdEksport.Click += new EventHandler(cmdEksport_Click);
            // 
            // cmdDruk
            // 
            cmdDruk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdDruk.Location = new System.Drawing.Point(781, 362);
            cmdDruk.Name = "cmdDruk";
            cmdDruk.Size = new System.Drawing.Size(88, 23);
            cmdDruk.TabIndex = 13;
            cmdDruk.Text = "&Drukuj";
            cmdDruk.Click += new EventHandler(cmdDruk_Click);
            // 
            // saveFileExcel
            // 
            saveFileExcel.DefaultExt = "XLSX";
            saveFileExcel.FileName = "produkty";
            saveFileExcel.Filter = "Excel (*.XLSX)|*.XLSX";
            saveFileExcel.Title = "Wskaż plik do eksportu";
            // 
            // cmdDodaj
            // 
            cmdDodaj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdDodaj.Location = new System.Drawing.Point(781, 33);
            cmdDodaj.Name = "cmdDodaj";
            cmdDodaj.Size = new System.Drawing.Size(88, 23);
            cmdDodaj.TabIndex = 14;
            cmdDodaj.Text = "&Dodaj";
            cmdDodaj.Click += new EventHandler(cmdDodaj_Click);
            // 
            // cmdUsun
            // 
            cmdUsun.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdUsun.Location = new System.Drawing.Point(781, 62);
            cmdUsun.Name = "cmdUsun";
            cmdUsun.Size = new System.Drawing.Size(88, 23);
            cmdUsun.TabIndex = 15;
            cmdUsun.Text = "&Usuń";
            cmdUsun.Click += new EventHandler(cmdUsun_Click);
            // 
            // buttonZmienIlosc
            // 
            buttonZmienIlosc.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonZmienIlosc.Location = new System.Drawing.Point(781, 120);
            buttonZmienIlosc.Name = "buttonZmienIlosc";
            buttonZmienIlosc.Size = new System.Drawing.Size(88, 23);
            buttonZmienIlosc.TabIndex = 16;
            buttonZmienIlosc.Text = "&Zmień ilość";
            buttonZmienIlosc.Click += new EventHandler(buttonZmienIlosc_Click);
            // 
            // buttonZmienJednostke
            // 
            buttonZmienJednostke.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonZmienJednostke.Location = new System.Drawing.Point(781, 149);
            buttonZmienJednostke.Name = "buttonZmienJednostke";
            buttonZmienJednostke.Size = new System.Drawing.Size(88, 23);
            buttonZmienJednostke.TabIndex = 17;
            buttonZmienJednostke.Text = "Zmień &jednostkę";
            buttonZmienJednostke.Click += new EventHandler(buttonZmienJednostke_Click);
            // 
            // ProdSklad
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(881, 455);
            Controls.Add(buttonZmienJednostke);
            Controls.Add(buttonZmienIlosc);
            Controls.Add(cmdUsun);
            Controls.Add(cmdDodaj);
            Controls.Add(cmdDruk);
            Controls.Add(cmdEksport);
            Controls.Add(cmdZmien);
            Controls.Add(cmdExit);
            Controls.Add(formLay);
            Controls.Add(panelControl);
            MinimizeBox = false;
            Name = "ProdSklad";
            ShowIcon = false;
            Text = "Lista produktów zawierających";
            Activated += new EventHandler(ProdSklad_Activated);
            FormClosing += new FormClosingEventHandler(ProdSklad_FormClosing);
            Load += new EventHandler(ProdSklad_Load);
            ((ISupportInitialize)panelControl).EndInit();
            panelControl.ResumeLayout(false);
            ((ISupportInitialize)grid).EndInit();
            ((ISupportInitialize)collSklad).EndInit();
            ((ISupportInitialize)gridView).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
