/*
 * Supports the product-structure tree form with its side actions. It opens the extra-fields editor
 * for the focused row and adds a "Podgląd" context-menu entry that opens the structure of a
 * component's own product. It fills the unbound tree columns for warehouse symbol and name, extra
 * note and deleted flag, and it prints the form or a chosen variant. Tree rows are read as
 * DataRowView records backed by dsStruktura, business objects are fetched through the shared XPO
 * session _sesja, and products are matched by comparing each node's Kod with entries of
 * towaryCache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Alrizo.Baza;
using Alrizo.Baza.Tabele;
using DevExpress.XtraReports.UI;
using AppTools;
using Alrizo.GUI.Forms.Struktura;
using DevExpress.Xpo;
using Alrizo.Baza.Controls;
using Alrizo.Types;
using Alrizo.UI.Reports;

namespace Alrizo
{
    public partial class StrukturaProduktu : XtraForm
    {
        /// <summary>
        /// Plain data holder for a variant: a name, its XpoWarianty object, a batch size, an extra
        /// variant cost and a default-variant flag. It has no validation or logic of its own.
        /// </summary>
        protected class Wariant
        {
            #region pola
            String nazwa;

            XpoWarianty nowyWariant;
            decimal wielkoscPartii;
            #endregion
            #region propertisy
            public String Nazwa
            {
                get { return this.nazwa; }
                set { this.nazwa = value; }
            }
            public XpoWarianty NowyWariant
            {
                get { return this.nowyWariant; }
                set { this.nowyWariant = value; }
            }
            public decimal WielkoscPartii
            {
                get { return this.wielkoscPartii; }
                set { this.wielkoscPartii = value; }
            }

            public decimal DodatkowyKosztWariantu { get; set; }
            public bool DomyslnyWariant { get; set; }

            #endregion
        }

        /// <summary>
        /// Resolves which persistent object the focused tree node stands for and opens a non-modal
        /// EditDodatkowePola for that object's type and Oid. The caption comes from the row's Kod
        /// or Wariant column.
        /// </summary>
        private void definiowalnePolaDodatkoweButton_Click(object sender, EventArgs e)
        {

            DataRowView dsRow = (DataRowView)treeList.GetDataRecordByNode(treeList.FocusedNode);

            // With no focused node there is no data record, so the user is asked to pick a row and
            // nothing opens.
            if (dsRow == null)
            {
                MyMsgBox.Mess("Należy wskazać wiersz.");
                return;
            }

            // The typed dataset row is found by the ID column of the view row, and its
            // JestOperacja flag decides whether the node is an operation.
            Alrizo.Baza.Ds.DsStruktura.StrukturaRow row = dsStruktura.Struktura.FindByID(int.Parse(dsRow["ID"].ToString()));

            if (row.JestOperacja)
            {
                // Operations are matched by Symbol equal to the node's Kod, and the first match is
                // taken.
                XpoOperacje op = _sesja.Query<XpoOperacje>().Where(w => w.Symbol.Equals(dsRow["Kod"])).FirstOrDefault();
                EditDodatkowePola form = new EditDodatkowePola(op.GetType(), op.Oid, dsRow["Kod"].ToString());
                form.Show();
            }
            else
            {
                // Rows with Poziom 0 are handled as the variant itself, keyed by WariantID. Deeper
                // rows are components keyed by SkladnikID.
                if (int.Parse(dsRow["Poziom"].ToString()) == 0)
                {
                    XpoWarianty wa = _sesja.GetObjectByKey<XpoWarianty>(dsRow["WariantID"]);
                    EditDodatkowePola form = new EditDodatkowePola(wa.GetType(), wa.Oid, dsRow["Wariant"].ToString());
                    form.Show();
                }
                else
                {
                    XpoSkladniki sk = _sesja.GetObjectByKey<XpoSkladniki>(dsRow["SkladnikID"]);
                    EditDodatkowePola form = new EditDodatkowePola(sk.GetType(), sk.Oid, dsRow["Kod"].ToString());
                    form.Show();
                }
            }
        }
       
        /// <summary>
        /// Offers the preview entry only for nodes that have a parent node, so the root row gets no
        /// "Podgląd" item.
        /// </summary>
        void treeList_PopupMenuShowing(object sender, DevExpress.XtraTreeList.PopupMenuShowingEventArgs e)
        {
            if (e.HitInfo.Node != null && e.HitInfo.Node.ParentNode != null)
            {
                // The caption check keeps a second "Podgląd" item from being added when the menu
                // already contains one.
                if(((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.FirstOrDefault(i=>i.Caption=="Podgląd") == null)
                {
                    DevExpress.Utils.Menu.DXMenuItem menuItem = new DevExpress.Utils.Menu.DXMenuItem("Podgląd");
                    // The clicked node travels in Tag, which is how Podglad_Click learns which
                    // component to open.
                    menuItem.Tag = e.HitInfo.Node;

                    menuItem.Click += Podglad_Click;


                    ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Add(menuItem);
                }
                
            }
        }

        /// <summary>
        /// Opens the structure of the product whose Kod matches the node stored in the menu item's
        /// Tag, using either the classic or the new structure screen.
        /// </summary>
        void Podglad_Click(object sender, EventArgs e)
        {
            DevExpress.Utils.Menu.DXMenuItem menuItem = sender as DevExpress.Utils.Menu.DXMenuItem;
            if (menuItem != null && menuItem.Tag as DevExpress.XtraTreeList.Nodes.TreeListNode != null)
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode node = menuItem.Tag as DevExpress.XtraTreeList.Nodes.TreeListNode;

                // If no cache entry matches, FirstOrDefault on the dictionary yields a default
                // KeyValuePair whose Value is null, so the check below skips the preview.
                var t = (KeyValuePair<int, Alrizo.Baza.Tabele.XpoTowary>)towaryCache.FirstOrDefault(tc => tc.Value.Kod == node.GetValue("Kod").ToString());

                XpoTowary matchedTowar = t.Value;

                if (matchedTowar != null)
                {
                    // This form is hidden while the nested structure dialog is open modally, and
                    // Show restores it once that dialog closes.
                    this.Hide();
                    // The global config flag CzyUzywacNowegoEkranuStruktury selects between
                    // building a fresh DsStruktura for the classic form and opening
                    // StrukturaProduktuNewView.
                    if (!Alrizo.Baza.KonfigAplikacjiGlobalny.PobierzKonfig().CzyUzywacNowegoEkranuStruktury)
                    {
                        DsStruktura dsTargetStruktura = new DsStruktura();

                        // The display options from the global configuration are set on the new
                        // dataset before FillSktuktura is called on it.
                        dsTargetStruktura.PokazujOperacjeWStrukturze = Alrizo.Baza.KonfigAplikacjiGlobalny.PobierzKonfig().PokazujOperacjeWStrukturze;
                        dsTargetStruktura.PokazujKosztyZarzadu = Alrizo.Baza.KonfigAplikacjiGlobalny.PobierzKonfig().PokazujKosztyZarzadu;
                        dsTargetStruktura.PokazujNieaktywneWarianty = Alrizo.Baza.KonfigAplikacjiGlobalny.PobierzKonfig().PokazujNieaktywneWariantyWStrukturze;

                        dsTargetStruktura.FillSktuktura(matchedTowar);

                        // The nested form receives a new empty DsTowary and the filled structure
                        // dataset, with false as its last argument.
                        StrukturaProduktu form = new StrukturaProduktu(matchedTowar, new DsTowary(), dsTargetStruktura, false);
                        form.ShowDialog(this);
                    }
                    else
                    {
                        var form = new StrukturaProduktuNewView(matchedTowar, false);
                        form.ShowDialog(this);
                       
                    }
                    this.Show();
                }
            }
        }


        /// <summary>
        /// Supplies values for the unbound columns. It acts only on get-data requests for visible
        /// columns named MagazynKod, MagazynNazwa, DodatkowaNotatka or czyUsuniety, and leaves any
        /// other column untouched.
        /// </summary>
        void treeList_CustomUnboundColumnData(object sender, DevExpress.XtraTreeList.TreeListCustomColumnDataEventArgs e)
        {
            if (e.Column != null)
            {
                if (e.IsGetData && e.Column.FieldName == "MagazynKod" && e.Column.Visible)
                {

                    // The node is looked up by its ID using e.NodeID, and each unbound
                    // column is resolved from the node's Kod value.
                    DevExpress.XtraTreeList.Nodes.TreeListNode node = ((DevExpress.XtraTreeList.TreeList)sender).FindNodeByID(e.NodeID);

                    if (node != null)
                    {
                        // Convert.ToString turns a null or DBNull Kod into an empty string rather
                        // than throwing.
                        var kodSkladnika = Convert.ToString(node["Kod"]);

                        var t = (KeyValuePair<int, Alrizo.Baza.Tabele.XpoTowary>)towaryCache.FirstOrDefault(tc => tc.Value.Kod == kodSkladnika);
                        XpoTowary matchedTowar = t.Value;

                        if (matchedTowar != null)
                        {
                            // The warehouse is found by matching the product's MagazynId against
                            // Magazyny IDs. The null-conditional chain leaves e.Value unset if
                            // that dataset or collection is missing.
                            var magazyn = Alrizo.Baza.Db.Mag.DsMagazyn?.Magazyny?.FirstOrDefault(m => m.ID == matchedTowar.MagazynId);

                            if (magazyn != null)
                            {
                                e.Value = magazyn.Symbol;
                            }
                        }

                    }
                }
                if (e.IsGetData && e.Column.FieldName == "MagazynNazwa" && e.Column.Visible)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode node = ((DevExpress.XtraTreeList.TreeList)sender).FindNodeByID(e.NodeID);
                    if (node != null)
                    {
                        var kodSkladnika = Convert.ToString(node["Kod"]);

                        // This lookup skips cache entries whose Value is null before comparing
                        // Kod.
                        var t = (KeyValuePair<int, Alrizo.Baza.Tabele.XpoTowary>)towaryCache.FirstOrDefault(tc => tc.Value != null && tc.Value.Kod == kodSkladnika);
                        XpoTowary matchedTowar = t.Value;

                        if (matchedTowar != null)
                        {
                            var magazyn = Alrizo.Baza.Db.Mag.DsMagazyn?.Magazyny?.FirstOrDefault(m => m.ID == matchedTowar.MagazynId);

                            if (magazyn != null)
                            {
                                e.Value = magazyn.Nazwa;
                            }
                        }

                    }
                }
                if (e.IsGetData && e.Column.FieldName == "DodatkowaNotatka" && e.Column.Visible)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode node = ((DevExpress.XtraTreeList.TreeList)sender).FindNodeByID(e.NodeID);

                    if (node != null)
                    {
                        var kodSkladnika = Convert.ToString(node["Kod"]);

                        var t = (KeyValuePair<int, Alrizo.Baza.Tabele.XpoTowary>)towaryCache.FirstOrDefault(tc => tc.Value.Kod == kodSkladnika);

                        XpoTowary towarZTowarowycg = t.Value;

                        if (towarZTowarowycg != null)
                        {
                            // A matched product supplies its DodatkowaNotatka, and an unmatched
                            // node shows an empty string.
                            e.Value = towarZTowarowycg.DodatkowaNotatka;
                        }
                        else 
                        {
                            e.Value = "";
                        }
                    }
                }
                if (e.IsGetData && e.Column.FieldName == "czyUsuniety" && e.Column.Visible)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode node = ((DevExpress.XtraTreeList.TreeList)sender).FindNodeByID(e.NodeID);

                    if (node != null)
                    {
                        // The flag defaults to false, so a DBNull Usuniety value displays as not
                        // deleted and any other value is converted to a boolean.
                        e.Value = false;

                        bool? czyUsuniety = (node["Usuniety"] == System.DBNull.Value) ? (bool?)null : Convert.ToBoolean(node["Usuniety"]);

                        if (czyUsuniety != null)
                        {
                            e.Value = czyUsuniety;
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
            formLay.PrintableComponentLink = new DevExpress.XtraPrinting.PrintableComponentLink();
            formLay.Refresh();
        }

        private void buttonDrukujWariant_Click(object sender, EventArgs e)
        {
            // WybWariant asks which variant of produkt to print. Only on OK is a RapTow report
            // bound to a one-item list of TowarRaport built from that variant and shown in
            // preview.
            WybWariant wybWariantForm = new WybWariant(produkt, false);
            if (wybWariantForm.ShowDialog(this) == DialogResult.OK)
            {
                RapTow r = new RapTow();

                r.DataSource = new List<Alrizo.UI.Modele.RaportTowaru.TowarRaport>() { new Alrizo.UI.Modele.RaportTowaru.TowarRaport(wybWariantForm.Wariant) };
                r.ShowPreviewDialog();
            }
        }

    }
}
