using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.Baza.Tabele;

namespace Alrizo
{
    /// <summary>
    /// Wysyłka zleceń: zakłada dokument wysyłki dla wybranych zleceń (odbiorca z pierwszego
    /// zlecenia) z pozycjami do wysłania (XpoZleceniaWysylkaNagl.CheckPoz). W siatce podaje się
    /// ilości wysłane ("Wszystko" wysyła pełne ilości); "Wystaw WZ" wystawia dokument wydania
    /// (PutWz), "Anuluj" usuwa założony dokument wysyłki.
    /// </summary>
    public class UtrzworzWysylke : XtraForm
    {
        private readonly Session sesja;
        private readonly XpoZleceniaWysylkaNagl naglowek;
        private GridControl gridControl;
        private GridView gridView;
        private SimpleButton cmdWszystko;
        private SimpleButton cmdWystaw;
        private SimpleButton cmdAnuluj;

        /// <summary>Pozycja wysyłki w siatce; ilość wysłana zmienia się wprost w pozycji.</summary>
        public class PozycjaWysylki
        {
            private readonly XpoZleceniaWysylkaPoz pozycja;
            public PozycjaWysylki(XpoZleceniaWysylkaPoz argPozycja) { pozycja = argPozycja; }
            public string Zlecenie { get { return pozycja.Zlecenie == null ? "" : pozycja.Zlecenie.Numer; } }
            public string Kod { get { return pozycja.Skladnik == null ? "" : pozycja.Skladnik.Kod; } }
            public string Nazwa { get { return pozycja.Skladnik == null ? "" : pozycja.Skladnik.Nazwa; } }
            public decimal Ilosc { get { return pozycja.Ilosc; } }
            public decimal IloscWyslana
            {
                get { return pozycja.IloscWyslana; }
                set { pozycja.IloscWyslana = value < 0 ? 0 : value; }
            }
        }

        public UtrzworzWysylke(IList argZlecenia)
        {
            var zlecenia = argZlecenia.Cast<XpoZlecenia>().ToList();
            if (zlecenia.Count == 0)
                throw new ArgumentException("Brak zleceń do wysyłki");
            sesja = zlecenia[0].Session;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;

            naglowek = new XpoZleceniaWysylkaNagl(sesja);
            naglowek.KodOdbiorcy = zlecenia[0].KodOdbiorcy;
            foreach (var zlecenie in zlecenia)
            {
                zlecenie.DokumentWysylki = naglowek;
                if (!naglowek.Zlecenia.Contains(zlecenie))
                    naglowek.Zlecenia.Add(zlecenie);
            }
            naglowek.CheckPoz();
            Pozycje = naglowek.Pozycje.Cast<XpoZleceniaWysylkaPoz>().Select(p => new PozycjaWysylki(p)).ToList();
            gridControl.DataSource = Pozycje;
            Text = "Wysyłka zleceń: " + string.Join(", ", zlecenia.Select(z => z.Numer));
        }

        /// <summary>Dokument wysyłki założony przez okno.</summary>
        public XpoZleceniaWysylkaNagl Naglowek { get { return naglowek; } }

        /// <summary>Pozycje wysyłki pokazane w siatce.</summary>
        public System.Collections.Generic.List<PozycjaWysylki> Pozycje { get; private set; }

        private void wszystko()
        {
            naglowek.FillPoz();
            gridControl.RefreshDataSource();
        }

        private void wystaw()
        {
            try
            {
                naglowek.PutWz();
            }
            catch (Exception ex)
            {
                App.Logger.Error(ex.ToString());
                MyMsgBox.Uwaga("Błąd wystawienia dokumentu wysyłki", ex.ToString());
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void anuluj()
        {
            foreach (XpoZlecenia zlecenie in naglowek.Zlecenia.Cast<XpoZlecenia>().ToList())
            {
                zlecenie.DokumentWysylki = null;
                zlecenie.Save();
            }
            naglowek.Delete();
            naglowek.Save();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.gridControl = new GridControl();
            this.gridView = new GridView();
            this.cmdWszystko = new SimpleButton();
            this.cmdWystaw = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.gridControl.MainView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(8, 8);
            this.gridControl.Size = new System.Drawing.Size(684, 300);
            this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridView.GridControl = this.gridControl;
            przycisk(this.cmdWszystko, "&Wszystko", 8, (s, e) => wszystko());
            przycisk(this.cmdWystaw, "Wystaw &WZ", 536, (s, e) => wystaw());
            przycisk(this.cmdAnuluj, "&Anuluj", 617, (s, e) => anuluj());
            this.cmdWystaw.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ClientSize = new System.Drawing.Size(700, 348);
            this.ControlBox = false;
            this.Controls.AddRange(new Control[] { this.gridControl, this.cmdWszystko, this.cmdWystaw, this.cmdAnuluj });
            this.Name = "UtrzworzWysylke";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Wysyłka";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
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
