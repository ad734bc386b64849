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
    /// The attachments of an order (A13) from the menu of the order list opened from the main window's menu Zlecenia,
    /// on an order set up as in <see cref="DokumentyZlecen.DokumentyZlecenTests"/>.
    /// </summary>
    [Collection("OknaProgramu")]
    public class ZalacznikiZlecenTests
    {
        /// <summary>
        /// "Załączniki zlecenia": a file chosen with "Dodaj" and confirmed in the attachment's window is listed in the
        /// window and, when it closes, kept for the order.
        /// </summary>
        [Fact]
        public void ZalacznikZlecenia_DodanyPlikJestNaLiscie()
        {
            string plik = Path.Combine(Path.GetTempPath(), "rysunek-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(plik, "rysunek");
            System.Collections.Generic.List<string> nazwy = null;
            try
            {
                NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
                {
                    Akcja(lista, "wyswietlZalacznikiZlecenie");
                    Assert.Equal(new[] { Path.GetFileName(plik) }, nazwy);
                    Assert.Equal(Path.GetFileName(plik), Convert.ToString(SerwerSql.Wykonaj(Db.SqlBaza,
                        "SELECT Nazwa FROM Zalaczniki WHERE IdObiektuPowiazanego = " + zlecenie.Oid)));
                }, okno =>
                {
                    if (okno is Alrizo.GUI.Forms.Zalaczniki.ZalacznikiWidok zalaczniki)
                    {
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
                    // the file dialog "Dodaj" opens: the file's name typed and opened
                    var nazwaPliku = Kontrolki(okno).OfType<System.Windows.Forms.ComboBox>()
                        .FirstOrDefault(c => c.DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDown);
                    var otworz = Kontrolki(okno).OfType<System.Windows.Forms.Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Open");
                    if (nazwaPliku != null && otworz != null)
                    {
                        nazwaPliku.Text = plik;
                        otworz.PerformClick();
                        return true;
                    }
                    if (okno is Alrizo.GUI.Forms.Zalaczniki.ZalacznikWidok zalacznik)
                    {
                        Pole<DevExpress.XtraEditors.SimpleButton>(zalacznik, "sbDodaj").PerformClick();
                        return true;
                    }
                    return false;
                });
            }
            finally { File.Delete(plik); }
        }

        static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> Kontrolki(System.Windows.Forms.Control c)
        {
            foreach (System.Windows.Forms.Control d in c.Controls)
            {
                yield return d;
                foreach (var e in Kontrolki(d))
                    yield return e;
            }
        }
    }
}
