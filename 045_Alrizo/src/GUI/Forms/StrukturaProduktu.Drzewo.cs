/*
 * Drives the product-structure tree: it shows or hides price columns by global config, computes
 * display values, footer totals and unbound columns, and reacts to the focused row. Focusing a
 * variant row (RootID at least 1, Poziom 0) narrows the percentage view to that variant's
 * components, and the Ilosc and percentage sums read only the rows passing that filter. Components
 * in the tree are matched to cached warehouse items through their Kod. From a component node the
 * user can open that item's own structure in a nested modal screen while this form is hidden. From
 * a variant row the user can also build a flattened copy of the variant, which is saved and
 * appended to the dataset.
 */
using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Docking2010.Views.Widget;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraLayout;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraSplashScreen;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Baza;
using Alrizo.Baza.Controls;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Progs;
using Alrizo.Baza.Alrizo2.Serwisy;
using Alrizo.Baza.Ds;
using Alrizo.Types;
using MyXPObject = Alrizo.Baza.MyXPObject;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Parameters;
using Alrizo.UI.Modele.RaportTowaru;
using Alrizo.UI.Reports;
using DevExpress.Xpo;
using AppTools;

namespace Alrizo.GUI.Forms
{
    public partial class StrukturaProduktu : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// On first show, the global config decides whether price-related columns may be offered in
        /// the column customization form. When prices are off, the four fixed cost columns are also
        /// hidden outright, while the per-price-list columns are only removed from the
        /// customization form. Both branches read the product's warehouse item and touch a column
        /// only when its Name equals one of that item's price names.
        /// </summary>
        private void StrukturaProduktu_Shown(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate in try/finally batch all column changes into one redraw,
            // and they release the tree even if the warehouse lookup throws.
            treeList.BeginUpdate();
            try
            {
                if (KonfigAplikacjiGlobalny.PobierzKonfig().PokazujCenyWStrukturze)
                {
                    colKosztPracy.OptionsColumn.ShowInCustomizationForm = true;
                    colKosztyRazem.OptionsColumn.ShowInCustomizationForm = true;
                    collCena.OptionsColumn.ShowInCustomizationForm = true;
                    collWartosc.OptionsColumn.ShowInCustomizationForm = true;
                    var magazynTowarCena = (new TowaryMagazynoweSerwis(null)).PobierzTowarMagazynowyCached(produkt.TowId);
                    if (magazynTowarCena != null) OznaczDuplikatyKolumnCen(magazynTowarCena);
                    // A missing item falls back to an empty dictionary, so the loop does nothing.
                    // ToDictionary throws if two prices share the same Nazwa.
                    foreach (var cena in magazynTowarCena?.Ceny.ToDictionary(c => c.Nazwa, c => c.Netto) ?? new Dictionary<string, decimal>())
                    {
                        var nazwaKolumny = cena.Key;
                        // ColumnByName matches the column's Name, not its FieldName. Price names
                        // with no matching column are skipped.
                        var treeListColumn = treeList.Columns.ColumnByName(nazwaKolumny);
                        if (treeListColumn != null)
                        {
                            treeListColumn.OptionsColumn.ShowInCustomizationForm = true;
                        }
                    }
                }
                else
                {
                    colKosztPracy.Visible = false;
                    colKosztPracy.OptionsColumn.ShowInCustomizationForm = false;
                    colKosztyRazem.Visible = false;
                    colKosztyRazem.OptionsColumn.ShowInCustomizationForm = false;
                    collCena.Visible = false;
                    collCena.OptionsColumn.ShowInCustomizationForm = false;
                    collWartosc.Visible = false;
                    collWartosc.OptionsColumn.ShowInCustomizationForm = false;
                    var magazynTowarCena = new TowaryMagazynoweSerwis(null).PobierzTowarMagazynowyCached(produkt.TowId);
                    if (magazynTowarCena != null) OznaczDuplikatyKolumnCen(magazynTowarCena);
                    foreach (var cena in magazynTowarCena?.Ceny.ToDictionary(c => c.Nazwa, c => c.Netto) ?? new Dictionary<string, decimal>())
                    {
                        var nazwaKolumny = cena.Key;
                        var treeListColumn = treeList.Columns.ColumnByName(nazwaKolumny);
                        if (treeListColumn != null)
                        {
                            treeListColumn.OptionsColumn.ShowInCustomizationForm = false;
                        }
                    }
                }
            }
            finally
            {
                treeList.EndUpdate();
            }
        }
        /// <summary>
        /// For the three cost columns, a footer shows the parent node's own value plus the result
        /// of PoliczSumeWartosciDzieciDlaKolumny over the parent's children. For example, a parent
        /// value of 5 and a children sum of 7 gives 12. Footers with empty text and nodes without a
        /// parent keep the default text.
        /// </summary>
        private void treeList_CustomDrawRowFooterCell(
          object sender,
          DevExpress.XtraTreeList.CustomDrawRowFooterCellEventArgs e)
        {
            if (e.Column == this.colKosztPracy && !string.IsNullOrEmpty(e.Text) && e.Node.ParentNode != null)
            {
                // Labor cost is read from display text, parsed with the current culture.
                decimal kosztPracyRodzica = Convert.ToDecimal(e.Node.ParentNode.GetDisplayText(this.colKosztPracy));
                e.Text = (kosztPracyRodzica + this.PoliczSumeWartosciDzieciDlaKolumny(e.Node.ParentNode.Nodes, this.colKosztPracy)).ToString();
            }
            if (e.Column == this.colKosztyRazem && !string.IsNullOrEmpty(e.Text) && e.Node.ParentNode != null)
            {
                // Reading the display text here picks up the KosztPracy plus Wartosc sum computed
                // in treeList_GetNodeDisplayValue, since colKosztyRazem has no stored value of its
                // own.
                decimal kosztyRazemRodzica = Convert.ToDecimal(e.Node.ParentNode.GetDisplayText(this.colKosztyRazem));
                e.Text = (kosztyRazemRodzica + this.PoliczSumeWartosciDzieciDlaKolumny(e.Node.ParentNode.Nodes, this.colKosztyRazem)).ToString();
            }
            // The inverted guard ends the handler for every column other than value, and for empty
            // text or root nodes.
            if (e.Column != this.collWartosc || string.IsNullOrEmpty(e.Text) || e.Node.ParentNode == null)
                return;
            // Wartosc is taken as the raw cell value rather than its formatted text.
            decimal wartoscRodzica = Convert.ToDecimal(e.Node.ParentNode.GetValue(this.collWartosc));
            e.Text = (wartoscRodzica + this.PoliczSumeWartosciDzieciDlaKolumny(e.Node.ParentNode.Nodes, this.collWartosc)).ToString();
        }

