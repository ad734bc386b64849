/*
 * A window that lists work orders in a read-only grid and lets the user load them for a date
 * range, print them and export them to Excel. The grid reads the dataset's ZlecPrac table through
 * the dvZlecPrac view, so filling the dataset and refreshing the grid is what brings new rows to
 * the screen. The date range starts as the last 14 days up to now. Printing and export both work
 * from the grid, so its current columns and layout carry into the output.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using AppTools;
using DevExpress.XtraPrinting;
using Alrizo.Baza;

namespace Alrizo
{
	/// <summary>
	/// Przeglądanie zleceń pracowników.
	/// </summary>
	public class ZestZlecPrac : DevExpress.XtraEditors.XtraForm
	{
		private DevExpress.XtraEditors.SimpleButton btnExit;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		/// <summary>
		/// Typed dataset that owns the loaded rows; the grid sees them only through dvZlecPrac.
		/// </summary>
		private Alrizo.Baza.DsZlecPrac dsZlecPrac;
		private System.Data.DataView dvZlecPrac;
		private DevExpress.XtraGrid.GridControl grid;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView;
		private DevExpress.XtraGrid.Columns.GridColumn colData;
		private DevExpress.XtraGrid.Columns.GridColumn colNrzlecenia;
		private DevExpress.XtraGrid.Columns.GridColumn colProdukt;
		private DevExpress.XtraGrid.Columns.GridColumn colIlosc;
		private DevExpress.XtraGrid.Columns.GridColumn colStawka;
		private DevExpress.XtraGrid.Columns.GridColumn colWartosc;
		private DevExpress.XtraGrid.Columns.GridColumn gridStatus;
		private DevExpress.XtraGrid.Columns.GridColumn colPracNazwImie;
		private DevExpress.XtraEditors.SimpleButton cmdDruk;
		private DevExpress.XtraEditors.SimpleButton cmdEksport;
		private SaveFileDialog saveFileExcel;
		private DevExpress.XtraGrid.Columns.GridColumn colSymbolPM;
		private DevExpress.XtraGrid.Columns.GridColumn colNazwaPM;
		private Alrizo.Baza.Controls.FormLay formLay;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.SimpleButton btnZaladujDane;
		private DevExpress.XtraEditors.DateEdit dateEditDo;
		private DevExpress.XtraEditors.DateEdit dateEditOd;
		private DevExpress.XtraGrid.Columns.GridColumn colDataPoczatku;
		private DevExpress.XtraGrid.Columns.GridColumn colIloscWykonana;
		private System.ComponentModel.Container components = null;

		public ZestZlecPrac()
		{
			InitializeComponent();            						
			this.AutoScaleMode = AutoScaleMode.Dpi;			
            // Both dates keep the current time of day, so the default range spans exactly 14 days
            // up to this moment.
            dateEditOd.DateTime = DateTime.Now.AddDays(-14);
            dateEditDo.DateTime = DateTime.Now;

		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
			this.btnExit = new DevExpress.XtraEditors.SimpleButton();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.grid = new DevExpress.XtraGrid.GridControl();
			this.dvZlecPrac = new System.Data.DataView();
			this.dsZlecPrac = new Alrizo.Baza.DsZlecPrac();
			this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colData = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colNrzlecenia = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colProdukt = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colIlosc = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colStawka = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colWartosc = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridStatus = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPracNazwImie = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colSymbolPM = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colNazwaPM = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDataPoczatku = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colIloscWykonana = new DevExpress.XtraGrid.Columns.GridColumn();
			this.cmdDruk = new DevExpress.XtraEditors.SimpleButton();
			this.cmdEksport = new DevExpress.XtraEditors.SimpleButton();
			this.saveFileExcel = new System.Windows.Forms.SaveFileDialog();
			this.formLay = new Alrizo.Baza.Controls.FormLay();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.btnZaladujDane = new DevExpress.XtraEditors.SimpleButton();
			this.dateEditDo = new DevExpress.XtraEditors.DateEdit();
			this.dateEditOd = new DevExpress.XtraEditors.DateEdit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dvZlecPrac)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsZlecPrac)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditDo.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditDo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditOd.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditOd.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnExit
			// 
			this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnExit.Location = new System.Drawing.Point(808, 430);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(126, 25);
			this.btnExit.TabIndex = 5;
			this.btnExit.Text = "&Wyjdź";
			// 
			// panelControl2
			// 
			this.panelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelControl2.Controls.Add(this.grid);
			this.panelControl2.Location = new System.Drawing.Point(8, 13);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(794, 442);
			this.panelControl2.TabIndex = 7;
			// 
			// grid
			// 
			this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grid.DataSource = this.dvZlecPrac;
			this.grid.Location = new System.Drawing.Point(8, 9);
			this.grid.MainView = this.gridView;
			this.grid.Name = "grid";
			this.grid.Size = new System.Drawing.Size(781, 425);
			this.grid.TabIndex = 0;
			this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
			// 
			// dvZlecPrac
			// 
			this.dvZlecPrac.Table = this.dsZlecPrac.ZlecPrac;
			// 
			// dsZlecPrac
			// 
			this.dsZlecPrac.DataSetName = "DsZlecPrac";
			this.dsZlecPrac.Locale = new System.Globalization.CultureInfo("en-US");
			this.dsZlecPrac.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// gridView
			// 
			this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colData,
            this.colNrzlecenia,
            this.colProdukt,
            this.colIlosc,
            this.colStawka,
            this.colWartosc,
            this.gridStatus,
            this.colPracNazwImie,
            this.colSymbolPM,
            this.colNazwaPM,
            this.colDataPoczatku,
            this.colIloscWykonana});
			this.gridView.GridControl = this.grid;
			this.gridView.GroupPanelText = "Panel grupowania";
			this.gridView.Name = "gridView";
			this.gridView.OptionsSelection.MultiSelect = true;
			this.gridView.OptionsView.ShowAutoFilterRow = true;
			this.gridView.OptionsView.ShowFooter = true;
			// 
			// colData
			// 
			this.colData.Caption = "Data zakończenia";
			this.colData.FieldName = "Data";
			this.colData.Name = "colData";
			this.colData.OptionsColumn.AllowEdit = false;
			this.colData.OptionsColumn.ReadOnly = true;
			this.colData.Visible = true;
			this.colData.VisibleIndex = 2;
			this.colData.Width = 55;
			// 
			// colNrzlecenia
			// 
			this.colNrzlecenia.Caption = "Nr zlecenia";
			this.colNrzlecenia.FieldName = "Nr zlecenia";
			this.colNrzlecenia.Name = "colNrzlecenia";
			this.colNrzlecenia.OptionsColumn.AllowEdit = false;
			this.colNrzlecenia.OptionsColumn.ReadOnly = true;
			this.colNrzlecenia.Visible = true;
			this.colNrzlecenia.VisibleIndex = 3;
			this.colNrzlecenia.Width = 83;
			// 
			// colProdukt
			// 
			this.colProdukt.Caption = "Produkt";
			this.colProdukt.FieldName = "Produkt";
			this.colProdukt.Name = "colProdukt";
			this.colProdukt.OptionsColumn.AllowEdit = false;
			this.colProdukt.OptionsColumn.ReadOnly = true;
			this.colProdukt.Visible = true;
			this.colProdukt.VisibleIndex = 4;
			this.colProdukt.Width = 162;
			// 
			// colIlosc
			// 
			this.colIlosc.Caption = "Ilość planowana";
			this.colIlosc.DisplayFormat.FormatString = "n2";
			this.colIlosc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colIlosc.FieldName = "Ilosc";
			this.colIlosc.Name = "colIlosc";
			this.colIlosc.OptionsColumn.AllowEdit = false;
			this.colIlosc.OptionsColumn.ReadOnly = true;
			this.colIlosc.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Ilosc", "", 0)});
			this.colIlosc.Visible = true;
			this.colIlosc.VisibleIndex = 5;
			this.colIlosc.Width = 46;
			// 
			// colStawka
			// 
			this.colStawka.Caption = "Stawka";
			this.colStawka.DisplayFormat.FormatString = "c2";
			this.colStawka.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colStawka.FieldName = "Stawka";
			this.colStawka.Name = "colStawka";
			this.colStawka.OptionsColumn.AllowEdit = false;
			this.colStawka.OptionsColumn.ReadOnly = true;
			this.colStawka.Visible = true;
			this.colStawka.VisibleIndex = 6;
			this.colStawka.Width = 46;
			// 
			// colWartosc
			// 
			this.colWartosc.Caption = "Wartość";
			this.colWartosc.DisplayFormat.FormatString = "c2";
			this.colWartosc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colWartosc.FieldName = "Wartosc";
			this.colWartosc.Name = "colWartosc";
			this.colWartosc.OptionsColumn.AllowEdit = false;
			this.colWartosc.OptionsColumn.ReadOnly = true;
			this.colWartosc.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Wartosc", "", 0)});
			this.colWartosc.Visible = true;
			this.colWartosc.VisibleIndex = 7;
			this.colWartosc.Width = 64;
			// 
			// gridStatus
			// 
			this.gridStatus.Caption = "S";
			this.gridStatus.FieldName = "Status";
			this.gridStatus.Name = "gridStatus";
			this.gridStatus.OptionsColumn.AllowEdit = false;
			this.gridStatus.OptionsColumn.ReadOnly = true;
			this.gridStatus.Visible = true;
			this.gridStatus.VisibleIndex = 0;
			this.gridStatus.Width = 30;
			// 
			// colPracNazwImie
			// 
			this.colPracNazwImie.Caption = "Pracownik";
			this.colPracNazwImie.FieldName = "PracNazwImie";
			this.colPracNazwImie.Name = "colPracNazwImie";
			this.colPracNazwImie.OptionsColumn.AllowEdit = false;
			this.colPracNazwImie.OptionsColumn.ReadOnly = true;
			this.colPracNazwImie.Visible = true;
			this.colPracNazwImie.VisibleIndex = 1;
			this.colPracNazwImie.Width = 108;
			// 
			// colSymbolPM
			// 
			this.colSymbolPM.Caption = "Symbol PM";
			this.colSymbolPM.FieldName = "SymbolPM";
			this.colSymbolPM.Name = "colSymbolPM";
			this.colSymbolPM.OptionsColumn.AllowEdit = false;
			this.colSymbolPM.OptionsColumn.ReadOnly = true;
			this.colSymbolPM.Visible = true;
			this.colSymbolPM.VisibleIndex = 8;
			// 
			// colNazwaPM
			// 
			this.colNazwaPM.Caption = "Nazwa PM";
			this.colNazwaPM.FieldName = "NazwaPM";
			this.colNazwaPM.Name = "colNazwaPM";
			this.colNazwaPM.OptionsColumn.AllowEdit = false;
			this.colNazwaPM.OptionsColumn.ReadOnly = true;
			this.colNazwaPM.Visible = true;
			this.colNazwaPM.VisibleIndex = 9;
			// 
			// colDataPoczatku
			// 
			this.colDataPoczatku.Caption = "Data rozpoczęcia";
			this.colDataPoczatku.FieldName = "DataPoczatku";
			this.colDataPoczatku.Name = "colDataPoczatku";
			this.colDataPoczatku.OptionsColumn.AllowEdit = false;
			this.colDataPoczatku.OptionsColumn.ReadOnly = true;
			this.colDataPoczatku.Visible = true;
			this.colDataPoczatku.VisibleIndex = 10;
			// 
			// colIloscWykonana
			// 
			this.colIloscWykonana.Caption = "Ilość wykonana";
			this.colIloscWykonana.FieldName = "IloscWykonana";
			this.colIloscWykonana.Name = "colIloscWykonana";
			this.colIloscWykonana.OptionsColumn.AllowEdit = false;
			this.colIloscWykonana.OptionsColumn.ReadOnly = true;
			this.colIloscWykonana.Visible = true;
			this.colIloscWykonana.VisibleIndex = 11;
			// 
			// cmdDruk
			// 
			this.cmdDruk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdDruk.Location = new System.Drawing.Point(808, 372);
			this.cmdDruk.Name = "cmdDruk";
			this.cmdDruk.Size = new System.Drawing.Size(126, 23);
			this.cmdDruk.TabIndex = 15;
			this.cmdDruk.Text = "&Drukuj";
			this.cmdDruk.Click += new System.EventHandler(this.cmdDruk_Click);
			// 
			// cmdEksport
			// 
			this.cmdEksport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdEksport.Location = new System.Drawing.Point(808, 401);
			this.cmdEksport.Name = "cmdEksport";
			this.cmdEksport.Size = new System.Drawing.Size(126, 23);
			this.cmdEksport.TabIndex = 14;
			this.cmdEksport.Text = "&Eksport XLS";
			this.cmdEksport.Click += new System.EventHandler(this.cmdEksport_Click);
			// 
			// saveFileExcel
			// 
			this.saveFileExcel.DefaultExt = "XLSX";
			this.saveFileExcel.FileName = "zlecprac";
			this.saveFileExcel.Filter = "Excel (*.XLSX)|*.XLSX";
			this.saveFileExcel.Title = "Wskaż plik do eksportu";
			// 
			// formLay
			// 
			this.formLay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.formLay.AutoSize = true;
			this.formLay.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.formLay.LayName = "ZestZlecPrac";
			this.formLay.Layout1 = null;
			this.formLay.Location = new System.Drawing.Point(791, 12);
			this.formLay.Name = "formLay";
			this.formLay.Size = new System.Drawing.Size(143, 29);
			this.formLay.TabIndex = 16;
			this.formLay.Tree = null;
			this.formLay.View = this.gridView;
			// 
			// labelControl2
			// 
			this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelControl2.Location = new System.Drawing.Point(808, 92);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(44, 16);
			this.labelControl2.TabIndex = 23;
			this.labelControl2.Text = "Data do";
			// 
			// labelControl1
			// 
			this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelControl1.Location = new System.Drawing.Point(808, 46);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(44, 16);
			this.labelControl1.TabIndex = 22;
			this.labelControl1.Text = "Data od";
			// 
			// btnZaladujDane
			// 
			this.btnZaladujDane.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnZaladujDane.Location = new System.Drawing.Point(808, 154);
			this.btnZaladujDane.Name = "btnZaladujDane";
			this.btnZaladujDane.Size = new System.Drawing.Size(126, 25);
			this.btnZaladujDane.TabIndex = 21;
			this.btnZaladujDane.Text = "Pobierz";
			this.btnZaladujDane.Click += new System.EventHandler(this.btnZaladujDane_Click);
			// 
			// dateEditDo
			// 
			this.dateEditDo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.dateEditDo.EditValue = null;
			this.dateEditDo.Location = new System.Drawing.Point(808, 114);
			this.dateEditDo.Name = "dateEditDo";
			this.dateEditDo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditDo.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.dateEditDo.Size = new System.Drawing.Size(126, 20);
			this.dateEditDo.TabIndex = 20;
			// 
			// dateEditOd
			// 
			this.dateEditOd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.dateEditOd.EditValue = null;
			this.dateEditOd.Location = new System.Drawing.Point(808, 68);
			this.dateEditOd.Name = "dateEditOd";
			this.dateEditOd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditOd.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.dateEditOd.Size = new System.Drawing.Size(126, 20);
			this.dateEditOd.TabIndex = 19;
			// 
			// ZestZlecPrac
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(946, 464);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.btnZaladujDane);
			this.Controls.Add(this.dateEditDo);
			this.Controls.Add(this.dateEditOd);
			this.Controls.Add(this.formLay);
			this.Controls.Add(this.cmdDruk);
			this.Controls.Add(this.cmdEksport);
			this.Controls.Add(this.panelControl2);
			this.Controls.Add(this.btnExit);
			this.MinimizeBox = false;
			this.Name = "ZestZlecPrac";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Zlecenia pracowników";
			this.Activated += new System.EventHandler(this.Form_Activated);
			this.Load += new System.EventHandler(this.DokEdit_Load);
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dvZlecPrac)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsZlecPrac)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditDo.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditDo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditOd.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditOd.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion

		#region Obsluga zdarzen

        private void DokEdit_Load(object sender, System.EventArgs e)
		{
			MyMsgBox.Wait();
		}

		private void Form_Activated(object sender, System.EventArgs e)
		{
			App.CurrentForm = this; // bieżący formularz uaktualniamy po każdym uaktywnieniu
		}

		private void cmdDruk_Click(object sender, System.EventArgs e)
		{
			PrintingSystem ps = new PrintingSystem();
			// The link prints the grid control itself, so the preview shows the grid as it
			// currently looks.
			PrintableComponentLink link = new PrintableComponentLink(ps);
			link.Component = grid;
			link.Landscape = true;
			PageHeaderFooter phf = new PageHeaderFooter();
			// The empty first entry fills the left header slot, which puts the form title in the
			// centre slot.
			phf.Header.Content.Add("");
			phf.Header.Content.Add(this.Text);			
			phf.Header.Font = new Font(Font.FontFamily, 16, FontStyle.Bold);
			link.PageHeaderFooter = phf;
			// Preview is modal to this form and lets the user print from there.
			link.ShowPreviewDialog(this);
		}

		private void cmdEksport_Click(object sender, System.EventArgs e)
		{
			// A cancelled dialog leaves nothing to do, so no file is written.
			if(saveFileExcel.ShowDialog(this) != DialogResult.OK)
				return;
			string sPlik = saveFileExcel.FileName;
			if(sPlik != "")
			{
				// Exports the grid's main view rather than the raw table, then opens the file with
				// its associated program.
				grid.MainView.ExportToXlsx(sPlik);				
				System.Diagnostics.Process.Start(sPlik);
			}
		}

        private void btnZaladujDane_Click(object sender, System.EventArgs e)
        {
            dsZlecPrac.FillZlecPrac(null,
                                    dateEditOd.DateTime,
                                    dateEditDo.DateTime);            
            // The grid has to be refreshed after the fill, or it keeps showing the rows from
            // before the load.
            grid.RefreshDataSource();
        }
        #endregion

    }
}
