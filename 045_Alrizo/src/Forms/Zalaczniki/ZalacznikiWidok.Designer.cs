namespace Alrizo.GUI.Forms.Zalaczniki
{
    partial class ZalacznikiWidok
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zwolnione; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy systemu Windows

        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gvHistoriaZalacznika = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colOperator = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAkcja = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colData = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOpis = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcZalaczniki = new DevExpress.XtraGrid.GridControl();
            this.zalacznikBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gvZalaczniki = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcNazwa = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDataUtworzenia = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnKategoria = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.dropDownBtnDodaj = new DevExpress.XtraEditors.DropDownButton();
            this.sbPopraw = new DevExpress.XtraEditors.SimpleButton();
            this.formLay = new Alrizo.Baza.Controls.FormLay();
            this.sbUsun = new DevExpress.XtraEditors.SimpleButton();
            this.sbWyswietl = new DevExpress.XtraEditors.SimpleButton();
            this.sbZamknij = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciGridZalaczniki = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciUsun = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciWyswietl = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.gvHistoriaZalacznika)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcZalaczniki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zalacznikBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvZalaczniki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGridZalaczniki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUsun)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciWyswietl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            this.SuspendLayout();
            // 
            // gvHistoriaZalacznika
            // 
            this.gvHistoriaZalacznika.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colOperator,
            this.colAkcja,
            this.colData,
            this.colOpis});
            this.gvHistoriaZalacznika.GridControl = this.gcZalaczniki;
            this.gvHistoriaZalacznika.Name = "gvHistoriaZalacznika";
            this.gvHistoriaZalacznika.OptionsBehavior.Editable = false;
            this.gvHistoriaZalacznika.OptionsBehavior.ReadOnly = true;
            this.gvHistoriaZalacznika.OptionsDetail.EnableMasterViewMode = false;
            // 
            // colOperator
            // 
            this.colOperator.Caption = "Operator";
            this.colOperator.FieldName = "Operator";
            this.colOperator.Name = "colOperator";
            this.colOperator.OptionsColumn.AllowEdit = false;
            this.colOperator.OptionsColumn.ReadOnly = true;
            this.colOperator.Visible = true;
            this.colOperator.VisibleIndex = 0;
            this.colOperator.Width = 224;
            // 
            // colAkcja
            // 
            this.colAkcja.Caption = "Akcja";
            this.colAkcja.FieldName = "Akcja";
            this.colAkcja.Name = "colAkcja";
            this.colAkcja.OptionsColumn.AllowEdit = false;
            this.colAkcja.OptionsColumn.ReadOnly = true;
            this.colAkcja.Visible = true;
            this.colAkcja.VisibleIndex = 1;
            this.colAkcja.Width = 124;
            // 
            // colData
            // 
            this.colData.Caption = "Data Wpisu";
            this.colData.DisplayFormat.FormatString = "G";
            this.colData.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colData.FieldName = "DataWpisu";
            this.colData.Name = "colData";
            this.colData.OptionsColumn.AllowEdit = false;
            this.colData.OptionsColumn.ReadOnly = true;
            this.colData.Visible = true;
            this.colData.VisibleIndex = 2;
            this.colData.Width = 194;
            // 
            // colOpis
            // 
            this.colOpis.Caption = "Opis";
            this.colOpis.FieldName = "Opis";
            this.colOpis.Name = "colOpis";
            this.colOpis.OptionsColumn.AllowEdit = false;
            this.colOpis.OptionsColumn.ReadOnly = true;
            this.colOpis.Visible = true;
            this.colOpis.VisibleIndex = 3;
            this.colOpis.Width = 650;
            // 
            // gcZalaczniki
            // 
            this.gcZalaczniki.DataSource = this.zalacznikBindingSource;
            // 
            // 
            // 
            gridLevelNode1.LevelTemplate = this.gvHistoriaZalacznika;
            gridLevelNode1.RelationName = "HistoriaZalacznika";
            this.gcZalaczniki.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcZalaczniki.Location = new System.Drawing.Point(12, 12);
            this.gcZalaczniki.MainView = this.gvZalaczniki;
            this.gcZalaczniki.Name = "gcZalaczniki";
            this.gcZalaczniki.Size = new System.Drawing.Size(853, 506);
            this.gcZalaczniki.TabIndex = 0;
            this.gcZalaczniki.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvZalaczniki,
            this.gvHistoriaZalacznika});
            // 
            // zalacznikBindingSource
            // 
            this.zalacznikBindingSource.DataSource = typeof(Alrizo.Baza.Tabele.Zalacznik);
            // 
            // gvZalaczniki
            // 
            this.gvZalaczniki.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcNazwa,
            this.gcDataUtworzenia,
            this.gridColumnKategoria});
            this.gvZalaczniki.GridControl = this.gcZalaczniki;
            this.gvZalaczniki.Name = "gvZalaczniki";
            this.gvZalaczniki.OptionsBehavior.Editable = false;
            this.gvZalaczniki.MasterRowExpanded += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.gvZalaczniki_MasterRowExpanded);
            this.gvZalaczniki.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gvZalaczniki_PopupMenuShowing);
            // 
            // gcNazwa
            // 
            this.gcNazwa.Caption = "Nazwa";
            this.gcNazwa.FieldName = "Nazwa";
            this.gcNazwa.Name = "gcNazwa";
            this.gcNazwa.OptionsColumn.AllowEdit = false;
            this.gcNazwa.OptionsColumn.ReadOnly = true;
            this.gcNazwa.Visible = true;
            this.gcNazwa.VisibleIndex = 0;
            // 
            // gcDataUtworzenia
            // 
            this.gcDataUtworzenia.Caption = "Data utworzenia";
            this.gcDataUtworzenia.FieldName = "DataUtworzenia";
            this.gcDataUtworzenia.Name = "gcDataUtworzenia";
            this.gcDataUtworzenia.OptionsColumn.AllowEdit = false;
            this.gcDataUtworzenia.OptionsColumn.ReadOnly = true;
            this.gcDataUtworzenia.Visible = true;
            this.gcDataUtworzenia.VisibleIndex = 1;
            // 
            // gridColumnKategoria
            // 
            this.gridColumnKategoria.Caption = "Kategoria";
            this.gridColumnKategoria.FieldName = "Kategoria";
            this.gridColumnKategoria.Name = "gridColumnKategoria";
            this.gridColumnKategoria.OptionsColumn.AllowEdit = false;
            this.gridColumnKategoria.OptionsColumn.ReadOnly = true;
            this.gridColumnKategoria.Visible = true;
            this.gridColumnKategoria.VisibleIndex = 2;
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.dropDownBtnDodaj);
            this.layoutControl.Controls.Add(this.sbPopraw);
            this.layoutControl.Controls.Add(this.formLay);
            this.layoutControl.Controls.Add(this.sbUsun);
            this.layoutControl.Controls.Add(this.sbWyswietl);
            this.layoutControl.Controls.Add(this.sbZamknij);
            this.layoutControl.Controls.Add(this.gcZalaczniki);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(958, 378, 681, 350);
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(877, 567);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl1";
            // 
            // dropDownBtnDodaj
            // 
            this.dropDownBtnDodaj.Location = new System.Drawing.Point(12, 522);
            this.dropDownBtnDodaj.Name = "dropDownBtnDodaj";
            this.dropDownBtnDodaj.Size = new System.Drawing.Size(109, 33);
            this.dropDownBtnDodaj.StyleController = this.layoutControl;
            this.dropDownBtnDodaj.TabIndex = 2;
            this.dropDownBtnDodaj.Text = "Dodaj";
            this.dropDownBtnDodaj.Click += new System.EventHandler(this.dropDownBtnDodaj_Click);
            // 
            // sbPopraw
            // 
            this.sbPopraw.Location = new System.Drawing.Point(125, 522);
            this.sbPopraw.Name = "sbPopraw";
            this.sbPopraw.Size = new System.Drawing.Size(51, 33);
            this.sbPopraw.StyleController = this.layoutControl;
            this.sbPopraw.TabIndex = 3;
            this.sbPopraw.Text = "&Popraw";
            this.sbPopraw.Click += new System.EventHandler(this.sbPopraw_Click);
            // 
            // formLay
            // 
            this.formLay.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.formLay.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.formLay.LayName = "zalacznikiWidok";
            this.formLay.Layout1 = null;
            this.formLay.Location = new System.Drawing.Point(600, 522);
            this.formLay.Margin = new System.Windows.Forms.Padding(4);
            this.formLay.Name = "formLay";
            this.formLay.SaveDetailViews = true;
            this.formLay.Size = new System.Drawing.Size(144, 33);
            this.formLay.TabIndex = 6;
            this.formLay.Tree = null;
            this.formLay.View = this.gvZalaczniki;
            this.formLay.wybranaKolumnaTree = null;
            // 
            // sbUsun
            // 
            this.sbUsun.Location = new System.Drawing.Point(180, 522);
            this.sbUsun.Name = "sbUsun";
            this.sbUsun.Size = new System.Drawing.Size(87, 33);
            this.sbUsun.StyleController = this.layoutControl;
            this.sbUsun.TabIndex = 4;
            this.sbUsun.Text = "&Usuń";
            this.sbUsun.Click += new System.EventHandler(this.sbUsun_Click);
            // 
            // sbWyswietl
            // 
            this.sbWyswietl.Location = new System.Drawing.Point(271, 522);
            this.sbWyswietl.Name = "sbWyswietl";
            this.sbWyswietl.Size = new System.Drawing.Size(87, 33);
            this.sbWyswietl.StyleController = this.layoutControl;
            this.sbWyswietl.TabIndex = 5;
            this.sbWyswietl.Text = "&Wyświetl";
            this.sbWyswietl.Click += new System.EventHandler(this.sbWyswietl_Click);
            // 
            // sbZamknij
            // 
            this.sbZamknij.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.sbZamknij.Location = new System.Drawing.Point(748, 522);
            this.sbZamknij.Name = "sbZamknij";
            this.sbZamknij.Size = new System.Drawing.Size(117, 33);
            this.sbZamknij.StyleController = this.layoutControl;
            this.sbZamknij.TabIndex = 7;
            this.sbZamknij.Text = "Zamknij";
            this.sbZamknij.Click += new System.EventHandler(this.sbZamknij_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciGridZalaczniki,
            this.layoutControlItem3,
            this.emptySpaceItem1,
            this.lciUsun,
            this.lciWyswietl,
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem4});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(877, 567);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lciGridZalaczniki
            // 
            this.lciGridZalaczniki.Control = this.gcZalaczniki;
            this.lciGridZalaczniki.CustomizationFormText = "lciGridZalaczniki";
            this.lciGridZalaczniki.Location = new System.Drawing.Point(0, 0);
            this.lciGridZalaczniki.MinSize = new System.Drawing.Size(111, 31);
            this.lciGridZalaczniki.Name = "lciGridZalaczniki";
            this.lciGridZalaczniki.Size = new System.Drawing.Size(857, 510);
            this.lciGridZalaczniki.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciGridZalaczniki.TextSize = new System.Drawing.Size(0, 0);
            this.lciGridZalaczniki.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.sbZamknij;
            this.layoutControlItem3.CustomizationFormText = "lcBtnZamknij";
            this.layoutControlItem3.Location = new System.Drawing.Point(736, 510);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(121, 37);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(121, 37);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(121, 37);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.Text = "lcBtnZamknij";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(350, 510);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(238, 37);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciUsun
            // 
            this.lciUsun.Control = this.sbUsun;
            this.lciUsun.CustomizationFormText = "lciUsun";
            this.lciUsun.Location = new System.Drawing.Point(168, 510);
            this.lciUsun.MaxSize = new System.Drawing.Size(91, 37);
            this.lciUsun.MinSize = new System.Drawing.Size(91, 37);
            this.lciUsun.Name = "lciUsun";
            this.lciUsun.Size = new System.Drawing.Size(91, 37);
            this.lciUsun.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciUsun.TextSize = new System.Drawing.Size(0, 0);
            this.lciUsun.TextVisible = false;
            // 
            // lciWyswietl
            // 
            this.lciWyswietl.Control = this.sbWyswietl;
            this.lciWyswietl.CustomizationFormText = "lciWyswietl";
            this.lciWyswietl.Location = new System.Drawing.Point(259, 510);
            this.lciWyswietl.MaxSize = new System.Drawing.Size(91, 37);
            this.lciWyswietl.MinSize = new System.Drawing.Size(91, 37);
            this.lciWyswietl.Name = "lciWyswietl";
            this.lciWyswietl.Size = new System.Drawing.Size(91, 37);
            this.lciWyswietl.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciWyswietl.TextSize = new System.Drawing.Size(0, 0);
            this.lciWyswietl.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.formLay;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(588, 510);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(148, 37);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(148, 37);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(148, 37);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.sbPopraw;
            this.layoutControlItem2.Location = new System.Drawing.Point(113, 510);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(54, 26);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(55, 37);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.dropDownBtnDodaj;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 510);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(54, 26);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(113, 37);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // openFileDialog
            // 
            this.openFileDialog.Title = "Wskaż plik do dodania";
            // 
            // ZalacznikiWidok
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(877, 567);
            this.Controls.Add(this.layoutControl);
            this.Name = "ZalacznikiWidok";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Zalaczniki";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ZalacznikiWidok_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.gvHistoriaZalacznika)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcZalaczniki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zalacznikBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvZalaczniki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGridZalaczniki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUsun)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciWyswietl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraEditors.SimpleButton sbUsun;
        private DevExpress.XtraEditors.SimpleButton sbWyswietl;
        private DevExpress.XtraEditors.SimpleButton sbZamknij;
        private DevExpress.XtraGrid.GridControl gcZalaczniki;
        private DevExpress.XtraGrid.Views.Grid.GridView gvZalaczniki;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem lciGridZalaczniki;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem lciWyswietl;
        private DevExpress.XtraLayout.LayoutControlItem lciUsun;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private DevExpress.XtraGrid.Columns.GridColumn gcNazwa;
        private DevExpress.XtraGrid.Columns.GridColumn gcDataUtworzenia;
        private Alrizo.Baza.Controls.FormLay formLay;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnKategoria;
        private DevExpress.XtraEditors.SimpleButton sbPopraw;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.DropDownButton dropDownBtnDodaj;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private System.Windows.Forms.BindingSource zalacznikBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView gvHistoriaZalacznika;
        private DevExpress.XtraGrid.Columns.GridColumn colOperator;
        private DevExpress.XtraGrid.Columns.GridColumn colAkcja;
        private DevExpress.XtraGrid.Columns.GridColumn colData;
        private DevExpress.XtraGrid.Columns.GridColumn colOpis;

    }
}
