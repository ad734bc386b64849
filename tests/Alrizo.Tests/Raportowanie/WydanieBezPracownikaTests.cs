using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;
using Alrizo.Tests.ListaZlecen;
using Alrizo.Tests.SqlServer;
using Alrizo.Types;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using Xunit;

namespace Alrizo.Tests.Raportowanie
{
    /// <summary>
    /// The issue of an order (A6) from the order list's menu: "Zapisz" without a worker answers "Należy ustawić kod
    /// pracownika" and keeps the issue window open (its Click sets the window's result back to None), so the worker
    /// is chosen there and the issue saved.
    /// </summary>
    [Collection("OknaProgramu")]
    public class WydanieBezPracownikaTests
    {
        [Fact]
        public void ZapiszBezPracownika_ZostawiaOknoWydania()
        {
            bool zamknieteBezPracownika = false;
            string pracownik = null;
            Alrizo.GUI.Forms.EditRealizacja otwarte = null;
            ListaZlecenTests.NaNowejBazie((firma, baza) =>
            {
                Alrizo.Baza.Db.CheckTow();
                using (var sesja = FabrykaSesjiXpo.PobierzNowaSesje())
                {
                    var wydzial = new XpoWydzialy(sesja, 1, "MON", "Montaż", WzorceWydruku.Działowy, TypyZakonczenia.Brak, 1);
                    wydzial.Save();
                    var produkt = sesja.FindObject<XpoTowView>(new DevExpress.Data.Filtering.BinaryOperator("Kod", "SZAFKA")).Towar;
                    produkt.TypSkladnika = "P";
                    produkt.Wydzial = wydzial;
                    produkt.Save();
                }
                using (var okno = new MainForm())
                {
                    okno.Show();
                    okno.MenuGlowne.Manager.Items.OfType<BarButtonItem>().Single(i => (string)i.Tag == "Alrizo.Zlecenia").PerformClick();
                    var lista = Assert.IsType<Alrizo.Zlecenia>(Assert.Single(okno.MdiChildren));
                    var widok = Pole<DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView>(lista, "AdvBandedGridView1");
                    Pole<Button>(lista, "cmdAdd").PerformClick();
                    var zlecenie = Pole<Session>(lista, "sesja").GetObjectByKey<XpoZlecenia>(Convert.ToInt32(widok.GetRowCellValue(0, "OID")));
                    var typ = lista.GetType();
                    typ.GetField("wybraneZlecenieGlowne", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lista, zlecenie);
                    typ.GetMethod("wykonajBilansowanieWlasciwe", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lista, new object[] { null, EventArgs.Empty });
                    var podzlecenie = Assert.Single(new XPCollection<XpoZleceniaProdukcyjne>(Pole<Session>(lista, "sesja"),
                        new DevExpress.Data.Filtering.BinaryOperator("Zlecenie", zlecenie.Oid)));
                    typ.GetField("wybranePodzlecenieNumer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lista, podzlecenie.Numer);
                    typ.GetMethod("cmdPojedynczeZlecenieRealizacja", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lista, new object[] { null, EventArgs.Empty });
                    pracownik = Convert.ToString(SerwerSql.Wykonaj(baza,
                        "SELECT p.Nazwisko FROM xpoZlecProd z JOIN Pracownicy p ON p.OID = z.KodPracownika WHERE z.OID = " + podzlecenie.Oid));
                    lista.Close();
                    okno.Close();
                }
            }, okno =>
            {
                if (okno is EditZlecenie edycja)
                {
                    var produkty = Pole<DevExpress.XtraEditors.ComboBoxEdit>(edycja, "cmbProdukt");
                    produkty.SelectedItem = produkty.Properties.Items.Cast<object>().Single(i => i.ToString().StartsWith("SZAFKA "));
                    Pole<Button>(edycja, "cmdZapisz").PerformClick();
                    return true;
                }
                if (okno is Alrizo.Baza.Forms.ListaBrakowView braki)
                {
                    Pole<Button>(braki, "cmdExit").PerformClick();
                    return true;
                }
                if (okno is Alrizo.GUI.Forms.EditRealizacja realizacja)
                {
                    if (otwarte == realizacja)
                        return true;
                    otwarte = realizacja;
                    var pracownicy = Pole<DevExpress.XtraEditors.LookUpEdit>(realizacja, "lookUpEditKodPrac");
                    realizacja.FormClosed += (s, e) => zamknieteBezPracownika |= pracownicy.EditValue == null;
                    Pole<DevExpress.XtraEditors.CheckEdit>(realizacja, "checkEditBezDruku").Checked = true;
                    realizacja.BeginInvoke(new Action(() =>
                    {
                        // "Zapisz" with no worker: the program's message, and the window stays for the worker
                        Pole<Button>(realizacja, "btnZapisz").PerformClick();
                        realizacja.BeginInvoke(new Action(() =>
                        {
                            if (realizacja.IsDisposed || !realizacja.Visible)
                                return;
                            pracownicy.EditValue = ((IEnumerable<Pracownik>)pracownicy.Properties.DataSource).Single(p => p.Nazwisko == "Kowalski");
                            Pole<Button>(realizacja, "btnZapisz").PerformClick();
                        }));
                    }));
                    return true;
                }
                return false;
            });
            Assert.False(zamknieteBezPracownika, "the issue window closed on 'Zapisz' without a worker");
            Assert.Equal("Kowalski", pracownik);
        }

        static T Pole<T>(object okno, string nazwa)
        {
            return (T)okno.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(okno);
        }
    }
}
