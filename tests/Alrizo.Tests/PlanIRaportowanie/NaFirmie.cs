using System;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.DbMagazyn;
using Alrizo.Tests.Companies;
using Alrizo.Tests.SqlServer;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using Xunit;

namespace Alrizo.Tests.PlanIRaportowanie
{
    using Magazyn = Alrizo.Types.Magazyn;

    /// <summary>
    /// The Subiekt GT connector behind Db.Mag on a new company database (the README's example company), the
    /// program's objects in a new program database; the main window's menu opens the screens.
    /// </summary>
    internal static class NaFirmie
    {
        public static void Uruchom(string przedrostek, System.Action<string> akcja)
        {
            string baza = FirmaSql.Utworz("Firma" + przedrostek, true);
            string bazaProgramu = SerwerSql.NowaBaza("Alrizo" + przedrostek);
            var poprzedni = Db.Mag;
            var poprzedniaWarstwa = XpoDefault.DataLayer;
            var poprzednie = new[] { Db.SqlBaza, Db.AppSqlConnStr, Db.SqlConnStr };
            // the program database's connection, as Db.Init sets it
            string polaczenie = SerwerSql.Polaczenie(bazaProgramu);
            ustawDb(bazaProgramu, polaczenie, new System.Data.SqlClient.SqlConnectionStringBuilder(polaczenie) { InitialCatalog = "" }.ConnectionString);
            XpoDefault.DataLayer = XpoDefault.GetDataLayer(DevExpress.Xpo.DB.MSSqlConnectionProvider.GetConnectionString(SerwerSql.Serwer, "alrizo", "alrizo", bazaProgramu) + ";Enlist=false",
                DevExpress.Xpo.DB.AutoCreateOption.DatabaseAndSchema);
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                Assert.Empty(new XPCollection<Alrizo.Baza.Tabele.XpoTowView>(sesja));
            var loader = new SubiektMagazynLoader();
            var magazyn = new Magazyn();
            Assert.True(loader.ZalogujDoMagazynu(magazyn, baza, bazaProgramu, SerwerSql.Polaczenie(bazaProgramu), "Szef", "", "alrizo", "alrizo", false, SerwerSql.Serwer));
            magazyn.KonkretnyMagazyn = loader.UtworzKonkretnyMagazyn(magazyn);
            typeof(Db).GetProperty("Mag").SetValue(null, magazyn);
            try
            {
                Db.CheckTow();
                akcja(baza);
            }
            finally
            {
                XpoDefault.DataLayer = poprzedniaWarstwa;
                typeof(Db).GetProperty("Mag").SetValue(null, poprzedni);
                ustawDb(poprzednie[0], poprzednie[1], poprzednie[2]);
            }
        }

        static void ustawDb(string sqlBaza, string appSqlConnStr, string sqlConnStr)
        {
            typeof(Db).GetProperty("SqlBaza").SetValue(null, sqlBaza);
            typeof(Db).GetProperty("AppSqlConnStr").SetValue(null, appSqlConnStr);
            typeof(Db).GetProperty("SqlConnStr").SetValue(null, sqlConnStr);
            typeof(Db).GetField("appSqlConn", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
        }

        /// <summary>Clicks the main menu's item of the screen and returns the window it opened.</summary>
        public static T Otworz<T>(MainForm okno, string typ) where T : Form
        {
            var pozycja = okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == typ);
            pozycja.PerformClick();
            return Assert.IsType<T>(okno.MdiChildren.Single(f => f is T));
        }

        /// <summary>
        /// Runs the action while a timer answers the modal windows it opens (each answered once, by
        /// odpowiedz, which returns true when it has answered it).
        /// </summary>
        public static void ZOdpowiedziami(Func<Form, bool> odpowiedz, System.Action akcja)
        {
            var odpowiedziane = new System.Collections.Generic.HashSet<Form>();
            var zegar = new Timer { Interval = 200 };
            zegar.Tick += (s, e) =>
            {
                foreach (var okno in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !odpowiedziane.Contains(f)).ToList())
                    if (odpowiedz(okno))
                        odpowiedziane.Add(okno);
            };
            zegar.Start();
            try
            {
                akcja();
            }
            finally
            {
                zegar.Dispose();
            }
        }
    }
}
