using System.Linq;
using Alrizo.Tests.SqlServer;
using Alrizo.Types;
using Xunit;

namespace Alrizo.Tests.Companies
{
    using Magazyn = Alrizo.Types.Magazyn;

    /// <summary>
    /// The nexo WWW connector (005, SQL alone) through its loader on a nexo company database made by the README's
    /// script (stubs/InsERT/firma-nexo.sql): the version check, goods, custom fields, stocks and dictionaries.
    /// </summary>
    public class NexoWwwSqlTests
    {
        [Fact]
        public void LoaderLogsInAndReadsGoodsAndStocksOfTheCompanyDatabase()
        {
            string baza = SerwerSql.NowaBaza("FirmaNexo");
            FirmaSql.Wykonaj(baza, "firma-nexo.sql");
            var loader = new Alrizo.Nexo.MagazynWWW.MagazynLoader();
            var magazyn = new Magazyn();

            Assert.True(loader.ZalogujDoMagazynu(magazyn, baza, "Alrizo", SerwerSql.Polaczenie("Alrizo"), "Szef", "", "alrizo", "alrizo", false, SerwerSql.Serwer));
            magazyn.KonkretnyMagazyn = loader.UtworzKonkretnyMagazyn(magazyn);
            magazyn.FillMagazyny();
            int blacha = magazyn.GetTowByKod("BLACHA-2");
            int szafka = magazyn.GetTowByKod("SZAFKA");
            magazyn.GetStan(1, blacha, out decimal stan, out decimal rezerwacja);
            var stany = magazyn.PobierzStanyMagazynoweDlaTowarow(new[] { 1, 2 }, new[] { blacha });
            var towar = magazyn.KonkretnyMagazyn.PobierzTowarZMagazynu(szafka);

            Assert.Equal(new[] { "MAG", "PRD" }, magazyn.KonkretnyMagazyn.DsMagazyn.Magazyny.Select(m => m.Symbol.Trim()));
            Assert.Equal("Firma Produkcyjna Sp. z o.o.", magazyn.KonkretnyMagazyn.GetPdNazwa());
            Assert.Equal("Szafka metalowa", towar.Nazwa);
            Assert.Equal("szary", towar.PolaWlasne.First().WartoscPola);
            Assert.Equal(200m, stan);
            Assert.Equal(20m, rezerwacja);
            Assert.Equal(new[] { 200m, 30m }, stany.OrderBy(s => s.IdMagazynu).Select(s => s.Stan));
        }

        /// <summary>A person of the company without a user account (Anna Nowak, person 2) is found by her own id.</summary>
        [Fact]
        public void EmployeeWithoutAUserAccountIsFoundByHerId()
        {
            string baza = SerwerSql.NowaBaza("FirmaNexoPrac");
            FirmaSql.Wykonaj(baza, "firma-nexo.sql");
            var loader = new Alrizo.Nexo.MagazynWWW.MagazynLoader();
            var magazyn = new Magazyn();
            Assert.True(loader.ZalogujDoMagazynu(magazyn, baza, "Alrizo", SerwerSql.Polaczenie("Alrizo"), "Szef", "", "alrizo", "alrizo", false, SerwerSql.Serwer));
            var nexo = (Alrizo.Nexo.MagazynWWW.NexoMagazynWWW)loader.UtworzKonkretnyMagazyn(magazyn);

            Assert.Equal("Anna Nowak", nexo.GetPrac(2, PolePracownikaEnum.ImieNazwisko));
        }

        /// <summary>The goods groups are the company's own (GrupyAsortymentu), and a group added joins them.</summary>
        [Fact]
        public void GroupsAreListedAndAddedAmongTheGoodsGroupsOfTheCompany()
        {
            string baza = SerwerSql.NowaBaza("FirmaNexoGrupy");
            FirmaSql.Wykonaj(baza, "firma-nexo.sql");
            var loader = new Alrizo.Nexo.MagazynWWW.MagazynLoader();
            var magazyn = new Magazyn();
            Assert.True(loader.ZalogujDoMagazynu(magazyn, baza, "Alrizo", SerwerSql.Polaczenie("Alrizo"), "Szef", "", "alrizo", "alrizo", false, SerwerSql.Serwer));
            var nexo = (Alrizo.Nexo.MagazynWWW.NexoMagazynWWW)loader.UtworzKonkretnyMagazyn(magazyn);

            Assert.Equal(3, nexo.DodajGrupe("Półprodukty").Key);
            Assert.Equal(new[] { "Surowce", "Wyroby", "Półprodukty" }, nexo.PobierzListeGrup().Select(g => g.Value));
        }

        /// <summary>The nexo PRO connector (051) finds the operators of the same nexo company database with its own SQL (before its SDK login).</summary>
        [Fact]
        public void NexoProConnectorReadsTheOperatorsOfTheCompanyDatabase()
        {
            string baza = SerwerSql.NowaBaza("FirmaNexoPro");
            FirmaSql.Wykonaj(baza, "firma-nexo.sql");
            var ds = new DatasetMagazyn();

            Alrizo.DbMagazyn.NexoMagazyn.FillOperators(SerwerSql.Polaczenie("Alrizo"), baza, ds);

            Assert.Equal("Jan Kowalski", ds.Operatorzy.Single(o => o.Nazwa == "Szef").PelnaNazwa);
        }
    }
}
