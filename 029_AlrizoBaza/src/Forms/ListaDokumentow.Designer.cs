using Alrizo.Baza.Controls;
namespace Alrizo.Baza.Forms
{
    partial class ListaDokumentow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.formLay1 = new Alrizo.Baza.Controls.FormLay();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colKod = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNazwa = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNumerZlecenia = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNumerDoc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDataDoc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIlosc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.dataSet = new System.Data.DataSet();
            this.dataTableDokumenty = new System.Data.DataTable();
            this.dscolKod = new System.Data.DataColumn();
            this.dscolNazwa = new System.Data.DataColumn();
            this.dscolNrZlec = new System.Data.DataColumn();
            this.dscolNrDoc = new System.Data.DataColumn();
            this.dscolDataDoc = new System.Data.DataColumn();
            this.dscolIlosc = new System.Data.DataColumn();
            this.dscolNr = new System.Data.DataColumn();
            this.dscolId = new System.Data.DataColumn();
            this.cmdEsc = new DevExpress.XtraEditors.SimpleButton();
            this.cmdPrint = new DevExpress.XtraEditors.SimpleButton();
            this.cmdEksport = new DevExpress.XtraEditors.SimpleButton();
            this.saveFileExcel = new System.Windows.Forms.SaveFileDialog();
            this.printingSystem = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            this.cmdDokumenty = new DevExpress.XtraEditors.SimpleButton();
            this.cmdSur = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableDokumenty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControl1.Controls.Add(this.formLay1);
            this.panelControl1.Controls.Add(this.gridControl);
            this.panelControl1.Location = new System.Drawing.Point(12, 12);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(528, 268);
            this.panelControl1.TabIndex = 0;
            // 
            // formLay1
            // 
            this.formLay1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.formLay1.LayName = "podobne";
            this.formLay1.Location = new System.Drawing.Point(403, 7);
            this.formLay1.Name = "formLay1";
            this.formLay1.Size = new System.Drawing.Size(118, 26);
            this.formLay1.TabIndex = 2;
            this.formLay1.Tree = null;
            this.formLay1.View = this.gridView;
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colKod,
            this.colNazwa,
            this.colNumerZlecenia,
            this.colNumerDoc,
            this.colDataDoc,
            this.colIlosc,
            this.colNr,
            this.colId});
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsSelection.UseIndicatorForSelection = false;
            this.gridView.OptionsView.ShowIndicator = false;
            // 
            // colKod
            // 
            this.colKod.Caption = "Kod";
            this.colKod.FieldName = "Kod";
            this.colKod.Name = "colKod";
            this.colKod.OptionsColumn.AllowEdit = false;
            this.colKod.OptionsColumn.ReadOnly = true;
            this.colKod.Visible = true;
            this.colKod.VisibleIndex = 0;
            // 
            // colNazwa
            // 
            this.colNazwa.Caption = "Nazwa";
            this.colNazwa.FieldName = "Nazwa";
            this.colNazwa.Name = "colNazwa";
            this.colNazwa.OptionsColumn.AllowEdit = false;
            this.colNazwa.OptionsColumn.ReadOnly = true;
            this.colNazwa.Visible = true;
            this.colNazwa.VisibleIndex = 1;
            // 
            // colNumerZlecenia
            // 
            this.colNumerZlecenia.Caption = "Numer zlecenia";
            this.colNumerZlecenia.FieldName = "NumerZlecenia";
            this.colNumerZlecenia.Name = "colNumerZlecenia";
            this.colNumerZlecenia.OptionsColumn.AllowEdit = false;
            this.colNumerZlecenia.OptionsColumn.ReadOnly = true;
            this.colNumerZlecenia.Visible = true;
            this.colNumerZlecenia.VisibleIndex = 2;
            // 
            // colNumerDoc
            // 
            this.colNumerDoc.Caption = "Numer dokumentu";
            this.colNumerDoc.FieldName = "NumerDoc";
            this.colNumerDoc.Name = "colNumerDoc";
            this.colNumerDoc.OptionsColumn.AllowEdit = false;
            this.colNumerDoc.OptionsColumn.ReadOnly = true;
            this.colNumerDoc.Visible = true;
            this.colNumerDoc.VisibleIndex = 3;
            // 
            // colDataDoc
            // 
            this.colDataDoc.Caption = "Data dokumentu";
            this.colDataDoc.FieldName = "DataDoc";
            this.colDataDoc.Name = "colDataDoc";
            this.colDataDoc.OptionsColumn.AllowEdit = false;
            this.colDataDoc.OptionsColumn.ReadOnly = true;
            this.colDataDoc.Visible = true;
            this.colDataDoc.VisibleIndex = 4;
            // 
            // colIlosc
            // 
            this.colIlosc.Caption = "Ilość";
            this.colIlosc.DisplayFormat.FormatString = "n3";
            this.colIlosc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colIlosc.FieldName = "Ilosc";
            this.colIlosc.Name = "colIlosc";
            this.colIlosc.OptionsColumn.AllowEdit = false;
            this.colIlosc.OptionsColumn.ReadOnly = true;
            this.colIlosc.Visible = true;
            this.colIlosc.VisibleIndex = 5;
            // 
            // colNr
            // 
            this.colNr.Caption = "Nr";
            this.colNr.FieldName = "Nr";
            this.colNr.Name = "colNr";
            // 
            // colId
            // 
            this.colId.Caption = "Id";
            this.colId.FieldName = "Id";
            this.colId.Name = "colId";
            // 
            // gridControl
            // 
            this.gridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl.DataMember = "Dokumenty";
            this.gridControl.DataSource = this.dataSet;
            this.gridControl.Location = new System.Drawing.Point(7, 7);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.ShowOnlyPredefinedDetails = true;
            this.gridControl.Size = new System.Drawing.Size(514, 254);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // dataSet
            // 
            this.dataSet.DataSetName = "DataSet";
            this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTableDokumenty});
            // 
            // dataTableDokumenty
            // 
            this.dataTableDokumenty.Columns.AddRange(new System.Data.DataColumn[] {
            this.dscolKod,
            this.dscolNazwa,
            this.dscolNrZlec,
            this.dscolNrDoc,
            this.dscolDataDoc,
            this.dscolIlosc,
            this.dscolNr,
            this.dscolId});
            this.dataTableDokumenty.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "Nr"}, false)});
            this.dataTableDokumenty.TableName = "Dokumenty";
            // 
            // dscolKod
            // 
            this.dscolKod.ColumnName = "Kod";
            this.dscolKod.DefaultValue = "";
            // 
            // dscolNazwa
            // 
            this.dscolNazwa.ColumnName = "Nazwa";
            this.dscolNazwa.DefaultValue = "";
            // 
            // dscolNrZlec
            // 
            this.dscolNrZlec.Caption = "Numer zlecenia";
            this.dscolNrZlec.ColumnName = "NumerZlecenia";
            this.dscolNrZlec.DefaultValue = "";
            // 
            // dscolNrDoc
            // 
            this.dscolNrDoc.Caption = "Numer dokumentu";
            this.dscolNrDoc.ColumnName = "NumerDoc";
            // 
            // dscolDataDoc
            // 
            this.dscolDataDoc.Caption = "Data dokumentu";
            this.dscolDataDoc.ColumnName = "DataDoc";
            this.dscolDataDoc.DataType = typeof(System.DateTime);
            // 
            // dscolIlosc
            // 
            this.dscolIlosc.Caption = "Ilość";
            this.dscolIlosc.ColumnName = "Ilosc";
            this.dscolIlosc.DataType = typeof(decimal);
            this.dscolIlosc.DefaultValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // dscolNr
            // 
            this.dscolNr.ColumnName = "Nr";
            this.dscolNr.DataType = typeof(int);
            this.dscolNr.DefaultValue = 0;
            // 
            // dscolId
            // 
            this.dscolId.ColumnName = "Id";
            this.dscolId.DataType = typeof(int);
            this.dscolId.DefaultValue = 0;
            // 
            // cmdEsc
            // 
            this.cmdEsc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEsc.Location = new System.Drawing.Point(546, 257);
            this.cmdEsc.Name = "cmdEsc";
            this.cmdEsc.Size = new System.Drawing.Size(75, 23);
            this.cmdEsc.TabIndex = 1;
            this.cmdEsc.Text = "&Wyjdź";
            this.cmdEsc.Click += new System.EventHandler(this.cmdEsc_Click);
            // 
            // cmdPrint
            // 
            this.cmdPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdPrint.Location = new System.Drawing.Point(546, 228);
            this.cmdPrint.Name = "cmdPrint";
            this.cmdPrint.Size = new System.Drawing.Size(75, 23);
            this.cmdPrint.TabIndex = 2;
            this.cmdPrint.Text = "&Drukuj";
            this.cmdPrint.Click += new System.EventHandler(this.cmdPrint_Click);
            // 
            // cmdEksport
            // 
            this.cmdEksport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEksport.Location = new System.Drawing.Point(546, 199);
            this.cmdEksport.Name = "cmdEksport";
            this.cmdEksport.Size = new System.Drawing.Size(75, 23);
            this.cmdEksport.TabIndex = 3;
            this.cmdEksport.Text = "&Eksport XLS";
            this.cmdEksport.Click += new System.EventHandler(this.cmdEksport_Click);
            // 
            // saveFileExcel
            // 
            this.saveFileExcel.DefaultExt = "XLSX";
            this.saveFileExcel.FileName = "listadokumentow";
            this.saveFileExcel.Filter = "Excel (*.XLSX)|*.XLSX";
            this.saveFileExcel.Title = "Wskaż plik do eksportu";
            // 
            // cmdDokumenty
            // 
            this.cmdDokumenty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDokumenty.Location = new System.Drawing.Point(546, 22);
            this.cmdDokumenty.Name = "cmdDokumenty";
            this.cmdDokumenty.Size = new System.Drawing.Size(75, 23);
            this.cmdDokumenty.TabIndex = 4;
            this.cmdDokumenty.Text = "&Dokumenty";
            this.cmdDokumenty.Click += new System.EventHandler(this.cmdDokumenty_Click);
            // 
            // cmdSur
            // 
            this.cmdSur.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSur.Location = new System.Drawing.Point(546, 51);
            this.cmdSur.Name = "cmdSur";
            this.cmdSur.Size = new System.Drawing.Size(75, 23);
            this.cmdSur.TabIndex = 5;
            this.cmdSur.Text = "&Surowce";
            this.cmdSur.Click += new System.EventHandler(this.cmdSur_Click);
            // 
            // ListaDokumentow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(633, 292);
            this.Controls.Add(this.cmdSur);
            this.Controls.Add(this.cmdDokumenty);
            this.Controls.Add(this.cmdEksport);
            this.Controls.Add(this.cmdPrint);
            this.Controls.Add(this.cmdEsc);
            this.Controls.Add(this.panelControl1);
            this.MinimizeBox = false;
            this.Name = "ListaDokumentow";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lista dokumentow";
            this.Load += new System.EventHandler(this.ListaDokumentow_Load);
            this.Activated += new System.EventHandler(this.ListaDokumentow_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableDokumenty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraEditors.SimpleButton cmdEsc;
        private System.Data.DataTable dataTableDokumenty;
        private System.Data.DataColumn dscolKod;
        private System.Data.DataColumn dscolNazwa;
        private System.Data.DataColumn dscolNrZlec;
        private System.Data.DataColumn dscolNrDoc;
        private System.Data.DataColumn dscolDataDoc;
        private System.Data.DataColumn dscolIlosc;
        private DevExpress.XtraGrid.Columns.GridColumn colKod;
        private DevExpress.XtraGrid.Columns.GridColumn colNazwa;
        private DevExpress.XtraGrid.Columns.GridColumn colNumerZlecenia;
        private DevExpress.XtraGrid.Columns.GridColumn colNumerDoc;
        private DevExpress.XtraGrid.Columns.GridColumn colDataDoc;
        private DevExpress.XtraGrid.Columns.GridColumn colIlosc;
        private FormLay formLay1;
        private System.Data.DataSet dataSet;
        private DevExpress.XtraEditors.SimpleButton cmdPrint;
        private DevExpress.XtraEditors.SimpleButton cmdEksport;
        private System.Data.DataColumn dscolNr;
        private System.Windows.Forms.SaveFileDialog saveFileExcel;
        private DevExpress.XtraPrinting.PrintingSystem printingSystem;
        private DevExpress.XtraEditors.SimpleButton cmdDokumenty;
        private DevExpress.XtraEditors.SimpleButton cmdSur;
        private DevExpress.XtraGrid.Columns.GridColumn colNr;
        private DevExpress.XtraGrid.Columns.GridColumn colId;
        private System.Data.DataColumn dscolId;
    }
}
