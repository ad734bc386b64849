using System;
using System.Linq;
using Alrizo.Tests.SqlServer;
using Xunit;
using static Alrizo.Tests.DokumentyZlecen.DokumentyZlecenTests;

namespace Alrizo.Tests.Rozchod
{
    /// <summary>
    /// The materials issued to an order on RW count as issued (A9), on the set-up of the order documents tests (a
    /// balanced order for 3 SZAFKA made of 2 kg of BLACHA-2 each, from the order list of the main menu Zlecenia).
    /// </summary>
    [Collection("OknaProgramu")]
    public class RozchodZleceniaTests
    {
        /// <summary>
        /// In a department without documents that closes on PW ("Generowanie PW + ilość = 100%"), the order's material
        /// issued with the list's menu "Dodaj dokument" -> "RW" covers its production: "Dokumenty na żądanie" on the
        /// issued 3 pieces writes their PW in the company and issues no second RW of the material.
        /// </summary>
        [Fact]
        public void PoRwDokumentyNaZadanieWystawiajaPwBezPonownegoRozchodu()
        {
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                var wydzial = podzlecenie.GetWydzial();
                wydzial.BezDokum = true;
                wydzial.SposobZakon = Alrizo.Types.TypyZakonczenia.SamoZakon;
                wydzial.Save();
                Akcja(lista, "dodajDokumentRWDoZleceniaProdukcyjnego");
                // the production issued in the department, its materials already on the RW
                podzlecenie.Wydaj(new Alrizo.Types.ZawDok[0], 3m, false);
                Akcja(lista, "cmdDokumentyNaZadanie");
                Assert.Equal(3m, Convert.ToDecimal(SerwerSql.Wykonaj(firma,
                    "SELECT SUM(ob_Ilosc) FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokMagId JOIN tw__Towar ON tw_Id = ob_TowId WHERE dok_Typ = 12 AND tw_Symbol = 'SZAFKA'")));
                Assert.Equal(6m, Convert.ToDecimal(SerwerSql.Wykonaj(firma,
                    "SELECT SUM(ob_Ilosc) FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokMagId JOIN tw__Towar ON tw_Id = ob_TowId WHERE dok_Typ = 13 AND tw_Symbol = 'BLACHA-2'")));
            }, okno =>
            {
                if (okno is Alrizo.GUI.Forms.Dokumenty.DodajDokumentView dodaj)
                {
                    dodaj.BeginInvoke(new System.Action(() =>
                    {
                        // a fault in "Wydanie" leaves the window open: it is closed so that the test fails, not hangs
                        try
                        {
                            Pole<DevExpress.XtraGrid.Views.Grid.GridView>(dodaj, "gridViewSkladniki").SelectAll();
                            Pole<DevExpress.XtraEditors.SimpleButton>(dodaj, "buttonPrzepiszIlosciDlaWybranych").PerformClick();
                            Pole<DevExpress.XtraEditors.SimpleButton>(dodaj, "btnWydanie").PerformClick();
                        }
                        finally { if (!dodaj.IsDisposed) dodaj.Close(); }
                    }));
                    return true;
                }
                if (okno is DokumentyNaZadanie naZadanie)
                {
                    naZadanie.BeginInvoke(new System.Action(() =>
                    {
                        try { Pole<DevExpress.XtraEditors.SimpleButton>(naZadanie, "btnZapisz").PerformClick(); }
                        finally { if (!naZadanie.IsDisposed) naZadanie.Close(); }
                    }));
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// An order takes what it has reserved: with the 6 kg of BLACHA-2 left in the warehouse all reserved by the
        /// order's balancing, its issue to a worker (the list's menu "Wydanie") writes the RW of the 6 kg and leaves
        /// neither stock nor reservation.
        /// </summary>
        [Fact]
        public void WydanieZlecenia_BierzeJegoRezerwacje()
        {
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                int mag = Convert.ToInt32(SerwerSql.Wykonaj(firma, "SELECT mag_Id FROM sl_Magazyn WHERE mag_Symbol = 'MAG'"));
                int blacha = Convert.ToInt32(SerwerSql.Wykonaj(firma, "SELECT tw_Id FROM tw__Towar WHERE tw_Symbol = 'BLACHA-2'"));
                var dane = Alrizo.Tests.Companies.FirmaSql.Dane(firma);
                Assert.Equal(6m, dane.Rezerwacja(mag, blacha));
                dane.UstawStan(mag, blacha, 6m);
                Akcja(lista, "cmdPojedynczeZlecenieRealizacja");
                Assert.Equal(6m, Convert.ToDecimal(SerwerSql.Wykonaj(firma,
                    "SELECT SUM(ob_Ilosc) FROM dok_Pozycja JOIN dok__Dokument ON dok_Id = ob_DokMagId JOIN tw__Towar ON tw_Id = ob_TowId WHERE dok_Typ = 13 AND tw_Symbol = 'BLACHA-2' AND (dok_Uwagi IS NULL OR dok_Uwagi <> 'Zmiana stanu')")));
                Assert.Equal(0m, dane.Stan(mag, blacha));
                Assert.Equal(0m, dane.Rezerwacja(mag, blacha));
            }, okno =>
            {
                if (okno is Alrizo.GUI.Forms.EditRealizacja realizacja)
                {
                    var pracownicy = Pole<DevExpress.XtraEditors.LookUpEdit>(realizacja, "lookUpEditKodPrac");
                    pracownicy.EditValue = ((System.Collections.Generic.IEnumerable<Alrizo.Baza.Tabele.Pracownik>)pracownicy.Properties.DataSource).Single(p => p.Nazwisko == "Kowalski");
                    Pole<DevExpress.XtraEditors.CheckEdit>(realizacja, "checkEditBezDruku").Checked = true;
                    realizacja.BeginInvoke(new System.Action(() => Pole<System.Windows.Forms.Button>(realizacja, "btnZapisz").PerformClick()));
                    return true;
                }
                return false;
            });
        }
    }
}
