using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alrizo.DbMagazyn;
using Alrizo.Types;
using Alrizo.Tests.SqlServer;
using Xunit;

namespace Alrizo.Tests.Connectors
{
    using Magazyn = Alrizo.Types.Magazyn;

    /// <summary>
    /// The nexo PRO connector (051) on the stand-in of the nexo SDK (stubs/InsERT), which keeps the company's data in
    /// its database on the SQL Server stand-in.
    /// </summary>
    public class NexoProTests
    {
        /// <summary>
        /// Logs in as the program does (Db.Login: the loader of the plug-in configuration, then UtworzKonkretnyMagazyn)
        /// to a new nexo company database made by the README's script, from a folder holding the nexo libraries'
        /// configuration (magazynBiblioteki, as the libraries' loader leaves it).
        /// </summary>
        private static Magazyn Zaloguj(string baza)
        {
            string katalog = Path.Combine(Path.GetTempPath(), "alrizo-nexo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(katalog, Alrizo.Nexo.Magazyn.MagazynLoader._katalogDlaBibliotekNexo));
            File.WriteAllText(Path.Combine(katalog, Alrizo.Nexo.Magazyn.MagazynLoader._katalogDlaBibliotekNexo,
                Alrizo.Nexo.Magazyn.Logika.LadowanieBibliotekSerwis.NazwaPlikuKonfiguracji), "<configuration />");
            string poprzedni = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(katalog);
            try
            {
                var loader = new Alrizo.Nexo.Magazyn.MagazynLoader();
                var magazyn = new Magazyn();
                Assert.True(loader.ZalogujDoMagazynu(magazyn, baza, "Alrizo", SerwerSql.Polaczenie("Alrizo"), "Szef", "", "alrizo", "alrizo", false, SerwerSql.Serwer));
                magazyn.KonkretnyMagazyn = loader.UtworzKonkretnyMagazyn(magazyn);
                return magazyn;
            }
            finally
            {
                Directory.SetCurrentDirectory(poprzedni);
            }
        }

        private static string NowaFirma()
        {
            string baza = SerwerSql.NowaBaza("FirmaNexoPro");
            Alrizo.Tests.Companies.FirmaSql.Wykonaj(baza, "firma-nexo.sql");
            return baza;
        }

        /// <summary>The connector logs in to its company database and reads its goods (SDK) and stocks (its SQL).</summary>
        [Fact]
        public void LoaderLogsInAndReadsGoodsAndStocksOfTheCompanyDatabase()
        {
            var magazyn = Zaloguj(NowaFirma());

            ((NexoMagazyn)magazyn.KonkretnyMagazyn).FillTowary();
            // what the program reads after login (Db.InitData), and the contractors
            magazyn.FillMagazyny();
            magazyn.FillKategorie();
            magazyn.FillPracownicy();
            magazyn.KonkretnyMagazyn.FillKontrahenci();
            var towary = magazyn.KonkretnyMagazyn.DsMagazyn.Towary;
            int blacha = towary.Single(t => t.Kod == "BLACHA-2").ID;
            var stany = magazyn.PobierzStanyMagazynoweDlaTowarow(new[] { 1, 2 }, new[] { blacha });

            Assert.Equal("Szef", magazyn.Operator);
            Assert.Equal(SystemMagazynowy.Nexo, magazyn.MagSysName);
            Assert.Equal(new[] { "BLACHA-2", "SRUBA-M8", "SZAFKA" }, towary.Select(t => t.Kod).OrderBy(k => k));
            Assert.Equal("kg", towary.Single(t => t.ID == blacha).Jednostka);
            Assert.Equal(new[] { "MAG", "PRD" }, magazyn.KonkretnyMagazyn.DsMagazyn.Magazyny.Select(m => m.Symbol.Trim()));
            Assert.Equal(new[] { 200m, 30m }, stany.OrderBy(s => s.IdMagazynu).Select(s => s.Stan));
            Assert.Equal("Jan Kowalski", magazyn.KonkretnyMagazyn.DsMagazyn.Pracownicy.Single().ImieNazwisko);
            Assert.Equal(new[] { "Firma Produkcyjna Sp. z o.o.", "Huta Stali S.A.", "Odbiorca S.A." }, magazyn.KonkretnyMagazyn.DsMagazyn.Kontrahenci.Select(k => k.Nazwa).OrderBy(n => n));
        }

        /// <summary>An issue written through the SDK is in the company database: the connector's SQL reads its lines and the stock it took.</summary>
        [Fact]
        public void IssueDocumentIsInTheCompanyDatabaseWithItsLinesAndStock()
        {
            string baza = NowaFirma();
            var magazyn = Zaloguj(baza);
            int blacha = Convert.ToInt32(SerwerSql.Wykonaj(baza, "SELECT Id FROM [ModelDanychContainer].[Asortymenty] WHERE Symbol = 'BLACHA-2'"));
            int mag = Convert.ToInt32(SerwerSql.Wykonaj(baza, "SELECT Id FROM [ModelDanychContainer].[Magazyny] WHERE Symbol = 'MAG'"));

            var pozycje = new[] { new ZawDok { TowId = blacha, Kod = "BLACHA-2", Jm = "kg", Opis = "", Ilosc = 3m } };
            magazyn.PutDok("RW", "", new List<int>(), mag, ref pozycje, "Zlecenie 9/2026", out int idDok, out string nrDok,
                out decimal wartosc, out decimal koszt, "", 0, true, null, false, false, null);

            Assert.Equal(idDok, magazyn.KonkretnyMagazyn.GetDokId(nrDok));
            Assert.Equal(mag, magazyn.KonkretnyMagazyn.GetDokMagId(idDok, nrDok));
            Assert.True(magazyn.KonkretnyMagazyn.GetDokZaw(idDok, nrDok, out ZawDok[] linie));
            var linia = Assert.Single(linie);
            Assert.Equal(blacha, linia.TowId);
            Assert.Equal(3m, linia.Ilosc);
            Assert.Equal(75m, magazyn.KonkretnyMagazyn.GetDokKoszt(idDok, nrDok));
            magazyn.GetStan(mag, blacha, out decimal stan, out _);
            Assert.Equal(197m, stan);
        }

        /// <summary>Writes an internal receipt (PW) of one line, category Produkcja, into the warehouse MAG; gives its id and number.</summary>
        private static int WystawPw(Magazyn magazyn, string baza, string symbol, string jm, decimal cena, out string nrDok)
        {
            int towar = Convert.ToInt32(SerwerSql.Wykonaj(baza, "SELECT Id FROM [ModelDanychContainer].[Asortymenty] WHERE Symbol = @baza", symbol));
            int mag = Convert.ToInt32(SerwerSql.Wykonaj(baza, "SELECT Id FROM [ModelDanychContainer].[Magazyny] WHERE Symbol = 'MAG'"));
            var pozycje = new[] { new ZawDok { TowId = towar, Kod = symbol, Jm = jm, Opis = "", Ilosc = 1m, Cena = cena } };
            magazyn.PutDok("PW", "Produkcja", new List<int>(), mag, ref pozycje, "Zlecenie 9/2026", out int idDok, out nrDok,
                out _, out _, "", 0, true, null, false, false, null);
            return idDok;
        }

        /// <summary>A service line of an internal receipt keeps the net price it is given.</summary>
        [Fact]
        public void ServiceLineOfAnInternalReceiptKeepsItsPrice()
        {
            string baza = NowaFirma();
            SerwerSql.Wykonaj(baza, "UPDATE [ModelDanychContainer].[Asortymenty] SET Rodzaj_Id = 1 WHERE Symbol = 'SZAFKA'");
            var magazyn = Zaloguj(baza);

            int idDok = WystawPw(magazyn, baza, "SZAFKA", "szt.", 100m, out string nrDok);

            Assert.True(magazyn.KonkretnyMagazyn.GetDokZaw(idDok, nrDok, out ZawDok[] linie));
            Assert.Equal(100m, Assert.Single(linie).Cena);
        }

        /// <summary>Without date bounds, the documents of a kind are read whatever their date.</summary>
        [Fact]
        public void DocumentsAreReadWithoutDateBounds()
        {
            string baza = NowaFirma();
            var magazyn = Zaloguj(baza);
            WystawPw(magazyn, baza, "BLACHA-2", "kg", 25m, out string nrDok);

            var dokumenty = magazyn.KonkretnyMagazyn.PobierzDokumenty(TypDokumentu.PrzychodWewnetrzny, null, null,
                new Alrizo.Types.Modele.Dokumenty.DodatkoweFiltryDokumentow());

            Assert.Contains(nrDok, dokumenty.Select(d => d.Numer));
        }

        [Fact]
        public void SilentLoginWithoutNexoLibrariesGivesTheConnectorsError()
        {
            // No nexo libraries (magazynBiblioteki with its configuration file) beside the tests.
            string katalog = Directory.GetCurrentDirectory();
            var loader = new Alrizo.Nexo.Magazyn.MagazynLoader();

            var blad = Assert.Throws<Exception>(() => loader.ZalogujDoMagazynu(new Magazyn(), "NexoBaza", "Alrizo",
                "Data Source=localhost;Initial Catalog=Alrizo;Integrated Security=True", "Szef", "tajne", "", "", true, "localhost"));

            Assert.Equal("Brakuje bibliotek nexo", blad.Message);
            Assert.Equal(katalog, Directory.GetCurrentDirectory());
        }
    }
}
