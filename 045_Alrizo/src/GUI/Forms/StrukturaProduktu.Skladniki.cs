/*
 * Builds the product-structure tree's price columns and handles adding, editing and removing its
 * components and operations. The tree is bound to dsStruktura.Struktura. InicjalizujKolumnyCen
 * turns each price name of the product's warehouse record into a hidden decimal column and
 * registers it in listaKolumnCen. ZaladujCenyDlaTowaru then fills each row's price cells, caching
 * every item's prices in cacheCenTowarow by item id. The button handlers read the focused node's
 * DataRowView and check its Poziom (0 for a variant row, 1 for a first-level entry). They open an
 * editing dialog and write its result to the dataset, shift sibling order through ChangeKolej, and
 * update the product price through zaktualizujCeneProduktu or by adjusting Cena directly.
 */
#pragma warning disable 1591

namespace Alrizo.GUI.Forms
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using Alrizo.Baza;
    using Alrizo.Baza.Tabele;
    using AppTools;
    using DevExpress.Xpo;
    using Alrizo.Baza.Tabele.Operacje;
    using System.Collections.Generic;
    using Alrizo.Baza.Serwisy;
    using DevExpress.XtraEditors;
    using DevExpress.XtraTreeList.Columns;
    using Alrizo.Types.ModeleV2;
    using DevExpress.Utils;
    using Alrizo.GUI.Forms.Zalaczniki;

    public partial class StrukturaProduktu : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Cost columns appear only when the global config enables prices in the structure and the
        /// user holds the "koszty_wariantu" right; otherwise all four are hidden and also removed
        /// from the column customization form.
        /// </summary>
        private void InicjalizujKolumnyCen(XpoTowary argTow)
        {
            this._logger.Trace("InicjalizujKolumnyCen start");
            var konfiguracja = KonfigAplikacjiGlobalny.PobierzKonfig();
            if (konfiguracja.PokazujCenyWStrukturze &&
                 Db.Upraw.GetAuth("koszty_wariantu", false))
            {
                this.colKosztPracy.Visible = true;
                this.colKosztPracy.OptionsColumn.ShowInCustomizationForm = true;
                this.colKosztyRazem.Visible = true;
                this.colKosztyRazem.OptionsColumn.ShowInCustomizationForm = true;
                this.collCena.Visible = true;
                this.collCena.OptionsColumn.ShowInCustomizationForm = true;
                this.collWartosc.Visible = true;
                this.collWartosc.OptionsColumn.ShowInCustomizationForm = true;

                var towarSerwis = new TowaryMagazynoweSerwis();
                MagazynTowar magazynTowar = towarSerwis.PobierzTowarMagazynowyCached(argTow.TowId);
                // Duplicate price names are renamed first because ToDictionary below throws on a
                // repeated key; two prices named "X" become "X" and "X1".
                if (magazynTowar != null) OznaczDuplikatyKolumnCen(magazynTowar);

                // With no warehouse record the loop runs over an empty dictionary, yet the row
                // loop below still runs and fills prices from component items.
                foreach (var cena in magazynTowar?.Ceny.ToDictionary(c => c.Nazwa, c => c.Netto) ?? new Dictionary<string, decimal>())
                {
                    string nazwaPola = cena.Key;
                    // A column of that name may already exist in the designer or from an earlier
                    // call, in which case it is reused rather than duplicated.
                    var column = this.treeList.Columns.ColumnByName(nazwaPola);

                    if (column == null)
                    {

                        // New price columns start hidden and read-only with two-decimal number
                        // format; the user can show them from the customization form.
                        column = new TreeListColumn();
                        column.Visible = false;
                        column.FieldName = nazwaPola;
                        column.Name = nazwaPola;
                        column.Caption = nazwaPola;
                        column.Format.FormatType = FormatType.Numeric;
                        column.Format.FormatString = "n2";
                        column.OptionsColumn.AllowEdit = false;
                        column.OptionsColumn.ReadOnly = true;
                        this.treeList.Columns.AddRange(new TreeListColumn[]
                        {
                            column
                        });
                    }

                    // The tree column's FieldName binds to a DataTable column of the same name, so
                    // the table needs a decimal column before rows can hold the value.
                    if (!this.dsStruktura.Struktura.Columns.Contains(nazwaPola))
                    {
                        this.dsStruktura.Struktura.Columns.Add(nazwaPola, typeof(decimal));
                    }
                    // listaKolumnCen decides which price names ZaladujCenyDlaTowaru writes into
                    // rows; Dictionary.Add throws ArgumentException for a name already registered.
                    listaKolumnCen.Add(nazwaPola, column);
                }

                // Runs after all columns exist, so each row can be assigned every registered price
                // name.
                foreach (DsStruktura.StrukturaRow wierszStruktury in this.dsStruktura.Struktura.Rows)
                {
                    ZaladujCenyDlaTowaru(wierszStruktury);
                }
            }
            else
            {
                this.colKosztPracy.Visible = false;
                this.colKosztPracy.OptionsColumn.ShowInCustomizationForm = false;
                this.colKosztyRazem.Visible = false;
                this.colKosztyRazem.OptionsColumn.ShowInCustomizationForm = false;
                this.collCena.Visible = false;
                this.collCena.OptionsColumn.ShowInCustomizationForm = false;
                this.collWartosc.Visible = false;
                this.collWartosc.OptionsColumn.ShowInCustomizationForm = false;
            }
            this._logger.Trace("InicjalizujKolumnyCen koniec");
        }

        /// <summary>
        /// Keeps the first price of each name and appends its position in the duplicate group to
        /// later ones. Trace with names A, A, A: at i = 0 the group has three entries, so the
        /// second becomes "A1" and the third "A2"; at i = 1 and i = 2 each renamed entry matches
        /// only itself. The entries of the passed object are renamed in place.
        /// </summary>
        private static void OznaczDuplikatyKolumnCen(MagazynTowar magazynTowar)
        {
            for (int i = 0; i < magazynTowar.Ceny.Count; i++)
            {
                MagazynCena rekord = magazynTowar.Ceny[i];
                var towarowe = magazynTowar.Ceny.Where(c => c.Nazwa.Equals(rekord.Nazwa)).ToArray();
                if (towarowe.Length > 1)
                {
                    for (int j = 1; j < towarowe.Length; j++)
                    {
                        towarowe[j].Nazwa = String.Format("{0}{1}", towarowe[j].Nazwa, j);
                    }
                }
            }
        }

        /// <summary>
        /// Operation rows and rows with IdTowaru of 0 or less are left without prices. A null
        /// warehouse record is not cached, so that item is looked up again for every row that uses
        /// it.
        /// </summary>
        private void ZaladujCenyDlaTowaru(DsStruktura.StrukturaRow wierszStruktury)
        {
            Dictionary<string, decimal> ceny = new Dictionary<string, decimal>();
            if (!wierszStruktury.JestOperacja && wierszStruktury.IdTowaru > 0)
            {
                if (!this.cacheCenTowarow.ContainsKey(wierszStruktury.IdTowaru))
                {
                    var towarSerwis = new TowaryMagazynoweSerwis();
                    MagazynTowar towarMagazynowy = towarSerwis.PobierzTowarMagazynowyCached(wierszStruktury.IdTowaru);
                    if (towarMagazynowy != null)
                    {
                        OznaczDuplikatyKolumnCen(towarMagazynowy);
                        // Prices with empty names are dropped; duplicates were already renamed, so
                        // the dictionary keys are unique.
                        ceny = towarMagazynowy.Ceny.Where(c => !string.IsNullOrEmpty(c.Nazwa)).ToDictionary(c => c.Nazwa, c => c.Netto);
                        this.cacheCenTowarow.Add(wierszStruktury.IdTowaru, ceny);
                    }
                }
                else
                {
                    ceny = this.cacheCenTowarow[wierszStruktury.IdTowaru];
                }

                if (ceny != null)
                {
                    foreach (var cena in ceny)
                    {
                        // Only names that became columns in InicjalizujKolumnyCen are written;
                        // assigning an unknown name would throw, since the table has no such
                        // column.
                        if (this.listaKolumnCen.ContainsKey(cena.Key))
                        {
                            wierszStruktury[cena.Key] = cena.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Standard designer disposal: the components container is released only when disposing
        /// managed resources, then the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates a new variant object from the product's configuration, copies name, batch size,
        /// default flag and extra cost from the model, and links it back through NowyWariant. It
        /// then adds a top-level structure row with status "n" and returns that row's id.
        /// </summary>
        private int AddNewWar(Wariant wariant)
        {
            XpoWarianty wariantKopia = new TowarySerwis().UtworzObiektWariantuTowaruZKonfiguracji(this.produkt);
            wariantKopia.Nazwa = wariant.Nazwa;
            wariantKopia.WielkoscPartii = wariant.WielkoscPartii;
            wariantKopia.DomyslnyWariant = wariant.DomyslnyWariant;
            wariantKopia.DodatkowyKosztWariantu = wariant.DodatkowyKosztWariantu;
            wariant.NowyWariant = wariantKopia;

            int rowId = this.dsStruktura.AddWariant(0, 0, null, wariantKopia, 1, 1, 1, 0, 0, "n", 0, "", "", 0);
            return rowId;
        }

        /// <summary>
        /// Only warns when any component of any variant points to a stock item flagged Usuniety; it
        /// neither closes the form nor blocks anything.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            bool any = this.dsStruktura.Warianty.Any(x => x.Value.Skladniki.OfType<XpoSkladniki>().Any(y => y.Skladnik.Usuniety));
            if (any)
            {
                MyMsgBox.Mess("Nie wszystkie pozycje struktury istnieją w systemie magazynowym");
            }

        }

        private void buttonZalaczniki_Click(object sender, EventArgs e)
        {
            // Attachments belong to a variant, so the focused row must be top-level (ParentID 0).
            var r = this.treeList.GetDataRecordByNode(this.treeList.FocusedNode) as DataRowView;

            if (r == null || int.Parse(r["ParentID"].ToString()) != 0)
            {
                MyMsgBox.Mess("Musisz wskazać wiersz wariantu, którego załączniki chcesz wyświetlić");
                return;
            }
            // Rows with status "n" open nothing; the variant is loaded by WariantID only for other
            // statuses.
            if (r["Status"].ToString() != "n")
            {
                // The third argument asks XPO to read the object from the database instead of the
                // session's object cache.
                XpoWarianty xpoWarianty = (XpoWarianty)this._sesja.GetObjectByKey(typeof(XpoWarianty), int.Parse(r["WariantID"].ToString()), true);
                if (xpoWarianty == null)
                {
                    MyMsgBox.Mess("Brak takiego wariantu");
                    return;
                }

                IZalacznikiWidok widok = new ZalacznikiWidok();
                var presenter = new ZalacznikiPresenter();
                widok.Presenter = presenter;
                presenter.ObiektZZalacznikami = xpoWarianty;
                presenter.Widok = widok;
                // When the form is not in edit mode, the attachment view is opened read-only.
                presenter.TylkoDoOdczytu = !czyEdit;

                presenter.WyswietlWidok();
            }
        }

        /// <summary>
        /// Expands the whole structure of argWar into leaves and returns true when any leaf's
        /// TowarId equals argTowId; a null variant gives false. It is used to refuse a component
        /// that already contains the edited product.
        /// </summary>
        private bool checkWar(XpoWarianty argWar, Int32 argTowId)
        {
            if (argWar == null) return false;
            WyliczanieStruktury wyl = new WyliczanieStruktury();
            ArrayList lista = wyl.wyliczStruktureWariantu(argWar);
            Boolean warianty = false;
            foreach (Lisc l in lista)
            {
                if (l.TowarId == argTowId)
                {
                    warianty = true;
                    break;
                }
            }
            return warianty;

        }

        /// <summary>
        /// Adds components to the focused variant row (Poziom 0, RootID at least 1). The picker
        /// reopens after each addition until the user cancels, unless the local setting
        /// CzyZamykacListe is "true", which allows one pass only.
        /// </summary>
        private void cmdAddSkl_Click(object sender, EventArgs e)
        {
            var r = this.treeList.GetDataRecordByNode(this.treeList.FocusedNode) as DataRowView;
            if (r == null || int.Parse(r["RootID"].ToString()) < 1 || int.Parse(r["Poziom"].ToString()) != 0)
            {
                MyMsgBox.Mess("Należy wybrać wariant");
                return;
            }

            int WariantId = int.Parse(r["WariantID"].ToString());
            int RootId = int.Parse(r["RootID"].ToString());
            decimal wielkoscPartii = (decimal)r["WielkoscPartii"];

            // Default order for the next component; it is incremented at the end of every pass, so
            // three components added in a row starting from 5 get 5, 6 and 7 by default.
            decimal kolejnoscnext = (decimal)WariantySerwis.WyliczKolejnoscNastepnegoElementu(this._sesja.GetObjectByKey<XpoWarianty>(WariantId));

            WybSkladnik _wyb = new WybSkladnik(this._sesja);
            Boolean zamykacListe = LocalParam.CzyZamykacListe == "true";

            do
            {
                // Both views are rebuilt on every pass so that components added in the previous
                // pass count as duplicates. They skip rows with status 'u' and look only at levels
                // 0 and 1; materials are type 'M' and products type 'P'. Each view is sorted on
                // the key that Find searches.
                DataView dvTow = new DataView(this.dvStruktura.Table, "RootID=" + RootId.ToString() + " AND NOT Status='u' AND Poziom < 2 AND TowarID > 0 AND Typ='M'"	// bez operacji
                    , "TowarID", DataViewRowState.CurrentRows);
                DataView dvWar = new DataView(this.dvStruktura.Table, "RootID=" + RootId.ToString() + " AND NOT Status='u' AND Poziom < 2 AND WariantID > 0 AND Typ='P'"	// bez operacji
                    , "WariantID", DataViewRowState.CurrentRows);

                // Restores the picker's previously focused row; errors from a handle the grid no
                // longer accepts are ignored.
                if (this.focusedRow > 0)
                {
                    try
                    {
                        _wyb.gridTowView.FocusedRowHandle = this.focusedRow;
                    }
                    catch { };
                }
                // Cancelling the picker or choosing nothing ends the loop and leads to disposal of
                // the picker.
                if (_wyb.ShowDialog(this) != DialogResult.OK || _wyb.WybranySkladnik == null)
                {
                    break;
                }
                this.focusedRow = _wyb.gridTowView.FocusedRowHandle;

                XpoWarianty newWar = null;
                XpoTowary tw = null;
                if (_wyb.WybranySkladnik.TypSkladnika == "P")
                {
                    // The variant being edited cannot be added as its own component.
                    if (_wyb.WybranySkladnik == this.produkt && _wyb.WybranyWariant.Oid == WariantId)
                    {
                        MyMsgBox.Mess("Nie można dodać edytowanego produktu");
                        return;
                    }
                    newWar = _wyb.WybranyWariant;
                    tw = _wyb.WybranySkladnik;

                    // A variant already listed under this root is rejected.
                    if (dvWar.Find(_wyb.WybranyWariant.Oid) > -1)
                    {
                        MyMsgBox.Mess("Ten składnik jest już na liście");
                        return;
                    }

                    // A product whose structure already contains the edited product would make the
                    // structure refer to itself, so it is refused.
                    if (checkWar(newWar, this.produkt.Oid))
                    {
                        MyMsgBox.Mess("Wybrany produkt zawiera w swojej strukturze edytowany wariant");
                        return;
                    }
                }
                else if (_wyb.WybranySkladnik.TypSkladnika == "M")
                {
                    if (dvTow.Find(_wyb.WybranySkladnik.Oid) > -1)
                    {
                        MyMsgBox.Mess("Ten składnik jest już na liście");
                        return;
                    }
                    tw = _wyb.WybranySkladnik;
                }
                // A selected component of a type other than "P" or "M" ends the handler.
                if (tw == null) return;

                decimal iloscBrutto = 0;
                decimal iloscNetto = 0;
                decimal iloscOdpadu = 0;
                int towarId = ((XPObject)tw).Oid;

                EditSkladIlosc esi = new EditSkladIlosc(tw, true);
                esi.Text = "Dodawanie składnika : " + this.produkt.Nazwa;
                esi.IloscBrutto = iloscBrutto;
                esi.IloscNetto = iloscNetto;
                esi.OdpadIlosc = iloscOdpadu;
                esi.LabelOdpadJm.Text = "";
                esi.MemoEditOpis.Text = "";
                esi.MemoEditUwagi.Text = "";
                // The waste item defaults to the component itself; the dialog may change it.
                esi.Odpad = tw;
                esi.textKolejnosc.EditValue = kolejnoscnext;
                esi.Jednostka = tw.Jednostka;


                // In percentage mode the dialog's limit is whatever share the variant's existing
                // children leave. For example, siblings at 30 and 45 percent leave 25, so the
                // limits become 25 percent and 0.25 for both gross and net quantity.
                if (this.strukturaProduktuIlosciWProcentach)
                {
                    int parenntOid = (int)r["ID"];
                    var skladniki = this.dsStruktura.PobierzListeDzieciRodzicaWStrukturzeOId(parenntOid);
                    decimal procenty = 100;
                    foreach (var skladnik in skladniki)
                    {
                        if (!string.IsNullOrEmpty(skladnik.IloscWProcentach))
                        {
                            procenty = procenty - decimal.Parse(skladnik.IloscWProcentach);
                        }
                    }
                    esi.WartoscMaksymalnaIloscWProcentach = procenty;
                    esi.WartoscMaksymalnaIloscBrutto = procenty / 100;
                    esi.WartoscMaksymalnaIloscNetto = procenty / 100;
                }

                if (esi.ShowDialog(this) == DialogResult.OK)
                {
                    // Accepting the dialog with zero gross quantity and zero percentage adds
                    // nothing.
                    if (esi.IloscBrutto != 0 || esi.IloscWProcentach != 0)
                    {
                        iloscBrutto = esi.IloscBrutto;
                        iloscNetto = esi.IloscNetto;
                        iloscOdpadu = esi.OdpadIlosc;

                        decimal iloscWProcentach = esi.IloscWProcentach;
                        if (this.strukturaProduktuIlosciWProcentach)
                        {
                            // In percentage mode the entered quantities are replaced by a value
                            // derived from the variant's batch size and the percentage, and net
                            // quantity equals gross.
                            iloscBrutto = WyliczIloscZWielkosciPartiiOrazSkladuProcentowego(wielkoscPartii, iloscWProcentach);
                            iloscNetto = iloscBrutto;
                            this.PrzeliczMaksymalneWartosciEdytorow();
                        }

                        // When the chosen waste item resolves, its Oid replaces towarId in the Add
                        // call below.
                        Int32 idTowaruodpadu = (esi.Odpad?.TowId) ?? 0;

                        var towarodpad = this.pobierzTowarByTowId(idTowaruodpadu);
                        if (towarodpad != null)
                        {
                            towarId = ((XPObject)towarodpad).Oid;
                        }

                        // An empty order box keeps 999999; a non-numeric one makes TryParse set 0.
                        // ChangeKolej is then called as if the new entry moved from 999999 to the
                        // chosen position.
                        int kolejnosc = 999999;
                        if (esi.textKolejnosc.Text != "") int.TryParse(esi.textKolejnosc.Text, out kolejnosc);
                        this.dsStruktura.ChangeKolej(RootId, 999999, kolejnosc);

                        int newRowId = 0;
                        // A product with a chosen variant is added as a variant row; a material,
                        // or a product without a variant, is added as a material row.
                        if (_wyb.WybranySkladnik.TypSkladnika == "P" && newWar != null)
                        {
                            newRowId = this.dsStruktura.AddWariant(RootId, RootId, null, newWar, iloscBrutto, iloscNetto, 1, towarId, iloscOdpadu, "n", 1, esi.MemoEditOpis.Text, esi.MemoEditUwagi.Text, kolejnosc);
                        }
                        else if (_wyb.WybranySkladnik.TypSkladnika == "M" || (_wyb.WybranySkladnik.TypSkladnika == "P" && newWar == null))
                        {
                            newRowId = this.dsStruktura.AddMaterial(RootId, RootId, null, tw, iloscBrutto, iloscNetto, 1, towarId, iloscOdpadu, "n", 1, esi.MemoEditOpis.Text, esi.MemoEditUwagi.Text, kolejnosc);
                        }
                        // The Add methods do not take these fields, so they are set on the new row
                        // afterwards.
                        var wiersz = this.dsStruktura.PobierzWierszStrukturyDlaId(newRowId);

                        if (this.strukturaProduktuIlosciWProcentach)
                        {
                            wiersz.IloscWProcentach = iloscWProcentach.ToString();
                        }

                        wiersz.Jednostka = esi.Jednostka;
                        wiersz.Wsad = esi.Wsad;
                        wiersz.Ubytek = esi.Ubytek;

                        // Replacement items are keyed by the new row's id; Dictionary.Add throws
                        // if that id is already present.
                        this.dsStruktura.ZamiennikiDlaSkladnikow.Add(newRowId, esi.Zamienniki);

                        // The last argument true adds this row's value to the product price; the
                        // removal handlers pass false.
                        this.zaktualizujCeneProduktu(this.pobierzStruktureProduktu(this.produkt.Kod), wiersz, true);
                    }

                }
                kolejnoscnext++;
            } while (!zamykacListe);
            _wyb.Dispose();
            _wyb = null;
        }

        private void simpleButtonDodajOperacje_Click(object sender, EventArgs e)
        {
            // A focused node without a DataRowView makes this cast throw rather than produce null.
            var r = (DataRowView)this.treeList.GetDataRecordByNode(this.treeList.FocusedNode);

            if (r == null || int.Parse(r["RootID"].ToString()) < 1)
            {
                MyMsgBox.Mess("Należy wybrać wariant");
                return;
            }
            else if (int.Parse(r["Poziom"].ToString()) != 0)
            {
                MyMsgBox.Mess("Można dodawać tylko na I poziomie - wybierz wariant");
                return;
            }
            int WariantId = int.Parse(r["WariantID"].ToString());
            int RootId = int.Parse(r["RootID"].ToString());

            // The dataset maps each variant row to its XPO variant; the row is found by the
            // focused record's ID.
            DsStruktura.StrukturaRow rowStruktury = dsStruktura.Struktura.FindByID(int.Parse(r["ID"].ToString()));

            XpoWarianty wariantStrukturaRow = this.dsStruktura.Warianty[rowStruktury];

            SlowOperacje sop = new SlowOperacje(null, true, _sesja);

            if (sop.ShowDialog(this) == DialogResult.OK && sop.Operacja != null)
            {
                // The operation object is created before the edit dialog opens, so cancelling must
                // delete it again, which the else branch does.
                OperacjaWariantu newOpWar = new OperacjeWariantuSerwis(sop.Operacja.Session).DodajOperacjeDoWariantu(wariantStrukturaRow, sop.Operacja);
                newOpWar.Wariant = wariantStrukturaRow;
                newOpWar.Operacja = sop.Operacja;

                if (KonfigAplikacjiGlobalny.PobierzKonfig().CzyKopiowacNazweOperacjiDoOpisu)
                {
                    newOpWar.Opis = sop.Operacja.Nazwa;
                }

                if (new EditOperacjaWariantu(newOpWar).ShowDialog(this) == DialogResult.OK)
                {
                    // On confirmation the operation becomes a structure row, is attached to the
                    // variant and saved, and its cost for the row's quantity is added to the
                    // variant row's labour cost.
                    this.dsStruktura.AddOperacja(RootId, RootId, newOpWar.Ilosc, newOpWar.Ilosc, "n", 1, 1, newOpWar);
                    WariantySerwis.DodajOperacje(wariantStrukturaRow, newOpWar);

                    newOpWar.Save();
                    rowStruktury.KosztPracy += newOpWar.GetKoszt(rowStruktury.Ilosc);
                }
                else
                {
                    newOpWar.Delete();
                    newOpWar.Save();
                }
            }
        }

        /// <summary>
        /// Removes a first-level component after confirmation. Order and parent are read before
        /// removal for the ordering call at the end.
        /// </summary>
        private void cmdRemSkl_Click(object sender, EventArgs e)
        {
            var r = (DataRowView)this.treeList.GetDataRecordByNode(this.treeList.FocusedNode);

            if (r == null)
            {
                MyMsgBox.Mess("Należy wskazać wiersz do usunięcia");
                return;
            }
            else if (int.Parse(r["Poziom"].ToString()) != 1)
            {
                MyMsgBox.Mess("Można usunąć tylko składnik I poziomu");
                return;
            }

            if (!MyMsgBox.NieTak("Czy na pewno chcesz usunąć ten składnik ?"))
            {
                return;
            }
            int kolejnosc = (int)r["Kolejnosc"], parentId = (int)r["ParentID"];

            // The price update runs before RemRow so it still reads the row's data; false
            // subtracts the row's value from the product price.
            this.zaktualizujCeneProduktu(this.pobierzStruktureProduktu(this.produkt.Kod), (DsStruktura.StrukturaRow)r.Row, false);

            // BeginUpdate and EndUpdate bracket the removal so the tree redraws once.
            this.treeList.BeginUpdate();
            int zamRowWarId = int.Parse(r["ID"].ToString());
            this.dsStruktura.RemRow(zamRowWarId);
            this.treeList.EndUpdate();

            // ChangeKolej is called as if the removed entry moved from its position to 999998.
            this.dsStruktura.ChangeKolej(parentId, kolejnosc, 999998);
        }

        /// <summary>
        /// Same flow as component removal, but for a first-level operation.
        /// </summary>
        private void simpleButtonUsunOperacje_Click(object sender, EventArgs e)
        {
            var r = (DataRowView)this.treeList.GetDataRecordByNode(this.treeList.FocusedNode);

            if (r == null)
            {
                MyMsgBox.Mess("Należy wskazać wiersz do usunięcia");
                return;
            }
            else if (int.Parse(r["Poziom"].ToString()) != 1)
            {
                MyMsgBox.Mess("Można usunąć tylko operację I poziomu");
                return;
            }

            if (!MyMsgBox.NieTak("Czy na pewno chcesz usunąć tę operację ?"))
            {
                return;
            }
            int kolejnosc = (int)r["Kolejnosc"], parentId = (int)r["ParentID"];

            DsStruktura.StrukturaRow wiersz = (DsStruktura.StrukturaRow)r.Row;

            // Ilosc is set to 1 before zaktualizujCeneProduktu reads the row for the subtraction.
            wiersz.Ilosc = 1;

            this.zaktualizujCeneProduktu(this.pobierzStruktureProduktu(this.produkt.Kod), wiersz, false);


            this.treeList.BeginUpdate();
            int zamRowWarId = int.Parse(r["ID"].ToString());
            this.dsStruktura.RemRow(zamRowWarId);
            this.treeList.EndUpdate();

            this.dsStruktura.ChangeKolej(parentId, kolejnosc, 999998);
        }

        /// <summary>
        /// Edits a first-level component that has a stock item (TowarID above 0); the handler
        /// returns silently when no item is found.
        /// </summary>
        private void cmdEditSkl_Click(object sender, EventArgs e)
        {
            var r = (DataRowView)this.treeList.GetDataRecordByNode(this.treeList.FocusedNode);

            if (r == null)
            {
                MyMsgBox.Mess("Należy wskazać składnik do edycji");
                return;
            }
            else if (int.Parse(r["Poziom"].ToString()) != 1)
            {
                MyMsgBox.Mess("Można edytować ilość składnika, tylko I poziomu");
                return;
            }

            int towarId = int.Parse(r["TowarID"].ToString());
            if (towarId <= 0)
            {
                return;
            }

            XpoTowary xpoTowary = this.pobierzTowarById(towarId);

            if (xpoTowary == null)
            {
                return;
            }

            EditSkladIlosc esi = new EditSkladIlosc(xpoTowary, true);
            esi.IloscNetto = decimal.Parse(r["IloscNetto"].ToString());
            esi.IloscBrutto = decimal.Parse(r["Ilosc"].ToString());
            esi.MemoEditOpis.Text = r["Opis"].ToString();
            esi.MemoEditUwagi.Text = r["Uwagi"].ToString();
            esi.Jednostka = r["Jednostka"].ToString();
            esi.Ubytek = decimal.Parse(r["Ubytek"].ToString());
            esi.Wsad = decimal.Parse(r["Wsad"].ToString());

            // In percentage mode the limit counts this component's own share plus the share still
            // free. For example, own 30 with siblings totalling 75 including it leaves 25, so the
            // limit is 55 percent; the gross and net limits add 0.25 to the current quantities.
            if (!string.IsNullOrEmpty(r["IloscWProcentach"].ToString()))
            {
                esi.IloscWProcentach = decimal.Parse(r["IloscWProcentach"].ToString());
                if (this.strukturaProduktuIlosciWProcentach)
                {
                    int parenntOid = (int)r["ParentID"];
                    var skladniki = this.dsStruktura.PobierzListeDzieciRodzicaWStrukturzeOId(parenntOid);
                    decimal procenty = 100;
                    foreach (var skladnik in skladniki)
                    {
                        if (!string.IsNullOrEmpty(skladnik.IloscWProcentach))
                        {
                            procenty = procenty - decimal.Parse(skladnik.IloscWProcentach);
                        }
                    }
                    esi.WartoscMaksymalnaIloscWProcentach = esi.IloscWProcentach + procenty;
                    esi.WartoscMaksymalnaIloscBrutto = procenty / 100 + esi.IloscBrutto;
                    esi.WartoscMaksymalnaIloscNetto = procenty / 100 + esi.IloscNetto;
                }
            }


            var prozenty = r["IloscWProcentach"].ToString();
            if (!string.IsNullOrEmpty(prozenty))
            {
                esi.IloscWProcentach = decimal.Parse(prozenty);
            }

            int odpadId = 0;
            if (r["OdpadID"] != null)
            {
                odpadId = int.Parse(r["OdpadID"].ToString());
            }

            XpoTowary xpoTowaryOdapad = this.pobierzTowarById(odpadId);
            if (xpoTowaryOdapad != null)
            {
                esi.Odpad = xpoTowaryOdapad;
            }

            if (odpadId > 0)
            {
                esi.OdpadIlosc = decimal.Parse(r["OdpadIlosc"].ToString());
                esi.LabelOdpadJm.Text = r["OdpadJm"].ToString();
            }

            esi.Text = "Edycja składnika : " + this.produkt.Nazwa;
            // A missing or non-numeric order shows 999999 in the dialog.
            try
            {
                esi.textKolejnosc.EditValue = int.Parse(r["Kolejnosc"].ToString());
            }
            catch
            {
                esi.textKolejnosc.EditValue = 999999;
            }

            if (this.dsStruktura.ZamiennikiDlaSkladnikow.ContainsKey((int)r["ID"]))
            {
                esi.Zamienniki = this.dsStruktura.ZamiennikiDlaSkladnikow[(int)r["ID"]];
            }
            // The old net quantity and the row's price are kept so that only the change in value
            // is added to the product price. For example, net 2 becoming 3 at price 10 adds 10.
            var staraIlosc = decimal.Parse(esi.IloscNetto.ToString());
            decimal zmianaWartosciCzesci = 0;
            decimal cena = decimal.Parse(r["Cena"].ToString());

            if (esi.ShowDialog(this) == DialogResult.OK)
            {
                // BeginEdit holds all changes to the row until EndEdit below commits them
                // together.
                r.BeginEdit();

                r["Ilosc"] = esi.IloscBrutto;
                r["IloscNetto"] = esi.IloscNetto;

                var nowaWartosc = decimal.Parse(esi.IlNetto.ToString()) * cena;
                var staraWartosc = (staraIlosc) * cena;

                zmianaWartosciCzesci = nowaWartosc - staraWartosc;

                r["Opis"] = esi.MemoEditOpis.Text;
                r["Uwagi"] = esi.MemoEditUwagi.Text;
                prozenty = esi.IloscWProcentach.ToString();
                r["IloscWProcentach"] = prozenty;
                r["Ubytek"] = esi.Ubytek;
                r["Wsad"] = esi.Wsad;
                r["Jednostka"] = esi.Jednostka;

                if (this.strukturaProduktuIlosciWProcentach)
                {
                    int idWiersza = (int)r["ID"];
                    var wariant = this.dsStruktura.PobierzRodzicaWierszaStrukturyDlaId(idWiersza);
                    decimal wielkoscPartii = wariant.WielkoscPartii;

                    // In percentage mode both quantities are recomputed from the parent variant's
                    // batch size, and the value change uses that final quantity.
                    var iloscFinal = this.WyliczIloscZWielkosciPartiiOrazSkladuProcentowego(wielkoscPartii, esi.IloscWProcentach);
                    r["Ilosc"] = iloscFinal;
                    r["IloscNetto"] = iloscFinal;
                    zmianaWartosciCzesci = iloscFinal * cena - staraWartosc;

                    this.PrzeliczMaksymalneWartosciEdytorow();
                }

                if (esi.Odpad != null)
                {
                    Int32 idTowaruodpadu = esi.Odpad.TowId;

                    var towarodpad = this.pobierzTowarByTowId(idTowaruodpadu);
                    if (towarodpad != null)
                    {
                        // The stored waste id is the item's stock Oid from TowarWidok, or 0 when
                        // it has no view.
                        idTowaruodpadu = towarodpad.TowarWidok != null ? towarodpad.TowarWidok.Towar.Oid : 0;

                        r["OdpadID"] = idTowaruodpadu;
                        r["OdpadIlosc"] = esi.OdpadIlosc;
                    }
                }

                // New rows keep status "n"; any other edited row becomes "p".
                r["Status"] = (string)r["Status"] == "n" ? "n" : "p";

                // TryParse overwrites the default, with 0 for non-numeric text; the old order is
                // read before the row is changed so ChangeKolej can shift siblings between the two
                // positions.
                int nowaKolejnosc = 999999, staraKolejnosc = (int)r["Kolejnosc"];

                int.TryParse(esi.textKolejnosc.Text, out nowaKolejnosc);
                this.dsStruktura.ChangeKolej((int)r["ParentID"], staraKolejnosc, nowaKolejnosc);
                r["Kolejnosc"] = nowaKolejnosc;

                // The row's value is recalculated from the new gross quantity.
                this.dsStruktura.LiczWartosc((int)r["ID"], (decimal)r["Ilosc"]);

                if (this.dsStruktura.ZamiennikiDlaSkladnikow.ContainsKey((int)r["ID"]))
                {
                    this.dsStruktura.ZamiennikiDlaSkladnikow[(int)r["ID"]] = esi.Zamienniki;
                }
                else
                {
                    this.dsStruktura.ZamiennikiDlaSkladnikow.Add((int)r["ID"], esi.Zamienniki);
                }
                // When the row refers to one of the item's variants, that variant's planned labour
                // cost is recalculated for the row.
                int idWariantu = (int)r["WariantID"];
                if (idWariantu > 0)
                {
                    var edytujWariant = xpoTowary.Warianty.FirstOrDefault(w => w.Oid == idWariantu);

                    if (edytujWariant != null)
                    {
                        DsStruktura.przeliKosztPracyPlanowany(this.pobierzWierszById((int)r["Id"]), edytujWariant);
                    }
                }
                // The product's root row price changes only by the difference computed above, not
                // by a full recalculation.
                var dsStrukturaRow = this.pobierzStruktureProduktu(this.produkt.Kod);
                dsStrukturaRow.Cena += zmianaWartosciCzesci;

                r.EndEdit();

            }

        }
    }
}
