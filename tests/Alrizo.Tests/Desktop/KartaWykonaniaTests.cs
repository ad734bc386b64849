using System;
using System.Linq;
using AppTools;
using Alrizo.Baza.Core;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Tests.AddOns;
using DevExpress.Xpo;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    /// <summary>The execution card of a sub-order (order list, "Karta wykonania") built from a saved order.</summary>
    [Collection("OknaProgramu")]
    public class KartaWykonaniaTests
    {
        public KartaWykonaniaTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        [Fact]
        public void KartaWykonaniaPokazujeOperacjePodzleceniaWKolejnosci()
        {
            MagazynTestowy.ZMagazynem(() =>
            {
                int oid;
                using (var uow = new UnitOfWork(XpoDefault.DataLayer))
                {
                    var zlecenie = new XpoZlecenia(uow) { TypZlecenia = "K" + Guid.NewGuid().ToString("N").Substring(0, 5), Rok = DateTime.Now.Year, Nr = 7, Ilosc = 3 };
                    var zp = new XpoZleceniaProdukcyjne(uow) { Zlecenie = zlecenie, ZlecenieGlowne = true, Ilosc = 3 };
                    zlecenie.ZlecProd.Add(zp);
                    var montaz = OperacjeSerwis.UtworzNowaOperacje(uow);
                    montaz.Nazwa = "Montaż";
                    var ciecie = OperacjeSerwis.UtworzNowaOperacje(uow);
                    ciecie.Nazwa = "Cięcie";
                    new XpoZleceniaOperacje(uow) { Zlecenie = zp, Operacja = montaz, NrOperacji = "20", Kolejnosc = 2, Ilosc = 3, Tj = 4 };
                    new XpoZleceniaOperacje(uow) { Zlecenie = zp, Operacja = ciecie, NrOperacji = "10", Kolejnosc = 1, Ilosc = 3, Tpz = 15, Tj = 1 };
                    uow.CommitChanges();
                    oid = zp.Oid;
                }

                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var karta = new RapWykZlec();
                    karta.ArgZlec = sesja.GetObjectByKey<XpoZleceniaProdukcyjne>(oid);
                    var wiersze = (System.Collections.Generic.List<RapWykZlec.WierszKarty>)karta.DataSource;
                    Assert.Equal(new[] { "Cięcie", "Montaż" }, wiersze.Select(w => w.Operacja));
                    Assert.Equal(15m, wiersze[0].Tpz);
                    karta.CreateDocument();
                    Assert.NotEmpty(karta.Pages);
                }
            });
        }
    }
}
