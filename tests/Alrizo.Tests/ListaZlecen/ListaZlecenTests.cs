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
using Xunit;

namespace Alrizo.Tests.ListaZlecen
{
    /// <summary>
    /// The order list (A3-A16) opened from the main window's menu Zlecenia, on a new program database started as the
    /// program starts (Db.Init, Db.Login through the Subiekt GT connector on a company database made by the README's
    /// scripts, Db.Open).
    /// </summary>
    [Collection("OknaProgramu")]
    public class ListaZlecenTests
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
        /// Starts the program's database as App.Start does on a new program database; the dialogs that open while
        /// <paramref name="akcja"/> runs are handed to <paramref name="okna"/> (a timer on the message loop).
        /// </summary>
        internal static void NaNowejBazie(Action<string, string> akcja, Func<Form, bool> okna)
        {
            string firma = FirmaSql.Utworz("FirmaZlec", true);
            string bazaProgramu = SerwerSql.NowaBaza("AlrizoZlec");
            var poprzedniaWarstwa = XpoDefault.DataLayer;
            MyMsgBox.CzyWyswietlac = false;
            UstawKonfiguracje(bazaProgramu, firma);
            FabrykaObiektow.UstawKontener(new Kontener());
            foreach (var nazwa in new[] { "parametrySystemu", "sesja" })
                typeof(Param).GetField(nazwa, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            var pytania = new Timer { Interval = 200 };
            pytania.Tick += (s, e) =>
            {
                foreach (var okno in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    if (!okna(okno))
                        okno.AcceptButton?.PerformClick();
            };
            pytania.Start();
            try
            {
                Db.Init(1011139, false, false);
                Assert.True(Db.Login(false, "Szef", ""));
                Db.Open();
                akcja(firma, bazaProgramu);
            }
            finally
            {
                pytania.Dispose();
                XpoDefault.DataLayer = poprzedniaWarstwa;
            }
        }

        static Alrizo.Zlecenia OtworzListe(MainForm okno)
        {
            okno.Show();
            var pozycja = okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.Zlecenia");
            pozycja.PerformClick();
            return Assert.IsType<Alrizo.Zlecenia>(Assert.Single(okno.MdiChildren));
        }

        /// <summary>Answers for the program's Yes/No questions, in the order they are asked.</summary>
        static readonly Queue<string> odpowiedzi = new Queue<string>();
        /// <summary>What the next order window does before it saves.</summary>
        static Action<EditZlecenie> wEdycji;

        static bool Okna(Form okno)
        {
            if (okno is EditZlecenie edycja)
            {
                wEdycji?.Invoke(edycja);
                Klik(edycja, "cmdZapisz");
                return true;
            }
            var przycisk = odpowiedzi.Count == 0 ? null : Przyciski(okno).FirstOrDefault(b => b.Text == odpowiedzi.Peek());
            if (przycisk == null)
                return false;
            odpowiedzi.Dequeue();
            przycisk.PerformClick();
            return true;
        }

        static IEnumerable<Button> Przyciski(Control c)
        {
            foreach (Control d in c.Controls)
            {
                if (d is Button b)
                    yield return b;
                foreach (var e in Przyciski(d))
                    yield return e;
            }
        }

        static int Zlecen(string baza)
        {
            return Convert.ToInt32(SerwerSql.Wykonaj(baza, "SELECT COUNT(*) FROM xpoZlecenia WHERE GCRecord IS NULL"));
        }

        /// <summary>
        /// The list's Dodaj, Popraw, Kopiuj and Usuń (A3, A4): each order saved through the order window appears in
        /// the list's rows (read from the view xpoZleceniaView), an edit changes the focused order, a copy adds one,
        /// and a delete confirmed as the program asks removes the selected one.
        /// </summary>
        [Fact]
        public void ListaZMenuDodajePoprawiaKopiujeIUsuwaZlecenie()
        {
            NaNowejBazie((firma, baza) =>
            {
                using (var okno = new MainForm())
                {
                    var lista = OtworzListe(okno);
                    var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                    var kolOid = Pole<DevExpress.XtraGrid.Columns.GridColumn>(lista, "colOid");

                    Klik(lista, "cmdAdd");
                    Assert.Equal(1, Zlecen(baza));
                    Assert.Equal(1, widok.DataRowCount);
                    int oid = Convert.ToInt32(widok.GetRowCellValue(0, kolOid));

                    widok.FocusedRowHandle = 0;
                    wEdycji = e => Pole<DevExpress.XtraEditors.SpinEdit>(e, "spinIlosc").Value = 5m;
                    Klik(lista, "cmdEdit");
                    Assert.Equal(5m, Convert.ToDecimal(SerwerSql.Wykonaj(baza, "SELECT Ilosc FROM xpoZlecenia WHERE OID = " + oid)));

                    wEdycji = null;
                    Klik(lista, "simpleButtonKopiuj");
                    Assert.Equal(2, Zlecen(baza));
                    Assert.Equal(2, widok.DataRowCount);

                    int kopia = Enumerable.Range(0, 2).Single(i => Convert.ToInt32(widok.GetRowCellValue(i, kolOid)) != oid);
                    widok.ClearSelection();
                    widok.FocusedRowHandle = kopia;
                    widok.SelectRow(kopia);
                    odpowiedzi.Enqueue("Yes");
                    odpowiedzi.Enqueue("No");
                    Klik(lista, "cmdDel");
                    Assert.Empty(odpowiedzi);
                    Assert.Equal(1, Zlecen(baza));
                    Assert.Equal(1, widok.DataRowCount);
                    Assert.Equal(oid, Convert.ToInt32(widok.GetRowCellValue(0, kolOid)));
                    lista.Close();
                    okno.Close();
                }
            }, Okna);
        }

        /// <summary>
        /// Balancing (A5) of an order for a product of the company (its structure as the product card keeps it: the
        /// product in a department, a material in its default variant), chosen in the list and balanced as the list's
        /// menu "Właściwe bilansowanie" does: the order's production order takes the product's department, the stocks
        /// are read from the company (with the goods' minimum stock), and the shortage list shows the material.
        /// </summary>
        [Fact]
        public void BilansowanieZlecenia_PokazujeListeBrakowZMaterialem()
        {
            List<string> braki = null;
            NaNowejBazie((firma, baza) =>
            {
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
                    var lista = OtworzListe(okno);
                    var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                    wEdycji = e =>
                    {
                        var produkty = Pole<DevExpress.XtraEditors.ComboBoxEdit>(e, "cmbProdukt");
                        produkty.SelectedItem = produkty.Properties.Items.Cast<object>().Single(i => i.ToString().StartsWith("SZAFKA "));
                    };
                    Klik(lista, "cmdAdd");
                    wEdycji = null;
                    Assert.Equal(1, widok.DataRowCount);

                    // the order right-clicked in the list, as its mouse handler keeps it for the menu
                    var zlecenie = Pole<Session>(lista, "sesja").GetObjectByKey<XpoZlecenia>(Convert.ToInt32(widok.GetRowCellValue(0, "OID")));
                    lista.GetType().GetField("wybraneZlecenieGlowne", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lista, zlecenie);
                    lista.GetType().GetMethod("wykonajBilansowanieWlasciwe", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lista, new object[] { null, EventArgs.Empty });
                    lista.Close();
                    okno.Close();
                }
            }, okno =>
            {
                if (okno is Alrizo.Baza.Forms.ListaBrakowView brakiOkno)
                {
                    var widok = Pole<DevExpress.XtraGrid.Views.Grid.GridView>(brakiOkno, "gridView");
                    braki = Enumerable.Range(0, widok.DataRowCount).Select(i => Convert.ToString(widok.GetRowCellDisplayText(i, "Kod"))).ToList();
                    Klik(brakiOkno, "cmdExit");
                    return true;
                }
                return Okna(okno);
            });
            Assert.NotNull(braki);
            Assert.Contains("BLACHA-2", braki);
        }

        /// <summary>
        /// Two orders of SZAFKA (180 kg of BLACHA-2 each; 200 kg in stock, no customer's order) balanced one after the
        /// other: the second's shortage list has the first's reservation (a ZK of REZERWACJA) off the free stock and
        /// not among the customers' orders (it read Zamówienia 180).
        /// </summary>
        [Fact]
        public void BilansowanieDrugiegoZlecenia_RezerwacjaPierwszegoNieJestZamowieniem()
        {
            var wiersze = new List<(decimal Stan, decimal Zo)>();
            NaNowejBazie((firma, baza) =>
            {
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
                    produkt.DomyslnyWariant.AddSklad(material, null, 180m, 180m, null, 0m);
                }
                using (var okno = new MainForm())
                {
                    var lista = OtworzListe(okno);
                    var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                    wEdycji = e =>
                    {
                        var produkty = Pole<DevExpress.XtraEditors.ComboBoxEdit>(e, "cmbProdukt");
                        produkty.SelectedItem = produkty.Properties.Items.Cast<object>().Single(i => i.ToString().StartsWith("SZAFKA "));
                    };
                    for (int i = 0; i < 2; i++)
                    {
                        Klik(lista, "cmdAdd");
                        int wiersz = Enumerable.Range(0, widok.DataRowCount).OrderBy(r => Convert.ToInt32(widok.GetRowCellValue(r, "OID"))).Last();
                        int oid = Convert.ToInt32(widok.GetRowCellValue(wiersz, "OID"));
                        widok.ClearSelection();
                        widok.FocusedRowHandle = wiersz;
                        widok.SelectRow(wiersz);
                        var zlecenie = Pole<Session>(lista, "sesja").GetObjectByKey<XpoZlecenia>(oid);
                        lista.GetType().GetField("wybraneZlecenieGlowne", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lista, zlecenie);
                        lista.GetType().GetMethod("wykonajBilansowanieWlasciwe", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lista, new object[] { null, EventArgs.Empty });
                    }
                    wEdycji = null;
                    lista.Close();
                    okno.Close();
                }
            }, okno =>
            {
                if (okno is Alrizo.Baza.Forms.ListaBrakowView brakiOkno)
                {
                    var widok = Pole<DevExpress.XtraGrid.Views.Grid.GridView>(brakiOkno, "gridView");
                    int wiersz = Enumerable.Range(0, widok.DataRowCount).Single(i => widok.GetRowCellDisplayText(i, "Kod") == "BLACHA-2");
                    wiersze.Add((Convert.ToDecimal(widok.GetRowCellValue(wiersz, "Stan")), Convert.ToDecimal(widok.GetRowCellValue(wiersz, "Zo"))));
                    Klik(brakiOkno, "cmdExit");
                    return true;
                }
                return Okna(okno);
            });
            Assert.Equal(2, wiersze.Count);
            Assert.Equal(wiersze[0].Stan - 180m, wiersze[1].Stan);
            Assert.Equal(0m, wiersze[1].Zo);
        }

