using Alrizo.UI.Reports;
using Xunit;

namespace Alrizo.Tests.UI
{
    public class KartaZleceniaTests
    {
        [Fact]
        public void KartaZleceniaWzor23DrukujeZlecenieOperacjeISkladnikiZDanychWPamieci()
        {
            // as RapDruk fills template 23: the order, its operations (one sheet each) and components
            using (var karta = new XtraRe23())
            {
                karta.DsRapZlec = new DsRapZlecenia();
                karta.DataSource = karta.DsRapZlec;
                karta.DataMember = "Zlecenia";
                var zlecenie = karta.DsRapZlec.Zlecenia.NewZleceniaRow();
                zlecenie.Id = 7;
                zlecenie.Numer = "12/2026";
                zlecenie.Nazwa = "12/2026";
                zlecenie.Produkt = "Wałek napędowy";
                zlecenie.Ilosc = 4m;
                zlecenie.DataZak = "2026-12-20";
                karta.DsRapZlec.Zlecenia.AddZleceniaRow(zlecenie);
                foreach (var nr in new[] { "10", "20" })
                {
                    var operacja = karta.DsRapZlec.Operacje.NewOperacjeRow();
                    operacja.Id = 7;
                    operacja.IdOperacji = int.Parse(nr);
                    operacja.Nr = nr;
                    operacja.Nazwa = nr == "10" ? "Toczenie" : "Frezowanie";
                    operacja.KodKresk = "122026" + nr;
                    karta.DsRapZlec.Operacje.AddOperacjeRow(operacja);
                }
                var skladnik = karta.DsRapZlec.Skladniki.NewSkladnikiRow();
                skladnik.Id = 7;
                skladnik.Lp = 1;
                skladnik.Symbol = "PR-40";
                skladnik.Nazwa = "Pręt fi 40";
                skladnik.Ilosc = "2,000";
                karta.DsRapZlec.Skladniki.AddSkladnikiRow(skladnik);
                karta.xrLaNrZlecenia.Text = "12/2026";
                karta.xrBarCode.Text = "122026";
                karta.WielkoscPartii = 25m;

                var teksty = WydrukiTestowe.Teksty(karta);

                Assert.Contains("12/2026", teksty);
                Assert.Contains("Wałek napędowy", teksty);
                Assert.Contains("Toczenie", teksty);
                Assert.Contains("Frezowanie", teksty);
                Assert.Contains("Pręt fi 40", teksty);
                // the batch size goes on each operation sheet
                Assert.Equal(2, teksty.FindAll(t => t == "25").Count);
            }
        }
    }
}
