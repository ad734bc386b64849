using DevExpress.XtraReports.UI;
using Alrizo;

namespace Alrizo.UI.Reports
{
    /// <summary>
    /// Karta limitowa: dla każdego zlecenia (ZlecenieRaport z RapDruk.ZaladujDaneRaportuZeZlecenProdukcyjnych)
    /// numer, produkt i ilość, a pod nim limity materiałów - składniki z ilością, jednostką
    /// i miejscem na wydanie.
    /// </summary>
    public class KartaLimitowa : XtraReport
    {
        public KartaLimitowa()
        {
            var naglowek = new ReportHeaderBand { Height = 32 };
            naglowek.Controls.Add(UkladRaportu.Tytul("Karta limitowa"));
            var zlecenie = new DetailBand { Height = 24 };
            zlecenie.Controls.AddRange(UkladRaportu.Kolumny(false, ("NumerZlecenia", 130), ("KodProduktu", 130), ("NazwaProduktu", 330), ("Ilosc", 60), ("Jm", 40)));
            var skladniki = new DetailReportBand { DataMember = "ListaSkladnikow" };
            var kolumny = new GroupHeaderBand { Height = 22 };
            kolumny.Controls.AddRange(UkladRaportu.Kolumny(true, ("Lp.", 35), ("Kod", 120), ("Nazwa", 280), ("Limit", 70), ("Jm", 40), ("Wydano", 80), ("Podpis", 75)));
            var wiersz = new DetailBand { Height = 20 };
            wiersz.Controls.AddRange(UkladRaportu.Kolumny(false, ("LiczbaPorzadkowa", 35), ("KodSkladnika", 120), ("NazwaSkladnika", 280), ("Ilosc", 70), ("Jm", 40)));
            skladniki.Bands.AddRange(new Band[] { kolumny, wiersz });
            Bands.AddRange(new Band[] { naglowek, zlecenie, skladniki });
            Name = "KartaLimitowa";
        }
    }
}
