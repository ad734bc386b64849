using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AppTools;
using Alrizo.Baza.Modele.Raporty;
using Alrizo.Baza.Tabele;
using Alrizo.GUI.Forms.Dokumenty;
using Alrizo.GUI.Forms.Raporty;
using Alrizo.Types;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    [Collection("OknaProgramu")]
    public class EdycjaRaportuTests
    {
        public EdycjaRaportuTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        [Fact]
        public void EdycjaPozycjiBrakowZmieniaIlosciIUstawiaMagazynAPotwierdzenieRaportuLiczySumeBrakow()
        {
            XpoTowary produkt;
            using (var uow = new UnitOfWork(XpoDefault.DataLayer))
            {
                produkt = new XpoTowary(uow) { TowId = 9401, MagazynId = 1, TypSkladnika = "P" };
                uow.CommitChanges();
            }
            var raport = new RaportZleceniaProdukcyjnego
            {
                RaportowanyProdukt = produkt,
                RaportowanaIloscProduktu = 10,
                RaportowanaIloscBrakow = 0,
                ListaBrakowDoPrzychodowania = new List<ZawDokumentu>
                {
                    new ZawDokumentu { TowId = 9401, Kod = "PRD-1", Ilosc = 2 },
                    new ZawDokumentu { TowId = 9402, Kod = "PRD-2", Ilosc = 1 }
                }
            };

            // the rejects editor that the report window opens: one quantity changed, one row removed
            using (var edycja = new EdycjaZawartosciDokumentuView(raport.ListaBrakowDoPrzychodowania, 77))
            {
                edycja.Show();
                var widok = pole<GridView>(edycja, "gridView");
                widok.FocusedRowHandle = 0;
                pole<SpinEdit>(edycja, "spinIlosc").Value = 3;
                pole<SimpleButton>(edycja, "cmdZmien").PerformClick();
                widok.FocusedRowHandle = 1;
                pole<SimpleButton>(edycja, "cmdUsun").PerformClick();
                pole<SimpleButton>(edycja, "cmdOK").PerformClick();

                var pozycja = Assert.Single(edycja.ZawartoscDokumentu);
                Assert.Equal(3m, pozycja.Ilosc);
                Assert.Equal(77, pozycja.IdMagazynu);
                // the report's own list is untouched until the caller takes the result
                Assert.Equal(2, raport.ListaBrakowDoPrzychodowania.Count);
                raport.ListaBrakowDoPrzychodowania = edycja.ZawartoscDokumentu;
            }

            // the report window shows the product and, on "Realizuj", takes the rejects total
            using (var okno = new EdycjaRaportuView(raport))
            {
                okno.Show();
                Assert.Equal(produkt.Nazwa + "/" + produkt.Kod, pole<TextEdit>(okno, "textEditProdukt").Text);
                pole<SimpleButton>(okno, "simpleButtonRealizuj").PerformClick();
                Assert.Equal(3m, raport.RaportowanaIloscBrakow);
                okno.Close();
            }
        }

        [Fact]
        public void RaportZapisanyWAudycieWracaZProduktem()
        {
            XpoTowary produkt;
            using (var uow = new UnitOfWork(XpoDefault.DataLayer))
            {
                produkt = new XpoTowary(uow) { TowId = 9403, MagazynId = 1, TypSkladnika = "P" };
                uow.CommitChanges();
            }

            // the report is kept in the audit as JSON text and read back from it
            var audyt = new Alrizo.Baza.Tabele.Audit.RaportZleceniaAudit { ZdeserializowanDane = new RaportZleceniaProdukcyjnego { RaportowanyProdukt = produkt } };
            var odczytany = new Alrizo.Baza.Tabele.Audit.RaportZleceniaAudit { Dane = audyt.Dane }.ZdeserializowanDane;

            Assert.NotNull(odczytany.RaportowanyProdukt);
            Assert.Equal(produkt.Oid, odczytany.RaportowanyProdukt.Oid);
        }
    }
}
