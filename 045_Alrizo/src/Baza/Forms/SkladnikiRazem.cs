using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Tabele;

namespace Alrizo.Baza.Forms
{
    /// <summary>
    /// Składniki podzlecenia zsumowane po towarze: kod, nazwa, jednostka, ilość potrzebna,
    /// zarezerwowana i rozchodowana (suma po wszystkich pozycjach tego towaru).
    /// </summary>
    public class SkladnikiRazem : XtraForm
    {
        private GridControl gridControl;
        private GridView gridView;

        /// <summary>Wiersz sumy składników jednego towaru.</summary>
        public class SumaSkladnika
        {
            public string Kod { get; set; }
            public string Nazwa { get; set; }
            public string Jm { get; set; }
            public decimal IloscPotrzebna { get; set; }
            public decimal IloscZarezerwowana { get; set; }
            public decimal IloscRozchodowana { get; set; }
        }

        public SkladnikiRazem(XpoZleceniaProdukcyjne argZlecenie)
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            Text = "Składniki razem - " + argZlecenie.PelnyNumer;
            Sumy = argZlecenie.KolekcjaSkladnikow.Where(s => s.Towar != null)
                .GroupBy(s => s.Towar)
                .Select(g => new SumaSkladnika
                {
                    Kod = g.Key.Kod,
                    Nazwa = g.Key.Nazwa,
                    Jm = g.First().Jednostka,
                    IloscPotrzebna = g.Sum(s => s.IlPotrzeb),
                    IloscZarezerwowana = g.Sum(s => s.IlRezerw),
                    IloscRozchodowana = g.Sum(s => s.IlRozchod)
                })
                .OrderBy(s => s.Kod)
                .ToList();
            gridControl.DataSource = Sumy;
        }

        public List<SumaSkladnika> Sumy { get; }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Dock = DockStyle.Fill;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Controls.Add(this.gridControl);
            this.Name = "SkladnikiRazem";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
