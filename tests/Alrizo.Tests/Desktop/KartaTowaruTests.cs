using System;
using System.Linq;
using AppTools;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Towary;
using Alrizo.GUI.Forms;
using Alrizo.Tests.AddOns;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    /// <summary>Dialogs of the product card (A24, EditTowar): price levels and the product's machines.</summary>
    [Collection("OknaProgramu")]
    public class KartaTowaruTests
    {
        public KartaTowaruTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        [Fact]
        public void PoziomCenyIMaszynaTowaruZapisujaSieDlaTowaru()
        {
            MagazynTestowy.ZMagazynem(() =>
            {
                var oid = StrukturaWariantuTests.ZapiszWariant(Guid.NewGuid().ToString("N").Substring(0, 6));
                int towId;
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var poziom = new PoziomCeny(sesja) { Nazwa = "Hurt" + oid, Modyfikator = 0.9m };
                    poziom.Save();
                    new XpoMaszyny(sesja) { Symbol = "CNC" + oid, Nazwa = "Centrum", Opis = "" }.Save();
                    var produkt = sesja.GetObjectByKey<XpoWarianty>(oid).Produkt;
                    towId = produkt.TowId;

                    // "Poziomy cen": the chosen level is given to the product with the level's modifier
                    using (var poziomy = new PoziomyCenTowarView(sesja, produkt))
                    {
                        poziomy.Show();
                        poziomy.WybranyKandydat = poziomy.ObiektyKandydatow.Cast<PoziomCeny>().Single(p => p.Nazwa == "Hurt" + oid);
                        poziomy.DodajWybranego();
                        Assert.DoesNotContain(poziomy.ObiektyKandydatow, p => ((PoziomCeny)p).Nazwa == "Hurt" + oid);
                        poziomy.ZapiszIZamknij();
                    }

                    // "Maszyny": the machine taken from the dictionary belongs to the product
                    using (var maszyny = new SlowTowMasz(produkt, true, null))
                    {
                        maszyny.Show();
                        maszyny.WybranyKandydat = maszyny.ObiektyKandydatow.Cast<XpoMaszyny>().Single(m => m.Symbol == "CNC" + oid);
                        maszyny.DodajWybranego();
                        maszyny.ZapiszIZamknij();
                    }
                }
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var poziomTowaru = Assert.Single(new XPCollection<PoziomCenyTowar>(sesja, new BinaryOperator("IdTowaru", towId)));
                    Assert.Equal(0.9m, poziomTowaru.Modyfikator);
                    Assert.Equal("Hurt" + oid, poziomTowaru.NazwaPoziomuCeny);
                    var produkt = sesja.GetObjectByKey<XpoWarianty>(oid).Produkt;
                    Assert.Equal("CNC" + oid, Assert.Single(produkt.Maszyny.Cast<XpoTowarMaszyny>()).Maszyna.Symbol);
                }
                StrukturaWariantuTests.UsunKartoteki(oid);
            });
        }
    }
}
