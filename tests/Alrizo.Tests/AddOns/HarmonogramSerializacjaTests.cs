using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Kalendarze;
using Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.Logika.Alrizo;
using Alrizo.Dodatki.Harmonogramowanie.AdapteryMozarta.Modele.Alrizo.SerializacjaHarmonogramu;
using Alrizo.Dodatki.Harmonogramowanie.Logika;
using Alrizo.Dodatki.Harmonogramowanie.Logika.Alrizo;
using Alrizo.Dodatki.Harmonogramowanie.Modele;
using Alrizo.Dodatki.Harmonogramowanie.Modele.Alrizo.Operacje;
using Alrizo.Types.Modele.Kalendarze;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Xunit;

namespace Alrizo.Tests.AddOns
{
    /// <summary>
    /// The saved schedule of the scheduling add-on (018): a schedule placed by the engine is written through
    /// HarmonogramAlrizoSerwis/HarmonogramSerializacjaSerwis and read back into a new schedule.
    /// </summary>
    [Collection("Baza")]
    public class HarmonogramSerializacjaTests
    {
        [Fact]
        public void ZapisanyHarmonogramWracaZOperacjamiIPrzypisaniami()
        {
            MagazynTestowy.ZMagazynem(ZapiszIWczytaj);
        }

        private static void ZapiszIWczytaj()
        {
            var warstwa = XpoDefault.GetDataLayer(InMemoryDataStore.GetConnectionString("AddOns3.Harmonogram" + Guid.NewGuid().ToString("N")), AutoCreateOption.DatabaseAndSchema);
            var sesja = new Session(warstwa);
            var start = DateTime.Today.AddDays(2).AddHours(6);
            var koniec = start.AddDays(3);
            var zmiany = new List<IAppointment> { new Zmiana(sesja) { Startdate = start, Enddate = start.AddHours(8), Subject = "Zmiana 1" } };
            var maszyna = new XpoMaszyny(sesja) { Symbol = "M1", Nazwa = "Tokarka" };
            maszyna.Save();
            var toczenie = new XpoOperacje(sesja) { Symbol = "TOC", Nazwa = "Toczenie" };
            toczenie.Save();
            var zlecenie = new XpoZlecenia(sesja) { DataPrzyjecia = start, DataWysylki = koniec };
            var produkcyjne = new XpoZleceniaProdukcyjne(sesja) { ZlecenieGlowne = true, Ilosc = 2, DataRozpoczecia = start };
            zlecenie.ZlecProd.Add(produkcyjne);
            foreach (var nr in new[] { "10", "20" })
            {
                var operacja = new XpoZleceniaOperacje(sesja) { NrOperacji = nr, Ilosc = 1, Tj = 1, Operacja = toczenie };
                produkcyjne.Operacje.Add(operacja);
                operacja.ListaMaszyn.Add(new XpoZleceniaMaszyny(sesja) { Maszyna = maszyna });
            }
            zlecenie.Save();
            sesja.Save(new XPCollection<XpoZleceniaMaszyny>(sesja).Cast<object>().ToList());

            var harmonogram = new Harmonogram { Start = start, Koniec = koniec };
            harmonogram.Zasoby = MaszynySerwis.UtworzZasobyZMaszyn(new List<XpoMaszyny> { maszyna }, zmiany, start, koniec, harmonogram).Cast<IZasob>().ToList();
            var operacje = HarmonogramPoOperacjachSerwis.UtworzListeOperacjiDlaZlecen(new List<XpoZlecenia> { zlecenie }, harmonogram.Zasoby, harmonogram);
            var wynik = new HarmonogramowanieSerwis().WyliczHarmonogram(operacje, harmonogram.Zasoby, start, koniec, harmonogram);
            Assert.Empty(wynik.ListaWszystkichOperacjiNieZHarmonogramowanych);
            var zapis = new SerializacjaHarmonogramu(sesja) { Nazwa = "Tydzień", Start = start, Koniec = koniec };
            zapis.Save();

            HarmonogramAlrizoSerwis.ZapiszHarmonogram(sesja, zapis, harmonogram, operacje);

            var odczyt = new Session(warstwa);
            var zapisany = Assert.Single(new XPCollection<SerializacjaHarmonogramu>(odczyt).ToList());
            Assert.Equal("Tydzień", zapisany.Nazwa);
            var wczytany = new Harmonogram { Start = zapisany.Start, Koniec = zapisany.Koniec };
            HarmonogramAlrizoSerwis.WczytajStaryHarmonogram(zapisany, wczytany, new XPCollection<XpoMaszyny>(odczyt), zmiany);

            Assert.Equal(new[] { zlecenie.Oid }, HarmonogramAlrizoSerwis.IdZlecenZdeserializowanych);
            var pierwsza = wczytany.ListaOperacji.Values.Cast<OperacjaDlaZlecenia>().Single(o => o.Operacja.NrOperacji == "10");
            var druga = wczytany.ListaOperacji.Values.Cast<OperacjaDlaZlecenia>().Single(o => o.Operacja.NrOperacji == "20");
            Assert.Same(druga, pierwsza.NastepnaOperacja);
            Assert.Contains(pierwsza, druga.PoprzedzajaceOperacje);
            foreach (var przed in operacje)
            {
                var po = wczytany.ListaOperacji[przed.IdOperacji];
                Assert.Equal(przed.WyliczonaDataStartu, po.WyliczonaDataStartu);
                Assert.Equal(przed.WyliczonaDataZakonczenia, po.WyliczonaDataZakonczenia);
            }
            Assert.Equal(wynik.ListaPrzypisan.Count, wczytany.StarePrzypisaniaOperacjiDoZasobow.Count);
            Assert.All(wczytany.StarePrzypisaniaOperacjiDoZasobow, p => Assert.Same(wczytany.Zasoby.Single(), p.Zasob));
            var zlecenieOdczytane = odczyt.GetObjectByKey<XpoZleceniaProdukcyjne>(produkcyjne.Oid);
            Assert.Equal(operacje.Min(o => o.WyliczonaDataStartu), zlecenieOdczytane.DataRozpoczeciaWyliczona);
            Assert.Equal(operacje.Max(o => o.WyliczonaDataZakonczenia), zlecenieOdczytane.DataZakonczeniaWyliczona);
        }

