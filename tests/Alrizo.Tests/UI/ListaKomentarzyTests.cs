using System;
using System.Collections.Generic;
using System.Reflection;
using AppTools;
using Alrizo.Baza.Tabele;
using Alrizo.UI.Forms.Komentarze;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Alrizo.Tests.UI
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

        /// <summary>
        /// "Przeładuj" on the tab of all comments with the "Od" date cleared says to pick the dates and lists
        /// nothing; with the date set again it lists the comments of the range.
        /// </summary>
        [Fact]
        public void PrzeladowanieBezDatyOdNieListujeAPoJejWyborzeListuje()
        {
            var warstwa = XpoDefault.GetDataLayer(InMemoryDataStore.GetConnectionString("UI2.Komentarze" + Guid.NewGuid().ToString("N")), AutoCreateOption.DatabaseAndSchema);
            var typ = typeof(XpoZlecenia).FullName;
            using (var uow = new UnitOfWork(warstwa))
            {
                var rodzaj = new RodzajObiektu(uow) { TypObiektu = typ };
                new KomentarzObiektu(uow) { RodzajKomentowanegoObiektu = rodzaj, IdObiektu = 3, Komentarz = "Materiał od klienta", Uzytkownik = "Anna", DataKomentarza = DateTime.Now };
                uow.CommitChanges();
            }

            var flagi = BindingFlags.Instance | BindingFlags.NonPublic;
            var wyswietlac = MyMsgBox.CzyWyswietlac;
            // not shown: the buttons' handlers need no window
            using (var okno = new ListaKomentarzyView(3, typ, new Session(warstwa)))
            {
                var dataOd = (DateEdit)typeof(ListaKomentarzyView).GetField("dateEditOd", flagi).GetValue(okno);
                var widok = (GridView)typeof(ListaKomentarzyView).GetField("gridViewWszystkieKomentarze", flagi).GetValue(okno);
                var przeladuj = typeof(ListaKomentarzyView).GetMethod("simpleButtonReload_Click", flagi);
                MyMsgBox.CzyWyswietlac = false;
                try
                {
                    dataOd.EditValue = null;
                    przeladuj.Invoke(okno, new object[] { null, EventArgs.Empty });
                    Assert.Equal(0, widok.RowCount);

                    dataOd.EditValue = DateTime.Now.AddDays(-15);
                    przeladuj.Invoke(okno, new object[] { null, EventArgs.Empty });
                    Assert.Equal(1, widok.RowCount);
                }
                finally
                {
                    MyMsgBox.CzyWyswietlac = wyswietlac;
                }
            }
        }
    }
}
