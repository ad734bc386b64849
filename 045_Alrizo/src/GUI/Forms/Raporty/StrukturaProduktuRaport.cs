using DevExpress.XtraReports.UI;
using Alrizo.Baza.Tabele;

namespace Alrizo.GUI.Forms.Raporty
{
    /// <summary>
    /// Wydruk struktury produktu z ekranu struktury: nagłówek z produktem, wariantem i ilością,
    /// w wierszach elementy struktury (Struktura: IElementStruktury) - kod, nazwa, ilość, jednostka,
    /// opis. Podane do nagłówka teksty (zlecenie, odbiorca, uwagi) pokazuje, gdy nie są puste.
    /// </summary>
    public class StrukturaProduktuRaport : XtraReport
    {
        private readonly XRLabel xrProdukt = UkladRaportu.Pole("", 0, 30, 700);
        private readonly XRLabel xrDodatkowe = UkladRaportu.Pole("", 0, 52, 700);

        public StrukturaProduktuRaport()
        {
            var naglowek = new ReportHeaderBand { Height = 78 };
            naglowek.Controls.AddRange(new XRControl[] { UkladRaportu.Tytul("Struktura produktu"), xrProdukt, xrDodatkowe });
            var kolumny = new PageHeaderBand { Height = 22 };
            kolumny.Controls.AddRange(UkladRaportu.Kolumny(true, ("Kod", 130), ("Nazwa", 250), ("Ilość", 70), ("Jm", 45), ("Opis", 190)));
            var wiersz = new DetailBand { Height = 20 };
            wiersz.Controls.AddRange(UkladRaportu.Kolumny(false, ("Kod", 130), ("Nazwa", 250), ("Ilosc", 70), ("Jednostka", 45), ("Opis", 190)));
            Bands.AddRange(new Band[] { naglowek, kolumny, wiersz });
            Name = "StrukturaProduktuRaport";
        }

        /// <summary>Nagłówek wydruku dla wariantu na podaną ilość wyrobu.</summary>
        public void InicjalizujRaportDlaWariantu(XpoWarianty wariant, decimal ilosc, string zlecenie, string odbiorca, string uwagi)
        {
            xrProdukt.Text = wariant == null ? "" : (wariant.Produkt == null ? "" : wariant.Produkt.Kod + " " + wariant.Produkt.Nazwa + ", ")
                + "wariant: " + wariant.Nazwa + ", ilość: " + ilosc.ToString("0.####");
            xrDodatkowe.Text = string.Join("  ", new[] { zlecenie, odbiorca, uwagi }).Trim();
        }
    }
}
