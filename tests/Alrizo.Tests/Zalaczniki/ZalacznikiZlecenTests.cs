using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Baza;
using Alrizo.GUI.Forms.Zalaczniki;
using Alrizo.Tests.SqlServer;
using Xunit;
using static Alrizo.Tests.DokumentyZlecen.DokumentyZlecenTests;

namespace Alrizo.Tests.Zalaczniki
{
    /// <summary>
    /// The attachments of an order (A13) from the menu of the order list opened from the main window's menu Zlecenia,
    /// on an order set up as in <see cref="DokumentyZlecen.DokumentyZlecenTests"/>.
    /// </summary>
    [Collection("OknaProgramu")]
    public class ZalacznikiZlecenTests
    {
        /// <summary>
        /// "Załączniki zlecenia", "Dodaj": the file dialog is left with Cancel, the file's path, name and category
        /// are typed into the attachment's window ("Zalacznik dane", which takes them as they are) and added; the
        /// attachment is listed in the window and, when it closes, kept for the order with that file and category.
        /// </summary>
        [Fact]
        public void ZalacznikZlecenia_WpisanyPlikJestNaLiscieIZapisany()
        {
            string plik = Path.Combine(Path.GetTempPath(), "rysunek-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(plik, "rysunek");
            List<string> nazwy = null;
            bool dialogPliku = false;
            try
            {
                NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
                {
                    Akcja(lista, "wyswietlZalacznikiZlecenie");
                    Assert.True(dialogPliku);
                    Assert.Equal(new[] { "Rysunek" }, nazwy);
                    string zapisany = "SELECT {0} FROM Zalaczniki WHERE IdObiektuPowiazanego = " + zlecenie.Oid;
                    Assert.Equal("Rysunek", Convert.ToString(SerwerSql.Wykonaj(Db.SqlBaza, string.Format(zapisany, "Nazwa"))));
                    Assert.Equal("Rysunki", Convert.ToString(SerwerSql.Wykonaj(Db.SqlBaza, string.Format(zapisany, "Kategoria"))));
                    // a new program database keeps attachments in the database: the file's name and content
                    Assert.Equal(Path.GetFileName(plik), Convert.ToString(SerwerSql.Wykonaj(Db.SqlBaza, string.Format(zapisany, "NazwaPliku"))));
                    Assert.Equal("rysunek", System.Text.Encoding.UTF8.GetString((byte[])SerwerSql.Wykonaj(Db.SqlBaza, string.Format(zapisany, "DanePliku"))));
                }, okno =>
                {
                    if (okno is ZalacznikiWidok zalaczniki)
                    {
                        // "Dodaj" runs after the timer's tick, so the dialogs it opens are answered by the next ticks;
                        // the window is closed whatever happens, so that a fault fails the test, not hangs it
                        zalaczniki.BeginInvoke(new System.Action(() =>
                        {
                            try
                            {
                                Akcja(zalaczniki, "dropDownBtnDodaj_Click");
                                var widok = Pole<DevExpress.XtraGrid.Views.Grid.GridView>(zalaczniki, "gvZalaczniki");
                                nazwy = Enumerable.Range(0, widok.DataRowCount).Select(i => Convert.ToString(widok.GetRowCellValue(i, "Nazwa"))).ToList();
                            }
                            finally { zalaczniki.Close(); }
                        }));
                        return true;
                    }
                    // Mono's own file dialog (the form of a CommonDialog): Cancel, which closes it at once
                    if (okno.GetType().DeclaringType == typeof(CommonDialog) && okno.CancelButton != null)
                    {
                        dialogPliku = true;
                        okno.CancelButton.PerformClick();
                        return true;
                    }
                    if (okno is ZalacznikWidok zalacznik)
                    {
                        zalacznik.NazwaPliku = plik;
                        zalacznik.NazwaZalacznika = "Rysunek";
                        zalacznik.KategoriaZalacznika = "Rysunki";
                        Pole<DevExpress.XtraEditors.SimpleButton>(zalacznik, "sbDodaj").PerformClick();
                        return true;
                    }
                    return false;
                });
            }
            finally { File.Delete(plik); }
        }
    }
}
