using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Alrizo.Baza;
using Alrizo.Baza.Tabele;
using Alrizo.DbMagazyn;
using Alrizo.Tests.Companies;
using Alrizo.Tests.SqlServer;
using Alrizo.Tests.Tools;
using AppTools;
using DevExpress.Xpo;
using Xunit;

namespace Alrizo.Tests.Import
{
    using Magazyn = Alrizo.Types.Magazyn;
    using MainForm = Alrizo.ImpStruFromXLS.MainForm;

    /// <summary>
    /// The departments that 007's import creates: the order list shows a column per department number, so each new
    /// department takes a number of its own (all were saved as 1, and the list showed one column for them all).
    /// </summary>
    public class WydzialyImportuTests : IDisposable
    {
        readonly Magazyn poprzedniMagazyn = Db.Mag;
        readonly IDataLayer poprzedniaWarstwa = XpoDefault.DataLayer;
        readonly Session poprzedniaSesjaXpo = XpoDefault.Session;

        public void Dispose()
        {
            typeof(Db).GetProperty("Mag").SetValue(null, poprzedniMagazyn);
            XpoDefault.DataLayer = poprzedniaWarstwa;
            XpoDefault.Session = poprzedniaSesjaXpo;
        }

        [Fact]
        public void ImportNadajeNowymWydzialomWolneNumery()
        {
            string firma = FirmaSql.Utworz("FirmaImpWyd", true);
            string bazaProgramu = SerwerSql.NowaBaza("AlrizoImpWyd");
            XpoDefault.DataLayer = XpoDefault.GetDataLayer(DevExpress.Xpo.DB.MSSqlConnectionProvider.GetConnectionString(SerwerSql.Serwer, "alrizo", "alrizo", bazaProgramu) + ";Enlist=false",
                DevExpress.Xpo.DB.AutoCreateOption.DatabaseAndSchema);
            XpoDefault.Session = null;
            Assert.Empty(Session.DefaultSession.Query<XpoTowView>().ToList());
            var loader = new SubiektMagazynLoader();
            var magazyn = new Magazyn();
            Assert.True(loader.ZalogujDoMagazynu(magazyn, firma, bazaProgramu, SerwerSql.Polaczenie(bazaProgramu), "Szef", "", "alrizo", "alrizo", false, SerwerSql.Serwer));
            magazyn.KonkretnyMagazyn = loader.UtworzKonkretnyMagazyn(magazyn);
            typeof(Db).GetProperty("Mag").SetValue(null, magazyn);
            Db.CheckTow();

            var form = new MainForm();
            typeof(MainForm).GetField("impFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, ImpStruFromXlsTests.Skoroszyt());
            typeof(MainForm).GetField("log", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new AppLog(Path.Combine(Path.GetTempPath(), "IMPSTRUXLS"), true));
            typeof(MainForm).GetField("logErr", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new AppLog(Path.Combine(Path.GetTempPath(), "IMPSTRUXLSERR"), true));
            CultureInfo kultura = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Assert.True(form.Wykonaj(false));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = kultura;
                MyMsgBox.Wait();
                form.Dispose();
            }

            using (var sesja = new Session(XpoDefault.DataLayer))
            {
                var numery = sesja.Query<XpoWydzialy>().ToList().Select(w => w.Numer).ToList();
                Assert.Equal(2, numery.Count);
                Assert.Equal(numery.Count, numery.Distinct().Count());
            }
        }
    }
}
