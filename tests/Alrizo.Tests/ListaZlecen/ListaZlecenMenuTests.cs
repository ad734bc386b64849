using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Tests.SqlServer;
using Alrizo.Types;
using DevExpress.Data.Filtering;
using DevExpress.XtraPrinting.Preview;
using Xunit;
using static Alrizo.Tests.DokumentyZlecen.DokumentyZlecenTests;

namespace Alrizo.Tests.ListaZlecen
{
    /// <summary>
    /// Express realisation, the limit card and shipping (A6, A10, A15) from the order list opened from the main menu
    /// Zlecenia, on the set-up of the order documents tests (a company of the README's kind, the product SZAFKA of
    /// department MON made of 2 kg of BLACHA-2, an order for 3 of it added in the list and balanced).
    /// </summary>
    [Collection("OknaProgramu")]
    public class ListaZlecenMenuTests
    {
        /// <summary>How much of the goods the company's documents of the type hold.</summary>
        static decimal Dokument(string firma, int typ, string towar)
        {
            var ilosc = SerwerSql.Wykonaj(firma, "SELECT SUM(ob_Ilosc) FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokMagId " +
                "JOIN tw__Towar ON tw_Id = ob_TowId WHERE dok_Typ = " + typ + " AND tw_Symbol = '" + towar + "'");
            return ilosc is DBNull ? 0m : Convert.ToDecimal(ilosc);
        }

        /// <summary>Adds an order for 3 SZAFKA in the list (its window as a user fills it); its row.</summary>
        static int DodajZlecenie(Alrizo.Zlecenia lista, int poprzednich)
        {
            var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
            var stare = Enumerable.Range(0, widok.DataRowCount).Select(i => Convert.ToInt32(widok.GetRowCellValue(i, "OID"))).ToList();
            Klik(lista, "cmdAdd");
            Assert.Equal(poprzednich + 1, widok.DataRowCount);
            int wiersz = Enumerable.Range(0, widok.DataRowCount).Single(i => !stare.Contains(Convert.ToInt32(widok.GetRowCellValue(i, "OID"))));
            widok.ClearSelection();
            widok.FocusedRowHandle = wiersz;
            widok.SelectRow(wiersz);
            return wiersz;
        }

