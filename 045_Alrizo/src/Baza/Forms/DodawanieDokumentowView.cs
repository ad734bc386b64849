using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Types;
using Alrizo.Types.Modele.Dokumenty;

namespace Alrizo.Baza.Forms
{
    /// <summary>
    /// Wybór dokumentu z systemu magazynowego (do dopięcia jako dokument kosztowy zlecenia): rodzaj
    /// dokumentu i zakres dat wystawienia, "Szukaj" pobiera dokumenty z magazynu, "Wybierz" zwraca
    /// zaznaczony jako WybranyDokument (DialogResult.OK).
    /// </summary>
    public class DodawanieDokumentowView : XtraForm
    {
        private ComboBoxEdit cmbTyp;
        private DateEdit dataOd;
        private DateEdit dataDo;
        private SimpleButton cmdSzukaj;
        private GridControl gridControl;
        private GridView gridView;
        private SimpleButton cmdWybierz;
        private SimpleButton cmdAnuluj;

        public DodawanieDokumentowView()
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            foreach (var typ in new[] { TypDokumentu.Kosztowy, TypDokumentu.RW, TypDokumentu.PW, TypDokumentu.Mm, TypDokumentu.Wz, TypDokumentu.Przychodowy, TypDokumentu.Rozchodowy })
                cmbTyp.Properties.Items.Add(typ);
            cmbTyp.SelectedIndex = 0;
            dataOd.EditValue = DateTime.Today.AddMonths(-1);
            dataDo.EditValue = DateTime.Today;
        }

        /// <summary>Dokumenty ostatniego wyszukania.</summary>
        public IList<Dokument> Dokumenty { get; private set; } = new List<Dokument>();

        /// <summary>Dokument wybrany w oknie (null, gdy nie wybrano).</summary>
        public Dokument WybranyDokument { get; private set; }

        /// <summary>Pobiera z magazynu dokumenty wybranego rodzaju wystawione w zakresie dat.</summary>
        public void Szukaj()
        {
            var typ = (TypDokumentu)cmbTyp.EditValue;
            Dokumenty = Db.Mag.KonkretnyMagazyn.PobierzDokumenty(typ, dataOd.EditValue as DateTime?, dataDo.EditValue as DateTime?, new DodatkoweFiltryDokumentow()) ?? new List<Dokument>();
            gridControl.DataSource = Dokumenty.Select(d => new { Dokument = d, d.Numer, d.NumerOryginalny, d.DataWystawienia, d.SymbolKontrahenta, d.Uwagi }).ToList();
            if (gridView.Columns["Dokument"] != null) gridView.Columns["Dokument"].Visible = false;
        }

        /// <summary>"Wybierz": zaznaczony dokument staje się WybranyDokument, okno zamyka się z OK.</summary>
        public void Wybierz()
        {
            var wiersz = gridView.GetRow(gridView.FocusedRowHandle);
            WybranyDokument = wiersz == null ? null : (Dokument)wiersz.GetType().GetProperty("Dokument").GetValue(wiersz, null);
            if (WybranyDokument == null)
            {
                MyMsgBox.Mess("Nie wybrano dokumentu");
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.cmbTyp = new ComboBoxEdit();
            this.dataOd = new DateEdit();
            this.dataDo = new DateEdit();
            this.cmdSzukaj = new SimpleButton();
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.cmdWybierz = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.cmbTyp.Location = new System.Drawing.Point(8, 8);
            this.cmbTyp.Size = new System.Drawing.Size(150, 20);
            this.cmbTyp.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.dataOd.Location = new System.Drawing.Point(166, 8);
            this.dataOd.Size = new System.Drawing.Size(110, 20);
            this.dataDo.Location = new System.Drawing.Point(282, 8);
            this.dataDo.Size = new System.Drawing.Size(110, 20);
            this.cmdSzukaj.Text = "&Szukaj";
            this.cmdSzukaj.Location = new System.Drawing.Point(400, 6);
            this.cmdSzukaj.Size = new System.Drawing.Size(75, 23);
            this.cmdSzukaj.Click += (s, e) => Szukaj();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 36);
            this.gridControl.Size = new System.Drawing.Size(584, 250);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            this.cmdWybierz.Text = "&Wybierz";
            this.cmdWybierz.Location = new System.Drawing.Point(436, 294);
            this.cmdWybierz.Size = new System.Drawing.Size(75, 23);
            this.cmdWybierz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdWybierz.Click += (s, e) => Wybierz();
            this.cmdAnuluj.Text = "&Anuluj";
            this.cmdAnuluj.Location = new System.Drawing.Point(517, 294);
            this.cmdAnuluj.Size = new System.Drawing.Size(75, 23);
            this.cmdAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(600, 326);
            this.Controls.AddRange(new Control[] { this.cmbTyp, this.dataOd, this.dataDo, this.cmdSzukaj, this.gridControl, this.cmdWybierz, this.cmdAnuluj });
            this.Name = "DodawanieDokumentowView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Wybierz dokument";
            this.ResumeLayout(false);
        }
    }
}
