/*
 * Lays out one bordered card on an A4 page, measured in tenths of a millimetre at 254 DPI, with
 * two captioned name fields and one Code 128 barcode. The constructor builds the controls and then
 * passes the report to ReportsConfiguration.LoadConfiguration. The fields xrImie, xrNazwisko and
 * xrBarCode are public and keep their designer texts until something outside this class assigns
 * them.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using Alrizo.UI.Utils.Reports;

namespace Alrizo
{
    public class KodPrac : XtraReport
    {
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        public DevExpress.XtraReports.UI.XRBarCode xrBarCode;
        public DevExpress.XtraReports.UI.XRLabel xrImie;
        public DevExpress.XtraReports.UI.XRLabel xrNazwisko;
        private DevExpress.XtraReports.UI.XRShape xrShape1;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public KodPrac()
        {
            InitializeComponent();
            ReportsConfiguration.LoadConfiguration(this);

        }

        private void KodPrac_BeforePrint(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// All sizes are in tenths of a millimetre, so the A4 page is 2100 by 2970. A barcode
        /// Module of 2.54 is 0.254 mm, though AutoModule lets the bar width be recalculated to fill
        /// the 904.875-wide box.
        /// </summary>
        private void InitializeComponent()
        {
            var code128Generator = new DevExpress.XtraPrinting.BarCode.Code128Generator();
            var shapeRectangle6 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrNazwisko = new DevExpress.XtraReports.UI.XRLabel();
            xrImie = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            xrBarCode = new DevExpress.XtraReports.UI.XRBarCode();
            xrShape1 = new DevExpress.XtraReports.UI.XRShape();
            PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrNazwisko, xrImie, xrLabel2, xrLabel1, xrBarCode, xrShape1 });
            Detail.Dpi = 254F;
            Detail.Font = new DevExpress.Drawing.DXFont("Arial", 12F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(238))) });
            Detail.HeightF = 467.36F;
            Detail.HierarchyPrintOptions.Indent = 50.8F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrNazwisko
            // 
            xrNazwisko.Dpi = 254F;
            xrNazwisko.Font = new DevExpress.Drawing.DXFont("Times New Roman", 12F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(238))) });
            xrNazwisko.LocationFloat = new DevExpress.Utils.PointFloat(317.5F, 106.68F);
            xrNazwisko.Name = "xrNazwisko";
            xrNazwisko.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrNazwisko.SizeF = new System.Drawing.SizeF(904.875F, 63.5F);
            xrNazwisko.Text = "Nazwisko";
            xrNazwisko.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrImie
            // 
            xrImie.Dpi = 254F;
            xrImie.Font = new DevExpress.Drawing.DXFont("Times New Roman", 12F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(238))) });
            xrImie.LocationFloat = new DevExpress.Utils.PointFloat(317.5F, 20.3199806F);
            xrImie.Name = "xrImie";
            xrImie.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrImie.SizeF = new System.Drawing.SizeF(904.875F, 63.5F);
            xrImie.Text = "Imię";
            xrImie.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel2
            // 
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new DevExpress.Drawing.DXFont("Arial", 12F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(238))) });
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(83.8200073F, 106.68F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new System.Drawing.SizeF(233.679993F, 63.4999962F);
            xrLabel2.Text = "Nazwisko :";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel1
            // 
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new DevExpress.Drawing.DXFont("Arial", 12F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(238))) });
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(190.5F, 20.32F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new System.Drawing.SizeF(127F, 63.4999962F);
            xrLabel1.Text = "Imię :";
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrBarCode
            // 
            xrBarCode.AutoModule = true;
            xrBarCode.Dpi = 254F;
            xrBarCode.LocationFloat = new DevExpress.Utils.PointFloat(317.5F, 201.93F);
            xrBarCode.Module = 2.54F;
            xrBarCode.Name = "xrBarCode";
            xrBarCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(25, 25, 0, 0, 254F);
            xrBarCode.SizeF = new System.Drawing.SizeF(904.875F, 179.07F);
            code128Generator.CharacterSet = DevExpress.XtraPrinting.BarCode.Code128Charset.CharsetA;
            xrBarCode.Symbology = code128Generator;
            xrBarCode.Text = "&$ aAK PIOTR ZIELINSKI I SPOLKA1";
            // 
            // xrShape1
            // 
            xrShape1.Borders = ((DevExpress.XtraPrinting.BorderSide)(DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom));
            xrShape1.Dpi = 254F;
            xrShape1.LineWidth = 3;
            xrShape1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrShape1.Name = "xrShape1";
            xrShape1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            xrShape1.Shape = shapeRectangle6;
            xrShape1.SizeF = new System.Drawing.SizeF(1630.68005F, 444.5F);
            xrShape1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // PageHeader
            // 
            PageHeader.Dpi = 254F;
            PageHeader.HeightF = 0F;
            PageHeader.Name = "PageHeader";
            PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // PageFooter
            // 
            PageFooter.Dpi = 254F;
            PageFooter.HeightF = 0F;
            PageFooter.Name = "PageFooter";
            PageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            PageFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // topMarginBand1
            // 
            topMarginBand1.Dpi = 254F;
            topMarginBand1.HeightF = 26.45834F;
            topMarginBand1.Name = "topMarginBand1";
            // 
            // bottomMarginBand1
            // 
            bottomMarginBand1.Dpi = 254F;
            bottomMarginBand1.HeightF = 40.63995F;
            bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // KodPrac
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail, PageHeader, PageFooter, topMarginBand1, bottomMarginBand1 });
            Dpi = 254F;
            Margins = new DevExpress.Drawing.DXMargins(254F, 216F, 26F, 41F);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            SnapGridSize = 25F;
            Version = "20.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        
    }
}
