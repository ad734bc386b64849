/*
 * Two handlers of the product edit form: one asks for confirmation when the intermediate warehouse
 * matches the main one, the other previews the order report for the product's default variant with
 * a chosen print layout.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraReports.UI;
using Alrizo.Baza;
using Alrizo.Baza.Forms;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.UI.Modele.RaportyZlecen;
using Alrizo.UI.Reports;

namespace Alrizo.GUI.Forms
{
    public partial class EditTowar : XtraForm
    {
        private void lookUpEditMagazynPosredni_EditValueChanging(object? sender, ChangingEventArgs e)
        {
            // Values are compared as text, and clearing the field (null) skips the check.
            if (e.NewValue != null && e.NewValue.ToString() == lookUpMagazyn.EditValue?.ToString())
            {
                System.Media.SystemSounds.Exclamation.Play();
                if (!MyMsgBox.NieTak("Wybrany magazyn pośredni jest taki sam jak magazyn główny.\r\nCzy na pewno chcesz kontynuować?"))
                {
                    // Putting back the old value cancels the change; answering yes keeps it.
                    e.NewValue = e.OldValue;
                }
                return;
            }
        }

        private void btnPodgladWydrukuZlecenia_Click(object sender, EventArgs e)
        {
            var raportZlecenia = new RaportDlaZlecen();
            string wariantWydruku = String.Empty;
            var wydzial = towar.Wydzial;
            if (wydzial != null)
                wariantWydruku = wydzial.WariantWydruku;
            var konfigiService = new KonfiguracjeSerwis(wydzial != null ? wydzial.Session : towar.Session);
            var konfigi = konfigiService.ZwrocKonfigiDlaTypu(raportZlecenia.GetType());
            // The picker appears only when several configurations exist and the global setting
            // does not force the default; cancelling it keeps the department's variant.
            if(konfigi.Count > 1 && !KonfigAplikacjiGlobalny.PobierzKonfig().WybierzDomyslnaKonfiguracjeDlaWydruku)
            {
                var formWybKonfig = new WyborWariantuKonfiguracjiView(konfigi);
                if(formWybKonfig.ShowDialog() == DialogResult.OK)
                {
                    wariantWydruku = formWybKonfig.WybranaKonfiguracj.WariantKonfigu;
                }
            }
            // With no variant, the report keeps its built-in layout.
            if(!String.IsNullOrEmpty(wariantWydruku))
                Alrizo.UI.Utils.Reports.ReportsConfiguration.LoadConfiguration(raportZlecenia, wariantWydruku);
            // The data comes from a one-element list holding only the default variant.
            var daneDoWydruku = RapDruk.ZaladujPlaceholderoweDaneRaportuZeZWariantuTowaru(new() {towar.DomyslnyWariant}).ToList();
            raportZlecenia.DataSource = daneDoWydruku;
            raportZlecenia.ShowPreviewDialog();
        }
    }
}
