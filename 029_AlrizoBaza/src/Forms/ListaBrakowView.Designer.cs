namespace Alrizo.Baza.Forms
{
    public partial class ListaBrakowView
    {
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraEditors.SimpleButton cmdExit;
        private System.Data.DataView dvBraki;
        private Alrizo.Baza.Ds.DsSkladniki dsBraki;
        private DevExpress.XtraGrid.Columns.GridColumn colKod;
        private DevExpress.XtraGrid.Columns.GridColumn colNazwa;
        private DevExpress.XtraGrid.Columns.GridColumn colIlosc;
        private DevExpress.XtraGrid.Columns.GridColumn colStan;
        private DevExpress.XtraGrid.Columns.GridColumn colBraki;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton cmdDruk;
        private DevExpress.XtraGrid.Columns.GridColumn colPotrzeby;
        private DevExpress.XtraGrid.Columns.GridColumn colWydano;
        private DevExpress.XtraGrid.Columns.GridColumn colRezerw;
        private DevExpress.XtraGrid.Columns.GridColumn colJm;
        private DevExpress.XtraEditors.SimpleButton cmdEksport;
        private System.Windows.Forms.SaveFileDialog saveFileExcel;
        private DevExpress.XtraPrinting.PrintingSystem printingSystem;
        private DevExpress.XtraPrinting.PrintableComponentLink grigLink;
        private DevExpress.XtraGrid.Columns.GridColumn collZamow;
        private DevExpress.XtraGrid.Columns.GridColumn colDostawy;
        private DevExpress.XtraGrid.Columns.GridColumn colBilans;
        private Alrizo.Baza.Controls.FormLay formLay;
        private DevExpress.XtraEditors.SimpleButton cmdZlecenia;
        private DevExpress.XtraEditors.CheckEdit checkTylkoBraki;
        private DevExpress.XtraGrid.Columns.GridColumn colStanMin;
        private DevExpress.XtraGrid.Columns.GridColumn colBilStMin;
        private DevExpress.XtraEditors.SimpleButton cmdZamowienia;
        private DevExpress.XtraEditors.CheckEdit checTylkoNZb;
        private DevExpress.XtraGrid.Columns.GridColumn colTyp;
        private DevExpress.XtraGrid.Columns.GridColumn collZamMoz;
        private DevExpress.XtraGrid.Columns.GridColumn collStanCal;
        private DevExpress.XtraEditors.CheckEdit checTylkoNZbStMin;
        private DevExpress.XtraEditors.SimpleButton cmdZaopatrzenie;
        private DevExpress.XtraEditors.CheckEdit checkTylkoMaterialy;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewStanNaMagazynie;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMagazyn;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStan;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnRezerwacje;
        private Alrizo.Types.DatasetMagazyn dsMagazyn;
        private System.Data.DataView dvMagazyny;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colOstatniaOperacja;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewStanyWjednostkach;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnJednostka;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPrzelicznik;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStanJ;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStanCalkowityJ;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPotrzebyJ;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBrakiJ;
        private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;
        private DevExpress.XtraLayout.LayoutControl ListaBrakowViewlayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem checkTylkoMaterialyitem;
        private DevExpress.XtraLayout.LayoutControlItem cmdZaopatrzenieitem;
        private DevExpress.XtraLayout.LayoutControlItem checTylkoNZbStMinitem;
        private DevExpress.XtraLayout.LayoutControlItem checTylkoNZbitem;
        private DevExpress.XtraLayout.LayoutControlItem cmdZamowieniaitem;
        private DevExpress.XtraLayout.LayoutControlItem checkTylkoBrakiitem;
        private DevExpress.XtraLayout.LayoutControlItem cmdZleceniaitem;
        private DevExpress.XtraLayout.LayoutControlItem cmdEksportitem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem FormLayitem;
        private DevExpress.XtraLayout.LayoutControlItem cmdDrukitem;
        private DevExpress.XtraLayout.LayoutControlItem cmdExititem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.CheckEdit checkEditPobierajInformacjeOZamowieniach;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage tabGridView;
        private DevExpress.XtraTab.XtraTabPage tabTreeView;
        private DevExpress.XtraTreeList.TreeList treeStanNaMagazynie;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridViewStanNaMagazynie = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnMagazyn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.dvMagazyny = new System.Data.DataView();
            this.dsMagazyn = new Alrizo.Types.DatasetMagazyn();
            this.gridColumnStan = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnRezerwacje = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.dvBraki = new System.Data.DataView();
            this.dsBraki = new Alrizo.Baza.Ds.DsSkladniki();
            this.gridViewStanyWjednostkach = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnJednostka = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPrzelicznik = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStanJ = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStanCalkowityJ = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPotrzebyJ = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBrakiJ = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colKod = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNazwa = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colJm = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPotrzeby = new DevExpress.XtraGrid.Columns.GridColumn();
            this.collZamow = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWydano = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRezerw = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDostawy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIlosc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStan = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBraki = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBilans = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStanMin = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBilStMin = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTyp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.collZamMoz = new DevExpress.XtraGrid.Columns.GridColumn();
            this.collStanCal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOstatniaOperacja = new DevExpress.XtraGrid.Columns.GridColumn();
            this.formLay = new Alrizo.Baza.Controls.FormLay();
            this.cmdExit = new DevExpress.XtraEditors.SimpleButton();
            this.ListaBrakowViewlayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tabGridView = new DevExpress.XtraTab.XtraTabPage();
            this.tabTreeView = new DevExpress.XtraTab.XtraTabPage();
            this.treeStanNaMagazynie = new DevExpress.XtraTreeList.TreeList();
            this.checkEditPobierajInformacjeOZamowieniach = new DevExpress.XtraEditors.CheckEdit();
            this.checkTylkoMaterialy = new DevExpress.XtraEditors.CheckEdit();
            this.cmdZaopatrzenie = new DevExpress.XtraEditors.SimpleButton();
            this.checTylkoNZbStMin = new DevExpress.XtraEditors.CheckEdit();
            this.checTylkoNZb = new DevExpress.XtraEditors.CheckEdit();
            this.cmdZamowienia = new DevExpress.XtraEditors.SimpleButton();
            this.checkTylkoBraki = new DevExpress.XtraEditors.CheckEdit();
            this.cmdZlecenia = new DevExpress.XtraEditors.SimpleButton();
            this.cmdEksport = new DevExpress.XtraEditors.SimpleButton();
            this.cmdDruk = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.checkTylkoMaterialyitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.checTylkoNZbStMinitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.checTylkoNZbitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.checkTylkoBrakiitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.FormLayitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.cmdZleceniaitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cmdZamowieniaitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cmdZaopatrzenieitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cmdEksportitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cmdDrukitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cmdExititem = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.saveFileExcel = new System.Windows.Forms.SaveFileDialog();
            this.printingSystem = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            this.grigLink = new DevExpress.XtraPrinting.PrintableComponentLink(this.components);
            this.layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewStanNaMagazynie)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvMagazyny)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMagazyn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvBraki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsBraki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewStanyWjednostkach)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ListaBrakowViewlayoutControl1ConvertedLayout)).BeginInit();
            this.ListaBrakowViewlayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tabGridView.SuspendLayout();
            this.tabTreeView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeStanNaMagazynie)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPobierajInformacjeOZamowieniach.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTylkoMaterialy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checTylkoNZbStMin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checTylkoNZb.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTylkoBraki.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTylkoMaterialyitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checTylkoNZbStMinitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checTylkoNZbitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTylkoBrakiitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FormLayitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdZleceniaitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdZamowieniaitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdZaopatrzenieitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEksportitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdDrukitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdExititem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).BeginInit();
            this.SuspendLayout();
            // 
            // gridViewStanNaMagazynie
            // 
            this.gridViewStanNaMagazynie.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnMagazyn,
            this.gridColumnStan,
            this.gridColumnRezerwacje});
            this.gridViewStanNaMagazynie.GridControl = this.gridControl;
            this.gridViewStanNaMagazynie.Name = "gridViewStanNaMagazynie";
            this.gridViewStanNaMagazynie.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridViewStanNaMagazynie_RowStyle);
            // 
            // gridColumnMagazyn
            // 
            this.gridColumnMagazyn.Caption = "Magazyn";
            this.gridColumnMagazyn.ColumnEdit = this.repositoryItemLookUpEdit1;
            this.gridColumnMagazyn.FieldName = "IdMagazynu";
            this.gridColumnMagazyn.Name = "gridColumnMagazyn";
            this.gridColumnMagazyn.OptionsColumn.AllowEdit = false;
            this.gridColumnMagazyn.OptionsColumn.ReadOnly = true;
            this.gridColumnMagazyn.Visible = true;
            this.gridColumnMagazyn.VisibleIndex = 0;
            // 
            // repositoryItemLookUpEdit1
            // 
            this.repositoryItemLookUpEdit1.AutoHeight = false;
            this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEdit1.DataSource = this.dvMagazyny;
            this.repositoryItemLookUpEdit1.DisplayMember = "Nazwa";
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            this.repositoryItemLookUpEdit1.ValueMember = "ID";
            // 
            // dvMagazyny
            // 
            this.dvMagazyny.Table = this.dsMagazyn.Kontrahenci;
            // 
            // dsMagazyn
            // 
            this.dsMagazyn.DataSetName = "DatasetMagazyn";
            this.dsMagazyn.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsMagazyn.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // gridColumnStan
            // 
            this.gridColumnStan.Caption = "Stan";
            this.gridColumnStan.FieldName = "Stan";
            this.gridColumnStan.Name = "gridColumnStan";
            this.gridColumnStan.OptionsColumn.AllowEdit = false;
            this.gridColumnStan.OptionsColumn.ReadOnly = true;
            this.gridColumnStan.Visible = true;
            this.gridColumnStan.VisibleIndex = 1;
            // 
            // gridColumnRezerwacje
            // 
            this.gridColumnRezerwacje.Caption = "Rezerwacje";
            this.gridColumnRezerwacje.FieldName = "StanRezerwacji";
            this.gridColumnRezerwacje.Name = "gridColumnRezerwacje";
            this.gridColumnRezerwacje.OptionsColumn.AllowEdit = false;
            this.gridColumnRezerwacje.OptionsColumn.ReadOnly = true;
            this.gridColumnRezerwacje.Visible = true;
            this.gridColumnRezerwacje.VisibleIndex = 2;
            // 
            // gridControl
            // 
            this.gridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl.DataSource = this.dvBraki;
            this.gridControl.EmbeddedNavigator.Buttons.Append.Hint = "Dodaj";
            this.gridControl.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.Edit.Hint = "Popraw";
            this.gridControl.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.First.Hint = "Pierwszy";
            this.gridControl.EmbeddedNavigator.Buttons.Last.Hint = "Ostatni";
            this.gridControl.EmbeddedNavigator.Buttons.Next.Hint = "Następny";
            this.gridControl.EmbeddedNavigator.Buttons.NextPage.Hint = "Następna strona";
            this.gridControl.EmbeddedNavigator.Buttons.Prev.Hint = "Poprzedni";
            this.gridControl.EmbeddedNavigator.Buttons.PrevPage.Hint = "Poprzednia strona";
            this.gridControl.EmbeddedNavigator.Buttons.Remove.Hint = "Usuń";
            this.gridControl.EmbeddedNavigator.Enabled = false;
            gridLevelNode1.LevelTemplate = this.gridViewStanNaMagazynie;
            gridLevelNode1.RelationName = "StanyNaMagazynach";
            gridLevelNode2.LevelTemplate = this.gridViewStanyWjednostkach;
            gridLevelNode2.RelationName = "StanyWJednostkach";
            this.gridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1,
            gridLevelNode2});
            this.gridControl.Location = new System.Drawing.Point(3, 0);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEdit1});
            this.gridControl.ShowOnlyPredefinedDetails = true;
            this.gridControl.Size = new System.Drawing.Size(947, 333);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewStanyWjednostkach,
            this.gridView,
            this.gridViewStanNaMagazynie});
            this.gridControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl_KeyDown);
            // 
            // dvBraki
            // 
            this.dvBraki.Table = this.dsBraki.Skladniki;
            // 
            // dsBraki
            // 
            this.dsBraki.DataSetName = "DsSkladniki";
            this.dsBraki.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsBraki.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // gridViewStanyWjednostkach
            // 
            this.gridViewStanyWjednostkach.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnJednostka,
            this.gridColumnPrzelicznik,
            this.gridColumnStanJ,
            this.gridColumnStanCalkowityJ,
            this.gridColumnPotrzebyJ,
            this.gridColumnBrakiJ});
            this.gridViewStanyWjednostkach.GridControl = this.gridControl;
            this.gridViewStanyWjednostkach.Name = "gridViewStanyWjednostkach";
            // 
            // gridColumnJednostka
            // 
            this.gridColumnJednostka.Caption = "Jednostka";
            this.gridColumnJednostka.FieldName = "Jednostka";
            this.gridColumnJednostka.Name = "gridColumnJednostka";
            this.gridColumnJednostka.Visible = true;
            this.gridColumnJednostka.VisibleIndex = 0;
            // 
            // gridColumnPrzelicznik
            // 
            this.gridColumnPrzelicznik.Caption = "Przelicznik";
            this.gridColumnPrzelicznik.FieldName = "Przelicznik";
            this.gridColumnPrzelicznik.Name = "gridColumnPrzelicznik";
            this.gridColumnPrzelicznik.Visible = true;
            this.gridColumnPrzelicznik.VisibleIndex = 1;
            // 
            // gridColumnStanJ
            // 
            this.gridColumnStanJ.Caption = "Stan";
            this.gridColumnStanJ.FieldName = "Stan";
            this.gridColumnStanJ.Name = "gridColumnStanJ";
            this.gridColumnStanJ.Visible = true;
            this.gridColumnStanJ.VisibleIndex = 2;
            // 
            // gridColumnStanCalkowityJ
            // 
            this.gridColumnStanCalkowityJ.Caption = "Stan całkowity";
            this.gridColumnStanCalkowityJ.FieldName = "StanCalkowity";
            this.gridColumnStanCalkowityJ.Name = "gridColumnStanCalkowityJ";
            this.gridColumnStanCalkowityJ.Visible = true;
            this.gridColumnStanCalkowityJ.VisibleIndex = 3;
            // 
            // gridColumnPotrzebyJ
            // 
            this.gridColumnPotrzebyJ.Caption = "Potrzeby";
            this.gridColumnPotrzebyJ.FieldName = "Potrzeby";
            this.gridColumnPotrzebyJ.Name = "gridColumnPotrzebyJ";
            this.gridColumnPotrzebyJ.Visible = true;
            this.gridColumnPotrzebyJ.VisibleIndex = 4;
            // 
            // gridColumnBrakiJ
            // 
            this.gridColumnBrakiJ.Caption = "Braki";
            this.gridColumnBrakiJ.FieldName = "Braki";
            this.gridColumnBrakiJ.Name = "gridColumnBrakiJ";
            this.gridColumnBrakiJ.Visible = true;
            this.gridColumnBrakiJ.VisibleIndex = 5;
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colKod,
            this.colNazwa,
            this.colJm,
            this.colPotrzeby,
            this.collZamow,
            this.colWydano,
            this.colRezerw,
            this.colDostawy,
            this.colIlosc,
            this.colStan,
            this.colBraki,
            this.colBilans,
            this.colStanMin,
            this.colBilStMin,
            this.colTyp,
            this.collZamMoz,
            this.collStanCal,
            this.colOstatniaOperacja});
            this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView.GridControl = this.gridControl;
            this.gridView.GroupPanelText = "Panel grupowania kolumn";
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AllowIncrementalSearch = true;
            this.gridView.OptionsDetail.AllowExpandEmptyDetails = true;
            this.gridView.OptionsFilter.ShowAllTableValuesInFilterPopup = true;
            this.gridView.OptionsFilter.UseNewCustomFilterDialog = true;
            this.gridView.OptionsNavigation.AutoFocusNewRow = true;
            this.gridView.OptionsPrint.ExpandAllDetails = true;
            this.gridView.OptionsPrint.PrintDetails = true;
            this.gridView.OptionsPrint.PrintFilterInfo = true;
            this.gridView.OptionsPrint.PrintPreview = true;
            this.gridView.OptionsView.ShowAutoFilterRow = true;
            this.gridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.VertScrollTipFieldName = "Numer";
            this.gridView.ViewCaption = "Lista braków";
            this.gridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridView_CustomUnboundColumnData);
            // 
            // colKod
            // 
            this.colKod.Caption = "Kod";
            this.colKod.FieldName = "Kod";
            this.colKod.Name = "colKod";
            this.colKod.OptionsColumn.AllowEdit = false;
            this.colKod.OptionsColumn.ReadOnly = true;
            this.colKod.Visible = true;
            this.colKod.VisibleIndex = 1;
            this.colKod.Width = 73;
            // 
            // colNazwa
            // 
            this.colNazwa.Caption = "Nazwa";
            this.colNazwa.FieldName = "Nazwa";
            this.colNazwa.Name = "colNazwa";
            this.colNazwa.OptionsColumn.AllowEdit = false;
            this.colNazwa.OptionsColumn.ReadOnly = true;
            this.colNazwa.Visible = true;
            this.colNazwa.VisibleIndex = 2;
            this.colNazwa.Width = 133;
            // 
            // colJm
            // 
            this.colJm.Caption = "Jm";
            this.colJm.FieldName = "Jm";
            this.colJm.Name = "colJm";
            this.colJm.OptionsColumn.AllowEdit = false;
            this.colJm.OptionsColumn.ReadOnly = true;
            this.colJm.Visible = true;
            this.colJm.VisibleIndex = 3;
            this.colJm.Width = 41;
            // 
            // colPotrzeby
            // 
            this.colPotrzeby.Caption = "Potrzeby";
            this.colPotrzeby.DisplayFormat.FormatString = "n4";
            this.colPotrzeby.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colPotrzeby.FieldName = "Potrzeby";
            this.colPotrzeby.Name = "colPotrzeby";
            this.colPotrzeby.OptionsColumn.AllowEdit = false;
            this.colPotrzeby.OptionsColumn.ReadOnly = true;
            this.colPotrzeby.ToolTip = "Ilość potrzebna do produkcji";
            this.colPotrzeby.Visible = true;
            this.colPotrzeby.VisibleIndex = 4;
            this.colPotrzeby.Width = 60;
            // 
            // collZamow
            // 
            this.collZamow.Caption = "Zamówienia";
            this.collZamow.DisplayFormat.FormatString = "n4";
            this.collZamow.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.collZamow.FieldName = "Zo";
            this.collZamow.Name = "collZamow";
            this.collZamow.OptionsColumn.AllowEdit = false;
            this.collZamow.OptionsColumn.ReadOnly = true;
            this.collZamow.ToolTip = "Ilość na zamówieniach od odbiorców (bez rezerwacji Mozarta)";
            this.collZamow.Visible = true;
            this.collZamow.VisibleIndex = 10;
            this.collZamow.Width = 58;
            // 
            // colWydano
            // 
            this.colWydano.Caption = "Wydano";
            this.colWydano.DisplayFormat.FormatString = "n4";
            this.colWydano.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colWydano.FieldName = "Wydano";
            this.colWydano.Name = "colWydano";
            this.colWydano.OptionsColumn.AllowEdit = false;
            this.colWydano.OptionsColumn.ReadOnly = true;
            this.colWydano.ToolTip = "Ilość wydana na produkcję";
            this.colWydano.Visible = true;
            this.colWydano.VisibleIndex = 5;
            this.colWydano.Width = 62;
            // 
            // colRezerw
            // 
            this.colRezerw.Caption = "Rezerwacja";
            this.colRezerw.DisplayFormat.FormatString = "n4";
            this.colRezerw.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colRezerw.FieldName = "Rezerw";
            this.colRezerw.Name = "colRezerw";
            this.colRezerw.OptionsColumn.AllowEdit = false;
            this.colRezerw.OptionsColumn.ReadOnly = true;
            this.colRezerw.ToolTip = "Ilość zarezerwowana na potrzeby produkcji";
            this.colRezerw.Visible = true;
            this.colRezerw.VisibleIndex = 6;
            this.colRezerw.Width = 62;
            // 
            // colDostawy
            // 
            this.colDostawy.Caption = "Dostawy";
            this.colDostawy.DisplayFormat.FormatString = "n4";
            this.colDostawy.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colDostawy.FieldName = "Zd";
            this.colDostawy.Name = "colDostawy";
            this.colDostawy.OptionsColumn.AllowEdit = false;
            this.colDostawy.OptionsColumn.ReadOnly = true;
            this.colDostawy.ToolTip = "Ilość na zamówieniach do dostawcy";
            this.colDostawy.Visible = true;
            this.colDostawy.VisibleIndex = 11;
            this.colDostawy.Width = 62;
            // 
            // colIlosc
            // 
            this.colIlosc.Caption = "Pozostało";
            this.colIlosc.DisplayFormat.FormatString = "n4";
            this.colIlosc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colIlosc.FieldName = "Ilosc";
            this.colIlosc.Name = "colIlosc";
            this.colIlosc.OptionsColumn.AllowEdit = false;
            this.colIlosc.OptionsColumn.ReadOnly = true;
            this.colIlosc.ToolTip = "Ilość potrzebna do wydania na produkcję";
            this.colIlosc.Visible = true;
            this.colIlosc.VisibleIndex = 7;
            this.colIlosc.Width = 64;
            // 
            // colStan
            // 
            this.colStan.Caption = "Stan";
            this.colStan.DisplayFormat.FormatString = "n4";
            this.colStan.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colStan.FieldName = "Stan";
            this.colStan.Name = "colStan";
            this.colStan.OptionsColumn.AllowEdit = false;
            this.colStan.OptionsColumn.ReadOnly = true;
            this.colStan.ToolTip = "Stan dostępny";
            this.colStan.Visible = true;
            this.colStan.VisibleIndex = 8;
            this.colStan.Width = 63;
            // 
            // colBraki
            // 
            this.colBraki.Caption = "Braki";
            this.colBraki.DisplayFormat.FormatString = "n4";
            this.colBraki.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBraki.FieldName = "Braki";
            this.colBraki.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colBraki.Name = "colBraki";
            this.colBraki.OptionsColumn.AllowEdit = false;
            this.colBraki.OptionsColumn.ReadOnly = true;
            this.colBraki.ToolTip = "Ilość brakująca";
            this.colBraki.Visible = true;
            this.colBraki.VisibleIndex = 9;
            this.colBraki.Width = 61;
            // 
            // colBilans
            // 
            this.colBilans.Caption = "Bilans";
            this.colBilans.DisplayFormat.FormatString = "n4";
            this.colBilans.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBilans.FieldName = "colBilans";
            this.colBilans.Name = "colBilans";
            this.colBilans.OptionsColumn.AllowEdit = false;
            this.colBilans.OptionsColumn.ReadOnly = true;
            this.colBilans.ToolTip = "Bilans = stan całkowity + dostawy - potrzeby - zamówienia";
            this.colBilans.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.colBilans.Visible = true;
            this.colBilans.VisibleIndex = 12;
            this.colBilans.Width = 55;
            // 
            // colStanMin
            // 
            this.colStanMin.Caption = "Stan min.";
            this.colStanMin.DisplayFormat.FormatString = "n4";
            this.colStanMin.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colStanMin.FieldName = "StanMin";
            this.colStanMin.Name = "colStanMin";
            this.colStanMin.OptionsColumn.AllowEdit = false;
            this.colStanMin.OptionsColumn.ReadOnly = true;
            this.colStanMin.Visible = true;
            this.colStanMin.VisibleIndex = 13;
            this.colStanMin.Width = 51;
            // 
            // colBilStMin
            // 
            this.colBilStMin.Caption = "Bilans (st.min.)";
            this.colBilStMin.DisplayFormat.FormatString = "n4";
            this.colBilStMin.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBilStMin.FieldName = "colBilStMin";
            this.colBilStMin.Name = "colBilStMin";
            this.colBilStMin.OptionsColumn.AllowEdit = false;
            this.colBilStMin.OptionsColumn.ReadOnly = true;
            this.colBilStMin.ToolTip = "Bilans = stan + dostawy - potrzeby - zamówienia - stan min.";
            this.colBilStMin.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.colBilStMin.Visible = true;
            this.colBilStMin.VisibleIndex = 14;
            this.colBilStMin.Width = 65;
            // 
            // colTyp
            // 
            this.colTyp.Caption = "Typ";
            this.colTyp.FieldName = "Typ";
            this.colTyp.Name = "colTyp";
            this.colTyp.OptionsColumn.AllowEdit = false;
            this.colTyp.OptionsColumn.ReadOnly = true;
            this.colTyp.Visible = true;
            this.colTyp.VisibleIndex = 0;
            this.colTyp.Width = 48;
            // 
            // collZamMoz
            // 
            this.collZamMoz.Caption = "Na zlecenia";
            this.collZamMoz.DisplayFormat.FormatString = "n4";
            this.collZamMoz.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.collZamMoz.FieldName = "RezZlec";
            this.collZamMoz.Name = "collZamMoz";
            this.collZamMoz.OptionsColumn.AllowEdit = false;
            this.collZamMoz.OptionsColumn.ReadOnly = true;
            this.collZamMoz.ToolTip = "Rezerwacje na potrzeby zleceń";
            this.collZamMoz.Visible = true;
            this.collZamMoz.VisibleIndex = 15;
            // 
            // collStanCal
            // 
            this.collStanCal.Caption = "Stan całkowity";
            this.collStanCal.DisplayFormat.FormatString = "n4";
            this.collStanCal.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.collStanCal.FieldName = "StanCalkowity";
            this.collStanCal.Name = "collStanCal";
            this.collStanCal.OptionsColumn.AllowEdit = false;
            this.collStanCal.OptionsColumn.ReadOnly = true;
            this.collStanCal.ToolTip = "Stan całkowity (bez rezerwacji)";
            this.collStanCal.Visible = true;
            this.collStanCal.VisibleIndex = 16;
            // 
            // colOstatniaOperacja
            // 
            this.colOstatniaOperacja.Caption = "Ostatnia Operacja";
            this.colOstatniaOperacja.FieldName = "colOstatniaOperacja";
            this.colOstatniaOperacja.Name = "colOstatniaOperacja";
            this.colOstatniaOperacja.OptionsColumn.AllowEdit = false;
            this.colOstatniaOperacja.OptionsColumn.ReadOnly = true;
            this.colOstatniaOperacja.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // formLay
            // 
            this.formLay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.formLay.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.formLay.LayName = "ListaBrakow";
            this.formLay.Layout1 = null;
            this.formLay.Location = new System.Drawing.Point(822, 12);
            this.formLay.Name = "formLay";
            this.formLay.SaveDetailViews = true;
            this.formLay.Size = new System.Drawing.Size(145, 27);
            this.formLay.TabIndex = 0;
            this.formLay.Tree = null;
            this.formLay.View = this.gridView;
            this.formLay.wybranaKolumnaTree = null;
            // 
            // cmdExit
            // 
            this.cmdExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdExit.Location = new System.Drawing.Point(890, 434);
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.Size = new System.Drawing.Size(77, 22);
            this.cmdExit.StyleController = this.ListaBrakowViewlayoutControl1ConvertedLayout;
            this.cmdExit.TabIndex = 8;
            this.cmdExit.Text = "&Wyjdź";
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            // 
            // ListaBrakowViewlayoutControl1ConvertedLayout
            // 
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Controls.Add(this.xtraTabControl1);
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Controls.Add(this.checkEditPobierajInformacjeOZamowieniach);
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Controls.Add(this.checkTylkoMaterialy);
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Controls.Add(this.cmdZaopatrzenie);
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Controls.Add(this.checTylkoNZbStMin);
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Controls.Add(this.checTylkoNZb);
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Controls.Add(this.cmdZamowienia);
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Controls.Add(this.checkTylkoBraki);
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Controls.Add(this.cmdZlecenia);
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Controls.Add(this.formLay);
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Controls.Add(this.cmdEksport);
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Controls.Add(this.cmdDruk);
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Controls.Add(this.cmdExit);
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Name = "ListaBrakowViewlayoutControl1ConvertedLayout";
            this.ListaBrakowViewlayoutControl1ConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1468, 516, 650, 400);
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
            this.ListaBrakowViewlayoutControl1ConvertedLayout.Size = new System.Drawing.Size(979, 468);
            this.ListaBrakowViewlayoutControl1ConvertedLayout.TabIndex = 19;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(12, 43);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.tabGridView;
            this.xtraTabControl1.Size = new System.Drawing.Size(955, 361);
            this.xtraTabControl1.TabIndex = 21;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabGridView,
            this.tabTreeView});
            // 
            // tabGridView
            // 
            this.tabGridView.Controls.Add(this.gridControl);
            this.tabGridView.Name = "tabGridView";
            this.tabGridView.Size = new System.Drawing.Size(953, 336);
            this.tabGridView.Text = "Tabela";
            // 
            // tabTreeView
            // 
            this.tabTreeView.Controls.Add(this.treeStanNaMagazynie);
            this.tabTreeView.Name = "tabTreeView";
            this.tabTreeView.Size = new System.Drawing.Size(953, 336);
            this.tabTreeView.Text = "Drzewo";
            // 
            // treeStanNaMagazynie
            // 
            this.treeStanNaMagazynie.Location = new System.Drawing.Point(3, 3);
            this.treeStanNaMagazynie.Name = "treeStanNaMagazynie";
            this.treeStanNaMagazynie.Size = new System.Drawing.Size(947, 330);
            this.treeStanNaMagazynie.TabIndex = 0;
            // 
            // checkEditPobierajInformacjeOZamowieniach
            // 
            this.checkEditPobierajInformacjeOZamowieniach.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkEditPobierajInformacjeOZamowieniach.EditValue = true;
            this.checkEditPobierajInformacjeOZamowieniach.Location = new System.Drawing.Point(612, 408);
            this.checkEditPobierajInformacjeOZamowieniach.Name = "checkEditPobierajInformacjeOZamowieniach";
            this.checkEditPobierajInformacjeOZamowieniach.Properties.Caption = "Pobieraj informacje o zamówieniach ZK i ZD";
            this.checkEditPobierajInformacjeOZamowieniach.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkEditPobierajInformacjeOZamowieniach.Size = new System.Drawing.Size(355, 22);
            this.checkEditPobierajInformacjeOZamowieniach.StyleController = this.ListaBrakowViewlayoutControl1ConvertedLayout;
            this.checkEditPobierajInformacjeOZamowieniach.TabIndex = 20;
            // 
            // checkTylkoMaterialy
            // 
            this.checkTylkoMaterialy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkTylkoMaterialy.EditValue = true;
            this.checkTylkoMaterialy.Location = new System.Drawing.Point(506, 408);
            this.checkTylkoMaterialy.Name = "checkTylkoMaterialy";
            this.checkTylkoMaterialy.Properties.Caption = "&Tylko Materiały";
            this.checkTylkoMaterialy.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkTylkoMaterialy.Size = new System.Drawing.Size(102, 22);
            this.checkTylkoMaterialy.StyleController = this.ListaBrakowViewlayoutControl1ConvertedLayout;
            this.checkTylkoMaterialy.TabIndex = 18;
            this.checkTylkoMaterialy.CheckedChanged += new System.EventHandler(this.checkTylkoMaterialy_CheckedChanged);
            // 
            // cmdZaopatrzenie
            // 
            this.cmdZaopatrzenie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdZaopatrzenie.Location = new System.Drawing.Point(608, 434);
            this.cmdZaopatrzenie.Name = "cmdZaopatrzenie";
            this.cmdZaopatrzenie.Size = new System.Drawing.Size(114, 22);
            this.cmdZaopatrzenie.StyleController = this.ListaBrakowViewlayoutControl1ConvertedLayout;
            this.cmdZaopatrzenie.TabIndex = 17;
            this.cmdZaopatrzenie.Text = "Zaopatrzenie";
            this.cmdZaopatrzenie.ToolTip = "Lista zamówień składnika";
            this.cmdZaopatrzenie.Click += new System.EventHandler(this.cmdZaopatrzenie_Click);
            // 
            // checTylkoNZbStMin
            // 
            this.checTylkoNZbStMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checTylkoNZbStMin.Location = new System.Drawing.Point(331, 408);
            this.checTylkoNZbStMin.Name = "checTylkoNZbStMin";
            this.checTylkoNZbStMin.Properties.Caption = "&Tylko niezbilansowane (st.min)";
            this.checTylkoNZbStMin.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checTylkoNZbStMin.Size = new System.Drawing.Size(171, 22);
            this.checTylkoNZbStMin.StyleController = this.ListaBrakowViewlayoutControl1ConvertedLayout;
            this.checTylkoNZbStMin.TabIndex = 16;
            this.checTylkoNZbStMin.CheckedChanged += new System.EventHandler(this.checTylkoNZbStMin_CheckedChanged);
            // 
            // checTylkoNZb
            // 
            this.checTylkoNZb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checTylkoNZb.Location = new System.Drawing.Point(196, 408);
            this.checTylkoNZb.Name = "checTylkoNZb";
            this.checTylkoNZb.Properties.Caption = "&Tylko niezbilansowane";
            this.checTylkoNZb.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checTylkoNZb.Size = new System.Drawing.Size(131, 22);
            this.checTylkoNZb.StyleController = this.ListaBrakowViewlayoutControl1ConvertedLayout;
            this.checTylkoNZb.TabIndex = 15;
            this.checTylkoNZb.CheckedChanged += new System.EventHandler(this.checTylkoNZb_CheckedChanged);
            // 
            // cmdZamowienia
            // 
            this.cmdZamowienia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdZamowienia.Location = new System.Drawing.Point(481, 434);
            this.cmdZamowienia.Name = "cmdZamowienia";
            this.cmdZamowienia.Size = new System.Drawing.Size(123, 22);
            this.cmdZamowienia.StyleController = this.ListaBrakowViewlayoutControl1ConvertedLayout;
            this.cmdZamowienia.TabIndex = 14;
            this.cmdZamowienia.Text = "&Zamówienia";
            this.cmdZamowienia.ToolTip = "Lista zamówień składnika";
            this.cmdZamowienia.Click += new System.EventHandler(this.cmdZamowienia_Click);
            // 
            // checkTylkoBraki
            // 
            this.checkTylkoBraki.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkTylkoBraki.Location = new System.Drawing.Point(12, 408);
            this.checkTylkoBraki.Name = "checkTylkoBraki";
            this.checkTylkoBraki.Properties.Caption = "&Tylko Braki";
            this.checkTylkoBraki.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkTylkoBraki.Size = new System.Drawing.Size(180, 22);
            this.checkTylkoBraki.StyleController = this.ListaBrakowViewlayoutControl1ConvertedLayout;
            this.checkTylkoBraki.TabIndex = 13;
            this.checkTylkoBraki.CheckedChanged += new System.EventHandler(this.checkTylkoBraki_CheckedChanged);
            // 
            // cmdZlecenia
            // 
            this.cmdZlecenia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdZlecenia.Location = new System.Drawing.Point(354, 434);
            this.cmdZlecenia.Name = "cmdZlecenia";
            this.cmdZlecenia.Size = new System.Drawing.Size(123, 22);
            this.cmdZlecenia.StyleController = this.ListaBrakowViewlayoutControl1ConvertedLayout;
            this.cmdZlecenia.TabIndex = 12;
            this.cmdZlecenia.Text = "&Zlecenia";
            this.cmdZlecenia.ToolTip = "Lista zleceń składnika";
            this.cmdZlecenia.Click += new System.EventHandler(this.cmdZlecenia_Click);
            // 
            // cmdEksport
            // 
            this.cmdEksport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEksport.Location = new System.Drawing.Point(726, 434);
            this.cmdEksport.Name = "cmdEksport";
            this.cmdEksport.Size = new System.Drawing.Size(83, 22);
            this.cmdEksport.StyleController = this.ListaBrakowViewlayoutControl1ConvertedLayout;
            this.cmdEksport.TabIndex = 11;
            this.cmdEksport.Text = "&Eksport XLS";
            this.cmdEksport.Click += new System.EventHandler(this.cmdEksport_Click);
            // 
            // cmdDruk
            // 
            this.cmdDruk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDruk.Location = new System.Drawing.Point(813, 434);
            this.cmdDruk.Name = "cmdDruk";
            this.cmdDruk.Size = new System.Drawing.Size(73, 22);
            this.cmdDruk.StyleController = this.ListaBrakowViewlayoutControl1ConvertedLayout;
            this.cmdDruk.TabIndex = 9;
            this.cmdDruk.Text = "&Drukuj";
            this.cmdDruk.Click += new System.EventHandler(this.cmdDruk_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.checkTylkoMaterialyitem,
            this.checTylkoNZbStMinitem,
            this.checTylkoNZbitem,
            this.checkTylkoBrakiitem,
            this.emptySpaceItem1,
            this.FormLayitem,
            this.emptySpaceItem2,
            this.cmdZleceniaitem,
            this.cmdZamowieniaitem,
            this.cmdZaopatrzenieitem,
            this.cmdEksportitem,
            this.cmdDrukitem,
            this.cmdExititem,
            this.layoutControlItem1,
            this.layoutControlItem2});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(979, 468);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // checkTylkoMaterialyitem
            // 
            this.checkTylkoMaterialyitem.Control = this.checkTylkoMaterialy;
            this.checkTylkoMaterialyitem.Location = new System.Drawing.Point(494, 396);
            this.checkTylkoMaterialyitem.Name = "checkTylkoMaterialyitem";
            this.checkTylkoMaterialyitem.Size = new System.Drawing.Size(106, 26);
            this.checkTylkoMaterialyitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkTylkoMaterialyitem.TextVisible = false;
            // 
            // checTylkoNZbStMinitem
            // 
            this.checTylkoNZbStMinitem.Control = this.checTylkoNZbStMin;
            this.checTylkoNZbStMinitem.Location = new System.Drawing.Point(319, 396);
            this.checTylkoNZbStMinitem.Name = "checTylkoNZbStMinitem";
            this.checTylkoNZbStMinitem.Size = new System.Drawing.Size(175, 26);
            this.checTylkoNZbStMinitem.TextSize = new System.Drawing.Size(0, 0);
            this.checTylkoNZbStMinitem.TextVisible = false;
            // 
            // checTylkoNZbitem
            // 
            this.checTylkoNZbitem.Control = this.checTylkoNZb;
            this.checTylkoNZbitem.Location = new System.Drawing.Point(184, 396);
            this.checTylkoNZbitem.Name = "checTylkoNZbitem";
            this.checTylkoNZbitem.Size = new System.Drawing.Size(135, 26);
            this.checTylkoNZbitem.TextSize = new System.Drawing.Size(0, 0);
            this.checTylkoNZbitem.TextVisible = false;
            // 
            // checkTylkoBrakiitem
            // 
            this.checkTylkoBrakiitem.Control = this.checkTylkoBraki;
            this.checkTylkoBrakiitem.Location = new System.Drawing.Point(0, 396);
            this.checkTylkoBrakiitem.Name = "checkTylkoBrakiitem";
            this.checkTylkoBrakiitem.Size = new System.Drawing.Size(184, 26);
            this.checkTylkoBrakiitem.TextSize = new System.Drawing.Size(0, 0);
            this.checkTylkoBrakiitem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(810, 31);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // FormLayitem
            // 
            this.FormLayitem.Control = this.formLay;
            this.FormLayitem.Location = new System.Drawing.Point(810, 0);
            this.FormLayitem.MaxSize = new System.Drawing.Size(149, 31);
            this.FormLayitem.MinSize = new System.Drawing.Size(149, 31);
            this.FormLayitem.Name = "FormLayitem";
            this.FormLayitem.Size = new System.Drawing.Size(149, 31);
            this.FormLayitem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.FormLayitem.TextSize = new System.Drawing.Size(0, 0);
            this.FormLayitem.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 422);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(342, 26);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // cmdZleceniaitem
            // 
            this.cmdZleceniaitem.Control = this.cmdZlecenia;
            this.cmdZleceniaitem.Location = new System.Drawing.Point(342, 422);
            this.cmdZleceniaitem.Name = "cmdZleceniaitem";
            this.cmdZleceniaitem.Size = new System.Drawing.Size(127, 26);
            this.cmdZleceniaitem.TextSize = new System.Drawing.Size(0, 0);
            this.cmdZleceniaitem.TextVisible = false;
            // 
            // cmdZamowieniaitem
            // 
            this.cmdZamowieniaitem.Control = this.cmdZamowienia;
            this.cmdZamowieniaitem.Location = new System.Drawing.Point(469, 422);
            this.cmdZamowieniaitem.Name = "cmdZamowieniaitem";
            this.cmdZamowieniaitem.Size = new System.Drawing.Size(127, 26);
            this.cmdZamowieniaitem.TextSize = new System.Drawing.Size(0, 0);
            this.cmdZamowieniaitem.TextVisible = false;
            // 
            // cmdZaopatrzenieitem
            // 
            this.cmdZaopatrzenieitem.Control = this.cmdZaopatrzenie;
            this.cmdZaopatrzenieitem.Location = new System.Drawing.Point(596, 422);
            this.cmdZaopatrzenieitem.Name = "cmdZaopatrzenieitem";
            this.cmdZaopatrzenieitem.Size = new System.Drawing.Size(118, 26);
            this.cmdZaopatrzenieitem.TextSize = new System.Drawing.Size(0, 0);
            this.cmdZaopatrzenieitem.TextVisible = false;
            // 
            // cmdEksportitem
            // 
            this.cmdEksportitem.Control = this.cmdEksport;
            this.cmdEksportitem.Location = new System.Drawing.Point(714, 422);
            this.cmdEksportitem.Name = "cmdEksportitem";
            this.cmdEksportitem.Size = new System.Drawing.Size(87, 26);
            this.cmdEksportitem.TextSize = new System.Drawing.Size(0, 0);
            this.cmdEksportitem.TextVisible = false;
            // 
            // cmdDrukitem
            // 
            this.cmdDrukitem.Control = this.cmdDruk;
            this.cmdDrukitem.Location = new System.Drawing.Point(801, 422);
            this.cmdDrukitem.Name = "cmdDrukitem";
            this.cmdDrukitem.Size = new System.Drawing.Size(77, 26);
            this.cmdDrukitem.TextSize = new System.Drawing.Size(0, 0);
            this.cmdDrukitem.TextVisible = false;
            // 
            // cmdExititem
            // 
            this.cmdExititem.Control = this.cmdExit;
            this.cmdExititem.Location = new System.Drawing.Point(878, 422);
            this.cmdExititem.Name = "cmdExititem";
            this.cmdExititem.Size = new System.Drawing.Size(81, 26);
            this.cmdExititem.TextSize = new System.Drawing.Size(0, 0);
            this.cmdExititem.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.checkEditPobierajInformacjeOZamowieniach;
            this.layoutControlItem1.Location = new System.Drawing.Point(600, 396);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(359, 26);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.xtraTabControl1;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 31);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(959, 365);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // saveFileExcel
            // 
            this.saveFileExcel.DefaultExt = "XLSX";
            this.saveFileExcel.FileName = "Braki";
            this.saveFileExcel.Filter = "Excel (*.XLSX)|*.XLSX";
            this.saveFileExcel.Title = "Wskaż plik do eksportu";
            // 
            // printingSystem
            // 
            this.printingSystem.Links.AddRange(new object[] {
            this.grigLink});
            // 
            // grigLink
            // 
            this.grigLink.Component = this.gridControl;
            this.grigLink.PrintingSystemBase = this.printingSystem;
            // 
            // ListaBrakowView
            // 
            this.ClientSize = new System.Drawing.Size(979, 468);
            this.Controls.Add(this.ListaBrakowViewlayoutControl1ConvertedLayout);
            this.IconOptions.ShowIcon = false;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "ListaBrakowView";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bilansowanie";
            this.Activated += new System.EventHandler(this.ListaBrakow_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ListaBrakowView_FormClosing);
            this.Load += new System.EventHandler(this.ListaBrakow_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListaBrakowView_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewStanNaMagazynie)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvMagazyny)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMagazyn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvBraki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsBraki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewStanyWjednostkach)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ListaBrakowViewlayoutControl1ConvertedLayout)).EndInit();
            this.ListaBrakowViewlayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tabGridView.ResumeLayout(false);
            this.tabTreeView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeStanNaMagazynie)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPobierajInformacjeOZamowieniach.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTylkoMaterialy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checTylkoNZbStMin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checTylkoNZb.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTylkoBraki.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTylkoMaterialyitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checTylkoNZbStMinitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checTylkoNZbitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTylkoBrakiitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FormLayitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdZleceniaitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdZamowieniaitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdZaopatrzenieitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEksportitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdDrukitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdExititem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
