using System;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;

namespace Alrizo.GUI.Forms
{
    /// <summary>
    /// Struktura operacyjna wariantu: jego operacje w kolejności, a dla wybranej operacji jej
    /// materiały (składniki struktury zużywane w operacji), maszyny i narzędzia. "Zapisz" zapisuje
    /// operacje wariantu i zamyka okno z DialogResult.OK.
    /// </summary>
    public class StrukturaOperacyjnaProduktu : XtraForm
    {
        private readonly XpoWarianty wariant;
        private GridControl gridControl;
        private GridView gridView;
        private SimpleButton cmdMaterialy;
        private SimpleButton cmdMaszyny;
        private SimpleButton cmdNarzedzia;
        private SimpleButton cmdZapisz;
        private SimpleButton cmdAnuluj;

        public StrukturaOperacyjnaProduktu(XpoWarianty argWariant)
        {
            wariant = argWariant;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            Text = "Struktura operacyjna: " + (wariant.Produkt == null ? "" : wariant.Produkt.Nazwa + " / ") + wariant.Nazwa;
            odswiez();
        }

        private void odswiez()
        {
            gridControl.DataSource = wariant.Operacje.Where(o => !o.IsDeleted).OrderBy(o => o.Kolejnosc)
                .Select(o => new
                {
                    Operacja = o,
                    o.Kolejnosc,
                    o.NrOperacji,
                    Nazwa = o.Operacja == null ? o.Opis : o.Operacja.Nazwa,
                    o.Tpz,
                    o.Tj,
                    Materialy = string.Join(", ", o.Skladniki.Where(s => !s.IsDeleted && s.Skladnik != null).Select(s => s.Skladnik.Kod)),
                    Maszyny = string.Join(", ", o.Maszyny.Where(m => !m.IsDeleted && m.Maszyna != null).Select(m => m.Maszyna.Symbol))
                }).ToList();
            if (gridView.Columns["Operacja"] != null) gridView.Columns["Operacja"].Visible = false;
        }

        /// <summary>Operacja zaznaczona na liście (null, gdy brak).</summary>
        public OperacjaWariantu WybranaOperacja
        {
            get
            {
                var wiersz = gridView.GetRow(gridView.FocusedRowHandle);
                return wiersz == null ? null : (OperacjaWariantu)wiersz.GetType().GetProperty("Operacja").GetValue(wiersz, null);
            }
        }

        private void otworz(Func<OperacjaWariantu, Form> okno)
        {
            var operacja = WybranaOperacja;
            if (operacja == null)
            {
                MyMsgBox.Mess("Należy wybrać operację");
                return;
            }
            using (var f = okno(operacja)) f.ShowDialog(this);
            odswiez();
        }

        /// <summary>"Zapisz": zapisuje operacje wariantu i zamyka okno z DialogResult.OK.</summary>
        public void Zapisz()
        {
            foreach (var o in wariant.Operacje.Where(o => !o.IsDeleted).ToList()) o.Save();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.cmdMaterialy = new SimpleButton();
            this.cmdMaszyny = new SimpleButton();
            this.cmdNarzedzia = new SimpleButton();
            this.cmdZapisz = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 8);
            this.gridControl.Size = new System.Drawing.Size(684, 330);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            przycisk(this.cmdMaterialy, "&Materiały", 8, (s, e) => otworz(o => new Alrizo.Forms.MaterialyOperacjiWariantu(o)));
            przycisk(this.cmdMaszyny, "Ma&szyny", 89, (s, e) => otworz(o => new SlowMaszynyOperacjiWariantu(o, true)));
            przycisk(this.cmdNarzedzia, "&Narzędzia", 170, (s, e) => otworz(o => new NarzedziaOperacjiWariantuView(o)));
            przycisk(this.cmdZapisz, "&Zapisz", 536, (s, e) => Zapisz());
            przycisk(this.cmdAnuluj, "&Anuluj", 617, (s, e) => Close());
            this.cmdZapisz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(700, 378);
            this.Controls.AddRange(new Control[] { this.gridControl, this.cmdMaterialy, this.cmdMaszyny, this.cmdNarzedzia, this.cmdZapisz, this.cmdAnuluj });
            this.Name = "StrukturaOperacyjnaProduktu";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private void przycisk(SimpleButton przycisk, string tekst, int x, EventHandler akcja)
        {
            przycisk.Text = tekst;
            przycisk.Location = new System.Drawing.Point(x, 346);
            przycisk.Size = new System.Drawing.Size(75, 23);
            przycisk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            przycisk.Click += akcja;
        }
    }
}
