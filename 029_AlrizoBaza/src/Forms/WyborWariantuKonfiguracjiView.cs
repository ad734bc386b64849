using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Tabele;

namespace Alrizo.Baza.Forms
{
    /// <summary>
    /// Wybór wariantu konfiguracji wydruku, gdy dla raportu zapisano ich kilka: lista wariantów
    /// (domyślny na początku i zaznaczony); "Wybierz" zapamiętuje wybrany w WybranaKonfiguracj
    /// i zamyka okno z OK.
    /// </summary>
    public class WyborWariantuKonfiguracjiView : XtraForm
    {
        private readonly List<XpoKonfiguracja> konfiguracje;
        private GridControl gridControl;
        private GridView gridView;
        private SimpleButton cmdWybierz;
        private SimpleButton cmdAnuluj;

        public WyborWariantuKonfiguracjiView(IList<XpoKonfiguracja> argKonfiguracje)
        {
            konfiguracje = (argKonfiguracje ?? new List<XpoKonfiguracja>())
                .OrderByDescending(k => k.DomyslnyKonfig).ThenBy(k => k.WariantKonfigu).ToList();
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            gridControl.DataSource = konfiguracje
                .Select(k => new { Konfiguracja = k, Wariant = k.WariantKonfigu, Nazwa = k.NazwaKonfigu, Domyslny = k.DomyslnyKonfig })
                .ToList();
            if (gridView.Columns["Konfiguracja"] != null)
                gridView.Columns["Konfiguracja"].Visible = false;
        }

        /// <summary>Wybrany wariant konfiguracji; null, dopóki nie wybrano.</summary>
        public XpoKonfiguracja WybranaKonfiguracj { get; private set; }

        private void wybierz()
        {
            var wiersz = gridView.GetRow(gridView.FocusedRowHandle);
            if (wiersz == null)
            {
                MyMsgBox.Mess("Wybierz wariant konfiguracji");
                return;
            }
            WybranaKonfiguracj = (XpoKonfiguracja)wiersz.GetType().GetProperty("Konfiguracja").GetValue(wiersz, null);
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
            this.Name = "WyborWariantuKonfiguracjiView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Wybór wariantu wydruku";
            this.Activated += (s, e) => Db.CurrentForm = this;
            this.ResumeLayout(false);
        }
    }
}
