using System.Collections.Generic;
using System.Linq;
using Alrizo.DbMagazyn;
using Alrizo.Tests.Companies;
using Alrizo.Tests.SqlServer;
using Alrizo.Types;
using InsERT;
using Xunit;

namespace Alrizo.Tests.Connectors
{
    using Magazyn = Alrizo.Types.Magazyn;

    /// <summary>
    /// The Subiekt GT connector (035) on the stand-in of the InsERT GT automation (stubs/InsERT).
    /// </summary>
    public class SubiektGtTests
    {
        /// <summary>A company database on the SQL Server stand-in (its structure script) with operator "Szef" and warehouses 1 and 2.</summary>
        private static BazaGT NowaBaza(out string nazwa)
        {
            nazwa = FirmaSql.Utworz("Subiekt", false);
            var dane = FirmaSql.Dane(nazwa);
            dane.PodmiotNazwa = "Firma testowa";
            dane.DodajOperatora("Szef", "", "Szef", "tajne");
            dane.DodajMagazyn("MAG", "Główny");
            dane.DodajMagazyn("PRD", "Produkcja");
            return dane;
        }

        private static Magazyn Zaloguj(string nazwa)
        {
            var loader = new SubiektMagazynLoader();
            var magazyn = new Magazyn();
            Assert.True(loader.ZalogujDoMagazynu(magazyn, nazwa, "Alrizo", SerwerSql.Polaczenie("Alrizo"), "Szef", "tajne", "alrizo", "alrizo", false, SerwerSql.Serwer));
            magazyn.KonkretnyMagazyn = loader.UtworzKonkretnyMagazyn(magazyn);
            return magazyn;
        }

        [Fact]
        public void StockQueryReturnsWhatSubiektHolds()
        {
            var dane = NowaBaza(out string nazwa);
            int sruba = (int)dane.DodajTowar("SRUBA-M8", "Śruba M8", 0.40m).Identyfikator;
            dane.UstawStan(1, sruba, 120m);
            dane.UstawStan(2, sruba, 30m);
            var magazyn = Zaloguj(nazwa);

            magazyn.GetStan(1, sruba, out decimal stan, out decimal rezerwacja);
            var stany = magazyn.PobierzStanyMagazynoweDlaTowarow(new[] { 1, 2 }, new[] { sruba });

            Assert.Equal(120m, stan);
            Assert.Equal(0m, rezerwacja);
            Assert.Equal(new[] { 120m, 30m }, stany.OrderBy(s => s.IdMagazynu).Select(s => s.Stan));
        }

        [Fact]
        public void IssueDocumentAppearsInSubiektWithItsLines()
        {
            var dane = NowaBaza(out string nazwa);
            int blacha = (int)dane.DodajTowar("BLACHA-2", "Blacha 2 mm", 25m).Identyfikator;
            int farba = (int)dane.DodajTowar("FARBA", "Farba szara", 12m).Identyfikator;
            dane.UstawStan(1, blacha, 10m);
            dane.UstawStan(1, farba, 5m);
            var magazyn = Zaloguj(nazwa);

            var pozycje = new[]
            {
                new ZawDok { TowId = blacha, Kod = "BLACHA-2", Jm = "szt.", Opis = "", Ilosc = 4m },
                new ZawDok { TowId = farba, Kod = "FARBA", Jm = "szt.", Opis = "", Ilosc = 1.5m }
            };
            magazyn.PutDok("RW", "", new List<int>(), 1, ref pozycje, "Zlecenie 7/2026", out int idDok, out string nrDok,
                out decimal wartosc, out decimal koszt, "", 0, true, null, false, false, null);

            var dokument = dane.Dokumenty.Last();
            Assert.Equal(idDok, (int)dokument.Identyfikator);
            Assert.Equal(nrDok, (string)dokument.NumerPelny);
            Assert.StartsWith("RW ", nrDok);
            Assert.Equal("Zlecenie 7/2026", (string)dokument.Uwagi);
            var linie = Enumerable.Range(1, dokument.Pozycje.Liczba).Select(i => (SuPozycja)dokument.Pozycje[i]).ToList();
            Assert.Equal(new[] { blacha, farba }, linie.Select(l => (int)l.TowarId));
            Assert.Equal(new[] { 4m, 1.5m }, linie.Select(l => (decimal)l.IloscJm));
            Assert.Equal(118m, wartosc);
            magazyn.GetStan(1, blacha, out decimal stanBlachy, out _);
            Assert.Equal(6m, stanBlachy);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            NowaBaza(out string nazwa);
            var loader = new SubiektMagazynLoader();

            bool zalogowany = loader.ZalogujDoMagazynu(new Magazyn(), nazwa, "Alrizo", "", "Szef", "zle", "alrizo", "alrizo", false, SerwerSql.Serwer);

            Assert.False(zalogowany);
        }

        [Fact]
        public void UnknownDocumentTypeIsRejectedBeforeAnythingIsWritten()
        {
            var dane = NowaBaza(out string nazwa);
            int towar = (int)dane.DodajTowar("T1", "Towar", 1m).Identyfikator;
            var magazyn = Zaloguj(nazwa);
            var pozycje = new[] { new ZawDok { TowId = towar, Ilosc = 1m, Opis = "" } };

            Assert.Throws<System.ArgumentException>(() => magazyn.PutDok("XX", "", new List<int>(), 1, ref pozycje, "", out _, out _,
                out _, out _, "", 0, true, null, false, false, null));
            Assert.Empty(dane.Dokumenty);
        }

        [Fact]
        public void IssueToAnUnknownContractorLeavesTheReservationAsItWas()
        {
            var dane = NowaBaza(out string nazwa);
            int blacha = (int)dane.DodajTowar("BLACHA-2", "Blacha 2 mm", 25m).Identyfikator;
            dane.DodajKontrahenta("KLIENT", "Klient testowy");
            dane.UstawStan(1, blacha, 20m);
            var magazyn = Zaloguj(nazwa);
            int idZk = 0;
            string nrZk = "";
            var zamowienie = new[] { new ZawDok { TowId = blacha, Ilosc = 10m, Opis = "" } };
            magazyn.KonkretnyMagazyn.SetZam("ZK", ref idZk, ref nrZk, "KLIENT", 1, ref zamowienie, "", out _, false, true, null, false);

            var wydanie = new[] { new ZawDok { TowId = blacha, Kod = "BLACHA-2", Jm = "szt.", Opis = "", Ilosc = 4m } };
            Assert.Throws<System.ArgumentException>(() => magazyn.PutDok("WZ", "", new List<int> { idZk }, 1, ref wydanie, "", out _, out _,
                out _, out _, "NIEZNANY", 0, true, null));

            var rezerwacja = dane.Dokumenty.Single(d => (int)d.Identyfikator == idZk);
            Assert.Equal(10m, (decimal)rezerwacja.Pozycje[1].IloscJm);
        }
    }
}
