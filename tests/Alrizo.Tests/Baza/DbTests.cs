using System;
using System.Linq;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Xunit;

namespace Alrizo.Tests.Baza
{
    [Collection("Baza")]
    public class DbTests
    {
        public DbTests()
        {
            BazaTestowa.Przygotuj();
        }

        [Fact]
        public void LoginZDobrymHaslemUstawiaOperatoraIUprawnienia()
        {
            Assert.True(Db.Login(false, TestowyLoaderMagazynu.Operator, TestowyLoaderMagazynu.Haslo));
            Assert.Equal(TestowyLoaderMagazynu.Operator, Db.Mag.Operator);
            Assert.Equal("Magazynier", Db.Upraw.Rola);
        }

        [Fact]
        public void LoginZeZlymHaslemZwracaFalse()
        {
            Assert.False(Db.Login(false, TestowyLoaderMagazynu.Operator, "zle-haslo"));
            // The rejected login leaves the logged-in operator as it was.
            Assert.Equal(TestowyLoaderMagazynu.Operator, Db.Mag.Operator);
        }

        [Fact]
        public void GetAuthDajeIOdmawiaWedlugZapisanychUprawnienRoli()
        {
            Assert.False(Db.Upraw.IsAdmin);
            Assert.True(Db.Upraw.GetAuth("zlec_dodaj", false));
            Assert.False(Db.Upraw.GetAuth("zlec_usun", false));
            // A catalogue key that the role does not list stays refused.
            Assert.False(Db.Upraw.GetAuth("zlec_bilans", false));
        }

        [Fact]
        public void PrzydzialStanowiskaLicencjiOdmawiaGdyBrakLicencjiWBazie()
        {
            // The tests' database holds no licence record.
            Assert.Throws<MyLicense.MissedLicenseException>(() => Db.CheckLic('P'));
        }

        [Fact]
        public void KolejnyNumerZleceniaToNajwiekszyWTypieIRokuPlusJeden()
        {
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                new XpoZlecenia(sesja) { TypZlecenia = "T", Rok = 2031, Nr = 7 }.Save();
                new XpoZlecenia(sesja) { TypZlecenia = "T", Rok = 2031, Nr = 3 }.Save();
                new XpoZlecenia(sesja) { TypZlecenia = "T", Rok = 2030, Nr = 40 }.Save();
            }
            Assert.Equal(8, Db.GetNewZlecNr("T", 2031));
            Assert.Equal(1, Db.GetNewZlecNr("T", 2032));
        }

        /// <summary>A business object whose changes are tracked.</summary>
        public class SledzonyObiekt : MyXPObject
        {
            public SledzonyObiekt(DevExpress.Xpo.Session session) : base(session) { }
            string nazwa;
            public string Nazwa { get { return nazwa; } set { SetPropertyValue("Nazwa", ref nazwa, value); } }
            public override bool TrackChanges() { return true; }
        }

        [Fact]
        public void ZapisNowegoSledzonegoObiektuZapisujeAuditWstawieniaZJegoKluczem()
        {
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var obiekt = new SledzonyObiekt(sesja) { Nazwa = "nowy" };
                obiekt.Save();
                var rekord = string.Format("{0}({1})", obiekt.ClassInfo.FullName, obiekt.Oid);
                var audit = Assert.Single(new DevExpress.Xpo.XPCollection<Audit>(sesja).Where(a => a.AuditedRecord == rekord));
                Assert.Equal(Alrizo.Baza.Action.Insert, audit.Action);
            }
        }

        [Fact]
        public void AuditZmianySledzonegoObiektuNiePowtarzaZmianPoprzedniegoZapisu()
        {
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var obiekt = new SledzonyObiekt(sesja) { Nazwa = "nowy" };
                obiekt.Save();
                obiekt.Nazwa = "zmieniony";
                obiekt.Save();
                var rekord = string.Format("{0}({1})", obiekt.ClassInfo.FullName, obiekt.Oid);
                var audit = Assert.Single(new DevExpress.Xpo.XPCollection<Audit>(sesja).Where(a => a.AuditedRecord == rekord && a.Action == Alrizo.Baza.Action.Update));
                var zmiana = Assert.Single(audit.Modifications);
                Assert.Equal("zmieniony", zmiana.NewValue);
            }
        }
    }
}
