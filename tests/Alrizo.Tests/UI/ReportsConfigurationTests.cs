using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.UI.Reports;
using Alrizo.UI.Utils.Reports;
using DevExpress.Xpo;
using Xunit;

namespace Alrizo.Tests.UI
{
    public class ReportsConfigurationTests
    {
        [Fact]
        public void WariantWydrukuJestZnajdowanyTylkoPodSwojaNazwa()
        {
            using (var raport = new RaportObvavan())
            {
                Assert.False(ReportsConfiguration.doesConfigurationExists(raport, "Magazyn"));

                using (var uow = new UnitOfWork(XpoDefault.DataLayer))
                {
                    var serwis = new KonfiguracjeSerwis(uow);
                    var konfiguracja = serwis.StworzKonfiguracjeDlaType(typeof(RaportObvavan));
                    konfiguracja.WariantKonfigu = "Magazyn";
                    konfiguracja.DomyslnyKonfig = false;
                    konfiguracja.Konfiguracja = "<XtraReportsLayoutSerializer />";
                    Assert.True(serwis.ZapiszKonfiguracjeDlaTypu(konfiguracja, typeof(RaportObvavan)));
                    uow.CommitChanges();
                }

                Assert.True(ReportsConfiguration.doesConfigurationExists(raport, "Magazyn"));
                Assert.True(ReportsConfiguration.doesConfigurationExists(raport, string.Empty));
                Assert.False(ReportsConfiguration.doesConfigurationExists(raport, "Biuro"));
                Assert.True(ReportsConfiguration.LoadConfiguration(raport, "Magazyn"));
                Assert.False(ReportsConfiguration.LoadConfiguration(raport, "Biuro"));
                // a variant that is not the default is applied only by name
                Assert.False(ReportsConfiguration.LoadConfiguration(raport));
            }
        }
    }
}
