using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraPrinting.Preview;
using Xunit;
using static Alrizo.Tests.DokumentyZlecen.DokumentyZlecenTests;

namespace Alrizo.Tests.ListaZlecen
{
    /// <summary>The order list from the main menu (set-up of the order documents tests): its selection after the card of two orders.</summary>
    [Collection("OknaProgramu")]
    public class ZaznaczeniePoKarcieTests
    {
        /// <summary>
        /// Two selected orders, a right-click on the first's department cell, "Drukuj kartę limitową": after the card
        /// (which refreshes the list) the list still shows both rows selected, not the focused row alone.
        /// </summary>
        [Fact]
        public void PoKarcieLimitowejObaWierszeZostajaZaznaczone()
        {
            NaZleceniu((firma, lista, zlecenie, podzlecenie) =>
            {
                Alrizo.Baza.Db.InitData();
                Klik(lista, "cmdAdd");
                var widok = Pole<AdvBandedGridView>(lista, "AdvBandedGridView1");
                var siatka = Pole<GridControl>(lista, "gridControl1").InnerGrid;
                int pierwszy = Enumerable.Range(0, widok.DataRowCount).Single(i => Convert.ToInt32(widok.GetRowCellValue(i, "OID")) == zlecenie.Oid);
                Action<MouseButtons> nacisnij = przycisk =>
                {
                    int kolumna = siatka.Columns.Cast<DataGridViewColumn>().Single(c => ((GridColumn)c.Tag).FieldName == "Wydzial1").Index;
                    var komorka = siatka.GetCellDisplayRectangle(kolumna, pierwszy, false);
                    typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(siatka, new object[] { new MouseEventArgs(przycisk, 1, komorka.X + 5, komorka.Y + 5, 0) });
                };
                nacisnij(MouseButtons.Left);
                // Ctrl+click on the second (Mono reads Ctrl from the keyboard itself)
                siatka.Rows[1 - pierwszy].Selected = true;
                nacisnij(MouseButtons.Right);
                var menu = (ToolStrip)typeof(Application).GetProperty("KeyboardCapture", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Drukuj kartę limitową").PerformClick();
                Application.OpenForms.OfType<PrintPreviewFormEx>().Single().Close();

                Assert.Equal(new[] { 0, 1 }, siatka.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i));
                Assert.Equal(new[] { 0, 1 }, widok.GetSelectedRows());
            }, okno => false);
        }
    }
}
