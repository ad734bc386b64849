using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Modele.Zamowienia;
using Alrizo.Baza.Tabele;

namespace Alrizo.GUI.Forms.Zamowienia
{
    /// <summary>
    /// Wybór wariantu dla pozycji zamówienia: aktywne warianty towaru pozycji, bieżący wariant
    /// pozycji wskazany; Wybierz zamyka z OK i wybranym wariantem w SelectedWariant.
    /// </summary>
    public class WyborWariantuPozycjiZamowieniaView : XtraForm
    {
        private readonly WynikWyliczaniaIlosciIWariantow pozycja;
        private LabelControl labelPozycja;
        private GridControl gridWarianty;
        private GridView gridViewWarianty;
        private PanelControl panelDol;
        private SimpleButton cmdWybierz;
        private SimpleButton cmdAnuluj;

        public WyborWariantuPozycjiZamowieniaView(WynikWyliczaniaIlosciIWariantow wynik)
        {
            pozycja = wynik;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            var towar = wynik.Towar;
            if (wynik.Pozycja != null)
                labelPozycja.Text = wynik.Pozycja.SymbolTowaru + " - " + wynik.Pozycja.NazwaTowaru + (wynik.Pozycja.IsOpisNull() ? "" : " (" + wynik.Pozycja.Opis + ")");
            var warianty = towar != null ? towar.AktywneWarianty.ToList() : new System.Collections.Generic.List<XpoWarianty>();
            gridWarianty.DataSource = warianty;
            int biezacy = wynik.Wariant != null ? warianty.IndexOf(wynik.Wariant) : -1;
            if (biezacy >= 0)
                gridViewWarianty.FocusedRowHandle = gridViewWarianty.GetRowHandle(biezacy);
        }

        /// <summary>
        /// Wariant wskazany na liście (null, gdy towar nie ma aktywnych wariantów).
        /// </summary>
        public XpoWarianty SelectedWariant => gridViewWarianty.GetFocusedRow() as XpoWarianty;

        private void cmdWybierz_Click(object sender, System.EventArgs e)
        {
            if (SelectedWariant == null)
            {
                AppTools.MyMsgBox.Mess("Nie wybrano wariantu");
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private static GridColumn kolumna(string pole, string opis, int indeks)
        {
            return new GridColumn() { FieldName = pole, Caption = opis, Visible = true, VisibleIndex = indeks };
        }

        private void InitializeComponent()
        {
            this.labelPozycja = new LabelControl();
            this.gridWarianty = new GridControl();
            this.gridViewWarianty = new GridView();
            this.panelDol = new PanelControl();
            this.cmdWybierz = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.labelPozycja.Dock = DockStyle.Top;
            this.labelPozycja.Padding = new Padding(6);
            this.gridWarianty.Dock = DockStyle.Fill;
            this.gridWarianty.MainView = this.gridViewWarianty;
            this.gridViewWarianty.GridControl = this.gridWarianty;
            this.gridViewWarianty.OptionsBehavior.Editable = false;
            this.gridViewWarianty.Columns.AddRange(new GridColumn[] { kolumna("Nazwa", "Wariant", 0), kolumna("Opis", "Opis", 1) });
            this.gridViewWarianty.DoubleClick += cmdWybierz_Click;
            this.panelDol.Dock = DockStyle.Bottom;
            this.panelDol.Height = 40;
            this.cmdWybierz.Location = new System.Drawing.Point(8, 8);
            this.cmdWybierz.Size = new System.Drawing.Size(90, 24);
            this.cmdWybierz.Text = "Wybierz";
            this.cmdWybierz.Click += cmdWybierz_Click;
            this.cmdAnuluj.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.cmdAnuluj.Location = new System.Drawing.Point(382, 8);
            this.cmdAnuluj.Size = new System.Drawing.Size(90, 24);
            this.cmdAnuluj.Text = "Anuluj";
            this.panelDol.Controls.Add(this.cmdWybierz);
            this.panelDol.Controls.Add(this.cmdAnuluj);
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(480, 320);
            this.Controls.Add(this.gridWarianty);
            this.Controls.Add(this.labelPozycja);
            this.Controls.Add(this.panelDol);
            this.Name = "WyborWariantuPozycjiZamowieniaView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Wybór wariantu";
            this.ResumeLayout(false);
        }
    }
}
