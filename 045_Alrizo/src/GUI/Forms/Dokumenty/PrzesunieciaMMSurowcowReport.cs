using System.Drawing;
using DevExpress.XtraReports.UI;

namespace Alrizo.GUI.Forms.Dokumenty
{
    /// <summary>
    /// Wydruk pozycji dokumentu przesunięcia / rozchodu surowców z okna DodajDokumentView: dla każdej
    /// pozycji (PozycjaDokumentuDTO) zlecenie produkcyjne, surowiec, ilość z receptury, ilość do
    /// rozchodu i magazyn. Dane podaje wywołujący przez DataSource.
    /// </summary>
    public class PrzesunieciaMMSurowcowReport : XtraReport
    {
        public PrzesunieciaMMSurowcowReport()
        {
            InitializeComponent();
        }

        private static XRLabel Pole(string tekst, int x, int szer, string pole = null)
        {
            var l = new XRLabel { Text = tekst, Location = new Point(x, 0), Size = new Size(szer, 20) };
            if (pole != null) l.DataBindings.Add("Text", null, pole);
            return l;
        }

        private void InitializeComponent()
        {
            var tytul = new ReportHeaderBand { Height = 34 };
            var kolumny = new PageHeaderBand { Height = 24 };
            var szczegoly = new DetailBand { Height = 22 };
            var naglowek = Pole("Przesunięcie surowców na produkcję", 0, 700);
            naglowek.Font = new Font("Times New Roman", 14f, FontStyle.Bold);
            naglowek.Size = new Size(700, 28);
            tytul.Controls.Add(naglowek);
            kolumny.Controls.AddRange(new XRControl[] {
                Pole("Zlecenie", 0, 110), Pole("Symbol", 115, 100), Pole("Surowiec", 220, 220),
                Pole("Z receptury", 445, 80), Pole("Do rozchodu", 530, 80), Pole("Magazyn", 615, 85) });
            szczegoly.Controls.AddRange(new XRControl[] {
                Pole("", 0, 110, "NumerZleceniaProdukcyjnego"), Pole("", 115, 100, "SymbolSurowca"),
                Pole("", 220, 220, "NazwaSurowca"), Pole("", 445, 80, "IloscZReceptury"),
                Pole("", 530, 80, "IloscDoRozchodu"), Pole("", 615, 85, "MagazynWejsciowy") });
            Bands.AddRange(new Band[] { tytul, kolumny, szczegoly });
            Name = "PrzesunieciaMMSurowcowReport";
        }
    }
}
