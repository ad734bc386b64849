using System;
using System.Data.SqlClient;
using System.Linq;
using Alrizo.Baza.Core;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Zdarzenia;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Xunit;

namespace Alrizo.Tests.XpoSql
{
    /// <summary>
    /// XPO's data layer on a SQL Server connection string (as Db.Init makes it) keeps the objects in that database:
    /// the SQL Server stand-in on 127.0.0.1, port ALRIZO_SQL_PORT (1433 unless set), a fresh database per test.
    /// </summary>
    [Collection("OknaProgramu")]
    public class BazaXpoNaSqlServerTests : IDisposable
    {
        readonly string serwer = "127.0.0.1," + (Environment.GetEnvironmentVariable("ALRIZO_SQL_PORT") ?? "1433");
        readonly string baza = "XpoSql" + Guid.NewGuid().ToString("N").Substring(0, 12);
        readonly IDataLayer poprzedniaWarstwa = XpoDefault.DataLayer;

        // the program's default session stays on the layer it had
        public BazaXpoNaSqlServerTests() { Assert.NotNull(Session.DefaultSession.DataLayer); }

        public void Dispose() { XpoDefault.DataLayer = poprzedniaWarstwa; }

        /// <summary>A start of the program: a new data layer on the database, as Db.Init sets it.</summary>
        void uruchomProgram()
        {
            XpoDefault.DataLayer = XpoDefault.GetDataLayer(MSSqlConnectionProvider.GetConnectionString(serwer, "sa", "haslo", baza), AutoCreateOption.DatabaseAndSchema);
        }

        object zapytanieProgramu(string sql, int oid)
        {
            using (var polaczenie = new SqlConnection("Data Source=" + serwer + ";Initial Catalog=" + baza + ";User ID=sa;Password=haslo"))
            using (var polecenie = new SqlCommand(sql, polaczenie))
            {
                polecenie.Parameters.AddWithValue("@oid", oid);
                polaczenie.Open();
                return polecenie.ExecuteScalar();
            }
        }

        [Fact]
        public void OperacjaZapisanaWJednymUruchomieniuJestWNastepnymIWidziJaSqlProgramu()
        {
            uruchomProgram();
            int oid;
            using (var uow = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                var typ = new XpoTypyOperacji(uow) { Nazwa = "Gięcie" };
                var operacja = OperacjeSerwis.UtworzNowaOperacje(uow);
                operacja.Symbol = "GIE";
                operacja.Nazwa = "Gięcie blach";
                operacja.TypOperacji = typ;
                uow.CommitChanges();
                oid = operacja.Oid;
            }

            uruchomProgram();
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var operacja = sesja.Query<XpoOperacje>().Single(o => o.Symbol == "GIE");
                Assert.Equal(oid, operacja.Oid);
                Assert.Equal("Gięcie blach", operacja.Nazwa);
                Assert.Equal("Gięcie", operacja.TypOperacji.Nazwa);
            }
            // the program's own SQL reads the same row, the reference stored as the type's key
            Assert.Equal("Gięcie", zapytanieProgramu(
                "SELECT tp.Nazwa FROM xpoOperacje os LEFT JOIN XpoTypyOperacji tp ON tp.OID = os.TypOperacji WHERE os.OID = @oid AND IsNull(os.GCRecord,0)=0", oid));
        }

        [Fact]
        public void ZdarzenieBezDatyZapisujeSieWTabeliKlasyIBazowejIWracaJakoTaKlasa()
        {
            uruchomProgram();
            int oid;
            using (var uow = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                // as DokumentySerwis records a failed deferred document: no date set
                var zdarzenie = new ZdarzenieOdlozonyDokument(uow);
                zdarzenie.TypZdarzenia = Zdarzenie.TypZdarzeniaEnum.Blad;
                zdarzenie.Opis = "Brak składników";
                zdarzenie.Save();
                uow.CommitChanges();
                oid = zdarzenie.Oid;
            }

            uruchomProgram();
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var zdarzenie = Assert.IsType<ZdarzenieOdlozonyDokument>(new XPCollection<Zdarzenie>(sesja).Single());
                Assert.Equal("Brak składników", zdarzenie.Opis);
                Assert.Equal(Zdarzenie.TypZdarzeniaEnum.Blad, zdarzenie.TypZdarzenia);
            }
            Assert.Equal("Brak składników", zapytanieProgramu(
                "SELECT z.Opis FROM Zdarzenia z JOIN ZdarzenieOdlozoneDokumenty d ON d.OID = z.OID WHERE z.OID = @oid AND z.Data IS NULL", oid));
        }

        [Fact]
        public void UsunietaOperacjaZostajeWTabeliZGCRecordINieWracaWNastepnymUruchomieniu()
        {
            uruchomProgram();
            int oid;
            using (var uow = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                var operacja = OperacjeSerwis.UtworzNowaOperacje(uow);
                operacja.Symbol = "SPA";
                uow.CommitChanges();
                oid = operacja.Oid;
                operacja.Delete();
                uow.CommitChanges();
            }

            uruchomProgram();
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                Assert.Null(sesja.GetObjectByKey<XpoOperacje>(oid));
                Assert.Empty(new XPCollection<XpoOperacje>(sesja));
            }
            Assert.NotNull(zapytanieProgramu("SELECT GCRecord FROM xpoOperacje WHERE OID = @oid", oid));
        }

        [Fact]
        public void PomiarKontrolnyZUlamkiemWracaWNastepnymUruchomieniuBezZaokraglenia()
        {
            uruchomProgram();
            int oid;
            using (var uow = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                var pomiar = new Alrizo.Baza.Tabele.Operacje.PomiarKontrolnyOperacji(uow) { WymiarA = 12.35m, WymiarG = 0.5m };
                uow.CommitChanges();
                oid = pomiar.Oid;
            }

            uruchomProgram();
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var pomiar = sesja.GetObjectByKey<Alrizo.Baza.Tabele.Operacje.PomiarKontrolnyOperacji>(oid);
                Assert.Equal(12.35m, pomiar.WymiarA);
                Assert.Equal(0.5m, pomiar.WymiarG);
            }
        }
    }
}