        /// <summary>
        /// An order of a product made in a department marked express (Słowniki → Wydziały, "Ekspres") shows "NEX" in
        /// that department's column, whose menu offers "Realizacja ekspresowa"; run on the order (its product also
        /// made with a service), it writes an RW of the order's material and a PW of its product into the company and closes the order ("WEXZ").
        /// </summary>
        [Fact]
        public void RealizacjaEkspresowa_WydzialuEkspresowego_WystawiaRwIPwIZamykaZlecenie()
        {
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                // the settings' "documents to issue": PW too (RW is ticked by the set-up)
                Alrizo.Baza.Param.SetCzyWystawiac(TypDokumentu.PW, true);
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var ekspres = new XpoWydzialy(sesja, 2, "EXP", "Ekspres", WzorceWydruku.Działowy, TypyZakonczenia.Brak, 2) { IsExpress = true };
                    ekspres.Save();
                    var produkt = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "SZAFKA")).Towar;
                    produkt.Wydzial = ekspres;
                    produkt.Save();
                    // and a service, which has no stock and is not checked
                    produkt.DomyslnyWariant.AddSklad(sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "MALOWANIE")).Towar, null, 1m, 1m, null, 0m);
                }
                var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                int wiersz = DodajZlecenie(lista, 1);
                int oid = Convert.ToInt32(widok.GetRowCellValue(wiersz, "OID"));
                Assert.Equal("NEX", Convert.ToString(widok.GetRowCellValue(wiersz, "Wydzial2")));

                Akcja(lista, "wykonajRealizacjeEkspresowa");
                Assert.Equal(6m, Dokument(firma, 13, "BLACHA-2"));
                Assert.Equal(3m, Dokument(firma, 12, "SZAFKA"));
                // closed, the order leaves the list of open orders; its row of the list's view is realised
                Assert.Equal("WEXZ", Convert.ToString(SerwerSql.Wykonaj(Alrizo.Baza.Db.SqlBaza, "SELECT Wydzial2 FROM xpoZleceniaView WHERE OID = " + oid)));
            }, okno => false);
        }

        /// <summary>
        /// "Drukuj kartę limitową" on two orders, the second made after FARBA joined the product's structure: each
        /// order's card lists its own materials with their code, name, quantity needed and unit.
        /// </summary>
        [Fact]
        public void KartaLimitowa_PokazujeMaterialyKazdegoZlecenia()
        {
            List<string> teksty = null;
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                // the global settings (the orders' numbers), which the program's start reads
                Alrizo.Baza.Db.InitData();
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var produkt = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "SZAFKA")).Towar;
                    var farba = sesja.FindObject<XpoTowView>(new BinaryOperator("Kod", "FARBA")).Towar;
                    farba.TypSkladnika = "M";
                    farba.Save();
                    produkt.DomyslnyWariant.AddSklad(farba, null, 0.5m, 0.5m, null, 0m);
                }
                DodajZlecenie(lista, 1);
                var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                widok.SelectAll();
                Akcja(lista, "cmdDrukujKarteLimitowa");
                var podglad = Application.OpenForms.OfType<PrintPreviewFormEx>().Single();
                teksty = podglad.Pages.SelectMany(p => p.Items).Select(i => i.Text).Where(t => t != "").ToList();
                podglad.Close();
            }, okno => false);
            string Ilosc(decimal d) => d.ToString("0.000000", CultureInfo.CurrentCulture);
            var rok = (DateTime.Now.Year % 100).ToString("00");
            int druga = teksty.IndexOf("P/" + rok + "/0002");
            Assert.True(druga > 0);
            // the first order's card: BLACHA-2 for 3 pieces; the second's: BLACHA-2 and FARBA
            var pierwsza = teksty.Take(druga).ToList();
            var nastepna = teksty.Skip(druga).ToList();
            Assert.Contains("P/" + rok + "/0001", pierwsza);
            Assert.Equal(new[] { "1", "BLACHA-2", "Blacha 2 mm", Ilosc(6m), "kg" }, pierwsza.Skip(pierwsza.IndexOf("BLACHA-2") - 1).Take(5));
            Assert.DoesNotContain("FARBA", pierwsza);
            Assert.Equal(new[] { "FARBA", "Farba szara", Ilosc(1.5m), "l" }, nastepna.SkipWhile(t => t != "FARBA").Take(4));
        }

        /// <summary>
        /// "Wysyłka" on the produced order: the window lists the order's product at the order's quantity (not its
        /// materials); with a WZ of 1 piece sent, the next shipment lists the 2 still to send, the company's WZ hold
        /// the product only, and the list counts the order shipped.
        /// </summary>
        [Fact]
        public void Wysylka_WystawiaWzProduktuZlecenia_IResztePoWysylceCzesciowej()
        {
            var listy = new List<List<(string, decimal)>>();
            decimal? wyslac = 1m;
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                Alrizo.Baza.Param.SetCzyWystawiac(TypDokumentu.WZ, true);
                // the order produced: its PW (and the RW of its material) written as realising a production order does
                Alrizo.Baza.Param.SetCzyWystawiac(TypDokumentu.PW, true);
                podzlecenie.PutPw(3m, TypPrzychodu.Produkcja, false, out string pw);
                Assert.Equal(3m, Dokument(firma, 12, "SZAFKA"));
                zlecenie.KodOdbiorcy = "ODBIORCA";
                zlecenie.Save();
                Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1").FocusedRowHandle = 0;
                Akcja(lista, "cmdWysylka_Click");
                wyslac = null;
                Akcja(lista, "cmdWysylka_Click");
                Assert.Equal(3m, Dokument(firma, 11, "SZAFKA"));
                Assert.Equal(0m, Dokument(firma, 11, "BLACHA-2"));
                // all sent: the list's view counts the order shipped
                Assert.Equal(2, Convert.ToInt32(SerwerSql.Wykonaj(Alrizo.Baza.Db.SqlBaza, "SELECT StatW FROM xpoZleceniaView WHERE OID = " + zlecenie.Oid)));
            }, okno =>
            {
                if (!(okno is UtrzworzWysylke wysylka))
                    return false;
                listy.Add(wysylka.Pozycje.Select(p => (p.Kod, p.Ilosc)).ToList());
                var ile = wyslac;
                wysylka.BeginInvoke(new System.Action(() =>
                {
                    // a fault in "Wystaw WZ" leaves the window open: it is closed so that the test fails, not hangs
                    try
                    {
                        if (ile == null)
                            Pole<DevExpress.XtraEditors.SimpleButton>(wysylka, "cmdWszystko").PerformClick();
                        else
                            wysylka.Pozycje.Single().IloscWyslana = ile.Value;
                        Pole<DevExpress.XtraEditors.SimpleButton>(wysylka, "cmdWystaw").PerformClick();
                    }
                    finally { if (!wysylka.IsDisposed) wysylka.Close(); }
                }));
                return true;
            });
            Assert.Equal(2, listy.Count);
            Assert.Equal(new[] { ("SZAFKA", 3m) }, listy[0]);
            Assert.Equal(new[] { ("SZAFKA", 2m) }, listy[1]);
        }
    }
}