        /// <summary>
        /// Acts only when the focused row is a variant row. It stores the variant's batch size,
        /// narrows dvStrukturaProcentowa to that variant's direct children, and then recalculates
        /// the editor maximums so the percentage editors match the selected variant.
        /// </summary>
        private void treeList_FocusedNodeChanged_1(
          object sender,
          DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            DataRowView dataRow = (DataRowView)this.treeList.GetDataRecordByNode(this.treeList.FocusedNode);
            // RootID and Poziom go through int.Parse on their text, so both columns must hold
            // integers for every focusable row.
            if (dataRow == null || int.Parse(dataRow["RootID"].ToString()) < 1 || int.Parse(dataRow["Poziom"].ToString()) != 0)
                return;
            this._wielkoscPartii = new Decimal();
            this._wielkoscPartii = (Decimal)dataRow["WielkoscPartii"];
            // For a variant with ID 42 the filter reads "ParentID = 42 AND NOT Status='u' AND
            // JestOperacja = 'false'". This drops rows with status u and operation rows, leaving
            // only material components.
            this.dvStrukturaProcentowa.RowFilter = "ParentID = " + dataRow["ID"].ToString() + " AND NOT Status='u' AND JestOperacja = 'false'";
            this.PrzeliczMaksymalneWartosciEdytorow();
        }

