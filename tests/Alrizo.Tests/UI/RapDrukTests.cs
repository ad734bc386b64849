using System;
using System.Collections.Generic;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Tests.Baza;
using Alrizo.UI.Modele.RaportyZlecen;
using Alrizo.UI.Tasks;
using Xunit;

namespace Alrizo.Tests.UI
{
    [Collection("Baza")]
    public class RapDrukTests
    {
        public RapDrukTests()
        {
            BazaTestowa.Przygotuj();
        }

        private static XpoZleceniaProdukcyjne ZapisaneZlecenie(int nr)
        {
            using (var sesja = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                var produkt = new XpoTowary(sesja) { TowId = nr, MagazynId = 1, TypSkladnika = "P" };
                var zlecenie = new XpoZlecenia(sesja) { TypZlecenia = "Z", Rok = 2026, Nr = nr, ProduktGlowny = produkt, Ilosc = 3, IloscPlan = 3 };
                zlecenie.Save();
                zlecenie.SetZlec();
                sesja.CommitChanges();
                return zlecenie.ZlecenieGlowne;
            }
        }

        private static DevExpress.XtraReports.UI.XtraReport KartaPracy(int wzor, XpoZleceniaProdukcyjne produkcyjne)
        {
            // as the orders screen prints a work card of the given template for the picked orders
            return new RapDruk().Przygotuj_Karte_Pracy_Zbiorcza(wzor, "2026-12-15", "ZP701", "Tokarnia", "ZP/701", "Wałek", "opis", "3", "2026-12-20", "Jan Kowalski",
                new List<XpoZleceniaProdukcyjne> { produkcyjne });
        }

        [Fact]
        public void KartaPracyWzor1BudujeSieZZapisanegoZleceniaIZnaczyJeJakoWydrukowane()
        {
            var produkcyjne = ZapisaneZlecenie(701);

            var raport = KartaPracy(1, produkcyjne);

            var teksty = WydrukiTestowe.Teksty(raport);
            Assert.IsType<XtraRe1>(raport);
            Assert.Contains("Jan Kowalski", teksty);
            Assert.Contains("ZP701", teksty);
            Assert.Contains(teksty, t => t.StartsWith(produkcyjne.Numer + " / "));
            Assert.Equal(1, produkcyjne.Wydrukowane);
        }

        [Fact]
        public void KartaKtoraNieDostajeDanychZMagazynuNieZnaczyZleceniaJakoWydrukowanego()
        {
            var produkcyjne = ZapisaneZlecenie(702);

            // template 7 reads the stock of the components; no warehouse system is chosen
            var konkretny = Alrizo.Baza.Db.Mag.KonkretnyMagazyn;
            Alrizo.Baza.Db.Mag.KonkretnyMagazyn = null;
            try
            {
                Assert.Throws<InvalidOperationException>(() => KartaPracy(7, produkcyjne));
            }
            finally
            {
                Alrizo.Baza.Db.Mag.KonkretnyMagazyn = konkretny;
            }
            Assert.Equal(0, produkcyjne.Wydrukowane);
        }

        [Fact]
        public void PodsumowanieSkladnikowWybranychZlecenNieZmieniaSkladnikowZlecen()
        {
            // as template 32 sums the components of the picked orders: 2 x 3 and 2 x 4
            var pierwszy = new SkladnikZleceniaProdukcyjnegoRaport { KodSkladnika = "BLACHA-2", IloscZeStruktury = 2, Ilosc = 6 };
            var drugi = new SkladnikZleceniaProdukcyjnegoRaport { KodSkladnika = "BLACHA-2", IloscZeStruktury = 2, Ilosc = 8 };
            var zlecenia = new List<ZlecenieRaport> { new ZlecenieRaport { ZleceniaProdukcyjne = new List<ZlecenieProdukcyjneRaport>
            {
                new ZlecenieProdukcyjneRaport { IloscPlanowana = 3, ListaSkladnikow = new List<SkladnikZleceniaProdukcyjnegoRaport> { pierwszy } },
                new ZlecenieProdukcyjneRaport { IloscPlanowana = 4, ListaSkladnikow = new List<SkladnikZleceniaProdukcyjnegoRaport> { drugi } }
            } } };

            var raport = new ZleceniaRaport(zlecenia);

            Assert.Equal(14m, Assert.Single(raport.PodsumowaniaSkladnikow).Ilosc);
            Assert.Equal(6m, pierwszy.Ilosc);
        }

        [Fact]
        public void KodPrzygotowaniaRaportuZUstawienZmieniaDaneRaportuZlecen()
        {
            // on a company's warehouse system, whose libraries the configured code is compiled with
            Alrizo.Tests.Companies.KartotekaTowarowTests.NaFirmie(baza =>
            {
                var konfig = Alrizo.Baza.KonfigAplikacjiGlobalny.PobierzKonfig();
                konfig.KodPrzygotowaniaRaportu = "daneRaportu.Add(new Alrizo.UI.Modele.RaportyZlecen.ZlecenieRaport());";
                try
                {
                    var dane = new List<ZlecenieRaport>();

                    new EpilogLadowaniaDanychDoRaportuZlecen().Wykonaj(dane, new List<XpoZleceniaProdukcyjne>());

                    Assert.Single(dane);
                }
                finally
                {
                    konfig.KodPrzygotowaniaRaportu = null;
                }
            });
        }
    }
}
