using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq; 
using System.Data;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Xpo;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data.Filtering;

namespace Alrizo {
public class ZestDokZlec:DevExpress.XtraEditors.XtraForm
	{
		private DevExpress.XtraEditors.SimpleButton btnExit;
		private DevExpress.XtraEditors.SimpleButton cmdDruk;
		private DevExpress.XtraEditors.SimpleButton cmdEksport;
		private SaveFileDialog saveFileExcel;
		private Alrizo.Baza.Controls.FormLay formLay;
		private Alrizo.Baza.Ds.DsZestDokZlec dsZestDokZlec;
		private DevExpress.XtraLayout.LayoutControl ZestDokZleclayoutControl1ConvertedLayout;
		private DevExpress.XtraGrid.GridControl grid;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView;
		private DevExpress.XtraGrid.Columns.GridColumn colZlecenie;
		private DevExpress.XtraGrid.Columns.GridColumn colData;
		private DevExpress.XtraGrid.Columns.GridColumn colNumer;
		private DevExpress.XtraGrid.Columns.GridColumn colWartPW;
		private DevExpress.XtraGrid.Columns.GridColumn gridRoznica;
		private DevExpress.XtraGrid.Columns.GridColumn colDataDok;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem griditem;
		private DevExpress.XtraLayout.LayoutControlItem cmdDrukitem;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.LayoutControlItem btnExititem;
		private DevExpress.XtraLayout.LayoutControlItem cmdEksportitem;
		private DevExpress.XtraLayout.LayoutControlItem FormLayitem;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.Xpo.XPServerCollectionSource xpServerCollectionSourceDokumenty;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTypDokumentu;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnZlecenie;
        private DevExpress.Xpo.Session _session;

