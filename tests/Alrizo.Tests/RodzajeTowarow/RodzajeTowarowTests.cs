using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Tests.Companies;
using Alrizo.Tests.ListaZlecen;
using Alrizo.Tests.SqlServer;
using Alrizo.Types;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using Xunit;

namespace Alrizo.Tests.RodzajeTowarow
{
    using Magazyn = Alrizo.Types.Magazyn;

    /// <summary>
    /// Kinds of goods (RodzajTowaru) in the numbers that the goods views of the connectors write: goods 1, service 2
    /// (Usluga and Usługa the same kind).
    /// </summary>
    [Collection("OknaProgramu")]
    public class RodzajeTowarowTests
    {
        /// <summary>
        /// On the Subiekt GT example company, whose MALOWANIE is a service: the program's refresh of the goods reads it
        /// as a service and BLACHA-2 as goods; an order for a product made of both (300 kg of the sheet, 200 in stock),
        /// balanced from the order list, shows the sheet alone among the shortages and the service among all lines with no balance, and
        /// the stock check of its production order skips it.
        /// </summary>
        [Fact]
        public void UslugaSubiektaBezBilansuNaLiscieBrakow()
        {
            var bilanse = new Dictionary<string, object>();
            var brakiNaLiscie = new Dictionary<string, decimal>();
            bool? stanyOk = null;
            ListaZlecenTests.NaNowejBazie((firma, baza) =>
            {
                Db.CheckTow();
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var usluga = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "MALOWANIE"));
                    var blacha = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "BLACHA-2"));
                    Assert.Equal(RodzajTowaru.Usługa, usluga.Rodzaj);
                    Assert.Equal(RodzajTowaru.Usluga, usluga.Rodzaj);
                    Assert.Equal(RodzajTowaru.Towar, blacha.Rodzaj);
                    var wydzial = new XpoWydzialy(sesja, 1, "MON", "Montaż", WzorceWydruku.Działowy, TypyZakonczenia.Brak, 1);
                    wydzial.Save();
                    var produkt = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "SZAFKA")).Towar;
                    produkt.TypSkladnika = "P";
                    produkt.Wydzial = wydzial;
                    produkt.Save();
                    produkt.DomyslnyWariant.AddSklad(blacha.Towar, null, 300m, 300m, null, 0m);
                    produkt.DomyslnyWariant.AddSklad(usluga.Towar, null, 1m, 1m, null, 0m);
                }
                using (var okno = new MainForm())
                {
                    okno.Show();
                    okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.Zlecenia").PerformClick();
                    var lista = Assert.IsType<Alrizo.Zlecenia>(Assert.Single(okno.MdiChildren));
                    var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                    Pole<Button>(lista, "cmdAdd").PerformClick();
                    var zlecenie = Pole<Session>(lista, "sesja").GetObjectByKey<XpoZlecenia>(Convert.ToInt32(widok.GetRowCellValue(0, "OID")));
                    lista.GetType().GetField("wybraneZlecenieGlowne", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lista, zlecenie);
                    lista.GetType().GetMethod("wykonajBilansowanieWlasciwe", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lista, new object[] { null, EventArgs.Empty });
                    lista.Close();
                    okno.Close();
                }
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    // 5 pieces more of the service, which has no stock
                    var zlecenieProdukcyjne = sesja.Query<XpoZleceniaProdukcyjne>().Single(z => z.Produkt != null && z.Produkt.Kod == "SZAFKA");
                    var usluga = zlecenieProdukcyjne.GetCollSklad().Cast<XpoZleceniaSkladniki>().Where(s => s.Towar.Kod == "MALOWANIE");
                    stanyOk = zlecenieProdukcyjne.Check(Bilansowanie.MakeList("", usluga, false, 5m, true), false);
                }
            }, okno =>
            {
                if (okno is EditZlecenie edycja)
                {
                    var produkty = Pole<DevExpress.XtraEditors.ComboBoxEdit>(edycja, "cmbProdukt");
                    produkty.SelectedItem = produkty.Properties.Items.Cast<object>().Single(i => i.ToString().StartsWith("SZAFKA "));
                    Pole<Button>(edycja, "cmdZapisz").PerformClick();
                    return true;
                }
                if (okno is Alrizo.Baza.Forms.ListaBrakowView braki)
                {
                    var widok = Pole<DevExpress.XtraGrid.Views.Grid.GridView>(braki, "gridView");
                    // the shortages only (the list's default), then every line with 'Tylko Braki' unticked
                    for (int i = 0; i < widok.DataRowCount; i++)
                        brakiNaLiscie[widok.GetRowCellDisplayText(i, "Kod")] = Convert.ToDecimal(widok.GetRowCellValue(i, "Braki"));
                    Pole<DevExpress.XtraEditors.CheckEdit>(braki, "checkTylkoBraki").Checked = false;
                    for (int i = 0; i < widok.DataRowCount; i++)
                        bilanse[widok.GetRowCellDisplayText(i, "Kod")] = widok.GetRowCellValue(i, "colBilans");
                    Pole<Button>(braki, "cmdExit").PerformClick();
                    return true;
                }
                return false;
            });
            Assert.True(bilanse.ContainsKey("MALOWANIE"));
            Assert.Null(bilanse["MALOWANIE"]);
            Assert.Equal(new[] { "BLACHA-2" }, brakiNaLiscie.Keys);
            Assert.True(stanyOk);
        }

        /// <summary>
        /// Two orders for a product made of BLACHA-2 and the service MALOWANIE, balanced from the order list (the
        /// sheet reserved, the service not, as balancing leaves services out of the reservation), both rows selected:
        /// "Przydziel : wszystkie w zaznaczonych wierszach" with the worker Kowalski assigns both production orders
        /// (refused before as "Brak rezerwacji dla tego zlecenia": the orders' supply state, set before their
        /// reservations were written, counted the unreserved service).
        /// </summary>
        [Fact]
        public void PrzydzielenieZaznaczonychZlecenZUsluga()
        {
            List<string> przydzielone = null;
            ListaZlecenTests.NaNowejBazie((firma, baza) =>
            {
                Db.CheckTow();
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var wydzial = new XpoWydzialy(sesja, 1, "MON", "Montaż", WzorceWydruku.Działowy, TypyZakonczenia.Brak, 1);
                    wydzial.Save();
                    var produkt = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "SZAFKA")).Towar;
                    produkt.TypSkladnika = "P";
                    produkt.Wydzial = wydzial;
                    produkt.Save();
                    foreach (var kod in new[] { "BLACHA-2", "MALOWANIE" })
                    {
                        var towar = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", kod)).Towar;
                        towar.TypSkladnika = "M";
                        towar.Save();
                        produkt.DomyslnyWariant.AddSklad(towar, null, 2m, 2m, null, 0m);
                    }
                }
                using (var okno = new MainForm())
                {
                    okno.Show();
                    okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.Zlecenia").PerformClick();
                    var lista = Assert.IsType<Alrizo.Zlecenia>(Assert.Single(okno.MdiChildren));
                    var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                    var typ = lista.GetType();
                    Pole<Button>(lista, "cmdAdd").PerformClick();
                    Pole<Button>(lista, "cmdAdd").PerformClick();
                    var sesjaListy = Pole<Session>(lista, "sesja");
                    var zlecenia = new System.Collections.ArrayList();
                    for (int i = 0; i < 2; i++)
                    {
                        var zlecenie = sesjaListy.GetObjectByKey<XpoZlecenia>(Convert.ToInt32(widok.GetRowCellValue(i, "OID")));
                        typ.GetField("wybraneZlecenieGlowne", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lista, zlecenie);
                        typ.GetMethod("wykonajBilansowanieWlasciwe", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lista, new object[] { null, EventArgs.Empty });
                        zlecenie.Reload();
                        zlecenia.Add(zlecenie);
                    }
                    // both rows selected: the menu keeps their orders for "Przydziel : wszystkie w zaznaczonych wierszach"
                    typ.GetField("listaWybranychZlecenGlownych", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lista, zlecenia);
                    typ.GetMethod("cmdRealizacjaZaznaczonychPodZlecen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lista, new object[] { null, EventArgs.Empty });
                    przydzielone = zlecenia.Cast<XpoZlecenia>().Select(z => Convert.ToString(SerwerSql.Wykonaj(baza, "SELECT p.Nazwisko"
                        + " FROM xpoZlecProd z JOIN Pracownicy p ON p.OID = z.KodPracownika WHERE z.StanZlecenia = 'W' AND z.Zlecenie = " + z.Oid))).ToList();
                    lista.Close();
                    okno.Close();
                }
            }, okno =>
            {
                if (okno is EditZlecenie edycja)
                {
                    var produkty = Pole<DevExpress.XtraEditors.ComboBoxEdit>(edycja, "cmbProdukt");
                    produkty.SelectedItem = produkty.Properties.Items.Cast<object>().Single(i => i.ToString().StartsWith("SZAFKA "));
                    Pole<Button>(edycja, "cmdZapisz").PerformClick();
                    return true;
                }
                if (okno is Alrizo.Baza.Forms.ListaBrakowView braki)
                {
                    Pole<Button>(braki, "cmdExit").PerformClick();
                    return true;
                }
                if (okno is Alrizo.GUI.Forms.EditRealizacja realizacja && przydzielone == null)
                {
                    var pracownicy = Pole<DevExpress.XtraEditors.LookUpEdit>(realizacja, "lookUpEditKodPrac");
                    pracownicy.EditValue = ((IEnumerable<Pracownik>)pracownicy.Properties.DataSource).Single(p => p.Nazwisko == "Kowalski");
                    Pole<DevExpress.XtraEditors.CheckEdit>(realizacja, "checkEditBezDruku").Checked = true;
                    realizacja.BeginInvoke(new System.Action(() => Pole<Button>(realizacja, "btnZapisz").PerformClick()));
                    przydzielone = new List<string>();
                    return true;
                }
                return false;
            });
            Assert.Equal(new[] { "Kowalski", "Kowalski" }, przydzielone);
        }

        /// <summary>
        /// On a nexo company (nexo WWW, its Rodzaj_Id 1 a service, 2 goods) with a service of its own: the program's
        /// refresh of the goods (Db.CheckTow) reads the goods as goods and the service as a service.
        /// </summary>
        [Fact]
        public void TowaryIUslugaNexoWWW()
        {
            string firma = SerwerSql.NowaBaza("FirmaNexoRodz");
            FirmaSql.Wykonaj(firma, "firma-nexo.sql");
            SerwerSql.Wykonaj(firma, "INSERT INTO [ModelDanychContainer].[Asortymenty] (Symbol, Nazwa, Rodzaj_Id) VALUES ('MALOWANIE', 'Usługa malowania', 1)");
            string bazaProgramu = FirmaSql.BazaProgramu("AlrizoNexoRodz");
            var poprzedni = Db.Mag;
            var poprzedniaWarstwa = XpoDefault.DataLayer;
            XpoDefault.DataLayer = XpoDefault.GetDataLayer(DevExpress.Xpo.DB.MSSqlConnectionProvider.GetConnectionString(SerwerSql.Serwer, "alrizo", "alrizo", bazaProgramu) + ";Enlist=false",
                DevExpress.Xpo.DB.AutoCreateOption.DatabaseAndSchema);
            var loader = new Alrizo.Nexo.MagazynWWW.MagazynLoader();
            var magazyn = new Magazyn();
            Assert.True(loader.ZalogujDoMagazynu(magazyn, firma, bazaProgramu, SerwerSql.Polaczenie(bazaProgramu), "Szef", "", "alrizo", "alrizo", false, SerwerSql.Serwer));
            magazyn.KonkretnyMagazyn = loader.UtworzKonkretnyMagazyn(magazyn);
            typeof(Db).GetProperty("Mag").SetValue(null, magazyn);
            try
            {
                Db.CheckTow();
                using (var sesja = new Session())
                {
                    var rodzaje = sesja.Query<XpoTowView>().ToDictionary(t => t.Kod, t => t.Rodzaj);
                    Assert.Equal(RodzajTowaru.Towar, rodzaje["BLACHA-2"]);
                    Assert.Equal(RodzajTowaru.Towar, rodzaje["SZAFKA"]);
                    Assert.Equal(RodzajTowaru.Usługa, rodzaje["MALOWANIE"]);
                    Assert.Equal(RodzajTowaru.Usluga, rodzaje["MALOWANIE"]);
                }
            }
            finally
            {
                XpoDefault.DataLayer = poprzedniaWarstwa;
                typeof(Db).GetProperty("Mag").SetValue(null, poprzedni);
            }
        }

        static T Pole<T>(object okno, string nazwa)
        {
            return (T)okno.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(okno);
        }
    }
}
