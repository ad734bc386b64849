/*
 * Supplies the values of two computed grid columns for each order row, and handles periodic
 * refreshing of the order list. For comments, the row's order id goes to the comment service and
 * the results are joined into one cell. For the extra description, the order is loaded from the
 * session and its main product's note is shown. A checkbox turns on the timer, and each tick
 * redraws the view behind a wait form.
 */
#region Using

using System;

#endregion

namespace Alrizo
{
    #region Using

    using System.Collections.Generic;
    using System.Linq;
    using Baza.Serwisy;
    using Baza.Tabele;
    using DevExpress.Xpo;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.BandedGrid;
    using DevExpress.XtraGrid.Views.Base;

    #endregion

    public partial class Zlecenia
    {
        #region Metody

        private void AdvBandedGridView1_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.Column.FieldName.Equals(colKomentarze.FieldName) && e.IsGetData)
            { 
                // The Oid column is found case-insensitively, so it matches whatever casing the
                // grid uses.
                GridColumn oidColumn = AdvBandedGridView1.Columns.FirstOrDefault(c => c.FieldName.ToLower().Equals("Oid".ToLower()));

                string sOidZlecenia = AdvBandedGridView1.GetListSourceRowCellValue(e.ListSourceRowIndex, oidColumn).ToString();

                if (!String.IsNullOrWhiteSpace(sOidZlecenia))
                {
                    int idZlecenia = int.Parse(sOidZlecenia);

                    List<KomentarzObiektu> komentarze = komentarzeObiektowSerwis.PobierzKomentarze(idZlecenia, typeof (XpoZlecenia).FullName, sesja);

                    foreach (var kom in komentarze) 
                    {
                        // Each comment ends with CRLF; because e.Value starts null, comments "a"
                        // and "b" give "a\r\nb\r\n".
                        e.Value = e.Value + String.Format("{0}\r\n",kom.Komentarz);
                    }
                }
                  
            }

            // The column must be visible, so a hidden column skips the per-row database query.
            if (e.Column.FieldName == "DodatkowyOpis" && e.Column.Visible && e.IsGetData)
            {
                object oidZleceniaObj = AdvBandedGridView1.GetListSourceRowCellValue(e.ListSourceRowIndex, "OID");

                if (oidZleceniaObj != null)
                {
                    int zlecenieId;
                    // A failed parse leaves the id at 0, and the query then looks for that id.
                    int.TryParse(oidZleceniaObj.ToString(), out zlecenieId);

                    XpoZlecenia zlecenie = sesja.Query<XpoZlecenia>().FirstOrDefault(t => t.Oid == zlecenieId);

                    string dodatkowyOpis = String.Empty;

                    if (zlecenie != null && zlecenie.ProduktGlowny != null)
                    {
                        dodatkowyOpis = zlecenie.ProduktGlowny.DodatkowaNotatka;
                    }

                    // The cell gets an empty string when the order or its main product is missing.
                    e.Value = dodatkowyOpis;
                }
            }
        }

        private void cmdFind_Load(object sender, EventArgs e)
        {

        }

        private void timer_Tick(object sender, EventArgs e)
        {
            splashScreenManager1.ShowWaitForm();
            odswiezWidok();
            splashScreenManager1.CloseWaitForm();
        }

        private void checkEditOdswiezajZlecenia_CheckedChanged(object sender, EventArgs e)
        {
            // Ticks, and therefore automatic refreshes, run only while the checkbox is checked.
            timer.Enabled = checkEditOdswiezajZlecenia.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
