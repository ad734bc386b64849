using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using AppTools;
using Alrizo.Baza;
using Alrizo.Baza.Licencja;
using Alrizo.DbMagazyn;
using Alrizo.Tests.Companies;
using Alrizo.Tests.SqlServer;
using Alrizo.Types;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using DevExpress.Xpo;
using Xunit;

namespace Alrizo.Tests.FreshDb
{
    /// <summary>
    /// The program's start on a new program database (SQL Server stand-in, port ALRIZO_SQL_PORT or 1433): Db.Init
    /// from the connection string "Alrizo", Db.Login through the Subiekt GT connector on a company database made by
    /// the README's scripts, then Db.Open, whose database update runs from version 0.
    /// </summary>
    [Collection("OknaProgramu")]
    public class NowaBazaTests
    {
        /// <summary>Module container with the Subiekt GT connector as the warehouse module.</summary>
        class Kontener : IKontenerObiektow
        {
            readonly IMagazynLoader loader = new SubiektMagazynLoader();
            public object ResolveInstance(Type type) { return type == typeof(IMagazynLoader) ? loader : null; }
            public T ResolveInstance<T>() { return (T)ResolveInstance(typeof(T)); }
            public object ResolveNamedInstance(Type type, string name) { return ResolveInstance(type); }
            public T ResolveNamedInstance<T>(string name) { return ResolveInstance<T>(); }
            public IEnumerable<T> ResolveAllInstances<T>() { return new[] { ResolveInstance<T>() }.Where(o => o != null); }
        }

        /// <summary>The program's settings as its configuration file holds them (connection string, company name).</summary>
        static void UstawKonfiguracje(string bazaProgramu, string firma)
        {
            var polaczenia = ConfigurationManager.ConnectionStrings;
            var pole = typeof(ConfigurationElementCollection).BaseType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .First(f => f.FieldType == typeof(bool) && f.Name.ToLowerInvariant().Contains("readonly"));
            pole.SetValue(polaczenia, false);
            polaczenia.Remove(Db.NazwaPolaczenia);
            polaczenia.Add(new ConnectionStringSettings(Db.NazwaPolaczenia, SerwerSql.Polaczenie(bazaProgramu), "System.Data.SqlClient"));
            // the configuration that ConfigurationManager read at start (Mono keeps it in its config system)
            var system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var konfiguracja = (System.Configuration.Configuration)system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(system);
            konfiguracja.AppSettings.Settings.Remove("NazwaMagazynu");
            konfiguracja.AppSettings.Settings.Add("NazwaMagazynu", firma);
        }

        [Fact]
        public void StartNaNowejBaziePrzechodziAktualizacjeOdWersjiZero()
        {
            string firma = FirmaSql.Utworz("FirmaNowa", true);
            string bazaProgramu = SerwerSql.NowaBaza("AlrizoNowa");
            var poprzedniaWarstwa = XpoDefault.DataLayer;
            MyMsgBox.CzyWyswietlac = false;
            // a start has no window over which dialogs show yet
            Db.CurrentForm = null;
            UstawKonfiguracje(bazaProgramu, firma);
            FabrykaObiektow.UstawKontener(new Kontener());
            // the system parameters are read once per run of the program (a start in this test run)
            foreach (var nazwa in new[] { "parametrySystemu", "sesja" })
                typeof(Param).GetField(nazwa, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            // the update's own questions are answered with each box's default button, as Enter answers them:
            // no to rewriting old operation barcodes (optional), yes to moving settings to the global configuration
            var pytania = new System.Windows.Forms.Timer { Interval = 200 };
            pytania.Tick += (s, e) =>
            {
                foreach (var okno in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToList())
                {
                    if (okno is MyLicenc)
                        okno.Close();
                    else
                        okno.AcceptButton?.PerformClick();
                }
            };
            pytania.Start();
            // Mono's WindowsFormsSynchronizationContext posts through one control made on the thread that first used it;
            // the update's progress window (a BackgroundWorker's completion) must come back to this one, the program's
            // window thread
            var kontrolka = typeof(System.Windows.Forms.WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);
            var watekOkien = new System.Windows.Forms.Control();
            watekOkien.CreateControl();
            kontrolka.SetValue(null, watekOkien);
            try
            {
                Db.Init(1011139, false, false);
                Assert.True(Db.Login(false, "Szef", ""));
                // the update's failures are shown (here: only logged) by MyMsgBox, whose log the test collects
                var log = new System.Text.StringBuilder();
                var logger = (Alrizo.Tools.Logowanie.Logger)typeof(MyMsgBox).GetField("logger", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                logger.KolektorLogow = log;
                var blad = Record.Exception(() => Db.Open());
                logger.KolektorLogow = null;
                Assert.True(blad == null, blad + "\n" + log);

                Assert.Equal(1011139, Param.StaraWersja);
                Assert.Equal(1011139, Param.Wersja);
                Assert.Equal(0, Convert.ToInt32(SerwerSql.Wykonaj(bazaProgramu, "SELECT COUNT(*) FROM XpoRaporty")));
                Assert.NotNull(SerwerSql.Wykonaj(bazaProgramu, "SELECT OBJECT_ID('xpoZleceniaView')"));

                // the program's own licence check after Db.Open: a new installation is preliminarily active (the first
                // check saves its licence row), and so is the next start of the same database, within those 30 days
                Db.AppLicenc.CheckLic("Alrizo", Db.Mag.PdNazwa, Db.Mag.PdNIP, DateTime.Now, DateTime.Now);
                Assert.True(Db.AppLicenc.Aktywny);
                Db.AppLicenc.Dispose();
                Db.Open();
                Db.AppLicenc.CheckLic("Alrizo", Db.Mag.PdNazwa, Db.Mag.PdNIP, DateTime.Now, DateTime.Now);
                Assert.True(Db.AppLicenc.Aktywny);
            }
            finally
            {
                pytania.Dispose();
                XpoDefault.DataLayer = poprzedniaWarstwa;
            }
        }
    }
}