        /// <summary>
        /// Total costs are computed per node as KosztPracy plus Wartosc, for example 12.50 + 30 =
        /// 42.50. Columns whose FieldName carries the user-field prefix show that field of the
        /// node's item, and hidden columns are skipped to avoid the lookup.
        /// </summary>
        private void treeList_GetNodeDisplayValue(
          object sender,
          DevExpress.XtraTreeList.GetNodeDisplayValueEventArgs e)
        {
            if (e.Column == this.colKosztyRazem)
            {
                decimal kosztPracy = Convert.ToDecimal(e.Node.GetValue(this.colKosztPracy));
                decimal wartosc = Convert.ToDecimal(e.Node.GetValue(this.collWartosc));
                e.Value = kosztPracy + wartosc;
            }
            else
            {
                if (!e.Column.FieldName.StartsWith("TowarPoleWlansAlrizo-") || !e.Column.Visible)
                    return;
                // TowarID is parsed from the row's text, so every row reaching this point needs an
                // integer item ID.
                int towarId = int.Parse(((DataRowView)this.treeList.GetDataRecordByNode(e.Node))["TowarID"].ToString());
                var towar = pobierzTowarById(towarId);
                if (towar != null)
                {
                    // Stripping the prefix leaves the user field name, so
                    // "TowarPoleWlansAlrizo-Kolor" reads field "Kolor". A null field value leaves
                    // the default display value.
                    var nazwaPolaUzytkownika = e.Column.FieldName.Replace("TowarPoleWlansAlrizo-", String.Empty);
                    var wartosc = towar.PobierzWartoscPola<object>(nazwaPolaUzytkownika);
                    if (wartosc != null)
                    {
                        e.Value = wartosc;
                    }
                }
            }
        }
        private decimal WyliczIloscZWielkosciPartiiOrazSkladuProcentowego(
          decimal wielkoscPartii,
          decimal procent)
        {
            decimal ilosc = new Decimal();
            // A zero batch returns zero instead of dividing by zero. With procent 25 and batch
            // 200, the result is 25 / 100 * 200 / 200 = 0.25.
            if (wielkoscPartii != Decimal.Zero)
                // The quantity is kept as a fraction of the batch, as the percentage grid stores
                // it (10 percent gives 0.1 for any batch), so the batch size cancels out.
                ilosc = procent / new Decimal(100) * wielkoscPartii / wielkoscPartii;
            return ilosc;
        }
        /// <summary>
        /// Sums Ilosc only over the rows currently passing the variant filter set on focus change.
        /// The direct cast requires each Ilosc to be a non-null decimal.
        /// </summary>
        private decimal WyliczSumeIlosci()
        {
            decimal suma = new Decimal();
            foreach (DataRowView row in this.dvStrukturaProcentowa)
                suma += (Decimal)row["Ilosc"];
            return suma;
        }
        /// <summary>
        /// Percentages are read as text, so null cells become empty strings and are skipped. The
        /// rest are parsed with the current culture.
        /// </summary>
        private decimal WyliczSumeProcentow()
        {
            decimal suma = new Decimal();
            foreach (object row in this.dvStrukturaProcentowa)
            {
                string str = ((DataRowView)row)["IloscWProcentach"].ToString();
                if (!string.IsNullOrEmpty(str))
                    suma += Decimal.Parse(str);
            }
            return suma;
        }
        /// <summary>
        /// Resolves the collection to the form's own session, so its objects come from the same
        /// session as _sesja.
        /// </summary>
        private void xpCollectionOperacjeWariantu_ResolveSession(
          object sender,
          ResolveSessionEventArgs e)
        {
            e.Session = (DevExpress.Xpo.Helpers.ISessionProvider)this._sesja;
        }
        /// <summary>
        /// Flattens the focused variant. A non-variant row only shows a message. The dialog
        /// defaults to a name carrying today's date and to not keeping semi-products. On OK,
        /// WariantySerwis.SplaszczWariant builds the new variant, which is saved and then appended
        /// to dsStruktura, so the tree shows it without a reload.
        /// </summary>
        private void buttonSplaszcz_Click(object sender, EventArgs e)
        {
            DataRowView dataRow = (DataRowView)this.treeList.GetDataRecordByNode(this.treeList.FocusedNode);
            if (dataRow == null || int.Parse(dataRow["RootID"].ToString()) < 1 || int.Parse(dataRow["Poziom"].ToString()) != 0)
            {
                MyMsgBox.Mess("Należy wybrać wariant");
            }
            else
            {
                int wariantId = int.Parse(dataRow["WariantID"].ToString());
                XpoWarianty rootObject = this._sesja.GetObjectByKey<XpoWarianty>(wariantId);
                // A variant ID with no object in the session ends the action silently.
                if (rootObject == null)
                    return;
                Warianty.SplaszczenieKonfiguracjaView splaszcKonfiguracja = new Warianty.SplaszczenieKonfiguracjaView();
                splaszcKonfiguracja.NazwaWariantu = string.Format("Splaszczony wariant {0}", DateTime.Now.ToShortDateString());
                splaszcKonfiguracja.PozostawicPolprodukty = false;
                if (splaszcKonfiguracja.ShowDialog() != DialogResult.OK)
                    return;
                XpoWarianty splaszczonyWariant = WariantySerwis.SplaszczWariant(rootObject, splaszcKonfiguracja.NazwaWariantu, splaszcKonfiguracja.PozostawicPolprodukty);
                splaszczonyWariant.Save();
                // The row is added with zero parent and level, no component, and unit quantities,
                // so it appears as a new top-level variant.
                dsStruktura.AddWariant(0, 0, (Alrizo.Baza.Tabele.XpoSkladniki)null, splaszczonyWariant, Decimal.One, Decimal.One, Decimal.One, 0, Decimal.Zero, " ", 0, "", "", 0);
            }
        }
        /// <summary>
        /// Scans the Struktura table for a matching ID and returns null when none matches.
        /// </summary>
        private Alrizo.Baza.Ds.DsStruktura.StrukturaRow pobierzWierszById(int idWiersza)
        {
            return ((IEnumerable<Alrizo.Baza.Ds.DsStruktura.StrukturaRow>)this.dsStruktura.Struktura).FirstOrDefault<Alrizo.Baza.Ds.DsStruktura.StrukturaRow>((Func<Alrizo.Baza.Ds.DsStruktura.StrukturaRow, bool>)(
              d => d.ID == idWiersza));
        }
        /// <summary>
        /// When several rows share a Kod, the first one in table order is returned.
        /// </summary>
        private Alrizo.Baza.Ds.DsStruktura.StrukturaRow pobierzStruktureProduktu(
          string kodProduktu)
        {
            return this.dsStruktura.Struktura.FirstOrDefault<Alrizo.Baza.Ds.DsStruktura.StrukturaRow>((Func<Alrizo.Baza.Ds.DsStruktura.StrukturaRow, bool>)(d => d.Kod == kodProduktu));
        }

