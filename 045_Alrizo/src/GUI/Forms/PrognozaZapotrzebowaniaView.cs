using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Progs;

namespace Alrizo.GUI.Forms
{
    /// <summary>
    /// Analiza zapotrzebowania w czasie dla produktów planu: harmonogram realizacji produktów
    /// (najszybciej od daty startowej albo najpóźniej do daty końcowej) i wynikające z niego
    /// zapotrzebowanie materiałów na dni, pokryte dostawami, z brakami.
    /// </summary>
    public class PrognozaZapotrzebowaniaView : XtraForm
    {
        private readonly Session _session;
        private readonly List<AnalizowanyProdukt> produkty;
        private readonly PrognozaZapotrzebowania prognoza = new PrognozaZapotrzebowania();
        private GridControl gridProdukty;
        private GridView gridViewProdukty;
        private GridControl gridZapotrzebowanie;
        private GridView gridViewZapotrzebowanie;
        private PanelControl panelGora;
        private RadioGroup radioKierunek;
        private SimpleButton cmdWylicz;
        private SimpleButton cmdZamknij;

        public PrognozaZapotrzebowaniaView(Session session, List<AnalizowanyProdukt> analizowaneProdukty)
        {
            _session = session;
            produkty = analizowaneProdukty ?? new List<AnalizowanyProdukt>();
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            radioKierunek.EditValue = PrognozaZapotrzebowania.KierunekLiczeniaHarmonogramu.Najszybciej;
            gridProdukty.DataSource = produkty;
        }

        /// <summary>
        /// Zapotrzebowanie materiałów na dni z ostatniego wyliczenia, w kolejności dni.
        /// </summary>
        public List<ZapotrzebowanieMaterialuNaDzien> Zapotrzebowanie { get; private set; } = new List<ZapotrzebowanieMaterialuNaDzien>();

        public PrognozaZapotrzebowania.KierunekLiczeniaHarmonogramu Kierunek
        {
            get => (PrognozaZapotrzebowania.KierunekLiczeniaHarmonogramu)radioKierunek.EditValue;
            set => radioKierunek.EditValue = value;
        }

        /// <summary>
        /// Harmonogram produktów w wybranym kierunku, a z niego zapotrzebowanie materiałów na dni.
        /// Parametry materiałów (dostawy, dni dostawy, dostawca) pochodzą z systemu magazynowego.
        /// </summary>
        public void Wylicz()
        {
            var kierunek = Kierunek;
            foreach (var produkt in produkty)
            {
                foreach (var material in produkt.Materialy)
                    prognoza.UzupelnijParametryMaterialu(material);
            }
            prognoza.WyliczHarmonogram(produkty, kierunek);
            Zapotrzebowanie = prognoza.WyliczZapotrzebowanieMaterialowNaDzien(produkty)
                .OrderBy(kv => kv.Key)
                .SelectMany(kv => kv.Value)
                .ToList();
            gridProdukty.RefreshDataSource();
            gridZapotrzebowanie.DataSource = Zapotrzebowanie;
        }

        private void cmdWylicz_Click(object sender, EventArgs e)
        {
            gridViewProdukty.CloseEditor();
            try
            {
                MyMsgBox.Wait("Proszę czekać... wyliczam zapotrzebowanie");
                Wylicz();
                MyMsgBox.Wait();
            }
            catch (Exception ex)
            {
                MyMsgBox.Wait();
                MyMsgBox.Uwaga("Błąd wyliczenia zapotrzebowania", ex.Message);
            }
        }

        private static GridColumn kolumna(string pole, string opis, int indeks, bool edycja = false)
        {
            var k = new GridColumn() { FieldName = pole, Caption = opis, Visible = true, VisibleIndex = indeks };
            k.OptionsColumn.AllowEdit = edycja;
            return k;
        }

