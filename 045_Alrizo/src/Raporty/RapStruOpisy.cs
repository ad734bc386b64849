using DevExpress.XtraReports.UI;
using Alrizo.Baza.Ds;

namespace Alrizo
{
    /// <summary>
    /// Wydruk opisów struktury: produkt w nagłówku (xrProdukt), w wierszach tabeli Struktura nazwa,
    /// ilość, opis i uwagi pozycji. Źródło danych i tabelę podaje wywołujący.
    /// </summary>
    public class RapStruOpisy : XtraReport
    {
        public DsStruktura dsStruktura;
        public XRLabel xrProdukt;

        public RapStruOpisy()
        {
            dsStruktura = new DsStruktura();
            xrProdukt = UkladRaportu.Pole("", 0, 30, 700);
            var naglowek = new ReportHeaderBand { Height = 56 };
            naglowek.Controls.AddRange(new XRControl[] { UkladRaportu.Tytul("Opisy struktury"), xrProdukt });
            var kolumny = new PageHeaderBand { Height = 22 };
            kolumny.Controls.AddRange(UkladRaportu.Kolumny(true, ("Nazwa", 220), ("Ilość", 70), ("Opis", 250), ("Uwagi", 145)));
            var wiersz = new DetailBand { Height = 20 };
            wiersz.Controls.AddRange(UkladRaportu.Kolumny(false, ("Nazwa", 220), ("Ilosc", 70), ("Opis", 250), ("Uwagi", 145)));
            Bands.AddRange(new Band[] { naglowek, kolumny, wiersz });
            Name = "RapStruOpisy";
        }
    }
}
