using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.DbMagazyn;
using Alrizo.Tests.Companies;
using Alrizo.Tests.SqlServer;
using Alrizo.Types;
using InsERT;
using Xunit;

namespace Alrizo.Tests.Navireo
{
    using Magazyn = Alrizo.Types.Magazyn;
    using MagazynLoader = Alrizo.Navireo.DbMagazyn.MagazynLoader;

    /// <summary>
    /// The Navireo connector (035: NavireoMagazyn and its MagazynLoader) on the stand-in of the InsERT
    /// Navireo automation (stubs/InsERT).
    /// </summary>
    public class NavireoTests
    {
        /// <summary>
        /// A Navireo company database on the SQL Server stand-in (its structure script), with operator "Kowalski Jan"
        /// (id 1, password "tajne") and warehouses 1 and 2.
        /// </summary>
        private static BazaGT NowaBaza(out string nazwa)
        {
            nazwa = FirmaSql.Utworz("Navireo", false);
            var dane = FirmaSql.Dane(nazwa);
            dane.PodmiotNazwa = "Firma testowa";
            dane.DodajOperatora("JKOW", "Jan", "Kowalski", "tajne");
            dane.DodajMagazyn("MAG", "Główny");
            dane.DodajMagazyn("PRD", "Produkcja");
            return dane;
        }

        /// <summary>A Navireo session of the operator with id 1.</summary>
        private static InsERT.Navireo Sesja(string nazwa)
        {
            var nav = new InsERT.Navireo();
            nav.Zaloguj(SerwerSql.Serwer, AutentykacjaEnum.autSQL, "alrizo", "alrizo", nazwa, "", "", AutentykacjaEnum.autSQL, "1", "tajne");
            return nav;
        }

        /// <summary>The connector on a session and a program database, with the document categories it has loaded.</summary>
        private static NavireoMagazyn Polacz(string nazwa)
        {
            var magazyn = new NavireoMagazyn { nav = Sesja(nazwa), SqlBaza = nazwa, AppConnStr = SerwerSql.Polaczenie(FirmaSql.BazaProgramu("AlrizoNav")) };
            magazyn.DsMagazyn.Kategorie.AddKategorieRow(3, "Produkcja", "");
            return magazyn;
        }

        [Fact]
        public void LoaderCreatesTheNavireoWarehouseOnTheOpenSession()
        {
            var dane = NowaBaza(out string nazwa);
            int sruba = (int)dane.DodajTowar("SRUBA-M8", "Śruba M8", 0.40m).Identyfikator;
            var loader = new MagazynLoader { nav = Sesja(nazwa) };
            var magazyn = new Magazyn();

            loader.InicjalizujMagazyn(magazyn, nazwa, nazwa, "Kowalski Jan", "Alrizo", "");
            magazyn.KonkretnyMagazyn = loader.UtworzKonkretnyMagazyn(magazyn);

            Assert.Equal(SystemMagazynowy.Navireo, magazyn.MagSysName);
            Assert.Equal("Kowalski Jan", magazyn.MagSysAdmin);
            Assert.IsType<NavireoMagazyn>(magazyn.KonkretnyMagazyn);
            Assert.Equal(sruba, magazyn.GetTowByKod("SRUBA-M8"));
            Assert.Equal(0, magazyn.GetTowByKod("NIE-MA"));
        }

        [Fact]
        public void ConnectorListsTheGoodsAndStocksOfNavireo()
        {
            var dane = NowaBaza(out string nazwa);
            int sruba = (int)dane.DodajTowar("SRUBA-M8", "Śruba M8", 0.40m).Identyfikator;
            dane.DodajTowar("MONTAZ", "Montaż", 50m, TowarRodzajEnum.gtaTowarRodzajUsluga);
            dane.UstawStan(1, sruba, 120m);
            dane.UstawStan(2, sruba, 30m);
            var magazyn = new Magazyn { KonkretnyMagazyn = Polacz(nazwa) };

            magazyn.KonkretnyMagazyn.UpdateTowary(false);
            magazyn.GetStan(1, sruba, out decimal stan, out decimal rezerwacja);
            var stany = magazyn.PobierzStanyMagazynoweDlaTowarow(new[] { 1, 2 }, new[] { sruba });

            var towar = magazyn.KonkretnyMagazyn.DsMagazyn.Towary.Single();
            Assert.Equal("SRUBA-M8", towar.Kod);
            Assert.Equal("szt.", towar.Jednostka);
            Assert.Equal(120m, stan);
            Assert.Equal(0m, rezerwacja);
            Assert.Equal(new[] { 120m, 30m }, stany.OrderBy(s => s.IdMagazynu).Select(s => s.Stan));
        }

