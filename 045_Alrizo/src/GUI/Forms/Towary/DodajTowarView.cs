using System;
using System.Windows.Forms;
using AppTools;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Alrizo.Baza;
using Alrizo.Baza.Tabele;
using Alrizo.Types;

namespace Alrizo.GUI.Forms.Towary
{
    /// <summary>
    /// Dodanie nowego towaru (kod, nazwa, jednostka) do kartoteki systemu magazynowego; po zapisie
    /// NowyTowar to towar Alrizo założony dla niego w sesji okna wywołującego.
    /// </summary>
    public class DodajTowarView : XtraForm
    {
        private readonly Session sesja;
        private TextEdit textKod;
        private TextEdit textNazwa;
        private TextEdit textJm;
        private CheckEdit checkUsluga;
        private SimpleButton cmdZapisz;
        private SimpleButton cmdAnuluj;

        public DodajTowarView(Session argSesja)
        {
            sesja = argSesja;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
        }

        /// <summary>Towar dodany przez okno (null, dopóki nie zapisano).</summary>
        public XpoTowary NowyTowar { get; private set; }

        public string Kod { get { return textKod.Text.Trim(); } set { textKod.Text = value; } }
        public string Nazwa { get { return textNazwa.Text.Trim(); } set { textNazwa.Text = value; } }
        public string Jm { get { return textJm.Text.Trim(); } set { textJm.Text = value; } }

        /// <summary>
        /// Zakłada towar w magazynie i odnajduje go w sesji; false (z komunikatem), gdy brak kodu lub
        /// nazwy, kod jest już zajęty albo magazyn go nie założył.
        /// </summary>
        public bool Zapisz()
        {
            if (Kod.Length == 0 || Nazwa.Length == 0)
            {
                MyMsgBox.Mess("Podaj kod i nazwę towaru");
                return false;
            }
            if (sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", Kod)) != null)
            {
                MyMsgBox.Mess("Towar o kodzie " + Kod + " już istnieje");
                return false;
            }
            var wiersz = new TowRow { Kod = Kod, Nazwa = Nazwa, Jm = Jm, Typ = checkUsluga.Checked ? TypTowaru.Usluga : TypTowaru.Sprzedażny };
            Db.Mag.AddTowar(ref wiersz);
            var widok = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", Kod));
            NowyTowar = widok == null ? null : widok.Towar;
            if (NowyTowar == null)
            {
                MyMsgBox.Mess("Błąd dodania towaru");
                return false;
            }
            return true;
        }

        private void InitializeComponent()
        {
            this.textKod = new TextEdit();
            this.textNazwa = new TextEdit();
            this.textJm = new TextEdit();
            this.checkUsluga = new CheckEdit();
            this.cmdZapisz = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            int y = 8;
            foreach (var (opis, pole) in new (string, Control)[] { ("Kod", textKod), ("Nazwa", textNazwa), ("Jm", textJm) })
            {
                this.Controls.Add(new LabelControl { Text = opis, Location = new System.Drawing.Point(8, y + 3), AutoSize = true });
                pole.Location = new System.Drawing.Point(80, y);
                pole.Size = new System.Drawing.Size(272, 20);
                this.Controls.Add(pole);
                y += 28;
            }
            this.textJm.Text = "szt.";
            this.checkUsluga.Properties.Caption = "Usługa";
            this.checkUsluga.Location = new System.Drawing.Point(80, y);
            this.checkUsluga.Size = new System.Drawing.Size(120, 20);
            this.cmdZapisz.Text = "&Zapisz";
            this.cmdZapisz.Location = new System.Drawing.Point(196, y + 30);
            this.cmdZapisz.Size = new System.Drawing.Size(75, 23);
            this.cmdZapisz.Click += (s, e) => { if (Zapisz()) { DialogResult = DialogResult.OK; Close(); } };
            this.cmdAnuluj.Text = "&Anuluj";
            this.cmdAnuluj.Location = new System.Drawing.Point(277, y + 30);
            this.cmdAnuluj.Size = new System.Drawing.Size(75, 23);
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(360, y + 62);
            this.Controls.AddRange(new Control[] { this.checkUsluga, this.cmdZapisz, this.cmdAnuluj });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "DodajTowarView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Dodaj towar";
            this.ResumeLayout(false);
        }
    }
}