        /// <summary>
        /// Adds, or subtracts, the component's labor cost and price, each multiplied by its Ilosc,
        /// to the parent variant row. For example, KosztPracy 2, Cena 10 and Ilosc 3 move the
        /// parent by 6 and 30. A subtraction undoes an earlier addition exactly only if Ilosc and
        /// both costs are unchanged in between.
        /// </summary>
        private void zaktualizujCeneProduktu(
          Alrizo.Baza.Ds.DsStruktura.StrukturaRow wierszWariantuRodzica,
          Alrizo.Baza.Ds.DsStruktura.StrukturaRow wierszEdytowanegoSkladnika,
          bool czyDodawac)
        {
            if (czyDodawac)
            {
                wierszWariantuRodzica.KosztPracy += wierszEdytowanegoSkladnika.KosztPracy * wierszEdytowanegoSkladnika.Ilosc;
                wierszWariantuRodzica.Cena += wierszEdytowanegoSkladnika.Cena * wierszEdytowanegoSkladnika.Ilosc;
            }
            else
            {
                wierszWariantuRodzica.KosztPracy -= wierszEdytowanegoSkladnika.KosztPracy * wierszEdytowanegoSkladnika.Ilosc;
                wierszWariantuRodzica.Cena -= wierszEdytowanegoSkladnika.Cena * wierszEdytowanegoSkladnika.Ilosc;
            }
        }

