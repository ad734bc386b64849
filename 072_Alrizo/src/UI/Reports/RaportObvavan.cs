/*
 * Builds a landscape DevExpress report that prints one bordered table row per RekordRaportu24
 * record. A group header repeats the column captions, the report header shows a title and the
 * print date, and the footer shows "Strona n/total". The constructor builds the layout, stamps
 * today's date, and then passes the report to ReportsConfiguration. Data arrives through
 * bindingSource1, and each detail cell binds to a record property by its name string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using Alrizo.UI.Utils.Reports;

namespace Alrizo.UI.Reports
{
    public class RaportObvavan : XtraReport
    {
        private IContainer components;

        private DetailBand Detail;

        private PageHeaderBand PageHeader;

        private PageFooterBand PageFooter;

        private BindingSource bindingSource1;

        private XRTable xrTable1;

        private XRTableRow xrTableRow1;

        private XRTableCell xrTableCell1;

        private XRTableCell xrTableCell2;

        private XRTableCell xrTableCell3;

        private XRTableCell xrTableCell4;

        private XRTableCell xrTableCell5;

        private XRTableCell xrTableCell6;

        private XRTableCell xrTableCell7;

        private XRTableCell xrTableCell8;

        private XRTableCell xrTableCell9;

        private ReportHeaderBand ReportHeader;

        private XRLabel xrLabelData;

        private XRLabel xrLabel1;

        private XRPageInfo xrPageInfo1;

        private XRLabel xrLabel2;

        private GroupHeaderBand GroupHeader1;

        private XRTable xrTable2;

        private XRTableRow xrTableRow2;

        private XRTableCell xrTableCell12;

        private XRTableCell xrTableCell13;

        private XRTableCell xrTableCell14;

        private XRTableCell xrTableCell15;

        private XRTableCell xrTableCell16;

        private XRTableCell xrTableCell17;

        private XRTableCell xrTableCell18;

        private XRTableCell xrTableCell19;

        private XRTableCell xrTableCell20;

        private XRTableCell xrTableCell11;

        private XRTableCell xrTableCell10;

        private XRTableCell xrTableCell22;

        private XRTableCell xrTableCell21;

        public List<RekordRaportu24> daneRaportu = new List<RekordRaportu24>();

        public RaportObvavan()
        {
            InitializeComponent();
            // Set after InitializeComponent, which would otherwise overwrite this text with its
            // placeholder.
            xrLabelData.Text = DateTime.Now.ToShortDateString();
            ReportsConfiguration.LoadConfiguration(this);
        }

        protected override void Dispose(bool disposing)
        {
            // bindingSource1 was created with components as its container, so disposing components
            // also releases the binding source.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each caption cell matches its detail cell in x offset and width, so the columns line up,
        /// for example 572 and 41 for Ilość.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelData = new DevExpress.XtraReports.UI.XRLabel();
            GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell13 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell14 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell15 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell16 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell17 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell18 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell19 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell20 = new DevExpress.XtraReports.UI.XRTableCell();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            xrTableCell21 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell22 = new DevExpress.XtraReports.UI.XRTableCell();
            ((System.ComponentModel.ISupportInitialize)xrTable1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[1] { xrTable1 });
            Detail.HeightF = 23f;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTable1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(12f, 0f);
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[1] { xrTableRow1 });
            xrTable1.SizeF = new System.Drawing.SizeF(879f, 23f);
            xrTable1.StylePriority.UseBorders = false;
            xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[11] { xrTableCell11, xrTableCell1, xrTableCell22, xrTableCell2, xrTableCell3, xrTableCell4, xrTableCell5, xrTableCell6, xrTableCell7, xrTableCell8, xrTableCell9 });
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.SizeF = new System.Drawing.SizeF(879f, 23f);
            xrTableCell11.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[1] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Id") });
            xrTableCell11.LocationFloat = new DevExpress.Utils.PointFloat(0f, 0f);
            xrTableCell11.Name = "xrTableCell11";
            xrTableCell11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell11.SizeF = new System.Drawing.SizeF(45f, 23f);
            xrTableCell1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[1] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "NumerZlecenia") });
            xrTableCell1.LocationFloat = new DevExpress.Utils.PointFloat(45f, 0f);
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell1.SizeF = new System.Drawing.SizeF(93f, 23f);
            xrTableCell1.Text = "xrTableCell1";
            xrTableCell2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[1] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "NazwaCzesci") });
            xrTableCell2.LocationFloat = new DevExpress.Utils.PointFloat(221f, 0f);
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell2.SizeF = new System.Drawing.SizeF(83f, 23f);
            xrTableCell2.Text = "xrTableCell2";
            xrTableCell3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[1] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Material") });
            xrTableCell3.LocationFloat = new DevExpress.Utils.PointFloat(304f, 0f);
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell3.SizeF = new System.Drawing.SizeF(84f, 23f);
            xrTableCell3.Text = "xrTableCell3";
            xrTableCell4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[1] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cecha") });
            xrTableCell4.LocationFloat = new DevExpress.Utils.PointFloat(388f, 0f);
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell4.SizeF = new System.Drawing.SizeF(68f, 23f);
            xrTableCell4.Text = "xrTableCell4";
            xrTableCell5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[1] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "DataUruchomienia") });
            xrTableCell5.LocationFloat = new DevExpress.Utils.PointFloat(456f, 0f);
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell5.SizeF = new System.Drawing.SizeF(116f, 23f);
            xrTableCell5.Text = "xrTableCell5";
            xrTableCell6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[1] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Ilosc", "{0:n0}") });
            xrTableCell6.LocationFloat = new DevExpress.Utils.PointFloat(572f, 0f);
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell6.SizeF = new System.Drawing.SizeF(41f, 23f);
            xrTableCell6.Text = "xrTableCell6";
            xrTableCell7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[1] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Korekta") });
            xrTableCell7.LocationFloat = new DevExpress.Utils.PointFloat(613f, 0f);
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell7.SizeF = new System.Drawing.SizeF(67f, 23f);
            xrTableCell7.Text = "xrTableCell7";
            xrTableCell8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[1] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Wykonano") });
            xrTableCell8.LocationFloat = new DevExpress.Utils.PointFloat(680f, 0f);
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell8.SizeF = new System.Drawing.SizeF(75f, 23f);
            xrTableCell8.Text = "xrTableCell8";
            xrTableCell9.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[1] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Uwagi") });
            xrTableCell9.LocationFloat = new DevExpress.Utils.PointFloat(755f, 0f);
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell9.SizeF = new System.Drawing.SizeF(124f, 23f);
            xrTableCell9.Text = "xrTableCell9";
            PageHeader.HeightF = 0f;
            PageHeader.Name = "PageHeader";
            PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
            PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[1] { xrPageInfo1 });
            PageFooter.HeightF = 25f;
            PageFooter.Name = "PageFooter";
            PageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
            PageFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrPageInfo1.Format = "Strona {0}/{1}";
            xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(800f, 5f);
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrPageInfo1.SizeF = new System.Drawing.SizeF(100f, 17f);
            ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[3] { xrLabel2, xrLabel1, xrLabelData });
            ReportHeader.Name = "ReportHeader";
            xrLabel2.Font = new DevExpress.Drawing.DXFont("Times New Roman", 12f);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(717f, 0f);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrLabel2.SizeF = new System.Drawing.SizeF(183f, 25f);
            xrLabel2.Text = "F/7.5.0/01";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrLabel1.Font = new DevExpress.Drawing.DXFont("Times New Roman", 14f);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(283f, 42f);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrLabel1.SizeF = new System.Drawing.SizeF(292f, 25f);
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.Text = "Polecenie wykonania części";
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrLabelData.Font = new DevExpress.Drawing.DXFont("Times New Roman", 12f);
            xrLabelData.LocationFloat = new DevExpress.Utils.PointFloat(0f, 0f);
            xrLabelData.Name = "xrLabelData";
            xrLabelData.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrLabelData.SizeF = new System.Drawing.SizeF(208f, 25f);
            xrLabelData.Text = "xrLabelData";
            xrLabelData.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[1] { xrTable2 });
            GroupHeader1.HeightF = 23f;
            GroupHeader1.Name = "GroupHeader1";
            xrTable2.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(12f, 0f);
            xrTable2.Name = "xrTable2";
            xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[1] { xrTableRow2 });
            xrTable2.SizeF = new System.Drawing.SizeF(879f, 23f);
            xrTable2.StylePriority.UseBorders = false;
            xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[11] { xrTableCell10, xrTableCell12, xrTableCell21, xrTableCell13, xrTableCell14, xrTableCell15, xrTableCell16, xrTableCell17, xrTableCell18, xrTableCell19, xrTableCell20 });
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.SizeF = new System.Drawing.SizeF(879f, 23f);
            xrTableCell10.LocationFloat = new DevExpress.Utils.PointFloat(0f, 0f);
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell10.SizeF = new System.Drawing.SizeF(45f, 23f);
            xrTableCell10.Text = "Id";
            xrTableCell12.LocationFloat = new DevExpress.Utils.PointFloat(45f, 0f);
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell12.SizeF = new System.Drawing.SizeF(93f, 23f);
            xrTableCell12.Text = "Numer zlecenia";
            xrTableCell13.LocationFloat = new DevExpress.Utils.PointFloat(222f, 0f);
            xrTableCell13.Name = "xrTableCell13";
            xrTableCell13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell13.SizeF = new System.Drawing.SizeF(83f, 23f);
            xrTableCell13.Text = "Nazwa";
            xrTableCell14.LocationFloat = new DevExpress.Utils.PointFloat(305f, 0f);
            xrTableCell14.Name = "xrTableCell14";
            xrTableCell14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell14.SizeF = new System.Drawing.SizeF(83f, 23f);
            xrTableCell14.Text = "Materiał";
            xrTableCell15.LocationFloat = new DevExpress.Utils.PointFloat(388f, 0f);
            xrTableCell15.Name = "xrTableCell15";
            xrTableCell15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell15.SizeF = new System.Drawing.SizeF(68f, 23f);
            xrTableCell15.Text = "Cecha";
            xrTableCell16.LocationFloat = new DevExpress.Utils.PointFloat(456f, 0f);
            xrTableCell16.Name = "xrTableCell16";
            xrTableCell16.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell16.SizeF = new System.Drawing.SizeF(116f, 23f);
            xrTableCell16.Text = "Data uruchomienia";
            xrTableCell17.LocationFloat = new DevExpress.Utils.PointFloat(572f, 0f);
            xrTableCell17.Name = "xrTableCell17";
            xrTableCell17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell17.SizeF = new System.Drawing.SizeF(41f, 23f);
            xrTableCell17.Text = "Ilość";
            xrTableCell18.LocationFloat = new DevExpress.Utils.PointFloat(613f, 0f);
            xrTableCell18.Name = "xrTableCell18";
            xrTableCell18.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell18.SizeF = new System.Drawing.SizeF(67f, 23f);
            xrTableCell18.Text = "Korekta";
            xrTableCell19.LocationFloat = new DevExpress.Utils.PointFloat(680f, 0f);
            xrTableCell19.Name = "xrTableCell19";
            xrTableCell19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell19.SizeF = new System.Drawing.SizeF(75f, 23f);
            xrTableCell19.Text = "Wykonano";
            xrTableCell20.LocationFloat = new DevExpress.Utils.PointFloat(755f, 0f);
            xrTableCell20.Name = "xrTableCell20";
            xrTableCell20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell20.SizeF = new System.Drawing.SizeF(124f, 23f);
            xrTableCell20.Text = "Uwagi";
            bindingSource1.DataSource = typeof(RekordRaportu24);
            xrTableCell21.LocationFloat = new DevExpress.Utils.PointFloat(138f, 0f);
            xrTableCell21.Name = "xrTableCell21";
            xrTableCell21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell21.SizeF = new System.Drawing.SizeF(84f, 23f);
            xrTableCell21.Text = "Kod części";
            xrTableCell22.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[1] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "KodCzesci") });
            xrTableCell22.LocationFloat = new DevExpress.Utils.PointFloat(138f, 0f);
            xrTableCell22.Name = "xrTableCell22";
            xrTableCell22.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrTableCell22.SizeF = new System.Drawing.SizeF(83f, 23f);
            base.Bands.AddRange(new DevExpress.XtraReports.UI.Band[5] { Detail, PageHeader, PageFooter, ReportHeader, GroupHeader1 });
            base.DataSource = bindingSource1;
            base.Landscape = true;
            base.PageHeight = 850;
            base.PageWidth = 1100;
            base.Version = "8.1";
            ((System.ComponentModel.ISupportInitialize)xrTable1).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable2).EndInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
