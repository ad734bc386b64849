using System.Collections.Generic;
using System.Linq;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Types;
using Xunit;
using static Alrizo.Tests.DokumentyZlecen.DokumentyZlecenTests;

namespace Alrizo.Tests.Wysylka
{
    /// <summary>
    /// Shipping an order in parts from the order list (its menu "Wysyłka"), on the set-up of the order documents tests
    /// (a company of the README's kind, an order for 3 SZAFKA added in the list and balanced) with a shipping department.
    /// </summary>
    [Collection("OknaProgramu")]
    public class WysylkaCzesciowaTests
    {
        /// <summary>
        /// A WZ of 2 of the order's 3: the shipping department's cell reads partly shipped ('W)(', StatW 1); a WZ of the
        /// last 1: shipped ('W)(Z', StatW 2).
        /// </summary>
        [Fact]
        public void Wysylka_CzesciZlecenia_PokazujeZlecenieCzesciowoWyslane()
        {
            var stany = new List<(string, int)>();
            var wyslac = new Queue<decimal>(new[] { 2m, 1m });
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                Alrizo.Baza.Param.SetCzyWystawiac(TypDokumentu.WZ, true);
                // the product in stock: the order's PW, as realising its production order writes it
                Alrizo.Baza.Param.SetCzyWystawiac(TypDokumentu.PW, true);
                podzlecenie.PutPw(3m, TypPrzychodu.Produkcja, false, out string pw);
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                    new XpoWydzialy(sesja, 2, "WYS", "Wysyłka", WzorceWydruku.Działowy, TypyZakonczenia.Brak, 2) { IsWysylka = true }.Save();
                zlecenie.KodOdbiorcy = "ODBIORCA";
                zlecenie.Save();
                var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                widok.FocusedRowHandle = 0;
                for (int i = 0; i < 2; i++)
                {
                    Akcja(lista, "cmdWysylka_Click");
                    stany.Add(((string)widok.GetRowCellValue(0, "Wydzial2"), (int)widok.GetRowCellValue(0, "StatW")));
                }
            }, okno =>
            {
                if (!(okno is UtrzworzWysylke wysylka))
                    return false;
                var ile = wyslac.Dequeue();
                wysylka.BeginInvoke(new System.Action(() =>
                {
                    // a fault in "Wystaw WZ" leaves the window open: it is closed so that the test fails, not hangs
                    try
                    {
                        wysylka.Pozycje.Single().IloscWyslana = ile;
                        Pole<DevExpress.XtraEditors.SimpleButton>(wysylka, "cmdWystaw").PerformClick();
                    }
                    finally { if (!wysylka.IsDisposed) wysylka.Close(); }
                }));
                return true;
            });
            Assert.Equal(new[] { ("W)(", 1), ("W)(Z", 2) }, stany);
        }
    }
}
