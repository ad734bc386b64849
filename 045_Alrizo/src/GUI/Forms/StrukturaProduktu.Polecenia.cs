/*
 * Event handlers and helpers of the product structure form: adding, renaming, copying, importing
 * and removing variants, correcting operations, printing, and editing quantities in the percentage
 * grid. Most handlers read the focused tree node's DataRowView. They check ParentID, Poziom or
 * RootID to be sure a variant row (ParentID 0) or a first-level row was chosen. They then change
 * the dsStruktura dataset and, where an XPO object backs the row, that object in _sesja. New
 * variants go through editNewWariant and then AddNewWar. The percentage grid keeps
 * IloscWProcentach, Ilosc and IloscNetto in step, with Ilosc a fraction of the batch size
 * _wielkoscPartii.
 */
using AppTools;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Xpo;
using Alrizo.Baza;
using Alrizo.Baza.Controls;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.UI.Logika;
using Alrizo.UI.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Alrizo.GUI.Forms
{
    /// <summary>
    /// Struktura produktu
    /// </summary>
    public partial class StrukturaProduktu : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Returns the product with the given Oid, or null for a non-positive key or when the
        /// session has none. Found products go into towaryCache so later calls skip the session. A
        /// miss is not cached, so a missing Oid is looked up again on every call.
        /// </summary>
        private XpoTowary pobierzTowarById(int oidTowaru)
        {
            XpoTowary towar = null;
            if (oidTowaru > 0)
            {
                if (towaryCache.ContainsKey(oidTowaru))
                {
                    towar = towaryCache[oidTowaru];
                }
                else
                {
                    towar = _sesja.GetObjectByKey<XpoTowary>(oidTowaru);
                    if (towar != null)
                    {
                        towaryCache.Add(oidTowaru, towar);
                    }
                }
            }
            return towar;
        }

        /// <summary>
        /// Filled only by pobierzTowarByTowId; each product found there is also written into
        /// towaryCache under its Oid.
        /// </summary>
        private readonly Dictionary<int, XpoTowary> towaryTowIdCache = new Dictionary<int, XpoTowary>();

        /// <summary>
        /// Looks up a product by TowId using its own cache, kept apart from the Oid lookup.
        /// </summary>
        private XpoTowary pobierzTowarByTowId(int towId)
        {
            // A non-positive TowId returns null without a query; as with the Oid lookup, a null
            // result is not cached.
            XpoTowary towar = null;
            if (towId > 0)
            {
                if (towaryTowIdCache.ContainsKey(towId))
                {
                    towar = towaryTowIdCache[towId];
                }
                else
                {
                    // FirstOrDefault keeps the first product with this TowId, so that is the one
                    // cached if several share it.
                    towar = new XPQuery<XpoTowary>(_sesja).FirstOrDefault(t => t.TowId == towId);
                    if (towar != null)
                    {
                        towaryTowIdCache.Add(towId, towar);
                        // Also kept under its Oid, where the lookups by code look for it.
                        towaryCache[towar.Oid] = towar;
                    }
                }
            }
            return towar;
        }

        /// <summary>
        /// Corrects a first-level operation row: opens EditOperacjaWariantu for its operation and
        /// on OK writes back quantity and both rates, saves the operation and moves the root row's
        /// labour cost by the change in cost.
        /// </summary>
        private void simpleButtonPoprawOperacje_Click(object sender, EventArgs e)
        {
            // dr is null when no node has focus, which the first check reports.
            DataRowView dr = (DataRowView)treeList.GetDataRecordByNode(treeList.FocusedNode);

            if (dr == null)
            {
                MyMsgBox.Mess("Należy wybrać operację");
                return;
            }
            else if (int.Parse(dr["Poziom"].ToString()) != 1)
            {
                MyMsgBox.Mess("Można poprawiać tylko na I poziomie");
                return;
            }

            // pobieram operacje dla edytowanego poziomu
            Baza.Ds.DsStruktura.StrukturaRow Str = this.dsStruktura.Struktura.FindByID(int.Parse(dr["ID"].ToString()));
            // A level-1 row can also be a material or sub-product, so it must be marked as an
            // operation before dsStruktura.Operacje is indexed with it.
            if (!Str.JestOperacja)
            {
                MyMsgBox.Mess("Należy wybrać operację");
                return;
            }

            OperacjaWariantu Op = this.dsStruktura.Operacje[Str];
            EditOperacjaWariantu EditOp = new EditOperacjaWariantu(Op);
            // Ilosc is set from the editor's starting value before the dialog opens, so KosztZBazy
            // is the cost at that starting quantity and the later difference reflects only the
            // user's edit.
            Op.Ilosc = decimal.Parse(EditOp.textEditIlosc.EditValue.ToString());

            decimal KosztZBazy = Op.GetKoszt(Op.Ilosc);

            if (EditOp.ShowDialog(this) == DialogResult.OK)
            {
                // The root row of the product is found by its code; its KosztPracy takes the cost
                // difference below.
                Baza.Ds.DsStruktura.StrukturaRow rowOjciec = this.pobierzStruktureProduktu(this.produkt.Kod);

                // przypisanie ilosci
                Op.Ilosc = decimal.Parse(EditOp.textEditIlosc.EditValue.ToString());

                Op.StawkaGodz = decimal.Parse(EditOp.textStawkaGodzinowa.EditValue.ToString());
                Op.StawkaAkord = decimal.Parse(EditOp.textStawkaAkordowa.EditValue.ToString());

                // Example: with KosztZBazy 50 and a new cost of 80, rowOjciec.KosztPracy grows by
                // 30; on Cancel nothing is changed.
                decimal KosztNowy = Op.GetKoszt(Op.Ilosc);
                //przelicznie operacji nadrzędnej

                Str.BeginEdit();
                // "p" marks the row as edited, as the other handlers do when a row's values
                // change.
                Str.Status = "p";
                this.dsStruktura.AktualizujOperacje(Op.Ilosc, Op.Ilosc, 1, Op, Str);

                Op.Save();
                //przeliczanie kosztów nadrzędnych
                rowOjciec.KosztPracy += (KosztNowy - KosztZBazy);
                // EndEdit closes the edit opened before the status change, so the row's changes
                // are committed together.
                Str.EndEdit();
            }
        }

        /// <summary>
        /// editNewWariant returns a variant without a name on cancel, so nothing is added then.
        /// </summary>
        private void cmdAddWar_Click(object sender, EventArgs e)
        {
            //*Dodanie wariantu do produktu
            Wariant NewWar = editNewWariant();
            if (!string.IsNullOrEmpty(NewWar.Nazwa))
            {
                AddNewWar(NewWar);
            }
        }

        //Rozpisanie materiałów i produktów na poziomy niższe
        private void cmdDispMat_Click(object sender, EventArgs e)
        {
            DataRowView dr = (DataRowView)treeList.GetDataRecordByNode(treeList.FocusedNode);
            // Only variant rows, whose ParentID is 0, can be broken down.
            if (int.Parse(dr["ParentID"].ToString()) != 0)
            {
                MyMsgBox.Mess("Musisz wskazać wiersz wariantu");
                return;
            }
            // Rows without a positive WariantID, or whose variant is not in the session, end the
            // handler with no message.
            int WariantID = int.Parse(dr["WariantID"].ToString());
            if (WariantID <= 0)
                return;
            XpoWarianty war = (XpoWarianty)this._sesja.GetObjectByKey(typeof(XpoWarianty), WariantID);
            if (war == null)
                return;
            // The breakdown is computed from the stored variant and shown in a non-modal
            // WynikWarianty window under the MDI parent.
            WyliczanieStruktury Stru = new WyliczanieStruktury();
            var dtWynik = Stru.wyliczWariant(war);
            WynikWarianty SkladW = new WynikWarianty(dtWynik, this.MdiParent);
            SkladW.Show();
        }

        //Wydruk wariantu struktury
        private void cmdDrukuj_Click(object sender, EventArgs e)
        {
            // The user picks one of the product's variants; a null choice prints nothing.
            WybWariant frm = new WybWariant(produkt, false);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                var wariant = frm.Wariant;
                if (wariant != null)
                {
                    // wyczyść cache raportu itp
                    SerwisDaneDodatkoweDlaRaportow.WyczyscCache();

                    XtraReStruktura raport = new XtraReStruktura();
                    raport.InicjalizujRaportDlaWariantu(wariant);

                    // The computed structure is wrapped in a one-element list because the report
                    // binds to a list as its DataSource.
                    StrukturaTowaru struktura = XtraReStruktura.WyliczStrukture(wariant);

                    raport.DataSource = new List<StrukturaTowaru>
                    {
                        struktura
                    };
                    raport.ShowPreviewDialog();
                }
            }
        }

        //Edytowanie nazwy wariantu
        private void cmdEditWar_Click(object sender, EventArgs e)
        {
            var RowData = (DataRowView)treeList.GetDataRecordByNode(treeList.FocusedNode);
            // The XPO variant is fetched before the ParentID test so the single check below can
            // reject both cases.
            XpoWarianty XpoWar = (XpoWarianty)this._sesja.GetObjectByKey(typeof(XpoWarianty), RowData["WariantId"]);
            // Rejects a non-variant row or a row whose variant object is not found, so XpoWar is
            // never null below.
            if (int.Parse(RowData["ParentID"].ToString()) != 0 || XpoWar == null)
            {
                MyMsgBox.Mess("Musisz wskazać wiersz wariantu, który chcesz poprawić");
                return;
            }
            EditWariant f = new EditWariant();
            string tmpNazwaWariantu = RowData["Wariant"].ToString();
            string WarId = RowData["ID"].ToString();
            // WielkoscPartii and WariantDomyslny are cast directly, so those columns must hold
            // decimal and bool values here.
            decimal ObecWielkoscPartii = (decimal)RowData["WielkoscPartii"];
            f.TxtWariant.Text = tmpNazwaWariantu;
            f.spinEditWielkoscPArtii.Value = ObecWielkoscPartii;
            f.DomyslnyWariant = (bool)RowData["WariantDomyslny"];
            f.ArchiwalnyWariant = !XpoWar.AktywnyWariant;
            if (XpoWar.DodatkowyKosztWariantu != null)
                f.DodatkowyKosztWariantu = (decimal)XpoWar.DodatkowyKosztWariantu;
            f.Text = "Zamina nazwy wariantu";
            // blaha turns true only once a non-empty name unique among the other variants is
            // accepted; Cancel or an empty name leaves it false and nothing is changed.
            bool blaha = false;
            string wName = "";
            while (blaha == false)
            {
                if (f.ShowDialog(this) == DialogResult.Cancel || f.TxtWariant.Text == "")
                    break;
                wName = f.TxtWariant.Text.Trim();
                // The edited row is excluded by ID, so keeping the current name passes. Quotes are
                // doubled for the DataTable filter syntax: Var'1 becomes 'Var''1'.
                DataRow[] dra = dvStruktura.Table.Select("ID<>" + WarId + " AND ParentID=0 AND Wariant='" + wName.Replace("'", "''") + "'");  //sprawdz nazwe
                if (dra.Length == 0)
                {
                    blaha = true;
                    break;
                }
                else
                    MyMsgBox.Mess("Jest inny wariant o takiej nazwie");
            }
            if (blaha == true && !string.IsNullOrEmpty(wName))
            {
                RowData.BeginEdit();
                RowData["Wariant"] = f.TxtWariant.Text;
                // Status is only set when blank, so a row still marked "n" keeps that mark.
                if (RowData["Status"].ToString().Trim() == "")
                    RowData["Status"] = "p";
                RowData.EndEdit();
                // In percentage mode the form's batch size follows the edited one and the editor
                // limits are recalculated, since quantities there are fractions of that batch.
                if ((decimal)RowData["WielkoscPartii"] != f.spinEditWielkoscPArtii.Value)
                {
                    RowData["WielkoscPartii"] = f.spinEditWielkoscPArtii.Value;
                    if (strukturaProduktuIlosciWProcentach)
                    {
                        _wielkoscPartii = f.spinEditWielkoscPArtii.Value;
                        PrzeliczMaksymalneWartosciEdytorow();
                    }
                }
                // Setting the default clears the flag on every other variant row. Unticking it on
                // a variant that is already default leaves that row unchanged.
                if (f.DomyslnyWariant == true && ((bool)RowData["WariantDomyslny"]) == false)
                {
                    //odznacz wszystkie warianty tego produktu
                    foreach (DataRow dr in dvStruktura.Table.Select("ID<>" + WarId + " AND ParentID=0 "))
                        dr["WariantDomyslny"] = false;
                    RowData["WariantDomyslny"] = f.DomyslnyWariant;    //zaznacz obecny jako eomyslny                
                }
                // The active flag and extra cost go straight to the XPO object and are saved now,
                // while the name and batch size change only the dataset row.
                XpoWar.AktywnyWariant = !f.ArchiwalnyWariant;        //ustaw czy wariant jest aktywny
                XpoWar.DodatkowyKosztWariantu = f.DodatkowyKosztWariantu;
                XpoWar.Save();
            }
        }

        //*Import z pliku BOM
        private void cmdImport_Click(object sender, EventArgs e)
        {
            var drv = (DataRowView)treeList.GetDataRecordByNode(treeList.FocusedNode);
            if (int.Parse(drv["ParentID"].ToString()) != 0)
            {
                MyMsgBox.Mess("Musisz wskazać wiersz wariantu, do którego chcesz zaimportować strukturę");
                return;
            }
            // The import targets the variant row's ID in the dataset, not its WariantID.
            int WarId = int.Parse(drv["ID"].ToString());
            OpenFileDialog opf = new OpenFileDialog();
            opf.DefaultExt = "BOM";

            // CSV files are offered only when the warehouse system is Handlowy.
            if (Db.Mag.MagSysName == Types.SystemMagazynowy.Handlowy)
                opf.Filter = "Pliki struktury (*.BOM)|*.BOM|Pliki struktury (*.CSV)|*.CSV";
            else
                opf.Filter = "Pliki struktury (*.BOM)|*.BOM";

            opf.Title = "Wskaż plik do importu struktury";
            if (opf.ShowDialog(this) == DialogResult.OK && opf.FileName != "")
                dsStruktura.ImportFromText(opf.FileName, WarId);
        }

        //Kopiuj strukturę z innego produktu
        private void cmdKopiuj_Click(object sender, EventArgs e)
        {
            // Copies a chosen variant of another product into a new variant of this product.
            // Components are copied first, then operations, all with status "n".
            WybSkladnik frm = new WybSkladnik("P", this._sesja);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                if (frm.WybranySkladnik != null)
                {
                    if (frm.WybranySkladnik.Oid <= 0)
                        return;
                    XpoWarianty war = frm.WybranyWariant;
                    if (war == null)
                    {
                        MyMsgBox.Mess("Brak takiego wariantu");
                        return;
                    }
                    // Reload rereads the source variant so its components and operations reflect
                    // the stored data.
                    war.Reload();
                    if (!MyMsgBox.NieTak("Czy chcesz skopiować wariant " + war.Nazwa.Trim() + " z produktu " + frm.WybranySkladnik.Kod.Trim() + " ?"))
                        return;

                    Wariant noweDaneWariantu = editNewWariant();
                    if (string.IsNullOrEmpty(noweDaneWariantu.Nazwa))
                        return;
                    // AddNewWar returns the new variant row's ID; a non-positive value means
                    // nothing was added and the copy stops.
                    int warId = AddNewWar(noweDaneWariantu);
                    if (warId <= 0)
                        return;
                    // Shows a wait message during the copy; the argumentless call after the loops
                    // pairs with it.
                    MyMsgBox.Wait("Proszę czekać... Kopiuję strukturę");
                    for (int i = 0; i < war.Skladniki.Count; i++)
                    {
                        XpoSkladniki skl = war.Skladniki[i] as XpoSkladniki;
                        XpoWarianty wariantSkladnika = null;
                        XpoTowary towarSkladnika = null;

                        // A sub-product component is skipped if its variant has no product,
                        // belongs to this product, or checkWar finds this product inside it. All
                        // but the first case show a message.
                        if (skl.Skladnik.TypSkladnika == "P")
                        {
                            if (skl.WariantSkladnika != null)
                            {
                                wariantSkladnika = skl.WariantSkladnika;
                                wariantSkladnika.Reload();
                                if (wariantSkladnika == null)
                                    continue;
                                if (wariantSkladnika.Produkt == null)   //nie ma powinno wogle takiej pozycji
                                    continue;
                                if (wariantSkladnika.Produkt.Oid == produkt.Oid)
                                {
                                    MyMsgBox.Mess("Produkt " + wariantSkladnika.Produkt.Nazwa.Trim() + " nie można dodać do siebie samego");
                                    continue;
                                }
                                // checkWar guards against a cycle, where the added variant already
                                // contains the product being edited.
                                if (checkWar(wariantSkladnika, produkt.Oid))
                                {
                                    MyMsgBox.Mess("Produkt " + wariantSkladnika.Produkt.Nazwa.Trim() + " nie będzie dodany,\nbo zawiera w swojej strukturze edytowany wariant");
                                    continue;
                                }
                            }
                        }
                        else if (skl.Skladnik.TypSkladnika == "M")
                        {
                            //jest materiał
                            towarSkladnika = skl.Skladnik;
                        }
                        decimal Ilosc = skl.Ilosc;
                        decimal IloscNetto = skl.IloscNetto;
                        int odpadId = 0;
                        if (skl.Odpad != null)
                            odpadId = skl.Odpad.Oid;
                        if (skl.Skladnik.TypSkladnika == "P")
                        {
                            // A "P" component without a WariantSkladnika leaves wariantSkladnika
                            // null and is not copied; components of other types are not copied
                            // either.
                            if (wariantSkladnika != null)
                                dsStruktura.AddWariant(warId, warId, null, wariantSkladnika, Ilosc, IloscNetto, 1, odpadId, skl.OdpadIlosc, "n", 1, skl.Opis, skl.Uwagi, skl.Kolejnosc);
                        }
                        else if (skl.Skladnik.TypSkladnika == "M")
                        {
                            dsStruktura.AddMaterial(warId, warId, null, towarSkladnika, Ilosc, IloscNetto, 1, odpadId, skl.OdpadIlosc, "n", 1, skl.Opis, skl.Uwagi, skl.Kolejnosc);
                        }
                    }   //dla Skladniki warianta skopiowanego

                    // Each operation becomes a new object in the source operation's session,
                    // filled by InicjalizujDane. It is attached to the new variant, saved, and
                    // then added to the dataset with its quantity.
                    for (int i = 0; i < war.Operacje.Count; i++)
                    {
                        OperacjaWariantu oper = war.Operacje[i];
                        if (noweDaneWariantu != null)
                        {
                            if (noweDaneWariantu.NowyWariant != null)
                            {
                                var nowaOperacja = OperacjeWariantuSerwis.UtworzNowaOperacje(oper.Session);
                                nowaOperacja.InicjalizujDane(oper);
                                WariantySerwis.DodajOperacje(noweDaneWariantu.NowyWariant, nowaOperacja);
                                nowaOperacja.Save();
                                dsStruktura.AddOperacja(warId, warId, oper.Ilosc, oper.Ilosc, "n", 1, 1, nowaOperacja);
                            }
                        }
                    }
                    MyMsgBox.Wait();
                }
            }
        }

        //Usunięcie wariantu
        private void cmdRemWar_Click(object sender, EventArgs e)
        {
            DataRowView dr = (DataRowView)treeList.GetDataRecordByNode(treeList.FocusedNode);
            if (int.Parse(dr["ParentID"].ToString()) != 0)
            {
                MyMsgBox.Mess("Musisz wskazać wiersz wariantu, który chcesz usunąć");
                return;
            }
            // A row marked "n" exists only in the dataset, so the database checks are skipped for
            // it.
            if (dr["Status"].ToString() != "n")
            {
                // The true argument makes XPO read the variant from the database rather than from
                // the session's cache.
                XpoWarianty xpoWar = (XpoWarianty)this._sesja.GetObjectByKey(typeof(XpoWarianty), int.Parse(dr["WariantID"].ToString()), true);
                if (xpoWar == null)
                {
                    MyMsgBox.Mess("Brak takiego wariantu");
                    return;
                }
                // Collects components of other products that use this variant; if any exist, the
                // user must confirm that they will be removed as well.
                XPCollection col = new XPCollection(this._sesja, typeof(XpoSkladniki), new BinaryOperator("WariantSkladnika", xpoWar), new SortProperty("Oid", DevExpress.Xpo.DB.SortingDirection.Ascending));
                if (col.Count > 0 && !(MyMsgBox.NieTak("Ten wariant jest użyty w składnikach innych produktów.\nJeżeli go usuniesz zostaną usunięte także te składniki.\nCzy chcesz go usunąć ?")))
                    return;
                col.Dispose();
            }

            if (!MyMsgBox.NieTak("Czy na pewno chcesz usunąć całkowicie wariant " + dr["Wariant"].ToString()))
                return;
            int rId = int.Parse(dr["ID"].ToString());
            // Tree updates are suspended while RemRow removes the variant row from the dataset.
            treeList.BeginUpdate();
            dsStruktura.RemRow(rId);
            treeList.EndUpdate();
        }

        //Rozwinięcie widoku
        private void cmdRozwin_Click(object sender, EventArgs e)
        {
            treeList.ExpandAll();
        }

        //Wydruk opisów
        private void cmdWydrukOpisow_Click(object sender, EventArgs e)
        {
            //Report
            RapStruOpisy r = new RapStruOpisy();

            //Data
            r.dsStruktura = new Baza.Ds.DsStruktura();
            // The report gets its own new dataset, so edits there never touch the form's dataset.
            r.DataMember = "Struktura";
            r.DataSource = r.dsStruktura;

            //Product
            r.xrProdukt.Text = produkt.Nazwa;

            //Select
            Baza.Ds.DsStruktura.StrukturaRow[] structItems = (Baza.Ds.DsStruktura.StrukturaRow[]) this.dsStruktura.Struktura.Select("Poziom = 1");

            // Copied rows are renumbered from 1 in the order Select returns them, regardless of
            // their source IDs.
            int addId = 1;

            //Add
            foreach (var structItem in structItems)
            {
                Baza.Ds.DsStruktura.StrukturaRow draNew = r.dsStruktura.Struktura.NewStrukturaRow();
                draNew.ID = addId++;
                draNew.Nazwa = structItem.Nazwa;
                draNew.Ilosc = structItem.Ilosc;
                draNew.Opis = structItem.Opis;
                draNew.Uwagi = structItem.Uwagi;
                r.dsStruktura.Struktura.AddStrukturaRow(draNew);
            }

            //Show
            r.ShowPreviewDialog();
        }
        //Zwinięcie wariantu
        private void cmdZwin_Click(object sender, EventArgs e)
        {
            treeList.CollapseAll();
        }

        /// <summary>
        /// Loops the EditWariant dialog until the name differs from every variant row. On Cancel or
        /// an empty name it returns a Wariant without a name set, which callers check with
        /// string.IsNullOrEmpty.
        /// </summary>
        private Wariant editNewWariant()
        {
            var NewWariant = new Wariant();
            EditWariant f = new EditWariant();
            f.TxtWariant.Text = "";
            f.Text = "Dodawanie wariantu";
            string wName = "";

            while (true)
            {
                if (f.ShowDialog(this) == DialogResult.Cancel || f.TxtWariant.Text == "")
                {
                    wName = "";
                    return NewWariant;
                }
                wName = f.TxtWariant.Text.Trim();
                // Unlike renaming, no row is excluded, so the name must differ from every variant
                // row.
                DataRow[] dra = dvStruktura.Table.Select("ParentID=0 AND Wariant='" + wName.Replace("'", "''") + "'");  //sprawdz nazwe
                if (dra.Length == 0)
                {
                    break;
                }
                else
                    MyMsgBox.Mess("Wariant o takiej nazwie jest już zdefiniowany");
            }

            NewWariant.Nazwa = wName;
            NewWariant.WielkoscPartii = f.spinEditWielkoscPArtii.Value;
            NewWariant.DodatkowyKosztWariantu = f.DodatkowyKosztWariantu;
            // Choosing default clears the flag on all existing variant rows before the caller adds
            // the new one.
            if (f.DomyslnyWariant == true)
            {
                foreach (DataRow dr in dvStruktura.Table.Select(" ParentID=0 "))
                    dr["WariantDomyslny"] = false;
                NewWariant.DomyslnyWariant = true;
                NewWariant.DodatkowyKosztWariantu = f.DodatkowyKosztWariantu;
            }
            return NewWariant;
        }

        /// <summary>
        /// Registers this form as App.CurrentForm each time it becomes active.
        /// </summary>
        private void Form_Activated(object sender, System.EventArgs e)
        {
            App.CurrentForm = this;
        }

        /// <summary>
        /// The sums and limits are recalculated first, so the percentage total below includes the
        /// value just entered.
        /// </summary>
        private void gridViewStrukturaProcentowa_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            PrzeliczMaksymalneWartosciEdytorow();
            decimal wartosc = 0;
            if (e.Value != null)
                wartosc = decimal.Parse(e.Value.ToString());
            DataRowView dv = gridViewStrukturaProcentowa.GetRow(e.RowHandle) as DataRowView;

            // A blank status becomes "p"; a row marked "n" keeps its mark.
            if (string.IsNullOrEmpty(dv["Status"].ToString().Trim()))
            {
                dv["Status"] = "p";
            }

            // If the total exceeds 100, the entered value is cut by the excess and floored at 0.
            // Example: WyliczSumeProcentow returns 120 after entering 50, so 30 is stored, and
            // Ilosc and IloscNetto become 0.3.
            if (e.Column == colIloscWProcentach1)
            {
                decimal sumaProcentow = WyliczSumeProcentow();

                if (sumaProcentow > 100)
                {
                    wartosc -= sumaProcentow - 100;
                    if (wartosc < 0)
                    {
                        wartosc = 0;
                    }
                }

                dv["IloscWProcentach"] = wartosc;
                dv["Ilosc"] = wartosc / 100;
                dv["IloscNetto"] = wartosc / 100;

                gridViewStrukturaProcentowa.RefreshData();
            }
        }

        /// <summary>
        /// colIlosc1 is unbound: it shows Ilosc times the batch size and turns an edited amount
        /// back into a fraction. Example: batch 200 and Ilosc 0.25 show 50.
        /// </summary>
        private void gridViewStrukturaProcentowa_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            int index = this.gridViewStrukturaProcentowa.GetRowHandle(e.ListSourceRowIndex);
            if (e.Column == colIlosc1)
            {
                DataRowView dv = gridViewStrukturaProcentowa.GetRow(index) as DataRowView;
                if (e.IsGetData)
                {
                    e.Value = Math.Round((decimal)dv["Ilosc"] * _wielkoscPartii, 6);
                }
                if (e.IsSetData)
                {
                    decimal wartosc = 0;
                    // Each retry runs only while the result is still 0, first with a trailing "0",
                    // then with dots turned into commas.
                    decimal.TryParse(e.Value.ToString(), out wartosc);
                    if (wartosc == 0)
                        decimal.TryParse(e.Value.ToString() + "0", out wartosc);
                    if (wartosc == 0)
                        decimal.TryParse(e.Value.ToString().Replace(".", ",") + "0", out wartosc);
                    // For a non-positive input only e.Value is zeroed; wartosc itself is used
                    // below.
                    if (wartosc <= 0)
                        e.Value = 0m;
                    // A batch size of zero or less stops here, before the division.
                    if (_wielkoscPartii <= 0) return;
                    decimal nowaIlosc = wartosc / _wielkoscPartii;
                    // Increases are capped so that the summed Ilosc stays at most 1. Example: sum
                    // 0.9, current 0.1, new 0.3 gives maxIlosc 0.1, so 0.2 is stored.
                    if (nowaIlosc > ((decimal)(dv["Ilosc"])))
                    {
                        decimal sumaIlosci = WyliczSumeIlosci();

                        decimal maxIlosc = 1 - sumaIlosci;
                        if ((nowaIlosc - ((decimal)(dv["Ilosc"]))) > maxIlosc)
                        {
                            nowaIlosc = ((decimal)(dv["Ilosc"])) + maxIlosc;
                        }
                    }

                    if (string.IsNullOrEmpty(dv["Status"].ToString().Trim()))
                    {
                        dv["Status"] = "p";
                    }

                    // Only the percentage is rounded to 6 places; Ilosc and IloscNetto keep the
                    // full quotient.
                    decimal nowaProcentowaIlosc = nowaIlosc*100;
                    nowaProcentowaIlosc = Math.Round(nowaProcentowaIlosc, 6);
                    dv["IloscWProcentach"] = nowaProcentowaIlosc;
                    dv["Ilosc"] = nowaIlosc;
                    dv["IloscNetto"] = nowaIlosc;
                }
            }
        }

        private void layoutControlGroupStruktura_Shown(object sender, EventArgs e)
        {
        }

        private void layoutControlGroupStrukturaProcentowa_Shown(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Sums a column over all descendants, recursing into each child's nodes. For
        /// colKosztyRazem the displayed text is converted instead of the stored value. A null value
        /// counts as 0 through Convert.ToDecimal.
        /// </summary>
        private decimal PoliczSumeWartosciDzieciDlaKolumny(TreeListNodes dzieci, TreeListColumn kolumna)
        {
            decimal result = 0;
            foreach (TreeListNode child in dzieci)
            {
                
                //Wyjątek tylko dla kolumny Koszty Razem
                if (kolumna != colKosztyRazem)
                result += Convert.ToDecimal(child.GetValue(kolumna));
                else
                result += Convert.ToDecimal(child.GetDisplayText(kolumna));


                if (child.HasChildren)
                {
                    result += PoliczSumeWartosciDzieciDlaKolumny(child.Nodes, kolumna);
                }
            }
            return result;
        }

        /// <summary>
        /// Stores the percentage and fraction totals and the remaining room in fields. Example:
        /// batch 200 with fractions summing to 0.75 gives _maxIlosc 50. The spin editors stay
        /// bounded at 0–100 percent and 0–batch size.
        /// </summary>
        private void PrzeliczMaksymalneWartosciEdytorow()
        {
            _sumaProcentow = WyliczSumeProcentow();
            _sumaIlosci = WyliczSumeIlosci();
            _maxIlosc = _wielkoscPartii - _sumaIlosci * _wielkoscPartii;
            _maxProcenty = 100 - _sumaProcentow;
            repositoryItemSpinEditIloscWProcentach.MinValue = 0;
            repositoryItemSpinEditIloscWProcentach.MaxValue = 100;
            repositoryItemSpinEditIlosc.MinValue = 0;
            repositoryItemSpinEditIlosc.MaxValue = _wielkoscPartii;
        }

        private void repositoryItemSpinEditIlosc_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
        }

        private void repositoryItemSpinEditIloscWProcentach_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void repositoryItemSpinEditIloscWProcentach_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
        }

        private void simpleButtonListaOperacji_Click(object sender, EventArgs e)
        {
            DataRowView dr = (DataRowView)treeList.GetDataRecordByNode(treeList.FocusedNode);

            // Needs a variant row: RootID at least 1 and level 0, the level the operation list
            // belongs to.
            if (dr == null || int.Parse(dr["RootID"].ToString()) < 1)
            {
                MyMsgBox.Mess("Należy wybrać wariant");
                return;
            }
            else if (int.Parse(dr["Poziom"].ToString()) != 0)
            {
                MyMsgBox.Mess("Można dodawać tylko na I poziomie - wybierz wariant");
                return;
            }
            int varId = int.Parse(dr["WariantID"].ToString());
            int rootId = int.Parse(dr["RootID"].ToString());

            // pobieram operacje dla edytowanego poziomu
            Baza.Ds.DsStruktura.StrukturaRow Str = this.dsStruktura.Struktura.FindByID(int.Parse(dr["ID"].ToString()));
            // dsStruktura.Warianty maps the structure row to its variant; when there is none, no
            // dialog opens.
            var wariant = this.dsStruktura.Warianty[Str];
            if (wariant != null)
            {
                var f = new SlowOperacjeWariantu(wariant, true);
                f.ShowDialog(this);
            }
        }

        private void StrukturaProduktu_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Sets the print header of the form's layout to the product code plus printed date and
        /// time, centred. The old content is cleared first, so without a product the header stays
        /// empty.
        /// </summary>
        private void StrukturaProduktu_Load(object sender, EventArgs e)
        {
            //*Ustalenie tytułu w wydruku strony
            PageHeaderFooter phf = formLay.PrintableComponentLink.PageHeaderFooter as PageHeaderFooter;
            phf.Header.Content.Clear();
            if (produkt != null)
            {
                phf.Header.Content.AddRange(new string[]
                {
                produkt.Kod,
                "[Date Printed] [Time Printed]"
            });
                phf.Header.LineAlignment = BrickAlignment.Center;
            }

            // Closes the wait message still showing when the form finishes loading.
            MyMsgBox.Wait();
        }
    }
}
