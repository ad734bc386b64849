using System.Collections.Generic;
using Alrizo.UI.Reports;
using Xunit;

namespace Alrizo.Tests.UI
{
    public class RaportZbiorczyTests
    {
        [Fact]
        public void RaportZbiorczyDrukujeZebraneMaterialyZlecen()
        {
            // as the summary window's print button builds it from its rows
            var dane = new List<RekordRaportu24>
            {
                new RekordRaportu24 { Id = 1, NumerZlecenia = "ZP/5/2026", KodCzesci = "WAL-1", NazwaCzesci = "Wałek", Material = "Pręt fi 40", KodMaterialu = "PR-40", Ilosc = "4" }
            };
            using (var raport = new RaportObvavan { DataSource = dane })
            {
                var teksty = WydrukiTestowe.Teksty(raport);

                Assert.Contains("ZP/5/2026", teksty);
                Assert.Contains("Pręt fi 40", teksty);
                Assert.Contains("Wałek", teksty);
            }
        }
    }
}
