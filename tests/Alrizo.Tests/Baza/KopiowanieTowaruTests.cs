using System.Linq;
using Alrizo.Baza.Alrizo2.Modele;
using Alrizo.Baza.Alrizo2.Modele.DodatkowePola;
using Alrizo.Baza.Alrizo2.Serwisy;
using Alrizo.Baza.Core;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Xunit;

namespace Alrizo.Tests.Baza
{
    [Collection("Baza")]
    public class KopiowanieTowaruTests
    {
        public KopiowanieTowaruTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
        }

        [Fact]
        public void ImportZInnegoProduktuPrzepisujePolaDodatkoweIZakladkeDodatkowe()
        {
            // item records read their warehouse from the warehouse system
            Alrizo.Tests.AddOns.MagazynTestowy.ZMagazynem(() =>
            {
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var zrodlo = new XpoTowary(sesja) { TowId = 311, TypSkladnika = "P", MagazynId = 2, NrRysunku = "R-17", KosztyZarzadu = 4.5m };
                    var cel = new XpoTowary(sesja) { TowId = 312, TypSkladnika = "P", MagazynId = 1 };
                    zrodlo.Save();
                    cel.Save();
                    var serwisPol = new DodadtkowePolaSerwis();
                    var kolor = new DodatkowePole(sesja) { NazwaPola = "Kolor" + zrodlo.Oid, TypObiektu = serwisPol.ZwrocNazwaTypuObiektu(typeof(XpoTowary)) };
                    kolor.Save();
                    serwisPol.ZwrocWartosciDlaIdITypu(sesja, typeof(XpoTowary), zrodlo.Oid).Single(w => w.Definicja == kolor).WartoscTekstowa = "czerwony";

                    // as the product card does when its user imports from another product
                    var serwis = new TowarySerwis();
                    serwis.KopiujPolaDodatkowe(zrodlo, cel);
                    serwis.KopiujZakladkeDodatkowe(zrodlo, cel);

                    var wartosc = new DevExpress.Xpo.XPQuery<WartoscDodatkowegoPola>(sesja).Single(w => w.IdObiektu == cel.Oid && w.Definicja == kolor);
                    Assert.Equal("czerwony", wartosc.WartoscTekstowa);
                    Assert.Equal("R-17", cel.NrRysunku);
                    Assert.Equal(2, cel.MagazynId);
                    Assert.Equal(4.5m, cel.KosztyZarzadu);
                }
            });
        }
    }
}
