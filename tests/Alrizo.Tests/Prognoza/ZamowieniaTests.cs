using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tasks;
using Alrizo.GUI.Forms.Zamowienia;
using Alrizo.Tests.Baza;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Alrizo.Tests.Prognoza
{
    [Collection("Baza")]
    public class ZamowieniaTests
    {
        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        internal static XpoTowary Produkt(Session sesja, int towId, string kod, string typ = "P")
        {
            var towar = new XpoTowary(sesja) { TowId = towId, TypSkladnika = typ };
            towar.Save();
            var widok = new XpoTowView(sesja) { TowId = towId, Kod = kod, Nazwa = "Towar " + kod, Towar = towar };
            widok.Save();
            towar.TowarWidok = widok;
            towar.Save();
            return towar;
        }

        [Fact]
        public void ListaZamowienPokazujeZamowieniaIZwracaPozycjeDoRealizacjiWybranego()
        {
            BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
            var termin = DateTime.Now.Date.AddDays(5);

            MagazynPrognozy.ZMagazynem(magazyn =>
            {
                var sesja = new Session(XpoDefault.DataLayer);
                var produkt = Produkt(sesja, 7001, "STOL");
                var zk = magazyn.Ds.Zamowienia.AddZamowieniaRow(11, "ZK 1/2026", "Z-77", "ZK", "ODB1", DateTime.Now.Date, termin, "jan", "", "Czynne", "", true, "", 1);
                magazyn.Ds.ZamowieniaPozycje.AddZamowieniaPozycjeRow(1, zk, 7001, "STOL", "Stół", 10, 4, 6, "", "", "", "");
                // a line of goods that Alrizo does not know
                magazyn.Ds.ZamowieniaPozycje.AddZamowieniaPozycjeRow(2, zk, 9999, "OBCY", "Obcy", 3, 0, 3, "", "", "", "");

                using (var okno = new ZamowieniaView(sesja, false))
                {
                    okno.PokazWTrybieWyboruZamowien();
                    okno.Show();
                    var widok = pole<GridView>(okno, "gridViewZamowienia");
                    Assert.Equal(1, widok.RowCount);
                    widok.SelectRow(0);
                    Assert.Equal(2, pole<GridView>(okno, "gridViewPozycje").RowCount);

                    var pozycja = Assert.Single(okno.PobierzListePozycjiNaWybranychZamowieniach(true));
                    Assert.Same(produkt, pozycja.Towar);
                    Assert.Equal(6m, pozycja.Ilosc);
                    Assert.Equal("ZK 1/2026", pozycja.Zamowienia.Single().NumerZamowienia);

                    var plan = okno.PobierzWybranePozycjeDoAnalizy(false);
                    Assert.Equal(10m, plan[termin][produkt].Ilosc);
                    okno.Close();
                }
            });
        }

        [Fact]
        public void ZatwierdzonePozycjeZamowieniaDajaZapisaneZleceniaProdukcyjne()
        {
            BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
            MagazynPrognozy.ZMagazynem(magazyn =>
            {
                var sesja = new Session(XpoDefault.DataLayer);
                var produkt = Produkt(sesja, 7101, "SZAFA");
                var plyta = Produkt(sesja, 7102, "PLYTA", "M");
                // a product gets its first variant when it is saved
                var wariant = produkt.DomyslnyWariant;
                new XpoSkladniki(sesja) { Skladnik = plyta, ParentWariant = wariant, Ilosc = 4 }.Save();
                var zk = magazyn.Ds.Zamowienia.AddZamowieniaRow(21, "ZK 2/2026", "", "ZK", "ODB2", DateTime.Now.Date, DateTime.Now.Date.AddDays(9), "jan", "", "Czynne", "", true, "", 1);
                magazyn.Ds.ZamowieniaPozycje.AddZamowieniaPozycjeRow(1, zk, 7101, "SZAFA", "Szafa", 3, 0, 3, "", "", "", "");

                using (var okno = new ZamowieniaView(sesja, false))
                {
                    // as the "Generuj zlecenia" button: quantities and variants of the order's lines (the dialog that
                    // shows them for correction is left as it is), then the accepted lines give the orders
                    var wybor = new WyborWariantuDlaPozycjiZamowienia();
                    var wyniki = ZleceniaLogika.Instancja.WyliczIlosciIWariantyZPodsumowaniemBledow(sesja, zk, wybor.WybierzWariantDlaTowaru, wybor);
                    var wynik = Assert.Single(wyniki);
                    Assert.True(wynik.GenerowacZlecenie, string.Join("; ", wynik.ListaBledow));
                    var opis = okno.UtworzZlecenia(wyniki, wybor.WybierzWariantDlaTowaru);
                    Assert.Contains("ZK 2/2026", opis);
                }

                using (var nowa = new Session(XpoDefault.DataLayer))
                {
                    var zlecenie = Assert.Single(nowa.Query<XpoZlecenia>().Where(z => z.IdZamowienia == 21).ToList());
                    Assert.Equal(7101, zlecenie.ProduktGlowny.TowId);
                    Assert.Equal(3m, zlecenie.IloscPlan);
                    Assert.Equal("ODB2", zlecenie.KodOdbiorcy);
                }
            });
        }

        [Fact]
        public void PozycjaProduktuBezStrukturyNieDajeZlecenia()
        {
            BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
            MagazynPrognozy.ZMagazynem(magazyn =>
            {
                var sesja = new Session(XpoDefault.DataLayer);
                Produkt(sesja, 7501, "KRZESLO");
                var zk = magazyn.Ds.Zamowienia.AddZamowieniaRow(31, "ZK 3/2026", "", "ZK", "ODB3", DateTime.Now.Date, DateTime.Now.Date.AddDays(3), "jan", "", "Czynne", "", true, "", 1);
                magazyn.Ds.ZamowieniaPozycje.AddZamowieniaPozycjeRow(1, zk, 7501, "KRZESLO", "Krzesło", 2, 0, 2, "", "", "", "");

                using (var okno = new ZamowieniaView(sesja, false))
                {
                    var wybor = new WyborWariantuDlaPozycjiZamowienia();
                    var wyniki = ZleceniaLogika.Instancja.WyliczIlosciIWariantyZPodsumowaniemBledow(sesja, zk, wybor.WybierzWariantDlaTowaru, wybor);
                    Assert.False(Assert.Single(wyniki).GenerowacZlecenie);
                    Assert.Equal("Brak pozycji do generowania zleceń", okno.UtworzZlecenia(wyniki, wybor.WybierzWariantDlaTowaru));
                }
                Assert.Empty(new Session(XpoDefault.DataLayer).Query<XpoZlecenia>().Where(z => z.IdZamowienia == 31).ToList());
            });
        }

        private class WyborWariantuZPozycji : WyborWariantuDlaPozycjiZamowienia
        {
            public XpoWarianty Wariant;

            public override Dictionary<Alrizo.Types.DatasetMagazyn.ZamowieniaPozycjeRow, XpoWarianty> WybierzWariantyDlaZamowienia(Alrizo.Types.DatasetMagazyn.ZamowieniaRow zamowienie, Dictionary<Alrizo.Types.DatasetMagazyn.ZamowieniaPozycjeRow, XpoTowary> pozycjeZamowienia, Session sesja)
            {
                return pozycjeZamowienia.Keys.ToDictionary(p => p, p => Wariant);
            }
        }

        [Fact]
        public void PozycjaDostajeWariantWybranyDlaPozycji()
        {
            BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
            MagazynPrognozy.ZMagazynem(magazyn =>
            {
                var sesja = new Session(XpoDefault.DataLayer);
                var produkt = Produkt(sesja, 7201, "REGAL");
                var plyta = Produkt(sesja, 7202, "LISTWA", "M");
                // the default variant has no structure; the one chosen for the line has
                var wybrany = new XpoWarianty(sesja) { Nazwa = "Wysoki", Produkt = produkt };
                wybrany.Save();
                new XpoSkladniki(sesja) { Skladnik = plyta, ParentWariant = wybrany, Ilosc = 2 }.Save();
                Assert.NotSame(wybrany, produkt.DomyslnyWariant);
                var zk = magazyn.Ds.Zamowienia.AddZamowieniaRow(41, "ZK 4/2026", "", "ZK", "ODB4", DateTime.Now.Date, DateTime.Now.Date.AddDays(4), "jan", "", "Czynne", "", true, "", 1);
                magazyn.Ds.ZamowieniaPozycje.AddZamowieniaPozycjeRow(1, zk, 7201, "REGAL", "Regał", 5, 0, 5, "", "", "", "");

                var wybor = new WyborWariantuZPozycji { Wariant = wybrany };
                var wynik = Assert.Single(ZleceniaLogika.Instancja.WyliczIlosciIWariantyZPodsumowaniemBledow(sesja, zk, wybor.WybierzWariantDlaTowaru, wybor));
                Assert.True(wynik.GenerowacZlecenie, string.Join("; ", wynik.ListaBledow));
                Assert.Same(wybrany, wynik.Wariant);
            });
        }
    }
}