        /// <summary>
        /// Opens the non-modal extra-fields editor for the object behind the focused row. An
        /// operation row is matched by Symbol equal to the row's Kod. A level-0 row is loaded by
        /// WariantID. Any other row is loaded as a component by SkladnikID.
        /// </summary>
        private void definiowalnePolaDodatkoweButton_Click(object sender, EventArgs e)
        {
            DataRowView dataRow = (DataRowView)treeList.GetDataRecordByNode(treeList.FocusedNode);
            if (dataRow == null)
            {
                MyMsgBox.Mess("Należy wskazać wiersz.");
                return;
            }
            var dsRowEdit = dsStruktura.Struktura.FindByID(int.Parse(dataRow["ID"].ToString()));
            if (dsRowEdit.JestOperacja)
            {
                // The first operation whose Symbol equals the row's Kod is taken.
                XpoOperacje operacja = _sesja.Query<XpoOperacje>().Where(w => w.Symbol.Equals(dataRow["Kod"])).FirstOrDefault();

                EditDodatkowePola editDodatkowePola = new EditDodatkowePola(operacja.GetType(),
                   operacja.Oid, dataRow["Kod"].ToString());

                editDodatkowePola.Show();
            }
            else if (int.Parse(dataRow["Poziom"].ToString()) == 0)
            {
                var wariant = _sesja.GetObjectByKey<XpoWarianty>(dataRow["WariantID"]);

                EditDodatkowePola editDodatkowePola = new EditDodatkowePola(wariant.GetType(),
                   wariant.Oid, dataRow["Wariant"].ToString());

                editDodatkowePola.Show();
            }
            else
            {
                var skladnik = _sesja.GetObjectByKey<XpoSkladniki>(dataRow["SkladnikID"]);

                EditDodatkowePola editDodatkowePola = new EditDodatkowePola(skladnik.GetType(),
                   skladnik.Oid, dataRow["Kod"].ToString());

                editDodatkowePola.Show();
            }


        }

        /// <summary>
        /// The Podgląd item is offered only for nodes that have a parent, so root variant rows get
        /// no item. The caption check keeps it from being added twice when the menu is reused.
        /// </summary>
        private void treeList_PopupMenuShowing(object sender, DevExpress.XtraTreeList.PopupMenuShowingEventArgs e)
        {
            if (e.HitInfo.Node != null && e.HitInfo.Node.ParentNode != null)
            {
                if (e.Menu.Items.FirstOrDefault(i => i.Caption == "Podgląd") == null)
                {
                    DXMenuItem showTowarMenuItem = new DXMenuItem("Podgląd");
                    // The Tag carries the clicked node to Podglad_Click, because the menu item
                    // itself holds no row reference.
                    showTowarMenuItem.Tag = e.HitInfo.Node;
                    showTowarMenuItem.Click += Podglad_Click;
                    
                    e.Menu.Items.Add(showTowarMenuItem);
                }
            }
        }

        /// <summary>
        /// Finds the node's item in towaryCache by Kod, hides this form, and opens that item's
        /// structure modally. The global config chooses between the older StrukturaProduktu screen
        /// and the newer view, and this form shows again once the dialog closes.
        /// </summary>
        private void Podglad_Click(object sender, EventArgs e)
        {
            DXMenuItem menuItem = sender as DXMenuItem;
            if (menuItem != null && menuItem.Tag is TreeListNode)
            {
                TreeListNode node = menuItem.Tag as TreeListNode;

                string nodeName = Convert.ToString(node.GetValue("Kod"));

                // When no entry matches, FirstOrDefault on the dictionary yields a default pair
                // whose Value is null, which the check below catches.
                var matchedTowar = towaryCache.FirstOrDefault(tc => tc.Value.Kod == nodeName).Value;

                if (matchedTowar == null)
                {
                    return;
                }
                Hide();
                if (KonfigAplikacjiGlobalny.PobierzKonfig().CzyUzywacNowegoEkranuStruktury == false)
                {
                    // The older screen gets a fresh dataset, configured from the global display
                    // flags and then filled for the chosen item.
                    var ds = new Alrizo.Baza.DsStruktura();
                    ds.PokazujOperacjeWStrukturze = KonfigAplikacjiGlobalny.PobierzKonfig().PokazujOperacjeWStrukturze;
                    ds.PokazujKosztyZarzadu = KonfigAplikacjiGlobalny.PobierzKonfig().PokazujKosztyZarzadu;
                    ds.PokazujNieaktywneWarianty = KonfigAplikacjiGlobalny.PobierzKonfig().PokazujNieaktywneWariantyWStrukturze;
                    ds.FillSktuktura(matchedTowar);

                    (new StrukturaProduktu(matchedTowar, new Alrizo.Baza.DsTowary(), ds, false)).ShowDialog(this);
                }
                else
                {
                    (new Struktura.StrukturaProduktuNewView(matchedTowar, false)).ShowDialog(this);
                }
                Show();

            }
        }

