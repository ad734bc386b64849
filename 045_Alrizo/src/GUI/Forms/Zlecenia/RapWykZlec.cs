using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraReports.UI;
using Alrizo.Baza.Tabele;

namespace Alrizo
{
    /// <summary>
    /// Karta wykonania podzlecenia: w nagłówku numer, produkt, ilość i wydział podzlecenia ArgZlec,
    /// w wierszach jego operacje w kolejności wykonania (czasy tpz/tj, ilość) z miejscem na datę i podpis.
    /// </summary>
    public class RapWykZlec : XtraReport
    {
        private XpoZleceniaProdukcyjne argZlec;
        private readonly XRLabel xrLaNumer = new XRLabel();
        private readonly XRLabel xrLaTowar = new XRLabel();
        private readonly XRLabel xrLaIlosc = new XRLabel();
        private readonly XRLabel xrLaWydzial = new XRLabel();

        /// <summary>Wiersz karty: jedna operacja podzlecenia.</summary>
        public class WierszKarty
        {
            public int Kolejnosc { get; set; }
            public string Operacja { get; set; }
            public decimal Tpz { get; set; }
            public decimal Tj { get; set; }
            public decimal Ilosc { get; set; }
            public string Uwagi { get; set; }
        }

        public RapWykZlec()
        {
            InitializeComponent();
        }

        /// <summary>Podzlecenie, którego kartę drukuje raport; ustawienie wypełnia nagłówek i wiersze.</summary>
        public XpoZleceniaProdukcyjne ArgZlec
        {
            get { return argZlec; }
            set
            {
                argZlec = value;
                xrLaNumer.Text = value == null ? "" : "Zlecenie: " + value.PelnyNumer;
                xrLaTowar.Text = value == null || value.Towar == null ? "" : value.Towar.Kod + " " + value.Towar.Nazwa;
                xrLaIlosc.Text = value == null ? "" : "Ilość: " + value.Ilosc.ToString("0.####");
                xrLaWydzial.Text = value == null || value.Wydzial == null ? "" : "Wydział: " + value.Wydzial.Nazwa;
                DataSource = Wiersze(value);
            }
        }

        /// <summary>Operacje podzlecenia w kolejności wykonania.</summary>
        public static List<WierszKarty> Wiersze(XpoZleceniaProdukcyjne zlecenie)
        {
            if (zlecenie == null) return new List<WierszKarty>();
            return zlecenie.Operacje.Cast<XpoZleceniaOperacje>()
                .OrderBy(o => o.Kolejnosc)
                .Select(o => new WierszKarty
                {
                    Kolejnosc = o.Kolejnosc,
                    Operacja = o.Operacja == null ? o.Opis : o.Operacja.Nazwa,
                    Tpz = o.Tpz,
                    Tj = o.Tj,
                    Ilosc = o.Ilosc,
                    Uwagi = o.Uwagi
                })
                .ToList();
        }

        private XRLabel Pole(string tekst, int x, int y, int szer, string pole = null)
        {
            var l = new XRLabel { Text = tekst, Location = new Point(x, y), Size = new Size(szer, 20) };
            if (pole != null) l.DataBindings.Add("Text", null, pole);
            return l;
        }

        private void InitializeComponent()
        {
            var naglowek = new ReportHeaderBand { Height = 110 };
            var kolumny = new PageHeaderBand { Height = 24 };
            var szczegoly = new DetailBand { Height = 24 };
            xrLaNumer.Location = new Point(0, 0); xrLaNumer.Size = new Size(650, 26);
            xrLaNumer.Font = new Font("Times New Roman", 14f, FontStyle.Bold);
            xrLaTowar.Location = new Point(0, 30); xrLaTowar.Size = new Size(650, 22);
            xrLaIlosc.Location = new Point(0, 55); xrLaIlosc.Size = new Size(300, 22);
            xrLaWydzial.Location = new Point(310, 55); xrLaWydzial.Size = new Size(340, 22);
            naglowek.Controls.AddRange(new XRControl[] { Pole("Karta wykonania zlecenia", 0, 82, 650), xrLaNumer, xrLaTowar, xrLaIlosc, xrLaWydzial });
            kolumny.Controls.AddRange(new XRControl[] {
                Pole("Lp.", 0, 0, 40), Pole("Operacja", 45, 0, 250), Pole("Tpz", 300, 0, 60), Pole("Tj", 365, 0, 60),
                Pole("Ilość", 430, 0, 60), Pole("Data / podpis", 495, 0, 155) });
            szczegoly.Controls.AddRange(new XRControl[] {
                Pole("", 0, 0, 40, "Kolejnosc"), Pole("", 45, 0, 250, "Operacja"), Pole("", 300, 0, 60, "Tpz"),
                Pole("", 365, 0, 60, "Tj"), Pole("", 430, 0, 60, "Ilosc"), Pole("", 495, 0, 155, "Uwagi") });
            Bands.AddRange(new Band[] { naglowek, kolumny, szczegoly });
            Name = "RapWykZlec";
        }
    }
}
