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
    /// its own SQL, logs him in to Navireo and reads the goods (into the program's goods view) and stocks of that database.
    /// </summary>
    public class NavireoSqlTests
    {
        [Fact]
        public void LoaderLogsInAndReadsGoodsAndStocksOfTheCompanyDatabase()
        {
            string baza = FirmaSql.Utworz("FirmaNav", true);
            string bazaProgramu = FirmaSql.BazaProgramu("AlrizoNav");
            var loader = new MagazynLoader();
            var magazyn = new Magazyn();

            Assert.True(loader.ZalogujDoMagazynu(magazyn, baza, bazaProgramu, SerwerSql.Polaczenie(bazaProgramu), "Kowalski Jan", "jan", "alrizo", "alrizo", false, SerwerSql.Serwer));
            magazyn.KonkretnyMagazyn = loader.UtworzKonkretnyMagazyn(magazyn);
            magazyn.KonkretnyMagazyn.UpdateTowary(false);
            int blacha = magazyn.GetTowByKod("BLACHA-2");
            magazyn.GetStan(1, blacha, out decimal stan, out _);

            Assert.Equal("Kowalski Jan", magazyn.Operator);
            Assert.Equal(new[] { "BLACHA-2", "FARBA", "SRUBA-M8", "SZAFKA" }, magazyn.KonkretnyMagazyn.DsMagazyn.Towary.Select(t => t.Kod).OrderBy(k => k));
            Assert.Equal("kg", magazyn.KonkretnyMagazyn.DsMagazyn.Towary.Single(t => t.ID == blacha).Jednostka);
            Assert.Equal(200m, stan);
            // the program's goods view, where its screens and the structure import look goods up
            Assert.Equal("BLACHA-2", SerwerSql.Wykonaj(bazaProgramu, "SELECT Kod FROM xpoTowView WHERE TowId = " + blacha));
        }
    }
}
