using System;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Tabele;

namespace Alrizo
{
    /// <summary>
    /// Słownik wydziałów (punktów monitorowania): lista wydziałów w kolejności numerów; dodanie
    /// i poprawa w oknie edycji wydziału, usunięcie, gdy wydział nie jest przypisany do zlecenia
    /// produkcyjnego. W trybie wyboru "Wybierz" zapamiętuje wydział w WybranyWydzial.
    /// Pracuje na domyślnej sesji programu.
    /// </summary>
    public class SlowWydzialy : XtraForm
    {
        private readonly Session sesja;
        private readonly bool wybor;
        private GridControl gridControl;
        private GridView gridView;
        private SimpleButton cmdDodaj;
        private SimpleButton cmdPopraw;
        private SimpleButton cmdUsun;
        private SimpleButton cmdWybierz;
        private SimpleButton cmdZamknij;

        /// <summary>A null argParent leaves the form outside any MDI parent; argWybor turns on selection mode.</summary>
        public SlowWydzialy(Form argParent, bool argWybor)
        {
            sesja = Session.DefaultSession;
            if (argParent != null)
                MdiParent = argParent;
            wybor = argWybor;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            cmdWybierz.Visible = wybor;
            if (wybor)
                AcceptButton = cmdWybierz;
            odswiez();
        }

        /// <summary>Wydział wybrany w trybie wyboru; null, gdy nie wybrano.</summary>
        public XpoWydzialy WybranyWydzial { get; private set; }

        private void odswiez()
        {
            gridControl.DataSource = new XPCollection<XpoWydzialy>(sesja).ToList()
                .OrderBy(w => w.Numer)
                .Select(w => new { Wydzial = w, w.Numer, w.Symbol, w.Nazwa, w.Etykieta })
                .ToList();
            if (gridView.Columns["Wydzial"] != null)
                gridView.Columns["Wydzial"].Visible = false;
        }

        private XpoWydzialy wybrany()
        {
            var wiersz = gridView.GetRow(gridView.FocusedRowHandle);
            return wiersz == null ? null : (XpoWydzialy)wiersz.GetType().GetProperty("Wydzial").GetValue(wiersz, null);
        }

        private void dodaj()
        {
            // okno edycji pokazuje numer wydziału tylko do odczytu: nowy dostaje pierwszy wolny (1..IloscWydzialow)
            var zajete = new XPCollection<XpoWydzialy>(sesja).Select(w => w.Numer).ToList();
            var wydzial = new XpoWydzialy(sesja) { Numer = Enumerable.Range(1, XpoWydzialy.IloscWydzialow).FirstOrDefault(n => !zajete.Contains(n)) };
            if (new EditWydzial(wydzial).ShowDialog(this) == DialogResult.OK)
                wydzial.Save();
            else
                wydzial.Delete();
            odswiez();
        }

        private void popraw()
        {
            var wydzial = wybrany();
            if (wydzial == null)
                return;
            if (new EditWydzial(wydzial).ShowDialog(this) == DialogResult.OK)
                wydzial.Save();
            else
                wydzial.Reload();
            odswiez();
        }

        private void usun()
        {
            var wydzial = wybrany();
            if (wydzial == null)
                return;
            var zlecenie = sesja.FindObject<XpoZleceniaProdukcyjne>(new BinaryOperator("Wydzial", wydzial));
            if (zlecenie != null)
            {
                MyMsgBox.Mess("Nie można usunąć tego wydziału.\nJest przypisany do zlecenia " + zlecenie.PelnyNumer);
                return;
            }
            if (MyMsgBox.NieTak("Czy na pewno chcesz usunąć ten wydział ?"))
            {
                wydzial.Delete();
                wydzial.Save();
                odswiez();
            }
        }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.cmdDodaj = new SimpleButton();
            this.cmdPopraw = new SimpleButton();
            this.cmdUsun = new SimpleButton();
            this.cmdWybierz = new SimpleButton();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 8);
            this.gridControl.Size = new System.Drawing.Size(584, 300);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.DoubleClick += (s, e) => { if (wybor) wybierz(); else popraw(); };
            przycisk(this.cmdDodaj, "&Dodaj", 8, (s, e) => dodaj());
            przycisk(this.cmdPopraw, "&Popraw", 88, (s, e) => popraw());
            przycisk(this.cmdUsun, "&Usuń", 168, (s, e) => usun());
            przycisk(this.cmdWybierz, "&Wybierz", 436, (s, e) => wybierz());
            przycisk(this.cmdZamknij, "&Zamknij", 517, (s, e) => Close());
            this.cmdWybierz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ClientSize = new System.Drawing.Size(600, 348);
            this.Controls.Add(this.gridControl);
            this.Controls.AddRange(new Control[] { this.cmdDodaj, this.cmdPopraw, this.cmdUsun, this.cmdWybierz, this.cmdZamknij });
            this.Name = "SlowWydzialy";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Wydziały";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }

        private void wybierz()
        {
            WybranyWydzial = wybrany();
            Close();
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
