using System;
using System.Collections.Generic;
using System.Reflection;
using Alrizo.Baza.Tabele;
using Alrizo.UI.Forms.Komentarze;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Alrizo.Tests.UI2
{
    public class ListaKomentarzyTests
    {
        [Fact]
        public void ListaKomentarzyZleceniaPokazujeTylkoKomentarzeTegoZlecenia()
        {
            var warstwa = XpoDefault.GetDataLayer(InMemoryDataStore.GetConnectionString("UI2.Komentarze" + Guid.NewGuid().ToString("N")), AutoCreateOption.DatabaseAndSchema);
            var typ = typeof(XpoZlecenia).FullName;
            using (var uow = new UnitOfWork(warstwa))
            {
                var rodzaj = new RodzajObiektu(uow) { TypObiektu = typ };
                new KomentarzObiektu(uow) { RodzajKomentowanegoObiektu = rodzaj, IdObiektu = 3, Komentarz = "Materiał od klienta", Uzytkownik = "Anna", DataKomentarza = DateTime.Now };
                new KomentarzObiektu(uow) { RodzajKomentowanegoObiektu = rodzaj, IdObiektu = 4, Komentarz = "Inne zlecenie", Uzytkownik = "Anna", DataKomentarza = DateTime.Now };
                uow.CommitChanges();
            }

            // as the orders screen opens it for the chosen order
            using (var okno = new ListaKomentarzyView(3, typ, new Session(warstwa)))
            {
                okno.Show();
                var widok = (GridView)typeof(ListaKomentarzyView).GetField("gridViewKomentarze", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(okno);

                Assert.Equal(1, widok.RowCount);
                Assert.Equal("Materiał od klienta", ((KomentarzObiektu)widok.GetRow(0)).Komentarz);
                okno.Close();
            }
        }
    }
}
