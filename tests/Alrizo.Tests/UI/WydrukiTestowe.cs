using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;

namespace Alrizo.Tests.UI
{
    internal static class WydrukiTestowe
    {
        /// <summary>
        /// The texts the report placed on its pages.
        /// </summary>
        public static List<string> Teksty(XtraReport raport)
        {
            raport.CreateDocument();
            return raport.Pages.SelectMany(s => s.Items).Select(i => i.Text).ToList();
        }
    }
}