        [Fact]
        public void IssueDocumentAppearsInNavireoWithItsLines()
        {
            var dane = NowaBaza(out string nazwa);
            int blacha = (int)dane.DodajTowar("BLACHA-2", "Blacha 2 mm", 25m).Identyfikator;
            int farba = (int)dane.DodajTowar("FARBA", "Farba szara", 12m).Identyfikator;
            dane.UstawStan(1, blacha, 10m);
            dane.UstawStan(1, farba, 5m);
            var magazyn = new Magazyn { KonkretnyMagazyn = Polacz(nazwa) };

            var pozycje = new[]
            {
                new ZawDok { TowId = blacha, Kod = "BLACHA-2", Jm = "szt.", Opis = "", Ilosc = 4m },
                new ZawDok { TowId = farba, Kod = "FARBA", Jm = "szt.", Opis = "", Ilosc = 1.5m }
            };
            magazyn.PutDok("RW", "Produkcja", new List<int>(), 1, ref pozycje, "Zlecenie 7/2026", out int idDok, out string nrDok,
                out decimal wartosc, out decimal koszt, "", 0, true, null, false, false, null);

            var dokument = dane.Dokumenty.Last();
            Assert.Equal(idDok, (int)dokument.Identyfikator);
            Assert.StartsWith("RW ", nrDok);
            Assert.Equal("Zlecenie 7/2026", (string)dokument.Uwagi);
            Assert.Equal(3, (int)dokument.KategoriaId);
            Assert.True(magazyn.GetDokZaw(idDok, null, out ZawDok[] linie));
            Assert.Equal(new[] { blacha, farba }, linie.Select(l => l.TowId));
            Assert.Equal(new[] { 4m, 1.5m }, linie.Select(l => l.Ilosc));
            Assert.Equal(118m, wartosc);
            magazyn.GetStan(1, blacha, out decimal stanBlachy, out _);
            Assert.Equal(6m, stanBlachy);
        }

        [Fact]
        public void IssueAgainstAReservationTakesTheIssuedQuantityOffIt()
        {
            var dane = NowaBaza(out string nazwa);
            int blacha = (int)dane.DodajTowar("BLACHA-2", "Blacha 2 mm", 25m).Identyfikator;
            dane.DodajKontrahenta("KLIENT", "Klient testowy");
            dane.UstawStan(1, blacha, 20m);
            var magazyn = new Magazyn { KonkretnyMagazyn = Polacz(nazwa) };
            int idZk = 0;
            string nrZk = "";
            var zamowienie = new[] { new ZawDok { TowId = blacha, Ilosc = 10m, Opis = "" } };
            magazyn.KonkretnyMagazyn.SetZam("ZK", ref idZk, ref nrZk, "KLIENT", 1, ref zamowienie, "", out _, false, true, null, false);

            var wydanie = new[] { new ZawDok { TowId = blacha, Kod = "BLACHA-2", Jm = "szt.", Opis = "", Ilosc = 4m } };
            magazyn.PutDok("WZ", "", new List<int> { idZk }, 1, ref wydanie, "", out int idWz, out _, out _, out _, "KLIENT", 0, true, null);

            Assert.True(magazyn.GetDokZaw(idZk, null, out ZawDok[] reszta));
            Assert.Equal(6m, reszta.Single().Ilosc);
            magazyn.GetStan(1, blacha, out decimal stan, out decimal rezerwacja);
            Assert.Equal(16m, stan);
            Assert.Equal(6m, rezerwacja);
        }

        [Fact]
        public void IssueAgainstTwoReservationsTakesTheIssuedQuantityOffOnce()
        {
            var dane = NowaBaza(out string nazwa);
            int blacha = (int)dane.DodajTowar("BLACHA-2", "Blacha 2 mm", 25m).Identyfikator;
            dane.DodajKontrahenta("KLIENT", "Klient testowy");
            dane.UstawStan(1, blacha, 30m);
            var magazyn = new Magazyn { KonkretnyMagazyn = Polacz(nazwa) };
            var rezerwacje = new List<int>();
            for (int i = 0; i < 2; i++)
            {
                int idZk = 0;
                string nrZk = "";
                var zamowienie = new[] { new ZawDok { TowId = blacha, Ilosc = 10m, Opis = "" } };
                magazyn.KonkretnyMagazyn.SetZam("ZK", ref idZk, ref nrZk, "KLIENT", 1, ref zamowienie, "", out _, false, true, null, false);
                rezerwacje.Add(idZk);
            }

            var wydanie = new[] { new ZawDok { TowId = blacha, Kod = "BLACHA-2", Jm = "szt.", Opis = "", Ilosc = 4m } };
            magazyn.PutDok("WZ", "", rezerwacje, 1, ref wydanie, "", out _, out _, out _, out _, "KLIENT", 0, true, null);

            magazyn.GetStan(1, blacha, out decimal stan, out decimal rezerwacja);
            Assert.Equal(26m, stan);
            Assert.Equal(16m, rezerwacja);
        }

        [Fact]
        public void SilentLoginWithoutTheDatabaseServerFailsWithItsError()
        {
            var loader = new MagazynLoader();

            // On a thread of its own: a pool thread may carry an ambient transaction that another test left behind.
            Exception blad = null;
            var watek = new System.Threading.Thread(() =>
            {
                try
                {
                    loader.ZalogujDoMagazynu(new Magazyn(), "NavireoBezSerwera", "Alrizo",
                        "Data Source=localhost;Initial Catalog=Alrizo;Integrated Security=True;Connect Timeout=2", "Kowalski Jan", "tajne", "", "", true, "localhost");
                }
                catch (Exception e) { blad = e; }
            });
            watek.Start();
            watek.Join();
            Assert.IsType<System.Data.SqlClient.SqlException>(blad);

            Assert.Equal("", loader.nav.PodmiotNazwa);
        }
    }
}
