using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Alrizo.GUI.Forms
{
    /// <summary>
    /// Wspólny układ okien przypisań (maszyny, narzędzia, materiały, poziomy cen towaru lub operacji):
    /// lista przypisanych pozycji, lista do wyboru, "Dodaj", "Usuń", "Zapisz" i "Zamknij".
    /// Okno pochodne podaje wiersze, kandydatów i to, co robią przyciski; bez prawa edycji przyciski
    /// zmian są niedostępne.
    /// </summary>
    public abstract class EdycjaPowiazanView : XtraForm
    {
        protected GridControl gridControl;
        protected GridView gridView;
        protected LookUpEdit lookUpKandydat;
        protected SimpleButton cmdDodaj;
        protected SimpleButton cmdUsun;
        protected SimpleButton cmdZapisz;
        protected SimpleButton cmdZamknij;
        private readonly bool czyEdycja;

        /// <summary>Wiersz listy: opisywany obiekt i kolumny do pokazania.</summary>
        public class Wiersz
        {
            public Wiersz(object obiekt, params (string kolumna, object wartosc)[] kolumny) { Obiekt = obiekt; Kolumny = kolumny; }
            public object Obiekt { get; }
            public (string kolumna, object wartosc)[] Kolumny { get; }
        }

        protected EdycjaPowiazanView(string tytul, bool argCzyEdycja)
        {
            czyEdycja = argCzyEdycja;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            Text = tytul;
            cmdDodaj.Enabled = cmdUsun.Enabled = cmdZapisz.Enabled = lookUpKandydat.Enabled = czyEdycja;
        }

        /// <summary>Przypisane pozycje.</summary>
        protected abstract IEnumerable<Wiersz> Wiersze();
        /// <summary>Pozycje do wyboru z ich opisami.</summary>
        protected abstract IEnumerable<KeyValuePair<object, string>> Kandydaci();
        protected abstract void Dodaj(object kandydat);
        protected abstract void Usun(object obiekt);
        protected abstract void Zapisz();

        /// <summary>Wypełnia listy; okno pochodne woła to na końcu swojego konstruktora.</summary>
        protected void Odswiez()
        {
            var tabela = new System.Data.DataTable();
            var wiersze = Wiersze().ToList();
            tabela.Columns.Add("Obiekt", typeof(object));
            foreach (var (kolumna, _) in wiersze.SelectMany(w => w.Kolumny).GroupBy(k => k.kolumna).Select(g => g.First()))
                tabela.Columns.Add(kolumna, typeof(object));
            foreach (var w in wiersze)
            {
                var r = tabela.NewRow();
                r["Obiekt"] = w.Obiekt;
                foreach (var (kolumna, wartosc) in w.Kolumny) r[kolumna] = wartosc ?? DBNull.Value;
                tabela.Rows.Add(r);
            }
            gridControl.DataSource = tabela;
            if (gridView.Columns["Obiekt"] != null) gridView.Columns["Obiekt"].Visible = false;
            lookUpKandydat.Properties.DataSource = Kandydaci().ToList();
            lookUpKandydat.Properties.ValueMember = "Key";
            lookUpKandydat.Properties.DisplayMember = "Value";
        }

        /// <summary>Obiekty wierszy listy, w jej kolejności.</summary>
        public List<object> Obiekty
        {
            get { return ((System.Data.DataTable)gridControl.DataSource).Rows.Cast<System.Data.DataRow>().Select(r => r["Obiekt"]).ToList(); }
        }

        /// <summary>Obiekt wiersza zaznaczonego na liście (null, gdy brak).</summary>
        public object WybranyObiekt
        {
            get
            {
                var r = gridView.GetDataRow(gridView.FocusedRowHandle);
                return r == null || r["Obiekt"] is DBNull ? null : r["Obiekt"];
            }
        }

        /// <summary>Dodaje kandydata wybranego na liście do wyboru ("Dodaj").</summary>
        public void DodajWybranego()
        {
            if (lookUpKandydat.EditValue == null)
            {
                MyMsgBox.Mess("Wybierz pozycję do dodania");
                return;
            }
            Dodaj(lookUpKandydat.EditValue);
            Odswiez();
        }

        /// <summary>Wybór kandydata do dodania (jak z listy rozwijanej).</summary>
        public object WybranyKandydat { get { return lookUpKandydat.EditValue; } set { lookUpKandydat.EditValue = value; } }

        /// <summary>Kandydaci listy do wyboru.</summary>
        public List<object> ObiektyKandydatow { get { return Kandydaci().Select(k => k.Key).ToList(); } }

        private void usun()
        {
            var obiekt = WybranyObiekt;
            if (obiekt == null) return;
            Usun(obiekt);
            Odswiez();
        }

        /// <summary>"Zapisz": zapisuje przypisania i zamyka okno z DialogResult.OK.</summary>
        public void ZapiszIZamknij()
        {
            Zapisz();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.lookUpKandydat = new LookUpEdit();
            this.cmdDodaj = new SimpleButton();
            this.cmdUsun = new SimpleButton();
            this.cmdZapisz = new SimpleButton();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 8);
            this.gridControl.Size = new System.Drawing.Size(584, 270);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            this.lookUpKandydat.Location = new System.Drawing.Point(8, 286);
            this.lookUpKandydat.Size = new System.Drawing.Size(220, 20);
            this.lookUpKandydat.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            przycisk(this.cmdDodaj, "&Dodaj", 236, (s, e) => DodajWybranego());
            przycisk(this.cmdUsun, "&Usuń", 317, (s, e) => usun());
            przycisk(this.cmdZapisz, "&Zapisz", 436, (s, e) => ZapiszIZamknij());
            przycisk(this.cmdZamknij, "Za&mknij", 517, (s, e) => Close());
            this.cmdZapisz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdZamknij.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.cmdZamknij;
            this.ClientSize = new System.Drawing.Size(600, 318);
            this.Controls.AddRange(new Control[] { this.gridControl, this.lookUpKandydat, this.cmdDodaj, this.cmdUsun, this.cmdZapisz, this.cmdZamknij });
            this.StartPosition = FormStartPosition.CenterParent;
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
