using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Progs.Kontrola;
using Alrizo.Baza.Tabele;
using Alrizo.Tests.AddOns;
using DevExpress.XtraBars;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Xunit;

namespace Alrizo.Tests.Kontrola
{
    /// <summary>
    /// The repair of duplicated goods (A43) on the SQL Server stand-in (127.0.0.1, port ALRIZO_SQL_PORT or 1433), a fresh
    /// database which Db and XPO point at as Db.Init does from the connection string.
    /// </summary>
    [Collection("OknaProgramu")]
    public class NaprawianieDubliTests : IDisposable
    {
        readonly string baza = Alrizo.Tests.SqlServer.SerwerSql.NowaBaza("Duble");
        IDataLayer poprzedniaWarstwa;
        string[] poprzednie;

        public NaprawianieDubliTests()
        {
            // the audit row takes the logged-in operator
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
            poprzedniaWarstwa = XpoDefault.DataLayer;
            poprzednie = new[] { Db.SqlBaza, Db.AppSqlConnStr, Db.SqlConnStr };
            var polaczenie = new SqlConnectionStringBuilder(Alrizo.Tests.SqlServer.SerwerSql.Polaczenie(baza));
            ustawDb(baza, polaczenie.ConnectionString, new SqlConnectionStringBuilder(polaczenie.ConnectionString) { InitialCatalog = "" }.ConnectionString);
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
        public void DwaWierszeTowaruOTymSamymKodzieSaScalaneJakRobiToSerwis()
        {
            MagazynTestowy.ZMagazynem(() =>
            {
                int produkt, material, skladnik;
                using (var uow = FabrykaSesjiXpo.GetNewUnitOfWork())
                {
                    // warehouse item 42 stands twice: a product with its active variant, and a bare material
                    var p = new XpoTowary(uow) { TowId = 42, TypSkladnika = "P" };
                    var m = new XpoTowary(uow) { TowId = 42 };
                    // another product's structure holds the material copy
                    var inny = new XpoTowary(uow) { TowId = 43, TypSkladnika = "P" };
                    var s = new XpoSkladniki(uow) { Skladnik = m, ParentWariant = inny.DomyslnyWariant, Ilosc = 2 };
                    uow.CommitChanges();
                    produkt = p.Oid;
                    material = m.Oid;
                    skladnik = s.Oid;
                }
                using (var uow = FabrykaSesjiXpo.GetNewUnitOfWork())
                {
                    new XpoTowView(uow) { TowId = 42, Kod = "SRUBA-8", Nazwa = "Śruba 8", Towar = uow.GetObjectByKey<XpoTowary>(produkt) };
                    uow.CommitChanges();
                }

                using (var okno = new MainForm())
                {
                    okno.Show();
                    ListaZlecen.EkranZMenu.Otworz<NaprawianieDubliWidok>(okno, typeof(NaprawianieDubliWidok).FullName, widok =>
                    {
                    var duble = (System.Collections.Generic.List<DubleTowaru>)((DevExpress.XtraGrid.GridControl)widok.Controls.Find("gridControlDubleTowarow", true).Single()).DataSource;
                    var dubel = Assert.Single(duble);
                    Assert.Equal("SRUBA-8", dubel.Symbol);
                    Assert.Equal(produkt, dubel.WybranyTowarAlrizo.OidTowaruAlrizo);
                    var komenda = Assert.Single(dubel.Komendy);
                    Assert.Equal("UPDATE xpoSkladniki SET Skladnik = " + produkt + " WHERE OID = " + skladnik + " AND Skladnik = " + material + ";", komenda.KomendaTekst);

                    ((Button)widok.Controls.Find("simpleButtonRealizuj", true).Single()).PerformClick();
                    Assert.True(widok.IsDisposed || !widok.Visible);
                    });
                    okno.Close();
                }

                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    Assert.Equal(produkt, sesja.Query<XpoTowary>().Single(t => t.TowId == 42).Oid);
                    Assert.Equal(produkt, sesja.GetObjectByKey<XpoSkladniki>(skladnik).Skladnik.Oid);
                    Assert.Contains("SRUBA-8", new XPCollection<AudytNaprawianiaDubli>(sesja).Single().Dane);
                }
            });
        }
    }
}
