/*
 * Keeps the report shape xrShape3 on the first printed page only, by cancelling its printing on
 * later pages.
 */
using System.ComponentModel;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Alrizo
{
    public partial class XtraRe23 : DevExpress.XtraReports.UI.XtraReport
    {
        private void xrShape3_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void xrShape3_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            // PageIndex counts from zero, so the shape is cancelled from page two onward.
            if (e.PageIndex > 0)
            {
                e.Cancel = true;
            }
        }
    }
}
