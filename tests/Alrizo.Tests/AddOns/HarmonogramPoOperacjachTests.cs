using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Baza.Tabele;
using Alrizo.Dodatki.Harmonogramowanie.Logika.Alrizo;
using Alrizo.Dodatki.Harmonogramowanie.Modele;
using Alrizo.Dodatki.Harmonogramowanie.Modele.Alrizo.Operacje;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Xunit;

namespace Alrizo.Tests.AddOns
{
    /// <summary>
    /// The Alrizo side of the scheduling add-on (018): a production order's operations become one chain of schedule operations.
    /// </summary>
    public class HarmonogramPoOperacjachTests
    {
        [Fact]
        public void OperacjeZleceniaTworzaLancuchOdOstatniejDoPierwszej()
        {
            var sesja = new Session(XpoDefault.GetDataLayer(InMemoryDataStore.GetConnectionString("AddOns2.Harmonogram" + Guid.NewGuid().ToString("N")), AutoCreateOption.DatabaseAndSchema));
            var zlecenie = new XpoZlecenia(sesja) { DataPrzyjecia = DateTime.Now, DataWysylki = DateTime.Now.AddDays(7) };
            var produkcyjne = new XpoZleceniaProdukcyjne(sesja) { ZlecenieGlowne = true, Ilosc = 2, DataRozpoczecia = new DateTime(2030, 1, 7, 6, 0, 0) };
            zlecenie.ZlecProd.Add(produkcyjne);
            produkcyjne.Operacje.Add(new XpoZleceniaOperacje(sesja) { NrOperacji = "10", Ilosc = 1, Tj = 1 });
            produkcyjne.Operacje.Add(new XpoZleceniaOperacje(sesja) { NrOperacji = "20", Ilosc = 3, Tj = 1 });
            produkcyjne.Operacje.Add(new XpoZleceniaOperacje(sesja) { NrOperacji = "30", Ilosc = 0, Tj = 1 });

            var operacje = HarmonogramPoOperacjachSerwis.UtworzListeOperacjiDlaZlecen(new List<XpoZlecenia> { zlecenie }, new List<IZasob>(), new Harmonogram());

            Assert.Equal(2, operacje.Count);
            var ostatnia = Assert.IsType<OperacjaDlaZlecenia>(operacje[0]);
            var pierwsza = Assert.IsType<OperacjaDlaZlecenia>(operacje[1]);
            Assert.Equal("20", ostatnia.Operacja.NrOperacji);
            Assert.Null(ostatnia.NastepnaOperacja);
            Assert.Same(ostatnia, pierwsza.NastepnaOperacja);
            Assert.Contains(pierwsza, ostatnia.PoprzedzajaceOperacje);
            Assert.Equal(6m, ostatnia.PlanowanaIloscOperacji);
            Assert.NotEqual(ostatnia.IdOperacji, pierwsza.IdOperacji);
        }
    }
}