        /// <summary>
        /// Computes unbound columns on request, and only for visible columns. Warehouse symbol and
        /// name come from Db.Mag.DsMagazyn matched by the item's MagazynId. The note comes from the
        /// cached item. The deleted flag comes from the row's Usuniety field. Nodes are located by
        /// NodeID, and items are matched by Kod.
        /// </summary>
        private void treeList_CustomUnboundColumnData(object sender, DevExpress.XtraTreeList.TreeListCustomColumnDataEventArgs e)
        {
            if (e.Column != null)
            {
                if (e.IsGetData && e.Column.FieldName == "MagazynKod" && e.Column.Visible)
                {
                    TreeListNode node = treeList.FindNodeByID(e.NodeID);
                    if (node != null)
                    {
                        var nodeName = Convert.ToString(node["Kod"]);
                        var matchedTowar = towaryCache.FirstOrDefault(tc => tc.Value.Kod == nodeName).Value;

                        if (matchedTowar != null)
                        {
                            // The null-conditional chain leaves the cell empty when warehouse data
                            // is not loaded or the ID is unknown.
                            var magazyn = Db.Mag.DsMagazyn?.Magazyny?.FirstOrDefault(m => m.ID == matchedTowar.MagazynId);
                            if (magazyn != null)
                            {
                                e.Value = magazyn.Symbol;
                            }
                        }
                    }
                }

                if (e.IsGetData && e.Column.FieldName == "MagazynNazwa" && e.Column.Visible)
                {
                    TreeListNode node = treeList.FindNodeByID(e.NodeID);
                    if (node != null)
                    {
                        var nodeName = Convert.ToString(node["Kod"]);
                        var matchedTowar = towaryCache.FirstOrDefault(tc => tc.Value != null && tc.Value.Kod == nodeName).Value;

                        if (matchedTowar != null)
                        {
                            var magazyn = Db.Mag.DsMagazyn?.Magazyny?.FirstOrDefault(m => m.ID == matchedTowar.MagazynId);
                            if (magazyn != null)
                            {
                                e.Value = magazyn.Nazwa;
                            }
                        }
                    }
                }

                if (e.IsGetData && e.Column.FieldName == "DodatkowaNotatka" && e.Column.Visible)
                {
                    TreeListNode node = treeList.FindNodeByID(e.NodeID);
                    if (node != null)
                    {
                        var nodeName = Convert.ToString(node["Kod"]);
                        var matchedTowar = towaryCache.FirstOrDefault(tc => tc.Value.Kod == nodeName).Value;

                        if (matchedTowar != null)
                        {
                            e.Value = matchedTowar.DodatkowaNotatka;
                        }
                        else
                        {
                            // Rows without a cached item show an empty string rather than no
                            // value.
                            e.Value = "";
                        }
                    }
                }
                if (e.IsGetData && e.Column.FieldName == "czyUsuniety" && e.Column.Visible)
                {
                    TreeListNode node = treeList.FindNodeByID(e.NodeID);
                    if (node != null)
                    {
                        // The flag defaults to false, so a DBNull in Usuniety reads as not
                        // deleted.
                        e.Value = false;
                        var usunietyValue = node["Usuniety"];

                        bool? usunietyFieldValue = (usunietyValue == DBNull.Value) ? (bool?)null : Convert.ToBoolean(usunietyValue);
                        if (usunietyFieldValue.HasValue)
                        {
                            e.Value = usunietyFieldValue.Value;
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Assigns a new PrintableComponentLink to formLay and refreshes it.
        /// </summary>
        private void btnDrukuj_Click(object sender, EventArgs e)
        {
            this.formLay.PrintableComponentLink = new DevExpress.XtraPrinting.PrintableComponentLink();
            this.formLay.Refresh();
        }
        

        /// <summary>
        /// Lets the user pick one of the product's variants, then previews a RapTow report bound to
        /// a single TowarRaport built from that variant. Cancelling the picker does nothing.
        /// </summary>
        private void buttonDrukujWariant_Click(object sender, EventArgs e)
        {
            var wybWariant = new WybWariant(produkt, false);
            if (wybWariant.ShowDialog(this) == DialogResult.OK)
            {
                var report = new RapTow();
                report.DataSource = new List<TowarRaport>() { new TowarRaport(wybWariant.Wariant) };
                report.ShowPreviewDialog();
            }
        }
    }
}
