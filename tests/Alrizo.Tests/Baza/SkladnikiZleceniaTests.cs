using System.Linq;
using Alrizo.Baza.Core;
using Alrizo.Baza.Serwisy.Zlecenia;
using Alrizo.Baza.Tabele;
using Alrizo.Types;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using Xunit;

namespace Alrizo.Tests.Baza
{
    [Collection("Baza")]
    public class SkladnikiZleceniaTests
    {
        public SkladnikiZleceniaTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
        }

        /// <summary>An item with its row in the goods catalogue of the warehouse system.</summary>
        private static XpoTowary kartoteka(DevExpress.Xpo.Session sesja, int towId, string kod, string typ)
        {
            var towar = new XpoTowary(sesja) { TowId = towId, MagazynId = 1, TypSkladnika = typ };
            towar.TowarWidok = new XpoTowView(sesja) { TowId = towId, Kod = kod, Nazwa = "Towar " + kod, Towar = towar };
            return towar;
        }

        [Fact]
        public void SkladZWariantuBezWtyczkiWFabryceBierzeSkladnikiWariantu()
        {
            // the tests' module container registers no SkladnikiZleceniaSerwis: the factory answers null
            Assert.Null(FabrykaObiektow.Fabryka.GetInstance<SkladnikiZleceniaSerwis>(true));

            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var produkt = kartoteka(sesja, 301, "STOL", "P");
                var material = kartoteka(sesja, 302, "BLAT", "M");
                var wariant = new XpoWarianty(sesja) { Nazwa = "W1", Produkt = produkt, AktywnyWariant = true };
                var skladnik = new XpoSkladniki(sesja) { Skladnik = material, ParentWariant = wariant, Ilosc = 2 };
                var zlecenie = new XpoZlecenia(sesja) { TypZlecenia = "Z", Nr = 7, ProduktGlowny = produkt, Ilosc = 1 };

                Alrizo.Tests.AddOns.MagazynTestowy.ZMagazynem(() =>
                    SkladnikiZleceniaSerwis.GetSkladFromWariantDlaZlecenia(zlecenie, wariant));

                var wiersz = Assert.Single(zlecenie.SkladnikiZlecenia.Cast<SkladnikZlecenia>());
                Assert.Equal("BLAT", wiersz.Kod);
                Assert.Equal(302, wiersz.IdTowaru);
                Assert.Equal(2m, wiersz.Ilosc);
            }
        }
    }
}
