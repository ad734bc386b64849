namespace Alrizo.GUI.Forms.ZleceniaForms
{
	partial class SklanikiZleceniaWidok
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
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.gridControlOperacje = new DevExpress.XtraGrid.GridControl();
			this.xpCollectionOperacje = new DevExpress.Xpo.XPCollection(this.components);
			this.gridViewOperacje = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnOperacjeZlecenie = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnOperacjeNazwa = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnOperacjeSymbol = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colIlosc = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colStawkaAkord = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCalcEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
			this.colStawkaGodz = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTj = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTpz = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridControlProdukty = new DevExpress.XtraGrid.GridControl();
			this.gridViewProdukty = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnProduktyTowarNazwa = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnProduktyTowarKod = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnProduktyZlecenie = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnProduktyWydzial = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnProduktyStawka = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCalcEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
			this.gridColumnProduktyKosztyNarzutMaterialow = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnProduktyKosztyNarzutRobocizny = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnProduktyKosztyNarzutZarzadu = new DevExpress.XtraGrid.Columns.GridColumn();
			this.simpleButtonZamknij = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonZmienWydzial = new DevExpress.XtraEditors.SimpleButton();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
			this.layoutControlGroupOperacje = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroupProdukty = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlOperacje)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xpCollectionOperacje)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewOperacje)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCalcEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlProdukty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewProdukty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCalcEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupOperacje)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupProdukty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.Controls.Add(this.gridControlOperacje);
			this.layoutControl1.Controls.Add(this.gridControlProdukty);
			this.layoutControl1.Controls.Add(this.simpleButtonZamknij);
			this.layoutControl1.Controls.Add(this.simpleButtonZmienWydzial);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(951, 527);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// gridControlOperacje
			// 
			this.gridControlOperacje.DataSource = this.xpCollectionOperacje;
			this.gridControlOperacje.Location = new System.Drawing.Point(24, 47);
			this.gridControlOperacje.MainView = this.gridViewOperacje;
			this.gridControlOperacje.Name = "gridControlOperacje";
			this.gridControlOperacje.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemCalcEdit1});
			this.gridControlOperacje.Size = new System.Drawing.Size(903, 430);
			this.gridControlOperacje.TabIndex = 5;
			this.gridControlOperacje.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridViewOperacje});
			// 
			// xpCollectionOperacje
			// 
			this.xpCollectionOperacje.LoadingEnabled = false;
			this.xpCollectionOperacje.ObjectType = typeof(Alrizo.Baza.Tabele.XpoZleceniaOperacje);
			// 
			// gridViewOperacje
			// 
			this.gridViewOperacje.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gridColumnOperacjeZlecenie,
			this.gridColumnOperacjeNazwa,
			this.gridColumnOperacjeSymbol,
			this.colIlosc,
			this.colStawkaAkord,
			this.colStawkaGodz,
			this.colTj,
			this.colTpz});
			this.gridViewOperacje.GridControl = this.gridControlOperacje;
			this.gridViewOperacje.Name = "gridViewOperacje";
			this.gridViewOperacje.OptionsDetail.EnableMasterViewMode = false;
			this.gridViewOperacje.OptionsView.ShowAutoFilterRow = true;
			this.gridViewOperacje.OptionsView.ShowFooter = true;
			// 
			// gridColumnOperacjeZlecenie
			// 
			this.gridColumnOperacjeZlecenie.Caption = "Zlecenie";
			this.gridColumnOperacjeZlecenie.FieldName = "Zlecenie.PelnyNumer";
			this.gridColumnOperacjeZlecenie.Name = "gridColumnOperacjeZlecenie";
			this.gridColumnOperacjeZlecenie.OptionsColumn.AllowEdit = false;
			this.gridColumnOperacjeZlecenie.OptionsColumn.ReadOnly = true;
			this.gridColumnOperacjeZlecenie.Visible = true;
			this.gridColumnOperacjeZlecenie.VisibleIndex = 0;
			// 
			// gridColumnOperacjeNazwa
			// 
			this.gridColumnOperacjeNazwa.Caption = "Nazwa";
			this.gridColumnOperacjeNazwa.FieldName = "Operacja.Nazwa";
			this.gridColumnOperacjeNazwa.Name = "gridColumnOperacjeNazwa";
			this.gridColumnOperacjeNazwa.OptionsColumn.AllowEdit = false;
			this.gridColumnOperacjeNazwa.OptionsColumn.ReadOnly = true;
			this.gridColumnOperacjeNazwa.Visible = true;
			this.gridColumnOperacjeNazwa.VisibleIndex = 1;
			// 
			// gridColumnOperacjeSymbol
			// 
			this.gridColumnOperacjeSymbol.Caption = "Symbol";
			this.gridColumnOperacjeSymbol.FieldName = "Operacja.Symbol";
			this.gridColumnOperacjeSymbol.Name = "gridColumnOperacjeSymbol";
			this.gridColumnOperacjeSymbol.OptionsColumn.AllowEdit = false;
			this.gridColumnOperacjeSymbol.OptionsColumn.ReadOnly = true;
			this.gridColumnOperacjeSymbol.Visible = true;
			this.gridColumnOperacjeSymbol.VisibleIndex = 2;
			// 
			// colIlosc
			// 
			this.colIlosc.FieldName = "Ilosc";
			this.colIlosc.Name = "colIlosc";
			this.colIlosc.OptionsColumn.AllowEdit = false;
			this.colIlosc.OptionsColumn.ReadOnly = true;
			this.colIlosc.Visible = true;
			this.colIlosc.VisibleIndex = 7;
			// 
			// colStawkaAkord
			// 
			this.colStawkaAkord.ColumnEdit = this.repositoryItemCalcEdit1;
			this.colStawkaAkord.FieldName = "StawkaAkord";
			this.colStawkaAkord.Name = "colStawkaAkord";
			this.colStawkaAkord.Visible = true;
			this.colStawkaAkord.VisibleIndex = 3;
			// 
			// repositoryItemCalcEdit1
			// 
			this.repositoryItemCalcEdit1.AutoHeight = false;
			this.repositoryItemCalcEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemCalcEdit1.Name = "repositoryItemCalcEdit1";
			// 
			// colStawkaGodz
			// 
			this.colStawkaGodz.ColumnEdit = this.repositoryItemCalcEdit1;
			this.colStawkaGodz.FieldName = "StawkaGodz";
			this.colStawkaGodz.Name = "colStawkaGodz";
			this.colStawkaGodz.Visible = true;
			this.colStawkaGodz.VisibleIndex = 4;
			// 
			// colTj
			// 
			this.colTj.ColumnEdit = this.repositoryItemCalcEdit1;
			this.colTj.FieldName = "Tj";
			this.colTj.Name = "colTj";
			this.colTj.Visible = true;
			this.colTj.VisibleIndex = 5;
			// 
			// colTpz
			// 
			this.colTpz.ColumnEdit = this.repositoryItemCalcEdit1;
			this.colTpz.FieldName = "Tpz";
			this.colTpz.Name = "colTpz";
			this.colTpz.Visible = true;
			this.colTpz.VisibleIndex = 6;
			// 
			// gridControlProdukty
			// 
			this.gridControlProdukty.Location = new System.Drawing.Point(24, 47);
			this.gridControlProdukty.MainView = this.gridViewProdukty;
			this.gridControlProdukty.Name = "gridControlProdukty";
			this.gridControlProdukty.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemCalcEdit2});
			this.gridControlProdukty.Size = new System.Drawing.Size(903, 404);
			this.gridControlProdukty.TabIndex = 4;
			this.gridControlProdukty.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridViewProdukty});
			// 
			// gridViewProdukty
			// 
			this.gridViewProdukty.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gridColumnProduktyTowarNazwa,
			this.gridColumnProduktyTowarKod,
			this.gridColumnProduktyZlecenie,
			this.gridColumnProduktyWydzial,
			this.gridColumnProduktyStawka,
			this.gridColumnProduktyKosztyNarzutMaterialow,
			this.gridColumnProduktyKosztyNarzutRobocizny,
			this.gridColumnProduktyKosztyNarzutZarzadu});
			this.gridViewProdukty.GridControl = this.gridControlProdukty;
			this.gridViewProdukty.Name = "gridViewProdukty";
			this.gridViewProdukty.OptionsDetail.EnableMasterViewMode = false;
			this.gridViewProdukty.OptionsView.ShowAutoFilterRow = true;
			this.gridViewProdukty.OptionsView.ShowFooter = true;
			// 
			// gridColumnProduktyTowarNazwa
			// 
			this.gridColumnProduktyTowarNazwa.Caption = "Nazwa";
			this.gridColumnProduktyTowarNazwa.FieldName = "Towar.Nazwa";
			this.gridColumnProduktyTowarNazwa.Name = "gridColumnProduktyTowarNazwa";
			this.gridColumnProduktyTowarNazwa.OptionsColumn.AllowEdit = false;
			this.gridColumnProduktyTowarNazwa.OptionsColumn.ReadOnly = true;
			this.gridColumnProduktyTowarNazwa.Visible = true;
			this.gridColumnProduktyTowarNazwa.VisibleIndex = 0;
			// 
			// gridColumnProduktyTowarKod
			// 
			this.gridColumnProduktyTowarKod.Caption = "Kod";
			this.gridColumnProduktyTowarKod.FieldName = "Towar.Kod";
			this.gridColumnProduktyTowarKod.Name = "gridColumnProduktyTowarKod";
			this.gridColumnProduktyTowarKod.OptionsColumn.AllowEdit = false;
			this.gridColumnProduktyTowarKod.OptionsColumn.ReadOnly = true;
			this.gridColumnProduktyTowarKod.Visible = true;
			this.gridColumnProduktyTowarKod.VisibleIndex = 1;
			// 
			// gridColumnProduktyZlecenie
			// 
			this.gridColumnProduktyZlecenie.Caption = "Zlecenie";
			this.gridColumnProduktyZlecenie.FieldName = "ZlecenieProdukcyjne.PelnyNumer";
			this.gridColumnProduktyZlecenie.Name = "gridColumnProduktyZlecenie";
			this.gridColumnProduktyZlecenie.OptionsColumn.AllowEdit = false;
			this.gridColumnProduktyZlecenie.OptionsColumn.ReadOnly = true;
			this.gridColumnProduktyZlecenie.Visible = true;
			this.gridColumnProduktyZlecenie.VisibleIndex = 2;
			// 
			// gridColumnProduktyWydzial
			// 
			this.gridColumnProduktyWydzial.Caption = "Wydział";
			this.gridColumnProduktyWydzial.FieldName = "Wydzial.Symbol";
			this.gridColumnProduktyWydzial.Name = "gridColumnProduktyWydzial";
			this.gridColumnProduktyWydzial.OptionsColumn.AllowEdit = false;
			this.gridColumnProduktyWydzial.OptionsColumn.ReadOnly = true;
			this.gridColumnProduktyWydzial.Visible = true;
			this.gridColumnProduktyWydzial.VisibleIndex = 3;
			// 
			// gridColumnProduktyStawka
			// 
			this.gridColumnProduktyStawka.Caption = "Stawka";
			this.gridColumnProduktyStawka.ColumnEdit = this.repositoryItemCalcEdit2;
			this.gridColumnProduktyStawka.FieldName = "Stawka";
			this.gridColumnProduktyStawka.Name = "gridColumnProduktyStawka";
			this.gridColumnProduktyStawka.Visible = true;
			this.gridColumnProduktyStawka.VisibleIndex = 4;
			// 
			// repositoryItemCalcEdit2
			// 
			this.repositoryItemCalcEdit2.AutoHeight = false;
			this.repositoryItemCalcEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemCalcEdit2.Name = "repositoryItemCalcEdit2";
			// 
			// gridColumnProduktyKosztyNarzutMaterialow
			// 
			this.gridColumnProduktyKosztyNarzutMaterialow.Caption = "Koszty narzut materiałów";
			this.gridColumnProduktyKosztyNarzutMaterialow.ColumnEdit = this.repositoryItemCalcEdit2;
			this.gridColumnProduktyKosztyNarzutMaterialow.FieldName = "KosztyNarzutMaterialow";
			this.gridColumnProduktyKosztyNarzutMaterialow.Name = "gridColumnProduktyKosztyNarzutMaterialow";
			this.gridColumnProduktyKosztyNarzutMaterialow.Visible = true;
			this.gridColumnProduktyKosztyNarzutMaterialow.VisibleIndex = 5;
			// 
			// gridColumnProduktyKosztyNarzutRobocizny
			// 
			this.gridColumnProduktyKosztyNarzutRobocizny.Caption = "Koszty narzut robocizny";
			this.gridColumnProduktyKosztyNarzutRobocizny.ColumnEdit = this.repositoryItemCalcEdit2;
			this.gridColumnProduktyKosztyNarzutRobocizny.FieldName = "KosztyNarzutRobocizny";
			this.gridColumnProduktyKosztyNarzutRobocizny.Name = "gridColumnProduktyKosztyNarzutRobocizny";
			this.gridColumnProduktyKosztyNarzutRobocizny.Visible = true;
			this.gridColumnProduktyKosztyNarzutRobocizny.VisibleIndex = 6;
			// 
			// gridColumnProduktyKosztyNarzutZarzadu
			// 
			this.gridColumnProduktyKosztyNarzutZarzadu.Caption = "Koszty narzut zarządu";
			this.gridColumnProduktyKosztyNarzutZarzadu.ColumnEdit = this.repositoryItemCalcEdit2;
			this.gridColumnProduktyKosztyNarzutZarzadu.FieldName = "KosztyNarzutZarzadu";
			this.gridColumnProduktyKosztyNarzutZarzadu.Name = "gridColumnProduktyKosztyNarzutZarzadu";
			this.gridColumnProduktyKosztyNarzutZarzadu.Visible = true;
			this.gridColumnProduktyKosztyNarzutZarzadu.VisibleIndex = 7;
			// 
			// simpleButtonZamknij
			// 
			this.simpleButtonZamknij.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.simpleButtonZamknij.Location = new System.Drawing.Point(715, 493);
			this.simpleButtonZamknij.Name = "simpleButtonZamknij";
			this.simpleButtonZamknij.Size = new System.Drawing.Size(224, 22);
			this.simpleButtonZamknij.StyleController = this.layoutControl1;
			this.simpleButtonZamknij.TabIndex = 6;
			this.simpleButtonZamknij.Text = "Zamknij";
			this.simpleButtonZamknij.Click += new System.EventHandler(this.simpleButtonZamknij_Click);
			// 
			// simpleButtonZmienWydzial
			// 
			this.simpleButtonZmienWydzial.Location = new System.Drawing.Point(632, 455);
			this.simpleButtonZmienWydzial.Name = "simpleButtonZmienWydzial";
			this.simpleButtonZmienWydzial.Size = new System.Drawing.Size(295, 22);
			this.simpleButtonZmienWydzial.StyleController = this.layoutControl1;
			this.simpleButtonZmienWydzial.TabIndex = 7;
			this.simpleButtonZmienWydzial.Text = "Zmień wydział";
			this.simpleButtonZmienWydzial.Click += new System.EventHandler(this.simpleButtonZmienWydzial_Click);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.tabbedControlGroup1,
			this.layoutControlItem3,
			this.emptySpaceItem2});
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Size = new System.Drawing.Size(951, 527);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// tabbedControlGroup1
			// 
			this.tabbedControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.tabbedControlGroup1.Name = "tabbedControlGroup1";
			this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroupProdukty;
			this.tabbedControlGroup1.Size = new System.Drawing.Size(931, 481);
			this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlGroupOperacje,
			this.layoutControlGroupProdukty});
			// 
			// layoutControlGroupOperacje
			// 
			this.layoutControlGroupOperacje.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem2});
			this.layoutControlGroupOperacje.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroupOperacje.Name = "layoutControlGroupOperacje";
			this.layoutControlGroupOperacje.Size = new System.Drawing.Size(907, 434);
			this.layoutControlGroupOperacje.Text = "Operacje";
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.gridControlOperacje;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(907, 434);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlGroupProdukty
			// 
			this.layoutControlGroupProdukty.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem1,
			this.layoutControlItem4,
			this.emptySpaceItem1});
			this.layoutControlGroupProdukty.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroupProdukty.Name = "layoutControlGroupProdukty";
			this.layoutControlGroupProdukty.Size = new System.Drawing.Size(907, 434);
			this.layoutControlGroupProdukty.Text = "Produkty";
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.gridControlProdukty;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(907, 408);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.simpleButtonZmienWydzial;
			this.layoutControlItem4.Location = new System.Drawing.Point(608, 408);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(299, 26);
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 408);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(608, 26);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.simpleButtonZamknij;
			this.layoutControlItem3.Location = new System.Drawing.Point(703, 481);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new System.Drawing.Size(228, 26);
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(0, 481);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(703, 26);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// SklanikiZleceniaWidok
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(951, 527);
			this.Controls.Add(this.layoutControl1);
			this.Name = "SklanikiZleceniaWidok";
			this.Text = "Składniki zlecenia";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SklanikiZleceniaWidok_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlOperacje)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xpCollectionOperacje)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewOperacje)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCalcEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlProdukty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewProdukty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCalcEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupOperacje)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupProdukty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			this.ResumeLayout(false);
		}

		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraGrid.GridControl gridControlOperacje;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewOperacje;
		private DevExpress.XtraGrid.GridControl gridControlProdukty;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewProdukty;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupProdukty;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.Xpo.XPCollection xpCollectionOperacje;
		private DevExpress.XtraEditors.SimpleButton simpleButtonZamknij;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraEditors.SimpleButton simpleButtonZmienWydzial;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnProduktyTowarNazwa;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnProduktyTowarKod;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupOperacje;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnOperacjeZlecenie;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnOperacjeNazwa;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnOperacjeSymbol;
		private DevExpress.XtraGrid.Columns.GridColumn colIlosc;
		private DevExpress.XtraGrid.Columns.GridColumn colStawkaAkord;
		private DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit repositoryItemCalcEdit1;
		private DevExpress.XtraGrid.Columns.GridColumn colStawkaGodz;
		private DevExpress.XtraGrid.Columns.GridColumn colTj;
		private DevExpress.XtraGrid.Columns.GridColumn colTpz;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnProduktyZlecenie;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnProduktyWydzial;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnProduktyStawka;
		private DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit repositoryItemCalcEdit2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnProduktyKosztyNarzutMaterialow;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnProduktyKosztyNarzutRobocizny;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnProduktyKosztyNarzutZarzadu;
	}
}
