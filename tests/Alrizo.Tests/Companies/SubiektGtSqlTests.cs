using System.Linq;
using Alrizo.DbMagazyn;
using Alrizo.Tests.SqlServer;
using Alrizo.Types;
using Xunit;

namespace Alrizo.Tests.Companies
{
    using Magazyn = Alrizo.Types.Magazyn;

    /// <summary>
    /// The Subiekt GT connector (035) logged in through its loader on a company database made by the README's
    /// scripts: its own SQL (operators, warehouses, staff, company name, goods fields and price, custom field
    /// names) and the automation's stocks answer from that database.
    /// </summary>
    public class SubiektGtSqlTests
    {
        [Fact]
        public void ConnectorSqlAndAutomationReadTheCompanyDatabase()
        {
            string baza = FirmaSql.Utworz("FirmaGT", true);
            var loader = new SubiektMagazynLoader();
            var magazyn = new Magazyn();
            Assert.True(loader.ZalogujDoMagazynu(magazyn, baza, "Alrizo", SerwerSql.Polaczenie("Alrizo"), "Kowalski Jan", "jan", "alrizo", "alrizo", false, SerwerSql.Serwer));
            var subiekt = (SubiektMagazyn)loader.UtworzKonkretnyMagazyn(magazyn);

            subiekt.FillOperators();
            subiekt.FillMagazyny();
            subiekt.FillPracownicy();
            int szafka = System.Convert.ToInt32(SerwerSql.Wykonaj(baza, "SELECT tw_Id FROM tw__Towar WHERE tw_Symbol = 'SZAFKA'"));
            int blacha = System.Convert.ToInt32(SerwerSql.Wykonaj(baza, "SELECT tw_Id FROM tw__Towar WHERE tw_Symbol = 'BLACHA-2'"));

            Assert.Equal("Kowalski Jan", magazyn.Operator);
            Assert.Contains("Kowalski Jan", subiekt.DsMagazyn.Operatorzy.Select(o => o.Nazwa));
            Assert.Equal(new[] { "MAG", "PRD" }, subiekt.DsMagazyn.Magazyny.Select(m => m.Symbol.Trim()));
            Assert.Contains("Anna Nowak", subiekt.DsMagazyn.Pracownicy.Select(p => p.ImieNazwisko));
            Assert.Equal("Firma Produkcyjna Sp. z o.o.", subiekt.GetPdNazwa());
            Assert.Equal("SZAFKA", subiekt.GetTow(szafka, null, PoleTowaruEnum.Symbol));
            Assert.Equal(450m, decimal.Parse(subiekt.GetTow(szafka, null, PoleTowaruEnum.Cena)));
            Assert.Equal(50m, decimal.Parse(subiekt.GetTow(blacha, null, PoleTowaruEnum.StanMin)));
            Assert.Equal(new[] { "Kolor", "Wymiar", "Pole3" }, subiekt.CechyTwName.Take(3));
            Assert.Equal("szary", subiekt.ZwrocPolaWlasneDlaTowarow(new System.Collections.Generic.List<int> { szafka })[szafka][0].WartoscPola);
            var stany = subiekt.PobierzStanyMagazynoweDlaTowarow(new[] { 1, 2 }, new[] { blacha });
            Assert.Equal(new[] { 200m, 30m }, stany.OrderBy(s => s.IdMagazynu).Select(s => s.Stan));
        }
    }
}
