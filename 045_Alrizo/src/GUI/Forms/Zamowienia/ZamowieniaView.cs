using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza;
using Alrizo.Baza.Modele.Zamowienia;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tasks;
using Alrizo.Types;
using Alrizo.Types.Fabryka.FabrykaObiektow;

namespace Alrizo.GUI.Forms.Zamowienia
{
    /// <summary>
    /// Lista otwartych zamówień od odbiorców z systemu magazynowego (z pozycjami zamówienia
    /// wybranego). W trybie wyboru zaznaczone zamówienia zwraca przez OK ich pozycje (plan,
    /// harmonogram); poza nim z zaznaczonych zamówień generuje zlecenia produkcyjne.
    /// </summary>
    public partial class ZamowieniaView : XtraForm
    {
        private readonly Session _session;
        private bool _trybWyboru;
        private List<DatasetMagazyn.ZamowieniaRow> zamowienia = new List<DatasetMagazyn.ZamowieniaRow>();
        private FilterHelper filterHelper;

        private PanelControl panelGora;
        private LabelControl labelOd;
        private DateEdit dateEditOd;
        private LabelControl labelDo;
        private DateEdit dateEditDo;
        private SimpleButton cmdOdswiez;
        private GridControl gridZamowienia;
        private GridView gridViewZamowienia;
        private GridControl gridPozycje;
        private GridView gridViewPozycje;
        private PanelControl panelDol;
        private SimpleButton cmdGenerujZlecenia;
        private SimpleButton cmdWybierz;
        private SimpleButton cmdZamknij;

        /// <param name="trybWyboru">true: okno wyboru zamówień (OK zwraca zaznaczone)</param>
        public ZamowieniaView(Session session, bool trybWyboru)
        {
            _session = session;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            filterHelper = new FilterHelper(gridViewZamowienia, this, gridViewPozycje);
            dateEditOd.DateTime = DateTime.Now.Date.AddMonths(-1);
            dateEditDo.DateTime = DateTime.Now.Date.AddMonths(1);
            UstawTryb(trybWyboru);
            Load += (s, e) => WczytajZamowienia();
        }

        /// <summary>
        /// Okno służy do wyboru zamówień: wiele zaznaczonych, Wybierz zamyka z OK.
        /// </summary>
        public void PokazWTrybieWyboruZamowien()
        {
            UstawTryb(true);
        }

        private void UstawTryb(bool trybWyboru)
        {
            _trybWyboru = trybWyboru;
            cmdWybierz.Visible = trybWyboru;
            cmdGenerujZlecenia.Visible = !trybWyboru;
            Text = trybWyboru ? "Wybór zamówień" : "Zamówienia od odbiorców";
        }

        /// <summary>
        /// Otwarte zamówienia od odbiorców z okresu dat (data realizacji), z pozycjami.
        /// </summary>
        public void WczytajZamowienia()
        {
            DateTime? dataOd = dateEditOd.EditValue == null ? (DateTime?)null : dateEditOd.DateTime.Date;
            DateTime? dataDo = dateEditDo.EditValue == null ? (DateTime?)null : dateEditDo.DateTime.Date.AddDays(1);
            try
            {
                Db.Mag.FillZamowienia(
                    Param.GetMainTypDokumentu(TypDokumentu.ZamówienieOdOdbiorcy),
                    Param.GetMainTypDokumentu(TypDokumentu.ZamówienieDostawcy),
                    Param.GetMainTypDokumentu(TypDokumentu.ZamówieniePrzewozowe),
                    TypZamowienia.Odbiorca,
                    StatusZamowienia.Czynne,
                    false, dataOd, dataDo, null, true);
            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Błąd pobrania zamówień", ex.Message);
            }
            zamowienia = Db.Mag.DsMagazyn.Zamowienia
                .Where(z => (!dataOd.HasValue || z.DataRealizacji >= dataOd.Value) && (!dataDo.HasValue || z.DataRealizacji < dataDo.Value))
                .OrderBy(z => z.DataRealizacji)
                .ToList();
            gridZamowienia.DataSource = zamowienia;
            gridViewZamowienia.ClearSelection();
            pokazPozycje();
        }

