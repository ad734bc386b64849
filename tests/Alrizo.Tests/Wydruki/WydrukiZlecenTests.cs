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
using Alrizo.DbMagazyn;
using Alrizo.Tests.Companies;
using Alrizo.Tests.SqlServer;
using Alrizo.Types;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting.Preview;
using Xunit;

namespace Alrizo.Tests.Wydruki
{
    /// <summary>
    /// The order printouts and material summaries (A10, A16) from the order list's menu "Działania", on a new program
    /// database started as App.Start starts it (Db.Init, Db.Login through the Subiekt GT connector on a company
    /// database made by the README's scripts, Db.Open, Db.InitData), for an order of the company's product balanced
    /// in the list.
    /// </summary>
    [Collection("OknaProgramu")]
    public class WydrukiZlecenTests
    {
        class Kontener : IKontenerObiektow
        {
            readonly IMagazynLoader loader = new SubiektMagazynLoader();
            public object ResolveInstance(Type type) { return type == typeof(IMagazynLoader) ? loader : null; }
            public T ResolveInstance<T>() { return (T)ResolveInstance(typeof(T)); }
            public object ResolveNamedInstance(Type type, string name) { return ResolveInstance(type); }
            public T ResolveNamedInstance<T>(string name) { return ResolveInstance<T>(); }
            public IEnumerable<T> ResolveAllInstances<T>() { return new[] { ResolveInstance<T>() }.Where(o => o != null); }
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
        /// Starts the program on a new database, adds an order for the company's product SZAFKA (in department MON,
        /// with material BLACHA-2) in the order list and balances it, then runs <paramref name="klik"/> on the main
        /// window and the list with the order selected and right-clicked (its production order); the windows that open are handed to <paramref name="okna"/> (a timer on the
        /// message loop), the rest are answered with their default buttons.
        /// </summary>
        static void NaZleceniu(Action<MainForm, Alrizo.Zlecenia> klik, Func<Form, bool> okna)
        {
            string firma = FirmaSql.Utworz("FirmaWydr", true);
            string bazaProgramu = SerwerSql.NowaBaza("AlrizoWydr");
            var poprzedniaWarstwa = XpoDefault.DataLayer;
            MyMsgBox.CzyWyswietlac = false;
            UstawKonfiguracje(bazaProgramu, firma);
            FabrykaObiektow.UstawKontener(new Kontener());
            foreach (var nazwa in new[] { "parametrySystemu", "sesja" })
                typeof(Param).GetField(nazwa, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            var odpowiedziane = new HashSet<Form>();
            var pytania = new Timer { Interval = 200 };
            pytania.Tick += (s, e) =>
            {
                foreach (var okno in Application.OpenForms.Cast<Form>().Where(f => f.Visible && (f.Modal || f is PrintPreviewFormEx) && !odpowiedziane.Contains(f)).ToList())
                {
                    odpowiedziane.Add(okno);
                    if (okno is EditZlecenie edycja)
                    {
                        var produkty = Pole<DevExpress.XtraEditors.ComboBoxEdit>(edycja, "cmbProdukt");
                        produkty.SelectedItem = produkty.Properties.Items.Cast<object>().Single(i => i.ToString().StartsWith("SZAFKA "));
                        Pole<Button>(edycja, "cmdZapisz").PerformClick();
                    }
                    else if (okno is Alrizo.Baza.Forms.ListaBrakowView braki)
                        Pole<Button>(braki, "cmdExit").PerformClick();
                    else if (!okna(okno))
                        okno.AcceptButton?.PerformClick();
                }
            };
            pytania.Start();
            try
            {
                Db.Init(1011139, false, false);
                Assert.True(Db.Login(false, "Szef", ""));
                Db.Open();
                Db.InitData();
                Db.CheckTow();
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
                    var podzlecenie = Assert.Single(zlecenie.ZlecProd.Cast<XpoZleceniaProdukcyjne>());
                    lista.GetType().GetField("wybranePodzlecenieNumer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lista, podzlecenie.Numer);
                    widok.FocusedRowHandle = 0;
                    widok.SelectRow(0);
                    klik(okno, lista);
                    lista.Close();
                    okno.Close();
                }
            }
            finally
            {
                pytania.Dispose();
                XpoDefault.DataLayer = poprzedniaWarstwa;
            }
        }

        /// <summary>Clicks the item of the order list's menu "Działania" (in the main window's bar).</summary>
        static Action<MainForm, Alrizo.Zlecenia> Dzialania(string pozycja)
        {
            return (okno, lista) => okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => i.Caption == pozycja).PerformClick();
        }

        static T Pole<T>(object okno, string nazwa)
        {
            return (T)okno.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(okno);
        }

        /// <summary>
        /// "Drukuj specjalnie karty - wszystkie" (the special work cards, template 16 in every configuration) shows
        /// the order's production order in the preview: the order's number, its product and department.
        /// </summary>
        [Fact]
        public void KartySpecjalneZMenu_PokazujaNumerIProduktZlecenia()
        {
            List<string> teksty = null;
            NaZleceniu(Dzialania("Drukuj specjalnie karty - wszystkie"), okno =>
            {
                if (!(okno is PrintPreviewFormEx podglad))
                    return false;
                teksty = podglad.Pages.SelectMany(p => p.Items).Select(i => i.Text).ToList();
                podglad.Close();
                return true;
            });
            Assert.NotNull(teksty);
            Assert.Contains("P/" + (DateTime.Now.Year % 100).ToString("00") + "/0001", teksty);
            Assert.Contains("Szafka metalowa", teksty);
            Assert.Contains("MON Montaż", teksty);
        }

        /// <summary>
        /// "Materiały - sumowanie Plus" lists the order's material with the numbers of the orders that need it (the
        /// list's rows start with an empty text of order numbers, to which each order's number is added).
        /// </summary>
        [Fact]
        public void MaterialySumowaniePlus_PokazujeMaterialZNumeremZlecenia()
        {
            List<string> wiersze = null;
            NaZleceniu(Dzialania("Materiały - sumowanie Plus"), okno =>
            {
                if (!(okno is ListaBrakowPlus lista))
                    return false;
                var dane = Pole<Alrizo.Baza.Ds.DsSkladniki>(lista, "dsBraki");
                wiersze = dane.Skladniki.Select(r => r.Kod + " " + r.Zlecenia).ToList();
                lista.Close();
                return true;
            });
            Assert.Equal(new[] { "BLACHA-2 P/" + (DateTime.Now.Year % 100).ToString("00") + "/0001" }, wiersze);
        }
    
        /// <summary>
        /// "Drukuj karty na wydziale" (the list's menu on a production order) on a department whose print template
        /// builds no card (Działowy, a new department's) prints the cards there are - none - instead of stopping on
        /// the missing one.
        /// </summary>
        [Fact]
        public void KartyNaWydzialeBezWzoruKarty_NieKonczaSieBledem()
        {
            bool podglad = false;
            NaZleceniu((okno, lista) =>
                lista.GetType().GetMethod("cmdDrukujKarteMontazowa_Wiele", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lista, new object[] { null, EventArgs.Empty }),
                okno =>
                {
                    if (!(okno is PrintPreviewFormEx strony))
                        return false;
                    podglad = strony.Pages.All(p => p.Items.Count == 0);
                    strony.Close();
                    return true;
                });
            Assert.True(podglad);
        }
    }
}
