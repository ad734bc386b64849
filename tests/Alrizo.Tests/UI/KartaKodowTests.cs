using Xunit;

namespace Alrizo.Tests.UI
{
    public class KartaKodowTests
    {
        [Fact]
        public void KartaKodowDrukujeCzteryKodyPolecenSkanera()
        {
            // as the settings screen prints it: the four scanner command codes of operation reporting
            using (var karta = new KartaKodow("#RAPSTART", "#RAPSTOP", "#OPSTART", "#OPSTOP"))
            {
                var teksty = WydrukiTestowe.Teksty(karta);

                Assert.Single(karta.Pages);
                Assert.Contains("#RAPSTART", teksty);
                Assert.Contains("#RAPSTOP", teksty);
                Assert.Contains("#OPSTART", teksty);
                Assert.Contains("#OPSTOP", teksty);
            }
        }
    }
}