        /// <summary>
        /// Zaznaczone zamówienia; bez zaznaczenia - zamówienie bieżące.
        /// </summary>
        public List<DatasetMagazyn.ZamowieniaRow> WybraneZamowienia
        {
            get
            {
                var wybrane = gridViewZamowienia.GetSelectedRows()
                    .Select(h => gridViewZamowienia.GetRow(h) as DatasetMagazyn.ZamowieniaRow)
                    .Where(z => z != null)
                    .ToList();
                if (wybrane.Count == 0 && gridViewZamowienia.GetFocusedRow() is DatasetMagazyn.ZamowieniaRow biezace)
                    wybrane.Add(biezace);
                return wybrane;
            }
        }

        /// <summary>
        /// Pozycje zaznaczonych zamówień, które mają towar w Alrizo, jedna na pozycję zamówienia.
        /// </summary>
        /// <param name="tylkoDoRealizacji">true: ilość jeszcze niezrealizowana, false: ilość zamówiona</param>
        public List<PozycjaDoAnalizy> PobierzListePozycjiNaWybranychZamowieniach(bool tylkoDoRealizacji)
        {
            var wynik = new List<PozycjaDoAnalizy>();
            foreach (var zamowienie in WybraneZamowienia)
            {
                foreach (var pozycja in zamowienie.GetZamowieniaPozycjeRows())
                {
                    var towar = _session.Query<XpoTowary>().FirstOrDefault(t => t.TowId == pozycja.IdTowaru);
                    if (towar == null)
                        continue;
                    decimal ilosc = tylkoDoRealizacji ? Math.Max(pozycja.IloscTowaru - pozycja.IloscZrealizowana, 0) : pozycja.IloscTowaru;
                    if (ilosc <= 0)
                        continue;
                    var pozycjaDoAnalizy = new PozycjaDoAnalizy() { Towar = towar, Ilosc = ilosc, KodOdbiorcy = zamowienie.Kontrahent, TerminRealizacji = zamowienie.DataRealizacji };
                    if (towar.TypSkladnika == "P")
                        pozycjaDoAnalizy.Wariant = towar.DomyslnyWariant;
                    pozycjaDoAnalizy.Zamowienia.Add(new PozycjaDoAnalizyZamowienie(pozycja.IsOpisNull() ? "" : pozycja.Opis, pozycja.ID, zamowienie.ID, ilosc, zamowienie.Numer, zamowienie.IsNrOrygNull() ? "" : zamowienie.NrOryg));
                    wynik.Add(pozycjaDoAnalizy);
                }
            }
            return wynik;
        }

        /// <summary>
        /// Ilości towarów na zaznaczonych zamówieniach, zsumowane po towarze.
        /// </summary>
        public Dictionary<XpoTowary, decimal> PobierzListeTowarowNaWybranychZamowieniach(bool tylkoDoRealizacji)
        {
            var wynik = new Dictionary<XpoTowary, decimal>();
            foreach (var pozycja in PobierzListePozycjiNaWybranychZamowieniach(tylkoDoRealizacji))
            {
                if (!wynik.ContainsKey(pozycja.Towar))
                    wynik.Add(pozycja.Towar, 0);
                wynik[pozycja.Towar] += pozycja.Ilosc;
            }
            return wynik;
        }

        /// <summary>
        /// Pozycje zaznaczonych zamówień do planu: według daty realizacji zamówienia, w dniu jedna
        /// pozycja na towar (ilości i zamówienia zsumowane).
        /// </summary>
        public Dictionary<DateTime, Dictionary<XpoTowary, PozycjaDoAnalizy>> PobierzWybranePozycjeDoAnalizy(bool tylkoDoRealizacji)
        {
            var wynik = new Dictionary<DateTime, Dictionary<XpoTowary, PozycjaDoAnalizy>>();
            foreach (var pozycja in PobierzListePozycjiNaWybranychZamowieniach(tylkoDoRealizacji))
            {
                var data = pozycja.TerminRealizacji.Value.Date;
                if (!wynik.ContainsKey(data))
                    wynik.Add(data, new Dictionary<XpoTowary, PozycjaDoAnalizy>());
                var dzien = wynik[data];
                if (!dzien.ContainsKey(pozycja.Towar))
                {
                    dzien.Add(pozycja.Towar, pozycja);
                }
                else
                {
                    dzien[pozycja.Towar].Ilosc += pozycja.Ilosc;
                    dzien[pozycja.Towar].Zamowienia.AddRange(pozycja.Zamowienia);
                }
            }
            return wynik;
        }

