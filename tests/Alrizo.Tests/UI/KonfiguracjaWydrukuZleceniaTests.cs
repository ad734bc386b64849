using Alrizo.Baza.Core;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Serwisy.Zlecenia;
using Alrizo.Baza.Tabele;
using Alrizo.Tests.Baza;
using Alrizo.UI.Utils.Reports;
using Xunit;

namespace Alrizo.Tests.UI
{
    [Collection("Baza")]
    public class KonfiguracjaWydrukuZleceniaTests
    {
        public KonfiguracjaWydrukuZleceniaTests()
        {
            BazaTestowa.Przygotuj();
        }

        [Fact]
        public void KartaZleceniaBierzeWariantWydrukuZKonfiguracjiZlecenia()
        {
            using (var sesja = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                var zlecenie = new XpoZlecenia(sesja) { TypZlecenia = "Z", Rok = 2026, Nr = 901 };
                zlecenie.Save();
                // the order's print settings name the variant "Hala 2" for the order card of template 23
                var konfiguracja = KonfiguracjaZlecenSerwis.PobierzKonfiguracjeZlecenia(zlecenie);
                KonfiguracjaZlecenSerwis.PobierzKonfiguracjeDlaRaportu(konfiguracja, typeof(XtraRe23)).WariantWydruku = "Hala 2";
                konfiguracja.Save();
                var serwis = new KonfiguracjeSerwis(sesja);
                var wariant = serwis.StworzKonfiguracjeDlaType(typeof(XtraRe23));
                wariant.WariantKonfigu = "Hala 2";
                wariant.DomyslnyKonfig = false;
                wariant.Konfiguracja = "<XtraReportsLayoutSerializer />";
                Assert.True(serwis.ZapiszKonfiguracjeDlaTypu(wariant, typeof(XtraRe23)));
                sesja.CommitChanges();

                Assert.True(ReportsConfiguration.ZaladujKonfiguracjeWydruku(zlecenie, new XtraRe23()));
                // no print setting of this order names a variant for template 6
                Assert.False(ReportsConfiguration.ZaladujKonfiguracjeWydruku(zlecenie, new XtraRe6()));
            }
        }

        [Fact]
        public void PierwszyZapisanyWariantWzoruJestJegoDomyslnym()
        {
            using (var sesja = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                var serwis = new KonfiguracjeSerwis(sesja);
                var wariant = serwis.StworzKonfiguracjeDlaType(typeof(XtraRe3));
                wariant.Konfiguracja = "<XtraReportsLayoutSerializer />";
                Assert.True(serwis.ZapiszKonfiguracjeDlaTypu(wariant, typeof(XtraRe3)));
                sesja.CommitChanges();
            }

            using (var karta = new XtraRe3())
                Assert.True(ReportsConfiguration.LoadConfiguration(karta));
        }

        [Fact]
        public void WzorBezWlasnegoDomyslnegoWariantuNieBierzeWariantuInnegoWzoru()
        {
            using (var sesja = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                var serwis = new KonfiguracjeSerwis(sesja);
                var wariant = serwis.StworzKonfiguracjeDlaType(typeof(XtraRe23));
                wariant.WariantKonfigu = "Biuro";
                wariant.DomyslnyKonfig = true;
                wariant.Konfiguracja = "<XtraReportsLayoutSerializer />";
                Assert.True(serwis.ZapiszKonfiguracjeDlaTypu(wariant, typeof(XtraRe23)));
                sesja.CommitChanges();
            }

            using (var karta23 = new XtraRe23())
            using (var karta2 = new XtraRe2())
            {
                Assert.True(ReportsConfiguration.LoadConfiguration(karta23));
                // template 2 has no default variant of its own, and template 23's is not its
                Assert.False(ReportsConfiguration.LoadConfiguration(karta2));
            }
        }

        [Fact]
        public void DomyslnyWariantWzoruZostajeGdyInnyWzorZapisujeSwoj()
        {
            using (var sesja = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                var serwis = new KonfiguracjeSerwis(sesja);
                foreach (var typ in new[] { typeof(XtraRe12), typeof(XtraRe1) })
                {
                    var wariant = serwis.StworzKonfiguracjeDlaType(typ);
                    wariant.DomyslnyKonfig = true;
                    wariant.Konfiguracja = "<XtraReportsLayoutSerializer />";
                    Assert.True(serwis.ZapiszKonfiguracjeDlaTypu(wariant, typ));
                    sesja.CommitChanges();
                }
            }

            // saving template 1's default leaves template 12's in place
            using (var karta12 = new XtraRe12())
                Assert.True(ReportsConfiguration.LoadConfiguration(karta12));
        }
    }
}
