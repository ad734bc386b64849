using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Progs;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;

namespace Alrizo.Baza.Forms
{
    /// <summary>
    /// Koszty zleceń produkcyjnych (jednego lub grupy): dla każdego zlecenia koszt planowany
    /// i rzeczywisty surowców i pracy, z sumą planowaną i rzeczywistą wszystkich zleceń.
    /// </summary>
    public class KosztyZleceniaView : XtraForm
    {
        private readonly XpoZleceniaProdukcyjne[] zlecenia;
        private GridControl gridControl;
        private GridView gridView;
        private LabelControl labelSumaPlan;
        private LabelControl labelSumaRzecz;
        private SimpleButton cmdZamknij;

        /// <summary>Wiersz kosztów jednego zlecenia produkcyjnego.</summary>
        public class KosztZlecenia
        {
            public string Zlecenie { get; set; }
            public string Produkt { get; set; }
            public decimal Ilosc { get; set; }
            public decimal PlanSurowce { get; set; }
            public decimal PlanPraca { get; set; }
            public decimal RzeczSurowce { get; set; }
            public decimal RzeczPraca { get; set; }
            public decimal Plan { get { return PlanSurowce + PlanPraca; } }
            public decimal Rzeczywisty { get { return RzeczSurowce + RzeczPraca; } }
        }

        public KosztyZleceniaView(XpoZleceniaProdukcyjne[] argZlecenia)
        {
            zlecenia = (argZlecenia ?? new XpoZleceniaProdukcyjne[0]).Where(z => z != null).ToArray();
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            AppTools.MyMsgBox.Wait("Proszę czekać... Liczę koszty");
            try
            {
                Koszty = zlecenia.Select(policz).ToList();
            }
            finally
            {
                AppTools.MyMsgBox.Wait();
            }
            gridControl.DataSource = Koszty;
            labelSumaPlan.Text = "Suma planowana: " + ObliczeniaMatematyczne.Zaokragl(Koszty.Sum(k => k.Plan), 2).ToString("N2");
            labelSumaRzecz.Text = "Suma rzeczywista: " + ObliczeniaMatematyczne.Zaokragl(Koszty.Sum(k => k.Rzeczywisty), 2).ToString("N2");
        }

        /// <summary>Wyliczone koszty zleceń, w kolejności zleceń.</summary>
        public List<KosztZlecenia> Koszty { get; private set; }

        private static KosztZlecenia policz(XpoZleceniaProdukcyjne zlecenie)
        {
            return new KosztZlecenia
            {
                Zlecenie = zlecenie.PelnyNumer,
                Produkt = zlecenie.Produkt == null ? "" : zlecenie.Produkt.Kod,
                Ilosc = zlecenie.Ilosc,
                PlanSurowce = ObliczeniaMatematyczne.Zaokragl(KosztySerwis.LiczKosztPlanSur(zlecenie), 2),
                PlanPraca = ObliczeniaMatematyczne.Zaokragl(KosztySerwis.LiczKosztPlanPracy(zlecenie, zlecenie.Ilosc), 2),
                RzeczSurowce = ObliczeniaMatematyczne.Zaokragl(KosztySerwis.LiczKosztRzeczSur(zlecenie).Koszt, 2),
                RzeczPraca = ObliczeniaMatematyczne.Zaokragl(KosztySerwis.LiczKosztRzeczPracy(zlecenie, true).Koszt, 2)
            };
        }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.labelSumaPlan = new LabelControl();
            this.labelSumaRzecz = new LabelControl();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 8);
            this.gridControl.Size = new System.Drawing.Size(784, 300);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            this.labelSumaPlan.Location = new System.Drawing.Point(8, 320);
            this.labelSumaPlan.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelSumaPlan.AutoSize = true;
            this.labelSumaRzecz.Location = new System.Drawing.Point(260, 320);
            this.labelSumaRzecz.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelSumaRzecz.AutoSize = true;
            this.cmdZamknij.Text = "&Zamknij";
            this.cmdZamknij.Location = new System.Drawing.Point(717, 316);
            this.cmdZamknij.Size = new System.Drawing.Size(75, 23);
            this.cmdZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdZamknij.DialogResult = DialogResult.OK;
            this.cmdZamknij.Click += (s, e) => Close();
            this.CancelButton = this.cmdZamknij;
            this.ClientSize = new System.Drawing.Size(800, 348);
            this.Controls.AddRange(new Control[] { this.gridControl, this.labelSumaPlan, this.labelSumaRzecz, this.cmdZamknij });
            this.Name = "KosztyZleceniaView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Koszty zleceń";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }
    }
}
