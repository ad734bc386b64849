using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Xunit;

namespace Alrizo.Tests.OrderView
{
    /// <summary>
    /// The order list's view xpoZleceniaView (A3) on the SQL Server stand-in (127.0.0.1, port ALRIZO_SQL_PORT or 1433),
    /// a fresh database per test, which Db points at as Db.Init does from the connection string.
    /// </summary>
    [Collection("OknaProgramu")]
    public class WidokZlecenTests : IDisposable
    {
        readonly string baza = Alrizo.Tests.SqlServer.SerwerSql.NowaBaza("Widok");
        IDataLayer poprzedniaWarstwa;
        string[] poprzednie;

        public WidokZlecenTests()
        {
            // an operator stands logged in (as Db.Login leaves it): saving stamps the order with the operator
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            poprzedniaWarstwa = XpoDefault.DataLayer;
            poprzednie = new[] { Db.SqlBaza, Db.AppSqlConnStr, Db.SqlConnStr };
            var polaczenie = new SqlConnectionStringBuilder(Alrizo.Tests.SqlServer.SerwerSql.Polaczenie(baza));
            ustawDb(baza, polaczenie.ConnectionString, new SqlConnectionStringBuilder(polaczenie.ConnectionString) { InitialCatalog = "" }.ConnectionString);
            // Enlist=false as in SerwerSql: no ambient transaction that another test leaves on the thread holds XPO's rows
            XpoDefault.DataLayer = XpoDefault.GetDataLayer(MSSqlConnectionProvider.GetConnectionString(polaczenie.DataSource, polaczenie.UserID, polaczenie.Password, baza) + ";Enlist=false", AutoCreateOption.DatabaseAndSchema);
        }

        public void Dispose()
        {
            XpoDefault.DataLayer = poprzedniaWarstwa;
            ustawDb(poprzednie[0], poprzednie[1], poprzednie[2]);
        }

        static void ustawDb(string sqlBaza, string appSqlConnStr, string sqlConnStr)
        {
            typeof(Db).GetProperty("SqlBaza").SetValue(null, sqlBaza);
            typeof(Db).GetProperty("AppSqlConnStr").SetValue(null, appSqlConnStr);
            typeof(Db).GetProperty("SqlConnStr").SetValue(null, sqlConnStr);
            typeof(Db).GetField("appSqlConn", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
        }

        [Fact]
        public void ZlecenieZapisanePrzezXpoJestWWidokuListyZlecenZNumeremStatusemIWydzialem()
        {
            int oid;
            using (var uow = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                var wydzial = new XpoWydzialy(uow) { Numer = 3, Symbol = "CIE", Nazwa = "Cięcie" };
                var zlecenie = new XpoZlecenia(uow) { TypZlecenia = "ZP", Rok = 2026, Nr = 7, Ilosc = 4, IloscPlan = 4, Status = "Z", Opis = "Regał" };
                var glowne = new XpoZleceniaProdukcyjne(uow) { Zlecenie = zlecenie, ZlecenieGlowne = true, Numer = 1, Ilosc = 4, Wydzial = wydzial, StanZlecenia = "Z" };
                zlecenie.ZlecProd.Add(glowne);
                uow.CommitChanges();
                oid = zlecenie.Oid;
                // the tables that the view joins, as the program's schema holds them
                foreach (var typ in new[] { typeof(XpoTowary), typeof(XpoTowView), typeof(XpoProdukty), typeof(XpoGrupaCen), typeof(XpoZleceniaKl), typeof(XpoKlMm),
                                            typeof(XpoZleceniaWysylkaPoz), typeof(Pracownik), typeof(XpoZleceniaMaszyny), typeof(XpoMaszyny) })
                    Assert.Empty(new XPCollection(uow, typ).Cast<object>());
            }

            ZleceniaLogika.UtworzWidokZlecenia();
            var wiersz = ZleceniaLogika.Instancja.zwrocWidokNaZlecenia(null).Rows.Find(oid);
            Assert.Equal("ZP/26/0007", wiersz["Numer"]);
            Assert.Equal("Z", wiersz["Status"]);
            Assert.Equal("01", ((string)wiersz["Wydzial3"]).Substring(1, 2));

            // the grid's model: the view's columns as an XPO class keyed by OID
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var klasa = ZleceniaLogika.zwrocModelWidokZlecen(sesja);
                Assert.Equal("OID", klasa.KeyProperty.Name);
                Assert.NotNull(klasa.FindMember("Numer"));
                Assert.NotNull(klasa.FindMember("Symbol_przydzielonej_maszyny"));
                Assert.Equal(typeof(string), klasa.FindMember("Numer").MemberType);

                // the grid's source reads the rows as objects of that class
                var zrodlo = new XPInstantFeedbackSource(klasa);
                zrodlo.ResolveSession += (s, e) => e.Session = sesja;
                var obiekt = ((IListSource)zrodlo).GetList().Cast<object>().Single(o => (int)klasa.KeyProperty.GetValue(o) == oid);
                Assert.Equal("ZP/26/0007", klasa.FindMember("Numer").GetValue(obiekt));
                Assert.Equal("01", ((string)klasa.FindMember("Wydzial3").GetValue(obiekt)).Substring(1, 2));
            }
        }
    }
}
