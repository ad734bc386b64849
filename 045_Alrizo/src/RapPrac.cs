using System;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;

namespace Alrizo
{
    /// <summary>
    /// Podział raportu produkcji na pracowników: lista raportów pracowników zlecenia produkcyjnego
    /// (pracownik, ilość wykonana, braki). Dodanie tworzy raport pracownika z datą i zmianą raportu,
    /// poprawa zmienia ilości, usunięcie kasuje raport z listy. Raporty zapisuje okno raportowania.
    /// </summary>
    public class RapPrac : XtraForm
    {
        private readonly Session sesja;
        private readonly XPCollection raporty;
        private readonly XpoZleceniaProdukcyjne zlecProd;
        private readonly DateTime data;
        private readonly int zmiana;
        private GridControl gridControl;
        private GridView gridView;
        private ComboBoxEdit cmbPracownik;
        private SpinEdit spinIlosc;
        private SpinEdit spinIlBrak;
        private SimpleButton cmdDodaj;
        private SimpleButton cmdPopraw;
        private SimpleButton cmdUsun;
        private SimpleButton cmdZamknij;

        public RapPrac(Session argSesja, XPCollection argRaporty, XpoZleceniaProdukcyjne argZlecProd, DateTime argData, int argZmiana)
        {
            sesja = argSesja;
            raporty = argRaporty;
            zlecProd = argZlecProd;
            data = argData;
            zmiana = argZmiana;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            foreach (var pracownik in new PracownicySerwis(zlecProd.Session).PobierzAktywnychPracownikow().OrderBy(p => p.NazwiskoImie))
                cmbPracownik.Properties.Items.Add(pracownik);
            odswiez();
        }

        private void odswiez()
        {
            gridControl.DataSource = raporty.Cast<XpoRaporty>()
                .Select(r => new { Raport = r, Pracownik = r.PracId == null ? "" : r.PracId.ImieNazwisko, r.Ilosc, r.IlBrak, r.Data, r.Zmiana })
                .ToList();
            if (gridView.Columns["Raport"] != null)
                gridView.Columns["Raport"].Visible = false;
        }

        private XpoRaporty wybrany()
        {
            var wiersz = gridView.GetRow(gridView.FocusedRowHandle);
            return wiersz == null ? null : (XpoRaporty)wiersz.GetType().GetProperty("Raport").GetValue(wiersz, null);
        }

        private void gridView_FocusedRowChanged(object sender, EventArgs e)
        {
            var raport = wybrany();
            if (raport == null)
                return;
            cmbPracownik.SelectedItem = raport.PracId;
            spinIlosc.Value = raport.Ilosc;
            spinIlBrak.Value = raport.IlBrak;
        }

        private bool sprawdz()
        {
            if (spinIlosc.Value < 0 || spinIlBrak.Value < 0)
            {
                MyMsgBox.Mess("Ilości nie mogą być ujemne");
                return false;
            }
            return true;
        }

        private void cmdDodaj_Click(object sender, EventArgs e)
        {
            var pracownik = cmbPracownik.SelectedItem as Pracownik;
            if (pracownik == null)
            {
                MyMsgBox.Mess("Wybierz pracownika");
                return;
            }
            if (!sprawdz())
                return;
            var raport = RaportySerwis.UtworzRaport(zlecProd.Session, zlecProd, pracownik);
            raport.Data = data;
            raport.Zmiana = zmiana;
            raport.Ilosc = spinIlosc.Value;
            raport.IlBrak = spinIlBrak.Value;
            raporty.Add(raport);
            odswiez();
        }

        private void cmdPopraw_Click(object sender, EventArgs e)
        {
            var raport = wybrany();
            if (raport == null || !sprawdz())
                return;
            if (cmbPracownik.SelectedItem is Pracownik pracownik)
                raport.PracId = pracownik;
            raport.Ilosc = spinIlosc.Value;
            raport.IlBrak = spinIlBrak.Value;
            odswiez();
        }

        private void cmdUsun_Click(object sender, EventArgs e)
        {
            var raport = wybrany();
            if (raport == null)
                return;
            raporty.Remove(raport);
            raport.Delete();
            odswiez();
        }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.cmbPracownik = new ComboBoxEdit();
            this.spinIlosc = new SpinEdit();
            this.spinIlBrak = new SpinEdit();
            this.cmdDodaj = new SimpleButton();
            this.cmdPopraw = new SimpleButton();
            this.cmdUsun = new SimpleButton();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 8);
            this.gridControl.Size = new System.Drawing.Size(584, 260);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.FocusedRowChanged += (s, e) => gridView_FocusedRowChanged(s, e);
            var labelPracownik = new LabelControl { Text = "Pracownik:", Location = new System.Drawing.Point(8, 280) };
            this.cmbPracownik.Location = new System.Drawing.Point(72, 276);
            this.cmbPracownik.Size = new System.Drawing.Size(200, 20);
            this.cmbPracownik.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            var labelIlosc = new LabelControl { Text = "Ilość:", Location = new System.Drawing.Point(282, 280) };
            this.spinIlosc.Location = new System.Drawing.Point(320, 276);
            this.spinIlosc.Size = new System.Drawing.Size(100, 20);
            this.spinIlosc.Properties.MaxValue = 1000000000m;
            var labelBraki = new LabelControl { Text = "Braki:", Location = new System.Drawing.Point(430, 280) };
            this.spinIlBrak.Location = new System.Drawing.Point(472, 276);
            this.spinIlBrak.Size = new System.Drawing.Size(100, 20);
            this.spinIlBrak.Properties.MaxValue = 1000000000m;
            przycisk(this.cmdDodaj, "&Dodaj", 8, new EventHandler(this.cmdDodaj_Click));
            przycisk(this.cmdPopraw, "&Popraw", 88, new EventHandler(this.cmdPopraw_Click));
            przycisk(this.cmdUsun, "&Usuń", 168, new EventHandler(this.cmdUsun_Click));
            przycisk(this.cmdZamknij, "&Zamknij", 517, (s, e) => Close());
            this.cmdZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdZamknij.DialogResult = DialogResult.OK;
            this.ClientSize = new System.Drawing.Size(600, 348);
            this.Controls.AddRange(new Control[] { this.gridControl, labelPracownik, this.cmbPracownik, labelIlosc, this.spinIlosc, labelBraki, this.spinIlBrak,
                this.cmdDodaj, this.cmdPopraw, this.cmdUsun, this.cmdZamknij });
            this.Name = "RapPrac";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Raporty pracowników";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }

        private void przycisk(SimpleButton przycisk, string tekst, int x, EventHandler akcja)
        {
            przycisk.Text = tekst;
            przycisk.Location = new System.Drawing.Point(x, 316);
            przycisk.Size = new System.Drawing.Size(75, 23);
            przycisk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            przycisk.Click += akcja;
        }
    }
}
