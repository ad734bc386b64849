using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Alrizo2.Modele;
using Alrizo.Baza.Alrizo2.Modele.DodatkowePolaStandardowe;
using Alrizo.Baza.Alrizo2.Serwisy;

namespace Alrizo.Baza.Alrizo2.Widoki
{
    /// <summary>
    /// Wspólny układ list definicji pól dodatkowych (konfiguracja): wybór typu obiektu, lista pól
    /// tego typu i przyciski dodania / poprawy / usunięcia; edycję pola robią okna 029
    /// (EdycjaPolaDodatkowegoView, EdycjaPolaDodatkowegoStandardowegoView).
    /// Typy obiektów z polami dodatkowymi to obiekty rozszerzone (RozszerzonyMyXPObject).
    /// </summary>
    public abstract class ListaPolView : XtraForm
    {
        protected readonly Session sesja;
        protected ComboBoxEdit cmbTyp;
        protected GridControl gridControl;
        protected GridView gridView;
        protected SimpleButton cmdDodaj;
        protected SimpleButton cmdPopraw;
        protected SimpleButton cmdUsun;
        protected SimpleButton cmdZamknij;

        /// <summary>Pozycja listy typów: typ obiektu opisany swoją nazwą.</summary>
        protected class TypObiektu
        {
            public TypObiektu(Type typ) { Typ = typ; }
            public Type Typ { get; }
            public override string ToString() { return Typ.Name; }
        }

        protected ListaPolView(Session argSesja, string tytul, bool zDodawaniem)
        {
            sesja = argSesja;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            Text = tytul;
            cmdDodaj.Visible = cmdUsun.Visible = zDodawaniem;
            foreach (var typ in TypyObiektow())
                cmbTyp.Properties.Items.Add(new TypObiektu(typ));
            cmbTyp.SelectedIndexChanged += (s, e) => Odswiez();
            if (cmbTyp.Properties.Items.Count > 0) cmbTyp.SelectedIndex = 0;
        }

        /// <summary>Typy obiektów, które mają pola dodatkowe.</summary>
        public static List<Type> TypyObiektow()
        {
            return typeof(RozszerzonyMyXPObject).Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && typeof(RozszerzonyMyXPObject).IsAssignableFrom(t) && t != typeof(RozszerzonyMyXPObject))
                .OrderBy(t => t.Name).ToList();
        }

        /// <summary>Typ obiektu wybrany na liście typów.</summary>
        public Type WybranyTyp
        {
            get { return (cmbTyp.SelectedItem as TypObiektu)?.Typ; }
            set { cmbTyp.SelectedItem = cmbTyp.Properties.Items.Cast<TypObiektu>().FirstOrDefault(t => t.Typ == value); }
        }

        /// <summary>Pola wybranego typu (DodatkowePole albo DodatkowePoleStandardowe).</summary>
        public abstract List<object> Pola();

        protected abstract object Wiersz(object pole);
        protected virtual void Dodaj() { }
        protected abstract void Popraw(object pole);
        protected virtual void Usun(object pole) { }

        protected void Odswiez()
        {
            gridControl.DataSource = WybranyTyp == null ? new List<object>() : Pola().Select(Wiersz).ToList();
            if (gridView.Columns["Pole"] != null) gridView.Columns["Pole"].Visible = false;
        }

        private object wybrane()
        {
            var wiersz = gridView.GetRow(gridView.FocusedRowHandle);
            return wiersz?.GetType().GetProperty("Pole").GetValue(wiersz, null);
        }

