using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Core;
using Alrizo.Baza.Ds;
using Alrizo.Baza.Serwisy;

namespace Alrizo
{
    /// <summary>
    /// Materiały wybranych zleceń z brakami ("Materiały plus"): potrzeby, wydania, rezerwacje,
    /// stany i braki składników (wg ListaBrakowPlusSerwis), z kolumną stanu każdego magazynu
    /// i filtrami: tylko braki, z półproduktami, tylko niezbilansowane (także ze stanem
    /// minimalnym).
    /// </summary>
    public class ListaBrakowPlus : XtraForm
    {
        private readonly ArrayList listaZlecen;
        private readonly DsSkladniki dsBraki = new DsSkladniki();
        private DataView dvBraki;
        private GridControl gridControl;
        private GridView gridView;
        private CheckEdit checkTylkoBraki;
        private CheckEdit checkPolprodukty;
        private CheckEdit checkNiezbilansowane;
        private CheckEdit checkNiezbilansowaneStanMin;
        private SimpleButton cmdZamknij;

        public ListaBrakowPlus(ArrayList argListaZlecen)
        {
            listaZlecen = argListaZlecen ?? new ArrayList();
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            try
            {
                ListaBrakowPlusSerwis.UzupelnijStanyMagazynoweDlaBrakow(dsBraki);
                bool grupowac;
                using (Session sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                    grupowac = ListaBrakowPlusSerwis.CzyGrupowacZlecenia(sesja);
                ListaBrakowPlusSerwis.InitDsBraki(dsBraki, listaZlecen, true, grupowac);
                ListaBrakowPlusSerwis.UsunZeroweIUjemneSkladniki(dsBraki);
            }
            finally
            {
                MyMsgBox.Wait();
            }
            dvBraki = new DataView(dsBraki.Skladniki);
            gridControl.DataSource = dvBraki;
            filtruj();
        }

        /// <summary>Wiersze składników widoczne po filtrach.</summary>
        public DataView Braki { get { return dvBraki; } }

        private void filtruj()
        {
            if (dvBraki == null)
                return;
            ListaBrakowPlusSerwis.UstawFiltrDlaDataview(dvBraki,
                ListaBrakowPlusSerwis.ZwrocFiltrBrakow(checkTylkoBraki.Checked, checkPolprodukty.Checked),
                ListaBrakowPlusSerwis.ZwrocFiltrBilansu(checkNiezbilansowane.Checked, checkNiezbilansowaneStanMin.Checked, false));
        }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.checkTylkoBraki = new CheckEdit();
            this.checkPolprodukty = new CheckEdit();
            this.checkNiezbilansowane = new CheckEdit();
            this.checkNiezbilansowaneStanMin = new CheckEdit();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 36);
            this.gridControl.Size = new System.Drawing.Size(884, 400);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            filtr(this.checkTylkoBraki, "Tylko braki", 8);
            filtr(this.checkPolprodukty, "Z półproduktami", 160);
            filtr(this.checkNiezbilansowane, "Tylko niezbilansowane", 320);
            filtr(this.checkNiezbilansowaneStanMin, "Niezbilansowane ze stanem min.", 500);
            this.checkPolprodukty.Checked = true;
            this.cmdZamknij.Text = "&Zamknij";
            this.cmdZamknij.Location = new System.Drawing.Point(817, 444);
            this.cmdZamknij.Size = new System.Drawing.Size(75, 23);
            this.cmdZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdZamknij.DialogResult = DialogResult.OK;
            this.cmdZamknij.Click += (s, e) => Close();
            this.CancelButton = this.cmdZamknij;
            this.ClientSize = new System.Drawing.Size(900, 476);
            this.Controls.AddRange(new Control[] { this.gridControl, this.checkTylkoBraki, this.checkPolprodukty, this.checkNiezbilansowane, this.checkNiezbilansowaneStanMin, this.cmdZamknij });
            this.Name = "ListaBrakowPlus";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Materiały zleceń - braki";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }

        private void filtr(CheckEdit check, string tekst, int x)
        {
            check.Text = tekst;
            check.Location = new System.Drawing.Point(x, 8);
            check.Size = new System.Drawing.Size(150, 20);
            check.CheckedChanged += (s, e) => filtruj();
        }
    }
}
