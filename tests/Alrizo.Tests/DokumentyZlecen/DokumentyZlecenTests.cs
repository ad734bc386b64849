using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppTools;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Forms;
using Alrizo.Baza.Tabele;
using Alrizo.DbMagazyn;
using Alrizo.Tests.Companies;
using Alrizo.Tests.SqlServer;
using Alrizo.Types;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using Xunit;

namespace Alrizo.Tests.DokumentyZlecen
{
    /// <summary>
    /// The documents, costs, comments and admin actions of an order (A9, A11-A15), chosen in the order list opened
    /// from the main window's menu Zlecenia, on a new program database started as the program starts (Db.Init,
    /// Db.Login through the Subiekt GT connector on a company database made by the README's scripts, Db.Open).
    /// </summary>
    [Collection("OknaProgramu")]
    public class DokumentyZlecenTests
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
        /// On a new program database and company: the product SZAFKA (in a department) made of 2 kg of BLACHA-2, an
        /// order for 3 of it added in the list opened from the main menu and balanced as the list's menu does; then
        /// <paramref name="akcja"/> on the list, its order and production order, while <paramref name="okna"/> answers
        /// the dialogs that open (a timer on the message loop; true when answered).
        /// </summary>
        internal static void NaZleceniu(System.Action<string, Alrizo.Zlecenia, XpoZlecenia, XpoZleceniaProdukcyjne> akcja, Func<Form, bool> okna,
            System.Action<Session, XpoTowary, XpoTowary> struktura = null)
        {
            string firma = FirmaSql.Utworz("FirmaDok", true);
            string bazaProgramu = SerwerSql.NowaBaza("AlrizoDok");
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
                foreach (var okno in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !odpowiedziane.Contains(f)).ToList())
                {
                    if (okno is EditZlecenie edycja)
                    {
                        var produkty = Pole<DevExpress.XtraEditors.ComboBoxEdit>(edycja, "cmbProdukt");
                        produkty.SelectedItem = produkty.Properties.Items.Cast<object>().Single(i => i.ToString().StartsWith("SZAFKA "));
                        Pole<DevExpress.XtraEditors.SpinEdit>(edycja, "spinIlosc").Value = 3m;
                        Klik(edycja, "cmdZapisz");
                    }
                    else if (okno is Alrizo.Baza.Forms.ListaBrakowView braki)
                        Klik(braki, "cmdExit");
                    else if (!okna(okno))
                    {
                        okno.AcceptButton?.PerformClick();
                        continue;
                    }
                    odpowiedziane.Add(okno);
                }
            };
            pytania.Start();
            string listaMagazynow = null;
            // Mono's WindowsFormsSynchronizationContext posts through one control made on the thread that first used it
            // (another test's window thread, perhaps): the update's progress window must come back to this thread
            var watekOkien = new Control();
            watekOkien.CreateControl();
            typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, watekOkien);
            try
            {
                Db.Init(1011139, false, false);
                Assert.True(Db.Login(false, "Szef", ""));
                Db.Open();
                Db.CheckTow();
                // the settings' "documents to issue": RW, as the settings window saves its box
                Param.SetCzyWystawiac(TypDokumentu.RW, true);
                // and the balance's warehouses: the company's main warehouse
                var konfig = KonfigAplikacjiGlobalny.PobierzKonfig();
                listaMagazynow = konfig.ListaMagazynowBilansu;
                konfig.ListaMagazynowBilansu = Convert.ToString(SerwerSql.Wykonaj(firma, "SELECT mag_Id FROM sl_Magazyn WHERE mag_Symbol = 'MAG'"));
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
                    if (struktura != null)
                        struktura(sesja, produkt, material);
                    else
                        produkt.DomyslnyWariant.AddSklad(material, null, 2m, 2m, null, 0m);
                }
                using (var okno = new MainForm())
                {
                    okno.Show();
                    okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.Zlecenia").PerformClick();
                    var lista = Assert.IsType<Alrizo.Zlecenia>(Assert.Single(okno.MdiChildren));
                    var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                    Klik(lista, "cmdAdd");
                    var sesjaListy = Pole<Session>(lista, "sesja");
                    var zlecenie = sesjaListy.GetObjectByKey<XpoZlecenia>(Convert.ToInt32(widok.GetRowCellValue(0, "OID")));
                    // the order right-clicked in the list, as its mouse handler keeps it for the menu
                    Ustaw(lista, "wybraneZlecenieGlowne", zlecenie);
                    Akcja(lista, "wykonajBilansowanieWlasciwe");
                    // the next right-click on the order reloads it, as the list's mouse handler does
                    zlecenie.Reload();
                    var podzlecenie = Assert.Single(new XPCollection<XpoZleceniaProdukcyjne>(sesjaListy,
                        new DevExpress.Data.Filtering.BinaryOperator("Zlecenie", zlecenie.Oid)));
                    Ustaw(lista, "wybranePodzlecenieNumer", podzlecenie.Numer);
                    akcja(firma, lista, zlecenie, podzlecenie);
                    lista.Close();
                    okno.Close();
                }
            }
            finally
            {
                pytania.Dispose();
                if (listaMagazynow != null)
                    KonfigAplikacjiGlobalny.PobierzKonfig().ListaMagazynowBilansu = listaMagazynow;
                XpoDefault.DataLayer = poprzedniaWarstwa;
            }
        }

        /// <summary>
        /// The internal issue of an order's raw materials (A9, the list's menu "Rozchód wewnętrzny surowców"): the
        /// window lists the product's material at the order's quantity, and "Rozchód" writes an RW with its line into
        /// the company's documents; the order's info window ("Info o zleceniu") lists it among its documents.
        /// </summary>
        [Fact]
        public void RozchodSurowcow_WystawiaRwWFirmieIPokazujeGoWDokumentachZlecenia()
        {
            List<string> pozycje = null, dokumenty = null;
            string firmaZlecenia = null;
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                firmaZlecenia = firma;
                Akcja(lista, "cmdPojedynczeZlecenieRozchodWewnetrznySurowcow");
                Assert.Equal(new[] { "BLACHA-2" }, pozycje);
                var rw = SerwerSql.Wykonaj(firma, "SELECT dok_NrPelny FROM dok__Dokument WHERE dok_Typ = 13");
                Assert.NotNull(rw);
                Assert.Equal(6m, Convert.ToDecimal(SerwerSql.Wykonaj(firma,
                    "SELECT ob_Ilosc FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokMagId JOIN tw__Towar ON tw_Id = ob_TowId WHERE dok_Typ = 13 AND tw_Symbol = 'BLACHA-2'")));
                Akcja(lista, "wyswietlInfoZleceniaProd");
                Assert.Contains(Convert.ToString(rw), dokumenty);
            }, okno =>
            {
                if (okno is Alrizo.GUI.Forms.RozchodWewnetrznySurowcowView rozchod)
                {
                    var widok = Pole<DevExpress.XtraGrid.Views.Grid.GridView>(rozchod, "gridViewSkladniki");
                    pozycje = Enumerable.Range(0, widok.DataRowCount).Select(i => Convert.ToString(widok.GetRowCellDisplayText(i, "SymbolSurowca"))).ToList();
                    // the warehouse the material is issued from, chosen in its row
                    widok.SetRowCellValue(0, "IdMagazynu", Convert.ToInt32(SerwerSql.Wykonaj(firmaZlecenia, "SELECT mag_Id FROM sl_Magazyn WHERE mag_Symbol = 'MAG'")));
                    rozchod.BeginInvoke(new System.Action(() =>
                    {
                        // a fault in "Rozchód" leaves the window open: it is closed so that the test fails, not hangs
                        try { Pole<Button>(rozchod, "btnRozchod").PerformClick(); }
                        finally { if (!rozchod.IsDisposed) rozchod.Close(); }
                    }));
                    return true;
                }
                if (okno is Alrizo.Baza.Forms.ZlecenieProdukcyjneInfo info)
                {
                    var widok = Pole<DevExpress.XtraGrid.Views.Grid.GridView>(info, "gridViewDokumentyKosztowe");
                    dokumenty = Enumerable.Range(0, widok.DataRowCount).Select(i => Convert.ToString(widok.GetRowCellDisplayText(i, "Numer"))).ToList();
                    info.BeginInvoke(new System.Action(info.Close));
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// The order's comments, costs and closing from the list's menus (A13, A11, A12): a comment written in
        /// "Komentarze do zlecenia" is kept for the order, "Koszty zlecenia" of the selected order shows its production
        /// order with its planned material cost, and "Zamknięcie zlecenia", confirmed, closes its production order.
        /// </summary>
        [Fact]
        public void KomentarzKosztyIZamkniecieZlecenia()
        {
            List<string> komentarze = null;
            List<KosztyZleceniaView.KosztZlecenia> koszty = null;
            bool zamkniecie = false;
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                Akcja(lista, "cmdKomentarzeDoZlecenia");
                Assert.Equal(new[] { "Pilne" }, komentarze);
                Assert.Equal("Pilne", Convert.ToString(SerwerSql.Wykonaj(Db.SqlBaza,
                    "SELECT Komentarz FROM KomentarzeObiektow WHERE IdObiektu = " + zlecenie.Oid)));

                var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                widok.FocusedRowHandle = 0;
                widok.SelectRow(0);
                Akcja(lista, "cmdKosztyZlecenia");
                var koszt = Assert.Single(koszty);
                Assert.Equal(podzlecenie.PelnyNumer, koszt.Zlecenie);
                Assert.Equal("SZAFKA", koszt.Produkt);
                Assert.Equal(3m, koszt.Ilosc);
                // 3 x 2 kg of BLACHA-2 at its purchase price (25, its opening receipt's)
                Assert.Equal(150m, koszt.PlanSurowce);

                zamkniecie = true;
                Akcja(lista, "cmdZamknijZlecenie");
                Assert.False(zamkniecie);
                Assert.Equal("Z", Convert.ToString(SerwerSql.Wykonaj(Db.SqlBaza, "SELECT StanZlecenia FROM xpoZlecProd WHERE OID = " + podzlecenie.Oid)).Trim());
            }, okno =>
            {
                if (okno is Alrizo.UI.Forms.Komentarze.ListaKomentarzyView lista)
                {
                    lista.BeginInvoke(new System.Action(() =>
                    {
                        try
                        {
                            Pole<Button>(lista, "buttonDodajKomentarz").PerformClick();
                            var widok = Pole<DevExpress.XtraGrid.Views.Grid.GridView>(lista, "gridViewKomentarze");
                            komentarze = Enumerable.Range(0, widok.DataRowCount).Select(i => Convert.ToString(widok.GetRowCellValue(i, "Komentarz"))).ToList();
                        }
                        finally { lista.Close(); }
                    }));
                    return true;
                }
                if (okno is Alrizo.PoprawTekstView tekst)
                {
                    tekst.Tekst = "Pilne";
                    Klik(tekst, "btnOK");
                    return true;
                }
                if (okno is KosztyZleceniaView kosztyOkno)
                {
                    koszty = kosztyOkno.Koszty;
                    kosztyOkno.BeginInvoke(new System.Action(kosztyOkno.Close));
                    return true;
                }
                // "Czy chcesz zamknąć to zlecenie ...?": Yes
                var tak = zamkniecie ? Przyciski(okno).FirstOrDefault(b => b.Text == "Yes") : null;
                if (tak == null)
                    return false;
                zamkniecie = false;
                tak.PerformClick();
                return true;
            });
        }

        /// <summary>
        /// The limit card's data ("Drukuj kartę limitową" loads it with RapDruk.ZaladujDaneRaportuZeZlecenProdukcyjnych):
        /// a component's node links its parent's node, and every node of that tree is a component with its code and
        /// list of children, none an empty node standing for one already built.
        /// </summary>
        [Fact]
        public void DaneKartyLimitowejMajaDrzewoSkladnikowBezPustychWezlow()
        {
            List<Alrizo.UI.Modele.RaportyZlecen.SkladnikZleceniaProdukcyjnegoRaport> skladniki = null;
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                var raport = Assert.Single(RapDruk.ZaladujDaneRaportuZeZlecenProdukcyjnych(new List<XpoZleceniaProdukcyjne> { podzlecenie }));
                skladniki = Assert.Single(raport.ZleceniaProdukcyjne).ListaSkladnikow;
            }, okno => false, (sesja, produkt, material) =>
            {
                // SZAFKA made of one SRUBA-M8, itself made of 2 kg of BLACHA-2
                var polprodukt = sesja.FindObject<XpoTowView>(new DevExpress.Data.Filtering.BinaryOperator("Kod", "SRUBA-M8")).Towar;
                polprodukt.TypSkladnika = "P";
                polprodukt.Save();
                produkt.DomyslnyWariant.AddSklad(polprodukt, null, 1m, 1m, null, 0m);
                polprodukt.DomyslnyWariant.AddSklad(material, null, 2m, 2m, null, 0m);
            });

            // the card lists both components; the sub-product's node holds its material's
            Assert.Equal(new[] { "SRUBA-M8", "BLACHA-2" }, skladniki.Select(s => s.KodSkladnika));
            var sruba = skladniki[0];
            var blacha = Assert.Single(sruba.SkladnikiPodrzedne);
            Assert.Equal("BLACHA-2", blacha.KodSkladnika);
            Assert.Equal("SRUBA-M8", blacha.SkladnikNadrzedny.KodSkladnika);
            // the material's node links its parent's, which lists no empty node in the material's place
            Assert.DoesNotContain(blacha.SkladnikNadrzedny.SkladnikiPodrzedne, s => s.KodSkladnika == null || s.SkladnikiPodrzedne == null);
        }

        internal static IEnumerable<Button> Przyciski(Control c)
        {
            foreach (Control d in c.Controls)
            {
                if (d is Button b)
                    yield return b;
                foreach (var e in Przyciski(d))
                    yield return e;
            }
        }

        internal static T Pole<T>(object okno, string nazwa)
        {
            return (T)okno.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(okno);
        }

        internal static void Ustaw(object okno, string nazwa, object wartosc)
        {
            okno.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(okno, wartosc);
        }

        internal static void Akcja(object okno, string nazwa)
        {
            okno.GetType().GetMethod(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(okno, new object[] { null, EventArgs.Empty });
        }

        internal static void Klik(Form okno, string przycisk)
        {
            Pole<Button>(okno, przycisk).PerformClick();
        }
    }
}
