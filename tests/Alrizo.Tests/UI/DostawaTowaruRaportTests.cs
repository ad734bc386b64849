using System;
using System.Data;
using Alrizo.Types.Modele.Stany;
using Alrizo.UI.Modele.RaportTowaru;
using Xunit;

namespace Alrizo.Tests.UI
{
    public class DostawaTowaruRaportTests
    {
        [Fact]
        public void DostawaZZapytaniaMagazynuPrzechodziDoRaportuZKontrahentem()
        {
            var tabela = new DataTable();
            tabela.Columns.Add("IdDostawy", typeof(int));
            tabela.Columns.Add("NrDokumentu", typeof(string));
            tabela.Columns.Add("SymbolKontrahent", typeof(string));
            tabela.Columns.Add("DataDostawy", typeof(DateTime));
            tabela.Columns.Add("IloscNaMag", typeof(decimal));
            tabela.Rows.Add(5, "PZ 3/2026", "HUTA ", new DateTime(2026, 12, 1), 12m);

            var raport = new DostawaTowaruRaport(new Dostawa(tabela.Rows[0]));

            Assert.Equal("HUTA", raport.Kontrahent);
            Assert.Equal("PZ 3/2026", raport.NrDokumentu);
            Assert.Equal(new DateTime(2026, 12, 1), raport.DataDostawy);
            Assert.Equal(12m, raport.Ilosc);
        }
    }
}
