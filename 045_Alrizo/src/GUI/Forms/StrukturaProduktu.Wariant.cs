/*
 * Declares two conditional compilation symbols and a nested data holder, Wariant, that the
 * StrukturaProduktu form can use to carry one variant's fields together.
 */
#define PROGRES_BAR
#define ZAMIANY

using DevExpress.Skins;
using DevExpress.XtraEditors;
using Alrizo.Baza;
using Alrizo.Baza.Tabele;
using Alrizo.Tools;
using Alrizo.Types;
using System.Windows.Forms;
using Alrizo.UI;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Repository;
using Alrizo.Core.Helpers;

namespace Alrizo.GUI.Forms
{
    public partial class StrukturaProduktu : XtraForm
    {
        /// <summary>
        /// A plain mutable holder: every setter stores its value with no checks, so null names or
        /// negative decimals are kept as given.
        /// </summary>
        protected class Wariant
        {
            private string nazwa;
            private XpoWarianty nowyWariant;
            private decimal wielkoscPartii;

            public string Nazwa { get => nazwa; set => nazwa = value; }
            public XpoWarianty NowyWariant { get => nowyWariant; set => nowyWariant = value; }
            public decimal WielkoscPartii { get => wielkoscPartii; set => wielkoscPartii = value; }
            /// <summary>
            /// Until they are set, these auto-properties keep their defaults of zero and false.
            /// </summary>
            public decimal DodatkowyKosztWariantu { get; set; }
            public bool DomyslnyWariant { get; set; }
        }
    }
}