        private void InitializeComponent()
        {
            this.cmbTyp = new ComboBoxEdit();
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.cmdDodaj = new SimpleButton();
            this.cmdPopraw = new SimpleButton();
            this.cmdUsun = new SimpleButton();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.cmbTyp.Location = new System.Drawing.Point(8, 8);
            this.cmbTyp.Size = new System.Drawing.Size(250, 20);
            this.cmbTyp.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 36);
            this.gridControl.Size = new System.Drawing.Size(584, 270);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            przycisk(this.cmdDodaj, "&Dodaj", 8, (s, e) => { if (WybranyTyp != null) { Dodaj(); Odswiez(); } });
            przycisk(this.cmdPopraw, "&Popraw", 89, (s, e) => { var p = wybrane(); if (p != null) { Popraw(p); Odswiez(); } });
            przycisk(this.cmdUsun, "&Usuń", 170, (s, e) => { var p = wybrane(); if (p != null && MyMsgBox.NieTak("Czy usunąć pole?")) { Usun(p); Odswiez(); } });
            przycisk(this.cmdZamknij, "&Zamknij", 517, (s, e) => Close());
            this.cmdZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdZamknij.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.cmdZamknij;
            this.ClientSize = new System.Drawing.Size(600, 346);
            this.Controls.AddRange(new Control[] { this.cmbTyp, this.gridControl, this.cmdDodaj, this.cmdPopraw, this.cmdUsun, this.cmdZamknij });
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private void przycisk(SimpleButton przycisk, string tekst, int x, EventHandler akcja)
        {
            przycisk.Text = tekst;
            przycisk.Location = new System.Drawing.Point(x, 314);
            przycisk.Size = new System.Drawing.Size(75, 23);
            przycisk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            przycisk.Click += akcja;
        }
    }

    /// <summary>
    /// Pola dodatkowe (definiowalne) obiektów: dodanie i poprawa w EdycjaPolaDodatkowegoView, zapis
    /// po jej zatwierdzeniu; usunięcie usuwa definicję.
    /// </summary>
    public class ListaPolDodatkowychView : ListaPolView
    {
        private readonly DodadtkowePolaSerwis serwis = new DodadtkowePolaSerwis();

        public ListaPolDodatkowychView(Session argSesja) : base(argSesja, "Pola dodatkowe", true)
        {
        }

        public override List<object> Pola()
        {
            return serwis.ZwrocDodatkowePolaDlaTypu(sesja, WybranyTyp).Where(p => !p.IsDeleted).Cast<object>().ToList();
        }

        protected override object Wiersz(object pole)
        {
            var p = (DodatkowePole)pole;
            return new { Pole = p, p.NazwaPola, p.Typ, p.WartoscMinimalna, p.WartoscMaksymalna };
        }

        protected override void Dodaj()
        {
            var pole = new DodatkowePole(sesja) { TypObiektu = serwis.ZwrocNazwaTypuObiektu(WybranyTyp) };
            using (var edycja = new EdycjaPolaDodatkowegoView(sesja, pole))
            {
                if (edycja.ShowDialog(this) == DialogResult.OK) pole.Save();
                else pole.Delete();
            }
        }

        protected override void Popraw(object pole)
        {
            using (var edycja = new EdycjaPolaDodatkowegoView(sesja, (DodatkowePole)pole))
                if (edycja.ShowDialog(this) == DialogResult.OK) ((DodatkowePole)pole).Save();
        }

        protected override void Usun(object pole) { ((DodatkowePole)pole).Delete(); }
    }

    /// <summary>
    /// Pola dodatkowe standardowe obiektów: stała pula pól każdego typu (DodatkowePolaStandardoweSerwis
    /// zakłada brakujące), tu tylko nazwy wyświetlane i widoczność - poprawa w
    /// EdycjaPolaDodatkowegoStandardowegoView, zapis po jej zatwierdzeniu.
    /// </summary>
    public class ListaPolDodatkowychStandardowychView : ListaPolView
    {
        private readonly DodatkowePolaStandardoweSerwis serwis = new DodatkowePolaStandardoweSerwis();

        public ListaPolDodatkowychStandardowychView(Session argSesja) : base(argSesja, "Pola dodatkowe standardowe", false)
        {
        }

        public override List<object> Pola()
        {
            return serwis.PobierzOpisyPolStandardowychDlaTypu(WybranyTyp, sesja).Cast<object>().ToList();
        }

        protected override object Wiersz(object pole)
        {
            var p = (DodatkowePoleStandardowe)pole;
            return new { Pole = p, p.NazwaPola, p.WyswietlanaNazwa, p.Typ, p.Pokazuj };
        }

        protected override void Popraw(object pole)
        {
            using (var edycja = new DodatkowePolaStandardowe.EdycjaPolaDodatkowegoStandardowegoView(sesja, (DodatkowePoleStandardowe)pole, WybranyTyp))
                if (edycja.ShowDialog(this) == DialogResult.OK) ((DodatkowePoleStandardowe)pole).Save();
        }
    }
}
