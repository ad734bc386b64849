using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Alrizo.Baza;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;

namespace Alrizo
{
    /// <summary>
    /// Karta zlecenia (dodanie, poprawa, podgląd): typ, produkt główny i jego wariant (tylko przy
    /// nowym zleceniu), ilość, daty przyjęcia i wysyłki, priorytet, odbiorca, numer zamówienia,
    /// opis i uwagi. Nowe zlecenie z produktem powstaje przez ZleceniaLogika (numer, składniki
    /// z wariantu, zlecenie produkcyjne produktu głównego); oid 0 oznacza nowe zlecenie.
    /// </summary>
    public class EditZlecenie : XtraForm
    {
        private readonly Session sesja;
        private readonly bool edycja;
        private readonly bool zapisujZlecenie;
        private XpoZlecenia zlecenie;
        private LabelControl labelNumer;
        private ComboBoxEdit cmbTyp;
        private ComboBoxEdit cmbProdukt;
        private ComboBoxEdit cmbWariant;
        private SpinEdit spinIlosc;
        private DateEdit dateDataPrzyjecia;
        private DateEdit dateDataWysylki;
        private SpinEdit spinPriorytet;
        private TextEdit textKodOdbiorcy;
        private TextEdit textNumerZamowienia;
        private MemoEdit memoOpis;
        private MemoEdit memoUwagi;
        private SimpleButton cmdZapisz;
        private SimpleButton cmdAnuluj;
        private readonly List<KeyValuePair<PropertyInfo, TextEdit>> polaKlasy = new List<KeyValuePair<PropertyInfo, TextEdit>>();

        /// <param name="oid">Oid zlecenia; 0 - nowe zlecenie.</param>
        /// <param name="edycja">false - tylko podgląd zlecenia.</param>
        /// <param name="sesja">Sesja, w której zlecenie jest wczytywane i zapisywane.</param>
        /// <param name="zapisz">true - po "Zapisz" zlecenie jest zapisywane w sesji (inaczej zapisuje je wywołujący).</param>
        public EditZlecenie(int oid = 0, bool edycja = true, Session sesja = null, bool zapisz = true)
        {
            this.sesja = sesja ?? Session.DefaultSession;
            this.edycja = edycja;
            zapisujZlecenie = zapisz;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            if (oid != 0)
            {
                zlecenie = this.sesja.GetObjectByKey<XpoZlecenia>(oid);
                if (zlecenie == null)
                    throw new ArgumentException("Brak zlecenia o identyfikatorze " + oid);
            }
            dodajPolaKlasy();
            zaladuj();
        }

        /// <summary>Zlecenie okna (dla nowego: po zapisie).</summary>
        public XpoZlecenia Zlecenie { get { return zlecenie; } }

        private class PozycjaListy
        {
            public PozycjaListy(object obiekt, string tekst) { Obiekt = obiekt; Tekst = tekst; }
            public object Obiekt { get; }
            public string Tekst { get; }
            public override string ToString() { return Tekst; }
        }

        private void zaladuj()
        {
            cmbTyp.Properties.Items.AddRange(sesja.Query<XpoZlecenia>().Select(z => z.TypZlecenia).ToList()
                .Where(t => !string.IsNullOrEmpty(t)).Distinct().OrderBy(t => t).ToArray());
            if (zlecenie == null)
            {
                Text = "Nowe zlecenie";
                labelNumer.Text = "Numer: (nadawany przy zapisie)";
                cmbTyp.Text = KonfigAplikacji.PobierzKonfig().DomyslnyTypZlecenia;
                foreach (var towar in new XPCollection<XpoTowary>(sesja).ToList().OrderBy(t => t.Kod))
                    cmbProdukt.Properties.Items.Add(new PozycjaListy(towar, towar.Kod + " - " + towar.Nazwa));
                spinIlosc.Value = 1m;
                dateDataPrzyjecia.DateTime = DateTime.Today;
                dateDataWysylki.DateTime = DateTime.Today;
                return;
            }

            Text = (edycja ? "Zlecenie " : "Podgląd zlecenia ") + zlecenie.Numer;
            labelNumer.Text = "Numer: " + zlecenie.Numer;
            cmbTyp.Text = zlecenie.TypZlecenia;
            if (zlecenie.ProduktGlowny != null)
            {
                cmbProdukt.Properties.Items.Add(new PozycjaListy(zlecenie.ProduktGlowny, zlecenie.ProduktGlowny.Kod + " - " + zlecenie.ProduktGlowny.Nazwa));
                cmbProdukt.SelectedIndex = 0;
            }
            cmbWariant.Text = zlecenie.NazwaWariantu;
            spinIlosc.Value = zlecenie.Ilosc;
            dateDataPrzyjecia.DateTime = zlecenie.DataPrzyjecia;
            dateDataWysylki.DateTime = zlecenie.DataWysylki;
            spinPriorytet.Value = zlecenie.Priorytet;
            textKodOdbiorcy.Text = zlecenie.KodOdbiorcy;
            textNumerZamowienia.Text = zlecenie.NumerZamowienia;
            memoOpis.Text = zlecenie.Opis;
            memoUwagi.Text = zlecenie.Uwagi;
            foreach (var p in polaKlasy)
                p.Value.Text = Convert.ToString(p.Key.GetValue(zlecenie, null));
            // type, number and product are fixed once the order exists
            cmbTyp.Properties.ReadOnly = true;
            cmbProdukt.Properties.ReadOnly = true;
            cmbWariant.Properties.ReadOnly = true;
            if (!edycja)
            {
                foreach (Control c in Controls)
                    if (c is BaseEdit edytor)
                        edytor.Properties.ReadOnly = true;
                cmdZapisz.Enabled = false;
            }
        }

