using System.Linq;
using AppTools;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Tests.Companies;
using Alrizo.Tests.SqlServer;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using Xunit;

namespace Alrizo.Tests.Connectors
{
    using Magazyn = Alrizo.Types.Magazyn;

    /// <summary>
    /// The goods list (Słowniki → Kartoteka towarów i struktury) with nexo WWW (005) as the warehouse module, logged in
    /// to a nexo company database made by the README's script, the program's objects in a new program database.
    /// </summary>
    [Collection("OknaProgramu")]
    public class NexoWwwTowaryTests
    {
        public NexoWwwTowaryTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        /// <summary>After the program's refresh of the goods (Db.CheckTow, as its database update runs it) the list shows nexo's goods.</summary>
        [Fact]
        public void ListaTowarowZMenuPokazujeTowaryFirmyNexo()
        {
            string firma = SerwerSql.NowaBaza("FirmaNexoTow");
            FirmaSql.Wykonaj(firma, "firma-nexo.sql");
            string bazaProgramu = FirmaSql.BazaProgramu("AlrizoNexoTow");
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
                using (var okno = new MainForm())
                {
                    okno.Show();
                    ListaZlecen.EkranZMenu.Otworz<Alrizo.GUI.Forms.WybSkladnik>(okno, "Alrizo.GUI.Forms.WybSkladnik", lista =>
                    {
                    var towary = Enumerable.Range(0, lista.gridTowView.DataRowCount)
                        .Select(i => (string)lista.gridTowView.GetRowCellValue(i, "Kod") + " " + (string)lista.gridTowView.GetRowCellValue(i, "Nazwa")).ToList();

                    Assert.Equal(new[] { "BLACHA-2 Blacha 2 mm", "SRUBA-M8 Śruba M8", "SZAFKA Szafka metalowa" }, towary.OrderBy(t => t));
                    lista.Close();
                    });
                    okno.Close();
                }
            }
            finally
            {
                XpoDefault.DataLayer = poprzedniaWarstwa;
                typeof(Db).GetProperty("Mag").SetValue(null, poprzedni);
            }
        }
    }
}
