using System;
using System.IO;
using System.Linq;
using Alrizo.Baza;
using Alrizo.Tests.SqlServer;
using Xunit;
using static Alrizo.Tests.DokumentyZlecen.DokumentyZlecenTests;

namespace Alrizo.Tests.AdministracjaZlecen
{
    /// <summary>
    /// The admin actions and attachments of an order (A12, A13) from the menus of the order list opened from the main
    /// window's menu Zlecenia, on an order set up as in <see cref="DokumentyZlecen.DokumentyZlecenTests"/>.
    /// </summary>
    [Collection("OknaProgramu")]
    public class AdministracjaZlecenTests
    {
        /// <summary>
        /// "Zablokuj" locks the selected order, "Zmień ilość do produkcji" stores the quantity typed in its window on the
        /// production order, and "Odblokuj" unlocks the order again.
        /// </summary>
        [Fact]
        public void BlokadaIZmianaIlosciDoProdukcji()
        {
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                widok.FocusedRowHandle = 0;
                widok.SelectRow(0);
                Akcja(lista, "zablokuj");
                Assert.True(Convert.ToBoolean(SerwerSql.Wykonaj(Db.SqlBaza, "SELECT Zablokowany FROM xpoZlecenia WHERE OID = " + zlecenie.Oid)));
                Akcja(lista, "cmdZmienIloscDoProd");
                Assert.Equal(5m, Convert.ToDecimal(SerwerSql.Wykonaj(Db.SqlBaza, "SELECT Ilosc FROM xpoZlecProd WHERE OID = " + podzlecenie.Oid)));
                Akcja(lista, "odblokuj");
                Assert.False(Convert.ToBoolean(SerwerSql.Wykonaj(Db.SqlBaza, "SELECT Zablokowany FROM xpoZlecenia WHERE OID = " + zlecenie.Oid)));
            }, okno =>
            {
                if (!(okno is ZmienIloscDoprod zmiana))
                    return false;
                Pole<DevExpress.XtraEditors.TextEdit>(zmiana, "TextIlosc").Text = "5";
                Pole<DevExpress.XtraEditors.SimpleButton>(zmiana, "btnZapisz").PerformClick();
                return true;
            });
        }
    }
}
