/*
 * Builds the production-order card for one order and shows it, using the report layout picked by
 * the global print-template setting. Karta_Zlecenia loads the order's production positions. For
 * each layout it copies the order header, the operations and the components into a new
 * DsRapZlecenia dataset bound to an XtraReport, or hands the positions to another report object.
 * Four of the layouts merge components that share a product code and renumber the rows at the end.
 * A print date is stamped and saved on every loaded position only if building finishes without an
 * exception. After that the preview opens as a modal dialog, and the report is disposed once the
 * preview closes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraReports.UI;
using Alrizo.Baza;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.Types;
using static Alrizo.Baza.Serwisy.ZleceniaSerwis;
using Alrizo.UI.Reports;
using Alrizo.UI.Modele.RaportyZlecen;

namespace Alrizo
{
    public partial class RapDruk
    {
        /// <summary>
        /// argZlecenie must be a persistent order with a live Session, because the position query
        /// and the later Save calls both use it. The layout comes from KonfigAplikacjiGlobalny. A
        /// template value that matches no case builds no report and shows nothing, but the loaded
        /// positions still get their print date stamped in the finally block.
        /// </summary>
        public void Karta_Zlecenia(XpoZlecenia argZlecenie)
        {
            // Standard numeric format whose decimal count comes from LocalParam.WdrIlMiejsc. For
            // example, WdrIlMiejsc = 3 gives "n3", so 1234.5 is printed with three decimals and
            // group separators from the current culture. Every component quantity string below is
            // then left-padded to 12 characters so the values line up in the report.
            string sformat = "n" + LocalParam.WdrIlMiejsc.ToString();
            // Read once per call, so a change to the global setting only affects the next card
            // printed.
            int wzorzecWydruku = KonfigAplikacjiGlobalny.PobierzKonfig().WzorzecWydrukuKartyZlecenia;
            // Loads the positions that belong to this order and have a non-null Towar, sorted by
            // order number and then by position Numer. Every layout walks this single collection,
            // and the finally block stamps print dates on the same objects.
            var lista = new XPCollection<XpoZleceniaProdukcyjne>(argZlecenie.Session, (DevExpress.Data.Filtering.CriteriaOperator)(new DevExpress.Data.Filtering.GroupOperator(
                new DevExpress.Data.Filtering.BinaryOperator("Zlecenie", argZlecenie, DevExpress.Data.Filtering.BinaryOperatorType.Equal),
                new DevExpress.Data.Filtering.NotOperator(new DevExpress.Data.Filtering.NullOperator("Towar")))),
                new DevExpress.Xpo.SortProperty("Zlecenie.Numer", DevExpress.Xpo.DB.SortingDirection.Ascending),
                new DevExpress.Xpo.SortProperty("Numer", DevExpress.Xpo.DB.SortingDirection.Ascending));
            
            // Stays null for template 24, which shows its own dialog, and for any value not
            // handled by the switch. In both cases the preview step at the end is skipped.
            DevExpress.XtraReports.UI.XtraReport _report = null;
            // Set to false only in the catch block. The finally block uses it so that a failed
            // build never records a print date.
            bool success = true;
            try
            {
                switch (wzorzecWydruku)
                {
                    // Template 15 keeps components unmerged: a product code that appears in
                    // several positions gives several rows, numbered 1, 2, 3… in the order they
                    // are met. Operation Lp values grow in steps of 10 across all positions and
                    // are never renumbered, so their order in the table is position order and then
                    // Kolejnosc within each position.
                    case 15:
                        {
                            // Shown before the slow data loading. It is paired with the
                            // parameterless MyMsgBox.Wait() call that runs after the finally
                            // block.
                            MyMsgBox.Wait("Proszczę czekać... Przygotowuję dane");
                            var xtraRe15 = new XtraRe15();
                            xtraRe15.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            // The report is bound to the new dataset with Zlecenia as its data
                            // member, so it iterates the single header row added below. The same
                            // pattern is repeated in templates 18, 22, 23 and 26.
                            xtraRe15.DataSource = xtraRe15.dsRapZlec;
                            xtraRe15.DataMember = "Zlecenia";
                            // Called on the report before any rows are filled in, with the order
                            // passed along so the configuration can depend on it.
                            Alrizo.UI.Utils.Reports.ReportsConfiguration.ZaladujKonfiguracjeWydruku(argZlecenie, xtraRe15);
                            xtraRe15.dsRapZlec.Zlecenia.Clear();
                            // The header row is built and added to the table before the position
                            // loop. Later edits such as zlec.Opis still take effect, because they
                            // change this same row object.
                            DsRapZlecenia.ZleceniaRow zlec = xtraRe15.dsRapZlec.Zlecenia.NewZleceniaRow();
                            zlec.Id = argZlecenie.Oid;
                            zlec.Nazwa = argZlecenie.Numer;
                            // The code is right-aligned in 20 characters before the trimmed name.
                            // For example, code "X1" becomes 18 spaces, "X1", a space and the
                            // name, so codes line up in a fixed-width column. Wyrob gets the same
                            // text.
                            zlec.Produkt = argZlecenie.ProduktGlowny.Kod.PadLeft(20) + " " + argZlecenie.ProduktGlowny.Nazwa.Trim();
                            zlec.Wyrob = argZlecenie.ProduktGlowny.Kod.PadLeft(20) + " " + argZlecenie.ProduktGlowny.Nazwa.Trim();
                            zlec.Ilosc = argZlecenie.Ilosc;
                            zlec.Data = argZlecenie.DataPrzyjecia.ToShortDateString();
                            zlec.DataZak = argZlecenie.DataWysylki.ToShortDateString();
                            zlec.Status = argZlecenie.Status;
                            xtraRe15.dsRapZlec.Zlecenia.AddZleceniaRow(zlec);
                            {
                                // lp numbers operation rows and nr1 numbers component rows. Both
                                // counters are shared across all positions of the order rather
                                // than restarting for each position.
                                int lp = 0;
                                int nr1 = 1;

                                foreach (XpoZleceniaProdukcyjne pozycja in lista)
                                {
                                    // Positions are already filtered on a non-null Towar.
                                    // Operations are still only listed for positions whose Produkt
                                    // is also set.
                                    if (pozycja.Produkt != null)
                                    {
                                        // Adds a Kolejnosc sort to this position's operation
                                        // collection, so the rows below are emitted in that order.
                                        // Template 23 clears the sort again after use; this
                                        // template leaves it in place.
                                        pozycja.Operacje.Sorting.Add(new DevExpress.Xpo.SortProperty("Kolejnosc", DevExpress.Xpo.DB.SortingDirection.Ascending));
                                        foreach (XpoZleceniaOperacje operacja in pozycja.Operacje)
                                        {
                                            // Steps of 10 give 10, 20, 30… across every position
                                            // of the order, and this template keeps those values
                                            // as printed.
                                            lp += 10;
                                            DsRapZlecenia.OperacjeRow O = xtraRe15.dsRapZlec.Operacje.NewOperacjeRow();
                                            O.Lp = lp;
                                            O.Id = argZlecenie.Oid;
                                            O.Nr = operacja.NrOperacji;
                                            O.Symbol = operacja.Operacja.Symbol;
                                            O.Nazwa = operacja.Operacja.Nazwa;
                                            O.Tpz = operacja.Tpz;
                                            O.Tj = operacja.Tj;
                                            O.Opis = operacja.Opis;
                                            O.Uwagi = operacja.Uwagi;
                                            O.Kolejnosc = operacja.Kolejnosc;
                                            O.KodKresk = operacja.KodKresk;
                                            O.Norma = operacja.NormaNaGodzine;
                                            xtraRe15.dsRapZlec.Operacje.AddOperacjeRow(O);
                                        }
                                    }
                                    // A position with its own component set lists those
                                    // components. Each such position also overwrites the header's
                                    // Opis, so the last position with a Skladnik decides the
                                    // printed description.
                                    if (pozycja.Skladnik != null)
                                    {
                                        zlec.Opis = pozycja.Skladnik.Opis;
                                        foreach (XpoZleceniaSkladniki sklad in pozycja.Skladnik.Skladniki)
                                        {
                                            // Lines with a zero or negative Ilosc are skipped.
                                            // This guard also keeps the IloscNetto division below
                                            // from dividing by zero.
                                            if (sklad.Ilosc > 0)
                                            {
                                                DsRapZlecenia.SkladnikiRow r = xtraRe15.dsRapZlec.Skladniki.NewSkladnikiRow();
                                                r.Id = argZlecenie.Oid;
                                                r.Lp = nr1;
                                                r.Nazwa = sklad.Towar.Kod.PadLeft(20) + " " + sklad.Towar.Nazwa.Trim();
                                                r.Uwagi = sklad.Uwagi;
                                                // IlPotrzeb is printed as it stands. IloscNetto is
                                                // scaled by the ratio IloscNetto/Ilosc and rounded
                                                // to 6 decimals, then formatted. For example,
                                                // IlPotrzeb 10, IloscNetto 0.8 and Ilosc 1 give 8,
                                                // which prints as "8.000" right-aligned to 12
                                                // characters with sformat "n3".
                                                r.Ilosc = sklad.IlPotrzeb.ToString(sformat).PadLeft(12);
                                                r.IloscNetto = Decimal.Round((sklad.IlPotrzeb * sklad.IloscNetto / sklad.Ilosc), 6).ToString(sformat).PadLeft(12);
                                                r.Jm = sklad.Jednostka;
                                                xtraRe15.dsRapZlec.Skladniki.AddSkladnikiRow(r);
                                                nr1++;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without an own component set, GetSklad is called on the
                                        // whole order and its SkladnikiZlecenia list is read.
                                        // Every position that takes this branch therefore lists
                                        // the order-level components again.
                                        pozycja.Zlecenie.GetSklad();
                                        foreach (SkladnikZlecenia item in (System.Collections.ArrayList)pozycja.Zlecenie.GetList(pozycja.Zlecenie.SkladnikiZlecenia))
                                        {
                                            if (item.Ilosc > 0)
                                            {
                                                DsRapZlecenia.SkladnikiRow r = xtraRe15.dsRapZlec.Skladniki.NewSkladnikiRow();
                                                r.Id = argZlecenie.Oid;
                                                r.Lp = nr1;
                                                // Unlike the branch above, the name comes straight
                                                // from the list item without the 20-character code
                                                // prefix.
                                                r.Nazwa = item.Nazwa;
                                                r.Uwagi = item.Uwagi;
                                                r.Ilosc = item.IlPotrzeb.ToString(sformat).PadLeft(12);
                                                r.IloscNetto = Decimal.Round(item.IlPotrzeb * item.IloscNetto / item.Ilosc, 6).ToString(sformat).PadLeft(12);
                                                r.Jm = item.Jednostka;
                                                xtraRe15.dsRapZlec.Skladniki.AddSkladnikiRow(r);
                                                nr1++;
                                            }
                                        }
                                    }

                                }
                            }
                            // The barcode gets the order number with every "/" removed, for
                            // example "A/15/3" becomes "A153". The label next to it shows the
                            // number unchanged.
                            xtraRe15.xrBarCode.Text = argZlecenie.Numer.Replace("/", "");
                            xtraRe15.xrLaNrZlecenia.Text = argZlecenie.Numer;
                            _report = xtraRe15;
                            break;
                        }
                    // Template 18 first asks which operation texts to show. It merges components
                    // by product code, and it sorts and renumbers operations only after every
                    // position has been read.
                    case 18:
                        {
                            var konfigDialog = new Alrizo.UI.Reports.KonfiguracjaWydrukuKartyZlecenia();
                            // The dialog result is not checked. Its PokazNazwe, PokazOpis and
                            // PokazUwagi flags are read whatever way the dialog was closed.
                            konfigDialog.ShowDialog();
                            var xtraRe18 = new XtraRe18();
                            xtraRe18.DsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            xtraRe18.DataSource = xtraRe18.DsRapZlec;
                            xtraRe18.DataMember = "Zlecenia";
                            Alrizo.UI.Utils.Reports.ReportsConfiguration.ZaladujKonfiguracjeWydruku(argZlecenie, xtraRe18);
                            xtraRe18.DsRapZlec.Zlecenia.Clear();
                            DsRapZlecenia.ZleceniaRow zlec = xtraRe18.DsRapZlec.Zlecenia.NewZleceniaRow();
                            // The drawing number, product name and product code are only filled
                            // when the order has a main product. Otherwise those fields keep their
                            // defaults.
                            if (argZlecenie.ProduktGlowny != null) zlec.Rysunek = argZlecenie.ProduktGlowny.NrRysunku;
                            zlec.Id = argZlecenie.Oid;
                            zlec.Nazwa = argZlecenie.Numer;
                            if (argZlecenie.ProduktGlowny != null)
                            {
                                zlec.Produkt = argZlecenie.ProduktGlowny.Nazwa.Trim();
                                zlec.Wyrob = argZlecenie.ProduktGlowny.Kod.Trim();
                            }
                            zlec.Ilosc = argZlecenie.Ilosc;
                            zlec.Data = argZlecenie.DataPrzyjecia.ToShortDateString();
                            zlec.DataZak = argZlecenie.DataWysylki.ToShortDateString();
                            zlec.Status = argZlecenie.Status;
                            // Starts as the order's Uwagi, but any position with its own component
                            // set overwrites it further down.
                            zlec.Opis = argZlecenie.Uwagi;

                            xtraRe18.DsRapZlec.Zlecenia.AddZleceniaRow(zlec);
                            int lp = 0;
                            int nr1 = 1;

                            // The dictionary finds an existing row by product code for merging,
                            // and the sorted list holds the same rows ordered by code for the
                            // final output. Rows stay detached from the Skladniki table until the
                            // loop ends, so merges edit them in place.
                            var SkladnikiList = new Dictionary<string, DsRapZlecenia.SkladnikiRow>();
                            var ListaSkładników = new SortedList<string, DsRapZlecenia.SkladnikiRow>();
                            var ListaOperacji = new List<DsRapZlecenia.OperacjeRow>();

                            // A source of leading zeros used to pad operation numbers to six
                            // digits.
                            string N = "000000";

                            foreach (XpoZleceniaProdukcyjne pozycja in lista)
                            {
                                if (pozycja.Produkt != null)
                                {
                                    foreach (XpoZleceniaOperacje operacja in pozycja.Operacje)
                                    {
                                        lp += 10;
                                        DsRapZlecenia.OperacjeRow O = xtraRe18.DsRapZlec.Operacje.NewOperacjeRow();
                                        O.Lp = lp;
                                        O.Id = argZlecenie.Oid;
                                        O.Nr = operacja.NrOperacji;
                                        O.Norma = operacja.NormaNaGodzine;
                                        // Pads the number to six digits, then prefixes it with the
                                        // position number written as at least two digits. For
                                        // example, NrOperacji "25" with position 3 becomes
                                        // "000025" and then "03000025"; with position 12 it
                                        // becomes "12000025". Numbers that already have six or
                                        // more characters are not padded.
                                        if (O.Nr.Length < 6)
                                        {
                                            O.Nr = N.Substring(0, 6 - O.Nr.Length) + O.Nr;
                                        }
                                        O.Nr = (pozycja.Numer >= 10 ? pozycja.Numer.ToString() : "0" + pozycja.Numer.ToString()) + O.Nr;
                                        O.Symbol = operacja.Operacja.Symbol.Trim();
                                        // Each selected part gets a trailing "/", and the final
                                        // Substring removes the last one.
                                        O.Nazwa = string.Empty;
                                        if (konfigDialog.PokazNazwe)
                                        {
                                            O.Nazwa = operacja.Operacja.Nazwa.Trim() + "/";
                                        }
                                        if (konfigDialog.PokazOpis)
                                        {
                                            O.Nazwa = O.Nazwa + operacja.Opis.Trim() + "/";
                                        }
                                        if (konfigDialog.PokazUwagi)
                                        {
                                            O.Nazwa = O.Nazwa + operacja.Uwagi.Trim() + "/";
                                        }
                                        // With PokazNazwe and PokazUwagi on, name "Cut" and remark
                                        // "check" become "Cut/check/" and then "Cut/check". With
                                        // no flags set the text stays empty and the length check
                                        // avoids Substring(0, -1).
                                        if (O.Nazwa.Length > 0)
                                        {
                                            O.Nazwa = O.Nazwa.Substring(0, O.Nazwa.Length - 1);
                                        }
                                        O.Tpz = operacja.Tpz;
                                        O.Tj = operacja.Tj;
                                        O.Opis = operacja.Opis;
                                        O.Uwagi = operacja.Uwagi;
                                        O.Kolejnosc = operacja.Kolejnosc;
                                        O.KodKresk = operacja.KodKresk;
                                        // Collected rather than added to the table, so the order
                                        // across positions can be set by the sort after the loop.
                                        ListaOperacji.Add(O);
                                    }
                                }
                                // Same source choice as template 15: a position's own component
                                // set, or otherwise the order-level list.
                                if (pozycja.Skladnik != null)
                                {
                                    zlec.Opis = pozycja.Skladnik.Opis;
                                    foreach (XpoZleceniaSkladniki sklad in pozycja.Skladnik.Skladniki)
                                    {
                                        if (sklad.Ilosc > 0)
                                        {
                                            DsRapZlecenia.SkladnikiRow r = null;
                                            // A code already seen is merged into the first row for
                                            // that code. Its displayed strings are parsed back
                                            // into decimals and the new amounts are added. Because
                                            // the values are re-read from formatted text, running
                                            // totals carry the display precision: with "n2", 0.333
                                            // shows as 0.33, and adding another 0.333 gives 0.663,
                                            // which shows as 0.66.
                                            if (SkladnikiList.ContainsKey(sklad.Towar.Kod))
                                            {
                                                r = SkladnikiList[sklad.Towar.Kod];
                                                decimal ilosc = string.IsNullOrEmpty(r.Ilosc.Trim()) ? 0 : Convert.ToDecimal(r.Ilosc.Trim());
                                                decimal iloscnetto = string.IsNullOrEmpty(r.IloscNetto.Trim()) ? 0 : Convert.ToDecimal(r.IloscNetto.Trim());
                                                r.Ilosc = (ilosc + sklad.IlPotrzeb).ToString(sformat).PadLeft(12);
                                                r.IloscNetto = (iloscnetto + Decimal.Round(sklad.IlPotrzeb * sklad.IloscNetto / sklad.Ilosc, 6)).ToString(sformat).PadLeft(12);
                                            }
                                            else
                                            {
                                                r = xtraRe18.DsRapZlec.Skladniki.NewSkladnikiRow();
                                                r.Id = argZlecenie.Oid;
                                                // A temporary number. Every component row is
                                                // renumbered after the loop in code order.
                                                r.Lp = nr1++;
                                                r.Nazwa = sklad.Towar.Nazwa.Trim();
                                                r.Symbol = sklad.Towar.Kod;
                                                // Components whose TypSkladnika is "P" get " (***)"
                                                // in front of their remarks. Otherwise Uwagi starts
                                                // empty and only the line's own remarks are
                                                // appended.
                                                if (sklad.Towar.TypSkladnika == "P") r.Uwagi = " (***)";
                                                r.Uwagi += sklad.Uwagi;
                                                r.Ilosc = sklad.IlPotrzeb.ToString(sformat).PadLeft(12);
                                                r.IloscNetto = Decimal.Round((sklad.IlPotrzeb * sklad.IloscNetto / sklad.Ilosc), 6).ToString(sformat).PadLeft(12);
                                                r.Jm = sklad.Towar.Jednostka;
                                                // Both collections receive the same row under the
                                                // same key. Since the dictionary is always checked
                                                // first, SortedList.Add never meets a duplicate key.
                                                ListaSkładników.Add(sklad.Towar.Kod, r);
                                                SkladnikiList.Add(sklad.Towar.Kod, r);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Uses the order-level component list with the same
                                    // merge-by-code logic. It checks item.Kod, Typ and the item's
                                    // own Jednostka in place of the Towar fields.
                                    pozycja.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia item in (System.Collections.ArrayList)pozycja.Zlecenie.GetList(pozycja.Zlecenie.SkladnikiZlecenia))
                                    {
                                        if (item.Ilosc > 0)
                                        {
                                            DsRapZlecenia.SkladnikiRow r = null;
                                            if (SkladnikiList.ContainsKey(item.Kod))
                                            {
                                                r = SkladnikiList[item.Kod];
                                                decimal ilosc = string.IsNullOrEmpty(r.Ilosc.Trim()) ? 0 : Convert.ToDecimal(r.Ilosc.Trim());
                                                decimal iloscnetto = string.IsNullOrEmpty(r.IloscNetto.Trim()) ? 0 : Convert.ToDecimal(r.IloscNetto.Trim());
                                                r.Ilosc = (ilosc + item.IlPotrzeb).ToString(sformat).PadLeft(12);
                                                r.IloscNetto = (iloscnetto + Decimal.Round(item.IlPotrzeb * item.IloscNetto / item.Ilosc, 6)).ToString(sformat).PadLeft(12);
                                            }
                                            else
                                            {
                                                r = xtraRe18.DsRapZlec.Skladniki.NewSkladnikiRow();
                                                r.Id = argZlecenie.Oid;
                                                r.Lp = nr1++;
                                                r.Nazwa = item.Nazwa.Trim();
                                                r.Symbol = item.Kod;
                                                if (item.Typ == "P") r.Uwagi = " (***)";
                                                r.Uwagi += item.Uwagi;
                                                r.Ilosc = item.IlPotrzeb.ToString(sformat).PadLeft(12);
                                                r.IloscNetto = Decimal.Round(item.IlPotrzeb * item.IloscNetto / item.Ilosc, 6).ToString(sformat).PadLeft(12);
                                                r.Jm = item.Jednostka;
                                                ListaSkładników.Add(item.Kod, r);
                                                SkladnikiList.Add(item.Kod, r);
                                            }
                                        }
                                    }
                                }

                            }
                            // Both counters are reset so the final numbering starts again at 1,
                            // independent of the provisional values given during collection.
                            lp = 0; nr1 = 1;

                            // Rows are appended in SortedList key order, so the printed list is
                            // sorted by product code and Lp runs 1, 2, 3… in that order.
                            foreach (DsRapZlecenia.SkladnikiRow r in ListaSkładników.Values)
                            {
                                r.Lp = nr1++;
                                xtraRe18.DsRapZlec.Skladniki.AddSkladnikiRow(r);
                            }
                            // Operations from all positions are ordered with CompareOperacjeRow
                            // and then renumbered 1, 2, 3…, which replaces the step-of-10 values
                            // given during collection.
                            ListaOperacji.Sort(CompareOperacjeRow);
                            foreach (DsRapZlecenia.OperacjeRow O in ListaOperacji)
                            {
                                ++lp;
                                O.Lp = lp;
                                xtraRe18.DsRapZlec.Operacje.AddOperacjeRow(O);
                            }
                            xtraRe18.xrBarCode.Text = argZlecenie.Numer.Replace("/", "");
                            xtraRe18.xrLaNrZlecenia.Text = argZlecenie.Numer;
                            // The lead person comes from the parent order's employee. If there is
                            // no parent order or no employee, the fixed text BRAK is printed
                            // instead.
                            string nazwaOsoby = "BRAK";
                            if (argZlecenie.ZlecenieGlowne != null && argZlecenie.ZlecenieGlowne.KodPracownika != null)
                            {
                                nazwaOsoby = argZlecenie.ZlecenieGlowne.KodPracownika.ImieNazwisko;
                            }
                            xtraRe18.xrLabelNazwaOsobyProwadzacej.Text = nazwaOsoby;
                            // Called after all tables are filled and the labels are set, and it
                            // receives the same dialog whose choices shaped the operation names.
                            xtraRe18.InicjalizujPoZaladowaniuDanych(konfigDialog);
                            _report = xtraRe18;
                            break;
                        }
                    // Template 22 follows template 18 and adds an optional extra order number,
                    // variant name, order reference, per-operation total time and current stock
                    // for each component.
                    case 22:
                        {
                            var konfigDialog = new Alrizo.UI.Reports.KonfiguracjaWydrukuKartyZlecenia();
                            konfigDialog.ShowDialog();
                            var xtraRe22 = new XtraRe22();
                            xtraRe22.DsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            xtraRe22.DataSource = xtraRe22.DsRapZlec;
                            xtraRe22.DataMember = "Zlecenia";
                            Alrizo.UI.Utils.Reports.ReportsConfiguration.ZaladujKonfiguracjeWydruku(argZlecenie, xtraRe22);
                            xtraRe22.DsRapZlec.Zlecenia.Clear();
                            DsRapZlecenia.ZleceniaRow zlec = xtraRe22.DsRapZlec.Zlecenia.NewZleceniaRow();
                            if (argZlecenie.ProduktGlowny != null) zlec.Rysunek = argZlecenie.ProduktGlowny.NrRysunku;
                            zlec.Id = argZlecenie.Oid;
                            zlec.Nazwa = argZlecenie.Numer;
                            // When the order has an extra number, it replaces the printed name and
                            // also fills Numer. Otherwise Numer is left unset.
                            if (!string.IsNullOrEmpty(argZlecenie.DodatkowyNumer))
                            {
                                zlec.Nazwa = argZlecenie.DodatkowyNumer;
                                zlec.Numer = argZlecenie.DodatkowyNumer;
                            }
                            if (argZlecenie.ProduktGlowny != null)
                            {
                                zlec.Produkt = argZlecenie.ProduktGlowny.Nazwa.Trim();
                                zlec.Wyrob = argZlecenie.ProduktGlowny.Kod.Trim();
                            }
                            zlec.Ilosc = argZlecenie.Ilosc;
                            zlec.Data = argZlecenie.DataPrzyjecia.ToShortDateString();
                            zlec.DataZak = argZlecenie.DataWysylki.ToShortDateString();
                            zlec.Status = argZlecenie.Status;
                            zlec.Opis = argZlecenie.Opis;
                            zlec.NazwaWariantu = argZlecenie.NazwaWariantu;
                            // Uwagi is only written when Uwagi1 has text, so an empty value leaves
                            // the column at its default.
                            if (!string.IsNullOrEmpty(argZlecenie.Uwagi1))
                            {
                                zlec.Uwagi = argZlecenie.Uwagi1;
                            }
                            // A null order reference is stored as an empty string, so the column
                            // never holds null.
                            zlec.NumerZamowienia = string.IsNullOrEmpty(argZlecenie.NumerZamowienia) ? string.Empty : argZlecenie.NumerZamowienia;
                            xtraRe22.DsRapZlec.Zlecenia.AddZleceniaRow(zlec);

                            int lp = 0;
                            int nr1 = 1;
                            var SkladnikiList = new Dictionary<string, DsRapZlecenia.SkladnikiRow>();
                            var ListaSkładników = new SortedList<string, DsRapZlecenia.SkladnikiRow>();
                            var ListaOperacji = new List<DsRapZlecenia.OperacjeRow>();

                            string N = "000000";

                            foreach (XpoZleceniaProdukcyjne pozycja in lista)
                            {
                                // Overwritten for each position, so the header barcode text ends
                                // up as the last position's full number with every "/" removed.
                                zlec.KodKresk = pozycja.PelnyNumer.Replace("/", "");
                                if (pozycja.Produkt != null)
                                {
                                    foreach (XpoZleceniaOperacje operacja in pozycja.Operacje)
                                    {
                                        lp += 10;
                                        DsRapZlecenia.OperacjeRow O = xtraRe22.DsRapZlec.Operacje.NewOperacjeRow();
                                        O.Lp = lp;
                                        O.Id = argZlecenie.Oid;
                                        O.Nr = operacja.NrOperacji;
                                        O.Norma = operacja.NormaNaGodzine;
                                        if (O.Nr.Length < 6)
                                        {
                                            O.Nr = N.Substring(0, 6 - O.Nr.Length) + O.Nr;
                                        }
                                        O.Nr = (pozycja.Numer >= 10 ? pozycja.Numer.ToString() : "0" + pozycja.Numer.ToString()) + O.Nr;
                                        O.Symbol = operacja.Operacja.Symbol.Trim();
                                        O.Nazwa = string.Empty;
                                        if (konfigDialog.PokazNazwe)
                                        {
                                            O.Nazwa = operacja.Operacja.Nazwa.Trim() + "/";
                                        }
                                        if (konfigDialog.PokazOpis)
                                        {
                                            O.Nazwa = O.Nazwa + operacja.Opis.Trim() + "/";
                                        }
                                        if (konfigDialog.PokazUwagi)
                                        {
                                            O.Nazwa = O.Nazwa + operacja.Uwagi.Trim() + "/";
                                        }
                                        if (O.Nazwa.Length > 0)
                                        {
                                            O.Nazwa = O.Nazwa.Substring(0, O.Nazwa.Length - 1);
                                        }
                                        // Total time is the operation quantity times the position
                                        // quantity times the unit time, rounded to 4 decimals. For
                                        // example, 2 × 50 × 0.15 = 15.0000.
                                        O.Tc = Decimal.Round((operacja.Ilosc * pozycja.Ilosc * operacja.Tj), 4);
                                        O.Ilosc = operacja.Ilosc;
                                        O.Tpz = operacja.Tpz;
                                        O.Tj = operacja.Tj;
                                        O.Opis = operacja.Opis;
                                        O.Uwagi = operacja.Uwagi;
                                        O.Kolejnosc = operacja.Kolejnosc;
                                        O.KodKresk = operacja.KodKresk;
                                        ListaOperacji.Add(O);
                                    }
                                }
                                var idMagProdukcjiL = Param.GetMagId(RodzajMagazynu.Produkcja);
                                var idMagPolProdukcjiD = Param.GetMagId(RodzajMagazynu.DrogaProdukcji);
                                if (pozycja.Skladnik != null)
                                {
                                    zlec.Opis = pozycja.Skladnik.Opis;
                                    foreach (XpoZleceniaSkladniki sklad in pozycja.Skladnik.Skladniki)
                                    {
                                        if (sklad.Ilosc > 0)
                                        {
                                            DsRapZlecenia.SkladnikiRow r = null;
                                            if (SkladnikiList.ContainsKey(sklad.Towar.Kod))
                                            {
                                                r = SkladnikiList[sklad.Towar.Kod];
                                                decimal ilosc = string.IsNullOrEmpty(r.Ilosc.Trim()) ? 0 : Convert.ToDecimal(r.Ilosc.Trim());
                                                decimal iloscnetto = string.IsNullOrEmpty(r.IloscNetto.Trim()) ? 0 : Convert.ToDecimal(r.IloscNetto.Trim());
                                                r.Ilosc = (ilosc + sklad.IlPotrzeb).ToString(sformat).PadLeft(12);
                                                r.IloscNetto = (iloscnetto + Decimal.Round(sklad.IlPotrzeb * sklad.IloscNetto / sklad.Ilosc, 6)).ToString(sformat).PadLeft(12);
                                            }
                                            else
                                            {
                                                r = xtraRe22.DsRapZlec.Skladniki.NewSkladnikiRow();
                                                r.Id = argZlecenie.Oid;
                                                r.Lp = nr1++;
                                                r.Nazwa = sklad.Towar.Nazwa.Trim();
                                                r.Symbol = sklad.Towar.Kod;
                                                if (sklad.Towar.TypSkladnika == "P") r.Uwagi = " (***)";
                                                r.Uwagi += sklad.Uwagi;
                                                r.Ilosc = sklad.IlPotrzeb.ToString(sformat).PadLeft(12);
                                                r.IloscNetto = Decimal.Round((sklad.IlPotrzeb * sklad.IloscNetto / sklad.Ilosc), 6).ToString(sformat).PadLeft(12);
                                                r.Jm = sklad.Towar.Jednostka;
                                                ListaSkładników.Add(sklad.Towar.Kod, r);
                                                SkladnikiList.Add(sklad.Towar.Kod, r);
                                                // Stock is looked up only when a code is first met,
                                                // in the store returned by PobierzMagazynDlaTowaru
                                                // for this component and position. Merged later
                                                // lines keep that first value. Only the first out
                                                // value, stanL, is printed.
                                                decimal stanL, stanR;
                                                Db.Mag.GetStan(PobierzMagazynDlaTowaru(sklad.Towar, pozycja), sklad.Towar.TowId, out stanL, out stanR);
                                                r.Stan = stanL;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    pozycja.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia item in (System.Collections.ArrayList)pozycja.Zlecenie.GetList(pozycja.Zlecenie.SkladnikiZlecenia))
                                    {
                                        if (item.Ilosc > 0)
                                        {
                                            DsRapZlecenia.SkladnikiRow r = null;
                                            if (SkladnikiList.ContainsKey(item.Kod))
                                            {
                                                r = SkladnikiList[item.Kod];
                                                decimal ilosc = string.IsNullOrEmpty(r.Ilosc.Trim()) ? 0 : Convert.ToDecimal(r.Ilosc.Trim());
                                                decimal iloscnetto = string.IsNullOrEmpty(r.IloscNetto.Trim()) ? 0 : Convert.ToDecimal(r.IloscNetto.Trim());
                                                r.Ilosc = (ilosc + item.IlPotrzeb).ToString(sformat).PadLeft(12);
                                                r.IloscNetto = (iloscnetto + Decimal.Round(item.IlPotrzeb * item.IloscNetto / item.Ilosc, 6)).ToString(sformat).PadLeft(12);
                                            }
                                            else
                                            {
                                                r = xtraRe22.DsRapZlec.Skladniki.NewSkladnikiRow();
                                                r.Id = argZlecenie.Oid;
                                                r.Lp = nr1++;
                                                r.Nazwa = item.Nazwa.Trim();
                                                r.Symbol = item.Kod;
                                                if (item.Typ == "P") r.Uwagi = " (***)";
                                                r.Uwagi += item.Uwagi;
                                                r.Ilosc = item.IlPotrzeb.ToString(sformat).PadLeft(12);
                                                r.IloscNetto = Decimal.Round(item.IlPotrzeb * item.IloscNetto / item.Ilosc, 6).ToString(sformat).PadLeft(12);
                                                r.Jm = item.Jednostka;
                                                ListaSkładników.Add(item.Kod, r);
                                                SkladnikiList.Add(item.Kod, r);
                                                // The list item carries only a product id, so the
                                                // matching XpoTowView is loaded from the position's
                                                // session to get the product and its id for the
                                                // stock lookup.
                                                var tow = pozycja.Session.GetObjectByKey<XpoTowView>(item.IdTowaru);
                                                decimal stanL = 0, stanR = 0;
                                                Db.Mag.GetStan(PobierzMagazynDlaTowaru(tow.Towar, pozycja), tow.TowId, out stanL, out stanR);
                                                r.Stan = stanL;
                                            }
                                        }
                                    }
                                }

                            }
                            lp = 0; nr1 = 1;

                            foreach (DsRapZlecenia.SkladnikiRow r in ListaSkładników.Values)
                            {
                                r.Lp = nr1++;
                                xtraRe22.DsRapZlec.Skladniki.AddSkladnikiRow(r);
                            }
                            ListaOperacji.Sort(CompareOperacjeRow);
                            foreach (DsRapZlecenia.OperacjeRow O in ListaOperacji)
                            {
                                ++lp;
                                O.Lp = lp;
                                xtraRe22.DsRapZlec.Operacje.AddOperacjeRow(O);
                            }
                            xtraRe22.xrBarCode.Text = argZlecenie.Numer.Replace("/", "");
                            xtraRe22.xrLaNrZlecenia.Text = argZlecenie.Numer;
                            string nazwaOsoby = "BRAK";
                            if (argZlecenie.ZlecenieGlowne != null && argZlecenie.ZlecenieGlowne.KodPracownika != null)
                            {
                                nazwaOsoby = argZlecenie.ZlecenieGlowne.KodPracownika.ImieNazwisko;
                            }
                            xtraRe22.xrLabelNazwaOsobyProwadzacej.Text = nazwaOsoby;
                            xtraRe22.InicjalizujPoZaladowaniuDanych(konfigDialog);
                            _report = xtraRe22;
                            break;
                        }
                    // Template 24 builds no XtraReport. Every component line of every position is
                    // passed to Raport24, with no Ilosc filter and no merging here, and that
                    // object shows itself.
                    case 24:
                        {
                            var raport24 = new Alrizo.UI.Reports.Raport24();
                            foreach (XpoZleceniaProdukcyjne pozycja in lista)
                            {
                                if (pozycja.Skladnik != null)
                                {
                                    foreach (XpoZleceniaSkladniki sklad in pozycja.Skladnik.Skladniki)
                                    {
                                        raport24.Add(sklad, pozycja);
                                    }
                                }
                                else
                                {
                                    pozycja.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia item in (System.Collections.ArrayList)pozycja.Zlecenie.GetList(pozycja.Zlecenie.SkladnikiZlecenia))
                                    {
                                        raport24.Add(item, pozycja);
                                    }
                                }

                            }
                            // Modal, so the finally block and its print-date stamping run only
                            // after this window is closed. _report stays null, so no preview
                            // follows.
                            raport24.ShowDialog();
                            break;
                        }
                    // Template 23 scales net quantities by the main product's batch size. It lists
                    // the machine and the components of each operation, and it needs no dialog.
                    case 23:
                        {
                            var xtraRe23 = new XtraRe23();
                            xtraRe23.DsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            xtraRe23.DataSource = xtraRe23.DsRapZlec;
                            xtraRe23.DataMember = "Zlecenia";
                            Alrizo.UI.Utils.Reports.ReportsConfiguration.ZaladujKonfiguracjeWydruku(argZlecenie, xtraRe23);
                            xtraRe23.DsRapZlec.Zlecenia.Clear();
                            DsRapZlecenia.ZleceniaRow zlec = xtraRe23.DsRapZlec.Zlecenia.NewZleceniaRow();
                            if (argZlecenie.ProduktGlowny != null) zlec.Rysunek = argZlecenie.ProduktGlowny.NrRysunku;
                            zlec.Id = argZlecenie.Oid;
                            zlec.Nazwa = argZlecenie.Numer;
                            if (argZlecenie.ProduktGlowny != null)
                            {
                                zlec.Produkt = argZlecenie.ProduktGlowny.Nazwa.Trim();
                                zlec.Wyrob = argZlecenie.ProduktGlowny.Kod.Trim();
                            }
                            zlec.Ilosc = argZlecenie.Ilosc;
                            zlec.Data = argZlecenie.DataPrzyjecia.ToShortDateString();
                            zlec.DataZak = argZlecenie.DataWysylki.ToShortDateString();
                            zlec.Status = argZlecenie.Status;
                            zlec.Opis = argZlecenie.Uwagi;
                            xtraRe23.DsRapZlec.Zlecenia.AddZleceniaRow(zlec);

                            int lp = 0;
                            int nr1 = 1;
                            // The batch size defaults to 1 when there is no main product, and
                            // values of 1 or less are raised to 1. For example, a null product
                            // gives 1, 0.5 gives 1 and 25 stays 25.
                            decimal partia = argZlecenie.ProduktGlowny?.WielkoscPartii ?? 1;
                            if (partia <= 1) partia = 1;
                            var skladnikiDict = new Dictionary<string, DsRapZlecenia.SkladnikiRow>();
                            var ListaSkładników = new SortedList<string, DsRapZlecenia.SkladnikiRow>();
                            var ListaOperacji = new List<DsRapZlecenia.OperacjeRow>();
                            var ListaSkladnikowOperacji = new List<DsRapZlecenia.SkladnikiOperacjiRow>();
                            
                            string N = "000000";

                            foreach (XpoZleceniaProdukcyjne pozycja in lista)
                            {
                                if (pozycja.Produkt != null)
                                {
                                    // Operations are read in Kolejnosc order for this position.
                                    // The sort is removed again after the loop so it does not stay
                                    // on the collection.
                                    pozycja.Operacje.Sorting.Add(new DevExpress.Xpo.SortProperty("Kolejnosc", DevExpress.Xpo.DB.SortingDirection.Ascending));
                                    foreach (XpoZleceniaOperacje operacja in pozycja.Operacje)
                                    {
                                        lp += 10;
                                        DsRapZlecenia.OperacjeRow O = xtraRe23.DsRapZlec.Operacje.NewOperacjeRow();
                                        O.Lp = lp;
                                        O.Id = argZlecenie.Oid;
                                        O.Nr = operacja.NrOperacji;
                                        O.Norma = operacja.NormaNaGodzine;
                                        if (O.Nr.Length < 6)
                                        {
                                            O.Nr = N.Substring(0, 6 - O.Nr.Length) + O.Nr;
                                        }
                                        O.Nr = (pozycja.Numer >= 10 ? pozycja.Numer.ToString() : "0" + pozycja.Numer.ToString()) + O.Nr;
                                        O.Symbol = operacja.Operacja.Symbol.Trim();
                                        O.Nazwa = operacja.Operacja.Nazwa.Trim();
                                        O.Tpz = operacja.Tpz;
                                        O.Tj = operacja.Tj;
                                        O.Opis = operacja.Opis;
                                        O.Uwagi = operacja.Uwagi;
                                        O.Kolejnosc = operacja.Kolejnosc;
                                        O.KodKresk = operacja.KodKresk;
                                        // Only the first assigned machine is shown, as trimmed
                                        // symbol plus name. An operation with no machines leaves
                                        // Maszyna unset.
                                        if (operacja.Maszyny.Count > 0)
                                        {
                                            O.Maszyna = operacja.Maszyny[0].Maszyna.Symbol.TrimEnd() + " " + operacja.Maszyny[0].Maszyna.Nazwa.TrimEnd();
                                        }
                                        ListaOperacji.Add(O);
                                        // Operation components are numbered from 1 again for every
                                        // operation, independent of lp and nr1.
                                        int lp2 = 1;
                                        // Operation ingredient
                                        foreach (SkladnikOperacjiZlecenia skladnikOperacji in operacja.Skladniki)
                                        {
                                            var skladnik = xtraRe23.DsRapZlec.SkladnikiOperacji.NewSkladnikiOperacjiRow();
                                            // Links each operation-component row to its operation
                                            // row through IdOperacji, which is copied from the
                                            // new, still detached operation row.
                                            skladnik.IdOperacji = O.IdOperacji;
                                            skladnik.Lp = lp2++;
                                            skladnik.Kod = skladnikOperacji.Skladnik.Kod.PadLeft(20);
                                            skladnik.Symbol = skladnikOperacji.Skladnik.Kod.PadLeft(20);
                                            skladnik.Nazwa = skladnikOperacji.Skladnik.Nazwa.Trim();
                                            // The per-unit quantity times the batch size, rounded
                                            // to the component's own precision and formatted with
                                            // default ToString. Unlike the other quantities, it
                                            // does not use sformat or padding. For example, 0.125
                                            // × 25 with precision 2 gives 3.13.
                                            skladnik.Ilosc = Decimal.Round(skladnikOperacji.Ilosc * partia, skladnikOperacji.Skladnik.GetPrecyzja()).ToString();
                                            skladnik.Jm = skladnikOperacji.Skladnik.Jednostka;

                                            ListaSkladnikowOperacji.Add(skladnik);
                                        }
                                    }
                                    pozycja.Operacje.Sorting.Clear();
                                }
                                if (pozycja.Skladnik != null)
                                {
                                    zlec.Opis = pozycja.Skladnik.Opis;
                                    foreach (XpoZleceniaSkladniki sklad in pozycja.Skladnik.Skladniki)
                                    {
                                        if (sklad.Ilosc > 0)
                                        {
                                            DsRapZlecenia.SkladnikiRow r = null;
                                            if (skladnikiDict.ContainsKey(sklad.Towar.Kod))
                                            {
                                                r = skladnikiDict[sklad.Towar.Kod];
                                                decimal ilosc = string.IsNullOrEmpty(r.Ilosc.Trim()) ? 0 : Convert.ToDecimal(r.Ilosc.Trim());
                                                decimal iloscnetto = string.IsNullOrEmpty(r.IloscNetto.Trim()) ? 0 : Convert.ToDecimal(r.IloscNetto.Trim());
                                                r.Ilosc = (ilosc + sklad.IlPotrzeb).ToString(sformat).PadLeft(12);
                                                // In this layout net quantity is the line Ilosc
                                                // times the batch size, for example 0.2 × 25 = 5, in
                                                // place of the IlPotrzeb-based ratio that the other
                                                // layouts use.
                                                r.IloscNetto = (iloscnetto + (sklad.Ilosc * partia)).ToString(sformat).PadLeft(12);
                                            }
                                            else
                                            {
                                                r = xtraRe23.DsRapZlec.Skladniki.NewSkladnikiRow();
                                                r.Id = argZlecenie.Oid;
                                                r.Lp = nr1++;
                                                r.Nazwa = sklad.Towar.Nazwa.Trim();
                                                r.Symbol = sklad.Towar.Kod;
                                                if (sklad.Towar.TypSkladnika == "P") r.Uwagi = " (***)";
                                                r.Uwagi += sklad.Uwagi;
                                                r.Ilosc = sklad.IlPotrzeb.ToString(sformat).PadLeft(12);
                                                r.IloscNetto = (sklad.Ilosc * partia).ToString(sformat).PadLeft(12);
                                                r.Jm = sklad.Towar.Jednostka;
                                                ListaSkładników.Add(sklad.Towar.Kod, r);
                                                skladnikiDict.Add(sklad.Towar.Kod, r);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    pozycja.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia item in (System.Collections.ArrayList)pozycja.Zlecenie.GetList(pozycja.Zlecenie.SkladnikiZlecenia))
                                    {
                                        if (item.Ilosc > 0)
                                        {
                                            DsRapZlecenia.SkladnikiRow r = null;
                                            if (skladnikiDict.ContainsKey(item.Kod))
                                            {
                                                r = skladnikiDict[item.Kod];
                                                decimal ilosc = string.IsNullOrEmpty(r.Ilosc.Trim()) ? 0 : Convert.ToDecimal(r.Ilosc.Trim());
                                                decimal iloscnetto = string.IsNullOrEmpty(r.IloscNetto.Trim()) ? 0 : Convert.ToDecimal(r.IloscNetto.Trim());
                                                r.Ilosc = (ilosc + item.IlPotrzeb).ToString(sformat).PadLeft(12);
                                                r.IloscNetto = (iloscnetto + (item.Ilosc * partia)).ToString(sformat).PadLeft(12);
                                            }
                                            else
                                            {
                                                r = xtraRe23.DsRapZlec.Skladniki.NewSkladnikiRow();
                                                r.Id = argZlecenie.Oid;
                                                r.Lp = nr1++;
                                                r.Nazwa = item.Nazwa.Trim();
                                                r.Symbol = item.Kod;
                                                if (item.Typ == "P") r.Uwagi = " (***)";
                                                r.Uwagi += item.Uwagi;
                                                r.Ilosc = item.IlPotrzeb.ToString(sformat).PadLeft(12);
                                                r.IloscNetto = (item.Ilosc * partia).ToString(sformat).PadLeft(12);
                                                r.Jm = item.Jednostka;
                                                ListaSkładników.Add(item.Kod, r);
                                                skladnikiDict.Add(item.Kod, r);
                                            }
                                        }
                                    }
                                }

                            }
                            lp = 0; nr1 = 1;

                            foreach (DsRapZlecenia.SkladnikiRow r in ListaSkładników.Values)
                            {
                                r.Lp = nr1++;
                                xtraRe23.DsRapZlec.Skladniki.AddSkladnikiRow(r);
                            }
                            ListaOperacji.Sort(CompareOperacjeRow);
                            foreach (DsRapZlecenia.OperacjeRow O in ListaOperacji)
                            {
                                ++lp;
                                O.Lp = lp;
                                xtraRe23.DsRapZlec.Operacje.AddOperacjeRow(O);
                            }
                            // Operation components are added after all operation rows, so every
                            // IdOperacji they refer to is already present in the Operacje table.
                            foreach (var item in ListaSkladnikowOperacji)
                            {
                                xtraRe23.DsRapZlec.SkladnikiOperacji.AddSkladnikiOperacjiRow(item);
                            }

                            xtraRe23.xrBarCode.Text = argZlecenie.Numer.Replace("/", "");
                            xtraRe23.xrLaNrZlecenia.Text = argZlecenie.Numer;
                            string nazwaOsoby = "BRAK";
                            if (argZlecenie.ZlecenieGlowne != null && argZlecenie.ZlecenieGlowne.KodPracownika != null)
                            {
                                nazwaOsoby = argZlecenie.ZlecenieGlowne.KodPracownika.ImieNazwisko;
                            }
                            xtraRe23.xrLabelNazwaOsobyProwadzacej.Text = nazwaOsoby;
                            _report = xtraRe23;
                            break;
                        }
                    //Raport dla Model Making
                    case 26:
                        {
                            // This layout is built like template 18 without the option dialog. It
                            // sets no operation Symbol, keeps the operation name untrimmed, fills
                            // Numer and the order reference, and leaves the order-number label and
                            // lead-person label untouched.
                            var ModelMaking = new RapModelMaking();
                            ModelMaking.DsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            ModelMaking.DataSource = ModelMaking.DsRapZlec;
                            ModelMaking.DataMember = "Zlecenia";
                            Alrizo.UI.Utils.Reports.ReportsConfiguration.ZaladujKonfiguracjeWydruku(argZlecenie, ModelMaking);
                            ModelMaking.DsRapZlec.Zlecenia.Clear();
                            DsRapZlecenia.ZleceniaRow zlec = ModelMaking.DsRapZlec.Zlecenia.NewZleceniaRow();
                            if (argZlecenie.ProduktGlowny != null) zlec.Rysunek = argZlecenie.ProduktGlowny.NrRysunku;
                            zlec.Id = argZlecenie.Oid;
                            zlec.Nazwa = argZlecenie.Numer;
                            if (argZlecenie.ProduktGlowny != null)
                            {
                                zlec.Produkt = argZlecenie.ProduktGlowny.Nazwa.Trim();
                                zlec.Wyrob = argZlecenie.ProduktGlowny.Kod.Trim();
                            }
                            zlec.Ilosc = argZlecenie.Ilosc;
                            zlec.Data = argZlecenie.DataPrzyjecia.ToShortDateString();
                            zlec.DataZak = argZlecenie.DataWysylki.ToShortDateString();
                            zlec.Status = argZlecenie.Status;
                            zlec.Opis = argZlecenie.Uwagi;
                            zlec.NumerZamowienia = string.IsNullOrEmpty(argZlecenie.NumerZamowienia) ? string.Empty : argZlecenie.NumerZamowienia;
                            zlec.Numer = argZlecenie.Numer;
                            ModelMaking.DsRapZlec.Zlecenia.AddZleceniaRow(zlec);

                            int lp = 0;
                            int nr1 = 1;
                            var SkladnikiList = new Dictionary<string, DsRapZlecenia.SkladnikiRow>();
                            var ListaSkładników = new SortedList<string, DsRapZlecenia.SkladnikiRow>();
                            var ListaOperacji = new List<DsRapZlecenia.OperacjeRow>();

                            string N = "000000";

                            foreach (XpoZleceniaProdukcyjne pozycja in lista)
                            {
                                if (pozycja.Produkt != null)
                                {
                                    foreach (XpoZleceniaOperacje operacja in pozycja.Operacje)
                                    {
                                        lp += 10;
                                        DsRapZlecenia.OperacjeRow O = ModelMaking.DsRapZlec.Operacje.NewOperacjeRow();
                                        O.Lp = lp;
                                        O.Id = argZlecenie.Oid;
                                        O.Nr = operacja.NrOperacji;
                                        O.Norma = operacja.NormaNaGodzine;
                                        if (O.Nr.Length < 6)
                                        {
                                            O.Nr = N.Substring(0, 6 - O.Nr.Length) + O.Nr;
                                        }
                                        O.Nr = (pozycja.Numer >= 10 ? pozycja.Numer.ToString() : "0" + pozycja.Numer.ToString()) + O.Nr;
                                        O.Nazwa = operacja.Operacja.Nazwa;
                                        O.Tpz = operacja.Tpz;
                                        O.Tj = operacja.Tj;
                                        O.Opis = operacja.Opis;
                                        O.Uwagi = operacja.Uwagi;
                                        O.Kolejnosc = operacja.Kolejnosc;
                                        O.KodKresk = operacja.KodKresk;
                                        ListaOperacji.Add(O);
                                    }
                                }
                                if (pozycja.Skladnik != null)
                                {
                                    zlec.Opis = pozycja.Skladnik.Opis;
                                    foreach (XpoZleceniaSkladniki sklad in pozycja.Skladnik.Skladniki)
                                    {
                                        if (sklad.Ilosc > 0)
                                        {
                                            DsRapZlecenia.SkladnikiRow r = null;
                                            if (SkladnikiList.ContainsKey(sklad.Towar.Kod))
                                            {
                                                r = SkladnikiList[sklad.Towar.Kod];
                                                decimal ilosc = string.IsNullOrEmpty(r.Ilosc.Trim()) ? 0 : Convert.ToDecimal(r.Ilosc.Trim());
                                                decimal iloscnetto = string.IsNullOrEmpty(r.IloscNetto.Trim()) ? 0 : Convert.ToDecimal(r.IloscNetto.Trim());
                                                r.Ilosc = (ilosc + sklad.IlPotrzeb).ToString(sformat).PadLeft(12);
                                                r.IloscNetto = (iloscnetto + Decimal.Round(sklad.IlPotrzeb * sklad.IloscNetto / sklad.Ilosc, 6)).ToString(sformat).PadLeft(12);
                                            }
                                            else
                                            {
                                                r = ModelMaking.DsRapZlec.Skladniki.NewSkladnikiRow();
                                                r.Id = argZlecenie.Oid;
                                                r.Lp = nr1++;
                                                r.Nazwa = sklad.Towar.Nazwa.Trim();
                                                r.Symbol = sklad.Towar.Kod;
                                                if (sklad.Towar.TypSkladnika == "P") r.Uwagi = " (***)";
                                                r.Uwagi += sklad.Uwagi;
                                                r.Ilosc = sklad.IlPotrzeb.ToString(sformat).PadLeft(12);
                                                r.IloscNetto = Decimal.Round((sklad.IlPotrzeb * sklad.IloscNetto / sklad.Ilosc), 6).ToString(sformat).PadLeft(12);
                                                r.Jm = sklad.Towar.Jednostka;
                                                ListaSkładników.Add(sklad.Towar.Kod, r);
                                                SkladnikiList.Add(sklad.Towar.Kod, r);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    pozycja.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia item in (System.Collections.ArrayList)pozycja.Zlecenie.GetList(pozycja.Zlecenie.SkladnikiZlecenia))
                                    {
                                        if (item.Ilosc > 0)
                                        {
                                            DsRapZlecenia.SkladnikiRow r = null;
                                            if (SkladnikiList.ContainsKey(item.Kod))
                                            {
                                                r = SkladnikiList[item.Kod];
                                                decimal ilosc = string.IsNullOrEmpty(r.Ilosc.Trim()) ? 0 : Convert.ToDecimal(r.Ilosc.Trim());
                                                decimal iloscnetto = string.IsNullOrEmpty(r.IloscNetto.Trim()) ? 0 : Convert.ToDecimal(r.IloscNetto.Trim());
                                                r.Ilosc = (ilosc + item.IlPotrzeb).ToString(sformat).PadLeft(12);
                                                r.IloscNetto = (iloscnetto + Decimal.Round(item.IlPotrzeb * item.IloscNetto / item.Ilosc, 6)).ToString(sformat).PadLeft(12);
                                            }
                                            else
                                            {
                                                r = ModelMaking.DsRapZlec.Skladniki.NewSkladnikiRow();
                                                r.Id = argZlecenie.Oid;
                                                r.Lp = nr1++;
                                                r.Nazwa = item.Nazwa.Trim();
                                                r.Symbol = item.Kod;
                                                if (item.Typ == "P") r.Uwagi = " (***)";
                                                r.Uwagi += item.Uwagi;
                                                r.Ilosc = item.IlPotrzeb.ToString(sformat).PadLeft(12);
                                                r.IloscNetto = Decimal.Round(item.IlPotrzeb * item.IloscNetto / item.Ilosc, 6).ToString(sformat).PadLeft(12);
                                                r.Jm = item.Jednostka;
                                                ListaSkładników.Add(item.Kod, r);
                                                SkladnikiList.Add(item.Kod, r);
                                            }
                                        }
                                    }
                                }

                            }
                            lp = 0; nr1 = 1;

                            foreach (DsRapZlecenia.SkladnikiRow r in ListaSkładników.Values)
                            {
                                r.Lp = nr1++;
                                ModelMaking.DsRapZlec.Skladniki.AddSkladnikiRow(r);
                            }
                            ListaOperacji.Sort(CompareOperacjeRow);
                            foreach (DsRapZlecenia.OperacjeRow O in ListaOperacji)
                            {
                                ++lp;
                                O.Lp = lp;
                                ModelMaking.DsRapZlec.Operacje.AddOperacjeRow(O);
                            }

                            // Only the barcode is set here; RapModelMaking has no call after its
                            // data is loaded.
                            ModelMaking.xrBarCode.Text = argZlecenie.Numer.Replace("/", "");
                            _report = ModelMaking;
                            break;
                        }
                    // Template 28 takes its data from ZaladujDaneRaportuZeZlecenProdukcyjnych and
                    // does not use DsRapZlecenia.
                    case 28:
                        {
                            MyMsgBox.Wait("Proszczę czekać... Przygotowuję dane");
                            var raport = new RaportDlaZlecen();
                            Alrizo.UI.Utils.Reports.ReportsConfiguration.ZaladujKonfiguracjeWydruku(argZlecenie, raport);
                            // ToList copies the positions into a list, so the data loader receives
                            // a plain list rather than the XPCollection.
                            var dataSource = ZaladujDaneRaportuZeZlecenProdukcyjnych(lista.ToList());

                            raport.DataSource = dataSource;
                            _report = raport;
                            break;
                        }
                }
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged after the flag is cleared, so the caller
                // sees it and the finally block records no print dates.
                success = false;
                throw;
            }
            finally
            {
                // Runs only after a successful build, and before the preview is shown. Every
                // loaded position gets its print date and is saved individually, whether or not
                // the user later prints from the preview.
                if (success)
                {
                    foreach (XpoZleceniaProdukcyjne pozycja in lista)
                    {

                        pozycja.UstawDateWydruku();
                        pozycja.Save();
                    }
                }
            }
            // Called without text after the data work and the date stamping are done, and before
            // the preview opens.
            MyMsgBox.Wait();
            if (_report != null)
            {
                // The preview is modal. The report is disposed as soon as it closes, so the report
                // object must not be kept after this method returns.
                _report.ShowPreviewDialog();
                _report.Dispose();
            }
        }
    }
}
