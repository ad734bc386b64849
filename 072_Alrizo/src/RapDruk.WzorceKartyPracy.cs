/*
 * Builds the DevExpress report for a production work card from the production orders in collZlec.
 * The number nr_ra picks one of the numbered templates. Most templates create their own report
 * class, fill a fresh DsRapZlecenia dataset (order rows, and in many templates component and
 * operation rows linked by the order Oid), and copy the caller's header strings into report
 * labels. A few templates instead bind lists of model objects, open a window, or throw. Components
 * come from the order's stored Skladnik when it has one, otherwise from the main order's list read
 * after GetSklad. When a branch finishes without an exception, the finally block stamps a print
 * date on every order and saves it.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Alrizo.Baza;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.Types;
using Alrizo.Types.Modele.Dokumenty;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Alrizo
{
    public partial class RapDruk
    {
        /// <summary>
        /// Rodzaje szablonów wydruków
        /// </summary>
        public DevExpress.XtraReports.UI.XtraReport PrzygotujKarta_Pracy(Int32 nr_ra,
            String data, String kod_kr, String na_dz, String nr_zl, String nz_me, String op_me, String il_szt, String data_w,
            String nz_el, String il, String pr_wy, XPEmptyCollection collZlec, string wariantKonfigu = null)
        {
            // Standard numeric format with the configured number of decimals. If WdrIlMiejsc is 3
            // the format is "n3", so 12.5 prints as 12.500 with the current culture's group and
            // decimal separators. Nearly every quantity string below uses it, usually
            // right-aligned to 12 characters with PadLeft.
            string formatIlosci = "n" + LocalParam.WdrIlMiejsc.ToString();
            // This check comes before the try, so a null or empty collection returns null without
            // any report and without running the finally block that stamps print dates.
            if (collZlec == null || collZlec.Count == 0)
            {
                return null;
            }
            Session ssi = ((XPBaseCollection)collZlec).Cast<XpoZleceniaProdukcyjne>().FirstOrDefault().Session;
            // Logs the template number so each preparation can be traced in the log.
            logger.Info(String.Format("Szykowanie karty pracy : {0}", nr_ra));
            // Cleared only in the catch block. The finally block therefore stamps print dates
            // after every normal return, after the break of template 24 and after the default
            // case, but not when a branch throws.
            bool needUpdate = true;
            try
            {
                // Each case builds its own layout. The numbers are template identifiers chosen by
                // the caller, and 23 and 24 appear out of numeric order. Any number without a case
                // reaches default.
                switch (nr_ra)
                {
                    // Template 1: one dataset row per production order plus header labels taken
                    // from the caller's strings. The department configuration is applied last,
                    // after the data and labels are in place.
                    case 1:
                        {

                            // The report gets a brand-new DsRapZlecenia, so rows from an earlier
                            // call never leak into this one.
                            XtraRe1 RRR = new XtraRe1();
                            RRR.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            // DataSource holds a reference to this dataset object and DataMember
                            // selects its Zlecenia table, so the rows added below are what the
                            // detail band prints.
                            RRR.DataSource = RRR.dsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            // Clears the new dataset's Zlecenia table before filling. The same
                            // step appears in every dataset-based template.
                            RRR.dsRapZlec.Zlecenia.Clear();

                            // The foreach casts each element to XpoZleceniaProdukcyjne, so the
                            // collection must hold only production orders or the cast fails.
                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                // NewZleceniaRow only creates a detached row with the table's
                                // schema. The row counts only after AddZleceniaRow below.
                                newZlecRow = RRR.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                // The name joins the order number and the product name with " / ".
                                // For example, number 7 with product Shelf gives "7 / Shelf".
                                // Wykonawca repeats the caller's executor string on every row.
                                newZlecRow.Nazwa = z.Numer + " / " + z.Produkt.Nazwa;
                                newZlecRow.Wykonawca = pr_wy;
                                // Ilosc keeps the raw decimal quantity. Templates 1 to 6 leave its
                                // formatting to the report layout.
                                newZlecRow.Ilosc = z.Ilosc;
                                RRR.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                            }
                            // The header labels are straight copies of the caller's arguments and
                            // are not derived from the orders. kod_kr goes to the barcode control
                            // as text.
                            RRR.xrLaData.Text = data;
                            RRR.xrBarCode.Text = kod_kr;
                            RRR.xrLaNazwaDz.Text = na_dz;
                            RRR.xrLaNrZlecenia.Text = nr_zl;
                            RRR.xrLaNazwaMe.Text = nz_me;
                            RRR.xrLaOpisMe.Text = op_me;
                            RRR.xrLaPracownikWy.Text = pr_wy;
                            // The department configuration is loaded after data and labels are
                            // set, so it operates on an already filled report.
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, RRR);
                            return RRR;
                        }
                    // Template 2 matches template 1 and also fills the piece-count label from
                    // il_szt.
                    case 2:
                        {

                            XtraRe2 RRR = new XtraRe2();
                            RRR.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.dsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            RRR.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Nazwa = z.Numer + " / " + z.Produkt.Nazwa;
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Ilosc = z.Ilosc;
                                RRR.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                            }
                            RRR.xrLaData.Text = data;
                            RRR.xrBarCode.Text = kod_kr;
                            RRR.xrLaNazwaDz.Text = na_dz;
                            RRR.xrLaNrZlecenia.Text = nr_zl;
                            RRR.xrLaNazwaMe.Text = nz_me;
                            RRR.xrLaOpisMe.Text = op_me;
                            // il_szt is shown exactly as the caller passed it. It is not compared
                            // with the quantities in the order rows.
                            RRR.xrLaIloscSzt.Text = il_szt;
                            RRR.xrLaPracownikWy.Text = pr_wy;
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, RRR);
                            return RRR;
                        }
                    // Template 3 fills the same fields and labels as template 1, on its own report
                    // class.
                    case 3:
                        {

                            XtraRe3 RRR = new XtraRe3();
                            RRR.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.dsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            RRR.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Nazwa = z.Numer + " / " + z.Produkt.Nazwa;
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Ilosc = z.Ilosc;
                                RRR.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                            }
                            RRR.xrLaData.Text = data;
                            RRR.xrBarCode.Text = kod_kr;
                            RRR.xrLaNazwaDz.Text = na_dz;
                            RRR.xrLaNrZlecenia.Text = nr_zl;
                            RRR.xrLaNazwaMe.Text = nz_me;
                            RRR.xrLaOpisMe.Text = op_me;
                            RRR.xrLaPracownikWy.Text = pr_wy;
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, RRR);
                            return RRR;
                        }
                    // Template 4 fills the same data and labels as template 2. It applies the
                    // department configuration right after creating the report, before the dataset
                    // is attached.
                    case 4:
                        {

                            XtraRe4 RRR = new XtraRe4();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, RRR);
                            RRR.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.dsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            RRR.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Nazwa = z.Numer + " / " + z.Produkt.Nazwa;
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Ilosc = z.Ilosc;
                                RRR.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                            }
                            RRR.xrLaData.Text = data;
                            RRR.xrBarCode.Text = kod_kr;
                            RRR.xrLaNazwaDz.Text = na_dz;
                            RRR.xrLaNrZlecenia.Text = nr_zl;
                            RRR.xrLaNazwaMe.Text = nz_me;
                            RRR.xrLaOpisMe.Text = op_me;
                            RRR.xrLaIloscSzt.Text = il_szt;
                            RRR.xrLaPracownikWy.Text = pr_wy;
                            return RRR;
                        }
                    // Template 5 adds the completion-date label from data_w. Unlike templates 1 to
                    // 4, it loads no department configuration.
                    case 5:
                        {

                            XtraRe5 RRR = new XtraRe5();
                            RRR.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.dsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            RRR.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Nazwa = z.Numer + " / " + z.Produkt.Nazwa;
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Ilosc = z.Ilosc;
                                RRR.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                            }
                            RRR.xrLaData.Text = data;
                            RRR.xrBarCode.Text = kod_kr;
                            RRR.xrLaNazwaDz.Text = na_dz;
                            RRR.xrLaNrZlecenia.Text = nr_zl;
                            RRR.xrLaNazwaMe.Text = nz_me;
                            RRR.xrLaOpisMe.Text = op_me;
                            RRR.xrLaIloscSzt.Text = il_szt;
                            // data_w is another caller string, copied unchanged into the
                            // completion-date label.
                            RRR.xrLaDataWy.Text = data_w;
                            RRR.xrLaPracownikWy.Text = pr_wy;
                            return RRR;
                        }
                    // Template 6 is template 5 without the piece-count label, again with no
                    // department configuration.
                    case 6:
                        {

                            XtraRe6 RRR = new XtraRe6();
                            RRR.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.dsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            RRR.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Nazwa = z.Numer + " / " + z.Produkt.Nazwa;
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Ilosc = z.Ilosc;
                                RRR.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                            }
                            RRR.xrLaData.Text = data;
                            RRR.xrBarCode.Text = kod_kr;
                            RRR.xrLaNazwaDz.Text = na_dz;
                            RRR.xrLaNrZlecenia.Text = nr_zl;
                            RRR.xrLaNazwaMe.Text = nz_me;
                            RRR.xrLaOpisMe.Text = op_me;
                            RRR.xrLaDataWy.Text = data_w;
                            RRR.xrLaPracownikWy.Text = pr_wy;
                            return RRR;
                        }
                    // Template 7 lists each order and, in the Skladniki table, its components.
                    // Each component row is tied to its order row by the shared Id value.
                    case 7:
                        {

                            XtraRe7 report = new XtraRe7();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, report);
                            report.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            report.DataSource = report.dsRapZlec;
                            report.DataMember = "Zlecenia";
                            report.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = report.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                // The full order number replaces the "number / product" name used
                                // by templates 1 to 6.
                                newZlecRow.Nazwa = z.PelnyNumer;
                                // Product text is the trimmed name, " -", and the quantity
                                // right-aligned in 12 characters. With format "n2", product Shelf
                                // and quantity 5 give "Shelf -" followed by eight spaces and
                                // "5.00".
                                newZlecRow.Produkt = string.Format("{0} -{1}", z.Produkt.Nazwa.Trim(), z.Ilosc.ToString(formatIlosci).PadLeft(12));
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Ilosc = z.Ilosc;
                                // The due date is the main order's DataWysylki, written with
                                // ToShortDateString and so in the current culture's short date
                                // pattern.
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;
                                report.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                // Component numbering restarts at 1 for every order, so each
                                // order's list begins with Lp 1.
                                int numer = 1;

                                // The production order's own stored component set takes
                                // precedence. The else branch reads the main order's component
                                // list instead.
                                var skladZlecenia = z.Skladnik;
                                if (skladZlecenia != null)
                                {
                                    // The order row's description is taken from the stored
                                    // component set only on this path. On the fallback path Opis
                                    // stays unset.
                                    newZlecRow.Opis = skladZlecenia.Opis;

                                    foreach (XpoZleceniaSkladniki r in skladZlecenia.Skladniki)
                                    {
                                        var newSklRow = report.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        // Id holds the production order's Oid, the same value as
                                        // the order row's Id. This is how the report groups
                                        // components under their order.
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Nazwa = r.Towar.Nazwa;
                                        newSklRow.Uwagi = r.Uwagi;
                                        // Needed quantity, padded to 12 characters, then a space
                                        // and the trimmed unit. For example, 4 with "n0" and unit
                                        // szt gives eleven spaces, "4 szt".
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                        report.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }

                                }
                                else
                                {
                                    // GetSklad is called before GetList reads SkladnikiZlecenia.
                                    // Every fallback branch in this method opens with this same
                                    // pair of calls, in this order.
                                    z.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia r in z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia))
                                    {
                                        var newSklRow = report.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        // Fallback entries carry their own name, unit and remarks,
                                        // so no item object has to be loaded for them.
                                        newSklRow.Nazwa = r.Nazwa;
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                        report.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }
                                }
                            }
                            // The company-name label comes from Db.Mag.PdNazwa, not from the
                            // caller's arguments.
                            report.xrNazwaFirmy.Text = Db.Mag.PdNazwa;
                            report.xrLaData.Text = data;
                            report.xrLaNazwaDz.Text = na_dz;
                            report.xrLaNazwaMe.Text = nz_me;
                            report.xrLaOpisMe.Text = op_me;
                            report.xrLaDataWy.Text = data_w;
                            return report;
                        }
                    // Template 8 shows a wait message, then lists each order with its operations
                    // (number, name and hourly norm). It adds no components.
                    case 8:
                        {
                            // The wait message appears before the data loading starts.
                            AppTools.MyMsgBox.Wait("Proszczę czekać... Przygotowuję dane");

                            XtraRe8 RRR = new XtraRe8();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, RRR);
                            RRR.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.dsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            RRR.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                // Name holds the full order number and Produkt the trimmed product
                                // name, the layout shared by later templates.
                                newZlecRow.Nazwa = z.PelnyNumer;
                                newZlecRow.Produkt = z.Produkt.Nazwa.Trim();
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;
                                RRR.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                // Operations are added only when the order has a product. They are
                                // read from the order's own Operacje collection in that
                                // collection's order.
                                if (z.Produkt != null)
                                {
                                    foreach (XpoZleceniaOperacje r in z.Operacje)
                                    {

                                        var newOprRow = RRR.dsRapZlec.Operacje.NewOperacjeRow();
                                        newOprRow.Id = z.Oid;
                                        newOprRow.Nr = r.NrOperacji;
                                        newOprRow.Nazwa = r.Operacja.Nazwa;
                                        // The norm per hour is copied as stored on the order
                                        // operation, without scaling by quantity.
                                        newOprRow.Norma = r.NormaNaGodzine;
                                        RRR.dsRapZlec.Operacje.AddOperacjeRow(newOprRow);
                                    }

                                }
                            }
                            // Template 8 sets only the date, barcode, order number and executor
                            // labels.
                            RRR.xrLaData.Text = data;
                            RRR.xrBarCode.Text = kod_kr;
                            RRR.xrLaNrZlecenia.Text = nr_zl;
                            RRR.xrLaPracownikWy.Text = pr_wy;
                            return RRR;
                        }
                    // Template 9 fills order rows with product and main-product text, adds
                    // operations numbered in tens, and adds components with unit, needed and net
                    // quantities. Only the barcode and order-number labels are set.
                    case 9:
                        {
                            AppTools.MyMsgBox.Wait("Proszczę czekać... Przygotowuję dane");

                            XtraRe9 RRR = new XtraRe9();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, RRR);
                            RRR.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.dsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            RRR.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Nazwa = z.PelnyNumer;
                                newZlecRow.Wykonawca = pr_wy;
                                // The product code is left-padded to 20 characters so codes line
                                // up in a fixed-width column, followed by a space and the trimmed
                                // name.
                                newZlecRow.Produkt = z.Produkt.Kod.PadLeft(20) + " " + z.Produkt.Nazwa.Trim();
                                // Wyrob describes the main order's product in the same padded
                                // code-and-name form.
                                newZlecRow.Wyrob = z.Zlecenie.ProduktGlowny.Kod.PadLeft(20) + " " + z.Zlecenie.ProduktGlowny.Nazwa.Trim();
                                newZlecRow.Ilosc = z.Ilosc;
                                // Data is this production order's start date, while DataZak is the
                                // main order's dispatch date.
                                newZlecRow.Data = z.DataRozpoczecia.ToShortDateString();
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;
                                RRR.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                // Operation Lp counts in steps of ten, so the first operation gets
                                // 10 and the third gets 30. The count restarts for every order.
                                int numer = 0;
                                if (z.Produkt != null)
                                {
                                    z.Produkt.Operacje.Sorting.Add(new SortProperty("Kolejnosc", SortingDirection.Ascending));
                                    foreach (XpoZleceniaOperacje r in z.Operacje)
                                    {
                                        numer = numer + 10;
                                        var newOprRow = RRR.dsRapZlec.Operacje.NewOperacjeRow();
                                        newOprRow.Lp = numer;
                                        newOprRow.Id = z.Oid;
                                        newOprRow.Nr = r.NrOperacji;
                                        newOprRow.Symbol = r.Operacja.Symbol;
                                        newOprRow.Nazwa = r.Operacja.Nazwa;
                                        newOprRow.Tpz = r.Tpz;
                                        newOprRow.Tj = r.Tj;
                                        newOprRow.Opis = r.Opis;
                                        newOprRow.Uwagi = r.Uwagi;
                                        newOprRow.Kolejnosc = r.Kolejnosc;
                                        // The operation's barcode value is copied so the layout
                                        // can print one barcode per operation.
                                        newOprRow.KodKresk = r.KodKresk;
                                        newOprRow.Norma = r.NormaNaGodzine;
                                        RRR.dsRapZlec.Operacje.AddOperacjeRow(newOprRow);
                                    }
                                }

                                // Reset so component numbering starts again at 1 after the
                                // operations.
                                numer = 1;

                                var skladZlecenia = z.Skladnik;
                                if (skladZlecenia != null)
                                {
                                    newZlecRow.Opis = skladZlecenia.Opis;

                                    foreach (XpoZleceniaSkladniki r in skladZlecenia.Skladniki)
                                    {
                                        // Components whose unit quantity is zero or negative are
                                        // skipped. This also keeps the net-quantity division
                                        // further down from dividing by zero.
                                        if (r.Ilosc <= decimal.Zero) { continue; }
                                        var newSklRow = RRR.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        // The component name carries the padded item code, a space
                                        // and the trimmed item name, so no separate code column is
                                        // needed.
                                        newSklRow.Nazwa = r.Towar.Kod.PadLeft(20) + " " + r.Towar.Nazwa.Trim();
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                        // IloscJed holds the per-unit quantity, while Ilosc above
                                        // holds the total needed for the order.
                                        newSklRow.IloscJed = r.Ilosc.ToString(formatIlosci).PadLeft(12);
                                        // Net quantity scales the per-unit net amount to the
                                        // needed total. Needed 10, net 0.8 and unit quantity 2
                                        // give 10 × 0.8 / 2 = 4. The result is rounded to 6
                                        // decimals, then formatted and padded.
                                        newSklRow.IloscNetto = (Math.Round(r.IlPotrzeb * r.IloscNetto / r.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);
                                        newSklRow.Jm = r.Jednostka;
                                        RRR.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }

                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia r in z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia))
                                    {
                                        // The fallback list uses the same skip rule, which also
                                        // guards the division by its Ilosc.
                                        if (r.Ilosc <= decimal.Zero) { continue; }
                                        var newSklRow = RRR.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Nazwa = r.Nazwa;
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                        newSklRow.IloscJed = r.Ilosc.ToString(formatIlosci).PadLeft(12);
                                        newSklRow.IloscNetto = (Math.Round(r.IlPotrzeb * r.IloscNetto / r.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);
                                        newSklRow.Jm = r.Jednostka;
                                        RRR.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }
                                }
                            }
                            // Template 9 sets no date, department or executor labels, only the
                            // barcode and the order number.
                            RRR.xrBarCode.Text = kod_kr;
                            RRR.xrLaNrZlecenia.Text = nr_zl;
                            return RRR;
                        }
                    // Template 10 is close to template 7. It adds the product code to the product
                    // text and takes the barcode from the first order instead of from kod_kr.
                    case 10:
                        {
                            XtraRe10 report = new XtraRe10();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, report);
                            report.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            report.DataSource = report.dsRapZlec;
                            report.DataMember = "Zlecenia";
                            report.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = report.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Nazwa = z.PelnyNumer;
                                newZlecRow.Wykonawca = pr_wy;
                                // Product text is "code / name -" followed by the padded quantity.
                                // Code A1, name Shelf and quantity 5 with "n0" give "A1 / Shelf
                                // -", eleven spaces and "5".
                                newZlecRow.Produkt = z.Produkt.Kod.Trim() + " / " + z.Produkt.Nazwa.Trim() + " -" + z.Ilosc.ToString(formatIlosci).PadLeft(12);
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;
                                report.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                int numer = 1;

                                var skladZlecenia = z.Skladnik;
                                if (skladZlecenia != null)
                                {
                                    newZlecRow.Opis = skladZlecenia.Opis;

                                    foreach (XpoZleceniaSkladniki r in skladZlecenia.Skladniki)
                                    {
                                        var newSklRow = report.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Nazwa = r.Towar.Nazwa;
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                        report.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }
                                    // continue skips the fallback list once the stored components
                                    // are written. It takes the place of the else branch used by
                                    // the other templates.
                                    continue;

                                }


                                z.Zlecenie.GetSklad();
                                foreach (SkladnikZlecenia r in z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia))
                                {
                                    var newSklRow = report.dsRapZlec.Skladniki.NewSkladnikiRow();
                                    newSklRow.Id = z.Oid;
                                    newSklRow.Lp = numer++;
                                    newSklRow.Nazwa = r.Nazwa;
                                    newSklRow.Uwagi = r.Uwagi;
                                    newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                    report.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                }
                            }

                            if (collZlec != null && collZlec.Count > 0)
                            {
                                // The barcode shows the first order's full number. The collection
                                // is known to be non-empty here, because empty input already
                                // returned before the try.
                                report.xrBarCode.Text = ((collZlec[0] as XpoZleceniaProdukcyjne).PelnyNumer);
                            }
                            else
                            {
                                report.xrBarCode.Text = kod_kr;
                            }

                            // Header labels follow the same set as template 7: company name, date,
                            // department, names and completion date.
                            report.xrNazwaFirmy.Text = Db.Mag.PdNazwa;
                            report.xrLaData.Text = data;
                            report.xrLaNazwaDz.Text = na_dz;
                            report.xrLaNazwaMe.Text = nz_me;
                            report.xrLaOpisMe.Text = op_me;
                            report.xrLaDataWy.Text = data_w;
                            return report;
                        }
                    // Template 11 lists each order with its customer order numbers. It prints
                    // either all components or only those whose remarks mention DRUK.
                    case 11:
                        {
                            XtraRe11 report = new XtraRe11();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, report);
                            report.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            report.DataSource = report.dsRapZlec;
                            report.DataMember = "Zlecenia";
                            report.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = report.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Nazwa = z.Produkt.Nazwa.Trim();
                                // Product text is the trimmed code, " - " and the quantity in its
                                // default ToString form, not formatIlosci.
                                newZlecRow.Produkt = z.Produkt.Kod.Trim() + " - " + z.Ilosc.ToString();
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.Status = z.StanZlecenia;
                                newZlecRow.Opis = z.Zlecenie.Opis;
                                // The number column is the full number with every slash removed,
                                // so "12/3" becomes "123".
                                newZlecRow.Numer = z.PelnyNumer.Replace("/", string.Empty);
                                newZlecRow.Uwagi1 = z.Zlecenie.Uwagi1;
                                newZlecRow.Data = data;
                                newZlecRow.DataZak = data_w;
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                // The customer order number and its original form are copied from
                                // the main order for the header.
                                newZlecRow.NumerZamowienia = z.Zlecenie.NumerZamowienia;
                                newZlecRow.NumerZamowieniaOryginalny = z.Zlecenie.NumerZamowieniaOryg;
                                report.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                int numer = 1;
                                // GetCollSklad may return null, which the null-conditional passes
                                // through. A null or empty list sends the order to the fallback
                                // branch.
                                List<XpoZleceniaSkladniki> xzs = z.GetCollSklad()?.Cast<XpoZleceniaSkladniki>().ToList();
                                if (xzs != null && xzs.Count > 0)
                                {
                                    // The flag stays true unless some component's remarks contain
                                    // DRUK. When one does, only marked components are printed. For
                                    // example, with three components and one marked "do druku",
                                    // one row is printed.
                                    bool dodacDoWydrukuWszystkieSkladniki = true;

                                    foreach (XpoZleceniaSkladniki skladnikZlecenia in xzs)
                                    {
                                        // ToUpper before Contains makes the match ignore letter
                                        // case. The scan stops at the first marked component.
                                        if (skladnikZlecenia.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            dodacDoWydrukuWszystkieSkladniki = false;
                                            break;
                                        }
                                    }

                                    // Uses the stored component set's description when there is
                                    // one, otherwise an empty string. Both are replaced after the
                                    // component loops.
                                    if (z.Skladnik != null)
                                    {
                                        newZlecRow.Opis = z.Skladnik.Opis;
                                    }
                                    else
                                    {
                                        newZlecRow.Opis = string.Empty;
                                    }

                                    foreach (XpoZleceniaSkladniki r in xzs)
                                    {
                                        // Skips unmarked components whenever at least one
                                        // component is marked.
                                        if (!dodacDoWydrukuWszystkieSkladniki && !r.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            continue;
                                        }

                                        // A second skip rule applies to some components. If this
                                        // order's department symbol starts with PAK, and the
                                        // component comes from a production order whose department
                                        // starts with PRZYG and whose state is not "Z", the
                                        // component is left out.
                                        if (z.Wydzial != null && z.Wydzial.Symbol.ToUpper().StartsWith("PAK") && r.Zlecprod != null && r.Zlecprod.Wydzial.Symbol.ToUpper().StartsWith("PRZYG") && r.Zlecprod.StanZlecenia != "Z")
                                        {
                                            continue;
                                        }

                                        var newSklRow = report.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        // Lp counts only the components that were printed, so the
                                        // filters leave no gaps in the numbering.
                                        newSklRow.Lp = numer++;
                                        newSklRow.Nazwa = r.Towar.Nazwa;
                                        newSklRow.Kod = r.Towar.Kod;
                                        newSklRow.Jm = r.Towar.Jednostka.Trim();
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                        report.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }
                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();
                                    ListaSkladnikowZlecenia coll = z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia);
                                    bool dodacDoWydrukuWszystkieSkladniki = true;

                                    // The fallback list gets the same DRUK scan. The department
                                    // rule above is not applied to it.
                                    foreach (SkladnikZlecenia skladnikZlecenia in coll)
                                    {
                                        if (skladnikZlecenia.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            dodacDoWydrukuWszystkieSkladniki = false;
                                            break;
                                        }
                                    }

                                    foreach (SkladnikZlecenia r in coll)
                                    {
                                        if (!dodacDoWydrukuWszystkieSkladniki && !r.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            continue;
                                        }

                                        var newSklRow = report.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Nazwa = r.Nazwa;
                                        newSklRow.Kod = r.Kod;
                                        newSklRow.Jm = r.Jednostka.Trim();
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                        report.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }
                                }
                                // The final description is always the main order's Opis, replacing
                                // what either branch set above.
                                newZlecRow.Opis = z.Zlecenie.Opis;
                            }
                            // Only the product-name label comes from the caller's strings in this
                            // template.
                            report.xrLaNazwaPro.Text = nz_me;
                            return report;
                        }
                    // Template 12 keeps only components whose item belongs to one of three listed
                    // product groups. It also fills remarks and customer code labels from the
                    // orders.
                    case 12:
                        {

                            XtraRe12 RRR = new XtraRe12();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, RRR);
                            RRR.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.dsRapZlec;
                            RRR.DataMember = "Zlecenia";

                            // These group names are compared with the item's "GRUPY TOWAROWE"
                            // characteristic. ArrayList.Contains uses Equals, so letter case and
                            // spacing must match exactly.
                            ArrayList grupa = new ArrayList();
                            grupa.Add("SYRAVIA KORPUS");
                            grupa.Add("SYRAVIA GAŁKI");
                            grupa.Add("SYRAVIA CYLINDER");
                            RRR.dsRapZlec.Zlecenia.Clear();
                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Nazwa = z.Produkt.Nazwa.Trim();
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Produkt = z.Produkt.Kod.Trim() + " - " + z.Ilosc.ToString();
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;
                                RRR.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);

                                int numer = 1;

                                if (z.Skladnik != null)
                                {
                                    foreach (XpoZleceniaSkladniki r in z.Skladnik.Skladniki)
                                    {
                                        // Stored components outside the listed groups are skipped.
                                        // No DRUK filter is applied on this path.
                                        if (!grupa.Contains(r.Towar.GetCecha("GRUPY TOWAROWE"))) { continue; }
                                        var newSklRow = RRR.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Nazwa = r.Towar.Nazwa;
                                        newSklRow.Kod = r.Towar.Kod;
                                        newSklRow.Jm = r.Towar.Jednostka.Trim();
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                        RRR.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }
                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();
                                    ListaSkladnikowZlecenia coll = z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia);
                                    // On the fallback path the DRUK rule is applied first, then
                                    // the group filter.
                                    bool dodacDoWydrukuWszystkieSkladniki = true;

                                    foreach (SkladnikZlecenia skladnikZlecenia in coll)
                                    {
                                        if (skladnikZlecenia.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            dodacDoWydrukuWszystkieSkladniki = false;
                                            break;
                                        }
                                    }

                                    foreach (SkladnikZlecenia r in coll)
                                    {
                                        if (!dodacDoWydrukuWszystkieSkladniki && !r.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            continue;
                                        }


                                        // Fallback entries hold only an item id, so the item view
                                        // is loaded from Db.Sesja to reach the item and its
                                        // characteristics. Entries without a view are skipped.
                                        XpoTowView xpoTowView = Db.Sesja.GetObjectByKey<XpoTowView>(r.IdTowaru);
                                        if (xpoTowView == null)
                                        {
                                            continue;
                                        }


                                        XpoTowary z1 = xpoTowView.Towar;
                                        // The group filter is applied to the loaded item. The
                                        // braced block below is an ordinary block that runs only
                                        // when the filter passes.
                                        if (!grupa.Contains(z1.GetCecha("GRUPY TOWAROWE"))) { continue; }
                                        {
                                            var newSklRow = RRR.dsRapZlec.Skladniki.NewSkladnikiRow();
                                            newSklRow.Id = z.Oid;
                                            newSklRow.Lp = numer++;
                                            newSklRow.Nazwa = r.Nazwa;
                                            newSklRow.Kod = r.Kod;
                                            newSklRow.Jm = r.Jednostka.Trim();
                                            newSklRow.Uwagi = r.Uwagi;
                                            newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                            RRR.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                        }
                                    }
                                }


                                // These labels are report-wide but set inside the loop. After
                                // several orders they show the last order's remarks and customer
                                // code.
                                RRR.xrLaUwagi.Text = z.Zlecenie.Uwagi1;
                                RRR.xrLaKodKh.Text = z.Zlecenie.KodOdbiorcy;
                                // Opis is the main order's description, set after the components.
                                newZlecRow.Opis = z.Zlecenie.Opis;
                            }
                            RRR.xrLaData.Text = data;
                            RRR.xrBarCode.Text = kod_kr;
                            RRR.xrLaNrZlecenia.Text = nr_zl;
                            RRR.xrLaNazwaPro.Text = nz_me;
                            RRR.xrLaDataWy.Text = data_w;
                            return RRR;
                        }
                    // Template 13 lists operations whose quantity and total time are scaled by the
                    // order quantity. It then lists positive-quantity components with code, name
                    // and net quantity. No header labels are set.
                    case 13:
                        {
                            AppTools.MyMsgBox.Wait("Proszczę czekać... Przygotowuję dane");

                            XtraRe13 RRR = new XtraRe13();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, RRR);
                            RRR.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.dsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            RRR.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Nazwa = z.PelnyNumer;
                                newZlecRow.Wykonawca = pr_wy;
                                // The product appears both combined and in separate code and name
                                // columns, so the layout can use either.
                                newZlecRow.Produkt = z.Produkt.Kod.PadLeft(20) + " " + z.Produkt.Nazwa.Trim();
                                newZlecRow.KodProduktu = z.Produkt.Kod.PadLeft(20);
                                newZlecRow.NazwaProduktu = z.Produkt.Nazwa.Trim();
                                newZlecRow.Wyrob = z.Zlecenie.ProduktGlowny.Kod.PadLeft(20) + " " + z.Zlecenie.ProduktGlowny.Nazwa.Trim();
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.Data = z.DataRozpoczecia.ToShortDateString();
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;
                                RRR.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                int numer = 0;
                                if (z.Produkt != null)
                                {
                                    z.Produkt.Operacje.Sorting.Add(new SortProperty("Kolejnosc", SortingDirection.Ascending));
                                    foreach (XpoZleceniaOperacje r in z.Operacje)
                                    {
                                        numer = numer + 10;
                                        var newOprRow = RRR.dsRapZlec.Operacje.NewOperacjeRow();
                                        newOprRow.Lp = numer;
                                        newOprRow.Id = z.Oid;
                                        newOprRow.Nr = r.NrOperacji;
                                        newOprRow.Nazwa = r.Operacja.Nazwa;
                                        newOprRow.Kolejnosc = r.Kolejnosc;
                                        // Operation quantity is the per-unit quantity times the
                                        // order quantity, rounded to 6 decimals. For example, 2
                                        // per piece for 50 pieces gives 100.
                                        newOprRow.Ilosc = Math.Round(r.Ilosc * z.Ilosc, 6);
                                        newOprRow.Tpz = r.Tpz;
                                        newOprRow.Tj = r.Tj;
                                        // Total time multiplies that quantity by the unit time Tj
                                        // and rounds to 4 decimals, so 2 × 50 × 0.1 gives 10.
                                        newOprRow.Tc = Math.Round(r.Ilosc * z.Ilosc * r.Tj, 4);
                                        // The description comes from the operation definition, not
                                        // from the order operation as in template 9.
                                        newOprRow.Opis = r.Operacja.Opis;
                                        newOprRow.Norma = r.NormaNaGodzine;
                                        newOprRow.Uwagi = r.Uwagi;
                                        RRR.dsRapZlec.Operacje.AddOperacjeRow(newOprRow);
                                    }
                                }
                                numer = 1;
                                if (z.Skladnik != null)
                                {
                                    newZlecRow.Opis = z.Skladnik.Opis;

                                    foreach (XpoZleceniaSkladniki r in z.Skladnik.Skladniki)
                                    {
                                        if (r.Ilosc <= decimal.Zero) { continue; }
                                        var newSklRow = RRR.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        // The padded item code goes into its own Kod column, and
                                        // Nazwa keeps only the trimmed name.
                                        newSklRow.Kod = r.Towar.Kod.PadLeft(20);
                                        newSklRow.Nazwa = r.Towar.Nazwa.Trim();
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                        newSklRow.IloscNetto = (Math.Round(r.IlPotrzeb * r.IloscNetto / r.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);
                                        newSklRow.Jm = r.Jednostka;
                                        RRR.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }

                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia r in z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia))
                                    {
                                        if (r.Ilosc <= decimal.Zero) { continue; }
                                        var newSklRow = RRR.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Kod = r.Kod.PadLeft(20);
                                        newSklRow.Nazwa = r.Nazwa;
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                        newSklRow.IloscNetto = (Math.Round(r.IlPotrzeb * r.IloscNetto / r.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);
                                        newSklRow.Jm = r.Jednostka;
                                        RRR.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }
                                }
                            }
                            // The report is returned without any label taken from the caller's
                            // strings.
                            return RRR;
                        }
                    // Template 14 prints at most five components per order, together with code,
                    // unit and remarks.
                    case 14:
                        {

                            XtraRe14 RRR = new XtraRe14();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, RRR);
                            RRR.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.dsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            RRR.dsRapZlec.Zlecenia.Clear();
                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.KodProduktu = z.Produkt.Kod.Trim();
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Nazwa = z.Produkt.Nazwa.Trim();
                                // Produkt holds the full order number and Nazwa the product name,
                                // which swaps the usage of templates 9 and 13.
                                newZlecRow.Produkt = z.PelnyNumer;
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;
                                // Opis starts as the main order's Uwagi. It is replaced by the
                                // stored component set's description when there is one.
                                newZlecRow.Opis = z.Zlecenie.Uwagi;
                                RRR.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                int numer = 1;
                                if (z.Skladnik != null)
                                {
                                    newZlecRow.Opis = z.Skladnik.Opis;

                                    foreach (XpoZleceniaSkladniki r in z.Skladnik.Skladniki)
                                    {
                                        var newSklRow = RRR.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Nazwa = r.Towar.Nazwa;
                                        newSklRow.Kod = r.Towar.Kod;
                                        newSklRow.Jm = r.Towar.Jednostka.Trim();
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                        RRR.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                        // numer already points at the next Lp, so after the fifth
                                        // row it is 6 and the loop stops. No order gets more than
                                        // five component rows.
                                        if (numer > 5) { break; }
                                    }

                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia r in z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia))
                                    {
                                        // Fallback components without an item view are skipped and
                                        // do not use up one of the five places.
                                        XpoTowView xpoTowView = Db.Sesja.GetObjectByKey<XpoTowView>(r.IdTowaru);
                                        if (xpoTowView == null)
                                        {
                                            continue;
                                        }

                                        XpoTowary z1 = xpoTowView.Towar;
                                        var newSklRow = RRR.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Nazwa = r.Nazwa;
                                        newSklRow.Kod = r.Kod;
                                        newSklRow.Jm = r.Jednostka.Trim();
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                        RRR.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                        // The same five-row limit applies to the fallback list.
                                        if (numer > 5) { break; }
                                    }
                                }
                            }
                            return RRR;
                        }
                    // Template 15 fills the same order, operation and component fields as template
                    // 9, on its own report class.
                    case 15:
                        {
                            AppTools.MyMsgBox.Wait("Proszczę czekać... Przygotowuję dane");

                            XtraRe15 RRR = new XtraRe15();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, RRR);
                            RRR.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.dsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            RRR.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Nazwa = z.PelnyNumer;
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Produkt = z.Produkt.Kod.PadLeft(20) + " " + z.Produkt.Nazwa.Trim();
                                newZlecRow.Wyrob = z.Zlecenie.ProduktGlowny.Kod.PadLeft(20) + " " + z.Zlecenie.ProduktGlowny.Nazwa.Trim();
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.Data = z.DataRozpoczecia.ToShortDateString();
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;
                                RRR.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                int numer = 0;
                                if (z.Produkt != null)
                                {
                                    // Operations are then read from the order's own collection and
                                    // numbered in tens, as in template 9.
                                    z.Produkt.Operacje.Sorting.Add(new SortProperty("Kolejnosc", SortingDirection.Ascending));
                                    foreach (XpoZleceniaOperacje r in z.Operacje)
                                    {
                                        numer = numer + 10;
                                        var newOprRow = RRR.dsRapZlec.Operacje.NewOperacjeRow();
                                        newOprRow.Lp = numer;
                                        newOprRow.Id = z.Oid;
                                        newOprRow.Nr = r.NrOperacji;
                                        newOprRow.Symbol = r.Operacja.Symbol;
                                        newOprRow.Nazwa = r.Operacja.Nazwa;
                                        newOprRow.Tpz = r.Tpz;
                                        newOprRow.Tj = r.Tj;
                                        newOprRow.Opis = r.Opis;
                                        newOprRow.Uwagi = r.Uwagi;
                                        newOprRow.Kolejnosc = r.Kolejnosc;
                                        newOprRow.Norma = r.NormaNaGodzine;
                                        newOprRow.KodKresk = r.KodKresk;
                                        RRR.dsRapZlec.Operacje.AddOperacjeRow(newOprRow);
                                    }
                                }

                                numer = 1;

                                if (z.Skladnik != null)
                                {
                                    newZlecRow.Opis = z.Skladnik.Opis;

                                    foreach (XpoZleceniaSkladniki r in z.Skladnik.Skladniki)
                                    {
                                        // The zero-quantity skip also protects the net-quantity
                                        // division on this line's branch.
                                        if (r.Ilosc <= decimal.Zero) { continue; }
                                        var newSklRow = RRR.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Nazwa = r.Towar.Kod.PadLeft(20) + " " + r.Towar.Nazwa.Trim();
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                        newSklRow.IloscNetto = (Math.Round(r.IlPotrzeb * r.IloscNetto / r.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);
                                        newSklRow.Jm = r.Jednostka;
                                        RRR.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }

                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia r in z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia))
                                    {
                                        if (r.Ilosc <= decimal.Zero) { continue; }
                                        var newSklRow = RRR.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Nazwa = r.Nazwa;
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                        newSklRow.IloscNetto = (Math.Round(r.IlPotrzeb * r.IloscNetto / r.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);
                                        newSklRow.Jm = r.Jednostka;
                                        RRR.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }
                                }
                            }
                            // Only the barcode and order-number labels are set.
                            RRR.xrBarCode.Text = kod_kr;
                            RRR.xrLaNrZlecenia.Text = nr_zl;
                            return RRR;
                        }
                    // Template 16 fills only order rows, one per production order, with main-order
                    // and department data. It adds no components or operations.
                    case 16:
                        {
                            XtraRe16 report = new XtraRe16();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, report);
                            report.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            report.DataSource = report.dsRapZlec;
                            report.DataMember = "Zlecenia";
                            report.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = report.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                // Wyrob is the main product's name, and Nazwa is the main order's
                                // number rather than the production order's.
                                newZlecRow.Wyrob = z.Zlecenie.ProduktGlowny.Nazwa;
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Nazwa = z.Zlecenie.Numer;
                                newZlecRow.KodProduktu = z.Produkt.Kod.Trim();
                                newZlecRow.NazwaProduktu = z.Produkt.Nazwa.Trim();
                                newZlecRow.Produkt = z.PelnyNumer;
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;
                                newZlecRow.Opis = z.Zlecenie.Uwagi;
                                // IloscGlowna is the main order's quantity, while Ilosc is this
                                // production order's own quantity.
                                newZlecRow.IloscGlowna = z.Zlecenie.Ilosc;
                                // GetWydzial may return null. In that case the department column
                                // stays unset and the row is still added.
                                var wydzial = z.GetWydzial();
                                if (wydzial != null)
                                {
                                    newZlecRow.Wydzial = wydzial.Symbol + " " + wydzial.Nazwa;
                                }
                                // The barcode text is the full number without slashes, so "12/3"
                                // gives "123".
                                newZlecRow.KodKresk = z.PelnyNumer.Replace("/", "");
                                report.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                            }

                            return report;
                        }
                    // Template 17 reuses report class XtraRe14. On top of the department
                    // configuration, it then loads the first order's department print variant.
                    case 17:
                        {

                            XtraRe14 RRR = new XtraRe14();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, RRR);
                            if (collZlec != null && collZlec.Count > 0)
                            {
                                // Only the first order's department chooses the variant for the
                                // whole report. Without a department, only the general
                                // configuration applies.
                                var wydzial = (collZlec[0] as XpoZleceniaProdukcyjne).Wydzial;
                                if (wydzial != null)
                                    UI.Utils.Reports.ReportsConfiguration.LoadConfiguration(RRR, wydzial.WariantWydruku);
                            }
                            RRR.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.dsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            RRR.dsRapZlec.Zlecenia.Clear();
                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.KodProduktu = z.Produkt.Kod.Trim();
                                newZlecRow.Nazwa = z.Produkt.Nazwa.Trim();
                                newZlecRow.Produkt = z.PelnyNumer;
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;
                                newZlecRow.Opis = z.Zlecenie.Uwagi;
                                // Uwagi carries the main order's Uwagi1. Opis first gets Uwagi and
                                // may be replaced by the stored component set's description.
                                newZlecRow.Uwagi = z.Zlecenie.Uwagi1;
                                newZlecRow.KodKresk = z.PelnyNumer.Replace("/", "");
                                RRR.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                int numer = 1;
                                if (z.Skladnik != null)
                                {
                                    newZlecRow.Opis = z.Skladnik.Opis;
                                    // Unlike template 14, there is no five-row limit here, so
                                    // every stored component is printed.
                                    foreach (XpoZleceniaSkladniki r in z.Skladnik.Skladniki)
                                    {
                                        var newSklRow = RRR.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Nazwa = r.Towar.Nazwa;
                                        newSklRow.Kod = r.Towar.Kod;
                                        newSklRow.Jm = r.Towar.Jednostka.Trim();
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                        RRR.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }

                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia r in z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia))
                                    {
                                        // Fallback entries without an item view are skipped. Those
                                        // with one are printed from the entry's own fields.
                                        XpoTowView xpoTowView = Db.Sesja.GetObjectByKey<XpoTowView>(r.IdTowaru);
                                        if (xpoTowView == null)
                                        {
                                            continue;
                                        }

                                        XpoTowary z1 = xpoTowView.Towar;
                                        var newSklRow = RRR.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Nazwa = r.Nazwa;
                                        newSklRow.Kod = r.Kod;
                                        newSklRow.Jm = r.Jednostka.Trim();
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                        RRR.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }
                                }
                            }
                            return RRR;
                        }
                    // Template 18 uses report class XtraRe17 with the department variant applied.
                    // It adds department, drawing number, machine, warehouse, drawing
                    // characteristic and per-unit component quantity.
                    case 18:
                        {
                            AppTools.MyMsgBox.Wait("Proszczę czekać... Przygotowuję dane");

                            XtraRe17 RRR = new XtraRe17();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, RRR);
                            if (collZlec != null && collZlec.Count > 0)
                            {
                                var wydzial = (collZlec[0] as XpoZleceniaProdukcyjne).Wydzial;
                                if (wydzial != null)
                                    UI.Utils.Reports.ReportsConfiguration.LoadConfiguration(RRR, wydzial.WariantWydruku);
                            }
                            RRR.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.dsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            // The warehouse table is filled before the loop. The FindByID lookups
                            // on Magazyny further down read from it.
                            Db.Mag.FillMagazyny();
                            RRR.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Nazwa = z.PelnyNumer;
                                newZlecRow.Produkt = z.Produkt.Kod.PadLeft(20) + " " + z.Produkt.Nazwa.Trim();
                                newZlecRow.KodProduktu = z.Produkt.Kod.PadLeft(20);
                                newZlecRow.NazwaProduktu = z.Produkt.Nazwa.Trim();
                                newZlecRow.Wyrob = z.Zlecenie.ProduktGlowny.Kod.PadLeft(20) + " " + z.Zlecenie.ProduktGlowny.Nazwa.Trim();
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.Data = z.DataRozpoczecia.ToShortDateString();
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;
                                // GetWydzial is read twice, once for the symbol and once for the
                                // name.
                                newZlecRow.Wydzial = z.GetWydzial().Symbol;
                                newZlecRow.Uwagi = z.Zlecenie.Uwagi;
                                newZlecRow.Opis = z.Zlecenie.Opis;
                                newZlecRow.Uwagi1 = z.Zlecenie.Uwagi1;
                                newZlecRow.NumerZamowienia = z.Zlecenie.NumerZamowienia;
                                newZlecRow.NumerZamowieniaOryginalny = z.Zlecenie.NumerZamowieniaOryg;
                                newZlecRow.WydzialNazwa = z.GetWydzial().Nazwa;
                                if (z.Produkt != null)
                                {
                                    // Rysunek is the product's drawing number.
                                    newZlecRow.Rysunek = z.Produkt.NrRysunku;
                                }
                                newZlecRow.KodKresk = z.PelnyNumer.Replace("/", "");

                                RRR.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                int numer = 0;
                                if (z.Produkt != null)
                                {
                                    // Replaces the order's operation sorting with ascending
                                    // NrOperacji. Operations then print in operation-number order
                                    // and are numbered 10, 20, 30.
                                    SortingCollection scwfn = new SortingCollection();
                                    scwfn.Add(new SortProperty("NrOperacji", DevExpress.Xpo.DB.SortingDirection.Ascending));
                                    z.Operacje.Sorting = scwfn;


                                    foreach (XpoZleceniaOperacje r in z.Operacje)
                                    {
                                        numer = numer + 10;
                                        var newOprRow = RRR.dsRapZlec.Operacje.NewOperacjeRow();
                                        newOprRow.Lp = numer;
                                        newOprRow.Id = z.Oid;
                                        newOprRow.Nr = r.NrOperacji;
                                        newOprRow.Nazwa = r.Operacja.Nazwa;
                                        newOprRow.Kolejnosc = r.Kolejnosc;
                                        newOprRow.Ilosc = Math.Round(r.Ilosc * z.Ilosc, 6);
                                        newOprRow.Tpz = r.Tpz;
                                        newOprRow.Tj = r.Tj;
                                        newOprRow.Tc = Math.Round(r.Ilosc * z.Ilosc * r.Tj, 4);
                                        newOprRow.Opis = r.Opis;
                                        newOprRow.Uwagi = r.Uwagi;
                                        newOprRow.Norma = r.NormaNaGodzine;
                                        newOprRow.KodKresk = r.KodKresk;
                                        if (r.Maszyny.Count > 0)
                                        {
                                            // Only the first machine linked to the operation is
                                            // shown, as symbol and name with trailing whitespace
                                            // removed.
                                            newOprRow.Maszyna = r.Maszyny[0].Maszyna.Symbol.TrimEnd(System.Array.Empty<char>()) + " "
                                                + r.Maszyny[0].Maszyna.Nazwa.TrimEnd(System.Array.Empty<char>());
                                        }
                                        RRR.dsRapZlec.Operacje.AddOperacjeRow(newOprRow);
                                    }
                                }

                                numer = 1;
                                if (z.Skladnik != null)
                                {
                                    newZlecRow.Opis = z.Skladnik.Opis;

                                    foreach (XpoZleceniaSkladniki r in z.Skladnik.Skladniki)
                                    {
                                        if (r.Ilosc <= decimal.Zero) { continue; }
                                        // Orders with zero or negative quantity get no component
                                        // rows. This protects the per-unit division below.
                                        if (z.Ilosc <= decimal.Zero) { continue; }
                                        var newSklRow = RRR.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Kod = r.Towar.Kod.PadLeft(20);
                                        newSklRow.Nazwa = r.Towar.Nazwa.Trim();
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                        newSklRow.IloscNetto = (Math.Round(r.IlPotrzeb * r.IloscNetto / r.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);
                                        newSklRow.Jm = r.Jednostka;
                                        // Cecha holds the item's "Rysunek" characteristic.
                                        newSklRow.Cecha = r.Towar.GetCecha("Rysunek");
                                        // Per-unit quantity is the needed total divided by the
                                        // order quantity, so 30 needed for 12 pieces gives 2.5,
                                        // rounded to 6 decimals.
                                        newSklRow.IloscJed = (Math.Round(r.IlPotrzeb / z.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);
                                        if (r.Towar != null)
                                        {
                                            // Symbol of the item's own warehouse, looked up in the
                                            // table filled before the loop.
                                            newSklRow.Magazyn = Db.Mag.DsMagazyn.Magazyny.FindByID(r.Towar.MagazynId).Symbol;
                                        }
                                        RRR.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }

                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia r in z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia))
                                    {
                                        if (r.Ilosc <= decimal.Zero) { continue; }
                                        if (z.Ilosc <= decimal.Zero) { continue; }
                                        // The fallback lookup goes through the order's own
                                        // Session. When no view is found, the warehouse and
                                        // drawing columns stay empty and the row is still added.
                                        XpoTowView xpoTowView = z.Session.GetObjectByKey<XpoTowView>(r.IdTowaru);
                                        var newSklRow = RRR.dsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Kod = r.Kod.PadLeft(20);
                                        newSklRow.Nazwa = r.Nazwa;
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                        newSklRow.IloscNetto = (Math.Round(r.IlPotrzeb * r.IloscNetto / r.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);
                                        newSklRow.Jm = r.Jednostka;
                                        newSklRow.IloscJed = (Math.Round(r.IlPotrzeb / z.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);
                                        if (xpoTowView != null && xpoTowView.Towar != null)
                                        {
                                            newSklRow.Magazyn = Db.Mag.DsMagazyn.Magazyny.FindByID(xpoTowView.Towar.MagazynId).Symbol;
                                            newSklRow.Cecha = xpoTowView.Towar.GetCecha("Rysunek");
                                        }
                                        RRR.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }
                                }
                            }
                            return RRR;
                        }
                    // Template 19 combines the DRUK component filter with customer order data read
                    // from the order document, plus department, customer and main product.
                    case 19:
                        {
                            XtraRe19 report = new XtraRe19();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, report);
                            report.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            report.DataSource = report.dsRapZlec;
                            report.DataMember = "Zlecenia";
                            report.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = report.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Nazwa = z.Produkt.Nazwa.Trim();
                                newZlecRow.Produkt = z.Produkt.Kod.Trim() + " - " + z.Ilosc.ToString();
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;


                                // Null order numbers become empty strings, so the row never
                                // carries null for them.
                                newZlecRow.NumerZamowienia = z.Zlecenie.NumerZamowienia ?? string.Empty;
                                newZlecRow.NumerZamowieniaOryginalny = z.Zlecenie.NumerZamowieniaOryg ?? string.Empty;


                                if (z.Zlecenie.IdZamowienia != null)
                                {
                                    // Any exception inside this lookup is swallowed. A failed
                                    // lookup leaves the warehouse and group columns as they were,
                                    // and the report is still built.
                                    try
                                    {
                                        // Loads the customer order document by IdZamowienia to
                                        // read its warehouse and characteristics.
                                        var xpoCechTow = Db.Mag.PobierzDokument(z.Zlecenie.IdZamowienia.Value, string.Empty);
                                        if (xpoCechTow != null)
                                        {
                                            // The warehouse table is filled only when it is still
                                            // empty, so repeated orders do not reload it.
                                            if (Db.Mag.DsMagazyn.Magazyny.Count == 0)
                                                Db.Mag.FillMagazyny();
                                            var magaz = Db.Mag.DsMagazyn.Magazyny.FindByID(xpoCechTow.MagazynId);
                                            newZlecRow.ZamowienieMagazyn = magaz.Nazwa;

                                            // The first order characteristic whose name contains
                                            // "grupa", in any letter case, sets ZamowienieCechy.
                                            foreach (Cecha cecha in xpoCechTow.Cechy)
                                            {
                                                if (cecha.Nazwa.ToLower().Contains("grupa"))
                                                {
                                                    newZlecRow.ZamowienieCechy = cecha.Wartosc;
                                                    break;
                                                }
                                            }


                                            // A product characteristic named exactly "grupa",
                                            // ignoring case, then overrides the value taken from
                                            // the order document.
                                            foreach (CechaStru cechaStru in z.Produkt.Cechy)
                                            {
                                                if (cechaStru.Nazwa.ToLower() == "grupa")
                                                {
                                                    newZlecRow.ZamowienieCechy = cechaStru.Cecha;
                                                    break;
                                                }
                                            }


                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }

                                var w = z.GetWydzial();
                                if (w != null)
                                {
                                    newZlecRow.Wydzial = w.Symbol + " " + w.Nazwa;
                                }
                                // A null customer code or main-product name becomes an empty
                                // string.
                                newZlecRow.ZlecGlKontrahent = z.Zlecenie.KodOdbiorcy ?? "";
                                if (z.Zlecenie.ProduktGlowny != null)
                                {
                                    newZlecRow.ZlecGlProdukt = z.Zlecenie.ProduktGlowny.Nazwa ?? "";
                                }


                                report.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                int numer = 1;
                                if (z.Skladnik != null)
                                {
                                    bool dodacDoWydrukuWszystkieSkladniki = true;


                                    foreach (XpoZleceniaSkladniki skladnikZlecenia in z.Skladnik.Skladniki)
                                    {
                                        if (skladnikZlecenia.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            dodacDoWydrukuWszystkieSkladniki = false;
                                            break;
                                        }
                                    }

                                    newZlecRow.Opis = z.Skladnik.Opis;

                                    foreach (XpoZleceniaSkladniki r in z.Skladnik.Skladniki)
                                    {
                                        // Prints the component when no component is marked DRUK,
                                        // or when this one is marked. This is the same rule as
                                        // template 11, written as a positive condition.
                                        if (dodacDoWydrukuWszystkieSkladniki || r.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            var newSklRow = report.dsRapZlec.Skladniki.NewSkladnikiRow();
                                            newSklRow.Id = z.Oid;
                                            newSklRow.Lp = numer++;
                                            newSklRow.Nazwa = r.Towar.Nazwa;
                                            newSklRow.Kod = r.Towar.Kod;
                                            newSklRow.Jm = r.Towar.Jednostka.Trim();
                                            newSklRow.Uwagi = r.Uwagi;
                                            newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                            report.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                        }

                                    }
                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();
                                    ListaSkladnikowZlecenia coll = z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia);
                                    bool dodacDoWydrukuWszystkieSkladniki = true;

                                    foreach (SkladnikZlecenia skladnikZlecenia in coll)
                                    {
                                        if (skladnikZlecenia.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            dodacDoWydrukuWszystkieSkladniki = false;
                                            break;
                                        }
                                    }

                                    foreach (SkladnikZlecenia r in coll)
                                    {
                                        if (dodacDoWydrukuWszystkieSkladniki || r.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            var newSklRow = report.dsRapZlec.Skladniki.NewSkladnikiRow();
                                            newSklRow.Id = z.Oid;
                                            newSklRow.Lp = numer++;
                                            newSklRow.Nazwa = r.Nazwa;
                                            newSklRow.Kod = r.Kod;
                                            newSklRow.Jm = r.Jednostka.Trim();
                                            newSklRow.Uwagi = r.Uwagi;
                                            newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                            report.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                        }
                                    }
                                }
                                // The label is overwritten for each order, so it ends with the
                                // last order's Uwagi1.
                                report.xrLaUwagi.Text = z.Zlecenie.Uwagi1;
                            }
                            // Header labels are copied from the caller's date, barcode, number,
                            // name and completion-date strings.
                            report.xrLaData.Text = data;
                            report.xrBarCode.Text = kod_kr;
                            report.xrLaNrZlecenia.Text = nr_zl;
                            report.xrLaNazwaPro.Text = nz_me;
                            report.xrLaDataWy.Text = data_w;
                            return report;
                        }
                    // Template 20 repeats template 19 without the customer order lookup and
                    // without the order-number columns.
                    case 20:
                        {
                            XtraRe20 report = new XtraRe20();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, report);
                            report.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            report.DataSource = report.dsRapZlec;
                            report.DataMember = "Zlecenia";
                            report.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = report.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Nazwa = z.Produkt.Nazwa.Trim();
                                newZlecRow.Produkt = z.Produkt.Kod.Trim() + " - " + z.Ilosc.ToString();
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;

                                var w = z.GetWydzial();
                                if (w != null)
                                {
                                    newZlecRow.Wydzial = w.Symbol + " " + w.Nazwa;
                                }
                                newZlecRow.ZlecGlKontrahent = z.Zlecenie.KodOdbiorcy ?? "";
                                if (z.Zlecenie.ProduktGlowny != null)
                                {
                                    newZlecRow.ZlecGlProdukt = z.Zlecenie.ProduktGlowny.Nazwa ?? "";
                                }
                                report.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                int numer = 1;
                                if (z.Skladnik != null)
                                {
                                    bool dodacDoWydrukuWszystkieSkladniki = true;
                                    foreach (XpoZleceniaSkladniki skladnikZlecenia in z.Skladnik.Skladniki)
                                    {
                                        if (skladnikZlecenia.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            dodacDoWydrukuWszystkieSkladniki = false;
                                            break;
                                        }
                                    }

                                    newZlecRow.Opis = z.Skladnik.Opis;
                                    foreach (XpoZleceniaSkladniki r in z.Skladnik.Skladniki)
                                    {
                                        if (dodacDoWydrukuWszystkieSkladniki || r.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            var newSklRow = report.dsRapZlec.Skladniki.NewSkladnikiRow();
                                            newSklRow.Id = z.Oid;
                                            newSklRow.Lp = numer++;
                                            newSklRow.Nazwa = r.Towar.Nazwa;
                                            newSklRow.Kod = r.Towar.Kod;
                                            newSklRow.Jm = r.Towar.Jednostka.Trim();
                                            newSklRow.Uwagi = r.Uwagi;
                                            newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                            report.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                        }
                                    }
                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();
                                    ListaSkladnikowZlecenia coll = z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia);
                                    bool dodacDoWydrukuWszystkieSkladniki = true;

                                    foreach (SkladnikZlecenia skladnikZlecenia in coll)
                                    {
                                        if (skladnikZlecenia.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            dodacDoWydrukuWszystkieSkladniki = false;
                                            break;
                                        }
                                    }


                                    foreach (SkladnikZlecenia r in coll)
                                    {
                                        if (dodacDoWydrukuWszystkieSkladniki || r.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            var newSklRow = report.dsRapZlec.Skladniki.NewSkladnikiRow();
                                            newSklRow.Id = z.Oid;
                                            newSklRow.Lp = numer++;
                                            newSklRow.Nazwa = r.Nazwa;
                                            newSklRow.Kod = r.Kod;
                                            newSklRow.Jm = r.Jednostka.Trim();
                                            newSklRow.Uwagi = r.Uwagi;
                                            newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                            report.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                        }
                                    }
                                }
                                report.xrLaUwagi.Text = z.Zlecenie.Uwagi1;
                            }
                            report.xrLaData.Text = data;
                            report.xrBarCode.Text = kod_kr;
                            report.xrLaNrZlecenia.Text = nr_zl;
                            report.xrLaNazwaPro.Text = nz_me;
                            report.xrLaDataWy.Text = data_w;
                            return report;
                        }
                    // Template 21 follows template 20. It sets today's date and the full number as
                    // barcode and number, and applies no header labels from the caller.
                    case 21:
                        {
                            XtraRe21 report = new XtraRe21();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, report);

                            report.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            report.DataSource = report.dsRapZlec;
                            // No DataMember is set here, unlike the other dataset templates.
                            report.dsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = report.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Nazwa = z.Produkt.Nazwa.Trim();
                                newZlecRow.Produkt = z.Produkt.Kod.Trim() + " - " + z.Ilosc.ToString();
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                // The date column is the current local date when the card is
                                // prepared, not a caller argument.
                                newZlecRow.Data = DateTime.Now.ToShortDateString();
                                // KodKresk keeps the slashes here, unlike templates that strip
                                // them.
                                newZlecRow.KodKresk = z.PelnyNumer;
                                newZlecRow.Numer = z.PelnyNumer;
                                newZlecRow.Status = z.StanZlecenia;
                                var w = z.GetWydzial();
                                if (w != null)
                                {
                                    newZlecRow.Wydzial = w.Symbol + " " + w.Nazwa;
                                }
                                newZlecRow.ZlecGlKontrahent = z.Zlecenie.KodOdbiorcy ?? "";
                                if (z.Zlecenie.ProduktGlowny != null)
                                {
                                    newZlecRow.ZlecGlProdukt = z.Zlecenie.ProduktGlowny.Nazwa ?? "";
                                }
                                report.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                int numer = 1;
                                if (z.Skladnik != null)
                                {
                                    bool dodacDoWydrukuWszystkieSkladniki = true;
                                    foreach (XpoZleceniaSkladniki skladnikZlecenia in z.Skladnik.Skladniki)
                                    {
                                        if (skladnikZlecenia.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            dodacDoWydrukuWszystkieSkladniki = false;
                                            break;
                                        }
                                    }

                                    newZlecRow.Opis = z.Skladnik.Opis;
                                    foreach (XpoZleceniaSkladniki r in z.Skladnik.Skladniki)
                                    {
                                        if (dodacDoWydrukuWszystkieSkladniki || r.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            var newSklRow = report.dsRapZlec.Skladniki.NewSkladnikiRow();
                                            newSklRow.Id = z.Oid;
                                            newSklRow.Lp = numer++;
                                            newSklRow.Nazwa = r.Towar.Nazwa;
                                            newSklRow.Kod = r.Towar.Kod;
                                            newSklRow.Jm = r.Towar.Jednostka.Trim();
                                            newSklRow.Uwagi = r.Uwagi;
                                            newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                            report.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                        }
                                    }
                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();
                                    ListaSkladnikowZlecenia coll = z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia);
                                    bool dodacDoWydrukuWszystkieSkladniki = true;

                                    foreach (SkladnikZlecenia skladnikZlecenia in coll)
                                    {
                                        if (skladnikZlecenia.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            dodacDoWydrukuWszystkieSkladniki = false;
                                            break;
                                        }
                                    }

                                    foreach (SkladnikZlecenia r in coll)
                                    {
                                        if (dodacDoWydrukuWszystkieSkladniki || r.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            var newSklRow = report.dsRapZlec.Skladniki.NewSkladnikiRow();
                                            newSklRow.Id = z.Oid;
                                            newSklRow.Lp = numer++;
                                            newSklRow.Nazwa = r.Nazwa;
                                            newSklRow.Kod = r.Kod;
                                            newSklRow.Jm = r.Jednostka.Trim();
                                            newSklRow.Uwagi = r.Uwagi;
                                            newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                            report.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                        }
                                    }
                                }
                                report.xrLaUwagi.Text = z.Zlecenie.Uwagi1;
                            }
                            return report;
                        }
                    // Template 22 builds one card for the main order of the first production
                    // order. It gathers all that main order's production orders, collects and
                    // sorts their operations, and sums components that share a code into one row.
                    case 22:
                        {
                            // The configuration window is shown modally before the report is
                            // built. Its PokazNazwe, PokazOpis and PokazUwagi flags shape each
                            // operation name below.
                            var konfiguracja = new Alrizo.UI.Reports.KonfiguracjaWydrukuKartyZlecenia();
                            konfiguracja.ShowDialog();

                            XtraRe22 report = new XtraRe22();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, report);
                            report.DsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            report.DataSource = report.DsRapZlec;
                            report.DataMember = "Zlecenia";
                            report.DsRapZlec.Zlecenia.Clear();
                            // A single order row is created for the whole main order, instead of
                            // one per production order.
                            var newZlecRow = report.DsRapZlec.Zlecenia.NewZleceniaRow();
                            newZlecRow.Wykonawca = pr_wy;

                            XpoZlecenia z = null;
                            if (collZlec != null && collZlec.Count > 0)
                            {

                                // Only the first production order's main order is used. Its
                                // production orders are queried again below, independent of the
                                // rest of collZlec.
                                z = ((XpoZleceniaProdukcyjne)collZlec[0]).Zlecenie;
                            }
                            if (z != null)
                            {
                                // Queries every production order of that main order with a
                                // non-null Towar from Db.Sesja. Results are sorted by main order
                                // number, then by sub-order number, which fixes the order in which
                                // operations and components are read.
                                XPCollection<XpoZleceniaProdukcyjne> XlRRR = new XPCollection<XpoZleceniaProdukcyjne>(Db.Sesja,
                                    CriteriaOperator.And(
                                        new BinaryOperator("Zlecenie", z),
                                        new NotOperator(new NullOperator("Towar"))
                                    ),
                                    new SortProperty("Zlecenie.Numer", DevExpress.Xpo.DB.SortingDirection.Ascending),
                                    new SortProperty("Numer", DevExpress.Xpo.DB.SortingDirection.Ascending)
                                );

                                if (z.ProduktGlowny != null)
                                {
                                    newZlecRow.Rysunek = z.ProduktGlowny.NrRysunku;
                                }
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Nazwa = z.Numer;
                                // An additional number, when present, replaces the main number in
                                // both Nazwa and Numer.
                                if (!string.IsNullOrEmpty(z.DodatkowyNumer))
                                {
                                    newZlecRow.Nazwa = z.DodatkowyNumer;
                                    newZlecRow.Numer = z.DodatkowyNumer;
                                }
                                if (z.ProduktGlowny != null)
                                {
                                    newZlecRow.Produkt = z.ProduktGlowny.Nazwa.Trim();
                                    newZlecRow.Wyrob = z.ProduktGlowny.Kod.Trim();
                                }
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.Data = z.DataPrzyjecia.ToShortDateString();
                                newZlecRow.DataZak = z.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.Status;
                                newZlecRow.Opis = z.Opis;
                                newZlecRow.NazwaWariantu = z.NazwaWariantu;
                                if (!string.IsNullOrEmpty(z.Uwagi1)) // Uwagi techniczne
                                {
                                    newZlecRow.Uwagi = z.Uwagi1;
                                }
                                newZlecRow.NumerZamowienia = string.IsNullOrEmpty(z.NumerZamowienia) ? string.Empty : z.NumerZamowienia;
                                report.DsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                // numer counts operation Lp in tens and numer1 counts component Lp
                                // while collecting. Both values are replaced when the rows are
                                // renumbered after collection.
                                int numer = 0, numer1 = 1;
                                // listaSkl finds an existing row by item code for merging.
                                // listaSort holds the same row objects, kept ordered by code for
                                // output.
                                Dictionary<string, Alrizo.UI.Reports.DsRapZlecenia.SkladnikiRow> listaSkl = new Dictionary<string, Alrizo.UI.Reports.DsRapZlecenia.SkladnikiRow>();
                                SortedList<string, Alrizo.UI.Reports.DsRapZlecenia.SkladnikiRow> listaSort = new SortedList<string, Alrizo.UI.Reports.DsRapZlecenia.SkladnikiRow>();
                                List<Alrizo.UI.Reports.DsRapZlecenia.OperacjeRow> listaOper = new List<Alrizo.UI.Reports.DsRapZlecenia.OperacjeRow>();
                                List<Alrizo.UI.Reports.DsRapZlecenia.PolaWlasneRow> listaPolWl = new List<Alrizo.UI.Reports.DsRapZlecenia.PolaWlasneRow>();
                                List<Alrizo.UI.Reports.DsRapZlecenia.PolaWlasneProduktuZleceniaRow> listaPolaWlasne = new List<Alrizo.UI.Reports.DsRapZlecenia.PolaWlasneProduktuZleceniaRow>();

                                // Custom field rows for the main order's product are gathered into
                                // listaPolaWlasne and added to the dataset after the loop.
                                DodajPolaWlasneRozszerzoneIStandardoweDlaProduktuZlecenia(report, listaPolaWlasne, z);

                                var Num = "000000";
                                foreach (XpoZleceniaProdukcyjne r in XlRRR)
                                {
                                    // The barcode column is overwritten for each sub-order, so it
                                    // ends as the last sub-order's full number without slashes.
                                    newZlecRow.KodKresk = r.PelnyNumer.Replace("/", "");
                                    if (r.Produkt != null)
                                    {
                                        SortingCollection scwfn = new SortingCollection();
                                        scwfn.Add(new SortProperty("NrOperacji", DevExpress.Xpo.DB.SortingDirection.Ascending));
                                        r.Operacje.Sorting = scwfn;

                                        foreach (XpoZleceniaOperacje rR in r.Operacje)
                                        {
                                            numer = numer + 10;


                                            var newOprRow = report.DsRapZlec.Operacje.NewOperacjeRow();
                                            newOprRow.Lp = numer;
                                            // Id is the main order's Oid, matching the single
                                            // order row, so operations from every sub-order attach
                                            // to it.
                                            newOprRow.Id = z.Oid;
                                            newOprRow.Nr = rR.NrOperacji;
                                            newOprRow.Norma = rR.NormaNaGodzine;

                                            // Numery operacji muszą być jednakowej długości
                                            if (newOprRow.Nr.Length < 6)
                                            {
                                                // Zero-pads the number to six characters, so "30"
                                                // becomes "000030". Numbers of six or more
                                                // characters stay unchanged.
                                                newOprRow.Nr = Num.Substring(0, 6 - newOprRow.Nr.Length) + newOprRow.Nr;
                                            }
                                            // Prefixes the sub-order number, adding a leading zero
                                            // below 10. Sub-order 2 and "000030" give "02000030",
                                            // so operations of different sub-orders sort into
                                            // separate runs.
                                            newOprRow.Nr = (r.Numer < 10 ? "0" + r.Numer : r.Numer.ToString()) + newOprRow.Nr;

                                            newOprRow.Symbol = rR.Operacja.Symbol.Trim();
                                            // Nazwa is rebuilt from the parts the window allows.
                                            // Each part ends with "/".
                                            newOprRow.Nazwa = string.Empty;
                                            if (konfiguracja.PokazNazwe)
                                            {
                                                newOprRow.Nazwa = rR.Operacja.Nazwa.Trim() + "/";
                                            }
                                            if (konfiguracja.PokazOpis)
                                            {
                                                newOprRow.Nazwa = newOprRow.Nazwa + rR.Opis.Trim() + "/";
                                            }
                                            if (konfiguracja.PokazUwagi)
                                            {
                                                newOprRow.Nazwa = newOprRow.Nazwa + rR.Uwagi.Trim() + "/";
                                            }
                                            // Removes the trailing slash left by the last part.
                                            // Name Cut and description Edge give "Cut/Edge/", then
                                            // "Cut/Edge". With no part chosen the name stays
                                            // empty.
                                            if (newOprRow.Nazwa.Length > 0)
                                            {
                                                newOprRow.Nazwa = newOprRow.Nazwa.Substring(0, newOprRow.Nazwa.Length - 1);
                                            }
                                            newOprRow.Tj = rR.Tj;
                                            // Total time uses the sub-order quantity, so 2 per
                                            // piece, 50 pieces and Tj 0.1 give 10. The Ilosc
                                            // column keeps the unscaled per-unit quantity.
                                            newOprRow.Tc = Math.Round(rR.Ilosc * r.Ilosc * rR.Tj, 4);
                                            newOprRow.Ilosc = rR.Ilosc;
                                            newOprRow.Tpz = rR.Tpz;
                                            newOprRow.Opis = rR.Opis;
                                            newOprRow.Uwagi = rR.Uwagi;
                                            newOprRow.Kolejnosc = rR.Kolejnosc;
                                            newOprRow.KodKresk = rR.KodKresk;
                                            // Operations go to a list instead of the table, so
                                            // they can be sorted across all sub-orders first.
                                            listaOper.Add(newOprRow);
                                        }
                                    }
                                    int magGalaKod = Param.GetMagId(Types.RodzajMagazynu.Gala);
                                    int magWyrobKod = Param.GetMagId(Types.RodzajMagazynu.Wyroby);
                                    if (r.Skladnik != null)
                                    {
                                        newZlecRow.Opis = r.Skladnik.Opis;
                                        // Item view of the sub-order's product. It is passed to
                                        // the custom field helper for every new component of this
                                        // sub-order.
                                        var towView = r.Produkt.TowarWidok;
                                        foreach (XpoZleceniaSkladniki rs in r.Skladnik.Skladniki)
                                        {
                                            // Components with zero or negative unit quantity are
                                            // skipped, which also guards the net-quantity
                                            // divisions below.
                                            if (rs.Ilosc <= 0) { continue; }
                                            Alrizo.UI.Reports.DsRapZlecenia.SkladnikiRow newSklRow = null;
                                            bool scalono = false;
                                            // A code already seen in this or an earlier sub-order
                                            // is merged into the existing row instead of creating
                                            // a new one.
                                            if (listaSkl.ContainsKey(rs.Towar.Kod))
                                            {
                                                newSklRow = listaSkl[rs.Towar.Kod];
                                                {
                                                    // The running total is stored as padded text, so it
                                                    // is trimmed and parsed back. For example, "
                                                    // 12.000" plus a new 3 gives 15. An empty string
                                                    // counts as 0.
                                                    var old = string.IsNullOrEmpty(newSklRow.Ilosc.Trim()) ? 0 : System.Convert.ToDecimal(newSklRow.Ilosc.Trim());
                                                    var oldNetto = string.IsNullOrEmpty(newSklRow.IloscNetto.Trim()) ? 0 : System.Convert.ToDecimal(newSklRow.IloscNetto.Trim());

                                                    newSklRow.Ilosc = (old + (rs.IlPotrzeb)).ToString(formatIlosci).PadLeft(12);


                                                    // Net quantity accumulates the same way, adding this
                                                    // component's per-needed-quantity net amount.
                                                    newSklRow.IloscNetto = (oldNetto + (Math.Round(rs.IlPotrzeb * rs.IloscNetto / rs.Ilosc, 6))).ToString(formatIlosci).PadLeft(12);




                                                }
                                                scalono = true;
                                            }
                                            if (!scalono)
                                            {
                                                newSklRow = report.DsRapZlec.Skladniki.NewSkladnikiRow();
                                                // A new component row gets the main order's Oid and
                                                // remembers the first component's Oid as
                                                // IdSkladnika. Later merges keep both values.
                                                newSklRow.Id = z.Oid;
                                                newSklRow.IdSkladnika = rs.Oid;
                                                newSklRow.Lp = numer1++;
                                                newSklRow.Nazwa = rs.Towar.Nazwa.Trim();
                                                newSklRow.Symbol = rs.Towar.Kod;
                                                // Items of type P get " (***)" placed before their
                                                // remarks.
                                                if (rs.Towar.TypSkladnika == "P")
                                                {
                                                    newSklRow.Uwagi = " (***)";
                                                }
                                                newSklRow.Uwagi += rs.Uwagi;

                                                newSklRow.Ilosc = rs.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                                newSklRow.IloscNetto = (Math.Round(rs.IlPotrzeb * rs.IloscNetto / rs.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);




                                                newSklRow.Jm = rs.Towar.Jednostka;
                                                // Adding the same code twice to these lists would
                                                // throw. The ContainsKey check above sends repeats
                                                // to the merge path, so each code is added once.
                                                listaSort.Add(rs.Towar.Kod, newSklRow);
                                                listaSkl.Add(rs.Towar.Kod, newSklRow);

                                                decimal stan;
                                                decimal stanRes;
                                                // Stock is read once per code, when its row is first
                                                // created, from the warehouse ZleceniaSerwis chooses
                                                // for this item and sub-order. Merged quantities do
                                                // not re-read it.
                                                Db.Mag.GetStan(ZleceniaSerwis.PobierzMagazynDlaTowaru(rs.Towar, r), rs.Towar.TowId, out stan, out stanRes);
                                                newSklRow.Stan = stan;

                                                // Custom fields for component rows are collected in
                                                // listaPolWl and added to the dataset after the
                                                // loop.
                                                DodajPolaWlasneRozszerzoneIStandardoweDlaSkladnikowZlecenia(report, listaPolWl, newSklRow, towView);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        r.Zlecenie.GetSklad();


                                        foreach (SkladnikZlecenia rr in r.Zlecenie.GetList(r.Zlecenie.SkladnikiZlecenia))
                                        {
                                            if (rr.Ilosc <= 0) { continue; }
                                            Alrizo.UI.Reports.DsRapZlecenia.SkladnikiRow newSklRow = null;
                                            bool scalono = false;
                                            {
                                                // The fallback list merges by its own code in the
                                                // same way, sharing listaSkl with the stored path.
                                                if (listaSkl.ContainsKey(rr.Kod))
                                                {
                                                    newSklRow = listaSkl[rr.Kod];
                                                    var old = string.IsNullOrEmpty(newSklRow.Ilosc.Trim()) ? 0 : System.Convert.ToDecimal(newSklRow.Ilosc.Trim());
                                                    var oldNetto = string.IsNullOrEmpty(newSklRow.IloscNetto.Trim()) ? 0 : System.Convert.ToDecimal(newSklRow.IloscNetto.Trim());

                                                    newSklRow.Ilosc = (old + (rr.IlPotrzeb)).ToString(formatIlosci).PadLeft(12);

                                                    newSklRow.IloscNetto = (oldNetto + (Math.Round(rr.IlPotrzeb * rr.IloscNetto / rr.Ilosc, 6))).ToString(formatIlosci).PadLeft(12);

                                                    scalono = true;
                                                }
                                                if (!scalono)
                                                {

                                                    newSklRow = report.DsRapZlec.Skladniki.NewSkladnikiRow();
                                                    newSklRow.Id = z.Oid;
                                                    newSklRow.IdSkladnika = rr.Id;
                                                    newSklRow.Lp = numer1++;
                                                    newSklRow.Nazwa = rr.Nazwa.Trim();
                                                    newSklRow.Symbol = rr.Kod;
                                                    if (rr.Typ == "P")
                                                    {
                                                        newSklRow.Uwagi = " (***)";
                                                    }
                                                    newSklRow.Uwagi += rr.Uwagi;

                                                    newSklRow.Ilosc = rr.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                                    newSklRow.IloscNetto = (Math.Round(rr.IlPotrzeb * rr.IloscNetto / rr.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);

                                                    newSklRow.Jm = rr.Jednostka;
                                                    listaSort.Add(rr.Kod, newSklRow);
                                                    listaSkl.Add(rr.Kod, newSklRow);


                                                    // Fallback components reach stock through the item
                                                    // view. Without a view, the stock stays 0 and the
                                                    // helper receives a null view.
                                                    XpoTowView xpoTowView = r.Session.GetObjectByKey<XpoTowView>(rr.IdTowaru);
                                                    decimal stan1 = 0;
                                                    decimal stanRes1 = 0;
                                                    if (xpoTowView != null)
                                                    {
                                                        Db.Mag.GetStan(ZleceniaSerwis.PobierzMagazynDlaTowaru(xpoTowView.Towar, r), xpoTowView.TowId, out stan1, out stanRes1);
                                                    }

                                                    newSklRow.Stan = stan1;

                                                    DodajPolaWlasneRozszerzoneIStandardoweDlaSkladnikowZlecenia(report, listaPolWl, newSklRow, xpoTowView);
                                                }
                                            }
                                        }
                                    }
                                }
                                // The counters are reset before the collected rows are numbered
                                // for output.
                                numer = 0;
                                numer1 = 1;
                                // Components are added in code order from the sorted list and
                                // numbered 1, 2, 3 in that order, replacing the Lp set while
                                // collecting.
                                foreach (var item in listaSort.Values)
                                {
                                    item.Lp = numer1++;
                                    report.DsRapZlec.Skladniki.AddSkladnikiRow(item);
                                }
                                foreach (var item in listaPolWl)
                                {
                                    report.DsRapZlec.PolaWlasne.AddPolaWlasneRow(item);
                                }
                                foreach (var item in listaPolaWlasne)
                                {
                                    report.DsRapZlec.PolaWlasneProduktuZlecenia.AddPolaWlasneProduktuZleceniaRow(item);
                                }
                                // Operations are sorted with CompareOperacjeRow and then numbered
                                // consecutively from 1, replacing the tens used while collecting.
                                listaOper.Sort(CompareOperacjeRow);
                                foreach (var item in listaOper)
                                {
                                    numer++;
                                    item.Lp = numer;
                                    report.DsRapZlec.Operacje.AddOperacjeRow(item);
                                }
                                // The barcode label is the main order number without slashes. The
                                // number label keeps the slashes.
                                report.xrBarCode.Text = z.Numer.Replace("/", "");
                                report.xrLaNrZlecenia.Text = z.Numer;

                                //Wydrukować Zleceniodawcę/prowadzącego sprawę

                                string prowadzacySprawe = "BRAK";
                                // Falls back to "BRAK" when the main order record or its employee
                                // code is missing.
                                if (z.ZlecenieGlowne != null && z.ZlecenieGlowne.KodPracownika != null)
                                {
                                    prowadzacySprawe = z.ZlecenieGlowne.KodPracownika.ImieNazwisko;
                                }

                                report.xrLabelNazwaOsobyProwadzacej.Text = prowadzacySprawe;

                                // Runs after all data rows are in place and receives the window's
                                // settings.
                                report.InicjalizujPoZaladowaniuDanych(konfiguracja);
                            }
                            // If the first production order had no main order, the report is
                            // returned with empty tables.
                            return report;
                        }
                    // Template 24 returns no report. It passes every component, stored or
                    // fallback, to a separate window together with its order, then shows that
                    // window modally.
                    case 24:
                        {
                            var raport24 = new Alrizo.UI.Reports.Raport24();
                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                if (z.Skladnik != null)
                                {
                                    foreach (XpoZleceniaSkladniki r in z.Skladnik.Skladniki)
                                    {

                                        raport24.Add(r, z);
                                    }

                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia r in z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia))
                                    {

                                        raport24.Add(r, z);
                                    }
                                }
                            }
                            raport24.ShowDialog();
                            // break leads to the return null after the switch. Nothing threw, so
                            // the finally block still stamps print dates.
                            break;
                        }
                    // Template 23 follows template 18. It takes the batch size from the order
                    // variant and uses it for the net quantity of stored components.
                    case 23:
                        {

                            AppTools.MyMsgBox.Wait("Proszczę czekać... Przygotowuję dane");

                            XtraRe23 RRR = new XtraRe23();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, RRR);
                            RRR.DsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.DsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            // The warehouse table is filled before any FindByID lookup in the
                            // loop.
                            Db.Mag.FillMagazyny();
                            RRR.DsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.DsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Nazwa = z.PelnyNumer;
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Produkt = z.Produkt.Kod.PadLeft(20) + " " + z.Produkt.Nazwa.Trim();
                                newZlecRow.KodProduktu = z.Produkt.Kod.PadLeft(20);
                                newZlecRow.NazwaProduktu = z.Produkt.Nazwa.Trim();
                                newZlecRow.Wyrob = z.Produkt.Kod.PadLeft(20);
                                newZlecRow.Rysunek = z.Produkt.NrRysunku;
                                newZlecRow.Numer = z.PelnyNumer;
                                newZlecRow.Wyrob = z.Zlecenie.ProduktGlowny.Kod.PadLeft(20) + " " + z.Zlecenie.ProduktGlowny.Nazwa.Trim();
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.Data = z.DataRozpoczecia.ToShortDateString();
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;
                                newZlecRow.Wydzial = z.GetWydzial().Nazwa;

                                if (z.Produkt != null)
                                {
                                    newZlecRow.Rysunek = z.Produkt.NrRysunku;
                                }
                                newZlecRow.KodKresk = z.PelnyNumer.Replace("/", "");
                                // Batch size defaults to 1, and any value of 1 or less is raised
                                // to 1, so quantities are never scaled down or zeroed by it.
                                decimal wielPar = 1;
                                var wariant = z.WariantZlecenia;
                                if (wariant != null)
                                {
                                    wielPar = wariant.WielkoscPartii;
                                }
                                if (wielPar <= 1M)
                                {
                                    wielPar = 1;
                                }
                                // The report's WielkoscPartii is set for each order, so it keeps
                                // the last order's value.
                                RRR.WielkoscPartii = wielPar;

                                RRR.DsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                int numer = 0;
                                if (z.Produkt != null)
                                {
                                    SortingCollection scwfn = new SortingCollection();
                                    scwfn.Add(new SortProperty("NrOperacji", DevExpress.Xpo.DB.SortingDirection.Ascending));
                                    z.Operacje.Sorting = scwfn;


                                    foreach (XpoZleceniaOperacje r in z.Operacje)
                                    {
                                        numer = numer + 10;
                                        var newOprRow = RRR.DsRapZlec.Operacje.NewOperacjeRow();
                                        newOprRow.Lp = numer;
                                        newOprRow.Id = z.Oid;
                                        newOprRow.Nr = r.NrOperacji;
                                        newOprRow.Nazwa = r.Operacja.Nazwa;
                                        newOprRow.Kolejnosc = r.Kolejnosc;
                                        newOprRow.Ilosc = Math.Round(r.Ilosc * z.Ilosc, 6);
                                        newOprRow.Tpz = r.Tpz;
                                        newOprRow.Tj = r.Tj;
                                        newOprRow.Tc = Math.Round(r.Ilosc * z.Ilosc * r.Tj, 4);
                                        newOprRow.Opis = r.Opis;
                                        newOprRow.Uwagi = r.Uwagi;
                                        newOprRow.Norma = r.NormaNaGodzine;
                                        if (r.Maszyny.Count > 0)
                                        {
                                            newOprRow.Maszyna = r.Maszyny[0].Maszyna.Symbol.TrimEnd(System.Array.Empty<char>()) + " "
                                                + r.Maszyny[0].Maszyna.Nazwa.TrimEnd(System.Array.Empty<char>());
                                        }
                                        newOprRow.KodKresk = r.KodKresk;
                                        RRR.DsRapZlec.Operacje.AddOperacjeRow(newOprRow);
                                    }
                                }

                                numer = 1;
                                if (z.Skladnik != null)
                                {
                                    newZlecRow.Opis = z.Skladnik.Opis;

                                    foreach (XpoZleceniaSkladniki r in z.Skladnik.Skladniki)
                                    {
                                        if (r.Ilosc <= decimal.Zero) { continue; }
                                        if (z.Ilosc <= decimal.Zero) { continue; }
                                        var newSklRow = RRR.DsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Kod = r.Towar.Kod.PadLeft(20);
                                        newSklRow.Nazwa = r.Towar.Nazwa.Trim();
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                        // For stored components, net quantity is the unit quantity
                                        // times the batch size, with no rounding. For example, 0.5
                                        // per unit and batch 20 give 10. The fallback branch keeps
                                        // the per-needed-quantity formula.
                                        newSklRow.IloscNetto = (r.Ilosc * wielPar).ToString(formatIlosci).PadLeft(12);
                                        newSklRow.Jm = r.Jednostka;
                                        newSklRow.Cecha = r.Towar.GetCecha("Rysunek");
                                        newSklRow.IloscJed = (Math.Round(r.IlPotrzeb / z.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);

                                        if (r.Towar != null)
                                        {
                                            newSklRow.Magazyn = Db.Mag.DsMagazyn.Magazyny.FindByID(r.Towar.MagazynId).Symbol;
                                        }
                                        RRR.DsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }

                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia r in z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia))
                                    {
                                        if (r.Ilosc <= decimal.Zero) { continue; }
                                        if (z.Ilosc <= decimal.Zero) { continue; }
                                        XpoTowView xpoTowView = z.Session.GetObjectByKey<XpoTowView>(r.IdTowaru);
                                        var newSklRow = RRR.DsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Kod = r.Kod.PadLeft(20);
                                        newSklRow.Nazwa = r.Nazwa;
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                        newSklRow.IloscNetto = (Math.Round(r.IlPotrzeb * r.IloscNetto / r.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);
                                        newSklRow.Jm = r.Jednostka;
                                        newSklRow.IloscJed = (Math.Round(r.IlPotrzeb / z.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);
                                        if (xpoTowView != null && xpoTowView.Towar != null)
                                        {
                                            newSklRow.Magazyn = Db.Mag.DsMagazyn.Magazyny.FindByID(xpoTowView.Towar.MagazynId).Symbol;
                                            newSklRow.Cecha = xpoTowView.Towar.GetCecha("Rysunek");
                                        }
                                        RRR.DsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }
                                }
                            }
                            // Only the barcode and order-number labels are set from the caller's
                            // strings.
                            RRR.xrBarCode.Text = kod_kr;
                            RRR.xrLaNrZlecenia.Text = nr_zl;
                            return RRR;
                        }
                    // Template 25 is laid out like template 23 but takes the batch size from the
                    // product. It adds operation symbol, piece rate, cost centre and a padded
                    // Symbol column, and sets no labels.
                    case 25:
                        {
                            AppTools.MyMsgBox.Wait("Proszczę czekać... Przygotowuję dane");

                            var RRR = new XtraBRIVIRIO();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, RRR);
                            RRR.DsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.DsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            Db.Mag.FillMagazyny();
                            RRR.DsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.DsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Nazwa = z.PelnyNumer;
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Produkt = z.Produkt.Kod.PadLeft(20) + " " + z.Produkt.Nazwa.Trim();
                                newZlecRow.KodProduktu = z.Produkt.Kod.PadLeft(20);
                                newZlecRow.NazwaProduktu = z.Produkt.Nazwa.Trim();
                                newZlecRow.Wyrob = z.Produkt.Kod.PadLeft(20);
                                newZlecRow.Rysunek = z.Produkt.NrRysunku;
                                newZlecRow.Numer = z.PelnyNumer;
                                newZlecRow.Wyrob = z.Zlecenie.ProduktGlowny.Kod.PadLeft(20) + " " + z.Zlecenie.ProduktGlowny.Nazwa.Trim();
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.Data = z.DataRozpoczecia.ToShortDateString();
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;
                                newZlecRow.Wydzial = z.GetWydzial().Nazwa;

                                if (z.Produkt != null)
                                {
                                    newZlecRow.Rysunek = z.Produkt.NrRysunku;
                                }
                                newZlecRow.KodKresk = z.PelnyNumer.Replace("/", "");
                                // The batch size comes from the product rather than from the order
                                // variant. Values of 1 or less become 1.
                                decimal wielPar = z.Produkt.WielkoscPartii;
                                if (wielPar <= 1M)
                                {
                                    wielPar = 1;
                                }

                                RRR.DsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                int numer = 0;
                                if (z.Produkt != null)
                                {
                                    SortingCollection scwfn = new SortingCollection();
                                    scwfn.Add(new SortProperty("NrOperacji", DevExpress.Xpo.DB.SortingDirection.Ascending));
                                    z.Operacje.Sorting = scwfn;


                                    foreach (XpoZleceniaOperacje r in z.Operacje)
                                    {
                                        numer = numer + 10;
                                        var newOprRow = RRR.DsRapZlec.Operacje.NewOperacjeRow();
                                        newOprRow.Lp = numer;
                                        newOprRow.Id = z.Oid;
                                        newOprRow.KodKresk = r.KodKresk;
                                        newOprRow.Symbol = r.Operacja.Symbol;
                                        newOprRow.Nr = r.NrOperacji;
                                        newOprRow.Nazwa = r.Operacja.Nazwa;
                                        newOprRow.Kolejnosc = r.Kolejnosc;
                                        newOprRow.Ilosc = Math.Round(r.Ilosc * z.Ilosc, 6);
                                        newOprRow.Tpz = r.Tpz;
                                        newOprRow.Tj = r.Tj;
                                        newOprRow.Tc = Math.Round(r.Ilosc * z.Ilosc * r.Tj, 4);
                                        newOprRow.Opis = r.Opis;
                                        newOprRow.Uwagi = r.Uwagi;
                                        newOprRow.Norma = r.NormaNaGodzine;
                                        // The piece rate and cost centre columns are filled only
                                        // in this template's operation rows.
                                        newOprRow.StawkaAkordowa = r.StawkaAkord;
                                        newOprRow.MPK = r.MiejscePowstawaniaKosztow;
                                        if (r.Maszyny.Count > 0)
                                        {
                                            newOprRow.Maszyna = r.Maszyny[0].Maszyna.Symbol.TrimEnd(System.Array.Empty<char>()) + " "
                                                + r.Maszyny[0].Maszyna.Nazwa.TrimEnd(System.Array.Empty<char>());
                                        }
                                        RRR.DsRapZlec.Operacje.AddOperacjeRow(newOprRow);
                                    }
                                }

                                numer = 1;
                                if (z.Skladnik != null)
                                {
                                    newZlecRow.Opis = z.Skladnik.Opis;

                                    foreach (XpoZleceniaSkladniki r in z.Skladnik.Skladniki)
                                    {
                                        if (r.Ilosc <= decimal.Zero) { continue; }
                                        if (z.Ilosc <= decimal.Zero) { continue; }
                                        var newSklRow = RRR.DsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Kod = r.Towar.Kod.PadLeft(20);
                                        // Symbol repeats the padded item code so the layout can
                                        // bind either column.
                                        newSklRow.Symbol = r.Towar.Kod.PadLeft(20);
                                        newSklRow.Nazwa = r.Towar.Nazwa.Trim();
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                        // Net quantity uses the product batch size, so unit
                                        // quantity 0.25 with batch 40 gives 10.
                                        newSklRow.IloscNetto = (r.Ilosc * wielPar).ToString(formatIlosci).PadLeft(12);
                                        newSklRow.Jm = r.Jednostka;
                                        newSklRow.Cecha = r.Towar.GetCecha("Rysunek");
                                        newSklRow.IloscJed = (Math.Round(r.IlPotrzeb / z.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);

                                        if (r.Towar != null)
                                        {
                                            newSklRow.Magazyn = Db.Mag.DsMagazyn.Magazyny.FindByID(r.Towar.MagazynId).Symbol;
                                        }
                                        RRR.DsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }

                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia r in z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia))
                                    {
                                        if (r.Ilosc <= decimal.Zero) { continue; }
                                        if (z.Ilosc <= decimal.Zero) { continue; }
                                        XpoTowView xpoTowView = z.Session.GetObjectByKey<XpoTowView>(r.IdTowaru);
                                        var newSklRow = RRR.DsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Kod = r.Kod.PadLeft(20);
                                        newSklRow.Symbol = r.Kod.PadLeft(20);
                                        newSklRow.Nazwa = r.Nazwa;
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                        newSklRow.IloscNetto = (Math.Round(r.IlPotrzeb * r.IloscNetto / r.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);
                                        newSklRow.Jm = r.Jednostka;
                                        newSklRow.IloscJed = (Math.Round(r.IlPotrzeb / z.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);
                                        if (xpoTowView != null && xpoTowView.Towar != null)
                                        {
                                            newSklRow.Magazyn = Db.Mag.DsMagazyn.Magazyny.FindByID(xpoTowView.Towar.MagazynId).Symbol;
                                            newSklRow.Cecha = xpoTowView.Towar.GetCecha("Rysunek");
                                        }
                                        RRR.DsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }
                                }
                            }
                            return RRR;
                        }
                    // Template 26 collects operations and merges components by code across all
                    // production orders in the collection into one report. It works like template
                    // 22 but without a main-order query or a configuration window.
                    case 26:
                        {
                            var dll = new RapModelMaking();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, dll);
                            dll.DsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            dll.DataSource = dll.DsRapZlec;
                            dll.DataMember = "Zlecenia";
                            dll.DsRapZlec.Zlecenia.Clear();
                            // Counters and merge lists live outside the order loop, so merging and
                            // numbering span the whole collection.
                            var numer = 0;
                            var numer1 = 1;
                            Dictionary<string, Alrizo.UI.Reports.DsRapZlecenia.SkladnikiRow> listaSkl = new Dictionary<string, Alrizo.UI.Reports.DsRapZlecenia.SkladnikiRow>();
                            SortedList<string, Alrizo.UI.Reports.DsRapZlecenia.SkladnikiRow> listaSort = new SortedList<string, Alrizo.UI.Reports.DsRapZlecenia.SkladnikiRow>();
                            List<Alrizo.UI.Reports.DsRapZlecenia.OperacjeRow> listaOper = new List<Alrizo.UI.Reports.DsRapZlecenia.OperacjeRow>();
                            var Num = "000000";
                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = dll.DsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Rysunek = z.Produkt.NrRysunku;
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Nazwa = z.PelnyNumer;
                                newZlecRow.Produkt = z.Produkt.Nazwa.Trim();
                                newZlecRow.Wyrob = z.Produkt.Kod.Trim();
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.Data = z.Zlecenie.DataPrzyjecia.ToShortDateString();
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;
                                newZlecRow.Opis = z.Zlecenie.Opis;
                                // For a main production order, the variant name comes from the
                                // main order. Otherwise it comes from the stored component set's
                                // variant, when there is one.
                                if (z.ZlecenieGlowne)
                                {
                                    newZlecRow.NazwaWariantu = z.Zlecenie.NazwaWariantu;
                                }
                                else if (z.Skladnik != null)
                                {
                                    newZlecRow.NazwaWariantu = z.Skladnik.Wariant.Nazwa;
                                }
                                newZlecRow.Uwagi = z.Zlecenie.Uwagi;
                                newZlecRow.NumerZamowienia = string.IsNullOrEmpty(z.Zlecenie.NumerZamowienia) ? string.Empty : z.Zlecenie.NumerZamowienia;
                                newZlecRow.Numer = z.PelnyNumer;
                                dll.DsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                // The barcode label is set for each order, so it ends with the
                                // last order's number without slashes.
                                dll.xrBarCode.Text = z.PelnyNumer.Replace("/", "");
                                newZlecRow.KodKresk = z.PelnyNumer.Replace("/", "");
                                if (z.Produkt != null)
                                {
                                    SortingCollection scwfn = new SortingCollection();
                                    scwfn.Add(new SortProperty("NrOperacji", DevExpress.Xpo.DB.SortingDirection.Ascending));
                                    z.Operacje.Sorting = scwfn;

                                    foreach (XpoZleceniaOperacje r in z.Operacje)
                                    {
                                        numer = numer + 10;


                                        var newOprRow = dll.DsRapZlec.Operacje.NewOperacjeRow();
                                        newOprRow.Lp = numer;
                                        // Operation rows keep their own production order's Oid,
                                        // unlike template 22, which uses the main order's.
                                        newOprRow.Id = z.Oid;
                                        newOprRow.Nr = r.NrOperacji;
                                        newOprRow.Norma = r.NormaNaGodzine;

                                        // Numery operacji muszą być jednakowej długości
                                        if (newOprRow.Nr.Length < 6)
                                        {
                                            newOprRow.Nr = Num.Substring(0, 6 - newOprRow.Nr.Length) + newOprRow.Nr;
                                        }
                                        // The prefix comes from this production order's number,
                                        // padded to two digits below 10, so orders 3 and 12 give
                                        // "03" and "12".
                                        newOprRow.Nr = (z.Numer < 10 ? "0" + z.Numer : z.Numer.ToString()) + newOprRow.Nr;

                                        newOprRow.Symbol = r.Operacja.Symbol.Trim();
                                        newOprRow.Nazwa = r.Operacja.Nazwa.Trim();
                                        newOprRow.Tpz = r.Tpz;
                                        newOprRow.Tj = r.Tj;
                                        newOprRow.Opis = r.Opis;
                                        newOprRow.Uwagi = r.Uwagi;
                                        newOprRow.Kolejnosc = r.Kolejnosc;
                                        newOprRow.KodKresk = r.KodKresk;
                                        listaOper.Add(newOprRow);
                                    }
                                }
                                int magGalaKod = Param.GetMagId(Types.RodzajMagazynu.Gala);
                                int magWyrobKod = Param.GetMagId(Types.RodzajMagazynu.Wyroby);
                                if (z.Skladnik != null)
                                {
                                    newZlecRow.Opis = z.Skladnik.Opis;
                                    foreach (XpoZleceniaSkladniki r in z.Skladnik.Skladniki)
                                    {
                                        if (r.Ilosc <= 0) { continue; }
                                        Alrizo.UI.Reports.DsRapZlecenia.SkladnikiRow newSklRow = null;
                                        bool scalono = false;
                                        if (listaSkl.ContainsKey(r.Towar.Kod))
                                        {
                                            // A merged row keeps the Id of the order in which its
                                            // code first appeared, so later orders add only to its
                                            // quantities.
                                            newSklRow = listaSkl[r.Towar.Kod];
                                            {
                                                var old = string.IsNullOrEmpty(newSklRow.Ilosc.Trim()) ? 0 : System.Convert.ToDecimal(newSklRow.Ilosc.Trim());
                                                var oldNetto = string.IsNullOrEmpty(newSklRow.IloscNetto.Trim()) ? 0 : System.Convert.ToDecimal(newSklRow.IloscNetto.Trim());

                                                newSklRow.Ilosc = (old + (r.IlPotrzeb)).ToString(formatIlosci).PadLeft(12);
                                                newSklRow.IloscNetto = (oldNetto + (Math.Round(r.IlPotrzeb * r.IloscNetto / r.Ilosc, 6))).ToString(formatIlosci).PadLeft(12);
                                            }
                                            scalono = true;
                                        }
                                        if (!scalono)
                                        {
                                            newSklRow = dll.DsRapZlec.Skladniki.NewSkladnikiRow();
                                            newSklRow.Id = z.Oid;


                                            newSklRow.Lp = numer1++;
                                            newSklRow.Nazwa = r.Towar.Nazwa.Trim();
                                            newSklRow.Symbol = r.Towar.Kod;
                                            if (r.Towar.TypSkladnika == "P")
                                            {
                                                newSklRow.Uwagi = " (***)";
                                            }
                                            newSklRow.Uwagi += r.Uwagi;

                                            newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                            newSklRow.IloscNetto = (Math.Round(r.IlPotrzeb * r.IloscNetto / r.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);

                                            newSklRow.Jm = r.Towar.Jednostka;
                                            listaSort.Add(r.Towar.Kod, newSklRow);
                                            listaSkl.Add(r.Towar.Kod, newSklRow);
                                        }
                                    }

                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();


                                    foreach (SkladnikZlecenia r in z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia))
                                    {
                                        if (r.Ilosc <= 0) { continue; }
                                        Alrizo.UI.Reports.DsRapZlecenia.SkladnikiRow newSklRow = null;
                                        bool scalono = false;
                                        {
                                            if (listaSkl.ContainsKey(r.Kod))
                                            {
                                                newSklRow = listaSkl[r.Kod];
                                                var old = string.IsNullOrEmpty(newSklRow.Ilosc.Trim()) ? 0 : System.Convert.ToDecimal(newSklRow.Ilosc.Trim());
                                                var oldNetto = string.IsNullOrEmpty(newSklRow.IloscNetto.Trim()) ? 0 : System.Convert.ToDecimal(newSklRow.IloscNetto.Trim());

                                                newSklRow.Ilosc = (old + (r.IlPotrzeb)).ToString(formatIlosci).PadLeft(12);
                                                newSklRow.IloscNetto = (oldNetto + (Math.Round(r.IlPotrzeb * r.IloscNetto / r.Ilosc, 6))).ToString(formatIlosci).PadLeft(12);
                                                scalono = true;
                                            }
                                            if (!scalono)
                                            {

                                                newSklRow = dll.DsRapZlec.Skladniki.NewSkladnikiRow();
                                                newSklRow.Id = z.Oid;


                                                newSklRow.Lp = numer1++;
                                                newSklRow.Nazwa = r.Nazwa.Trim();
                                                newSklRow.Symbol = r.Kod;
                                                if (r.Typ == "P")
                                                {
                                                    newSklRow.Uwagi = " (***)";
                                                }
                                                newSklRow.Uwagi += r.Uwagi;

                                                newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                                newSklRow.IloscNetto = (Math.Round(r.IlPotrzeb * r.IloscNetto / r.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);

                                                newSklRow.Jm = r.Jednostka;
                                                listaSort.Add(r.Kod, newSklRow);
                                                listaSkl.Add(r.Kod, newSklRow);
                                            }
                                        }
                                    }
                                }
                            }


                            // Final numbering follows template 22: components in code order from
                            // 1, operations sorted by CompareOperacjeRow and numbered from 1.
                            numer = 0;
                            numer1 = 1;
                            foreach (var item in listaSort.Values)
                            {
                                item.Lp = numer1++;
                                dll.DsRapZlec.Skladniki.AddSkladnikiRow(item);
                            }
                            listaOper.Sort(CompareOperacjeRow);
                            foreach (var item in listaOper)
                            {
                                numer++;
                                item.Lp = numer;
                                dll.DsRapZlec.Operacje.AddOperacjeRow(item);
                            }
                            return dll;
                        }
                    // Template 27 follows template 23. It also adds, for each operation, the
                    // components it uses in the SkladnikiOperacji table, linked to the operation
                    // through its Oid.
                    case 27:
                        {
                            AppTools.MyMsgBox.Wait("Proszczę czekać... Przygotowuję dane");

                            var RRR = new RapEvrinix();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, RRR);
                            RRR.DsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.DsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            Db.Mag.FillMagazyny();
                            RRR.DsRapZlec.Zlecenia.Clear();

                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.DsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Nazwa = z.PelnyNumer;
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Produkt = z.Produkt.Kod.PadLeft(20) + " " + z.Produkt.Nazwa.Trim();
                                newZlecRow.KodProduktu = z.Produkt.Kod.PadLeft(20);
                                newZlecRow.NazwaProduktu = z.Produkt.Nazwa.Trim();
                                newZlecRow.Wyrob = z.Produkt.Kod.PadLeft(20);
                                newZlecRow.Rysunek = z.Produkt.NrRysunku;
                                newZlecRow.Numer = z.PelnyNumer;
                                newZlecRow.Wyrob = z.Zlecenie.ProduktGlowny.Kod.PadLeft(20) + " " + z.Zlecenie.ProduktGlowny.Nazwa.Trim();
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.Data = z.DataRozpoczecia.ToShortDateString();
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;
                                newZlecRow.Wydzial = z.GetWydzial().Nazwa;

                                if (z.Produkt != null)
                                {
                                    newZlecRow.Rysunek = z.Produkt.NrRysunku;
                                }
                                newZlecRow.KodKresk = z.PelnyNumer.Replace("/", "");
                                decimal wielPar = 1;
                                var wariant = z.WariantZlecenia;
                                if (wariant != null)
                                {
                                    wielPar = wariant.WielkoscPartii;
                                }
                                if (wielPar <= 1M)
                                {
                                    wielPar = 1;
                                }
                                RRR.WielkoscPartii = wielPar;

                                RRR.DsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                int numer = 0;
                                if (z.Produkt != null)
                                {
                                    SortingCollection scwfn = new SortingCollection();
                                    scwfn.Add(new SortProperty("NrOperacji", DevExpress.Xpo.DB.SortingDirection.Ascending));
                                    z.Operacje.Sorting = scwfn;


                                    foreach (XpoZleceniaOperacje r in z.Operacje)
                                    {
                                        numer = numer + 10;
                                        var newOprRow = RRR.DsRapZlec.Operacje.NewOperacjeRow();
                                        newOprRow.Lp = numer;
                                        newOprRow.Id = z.Oid;
                                        newOprRow.Nr = r.NrOperacji;
                                        newOprRow.Nazwa = r.Operacja.Nazwa;
                                        newOprRow.Kolejnosc = r.Kolejnosc;
                                        newOprRow.Ilosc = Math.Round(r.Ilosc * z.Ilosc, 6);
                                        newOprRow.Tpz = r.Tpz;
                                        newOprRow.Tj = r.Tj;
                                        newOprRow.Tc = Math.Round(r.Ilosc * z.Ilosc * r.Tj, 4);
                                        newOprRow.Opis = r.Opis;
                                        newOprRow.Uwagi = r.Uwagi;
                                        newOprRow.Norma = r.NormaNaGodzine;
                                        if (r.Maszyny.Count > 0)
                                        {
                                            newOprRow.Maszyna = r.Maszyny[0].Maszyna.Symbol.TrimEnd(System.Array.Empty<char>()) + " "
                                                + r.Maszyny[0].Maszyna.Nazwa.TrimEnd(System.Array.Empty<char>());
                                        }
                                        // IdOperacji is set before the row is added. It also
                                        // serves as the link for this operation's component rows.
                                        newOprRow.IdOperacji = r.Oid;

                                        RRR.DsRapZlec.Operacje.AddOperacjeRow(newOprRow);

                                        // Per-operation component numbering restarts at 1 for each
                                        // operation.
                                        int numer1 = 1;
                                        foreach (var skl in r.Skladniki)
                                        {
                                            var newSklRow1 = RRR.DsRapZlec.SkladnikiOperacji.NewSkladnikiOperacjiRow();
                                            newSklRow1.IdOperacji = newOprRow.IdOperacji;
                                            newSklRow1.Lp = numer1++;
                                            newSklRow1.Kod = skl.Skladnik.Kod.PadLeft(20);
                                            newSklRow1.Symbol = skl.Skladnik.Kod.PadLeft(20);
                                            newSklRow1.Nazwa = skl.Skladnik.Nazwa.Trim();
                                            // The quantity is the stored amount times the batch
                                            // size, rounded to the item's precision and written
                                            // with plain ToString instead of formatIlosci. For
                                            // example, 0.25 × 8 at precision 2 gives "2.00".
                                            newSklRow1.Ilosc = Math.Round(skl.Ilosc * wielPar, skl.Skladnik.GetPrecyzja()).ToString();
                                            newSklRow1.Jm = skl.Skladnik.Jednostka;
                                            RRR.DsRapZlec.SkladnikiOperacji.AddSkladnikiOperacjiRow(newSklRow1);
                                        }
                                    }
                                }

                                numer = 1;
                                if (z.Skladnik != null)
                                {
                                    newZlecRow.Opis = z.Skladnik.Opis;

                                    foreach (XpoZleceniaSkladniki r in z.Skladnik.Skladniki)
                                    {
                                        if (r.Ilosc <= decimal.Zero) { continue; }
                                        if (z.Ilosc <= decimal.Zero) { continue; }
                                        var newSklRow = RRR.DsRapZlec.Skladniki.NewSkladnikiRow();
                                        newSklRow.Id = z.Oid;
                                        newSklRow.Lp = numer++;
                                        newSklRow.Kod = r.Towar.Kod.PadLeft(20);
                                        newSklRow.Symbol = r.Towar.Kod.PadLeft(20);
                                        newSklRow.Nazwa = r.Towar.Nazwa.Trim();
                                        newSklRow.Uwagi = r.Uwagi;
                                        newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                        newSklRow.IloscNetto = (r.Ilosc * wielPar).ToString(formatIlosci).PadLeft(12);
                                        newSklRow.Jm = r.Jednostka;
                                        newSklRow.Cecha = r.Towar.GetCecha("Rysunek");
                                        newSklRow.IloscJed = (Math.Round(r.IlPotrzeb / z.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);

                                        if (r.Towar != null)
                                        {
                                            newSklRow.Magazyn = Db.Mag.DsMagazyn.Magazyny.FindByID(r.Towar.MagazynId).Symbol;
                                        }
                                        RRR.DsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }

                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia r in z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia))
                                    {
                                        if (r.Ilosc <= decimal.Zero) { continue; }
                                        if (z.Ilosc <= decimal.Zero) { continue; }
                                        XpoTowView xpoTowView = z.Session.GetObjectByKey<XpoTowView>(r.IdTowaru);
                                        var newSklRow = RRR.DsRapZlec.Skladniki.NewSkladnikiRow();
                                        if (xpoTowView != null)
                                        {
                                            newSklRow.Id = z.Oid;
                                            newSklRow.Lp = numer++;
                                            newSklRow.Kod = r.Kod.PadLeft(20);
                                            newSklRow.Symbol = r.Kod.PadLeft(20);
                                            newSklRow.Nazwa = r.Nazwa;
                                            newSklRow.Uwagi = r.Uwagi;
                                            newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12);
                                            // Fallback net quantity is the unit quantity times the
                                            // batch size, rounded to the item's precision, then
                                            // formatted and padded.
                                            newSklRow.IloscNetto = (Math.Round(r.Ilosc * wielPar, xpoTowView.Towar.GetPrecyzja())).ToString(formatIlosci).PadLeft(12);
                                            newSklRow.Jm = r.Jednostka;
                                            newSklRow.IloscJed = (Math.Round(r.IlPotrzeb / z.Ilosc, 6)).ToString(formatIlosci).PadLeft(12);

                                            // The null-conditional leaves Magazyn null when the
                                            // item's warehouse id is not in the table.
                                            newSklRow.Magazyn = Db.Mag.DsMagazyn.Magazyny.FindByID(xpoTowView.Towar.MagazynId)?.Symbol;
                                            newSklRow.Cecha = xpoTowView.Towar.GetCecha("Rysunek");
                                        }
                                        RRR.DsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                    }
                                }
                            }
                            RRR.xrBarCode.Text = kod_kr;
                            RRR.xrLaNrZlecenia.Text = nr_zl;
                            return RRR;
                        }
                    // Template 28 binds a list of model objects instead of a dataset, after
                    // choosing which configuration variant to load.
                    case 28:
                        {
                            var RRR = new Alrizo.UI.Reports.RaportDlaZlecen();
                            // Variant selection runs only when the caller passed no variant. It
                            // starts from the first order's department variant, or an empty string
                            // when there is no department.
                            if (collZlec != null && collZlec.Count > 0 && wariantKonfigu == null)
                            {
                                wariantKonfigu = "";
                                var zlecenieProdukcyjne = collZlec[0] as XpoZleceniaProdukcyjne;
                                var wydzial = zlecenieProdukcyjne.Wydzial;
                                if (wydzial != null)
                                {
                                    wariantKonfigu = wydzial.WariantWydruku;
                                }

                                // Configurations are looked up for the report's runtime type
                                // through the first order's session.
                                var kServ = new Alrizo.Baza.Serwisy.KonfiguracjeSerwis(zlecenieProdukcyjne.Session);
                                var c = kServ.ZwrocKonfigiDlaTypu(RRR.GetType());
                                // With more than one configuration for this report and the global
                                // setting not forcing the default, the user chooses one.
                                // Cancelling keeps the department variant.
                                if (c.Count > 1 && !Alrizo.Baza.KonfigAplikacjiGlobalny.PobierzKonfig().WybierzDomyslnaKonfiguracjeDlaWydruku)
                                {
                                    var wyborWariantu = new Alrizo.Baza.Forms.WyborWariantuKonfiguracjiView(c);
                                    if (wyborWariantu.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                    {
                                        wariantKonfigu = wyborWariantu.WybranaKonfiguracj.WariantKonfigu;
                                    }
                                }
                            }

                            // A null or empty variant loads nothing, so the report keeps its
                            // built-in layout.
                            if (!string.IsNullOrEmpty(wariantKonfigu))
                                UI.Utils.Reports.ReportsConfiguration.LoadConfiguration(RRR, wariantKonfigu);

                            // The model list is built from all orders in the collection by
                            // ZaladujDaneRaportuZeZlecenProdukcyjnych.
                            List<UI.Modele.RaportyZlecen.ZlecenieRaport> dataSource = ZaladujDaneRaportuZeZlecenProdukcyjnych(collZlec.Cast<XpoZleceniaProdukcyjne>().ToList());

                            // Diagnostic dump, done only when the app setting equals "True"
                            // exactly, the value of bool.TrueString. The data source is serialised
                            // to JSON in a folder beside the executable. Any failure is logged and
                            // the report is still returned.
                            if (System.Configuration.ConfigurationManager.AppSettings["debugSerializujZrodloRaportow"] == bool.TrueString)
                            {
                                try
                                {
                                    string jsonSer = Newtonsoft.Json.JsonConvert.SerializeObject(dataSource);

                                    // The folder path is the executable's directory with
                                    // "/raportyPrzykladoweDane" appended. Path.Combine receives
                                    // that single string.
                                    var folder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "/raportyPrzykladoweDane");
                                    if (!System.IO.Directory.Exists(folder))
                                    {
                                        System.IO.Directory.CreateDirectory(folder);
                                    }
                                    // The file name is fixed, so each dump overwrites the previous
                                    // one.
                                    System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "OgolnyRaportDlaZlecen.json"), jsonSer);
                                }
                                catch (Exception ex)
                                {
                                    logger.Error(ex.ToString());
                                }
                            }

                            RRR.DataSource = dataSource;
                            return RRR;
                        }
                    // Template 29 always throws. The catch block clears needUpdate, so no print
                    // dates are stamped, and the exception reaches the caller.
                    case 29:
                        {
                            throw new Exception("Wydruk Raltanor został usunięty - proszę o kontakt");
                        }
                    // Template 30 follows template 19. It adds barcodes, product notes, the
                    // product description and the operator name.
                    case 30:
                        {
                            RaportMitarix RRR = new RaportMitarix();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, RRR);
                            RRR.dsRapZlec = new Alrizo.UI.Reports.DsRapZlecenia();
                            RRR.DataSource = RRR.dsRapZlec;
                            RRR.DataMember = "Zlecenia";
                            RRR.dsRapZlec.Zlecenia.Clear();
                            foreach (XpoZleceniaProdukcyjne z in collZlec)
                            {
                                Alrizo.UI.Reports.DsRapZlecenia.ZleceniaRow newZlecRow;
                                newZlecRow = RRR.dsRapZlec.Zlecenia.NewZleceniaRow();
                                newZlecRow.Id = z.Oid;
                                newZlecRow.Wykonawca = pr_wy;
                                newZlecRow.Nazwa = z.Produkt.Nazwa.Trim();
                                newZlecRow.KodProduktu = z.Produkt.Kod.Trim();
                                newZlecRow.Produkt = z.Produkt.Kod.Trim() + " - " + z.Ilosc.ToString();
                                // Barcode of the product's item view, stored in the first
                                // additional field.
                                newZlecRow.DodatkowePole1 = z.Produkt.TowarWidok.KodKreskowy;
                                newZlecRow.Uwagi = z.Zlecenie.Uwagi1;
                                newZlecRow.UwagiDoProduktu = z.Produkt.Notatki;
                                newZlecRow.Opis = z.Produkt.Opis;
                                newZlecRow.Ilosc = z.Ilosc;
                                newZlecRow.DataZak = z.Zlecenie.DataWysylki.ToShortDateString();
                                newZlecRow.Status = z.StanZlecenia;
                                // The operator comes from Db.Mag and is the same on every row.
                                newZlecRow.Operator = Db.Mag.Operator;

                                newZlecRow.NumerZamowienia = z.Zlecenie.NumerZamowienia ?? string.Empty;
                                newZlecRow.NumerZamowieniaOryginalny = z.Zlecenie.NumerZamowieniaOryg ?? string.Empty;


                                if (z.Zlecenie.IdZamowienia != null)
                                {
                                    try
                                    {
                                        var xpoCechTow = Db.Mag.PobierzDokument(z.Zlecenie.IdZamowienia.Value, string.Empty);
                                        if (xpoCechTow != null)
                                        {
                                            if (Db.Mag.DsMagazyn.Magazyny.Count == 0)
                                                Db.Mag.FillMagazyny();
                                            var magaz = Db.Mag.DsMagazyn.Magazyny.FindByID(xpoCechTow.MagazynId);
                                            newZlecRow.ZamowienieMagazyn = magaz.Nazwa;

                                            foreach (Cecha cecha in xpoCechTow.Cechy)
                                            {
                                                if (cecha.Nazwa.ToLower().Contains("grupa"))
                                                {
                                                    newZlecRow.ZamowienieCechy = cecha.Wartosc;
                                                    break;
                                                }
                                            }


                                            foreach (CechaStru cechaStru in z.Produkt.Cechy)
                                            {
                                                if (cechaStru.Nazwa.ToLower() == "grupa")
                                                {
                                                    newZlecRow.ZamowienieCechy = cechaStru.Cecha;
                                                    break;
                                                }
                                            }


                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }

                                var w = z.GetWydzial();
                                if (w != null)
                                {
                                    newZlecRow.Wydzial = w.Symbol + " " + w.Nazwa;
                                }
                                newZlecRow.ZlecGlKontrahent = z.Zlecenie.KodOdbiorcy ?? "";
                                if (z.Zlecenie.ProduktGlowny != null)
                                {
                                    newZlecRow.ZlecGlProdukt = z.Zlecenie.ProduktGlowny.Nazwa ?? "";
                                }


                                RRR.dsRapZlec.Zlecenia.AddZleceniaRow(newZlecRow);
                                int numer = 1;
                                if (z.Skladnik != null)
                                {
                                    bool dodacDoWydrukuWszystkieSkladniki = true;
                                    foreach (XpoZleceniaSkladniki skladnikZlecenia in z.Skladnik.Skladniki)
                                    {
                                        if (skladnikZlecenia.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            dodacDoWydrukuWszystkieSkladniki = false;
                                            break;
                                        }
                                    }

                                    newZlecRow.Opis = z.Skladnik.Opis;

                                    foreach (XpoZleceniaSkladniki r in z.Skladnik.Skladniki)
                                    {
                                        if (dodacDoWydrukuWszystkieSkladniki || r.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            var newSklRow = RRR.dsRapZlec.Skladniki.NewSkladnikiRow();
                                            newSklRow.Id = z.Oid;
                                            newSklRow.Lp = numer++;
                                            newSklRow.Nazwa = r.Towar.Nazwa;
                                            newSklRow.Kod = r.Towar.Kod;
                                            newSklRow.Jm = r.Towar.Jednostka.Trim();
                                            // Component remarks and the item's notes are joined
                                            // directly, with no separator between them.
                                            newSklRow.Uwagi = r.Uwagi + r.Towar.Notatki;
                                            newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                            newSklRow.KodKreskowy = r.Towar.TowarWidok.KodKreskowy;
                                            RRR.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                        }

                                    }
                                }
                                else
                                {
                                    z.Zlecenie.GetSklad();
                                    ListaSkladnikowZlecenia coll = z.Zlecenie.GetList(z.Zlecenie.SkladnikiZlecenia);


                                    bool dodacDoWydrukuWszystkieSkladniki = true;

                                    foreach (SkladnikZlecenia skladnikZlecenia in coll)
                                    {
                                        if (skladnikZlecenia.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            dodacDoWydrukuWszystkieSkladniki = false;
                                            break;
                                        }
                                    }

                                    foreach (SkladnikZlecenia r in coll)
                                    {
                                        if (dodacDoWydrukuWszystkieSkladniki || r.Uwagi.ToUpper().Contains("DRUK"))
                                        {
                                            var newSklRow = RRR.dsRapZlec.Skladniki.NewSkladnikiRow();
                                            newSklRow.Id = z.Oid;
                                            newSklRow.Lp = numer++;
                                            newSklRow.Nazwa = r.Nazwa;
                                            newSklRow.Kod = r.Kod;
                                            newSklRow.Jm = r.Jednostka.Trim();
                                            newSklRow.Uwagi = r.Uwagi;
                                            newSklRow.Ilosc = r.IlPotrzeb.ToString(formatIlosci).PadLeft(12) + " " + r.Jednostka.Trim();
                                            // Fallback entries carry their own barcode field.
                                            newSklRow.KodKreskowy = r.KodKreskowy;
                                            RRR.dsRapZlec.Skladniki.AddSkladnikiRow(newSklRow);
                                        }
                                    }
                                }
                                // Opis ends as the main order's description, replacing the
                                // component set's description assigned above.
                                newZlecRow.Opis = z.Zlecenie.Opis;
                            }
                            // Header labels match template 19: date, barcode, number, name and
                            // completion date.
                            RRR.xrLaData.Text = data;
                            RRR.xrBarCode.Text = kod_kr;
                            RRR.xrLaNrZlecenia.Text = nr_zl;
                            RRR.xrLaNazwaPro.Text = nz_me;
                            RRR.xrLaDataWy.Text = data_w;
                            return RRR;
                        }
                    // Template 31 builds model objects grouped by main order and asks the user,
                    // per production order, which operations to print. It reads stock and
                    // reservations for every component.
                    case 31:
                        {
                            AppTools.MyMsgBox.Wait("Proszczę czekać... Przygotowuję dane");
                            var report = new Alrizo.UI.Reports.RapCyretor();
                            ZaladujKonfiguracjeRaportuNaWydziale(collZlec, report);

                            List<UI.Modele.RaportyZlecen.ZlecenieRaport> zlecenieList = new List<UI.Modele.RaportyZlecen.ZlecenieRaport>();
                            // The list is bound before it is filled. Items added to it in the loop
                            // are what the report shows.
                            report.DataSource = zlecenieList;

                            // Warehouses are loaded before stock is read.
                            Db.Mag.FillMagazyny();
                            int magGalaKod = Param.GetMagId(Types.RodzajMagazynu.Gala);
                            int magWyrobKod = Param.GetMagId(Types.RodzajMagazynu.Wyroby);

                            Dictionary<string, UI.Modele.RaportyZlecen.ZlecenieRaport> zlecenieRaportDict = new Dictionary<string, UI.Modele.RaportyZlecen.ZlecenieRaport>();

                            foreach (XpoZleceniaProdukcyjne zp in collZlec)
                            {
                                UI.Modele.RaportyZlecen.ZlecenieRaport zlecenieRaport = null;
                                // Production orders sharing a main order number go under one
                                // ZlecenieRaport, in the order their main orders first appear.
                                if (!zlecenieRaportDict.ContainsKey(zp.Zlecenie.Numer))
                                {
                                    zlecenieRaport = new UI.Modele.RaportyZlecen.ZlecenieRaport(zp.Zlecenie);
                                    zlecenieList.Add(zlecenieRaport);
                                    zlecenieRaportDict.Add(zp.Zlecenie.Numer, zlecenieRaport);
                                }
                                zlecenieRaport = zlecenieRaportDict[zp.Zlecenie.Numer];

                                UI.Modele.RaportyZlecen.ZlecenieProdukcyjneRaport produktZlecenia = new UI.Modele.RaportyZlecen.ZlecenieProdukcyjneRaport(zp);

                                zlecenieRaport.ZleceniaProdukcyjne.Add(produktZlecenia);

                                int numer = 0;
                                if (zp.Produkt != null)
                                {
                                    SortingCollection scwfn = new SortingCollection();
                                    scwfn.Add(new SortProperty("NrOperacji", DevExpress.Xpo.DB.SortingDirection.Ascending));
                                    zp.Operacje.Sorting = scwfn;

                                    // Modal selection window over the operations, already sorted
                                    // by number. Only the operations it returns are added.
                                    UI.Forms.WyborOperacjiZleceniaView wo = new UI.Forms.WyborOperacjiZleceniaView(zp.Operacje.Cast<XpoZleceniaOperacje>().ToList());
                                    wo.ShowDialog();

                                    var wybraneOperacje = wo.PobierzWybrane();

                                    foreach (XpoZleceniaOperacje zo in zp.Operacje)
                                    {
                                        if (wybraneOperacje.Contains(zo))
                                        {
                                            UI.Modele.RaportyZlecen.OperacjaZleceniaProdukcyjnegoRaport operacjaZlecenia = new UI.Modele.RaportyZlecen.OperacjaZleceniaProdukcyjnegoRaport(zo, true);

                                            produktZlecenia.ListaOperacji.Add(operacjaZlecenia);

                                            // Lp counts in tens over the chosen operations only,
                                            // so choosing the first and third gives 10 and 20.
                                            numer = numer + 10;
                                            operacjaZlecenia.LiczbaPorzadkowa = numer;
                                        }
                                    }
                                }

                                numer = 1;
                                if (zp.Skladnik != null)
                                {
                                    foreach (XpoZleceniaSkladniki zs in zp.Skladnik.Skladniki)
                                    {
                                        UI.Modele.RaportyZlecen.SkladnikZleceniaProdukcyjnegoRaport skladnikZlecenia = new UI.Modele.RaportyZlecen.SkladnikZleceniaProdukcyjnegoRaport(zs);
                                        produktZlecenia.ListaSkladnikow.Add(skladnikZlecenia);

                                        skladnikZlecenia.LiczbaPorzadkowa = numer++;
                                        decimal stan;
                                        decimal stanRez;
                                        // Stock and reserved stock are read from the warehouse
                                        // ZleceniaSerwis picks for the item and order.
                                        Db.Mag.GetStan(ZleceniaSerwis.PobierzMagazynDlaTowaru(zs.Towar, zp), zs.Towar.TowId, out stan, out stanRez);
                                        skladnikZlecenia.Stan = stan;
                                        skladnikZlecenia.StanRezerwacji = stanRez;
                                    }
                                }
                                else
                                {
                                    zp.Zlecenie.GetSklad();
                                    foreach (SkladnikZlecenia rr in zp.Zlecenie.GetList(zp.Zlecenie.SkladnikiZlecenia))
                                    {
                                        UI.Modele.RaportyZlecen.SkladnikZleceniaProdukcyjnegoRaport skladnikZlecenia = new UI.Modele.RaportyZlecen.SkladnikZleceniaProdukcyjnegoRaport(rr, null, null);
                                        produktZlecenia.ListaSkladnikow.Add(skladnikZlecenia);

                                        skladnikZlecenia.LiczbaPorzadkowa = numer++;
                                        decimal stan;
                                        decimal stanRez;
                                        // Fallback entries have no item object, so the warehouse
                                        // is picked by type: P uses the finished-goods warehouse
                                        // id, any other type the Gala one.
                                        Db.Mag.GetStan(rr.Typ == "P" ? magWyrobKod : magGalaKod, rr.IdTowaru, out stan, out stanRez);
                                        skladnikZlecenia.Stan = stan;
                                        skladnikZlecenia.StanRezerwacji = stanRez;
                                    }


                                }
                            }

                            return report;
                        }
                    // Template 32 wraps all order models in one ZleceniaRaport and binds it as a
                    // one-element list, after choosing the configuration.
                    case 32:
                        {
                            var RRR = new Alrizo.UI.Reports.RaportDlaWybranychZlecen(false);
                            if (collZlec != null && collZlec.Count > 0)
                            {
                                var wydzial = (collZlec[0] as XpoZleceniaProdukcyjne).Wydzial;
                                if (wydzial != null)
                                {
                                    var kServ = new Alrizo.Baza.Serwisy.KonfiguracjeSerwis(wydzial.Session);
                                    var c = kServ.ZwrocKonfigiDlaTypu(RRR.GetType());
                                    // With fewer than two configurations, the department variant
                                    // is loaded directly.
                                    if (c.Count < 2)
                                    {
                                        UI.Utils.Reports.ReportsConfiguration.LoadConfiguration(RRR, wydzial.WariantWydruku);
                                    }
                                    else
                                    {
                                        string cc = string.Empty;
                                        var konfg = Alrizo.Baza.KonfigAplikacjiGlobalny.PobierzKonfig();
                                        // With two or more configurations, a variant is loaded
                                        // only when the user may choose, and cancelling loads an
                                        // empty variant name. When the global default flag is set,
                                        // no variant is loaded here.
                                        if (c.Count > 1 && !konfg.WybierzDomyslnaKonfiguracjeDlaWydruku)
                                        {
                                            var wyborWariantu = new Alrizo.Baza.Forms.WyborWariantuKonfiguracjiView(c);
                                            if (wyborWariantu.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                            {
                                                cc = wyborWariantu.WybranaKonfiguracj.WariantKonfigu;
                                            }
                                            UI.Utils.Reports.ReportsConfiguration.LoadConfiguration(RRR, cc);
                                        }
                                    }
                                }
                            }

                            // The wait message is shown while the models are built. The
                            // parameterless Wait call follows once binding is done.
                            AppTools.MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
                            UI.Modele.RaportyZlecen.ZleceniaRaport dataSource
                                = new UI.Modele.RaportyZlecen.ZleceniaRaport(ZaladujDaneRaportuZeZlecenProdukcyjnych(collZlec.Cast<XpoZleceniaProdukcyjne>().ToList()));

                            // A single-element list, so the report sees one record that holds
                            // every order.
                            RRR.DataSource = new List<UI.Modele.RaportyZlecen.ZleceniaRaport>() { dataSource };
                            AppTools.MyMsgBox.Wait();
                            return RRR;
                        }
                    // Unknown template numbers return null. The finally block still runs with
                    // needUpdate true.
                    default:
                        return null;
                }
                // Reached only through the break of template 24. Every other case returns or
                // throws.
                return null;
            }
            catch (Exception _ex)
            {
                // Stops the print-date stamping when preparation failed. throw rethrows with the
                // original stack trace.
                needUpdate = false;
                throw;
            }
            finally
            {
                if (needUpdate)
                {
                    // Each order in collZlec gets UstawDateWydruku and Save, one at a time. This
                    // happens before the returned report reaches the caller.
                    foreach (XpoZleceniaProdukcyjne zleceniaProdukcyjne in collZlec)
                    {
                        zleceniaProdukcyjne.UstawDateWydruku();
                        zleceniaProdukcyjne.Save();
                    }
                }
            }
        }
    }
}
