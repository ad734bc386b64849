using DevExpress.XtraReports.UI;

namespace Alrizo
{
    /// <summary>
    /// Karta towaru (wariantu) z listą składników: dane z TowarRaport (kod, nazwa, wariant, jm, opis)
    /// i jego ListaSkladnikow.
    /// </summary>
    public class RapTow : XtraReport
    {
        public RapTow()
        {
            var naglowek = new ReportHeaderBand { Height = 32 };
            naglowek.Controls.Add(UkladRaportu.Tytul("Karta towaru"));
            var towar = new DetailBand { Height = 48 };
            towar.Controls.AddRange(UkladRaportu.Kolumny(false, ("KodProduktu", 150), ("NazwaProduktu", 380), ("Jm", 50), ("NazwaWariantu", 105)));
            towar.Controls.Add(UkladRaportu.Pole("", 0, 24, 700, "Opis"));
            var skladniki = new DetailReportBand { DataMember = "ListaSkladnikow" };
            var kolumny = new GroupHeaderBand { Height = 22 };
            kolumny.Controls.AddRange(UkladRaportu.Kolumny(true, ("Lp.", 35), ("Kod", 120), ("Nazwa", 300), ("Ilość", 80), ("Netto", 80), ("Jm", 50)));
            var wiersz = new DetailBand { Height = 20 };
            wiersz.Controls.AddRange(UkladRaportu.Kolumny(false, ("LiczbaPorzadkowa", 35), ("KodSkladnika", 120), ("NazwaSkladnika", 300), ("Ilosc", 80), ("IloscNetto", 80), ("Jm", 50)));
            skladniki.Bands.AddRange(new Band[] { kolumny, wiersz });
            Bands.AddRange(new Band[] { naglowek, towar, skladniki });
            Name = "RapTow";
        }
    }
}
