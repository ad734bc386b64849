using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppTools;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Tests.Companies;
using Alrizo.Tests.SqlServer;
using Alrizo.Types;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using Xunit;

namespace Alrizo.Tests.NexoZamowienia
{
    /// <summary>
    /// Balancing in the order list on a nexo WWW company (005 as the warehouse module, the example company of
    /// stubs/InsERT/firma-nexo.sql: a customer's order ZK of 50 kg and an order to a supplier ZD of 100 kg of BLACHA-2),
    /// the program started on a new program database as App.Start starts it.
    /// </summary>
    [Collection("OknaProgramu")]
    public class BilansowanieNexoWwwTests
    {
        class Kontener : IKontenerObiektow
        {
            readonly IMagazynLoader loader = new Alrizo.Nexo.MagazynWWW.MagazynLoader();
            public object ResolveInstance(Type type) { return type == typeof(IMagazynLoader) ? loader : null; }
            public T ResolveInstance<T>() { return (T)ResolveInstance(typeof(T)); }
            public object ResolveNamedInstance(Type type, string name) { return ResolveInstance(type); }
            public T ResolveNamedInstance<T>(string name) { return ResolveInstance<T>(); }
            public IEnumerable<T> ResolveAllInstances<T>() { return new[] { ResolveInstance<T>() }.Where(o => o != null); }
        }

        static T Pole<T>(object okno, string nazwa)
        {
            return (T)okno.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(okno);
        }

        static void UstawKonfiguracje(string bazaProgramu, string firma)
        {
            var polaczenia = ConfigurationManager.ConnectionStrings;
            var pole = typeof(ConfigurationElementCollection).BaseType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .First(f => f.FieldType == typeof(bool) && f.Name.ToLowerInvariant().Contains("readonly"));
            pole.SetValue(polaczenia, false);
            polaczenia.Remove(Db.NazwaPolaczenia);
            polaczenia.Add(new ConnectionStringSettings(Db.NazwaPolaczenia, SerwerSql.Polaczenie(bazaProgramu), "System.Data.SqlClient"));
            var system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var konfiguracja = (System.Configuration.Configuration)system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(system);
            konfiguracja.AppSettings.Settings.Remove("NazwaMagazynu");
            konfiguracja.AppSettings.Settings.Add("NazwaMagazynu", firma);
        }

        /// <summary>
        /// The example company and a new program database, the program set up on them as App.Start sets it up; the company's name.
        /// </summary>
        static string PrzygotujProgram()
        {
            string firma = SerwerSql.NowaBaza("FirmaNexoZam");
            FirmaSql.Wykonaj(firma, "firma-nexo.sql");
            string bazaProgramu = SerwerSql.NowaBaza("AlrizoNexoZam");
            MyMsgBox.CzyWyswietlac = false;
            UstawKonfiguracje(bazaProgramu, firma);
            FabrykaObiektow.UstawKontener(new Kontener());
            foreach (var nazwa in new[] { "parametrySystemu", "sesja" })
                typeof(Param).GetField(nazwa, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            return firma;
        }

        /// <summary>
        /// Balancing an order of SZAFKA (material BLACHA-2, 1000 kg) reads the company's orders and shows the shortage
        /// list, whose BLACHA-2 row counts the customer's order in Zo and the supplier's in Zd (it stopped with "odczyt zamówień nie jest dostępne").
        /// </summary>
        [Fact]
        public void BilansowanieLiczyZamowieniaFirmyNexoIPokazujeListeBrakow()
        {
            var poprzedniaWarstwa = XpoDefault.DataLayer;
            PrzygotujProgram();
            (decimal, decimal)? zamowienia = null;
            var pytania = new Timer { Interval = 200 };
            pytania.Tick += (s, e) =>
            {
                foreach (var okno in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    if (okno is EditZlecenie edycja)
                    {
                        var produkty = Pole<DevExpress.XtraEditors.ComboBoxEdit>(edycja, "cmbProdukt");
                        produkty.SelectedItem = produkty.Properties.Items.Cast<object>().Single(i => i.ToString().StartsWith("SZAFKA "));
                        Pole<Button>(edycja, "cmdZapisz").PerformClick();
                    }
                    else if (okno is Alrizo.Baza.Forms.ListaBrakowView braki)
                    {
                        var widok = Pole<DevExpress.XtraGrid.Views.Grid.GridView>(braki, "gridView");
                        int wiersz = Enumerable.Range(0, widok.DataRowCount).Single(i => (string)widok.GetRowCellDisplayText(i, "Kod") == "BLACHA-2");
                        zamowienia = (Convert.ToDecimal(widok.GetRowCellValue(wiersz, "Zo")), Convert.ToDecimal(widok.GetRowCellValue(wiersz, "Zd")));
                        Pole<Button>(braki, "cmdExit").PerformClick();
                    }
                    else
                        okno.AcceptButton?.PerformClick();
                }
            };
            pytania.Start();
            try
            {
                Db.Init(1011139, false, false);
                Assert.True(Db.Login(false, "Szef", ""));
                Db.Open();
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var wydzial = new XpoWydzialy(sesja, 1, "MON", "Montaż", WzorceWydruku.Działowy, TypyZakonczenia.Brak, 1);
                    wydzial.Save();
                    var produkt = sesja.FindObject<XpoTowView>(new DevExpress.Data.Filtering.BinaryOperator("Kod", "SZAFKA")).Towar;
                    produkt.TypSkladnika = "P";
                    produkt.Wydzial = wydzial;
                    produkt.Save();
                    var material = sesja.FindObject<XpoTowView>(new DevExpress.Data.Filtering.BinaryOperator("Kod", "BLACHA-2")).Towar;
                    material.TypSkladnika = "M";
                    material.Save();
                    produkt.DomyslnyWariant.AddSklad(material, null, 1000m, 1000m, null, 0m);
                }
                using (var okno = new MainForm())
                {
                    okno.Show();
                    okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.Zlecenia").PerformClick();
                    var lista = Assert.IsType<Alrizo.Zlecenia>(Assert.Single(okno.MdiChildren));
                    var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                    Pole<Button>(lista, "cmdAdd").PerformClick();
                    // the order right-clicked in the list and balanced from its menu, as the list keeps it
                    var zlecenie = Pole<Session>(lista, "sesja").GetObjectByKey<XpoZlecenia>(Convert.ToInt32(widok.GetRowCellValue(0, "OID")));
                    lista.GetType().GetField("wybraneZlecenieGlowne", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lista, zlecenie);
                    lista.GetType().GetMethod("wykonajBilansowanieWlasciwe", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lista, new object[] { null, EventArgs.Empty });
                    lista.Close();
                    okno.Close();
                }
            }
            finally
            {
                pytania.Dispose();
                XpoDefault.DataLayer = poprzedniaWarstwa;
            }
            Assert.Equal((50m, 100m), zamowienia);
        }

