using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraPrinting.Preview;
using Xunit;
using static Alrizo.Tests.DokumentyZlecen.DokumentyZlecenTests;

namespace Alrizo.Tests.ListaZlecen
{
    /// <summary>The order list from the main menu (set-up of the order documents tests): a right-click on one of two selected orders.</summary>
    [Collection("OknaProgramu")]
    public class PrawyKlikTests
    {
        /// <summary>Presses a mouse button over the cell of the row and field, as the user's press reaches the list's grid.</summary>
        static void Nacisnij(DataGridView siatka, MouseButtons przycisk, int wiersz, string pole)
        {
            int kolumna = siatka.Columns.Cast<DataGridViewColumn>().Single(c => ((GridColumn)c.Tag).FieldName == pole).Index;
            var komorka = siatka.GetCellDisplayRectangle(kolumna, wiersz, false);
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(siatka, new object[] { new MouseEventArgs(przycisk, 1, komorka.X + 5, komorka.Y + 5, 0) });
        }

        /// <summary>
        /// Click on the balanced order, Ctrl+click on a second, right-click on the first one's department cell: both
        /// stay selected and the menu's "Drukuj kartę limitową" prints the card of both orders.
        /// </summary>
        [Fact]
        public void PrawyKlikNaZaznaczonym_KartaLimitowaObejmujeObaZlecenia()
        {
            List<string> teksty = null;
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                // the global settings (the orders' numbers), which the program's start reads
                Alrizo.Baza.Db.InitData();
                Klik(lista, "cmdAdd");
                var widok = Pole<AdvBandedGridView>(lista, "AdvBandedGridView1");
                var siatka = Pole<GridControl>(lista, "gridControl1").InnerGrid;
                int pierwszy = Enumerable.Range(0, widok.DataRowCount).Single(i => Convert.ToInt32(widok.GetRowCellValue(i, "OID")) == zlecenie.Oid);
                Nacisnij(siatka, MouseButtons.Left, pierwszy, "Numer");
                // Ctrl+click on the second (Mono reads Ctrl from the keyboard itself: its row selected as Ctrl+click selects it)
                siatka.Rows[1 - pierwszy].Selected = true;
                Nacisnij(siatka, MouseButtons.Right, pierwszy, "Wydzial1");
                Assert.Equal(new[] { 0, 1 }, widok.GetSelectedRows());
                // the menu the right-click opened (Mono's open drop-down)
                var menu = (ToolStrip)typeof(Application).GetProperty("KeyboardCapture", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Drukuj kartę limitową").PerformClick();
                var podglad = Application.OpenForms.OfType<PrintPreviewFormEx>().Single();
                teksty = podglad.Pages.SelectMany(p => p.Items).Select(i => i.Text).ToList();
                podglad.Close();
            }, okno => false);
            var rok = (DateTime.Now.Year % 100).ToString("00");
            Assert.Contains("P/" + rok + "/0001", teksty);
            Assert.Contains("P/" + rok + "/0002", teksty);
        }

        /// <summary>
        /// A second order clicked in the list and balanced from its menu after the first: both selected, a right-click
        /// on the first's department cell, "Przydziel : wszystkie w zaznaczone wierszach" with the worker Kowalski
        /// assigns both (the list handed over its own copy of the second order, read before its balancing, and the
        /// window listed it as "Zlecenie nie było bilansowane").
        /// </summary>
        [Fact]
        public void PrzydzialZaznaczonychPoBilansowaniuZListy()
        {
            var bledy = new List<string>();
            List<string> przydzielone = null;
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                Klik(lista, "cmdAdd");
                var widok = Pole<AdvBandedGridView>(lista, "AdvBandedGridView1");
                var siatka = Pole<GridControl>(lista, "gridControl1").InnerGrid;
                int pierwszy = Enumerable.Range(0, widok.DataRowCount).Single(i => Convert.ToInt32(widok.GetRowCellValue(i, "OID")) == zlecenie.Oid);
                // the second order clicked, then balanced from the menu
                Nacisnij(siatka, MouseButtons.Left, 1 - pierwszy, "Wydzial1");
                Akcja(lista, "wykonajBilansowanieWlasciwe");
                Nacisnij(siatka, MouseButtons.Left, pierwszy, "Wydzial1");
                siatka.Rows[1 - pierwszy].Selected = true;
                Nacisnij(siatka, MouseButtons.Right, pierwszy, "Wydzial1");
                var menu = (ToolStrip)typeof(Application).GetProperty("KeyboardCapture", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Przydziel : wszystkie w zaznaczone wierszach").PerformClick();
                using (var sesja = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje())
                    przydzielone = sesja.Query<Alrizo.Baza.Tabele.XpoZleceniaProdukcyjne>().ToList()
                        .Where(z => z.StanZlecenia == "W").Select(z => z.KodPracownika?.Nazwisko).ToList();
            }, okno =>
            {
                if (okno is Alrizo.ZleceniaRealizacjaBledy okienkoBledow)
                {
                    var tabela = (System.Data.DataTable)okienkoBledow.gridControl1.DataSource;
                    bledy.AddRange(tabela.Rows.Cast<System.Data.DataRow>().Select(r => r[0] + " " + r[1]));
                    okienkoBledow.BeginInvoke(new Action(okienkoBledow.Close));
                    return true;
                }
                if (okno is Alrizo.GUI.Forms.EditRealizacja realizacja)
                {
                    var pracownicy = Pole<DevExpress.XtraEditors.LookUpEdit>(realizacja, "lookUpEditKodPrac");
                    pracownicy.EditValue = ((IEnumerable<Alrizo.Baza.Tabele.Pracownik>)pracownicy.Properties.DataSource).Single(p => p.Nazwisko == "Kowalski");
                    Pole<DevExpress.XtraEditors.CheckEdit>(realizacja, "checkEditBezDruku").Checked = true;
                    realizacja.BeginInvoke(new Action(() => Pole<Button>(realizacja, "btnZapisz").PerformClick()));
                    return true;
                }
                return false;
            });
            Assert.Empty(bledy);
            Assert.Equal(new[] { "Kowalski", "Kowalski" }, przydzielone);
        }
    }
}
