using System;
using System.Linq;
using AppTools;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.DbMagazyn;
using Alrizo.Tests.SqlServer;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using Xunit;

namespace Alrizo.Tests.Companies
{
    using Magazyn = Alrizo.Types.Magazyn;

    /// <summary>
    /// The goods list (A24) opened from the main menu with the Subiekt GT connector behind Db.Mag, logged in to a
    /// company database made by the README's scripts (the program's objects in a database of their own).
    /// </summary>
    [Collection("OknaProgramu")]
    public class KartotekaTowarowTests
    {
        public KartotekaTowarowTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(obiekt);
        }

        /// <summary>
        /// Runs with the Subiekt GT connector behind Db.Mag on a new company database, and the program's objects
        /// (XPO) in a new program database on the SQL Server stand-in, whose goods view the connector fills.
        /// </summary>
        internal static void NaFirmie(Action<string> akcja)
        {
            string baza = FirmaSql.Utworz("FirmaTow", true);
            string bazaProgramu = SerwerSql.NowaBaza("AlrizoTow");
            var poprzedni = Db.Mag;
            var poprzedniaWarstwa = XpoDefault.DataLayer;
            XpoDefault.DataLayer = XpoDefault.GetDataLayer(DevExpress.Xpo.DB.MSSqlConnectionProvider.GetConnectionString(SerwerSql.Serwer, "alrizo", "alrizo", bazaProgramu) + ";Enlist=false",
                DevExpress.Xpo.DB.AutoCreateOption.DatabaseAndSchema);
            // the goods view's table, as the program's database update makes it (XPO makes it when first read)
            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                Assert.Empty(new XPCollection<Alrizo.Baza.Tabele.XpoTowView>(sesja));
            var loader = new SubiektMagazynLoader();
            var magazyn = new Magazyn();
            Assert.True(loader.ZalogujDoMagazynu(magazyn, baza, bazaProgramu, SerwerSql.Polaczenie(bazaProgramu), "Szef", "", "alrizo", "alrizo", false, SerwerSql.Serwer));
            magazyn.KonkretnyMagazyn = loader.UtworzKonkretnyMagazyn(magazyn);
            typeof(Db).GetProperty("Mag").SetValue(null, magazyn);
            try
            {
                akcja(baza);
            }
            finally
            {
                XpoDefault.DataLayer = poprzedniaWarstwa;
                typeof(Db).GetProperty("Mag").SetValue(null, poprzedni);
            }
        }

        /// <summary>
        /// After the program's refresh of the goods (Db.CheckTow) the list shows the company's goods with its feature
        /// columns named after the company's custom fields; a goods added as the list's "Dodaj towar" window adds it
        /// is saved in the company database and appears in the program's goods view.
        /// </summary>
        [Fact]
        public void ListaTowarowZMenuPokazujeTowaryFirmyIDodajeDoNiej()
        {
            NaFirmie(baza =>
            {
                Db.CheckTow();
                using (var okno = new MainForm())
                {
                    okno.Show();
                    ListaZlecen.EkranZMenu.Otworz<Alrizo.GUI.Forms.WybSkladnik>(okno, "Alrizo.GUI.Forms.WybSkladnik", lista =>
                    {

                    Assert.Equal("Kolor", lista.gridTowView.Columns["Cecha1"].Caption);
                    Assert.Equal("Wymiar", lista.gridTowView.Columns["Cecha2"].Caption);
                    var kody = Enumerable.Range(0, lista.gridTowView.DataRowCount).Select(i => (string)lista.gridTowView.GetRowCellValue(i, "Kod")).ToList();
                    Assert.Contains("SZAFKA", kody);
                    Assert.Contains("BLACHA-2", kody);

                    // what the list's "Dodaj towar" window asks the warehouse for: the new goods is in the company's
                    // database and in the program's goods view under its id there
                    var wiersz = new Alrizo.Types.TowRow { Kod = "STOL", Nazwa = "Stół warsztatowy", Jm = "szt.", Typ = Alrizo.Types.TypTowaru.Sprzedażny };
                    Db.Mag.AddTowar(ref wiersz);
                    object idWFirmie = SerwerSql.Wykonaj(baza, "SELECT tw_Id FROM tw__Towar WHERE tw_Symbol = 'STOL'");
                    Assert.Equal(Convert.ToInt32(idWFirmie), wiersz.Id);
                    using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                        Assert.Equal(wiersz.Id, sesja.FindObject<Alrizo.Baza.Tabele.XpoTowView>(new DevExpress.Data.Filtering.BinaryOperator("Kod", "STOL")).TowId);
                    lista.Close();
                    });
                    okno.Close();
                }
            });
        }