        /// <summary>
        /// "Dodaj z zamówień" ("Wybór zamówień") lists the customers' orders of the period without the program's own
        /// reservation (a ZK of REZERWACJA), as on the other connectors (it listed it as a customer's order).
        /// </summary>
        [Fact]
        public void WyborZamowienBezRezerwacjiProgramu()
        {
            var poprzedniaWarstwa = XpoDefault.DataLayer;
            string firma = PrzygotujProgram();
            using (var polaczenie = new System.Data.SqlClient.SqlConnection(SerwerSql.Polaczenie(firma)))
            using (var polecenie = new System.Data.SqlClient.SqlCommand(@"INSERT INTO [ModelDanychContainer].[Podmioty] (Sygnatura_PelnaSygnatura, NazwaSkrocona, NIP) VALUES ('REZERWACJA', 'Rezerwacje', '')
                INSERT INTO [ModelDanychContainer].[Dokumenty] (Typ, NumerWewnetrzny_PelnaSygnatura, DataWprowadzenia, TerminRealizacji, MagazynId, Podmiot_Id)
                SELECT 10, 'ZK 2/2026', @dzis, @dzis, d.MagazynId, p.Id FROM [ModelDanychContainer].[Dokumenty] d, [ModelDanychContainer].[Podmioty] p WHERE d.Typ = 10 AND p.Sygnatura_PelnaSygnatura = 'REZERWACJA'
                INSERT INTO [ModelDanychContainer].[PozycjeDokumentu] (Dokument_Id, AsortymentAktualnyId, JednostkaMiaryAsId, Ilosc, Cena_NettoPoRabacie, Wartosc_NettoPoRabacie)
                SELECT d.Id, poz.AsortymentAktualnyId, poz.JednostkaMiaryAsId, 7, 0, 0 FROM [ModelDanychContainer].[Dokumenty] d, [ModelDanychContainer].[PozycjeDokumentu] poz
                WHERE d.NumerWewnetrzny_PelnaSygnatura = 'ZK 2/2026' AND poz.Ilosc = 50
                UPDATE [ModelDanychContainer].[Dokumenty] SET DataWprowadzenia = @dzis, TerminRealizacji = @dzis WHERE Typ = 10", polaczenie))
            {
                polecenie.Parameters.AddWithValue("@dzis", DateTime.Now.Date);
                polaczenie.Open();
                polecenie.ExecuteNonQuery();
            }
            // the database update's questions answered as their default button answers them
            var pytania = new Timer { Interval = 200 };
            pytania.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList().ForEach(f => f.AcceptButton?.PerformClick());
            pytania.Start();
            try
            {
                Db.Init(1011139, false, false);
                Assert.True(Db.Login(false, "Szef", ""));
                Db.Open();
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                using (var okno = new Alrizo.GUI.Forms.Zamowienia.ZamowieniaView(sesja, true))
                {
                    okno.Show();
                    var zamowienia = Pole<List<DatasetMagazyn.ZamowieniaRow>>(okno, "zamowienia");
                    Assert.Equal(new[] { "ZK 1/2026 ODBIORCA" }, zamowienia.Select(z => z.Numer + " " + z.Kontrahent));
                    okno.Close();
                }
            }
            finally
            {
                pytania.Dispose();
                XpoDefault.DataLayer = poprzedniaWarstwa;
            }
        }
    }
}