        /// <summary>
        /// Zlecenia produkcyjne z pozycji zaznaczonych zamówień: dla każdego zamówienia ilości i
        /// warianty są wyliczane, pokazywane do poprawy, a zatwierdzone pozycje dają zlecenia.
        /// </summary>
        private void cmdGenerujZlecenia_Click(object sender, EventArgs e)
        {
            var wybrane = WybraneZamowienia;
            if (wybrane.Count == 0)
            {
                MyMsgBox.Mess("Nie wybrano zamówienia");
                return;
            }
            var logika = ZleceniaLogika.Instancja;
            var wyborWariantu = FabrykaObiektow.Fabryka.GetInstance<WyborWariantuDlaPozycjiZamowienia>(false) ?? new WyborWariantuDlaPozycjiZamowienia();
            var log = new StringBuilder();
            foreach (var zamowienie in wybrane)
            {
                var wyniki = logika.WyliczIlosciIWariantyZPodsumowaniemBledow(_session, zamowienie, wyborWariantu.WybierzWariantDlaTowaru, wyborWariantu);
                if (wyniki.Count == 0)
                {
                    log.AppendLine(zamowienie.Numer + " - brak pozycji do generowania zleceń");
                    continue;
                }
                using (var edycja = new EdycjaPozycjiZamowienView(wyniki, _session))
                {
                    if (edycja.ShowDialog(this) != DialogResult.OK)
                        continue;
                }
                log.AppendLine(UtworzZlecenia(wyniki, wyborWariantu.WybierzWariantDlaTowaru));
            }
            MyMsgBox.Mess(log.ToString());
        }

        /// <summary>
        /// Zapisuje zlecenia produkcyjne z pozycji zatwierdzonych do generowania (z wariantem i
        /// ilością); zwraca opis wyniku.
        /// </summary>
        public string UtworzZlecenia(List<WynikWyliczaniaIlosciIWariantow> wyniki, WyborWariantu metodaWyboruWariantu)
        {
            var doGenerowania = wyniki.Where(w => w.GenerowacZlecenie && w.Wariant != null && w.Pozycja != null && w.IloscTowaruWPozycji > 0).ToList();
            if (doGenerowania.Count == 0)
                return "Brak pozycji do generowania zleceń";
            var logika = ZleceniaLogika.Instancja;
            var zlecenia = logika.UtworzZleceniaZPozycjiZamowienia(doGenerowania, metodaWyboruWariantu, _session);
            var sb = new StringBuilder();
            foreach (var zlecenie in zlecenia.Keys)
            {
                zlecenie.Save();
                sb.AppendLine("Zamówienie " + zlecenia[zlecenie].ZamowieniaRow.Numer + " - zlecenie " + zlecenie.Numer);
            }
            if (logika.logGenerowaniaZlecenZZamowien != null && logika.logGenerowaniaZlecenZZamowien.Length > 0)
                sb.AppendLine(logika.logGenerowaniaZlecenZZamowien.ToString());
            return sb.ToString();
        }

        private void pokazPozycje()
        {
            var zamowienie = gridViewZamowienia.GetFocusedRow() as DatasetMagazyn.ZamowieniaRow;
            gridPozycje.DataSource = zamowienie == null
                ? new List<DatasetMagazyn.ZamowieniaPozycjeRow>()
                : zamowienie.GetZamowieniaPozycjeRows().ToList();
        }

