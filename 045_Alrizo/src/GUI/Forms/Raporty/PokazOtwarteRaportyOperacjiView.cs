using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Tabele;
using Alrizo.Types;

namespace Alrizo.GUI.Forms.Raporty
{
    /// <summary>
    /// Otwarte raporty operacji (raportowanie skanerem): operacje rozpoczęte przez pracowników,
    /// których raport nie został jeszcze zatwierdzony, z datą i godziną startu.
    /// </summary>
    public class PokazOtwarteRaportyOperacjiView : XtraForm
    {
        private readonly Session sesja;
        private GridControl gridControl;
        private GridView gridView;
        private SimpleButton cmdOdswiez;
        private SimpleButton cmdZamknij;

        public PokazOtwarteRaportyOperacjiView(Session argSesja)
        {
            sesja = argSesja;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            Odswiez();
        }

        /// <summary>Liczba pokazanych raportów.</summary>
        public int LiczbaRaportow { get { return gridView.RowCount; } }

        /// <summary>Wczytuje raporty operacji, które nie są zatwierdzone.</summary>
        public void Odswiez()
        {
            gridControl.DataSource = sesja.Query<XpoRapOper>()
                .Where(r => r.Status != EnumStatus.Zatwierdzona)
                .ToList()
                .OrderBy(r => r.DataStartu)
                .Select(r => new
                {
                    Pracownik = r.PracId == null ? "" : r.PracId.ImieNazwisko,
                    Zlecenie = r.Zlecenie == null ? "" : r.Zlecenie.PelnyNumer,
                    Operacja = r.Operacja == null ? "" : r.Operacja.NrOperacji,
                    r.KodKreskowy,
                    r.DataStartu,
                    Status = r.Status.ToString()
                })
                .ToList();
        }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.cmdOdswiez = new SimpleButton();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 8);
            this.gridControl.Size = new System.Drawing.Size(684, 380);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            this.cmdOdswiez.Text = "&Odśwież";
            this.cmdOdswiez.Location = new System.Drawing.Point(8, 396);
            this.cmdOdswiez.Size = new System.Drawing.Size(75, 23);
            this.cmdOdswiez.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmdOdswiez.Click += (s, e) => Odswiez();
            this.cmdZamknij.Text = "&Zamknij";
            this.cmdZamknij.Location = new System.Drawing.Point(617, 396);
            this.cmdZamknij.Size = new System.Drawing.Size(75, 23);
            this.cmdZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdZamknij.Click += (s, e) => Close();
            this.ClientSize = new System.Drawing.Size(700, 428);
            this.Controls.AddRange(new Control[] { this.gridControl, this.cmdOdswiez, this.cmdZamknij });
            this.Name = "PokazOtwarteRaportyOperacjiView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Otwarte raporty operacji";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }
    }
}