        /// <summary>
        /// Two orders of SZAFKA (1 BLACHA-2 of 50 FARBA each; 40 FARBA in stock) selected and balanced together, with
        /// balancing against other production orders on, while a balanced order of 100 FARBA has them free: the first
        /// takes 10 of it, the second 50, each once (the second order's run reserved the first's 10 again: 70).
        /// </summary>
        [Fact]
        public void BilansowanieZaznaczonychZlecen_RezerwujeZInnegoZleceniaRazNaSkladnik()
        {
            decimal zarezerwowano = 0;
            NaNowejBazie((firma, baza) =>
            {
                Db.CheckTow();
                Param.CzyBilansZlecMag = true;
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var wydzial = new XpoWydzialy(sesja, 1, "MON", "Montaż", WzorceWydruku.Działowy, TypyZakonczenia.Brak, 1);
                    wydzial.Save();
                    // SZAFKA is made of 1 BLACHA-2, made of 50 FARBA: all three semi-products
                    XpoTowary nadrzedny = null;
                    foreach (var (kod, ilosc) in new[] { ("SZAFKA", 0m), ("BLACHA-2", 1m), ("FARBA", 50m) })
                    {
                        var towar = sesja.FindObject<XpoTowView>(new DevExpress.Data.Filtering.BinaryOperator("Kod", kod)).Towar;
                        towar.TypSkladnika = "P";
                        towar.Wydzial = wydzial;
                        towar.Save();
                        nadrzedny?.DomyslnyWariant.AddSklad(towar, null, ilosc, ilosc, null, 0m);
                        nadrzedny = towar;
                    }
                }
                using (var okno = new MainForm())
                {
                    var lista = OtworzListe(okno);
                    var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                    foreach (var (kod, ilosc) in new[] { ("FARBA ", 100m), ("SZAFKA ", 1m), ("SZAFKA ", 1m) })
                    {
                        wEdycji = e =>
                        {
                            var produkty = Pole<DevExpress.XtraEditors.ComboBoxEdit>(e, "cmbProdukt");
                            produkty.SelectedItem = produkty.Properties.Items.Cast<object>().Single(i => i.ToString().StartsWith(kod));
                            Pole<DevExpress.XtraEditors.SpinEdit>(e, "spinIlosc").Value = ilosc;
                        };
                        Klik(lista, "cmdAdd");
                    }
                    wEdycji = null;
                    var wiersze = Enumerable.Range(0, widok.DataRowCount).OrderBy(r => Convert.ToInt32(widok.GetRowCellValue(r, "OID"))).ToList();
                    foreach (var wybrane in new[] { wiersze.Take(1), wiersze.Skip(1) })
                    {
                        widok.ClearSelection();
                        foreach (int wiersz in wybrane)
                            widok.SelectRow(wiersz);
                        widok.FocusedRowHandle = wybrane.First();
                        var zlecenie = Pole<Session>(lista, "sesja").GetObjectByKey<XpoZlecenia>(Convert.ToInt32(widok.GetRowCellValue(wybrane.First(), "OID")));
                        lista.GetType().GetField("wybraneZlecenieGlowne", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lista, zlecenie);
                        lista.GetType().GetMethod("wykonajBilansowanieWlasciwe", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lista, new object[] { null, EventArgs.Empty });
                    }
                    zarezerwowano = Convert.ToDecimal(SerwerSql.Wykonaj(baza, "SELECT SUM(IloscRez) FROM xpoRezerwacje WHERE GCRecord IS NULL"));
                    lista.Close();
                    okno.Close();
                }
            }, okno =>
            {
                if (okno is Alrizo.Baza.Forms.ListaBrakowView brakiOkno)
                {
                    Klik(brakiOkno, "cmdExit");
                    return true;
                }
                return Okna(okno);
            });
            Assert.Equal(60m, zarezerwowano);
        }

        /// <summary>
        /// The issue of a balanced order (A6): the list's menu "Przydziel : tylko wskazane podzlecenie" on the order's
        /// production order opens the realisation window, whose workers are those of the company's warehouse system;
        /// a worker chosen there and saved is assigned to the production order.
        /// </summary>
        [Fact]
        public void WydanieZlecenia_PrzydzielaPracownikaZSystemuMagazynowego()
        {
            string pracownik = null;
            NaNowejBazie((firma, baza) =>
            {
                Db.CheckTow();
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var wydzial = new XpoWydzialy(sesja, 1, "MON", "Montaż", WzorceWydruku.Działowy, TypyZakonczenia.Brak, 1);
                    wydzial.Save();
                    var produkt = sesja.FindObject<XpoTowView>(new DevExpress.Data.Filtering.BinaryOperator("Kod", "SZAFKA")).Towar;
                    produkt.TypSkladnika = "P";
                    produkt.Wydzial = wydzial;
                    produkt.Save();
                }
                using (var okno = new MainForm())
                {
                    var lista = OtworzListe(okno);
                    var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                    wEdycji = e =>
                    {
                        var produkty = Pole<DevExpress.XtraEditors.ComboBoxEdit>(e, "cmbProdukt");
                        produkty.SelectedItem = produkty.Properties.Items.Cast<object>().Single(i => i.ToString().StartsWith("SZAFKA "));
                    };
                    Klik(lista, "cmdAdd");
                    wEdycji = null;
                    var zlecenie = Pole<Session>(lista, "sesja").GetObjectByKey<XpoZlecenia>(Convert.ToInt32(widok.GetRowCellValue(0, "OID")));
                    var typ = lista.GetType();
                    typ.GetField("wybraneZlecenieGlowne", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lista, zlecenie);
                    typ.GetMethod("wykonajBilansowanieWlasciwe", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lista, new object[] { null, EventArgs.Empty });

                    var podzlecenie = Assert.Single(new XPCollection<XpoZleceniaProdukcyjne>(Pole<Session>(lista, "sesja"),
                        new DevExpress.Data.Filtering.BinaryOperator("Zlecenie", zlecenie.Oid)));
                    typ.GetField("wybranePodzlecenieNumer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lista, podzlecenie.Numer);
                    typ.GetMethod("cmdPojedynczeZlecenieRealizacja", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lista, new object[] { null, EventArgs.Empty });
                    pracownik = Convert.ToString(SerwerSql.Wykonaj(baza,
                        "SELECT p.Nazwisko FROM xpoZlecProd z JOIN Pracownicy p ON p.OID = z.KodPracownika WHERE z.OID = " + podzlecenie.Oid));
                    lista.Close();
                    okno.Close();
                }
            }, okno =>
            {
                if (okno is Alrizo.Baza.Forms.ListaBrakowView brakiOkno)
                {
                    Klik(brakiOkno, "cmdExit");
                    return true;
                }
                if (okno is Alrizo.GUI.Forms.EditRealizacja realizacja && pracownik == null)
                {
                    pracownik = "";
                    var pracownicy = Pole<DevExpress.XtraEditors.LookUpEdit>(realizacja, "lookUpEditKodPrac");
                    pracownicy.EditValue = ((IEnumerable<Pracownik>)pracownicy.Properties.DataSource).Single(p => p.Nazwisko == "Kowalski");
                    Pole<DevExpress.XtraEditors.CheckEdit>(realizacja, "checkEditBezDruku").Checked = true;
                    // "Bez wydruku" ticked, as a user saves without the printout; saved from the message loop
                    realizacja.BeginInvoke(new System.Action(() => Pole<Button>(realizacja, "btnZapisz").PerformClick()));
                    return true;
                }
                return Okna(okno);
            });
            Assert.Equal("Kowalski", pracownik);
        }

        static T Pole<T>(object okno, string nazwa)
        {
            return (T)okno.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(okno);
        }

        static void Klik(Form okno, string przycisk)
        {
            Pole<Button>(okno, przycisk).PerformClick();
        }
    }
}
