/*
 * Builds an A4 production-order printout. The page header holds a logo, a barcode, the department,
 * the order number and product fields, and two detail report bands both list name and quantity
 * rows from the Zlecenia table of dsRapZlec. The constructor lays out the controls, sets the
 * quantity format and the optional logo, then applies the stored report configuration. Callers
 * fill the public labels and the barcode.
 */
using DevExpress.XtraReports.UI;
using Alrizo.UI.Utils.Reports;
using Alrizo.Baza;
using System.ComponentModel;
using System.Drawing;

namespace Alrizo
{
    public class XtraRe6 : XtraReport
    {
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private XRLabel xrLabel1;
        public XRLabel xrLaData;
        private XRLabel xrLabel2;
        private XRLabel xrLabel3;
        public XRLabel xrLaNazwaDz;
        public XRLabel xrLaNrZlecenia;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        public XRLabel xrLaNazwaMe;
        public XRLabel xrLaOpisMe;
        public XRLabel xrLaDataWy;
        private XRLine xrLine1;
        private XRLabel xrLabel7;
        public XRLabel xrLaNazwaEl;
        private XRLine xrLine2;
        private XRLabel xrLabel8;
        public XRLabel xrLabelIlosc1;
        private XRLine xrLine3;
        public XRBarCode xrBarCode;
        public Alrizo.UI.Reports.DsRapZlecenia dsRapZlec;
        /// <summary>
        /// Level 0 and level 1 bind the same Zlecenia rows, so each row prints twice: once under
        /// the page header and once in a second block that also shows the order number and worker.
        /// </summary>
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private ReportHeaderBand ReportHeader;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private ReportHeaderBand ReportHeader1;
        public XRLabel xrLaNrZlecenia1;
        private XRLine xrLine6;
        private XRLine xrLine4;
        private XRLabel xrLabel9;
        private XRLine xrLine5;
        private XRLabel xrLabel10;
        public XRLabel xrLaPracownikWy;
        private XRLabel xrLabel12;
        private XRLine xrLine8;
        public XRLabel xrLabelIlosc2;
        public XRLabel xrLabel13;
        public XRPictureBox xrLogo;
        private System.ComponentModel.Container components = null;
        public XtraRe6()
        {
            InitializeComponent();

            // With WdrIlMiejsc at 2 this yields "{0:n2}", which replaces the designer's "{0:n4}".
            string Fo = "{0:n" + LocalParam.WdrIlMiejsc.ToString() + "}";
            try
            {
                // Any failure here is swallowed so the report still builds with the designer's
                // format.
                if (xrLabelIlosc1.DataBindings.Count > 0) xrLabelIlosc1.DataBindings[0].FormatString = Fo;
            }
            catch { }
            try
            {
                if (xrLabelIlosc2.DataBindings.Count > 0) xrLabelIlosc2.DataBindings[0].FormatString = Fo;
            }
            catch { }
            try
            {
                // An empty path means no logo is loaded, and an unreadable file leaves the picture
                // box empty.
                if (Alrizo.Baza.LocalParam.WdrLogo != "")
                {
                    xrLogo.Image = new Bitmap(Alrizo.Baza.LocalParam.WdrLogo);
                }
            }
            catch { }

            // Runs after all layout and formatting changes.
            ReportsConfiguration.LoadConfiguration(this);
        }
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
            DevExpress.XtraPrinting.BarCode.Code128Generator code128Generator1 = new DevExpress.XtraPrinting.BarCode.Code128Generator();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrLine3 = new DevExpress.XtraReports.UI.XRLine();
            xrLabelIlosc1 = new DevExpress.XtraReports.UI.XRLabel();
            dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
            xrLaNazwaEl = new DevExpress.XtraReports.UI.XRLabel();
            xrBarCode = new DevExpress.XtraReports.UI.XRBarCode();
            xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            xrLaDataWy = new DevExpress.XtraReports.UI.XRLabel();
            xrLaOpisMe = new DevExpress.XtraReports.UI.XRLabel();
            xrLaNazwaMe = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            xrLaNrZlecenia = new DevExpress.XtraReports.UI.XRLabel();
            xrLaNazwaDz = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            xrLaData = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            xrLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            DetailReport1 = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            xrLine8 = new DevExpress.XtraReports.UI.XRLine();
            xrLabelIlosc2 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            ReportHeader1 = new DevExpress.XtraReports.UI.ReportHeaderBand();
            xrLaNrZlecenia1 = new DevExpress.XtraReports.UI.XRLabel();
            xrLine6 = new DevExpress.XtraReports.UI.XRLine();
            xrLine4 = new DevExpress.XtraReports.UI.XRLine();
            xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            xrLine5 = new DevExpress.XtraReports.UI.XRLine();
            xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            xrLaPracownikWy = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(dsRapZlec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.HeightF = 2F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine3
            // 
            xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(25F, 25F);
            xrLine3.Name = "xrLine3";
            xrLine3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrLine3.SizeF = new System.Drawing.SizeF(667F, 9F);
            // 
            // xrLabelIlosc1
            // 
            xrLabelIlosc1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Zlecenia.Ilosc", "{0:n4}") });
            xrLabelIlosc1.Font = new DevExpress.Drawing.DXFont("Times New Roman", 12F);
            xrLabelIlosc1.LocationFloat = new DevExpress.Utils.PointFloat(508F, 0F);
            xrLabelIlosc1.Name = "xrLabelIlosc1";
            xrLabelIlosc1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelIlosc1.SizeF = new System.Drawing.SizeF(184F, 25F);
            xrLabelIlosc1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // dsRapZlec
            // 
            dsRapZlec.DataSetName = "DsRapZlecenia";
            dsRapZlec.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // xrLaNazwaEl
            // 
            xrLaNazwaEl.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Zlecenia.Nazwa") });
            xrLaNazwaEl.Font = new DevExpress.Drawing.DXFont("Times New Roman", 12F);
            xrLaNazwaEl.LocationFloat = new DevExpress.Utils.PointFloat(25F, 0F);
            xrLaNazwaEl.Name = "xrLaNazwaEl";
            xrLaNazwaEl.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLaNazwaEl.SizeF = new System.Drawing.SizeF(467F, 25F);
            xrLaNazwaEl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrBarCode
            // 
            xrBarCode.Alignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrBarCode.LocationFloat = new DevExpress.Utils.PointFloat(0F, 75F);
            xrBarCode.Name = "xrBarCode";
            xrBarCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 0, 0, 100F);
            xrBarCode.SizeF = new System.Drawing.SizeF(750F, 75F);
            code128Generator1.CharacterSet = DevExpress.XtraPrinting.BarCode.Code128Charset.CharsetAuto;
            xrBarCode.Symbology = code128Generator1;
            xrBarCode.Text = "P1/23/333";
            xrBarCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel8
            // 
            xrLabel8.Font = new DevExpress.Drawing.DXFont("Times New Roman", 11.75F);
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(508F, 8F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel8.SizeF = new System.Drawing.SizeF(183F, 25F);
            xrLabel8.Text = "Ilość";
            xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLine2
            // 
            xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(25F, 33F);
            xrLine2.Name = "xrLine2";
            xrLine2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrLine2.SizeF = new System.Drawing.SizeF(667F, 8F);
            // 
            // xrLabel7
            // 
            xrLabel7.Font = new DevExpress.Drawing.DXFont("Times New Roman", 11.75F);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(25F, 8F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel7.SizeF = new System.Drawing.SizeF(242F, 25F);
            xrLabel7.Text = "Nazwa elementu";
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine1
            // 
            xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(25F, 0F);
            xrLine1.Name = "xrLine1";
            xrLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrLine1.SizeF = new System.Drawing.SizeF(667F, 8F);
            // 
            // xrLaDataWy
            // 
            xrLaDataWy.Font = new DevExpress.Drawing.DXFont("Times New Roman", 14F);
            xrLaDataWy.LocationFloat = new DevExpress.Utils.PointFloat(167F, 308F);
            xrLaDataWy.Name = "xrLaDataWy";
            xrLaDataWy.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLaDataWy.SizeF = new System.Drawing.SizeF(558F, 25F);
            xrLaDataWy.Text = "xrLaDataWy";
            xrLaDataWy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLaOpisMe
            // 
            xrLaOpisMe.Font = new DevExpress.Drawing.DXFont("Times New Roman", 14F);
            xrLaOpisMe.LocationFloat = new DevExpress.Utils.PointFloat(167F, 275F);
            xrLaOpisMe.Name = "xrLaOpisMe";
            xrLaOpisMe.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLaOpisMe.SizeF = new System.Drawing.SizeF(558F, 25F);
            xrLaOpisMe.Text = "xrLaOpisMe";
            xrLaOpisMe.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLaNazwaMe
            // 
            xrLaNazwaMe.Font = new DevExpress.Drawing.DXFont("Times New Roman", 14F);
            xrLaNazwaMe.LocationFloat = new DevExpress.Utils.PointFloat(167F, 242F);
            xrLaNazwaMe.Name = "xrLaNazwaMe";
            xrLaNazwaMe.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLaNazwaMe.SizeF = new System.Drawing.SizeF(558F, 25F);
            xrLaNazwaMe.Text = "xrLaNazwaMe";
            xrLaNazwaMe.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel6
            // 
            xrLabel6.Font = new DevExpress.Drawing.DXFont("Times New Roman", 14F);
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(25F, 308F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel6.SizeF = new System.Drawing.SizeF(142F, 25F);
            xrLabel6.Text = "Data wysyłki:";
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel5
            // 
            xrLabel5.Font = new DevExpress.Drawing.DXFont("Times New Roman", 14F);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(25F, 275F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel5.SizeF = new System.Drawing.SizeF(142F, 25F);
            xrLabel5.Text = "Opis produktu:";
            xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel4
            // 
            xrLabel4.Font = new DevExpress.Drawing.DXFont("Times New Roman", 14F);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(25F, 242F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel4.SizeF = new System.Drawing.SizeF(142F, 25F);
            xrLabel4.Text = "Nazwa produktu:";
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLaNrZlecenia
            // 
            xrLaNrZlecenia.Font = new DevExpress.Drawing.DXFont("Times New Roman", 17F);
            xrLaNrZlecenia.LocationFloat = new DevExpress.Utils.PointFloat(258F, 192F);
            xrLaNrZlecenia.Name = "xrLaNrZlecenia";
            xrLaNrZlecenia.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLaNrZlecenia.SizeF = new System.Drawing.SizeF(467F, 25F);
            xrLaNrZlecenia.Text = "xrLaNrZlecenia";
            xrLaNrZlecenia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLaNrZlecenia.TextChanged += new System.EventHandler(xrLaNrZlecenia_TextChanged);
            // 
            // xrLaNazwaDz
            // 
            xrLaNazwaDz.Font = new DevExpress.Drawing.DXFont("Times New Roman", 17F);
            xrLaNazwaDz.LocationFloat = new DevExpress.Utils.PointFloat(258F, 158F);
            xrLaNazwaDz.Name = "xrLaNazwaDz";
            xrLaNazwaDz.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLaNazwaDz.SizeF = new System.Drawing.SizeF(467F, 25F);
            xrLaNazwaDz.Text = "xrLaNazwaDz";
            xrLaNazwaDz.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel3
            // 
            xrLabel3.Font = new DevExpress.Drawing.DXFont("Times New Roman", 16F);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(25F, 192F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel3.SizeF = new System.Drawing.SizeF(233F, 25F);
            xrLabel3.Text = "Zlecenie produkcyjne nr:";
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel2
            // 
            xrLabel2.Font = new DevExpress.Drawing.DXFont("Times New Roman", 16F);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(183F, 158F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.SizeF = new System.Drawing.SizeF(67F, 25F);
            xrLabel2.Text = "Dział:";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLaData
            // 
            xrLaData.Font = new DevExpress.Drawing.DXFont("Times New Roman", 11.75F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLaData.LocationFloat = new DevExpress.Utils.PointFloat(600F, 0F);
            xrLaData.Name = "xrLaData";
            xrLaData.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLaData.SizeF = new System.Drawing.SizeF(150F, 25F);
            xrLaData.Text = "xrLaData";
            xrLaData.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel1
            // 
            xrLabel1.Font = new DevExpress.Drawing.DXFont("Times New Roman", 11.75F);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(433F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel1.SizeF = new System.Drawing.SizeF(167F, 25F);
            xrLabel1.Text = "Data wydruku zlecenia:";
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLogo, xrBarCode, xrLaData, xrLabel2, xrLabel3, xrLaNazwaDz, xrLaNrZlecenia, xrLabel4, xrLabel5, xrLabel6, xrLaNazwaMe, xrLaOpisMe, xrLaDataWy, xrLabel1 });
            PageHeader.HeightF = 343F;
            PageHeader.Name = "PageHeader";
            PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLogo
            // 
            xrLogo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLogo.Name = "xrLogo";
            xrLogo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrLogo.SizeF = new System.Drawing.SizeF(408F, 67F);
            xrLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail1, ReportHeader });
            DetailReport.DataMember = "Zlecenia";
            DetailReport.DataSource = dsRapZlec;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            DetailReport.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            DetailReport.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLaNazwaEl, xrLabelIlosc1, xrLine3 });
            Detail1.HeightF = 34F;
            Detail1.Name = "Detail1";
            Detail1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            Detail1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ReportHeader
            // 
            ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel8, xrLine2, xrLabel7, xrLine1 });
            ReportHeader.HeightF = 41F;
            ReportHeader.Name = "ReportHeader";
            ReportHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            ReportHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // DetailReport1
            // 
            DetailReport1.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail2, ReportHeader1 });
            DetailReport1.DataMember = "Zlecenia";
            DetailReport1.DataSource = dsRapZlec;
            DetailReport1.Level = 1;
            DetailReport1.Name = "DetailReport1";
            DetailReport1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            DetailReport1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLine8, xrLabelIlosc2, xrLabel13 });
            Detail2.HeightF = 33F;
            Detail2.Name = "Detail2";
            Detail2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            Detail2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine8
            // 
            xrLine8.LocationFloat = new DevExpress.Utils.PointFloat(25F, 25F);
            xrLine8.Name = "xrLine8";
            xrLine8.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrLine8.SizeF = new System.Drawing.SizeF(666F, 8F);
            // 
            // xrLabelIlosc2
            // 
            xrLabelIlosc2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Zlecenia.Ilosc", "{0:n4}") });
            xrLabelIlosc2.Font = new DevExpress.Drawing.DXFont("Times New Roman", 12F);
            xrLabelIlosc2.LocationFloat = new DevExpress.Utils.PointFloat(517F, 0F);
            xrLabelIlosc2.Name = "xrLabelIlosc2";
            xrLabelIlosc2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelIlosc2.SizeF = new System.Drawing.SizeF(175F, 25F);
            xrLabelIlosc2.Text = "xrLabel10";
            xrLabelIlosc2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel13
            // 
            xrLabel13.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Zlecenia.Nazwa") });
            xrLabel13.Font = new DevExpress.Drawing.DXFont("Times New Roman", 12F);
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(25F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel13.SizeF = new System.Drawing.SizeF(433F, 25F);
            xrLabel13.Text = "xrLabel11";
            xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ReportHeader1
            // 
            ReportHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLaNrZlecenia1, xrLine6, xrLine4, xrLabel9, xrLine5, xrLabel10, xrLaPracownikWy, xrLabel12 });
            ReportHeader1.HeightF = 142F;
            ReportHeader1.Name = "ReportHeader1";
            ReportHeader1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            ReportHeader1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLaNrZlecenia1
            // 
            xrLaNrZlecenia1.Font = new DevExpress.Drawing.DXFont("Times New Roman", 12F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(238)))});
            xrLaNrZlecenia1.LocationFloat = new DevExpress.Utils.PointFloat(8F, 75F);
            xrLaNrZlecenia1.Name = "xrLaNrZlecenia1";
            xrLaNrZlecenia1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLaNrZlecenia1.SizeF = new System.Drawing.SizeF(209F, 25F);
            xrLaNrZlecenia1.Text = "xrLaNrZlecenia";
            xrLaNrZlecenia1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine6
            // 
            xrLine6.LocationFloat = new DevExpress.Utils.PointFloat(25F, 133F);
            xrLine6.Name = "xrLine6";
            xrLine6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrLine6.SizeF = new System.Drawing.SizeF(666F, 9F);
            // 
            // xrLine4
            // 
            xrLine4.LineStyle = DevExpress.Drawing.DXDashStyle.DashDotDot;
            xrLine4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 67F);
            xrLine4.Name = "xrLine4";
            xrLine4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrLine4.SizeF = new System.Drawing.SizeF(750F, 8F);
            // 
            // xrLabel9
            // 
            xrLabel9.Font = new DevExpress.Drawing.DXFont("Times New Roman", 11.75F);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(517F, 108F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel9.SizeF = new System.Drawing.SizeF(175F, 25F);
            xrLabel9.Text = "Ilość";
            xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLine5
            // 
            xrLine5.LocationFloat = new DevExpress.Utils.PointFloat(25F, 100F);
            xrLine5.Name = "xrLine5";
            xrLine5.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrLine5.SizeF = new System.Drawing.SizeF(666F, 8F);
            // 
            // xrLabel10
            // 
            xrLabel10.Font = new DevExpress.Drawing.DXFont("Times New Roman", 11.75F);
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(25F, 108F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel10.SizeF = new System.Drawing.SizeF(216F, 25F);
            xrLabel10.Text = "Nazwa elementu";
            xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLaPracownikWy
            // 
            xrLaPracownikWy.Font = new DevExpress.Drawing.DXFont("Times New Roman", 14F);
            xrLaPracownikWy.LocationFloat = new DevExpress.Utils.PointFloat(417F, 17F);
            xrLaPracownikWy.Name = "xrLaPracownikWy";
            xrLaPracownikWy.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLaPracownikWy.SizeF = new System.Drawing.SizeF(333F, 25F);
            xrLaPracownikWy.Text = "xrLaPracownikWy";
            xrLaPracownikWy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel12
            // 
            xrLabel12.Font = new DevExpress.Drawing.DXFont("Times New Roman", 11.75F);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(250F, 17F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel12.SizeF = new System.Drawing.SizeF(166F, 25F);
            xrLabel12.Text = "Pracownik wykonujący:";
            xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // XtraRe6
            // 
            base.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail, PageHeader, DetailReport, DetailReport1 });
            base.DataMember = "Zlecenia";
            base.DataSource = dsRapZlec;
            base.DisplayName = "Wzór6";
            base.Margins = new DevExpress.Drawing.DXMargins(50F, 22F, 50F, 50F);
            base.PageHeight = 1169;
            base.PageWidth = 827;
            base.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            base.Version = "12.1";
            ((System.ComponentModel.ISupportInitialize)(dsRapZlec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        /// <summary>
        /// Keeps the second block's order number equal to the header's number. The handler is
        /// attached after the designer sets the placeholder text, so only later changes are copied.
        /// </summary>
        private void xrLaNrZlecenia_TextChanged(object sender, System.EventArgs e)
        {
            xrLaNrZlecenia1.Text = xrLaNrZlecenia.Text;
        }
    }
}
