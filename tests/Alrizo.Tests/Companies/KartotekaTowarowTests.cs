using System.Linq;
using AppTools;
using Alrizo.Baza;
using Alrizo.DbMagazyn;
using Alrizo.Tests.SqlServer;
using DevExpress.XtraBars;
using Xunit;

namespace Alrizo.Tests.Companies
{
    using Magazyn = Alrizo.Types.Magazyn;

    /// <summary>
    /// The goods list (A24) opened from the main menu with the Subiekt GT connector behind Db.Mag, logged in to a
    /// company database made by the README's scripts: the list names its feature columns after the company's custom
    /// fields of goods (pw_Pole, read by the connector's own SQL).
    /// </summary>
    [Collection("OknaProgramu")]
    public class KartotekaTowarowTests
    {
        public KartotekaTowarowTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        [Fact]
        public void ListaTowarowZMenuNazywaCechyPolamiWlasnymiFirmy()
        {
            string baza = FirmaSql.Utworz("FirmaTow", true);
            var loader = new SubiektMagazynLoader();
            var magazyn = new Magazyn();
            Assert.True(loader.ZalogujDoMagazynu(magazyn, baza, "Alrizo", SerwerSql.Polaczenie("Alrizo"), "Szef", "", "alrizo", "alrizo", false, SerwerSql.Serwer));
            magazyn.KonkretnyMagazyn = loader.UtworzKonkretnyMagazyn(magazyn);
            var poprzedni = Db.Mag;
            typeof(Db).GetProperty("Mag").SetValue(null, magazyn);
            try
            {
                using (var okno = new MainForm())
                {
                    okno.Show();
                    var pozycja = okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.GUI.Forms.WybSkladnik");
                    pozycja.PerformClick();
                    var lista = Assert.IsType<Alrizo.GUI.Forms.WybSkladnik>(Assert.Single(okno.MdiChildren));

                    Assert.Equal("Kolor", lista.gridTowView.Columns["Cecha1"].Caption);
                    Assert.Equal("Wymiar", lista.gridTowView.Columns["Cecha2"].Caption);
                    Assert.Equal("Pole3", lista.gridTowView.Columns["Cecha3"].Caption);

                    lista.Close();
                    okno.Close();
                }
            }
            finally
            {
                typeof(Db).GetProperty("Mag").SetValue(null, poprzedni);
            }
        }
    }
}
