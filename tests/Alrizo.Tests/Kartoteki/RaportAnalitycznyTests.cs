using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using AppTools;
using Alrizo.Baza;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Xunit;

namespace Alrizo.Tests.Kartoteki
{
    /// <summary>
    /// The analytical report with materials (A38) from the main menu's "Zestawienia", with the Subiekt GT connector
    /// behind Db.Mag on a company database.
    /// </summary>
    [Collection("OknaProgramu")]
    public class RaportAnalitycznyTests
    {
        public RaportAnalitycznyTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        private static object wartosc(object wiersz, string nazwa)
        {
            return wiersz.GetType().GetProperty(nazwa).GetValue(wiersz, null);
        }

        /// <summary>
        /// An order of this month for the company's product with the company's sheet metal as its material: the
        /// report lists the material under the order's number, with the product and the warehouse the material is
        /// taken from.
        /// </summary>
        [Fact]
        public void RaportPokazujeMaterialZleceniaZMagazynemFirmy()
        {
            Alrizo.Tests.Companies.KartotekaTowarowTests.NaFirmie(baza =>
            {
                Db.CheckTow();
                string numer;
                // the material is taken from the company's first warehouse (the goods card's warehouse)
                Db.Mag.FillMagazyny();
                int idMagazynu = Db.Mag.DsMagazyn.Magazyny[0].ID;
                string symbolMagazynu = Db.Mag.DsMagazyn.Magazyny[0].Symbol;
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var produkt = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "SZAFKA")).Towar;
                    produkt.TypSkladnika = "P";
                    produkt.Save();
                    var material = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "BLACHA-2")).Towar;
                    material.MagazynId = idMagazynu;
                    material.Save();
                    var zlecenie = new XpoZlecenia(sesja) { TypZlecenia = "Z", Rok = DateTime.Now.Year, Nr = 1, ProduktGlowny = produkt, Ilosc = 5, IloscPlan = 5, DataPrzyjecia = DateTime.Now.AddDays(-1) };
                    zlecenie.Save();
                    var skladnikProduktu = new XpoZleceniaSkladniki(sesja, zlecenie, null, produkt, null, 1, 1, 1, 1, null, 0, 0, null);
                    var skladnikMaterialu = new XpoZleceniaSkladniki(sesja, zlecenie, skladnikProduktu, material, null, 1, 2, 2, 1, null, 0, 1, null);
                    skladnikProduktu.Save();
                    skladnikMaterialu.Save();
                    // the product's production order, as balancing gives it
                    var zlecProd = new XpoZleceniaProdukcyjne(sesja) { Skladnik = skladnikProduktu, Zlecenie = zlecenie, Ilosc = 5, IloscPlan = 5, Numer = 0 };
                    zlecProd.Save();
                    skladnikProduktu.Zlecprod = zlecProd;
                    skladnikProduktu.Save();
                    numer = zlecProd.PelnyNumer;
                }

                Desktop.WatekOkien.Uruchom(() =>
                {
                    using (var okno = new MainForm())
                    {
                        okno.Show();
                        okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.GUI.Forms.Raporty.RaportAnalitycznyZMaterialamiView").PerformClick();
                        var raport = Assert.IsType<Alrizo.GUI.Forms.Raporty.RaportAnalitycznyZMaterialamiView>(Assert.Single(okno.MdiChildren));
                        pole<SimpleButton>(raport, "btnOdswiezWidok").PerformClick();

                        var wiersze = ((IEnumerable)pole<GridControl>(raport, "gcRaportAnalityczny").DataSource).Cast<object>().ToList();
                        var blacha = wiersze.Single(w => (string)wartosc(w, "TowarKod") == "BLACHA-2");
                        Assert.Equal(numer, wartosc(blacha, "ZlecenieNumer"));
                        Assert.Equal("SZAFKA", wartosc(blacha, "ProduktGlownyKod"));
                        Assert.Equal("Aktywne", wartosc(blacha, "StatusZlecenia"));
                        Assert.Equal(symbolMagazynu, wartosc(blacha, "MagazynKod"));
                        raport.Close();
                        okno.Close();
                    }
                });
            });
        }
    }
}
