using System.Linq;
using Alrizo.Tests.SqlServer;
using Alrizo.Types;
using Xunit;

namespace Alrizo.Tests.Companies
{
    using Magazyn = Alrizo.Types.Magazyn;
    using MagazynLoader = Alrizo.Navireo.DbMagazyn.MagazynLoader;

    /// <summary>
    /// The Navireo connector's loader on a company database made by the README's scripts: it finds the operator with
    /// its own SQL, logs him in to Navireo and reads the goods and stocks of that database.
    /// </summary>
    public class NavireoSqlTests
    {
        [Fact]
        public void LoaderLogsInAndReadsGoodsAndStocksOfTheCompanyDatabase()
        {
            string baza = FirmaSql.Utworz("FirmaNav", true);
            var loader = new MagazynLoader();
            var magazyn = new Magazyn();

            Assert.True(loader.ZalogujDoMagazynu(magazyn, baza, "Alrizo", SerwerSql.Polaczenie("Alrizo"), "Kowalski Jan", "jan", "alrizo", "alrizo", false, SerwerSql.Serwer));
            magazyn.KonkretnyMagazyn = loader.UtworzKonkretnyMagazyn(magazyn);
            magazyn.KonkretnyMagazyn.UpdateTowary(false);
            int blacha = magazyn.GetTowByKod("BLACHA-2");
            magazyn.GetStan(1, blacha, out decimal stan, out _);

            Assert.Equal("Kowalski Jan", magazyn.Operator);
            Assert.Equal(new[] { "BLACHA-2", "FARBA", "SRUBA-M8", "SZAFKA" }, magazyn.KonkretnyMagazyn.DsMagazyn.Towary.Select(t => t.Kod).OrderBy(k => k));
            Assert.Equal("kg", magazyn.KonkretnyMagazyn.DsMagazyn.Towary.Single(t => t.ID == blacha).Jednostka);
            Assert.Equal(200m, stan);
        }
    }
}
