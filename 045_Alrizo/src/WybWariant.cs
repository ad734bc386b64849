using System;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Tabele;

namespace Alrizo
{
    /// <summary>
    /// Wybór wariantu produktu: lista wariantów (domyślny zaznaczony na początku); "Wybierz"
    /// zapamiętuje wariant w Wariant i zamyka okno z OK. Bez pokazNieaktywne lista ma tylko
    /// warianty aktywne.
    /// </summary>
    public class WybWariant : XtraForm
    {
        private readonly XpoTowary produkt;
        private GridControl gridControl;
        private GridView gridView;
        private SimpleButton cmdWybierz;
        private SimpleButton cmdAnuluj;

        public WybWariant(XpoTowary argProdukt, bool pokazNieaktywne = false)
        {
            produkt = argProdukt;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            var warianty = (pokazNieaktywne ? produkt.Warianty.Cast<XpoWarianty>().ToList() : produkt.AktywneWarianty)
                .OrderByDescending(w => w.DomyslnyWariant).ThenBy(w => w.Nazwa).ToList();
            gridControl.DataSource = warianty
                .Select(w => new { Obiekt = w, w.Nazwa, Domyslny = w.DomyslnyWariant, Aktywny = w.AktywnyWariant })
                .ToList();
            if (gridView.Columns["Obiekt"] != null)
                gridView.Columns["Obiekt"].Visible = false;
            Text = "Warianty produktu " + produkt.Kod;
        }

        /// <summary>Wybrany wariant; null, dopóki nie wybrano.</summary>
        public XpoWarianty Wariant { get; private set; }

        private void wybierz()
        {
            var wiersz = gridView.GetRow(gridView.FocusedRowHandle);
            if (wiersz == null)
            {
                MyMsgBox.Mess("Produkt nie ma wariantu do wyboru");
                return;
            }
            Wariant = (XpoWarianty)wiersz.GetType().GetProperty("Obiekt").GetValue(wiersz, null);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.cmdWybierz = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 8);
            this.gridControl.Size = new System.Drawing.Size(384, 220);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.DoubleClick += (s, e) => wybierz();
            this.cmdWybierz.Text = "&Wybierz";
            this.cmdWybierz.Location = new System.Drawing.Point(236, 236);
            this.cmdWybierz.Size = new System.Drawing.Size(75, 23);
            this.cmdWybierz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdWybierz.Click += (s, e) => wybierz();
            this.cmdAnuluj.Text = "&Anuluj";
            this.cmdAnuluj.Location = new System.Drawing.Point(317, 236);
            this.cmdAnuluj.Size = new System.Drawing.Size(75, 23);
            this.cmdAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.cmdWybierz;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(400, 268);
            this.Controls.AddRange(new Control[] { this.gridControl, this.cmdWybierz, this.cmdAnuluj });
            this.Name = "WybWariant";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Wybór wariantu";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }
    }
}
