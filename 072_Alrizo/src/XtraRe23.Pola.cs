using System;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using Alrizo.UI.Reports;

namespace Alrizo
{
    /// <summary>
    /// Order card "Wzór23": the order header, its components, and one work sheet with barcodes per operation.
    /// This piece holds the constructor, the designer fields and what the print code sets.
    /// </summary>
    public partial class XtraRe23
    {
        private DetailBand Detail;
        private DsRapZlecenia dsRapZlec;
        public XRLabel xrLaNrZlecenia;
        private PageHeaderBand PageHeader;
        public XRBarCode xrBarCode;
        private XRLabel xrLabel6;
        private XRLabel xrLabelData;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private ReportHeaderBand ReportHeader;
        public XRLabel xrLabelNazwaOsobyProwadzacej;
        private XRLabel xrLabel1;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private XRLabel xrLabel3;
        private XRLabel xrLabel9;
        private XRLabel xrLabel10;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private XRLine xrLine18;
        private XRLabel xrLabel18;
        private XRLabel xrLabel41;
        private XRLabel xrLabel42;
        private XRLabel xrLabel43;
        private XRLabel xrLabel44;
        private XRLabel xrLabel45;
        private DetailReportBand DetailReport_Skladniki;
        private DetailBand Detail3;
        private XRTable xrTable4;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell31;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel68;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell26;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        private XRLabel xrLabel4;
        private XRLabel xrLabel13;
        private XRLabel xrLabel5;
        private XRShape xrShape1;
        private XRShape xrShape2;
        private DetailReportBand DetailReport_KodyKresk;
        private DetailBand DetailKodyOperacji;
        private XRLabel xrLabel63;
        private XRLabel xrLabel56;
        private XRLabel labelWielkoscPartii;
        private XRLabel xrLabel55;
        private XRLabel labelDataWydruku;
        private XRLabel xrLabel54;
        private XRLabel xrLabel53;
        private XRLabel xrLabel52;
        private XRLabel xrLabel2;
        private XRLabel xrLabel51;
        private XRLabel xrLabel50;
        private XRLabel xrLabel49;
        private XRLabel xrLabel48;
        private XRLine xrLine22;
        private XRLabel xrLabel47;
        private XRLabel xrLabel46;
        private XRLine xrLine21;
        private XRLine xrLine20;
        private XRLabel xrLabel40;
        private XRLine xrLine19;
        private XRLine xrLine17;
        private XRLabel xrLabel39;
        private XRLabel xrLabel38;
        private XRLabel xrLabel37;
        private XRLabel xrLabel35;
        private XRLine xrLine14;
        private XRLabel xrLabel34;
        private XRLabel xrLabel33;
        private XRLabel xrLabel32;
        private XRLabel xrLabel31;
        private XRLabel xrLabel30;
        private XRLabel xrLabel29;
        private XRLabel xrLabel28;
        private XRLine xrLine1;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private XRLabel xrLabel23;
        private XRLabel xrLabel36;
        private XRLabel xrLabelOperacjeNazwa;
        private GroupFooterBand GroupFooter4;
        private XRLabel xrLabel67;
        private XRLine xrLine9;
        private DetailReportBand DetailReport3;
        private DetailBand Detail5;
        private XRTable xrTable9;
        private XRTableRow xrTableRow19;
        private XRTableCell xrTableCell139;
        private XRTableCell xrTableCell140;
        private XRTableCell xrTableCell141;
        private XRTableCell xrTableCell142;
        private XRTableCell xrTableCell143;
        private XRTableCell xrTableCell144;
        private XRTableCell xrTableCell145;
        private XRTableCell xrTableCell146;
        private GroupHeaderBand GroupHeader4;
        private XRLabel xrLabel17;
        private XRTable xrTable8;
        private XRTableRow xrTableRow13;
        private XRTableCell xrTableCell91;
        private XRTableCell xrTableCell92;
        private XRTableCell xrTableCell93;
        private XRTableCell xrTableCell94;
        private XRTableCell xrTableCell95;
        private XRTableCell xrTableCell96;
        private XRTableCell xrTableCell97;
        private XRTableCell xrTableCell98;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell25;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel69;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell11;
        private GroupFooterBand GroupFooter2;
        private XRLabel xrLabel60;
        private XRLabel xrLabel58;
        private XRShape xrShape4;
        private XRShape xrShape5;
        private XRLabel xrLabel61;
        private XRLabel xrLabel62;
        private XRLabel xrLabel59;
        private XRLabel xrLabel57;
        private DetailReportBand DetailReport2;
        private DetailBand Detail4;
        private XRTable xrTable7;
        private XRTableRow xrTableRow12;
        private XRTableCell xrTableCell84;
        private XRTableCell xrTableCell85;
        private XRTableCell xrTableCell86;
        private XRTableCell xrTableCell87;
        private XRTableCell xrTableCell88;
        private XRTableCell xrTableCell89;
        private XRTableCell xrTableCell90;
        private GroupHeaderBand GroupHeader3;
        private XRLabel xrLabel70;
        private XRTable xrTable6;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell78;
        private XRTableCell xrTableCell79;
        private XRTableCell xrTableCell80;
        private XRTableCell xrTableCell81;
        private XRTableCell xrTableCell82;
        private XRTableCell xrTableCell83;
        private GroupFooterBand GroupFooter3;
        private XRLabel xrLabel66;
        private XRLabel xrLabel65;
        private XRShape xrShape6;
        private XRShape xrShape3;
        private XRLabel xrLabel64;
        private XRLabel xrLabel22;
        private XRLabel xrLabel21;
        private XRLabel xrLabel20;
        private XRLine xrLine2;
        private XRLine xrLine3;
        private XRLine xrLine4;
        private XRLine xrLine5;
        private XRLine xrLine6;
        private XRLine xrLine7;
        private XRLine xrLine8;
        private PageFooterBand PageFooter;
        private XRPageInfo xrPageInfo1;
        private ReportFooterBand ReportFooter;

        public XtraRe23()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The data set the report and its detail reports are bound to.
        /// </summary>
        public DsRapZlecenia DsRapZlec
        {
            get { return dsRapZlec; }
            set { dsRapZlec = value; }
        }

        /// <summary>
        /// Batch size printed on each operation sheet.
        /// </summary>
        public decimal WielkoscPartii { get; set; }

        private void DetailReport_KodyKresk_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // The operation row's own fields come through the bindings; the sheet's labels that the
            // code sets are filled in DetailKodyOperacji_BeforePrint.
        }

        /// <summary>
        /// Fills the batch size and the print date on each operation sheet.
        /// </summary>
        private void DetailKodyOperacji_BeforePrint(object sender, CancelEventArgs e)
        {
            labelWielkoscPartii.Text = WielkoscPartii.ToString();
            labelDataWydruku.Text = DateTime.Now.ToString("g");
        }
    }
}