        /// <summary>
        /// "Edytuj" on the list opens the goods card of the focused goods; made a product there with its unit time,
        /// it is saved so in the program's goods record.
        /// </summary>
        [Fact]
        public void KartaTowaruZListyZapisujeTowarJakoProdukt()
        {
            NaFirmie(baza =>
            {
                Db.CheckTow();
                Desktop.WatekOkien.Uruchom(() =>
                {
                    using (var okno = new MainForm())
                    {
                        okno.Show();
                        ListaZlecen.EkranZMenu.Otworz<Alrizo.GUI.Forms.WybSkladnik>(okno, "Alrizo.GUI.Forms.WybSkladnik", lista =>
                        {
                        lista.gridTowView.FocusedRowHandle = Enumerable.Range(0, lista.gridTowView.DataRowCount).Single(i => (string)lista.gridTowView.GetRowCellValue(i, "Kod") == "SZAFKA");

                        // the card is filled once it is up; steps that may open a window of their own run after the
                        // tick; after a minute the windows are left so that the test fails
                        var czas = System.Diagnostics.Stopwatch.StartNew();
                        int krok = 0;
                        var timer = new System.Windows.Forms.Timer { Interval = 50 };
                        timer.Tick += (s, e) =>
                        {
                            var pytanie = System.Windows.Forms.Application.OpenForms.OfType<Alrizo.GUI.Forms.CzyChceszZaimportowacStruktureIOperacjeZInnegoProduktuView>().FirstOrDefault(f => f.Visible);
                            if (pytanie != null) { pytanie.Close(); return; }
                            var karta = System.Windows.Forms.Application.OpenForms.OfType<Alrizo.GUI.Forms.EditTowar>().FirstOrDefault(f => f.Modal && f.Visible);
                            if (karta == null) return;
                            if (czas.Elapsed.TotalSeconds > 60) { timer.Stop(); karta.DialogResult = System.Windows.Forms.DialogResult.OK; karta.Close(); return; }
                            var typ = pole<DevExpress.XtraEditors.RadioGroup>(karta, "rgbTyp");
                            if (krok == 0)
                            {
                                krok = 1;
                                karta.BeginInvoke(new System.Action(() => { typ.SelectedIndex = 1; krok = 2; }));
                            }
                            else if (krok == 2)
                            {
                                pole<DevExpress.XtraEditors.TextEdit>(karta, "textEditTj").EditValue = 2.5m;
                                pole<DevExpress.XtraEditors.SimpleButton>(karta, "btnZapisz").PerformClick();
                                if (karta.DialogResult == System.Windows.Forms.DialogResult.OK) timer.Stop();
                            }
                        };
                        timer.Start();
                        pole<DevExpress.XtraEditors.SimpleButton>(lista, "buttonEdytukTowar").PerformClick();
                        lista.Close();
                        });
                        okno.Close();
                    }
                });
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var towar = sesja.FindObject<Alrizo.Baza.Tabele.XpoTowView>(new DevExpress.Data.Filtering.BinaryOperator("Kod", "SZAFKA")).Towar;
                    Assert.Equal("P", towar.TypSkladnika);
                    Assert.Equal(2.5m, towar.Tj);
                }
            });
        }

        /// <summary>
        /// A goods of the company that the program has no goods record for yet gets exactly one, linked to its view
        /// row, when the list first reads the row's goods (saving the row reads its stock, which reads the goods).
        /// </summary>
        [Fact]
        public void TowarBezKartotekiProgramuDostajeJednaPowiazanaKartoteke()
        {
            NaFirmie(baza =>
            {
                Db.CheckTow();
                int towId;
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var widok = sesja.FindObject<Alrizo.Baza.Tabele.XpoTowView>(new DevExpress.Data.Filtering.BinaryOperator("Kod", "FARBA"));
                    towId = widok.TowId;
                    Assert.NotNull(widok.Towar);
                }
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var towary = new XPCollection<Alrizo.Baza.Tabele.XpoTowary>(sesja).Where(t => t.TowId == towId).ToList();
                    Assert.Equal(towary.Single().Oid, sesja.GetObjectByKey<Alrizo.Baza.Tabele.XpoTowView>(towId).Towar.Oid);
                }
            });
        }
    }
}
