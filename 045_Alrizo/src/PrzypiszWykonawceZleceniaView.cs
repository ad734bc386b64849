using System;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Zlecenia;

namespace Alrizo
{
    /// <summary>
    /// Wykonawcy zlecenia produkcyjnego: pracownicy przypisani do zlecenia (z datą przypisania).
    /// "Przypisz" dodaje wybranego aktywnego pracownika (raz), "Usuń" zdejmuje przypisanie;
    /// każda zmiana jest od razu zapisywana.
    /// </summary>
    public class PrzypiszWykonawceZleceniaView : XtraForm
    {
        private readonly XpoZleceniaProdukcyjne zlecenie;
        private GridControl gridControl;
        private GridView gridView;
        private ComboBoxEdit cmbPracownik;
        private SimpleButton cmdPrzypisz;
        private SimpleButton cmdUsun;
        private SimpleButton cmdZamknij;

        public PrzypiszWykonawceZleceniaView(XpoZleceniaProdukcyjne argZlecenie)
        {
            zlecenie = argZlecenie;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            if (zlecenie == null)
            {
                cmdPrzypisz.Enabled = cmdUsun.Enabled = false;
                return;
            }
            Text = "Wykonawcy zlecenia " + zlecenie.PelnyNumer;
            foreach (var pracownik in new PracownicySerwis(zlecenie.Session).PobierzAktywnychPracownikow().OrderBy(p => p.NazwiskoImie))
                cmbPracownik.Properties.Items.Add(pracownik);
            odswiez();
        }

        private void odswiez()
        {
            gridControl.DataSource = zlecenie.Wykonawcy.Cast<PracownikPrzypisanyDoZleceniaProdukcyjnego>()
                .Where(w => !w.IsDeleted)
                .OrderBy(w => w.Data)
                .Select(w => new { Przypisanie = w, Pracownik = w.Pracownik == null ? "" : w.Pracownik.ImieNazwisko, w.Data })
                .ToList();
            if (gridView.Columns["Przypisanie"] != null)
                gridView.Columns["Przypisanie"].Visible = false;
        }

        private void przypisz()
        {
            var pracownik = cmbPracownik.SelectedItem as Pracownik;
            if (pracownik == null)
            {
                MyMsgBox.Mess("Wybierz pracownika");
                return;
            }
            if (zlecenie.Wykonawcy.Cast<PracownikPrzypisanyDoZleceniaProdukcyjnego>().Any(w => !w.IsDeleted && w.Pracownik == pracownik))
            {
                MyMsgBox.Mess("Pracownik jest już przypisany do zlecenia");
                return;
            }
            var przypisanie = new PracownikPrzypisanyDoZleceniaProdukcyjnego(zlecenie.Session, pracownik, zlecenie);
            if (!zlecenie.Wykonawcy.Contains(przypisanie))
                zlecenie.Wykonawcy.Add(przypisanie);
            przypisanie.Save();
            odswiez();
        }

        private void usun()
        {
            var wiersz = gridView.GetRow(gridView.FocusedRowHandle);
            if (wiersz == null)
                return;
            var przypisanie = (PracownikPrzypisanyDoZleceniaProdukcyjnego)wiersz.GetType().GetProperty("Przypisanie").GetValue(wiersz, null);
            zlecenie.Wykonawcy.Remove(przypisanie);
            przypisanie.Delete();
            przypisanie.Save();
            odswiez();
        }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.cmbPracownik = new ComboBoxEdit();
            this.cmdPrzypisz = new SimpleButton();
            this.cmdUsun = new SimpleButton();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 8);
            this.gridControl.Size = new System.Drawing.Size(484, 240);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            this.cmbPracownik.Location = new System.Drawing.Point(8, 256);
            this.cmbPracownik.Size = new System.Drawing.Size(300, 20);
            this.cmbPracownik.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmbPracownik.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            przycisk(this.cmdPrzypisz, "&Przypisz", 8, (s, e) => przypisz());
            przycisk(this.cmdUsun, "&Usuń", 88, (s, e) => usun());
            przycisk(this.cmdZamknij, "&Zamknij", 417, (s, e) => Close());
            this.cmdZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ClientSize = new System.Drawing.Size(500, 320);
            this.Controls.AddRange(new Control[] { this.gridControl, this.cmbPracownik, this.cmdPrzypisz, this.cmdUsun, this.cmdZamknij });
            this.Name = "PrzypiszWykonawceZleceniaView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Wykonawcy zlecenia";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }

        private void przycisk(SimpleButton przycisk, string tekst, int x, EventHandler akcja)
        {
            przycisk.Text = tekst;
            przycisk.Location = new System.Drawing.Point(x, 288);
            przycisk.Size = new System.Drawing.Size(75, 23);
            przycisk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            przycisk.Click += akcja;
        }
    }
}