        private void InitializeComponent()
        {
            this.panelGora = new PanelControl();
            this.radioKierunek = new RadioGroup();
            this.cmdWylicz = new SimpleButton();
            this.cmdZamknij = new SimpleButton();
            this.gridProdukty = new GridControl();
            this.gridViewProdukty = new GridView();
            this.gridZapotrzebowanie = new GridControl();
            this.gridViewZapotrzebowanie = new GridView();
            this.SuspendLayout();
            this.panelGora.Dock = DockStyle.Top;
            this.panelGora.Height = 40;
            this.radioKierunek.Location = new System.Drawing.Point(8, 4);
            this.radioKierunek.Size = new System.Drawing.Size(330, 32);
            this.radioKierunek.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
                new DevExpress.XtraEditors.Controls.RadioGroupItem(PrognozaZapotrzebowania.KierunekLiczeniaHarmonogramu.Najszybciej, "Najszybciej"),
                new DevExpress.XtraEditors.Controls.RadioGroupItem(PrognozaZapotrzebowania.KierunekLiczeniaHarmonogramu.Najwolniej, "Najpóźniej") });
            this.cmdWylicz.Location = new System.Drawing.Point(350, 8);
            this.cmdWylicz.Size = new System.Drawing.Size(90, 24);
            this.cmdWylicz.Text = "Wylicz";
            this.cmdWylicz.Click += cmdWylicz_Click;
            this.cmdZamknij.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdZamknij.DialogResult = DialogResult.Cancel;
            this.cmdZamknij.Location = new System.Drawing.Point(792, 8);
            this.cmdZamknij.Size = new System.Drawing.Size(90, 24);
            this.cmdZamknij.Text = "Zamknij";
            this.panelGora.Controls.Add(this.radioKierunek);
            this.panelGora.Controls.Add(this.cmdWylicz);
            this.panelGora.Controls.Add(this.cmdZamknij);
            this.gridProdukty.Dock = DockStyle.Top;
            this.gridProdukty.Height = 220;
            this.gridProdukty.MainView = this.gridViewProdukty;
            this.gridViewProdukty.GridControl = this.gridProdukty;
            this.gridViewProdukty.Columns.AddRange(new GridColumn[] {
                kolumna("Produkt.Towar.Kod", "Kod", 0), kolumna("Produkt.Towar.Nazwa", "Nazwa", 1), kolumna("IloscProduktu", "Ilość", 2),
                kolumna("IloscMinimalna", "Seria", 3, true), kolumna("CzasRealizacjiNaIloscMinimalna", "Czas serii", 4, true),
                kolumna("DataStartowa", "Data startowa", 5, true), kolumna("DataKoncowa", "Data końcowa", 6, true) });
            this.gridZapotrzebowanie.Dock = DockStyle.Fill;
            this.gridZapotrzebowanie.MainView = this.gridViewZapotrzebowanie;
            this.gridViewZapotrzebowanie.GridControl = this.gridZapotrzebowanie;
            this.gridViewZapotrzebowanie.OptionsBehavior.Editable = false;
            this.gridViewZapotrzebowanie.Columns.AddRange(new GridColumn[] {
                kolumna("Data", "Dzień", 0), kolumna("Material.Kod", "Kod", 1), kolumna("Material.Nazwa", "Nazwa", 2),
                kolumna("IloscPotrzebna", "Potrzeba", 3), kolumna("IloscWzietaZDostaw", "Z dostaw", 4), kolumna("Braki", "Braki", 5),
                kolumna("Material.DomyslnyKontrahent", "Dostawca", 6) });
            this.CancelButton = this.cmdZamknij;
            this.ClientSize = new System.Drawing.Size(890, 560);
            this.Controls.Add(this.gridZapotrzebowanie);
            this.Controls.Add(this.gridProdukty);
            this.Controls.Add(this.panelGora);
            this.Name = "PrognozaZapotrzebowaniaView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Analiza zapotrzebowania";
            this.ResumeLayout(false);
        }
    }
}
