using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraEditors;
using Alrizo.Baza.Tabele;
using Alrizo.GUI.Forms;

namespace Alrizo
{
    /// <summary>
    /// Wydruk wybranych podzleceń: lista podzleceń podanych zleceń do zaznaczenia; "Drukuj" drukuje
    /// karty zaznaczonych podzleceń (jak "Drukuj wszystkie karty montażowe" listy zleceń).
    /// </summary>
    public class WyborPodzlecenView : XtraForm
    {
        private CheckedListBoxControl listaPodzlecen;
        private SimpleButton cmdZaznaczWszystkie;
        private SimpleButton cmdDrukuj;
        private SimpleButton cmdZamknij;

        private class Podzlecenie
        {
            public Podzlecenie(XpoZleceniaProdukcyjne zp) { Zlecenie = zp; }
            public XpoZleceniaProdukcyjne Zlecenie { get; }
            public override string ToString()
            {
                return Zlecenie.PelnyNumer + "  " + (Zlecenie.Towar == null ? "" : Zlecenie.Towar.Nazwa)
                    + "  " + (Zlecenie.Wydzial == null ? "" : Zlecenie.Wydzial.Nazwa);
            }
        }

        public WyborPodzlecenView(List<XpoZlecenia> argZlecenia)
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            foreach (var zlecenie in argZlecenia ?? new List<XpoZlecenia>())
                foreach (XpoZleceniaProdukcyjne zp in zlecenie.ZlecProd)
                    listaPodzlecen.Items.Add(new Podzlecenie(zp));
        }

        /// <summary>Podzlecenia zaznaczone na liście, w jej kolejności.</summary>
        public List<XpoZleceniaProdukcyjne> WybranePodzlecenia
        {
            get { return listaPodzlecen.CheckedItems.Cast<Podzlecenie>().Select(p => p.Zlecenie).ToList(); }
        }

        private void drukuj()
        {
            var wybrane = WybranePodzlecenia;
            if (wybrane.Count == 0)
            {
                MyMsgBox.Mess("Nie wybrano żadnego podzlecenia");
                return;
            }
            EditRealizacja.WydrukZlecenProdukcyjnych(wybrane);
        }

        private void InitializeComponent()
        {
            this.listaPodzlecen = new CheckedListBoxControl();
            this.cmdZaznaczWszystkie = new SimpleButton();
            this.cmdDrukuj = new SimpleButton();
            this.cmdZamknij = new SimpleButton();
            this.SuspendLayout();
            this.listaPodzlecen.Location = new System.Drawing.Point(8, 8);
            this.listaPodzlecen.Size = new System.Drawing.Size(484, 300);
            this.listaPodzlecen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cmdZaznaczWszystkie.Text = "Zaznacz &wszystkie";
            this.cmdZaznaczWszystkie.Location = new System.Drawing.Point(8, 316);
            this.cmdZaznaczWszystkie.Size = new System.Drawing.Size(110, 23);
            this.cmdZaznaczWszystkie.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmdZaznaczWszystkie.Click += (s, e) => listaPodzlecen.CheckAll();
            this.cmdDrukuj.Text = "&Drukuj";
            this.cmdDrukuj.Location = new System.Drawing.Point(336, 316);
            this.cmdDrukuj.Size = new System.Drawing.Size(75, 23);
            this.cmdDrukuj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdDrukuj.Click += (s, e) => drukuj();
            this.cmdZamknij.Text = "&Zamknij";
            this.cmdZamknij.Location = new System.Drawing.Point(417, 316);
            this.cmdZamknij.Size = new System.Drawing.Size(75, 23);
            this.cmdZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdZamknij.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.cmdZamknij;
            this.ClientSize = new System.Drawing.Size(500, 348);
            this.Controls.AddRange(new Control[] { this.listaPodzlecen, this.cmdZaznaczWszystkie, this.cmdDrukuj, this.cmdZamknij });
            this.Name = "WyborPodzlecenView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Wydruk wybranych podzleceń";
            this.ResumeLayout(false);
        }
    }
}
