using System.Linq;
using Alrizo.Baza.Alrizo2.Serwisy;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Tests.Baza;
using Xunit;

namespace Alrizo.Tests.Raportowanie
{
    [Collection("Baza")]
    public class RaportyPracownikowSerwisTests
    {
        public RaportyPracownikowSerwisTests()
        {
            BazaTestowa.Przygotuj();
        }

        [Fact]
        public void RaportBezPracownikaMaPusteKolumnyPracownika()
        {
            using (var sesja = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                var raport = new XpoRaporty(sesja);
                raport.Save();
                sesja.CommitChanges();

                var wiersz = new RaportyPracownikowSerwis().PobierzRaporty(null, null, null, false, false, sesja, false, true)
                    .Single(r => r.Id == raport.Oid);

                Assert.Null(wiersz.PracNazwImie);
                Assert.Null(wiersz.PracKod);
            }
        }
    }
}
