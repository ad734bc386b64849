/*
 * A modal window that shows the comments of one object on its first tab and, on a second tab,
 * comments fetched by object type between two dates. The constructor loads the object's comments
 * through KomentarzeObiektowSerwis into a list bound to the first grid, presets a date range of 15
 * days either side of now, and sorts both grids by date, newest first. Adding and editing both use
 * the PoprawTekstView dialog, save the persistent comment and refresh both grids. Only the author,
 * compared with Db.Mag.Operator, may edit a comment. The second grid stays empty until the reload
 * button is pressed, and its order and product columns are filled per row from the order found by
 * the comment's IdObiektu.
 */
namespace Alrizo.UI.Forms.Komentarze
{
    using AppTools;
    using DevExpress.Data;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraLayout;
    using Alrizo.Baza;
    using Alrizo.Baza.Controls;
    using Alrizo.Baza.Serwisy;
    using Alrizo.Baza.Tabele;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class ListaKomentarzyView : XtraForm
    {
        private int _idObiektu;

        /// <summary>
        /// XPO session supplied by the caller and shared by every lookup here: the service calls,
        /// the XPCollection's session resolution and the order lookups for the second grid.
        /// </summary>
        private DevExpress.Xpo.Session _sesja;

        private string _typObiektu;

        /// <summary>
        /// Bound to the first grid by the constructor; new comments are appended here, so the grid
        /// shows them without reloading.
        /// </summary>
        private List<KomentarzObiektu> komentarzeZlecenia = new List<KomentarzObiektu>();
        private List<KomentarzObiektu> wszystkieKomentarze = new List<KomentarzObiektu>();

        private KomentarzeObiektowSerwis serwis;
        private IContainer components;

        private RepositoryItemMemoEdit repositoryItemMemoEdit1;

        private RepositoryItemMemoExEdit repositoryItemMemoExEdit1;

        private LayoutControl layoutControl1;

        private DevExpress.XtraGrid.GridControl gridControlKomentarze;

        private DevExpress.XtraGrid.Views.Grid.GridView gridViewKomentarze;

        private LayoutControlGroup layoutControlGroup1;

        private DevExpress.Xpo.XPCollection xpCollectionKomentarze;

        private DevExpress.XtraGrid.Columns.GridColumn colDataKomentarza;

        private DevExpress.XtraGrid.Columns.GridColumn colKomentarz;

        private DevExpress.XtraGrid.Columns.GridColumn colUzytkownik;

        private DevExpress.XtraEditors.SimpleButton buttonDodajKomentarz;

        private DevExpress.XtraEditors.SimpleButton buttonWyjdz;

        private LayoutControlItem layoutControlItem1;
        private DevExpress.XtraGrid.Columns.GridColumn colAktywnyKomentarz;
        private DevExpress.XtraEditors.SimpleButton simpleButtonPopraw;
        private DevExpress.XtraTab.XtraTabControl xtraTabControlKomentarze;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageKomentarzeDoZlecenia;
        private LayoutControl layoutControl2;
        private LayoutControlGroup Root;
        private LayoutControlItem layoutControlItemKomentarzeZlecenia;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageWszystkieKomentarze;
        private LayoutControlItem layoutControlItemKomentarzeDoZlecenia;
        private LayoutControl layoutControl3;
        private DevExpress.XtraGrid.GridControl gridControlWszystkieKomentarze;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewWszystkieKomentarze;
        private LayoutControlGroup layoutControlGroupWszysktkieKomentarze;
        private LayoutControlItem layoutControlItemWszystkieKomentarze;
        private DateEdit dateEditDo;
        private DateEdit dateEditOd;
        private LayoutControlItem layoutControlItemOd;
        private LayoutControlItem layoutControlItemDo;
        private SimpleButton simpleButtonReload;
        private LayoutControlItem layoutControlItem6;
        private GridColumn gridColumnDataKomentarza;
        private GridColumn gridColumnRodzajKomentowanegoObiektu;
        private GridColumn gridColumnKomentarz;
        private GridColumn gridColumnUzytkownik;
        private GridColumn gridColumnNumerZlecenia;
        private GridColumn gridColumnNumerZamowienia;
        private GridColumn gridColumnNazwaProduktu;
        private GridColumn gridColumnSymbolProduktu;
        private GridColumn gridColumnCzyAktywny;
        private FormLay formLayKomentarzeZlecenia;
        private LayoutControlItem layoutControlItem7;
        private FormLay formLayWszystkieKomentarze;
        private LayoutControlItem layoutControlItem2;
        private GridColumn colTyp;
        private GridColumn gridColumnTypKomentarza;

        public ListaKomentarzyView(int idObiektu, string typObiektu, DevExpress.Xpo.Session sesja)
        {
            this.serwis = new KomentarzeObiektowSerwis();
            this._sesja = sesja;
            this._idObiektu = idObiektu;
            this._typObiektu = typObiektu;
            // Must run first, because the date editors and grids used below are created inside
            // InitializeComponent.
            this.InitializeComponent();
            // Overrides the Font scaling mode that InitializeComponent sets.
            base.AutoScaleMode = AutoScaleMode.Dpi;
            // Both bounds keep the current time of day, so the preset range covers 30 days centred
            // on the moment the form opens.
            DateTime now = DateTime.Now - TimeSpan.FromDays(15.0);
            DateTime date = DateTime.Now + TimeSpan.FromDays(15.0);
            dateEditOd.EditValue = now;
            dateEditDo.EditValue = date;
            this.komentarzeZlecenia = this.serwis.PobierzKomentarze(idObiektu, typObiektu, sesja);
            // Replaces the designer's XPCollection, whose loading is disabled, as the first grid's
            // data source.
            this.gridControlKomentarze.DataSource = this.komentarzeZlecenia;
            // Each view has a column with field name DataKomentarza, which UstawDomyslneSortowanie
            // depends on.
            UstawDomyslneSortowanie(gridViewKomentarze);
            UstawDomyslneSortowanie(gridViewWszystkieKomentarze);
        }

        private void buttonDodajKomentarz_Click(object sender, EventArgs e)
        {
            PoprawTekstView poprawTekstView = new PoprawTekstView("");
            // Cancelling the dialog or leaving the text empty creates nothing.
            if (poprawTekstView.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(poprawTekstView.Tekst))
            {
                // The service builds the comment for this object and type in the shared session.
                // It is added to the lists before Save, and RefreshDataSource is needed because a
                // List raises no change notifications to the grids.
                KomentarzObiektu KomentarzObiektu = serwis.UtworzKomentarz(_idObiektu, _typObiektu, _sesja);
                KomentarzObiektu.Komentarz = poprawTekstView.Tekst;
                this.komentarzeZlecenia.Add(KomentarzObiektu);
                this.wszystkieKomentarze.Add(KomentarzObiektu);
                KomentarzObiektu.Save();
                this.gridControlKomentarze.RefreshDataSource();
                this.gridControlWszystkieKomentarze.RefreshDataSource();
            }
        }

        /// <summary>
        /// Makes the collection work in the same session as every other object on this form.
        /// </summary>
        private void xpCollectionKomentarze_ResolveSession(object sender, DevExpress.Xpo.ResolveSessionEventArgs e)
        {
            e.Session = _sesja;
        }

        /// <summary>
        /// BeginSort and EndSort wrap the change so the view re-sorts once.
        /// </summary>
        void UstawDomyslneSortowanie(DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {

            ((GridColumn)gridView.Columns["DataKomentarza"]).View.BeginSort();
            ((GridColumn)gridView.Columns["DataKomentarza"]).SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
            ((GridColumn)gridView.Columns["DataKomentarza"]).View.EndSort();
        }

        /// <summary>
        /// Acts only on the focused row of the first tab's grid.
        /// </summary>
        private void simpleButtonPopraw_Click(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = gridViewKomentarze;
            KomentarzObiektu komentarz = gridView.GetRow(gridView.FocusedRowHandle) as KomentarzObiektu;

            if (komentarz != null && komentarz.Uzytkownik == Db.Mag.Operator)
            {
                PoprawTekstView poprawTekstView = new PoprawTekstView(komentarz.Komentarz);
                if (poprawTekstView.ShowDialog() == DialogResult.OK)
                {
                    komentarz.Komentarz = poprawTekstView.Tekst;
                    // Editing also moves the date to now, so under the default descending sort the
                    // edited comment rises to the top.
                    komentarz.DataKomentarza = DateTime.Now;
                    komentarz.Save();
                    this.gridControlKomentarze.RefreshDataSource();
                    this.gridControlWszystkieKomentarze.RefreshDataSource();
                }
            }
            else
            {
                // A null comment here means no row is focused, or the row is not a
                // KomentarzObiektu.
                if (komentarz != null && komentarz.Uzytkownik != Db.Mag.Operator)
                {
                    MyMsgBox.XtraMess("Komentarz zamieszczony przez użytkownika: " + komentarz.Uzytkownik + " i tylko on może go edytować",null);
                }
                else
                {
                    MyMsgBox.XtraMess("Najpierw wybierz zlecenie którego komentarze chcesz edytować!",null);
                }

            }
        }

        private void simpleButtonReload_Click(object sender, EventArgs e)
        {
            // The constructor fills both dates, but the user can clear them before reloading.
            if (dateEditOd.EditValue == null || dateEditDo.EditValue == null)
            {
                MyMsgBox.XtraMess("Najpierw wybierz daty od i do!", null);
                return;
            }
            // The dates are rebuilt from their string form, so the round trip depends on the
            // current culture's date format.
            DateTime dataOd = DateTime.Parse(dateEditOd.EditValue.ToString());
            DateTime dataDo = DateTime.Parse(dateEditDo.EditValue.ToString());
            // Each reload replaces the data source with a new result and discards the previous
            // one.
            gridControlWszystkieKomentarze.DataSource = serwis.PobierzKomentarze(_typObiektu, dataOd, dataDo, _sesja);
            gridControlWszystkieKomentarze.RefreshDataSource();
        }

        /// <summary>
        /// Raised for the columns that have UnboundType set; their FieldName values are the names
        /// tested in the switch below.
        /// </summary>
        private void gridViewWszystkieKomentarze_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)

        {
            KomentarzObiektu komentarz = e.Row as KomentarzObiektu;
            // The comment's IdObiektu is read as an XpoZlecenia key whatever the comment's type;
            // when no order has that key, the unbound cells stay empty.
            XpoZlecenia zlecenie = _sesja.GetObjectByKey<XpoZlecenia>(komentarz.IdObiektu);
            if (zlecenie != null)
            {
                switch (e.Column.FieldName)
                {
                    case "gridColumnNazwaProduktu": e.Value = zlecenie.ProduktGlowny.Nazwa; break;
                    case "gridColumnSymbolProduktu": e.Value = zlecenie.ProduktGlowny.Kod; break;
                    case "gridColumnNumerZlecenia": e.Value = zlecenie.Numer; break;
                    case "gridColumnNumerZamowienia": e.Value = zlecenie.NumerZamowienia; break;
                    // Keeps the text after the last dot: "A.B.C" gives "C", and a value without a
                    // dot is shown whole.
                    case "gridColumnRodzajKomentowanegoObiektu":string[] tabKomentarz = komentarz.RodzajKomentowanegoObiektu.TypObiektu.Split('.');
                                                                    e.Value = tabKomentarz[tabKomentarz.Length - 1]; break;
                }
            }
        }

        /// <summary>
        /// The components container owns the XPCollection, so disposing it releases the collection
        /// as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds an outer layout that holds the tab control and an exit button whose
        /// DialogResult.Cancel closes the dialog. Each tab has its own layout, grid and FormLay,
        /// which is tied to its grid view through a distinct LayName.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.xtraTabControlKomentarze = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageKomentarzeDoZlecenia = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.formLayKomentarzeZlecenia = new Alrizo.Baza.Controls.FormLay();
            this.gridViewKomentarze = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDataKomentarza = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKomentarz = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoExEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.colUzytkownik = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAktywnyKomentarz = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTyp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControlKomentarze = new DevExpress.XtraGrid.GridControl();
            this.xpCollectionKomentarze = new DevExpress.Xpo.XPCollection(this.components);
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.buttonDodajKomentarz = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonPopraw = new DevExpress.XtraEditors.SimpleButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemKomentarzeZlecenia = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.xtraTabPageWszystkieKomentarze = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl3 = new DevExpress.XtraLayout.LayoutControl();
            this.formLayWszystkieKomentarze = new Alrizo.Baza.Controls.FormLay();
            this.gridViewWszystkieKomentarze = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnDataKomentarza = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnRodzajKomentowanegoObiektu = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnKomentarz = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnUzytkownik = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnNumerZlecenia = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnNumerZamowienia = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnNazwaProduktu = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSymbolProduktu = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCzyAktywny = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnTypKomentarza = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControlWszystkieKomentarze = new DevExpress.XtraGrid.GridControl();
            this.simpleButtonReload = new DevExpress.XtraEditors.SimpleButton();
            this.dateEditDo = new DevExpress.XtraEditors.DateEdit();
            this.dateEditOd = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlGroupWszysktkieKomentarze = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemWszystkieKomentarze = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemOd = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemDo = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.buttonWyjdz = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemKomentarzeDoZlecenia = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlKomentarze)).BeginInit();
            this.xtraTabControlKomentarze.SuspendLayout();
            this.xtraTabPageKomentarzeDoZlecenia.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewKomentarze)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlKomentarze)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpCollectionKomentarze)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKomentarzeZlecenia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            this.xtraTabPageWszystkieKomentarze.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).BeginInit();
            this.layoutControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewWszystkieKomentarze)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlWszystkieKomentarze)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditDo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditDo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditOd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditOd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupWszysktkieKomentarze)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWszystkieKomentarze)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKomentarzeDoZlecenia)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.xtraTabControlKomentarze);
            this.layoutControl1.Controls.Add(this.buttonWyjdz);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(866, 476);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // xtraTabControlKomentarze
            // 
            this.xtraTabControlKomentarze.Location = new System.Drawing.Point(12, 12);
            this.xtraTabControlKomentarze.Name = "xtraTabControlKomentarze";
            this.xtraTabControlKomentarze.SelectedTabPage = this.xtraTabPageKomentarzeDoZlecenia;
            this.xtraTabControlKomentarze.Size = new System.Drawing.Size(842, 426);
            this.xtraTabControlKomentarze.TabIndex = 8;
            this.xtraTabControlKomentarze.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageKomentarzeDoZlecenia,
            this.xtraTabPageWszystkieKomentarze});
            // 
            // xtraTabPageKomentarzeDoZlecenia
            // 
            this.xtraTabPageKomentarzeDoZlecenia.Controls.Add(this.layoutControl2);
            this.xtraTabPageKomentarzeDoZlecenia.Name = "xtraTabPageKomentarzeDoZlecenia";
            this.xtraTabPageKomentarzeDoZlecenia.Size = new System.Drawing.Size(840, 401);
            this.xtraTabPageKomentarzeDoZlecenia.Text = "Obiektu";
            // 
            // layoutControl2
            // 
            this.layoutControl2.Controls.Add(this.formLayKomentarzeZlecenia);
            this.layoutControl2.Controls.Add(this.gridControlKomentarze);
            this.layoutControl2.Controls.Add(this.buttonDodajKomentarz);
            this.layoutControl2.Controls.Add(this.simpleButtonPopraw);
            this.layoutControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl2.Location = new System.Drawing.Point(0, 0);
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.Root = this.Root;
            this.layoutControl2.Size = new System.Drawing.Size(840, 401);
            this.layoutControl2.TabIndex = 8;
            this.layoutControl2.Text = "layoutControl2";
            // 
            // formLayKomentarzeZlecenia
            // 
            this.formLayKomentarzeZlecenia.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.formLayKomentarzeZlecenia.LayName = "ListaKomentarzyView.gridViewKomentarzeZlecenia";
            this.formLayKomentarzeZlecenia.Layout1 = null;
            this.formLayKomentarzeZlecenia.Location = new System.Drawing.Point(12, 367);
            this.formLayKomentarzeZlecenia.Name = "formLayKomentarzeZlecenia";
            this.formLayKomentarzeZlecenia.SaveDetailViews = true;
            this.formLayKomentarzeZlecenia.Size = new System.Drawing.Size(269, 22);
            this.formLayKomentarzeZlecenia.TabIndex = 8;
            this.formLayKomentarzeZlecenia.Tree = null;
            this.formLayKomentarzeZlecenia.View = this.gridViewKomentarze;
            this.formLayKomentarzeZlecenia.wybranaKolumnaTree = null;
            // 
            // gridViewKomentarze
            // 
            this.gridViewKomentarze.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDataKomentarza,
            this.colKomentarz,
            this.colUzytkownik,
            this.colAktywnyKomentarz,
            this.colTyp});
            this.gridViewKomentarze.GridControl = this.gridControlKomentarze;
            this.gridViewKomentarze.Name = "gridViewKomentarze";
            this.gridViewKomentarze.OptionsCustomization.AllowMergedGrouping = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewKomentarze.OptionsView.ShowAutoFilterRow = true;
            // 
            // colDataKomentarza
            // 
            this.colDataKomentarza.FieldName = "DataKomentarza";
            this.colDataKomentarza.Name = "colDataKomentarza";
            this.colDataKomentarza.OptionsColumn.AllowEdit = false;
            this.colDataKomentarza.OptionsColumn.ReadOnly = true;
            this.colDataKomentarza.Visible = true;
            this.colDataKomentarza.VisibleIndex = 0;
            // 
            // colKomentarz
            // 
            this.colKomentarz.AppearanceCell.Options.UseTextOptions = true;
            this.colKomentarz.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.colKomentarz.ColumnEdit = this.repositoryItemMemoEdit1;
            this.colKomentarz.FieldName = "Komentarz";
            this.colKomentarz.Name = "colKomentarz";
            this.colKomentarz.OptionsColumn.AllowEdit = false;
            this.colKomentarz.OptionsColumn.ReadOnly = true;
            this.colKomentarz.Visible = true;
            this.colKomentarz.VisibleIndex = 1;
            // 
            // repositoryItemMemoExEdit1
            // 
            this.repositoryItemMemoExEdit1.AutoHeight = false;
            this.repositoryItemMemoExEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemMemoExEdit1.Name = "repositoryItemMemoExEdit1";
            // 
            // colUzytkownik
            // 
            this.colUzytkownik.FieldName = "Uzytkownik";
            this.colUzytkownik.Name = "colUzytkownik";
            this.colUzytkownik.OptionsColumn.AllowEdit = false;
            this.colUzytkownik.OptionsColumn.ReadOnly = true;
            this.colUzytkownik.Visible = true;
            this.colUzytkownik.VisibleIndex = 2;
            // 
            // colAktywnyKomentarz
            // 
            this.colAktywnyKomentarz.FieldName = "AktywnyKomentarz";
            this.colAktywnyKomentarz.Name = "colAktywnyKomentarz";
            this.colAktywnyKomentarz.OptionsColumn.AllowEdit = false;
            this.colAktywnyKomentarz.OptionsColumn.ReadOnly = true;
            this.colAktywnyKomentarz.Visible = true;
            this.colAktywnyKomentarz.VisibleIndex = 3;
            // 
            // colTyp
            // 
            this.colTyp.FieldName = "Typ";
            this.colTyp.Name = "colTyp";
            this.colTyp.OptionsColumn.AllowEdit = false;
            this.colTyp.OptionsColumn.ReadOnly = true;
            this.colTyp.Visible = true;
            this.colTyp.VisibleIndex = 4;
            // 
            // gridControlKomentarze
            // 
            this.gridControlKomentarze.DataSource = this.xpCollectionKomentarze;
            this.gridControlKomentarze.Location = new System.Drawing.Point(12, 12);
            this.gridControlKomentarze.MainView = this.gridViewKomentarze;
            this.gridControlKomentarze.Name = "gridControlKomentarze";
            this.gridControlKomentarze.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoExEdit1,
            this.repositoryItemMemoEdit1});
            this.gridControlKomentarze.Size = new System.Drawing.Size(816, 351);
            this.gridControlKomentarze.TabIndex = 4;
            this.gridControlKomentarze.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewKomentarze});
            // 
            // xpCollectionKomentarze
            // 
            this.xpCollectionKomentarze.DisplayableProperties = "This;Oid;Zablokowany;DataKomentarza;Komentarz;RodzajKomentowanegoObiektu!;RodzajKomentowanegoObiektu!Key;RodzajKomentowanegoObiektu;Uzytkownik;IdObiektu;AktywnyKomentarz;Typ";
            this.xpCollectionKomentarze.LoadingEnabled = false;
            this.xpCollectionKomentarze.ObjectType = typeof(Alrizo.Baza.Tabele.KomentarzObiektu);
            this.xpCollectionKomentarze.ResolveSession += new DevExpress.Xpo.ResolveSessionEventHandler(this.xpCollectionKomentarze_ResolveSession);
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            // 
            // buttonDodajKomentarz
            // 
            this.buttonDodajKomentarz.Location = new System.Drawing.Point(558, 367);
            this.buttonDodajKomentarz.Name = "buttonDodajKomentarz";
            this.buttonDodajKomentarz.Size = new System.Drawing.Size(270, 22);
            this.buttonDodajKomentarz.StyleController = this.layoutControl2;
            this.buttonDodajKomentarz.TabIndex = 6;
            this.buttonDodajKomentarz.Text = "Dodaj";
            this.buttonDodajKomentarz.Click += new System.EventHandler(this.buttonDodajKomentarz_Click);
            // 
            // simpleButtonPopraw
            // 
            this.simpleButtonPopraw.Location = new System.Drawing.Point(285, 367);
            this.simpleButtonPopraw.Name = "simpleButtonPopraw";
            this.simpleButtonPopraw.Size = new System.Drawing.Size(269, 22);
            this.simpleButtonPopraw.StyleController = this.layoutControl2;
            this.simpleButtonPopraw.TabIndex = 7;
            this.simpleButtonPopraw.Text = "Popraw";
            this.simpleButtonPopraw.Click += new System.EventHandler(this.simpleButtonPopraw_Click);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemKomentarzeZlecenia,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem7});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(840, 401);
            this.Root.TextVisible = false;
            // 
            // layoutControlItemKomentarzeZlecenia
            // 
            this.layoutControlItemKomentarzeZlecenia.Control = this.gridControlKomentarze;
            this.layoutControlItemKomentarzeZlecenia.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemKomentarzeZlecenia.Name = "layoutControlItemKomentarzeZlecenia";
            this.layoutControlItemKomentarzeZlecenia.Size = new System.Drawing.Size(820, 355);
            this.layoutControlItemKomentarzeZlecenia.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemKomentarzeZlecenia.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.simpleButtonPopraw;
            this.layoutControlItem3.Location = new System.Drawing.Point(273, 355);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(273, 26);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.buttonDodajKomentarz;
            this.layoutControlItem4.Location = new System.Drawing.Point(546, 355);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(274, 26);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.formLayKomentarzeZlecenia;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 355);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(273, 26);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // xtraTabPageWszystkieKomentarze
            // 
            this.xtraTabPageWszystkieKomentarze.Controls.Add(this.layoutControl3);
            this.xtraTabPageWszystkieKomentarze.Name = "xtraTabPageWszystkieKomentarze";
            this.xtraTabPageWszystkieKomentarze.Size = new System.Drawing.Size(840, 401);
            this.xtraTabPageWszystkieKomentarze.Text = "Wszystkie komentarze";
            // 
            // layoutControl3
            // 
            this.layoutControl3.Controls.Add(this.formLayWszystkieKomentarze);
            this.layoutControl3.Controls.Add(this.simpleButtonReload);
            this.layoutControl3.Controls.Add(this.dateEditDo);
            this.layoutControl3.Controls.Add(this.dateEditOd);
            this.layoutControl3.Controls.Add(this.gridControlWszystkieKomentarze);
            this.layoutControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl3.Location = new System.Drawing.Point(0, 0);
            this.layoutControl3.Name = "layoutControl3";
            this.layoutControl3.Root = this.layoutControlGroupWszysktkieKomentarze;
            this.layoutControl3.Size = new System.Drawing.Size(840, 401);
            this.layoutControl3.TabIndex = 1;
            this.layoutControl3.Text = "layoutControl3";
            // 
            // formLayWszystkieKomentarze
            // 
            this.formLayWszystkieKomentarze.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.formLayWszystkieKomentarze.LayName = "ListaKomentarzyView.gridViewWszystkieKomentarze";
            this.formLayWszystkieKomentarze.Layout1 = null;
            this.formLayWszystkieKomentarze.Location = new System.Drawing.Point(12, 369);
            this.formLayWszystkieKomentarze.Name = "formLayWszystkieKomentarze";
            this.formLayWszystkieKomentarze.SaveDetailViews = true;
            this.formLayWszystkieKomentarze.Size = new System.Drawing.Size(816, 20);
            this.formLayWszystkieKomentarze.TabIndex = 8;
            this.formLayWszystkieKomentarze.Tree = null;
            this.formLayWszystkieKomentarze.View = this.gridViewWszystkieKomentarze;
            this.formLayWszystkieKomentarze.wybranaKolumnaTree = null;
            // 
            // gridViewWszystkieKomentarze
            // 
            this.gridViewWszystkieKomentarze.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnDataKomentarza,
            this.gridColumnRodzajKomentowanegoObiektu,
            this.gridColumnKomentarz,
            this.gridColumnUzytkownik,
            this.gridColumnNumerZlecenia,
            this.gridColumnNumerZamowienia,
            this.gridColumnNazwaProduktu,
            this.gridColumnSymbolProduktu,
            this.gridColumnCzyAktywny,
            this.gridColumnTypKomentarza});
            this.gridViewWszystkieKomentarze.GridControl = this.gridControlWszystkieKomentarze;
            this.gridViewWszystkieKomentarze.Name = "gridViewWszystkieKomentarze";
            this.gridViewWszystkieKomentarze.OptionsCustomization.AllowMergedGrouping = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewWszystkieKomentarze.OptionsView.ShowAutoFilterRow = true;
            this.gridViewWszystkieKomentarze.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridViewWszystkieKomentarze_CustomUnboundColumnData);
            // 
            // gridColumnDataKomentarza
            // 
            this.gridColumnDataKomentarza.Caption = "Data";
            this.gridColumnDataKomentarza.FieldName = "DataKomentarza";
            this.gridColumnDataKomentarza.Name = "gridColumnDataKomentarza";
            this.gridColumnDataKomentarza.OptionsColumn.AllowEdit = false;
            this.gridColumnDataKomentarza.OptionsColumn.ReadOnly = true;
            this.gridColumnDataKomentarza.Visible = true;
            this.gridColumnDataKomentarza.VisibleIndex = 0;
            // 
            // gridColumnRodzajKomentowanegoObiektu
            // 
            this.gridColumnRodzajKomentowanegoObiektu.Caption = "Rodzaj obiektu";
            this.gridColumnRodzajKomentowanegoObiektu.FieldName = "gridColumnRodzajKomentowanegoObiektu";
            this.gridColumnRodzajKomentowanegoObiektu.Name = "gridColumnRodzajKomentowanegoObiektu";
            this.gridColumnRodzajKomentowanegoObiektu.OptionsColumn.AllowEdit = false;
            this.gridColumnRodzajKomentowanegoObiektu.OptionsColumn.ReadOnly = true;
            this.gridColumnRodzajKomentowanegoObiektu.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridColumnRodzajKomentowanegoObiektu.Visible = true;
            this.gridColumnRodzajKomentowanegoObiektu.VisibleIndex = 1;
            // 
            // gridColumnKomentarz
            // 
            this.gridColumnKomentarz.Caption = "Komentarz";
            this.gridColumnKomentarz.FieldName = "Komentarz";
            this.gridColumnKomentarz.Name = "gridColumnKomentarz";
            this.gridColumnKomentarz.OptionsColumn.AllowEdit = false;
            this.gridColumnKomentarz.OptionsColumn.ReadOnly = true;
            this.gridColumnKomentarz.Visible = true;
            this.gridColumnKomentarz.VisibleIndex = 2;
            // 
            // gridColumnUzytkownik
            // 
            this.gridColumnUzytkownik.Caption = "Autor";
            this.gridColumnUzytkownik.FieldName = "Uzytkownik";
            this.gridColumnUzytkownik.Name = "gridColumnUzytkownik";
            this.gridColumnUzytkownik.OptionsColumn.AllowEdit = false;
            this.gridColumnUzytkownik.OptionsColumn.ReadOnly = true;
            this.gridColumnUzytkownik.Visible = true;
            this.gridColumnUzytkownik.VisibleIndex = 3;
            // 
            // gridColumnNumerZlecenia
            // 
            this.gridColumnNumerZlecenia.Caption = "Numer Zlecenia";
            this.gridColumnNumerZlecenia.FieldName = "gridColumnNumerZlecenia";
            this.gridColumnNumerZlecenia.Name = "gridColumnNumerZlecenia";
            this.gridColumnNumerZlecenia.OptionsColumn.AllowEdit = false;
            this.gridColumnNumerZlecenia.OptionsColumn.ReadOnly = true;
            this.gridColumnNumerZlecenia.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridColumnNumerZlecenia.Visible = true;
            this.gridColumnNumerZlecenia.VisibleIndex = 4;
            // 
            // gridColumnNumerZamowienia
            // 
            this.gridColumnNumerZamowienia.Caption = "Numer Zamowienia";
            this.gridColumnNumerZamowienia.FieldName = "gridColumnNumerZamowienia";
            this.gridColumnNumerZamowienia.Name = "gridColumnNumerZamowienia";
            this.gridColumnNumerZamowienia.OptionsColumn.AllowEdit = false;
            this.gridColumnNumerZamowienia.OptionsColumn.ReadOnly = true;
            this.gridColumnNumerZamowienia.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridColumnNumerZamowienia.Visible = true;
            this.gridColumnNumerZamowienia.VisibleIndex = 5;
            // 
            // gridColumnNazwaProduktu
            // 
            this.gridColumnNazwaProduktu.Caption = "Nazwa Produktu";
            this.gridColumnNazwaProduktu.FieldName = "gridColumnNazwaProduktu";
            this.gridColumnNazwaProduktu.Name = "gridColumnNazwaProduktu";
            this.gridColumnNazwaProduktu.OptionsColumn.AllowEdit = false;
            this.gridColumnNazwaProduktu.OptionsColumn.ReadOnly = true;
            this.gridColumnNazwaProduktu.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridColumnNazwaProduktu.Visible = true;
            this.gridColumnNazwaProduktu.VisibleIndex = 6;
            // 
            // gridColumnSymbolProduktu
            // 
            this.gridColumnSymbolProduktu.Caption = "Symbol produktu";
            this.gridColumnSymbolProduktu.FieldName = "gridColumnSymbolProduktu";
            this.gridColumnSymbolProduktu.Name = "gridColumnSymbolProduktu";
            this.gridColumnSymbolProduktu.OptionsColumn.AllowEdit = false;
            this.gridColumnSymbolProduktu.OptionsColumn.ReadOnly = true;
            this.gridColumnSymbolProduktu.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridColumnSymbolProduktu.Visible = true;
            this.gridColumnSymbolProduktu.VisibleIndex = 7;
            // 
            // gridColumnCzyAktywny
            // 
            this.gridColumnCzyAktywny.Caption = "Czy aktywny";
            this.gridColumnCzyAktywny.FieldName = "AktywnyKomentarz";
            this.gridColumnCzyAktywny.Name = "gridColumnCzyAktywny";
            this.gridColumnCzyAktywny.OptionsColumn.AllowEdit = false;
            this.gridColumnCzyAktywny.OptionsColumn.ReadOnly = true;
            this.gridColumnCzyAktywny.Visible = true;
            this.gridColumnCzyAktywny.VisibleIndex = 8;
            // 
            // gridColumnTypKomentarza
            // 
            this.gridColumnTypKomentarza.Caption = "Typ komentarza";
            this.gridColumnTypKomentarza.FieldName = "Typ";
            this.gridColumnTypKomentarza.Name = "gridColumnTypKomentarza";
            this.gridColumnTypKomentarza.Visible = true;
            this.gridColumnTypKomentarza.VisibleIndex = 9;
            // 
            // gridControlWszystkieKomentarze
            // 
            this.gridControlWszystkieKomentarze.Location = new System.Drawing.Point(12, 38);
            this.gridControlWszystkieKomentarze.MainView = this.gridViewWszystkieKomentarze;
            this.gridControlWszystkieKomentarze.Name = "gridControlWszystkieKomentarze";
            this.gridControlWszystkieKomentarze.Size = new System.Drawing.Size(816, 327);
            this.gridControlWszystkieKomentarze.TabIndex = 4;
            this.gridControlWszystkieKomentarze.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewWszystkieKomentarze});
            // 
            // simpleButtonReload
            // 
            this.simpleButtonReload.Location = new System.Drawing.Point(558, 12);
            this.simpleButtonReload.Name = "simpleButtonReload";
            this.simpleButtonReload.Size = new System.Drawing.Size(270, 22);
            this.simpleButtonReload.StyleController = this.layoutControl3;
            this.simpleButtonReload.TabIndex = 7;
            this.simpleButtonReload.Text = "Przeładuj";
            this.simpleButtonReload.Click += new System.EventHandler(this.simpleButtonReload_Click);
            // 
            // dateEditDo
            // 
            this.dateEditDo.EditValue = null;
            this.dateEditDo.Location = new System.Drawing.Point(302, 12);
            this.dateEditDo.Name = "dateEditDo";
            this.dateEditDo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditDo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditDo.Size = new System.Drawing.Size(252, 20);
            this.dateEditDo.StyleController = this.layoutControl3;
            this.dateEditDo.TabIndex = 6;
            // 
            // dateEditOd
            // 
            this.dateEditOd.EditValue = null;
            this.dateEditOd.Location = new System.Drawing.Point(29, 12);
            this.dateEditOd.Name = "dateEditOd";
            this.dateEditOd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditOd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditOd.Size = new System.Drawing.Size(252, 20);
            this.dateEditOd.StyleController = this.layoutControl3;
            this.dateEditOd.TabIndex = 5;
            // 
            // layoutControlGroupWszysktkieKomentarze
            // 
            this.layoutControlGroupWszysktkieKomentarze.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupWszysktkieKomentarze.GroupBordersVisible = false;
            this.layoutControlGroupWszysktkieKomentarze.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemWszystkieKomentarze,
            this.layoutControlItemOd,
            this.layoutControlItemDo,
            this.layoutControlItem6,
            this.layoutControlItem2});
            this.layoutControlGroupWszysktkieKomentarze.Name = "layoutControlGroupWszysktkieKomentarze";
            this.layoutControlGroupWszysktkieKomentarze.Size = new System.Drawing.Size(840, 401);
            this.layoutControlGroupWszysktkieKomentarze.TextVisible = false;
            // 
            // layoutControlItemWszystkieKomentarze
            // 
            this.layoutControlItemWszystkieKomentarze.Control = this.gridControlWszystkieKomentarze;
            this.layoutControlItemWszystkieKomentarze.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItemWszystkieKomentarze.Name = "layoutControlItemWszystkieKomentarze";
            this.layoutControlItemWszystkieKomentarze.Size = new System.Drawing.Size(820, 331);
            this.layoutControlItemWszystkieKomentarze.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemWszystkieKomentarze.TextVisible = false;
            // 
            // layoutControlItemOd
            // 
            this.layoutControlItemOd.Control = this.dateEditOd;
            this.layoutControlItemOd.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemOd.Name = "layoutControlItemOd";
            this.layoutControlItemOd.Size = new System.Drawing.Size(273, 26);
            this.layoutControlItemOd.Text = "Od";
            this.layoutControlItemOd.TextSize = new System.Drawing.Size(14, 13);
            // 
            // layoutControlItemDo
            // 
            this.layoutControlItemDo.Control = this.dateEditDo;
            this.layoutControlItemDo.Location = new System.Drawing.Point(273, 0);
            this.layoutControlItemDo.Name = "layoutControlItemDo";
            this.layoutControlItemDo.Size = new System.Drawing.Size(273, 26);
            this.layoutControlItemDo.Text = "Do";
            this.layoutControlItemDo.TextSize = new System.Drawing.Size(14, 13);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.simpleButtonReload;
            this.layoutControlItem6.Location = new System.Drawing.Point(546, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(274, 26);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.formLayWszystkieKomentarze;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 357);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(820, 24);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // buttonWyjdz
            // 
            this.buttonWyjdz.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonWyjdz.Location = new System.Drawing.Point(12, 442);
            this.buttonWyjdz.Name = "buttonWyjdz";
            this.buttonWyjdz.Size = new System.Drawing.Size(842, 22);
            this.buttonWyjdz.StyleController = this.layoutControl1;
            this.buttonWyjdz.TabIndex = 5;
            this.buttonWyjdz.Text = "Wyjdź";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItemKomentarzeDoZlecenia});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(866, 476);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.buttonWyjdz;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 430);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(846, 26);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItemKomentarzeDoZlecenia
            // 
            this.layoutControlItemKomentarzeDoZlecenia.Control = this.xtraTabControlKomentarze;
            this.layoutControlItemKomentarzeDoZlecenia.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemKomentarzeDoZlecenia.Name = "layoutControlItemKomentarzeDoZlecenia";
            this.layoutControlItemKomentarzeDoZlecenia.Size = new System.Drawing.Size(846, 430);
            this.layoutControlItemKomentarzeDoZlecenia.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemKomentarzeDoZlecenia.TextVisible = false;
            // 
            // ListaKomentarzyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(866, 476);
            this.Controls.Add(this.layoutControl1);
            this.Name = "ListaKomentarzyView";
            this.Text = "Lista komentarzy :";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlKomentarze)).EndInit();
            this.xtraTabControlKomentarze.ResumeLayout(false);
            this.xtraTabPageKomentarzeDoZlecenia.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewKomentarze)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlKomentarze)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpCollectionKomentarze)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKomentarzeZlecenia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            this.xtraTabPageWszystkieKomentarze.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).EndInit();
            this.layoutControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewWszystkieKomentarze)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlWszystkieKomentarze)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditDo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditDo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditOd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditOd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupWszysktkieKomentarze)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWszystkieKomentarze)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKomentarzeDoZlecenia)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