        /// <summary>
        /// Two components of different length lead into the same step of the main production order; that
        /// step is reached twice on the walk, and the save writes it once.
        /// </summary>
        [Fact]
        public void KrokZDwomaPoprzednikamiZapisujeSieRaz()
        {
            MagazynTestowy.ZMagazynem(ZapiszZbiegajaceSieLancuchy);
        }

        private static void ZapiszZbiegajaceSieLancuchy()
        {
            var warstwa = XpoDefault.GetDataLayer(InMemoryDataStore.GetConnectionString("AddOns3.Zbieg" + Guid.NewGuid().ToString("N")), AutoCreateOption.DatabaseAndSchema);
            var sesja = new Session(warstwa);
            var toczenie = new XpoOperacje(sesja) { Symbol = "TOC", Nazwa = "Toczenie" };
            toczenie.Save();
            var zlecenie = new XpoZlecenia(sesja) { DataPrzyjecia = DateTime.Today, DataWysylki = DateTime.Today.AddDays(7) };
            var glowne = new XpoZleceniaProdukcyjne(sesja) { ZlecenieGlowne = true, Ilosc = 1 };
            zlecenie.ZlecProd.Add(glowne);
            glowne.Operacje.Add(new XpoZleceniaOperacje(sesja) { NrOperacji = "10", Ilosc = 1, Tj = 1, Operacja = toczenie });
            foreach (var kroki in new[] { 1, 2 })
            {
                var produkcyjne = new XpoZleceniaProdukcyjne(sesja) { Ilosc = 1 };
                zlecenie.ZlecProd.Add(produkcyjne);
                for (var nr = 1; nr <= kroki; nr++)
                    produkcyjne.Operacje.Add(new XpoZleceniaOperacje(sesja) { NrOperacji = nr * 10 + "", Ilosc = 1, Tj = 1, Operacja = toczenie });
                zlecenie.Skladniki.Add(new XpoZleceniaSkladniki(sesja, zlecenie, null, null, null, 1, 1, 1, 1, null, 0, 0, null) { Zlecprod = produkcyjne });
            }
            zlecenie.Save();
            var harmonogram = new Harmonogram();
            var operacje = HarmonogramPoOperacjachSerwis.UtworzListeOperacjiDlaZlecen(new List<XpoZlecenia> { zlecenie }, new List<IZasob>(), harmonogram);
            Assert.Equal(4, operacje.Count);
            var zapis = new SerializacjaHarmonogramu(sesja) { Nazwa = "Zbieg" };
            zapis.Save();

            HarmonogramAlrizoSerwis.ZapiszHarmonogram(sesja, zapis, harmonogram, operacje);

            var zapisany = Assert.Single(new XPCollection<SerializacjaHarmonogramu>(new Session(warstwa)).ToList());
            Assert.Equal(4, zapisany.Operacje.Count);
        }

        [Fact]
        public void OperacjaSymulacjiWariantuNieJestZapisywana()
        {
            var sesja = new Session(XpoDefault.GetDataLayer(InMemoryDataStore.GetConnectionString("AddOns3.Wariant" + Guid.NewGuid().ToString("N")), AutoCreateOption.DatabaseAndSchema));
            var zapis = new SerializacjaHarmonogramu(sesja) { Nazwa = "Symulacja" };

            var wynik = HarmonogramSerializacjaSerwis.SerializujOperacje(new OperacjaDlaWariantu { IdOperacji = 1 }, sesja, zapis,
                new Dictionary<IOperacja, SerializacjaOperacjiHarmonogramu>());

            Assert.Null(wynik);
            Assert.Empty(zapis.Operacje);
        }
    }
}
