/*
 * Declares a private settable data holder nested in the Prognoza form, grouping an XpoTowary
 * reference, a decimal amount, two strings and an optional date.
 */
using DevExpress.XtraEditors;
using Alrizo.Baza.Tabele;
using System;

namespace Alrizo.GUI.Forms
{
    public partial class Prognoza : XtraForm
    {
        private class WklejanyWiersz
        {
            public XpoTowary Towar { get; set; }
            public decimal Ilosc { get; set; }
            public string Opis { get; set; }
            /// <summary>
            /// Nullable, so an instance can carry no date at all.
            /// </summary>
            public DateTime? Data { get; set; }
            public string Odbiorca { get; set; }
        }
    }
}