        private void cmbProdukt_EditValueChanged(object sender, EventArgs e)
        {
            cmbWariant.Properties.Items.Clear();
            var towar = (cmbProdukt.SelectedItem as PozycjaListy)?.Obiekt as XpoTowary;
            if (towar == null || zlecenie != null)
                return;
            foreach (var wariant in towar.AktywneWarianty)
                cmbWariant.Properties.Items.Add(new PozycjaListy(wariant, wariant.Nazwa));
            var domyslny = towar.DomyslnyWariant;
            cmbWariant.SelectedIndex = domyslny == null ? -1 : towar.AktywneWarianty.IndexOf(domyslny);
        }

        /// <summary>Sprawdza dane okna; zwraca komunikat błędu albo null.</summary>
        private string sprawdz()
        {
            if (string.IsNullOrWhiteSpace(cmbTyp.Text))
                return "Podaj typ zlecenia";
            if (cmbTyp.Text.Trim().Length > 10)
                return "Typ zlecenia może mieć najwyżej 10 znaków";
            if (spinIlosc.Value <= 0)
                return "Ilość musi być większa od zera";
            if (zlecenie == null && cmbProdukt.SelectedItem != null && cmbWariant.SelectedItem == null)
                return "Produkt nie ma aktywnego wariantu; wybierz wariant produktu";
            if (dateDataWysylki.DateTime.Date < dateDataPrzyjecia.DateTime.Date)
                return "Data wysyłki nie może być wcześniejsza niż data przyjęcia";
            return null;
        }

