using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Baza.Ds;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Types;
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Alrizo.Baza.Forms
{
    /// <summary>
    /// Generowanie zamówień do dostawców dla brakujących składników: pokazuje składniki z brakiem
    /// i po zatwierdzeniu wystawia w systemie magazynowym po jednym zamówieniu (ZD) na dostawcę
    /// (KhKod składnika) na brakującą ilość.
    /// </summary>
    public class GenerowanieZamowien : XtraForm
    {
        private readonly DsSkladniki.SkladnikiRow[] skladniki;
        private GridControl gridControl;
        private GridView gridView;
        private SimpleButton cmdGeneruj;
        private SimpleButton cmdAnuluj;

        public GenerowanieZamowien(DsSkladniki.SkladnikiRow[] skladniki)
        {
            this.skladniki = skladniki ?? new DsSkladniki.SkladnikiRow[0];
            // a material without a supplier is ordered from the default supplier of its goods card in the warehouse system
            foreach (var s in this.skladniki.Where(s => s.Braki > 0 && (s.IsKhKodNull() || s.KhKod == "")))
                s.KhKod = Db.Mag.GetDefaultKontrahentKodForTowar(s.TowarId) ?? "";
            InitializeComponent();
            gridControl.DataSource = this.skladniki.Where(s => s.Braki > 0).ToList();
        }

        /// <summary>Zlecenie, dla którego generowane są zamówienia (opis dokumentu).</summary>
        public XpoZlecenia Zlecenie { get; set; }

        public XpoZleceniaProdukcyjne Zlecprod { get; set; }

        /// <summary>Plan produkcyjny, dla którego generowane są zamówienia (opis dokumentu).</summary>
        public XpoPlanyNag PlanProdukcyjny { get; set; }

        public IEnumerable<DatasetMagazyn.ZamowieniaRow> ListaZamowien { get; set; }

        /// <summary>Numery wystawionych zamówień.</summary>
        public List<string> WystawioneZamowienia { get; } = new List<string>();

        private string opisDokumentu()
        {
            if (Zlecprod != null) return "Zamówienie do zlecenia " + Zlecprod.PelnyNumer;
            if (Zlecenie != null) return "Zamówienie do zlecenia " + Zlecenie.Numer;
            if (PlanProdukcyjny != null) return "Zamówienie do planu " + PlanProdukcyjny.Nazwa;
            return "Zamówienie braków";
        }

        /// <summary>
        /// Wystawia zamówienia: jedno na dostawcę, pozycje z brakującą ilością.
        /// </summary>
        public void GenerujZamowienia()
        {
            int magId = Param.GetMagId(RodzajMagazynu.Surowce);
            foreach (var dostawca in skladniki.Where(s => s.Braki > 0).GroupBy(s => s.IsKhKodNull() ? "" : s.KhKod))
            {
                ZawDok[] pozycje = dostawca.Select(s => new ZawDok
                {
                    TowId = s.TowarId,
                    Kod = s.Kod,
                    Nazwa = s.Nazwa,
                    Jm = s.Jm,
                    Typ = s.Typ,
                    Ilosc = s.Braki,
                    Cena = s.Cena,
                    IdMagazynu = magId
                }).ToArray();
                // an order to a supplier is a document of its own (SetZam keeps customer orders, ZK)
                WystawioneZamowienia.Add(DokumentySerwis.WystawDokument(TypDokumentu.DokumentInwentaryzacyjny, pozycje, dostawca.Key, magId, 0, opisDokumentu()).NumerDokumentu);
            }
        }

        private void cmdGeneruj_Click(object sender, EventArgs e)
        {
            try
            {
                GenerujZamowienia();
                MyMsgBox.Mess("Wystawiono zamówienia: " + string.Join(", ", WystawioneZamowienia));
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd generowania zamówień", ex.ToString());
            }
        }

        private void InitializeComponent()
        {
            gridControl = new GridControl();
            gridView = new GridView();
            cmdGeneruj = new SimpleButton();
            cmdAnuluj = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)gridControl).BeginInit();
            SuspendLayout();
            var panel = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            gridControl.Dock = DockStyle.Fill;
            gridControl.MainView = gridView;
            gridControl.Name = "gridControl";
            gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView });
            gridView.GridControl = gridControl;
            gridView.Name = "gridView";
            gridView.OptionsBehavior.Editable = false;
            cmdGeneruj.Location = new System.Drawing.Point(8, 6);
            cmdGeneruj.Size = new System.Drawing.Size(140, 24);
            cmdGeneruj.Text = "Generuj zamówienia";
            cmdGeneruj.Name = "cmdGeneruj";
            cmdGeneruj.Click += cmdGeneruj_Click;
            cmdAnuluj.Location = new System.Drawing.Point(156, 6);
            cmdAnuluj.Size = new System.Drawing.Size(80, 24);
            cmdAnuluj.Text = "Anuluj";
            cmdAnuluj.DialogResult = DialogResult.Cancel;
            cmdAnuluj.Name = "cmdAnuluj";
            panel.Controls.Add(cmdGeneruj);
            panel.Controls.Add(cmdAnuluj);
            CancelButton = cmdAnuluj;
            ClientSize = new System.Drawing.Size(700, 420);
            Controls.Add(gridControl);
            Controls.Add(panel);
            Name = "GenerowanieZamowien";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Generowanie zamówień";
            ((System.ComponentModel.ISupportInitialize)gridControl).EndInit();
            ResumeLayout(false);
        }
    }
}
