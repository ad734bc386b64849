using System;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Baza;
using Alrizo.Baza.Forms;
using Alrizo.Tests.SqlServer;
using Xunit;
using static Alrizo.Tests.DokumentyZlecen.DokumentyZlecenTests;

namespace Alrizo.Tests.KosztyZlecen
{
    /// <summary>
    /// An order's actual costs (A11), its issued materials (A9) and its copy (A4), from the order list opened from the
    /// main menu Zlecenia, on the set-up of the order documents tests (a balanced order for 3 SZAFKA made of 2 kg of
    /// BLACHA-2 each, 25 a kg).
    /// </summary>
    [Collection("OknaProgramu")]
    public class KosztyZlecenTests
    {
        /// <summary>"Rozchód wewnętrzny surowców" on the order: its material's row, issued with "Rozchód" from MAG.</summary>
        static Func<Form, bool> Rozchod(Func<string> firma, System.Action<Alrizo.Forms.RozchodWewnetrznySurowca> wiersz)
        {
            return okno =>
            {
                if (!(okno is Alrizo.GUI.Forms.RozchodWewnetrznySurowcowView rozchod))
                    return false;
                var widok = Pole<DevExpress.XtraGrid.Views.Grid.GridView>(rozchod, "gridViewSkladniki");
                wiersz((Alrizo.Forms.RozchodWewnetrznySurowca)widok.GetRow(0));
                widok.SetRowCellValue(0, "IdMagazynu", Convert.ToInt32(SerwerSql.Wykonaj(firma(), "SELECT mag_Id FROM sl_Magazyn WHERE mag_Symbol = 'MAG'")));
                rozchod.BeginInvoke(new System.Action(() =>
                {
                    // a fault in "Rozchód" leaves the window open: it is closed so that the test fails, not hangs
                    try { Pole<Button>(rozchod, "btnRozchod").PerformClick(); }
                    finally { if (!rozchod.IsDisposed) rozchod.Close(); }
                }));
                return true;
            };
        }

        /// <summary>
        /// After the order's materials are issued on an RW ("Rozchód wewnętrzny surowców"), "Koszty zlecenia" shows as the
        /// actual material cost the value of that RW in the company (6 kg at 25), as planned.
        /// </summary>
        [Fact]
        public void KosztRzeczywistySurowcowToWartoscRw()
        {
            string firmaZlecenia = null;
            KosztyZleceniaView.KosztZlecenia koszt = null;
            var rozchod = Rozchod(() => firmaZlecenia, w => { });
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                firmaZlecenia = firma;
                Akcja(lista, "cmdPojedynczeZlecenieRozchodWewnetrznySurowcow");
                var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                widok.FocusedRowHandle = 0;
                widok.SelectRow(0);
                Akcja(lista, "cmdKosztyZlecenia");
                Assert.Equal(150m, koszt.PlanSurowce);
                Assert.Equal(Convert.ToDecimal(SerwerSql.Wykonaj(firma,
                    "SELECT SUM(ob_WartMag) FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokMagId WHERE dok_Typ = 13")), koszt.RzeczSurowce);
                Assert.Equal(150m, koszt.RzeczSurowce);
            }, okno =>
            {
                if (okno is KosztyZleceniaView koszty)
                {
                    koszt = Assert.Single(koszty.Koszty);
                    koszty.BeginInvoke(new System.Action(koszty.Close));
                    return true;
                }
                return rozchod(okno);
            });
        }

        /// <summary>
        /// After an RW of the order's whole material from "Dodaj dokument", "Rozchód wewnętrzny surowców" reads the issued
        /// quantity as "Dodaj dokument" does, from the documents kept at the order: 6 kg issued, nothing left, so its
        /// "Rozchód" writes no second RW.
        /// </summary>
        [Fact]
        public void RozchodSkladnikowWidziWydanieZDokumentuZlecenia()
        {
            string firmaZlecenia = null;
            decimal? wydanoDodaj = null, wydanoRozchod = null, pozostalo = null;
            var rozchod = Rozchod(() => firmaZlecenia, w => { wydanoRozchod = w.IloscRozchodowana; pozostalo = w.IloscDoRozchodu; });
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                firmaZlecenia = firma;
                Akcja(lista, "dodajDokumentRWDoZleceniaProdukcyjnego");
                Akcja(lista, "cmdPojedynczeZlecenieRozchodWewnetrznySurowcow");
                Assert.Equal(0m, wydanoDodaj);
                Assert.Equal(6m, wydanoRozchod);
                Assert.Equal(0m, pozostalo);
                Assert.Equal(6m, Convert.ToDecimal(SerwerSql.Wykonaj(firma,
                    "SELECT SUM(ob_Ilosc) FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokMagId WHERE dok_Typ = 13")));
            }, okno =>
            {
                if (okno is Alrizo.GUI.Forms.Dokumenty.DodajDokumentView dodaj)
                {
                    var widok = Pole<DevExpress.XtraGrid.Views.Grid.GridView>(dodaj, "gridViewSkladniki");
                    wydanoDodaj = ((Alrizo.GUI.Modele.PozycjaDokumentuDTO)widok.GetRow(0)).IloscRozchodowana;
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
                }
                return rozchod(okno);
            });
        }

        /// <summary>
        /// "Kopiuj" on an order planned for 80: the copy saved from the order window for 3 is planned for 3, and so is the
        /// production order that its saving makes.
        /// </summary>
        [Fact]
        public void KopiaZleceniaPlanujeIloscZOkna()
        {
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                zlecenie.IloscPlan = 80m;
                zlecenie.Ilosc = 80m;
                zlecenie.Save();
                Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1").FocusedRowHandle = 0;
                Klik(lista, "simpleButtonKopiuj");
                string kopia = " FROM xpoZlecenia WHERE GCRecord IS NULL AND OID <> " + zlecenie.Oid;
                Assert.Equal(3m, Convert.ToDecimal(SerwerSql.Wykonaj(Db.SqlBaza, "SELECT IloscPlan" + kopia)));
                Assert.Equal(3m, Convert.ToDecimal(SerwerSql.Wykonaj(Db.SqlBaza,
                    "SELECT IloscPlan FROM xpoZlecProd WHERE GCRecord IS NULL AND ZlecenieGlowne = 1 AND zlecenie = (SELECT OID" + kopia + ")")));
            }, okno => false);
        }
    }
}
