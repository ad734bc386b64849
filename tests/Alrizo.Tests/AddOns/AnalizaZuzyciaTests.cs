using System;
using System.Linq;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Dodatki.AnalizaZuzycia.Serwisy;
using Alrizo.Tests.Baza;
using Xunit;

namespace Alrizo.Tests.AddOns
{
    [Collection("Baza")]
    public class AnalizaZuzyciaTests
    {
        public AnalizaZuzyciaTests()
        {
            BazaTestowa.Przygotuj();
        }

        [Fact]
        public void OrdersOfOneVariant_AreSummedIntoOneModel()
        {
            var przyjecie = new DateTime(2032, 3, 10);
            using (var sesja = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                var produkt = new XpoTowary(sesja) { TowId = 501, MagazynId = 1, TypSkladnika = "P" };
                var material = new XpoTowary(sesja) { TowId = 502, MagazynId = 1, TypSkladnika = "M" };
                var wariant = new XpoWarianty(sesja, produkt) { Nazwa = "W-501" };
                for (int i = 1; i <= 2; i++)
                {
                    var zlecenie = new XpoZlecenia(sesja) { TypZlecenia = "Z", Rok = 2032, Nr = 500 + i, ProduktGlowny = produkt, Ilosc = i * 2, IloscPlan = i * 2, NazwaWariantu = wariant.Nazwa, DataPrzyjecia = przyjecie };
                    zlecenie.Save();
                    // 3 of the material per product
                    new XpoZleceniaSkladniki(sesja, zlecenie, null, material, null, 1, 3, 3, 1, null, 0, 0, null).Save();
                    zlecenie.SetZlec();
                    zlecenie.ZlecenieGlowne.IloscWymagana = i * 2;
                }
                sesja.CommitChanges();
            }

            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                var modele = new SerwisAnalizProdukcjiWariantu(sesja)
                    .WygenerujModeleAnalizy(przyjecie.AddDays(-1), przyjecie.AddDays(30), typeof(XpoWarianty)).ToList();

                var model = Assert.Single(modele);
                Assert.Equal("W-501", model.Identyfikator);
                Assert.Equal(6m, model.IloscPlanowana);
                var skladnik = Assert.Single(model.Skladniki);
                Assert.Equal(18m, skladnik.PlanowaneZuzycie);
                Assert.Equal(0m, skladnik.RzeczywisteZuzycie);
            }
        }

        [Fact]
        public void OrdersOfOneVariant_WithDifferentComponents_AreSummedByComponent()
        {
            var przyjecie = new DateTime(2033, 4, 10);
            using (var sesja = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                var produkt = new XpoTowary(sesja) { TowId = 511, MagazynId = 1, TypSkladnika = "P" };
                var material1 = new XpoTowary(sesja) { TowId = 512, MagazynId = 1, TypSkladnika = "M" };
                var material2 = new XpoTowary(sesja) { TowId = 513, MagazynId = 1, TypSkladnika = "M" };
                var wariant = new XpoWarianty(sesja, produkt) { Nazwa = "W-511" };
                for (int i = 1; i <= 2; i++)
                {
                    var zlecenie = new XpoZlecenia(sesja) { TypZlecenia = "Z", Rok = 2033, Nr = 510 + i, ProduktGlowny = produkt, Ilosc = i * 2, IloscPlan = i * 2, NazwaWariantu = wariant.Nazwa, DataPrzyjecia = przyjecie };
                    zlecenie.Save();
                    // the first order takes 3 of material 1 and 1 of material 2 per product, the second only material 2
                    if (i == 1)
                        new XpoZleceniaSkladniki(sesja, zlecenie, null, material1, null, 1, 3, 3, 1, null, 0, 0, null).Save();
                    new XpoZleceniaSkladniki(sesja, zlecenie, null, material2, null, 1, 1, 1, 2, null, 0, 0, null).Save();
                    zlecenie.SetZlec();
                    zlecenie.ZlecenieGlowne.IloscWymagana = i * 2;
                }
                sesja.CommitChanges();
            }

            using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
            {
                // the materials' own codes, from their catalogue rows
                foreach (var material in sesja.Query<XpoTowary>().Where(t => t.TowId == 512 || t.TowId == 513))
                    material.TowarWidok = new XpoTowView(sesja) { TowId = material.TowId, Kod = "M-" + material.TowId };
                var model = Assert.Single(new SerwisAnalizProdukcjiWariantu(sesja)
                    .WygenerujModeleAnalizy(przyjecie.AddDays(-1), przyjecie.AddDays(30), typeof(XpoWarianty)));

                // material 1: 3 * 2; material 2: 1 * 2 + 1 * 4
                Assert.Equal(new[] { 6m, 6m }, model.Skladniki.Select(s => s.PlanowaneZuzycie).ToArray());
            }
        }
    }
}
