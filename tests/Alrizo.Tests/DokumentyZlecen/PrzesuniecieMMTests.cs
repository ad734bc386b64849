using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Tests.SqlServer;
using Xunit;
using static Alrizo.Tests.DokumentyZlecen.DokumentyZlecenTests;

namespace Alrizo.Tests.DokumentyZlecen
{
    /// <summary>
    /// The MM transfer of an order's raw materials from the order list opened from the main menu Zlecenia (A9), on the
    /// set-up of the order documents tests (a balanced order for 3 SZAFKA made of 2 kg of BLACHA-2 each).
    /// </summary>
    [Collection("OknaProgramu")]
    public class PrzesuniecieMMTests
    {
        /// <summary>
        /// The list's menu "Wydanie składników na produkcję": the window lists the order's material; with the
        /// production warehouse set as the target, its quantity copied from what remains and "Wydanie", an MM of that
        /// material into the production warehouse is written into the company's documents.
        /// </summary>
        [Fact]
        public void WydanieSkladnikowNaProdukcje_WystawiaMMWFirmie()
        {
            List<string> pozycje = null;
            object magazynProdukcji = null;
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                magazynProdukcji = SerwerSql.Wykonaj(firma, "SELECT mag_Id FROM sl_Magazyn WHERE mag_Symbol = 'PRD'");
                Akcja(lista, "cmdWydanieSkladnikowNaProdukcje");
                Assert.Equal(new[] { "BLACHA-2" }, pozycje);
                Assert.Equal(6m, Convert.ToDecimal(SerwerSql.Wykonaj(firma,
                    "SELECT ob_Ilosc FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokMagId JOIN tw__Towar ON tw_Id = ob_TowId WHERE dok_Typ = 9 AND tw_Symbol = 'BLACHA-2'")));
                Assert.Equal(6m, Convert.ToDecimal(SerwerSql.Wykonaj(firma,
                    "SELECT SUM(mr_Ilosc) FROM dok_MagRuch JOIN dok_Pozycja ON ob_Id = mr_PozId JOIN dok__Dokument ON dok_Id = ob_DokMagId JOIN tw__Towar ON tw_Id = mr_TowId WHERE dok_Typ = 9 AND mr_MagId = dok_MagOdbId AND dok_MagOdbId = "
                    + magazynProdukcji + " AND tw_Symbol = 'BLACHA-2'")));
            }, okno =>
            {
                if (!(okno is Alrizo.GUI.Forms.Dokumenty.PrzesuniecieMMSurowcowView przesuniecie))
                    return false;
                // the window's controls are fields of the DodajDokumentView it derives from
                T Pole<T>(object o, string nazwa) => (T)typeof(Alrizo.GUI.Forms.Dokumenty.DodajDokumentView).GetField(nazwa,
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
                var widok = Pole<DevExpress.XtraGrid.Views.Grid.GridView>(przesuniecie, "gridViewSkladniki");
                pozycje = Enumerable.Range(0, widok.DataRowCount).Select(i => ((Alrizo.GUI.Modele.PozycjaDokumentuDTO)widok.GetRow(i)).Towar.Kod).ToList();
                przesuniecie.BeginInvoke(new System.Action(() =>
                {
                    // a fault in "Wydanie" leaves the window open: it is closed so that the test fails, not hangs
                    try
                    {
                        widok.SelectAll();
                        Pole<DevExpress.XtraEditors.LookUpEdit>(przesuniecie, "lookUpEditMagazynDocelowy").EditValue = Convert.ToInt32(magazynProdukcji);
                        Pole<DevExpress.XtraEditors.SimpleButton>(przesuniecie, "buttonUstawDocelowyMagazyn").PerformClick();
                        Pole<DevExpress.XtraEditors.SimpleButton>(przesuniecie, "buttonPrzepiszIlosciDlaWybranych").PerformClick();
                        Pole<DevExpress.XtraEditors.SimpleButton>(przesuniecie, "btnWydanie").PerformClick();
                    }
                    finally { if (!przesuniecie.IsDisposed) przesuniecie.Close(); }
                }));
                return true;
            });
        }

        /// <summary>
        /// "Wydanie" keeps the reservations of the rows it does not transfer: pressed with no quantity the order keeps
        /// its reserved 6 kg of BLACHA-2 and 3 l of FARBA; with only BLACHA-2 transferred, FARBA stays reserved.
        /// </summary>
        [Fact]
        public void WydanieSkladnikowNaProdukcje_ZachowujeRezerwacjeNieprzesunietych()
        {
            int okna = 0;
            object magazynProdukcji = null;
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                magazynProdukcji = SerwerSql.Wykonaj(firma, "SELECT mag_Id FROM sl_Magazyn WHERE mag_Symbol = 'PRD'");
                Func<string, decimal> rezerwacja = kod => Convert.ToDecimal(SerwerSql.Wykonaj(firma, "SELECT COALESCE(SUM(ob_Ilosc), 0) FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokHanId JOIN tw__Towar ON tw_Id = ob_TowId WHERE dok_Typ = 16 AND tw_Symbol = '" + kod + "'"));
                // balanced again with the reservation document ticked
                Alrizo.Baza.Param.SetCzyWystawiac(Alrizo.Types.TypDokumentu.RP, true);
                zlecenie.Reload();
                Akcja(lista, "wykonajBilansowanieWlasciwe");
                Assert.Equal(new[] { 6m, 3m }, new[] { rezerwacja("BLACHA-2"), rezerwacja("FARBA") });
                Akcja(lista, "cmdWydanieSkladnikowNaProdukcje");
                Assert.Equal(new[] { 6m, 3m }, new[] { rezerwacja("BLACHA-2"), rezerwacja("FARBA") });
                Akcja(lista, "cmdWydanieSkladnikowNaProdukcje");
                Assert.Equal(3m, rezerwacja("FARBA"));
            }, okno =>
            {
                if (!(okno is Alrizo.GUI.Forms.Dokumenty.PrzesuniecieMMSurowcowView przesuniecie))
                    return false;
                T Pole<T>(string nazwa) => (T)typeof(Alrizo.GUI.Forms.Dokumenty.DodajDokumentView).GetField(nazwa,
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(przesuniecie);
                var widok = Pole<DevExpress.XtraGrid.Views.Grid.GridView>("gridViewSkladniki");
                var blacha = Enumerable.Range(0, widok.DataRowCount).Select(i => (Alrizo.GUI.Modele.PozycjaDokumentuDTO)widok.GetRow(i)).Single(p => p.Towar.Kod == "BLACHA-2");
                if (okna++ > 0)
                {
                    blacha.MagazynDocelowy = Convert.ToInt32(magazynProdukcji);
                    blacha.IloscDoRozchodu = 6m;
                }
                przesuniecie.BeginInvoke(new System.Action(() =>
                {
                    try { Pole<DevExpress.XtraEditors.SimpleButton>("btnWydanie").PerformClick(); }
                    finally { if (!przesuniecie.IsDisposed) przesuniecie.Close(); }
                }));
                return true;
            }, (sesja, produkt, material) =>
            {
                var farba = sesja.FindObject<Alrizo.Baza.Tabele.XpoTowView>(new DevExpress.Data.Filtering.BinaryOperator("Kod", "FARBA")).Towar;
                farba.TypSkladnika = "M";
                farba.Save();
                produkt.DomyslnyWariant.AddSklad(material, null, 2m, 2m, null, 0m);
                produkt.DomyslnyWariant.AddSklad(farba, null, 1m, 1m, null, 0m);
            });
        }
    }
}
