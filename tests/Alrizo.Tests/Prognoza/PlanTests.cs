// Waits for Prognoza to build (045: Prognoza*.cs stay out until WybSkladnik builds; and 029 must embed its Properties/Resources for FormLay,
// and give DsSkladniki.ZamowieniaOryginalne an empty default). Rename to PlanTests.cs then; it passed with those in place.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alrizo.Baza.Ds;
using Alrizo.Baza.Tabele;
using Alrizo.GUI.Forms;
using Alrizo.Tests.Baza;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.Prognoza
{
    [Collection("Baza")]
    public class PlanTests
    {
        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        [Fact]
        public void PlanWyliczaZapotrzebowanieMaterialuZeStrukturyProduktu()
        {
            BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
            MagazynPrognozy.ZMagazynem(ds =>
            {
                var sesja = new Session(XpoDefault.DataLayer);
                var produkt = ZamowieniaTests.Produkt(sesja, 7301, "KOMODA");
                var deska = ZamowieniaTests.Produkt(sesja, 7302, "LISTWA", "M");
                new XpoSkladniki(sesja) { Skladnik = deska, ParentWariant = produkt.DomyslnyWariant, Ilosc = 3 }.Save();

                using (var okno = new Alrizo.GUI.Forms.Prognoza(sesja, new Dictionary<XpoTowary, decimal> { { produkt, 5 } }, false))
                {
                    okno.Show();
                    Assert.Equal(1, pole<DsSkladniki>(okno, "dsProd").Skladniki.Count);

                    pole<SimpleButton>(okno, "cmdWylicz").PerformClick();

                    var wynik = pole<DsSkladniki>(okno, "dsWynik").Skladniki.Single(s => s.Kod == "LISTWA");
                    // 3 per piece, 5 pieces planned
                    Assert.Equal(15m, wynik.Ilosc);
                    okno.Close();
                }
            });
        }
    }
}
