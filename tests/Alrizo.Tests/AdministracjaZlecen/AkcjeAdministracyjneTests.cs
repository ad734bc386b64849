using System;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Baza;
using Alrizo.Baza.Tabele;
using Alrizo.Tests.SqlServer;
using Xunit;
using static Alrizo.Tests.DokumentyZlecen.DokumentyZlecenTests;

namespace Alrizo.Tests.AdministracjaZlecen
{
    /// <summary>
    /// The order list's admin actions (A12): machine, delivery locks, removing reservations, recalculation, operation
    /// codes and reopening, from the menus of the list opened from the main window's menu Zlecenia, on an order set up and
    /// balanced as in <see cref="DokumentyZlecen.DokumentyZlecenTests"/>.
    /// </summary>
    [Collection("OknaProgramu")]
    public class AkcjeAdministracyjneTests
    {
        /// <summary>
        /// The action <paramref name="nazwa"/> of the list on its order, reloaded as the list's mouse handler does
        /// before it shows the menu.
        /// </summary>
        static void Menu(Alrizo.Zlecenia lista, XpoZlecenia zlecenie, string nazwa)
        {
            zlecenie.Reload();
            Akcja(lista, nazwa);
        }

        /// <summary>Answers the program's questions ("Czy na pewno ...?") with Yes.</summary>
        static bool Tak(Form okno)
        {
            var tak = Przyciski(okno).FirstOrDefault(b => b.Text == "Yes");
            tak?.PerformClick();
            return tak != null;
        }

        static object Sql(string sql)
        {
            return SerwerSql.Wykonaj(Db.SqlBaza, sql);
        }

