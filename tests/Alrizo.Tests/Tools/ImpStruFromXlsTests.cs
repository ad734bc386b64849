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
using AppTools;
using DevExpress.Xpo;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Alrizo.Tests.Tools
{
    using Magazyn = Alrizo.Types.Magazyn;
    using MainForm = Alrizo.ImpStruFromXLS.MainForm;

    /// <summary>
    /// The import of product structures from a workbook (007) as its program runs it: the Subiekt GT connector logged in
    /// to a company database made by the README's scripts, a new program database on the SQL Server stand-in, the
    /// program's goods view refreshed from the warehouse, the workbook read through the Excel stand-in.
    /// </summary>
    public class ImpStruFromXlsTests : IDisposable
    {
        // Db.Mag, the data layer and XPO's default session (Session.DefaultSession) of the test stand only while the test runs
        readonly Magazyn poprzedniMagazyn = Db.Mag;
        readonly IDataLayer poprzedniaWarstwa = XpoDefault.DataLayer;
        readonly Session poprzedniaSesjaXpo = XpoDefault.Session;

        public void Dispose()
        {
            typeof(Db).GetProperty("Mag").SetValue(null, poprzedniMagazyn);
            XpoDefault.DataLayer = poprzedniaWarstwa;
            XpoDefault.Session = poprzedniaSesjaXpo;
        }

        /// <summary>
        /// Sheet 2: product (A), its department (B), semi-product (C), its quantity (D), the semi-product's department
        /// (E), packaging (F) and packaging count (G); row 1 from column J names further components, their quantities below.
        /// </summary>
        internal static string Skoroszyt(object[] wiersz = null)
        {
            IWorkbook wb = new XSSFWorkbook();
            wb.CreateSheet("opis");
            ISheet sheet = wb.CreateSheet("struktury");
            sheet.CreateRow(0).CreateCell(9).SetCellValue("BLACHA-2");
            object[][] wiersze =
            {
                wiersz ?? new object[] { "SZAFKA", "MONTAZ", "FARBA", 0.5, "LAKIERNIA", "SRUBA-M8", 2, null, null, 8 },
            };
            for (int r = 0; r < wiersze.Length; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int c = 0; c < wiersze[r].Length; c++)
                {
                    if (wiersze[r][c] is string tekst)
                        row.CreateCell(c).SetCellValue(tekst);
                    else if (wiersze[r][c] != null)
                        row.CreateCell(c).SetCellValue(Convert.ToDouble(wiersze[r][c]));
                }
            }
            string plik = Path.Combine(Path.GetTempPath(), "struktury" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (var fs = File.Create(plik)) wb.Write(fs);
            return plik;
        }

        [Fact]
        public void ImportOfAWorkbookSavesStructuresOfTheCompanysGoods()
        {
            string firma = FirmaSql.Utworz("FirmaImp", true);
            string bazaProgramu = SerwerSql.NowaBaza("AlrizoImp");
            XpoDefault.DataLayer = XpoDefault.GetDataLayer(DevExpress.Xpo.DB.MSSqlConnectionProvider.GetConnectionString(SerwerSql.Serwer, "alrizo", "alrizo", bazaProgramu) + ";Enlist=false",
                DevExpress.Xpo.DB.AutoCreateOption.DatabaseAndSchema);
            XpoDefault.Session = null;
            // the program reads its database first (the plug-in configuration), which makes the tables of a new one
            Assert.Empty(Session.DefaultSession.Query<XpoTowView>().ToList());
            var loader = new SubiektMagazynLoader();
            var magazyn = new Magazyn();
            Assert.True(loader.ZalogujDoMagazynu(magazyn, firma, bazaProgramu, SerwerSql.Polaczenie(bazaProgramu), "Szef", "", "alrizo", "alrizo", false, SerwerSql.Serwer));
            magazyn.KonkretnyMagazyn = loader.UtworzKonkretnyMagazyn(magazyn);
            typeof(Db).GetProperty("Mag").SetValue(null, magazyn);
            // what the program does after login
            Db.CheckTow();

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

            using (var sesja = new Session(XpoDefault.DataLayer))
            {
                var warianty = sesja.Query<XpoWarianty>().ToList().Where(w => w.Produkt?.Kod == "SZAFKA").ToList();
                var zero = warianty.Single(w => w.Nazwa == "zero").Skladniki.Cast<XpoSkladniki>().Select(s => s.Skladnik.Kod + " " + s.Ilosc.ToString("0.##", CultureInfo.InvariantCulture)).OrderBy(s => s);
                var jeden = warianty.Single(w => w.Nazwa == "jeden").Skladniki.Cast<XpoSkladniki>().Select(s => s.Skladnik.Kod + " " + s.Ilosc.ToString("0.##", CultureInfo.InvariantCulture)).OrderBy(s => s);
                // FARBA: 0.5 per package of 2; BLACHA-2: 8 per package of 2; SRUBA-M8: 1 as the package itself
                Assert.Equal(new[] { "BLACHA-2 16", "FARBA 1", "SRUBA-M8 1" }, zero.ToArray());
                // 'jeden' takes FARBA's own components (its first variant, empty) and the same BLACHA-2 and SRUBA-M8
                Assert.Equal(new[] { "BLACHA-2 16", "SRUBA-M8 1" }, jeden.ToArray());
                Assert.Equal("MONTAZ", warianty.First().Produkt.Wydzial.Symbol);
            }
        }

        [Fact]
        public void ARowWithoutPackagingIsImportedWithoutIt()
        {
            string firma = FirmaSql.Utworz("FirmaImpBezOp", true);
            string bazaProgramu = SerwerSql.NowaBaza("AlrizoImpBezOp");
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

            // the check's report of missing codes would otherwise wait on a dialog
            MyMsgBox.CzyWyswietlac = false;
            var form = new MainForm();
            // the packaging code (F) is left empty, its count (G) is 1
            typeof(MainForm).GetField("impFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form,
                Skoroszyt(new object[] { "SZAFKA", "MONTAZ", "FARBA", 0.5, "LAKIERNIA", null, 1, null, null, 8 }));
            typeof(MainForm).GetField("log", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new AppLog(Path.Combine(Path.GetTempPath(), "IMPSTRUXLS"), true));
            typeof(MainForm).GetField("logErr", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new AppLog(Path.Combine(Path.GetTempPath(), "IMPSTRUXLSERR"), true));
            CultureInfo kultura = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                // false: the missing packaging is reported, the row is imported all the same
                Assert.False(form.Wykonaj(false));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = kultura;
                MyMsgBox.Wait();
                form.Dispose();
            }

            using (var sesja = new Session(XpoDefault.DataLayer))
            {
                var zero = sesja.Query<XpoWarianty>().ToList().Single(w => w.Produkt?.Kod == "SZAFKA" && w.Nazwa == "zero");
                Assert.Equal(new[] { "BLACHA-2 8", "FARBA 0.5" },
                    zero.Skladniki.Cast<XpoSkladniki>().Select(s => s.Skladnik.Kod + " " + s.Ilosc.ToString("0.##", CultureInfo.InvariantCulture)).OrderBy(s => s).ToArray());
            }
        }
    }
}
