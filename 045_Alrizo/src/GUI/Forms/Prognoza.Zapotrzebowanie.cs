/*
 * Builds the material-demand analysis for the forecast form and supplies the computed cells of its
 * product grid. WyliczZapotrzebowanieNaMaterialy collects goods and quantities, either from orders
 * the user picks in a dialog or from the dated buckets in `lista`. It merges them per good through
 * the DodajTowarDoListy overloads and hands each merged set, with a plan date, to
 * WyliczWynikDlaListy. Error text from those calls gathers in one StringBuilder and is shown once
 * at the end. The grid's unbound-column handler fills cells from the session and from per-good
 * dictionaries, which are filled on the first request for a good and reused afterwards.
 */
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Alrizo.Baza;
using Alrizo.Baza.Ds;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using MathNet.Numerics.Statistics;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Alrizo.GUI.Forms
{
    /// <summary>
    /// Prognoza
    /// </summary>
    public partial class Prognoza : XtraForm
    {
        #region Rangowania zapotrzebowania

        private void WyliczZapotrzebowanieNaMaterialy()
        {
            // The wait message opened here is closed by the parameterless Wait call at the end of
            // the method.
            MyMsgBox.Wait("Proszę czekać... analizuję produkty");
            // Earlier results are cleared so that a repeated run does not add to the previous
            // analysis.
            dsWynik.Skladniki.Clear();
            analizaZapotrzebowaniaProduktow = new List<Alrizo.Baza.Progs.AnalizowanyProdukt>();


            // The order mode takes goods from orders picked in a dialog. The other mode takes them
            // from the dated buckets already held in `lista`.
            if (checkEditZamowienia.Checked)
            {
                Dictionary<XpoTowary, PozycjaDoAnalizy> tmpProdukty = new Dictionary<XpoTowary, PozycjaDoAnalizy>();
                Dictionary<XpoTowary, PozycjaDoAnalizy> poprawnieRangowaneProdukty =
                    new Dictionary<XpoTowary, PozycjaDoAnalizy>();
                foreach (KeyValuePair<XpoTowary, PozycjaDoAnalizy> item in tmpProdukty)
                {
                    poprawnieRangowaneProdukty.Add(item.Key, item.Value);
                }

                Alrizo.GUI.Forms.Zamowienia.ZamowieniaView zampupup = new Zamowienia.ZamowieniaView(_session, false);
                zampupup.PokazWTrybieWyboruZamowien();
                // If the dialog is cancelled, the dictionary stays empty, and WyliczWynikDlaListy
                // is still called with no goods.
                if (zampupup.ShowDialog(this) == DialogResult.OK)
                {
                    // Each good arrives with its summed quantity and no variant. The quantities
                    // overload therefore gives a type "P" good that has active variants its
                    // DomyslnyWariant.
                    Dictionary<XpoTowary, decimal> przekazaneZamowienia = zampupup.PobierzListeTowarowNaWybranychZamowieniach(false);
                    foreach (KeyValuePair<XpoTowary, decimal> item in przekazaneZamowienia)
                    {
                        DodajTowarDoListy(item.Key, item.Value, poprawnieRangowaneProdukty, null);
                    }
                }
                tmpProdukty = poprawnieRangowaneProdukty;

                DateTime dataPlanu = DateTime.Now;
                // The plan date defaults to the current time. The editor's date is used only when
                // the checkbox is ticked and the editor holds a value other than
                // DateTime.MinValue.
                if (checkEditLiczycStanyNaDate.Checked && dateEditDataPlanu.EditValue != null && dateEditDataPlanu.DateTime != DateTime.MinValue)
                {
                    dataPlanu = dateEditDataPlanu.DateTime;
                }
                StringBuilder sbBledy = new StringBuilder();
                WyliczWynikDlaListy(tmpProdukty, dataPlanu, sbBledy);
                if (sbBledy.Length > 0)
                {
                    MyMsgBox.Uwaga("Wystąpił błędy/problemy podczas analizy!", sbBledy.ToString());
                }
            }
            else
            {
                // The nearest-delivery dates are reset only in list mode, before the buckets are
                // analysed.
                DatyNajblizszejDostawyDlaTowaru = new Dictionary<int, DateTime>();

                // With stock counted on a date, each date bucket is analysed on its own, with the
                // bucket's key as the plan date. Problems from all buckets collect in one builder
                // and are shown together.
                if (checkEditLiczycStanyNaDate.Checked)
                {
                    StringBuilder sbBledy = new StringBuilder();
                    foreach (KeyValuePair<DateTime, Dictionary<XpoTowary, PozycjaDoAnalizy>> item in lista)
                    {
                        Dictionary<XpoTowary, PozycjaDoAnalizy> tmpProdukty = new Dictionary<XpoTowary, Baza.PozycjaDoAnalizy>();

                        foreach (KeyValuePair<XpoTowary, PozycjaDoAnalizy> pozycja in item.Value)
                        {
                            // Passing the bucket entry as origin makes the new entry a copy of it
                            // with Ilosc reset to 0. The quantity added next then gives exactly
                            // the bucket's amount, not double.
                            DodajTowarDoListy(pozycja.Key, pozycja.Value.Ilosc, tmpProdukty, pozycja.Value.Wariant, pozycja.Value);
                        }
                        WyliczWynikDlaListy(tmpProdukty, item.Key, sbBledy);
                    }
                    if (sbBledy.Length > 0)
                    {
                        MyMsgBox.Uwaga("Wystąpił błędy/problemy podczas analizy!", sbBledy.ToString());
                    }
                }
                else
                {
                    // Without stock on a date, all buckets are merged into one dictionary. For
                    // example, good A with 5 on one date and 3 on another becomes one entry with
                    // 8. Its variant and other fields come from the copy of the first occurrence.
                    Dictionary<XpoTowary, PozycjaDoAnalizy> tmpProdukty = new Dictionary<XpoTowary, Baza.PozycjaDoAnalizy>();

                    foreach (KeyValuePair<DateTime, Dictionary<XpoTowary, PozycjaDoAnalizy>> item in lista)
                    {
                        foreach (KeyValuePair<XpoTowary, PozycjaDoAnalizy> pozycja in item.Value)
                        {
                            DodajTowarDoListy(pozycja.Key, pozycja.Value.Ilosc, tmpProdukty, pozycja.Value.Wariant, pozycja.Value);
                        }
                    }

                    DateTime dataPlanu = DateTime.Now;
                    // This branch runs only when the same checkbox was found unticked at the test
                    // above, so the plan date stays the current time.
                    if (checkEditLiczycStanyNaDate.Checked && dateEditDataPlanu.EditValue != null && dateEditDataPlanu.DateTime != DateTime.MinValue)
                    {
                        dataPlanu = dateEditDataPlanu.DateTime;
                    }
                    StringBuilder sbBledy = new StringBuilder();
                    WyliczWynikDlaListy(tmpProdukty, dataPlanu, sbBledy);
                    if (sbBledy.Length > 0)
                    {
                        MyMsgBox.Uwaga("Wystąpił błędy/problemy podczas analizy!", sbBledy.ToString());
                    }
                }
            }
            // Switches to the second tab page so the results are shown.
            tabbedControlGroupGridy.SelectedTabPageIndex = 1;
            MyMsgBox.Wait();
        }

        /// <summary>
        /// Merges a plan position into the per-good dictionary. The first position for a good
        /// creates the entry. Its variant is the position's variant, or, for a type "P" good with
        /// active variants, the first active variant. Only the part of the quantity not yet on
        /// production orders is added. For example, with 10 planned and 6 on orders it adds 4, and
        /// with 12 on orders it adds 0. TerminRealizacji is overwritten, so the last merged
        /// position sets it.
        /// </summary>
        private static void DodajTowarDoListy(XpoPlanyPoz poz, Dictionary<XpoTowary, PozycjaDoAnalizy> lista)
        {
            PozycjaDoAnalizy pozycja = null;
            XpoTowary towar = poz.Towar;

            if (!lista.ContainsKey(towar))
            {
                pozycja = new PozycjaDoAnalizy() { Towar = towar };
                if (poz.Wariant != null)
                {
                    pozycja.Wariant = poz.Wariant;
                }
                else
                {
                    if (towar.TypSkladnika == "P" && towar.AktywneWarianty.Count > 0)
                    {
                        pozycja.Wariant = towar.AktywneWarianty[0];
                    }
                }
                lista.Add(towar, pozycja);
            }
            else
            {
                pozycja = lista[towar];
            }
            // Order references are appended on every call, so a good planned in several positions
            // lists the orders of all of them.
            foreach (var item in poz.ZamowieniaDlaPozycji)
            {
                pozycja.Zamowienia.Add(new PozycjaDoAnalizyZamowienie() { IdPozycjiZamowienia = item.IdPozycjiZamowienia, IdZamowienia = item.IdZamowienia, Uwagi = item.Uwagi, NumerZamowienia = item.NumerZamowienia, NumerZamowieniaOryginalny = item.NumerZamowieniaOryginalny });
            }

            decimal iloscZaliczonaNaZlecenia = 0;
            decimal iloscNaZleceniach = 0;

            var listaRealizacji = poz.RealizacjePozycji;


            foreach (Alrizo.Baza.Tabele.PozycjaPlanuRealizacja item in listaRealizacji)
            {
                // Only realisations whose order has a main order count. The executed and ordered
                // quantities are read from that main order, not from the realising order itself.
                if (item.ZlecenieRealizujace.ZlecenieGlowne != null)
                {
                    iloscZaliczonaNaZlecenia += item.ZlecenieRealizujace.ZlecenieGlowne.IloscWykonana;
                    iloscNaZleceniach += item.ZlecenieRealizujace.ZlecenieGlowne.Ilosc;
                }
            }

            pozycja.IloscZrealizowana += iloscZaliczonaNaZlecenia;
            pozycja.IloscNaZleceniach += iloscNaZleceniach;
            pozycja.Ilosc += Math.Max(poz.Ilosc - iloscNaZleceniach, 0);
            if (pozycja.Ilosc < 0)
            {
                pozycja.Ilosc = 0;
            }
            pozycja.TerminRealizacji = poz.TerminRealizacjiPozycji;
        }

        /// <summary>
        /// Adds a quantity for a good and returns the entry. A new entry either copies
        /// pozycjaOrigin, with its quantity reset to 0, or is built from the good. In the second
        /// case a variant is set only for a type "P" good with active variants: the given one, or
        /// else DomyslnyWariant. When the good is already present, wariant and pozycjaOrigin are
        /// ignored and only the quantity grows. For example, adding 5 and then 3 yields Ilosc 8.
        /// </summary>
        private static PozycjaDoAnalizy DodajTowarDoListy(XpoTowary towar, decimal ilosc, Dictionary<XpoTowary, PozycjaDoAnalizy> lista, XpoWarianty wariant = null, PozycjaDoAnalizy pozycjaOrigin = null)
        {
            PozycjaDoAnalizy pozycja = null;

            if (!lista.ContainsKey(towar))
            {
                if (pozycjaOrigin != null)
                {
                    pozycja = new PozycjaDoAnalizy(pozycjaOrigin);
                    pozycja.Ilosc = 0;
                }
                else
                {
                    pozycja = new PozycjaDoAnalizy() { Towar = towar };
                    if (towar.TypSkladnika == "P" && towar.AktywneWarianty.Count > 0)
                    {
                        if (wariant == null)
                        {
                            pozycja.Wariant = towar.DomyslnyWariant;
                        }
                        else
                        {
                            pozycja.Wariant = wariant;
                        }
                    }
                }

                lista.Add(towar, pozycja);
            }
            else
            {
                pozycja = lista[towar];
            }
            pozycja.Ilosc += ilosc;
            return pozycja;
        }


        /// <summary>
        /// Merges a whole entry. A new good stores the passed object itself, so later merges change
        /// that same object. For an existing good only Ilosc, IloscZrealizowana and the order list
        /// are combined. IloscNaZleceniach, the variant and the date are kept from the entry
        /// already present.
        /// </summary>
        private static void DodajTowarDoListy(XpoTowary towar, PozycjaDoAnalizy pozycjaDoAnalizy, Dictionary<XpoTowary, PozycjaDoAnalizy> lista)
        {
            if (!lista.ContainsKey(towar))
            {
                lista.Add(towar, pozycjaDoAnalizy);
            }
            else
            {
                PozycjaDoAnalizy istniejacaPozycja = lista[towar];
                istniejacaPozycja.Ilosc = istniejacaPozycja.Ilosc + pozycjaDoAnalizy.Ilosc;
                istniejacaPozycja.IloscZrealizowana = istniejacaPozycja.IloscZrealizowana + pozycjaDoAnalizy.IloscZrealizowana;

                istniejacaPozycja.Zamowienia.AddRange(pozycjaDoAnalizy.Zamowienia);



            }

        }

        /// <summary>
        /// Returns the ids of the warehouses checked in checkedListBilansMag. Each id is read from
        /// the "Id" column of the item's DataRowView. Order is kept and repeats are skipped.
        /// </summary>
        private List<int> getBilansListaMag()
        {
            List<int> listaMag = new List<int>();
            foreach (object item in checkedListBilansMag.CheckedItems)
            {
                int idMag = (int)(item as DataRowView)["Id"];
                if (!listaMag.Contains(idMag))
                {
                    listaMag.Add(idMag);
                }
            }
            return listaMag;
        }

        #endregion

        #region Zdarzenia

        // prawy przycisk myszy
        private void gridProd_MouseDown(object sender, MouseEventArgs e)
        {
            GridHitInfo gInf = gridViewProd.CalcHitInfo(e.Location);
            if (e.Button == MouseButtons.Right)
            {
                // The context menu opens only over a row cell or over the empty area below the
                // rows.
                if (gInf.InRowCell || gInf.HitTest == GridHitTest.EmptyRow)
                {
                    activateMenu(e.Location);
                }
            }
        }

        // paste
        private void gridProd_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Pasting reacts to Ctrl+V only when Alt and Shift are not held.
            if (e.Control == true && e.Alt == false && e.Shift == false)
            {
                if (e.KeyCode == Keys.V)
                {
                    pasteTable();
                }
            }
        }




        /// <summary>
        /// Fills unbound grid cells row by row. Each block tests IsGetData and its own column. Most
        /// blocks also skip hidden columns, so those cost no session queries. Goods come from
        /// GetLoadedObjectByKey, and when that returns null the cell stays empty.
        /// </summary>
        private void gridViewProd_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.IsGetData && e.Column == _columnGrupa && e.Row != null)
            {
                DsSkladniki.SkladnikiRow row = (DsSkladniki.SkladnikiRow)(((DataRowView)e.Row).Row);
                Baza.Tabele.XpoTowView towar = _session.GetLoadedObjectByKey<XpoTowView>(row.TowarId);
                if (towar != null)
                {
                    e.Value = towar.Grupa;
                }
            }

            if (e.IsGetData && _kolumnyCech.Contains(e.Column) && (e.Row != null))
            {
                DsSkladniki.SkladnikiRow row = (DsSkladniki.SkladnikiRow)(((DataRowView)e.Row).Row);
                Baza.Tabele.XpoTowView towar = _session.GetLoadedObjectByKey<XpoTowView>(row.TowarId);
                if (towar != null)
                {
                    // A feature column is matched by its FieldName against the feature name. The
                    // first match gives the value, and no match gives null.
                    e.Value = towar.Cechy.Where(c => c.Nazwa == e.Column.FieldName).Select(c => c.Cecha).FirstOrDefault();
                }
            }

            if (e.IsGetData && e.Column == gridColumnIloscSprzedana && e.Row != null)
            {

                DataRowView rowView = e.Row as DataRowView;
                DsSkladniki.SkladnikiRow row = (DsSkladniki.SkladnikiRow)rowView.Row;

                // Sales for a good are summed over all of sprzedazDokumenty once and then served
                // from sprzedazDlaTowaru. For example, documents with 3 and 2 of the good give 5.
                if (!sprzedazDlaTowaru.ContainsKey(row.TowarId))
                {
                    decimal sprzedanaIlosc = 0;

                    foreach (Alrizo.Types.Modele.Dokumenty.Dokument dok in sprzedazDokumenty)
                    {
                        sprzedanaIlosc += dok.PozycjeDokumentow.Where(p => p.IdTowaru == row.TowarId).Sum(p => p.Ilosc);
                    }

                    sprzedazDlaTowaru[row.TowarId] = sprzedanaIlosc;
                }
                e.Value = sprzedazDlaTowaru[row.TowarId];
            }

            if (e.IsGetData && e.Column == colStanProduktu && e.Row != null)
            {
                DsSkladniki.SkladnikiRow row = (DsSkladniki.SkladnikiRow)(((DataRowView)e.Row).Row);
                // The lookup after this call expects WyliczStanyDlaSkladnika to have added an
                // entry for the good. The cell shows the sum of Stan over that entry's records.
                if (!stanDlaTowaru.ContainsKey(row.TowarId))
                {
                    WyliczStanyDlaSkladnika(row);
                }
                e.Value = stanDlaTowaru[row.TowarId].ToList().Sum(s => s.Stan);
            }


            if (e.IsGetData && e.Column == gridColumnTypKaroteki && e.Column.Visible && e.Row != null)
            {
                DsSkladniki.SkladnikiRow row = (Alrizo.Baza.Ds.DsSkladniki.SkladnikiRow)(((System.Data.DataRowView)e.Row).Row);
                Baza.Tabele.XpoTowView towar = _session.GetLoadedObjectByKey<XpoTowView>(row.TowarId);
                if (towar != null)
                {
                    e.Value = towar.TypSkladnika;
                }
            }

            if (e.IsGetData && e.Column == gridColumnCzyPosiadaStrukture && e.Column.Visible && e.Row != null)
            {
                DsSkladniki.SkladnikiRow row = (Alrizo.Baza.Ds.DsSkladniki.SkladnikiRow)(((System.Data.DataRowView)e.Row).Row);
                Baza.Tabele.XpoTowView towar = _session.GetLoadedObjectByKey<XpoTowView>(row.TowarId);
                if (towar != null)
                {
                    e.Value = towar.CzyPosiadaStrukture;
                }
            }


            // This column and the two below are matched by FieldName, not by a column field. The
            // quantity on orders is queried once per good and then kept in _ilosciNaZleceniach.
            if (e.IsGetData && e.Column.FieldName == "IloscNaWszystkichZleceniach" && e.Column.Visible && e.Row != null)
            {
                DsSkladniki.SkladnikiRow row = (Alrizo.Baza.Ds.DsSkladniki.SkladnikiRow)(((System.Data.DataRowView)e.Row).Row);

                if (!_ilosciNaZleceniach.ContainsKey(row.TowarId))
                {
                    _ilosciNaZleceniach.Add(row.TowarId, PobierzIloscNaZleceniachDalTowaru(row.TowarId));
                }
                e.Value = _ilosciNaZleceniach[row.TowarId];
            }

            // The needed time in minutes is recomputed on every request for the cell.
            if (e.IsGetData && e.Column.FieldName == "gridColumnCzasPotrzebny" && e.Column.Visible && e.Row != null)
            {
                DsSkladniki.SkladnikiRow row = (Alrizo.Baza.Ds.DsSkladniki.SkladnikiRow)(((System.Data.DataRowView)e.Row).Row);
                e.Value = PobierzCzasPotrzebny(row.TowarId, row.Ilosc);
            }

            if (e.IsGetData && e.Column.FieldName == "gridColumnIloscGrup" && e.Column.Visible && e.Row != null)
            {
                DsSkladniki.SkladnikiRow row = (Alrizo.Baza.Ds.DsSkladniki.SkladnikiRow)(((System.Data.DataRowView)e.Row).Row);
                // The needed minutes are divided by 480. For example, 960 minutes shows 2.
                e.Value = PobierzCzasPotrzebny(row.TowarId, row.Ilosc) / 480;
            }


            if (e.IsGetData && e.Column == gridColumnIloscNaZKSkladnik && e.Column.Visible && e.Row != null)
            {
                DataRowView row = e.Row as DataRowView;
                // The variant id is read from the row. If it is not numeric, the variant is
                // missing or there is no cache, the cell stays empty.
                int wariantId;

                XpoWarianty wariant = int.TryParse(row["idWariant"].ToString(), out wariantId) ? _session.Query<Baza.Tabele.XpoWarianty>().FirstOrDefault(t => t.Oid == wariantId) : null;

                if (wariant != null && cacheZapotrzebowania != null)
                {
                    // cacheZapotrzebowania is keyed by variant Oid. A variant missing from it
                    // shows 0, while a null cache leaves the cell empty.
                    if (cacheZapotrzebowania.ContainsKey(wariant.Oid))
                    {
                        e.Value = cacheZapotrzebowania[wariant.Oid];
                    }
                    else
                    {
                        e.Value = 0M;
                    }
                }
            }


            if (e.IsGetData && e.Column == gridColumnZuzycie && e.Column.Visible && e.Row != null)
            {
                DsSkladniki.SkladnikiRow row = (Alrizo.Baza.Ds.DsSkladniki.SkladnikiRow)(((System.Data.DataRowView)e.Row).Row);
                int id = row.TowarId;

                // Consumption is the sum of the good's movements where CzyPrzychod is false, taken
                // from analizaRuchuTowarow.
                var rTs = analizaRuchuTowarow.Where(rT => rT.IdTowaru == id && !rT.CzyPrzychod);

                e.Value = rTs.Sum(rT => rT.Ilosc);


            }
            if (e.IsGetData && e.Column == gridColumnZuzycieProcent && e.Column.Visible && e.Row != null)
            {
                DsSkladniki.SkladnikiRow row = (Alrizo.Baza.Ds.DsSkladniki.SkladnikiRow)(((System.Data.DataRowView)e.Row).Row);
                int id = row.TowarId;

                var rTs = analizaRuchuTowarow.Where(rT => rT.IdTowaru == id && !rT.CzyPrzychod);


                // The percentage column scales consumption by the spin editor's value and rounds
                // to 2 places. For example, 250 at 20 gives 50.00.
                e.Value = Math.Round(rTs.Sum(rT => rT.Ilosc) * ((decimal)spinEditZuzycieProcentZuzycia.Value / 100), 2);

            }
            if (e.IsGetData && e.Column == gridColumnZuzycieSrednie && e.Column.Visible && e.Row != null)
            {
                DsSkladniki.SkladnikiRow row = (Alrizo.Baza.Ds.DsSkladniki.SkladnikiRow)(((System.Data.DataRowView)e.Row).Row);
                int id = row.TowarId;

                var rTs = analizaRuchuTowarow.Where(rT => rT.IdTowaru == id && !rT.CzyPrzychod);
                // The average is taken per outgoing movement. For example, movements of 4, 6 and 5
                // give 5.00. With no movements the cell shows 0.
                if (rTs.Count() > 0)
                {
                    e.Value = Math.Round(rTs.Sum(rT => rT.Ilosc) / rTs.Count(), 2);
                }
                else
                {
                    e.Value = 0.0M;
                }


            }
            if (e.IsGetData && e.Column == gridColumnZuzycieMediana && e.Column.Visible && e.Row != null)
            {
                DsSkladniki.SkladnikiRow row = (Alrizo.Baza.Ds.DsSkladniki.SkladnikiRow)(((System.Data.DataRowView)e.Row).Row);
                int id = row.TowarId;

                double[] rTs = analizaRuchuTowarow.Where(rT => rT.IdTowaru == id && !rT.CzyPrzychod).Select(rT => (double)rT.Ilosc).ToArray();

                // The median is computed with MathNet on the outgoing quantities as doubles. For
                // example, 4, 6 and 5 give 5, and 4 and 6 give 5. With no movements the cell stays
                // empty.
                if (rTs.Count() > 0)
                {
                    e.Value = Statistics.Median(rTs);
                }


            }

            // This column has no visibility or row check. It reads TowarId through the list-source
            // row index and queries the good on each request. A missing good gives an empty
            // string.
            if (e.IsGetData && e.Column.FieldName == "DodatkowyOpis")
            {
                int towarId = Convert.ToInt32(gridViewProd.GetListSourceRowCellValue(e.ListSourceRowIndex, "TowarId"));
                XpoTowary towar = _session.Query<Alrizo.Baza.Tabele.XpoTowary>().FirstOrDefault(t => t.TowId == towarId);
                string dodatkowyOpis = towar != null ? towar.DodatkowaNotatka : string.Empty;
                e.Value = dodatkowyOpis;
            }



        }

        /// <summary>
        /// Returns the production time, in minutes, for a quantity of a good. It uses the good's
        /// DomyslnyWariant and WariantySerwis.WyliczCzasProdukcji. It returns 0 when the good or
        /// its default variant is missing.
        /// </summary>
        private decimal PobierzCzasPotrzebny(int towarId, decimal ilosc)
        {
            // This dictionary is created anew on each call. Every call therefore queries the
            // session and computes the time again.
            Dictionary<Tuple<int, decimal>, decimal> czasPotrzebnyDlaTowaru = new Dictionary<Tuple<int, decimal>, decimal>();
            decimal czasPotrzebny = 0;
            if (czasPotrzebnyDlaTowaru.ContainsKey(new Tuple<int, decimal>(towarId, ilosc)))
            {
                czasPotrzebny = czasPotrzebnyDlaTowaru[new Tuple<int, decimal>(towarId, ilosc)];
            }
            else
            {
                XpoTowary towar = (from x in _session.Query<XpoTowary>() where x.TowId == towarId select x).FirstOrDefault();
                if (towar != null)
                {
                    XpoWarianty wariant = towar.DomyslnyWariant;
                    if (wariant != null)
                    {
                        czasPotrzebny = (decimal)WariantySerwis.WyliczCzasProdukcji(wariant, ilosc).TotalMinutes;
                        czasPotrzebnyDlaTowaru.Add(new Tuple<int, decimal>(towarId, ilosc), czasPotrzebny);
                    }
                }
            }
            return czasPotrzebny;
        }


        private decimal PobierzIloscNaZleceniachDalTowaru(int rowTowarId)
        {
            // Sums Ilosc over the good's main production orders whose StanZlecenia is not "Z".
            return _session.Query<XpoZleceniaProdukcyjne>().Where(x => x.StanZlecenia != "Z" && x.Towar.TowId == rowTowarId && x.ZlecenieGlowne).Sum(x => x.Ilosc);

        }

        private void gridViewProd_MasterRowEmpty(object sender, MasterRowEmptyEventArgs e)
        {
            // Every master row is reported as having detail, so all rows show the expand button.
            e.IsEmpty = false;
        }

        #endregion
    }
}