        private void cmdWybierz_Click(object sender, EventArgs e)
        {
            if (WybraneZamowienia.Count == 0)
            {
                MyMsgBox.Mess("Nie wybrano zamówienia");
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private static GridColumn kolumna(string pole, string opis, int indeks)
        {
            return new GridColumn() { FieldName = pole, Caption = opis, Visible = true, VisibleIndex = indeks };
        }

        private void InitializeComponent()
        {
            this.panelGora = new PanelControl();
            this.labelOd = new LabelControl();
            this.dateEditOd = new DateEdit();
            this.labelDo = new LabelControl();
            this.dateEditDo = new DateEdit();
            this.cmdOdswiez = new SimpleButton();
            this.gridZamowienia = new GridControl();
            this.gridViewZamowienia = new GridView();
            this.gridPozycje = new GridControl();
            this.gridViewPozycje = new GridView();
            this.panelDol = new PanelControl();
            this.cmdGenerujZlecenia = new SimpleButton();
            this.cmdWybierz = new SimpleButton();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            // panelGora
            this.panelGora.Dock = DockStyle.Top;
            this.panelGora.Height = 36;
            this.labelOd.Text = "Realizacja od:";
            this.labelOd.Location = new System.Drawing.Point(8, 10);
            this.dateEditOd.Location = new System.Drawing.Point(90, 7);
            this.dateEditOd.Size = new System.Drawing.Size(110, 20);
            this.labelDo.Text = "do:";
            this.labelDo.Location = new System.Drawing.Point(210, 10);
            this.dateEditDo.Location = new System.Drawing.Point(240, 7);
            this.dateEditDo.Size = new System.Drawing.Size(110, 20);
            this.cmdOdswiez.Text = "Odśwież";
            this.cmdOdswiez.Location = new System.Drawing.Point(360, 5);
            this.cmdOdswiez.Size = new System.Drawing.Size(90, 24);
            this.cmdOdswiez.Click += (s, e) => WczytajZamowienia();
            this.panelGora.Controls.Add(this.labelOd);
            this.panelGora.Controls.Add(this.dateEditOd);
            this.panelGora.Controls.Add(this.labelDo);
            this.panelGora.Controls.Add(this.dateEditDo);
            this.panelGora.Controls.Add(this.cmdOdswiez);
            // gridZamowienia
            this.gridZamowienia.Dock = DockStyle.Fill;
            this.gridZamowienia.MainView = this.gridViewZamowienia;
            this.gridViewZamowienia.GridControl = this.gridZamowienia;
            this.gridViewZamowienia.OptionsSelection.MultiSelect = true;
            this.gridViewZamowienia.OptionsBehavior.Editable = false;
            this.gridViewZamowienia.Columns.AddRange(new GridColumn[] {
                kolumna("Numer", "Numer", 0), kolumna("NrOryg", "Nr oryginalny", 1), kolumna("Kontrahent", "Kontrahent", 2),
                kolumna("DataWystawienia", "Data wystawienia", 3), kolumna("DataRealizacji", "Data realizacji", 4),
                kolumna("Status", "Status", 5), kolumna("Kategoria", "Kategoria", 6), kolumna("Opis", "Opis", 7) });
            this.gridViewZamowienia.FocusedRowChanged += (s, e) => pokazPozycje();
            // gridPozycje
            this.gridPozycje.Dock = DockStyle.Bottom;
            this.gridPozycje.Height = 200;
            this.gridPozycje.MainView = this.gridViewPozycje;
            this.gridViewPozycje.GridControl = this.gridPozycje;
            this.gridViewPozycje.OptionsBehavior.Editable = false;
            this.gridViewPozycje.Columns.AddRange(new GridColumn[] {
                kolumna("SymbolTowaru", "Symbol", 0), kolumna("NazwaTowaru", "Nazwa", 1), kolumna("IloscTowaru", "Ilość", 2),
                kolumna("IloscZrealizowana", "Zrealizowano", 3), kolumna("Status", "Status", 4), kolumna("Opis", "Opis", 5) });
            // panelDol
            this.panelDol.Dock = DockStyle.Bottom;
            this.panelDol.Height = 40;
            this.cmdGenerujZlecenia.Text = "Generuj zlecenia";
            this.cmdGenerujZlecenia.Location = new System.Drawing.Point(8, 8);
            this.cmdGenerujZlecenia.Size = new System.Drawing.Size(130, 24);
            this.cmdGenerujZlecenia.Click += cmdGenerujZlecenia_Click;
            this.cmdWybierz.Text = "Wybierz";
            this.cmdWybierz.Location = new System.Drawing.Point(8, 8);
            this.cmdWybierz.Size = new System.Drawing.Size(130, 24);
            this.cmdWybierz.Click += cmdWybierz_Click;
            this.cmdZamknij.Text = "Zamknij";
            this.cmdZamknij.DialogResult = DialogResult.Cancel;
            this.cmdZamknij.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdZamknij.Location = new System.Drawing.Point(792, 8);
            this.cmdZamknij.Size = new System.Drawing.Size(90, 24);
            this.panelDol.Controls.Add(this.cmdGenerujZlecenia);
            this.panelDol.Controls.Add(this.cmdWybierz);
            this.panelDol.Controls.Add(this.cmdZamknij);
            // ZamowieniaView
            this.CancelButton = this.cmdZamknij;
            this.ClientSize = new System.Drawing.Size(890, 560);
            this.Controls.Add(this.gridZamowienia);
            this.Controls.Add(this.gridPozycje);
            this.Controls.Add(this.panelDol);
            this.Controls.Add(this.panelGora);
            this.Name = "ZamowieniaView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
