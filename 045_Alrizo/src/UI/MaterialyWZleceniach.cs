using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Tabele;

namespace Alrizo.UI.Forms
{
    /// <summary>
    /// Materiały w zleceniach: dla podanych zleceń głównych każdy składnik każdego podzlecenia jako
    /// wiersz MaterialyWZleceniachDane (element, nazwa, numer rysunku, podzlecenie, wydział, model =
    /// produkt zlecenia, ilość potrzebna). Wymiarów i kleju model danych nie przechowuje; zostają puste.
    /// </summary>
    public class MaterialyWZleceniach : XtraForm
    {
        private GridControl gridControl;
        private GridView gridView;

        public MaterialyWZleceniach(List<XpoZlecenia> argZlecenia)
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            Materialy = Wczytaj(argZlecenia);
            gridControl.DataSource = Materialy;
        }

        public List<MaterialyWZleceniachDane> Materialy { get; }

        public static List<MaterialyWZleceniachDane> Wczytaj(IEnumerable<XpoZlecenia> zlecenia)
        {
            var wynik = new List<MaterialyWZleceniachDane>();
            foreach (var zlecenie in zlecenia ?? Enumerable.Empty<XpoZlecenia>())
                foreach (XpoZleceniaProdukcyjne zp in zlecenie.ZlecProd)
                    foreach (var s in zp.KolekcjaSkladnikow.Where(s => s.Towar != null))
                        wynik.Add(new MaterialyWZleceniachDane
                        {
                            Element = s.Towar.Kod,
                            Nazwa = s.Towar.Nazwa,
                            NrRysunku = s.Towar.NrRysunku,
                            ZlecenieProdukcyjne = zp.PelnyNumer,
                            Wydzial = zp.Wydzial == null ? null : zp.Wydzial.Nazwa,
                            Model = zlecenie.ProduktGlowny == null ? null : zlecenie.ProduktGlowny.Kod,
                            IloscPotrzebna = s.IlPotrzeb
                        });
            return wynik;
        }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Dock = DockStyle.Fill;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Controls.Add(this.gridControl);
            this.Name = "MaterialyWZleceniach";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Materiały w zleceniach";
            this.ResumeLayout(false);
        }
    }
}
