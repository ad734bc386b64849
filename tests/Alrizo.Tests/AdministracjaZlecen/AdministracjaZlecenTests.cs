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
        /// production order, "Odblokuj" unlocks the order again, and a value written in "Pola własne" is kept for it.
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

                // an order's text field shown (as the settings' standard fields window saves it), filled in "Pola własne"
                string pole;
                using (var sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var opis = new Alrizo.Baza.Alrizo2.Serwisy.DodatkowePolaStandardoweSerwis().PobierzOpisyPolStandardowychDlaTypu(typeof(Alrizo.Baza.Tabele.XpoZlecenia), sesja)
                        .First(p => p.Typ == Alrizo.Baza.Alrizo2.Modele.DodatkowePolaStandardowe.TypDodatkowegoPolaStandardowego.Tekstowe);
                    opis.Pokazuj = true;
                    opis.WyswietlanaNazwa = "Kolor";
                    opis.Save();
                    pole = opis.NazwaPola;
                }
                Akcja(lista, "edytujPolaWlasne");
                var pola = System.Windows.Forms.Application.OpenForms.OfType<EditDodatkowePolaStandardowe>().Single();
                pola.Controls.Find("memoEditDla_" + pole, true).OfType<DevExpress.XtraEditors.MemoEdit>().Single().Text = "czerwony";
                Pole<DevExpress.XtraEditors.SimpleButton>(pola, "saveButton").PerformClick();
                using (var sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje())
                    Assert.Equal("czerwony", sesja.GetObjectByKey<Alrizo.Baza.Tabele.XpoZlecenia>(zlecenie.Oid).PobierzWartoscPola<string>(pole));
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
