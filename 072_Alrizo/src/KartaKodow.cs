/*
 * Builds a one-page A4 report with four Code 128 barcodes, each next to a bold caption, and
 * encodes the four constructor arguments in them. The constructor first builds the bands and
 * controls through InitializeComponent. It then replaces the barcodes' designer texts and finally
 * passes the finished report to ReportsConfiguration.LoadConfiguration. The page header and footer
 * have zero height, so all visible content sits in the detail band.
 */
using DevExpress.XtraReports.UI;
using Alrizo.UI.Utils.Reports;
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;

namespace Alrizo
{
    public class KartaKodow : XtraReport
    {
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        public XRBarCode xrBarCodeRapStart;
        private XRLabel xrLabel3;
        public XRBarCode xrBarCodeRapStop;
        private XRLabel xrLabel5;
        public XRBarCode xrBarCodeOpStart;
        private XRLabel xrLabel4;
        public XRBarCode xrBarCodeOpStop;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private readonly System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The arguments map to the barcodes from top to bottom by their Y positions: 125, 292, 450
        /// and 617.
        /// </summary>
        public KartaKodow(string argRapStart, string argRapStop , string argOpStart , string argOpStop)
        {
            InitializeComponent();
            // These assignments must come after InitializeComponent, which creates the barcode
            // controls and gives them placeholder texts; assigning earlier would hit null fields.
            xrBarCodeRapStart.Text = argRapStart;
            xrBarCodeRapStop.Text = argRapStop;
            xrBarCodeOpStart.Text = argOpStart;
            xrBarCodeOpStop.Text = argOpStop;
            ReportsConfiguration.LoadConfiguration(this);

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var code128Generator1 = new DevExpress.XtraPrinting.BarCode.Code128Generator();
            var code128Generator2 = new DevExpress.XtraPrinting.BarCode.Code128Generator();
            var code128Generator3 = new DevExpress.XtraPrinting.BarCode.Code128Generator();
            var code128Generator4 = new DevExpress.XtraPrinting.BarCode.Code128Generator();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrBarCodeOpStop = new DevExpress.XtraReports.UI.XRBarCode();
            xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            xrBarCodeOpStart = new DevExpress.XtraReports.UI.XRBarCode();
            xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            xrBarCodeRapStop = new DevExpress.XtraReports.UI.XRBarCode();
            xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            xrBarCodeRapStart = new DevExpress.XtraReports.UI.XRBarCode();
            PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrBarCodeOpStop, xrLabel5, xrBarCodeOpStart, xrLabel4, xrBarCodeRapStop, xrLabel3, xrLabel2, xrLabel1, xrBarCodeRapStart });
            Detail.Font = new DXFont("Arial", 12F, DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(238))) });
            Detail.Height = 741;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrBarCodeOpStop
            // 
            xrBarCodeOpStop.AutoModule = true;
            xrBarCodeOpStop.Location = new System.Drawing.Point(258, 617);
            xrBarCodeOpStop.Module = 1F;
            xrBarCodeOpStop.Name = "xrBarCodeOpStop";
            xrBarCodeOpStop.PaddingInfo = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 0, 0, 100F);
            xrBarCodeOpStop.Size = new System.Drawing.Size(267, 75);
            code128Generator1.CharacterSet = DevExpress.XtraPrinting.BarCode.Code128Charset.CharsetA;
            xrBarCodeOpStop.Symbology = code128Generator1;
            xrBarCodeOpStop.Text = "#cmd#opstop";
            // 
            // xrLabel5
            // 
            xrLabel5.Font = new DXFont("Arial", 12F, DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(238))) });
            xrLabel5.Location = new System.Drawing.Point(17, 625);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel5.Size = new System.Drawing.Size(175, 25);
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Koniec operacji :";
            xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrBarCodeOpStart
            // 
            xrBarCodeOpStart.AutoModule = true;
            xrBarCodeOpStart.Location = new System.Drawing.Point(258, 450);
            xrBarCodeOpStart.Module = 1F;
            xrBarCodeOpStart.Name = "xrBarCodeOpStart";
            xrBarCodeOpStart.PaddingInfo = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 0, 0, 100F);
            xrBarCodeOpStart.Size = new System.Drawing.Size(267, 75);
            code128Generator2.CharacterSet = DevExpress.XtraPrinting.BarCode.Code128Charset.CharsetA;
            xrBarCodeOpStart.Symbology = code128Generator2;
            xrBarCodeOpStart.Text = "#cmd#opstart";
            // 
            // xrLabel4
            // 
            xrLabel4.Font = new DXFont("Arial", 12F, DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(238))) });
            xrLabel4.Location = new System.Drawing.Point(17, 450);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel4.Size = new System.Drawing.Size(175, 25);
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Start operacji :";
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrBarCodeRapStop
            // 
            xrBarCodeRapStop.AutoModule = true;
            xrBarCodeRapStop.Location = new System.Drawing.Point(258, 292);
            xrBarCodeRapStop.Module = 1F;
            xrBarCodeRapStop.Name = "xrBarCodeRapStop";
            xrBarCodeRapStop.PaddingInfo = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 0, 0, 100F);
            xrBarCodeRapStop.Size = new System.Drawing.Size(267, 75);
            code128Generator3.CharacterSet = DevExpress.XtraPrinting.BarCode.Code128Charset.CharsetA;
            xrBarCodeRapStop.Symbology = code128Generator3;
            xrBarCodeRapStop.Text = "#cmd#rapstart";
            // 
            // xrLabel3
            // 
            xrLabel3.Font = new DXFont("Arial", 12F, DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(238))) });
            xrLabel3.Location = new System.Drawing.Point(17, 300);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel3.Size = new System.Drawing.Size(192, 25);
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Koniec raportowania :";
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel2
            // 
            xrLabel2.Font = new DXFont("Arial", 12F, DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(238))) });
            xrLabel2.Location = new System.Drawing.Point(17, 133);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.Size = new System.Drawing.Size(175, 25);
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Start raportowania :";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel1
            // 
            xrLabel1.Font = new DXFont("Arial", 18F, DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(238))) });
            xrLabel1.Location = new System.Drawing.Point(67, 0);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel1.Size = new System.Drawing.Size(533, 50);
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "Karta komend kreskowych";
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrBarCodeRapStart
            // 
            xrBarCodeRapStart.AutoModule = true;
            xrBarCodeRapStart.Location = new System.Drawing.Point(258, 125);
            xrBarCodeRapStart.Module = 1F;
            xrBarCodeRapStart.Name = "xrBarCodeRapStart";
            xrBarCodeRapStart.PaddingInfo = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 0, 0, 100F);
            xrBarCodeRapStart.Size = new System.Drawing.Size(267, 75);
            xrBarCodeRapStart.StylePriority.UseTextAlignment = false;
            code128Generator4.CharacterSet = DevExpress.XtraPrinting.BarCode.Code128Charset.CharsetA;
            xrBarCodeRapStart.Symbology = code128Generator4;
            xrBarCodeRapStart.Text = "#cmd#rapstart";
            // 
            // PageHeader
            // 
            PageHeader.Height = 0;
            PageHeader.Name = "PageHeader";
            PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // PageFooter
            // 
            PageFooter.Height = 0;
            PageFooter.Name = "PageFooter";
            PageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            PageFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // KartaKodow
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail, PageHeader, PageFooter });
            Margins = new DevExpress.Drawing.DXMargins(100F, 85F, 100F, 100F);
            PageHeight = 1169;
            PageWidth = 827;
            PaperKind = DXPaperKind.A4;
            Version = "8.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }



        #endregion
    }
}
