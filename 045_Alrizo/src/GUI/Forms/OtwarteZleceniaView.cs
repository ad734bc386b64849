using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Tabele;

namespace Alrizo.GUI.Forms
{
    /// <summary>
    /// Wybór otwartych zleceń produkcyjnych (do planu): lista podanych zleceń z ich produktem i
    /// wariantem, zaznaczone zlecenia są w WybraneZlecenia po zamknięciu przez Wybierz.
    /// </summary>
    public class OtwarteZleceniaView : XtraForm
    {
        private readonly IList<XpoZlecenia> zlecenia;
        private GridControl gridZlecenia;
        private GridView gridViewZlecenia;
        private PanelControl panelDol;
        private SimpleButton cmdWybierz;
        private SimpleButton cmdAnuluj;

        public OtwarteZleceniaView(IList<XpoZlecenia> otwarteZlecenia)
        {
            zlecenia = otwarteZlecenia ?? new List<XpoZlecenia>();
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            gridZlecenia.DataSource = zlecenia.ToList();
        }

        /// <summary>
        /// Zaznaczone zlecenia; bez zaznaczenia - zlecenie bieżące.
        /// </summary>
        public List<XpoZlecenia> WybraneZlecenia
        {
            get
            {
                var wybrane = gridViewZlecenia.GetSelectedRows()
                    .Select(h => gridViewZlecenia.GetRow(h) as XpoZlecenia)
                    .Where(z => z != null)
                    .ToList();
                if (wybrane.Count == 0 && gridViewZlecenia.GetFocusedRow() is XpoZlecenia biezace)
                    wybrane.Add(biezace);
                return wybrane;
            }
        }

        private static GridColumn kolumna(string pole, string opis, int indeks)
        {
            return new GridColumn() { FieldName = pole, Caption = opis, Visible = true, VisibleIndex = indeks };
        }

        private void InitializeComponent()
        {
            this.gridZlecenia = new GridControl();
            this.gridViewZlecenia = new GridView();
            this.panelDol = new PanelControl();
            this.cmdWybierz = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.gridZlecenia.Dock = DockStyle.Fill;
            this.gridZlecenia.MainView = this.gridViewZlecenia;
            this.gridViewZlecenia.GridControl = this.gridZlecenia;
            this.gridViewZlecenia.OptionsSelection.MultiSelect = true;
            this.gridViewZlecenia.OptionsBehavior.Editable = false;
            this.gridViewZlecenia.Columns.AddRange(new GridColumn[] {
                kolumna("Numer", "Numer", 0), kolumna("DataPrzyjecia", "Data przyjęcia", 1), kolumna("DataWysylki", "Data wysyłki", 2),
                kolumna("KodOdbiorcy", "Odbiorca", 3), kolumna("ProduktGlowny.Kod", "Produkt", 4), kolumna("WariantZlecenia.Nazwa", "Wariant", 5),
                kolumna("IloscPlan", "Ilość planowana", 6), kolumna("IloscWykonana", "Ilość wykonana", 7), kolumna("Opis", "Opis", 8) });
            this.panelDol.Dock = DockStyle.Bottom;
            this.panelDol.Height = 40;
            this.cmdWybierz.DialogResult = DialogResult.OK;
            this.cmdWybierz.Location = new System.Drawing.Point(8, 8);
            this.cmdWybierz.Size = new System.Drawing.Size(90, 24);
            this.cmdWybierz.Text = "Wybierz";
            this.cmdAnuluj.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.cmdAnuluj.Location = new System.Drawing.Point(692, 8);
            this.cmdAnuluj.Size = new System.Drawing.Size(90, 24);
            this.cmdAnuluj.Text = "Anuluj";
            this.panelDol.Controls.Add(this.cmdWybierz);
            this.panelDol.Controls.Add(this.cmdAnuluj);
            this.AcceptButton = this.cmdWybierz;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(790, 460);
            this.Controls.Add(this.gridZlecenia);
            this.Controls.Add(this.panelDol);
            this.Name = "OtwarteZleceniaView";
            this.Text = "Otwarte zlecenia";
            this.ResumeLayout(false);
        }
    }
}
