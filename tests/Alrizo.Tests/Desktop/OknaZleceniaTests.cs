using System;
using System.Linq;
using System.Reflection;
using AppTools;
using Alrizo.Baza.Forms;
using Alrizo.Baza.Tabele;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    [Collection("OknaProgramu")]
    public class OknaZleceniaTests
    {
        public OknaZleceniaTests()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        private static int zapiszZlecenie(string typ, string uwagi, string opis)
        {
            using (var uow = new UnitOfWork(XpoDefault.DataLayer))
            {
                var zlecenie = new XpoZlecenia(uow) { TypZlecenia = typ, Rok = DateTime.Now.Year, Nr = 1, Ilosc = 2, Uwagi = uwagi, Opis = opis };
                var glowne = new XpoZleceniaProdukcyjne(uow) { Zlecenie = zlecenie, ZlecenieGlowne = true, Ilosc = 2 };
                zlecenie.ZlecProd.Add(glowne);
                uow.CommitChanges();
                return zlecenie.Oid;
            }
        }

        [Fact]
        public void UwagiIOpisJednegoZleceniaZapisujaSieAGrupowoPustePoleNieZmieniaZlecen()
        {
            var typ = "U" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var oid = zapiszZlecenie(typ, "stare uwagi", "stary opis");

            // the card print asks for notes and description of one order: they are saved in it
            using (var sesja = new Session(XpoDefault.DataLayer))
            using (var okno = new EditUwagiIOpisZlecenia(oid, sesja))
            {
                okno.Show();
                Assert.Equal("stare uwagi", pole<MemoEdit>(okno, "memoUwagi").Text);
                pole<MemoEdit>(okno, "memoUwagi").Text = "nowe uwagi";
                pole<SimpleButton>(okno, "cmdZapisz").PerformClick();
            }
            using (var sesja = new Session(XpoDefault.DataLayer))
            {
                var zlecenie = sesja.GetObjectByKey<XpoZlecenia>(oid);
                Assert.Equal("nowe uwagi", zlecenie.Uwagi);
                Assert.Equal("stary opis", zlecenie.Opis);

                // for a group of orders only the filled fields are carried over
                using (var grupowo = new EditUwagiIOpisZlecenia(sesja))
                {
                    grupowo.Show();
                    pole<MemoEdit>(grupowo, "memoOpis").Text = "wspólny opis";
                    grupowo.AktualizujZlecenieWartosciami(zlecenie);
                }
                Assert.Equal("nowe uwagi", zlecenie.Uwagi);
                Assert.Equal("wspólny opis", zlecenie.Opis);
            }
        }

        [Fact]
        public void KosztyZleceniaPokazujaWierszKazdegoZleceniaProdukcyjnego()
        {
            var typ = "K" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var oid = zapiszZlecenie(typ, "", "");
            using (var sesja = new Session(XpoDefault.DataLayer))
            {
                var glowne = sesja.GetObjectByKey<XpoZlecenia>(oid).ZlecenieGlowne;
                using (var okno = new KosztyZleceniaView(new[] { glowne, null }))
                {
                    okno.Show();
                    var koszt = Assert.Single(okno.Koszty);
                    Assert.Equal(glowne.PelnyNumer, koszt.Zlecenie);
                    Assert.Equal(2m, koszt.Ilosc);
                    Assert.Equal(koszt.PlanSurowce + koszt.PlanPraca, koszt.Plan);
                    okno.Close();
                }
            }
        }
        [Fact]
        public void PrzypisanieWykonawcyZapisujeSieRazDlaPracownika()
        {
            var typ = "P" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var oid = zapiszZlecenie(typ, "", "");
            var nazwisko = "N" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (var uow = new UnitOfWork(XpoDefault.DataLayer))
            {
                new Pracownik(uow) { Imie = "Anna", Nazwisko = nazwisko };
                uow.CommitChanges();
            }

            // as the order list's "assign executor" opens it for the chosen sub-order
            using (var sesja = new Session(XpoDefault.DataLayer))
            using (var okno = new PrzypiszWykonawceZleceniaView(sesja.GetObjectByKey<XpoZlecenia>(oid).ZlecenieGlowne))
            {
                okno.Show();
                var pracownicy = pole<ComboBoxEdit>(okno, "cmbPracownik");
                pracownicy.SelectedItem = pracownicy.Properties.Items.Cast<object>().OfType<Pracownik>().Single(p => p.Nazwisko == nazwisko);
                pole<SimpleButton>(okno, "cmdPrzypisz").PerformClick();
                pole<SimpleButton>(okno, "cmdPrzypisz").PerformClick();
                okno.Close();
            }

            using (var sesja = new Session(XpoDefault.DataLayer))
            {
                var wykonawcy = sesja.GetObjectByKey<XpoZlecenia>(oid).ZlecenieGlowne.Wykonawcy.Cast<Alrizo.Baza.Tabele.Zlecenia.PracownikPrzypisanyDoZleceniaProdukcyjnego>().ToList();
                Assert.Equal(nazwisko, Assert.Single(wykonawcy).Pracownik.Nazwisko);
            }
        }
        [Fact]
        public void WysylkaZakladaPozycjeZeSkladnikowZleceniaAAnulowanieJaUsuwa()
        {
            int oid;
            using (var uow = new UnitOfWork(XpoDefault.DataLayer))
            {
                var produkt = new XpoTowary(uow) { TowId = 9301, MagazynId = 1, TypSkladnika = "P" };
                var zlecenie = new XpoZlecenia(uow) { TypZlecenia = "W" + Guid.NewGuid().ToString("N").Substring(0, 6), Rok = DateTime.Now.Year, Nr = 1, ProduktGlowny = produkt, Ilosc = 3, IloscPlan = 3, KodOdbiorcy = "ODB7" };
                new XpoZleceniaSkladniki(uow, zlecenie, null, produkt, null, 1, 3, 3, 1, null, 0, 0, null);
                uow.CommitChanges();
                oid = zlecenie.Oid;
            }

            using (var sesja = new Session(XpoDefault.DataLayer))
            {
                var zlecenie = sesja.GetObjectByKey<XpoZlecenia>(oid);
                // as the order list's "Wysyłka" opens it for the chosen orders
                using (var okno = new UtrzworzWysylke(XPEmptyCollectionOf(sesja, zlecenie)))
                {
                    okno.Show();
                    var pozycja = Assert.Single(okno.Pozycje);
                    Assert.Equal(3m, pozycja.Ilosc);
                    Assert.Equal(0m, pozycja.IloscWyslana);
                    Assert.Equal("ODB7", okno.Naglowek.KodOdbiorcy);
                    Assert.Same(okno.Naglowek, zlecenie.DokumentWysylki);

                    pole<SimpleButton>(okno, "cmdWszystko").PerformClick();
                    Assert.Equal(3m, pozycja.IloscWyslana);

                    pole<SimpleButton>(okno, "cmdAnuluj").PerformClick();
                    Assert.True(okno.Naglowek.IsDeleted);
                }
                Assert.Null(zlecenie.DokumentWysylki);
            }
        }

        private static Alrizo.Baza.XPEmptyCollection XPEmptyCollectionOf(Session sesja, XpoZlecenia zlecenie)
        {
            var lista = new Alrizo.Baza.XPEmptyCollection(sesja, typeof(XpoZlecenia));
            lista.Add(zlecenie);
            return lista;
        }
    }
}
