using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Modele.PlanyPrac;

namespace Alrizo.GUI.Forms
{
    /// <summary>
    /// Stany materiałów dla pozycji planu: pozycje (z oznaczeniem braków) i materiały pozycji
    /// wskazanej - potrzeba na pozycję, na cały plan i na pozycje zaznaczone jako wybrane, wobec
    /// stanu magazynowego.
    /// </summary>
    public class StanyPlanuView : XtraForm
    {
        private readonly List<StanPozycjiPlanu> pozycje;
        private GridControl gridPozycje;
        private GridView gridViewPozycje;
        private GridControl gridMaterialy;
        private GridView gridViewMaterialy;
        private PanelControl panelDol;
        private SimpleButton cmdZamknij;

        public StanyPlanuView(List<StanPozycjiPlanu> stanyPozycji)
        {
            pozycje = stanyPozycji ?? new List<StanPozycjiPlanu>();
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            gridPozycje.DataSource = pozycje;
            pokazMaterialy();
        }

        /// <summary>
        /// Materiały pozycji wskazanej na liście pozycji.
        /// </summary>
        public List<StanMaterialuPozycjiPlanu> MaterialyWskazanejPozycji
        {
            get
            {
                var pozycja = gridViewPozycje.GetFocusedRow() as StanPozycjiPlanu;
                return pozycja == null ? new List<StanMaterialuPozycjiPlanu>() : pozycja.Materialy.ToList();
            }
        }

        private void pokazMaterialy()
        {
            gridMaterialy.DataSource = MaterialyWskazanejPozycji;
        }

        private static GridColumn kolumna(string pole, string opis, int indeks, bool edycja = false)
        {
            var k = new GridColumn() { FieldName = pole, Caption = opis, Visible = true, VisibleIndex = indeks };
            k.OptionsColumn.AllowEdit = edycja;
            return k;
        }

        private void InitializeComponent()
        {
            this.gridPozycje = new GridControl();
            this.gridViewPozycje = new GridView();
            this.gridMaterialy = new GridControl();
            this.gridViewMaterialy = new GridView();
            this.panelDol = new PanelControl();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.gridPozycje.Dock = DockStyle.Fill;
            this.gridPozycje.MainView = this.gridViewPozycje;
            this.gridViewPozycje.GridControl = this.gridPozycje;
            this.gridViewPozycje.Columns.AddRange(new GridColumn[] {
                kolumna("Wybrana", "Wybrana", 0, true), kolumna("Pozycja.Kod", "Kod", 1), kolumna("Pozycja.Nazwa", "Nazwa", 2),
                kolumna("Ilosc", "Ilość", 3), kolumna("SaBrakiPozycji", "Braki dla pozycji", 4), kolumna("SaBraki", "Braki dla planu", 5) });
            this.gridViewPozycje.FocusedRowChanged += (s, e) => pokazMaterialy();
            // Choosing positions changes the need on the chosen positions shown for the materials.
            this.gridViewPozycje.CellValueChanged += (s, e) => gridMaterialy.RefreshDataSource();
            this.gridMaterialy.Dock = DockStyle.Bottom;
            this.gridMaterialy.Height = 220;
            this.gridMaterialy.MainView = this.gridViewMaterialy;
            this.gridViewMaterialy.GridControl = this.gridMaterialy;
            this.gridViewMaterialy.OptionsBehavior.Editable = false;
            this.gridViewMaterialy.Columns.AddRange(new GridColumn[] {
                kolumna("Material.Kod", "Kod", 0), kolumna("Material.Nazwa", "Nazwa", 1), kolumna("IloscNaPozycje", "Ilość na pozycję", 2),
                kolumna("IloscNaPlan", "Ilość na plan", 3), kolumna("IloscNaWybranychPozycjach", "Ilość na wybrane", 4),
                kolumna("Stan", "Stan", 5), kolumna("JestBrakPozycji", "Brak dla pozycji", 6), kolumna("JestBrak", "Brak dla planu", 7) });
            this.panelDol.Dock = DockStyle.Bottom;
            this.panelDol.Height = 40;
            this.cmdZamknij.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdZamknij.DialogResult = DialogResult.Cancel;
            this.cmdZamknij.Location = new System.Drawing.Point(692, 8);
            this.cmdZamknij.Size = new System.Drawing.Size(90, 24);
            this.cmdZamknij.Text = "Zamknij";
            this.panelDol.Controls.Add(this.cmdZamknij);
            this.CancelButton = this.cmdZamknij;
            this.ClientSize = new System.Drawing.Size(790, 560);
            this.Controls.Add(this.gridPozycje);
            this.Controls.Add(this.gridMaterialy);
            this.Controls.Add(this.panelDol);
            this.Name = "StanyPlanuView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Stany materiałów dla planu";
            this.ResumeLayout(false);
        }
    }
}
