using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Alrizo.Baza;
using Alrizo.Baza.Tabele;
using Alrizo.Types;
using Alrizo.ImpStruFromXLS;
using AppTools;
using DevExpress.Xpo;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Alrizo.Tests.Tools
{
    using Magazyn = Alrizo.Types.Magazyn;
    using MainForm = Alrizo.ImpStruFromXLS.MainForm;

    /// <summary>
    /// The import of product structures from a workbook (007): the workbook read through the Excel stand-in, a warehouse
    /// system of the test behind Db.Mag, XPO in memory.
    /// </summary>
    public class ImpStruFromXlsTests : IDisposable
    {
        // the warehouse system of the test stands behind Db.Mag only while the test runs
        readonly Magazyn poprzedniMagazyn = Db.Mag;
        // the import works in the default session: on a database of its own, so that its goods (whose views read the
        // stock from the warehouse system) stay out of the database that an earlier test left as the default one
        // (the XPO replacement's Session.DefaultSession keeps the data layer of its first use)
        readonly IDataLayer poprzedniaWarstwa = XpoDefault.DataLayer;
        readonly Session poprzedniaSesja = XpoDefault.Session;
        readonly IDataLayer poprzedniaWarstwaSesji;

        public ImpStruFromXlsTests()
        {
            XpoDefault.DataLayer = new SimpleDataLayer(new DevExpress.Xpo.DB.InMemoryDataStore(DevExpress.Xpo.DB.AutoCreateOption.DatabaseAndSchema));
            XpoDefault.Session = null;
            poprzedniaWarstwaSesji = Session.DefaultSession.DataLayer;
            Session.DefaultSession.DataLayer = XpoDefault.DataLayer;
            Session.DefaultSession.DropIdentityMap();
        }

        public void Dispose()
        {
            typeof(Db).GetProperty("Mag").SetValue(null, poprzedniMagazyn);
            Session.DefaultSession.DataLayer = poprzedniaWarstwaSesji;
            Session.DefaultSession.DropIdentityMap();
            XpoDefault.DataLayer = poprzedniaWarstwa;
            XpoDefault.Session = poprzedniaSesja;
        }

        /// <summary>
        /// The warehouse system of the test: items by code; every other call answers empty.
        /// </summary>
        private class MagazynTestowy : RealProxy
        {
            public readonly Dictionary<string, int> Towary = new Dictionary<string, int>();
            public readonly DatasetMagazyn Ds = new DatasetMagazyn();

            public MagazynTestowy() : base(typeof(IMagazyn)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var wywolanie = (IMethodCallMessage)msg;
                var metoda = (MethodInfo)wywolanie.MethodBase;
                object wynik = null;
                if (metoda.Name == "GetTowByKod")
                    wynik = Towary.TryGetValue((string)wywolanie.InArgs[0], out int id) ? id : 0;
                else if (metoda.Name == "get_DsMagazyn")
                    wynik = Ds;
                else if (metoda.ReturnType == typeof(string))
                    wynik = "";
                else if (metoda.ReturnType.IsValueType && metoda.ReturnType != typeof(void))
                    wynik = Activator.CreateInstance(metoda.ReturnType);
                return new ReturnMessage(wynik, null, 0, wywolanie.LogicalCallContext, wywolanie);
            }
        }

        /// <summary>
        /// An item of the warehouse system with its record in the view of items and its production record.
        /// </summary>
        private static XpoTowary Towar(MagazynTestowy mag, string kod)
        {
            int id = mag.Towary.Count + 1;
            mag.Towary[kod] = id;
            var towar = new XpoTowary(Session.DefaultSession) { TowId = id };
            towar.Save();
            var widok = new XpoTowView(Session.DefaultSession) { TowId = id, Kod = kod, Nazwa = kod, Towar = towar };
            widok.Save();
            towar.TowarWidok = widok;
            towar.Save();
            return towar;
        }

        private static string Skoroszyt()
        {
            IWorkbook wb = new XSSFWorkbook();
            wb.CreateSheet("opis");
            ISheet sheet = wb.CreateSheet("struktury");
            sheet.CreateRow(0).CreateCell(9).SetCellValue("KLEJ");
            IRow row = sheet.CreateRow(1);
            row.CreateCell(0).SetCellValue("WYROB");
            row.CreateCell(1).SetCellValue("MONTAZ");
            row.CreateCell(2).SetCellValue("POLPROD");
            row.CreateCell(3).SetCellValue(2);
            row.CreateCell(4).SetCellValue("PRASA");
            row.CreateCell(5).SetCellValue("KARTON");
            row.CreateCell(6).SetCellValue(1);
            row.CreateCell(9).SetCellValue(3);
            string plik = Path.Combine(Path.GetTempPath(), "struktury" + System.Guid.NewGuid().ToString("N") + ".xlsx");
            using (var fs = File.Create(plik)) wb.Write(fs);
            return plik;
        }

        [Fact]
        public void ImportOfAWorkbookAddsProductsAndComponents()
        {
            var dane = new MagazynTestowy();
            dane.Ds.Magazyny.Rows.Add(1, "MAG", "Magazyn główny");
            typeof(Db).GetProperty("Mag").SetValue(null, new Magazyn { KonkretnyMagazyn = (IMagazyn)dane.GetTransparentProxy() });

            Towar(dane, "WYROB");
            XpoTowary polprodukt = Towar(dane, "POLPROD");
            Towar(dane, "KARTON");
            Towar(dane, "KLEJ");
            XpoTowary stal = Towar(dane, "STAL");
            var wariantPolproduktu = new XpoWarianty(Session.DefaultSession) { Nazwa = "A", Produkt = polprodukt };
            wariantPolproduktu.Save();
            wariantPolproduktu.AddSklad(stal, null, 5m, 5m, null, 0m);

            var form = new MainForm();
            typeof(MainForm).GetField("impFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Skoroszyt());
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

            var warianty = Session.DefaultSession.Query<XpoWarianty>().Where(w => w.Produkt != null && w.Produkt.Kod == "WYROB").ToList();
            var zero = warianty.Single(w => w.Nazwa == "zero").Skladniki.Cast<XpoSkladniki>().ToDictionary(s => s.Skladnik.Kod, s => s.Ilosc);
            var jeden = warianty.Single(w => w.Nazwa == "jeden").Skladniki.Cast<XpoSkladniki>().ToDictionary(s => s.Skladnik.Kod, s => s.Ilosc);
            Assert.Equal(2m, zero["POLPROD"]);
            Assert.Equal(3m, zero["KLEJ"]);
            Assert.Equal(1m, zero["KARTON"]);
            Assert.Equal(5m, jeden["STAL"]);
            Assert.Equal(3m, jeden["KLEJ"]);
            Assert.Equal(1m, jeden["KARTON"]);
        }
    }
}
