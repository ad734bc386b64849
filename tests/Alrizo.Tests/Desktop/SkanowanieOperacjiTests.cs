using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppTools;
using Alrizo.Baza.Core;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.GUI.Forms;
using Alrizo.Types;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Xunit;

namespace Alrizo.Tests.Desktop
{
    /// <summary>Operation reporting by scanner (A8): the start and the stop of an operation, each from its own scanner window.</summary>
    [Collection("OknaProgramu")]
    public class SkanowanieOperacjiTests
    {
        private static T pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obiekt);
        }

        // one scan as the window's key timer ends it: the read code in the buffer, then its handling
        private static void skanuj(SkanOper okno, string kod)
        {
            okno.GetType().GetField("bufor", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(okno, kod);
            okno.GetType().GetMethod("koniec", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(okno, null);
        }

        [Fact]
        public void OperacjaRozpoczetaSkaneremKonczySieSkanemKonca()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            MyMsgBox.CzyWyswietlac = false;
            // the global settings that the program's start reads after the login (the order number length)
            if (Alrizo.Baza.Db.Global == null)
                typeof(Alrizo.Baza.Db).GetProperty("Global").SetValue(null, new Alrizo.Baza.Globalne());
            // the scanner works on the default session and the closing of a report on new sessions of the program's
            // data layer: after the program's start these are one layer, here for the length of the test
            var warstwa = XpoDefault.DataLayer;
            XpoDefault.DataLayer = Session.DefaultSession.DataLayer;
            try
            {
                var znak = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
                var kodPracownika = "& P" + znak + " NOWAK ADAM";
                var kodOperacji = "#" + znak + "00000000000010";
                using (var uow = new UnitOfWork(XpoDefault.DataLayer))
                {
                    new Pracownik(uow) { Imie = "Adam", Nazwisko = "Nowak", KodKreskowy = kodPracownika };
                    var wyrob = new XpoTowary(uow) { TowId = 900000 + new Random().Next(99999), MagazynId = 1 };
                    var zlecenie = new XpoZlecenia(uow) { TypZlecenia = "S" + znak.Substring(0, 4), Rok = DateTime.Now.Year, Nr = 3, ProduktGlowny = wyrob, Ilosc = 2, IloscPlan = 2 };
                    var zp = new XpoZleceniaProdukcyjne(uow) { Zlecenie = zlecenie, ZlecenieGlowne = true, Ilosc = 2 };
                    zlecenie.ZlecProd.Add(zp);
                    zp.StanZlecenia = "W";
                    var operacja = OperacjeSerwis.UtworzNowaOperacje(uow);
                    operacja.Nazwa = "Spawanie";
                    new XpoZleceniaOperacje(uow) { Zlecenie = zp, Operacja = operacja, NrOperacji = "10", Kolejnosc = 1, Ilosc = 1, KodKresk = kodOperacji };
                    uow.CommitChanges();
                }

                // the windows run on a UI thread of their own (see WatekOkien)
                WatekOkien.Uruchom(() =>
                {
                    // "Start operacji": the worker's card and the operation's code
                    using (var start = new SkanOper(TypTworzonegoRaportu.Start, false))
                    {
                        start.Show();
                        skanuj(start, kodPracownika);
                        skanuj(start, kodOperacji);
                    }

                    // "Zakończenie operacji": the same two scans find the started report; its closing dialog is confirmed
                    var czas = System.Diagnostics.Stopwatch.StartNew();
                    var timer = new Timer { Interval = 50 };
                    timer.Tick += (s, e) =>
                    {
                        var edycja = Application.OpenForms.OfType<EditRapOper>().FirstOrDefault(f => f.Modal && f.Visible);
                        if (edycja == null) return;
                        if (czas.Elapsed.TotalSeconds > 60) { timer.Stop(); edycja.Close(); return; }
                        var ok = pole<SimpleButton>(edycja, "cmdOK");
                        if (!ok.CanSelect) return;
                        ok.PerformClick();
                        if (edycja.DialogResult == DialogResult.OK) timer.Stop();
                    };
                    timer.Start();
                    using (var koniec = new SkanOper(TypTworzonegoRaportu.Koniec, false))
                    {
                        koniec.Show();
                        skanuj(koniec, kodPracownika);
                        skanuj(koniec, kodOperacji);
                    }
                    timer.Stop();
                });

                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var raport = sesja.FindObject<XpoRapOper>(new BinaryOperator("KodKreskowy", kodOperacji));
                    Assert.Equal(EnumStatus.Zatwierdzona, raport.Status);
                    Assert.Equal(1m, raport.IloscOperacji);
                }
            }
            finally
            {
                XpoDefault.DataLayer = warstwa;
            }
        }

        [Fact]
        public void OperacjaNaPrzerwieAutomatycznejZamykaSie()
        {
            Alrizo.Tests.Baza.BazaTestowa.Przygotuj();
            using (var uow = new UnitOfWork(XpoDefault.DataLayer))
            {
                var raport = new XpoRapOper(uow) { Status = EnumStatus.Rozpoczeta };
                var przerwa = RaportySerwis.RozpocznijAutomatycznaPrzerwePracyNadOperacja(raport);

                RaportySerwis.ZamknijRaportOperacji(raport, new Pracownik(uow), null, 1m, true);

                // the automatic break is ended and the report approved
                Assert.Equal(EnumStatus.Zatwierdzona, raport.Status);
                Assert.NotNull(przerwa.KoniecPrzerwy);
            }

            // a worker with a co-worker closes an operation that also has an assigned worker: each gets the operation's time
            using (var uow = new UnitOfWork(XpoDefault.DataLayer))
            {
                var szef = new Pracownik(uow);
                var przypisany = new Pracownik(uow);
                new Alrizo.Baza.Tabele.Pracownicy.Wspolpracownik(uow) { Szef = szef, Pracownik = new Pracownik(uow), WspolpracujeOd = DateTime.Now.AddDays(-1) };
                var operacja = new XpoZleceniaOperacje(uow) { Zlecenie = new XpoZleceniaProdukcyjne(uow) { Zlecenie = new XpoZlecenia(uow) { ProduktGlowny = new XpoTowary(uow) { MagazynId = 1 } }, ZlecenieGlowne = true, Ilosc = 1 }, Operacja = OperacjeSerwis.UtworzNowaOperacje(uow), Ilosc = 1 };
                var raport = new XpoRapOper(uow) { Status = EnumStatus.Rozpoczeta, Operacja = operacja };
                raport.PrzypisaniPracownicy.Add(new PracownikRaportuOperacji(uow) { PrzypisanyPracownik = przypisany });
                uow.CommitChanges();

                var raporty = RaportySerwis.ZamknijRaportOperacjiIWygenerujRaport(raport, null, szef, 1m, TimeSpan.FromHours(2), uow);

                Assert.Equal(TimeSpan.FromHours(2), raporty.Single(r => r.PracId == przypisany).CzasPracy);
            }
        }
    }
}
