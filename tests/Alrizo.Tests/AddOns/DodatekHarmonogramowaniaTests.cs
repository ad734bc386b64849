using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Dodatki.Harmonogramowanie;
using Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.UI.Alrizo;
using Alrizo.Dodatki.Harmonogramowanie.UI;
using Alrizo.Dodatki.Harmonogramowanie.Logika.Alrizo;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;
using static Alrizo.Tests.DokumentyZlecen.DokumentyZlecenTests;

namespace Alrizo.Tests.AddOns
{
    /// <summary>
    /// The scheduling add-on (018, C1) run from the main window's menu Własne on a new program database whose tables were
    /// made before the add-on's classes were loaded; its first saved schedule comes from the order list's "Przelicz
    /// harmonogram" (A17).
    /// </summary>
    [Collection("OknaProgramu")]
    public class DodatekHarmonogramowaniaTests
    {
        static readonly FieldInfo kontenerFabryki = typeof(Alrizo.Types.Fabryka.FabrykaObiektow.FabrykaObiektow)
            .GetField("_service", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>The add-on's schedule adapter for the interface that the order list asks for.</summary>
        class Adapter : Alrizo.Types.Fabryka.FabrykaObiektow.IKontenerObiektow
        {
            public object ResolveInstance(Type type) { return type == typeof(IHarmonogramAdapter) ? new AdapterDlaMozartaPoOperacjach() : null; }
            public T ResolveInstance<T>() { return (T)ResolveInstance(typeof(T)); }
            public object ResolveNamedInstance(Type type, string name) { return null; }
            public T ResolveNamedInstance<T>(string name) { return default(T); }
            public IEnumerable<T> ResolveAllInstances<T>() { return new T[0]; }
        }

        static object Sql(string sql)
        {
            return Alrizo.Tests.SqlServer.SerwerSql.Wykonaj(Db.SqlBaza, sql);
        }

        [Fact]
        public void DwaZleceniaWyliczoneWDodatkuZapisujaSieIWczytujaZPowrotem()
        {
            var zapisaneHarmonogramy = new List<int>();
            var widoki = new List<List<string>>();
            bool anuluj = true;
            var poprzedniKontener = kontenerFabryki.GetValue(null);
            try
            {
                NaZleceniu((firma, lista, pierwsze, podzlecenie) =>
                {
                    // a second order of the product, added and balanced as the first
                    var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                    Klik(lista, "cmdAdd");
                    var sesjaListy = Pole<Session>(lista, "sesja");
                    var drugie = sesjaListy.GetObjectByKey<XpoZlecenia>(Enumerable.Range(0, 2).Select(i => Convert.ToInt32(widok.GetRowCellValue(i, "OID"))).Single(o => o != pierwsze.Oid));
                    Ustaw(lista, "wybraneZlecenieGlowne", drugie);
                    Akcja(lista, "wykonajBilansowanieWlasciwe");
                    // both shipped in a week; their production orders turn on one lathe, 6 hours each, which works in
                    // the shifts of the shift calendar: one from tomorrow 6:00 to 22:00
                    using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                    {
                        new Alrizo.Baza.Tabele.Kalendarze.Zmiana(sesja) { Startdate = DateTime.Today.AddDays(1).AddHours(6), Enddate = DateTime.Today.AddDays(1).AddHours(22), Subject = "Zmiana" }.Save();
                        var tokarka = new XpoMaszyny(sesja) { Symbol = "TOK1", Nazwa = "Tokarka" };
                        var toczenie = new XpoOperacje(sesja) { Symbol = "TOCZ", Nazwa = "Toczenie" };
                        foreach (var oid in new[] { pierwsze.Oid, drugie.Oid })
                        {
                            var zlecenie = sesja.GetObjectByKey<XpoZlecenia>(oid);
                            zlecenie.DataWysylki = DateTime.Today.AddDays(7);
                            zlecenie.Save();
                            var operacja = new XpoZleceniaOperacje(sesja) { Zlecenie = zlecenie.ZlecenieGlowne, Operacja = toczenie, NrOperacji = "10", Ilosc = 3, Tj = 40 };
                            operacja.Save();
                            new XpoZleceniaMaszyny(sesja) { Maszyna = tokarka, Operacja = operacja }.Save();
                        }
                    }
                    // the add-on's tables are not there, as in a database made before the add-on was loaded; the program
                    // opens it again
                    foreach (var tabela in new[] { "SerializacjaOperacjiHarmonogramu", "SerializacjaZasobuHarmonogramu", "SerializacjaHarmonogramu" })
                        Sql("DROP TABLE " + tabela);
                    XpoDefault.DataLayer = XpoDefault.GetDataLayer(((InMemoryDataStore)XpoDefault.DataLayer.ConnectionProvider).ConnectionString, AutoCreateOption.DatabaseAndSchema);
                    // the add-on's schedule adapter, as the plug-in configuration gives it at the program's start
                    // (KonfiguracjaWtyczekTests)
                    Alrizo.Types.Fabryka.FabrykaObiektow.FabrykaObiektow.UstawKontener(new Adapter());

                    var katalog = System.IO.Path.GetDirectoryName(typeof(PluginEntry).Assembly.Location);
                    var dodatek = MainForm.ZnajdzDodatki(katalog).Single(t => t == typeof(PluginEntry));
                    var uruchom = typeof(MainForm).GetMethod("uruchomDodatek", BindingFlags.Instance | BindingFlags.NonPublic);
                    using (var okno = new MainForm())
                    {
                        // "Wylicz" with no schedule saved yet: the list of saved schedules is empty; cancelled
                        uruchom.Invoke(okno, new object[] { dodatek });
                        anuluj = false;
                        // the order list's "Przelicz harmonogram" for one order saves the first schedule
                        widok.SelectRow(0);
                        Akcja(lista, "przeliczlHarmonogram");
                        // both orders picked in the add-on: the other one computed into that schedule and saved; then
                        // the schedule loaded again
                        uruchom.Invoke(okno, new object[] { dodatek });
                        uruchom.Invoke(okno, new object[] { dodatek });
                    }
                    Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM SerializacjaHarmonogramu WHERE GCRecord IS NULL")));
                    Assert.Equal(2, Convert.ToInt32(Sql("SELECT COUNT(*) FROM SerializacjaOperacjiHarmonogramu WHERE GCRecord IS NULL")));
                }, okno =>
                {
                    if (okno is ListaZlecenView zlecenia)
                    {
                        var wiersze = Pole<GridView>(zlecenia, "gridViewZlecenia");
                        wiersze.SelectRow(0);
                        wiersze.SelectRow(1);
                        Pole<DevExpress.XtraEditors.SimpleButton>(zlecenia, "simpleButtonWybierz").PerformClick();
                        return true;
                    }
                    if (okno is ListaHarmonogramowView harmonogramy)
                    {
                        zapisaneHarmonogramy.Add(Pole<GridView>(harmonogramy, "gridViewHarmonogramy").DataRowCount);
                        Pole<GridView>(harmonogramy, "gridViewHarmonogramy").FocusedRowHandle = 0;
                        Pole<DevExpress.XtraEditors.SimpleButton>(harmonogramy, anuluj ? "buttonAnuluj" : "buttonWybierz").PerformClick();
                        return true;
                    }
                    if (okno.GetType().Name == "MessageBoxForm" && widoki.Count < zapisaneHarmonogramy.Count)
                    {
                        // after a saved schedule is chosen (the database update's questions come before): "Czy chcesz
                        // wybrać również zamówienia?", no
                        okno.DialogResult = DialogResult.No;
                        return true;
                    }
                    if (okno is HarmonogramView harmonogram)
                    {
                        widoki.Add(harmonogram.Wiersze.Where(w => w.Operacja != null).Select(w => w.Zasob + " " + w.Poczatek + " - " + w.Koniec).ToList());
                        harmonogram.DialogResult = DialogResult.OK;
                        return true;
                    }
                    return false;
                });
            }
            finally
            {
                kontenerFabryki.SetValue(null, poprzedniKontener);
            }

            Assert.Equal(new[] { 0, 1, 1 }, zapisaneHarmonogramy);
            // one after the other on the lathe in tomorrow's shift; loaded again as saved
            var jutro = DateTime.Today.AddDays(1);
            Assert.Equal(new[] { "Tokarka " + jutro.AddHours(6) + " - " + jutro.AddHours(12), "Tokarka " + jutro.AddHours(12) + " - " + jutro.AddHours(18) }, widoki[0]);
            Assert.Equal(widoki[0], Assert.Single(widoki.Skip(1)));
        }
    }
}
