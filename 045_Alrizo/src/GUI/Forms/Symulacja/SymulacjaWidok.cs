using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza;
using Alrizo.Forms;
using Alrizo.Types;

namespace Alrizo.GUI.Forms.Symulacja
{
    /// <summary>
    /// Symulacja wykonania wyrobów: elementy ich struktury z normatywem, stanami na wybranych
    /// magazynach, zamówieniami, rezerwacjami, bilansem i brakami; zmiana magazynów przelicza
    /// symulację.
    /// </summary>
    public class SymulacjaWidok : XtraForm, ISymulacjaWidok
    {
        private readonly bool pokazCeny;
        private PanelControl panelGora;
        private LabelControl labelOpis;
        private LabelControl labelTermin;
        private DateEdit dateEditTermin;
        private CheckedListBoxControl checkedListMagazyny;
        private SimpleButton cmdPrzelicz;
        private SimpleButton cmdZamknij;
        private GridControl gridElementy;
        private GridView gridViewElementy;
        private GridColumn colCena;
        private GridColumn colWartosc;

        /// <param name="pokazCeny">ceny i wartości elementów są wczytywane i pokazywane</param>
        public SymulacjaWidok(bool pokazCeny)
        {
            this.pokazCeny = pokazCeny;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            colCena.Visible = pokazCeny;
            colWartosc.Visible = pokazCeny;
        }

        public SymulacjaPresenter Presenter { get; set; }

        public DateTime Temin
        {
            get => dateEditTermin.DateTime;
            set => dateEditTermin.DateTime = value;
        }

        public void Pokaz(Form argMainForm, bool showAsDialog = true)
        {
            OdswiezWidok();
            if (showAsDialog)
            {
                ShowDialog(argMainForm);
            }
            else
            {
                if (argMainForm != null && argMainForm.IsMdiContainer)
                    MdiParent = argMainForm;
                Show();
            }
        }

        public void WyswietlKomunikat(string argKom)
        {
            MyMsgBox.Mess(argKom);
        }

        public void OdswiezWidok()
        {
            if (Presenter == null)
                return;
            labelOpis.Text = Presenter.pobierzOpisSymulacji();
            gridElementy.DataSource = Presenter.Elementy;
            gridElementy.RefreshDataSource();
        }

        /// <summary>
        /// Magazyny systemu magazynowego, zaznaczone te o podanych identyfikatorach.
        /// </summary>
        public void InitListaMagazynow(List<int> selectedMagazynyOids)
        {
            checkedListMagazyny.Items.Clear();
            if (Db.Mag.DsMagazyn.Magazyny.Rows.Count == 0 && Db.Mag.KonkretnyMagazyn != null)
                Db.Mag.FillMagazyny();
            foreach (DatasetMagazyn.MagazynyRow magazyn in Db.Mag.DsMagazyn.Magazyny)
            {
                var pozycja = new MagazynNaLiscie(magazyn.ID, magazyn.IsNazwaNull() ? magazyn.ID.ToString() : magazyn.Nazwa);
                checkedListMagazyny.Items.Add(pozycja, selectedMagazynyOids != null && selectedMagazynyOids.Contains(magazyn.ID));
            }
        }

        /// <summary>
        /// Identyfikatory zaznaczonych magazynów.
        /// </summary>
        public List<int> WybraneMagazyny => checkedListMagazyny.CheckedItems.Cast<MagazynNaLiscie>().Select(m => m.Id).ToList();

        private void cmdPrzelicz_Click(object sender, EventArgs e)
        {
            if (Presenter == null)
                return;
            var walidacja = Presenter.zwalidujDane();
            if (!walidacja.Poprawny)
            {
                WyswietlKomunikat(walidacja.Bledy);
                return;
            }
            Presenter.Magazyny = WybraneMagazyny;
            if (Presenter.IniData(pokazCeny))
                OdswiezWidok();
        }

        private class MagazynNaLiscie
        {
            public MagazynNaLiscie(int id, string nazwa) { Id = id; Nazwa = nazwa; }
            public int Id { get; }
            public string Nazwa { get; }
            public override string ToString() => Nazwa;
        }