        /// <summary>
        /// "Przydziel maszynę": the machine chosen in the machines' window is saved on the production order.
        /// </summary>
        [Fact]
        public void PrzydzielenieMaszyny()
        {
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                using (var sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje())
                    new XpoMaszyny(sesja) { Symbol = "PR1", Nazwa = "Prasa" }.Save();
                Menu(lista, zlecenie, "cmdPrzydzielMaszyne");
                Assert.Equal("PR1", Convert.ToString(Sql("SELECT m.Symbol FROM xpoZlecProd z JOIN XpoZleceniaMaszyny p ON p.OID = z.PrzydzielonaMaszyna"
                    + " JOIN xpoMaszyny m ON m.OID = p.Maszyna WHERE z.OID = " + podzlecenie.Oid)));
            }, okno =>
            {
                if (!(okno is SlowMaszyny maszyny))
                    return false;
                Pole<DevExpress.XtraGrid.Views.Grid.GridView>(maszyny, "gridView").FocusedRowHandle = 0;
                Pole<DevExpress.XtraEditors.SimpleButton>(maszyny, "cmdWyb").PerformClick();
                return true;
            });
        }

        /// <summary>
        /// "Przydziel maszynę" closed in the machines' window without a choice keeps the machine the production order has.
        /// </summary>
        [Fact]
        public void PrzydzielenieMaszynyZamknieteBezWyboruZostawiaMaszyne()
        {
            int otwarte = 0;
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                using (var sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje())
                    new XpoMaszyny(sesja) { Symbol = "PR1", Nazwa = "Prasa" }.Save();
                Menu(lista, zlecenie, "cmdPrzydzielMaszyne");
                Menu(lista, zlecenie, "cmdPrzydzielMaszyne");
                Assert.Equal(2, otwarte);
                Assert.Equal("PR1", Convert.ToString(Sql("SELECT m.Symbol FROM xpoZlecProd z JOIN XpoZleceniaMaszyny p ON p.OID = z.PrzydzielonaMaszyna"
                    + " JOIN xpoMaszyny m ON m.OID = p.Maszyna WHERE z.OID = " + podzlecenie.Oid)));
            }, okno =>
            {
                if (!(okno is SlowMaszyny maszyny))
                    return false;
                if (otwarte++ == 0)
                {
                    Pole<DevExpress.XtraGrid.Views.Grid.GridView>(maszyny, "gridView").FocusedRowHandle = 0;
                    Pole<DevExpress.XtraEditors.SimpleButton>(maszyny, "cmdWyb").PerformClick();
                }
                else
                    Pole<DevExpress.XtraEditors.SimpleButton>(maszyny, "cmdExit").PerformClick();
                return true;
            });
        }

        /// <summary>
        /// "Blokady dostawy": "Zablokuj" locks the focused delivery of the order's material for the order, "Odblokuj"
        /// takes the lock off again.
        /// </summary>
        [Fact]
        public void BlokadaDostawy()
        {
            int? zablokowane = null;
            int oid = 0;
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                oid = zlecenie.Oid;
                Menu(lista, zlecenie, "cmdBlokadyDostaw");
                Assert.Equal(1, zablokowane);
                Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*) FROM BlokadyDostawTowarow WHERE GCRecord IS NULL")));
            }, okno =>
            {
                if (!(okno is Alrizo.Baza.Forms.Dostawy.DostawyTowarowView dostawy))
                    return false;
                Pole<DevExpress.XtraEditors.SimpleButton>(dostawy, "cmdZablokuj").PerformClick();
                zablokowane = Convert.ToInt32(Sql("SELECT COUNT(*) FROM BlokadyDostawTowarow WHERE GCRecord IS NULL AND ZlecenieBlokady = " + oid));
                Pole<DevExpress.XtraEditors.SimpleButton>(dostawy, "cmdOdblokuj").PerformClick();
                Pole<DevExpress.XtraEditors.SimpleButton>(dostawy, "cmdZamknij").PerformClick();
                return true;
            });
        }

        /// <summary>
        /// The reservation document that balancing issued in the company for the production order (the settings'
        /// "Dokument rezerwacji", ticked) is deleted there by "Usuń rezerwację TEGO podzlecenia"; balanced again, the
        /// order's new one by "Usuń wszystkie rezerwacje zlecenia".
        /// </summary>
        [Fact]
        public void UsuniecieRezerwacji()
        {
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                Param.SetCzyWystawiac(Alrizo.Types.TypDokumentu.RP, true);
                Func<int> rezerwacja = () => Convert.ToInt32(Sql("SELECT DokId FROM xpoDokumenty WHERE GCRecord IS NULL AND ZlecProd = " + podzlecenie.Oid) ?? 0);
                Func<int, int> wFirmie = id => Convert.ToInt32(SerwerSql.Wykonaj(firma, "SELECT COUNT(*) FROM dok__Dokument WHERE dok_Id = " + id));
                foreach (var usun in new[] { "cmdUsunRezerwacjeZlecenia", "cmdUsunWszystkieRezerwacje" })
                {
                    Menu(lista, zlecenie, "wykonajBilansowanieWlasciwe");
                    int dokument = rezerwacja();
                    Assert.Equal(1, wFirmie(dokument));
                    Menu(lista, zlecenie, usun);
                    Assert.Equal(0, rezerwacja());
                    Assert.Equal(0, wFirmie(dokument));
                }
            }, Tak);
        }

        /// <summary>
        /// "Przelicz kody operacji" gives the order's operations their codes again from the production order's number
        /// and the operation's number ('#', the number without slashes, the operation on four digits).
        /// </summary>
        [Fact]
        public void PrzeliczenieKodowOperacji()
        {
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                // the order numbers' settings, which the program loads at its start
                Db.InitData();
                using (var sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var operacja = new XpoZleceniaOperacje(sesja) { Zlecenie = sesja.GetObjectByKey<XpoZleceniaProdukcyjne>(podzlecenie.Oid), NrOperacji = "3" };
                    operacja.KodKresk = "STARYKOD";
                    operacja.Save();
                }
                Menu(lista, zlecenie, "cmdPrzeliczKodOperacjiZlecenia");
                Assert.Equal("#" + podzlecenie.PelnyNumer.Replace("/", "") + "0003", Convert.ToString(Sql("SELECT KodKreskowy FROM XpoZleceniaOperacje")));
            }, Tak);
        }

        /// <summary>
        /// "Otwarcie zlecenia", confirmed, opens the production order that "Zamknięcie zlecenia" closed (state W); the
        /// order itself is closed with it ("Z", which the list hides) and open again after.
        /// </summary>
        [Fact]
        public void OtwarcieZamknietegoZlecenia()
        {
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                Func<string> stan = () => Convert.ToString(Sql("SELECT StanZlecenia FROM xpoZlecProd WHERE OID = " + podzlecenie.Oid)).Trim()
                    + "|" + Convert.ToString(Sql("SELECT Status FROM xpoZlecenia WHERE OID = " + zlecenie.Oid)).Trim();
                Menu(lista, zlecenie, "cmdZamknijZlecenie");
                Assert.Equal("Z|Z", stan());
                Menu(lista, zlecenie, "cmdOtworzZlecenie");
                Assert.Equal("W|", stan());
                // the list shows the reopened state, not the closed one it had read before
                var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                Assert.Contains(widok.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Where(k => k.FieldName.StartsWith("Wydzial"))
                    .Select(k => Convert.ToString(widok.GetRowCellValue(0, k))), w => w.StartsWith("W") && !w.EndsWith("Z"));
            }, Tak);
        }

        /// <summary>
        /// "Przelicz" brings the order's status up to its production orders: closed elsewhere (saved on its own), the
        /// production order makes the recalculated order closed.
        /// </summary>
        [Fact]
        public void PrzeliczenieZlecenia()
        {
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                using (var sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var zamkniete = sesja.GetObjectByKey<XpoZleceniaProdukcyjne>(podzlecenie.Oid);
                    zamkniete.StanZlecenia = "Z";
                    zamkniete.Save();
                }
                Assert.Equal("", Convert.ToString(Sql("SELECT Status FROM xpoZlecenia WHERE OID = " + zlecenie.Oid)).Trim());
                var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                widok.FocusedRowHandle = 0;
                widok.SelectRow(0);
                Menu(lista, zlecenie, "cmdPrzeliczZlecenia");
                Assert.Equal("Z", Convert.ToString(Sql("SELECT Status FROM xpoZlecenia WHERE OID = " + zlecenie.Oid)).Trim());
            }, Tak);
        }
    }
}