        private void cmdZapisz_Click(object sender, EventArgs e)
        {
            var blad = sprawdz();
            if (blad != null)
            {
                MyMsgBox.Uwaga(blad);
                return;
            }
            try
            {
                if (zlecenie == null)
                {
                    var wariant = (cmbWariant.SelectedItem as PozycjaListy)?.Obiekt as XpoWarianty;
                    if (wariant != null)
                    {
                        zlecenie = ZleceniaLogika.Instancja.UtworzNoweZlecenieZProduktemGlownym(cmbTyp.Text.Trim(), wariant, spinIlosc.Value, textKodOdbiorcy.Text, sesja);
                    }
                    else
                    {
                        zlecenie = ZleceniaLogika.Instancja.UtworzNowyObiekt(sesja);
                        zlecenie.TypZlecenia = cmbTyp.Text.Trim();
                        zlecenie.Nr = ZleceniaSerwis.WyliczKolejnyNumerZlecenia(zlecenie.TypZlecenia, DateTime.Now.Year);
                        zlecenie.IloscPlan = spinIlosc.Value;
                        zlecenie.Ilosc = spinIlosc.Value;
                    }
                }
                else
                {
                    // a changed quantity is the order's planned one too, as for a new order (a copy has its source's)
                    if (zlecenie.Ilosc != spinIlosc.Value)
                        zlecenie.IloscPlan = spinIlosc.Value;
                    zlecenie.Ilosc = spinIlosc.Value;
                }
                zlecenie.DataPrzyjecia = dateDataPrzyjecia.DateTime;
                zlecenie.DataWysylki = dateDataWysylki.DateTime;
                zlecenie.Priorytet = (int)spinPriorytet.Value;
                zlecenie.KodOdbiorcy = textKodOdbiorcy.Text;
                zlecenie.NumerZamowienia = textNumerZamowienia.Text;
                zlecenie.Opis = memoOpis.Text;
                zlecenie.Uwagi = memoUwagi.Text;
                foreach (var p in polaKlasy)
                    p.Key.SetValue(zlecenie, p.Value.Text == "" && p.Key.PropertyType.IsValueType
                        ? Activator.CreateInstance(p.Key.PropertyType) : Convert.ChangeType(p.Value.Text, p.Key.PropertyType), null);
                if (zapisujZlecenie)
                {
                    zlecenie.SetZlec();
                    zlecenie.Save();
                }
            }
            catch (Exception ex)
            {
                App.Logger.Error(ex.ToString());
                MyMsgBox.Uwaga("Błąd zapisu zlecenia", ex.ToString());
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.labelNumer = new LabelControl();
            this.cmbTyp = new ComboBoxEdit();
            this.cmbProdukt = new ComboBoxEdit();
            this.cmbWariant = new ComboBoxEdit();
            this.spinIlosc = new SpinEdit();
            this.dateDataPrzyjecia = new DateEdit();
            this.dateDataWysylki = new DateEdit();
            this.spinPriorytet = new SpinEdit();
            this.textKodOdbiorcy = new TextEdit();
            this.textNumerZamowienia = new TextEdit();
            this.memoOpis = new MemoEdit();
            this.memoUwagi = new MemoEdit();
            this.cmdZapisz = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.labelNumer.Location = new System.Drawing.Point(12, 12);
            this.labelNumer.AutoSize = true;
            pole("Typ zlecenia:", this.cmbTyp, 40, 100);
            pole("Produkt:", this.cmbProdukt, 68, 320);
            pole("Wariant:", this.cmbWariant, 96, 200);
            pole("Ilość:", this.spinIlosc, 124, 120);
            pole("Data przyjęcia:", this.dateDataPrzyjecia, 152, 120);
            pole("Data wysyłki:", this.dateDataWysylki, 180, 120);
            pole("Priorytet:", this.spinPriorytet, 208, 80);
            pole("Kod odbiorcy:", this.textKodOdbiorcy, 236, 200);
            pole("Nr zamówienia:", this.textNumerZamowienia, 264, 200);
            pole("Opis:", this.memoOpis, 292, 320);
            pole("Uwagi:", this.memoUwagi, 356, 320);
            this.memoOpis.Height = 56;
            this.memoUwagi.Height = 56;
            this.cmbProdukt.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbWariant.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbProdukt.EditValueChanged += new EventHandler(this.cmbProdukt_EditValueChanged);
            this.spinIlosc.Properties.MaxValue = 1000000000m;
            this.spinPriorytet.Properties.MaxValue = 1000m;
            this.cmdZapisz.Text = "&Zapisz";
            this.cmdZapisz.Location = new System.Drawing.Point(280, 428);
            this.cmdZapisz.Size = new System.Drawing.Size(75, 23);
            this.cmdZapisz.Click += new EventHandler(this.cmdZapisz_Click);
            this.cmdAnuluj.Text = "&Anuluj";
            this.cmdAnuluj.Location = new System.Drawing.Point(361, 428);
            this.cmdAnuluj.Size = new System.Drawing.Size(75, 23);
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(448, 463);
            this.Controls.AddRange(new Control[] { this.labelNumer, this.cmdZapisz, this.cmdAnuluj });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditZlecenie";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Pola, które klasa zleceń z biblioteki generatora (044, ZleceniaLogika.TypObiektu) dodaje do XpoZlecenia:
        /// pole tekstowe dla każdej jej właściwości, pod polami zlecenia.
        /// </summary>
        private void dodajPolaKlasy()
        {
            int y = cmdZapisz.Top;
            for (var typ = zlecenie != null ? zlecenie.GetType() : ZleceniaLogika.Instancja.TypObiektu; typ.IsSubclassOf(typeof(XpoZlecenia)); typ = typ.BaseType)
                foreach (var wlasciwosc in typ.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(w => w.CanWrite))
                {
                    var edytor = new TextEdit();
                    pole(wlasciwosc.Name + ":", edytor, y, 200);
                    polaKlasy.Add(new KeyValuePair<PropertyInfo, TextEdit>(wlasciwosc, edytor));
                    y += 28;
                }
            ClientSize = new System.Drawing.Size(ClientSize.Width, ClientSize.Height + y - cmdZapisz.Top);
            cmdZapisz.Top = cmdAnuluj.Top = y;
        }

        private void pole(string etykieta, BaseEdit edytor, int y, int szerokosc)
        {
            var label = new LabelControl { Text = etykieta, Location = new System.Drawing.Point(12, y + 4) };
            edytor.Location = new System.Drawing.Point(116, y);
            edytor.Size = new System.Drawing.Size(szerokosc, 20);
            this.Controls.Add(label);
            this.Controls.Add(edytor);
        }
    }
}
