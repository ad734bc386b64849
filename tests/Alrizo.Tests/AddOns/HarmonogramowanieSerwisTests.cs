using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Dodatki.Harmonogramowanie.Logika;
using Alrizo.Dodatki.Harmonogramowanie.Modele;
using Alrizo.Dodatki.Harmonogramowanie.UI;
using Alrizo.Dodatki.Harmonogramowanie.UI.Controllers;
using Alrizo.Types.Modele.Kalendarze;
using Xunit;

namespace Alrizo.Tests.AddOns
{
    public class HarmonogramowanieSerwisTests
    {
        private class Maszyna : IZasob
        {
            public Maszyna(int id)
            {
                IdZasobu = id;
                Nazwa = "M" + id;
                OkresyWDanymDniu = new SortedDictionary<DateTime, List<Okres>>();
                OkresyWolne = new SortedDictionary<DateTime, Okres>();
                OkresyPrzerw = new SortedDictionary<DateTime, Okres>();
                PrzypisaniaOperacji = new Dictionary<int, PrzypisanieOperacjiDoZasobu>();
            }

            public override IZasob WykonajKopie() => new Maszyna(IdZasobu);
        }

        private class Operacja : IOperacja
        {
            public override IOperacja NastepnaOperacja { get; set; }
        }

        private class Zmiana : IAppointment
        {
            public bool Allday { get; set; }
            public int Appointmenttype { get; set; }
            public string Description { get; set; }
            public DateTime? Enddate { get; set; }
            public long Label { get; set; }
            public string Location { get; set; }
            public string Recurrenceinfo { get; set; }
            public string Reminderinfo { get; set; }
            public int ResourceId { get; set; }
            public DateTime? Startdate { get; set; }
            public int Status { get; set; }
            public string Subject { get; set; }
        }

        private static Operacja NowaOperacja(int id, IZasob maszyna, DateTime start, decimal ilosc)
        {
            return new Operacja
            {
                IdOperacji = id,
                Nazwa = "Zlecenie " + id,
                DostepneMaszyn = new List<IZasob> { maszyna },
                PoprzedzajaceOperacje = new List<IOperacja>(),
                PrzypisaniaDoZasobu = new SortedDictionary<DateTime, List<PrzypisanieOperacjiDoZasobu>>(),
                PlanowanaDataStartu = start,
                PlanowanaIloscOperacji = ilosc,
                PozostalaIloscOperacji = ilosc,
                CzasWykonaniaPojedynczejOperacji = TimeSpan.FromMinutes(30),
            };
        }

        private static (Harmonogram, Maszyna, DateTime) NowyHarmonogram()
        {
            var start = DateTime.Today.AddDays(2).AddHours(8);
            var koniec = start.AddDays(3);
            var harmonogram = new Harmonogram { Start = start, Koniec = koniec };
            var maszyna = new Maszyna(1);
            new ZasobySerwis().InicjalizujCzasPracyZasobu(maszyna, new List<IAppointment> { new Zmiana { Startdate = start, Enddate = start.AddHours(8), Subject = "Zmiana 1" } }, start, koniec, harmonogram);
            harmonogram.Zasoby.Add(maszyna);
            return (harmonogram, maszyna, start);
        }

        [Fact]
        public void DwaZleceniaNaJednejMaszynieNieNakladajaSie()
        {
            var (harmonogram, maszyna, start) = NowyHarmonogram();
            var operacje = new List<IOperacja> { NowaOperacja(1, maszyna, start, 2), NowaOperacja(2, maszyna, start, 3) };

            var wynik = new HarmonogramowanieSerwis().WyliczHarmonogram(operacje, harmonogram.Zasoby, harmonogram.Start, harmonogram.Koniec, harmonogram);

            Assert.Empty(wynik.ListaWszystkichOperacjiNieZHarmonogramowanych);
            Assert.Equal(new[] { 1, 2 }, wynik.ListaPrzypisan.Select(p => p.Operacja.IdOperacji).Distinct().OrderBy(i => i));
            Assert.All(wynik.ListaPrzypisan, p => Assert.Same(maszyna, p.Zasob));
            var poKolei = wynik.ListaPrzypisan.OrderBy(p => p.Poczatek).ToList();
            for (int i = 1; i < poKolei.Count; i++)
                Assert.True(poKolei[i].Poczatek >= poKolei[i - 1].Koniec, "przypisania nakladaja sie");
            var czasZajety = wynik.ListaPrzypisan.Sum(p => (p.Koniec - p.Poczatek).TotalMinutes);
            Assert.Equal(5 * 30, czasZajety, 3);
        }

