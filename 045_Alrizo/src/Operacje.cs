/*
 * Builds a read-only grid of production operations from a list of orders passed to the
 * constructor, and lets the user print it or export it to an Excel file. The constructor stores
 * the list, creates the controls and the typed dataset in InitializeComponent, then fills the
 * dataset's Operacje table through initData. The grid is bound to that table, so the rows are
 * already there when the form is shown. Tpz and Tj are summed in the grid footer and in every
 * group footer. MyMsgBox.Wait is called with a message before the rows are built and again,
 * without one, in the Load handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Alrizo.Baza.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using Alrizo.Baza.Tabele;
using System.Collections;
using AppTools;

namespace Alrizo
{
    /// <summary>
    /// Read-only list of operations with Tpz and Tj summed per group and in the footer.
    /// </summary>
    public class Operacje : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Orders to list, read only once, by initData, during construction.
        /// </summary>
        private System.Collections.ArrayList listaZlecen;
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraGrid.GridControl grid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private Alrizo.Baza.Controls.FormLay formLay;
        private DevExpress.XtraEditors.SimpleButton cmdEsc;
        private DevExpress.XtraGrid.Columns.GridColumn colNrzlecenia;
        private DevExpress.XtraGrid.Columns.GridColumn colNrpełny;
        private DevExpress.XtraGrid.Columns.GridColumn colPodzlecenie;
        private DevExpress.XtraGrid.Columns.GridColumn colKodproduktu;
        private DevExpress.XtraGrid.Columns.GridColumn colNazwaproduktu;
        private DevExpress.XtraGrid.Columns.GridColumn colKodoperacji;
        private DevExpress.XtraGrid.Columns.GridColumn colNazwaoperacji;
        private DevExpress.XtraGrid.Columns.GridColumn colTpz;
        private DevExpress.XtraGrid.Columns.GridColumn colTj;
        /// <summary>
        /// Typed dataset whose Operacje table is the grid's data source through DataMember;
        /// initData adds its rows, and the footer and group sums read its Tpz and Tj fields.
        /// </summary>
        private Alrizo.Baza.Ds.DsOperacje dsOperacje;
        private DevExpress.XtraGrid.Columns.GridColumn colTyp;
        private DevExpress.XtraEditors.SimpleButton cmdPrint;
        private DevExpress.XtraEditors.SimpleButton cmdEksport;
        private System.Windows.Forms.SaveFileDialog saveFileExcel;

        /// <summary>
        /// The list is read once here, so changes made to it after construction never reach the
        /// grid.
        /// </summary>
        public Operacje(ArrayList argListaZlecen)
        {
            // Shown before the data load; the Load handler calls Wait again once the form opens.
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");

            this.listaZlecen = argListaZlecen;
            this.InitializeComponent();
            // This overrides the Font scaling set in InitializeComponent, so it must stay after
            // that call.
            AutoScaleMode = AutoScaleMode.Dpi;
    
            // Must run after InitializeComponent, which creates dsOperacje.
            this.initData();
        }


        /// <summary>
        /// Runs when the form is first shown, after the constructor has already filled the dataset.
        /// </summary>
        private void Operacje_Load(object sender, EventArgs e)
        {
            MyMsgBox.Wait();
        }


       

        /// <summary>
        /// Adds one grid row per operation of every production sub-order of every listed order.
        /// Every list item must be an XpoZlecenia, or the foreach cast throws.
        /// </summary>
        private void initData()
        {
            foreach (XpoZlecenia Zlec in this.listaZlecen)
            {
                foreach (XpoZleceniaProdukcyjne ZlecProd in Zlec.ZlecProd)
                {
                    foreach (XpoZleceniaOperacje Oper in ZlecProd.Operacje)
                    {
                        Baza.Ds.DsOperacje.OperacjeRow OperRow = this.dsOperacje.Operacje.NewOperacjeRow();
                        OperRow.Nr_zlecenia = Zlec.Numer;
                        OperRow.Nr_pełny = ZlecProd.PelnyNumer;
                        // Stored as text, so sorting by this column is by string: for example "10"
                        // comes before "2".
                        OperRow.Podzlecenie = ZlecProd.Numer.ToString();
                        OperRow.Kod_produktu = ZlecProd.Produkt.Kod;
                        OperRow.Nazwa_produktu = ZlecProd.Produkt.Nazwa;
                        OperRow.Kod_operacji = Oper.Operacja.Symbol;
                        OperRow.Nazwa_operacji = Oper.Operacja.Nazwa;
                        // Tpz is copied unchanged, unlike Tj below, so the sums count it once per
                        // operation whatever the quantities.
                        OperRow.Tpz = Oper.Tpz;
                        // Total unit time for the whole sub-order is sub-order quantity × unit
                        // time × operation quantity, rounded to 4 places with banker's rounding.
                        // For example, 3 × 0.33335 × 1 = 1.00005 becomes 1.0000.
                        OperRow.Tj = Decimal.Round(ZlecProd.Ilosc * Oper.Tj * Oper.Ilosc, 4);
                        // The object cast forces a plain reference null check. Operations without
                        // a type leave Typ unset.
                        if ((object)Oper.Operacja.TypOperacji != null) OperRow.Typ = Oper.Operacja.TypOperacji.Nazwa;
                        this.dsOperacje.Operacje.AddOperacjeRow(OperRow);
                    }
                }
            }
        }

        private void cmdPrint_Click(object sender, EventArgs e)
        {
            // A new printing system on each click, so every preview is built from the grid as it
            // is laid out at that moment.
            PrintingSystem printingSystem1 = new PrintingSystem();
            DevExpress.XtraPrinting.PrintableComponentLink link = new DevExpress.XtraPrinting.PrintableComponentLink(printingSystem1);
            link.Component = this.grid;
            link.Landscape = false;
            link.PageHeaderFooter = new PageHeaderFooter();
            var pageHeaderFooter = link.PageHeaderFooter as PageHeaderFooter;
            // The empty first entry fills the left header section, so the title lands in the
            // center and the date on the right.
            pageHeaderFooter.Header.Content.Add("");

            pageHeaderFooter.Header.Content.Add("Lista operacji");
            // Uses the current culture's default date and time format.
            pageHeaderFooter.Header.Content.Add("Data :" + DateTime.Now.ToString());
            pageHeaderFooter.Header.Font = new Font(this.Font.FontFamily, 12, FontStyle.Bold);
            link.ShowPreviewDialog(this);
        }

        private void cmdEksport_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog ends the handler without exporting anything.
            if (saveFileExcel.ShowDialog(this) != DialogResult.OK) return;
            string fileName = saveFileExcel.FileName;
           
            if (fileName != "")
            {
                // Writes the grid's main view, gridView, to the chosen path.
                grid.MainView.ExportToXlsx(fileName);

                // Opens the exported file in the program associated with its extension.
                System.Diagnostics.Process.Start(fileName);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and wires every control: the grid is bound to dsOperacje's Operacje table, and
        /// each column's FieldName must match a dataset column name exactly, spaces included, or
        /// its cells stay empty. Tpz and Tj get Sum summaries both in the footer and as group
        /// summaries. Print, export and Load are hooked here. cmdEsc has DialogResult.Cancel, which
        /// closes the form when it is shown modally.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Operacje));
            this.grid = new DevExpress.XtraGrid.GridControl();
            this.dsOperacje = new Alrizo.Baza.Ds.DsOperacje();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colNrzlecenia = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNrpełny = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPodzlecenie = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKodproduktu = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNazwaproduktu = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKodoperacji = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNazwaoperacji = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTpz = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTj = new DevExpress.XtraGrid.Columns.GridColumn();
            this.formLay = new Alrizo.Baza.Controls.FormLay();
            this.cmdEsc = new DevExpress.XtraEditors.SimpleButton();
            this.cmdPrint = new DevExpress.XtraEditors.SimpleButton();
            this.cmdEksport = new DevExpress.XtraEditors.SimpleButton();
            this.saveFileExcel = new System.Windows.Forms.SaveFileDialog();
            this.colTyp = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsOperacje)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.DataMember = "Operacje";
            this.grid.DataSource = this.dsOperacje;
            this.grid.Location = new System.Drawing.Point(12, 12);
            this.grid.MainView = this.gridView;
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(848, 456);
            this.grid.TabIndex = 0;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // dsOperacje
            // 
            this.dsOperacje.DataSetName = "DsOperacje";
            this.dsOperacje.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colNrzlecenia,
            this.colNrpełny,
            this.colPodzlecenie,
            this.colKodproduktu,
            this.colNazwaproduktu,
            this.colKodoperacji,
            this.colNazwaoperacji,
            this.colTpz,
            this.colTj,
            this.colTyp});
            this.gridView.GridControl = this.grid;
            this.gridView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleAlways;
            this.gridView.GroupPanelText = " Przeciągnij tu kolumny, po których chcesz grupować.";
            this.gridView.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Tpz", this.colTpz, ""),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Tj", this.colTj, "")});
            this.gridView.Name = "gridView";
            this.gridView.OptionsView.ShowFooter = true;
            // 
            // colNrzlecenia
            // 
            this.colNrzlecenia.Caption = "Nr zlecenia";
            this.colNrzlecenia.FieldName = "Nr zlecenia";
            this.colNrzlecenia.Name = "colNrzlecenia";
            this.colNrzlecenia.OptionsColumn.AllowEdit = false;
            this.colNrzlecenia.OptionsColumn.ReadOnly = true;
            this.colNrzlecenia.Visible = true;
            this.colNrzlecenia.VisibleIndex = 0;
            this.colNrzlecenia.Width = 90;
            // 
            // colNrpełny
            // 
            this.colNrpełny.Caption = "Nr pełny";
            this.colNrpełny.FieldName = "Nr pełny";
            this.colNrpełny.Name = "colNrpełny";
            this.colNrpełny.OptionsColumn.AllowEdit = false;
            this.colNrpełny.OptionsColumn.ReadOnly = true;
            this.colNrpełny.Visible = true;
            this.colNrpełny.VisibleIndex = 1;
            this.colNrpełny.Width = 102;
            // 
            // colPodzlecenie
            // 
            this.colPodzlecenie.Caption = "Podzlecenie";
            this.colPodzlecenie.FieldName = "Podzlecenie";
            this.colPodzlecenie.Name = "colPodzlecenie";
            this.colPodzlecenie.OptionsColumn.AllowEdit = false;
            this.colPodzlecenie.OptionsColumn.ReadOnly = true;
            this.colPodzlecenie.Visible = true;
            this.colPodzlecenie.VisibleIndex = 2;
            this.colPodzlecenie.Width = 79;
            // 
            // colKodproduktu
            // 
            this.colKodproduktu.Caption = "Kod produktu";
            this.colKodproduktu.FieldName = "Kod produktu";
            this.colKodproduktu.Name = "colKodproduktu";
            this.colKodproduktu.OptionsColumn.AllowEdit = false;
            this.colKodproduktu.OptionsColumn.ReadOnly = true;
            this.colKodproduktu.Visible = true;
            this.colKodproduktu.VisibleIndex = 3;
            this.colKodproduktu.Width = 105;
            // 
            // colNazwaproduktu
            // 
            this.colNazwaproduktu.Caption = "Nazwa produktu";
            this.colNazwaproduktu.FieldName = "Nazwa produktu";
            this.colNazwaproduktu.Name = "colNazwaproduktu";
            this.colNazwaproduktu.OptionsColumn.AllowEdit = false;
            this.colNazwaproduktu.OptionsColumn.ReadOnly = true;
            this.colNazwaproduktu.Visible = true;
            this.colNazwaproduktu.VisibleIndex = 4;
            this.colNazwaproduktu.Width = 148;
            // 
            // colKodoperacji
            // 
            this.colKodoperacji.Caption = "Kod operacji";
            this.colKodoperacji.FieldName = "Kod operacji";
            this.colKodoperacji.Name = "colKodoperacji";
            this.colKodoperacji.OptionsColumn.AllowEdit = false;
            this.colKodoperacji.OptionsColumn.ReadOnly = true;
            this.colKodoperacji.Visible = true;
            this.colKodoperacji.VisibleIndex = 5;
            this.colKodoperacji.Width = 80;
            // 
            // colNazwaoperacji
            // 
            this.colNazwaoperacji.Caption = "Nazwa operacji";
            this.colNazwaoperacji.FieldName = "Nazwa operacji";
            this.colNazwaoperacji.Name = "colNazwaoperacji";
            this.colNazwaoperacji.OptionsColumn.AllowEdit = false;
            this.colNazwaoperacji.OptionsColumn.ReadOnly = true;
            this.colNazwaoperacji.Visible = true;
            this.colNazwaoperacji.VisibleIndex = 6;
            this.colNazwaoperacji.Width = 175;
            // 
            // colTpz
            // 
            this.colTpz.Caption = "Tpz";
            this.colTpz.FieldName = "Tpz";
            this.colTpz.Name = "colTpz";
            this.colTpz.OptionsColumn.AllowEdit = false;
            this.colTpz.OptionsColumn.ReadOnly = true;
            this.colTpz.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            this.colTpz.Visible = true;
            this.colTpz.VisibleIndex = 7;
            this.colTpz.Width = 71;
            // 
            // colTj
            // 
            this.colTj.Caption = "Tj";
            this.colTj.FieldName = "Tj";
            this.colTj.Name = "colTj";
            this.colTj.OptionsColumn.AllowEdit = false;
            this.colTj.OptionsColumn.ReadOnly = true;
            this.colTj.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            this.colTj.Visible = true;
            this.colTj.VisibleIndex = 8;
            this.colTj.Width = 73;
            // 
            // formLay
            // 
            this.formLay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.formLay.LayName = "Operacje";
            this.formLay.Location = new System.Drawing.Point(844, 12);
            this.formLay.Name = "formLay";
            this.formLay.Size = new System.Drawing.Size(118, 26);
            this.formLay.TabIndex = 1;
            this.formLay.Tree = null;
            this.formLay.View = this.gridView;
            // 
            // cmdEsc
            // 
            this.cmdEsc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEsc.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdEsc.Location = new System.Drawing.Point(866, 445);
            this.cmdEsc.Name = "cmdEsc";
            this.cmdEsc.Size = new System.Drawing.Size(90, 23);
            this.cmdEsc.TabIndex = 3;
            this.cmdEsc.Text = "&Wyjdź";
            // 
            // cmdPrint
            // 
            this.cmdPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdPrint.Location = new System.Drawing.Point(866, 383);
            this.cmdPrint.Name = "cmdPrint";
            this.cmdPrint.Size = new System.Drawing.Size(90, 25);
            this.cmdPrint.TabIndex = 12;
            this.cmdPrint.Text = "&Drukuj";
            this.cmdPrint.Click += new System.EventHandler(this.cmdPrint_Click);
            // 
            // cmdEksport
            // 
            this.cmdEksport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEksport.Location = new System.Drawing.Point(866, 414);
            this.cmdEksport.Name = "cmdEksport";
            this.cmdEksport.Size = new System.Drawing.Size(90, 25);
            this.cmdEksport.TabIndex = 11;
            this.cmdEksport.Text = "&Eksport XLS";
            this.cmdEksport.Click += new System.EventHandler(this.cmdEksport_Click);
            // 
            // saveFileExcel
            // 
            this.saveFileExcel.DefaultExt = "XLSX";
            this.saveFileExcel.FileName = "operacje";
            this.saveFileExcel.Filter = "Excel (*.XLSX)|*.XLSX";
            this.saveFileExcel.Title = "Wskaż plik do eksportu";
            // 
            // colTyp
            // 
            this.colTyp.Caption = "Typ";
            this.colTyp.FieldName = "Typ";
            this.colTyp.Name = "colTyp";
            this.colTyp.OptionsColumn.AllowEdit = false;
            this.colTyp.OptionsColumn.ReadOnly = true;
            this.colTyp.Visible = true;
            this.colTyp.VisibleIndex = 9;
            // 
            // Operacje
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(968, 480);
            this.Controls.Add(this.cmdPrint);
            this.Controls.Add(this.cmdEksport);
            this.Controls.Add(this.cmdEsc);
            this.Controls.Add(this.formLay);
            this.Controls.Add(this.grid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Operacje";
            this.Text = "Operacje";
            this.Load += new System.EventHandler(this.Operacje_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsOperacje)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