        public ZestDokZlec()
        {
            _session = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje();
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.Dpi;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (_session != null))
            {
                _session.Dispose();
                _session = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZestDokZlec));
            this.btnExit = new DevExpress.XtraEditors.SimpleButton();
            this.ZestDokZleclayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.grid = new DevExpress.XtraGrid.GridControl();
            this.xpServerCollectionSourceDokumenty = new DevExpress.Xpo.XPServerCollectionSource(this.components);
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colZlecenie = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colData = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNumer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWartPW = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridRoznica = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDataDok = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnTypDokumentu = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnZlecenie = new DevExpress.XtraGrid.Columns.GridColumn();
            this.formLay = new Alrizo.Baza.Controls.FormLay();
            this.cmdDruk = new DevExpress.XtraEditors.SimpleButton();
            this.cmdEksport = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.griditem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cmdDrukitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.btnExititem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cmdEksportitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.FormLayitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.dsZestDokZlec = new Alrizo.Baza.Ds.DsZestDokZlec();
            this.saveFileExcel = new System.Windows.Forms.SaveFileDialog();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.ZestDokZleclayoutControl1ConvertedLayout)).BeginInit();
            this.ZestDokZleclayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpServerCollectionSourceDokumenty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.griditem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdDrukitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExititem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEksportitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FormLayitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsZestDokZlec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(1354, 890);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(226, 32);
            this.btnExit.StyleController = this.ZestDokZleclayoutControl1ConvertedLayout;
            this.btnExit.TabIndex = 5;
            this.btnExit.Text = "&Wyjdź";
            // 
            // ZestDokZleclayoutControl1ConvertedLayout
            // 
            this.ZestDokZleclayoutControl1ConvertedLayout.Controls.Add(this.grid);
            this.ZestDokZleclayoutControl1ConvertedLayout.Controls.Add(this.formLay);
            this.ZestDokZleclayoutControl1ConvertedLayout.Controls.Add(this.cmdDruk);
            this.ZestDokZleclayoutControl1ConvertedLayout.Controls.Add(this.cmdEksport);
            this.ZestDokZleclayoutControl1ConvertedLayout.Controls.Add(this.btnExit);
            this.ZestDokZleclayoutControl1ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ZestDokZleclayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.ZestDokZleclayoutControl1ConvertedLayout.Name = "ZestDokZleclayoutControl1ConvertedLayout";
            this.ZestDokZleclayoutControl1ConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2056, 597, 975, 600);
            this.ZestDokZleclayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
            this.ZestDokZleclayoutControl1ConvertedLayout.Size = new System.Drawing.Size(1592, 970);
            this.ZestDokZleclayoutControl1ConvertedLayout.TabIndex = 17;
            // 
            // grid
            // 
            this.grid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.grid.DataSource = this.xpServerCollectionSourceDokumenty;
            this.grid.Location = new System.Drawing.Point(12, 12);
            this.grid.MainView = this.gridView;
            this.grid.Name = "grid";
            this.grid.ShowOnlyPredefinedDetails = true;
            this.grid.Size = new System.Drawing.Size(1338, 946);
            this.grid.TabIndex = 0;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView,
            this.gridView1});
            this.grid.Click += new System.EventHandler(this.grid_Click);
            // 
            // xpServerCollectionSourceDokumenty
            // 
            this.xpServerCollectionSourceDokumenty.DisplayableProperties = resources.GetString("xpServerCollectionSourceDokumenty.DisplayableProperties");
            this.xpServerCollectionSourceDokumenty.ObjectType = typeof(Alrizo.Baza.Tabele.XpoDokumenty);
            this.xpServerCollectionSourceDokumenty.ResolveSession += new DevExpress.Xpo.ResolveSessionEventHandler(this.xpServerCollectionSourceDokumenty_ResolveSession);
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colZlecenie,
            this.colData,
            this.colNumer,
            this.colWartPW,
            this.gridRoznica,
            this.colDataDok,
            this.gridColumnTypDokumentu,
            this.gridColumnZlecenie});
            this.gridView.GridControl = this.grid;
            this.gridView.GroupCount = 1;
            this.gridView.GroupPanelText = "Panel grupowania";
            this.gridView.Name = "gridView";
            this.gridView.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleAlways;
            this.gridView.OptionsView.ShowAutoFilterRow = true;
            this.gridView.OptionsView.ShowFooter = true;
            this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnZlecenie, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colData, DevExpress.Data.ColumnSortOrder.Descending)});
            // 
            // colZlecenie
            // 
            this.colZlecenie.Caption = "Zlecenie produkcyjne";
            this.colZlecenie.FieldName = "ZlecProd.PelnyNumer";
            this.colZlecenie.Name = "colZlecenie";
            this.colZlecenie.OptionsColumn.AllowEdit = false;
            this.colZlecenie.OptionsColumn.ReadOnly = true;
            this.colZlecenie.Visible = true;
            this.colZlecenie.VisibleIndex = 0;
            this.colZlecenie.Width = 119;
            // 
            // colData
            // 
            this.colData.Caption = "Data";
            this.colData.FieldName = "ZlecProd.DataRozpoczecia";
            this.colData.Name = "colData";
            this.colData.OptionsColumn.AllowEdit = false;
            this.colData.OptionsColumn.ReadOnly = true;
            this.colData.Visible = true;
            this.colData.VisibleIndex = 1;
            this.colData.Width = 116;
            // 
            // colNumer
            // 
            this.colNumer.Caption = "Numer";
            this.colNumer.FieldName = "Numer";
            this.colNumer.Name = "colNumer";
            this.colNumer.OptionsColumn.AllowEdit = false;
            this.colNumer.OptionsColumn.ReadOnly = true;
            this.colNumer.Visible = true;
            this.colNumer.VisibleIndex = 3;
            this.colNumer.Width = 159;
            // 
            // colWartPW
            // 
            this.colWartPW.Caption = "Wartość";
            this.colWartPW.DisplayFormat.FormatString = "n4";
            this.colWartPW.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colWartPW.FieldName = "Wartosc";
            this.colWartPW.GroupFormat.FormatString = "n4";
            this.colWartPW.GroupFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colWartPW.Name = "colWartPW";
            this.colWartPW.OptionsColumn.AllowEdit = false;
            this.colWartPW.OptionsColumn.ReadOnly = true;
            this.colWartPW.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Wartosc", "{0:n4}", 0M)});
            this.colWartPW.Visible = true;
            this.colWartPW.VisibleIndex = 4;
            this.colWartPW.Width = 221;
            // 
            // gridRoznica
            // 
            this.gridRoznica.Caption = "Różnica";
            this.gridRoznica.FieldName = "Roznica";
            this.gridRoznica.Name = "gridRoznica";
            this.gridRoznica.OptionsColumn.AllowEdit = false;
            this.gridRoznica.OptionsColumn.ReadOnly = true;
            // 
            // colDataDok
            // 
            this.colDataDok.Caption = "Data dokumentu";
            this.colDataDok.FieldName = "DataDok";
            this.colDataDok.Name = "colDataDok";
            this.colDataDok.OptionsColumn.AllowEdit = false;
            this.colDataDok.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnTypDokumentu
            // 
            this.gridColumnTypDokumentu.Caption = "Typ dokumentu";
            this.gridColumnTypDokumentu.FieldName = "Typ";
            this.gridColumnTypDokumentu.MinWidth = 30;
            this.gridColumnTypDokumentu.Name = "gridColumnTypDokumentu";
            this.gridColumnTypDokumentu.OptionsColumn.AllowEdit = false;
            this.gridColumnTypDokumentu.OptionsColumn.ReadOnly = true;
            this.gridColumnTypDokumentu.Visible = true;
            this.gridColumnTypDokumentu.VisibleIndex = 2;
            this.gridColumnTypDokumentu.Width = 112;
            // 
            // gridColumnZlecenie
            // 
            this.gridColumnZlecenie.Caption = "Zlecenie";
            this.gridColumnZlecenie.FieldName = "ZlecProd.Zlecenie.Numer";
            this.gridColumnZlecenie.MinWidth = 30;
            this.gridColumnZlecenie.Name = "gridColumnZlecenie";
            this.gridColumnZlecenie.OptionsColumn.AllowEdit = false;
            this.gridColumnZlecenie.OptionsColumn.ReadOnly = true;
            this.gridColumnZlecenie.Visible = true;
            this.gridColumnZlecenie.VisibleIndex = 0;
            this.gridColumnZlecenie.Width = 112;
            // 
            // formLay
            // 
            this.formLay.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.formLay.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.formLay.LayName = "ZestDokZlec";
            this.formLay.Layout1 = null;
            this.formLay.Location = new System.Drawing.Point(1354, 12);
            this.formLay.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.formLay.Name = "formLay";
            this.formLay.SaveDetailViews = true;
            this.formLay.Size = new System.Drawing.Size(226, 63);
            this.formLay.TabIndex = 16;
            this.formLay.Tree = null;
            this.formLay.View = this.gridView;
            this.formLay.wybranaKolumnaTree = null;
            // 
            // cmdDruk
            // 
            this.cmdDruk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cmdDruk.Location = new System.Drawing.Point(1354, 854);
            this.cmdDruk.Name = "cmdDruk";
            this.cmdDruk.Size = new System.Drawing.Size(226, 32);
            this.cmdDruk.StyleController = this.ZestDokZleclayoutControl1ConvertedLayout;
            this.cmdDruk.TabIndex = 15;
            this.cmdDruk.Text = "&Drukuj";
            this.cmdDruk.Click += new System.EventHandler(this.cmdDruk_Click);
            // 
            // cmdEksport
            // 
            this.cmdEksport.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cmdEksport.Location = new System.Drawing.Point(1354, 926);
            this.cmdEksport.Name = "cmdEksport";
            this.cmdEksport.Size = new System.Drawing.Size(226, 32);
            this.cmdEksport.StyleController = this.ZestDokZleclayoutControl1ConvertedLayout;
            this.cmdEksport.TabIndex = 14;
            this.cmdEksport.Text = "&Eksport XLS";
            this.cmdEksport.Click += new System.EventHandler(this.cmdEksport_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.griditem,
            this.cmdDrukitem,
            this.emptySpaceItem2,
            this.btnExititem,
            this.cmdEksportitem,
            this.FormLayitem});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1592, 970);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // griditem
            // 
            this.griditem.Control = this.grid;
            this.griditem.Location = new System.Drawing.Point(0, 0);
            this.griditem.Name = "griditem";
            this.griditem.Size = new System.Drawing.Size(1342, 950);
            this.griditem.TextSize = new System.Drawing.Size(0, 0);
            this.griditem.TextVisible = false;
            // 
            // cmdDrukitem
            // 
            this.cmdDrukitem.Control = this.cmdDruk;
            this.cmdDrukitem.Location = new System.Drawing.Point(1342, 842);
            this.cmdDrukitem.Name = "cmdDrukitem";
            this.cmdDrukitem.Size = new System.Drawing.Size(230, 36);
            this.cmdDrukitem.TextSize = new System.Drawing.Size(0, 0);
            this.cmdDrukitem.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(1342, 67);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(230, 0);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(230, 24);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(230, 775);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // btnExititem
            // 
            this.btnExititem.Control = this.btnExit;
            this.btnExititem.Location = new System.Drawing.Point(1342, 878);
            this.btnExititem.Name = "btnExititem";
            this.btnExititem.Size = new System.Drawing.Size(230, 36);
            this.btnExititem.TextSize = new System.Drawing.Size(0, 0);
            this.btnExititem.TextVisible = false;
            // 
            // cmdEksportitem
            // 
            this.cmdEksportitem.Control = this.cmdEksport;
            this.cmdEksportitem.Location = new System.Drawing.Point(1342, 914);
            this.cmdEksportitem.Name = "cmdEksportitem";
            this.cmdEksportitem.Size = new System.Drawing.Size(230, 36);
            this.cmdEksportitem.TextSize = new System.Drawing.Size(0, 0);
            this.cmdEksportitem.TextVisible = false;
            // 
            // FormLayitem
            // 
            this.FormLayitem.Control = this.formLay;
            this.FormLayitem.Location = new System.Drawing.Point(1342, 0);
            this.FormLayitem.MinSize = new System.Drawing.Size(104, 24);
            this.FormLayitem.Name = "FormLayitem";
            this.FormLayitem.Size = new System.Drawing.Size(230, 67);
            this.FormLayitem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.FormLayitem.TextSize = new System.Drawing.Size(0, 0);
            this.FormLayitem.TextVisible = false;
            // 
            // dsZestDokZlec
            // 
            this.dsZestDokZlec.DataSetName = "DsZestDokZlec";
            this.dsZestDokZlec.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // saveFileExcel
            // 
            this.saveFileExcel.DefaultExt = "XLSX";
            this.saveFileExcel.FileName = "dokzlec";
            this.saveFileExcel.Filter = "Excel (*.XLSX)|*.XLSX";
            this.saveFileExcel.Title = "Wskaż plik do eksportu";
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.grid;
            this.gridView1.Name = "gridView1";
            // 
            // ZestDokZlec
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(8, 20);
            this.ClientSize = new System.Drawing.Size(1592, 970);
            this.Controls.Add(this.ZestDokZleclayoutControl1ConvertedLayout);
            this.IconOptions.ShowIcon = false;
            this.MinimizeBox = false;
            this.Name = "ZestDokZlec";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Dokumenty zleceń";
            this.Load += new System.EventHandler(this.DokEdit_Load);
            this.Activated += new System.EventHandler(this.Form_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.ZestDokZleclayoutControl1ConvertedLayout)).EndInit();
            this.ZestDokZleclayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpServerCollectionSourceDokumenty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.griditem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdDrukitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExititem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEksportitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FormLayitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsZestDokZlec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

		}

        #region procedury inst.

        void DokEdit_Load(object sender, EventArgs e)
        {
            AppTools.MyMsgBox.Wait();
        }

        private void Form_Activated(object sender, EventArgs e)
        {
            App.CurrentForm = this;
        }

        private void grid_Click(object sender, EventArgs e)
        {

        }

        // ---------- Podgląd na wydruk/wydruk -------
        private void cmdDruk_Click(object sender, EventArgs e)
        {
            DevExpress.XtraPrinting.PrintingSystem printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem();
            DevExpress.XtraPrinting.PrintableComponentLink link = new DevExpress.XtraPrinting.PrintableComponentLink(printingSystem1);
            link.Component = grid; 
            link.Landscape = true;
            DevExpress.XtraPrinting.PageHeaderFooter pageSetup = new DevExpress.XtraPrinting.PageHeaderFooter();
            pageSetup.Header.Content.Add("");
            pageSetup.Header.Content.Add(this.Text);
            pageSetup.Header.Font = new Font(this.Font.FontFamily, 16, FontStyle.Bold);
            link.PageHeaderFooter = pageSetup;
            link.ShowPreviewDialog(this);
        }
        // ---------- Eksport do EXCEL ----------
        private void cmdEksport_Click(System.Object sender, EventArgs e)
        {
            if (saveFileExcel.ShowDialog(this) != DialogResult.OK) return;
            string plik = saveFileExcel.FileName;
            if (plik != "")
            {
                grid.MainView.ExportToXlsx(plik);
                System.Diagnostics.Process.Start(plik);   
            }
        }
        #endregion

        private void xpServerCollectionSourceDokumenty_ResolveSession(object sender, ResolveSessionEventArgs e)
        {
            e.Session = _session;
        }
    }
}
