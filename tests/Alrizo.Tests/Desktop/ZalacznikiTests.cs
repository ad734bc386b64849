using System;
using System.IO;
using System.Linq;
using AppTools;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.GUI.Forms.Zalaczniki;
using DevExpress.Xpo;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    [Collection("OknaProgramu")]
    public class ZalacznikiTests
    {
        public ZalacznikiTests()
        {
            // attachments record the logged-in operator
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
        }

        [Fact]
        public void ZalacznikDodanyDoZleceniaZapisujeSieZKategoria()
        {
            var plik = Path.GetTempFileName();
            int oid;
            using (var uow = new UnitOfWork(XpoDefault.DataLayer))
            {
                var zlecenie = new XpoZlecenia(uow) { TypZlecenia = "Z" + Guid.NewGuid().ToString("N").Substring(0, 6), Rok = DateTime.Now.Year, Nr = 1 };
                uow.CommitChanges();
                oid = zlecenie.Oid;
            }

            try
            {
                using (var sesja = new Session(XpoDefault.DataLayer))
                {
                    var zlecenie = sesja.GetObjectByKey<XpoZlecenia>(oid);
                    // as the order list's "Załączniki zlecenia" joins the view and its presenter
                    using (var widok = new ZalacznikiWidok())
                    {
                        var prezenter = new ZalacznikiPresenter();
                        widok.Presenter = prezenter;
                        prezenter.ObiektZZalacznikami = zlecenie;
                        prezenter.Widok = widok;
                        widok.ListaZalacznikow = new ZalacznikiSrw().PobierzZalacznikiDlaObiektu<Zalacznik>(zlecenie);
                        widok.Show();

                        prezenter.DodajZalacznik(plik, "rysunek", "Rysunki");
                        prezenter.DodajZalacznik("", "bez pliku", "Rysunki");
                        prezenter.ZapiszListeZalacznikow();
                        widok.Close();
                    }
                }

                using (var sesja = new Session(XpoDefault.DataLayer))
                {
                    var zlecenie = sesja.GetObjectByKey<XpoZlecenia>(oid);
                    var zalacznik = Assert.Single(new ZalacznikiSrw().PobierzZalacznikiDlaObiektu<Zalacznik>(zlecenie));
                    Assert.Equal("rysunek", zalacznik.Nazwa);
                    Assert.Equal("Rysunki", zalacznik.Kategoria);
                }
            }
            finally
            {
                File.Delete(plik);
            }
        }

        [Fact]
        public void ZapisListyZalacznikowZostawiaOtwartaTransakcjeWolajacego()
        {
            int oid;
            using (var uow = new UnitOfWork(XpoDefault.DataLayer))
            {
                var zlecenie = new XpoZlecenia(uow) { TypZlecenia = "Z" + Guid.NewGuid().ToString("N").Substring(0, 6), Rok = DateTime.Now.Year, Nr = 1 };
                uow.CommitChanges();
                oid = zlecenie.Oid;
            }

            using (var sesja = new Session(XpoDefault.DataLayer))
            {
                var zlecenie = sesja.GetObjectByKey<XpoZlecenia>(oid);
                sesja.BeginTransaction();
                var zalacznik = new ZalacznikPlikowySP(sesja) { Nazwa = "w transakcji" };
                new ZalacznikiSrw().ZapiszListeZalacznikowDlaObiektu(zlecenie, new[] { zalacznik });

                // the caller's transaction is still open, so the caller can undo the list
                Assert.True(sesja.InTransaction);
                sesja.RollbackTransaction();
            }

            using (var sesja = new Session(XpoDefault.DataLayer))
            {
                Assert.Empty(new ZalacznikiSrw().PobierzZalacznikiDlaObiektu<Zalacznik>(sesja.GetObjectByKey<XpoZlecenia>(oid)));
            }
        }
    }
}