        private static GridColumn kolumna(string pole, string opis, int indeks)
        {
            return new GridColumn() { FieldName = pole, Caption = opis, Visible = true, VisibleIndex = indeks };
        }

        private void InitializeComponent()
        {
            this.panelGora = new PanelControl();
            this.labelOpis = new LabelControl();
            this.labelTermin = new LabelControl();
            this.dateEditTermin = new DateEdit();
            this.checkedListMagazyny = new CheckedListBoxControl();
            this.cmdPrzelicz = new SimpleButton();
            this.cmdZamknij = new SimpleButton();
            this.gridElementy = new GridControl();
            this.gridViewElementy = new GridView();
            this.SuspendLayout();
            this.panelGora.Dock = DockStyle.Top;
            this.panelGora.Height = 110;
            this.labelOpis.Location = new System.Drawing.Point(8, 8);
            this.labelOpis.Size = new System.Drawing.Size(420, 60);
            this.labelOpis.AutoSize = false;
            this.labelTermin.Location = new System.Drawing.Point(8, 80);
            this.labelTermin.Text = "Termin:";
            this.dateEditTermin.Location = new System.Drawing.Point(70, 77);
            this.dateEditTermin.Size = new System.Drawing.Size(110, 20);
            this.checkedListMagazyny.Location = new System.Drawing.Point(440, 8);
            this.checkedListMagazyny.Size = new System.Drawing.Size(240, 94);
            this.cmdPrzelicz.Location = new System.Drawing.Point(690, 8);
            this.cmdPrzelicz.Size = new System.Drawing.Size(90, 24);
            this.cmdPrzelicz.Text = "Przelicz";
            this.cmdPrzelicz.Click += cmdPrzelicz_Click;
            this.cmdZamknij.Location = new System.Drawing.Point(690, 40);
            this.cmdZamknij.Size = new System.Drawing.Size(90, 24);
            this.cmdZamknij.Text = "Zamknij";
            this.cmdZamknij.DialogResult = DialogResult.Cancel;
            this.cmdZamknij.Click += (s, e) => Close();
            this.panelGora.Controls.Add(this.labelOpis);
            this.panelGora.Controls.Add(this.labelTermin);
            this.panelGora.Controls.Add(this.dateEditTermin);
            this.panelGora.Controls.Add(this.checkedListMagazyny);
            this.panelGora.Controls.Add(this.cmdPrzelicz);
            this.panelGora.Controls.Add(this.cmdZamknij);
            this.gridElementy.Dock = DockStyle.Fill;
            this.gridElementy.MainView = this.gridViewElementy;
            this.gridViewElementy.GridControl = this.gridElementy;
            this.gridViewElementy.OptionsBehavior.Editable = false;
            this.colCena = kolumna("Element.Cena", "Cena", 13);
            this.colWartosc = kolumna("Element.Wartosc", "Wartość", 14);
            this.gridViewElementy.Columns.AddRange(new GridColumn[] {
                kolumna("Kod", "Kod", 0), kolumna("Nazwa", "Nazwa", 1), kolumna("Jm", "Jm", 2), kolumna("Ilosc", "Ilość", 3),
                kolumna("Normatyw", "Normatyw", 4), kolumna("Magazyn", "Magazyn", 5), kolumna("MagazynWszystkie", "Wszystkie magazyny", 6),
                kolumna("Zamowione", "Zamówione", 7), kolumna("Zo", "ZO", 8), kolumna("Rezerwacje", "Rezerwacje", 9),
                kolumna("Bilans", "Bilans", 10), kolumna("Braki", "Braki", 11), kolumna("CzasPracy", "Czas pracy", 12),
                this.colCena, this.colWartosc });
            this.CancelButton = this.cmdZamknij;
            this.ClientSize = new System.Drawing.Size(890, 560);
            this.Controls.Add(this.gridElementy);
            this.Controls.Add(this.panelGora);
            this.Name = "SymulacjaWidok";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Symulacja";
            this.ResumeLayout(false);
        }
    }
}
