namespace Alrizo.GUI.Forms.Dokumenty
{
    partial class DodajDokumentView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridViewStany = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIdMagazynu = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemLookUpEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.dvMagazyny = new System.Data.DataView();
            this.dsMagazyn = new Alrizo.Baza.DsMagazyn();
            this.colStan = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRezerwacje = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControlSkladniki = new DevExpress.XtraGrid.GridControl();
            this.rozchodWewnetrznySurowcaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewSkladniki = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIloscDoRozchodu = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCalcEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
            this.colNazwaSurowca = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIloscZReceptury = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIloscRozchodowana = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIloscPozostala = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNumerZleceniaProdukcyjnego = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMagazynWejsciowy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colMagazynDocelowy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCalcEdit0 = new DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
            this.repositoryItemCalcEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
            this.repositoryItemCalcEdit6 = new DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.checkEditCzyAktualizowacStrukture = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditPokazywacPolprodukty = new DevExpress.XtraEditors.CheckEdit();
            this.buttonDodajPozycje = new DevExpress.XtraEditors.SimpleButton();
            this.checkEditZmieniacMagazynyDlaPrzesunietych = new DevExpress.XtraEditors.CheckEdit();
            this.buttonPrzepiszIlosciDlaWybranych = new DevExpress.XtraEditors.SimpleButton();
            this.buttonUstawDocelowyMagazyn = new DevExpress.XtraEditors.SimpleButton();
            this.buttonUstawWejsciowyMagazyn = new DevExpress.XtraEditors.SimpleButton();
            this.lookUpEditOdebral = new DevExpress.XtraEditors.LookUpEdit();
            this.dvPracownicy = new System.Data.DataView();
            this.formLay = new Alrizo.Baza.Controls.FormLay();
            this.lookUpEditMagazynWejsciowy = new DevExpress.XtraEditors.LookUpEdit();
            this.lookUpEditMagazynDocelowy = new DevExpress.XtraEditors.LookUpEdit();
            this.checkEditKontrolowacPrecyzje = new DevExpress.XtraEditors.CheckEdit();
            this.btnWydanie = new DevExpress.XtraEditors.SimpleButton();
            this.btnWyjdz = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemOdebral = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemZmienMagazynDlaPrzesunietych = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewStany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvMagazyny)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMagazyn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSkladniki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rozchodWewnetrznySurowcaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSkladniki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCalcEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCalcEdit0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCalcEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCalcEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCzyAktualizowacStrukture.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPokazywacPolprodukty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditZmieniacMagazynyDlaPrzesunietych.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditOdebral.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvPracownicy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynWejsciowy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynDocelowy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditKontrolowacPrecyzje.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOdebral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemZmienMagazynDlaPrzesunietych)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            this.SuspendLayout();
            // 
            // gridViewStany
            // 
            this.gridViewStany.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIdMagazynu,
            this.colStan,
            this.colRezerwacje});
            this.gridViewStany.DetailHeight = 619;
            this.gridViewStany.FixedLineWidth = 4;
            this.gridViewStany.GridControl = this.gridControlSkladniki;
            this.gridViewStany.Name = "gridViewStany";
            // 
            // colIdMagazynu
            // 
            this.colIdMagazynu.Caption = "Magazyn";
            this.colIdMagazynu.ColumnEdit = this.repositoryItemLookUpEdit2;
            this.colIdMagazynu.FieldName = "IdMagazynu";
            this.colIdMagazynu.MinWidth = 33;
            this.colIdMagazynu.Name = "colIdMagazynu";
            this.colIdMagazynu.OptionsColumn.AllowEdit = false;
            this.colIdMagazynu.OptionsColumn.ReadOnly = true;
            this.colIdMagazynu.Visible = true;
            this.colIdMagazynu.VisibleIndex = 0;
            this.colIdMagazynu.Width = 125;
            // 
            // repositoryItemLookUpEdit2
            // 
            this.repositoryItemLookUpEdit2.AutoHeight = false;
            this.repositoryItemLookUpEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEdit2.DataSource = this.dvMagazyny;
            this.repositoryItemLookUpEdit2.DisplayMember = "Nazwa";
            this.repositoryItemLookUpEdit2.Name = "repositoryItemLookUpEdit2";
            this.repositoryItemLookUpEdit2.NullText = "--brak--";
            this.repositoryItemLookUpEdit2.ValueMember = "ID";
            // 
            // dvMagazyny
            // 
            this.dvMagazyny.Table = this.dsMagazyn.Magazyny;
            // 
            // dsMagazyn
            // 
            this.dsMagazyn.DataSetName = "DatasetMagazyn";
            this.dsMagazyn.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsMagazyn.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // colStan
            // 
            this.colStan.FieldName = "Stan";
            this.colStan.MinWidth = 33;
            this.colStan.Name = "colStan";
            this.colStan.OptionsColumn.AllowEdit = false;
            this.colStan.OptionsColumn.ReadOnly = true;
            this.colStan.Visible = true;
            this.colStan.VisibleIndex = 1;
            this.colStan.Width = 125;
            // 
            // colRezerwacje
            // 
            this.colRezerwacje.FieldName = "Rezerwacje";
            this.colRezerwacje.MinWidth = 33;
            this.colRezerwacje.Name = "colRezerwacje";
            this.colRezerwacje.OptionsColumn.AllowEdit = false;
            this.colRezerwacje.OptionsColumn.ReadOnly = true;
            this.colRezerwacje.Visible = true;
            this.colRezerwacje.VisibleIndex = 2;
            this.colRezerwacje.Width = 125;
            // 
            // gridControlSkladniki
            // 
            this.gridControlSkladniki.DataSource = this.rozchodWewnetrznySurowcaBindingSource;
            this.gridControlSkladniki.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(8, 9, 8, 9);
            gridLevelNode1.LevelTemplate = this.gridViewStany;
            gridLevelNode1.RelationName = "Stany";
            this.gridControlSkladniki.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridControlSkladniki.Location = new System.Drawing.Point(12, 65);
            this.gridControlSkladniki.MainView = this.gridViewSkladniki;
            this.gridControlSkladniki.Margin = new System.Windows.Forms.Padding(5);
            this.gridControlSkladniki.Name = "gridControlSkladniki";
            this.gridControlSkladniki.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCalcEdit2,
            this.repositoryItemCalcEdit0,
            this.repositoryItemCalcEdit4,
            this.repositoryItemCalcEdit6,
            this.repositoryItemLookUpEdit1,
            this.repositoryItemLookUpEdit2});
            this.gridControlSkladniki.Size = new System.Drawing.Size(1428, 730);
            this.gridControlSkladniki.TabIndex = 4;
            this.gridControlSkladniki.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSkladniki,
            this.gridViewStany});
            // 
            // rozchodWewnetrznySurowcaBindingSource
            // 
            this.rozchodWewnetrznySurowcaBindingSource.DataSource = typeof(Alrizo.GUI.Modele.PozycjaDokumentuDTO);
            // 
            // gridViewSkladniki
            // 
            this.gridViewSkladniki.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIloscDoRozchodu,
            this.colNazwaSurowca,
            this.colIloscZReceptury,
            this.colIloscRozchodowana,
            this.colIloscPozostala,
            this.colNumerZleceniaProdukcyjnego,
            this.colMagazynWejsciowy,
            this.colMagazynDocelowy});
            this.gridViewSkladniki.DetailHeight = 619;
            this.gridViewSkladniki.FixedLineWidth = 4;
            this.gridViewSkladniki.GridControl = this.gridControlSkladniki;
            this.gridViewSkladniki.GroupCount = 1;
            this.gridViewSkladniki.Name = "gridViewSkladniki";
            this.gridViewSkladniki.OptionsSelection.MultiSelect = true;
            this.gridViewSkladniki.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colNumerZleceniaProdukcyjnego, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridViewSkladniki.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewSkladniki_CustomDrawCell);
            this.gridViewSkladniki.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridViewSkladniki_RowCellStyle);
            this.gridViewSkladniki.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridViewSkladniki_CustomRowCellEditForEditing);
            // 
            // colIloscDoRozchodu
            // 
            this.colIloscDoRozchodu.Caption = "Ilość do rozchodu";
            this.colIloscDoRozchodu.ColumnEdit = this.repositoryItemCalcEdit2;
            this.colIloscDoRozchodu.DisplayFormat.FormatString = "n4";
            this.colIloscDoRozchodu.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colIloscDoRozchodu.FieldName = "IloscDoRozchodu";
            this.colIloscDoRozchodu.MinWidth = 33;
            this.colIloscDoRozchodu.Name = "colIloscDoRozchodu";
            this.colIloscDoRozchodu.Visible = true;
            this.colIloscDoRozchodu.VisibleIndex = 6;
            this.colIloscDoRozchodu.Width = 125;
            // 
            // repositoryItemCalcEdit2
            // 
            this.repositoryItemCalcEdit2.AutoHeight = false;
            this.repositoryItemCalcEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemCalcEdit2.DisplayFormat.FormatString = "n2";
            this.repositoryItemCalcEdit2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemCalcEdit2.EditFormat.FormatString = "n2";
            this.repositoryItemCalcEdit2.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemCalcEdit2.Name = "repositoryItemCalcEdit2";
            this.repositoryItemCalcEdit2.Precision = 2;
            // 
            // colNazwaSurowca
            // 
            this.colNazwaSurowca.Caption = "Nazwa surowca";
            this.colNazwaSurowca.FieldName = "NazwaSurowca";
            this.colNazwaSurowca.MinWidth = 33;
            this.colNazwaSurowca.Name = "colNazwaSurowca";
            this.colNazwaSurowca.OptionsColumn.AllowEdit = false;
            this.colNazwaSurowca.OptionsColumn.ReadOnly = true;
            this.colNazwaSurowca.Visible = true;
            this.colNazwaSurowca.VisibleIndex = 0;
            this.colNazwaSurowca.Width = 125;
            // 
            // colIloscZReceptury
            // 
            this.colIloscZReceptury.Caption = "Ilość z receptury";
            this.colIloscZReceptury.DisplayFormat.FormatString = "n2";
            this.colIloscZReceptury.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colIloscZReceptury.FieldName = "IloscZReceptury";
            this.colIloscZReceptury.MinWidth = 33;
            this.colIloscZReceptury.Name = "colIloscZReceptury";
            this.colIloscZReceptury.OptionsColumn.AllowEdit = false;
            this.colIloscZReceptury.OptionsColumn.ReadOnly = true;
            this.colIloscZReceptury.Visible = true;
            this.colIloscZReceptury.VisibleIndex = 3;
            this.colIloscZReceptury.Width = 125;
            // 
            // colIloscRozchodowana
            // 
            this.colIloscRozchodowana.Caption = "Ilość rozchodowana";
            this.colIloscRozchodowana.ColumnEdit = this.repositoryItemCalcEdit2;
            this.colIloscRozchodowana.DisplayFormat.FormatString = "n2";
            this.colIloscRozchodowana.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colIloscRozchodowana.FieldName = "IloscRozchodowana";
            this.colIloscRozchodowana.MinWidth = 33;
            this.colIloscRozchodowana.Name = "colIloscRozchodowana";
            this.colIloscRozchodowana.OptionsColumn.AllowEdit = false;
            this.colIloscRozchodowana.OptionsColumn.ReadOnly = true;
            this.colIloscRozchodowana.Visible = true;
            this.colIloscRozchodowana.VisibleIndex = 4;
            this.colIloscRozchodowana.Width = 125;
            // 
            // colIloscPozostala
            // 
            this.colIloscPozostala.Caption = "Ilość pozostała";
            this.colIloscPozostala.DisplayFormat.FormatString = "n2";
            this.colIloscPozostala.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colIloscPozostala.FieldName = "IloscPozostala";
            this.colIloscPozostala.MinWidth = 33;
            this.colIloscPozostala.Name = "colIloscPozostala";
            this.colIloscPozostala.OptionsColumn.AllowEdit = false;
            this.colIloscPozostala.OptionsColumn.ReadOnly = true;
            this.colIloscPozostala.Visible = true;
            this.colIloscPozostala.VisibleIndex = 5;
            this.colIloscPozostala.Width = 125;
            // 
            // colNumerZleceniaProdukcyjnego
            // 
            this.colNumerZleceniaProdukcyjnego.Caption = "Numer zlecenia produkcyjnego";
            this.colNumerZleceniaProdukcyjnego.FieldName = "NumerZleceniaProdukcyjnego";
            this.colNumerZleceniaProdukcyjnego.MinWidth = 33;
            this.colNumerZleceniaProdukcyjnego.Name = "colNumerZleceniaProdukcyjnego";
            this.colNumerZleceniaProdukcyjnego.OptionsColumn.AllowEdit = false;
            this.colNumerZleceniaProdukcyjnego.OptionsColumn.ReadOnly = true;
            this.colNumerZleceniaProdukcyjnego.Visible = true;
            this.colNumerZleceniaProdukcyjnego.VisibleIndex = 0;
            this.colNumerZleceniaProdukcyjnego.Width = 125;
            // 
            // colMagazynWejsciowy
            // 
            this.colMagazynWejsciowy.Caption = "Magazyn wejściowy";
            this.colMagazynWejsciowy.ColumnEdit = this.repositoryItemLookUpEdit1;
            this.colMagazynWejsciowy.FieldName = "MagazynWejsciowy";
            this.colMagazynWejsciowy.MinWidth = 33;
            this.colMagazynWejsciowy.Name = "colMagazynWejsciowy";
            this.colMagazynWejsciowy.Visible = true;
            this.colMagazynWejsciowy.VisibleIndex = 1;
            this.colMagazynWejsciowy.Width = 125;
            // 
            // repositoryItemLookUpEdit1
            // 
            this.repositoryItemLookUpEdit1.AutoHeight = false;
            this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEdit1.DataSource = this.dvMagazyny;
            this.repositoryItemLookUpEdit1.DisplayMember = "Nazwa";
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            this.repositoryItemLookUpEdit1.NullText = "--brak--";
            this.repositoryItemLookUpEdit1.ValueMember = "ID";
            // 
            // colMagazynDocelowy
            // 
            this.colMagazynDocelowy.Caption = "Magazyn docelowy";
            this.colMagazynDocelowy.ColumnEdit = this.repositoryItemLookUpEdit1;
            this.colMagazynDocelowy.FieldName = "MagazynDocelowy";
            this.colMagazynDocelowy.MinWidth = 33;
            this.colMagazynDocelowy.Name = "colMagazynDocelowy";
            this.colMagazynDocelowy.Visible = true;
            this.colMagazynDocelowy.VisibleIndex = 2;
            this.colMagazynDocelowy.Width = 125;
            // 
            // repositoryItemCalcEdit0
            // 
            this.repositoryItemCalcEdit0.AutoHeight = false;
            this.repositoryItemCalcEdit0.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemCalcEdit0.DisplayFormat.FormatString = "n0";
            this.repositoryItemCalcEdit0.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemCalcEdit0.EditFormat.FormatString = "n0";
            this.repositoryItemCalcEdit0.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemCalcEdit0.Name = "repositoryItemCalcEdit0";
            this.repositoryItemCalcEdit0.Precision = 0;
            // 
            // repositoryItemCalcEdit4
            // 
            this.repositoryItemCalcEdit4.AutoHeight = false;
            this.repositoryItemCalcEdit4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemCalcEdit4.DisplayFormat.FormatString = "n4";
            this.repositoryItemCalcEdit4.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemCalcEdit4.EditFormat.FormatString = "n4";
            this.repositoryItemCalcEdit4.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemCalcEdit4.Name = "repositoryItemCalcEdit4";
            this.repositoryItemCalcEdit4.Precision = 4;
            // 
            // repositoryItemCalcEdit6
            // 
            this.repositoryItemCalcEdit6.AutoHeight = false;
            this.repositoryItemCalcEdit6.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemCalcEdit6.DisplayFormat.FormatString = "n6";
            this.repositoryItemCalcEdit6.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemCalcEdit6.EditFormat.FormatString = "n6";
            this.repositoryItemCalcEdit6.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemCalcEdit6.Name = "repositoryItemCalcEdit6";
            // 
            // layoutControl
            // 
            this.layoutControl.Controls.Add(this.checkEditCzyAktualizowacStrukture);
            this.layoutControl.Controls.Add(this.checkEditPokazywacPolprodukty);
            this.layoutControl.Controls.Add(this.buttonDodajPozycje);
            this.layoutControl.Controls.Add(this.checkEditZmieniacMagazynyDlaPrzesunietych);
            this.layoutControl.Controls.Add(this.buttonPrzepiszIlosciDlaWybranych);
            this.layoutControl.Controls.Add(this.buttonUstawDocelowyMagazyn);
            this.layoutControl.Controls.Add(this.buttonUstawWejsciowyMagazyn);
            this.layoutControl.Controls.Add(this.lookUpEditOdebral);
            this.layoutControl.Controls.Add(this.formLay);
            this.layoutControl.Controls.Add(this.lookUpEditMagazynWejsciowy);
            this.layoutControl.Controls.Add(this.lookUpEditMagazynDocelowy);
            this.layoutControl.Controls.Add(this.checkEditKontrolowacPrecyzje);
            this.layoutControl.Controls.Add(this.btnWydanie);
            this.layoutControl.Controls.Add(this.btnWyjdz);
            this.layoutControl.Controls.Add(this.gridControlSkladniki);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Margin = new System.Windows.Forms.Padding(5);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1315, 338, 686, 444);
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(1452, 987);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl1";
            // 
            // checkEditCzyAktualizowacStrukture
            // 
            this.checkEditCzyAktualizowacStrukture.Location = new System.Drawing.Point(1121, 897);
            this.checkEditCzyAktualizowacStrukture.Margin = new System.Windows.Forms.Padding(5);
            this.checkEditCzyAktualizowacStrukture.Name = "checkEditCzyAktualizowacStrukture";
            this.checkEditCzyAktualizowacStrukture.Properties.Caption = "Czy aktualizować strukturę?";
            this.checkEditCzyAktualizowacStrukture.Size = new System.Drawing.Size(319, 20);
            this.checkEditCzyAktualizowacStrukture.StyleController = this.layoutControl;
            this.checkEditCzyAktualizowacStrukture.TabIndex = 18;
            // 
            // checkEditPokazywacPolprodukty
            // 
            this.checkEditPokazywacPolprodukty.Location = new System.Drawing.Point(795, 897);
            this.checkEditPokazywacPolprodukty.Margin = new System.Windows.Forms.Padding(5);
            this.checkEditPokazywacPolprodukty.Name = "checkEditPokazywacPolprodukty";
            this.checkEditPokazywacPolprodukty.Properties.Caption = "Pokazywać półprodukty?";
            this.checkEditPokazywacPolprodukty.Size = new System.Drawing.Size(322, 20);
            this.checkEditPokazywacPolprodukty.StyleController = this.layoutControl;
            this.checkEditPokazywacPolprodukty.TabIndex = 17;
            this.checkEditPokazywacPolprodukty.CheckedChanged += new System.EventHandler(this.checkEditPokazywacPolprodukty_CheckedChanged);
            // 
            // buttonDodajPozycje
            // 
            this.buttonDodajPozycje.Location = new System.Drawing.Point(12, 921);
            this.buttonDodajPozycje.Margin = new System.Windows.Forms.Padding(5);
            this.buttonDodajPozycje.Name = "buttonDodajPozycje";
            this.buttonDodajPozycje.Size = new System.Drawing.Size(178, 54);
            this.buttonDodajPozycje.StyleController = this.layoutControl;
            this.buttonDodajPozycje.TabIndex = 7;
            this.buttonDodajPozycje.Text = "Dodaj pozycję";
            this.buttonDodajPozycje.Click += new System.EventHandler(this.buttonDodajPozycje_Click);
            // 
            // checkEditZmieniacMagazynyDlaPrzesunietych
            // 
            this.checkEditZmieniacMagazynyDlaPrzesunietych.EditValue = true;
            this.checkEditZmieniacMagazynyDlaPrzesunietych.Location = new System.Drawing.Point(355, 897);
            this.checkEditZmieniacMagazynyDlaPrzesunietych.Margin = new System.Windows.Forms.Padding(5);
            this.checkEditZmieniacMagazynyDlaPrzesunietych.Name = "checkEditZmieniacMagazynyDlaPrzesunietych";
            this.checkEditZmieniacMagazynyDlaPrzesunietych.Properties.Caption = "Zmieniać magazyny dla przesuniętych?";
            this.checkEditZmieniacMagazynyDlaPrzesunietych.Size = new System.Drawing.Size(436, 20);
            this.checkEditZmieniacMagazynyDlaPrzesunietych.StyleController = this.layoutControl;
            this.checkEditZmieniacMagazynyDlaPrzesunietych.TabIndex = 16;
            // 
            // buttonPrzepiszIlosciDlaWybranych
            // 
            this.buttonPrzepiszIlosciDlaWybranych.Location = new System.Drawing.Point(793, 851);
            this.buttonPrzepiszIlosciDlaWybranych.Margin = new System.Windows.Forms.Padding(5);
            this.buttonPrzepiszIlosciDlaWybranych.Name = "buttonPrzepiszIlosciDlaWybranych";
            this.buttonPrzepiszIlosciDlaWybranych.Size = new System.Drawing.Size(647, 42);
            this.buttonPrzepiszIlosciDlaWybranych.StyleController = this.layoutControl;
            this.buttonPrzepiszIlosciDlaWybranych.TabIndex = 15;
            this.buttonPrzepiszIlosciDlaWybranych.Text = "Przepisz ilości dla wybranych";
            this.buttonPrzepiszIlosciDlaWybranych.Click += new System.EventHandler(this.buttonPrzepiszIlosciDlaWybranych_Click);
            // 
            // buttonUstawDocelowyMagazyn
            // 
            this.buttonUstawDocelowyMagazyn.Location = new System.Drawing.Point(793, 825);
            this.buttonUstawDocelowyMagazyn.Margin = new System.Windows.Forms.Padding(5);
            this.buttonUstawDocelowyMagazyn.Name = "buttonUstawDocelowyMagazyn";
            this.buttonUstawDocelowyMagazyn.Size = new System.Drawing.Size(647, 22);
            this.buttonUstawDocelowyMagazyn.StyleController = this.layoutControl;
            this.buttonUstawDocelowyMagazyn.TabIndex = 14;
            this.buttonUstawDocelowyMagazyn.Text = "Ustaw dla zaznaczonych";
            this.buttonUstawDocelowyMagazyn.Click += new System.EventHandler(this.buttonUstawDocelowyMagazyn_Click);
            // 
            // buttonUstawWejsciowyMagazyn
            // 
            this.buttonUstawWejsciowyMagazyn.Location = new System.Drawing.Point(791, 799);
            this.buttonUstawWejsciowyMagazyn.Margin = new System.Windows.Forms.Padding(5);
            this.buttonUstawWejsciowyMagazyn.Name = "buttonUstawWejsciowyMagazyn";
            this.buttonUstawWejsciowyMagazyn.Size = new System.Drawing.Size(649, 22);
            this.buttonUstawWejsciowyMagazyn.StyleController = this.layoutControl;
            this.buttonUstawWejsciowyMagazyn.TabIndex = 13;
            this.buttonUstawWejsciowyMagazyn.Text = "Ustaw dla zaznaczonych";
            this.buttonUstawWejsciowyMagazyn.Click += new System.EventHandler(this.buttonUstawWejsciowyMagazyn_Click);
            // 
            // lookUpEditOdebral
            // 
            this.lookUpEditOdebral.Location = new System.Drawing.Point(112, 851);
            this.lookUpEditOdebral.Margin = new System.Windows.Forms.Padding(5);
            this.lookUpEditOdebral.Name = "lookUpEditOdebral";
            this.lookUpEditOdebral.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditOdebral.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "ID", 57, DevExpress.Utils.FormatType.Numeric, "", false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ImieNazwisko", "Imie Nazwisko", 128, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.lookUpEditOdebral.Properties.DataSource = this.dvPracownicy;
            this.lookUpEditOdebral.Properties.DisplayMember = "ImieNazwisko";
            this.lookUpEditOdebral.Properties.NullText = "";
            this.lookUpEditOdebral.Properties.ValueMember = "ID";
            this.lookUpEditOdebral.Size = new System.Drawing.Size(677, 20);
            this.lookUpEditOdebral.StyleController = this.layoutControl;
            this.lookUpEditOdebral.TabIndex = 12;
            // 
            // dvPracownicy
            // 
            this.dvPracownicy.Table = this.dsMagazyn.Pracownicy;
            // 
            // formLay
            // 
            this.formLay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.formLay.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.formLay.LayName = "WydanieSurowcow";
            this.formLay.Layout1 = null;
            this.formLay.Location = new System.Drawing.Point(1205, 12);
            this.formLay.Margin = new System.Windows.Forms.Padding(10, 11, 10, 11);
            this.formLay.Name = "formLay";
            this.formLay.SaveDetailViews = true;
            this.formLay.Size = new System.Drawing.Size(235, 49);
            this.formLay.TabIndex = 11;
            this.formLay.Tree = null;
            this.formLay.View = this.gridViewSkladniki;
            this.formLay.wybranaKolumnaTree = null;
            // 
            // lookUpEditMagazynWejsciowy
            // 
            this.lookUpEditMagazynWejsciowy.Location = new System.Drawing.Point(112, 799);
            this.lookUpEditMagazynWejsciowy.Margin = new System.Windows.Forms.Padding(5);
            this.lookUpEditMagazynWejsciowy.Name = "lookUpEditMagazynWejsciowy";
            this.lookUpEditMagazynWejsciowy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditMagazynWejsciowy.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "", 33, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Symbol", "", 33, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa", 33, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.lookUpEditMagazynWejsciowy.Properties.DataSource = this.dvMagazyny;
            this.lookUpEditMagazynWejsciowy.Properties.DisplayMember = "Nazwa";
            this.lookUpEditMagazynWejsciowy.Properties.NullText = "";
            this.lookUpEditMagazynWejsciowy.Properties.ValueMember = "ID";
            this.lookUpEditMagazynWejsciowy.Size = new System.Drawing.Size(675, 20);
            this.lookUpEditMagazynWejsciowy.StyleController = this.layoutControl;
            this.lookUpEditMagazynWejsciowy.TabIndex = 10;
            // 
            // lookUpEditMagazynDocelowy
            // 
            this.lookUpEditMagazynDocelowy.Location = new System.Drawing.Point(112, 825);
            this.lookUpEditMagazynDocelowy.Margin = new System.Windows.Forms.Padding(5);
            this.lookUpEditMagazynDocelowy.Name = "lookUpEditMagazynDocelowy";
            this.lookUpEditMagazynDocelowy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditMagazynDocelowy.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ID", "", 33, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Symbol", "", 33, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa", 33, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.lookUpEditMagazynDocelowy.Properties.DataSource = this.dvMagazyny;
            this.lookUpEditMagazynDocelowy.Properties.DisplayMember = "Nazwa";
            this.lookUpEditMagazynDocelowy.Properties.NullText = "";
            this.lookUpEditMagazynDocelowy.Properties.ValueMember = "ID";
            this.lookUpEditMagazynDocelowy.Size = new System.Drawing.Size(677, 20);
            this.lookUpEditMagazynDocelowy.StyleController = this.layoutControl;
            this.lookUpEditMagazynDocelowy.TabIndex = 9;
            // 
            // checkEditKontrolowacPrecyzje
            // 
            this.checkEditKontrolowacPrecyzje.Location = new System.Drawing.Point(12, 897);
            this.checkEditKontrolowacPrecyzje.Margin = new System.Windows.Forms.Padding(5);
            this.checkEditKontrolowacPrecyzje.Name = "checkEditKontrolowacPrecyzje";
            this.checkEditKontrolowacPrecyzje.Properties.Caption = "Czy kontrolowac precyzję?";
            this.checkEditKontrolowacPrecyzje.Size = new System.Drawing.Size(339, 20);
            this.checkEditKontrolowacPrecyzje.StyleController = this.layoutControl;
            this.checkEditKontrolowacPrecyzje.TabIndex = 8;
            // 
            // btnWydanie
            // 
            this.btnWydanie.Location = new System.Drawing.Point(1121, 921);
            this.btnWydanie.Margin = new System.Windows.Forms.Padding(5);
            this.btnWydanie.Name = "btnWydanie";
            this.btnWydanie.Size = new System.Drawing.Size(161, 54);
            this.btnWydanie.StyleController = this.layoutControl;
            this.btnWydanie.TabIndex = 6;
            this.btnWydanie.Text = "Wydanie";
            this.btnWydanie.Click += new System.EventHandler(this.btnRozchod_Click);
            // 
            // btnWyjdz
            // 
            this.btnWyjdz.Location = new System.Drawing.Point(1286, 921);
            this.btnWyjdz.Margin = new System.Windows.Forms.Padding(5);
            this.btnWyjdz.Name = "btnWyjdz";
            this.btnWyjdz.Size = new System.Drawing.Size(154, 54);
            this.btnWyjdz.StyleController = this.layoutControl;
            this.btnWyjdz.TabIndex = 5;
            this.btnWyjdz.Text = "Wyjdź";
            this.btnWyjdz.Click += new System.EventHandler(this.btnWyjdz_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.emptySpaceItem1,
            this.layoutControlItem4,
            this.layoutControlItem7,
            this.emptySpaceItem2,
            this.layoutControlItem8,
            this.layoutControlItem6,
            this.layoutControlItem9,
            this.layoutControlItemOdebral,
            this.layoutControlItem10,
            this.layoutControlItem12,
            this.layoutControlItem5,
            this.layoutControlItemZmienMagazynDlaPrzesunietych,
            this.layoutControlItem13,
            this.layoutControlItem14});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1452, 987);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridControlSkladniki;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 53);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(1432, 734);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.btnWyjdz;
            this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem2.Location = new System.Drawing.Point(1274, 909);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(158, 58);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(158, 58);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(158, 58);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.btnWydanie;
            this.layoutControlItem3.CustomizationFormText = "layoutControlItem3";
            this.layoutControlItem3.Location = new System.Drawing.Point(1109, 909);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(165, 58);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(165, 58);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(165, 58);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(182, 909);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(927, 58);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.lookUpEditMagazynWejsciowy;
            this.layoutControlItem4.CustomizationFormText = "Wejsciowy magazyn";
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 787);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(779, 26);
            this.layoutControlItem4.Text = "Wejsciowy magazyn";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(97, 13);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.formLay;
            this.layoutControlItem7.CustomizationFormText = "layoutControlItem7";
            this.layoutControlItem7.Location = new System.Drawing.Point(1193, 0);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(239, 53);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(1193, 53);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.buttonUstawWejsciowyMagazyn;
            this.layoutControlItem8.CustomizationFormText = "layoutControlItem8";
            this.layoutControlItem8.Location = new System.Drawing.Point(779, 787);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(653, 26);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.lookUpEditMagazynDocelowy;
            this.layoutControlItem6.CustomizationFormText = "Docelowy magazyn";
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 813);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(781, 26);
            this.layoutControlItem6.Tag = "MM";
            this.layoutControlItem6.Text = "Docelowy magazyn";
            this.layoutControlItem6.TextSize = new System.Drawing.Size(97, 13);
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.buttonUstawDocelowyMagazyn;
            this.layoutControlItem9.CustomizationFormText = "layoutControlItem9";
            this.layoutControlItem9.Location = new System.Drawing.Point(781, 813);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(651, 26);
            this.layoutControlItem9.Tag = "MM";
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItemOdebral
            // 
            this.layoutControlItemOdebral.Control = this.lookUpEditOdebral;
            this.layoutControlItemOdebral.CustomizationFormText = "Odebrał :";
            this.layoutControlItemOdebral.Location = new System.Drawing.Point(0, 839);
            this.layoutControlItemOdebral.Name = "layoutControlItemOdebral";
            this.layoutControlItemOdebral.Size = new System.Drawing.Size(781, 46);
            this.layoutControlItemOdebral.Text = "Odebrał :";
            this.layoutControlItemOdebral.TextSize = new System.Drawing.Size(97, 13);
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.buttonPrzepiszIlosciDlaWybranych;
            this.layoutControlItem10.CustomizationFormText = "layoutControlItem10";
            this.layoutControlItem10.Location = new System.Drawing.Point(781, 839);
            this.layoutControlItem10.MinSize = new System.Drawing.Size(137, 46);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(651, 46);
            this.layoutControlItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.buttonDodajPozycje;
            this.layoutControlItem12.CustomizationFormText = "layoutControlItem12";
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 909);
            this.layoutControlItem12.MaxSize = new System.Drawing.Size(182, 58);
            this.layoutControlItem12.MinSize = new System.Drawing.Size(182, 58);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(182, 58);
            this.layoutControlItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.checkEditKontrolowacPrecyzje;
            this.layoutControlItem5.CustomizationFormText = "layoutControlItem5";
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 885);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(343, 24);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItemZmienMagazynDlaPrzesunietych
            // 
            this.layoutControlItemZmienMagazynDlaPrzesunietych.Control = this.checkEditZmieniacMagazynyDlaPrzesunietych;
            this.layoutControlItemZmienMagazynDlaPrzesunietych.CustomizationFormText = "layoutControlItemZmienMagazynDlaPrzesunietych";
            this.layoutControlItemZmienMagazynDlaPrzesunietych.Location = new System.Drawing.Point(343, 885);
            this.layoutControlItemZmienMagazynDlaPrzesunietych.Name = "layoutControlItemZmienMagazynDlaPrzesunietych";
            this.layoutControlItemZmienMagazynDlaPrzesunietych.Size = new System.Drawing.Size(440, 24);
            this.layoutControlItemZmienMagazynDlaPrzesunietych.Tag = "MM";
            this.layoutControlItemZmienMagazynDlaPrzesunietych.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemZmienMagazynDlaPrzesunietych.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.checkEditPokazywacPolprodukty;
            this.layoutControlItem13.CustomizationFormText = "layoutControlItem13";
            this.layoutControlItem13.Location = new System.Drawing.Point(783, 885);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(326, 24);
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.checkEditCzyAktualizowacStrukture;
            this.layoutControlItem14.Location = new System.Drawing.Point(1109, 885);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(323, 24);
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextVisible = false;
            // 
            // DodajDokumentView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 23F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1452, 987);
            this.Controls.Add(this.layoutControl);
            this.Margin = new System.Windows.Forms.Padding(8, 9, 8, 9);
            this.Name = "DodajDokumentView";
            this.Text = "Dodaj dokument";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RozchodWewnetrznySurowcowView_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewStany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvMagazyny)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMagazyn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSkladniki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rozchodWewnetrznySurowcaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSkladniki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCalcEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCalcEdit0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCalcEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCalcEdit6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCzyAktualizowacStrukture.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPokazywacPolprodukty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditZmieniacMagazynyDlaPrzesunietych.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditOdebral.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvPracownicy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynWejsciowy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazynDocelowy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditKontrolowacPrecyzje.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOdebral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemZmienMagazynDlaPrzesunietych)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton btnWydanie;
        private DevExpress.XtraEditors.SimpleButton btnWyjdz;
        private DevExpress.XtraGrid.GridControl gridControlSkladniki;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSkladniki;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private System.Windows.Forms.BindingSource rozchodWewnetrznySurowcaBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colIloscDoRozchodu;
        private DevExpress.XtraGrid.Columns.GridColumn colNazwaSurowca;
        private DevExpress.XtraGrid.Columns.GridColumn colIloscZReceptury;
        private DevExpress.XtraGrid.Columns.GridColumn colIloscRozchodowana;
        private DevExpress.XtraGrid.Columns.GridColumn colIloscPozostala;
        private DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit repositoryItemCalcEdit2;
        private DevExpress.XtraEditors.CheckEdit checkEditKontrolowacPrecyzje;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit repositoryItemCalcEdit0;
        private DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit repositoryItemCalcEdit4;
        private DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit repositoryItemCalcEdit6;
        private DevExpress.XtraGrid.Columns.GridColumn colNumerZleceniaProdukcyjnego;
        private System.Data.DataView dvMagazyny;
        private Alrizo.Baza.DsMagazyn dsMagazyn;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditMagazynWejsciowy;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditMagazynDocelowy;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private Alrizo.Baza.Controls.FormLay formLay;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditOdebral;
        private System.Data.DataView dvPracownicy;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOdebral;
        private DevExpress.XtraEditors.SimpleButton buttonUstawDocelowyMagazyn;
        private DevExpress.XtraEditors.SimpleButton buttonUstawWejsciowyMagazyn;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraGrid.Columns.GridColumn colMagazynWejsciowy;
        private DevExpress.XtraGrid.Columns.GridColumn colMagazynDocelowy;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DevExpress.XtraEditors.SimpleButton buttonPrzepiszIlosciDlaWybranych;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraEditors.CheckEdit checkEditZmieniacMagazynyDlaPrzesunietych;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemZmienMagazynDlaPrzesunietych;
        private DevExpress.XtraEditors.SimpleButton buttonDodajPozycje;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewStany;
        private DevExpress.XtraGrid.Columns.GridColumn colIdMagazynu;
        private DevExpress.XtraGrid.Columns.GridColumn colStan;
        private DevExpress.XtraGrid.Columns.GridColumn colRezerwacje;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
        private DevExpress.XtraEditors.CheckEdit checkEditPokazywacPolprodukty;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraEditors.CheckEdit checkEditCzyAktualizowacStrukture;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
    }
}
