using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Tests.SqlServer;
using Xunit;
using static Alrizo.Tests.DokumentyZlecen.DokumentyZlecenTests;

namespace Alrizo.Tests.DokumentyZlecen
{
    /// <summary>
    /// The documents added for an order from the order list opened from the main menu Zlecenia (A9), on the set-up of
    /// the order documents tests (a balanced order for 3 SZAFKA made of 2 kg of BLACHA-2 each).
    /// </summary>
    [Collection("OknaProgramu")]
    public class DodajDokumentTests
    {
        /// <summary>
        /// The list's menu "Dodaj dokument" -> "RW": the window lists the order's material; with its quantity to issue
        /// copied from what remains and "Wydanie", an RW with that line is written into the company's documents.
        /// </summary>
        [Fact]
        public void DodajDokumentRw_WystawiaRwWFirmie()
        {
            List<string> pozycje = null;
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                Akcja(lista, "dodajDokumentRWDoZleceniaProdukcyjnego");
                Assert.Equal(new[] { "BLACHA-2" }, pozycje);
                Assert.Equal(6m, Convert.ToDecimal(SerwerSql.Wykonaj(firma,
                    "SELECT ob_Ilosc FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokMagId JOIN tw__Towar ON tw_Id = ob_TowId WHERE dok_Typ = 13 AND tw_Symbol = 'BLACHA-2'")));
            }, okno =>
            {
                if (!(okno is Alrizo.GUI.Forms.Dokumenty.DodajDokumentView dodaj))
                    return false;
                var widok = Pole<DevExpress.XtraGrid.Views.Grid.GridView>(dodaj, "gridViewSkladniki");
                pozycje = Enumerable.Range(0, widok.DataRowCount).Select(i => ((Alrizo.GUI.Modele.PozycjaDokumentuDTO)widok.GetRow(i)).Towar.Kod).ToList();
                dodaj.BeginInvoke(new System.Action(() =>
                {
                    // a fault in "Wydanie" leaves the window open: it is closed so that the test fails, not hangs
                    try
                    {
                        widok.SelectAll();
                        Pole<DevExpress.XtraEditors.SimpleButton>(dodaj, "buttonPrzepiszIlosciDlaWybranych").PerformClick();
                        Pole<DevExpress.XtraEditors.SimpleButton>(dodaj, "btnWydanie").PerformClick();
                    }
                    finally { if (!dodaj.IsDisposed) dodaj.Close(); }
                }));
                return true;
            });
        }

        /// <summary>
        /// "Wydanie" of an RW keeps the reservations of the rows it does not issue: pressed with no quantity the order
        /// keeps its reserved 6 kg of BLACHA-2 and 3 l of FARBA; with only BLACHA-2 issued, FARBA stays reserved.
        /// </summary>
        [Fact]
        public void DodajDokumentRw_ZachowujeRezerwacjeNiewydanych()
        {
            int okna = 0;
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                Func<string, decimal> rezerwacja = kod => Convert.ToDecimal(SerwerSql.Wykonaj(firma, "SELECT COALESCE(SUM(ob_Ilosc), 0) FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokHanId JOIN tw__Towar ON tw_Id = ob_TowId WHERE dok_Typ = 16 AND tw_Symbol = '" + kod + "'"));
                // balanced again with the reservation document ticked
                Alrizo.Baza.Param.SetCzyWystawiac(Alrizo.Types.TypDokumentu.RP, true);
                zlecenie.Reload();
                Akcja(lista, "wykonajBilansowanieWlasciwe");
                Akcja(lista, "dodajDokumentRWDoZleceniaProdukcyjnego");
                Assert.Equal(new[] { 6m, 3m }, new[] { rezerwacja("BLACHA-2"), rezerwacja("FARBA") });
                Akcja(lista, "dodajDokumentRWDoZleceniaProdukcyjnego");
                Assert.Equal(3m, rezerwacja("FARBA"));
            }, okno =>
            {
                if (!(okno is Alrizo.GUI.Forms.Dokumenty.DodajDokumentView dodaj))
                    return false;
                var widok = Pole<DevExpress.XtraGrid.Views.Grid.GridView>(dodaj, "gridViewSkladniki");
                if (okna++ > 0)
                    Enumerable.Range(0, widok.DataRowCount).Select(i => (Alrizo.GUI.Modele.PozycjaDokumentuDTO)widok.GetRow(i)).Single(p => p.Towar.Kod == "BLACHA-2").IloscDoRozchodu = 6m;
                dodaj.BeginInvoke(new System.Action(() =>
                {
                    try { Pole<DevExpress.XtraEditors.SimpleButton>(dodaj, "btnWydanie").PerformClick(); }
                    finally { if (!dodaj.IsDisposed) dodaj.Close(); }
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

        /// <summary>
        /// The list's menu "Wysyłka" on the produced order: the window lists the order's product; "Wszystko" and "Wystaw
        /// WZ" write a WZ of the whole quantity for the order's customer into the company's documents (issuing WZ ticked
        /// in the settings).
        /// </summary>
        [Fact]
        public void Wysylka_WystawiaWzWFirmie()
        {
            List<UtrzworzWysylke.PozycjaWysylki> pozycje = null;
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                Alrizo.Baza.Param.SetCzyWystawiac(Alrizo.Types.TypDokumentu.WZ, true);
                // the product in stock: the order's PW, as realising its production order writes it
                Alrizo.Baza.Param.SetCzyWystawiac(Alrizo.Types.TypDokumentu.PW, true);
                podzlecenie.PutPw(3m, Alrizo.Types.TypPrzychodu.Produkcja, false, out string pw);
                // the order's customer, a contractor of the company
                zlecenie.KodOdbiorcy = "ODBIORCA";
                zlecenie.Save();
                Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1").FocusedRowHandle = 0;
                Akcja(lista, "cmdWysylka_Click");
                var pozycja = Assert.Single(pozycje);
                Assert.Equal("SZAFKA", pozycja.Kod);
                Assert.True(pozycja.Ilosc > 0m);
                Assert.Equal(pozycja.Ilosc, Convert.ToDecimal(SerwerSql.Wykonaj(firma,
                    "SELECT ob_Ilosc FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokMagId JOIN tw__Towar ON tw_Id = ob_TowId WHERE dok_Typ = 11 AND tw_Symbol = '" + pozycja.Kod + "'")));
            }, okno =>
            {
                if (!(okno is UtrzworzWysylke wysylka))
                    return false;
                pozycje = wysylka.Pozycje;
                wysylka.BeginInvoke(new System.Action(() =>
                {
                    // a fault in "Wystaw WZ" leaves the window open: it is closed so that the test fails, not hangs
                    try
                    {
                        Pole<DevExpress.XtraEditors.SimpleButton>(wysylka, "cmdWszystko").PerformClick();
                        Pole<DevExpress.XtraEditors.SimpleButton>(wysylka, "cmdWystaw").PerformClick();
                    }
                    finally { if (!wysylka.IsDisposed) wysylka.Close(); }
                }));
                return true;
            });
        }

        /// <summary>
        /// The list's menu "Dokumenty na żądanie" on an order of a department without documents (closing on RW) whose
        /// production has been issued (the issue that reporting records there): the window proposes the issued quantity,
        /// and "Zapisz" realises it on documents, an RW of its material from the material's warehouse and a PW of the
        /// product in the company.
        /// </summary>
        [Fact]
        public void DokumentyNaZadanie_RealizujaWydanieNaRwIPw()
        {
            decimal? proponowane = null;
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                var wydzial = podzlecenie.GetWydzial();
                wydzial.BezDokum = true;
                wydzial.SposobZakon = Alrizo.Types.TypyZakonczenia.RWDebet;
                wydzial.Save();
                var material = podzlecenie.Session.FindObject<Alrizo.Baza.Tabele.XpoTowView>(new DevExpress.Data.Filtering.BinaryOperator("Kod", "BLACHA-2")).Towar;
                podzlecenie.Wydaj(new[] { new Alrizo.Types.ZawDok { TowId = material.TowId, Ilosc = 6m } }, 3m, false);
                Akcja(lista, "cmdDokumentyNaZadanie");
                Assert.Equal(3m, proponowane);
                Assert.Equal(6m, Convert.ToDecimal(SerwerSql.Wykonaj(firma,
                    "SELECT ob_Ilosc FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokMagId JOIN tw__Towar ON tw_Id = ob_TowId WHERE dok_Typ = 13 AND tw_Symbol = 'BLACHA-2'")));
                Assert.Equal(3m, Convert.ToDecimal(SerwerSql.Wykonaj(firma,
                    "SELECT ob_Ilosc FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokMagId JOIN tw__Towar ON tw_Id = ob_TowId WHERE dok_Typ = 12 AND tw_Symbol = 'SZAFKA'")));
            }, okno =>
            {
                if (!(okno is DokumentyNaZadanie naZadanie))
                    return false;
                proponowane = Convert.ToDecimal(Pole<DevExpress.XtraEditors.SpinEdit>(naZadanie, "spinIloscDoReal").EditValue);
                naZadanie.BeginInvoke(new System.Action(() =>
                {
                    // a fault in "Zapisz" leaves the window open: it is closed so that the test fails, not hangs
                    try { Pole<DevExpress.XtraEditors.SimpleButton>(naZadanie, "btnZapisz").PerformClick(); }
                    finally { if (!naZadanie.IsDisposed) naZadanie.Close(); }
                }));
                return true;
            });
        }
    }
}
