/*
 * Event handlers for a production forecast form. They keep two structures in step: the
 * dsProd.Skladniki rows shown in gridViewProd, and the nested lista dictionary, which is keyed
 * first by plan date and then by product. Any add, edit or delete sets isSaved to false. The
 * shortage analysis writes its rows into dsWynik, which dvWynik filters by combining filtrBilansu
 * and filtrBrakow. From those rows the form exports, prints, lists supply orders and opens
 * purchase order generation. Order generation walks the component rows, optionally subtracts stock
 * already held, creates production orders and links each one to the matching position of
 * wybranyPlan.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;


using Alrizo.Baza;
using Alrizo.Baza.Forms;
using Alrizo.GUI.Forms.Zamowienia;
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Registrator;
using DevExpress.Xpo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using Alrizo.Baza.Ds;
using MathNet.Numerics.Statistics;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraBars;
using Alrizo.Types;
using MathNet.Numerics;
using Alrizo.Baza.Tabele;

namespace Alrizo.GUI.Forms
{
    public partial class Prognoza : XtraForm
    {

        /// <summary>
        /// The two balance checkboxes exclude each other. Unchecking the other box raises its
        /// handler first, which clears filtrBilansu. This handler then overwrites the filter with
        /// its own.
        /// </summary>
        private void checTylkoNZb_CheckedChanged(object sender, EventArgs e)
        {
            gridViewWynik.BeginDataUpdate();
            if (checTylkoNZb.Checked)
            {
                checTylkoNZbStMin.Checked = false;
                // Keeps non-material rows whose projected balance is negative. For example,
                // StanCalkowity 10, Zd 5, Ilosc 12, Zo 2 and RezZlec 3 give 10+5-12-2-3 = -2, so
                // the row is shown.
                filtrBilansu = "(NOT Rodzaj='" + RodzajTowaru.Materialowy.ToString() + "' AND StanCalkowity+Zd-Ilosc-Zo-RezZlec < 0)";
                // The shortage filter is joined with AND only when it is non-empty, so the
                // RowFilter expression never ends in a dangling AND.
                dvWynik.RowFilter = filtrBilansu + (filtrBrakow.Length > 0 ? " AND " : "") + filtrBrakow;
            }
            else
            {
                filtrBilansu = "";
                dvWynik.RowFilter = filtrBrakow;
            }
            gridViewWynik.EndDataUpdate(); ;
        }

        private void checTylkoNZbStMin_CheckedChanged(object sender, EventArgs e)
        {
            gridViewWynik.BeginDataUpdate();
            if (checTylkoNZbStMin.Checked)
            {
                checTylkoNZb.Checked = false;
                // Same test with the minimum stock also subtracted. A row with a balance of 1 and
                // a StanMin of 4 gives -3, so it is shown, even though the plain balance filter
                // would hide it.
                filtrBilansu = "(NOT Rodzaj='" + RodzajTowaru.Materialowy.ToString() + "' AND StanCalkowity+Zd-Ilosc-Zo-RezZlec-StanMin < 0)";
                dvWynik.RowFilter = filtrBilansu + (filtrBrakow.Length > 0 ? " AND " : "") + filtrBrakow;
            }
            else
            {
                filtrBilansu = "";
                dvWynik.RowFilter = filtrBrakow;
            }
            gridViewWynik.EndDataUpdate(); ;
        }

        /// <summary>
        /// Adds one product for the current plan date. The product must not already be listed for
        /// that date, and it needs a non-zero quantity. The row goes into both dsProd.Skladniki and
        /// lista.
        /// </summary>
        private void cmdAdd_Click(object sender, EventArgs e)
        {
            using WybSkladnik frm = new WybSkladnik("P", _session);

            // Cancel, or OK with no component chosen, leaves everything untouched.
            if (frm.ShowDialog(this) == DialogResult.OK && frm.WybranySkladnik != null)
            {
                XpoWarianty wariant = frm.WybranyWariant;
                var Towar = frm.WybranySkladnik;
                if (Towar == null) return;

                // Products are unique per plan date, so the same product may appear under
                // different dates.
                if (lista.ContainsKey(DataPlanowejPozycji) && lista[DataPlanowejPozycji].ContainsKey(Towar))
                {
                    MyMsgBox.Mess("Taki produkt jest już na liście");
                    return;
                }

                // The quantity dialog starts at zero. A zero result is treated like a cancel and
                // adds nothing.
                decimal ilosc = 0;
                using (EditIl frmEdit = new EditIl())
                {
                    frmEdit.Text = Towar.Kod;
                    frmEdit.TxtIlosc.EditValue = ilosc;

                    if (frmEdit.ShowDialog(this) == DialogResult.OK)
                    {
                        if ((decimal)frmEdit.TxtIlosc.EditValue != 0)
                        {
                            ilosc = (decimal)frmEdit.TxtIlosc.EditValue;
                            // Loads stock data for the product before its StanMin, WielkoscPartii
                            // and purchase price are copied into the row.
                            Towar.ZaladujDaneZMagazynu();
                            DsSkladniki.SkladnikiRow DaneDoUpdate = dsProd.Skladniki.NewSkladnikiRow();
                            // Id is one above the highest Id currently in the table.
                            DaneDoUpdate.Id = dsProd.Skladniki.Count > 0 ? dsProd.Skladniki.Max(s => s.Id) + 1 : 1;
                            DaneDoUpdate.TowarId = Towar.TowId;
                            DaneDoUpdate.IdWariant = wariant.Oid;

                            DaneDoUpdate.Kod = Towar.Kod;
                            DaneDoUpdate.Nazwa = Towar.Nazwa;
                            DaneDoUpdate.Opis = Towar.Opis;
                            DaneDoUpdate.Ilosc = ilosc;
                            DaneDoUpdate.Cena = Towar.OstatniaCenaZakupu;
                            DaneDoUpdate.Jm = Towar.Jednostka;
                            DaneDoUpdate.StanMin = Towar.StanMin;
                            DaneDoUpdate.WielkoscPartii = Towar.WielkoscPartii;
                            // decimal.Round uses banker's rounding. For example, 2.5 × 1.01 =
                            // 2.525 becomes 2.52, not 2.53.
                            DaneDoUpdate.Wartosc = decimal.Round(DaneDoUpdate.Ilosc * DaneDoUpdate.Cena, 2);
                            dsProd.Skladniki.AddSkladnikiRow(DaneDoUpdate);
                            // DataPlanu is not a typed column, so it is set by name after the row
                            // has been added.
                            DaneDoUpdate["DataPlanu"] = DataPlanowejPozycji;

                            // Creates the inner product dictionary the first time a plan date is
                            // used.
                            if (!lista.ContainsKey(DataPlanowejPozycji)) lista.Add(DataPlanowejPozycji, new Dictionary<XpoTowary, PozycjaDoAnalizy>());

                            DodajTowarDoListy(Towar, ilosc, lista[DataPlanowejPozycji], wariant, null);

                            isSaved = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the selected rows after confirmation, from the grid table and from lista under
        /// the row's own plan date.
        /// </summary>
        private void cmdDel_Click(object sender, EventArgs e)
        {
            var wiersze = PobierzWybraneProdukty();

            if (wiersze.Count > 0 && MyMsgBox.NieTak("Czy chcesz usunąć produkty?"))
            {
                foreach (var item in wiersze)
                {
                    XpoTowary ProduktGlowny = _session.GetObjectByKey<XpoTowView>(item.TowarId).Towar;

                    if (ProduktGlowny == null)
                    {
                        MyMsgBox.Mess("Błąd pobrania towaru");
                        // Returning here ends the loop, so rows handled earlier in the loop stay
                        // removed.
                        return;
                    }
                    // The date editor is moved to the row's plan date before the row is removed
                    // and the lista entry under DataPlanowejPozycji is dropped.
                    dateEditDataPlanu.DateTime = (DateTime)item["DataPlanu"];
                    dsProd.Skladniki.RemoveSkladnikiRow(item);

                    lista[DataPlanowejPozycji].Remove(ProduktGlowny);
                    isSaved = false;
                }
            }
        }

        /// <summary>
        /// Imports positions from orders picked in selection mode. Each product is merged into
        /// lista under its plan date, and a component row is built for it.
        /// </summary>
        private void cmdDodajZZamowien_Click(object sender, EventArgs e)
        {
            ZamowieniaView frm = new ZamowieniaView(_session, false);
            frm.PokazWTrybieWyboruZamowien();

            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                foreach (KeyValuePair<DateTime, Dictionary<XpoTowary, PozycjaDoAnalizy>> item in frm.PobierzWybranePozycjeDoAnalizy(true))
                {
                    DateTime dataPlanu = item.Key;
                    foreach (KeyValuePair<XpoTowary, PozycjaDoAnalizy> itemTowary in item.Value)
                    {
                        if (!lista.ContainsKey(dataPlanu))
                        {
                            lista.Add(dataPlanu, new Dictionary<XpoTowary, PozycjaDoAnalizy>());
                        }

                        DodajTowarDoListy(itemTowary.Key, itemTowary.Value, lista[dataPlanu]);

                        // The next free Id is recomputed on every pass because the previous row is
                        // already in the table. With Ids 1 to 4 present, the rows get 5 and then
                        // 6.
                        var row = WyliczSkladnikZPozycji(itemTowary, dataPlanu, dsProd.Skladniki.Count > 0 ? dsProd.Skladniki.Max(s => s.Id) + 1 : 1, dsProd.Skladniki);
                        dsProd.Skladniki.AddSkladnikiRow(row);

                        isSaved = false;
                    }
                }
            }
        }

        /// <summary>
        /// Changes the quantity of the focused component row and mirrors the new quantity into
        /// lista.
        /// </summary>
        private void cmdEdit_Click(object sender, EventArgs e)
        {
            DsSkladniki.SkladnikiRow item = (DsSkladniki.SkladnikiRow)gridViewProd.GetFocusedDataRow();
            if (item == null) return;

            XpoTowary ProduktGlowny = _session.GetObjectByKey<XpoTowView>(item.TowarId).Towar;

            if (ProduktGlowny == null)
            {
                MyMsgBox.Mess("Błąd pobrania towaru");
                return;
            }
            // The plan date of the row is applied before lista is indexed by DataPlanowejPozycji
            // below.
            dateEditDataPlanu.DateTime = (DateTime)item["DataPlanu"];

            decimal stanilosc = item.Ilosc;

            using (EditIl frmEdit = new EditIl())
            {
                frmEdit.Text = item.Kod;
                frmEdit.TxtIlosc.EditValue = stanilosc;

                if (frmEdit.ShowDialog(this) == DialogResult.OK)
                {
                    // Nothing changes and isSaved stays as it was unless the dialog returns a
                    // different quantity.
                    if ((decimal)frmEdit.TxtIlosc.EditValue != stanilosc)
                    {
                        stanilosc = (decimal)frmEdit.TxtIlosc.EditValue;
                        item.Ilosc = stanilosc;
                        item.Wartosc = decimal.Round(item.Ilosc * item.Cena, 2);
                        // Accepting the change marks the row as unchanged in the DataTable, so the
                        // edit is not kept as a pending modification.
                        item.AcceptChanges();
                        lista[DataPlanowejPozycji][ProduktGlowny].Ilosc = stanilosc;

                        isSaved = false;
                    }
                }
            }
        }



        /// <summary>
        /// Writes the filtered result grid to an Excel file and opens it with the program
        /// associated with the file type.
        /// </summary>
        private void cmdEksport_Click(object sender, EventArgs e)
        {
            if (saveFileExcel.ShowDialog(this) != DialogResult.OK) return;
            string sNazwaPliku = saveFileExcel.FileName;

            if (sNazwaPliku != "")
            {
                gridViewWynik.ExportToXlsx(sNazwaPliku);
                // UseShellExecute is set because a document, not an executable, is being started.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = sNazwaPliku, UseShellExecute = true });
            }
        }

        private void cmdExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Generates production orders from the component rows. The user confirms, picks the order
        /// type and recipient, and reviews the rows. Then an order is created per row, with the
        /// progress written to a log window.
        /// </summary>
        private void cmdGeneruj_Click(object sender, EventArgs e)
        {
            if (lista.Count == 0) { MyMsgBox.Mess("Pusta listaPw produktów"); return; }
            if (!MyMsgBox.TakNie("Czy chcesz wygenerować zlecenia na produkty znajdujące się na liście ?")) return;

            string Odbiorca = "";
            // The configured default order type pre-fills the dialog.
            string TypZlecenia = KonfigAplikacjiGlobalny.PobierzKonfig(_session).DomyslnyTypZleceniaDlaZamowien;


            using (GenZlec frmGenZlec = new GenZlec())
            {
                frmGenZlec.TypZlecenia = TypZlecenia;
                if (frmGenZlec.ShowDialog(this) == DialogResult.OK && frmGenZlec.TypZlecenia != "")
                {
                    // Type M may go without a recipient. Any other type needs a recipient code, or
                    // the generation stops.
                    if (frmGenZlec.TypZlecenia == "M" || frmGenZlec.KodOdbiorcy != "")
                    {
                        Odbiorca = frmGenZlec.KodOdbiorcy;
                        TypZlecenia = frmGenZlec.TypZlecenia;
                    }
                    else { return; }
                }
                else { return; }
            }

            LogForm frm = new LogForm();
            frm.Text = "Generowanie zleceń produkcyjnych";
            frm.cmdOk.Enabled = false;
            frm.Show();
            List<DsSkladniki.SkladnikiRow> zleceniaDoWygenerowania = new List<DsSkladniki.SkladnikiRow>();
            // Uses either only the selected rows or every row of dsProd.Skladniki.
            if (checkEditGenerujDlaWybranych.Checked)
                zleceniaDoWygenerowania.AddRange(PobierzWybraneProdukty());
            else
                zleceniaDoWygenerowania = ((DataTable)dsProd.Skladniki).Rows.Cast<DsSkladniki.SkladnikiRow>().ToList();

            EdycjaListSkladnikowView edycjaListSkladnikowView = new EdycjaListSkladnikowView(zleceniaDoWygenerowania);
            if (edycjaListSkladnikowView.ShowDialog(this) == DialogResult.OK)
            {
                frm.Show();

                // The plan is flagged and saved before any order is created.
                if (wybranyPlan != null)
                {
                    wybranyPlan.PlanWTrakcieGenerowaniaZlecen = true;
                    wybranyPlan.Save();
                }

                foreach (DsSkladniki.SkladnikiRow row in zleceniaDoWygenerowania)
                {
                    DateTime dataPlanu = (DateTime)row["DataPlanu"];

                    XpoTowary Towar = _session.GetObjectByKey<XpoTowView>(row.TowarId).Towar;
                    if (Towar != null)
                    {
                        XpoWarianty wariant = null;
                        // Uses the variant stored in the row. Without one, it falls back to the
                        // product's first active variant. Rows with no variant at all are skipped.
                        if (row.IdWariant > 0)
                        {
                            wariant = _session.GetObjectByKey<XpoWarianty>(row.IdWariant);
                        }
                        else
                        {
                            if (Towar.AktywneWarianty.Count > 0)
                                wariant = Towar.AktywneWarianty[0];
                        }

                        if (wariant != null)
                        {
                            decimal iloscWykonana = row.Ilosc;

                            // Orders only the part not covered by stock. In Optivo, reservations
                            // are subtracted first. For example, Ilosc 100, stock 30 and
                            // reservations 10 leave 20 available, so 80 is ordered. A stock of 120
                            // gives 0, and no order is made.
                            if (checkEditCzyStanyWyrobow.Checked)
                            {
                                decimal stanReal = 0m;
                                decimal rezerwacje = 0m;
                                Db.Mag.GetStan(Towar.MagazynId, Towar.TowId, out stanReal, out rezerwacje);
                                if (Db.Mag.MagSysName == SystemMagazynowy.Optivo) stanReal = stanReal > rezerwacje ? stanReal - rezerwacje : 0m;
                                iloscWykonana = iloscWykonana > stanReal ? iloscWykonana - stanReal : 0m;
                            }

                            if (iloscWykonana > 0m)
                            {
                                XpoZlecenia zlec = ZleceniaLogika.Instancja.UtworzNoweZlecenieZProduktemGlownym(TypZlecenia, wariant, iloscWykonana, Odbiorca, _session);

                                // Links the new order to the plan position that matches the date,
                                // the product and the selected plan, and copies the position's
                                // remarks into the order.
                                if (lista[dataPlanu].Values.Where(p => p.Towar.TowId == row.TowarId).FirstOrDefault() is PozycjaDoAnalizy pozycja
                                    && wybranyPlan != null)
                                {
                                    XpoPlanyPoz xpoPozycjaPlanu = _session.Query<XpoPlanyPoz>().Where(pP => pP.DataPozycji == dataPlanu && pP.Towar.TowId == row.TowarId && pP.Plan.Oid == wybranyPlan.Oid).FirstOrDefault();
                                    if (xpoPozycjaPlanu != null)
                                    {
                                        zlec.Uwagi = xpoPozycjaPlanu.Uwagi;
                                        xpoPozycjaPlanu.RealizacjePozycji.Add(new PozycjaPlanuRealizacja(_session) { Pozycja = xpoPozycjaPlanu, ZlecenieRealizujace = zlec });
                                        xpoPozycjaPlanu.Save();
                                    }
                                }

                                // An empty row description gets a default text. The plan name is
                                // appended to the remarks afterwards.
                                zlec.Opis = row.Opis == "" ? "Zlecenie wygenerowane automatycznie" : row.Opis;
                                if (wybranyPlan != null) zlec.Uwagi += "Zlecenie dla planu : " + wybranyPlan.Nazwa;

                                // The description is cut to its first 100 characters.
                                if (zlec.Opis.Length > 100) zlec.Opis = zlec.Opis.Remove(100);

                                frm.AddLine("Produkt : " + Towar.Kod + " - Zlecenie : " + zlec.Numer);
                                frm.AddText(" - ilość : " + zlec.IloscPlan + " / " + zlec.Ilosc.ToString());

                                // A failed save is logged with the exception text, and the loop
                                // continues with the next row.
                                try
                                {
                                    // the components taken from the variant are written with the order, as the order window writes them
                                    zlec.SetZlec();
                                    zlec.Save();
                                    frm.AddText(" - Zapisałem");
                                }
                                catch (Exception ex)
                                {
                                    frm.AddText(" - " + ex.ToString());
                                    continue;
                                }

                                frm.AddLine("");
                            }
                        }
                    }
                }

                // The modeless log is hidden and shown again as a modal dialog with OK enabled, so
                // the user reads the whole log before the plan reloads.
                frm.Visible = false;
                frm.cmdOk.Enabled = true;
                frm.ShowDialog(Db.CurrentForm);

                zaladujPlan(wybranyPlan);
            }
        }

        private void cmdPlanUsun_Click(object sender, EventArgs e)
        {
            usunPlan();
        }
        private void cmdPlanZapisz_Click(object sender, EventArgs e)
        {
            zapiszPlan();
        }



        private void cmdWklej(object sender, EventArgs e)
        {
            pasteTable();
        }

        /// <summary>
        /// Prints the result grid in landscape. The header lists the distinct product codes across
        /// all plan dates, for example A1,B2.
        /// </summary>
        private void cmdWydruk_Click(object sender, EventArgs e)
        {
            string xs = "";
            List<XpoTowary> listaQ = new List<XpoTowary>();
            foreach (var itemD in lista)
            {
                foreach (var itemT in itemD.Value)
                {
                    if (!listaQ.Contains(itemT.Key))
                    {
                        listaQ.Add(itemT.Key);
                    }
                }
            }
            foreach (var item in listaQ)
            {
                xs += item.Kod.TrimEnd() + ",";
            }
            // With no products there is nothing to name in the header, so nothing is printed.
            if (xs.Length == 0) return;

            // Drops the trailing comma.
            xs = xs.Remove(xs.Length - 1);

            PrintableComponentLink printableLink = new PrintableComponentLink(new PrintingSystem());
            printableLink.Component = gridWynik;

            printableLink.Landscape = true;
            PageHeaderFooter ph = new PageHeaderFooter();
            ph.Header.Content.Add("");
            ph.Header.Content.Add("Analiza składnikó produktów : " + xs);
            ph.Header.Font = new Font(Font.FontFamily, 16, FontStyle.Bold);
            printableLink.PageHeaderFooter = ph;

            printableLink.ShowPreviewDialog(this);
        }

        private void cmdWylicz_Click(object sender, EventArgs e)
        {
            WyliczZapotrzebowanieNaMaterialy();
        }

        /// <summary>
        /// Runs the material analysis for one plan date with the options ticked on the form. The
        /// resulting rows are appended to dsWynik. Delivery dates and product results are collected
        /// across calls.
        /// </summary>
        private void WyliczWynikDlaListy(Dictionary<XpoTowary, PozycjaDoAnalizy> listaPozycjiDoAnalizy, DateTime dataAnalizy, StringBuilder listaKomunikatow)
        {
            AnalizaSurowcow analizaSurowcow = new AnalizaSurowcow(
                     listaPozycjiDoAnalizy,
                     checkEditCzyBilansEuwp.Checked,
                     checkEditCzyBilansStMin.Checked,
                     checkEditCzyBilansZlecMag.Checked,
                     checkEditCzyBilansStan.Checked,
                     getBilansListaMag(),
                     checkEditCzyStanyWyrobow.Checked,
                     czyTowary,
                     checkEditPrzeliczacZleceniaNiezbilansowan.Checked,
                     dataAnalizy);

            analizaSurowcow.Wykonaj();

            string zamowieniaProduktowK = string.Empty;
            string zamowieniaProduktow = string.Empty;
            foreach (var item in listaPozycjiDoAnalizy)
            {
                foreach (var zam in item.Value.Zamowienia)
                {
                    // Duplicates are detected by a substring search in the text built so far. Each
                    // kept order adds "number;;original " to one string and "original;;" to the
                    // other.
                    if (!string.IsNullOrEmpty(zam.NumerZamowienia) && !zamowieniaProduktow.Contains(zam.NumerZamowienia))
                    {
                        zamowieniaProduktow += $"{zam.NumerZamowienia};;{zam.NumerZamowieniaOryginalny ?? string.Empty} ";
                        zamowieniaProduktowK += $"{zam.NumerZamowieniaOryginalny ?? string.Empty};;";
                    }
                }
            }

            if (analizaSurowcow.ListaBledow.Length > 0) listaKomunikatow.Append(analizaSurowcow.ListaBledow);
            ZaladujWynik(dataAnalizy, analizaSurowcow.SkladnikiProduktu, zamowieniaProduktowK, zamowieniaProduktow);
            foreach (var item in analizaSurowcow.DatyNajblizszejDostawyDlaTowaru)
            {
                // The first delivery date found for a product is kept. Later dates do not
                // overwrite it.
                if (!DatyNajblizszejDostawyDlaTowaru.ContainsKey(item.Key)) DatyNajblizszejDostawyDlaTowaru.Add(item.Key, item.Value);
            }
            analizaZapotrzebowaniaProduktow.AddRange(analizaSurowcow.Produkty);
        }

        /// <summary>
        /// Stamps the incoming rows with their plan date and order texts, then merges them into
        /// dsWynik.
        /// </summary>
        private void ZaladujWynik(DateTime dataAnalizy, DsSkladniki.SkladnikiDataTable skladnikiProduktu, string zamowieniaOryginalneDlaPartii, string zamowieniaDlaPartii)
        {
            if (skladnikiProduktu != null)
            {
                // Adds the column to the incoming table. DataColumnCollection.Add throws if a
                // column with that name is already present.
                skladnikiProduktu.Columns.Add(new DataColumn("DataPlanu", typeof(DateTime)));


                int idRow = 0;
                // Numbering starts above the highest Id in both tables. For example, with an
                // incoming maximum of 7 and an existing maximum of 12, the incoming rows become
                // 13, 14 and so on, keeping their original order.
                if (skladnikiProduktu.Count > 0) { idRow = Math.Max(idRow, skladnikiProduktu.Max(s => s.Id)); }
                if (dsWynik.Skladniki.Count > 0) { idRow = Math.Max(idRow, dsWynik.Skladniki.Max(s => s.Id)); }
                foreach (var row in skladnikiProduktu.OrderBy(s => s.Id))
                {
                    row["DataPlanu"] = dataAnalizy;
                    row.Id = ++idRow;
                    // The per-batch original order numbers are used only where the row has none of
                    // its own.
                    if (string.IsNullOrEmpty(row.ZamowieniaOryginalne)) { row.ZamowieniaOryginalne = zamowieniaOryginalneDlaPartii; }
                    row.DataIZamowienia = dataAnalizy.ToShortDateString() + " " + zamowieniaDlaPartii;
                    row.DataIZamowieniaOryginalne = dataAnalizy.ToShortDateString() + " " + zamowieniaDlaPartii;
                }

                dsWynik.Skladniki.Merge(skladnikiProduktu);
            }
        }

        /// <summary>
        /// Lists the open order positions of the focused component, priced at its last purchase
        /// price. The list is rebuilt from scratch each time.
        /// </summary>
        private void cmdZamowienia_Click(object sender, EventArgs e)
        {
            DataRow focusedRow = gridViewWynik.GetDataRow(gridViewWynik.FocusedRowHandle);
            if (focusedRow == null) { MyMsgBox.Mess("Proszę wskazać składnik"); return; }

            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");

            int towId = (int)focusedRow["TowarId"];
            var xpoTowView = (XpoTowView)_session.GetObjectByKey(typeof(XpoTowView), towId);
            dsBraki.Zlecenia.Clear();
            foreach (var row in Db.Mag.DsMagazyn.ZamowieniaPozycje)
            {
                if (row.IdTowaru == towId)
                {
                    DsSkladniki.ZleceniaRow newrow = dsBraki.Zlecenia.NewZleceniaRow();
                    newrow.Numer = row.ZamowieniaRow.Numer;
                    newrow.Data = row.ZamowieniaRow.DataWystawienia;
                    newrow.Jm = xpoTowView.Towar.Jednostka;
                    newrow.Ilosc = row.IloscTowaru;
                    newrow.Cena = xpoTowView.OstatniaCenaZakupu;
                    // Value is rounded to four decimal places here, unlike the two used for
                    // component rows.
                    newrow.Wartosc = decimal.Round(newrow.Cena * newrow.Ilosc, 4);
                    dsBraki.Zlecenia.AddZleceniaRow(newrow);
                }
            }
            // An empty list stops the method before any dialog opens.
            if (dsBraki.Zlecenia.Count == 0) { MyMsgBox.Mess("Brak zamówień"); return; }
            ListaZlecZam f = new ListaZlecZam("Lista zamówień składnika : " + xpoTowView.Nazwa, dsBraki.Zlecenia);

            f.ShowDialog(this);
        }

        /// <summary>
        /// Sums the rows currently visible through dvWynik per product and passes them to purchase
        /// order generation.
        /// </summary>
        private void cmdZaopatrzenie_Click(object sender, EventArgs e)
        {
            DsSkladniki.SkladnikiRow[] brakuj = (DsSkladniki.SkladnikiRow[])dsBraki.Skladniki.Select(dvWynik.RowFilter);

            bool czyMSA = false;

            // The second radio option keeps only rows of type M.
            if (radioGroupZaopatrzenie.SelectedIndex == 1) { czyMSA = true; }

            var wybraneSkladnikiDoZamowienia = new DsSkladniki.SkladnikiDataTable();

            foreach (DataRowView item in dvWynik)
            {
                if (item.Row is not DsSkladniki.SkladnikiRow row) continue;
                if (czyMSA && row.Typ != "M") continue;

                // The first row for a product is copied in and its Id is replaced by TowarId. That
                // lets later rows for the same product find it. For example, two dates with Ilosc
                // 5 and 7 become one row with 12.
                var wiersz = wybraneSkladnikiDoZamowienia.FirstOrDefault(r => r.Id == row.TowarId);
                if (wiersz is null)
                {
                    wybraneSkladnikiDoZamowienia.ImportRow(row);
                    wybraneSkladnikiDoZamowienia[wybraneSkladnikiDoZamowienia.Rows.Count - 1].Id = row.TowarId;
                }
                else
                {
                    wiersz.Braki += row.Braki;
                    wiersz.Ilosc += row.Ilosc;
                }
            }

            // With a balance filter active, the shortage is recomputed from the summed row using
            // the same formula as the filter. Stock columns come from the first copied row.
            if (checTylkoNZb.Checked)
            {
                foreach (var row in wybraneSkladnikiDoZamowienia)
                {
                    row.Braki = row.StanCalkowity + row.Zd - row.Ilosc - row.Zo - row.RezZlec;
                }
            }
            else if (checTylkoNZbStMin.Checked)
            {
                foreach (var row in wybraneSkladnikiDoZamowienia)
                {
                    row.Braki = row.StanCalkowity + row.Zd - row.Ilosc - row.Zo - row.RezZlec - row.StanMin;
                }
            }

            GenerowanieZamowien frmz = new GenerowanieZamowien((DsSkladniki.SkladnikiRow[])wybraneSkladnikiDoZamowienia.Select());
            frmz.PlanProdukcyjny = wybranyPlan;
            frmz.ListaZamowien = ListaZamowien;
            frmz.ShowDialog(this);
        }

        /// <summary>
        /// Recalculates first so the result grid is current. It then saves a header record and one
        /// child record per product row and per material row.
        /// </summary>
        private void cmdEksportDoBazy_Click(object sender, EventArgs e)
        {
            WyliczZapotrzebowanieNaMaterialy();

            Alrizo.Baza.Tabele.EksportPrognozy.EksportPrognozy xpo_nowy_eksport = new Alrizo.Baza.Tabele.EksportPrognozy.EksportPrognozy(_session);
            // The header is saved before the child records, which are given its Oid.
            xpo_nowy_eksport.Save();

            foreach (DsSkladniki.SkladnikiRow Wiersz in PobierzWiersze(gridViewProd))
            {
                new Alrizo.Baza.Tabele.EksportPrognozy.EksportowanyProduktPrognozy(_session, Wiersz, xpo_nowy_eksport.Oid).Save();
            }

            foreach (DsSkladniki.SkladnikiRow Wiersz in PobierzWiersze(gridViewWynik))
            {
                new Alrizo.Baza.Tabele.EksportPrognozy.EksportowanyMaterialPrognozy(_session, Wiersz, xpo_nowy_eksport.Oid).Save();
            }
            MyMsgBox.Mess("Utworzono nowe rekordy w bazie danych");
        }

        /// <summary>
        /// Makes the plan collection load its objects through the form's own session.
        /// </summary>
        private void collPlan_ResolveSession(object sender, ResolveSessionEventArgs e)
        {
            e.Session = _session;
        }
    }
}