        [Fact]
        public void ZmianaDoKoncaOkresuJestCzasemWolnymLiczonymRaz()
        {
            // one shift from an hour after the start up to the end of the period
            var start = DateTime.Today.AddDays(2).AddHours(8);
            var koniec = start.AddDays(1);
            var harmonogram = new Harmonogram { Start = start, Koniec = koniec };
            var maszyna = new Maszyna(1);
            new ZasobySerwis().InicjalizujCzasPracyZasobu(maszyna, new List<IAppointment> { new Zmiana { Startdate = start.AddHours(1), Enddate = koniec, Subject = "Zmiana" } }, start, koniec, harmonogram);
            harmonogram.Zasoby.Add(maszyna);
            Assert.Equal(23 * 60, maszyna.CzasDostepnyDoPracy.TotalMinutes, 3);

            var operacja = NowaOperacja(1, maszyna, start, 2);
            var wynik = new HarmonogramowanieSerwis().WyliczHarmonogram(new List<IOperacja> { operacja }, harmonogram.Zasoby, start, koniec, harmonogram);

            Assert.Empty(wynik.ListaWszystkichOperacjiNieZHarmonogramowanych);
            Assert.All(wynik.ListaPrzypisan, p => Assert.True(p.Poczatek >= start.AddHours(1)));
            Assert.Equal(60, maszyna.CzasPrzepracowany.TotalMinutes, 3);
            Assert.Equal(22 * 60, maszyna.CzasDostepnyDoPracy.TotalMinutes, 3);
        }

        [Fact]
        public void OperacjaBezMaszynZostajeNiezharmonogramowanaZBledem()
        {
            var (harmonogram, maszyna, start) = NowyHarmonogram();
            var operacja = NowaOperacja(1, maszyna, start, 1);
            operacja.DostepneMaszyn = new List<IZasob>();

            var wynik = new HarmonogramowanieSerwis().WyliczHarmonogram(new List<IOperacja> { operacja }, harmonogram.Zasoby, harmonogram.Start, harmonogram.Koniec, harmonogram);

            Assert.Empty(wynik.ListaPrzypisan);
            Assert.Contains(operacja, wynik.ListaWszystkichOperacjiNieZHarmonogramowanych);
            Assert.Contains(RodzajBledu.BrakPrzypisanychZasobow, operacja.BledyHarmonogramowaniaOperacji);
        }

        [Fact]
        public void PonownePrzeliczenieSzukaMiejscaTylkoDlaNiezharmonogramowanych()
        {
            var (harmonogram, maszyna, start) = NowyHarmonogram();
            var bezMaszyn = NowaOperacja(2, maszyna, start, 1);
            bezMaszyn.DostepneMaszyn = new List<IZasob>();
            var widok = new HarmonogramView();
            var kontroler = new HarmonogramController
            {
                View = widok,
                DataMinimalna = harmonogram.Start,
                DataMaksymalna = harmonogram.Koniec,
                ListaOperacji = new List<IOperacja> { NowaOperacja(1, maszyna, start, 2), bezMaszyn },
                ObiektHarmonogramu = harmonogram,
                Zasoby = harmonogram.Zasoby
            };
            widok.Inicjalizuj();

            kontroler.PrzeliczHarmonogram();
            var poPierwszym = kontroler.ListaPrzypisan.Count;
            bezMaszyn.DostepneMaszyn = new List<IZasob> { maszyna };
            kontroler.PrzeliczHarmonogram();

            Assert.Same(kontroler, widok.Controller);
            Assert.Empty(kontroler.ListaOperacjiNieZHarmonogramowanych);
            Assert.True(kontroler.ListaPrzypisan.Count > poPierwszym);
            Assert.Equal(kontroler.ListaPrzypisan.Count, widok.Wiersze.Count);
            Assert.Contains(widok.Wiersze, w => w.Operacja == "Zlecenie 2");
            widok.FiltrujZasoby(new[] { maszyna.IdZasobu + 1 });
            Assert.Empty(widok.Wiersze);
            widok.Dispose();
        }
    }
}
