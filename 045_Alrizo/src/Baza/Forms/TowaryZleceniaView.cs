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
    /// Magazyny towarów zlecenia: dla każdej pozycji towarowej zlecenia magazyn, z którego będzie
    /// pobierana. "Ustaw" przypisuje wybrany magazyn zaznaczonej pozycji, "Ustaw wszystkim" -
    /// wszystkim; "Zapisz" zapisuje pozycje zlecenia.
    /// </summary>
    public class TowaryZleceniaView : XtraForm
    {
        private readonly XpoZlecenia zlecenie;
        private readonly Dictionary<int, string> magazyny = new Dictionary<int, string>();
        private GridControl gridControl;
        private GridView gridView;
        private ComboBoxEdit cmbMagazyn;
        private SimpleButton cmdUstaw;
        private SimpleButton cmdUstawWszystkim;
        private SimpleButton cmdZapisz;
        private SimpleButton cmdAnuluj;

        private class PozycjaMagazynu
        {
            public PozycjaMagazynu(int id, string symbol) { Id = id; Symbol = symbol; }
            public int Id { get; }
            public string Symbol { get; }
            public override string ToString() { return Symbol; }
        }

        public TowaryZleceniaView(XpoZlecenia argZlecenie)
        {
            zlecenie = argZlecenie;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            if (Db.Mag != null && Db.Mag.DsMagazyn != null)
            {
                if (Db.Mag.DsMagazyn.Magazyny == null || Db.Mag.DsMagazyn.Magazyny.Rows.Count < 1)
                    Db.Mag.FillMagazyny();
                foreach (var magazyn in Db.Mag.DsMagazyn.Magazyny)
                {
                    magazyny[magazyn.ID] = magazyn.Symbol;
                    cmbMagazyn.Properties.Items.Add(new PozycjaMagazynu(magazyn.ID, magazyn.Symbol));
                }
            }
            Text = "Magazyny towarów zlecenia " + zlecenie.Numer;
            odswiez();
        }

        private void odswiez()
        {
            gridControl.DataSource = zlecenie.Towary.Cast<TowarZlecenia>()
                .Where(t => !t.IsDeleted)
                .Select(t => new
                {
                    Pozycja = t,
                    Kod = t.Towar == null ? "" : t.Towar.Kod,
                    Nazwa = t.Towar == null ? "" : t.Towar.Nazwa,
                    Magazyn = magazyny.TryGetValue(t.IdMagazynu, out var symbol) ? symbol : t.IdMagazynu.ToString()
                })
                .ToList();
            if (gridView.Columns["Pozycja"] != null)
                gridView.Columns["Pozycja"].Visible = false;
        }

        private TowarZlecenia wybrana()
        {
            var wiersz = gridView.GetRow(gridView.FocusedRowHandle);
            return wiersz == null ? null : (TowarZlecenia)wiersz.GetType().GetProperty("Pozycja").GetValue(wiersz, null);
        }

        private void ustaw(bool wszystkim)
        {
            var magazyn = cmbMagazyn.SelectedItem as PozycjaMagazynu;
            if (magazyn == null)
            {
                MyMsgBox.Mess("Wybierz magazyn");
                return;
            }
            var pozycje = wszystkim ? zlecenie.Towary.Cast<TowarZlecenia>().ToList() : new List<TowarZlecenia> { wybrana() };
            foreach (var pozycja in pozycje.Where(p => p != null))
                pozycja.IdMagazynu = magazyn.Id;
            odswiez();
        }

        private void zapisz()
        {
            foreach (TowarZlecenia pozycja in zlecenie.Towary)
                pozycja.Save();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.cmbMagazyn = new ComboBoxEdit();
            this.cmdUstaw = new SimpleButton();
            this.cmdUstawWszystkim = new SimpleButton();
            this.cmdZapisz = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 8);
            this.gridControl.Size = new System.Drawing.Size(584, 270);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            this.cmbMagazyn.Location = new System.Drawing.Point(8, 286);
            this.cmbMagazyn.Size = new System.Drawing.Size(150, 20);
            this.cmbMagazyn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmbMagazyn.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            przycisk(this.cmdUstaw, "U&staw", 166, (s, e) => ustaw(false));
            przycisk(this.cmdUstawWszystkim, "Ustaw &wszystkim", 246, (s, e) => ustaw(true));
            this.cmdUstawWszystkim.Width = 100;
            przycisk(this.cmdZapisz, "&Zapisz", 436, (s, e) => zapisz());
            przycisk(this.cmdAnuluj, "&Anuluj", 517, (s, e) => Close());
            this.cmdZapisz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(600, 318);
            this.Controls.AddRange(new Control[] { this.gridControl, this.cmbMagazyn, this.cmdUstaw, this.cmdUstawWszystkim, this.cmdZapisz, this.cmdAnuluj });
            this.Name = "TowaryZleceniaView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Magazyny towarów zlecenia";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }

        private void przycisk(SimpleButton przycisk, string tekst, int x, EventHandler akcja)
        {
            przycisk.Text = tekst;
            przycisk.Location = new System.Drawing.Point(x, 284);
            przycisk.Size = new System.Drawing.Size(75, 23);
            przycisk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            przycisk.Click += akcja;
        }
    }
}
