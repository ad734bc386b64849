using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Tabele;

namespace Alrizo
{
    /// <summary>
    /// Lista do wydania: składniki zleceń produkcyjnych (bezpośrednie składniki ich produktu)
    /// z ilością potrzebną, zarezerwowaną, wydaną i pozostałą do wydania (potrzebna - wydana,
    /// nie mniej niż zero).
    /// </summary>
    public class ListaDoWydania : XtraForm
    {
        private GridControl gridControl;
        private GridView gridView;
        private SimpleButton cmdZamknij;

        /// <summary>Wiersz listy do wydania.</summary>
        public class PozycjaDoWydania
        {
            public string Zlecenie { get; set; }
            public string Kod { get; set; }
            public string Nazwa { get; set; }
            public string Jm { get; set; }
            public decimal Potrzeby { get; set; }
            public decimal Zarezerwowano { get; set; }
            public decimal Wydano { get; set; }
            public decimal DoWydania { get { return Math.Max(0, Potrzeby - Wydano); } }
        }

        public ListaDoWydania(List<XpoZleceniaProdukcyjne> zlecenia)
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            Pozycje = (zlecenia ?? new List<XpoZleceniaProdukcyjne>())
                .Where(z => z != null && z.Skladnik != null)
                .SelectMany(z => z.Skladnik.Skladniki.Cast<XpoZleceniaSkladniki>()
                    .Where(s => !s.IsDeleted && s.Towar != null)
                    .Select(s => new PozycjaDoWydania
                    {
                        Zlecenie = z.PelnyNumer,
                        Kod = s.Towar.Kod,
                        Nazwa = s.Towar.Nazwa,
                        Jm = s.Jednostka,
                        Potrzeby = s.IlPotrzeb,
                        Zarezerwowano = s.IlRezerw,
                        Wydano = s.IlRozchod
                    }))
                .ToList();
            gridControl.DataSource = Pozycje;
        }

        /// <summary>Pozycje listy, w kolejności zleceń i ich składników.</summary>
        public List<PozycjaDoWydania> Pozycje { get; private set; }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 8);
            this.gridControl.Size = new System.Drawing.Size(784, 300);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            this.cmdZamknij.Text = "&Zamknij";
            this.cmdZamknij.Location = new System.Drawing.Point(717, 316);
            this.cmdZamknij.Size = new System.Drawing.Size(75, 23);
            this.cmdZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdZamknij.DialogResult = DialogResult.OK;
            this.cmdZamknij.Click += (s, e) => Close();
            this.CancelButton = this.cmdZamknij;
            this.ClientSize = new System.Drawing.Size(800, 348);
            this.Controls.Add(this.gridControl);
            this.Controls.Add(this.cmdZamknij);
            this.Name = "ListaDoWydania";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Lista do wydania";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }
    }
}
