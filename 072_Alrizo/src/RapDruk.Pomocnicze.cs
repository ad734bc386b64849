/*
 * Orders operation rows by number and maps a print template to the report class used to print an
 * order.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.Types;
using Alrizo.UI.Modele;
using Alrizo.UI.Modele.RaportyZlecen;
using Alrizo.UI.Reports;
using System;

namespace Alrizo
{
    public partial class RapDruk
    {
        /// <summary>
        /// Sorts ascending by Nr; the signature matches Comparison&lt;T&gt;, so it can drive a list
        /// sort.
        /// </summary>
        private int CompareOperacjeRow(DsRapZlecenia.OperacjeRow x, DsRapZlecenia.OperacjeRow y)
        {
            return x.Nr.CompareTo(y.Nr);
        }

        public static Type ZwrocTypWydrukuZlecenia(WzorceWydruku wzorzecWydruku)
        {
            // Any template other than the single case leaves this null, which callers must handle.
            Type typ = null;

            switch (wzorzecWydruku)
            {
                case WzorceWydruku.JedynyWspieranyWzorTPW019:
                    typ = typeof(RaportDlaZlecen);
                    break;
            }
            return typ;
        }
    }
}
