using Alrizo.Baza.Tabele;
using Alrizo.Types;
using DevExpress.Xpo;
using Xunit;

namespace Alrizo.Tests.PlanIRaportowanie
{
    /// <summary>
    /// A department's closing mode as the department editor stores it (its list's values 1-5), which production
    /// reporting reads.
    /// </summary>
    [Collection("OknaProgramu")]
    public class SposobZakonczeniaTests
    {
        /// <summary>
        /// The editor's "Generowanie RW + ilość = 100%" (4) and "Generowanie RW z potwierdzeniem ilości" (5) make the
        /// department one of RW type, its PW modes (2, 3) do not; and these are the report window's modes 1-5.
        /// </summary>
        [Fact]
        public void TrybyRwEdytoraWydzialuSaWydzialemTypuRw()
        {
            var sesja = new Session(new SimpleDataLayer(new DevExpress.Xpo.DB.InMemoryDataStore(DevExpress.Xpo.DB.AutoCreateOption.DatabaseAndSchema)));
            Assert.True(new XpoWydzialy(sesja) { SposobZakon = (TypyZakonczenia)4 }.CzyTypuRw());
            Assert.True(new XpoWydzialy(sesja) { SposobZakon = (TypyZakonczenia)5 }.CzyTypuRw());
            Assert.False(new XpoWydzialy(sesja) { SposobZakon = (TypyZakonczenia)3 }.CzyTypuRw());
            Assert.Equal(TypyZakonczenia.RecznoZakon, (TypyZakonczenia)3);
            Assert.Equal(TypyZakonczenia.Brak, default(TypyZakonczenia));
        }
    }
}
