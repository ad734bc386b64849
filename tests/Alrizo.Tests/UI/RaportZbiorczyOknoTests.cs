using System.Collections.Generic;
using System.Reflection;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Tests.Baza;
using Alrizo.Types;
using Alrizo.UI.Reports;
using AppTools;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Alrizo.Tests.UI
{
    [Collection("Baza")]
    public class RaportZbiorczyOknoTests
    {
        public RaportZbiorczyOknoTests()
        {
            BazaTestowa.Przygotuj();
        }

        [Fact]
        public void RaportZbiorczyZbieraMaterialZleceniaAGdyMagazynNieOdpowiadaPomijaCeche()
        {
            MyMsgBox.CzyWyswietlac = false;
            XpoZleceniaProdukcyjne produkcyjne;
            using (var sesja = FabrykaSesjiXpo.GetNewUnitOfWork())
            {
                var produkt = new XpoTowary(sesja) { TowId = 711, MagazynId = 1, TypSkladnika = "P" };
                var zlecenie = new XpoZlecenia(sesja) { TypZlecenia = "Z", Rok = 2026, Nr = 711, ProduktGlowny = produkt, Ilosc = 4, IloscPlan = 4 };
                zlecenie.Save();
                zlecenie.SetZlec();
                sesja.CommitChanges();
                produkcyjne = zlecenie.ZlecenieGlowne;
                // the product's technology is copied into the order (its part)
                produkcyjne.SetTechno();
                sesja.CommitChanges();
            }

            // as template 24 fills it: one row per component of the order; the test warehouse gives no features
            using (var okno = new Raport24())
            {
                okno.Add(new SkladnikZlecenia { Nazwa = "Pręt fi 40", Kod = "PR-40", IdTowaru = 55 }, produkcyjne);
                okno.Show();
                var widok = (GridView)typeof(Raport24).GetField("gridViewRaport", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(okno);

                Assert.Equal(1, widok.RowCount);
                var wiersz = (RekordRaportu24)widok.GetRow(0);
                Assert.Equal("Pręt fi 40", wiersz.Material);
                Assert.Equal(produkcyjne.PelnyNumer, wiersz.NumerZlecenia);
                Assert.Equal("4", wiersz.Ilosc);
                Assert.Null(wiersz.Cecha);
                okno.Close();
            }
        }
    }
}
