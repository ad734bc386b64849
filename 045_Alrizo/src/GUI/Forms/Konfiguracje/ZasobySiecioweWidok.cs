using System;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Tabele.Konfiguracje;

namespace Alrizo.GUI.Forms.Konfiguracje
{
    /// <summary>
    /// Zasoby sieciowe załączników (konfiguracja): udziały sieciowe z domeną, użytkownikiem i hasłem,
    /// z którymi program łączy się przy starcie (ZasobySiecioweSerwis.InicjalizujDostepDoZasobow).
    /// "Dodaj" zapisuje nowy zasób z pól poniżej listy, "Usuń" usuwa zaznaczony; hasła lista nie pokazuje.
    /// </summary>
    public class ZasobySiecioweWidok : XtraForm
    {
        private readonly Session sesja;
        private GridControl gridControl;
        private GridView gridView;
        private TextEdit textNazwa;
        private TextEdit textDomena;
        private TextEdit textUzytkownik;
        private TextEdit textHaslo;
        private SimpleButton cmdDodaj;
        private SimpleButton cmdUsun;
        private SimpleButton cmdZamknij;

        public ZasobySiecioweWidok(Session argSesja)
        {
            sesja = argSesja;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            Odswiez();
        }

        public string NazwaZasobu { get { return textNazwa.Text.Trim(); } set { textNazwa.Text = value; } }
        public string Domena { get { return textDomena.Text.Trim(); } set { textDomena.Text = value; } }
        public string Uzytkownik { get { return textUzytkownik.Text.Trim(); } set { textUzytkownik.Text = value; } }
        public string Haslo { get { return textHaslo.Text; } set { textHaslo.Text = value; } }

        private void Odswiez()
        {
            gridControl.DataSource = new XPCollection<ZasobSieciowy>(sesja).Where(z => !z.IsDeleted)
                .Select(z => new { Zasob = z, z.NazwaZasobu, z.Domena, z.Uzytkownik }).ToList();
            if (gridView.Columns["Zasob"] != null) gridView.Columns["Zasob"].Visible = false;
        }

        /// <summary>"Dodaj": zapisuje zasób z pól okna (nazwa zasobu jest wymagana).</summary>
        public void Dodaj()
        {
            if (NazwaZasobu.Length == 0)
            {
                MyMsgBox.Mess("Podaj nazwę zasobu (np. \\\\serwer\\udział)");
                return;
            }
            new ZasobSieciowy(sesja) { NazwaZasobu = NazwaZasobu, Domena = Domena, Uzytkownik = Uzytkownik, Haslo = Haslo }.Save();
            NazwaZasobu = Domena = Uzytkownik = Haslo = "";
            Odswiez();
        }

        private void usun()
        {
            var wiersz = gridView.GetRow(gridView.FocusedRowHandle);
            var zasob = wiersz?.GetType().GetProperty("Zasob").GetValue(wiersz, null) as ZasobSieciowy;
            if (zasob == null) return;
            zasob.Delete();
            Odswiez();
        }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.textNazwa = new TextEdit();
            this.textDomena = new TextEdit();
            this.textUzytkownik = new TextEdit();
            this.textHaslo = new TextEdit();
            this.cmdDodaj = new SimpleButton();
            this.cmdUsun = new SimpleButton();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 8);
            this.gridControl.Size = new System.Drawing.Size(584, 220);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            this.gridView.OptionsBehavior.Editable = false;
            int x = 8;
            foreach (var (opis, pole, szer) in new (string, TextEdit, int)[] { ("Zasób", textNazwa, 200), ("Domena", textDomena, 110), ("Użytkownik", textUzytkownik, 130), ("Hasło", textHaslo, 120) })
            {
                this.Controls.Add(new LabelControl { Text = opis, Location = new System.Drawing.Point(x, 236), AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Left });
                pole.Location = new System.Drawing.Point(x, 254);
                pole.Size = new System.Drawing.Size(szer, 20);
                pole.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                this.Controls.Add(pole);
                x += szer + 6;
            }
            this.textHaslo.Properties.PasswordChar = '*';
            this.cmdDodaj.Text = "&Dodaj";
            this.cmdDodaj.Location = new System.Drawing.Point(8, 284);
            this.cmdDodaj.Size = new System.Drawing.Size(75, 23);
            this.cmdDodaj.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmdDodaj.Click += (s, e) => Dodaj();
            this.cmdUsun.Text = "&Usuń";
            this.cmdUsun.Location = new System.Drawing.Point(89, 284);
            this.cmdUsun.Size = new System.Drawing.Size(75, 23);
            this.cmdUsun.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmdUsun.Click += (s, e) => usun();
            this.cmdZamknij.Text = "&Zamknij";
            this.cmdZamknij.Location = new System.Drawing.Point(517, 284);
            this.cmdZamknij.Size = new System.Drawing.Size(75, 23);
            this.cmdZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdZamknij.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.cmdZamknij;
            this.ClientSize = new System.Drawing.Size(600, 316);
            this.Controls.AddRange(new Control[] { this.gridControl, this.cmdDodaj, this.cmdUsun, this.cmdZamknij });
            this.Name = "ZasobySiecioweWidok";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Zasoby sieciowe";
            this.ResumeLayout(false);
        }
    }
}
