/*
 * Builds the order grid for the Zlecenia form and keeps its columns in line with the application
 * configuration. A filtered instant-feedback data source is created over the order view model and
 * bound to the grid. Extra columns are made from property and field descriptions and from feature
 * names, and department columns are shown, captioned and sized. The load handler applies
 * appearance first and then reads the configuration, which subscribes to change notifications; the
 * closed handler removes that subscription. The row helpers turn a grid row into an order through
 * its OID column, and the quantity command edits a sub-order in a separate session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;        

using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza;
using Alrizo.Baza.Alrizo2.Serwisy;
using Alrizo.Baza.Alrizo2.Modele.DodatkowePolaStandardowe;
using Alrizo.Tools.Logowanie;
using DevExpress.Xpo;
using DevExpress.Xpo.Helpers;
using DevExpress.XtraPrinting;
using AppTools;
using DevExpress.Xpo.DB;

namespace Alrizo
{
    public partial class Zlecenia : XtraForm
    {
        #region Metody

        /// <summary>
        /// Creates the grid's data source from configuration and keeps the form disabled behind a
        /// wait form while it does so. Example: finished orders hidden, WysylkaDoZamkniecia on and
        /// PelnaListaZamowien off give the fixed filter (Status &lt;&gt; 'Z' OR StatW &lt;&gt; 2)
        /// AND Poziom = 1. A finished order with StatW 1 stays visible, one with StatW 2 is hidden,
        /// and lower-level rows never appear.
        /// </summary>
        void InicjalizujZrodloDanychWidokZlecen()
        {
            Enabled = false;
            splashScreenManager1.ShowWaitForm();

            var opcjeFiltrowania = new List<CriteriaOperator>();
            //Filtrujemy zlecenia z poziomem poza 1
            var konfigApp = KonfigAplikacji.PobierzKonfig();
            //Filtrujemy zakończone zlcenia najpierw
            if (!konfigApp.WyswietlajZakonczoneZlecenia)
            {
                // With WysylkaDoZamkniecia on, a finished order is hidden only when its StatW is
                // also 2; otherwise every finished order is hidden.
                if (konfigApp.WysylkaDoZamkniecia)
                {
                    opcjeFiltrowania.Add(CriteriaOperator.Parse("Status <> 'Z' OR StatW <> 2"));
                }
                else
                {
                    opcjeFiltrowania.Add(CriteriaOperator.Parse($"Status <> 'Z'"));
                }

                // The checkbox is set to match the configuration, so it shows the state of the
                // filter that is actually applied.
                checkEditZakonczone.Checked = false;
            }
            else
            {
                checkEditZakonczone.Checked = true; 
            }
            //A będziemy filtrować wszystkie zlecenia. Wiemy na którym poziomie listy są zlecenia.
            //Musi tak być na potrzeby XpInstantSource - bez tej opcji sypie się. Widocznie bez tej 
            //opcji nie jest brane pod uwagę to tylko xpInstanceSource ;)
            if (konfigApp.PelnaListaZamowien)
            {
                // Index 1 stands for the full list and adds no level condition; index 0 adds the
                // Poziom = 1 condition below.
                rgWyborListy.SelectedIndex = 1;
            }
            else
            {
                rgWyborListy.SelectedIndex = 0;
                opcjeFiltrowania.Add(CriteriaOperator.Parse("Poziom = 1"));
            }            

            // The class info and the ResolveSession handler both use backgroundSession, so the
            // source reads its model and its data through the same session.
            var zleceniaClassInfo = ZleceniaLogika.zwrocModelWidokZlecen(backgroundSession);

            _zleceniaDataSource = new XPInstantFeedbackSource(zleceniaClassInfo);
            _zleceniaDataSource.ResolveSession += (sender, args) =>
            {
                args.Session = (ISessionProvider)backgroundSession;
            };
            // All collected conditions are joined with AND as a fixed filter, so grid filters the
            // user sets can narrow the list further but cannot bring back rows this filter
            // removes.
            _zleceniaDataSource.FixedFilterCriteria = CriteriaOperator.And(opcjeFiltrowania);

            gridControl1.DataSource = _zleceniaDataSource;

            // The wait form is closed and the form enabled again only after the source has been
            // assigned to the grid.
            splashScreenManager1.CloseWaitForm();
            Enabled = true;
        }

        /// <summary>
        /// Pobieramy te nazwy właściwości, które nie zostały wymienione w zmiennej konfiguracyjnej
        /// i dodajemy je do listy nowych kol do wyświetlenai
        /// </summary>
        private void pobierzListeNowychKolumn()
        {
            // Collects OpisKolumny entries for utworzenieNowychKolumn, which reads them from
            // displayableColumns, so this method must run before it.
            ArrayList noweKolVal = new ArrayList();

            var lstWlwas = ((Logika)ZleceniaLogika.Instancja).zwrocListeNowychWlasciwosciBezKolekcji(sesja);

            // These fixed names are added after the names returned by the logic layer; a name that
            // appears in both lists produces two descriptions.
            string[] elementy = new string[]{"NumerZamowieniaOryg", 
                                                   "DodatkowyNumer",
                                                   "Symbol_przydzielonej_maszyny",
                                                   "Nazwa_przydzielonej_maszyny",
                                                   "ZlecenieGlowne_Wydrukowane",
                                                   "ZlecenieGlowne_DataPierwszegoWydruku",
                                                   "ZlecenieGlowne_DataOstatniegoWydruku"};

            var nazwyWlasciwosci = new StringCollection();
            nazwyWlasciwosci.AddRange(lstWlwas);
            nazwyWlasciwosci.AddRange(elementy);
            foreach (var item in nazwyWlasciwosci)
            {                
                // Entries from both name lists use the property name as both caption and name, and
                // keep OpisKolumny's default visibility.
                OpisKolumny opis = new OpisKolumny();
                opis.Caption = item.ToString();
                opis.Name = item.ToString();
                noweKolVal.Add(opis);                
            }

            // Standard extra fields for XpoZlecenia keep their display name as caption, and their
            // Pokazuj flag decides whether the column starts visible.
            var dodStandardowo = new DodatkowePolaStandardoweSerwis((TowaryMagazynoweSerwis)null)
                .PobierzOpisyPolStandardowychDlaTypu(typeof(XpoZlecenia), sesja);

            foreach (var item in dodStandardowo)
            {
                OpisKolumny opis = new OpisKolumny();
                opis.Caption = item.WyswietlanaNazwa;
                // A field with no name gets an empty string, so the column is still made but its
                // field name matches no property.
                opis.Name = item.NazwaPola ?? "";
                opis.Visible = item.Pokazuj;
                noweKolVal.Add(opis);
            }

            // The list is replaced as a whole, so descriptions from an earlier call are dropped.
            displayableColumns = noweKolVal;            
        }             

        private void zaladownieKolumnCech()
        {
            // When the feature name collection is null, no columns are created, but
            // kolumnyGridoweCech is still set to an empty collection.
            kolekcjaNazwCech = Alrizo.Baza.Db.Mag.CechyTwName;
            kolumnyGridoweCech = new BandedGridColumnCollection(AdvBandedGridView1);

            if (kolekcjaNazwCech != null)
            {
                // The counter starts at 1 and follows the order of the names, so the n-th feature
                // name is bound to field Cecha{n}. For example, names Kolor and Rozmiar give
                // fields Cecha1 and Cecha2 with captions cechaKolor and cechaRozmiar.
                int licznikCech = 1;

                foreach (string nazwaCechy in kolekcjaNazwCech)
                {
                    BandedGridColumn kolumnaCechy = new BandedGridColumn();
                    kolumnaCechy.Caption = "cecha" + nazwaCechy;
                    kolumnaCechy.Name = "cecha" + nazwaCechy;
                    kolumnaCechy.FieldName = "Cecha" + licznikCech.ToString();
                    kolumnaCechy.OptionsColumn.ReadOnly = true;
                    kolumnaCechy.Visible = false;
                    kolumnaCechy.Width = 60;
                    kolumnaCechy.OptionsColumn.AllowEdit = false;
                    kolumnaCechy.OptionsColumn.ReadOnly = true;

                    // te operacje należy powtórzyć ponieważ wyszukiwane banowe kolumny 
                    // na podstawie wyszukiwania AdvBandedGridView1.Columns.Find()
                    AdvBandedGridView1.Columns.Add(kolumnaCechy);
                    // step 2: Add gridBand column to Band Column collection
                    this.gridBand1.Columns.Add(kolumnaCechy);

                    // The collection kept in kolumnyGridoweCech holds the same column objects that
                    // are now in the view and in the band.
                    kolumnyGridoweCech.Add(kolumnaCechy);

                    // Header and cell trimming and alignment are copied from the column found
                    // under "Numer", so that column must exist before this runs.
                    kolumnaCechy.AppearanceHeader.TextOptions.Trimming = AdvBandedGridView1.Columns["Numer"].AppearanceHeader.TextOptions.Trimming;
                    kolumnaCechy.AppearanceHeader.TextOptions.HAlignment = AdvBandedGridView1.Columns["Numer"].AppearanceHeader.TextOptions.HAlignment;

                    kolumnaCechy.AppearanceCell.TextOptions.Trimming = AdvBandedGridView1.Columns["Numer"].AppearanceCell.TextOptions.Trimming;
                    kolumnaCechy.AppearanceCell.TextOptions.HAlignment = AdvBandedGridView1.Columns["Numer"].AppearanceCell.TextOptions.HAlignment;

                    licznikCech++;
                }
            }
        }                

        #endregion
        
        #region UstawieniaOgolne

        /// <summary>
        /// Ustawiamy format następujących kolumn na 2 miejsca po przecinku:
        /// * IloscDoProd
        /// * IloscObrobiona
        /// * IloscPrzydzielona
        /// * IloscOperacji
        /// </summary>
        private void ustawFormatKolumnIlosci()
        {
            ((GridColumn)AdvBandedGridView1.Columns["IloscDoProd"]).DisplayFormat.FormatString = "n2";
            ((GridColumn)AdvBandedGridView1.Columns["IloscDoProd"]).DisplayFormat.FormatType = FormatType.Numeric;
            
            ((GridColumn)AdvBandedGridView1.Columns["IloscObrobiona"]).DisplayFormat.FormatString = "n2";
            ((GridColumn)AdvBandedGridView1.Columns["IloscObrobiona"]).DisplayFormat.FormatType = FormatType.Numeric;
            
            ((GridColumn)AdvBandedGridView1.Columns["IloscPrzydzielona"]).DisplayFormat.FormatString = "n2";
            ((GridColumn)AdvBandedGridView1.Columns["IloscPrzydzielona"]).DisplayFormat.FormatType = FormatType.Numeric;
            
            ((GridColumn)AdvBandedGridView1.Columns["IloscOperacji"]).DisplayFormat.FormatString = "n2";
            ((GridColumn)AdvBandedGridView1.Columns["IloscOperacji"]).DisplayFormat.FormatType = FormatType.Numeric;            
        }

        #endregion

        #region GuiHelpers

        /// <summary>
        /// Department columns are hidden and repositioned, and default fonts and colours are
        /// applied, before the configuration is read. odczytajKonfig then renames field names and
        /// subscribes to configuration changes.
        /// </summary>
        private void Zlecenia_Load(object sender, EventArgs e)
        {
            ustawKolumnyWydzialy();
            ustawDefaultoweWlasciwosciGrida();

            this.odczytajKonfig();

            MyMsgBox.Wait();

            this.WindowState = FormWindowState.Maximized;
            AdvBandedGridView1.Focus();            
        }

        /// <summary>
        /// Removes the handler added in odczytajKonfig, so configuration changes no longer call
        /// zmienionaKonfiguracja on a closed form.
        /// </summary>
        private void Zlecenia_Closed(object sender, EventArgs e)
        {
            #region RemoveEvent
            // remove method from event
            KonfigAplikacji.PobierzKonfig().ZmianaKonfiguracji -= new KonfigAplikacji.DelZmianaKonfiguracji(zmienionaKonfiguracja); 
            #endregion
        }

        private void Zlecenia_Closing(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Subscribes to configuration changes and copies grouping, filtering, hint and focused-row
        /// settings from the configuration to the view.
        /// </summary>
        private void odczytajKonfig()
        {
            KonfigAplikacji konfig = KonfigAplikacji.PobierzKonfig();            

            konfig.ZmianaKonfiguracji += new KonfigAplikacji.DelZmianaKonfiguracji(zmienionaKonfiguracja);

            ((GridOptionsCustomization)AdvBandedGridView1.OptionsCustomization).AllowGroup = konfig.Grupowanie;
            // The auto filter row depends on Filtrowanie. Column filtering in general is
            // controlled by the separate ZawansowaneFiltrowanie flag.
            AdvBandedGridView1.OptionsView.ShowAutoFilterRow = konfig.Filtrowanie;
            AdvBandedGridView1.OptionsView.ShowGroupPanel = konfig.Grupowanie;
            ((GridOptionsCustomization)AdvBandedGridView1.OptionsCustomization).AllowFilter = konfig.ZawansowaneFiltrowanie;
            ((GridViewAppearances)((GridView)AdvBandedGridView1).Appearance).FocusedRow.BackColor = konfig.WybranyRekordTlo;
            ((GridOptionsHint)AdvBandedGridView1.OptionsHint).ShowCellHints = konfig.PokazujPodpowiedzi;
            AdvBandedGridView1.OptionsHint.ShowBandHeaderHints = konfig.PokazujPodpowiedzi;
            ((GridOptionsHint)AdvBandedGridView1.OptionsHint).ShowColumnHeaderHints = konfig.PokazujPodpowiedzi;

            // For a finished order this is the number of days from completion to the shipping
            // date. The main order's completion date is used, or the shipping date itself (giving
            // 0) when there is no main order. For any other status it is the days from now to
            // shipping. Example: shipping in 5 days gives 5, and finishing 2 days after shipping
            // gives -2.
            colDoTerminu.UnboundExpression = "Iif([Status] == 'Z',  DateDiffDay( Iif(IsNull([ZlecenieGlowne]),  [DataWysylki],[ZlecenieGlowne_DataZakonczenia] )  , [DataWysylki]) ,DateDiffDay(Now(),[DataWysylki] ) )";

            // remove dots in every column name
            AdvBandedGridView1.Columns.ForEach((DevExpress.XtraGrid.Columns.GridColumn c) =>
            {
                // Flattens dotted paths into underscore names such as
                // ZlecenieGlowne_DataZakonczenia, which is the form the unbound expression above
                // already uses.
                c.FieldName = c.FieldName.Replace(".", "_");
            });

            //czyszczenie filtrów przy wejściu
            colStatus.FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            // Filters on status, StatW and level are reset on entry, so filtering on these fields
            // starts empty.
            colStatW.FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
            AdvBandedGridView1.Columns["Poziom"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();

            // remove dots in every colel expression
            AdvBandedGridView1.Columns.ForEach((DevExpress.XtraGrid.Columns.GridColumn c) =>
            {
                c.FieldName = c.FieldName.Replace(".", "_");
            });

            AdvBandedGridView1.Columns
                .Where(c => !string.IsNullOrEmpty(c.UnboundExpression))
                .ForEach(c =>
                         {
                             // Unbound expressions get the same dot-to-underscore change, so their
                             // field references keep matching the renamed field names.
                             c.UnboundExpression = c.UnboundExpression.Replace(".", "_");
                         });

            // Set after the renaming so the OID column binds to the key field;
            // pobierzOidZleceniaDlaWiersza reads row keys through this column.
            colOid.FieldName = "OID";

            //Włączenie menu kolumn
            AdvBandedGridView1.OptionsMenu.EnableColumnMenu = true;
            AdvBandedGridView1.OptionsMenu.EnableGroupPanelMenu = true;
            AdvBandedGridView1.OptionsMenu.EnableGroupRowMenu = true;
        }        

        /// <summary>
        /// Applies the configured font and text colour to every column header and cell; every
        /// column in the view must be a BandedGridColumn for the loop cast to work.
        /// </summary>
        private void ustawDefaultoweWlasciwosciGrida()
        {
            KonfigAplikacji konfig = KonfigAplikacji.PobierzKonfig();

            foreach (BandedGridColumn col in AdvBandedGridView1.Columns)
            {
                col.AppearanceHeader.ForeColor = konfig.KolorTekstuAplikacji;
                col.AppearanceHeader.Font = konfig.CzcionkaAplikacji;

                col.AppearanceCell.ForeColor = konfig.KolorTekstuAplikacji;
                col.AppearanceCell.Font = konfig.CzcionkaAplikacji;
            }

            ((BandedGridView)gridControl1.MainView).OptionsBehavior.AllowIncrementalSearch = true;
            ((ColumnViewOptionsBehavior)AdvBandedGridView1.OptionsBehavior).KeepFocusedRowOnUpdate = true;
        }          

        /// <summary>
        /// Hides all department columns Wydzial1 to Wydzial{IloscWydzialow}, then moves the columns
        /// of the departments in xpCollectionWydzialy to the end of row 0 and captions them with
        /// the department symbol. Numbers with no matching column are skipped.
        /// </summary>
        private void ustawKolumnyWydzialy()
        {
            const string prefixNazwyKol = "Wydzial";

            for (int licznik = 1; licznik <= XpoWydzialy.IloscWydzialow; licznik++)
            {
                var columnTemp = AdvBandedGridView1.Columns[prefixNazwyKol + licznik.ToString()];
                if (columnTemp != null)
                {
                    ((GridColumn)columnTemp).Visible = false;
                }
            }

            foreach (XpoWydzialy wydzial in xpCollectionWydzialy)
            {
                var column = AdvBandedGridView1.Columns[prefixNazwyKol + wydzial.Numer.ToString()];
                if (column != null)
                {
                    // Count + 100 is past any existing index, so each column goes after the
                    // others. Departments are therefore placed in collection order; for example,
                    // departments 3 then 1 give Wydzial3 before Wydzial1.
                    AdvBandedGridView1.SetColumnPosition(column, 0, AdvBandedGridView1.Columns.Count + 100);
                    ((GridColumn)column).Caption = wydzial.Symbol;
                }
            }
        }

        /// <summary>
        /// Copies the configured text and background colours into the shared appearance objects for
        /// finished, assigned and unassigned department cells, each in a normal and a focused
        /// version, then applies the configured department column width.
        /// </summary>
        private void UstawWygladKolumn()
        {
            KonfigAplikacji konfig = KonfigAplikacji.PobierzKonfig();

            appWydzialyZ.ForeColor = konfig.ZleceniaZrealizowaneTekst;
            appWydzialyZ.BackColor = konfig.ZleceniaZrealizowaneTlo;

            appWydzialyZFocused.ForeColor = konfig.ZleceniaZrealizowaneTekstZaznaczony;
            appWydzialyZFocused.BackColor = konfig.ZleceniaZrealizowaneTloZaznaczone;

            appWydzialyW.ForeColor = konfig.ZleceniaPrzydzieloneTekst;
            appWydzialyW.BackColor = konfig.ZleceniaPrzydzieloneTlo;

            appWydzialyWFocused.ForeColor = konfig.ZleceniaPrzydzieloneTekstZaznaczony;
            appWydzialyWFocused.BackColor = konfig.ZleceniaPrzydzieloneTloZaznaczone;

            appKolumnyWydzialy.ForeColor = konfig.ZleceniaNiePrzydzieloneTekst;
            appKolumnyWydzialy.BackColor = konfig.ZleceniaNiePrzydzieloneTlo;

            appKolumnyWydzialyFocused.ForeColor = konfig.ZleceniaNiePrzydzieloneTekstZaznaczony;
            appKolumnyWydzialyFocused.BackColor = konfig.ZleceniaNiePrzydzieloneTloZaznaczone;

            appPozostaleKolumny.BackColor = konfig.WybranyRekordTlo;

            int szerokoscKol = konfig.SzerokoscKolumnWydzialy;
            ustawSzerokoscKolumnWydzialow(szerokoscKol);
        }

        /// <summary>
        /// Every department column that exists gets the same width and options: sorting,
        /// incremental search and filtering are allowed, grouping is not, and the auto filter row
        /// waits before it updates the filter.
        /// </summary>
        private void ustawSzerokoscKolumnWydzialow(int szerokoscWydzialow)
        {
            const string prefixNazwyKol = "Wydzial";

            for (int licznik = 1; licznik <= XpoWydzialy.IloscWydzialow; licznik++)
            {
                var columnTemp = AdvBandedGridView1.Columns[prefixNazwyKol + licznik.ToString()];
                if (columnTemp != null)
                {
                    ((GridColumn)columnTemp).Width = szerokoscWydzialow;
                    ((GridColumn)columnTemp).OptionsColumn.AllowGroup = DefaultBoolean.False;
                    ((GridColumn)columnTemp).OptionsColumn.AllowIncrementalSearch = true;
                    ((GridColumn)columnTemp).OptionsColumn.AllowSort = DefaultBoolean.True;
                    ((GridColumn)columnTemp).OptionsFilter.AllowAutoFilter = true;
                    ((GridColumn)columnTemp).OptionsFilter.AllowFilter = true;
                    ((GridColumn)columnTemp).OptionsFilter.ImmediateUpdateAutoFilter = false;
                }
            }
        }

        /// <summary>
        /// Adds a hidden-or-visible read-only column for each description from
        /// pobierzListeNowychKolumn whose field is not yet in the view. A column added here counts
        /// in later checks, so a duplicate description is skipped.
        /// </summary>
        private void utworzenieNowychKolumn()
        {

            foreach (OpisKolumny opisKolumny in displayableColumns)
            {
                if (AdvBandedGridView1.Columns.ToList().Exists(col => { return col.FieldName == opisKolumny.Name; }) == false)
                {
                    BandedGridColumn columnTemp = new BandedGridColumn();
                    columnTemp.Caption = opisKolumny.Caption;
                    columnTemp.FieldName = opisKolumny.Name;
                    // The control name is taken from the caption, not from the field name; only
                    // the field name is checked for existing columns.
                    columnTemp.Name = opisKolumny.Caption;
                    columnTemp.OptionsColumn.ReadOnly = true;
                    columnTemp.Visible = opisKolumny.Visible;
                    columnTemp.Width = 60;
                    columnTemp.OptionsColumn.AllowEdit = false;
                    columnTemp.OptionsColumn.ReadOnly = true;

                    AdvBandedGridView1.Columns.Add(columnTemp);
                    this.gridBand1.Columns.Add(columnTemp);
                }
            }

            // Uwagi1 and Priorytet are always present after this method, hidden and read-only if
            // they are created here.
            if (AdvBandedGridView1.Columns.ColumnByFieldName("Uwagi1") == null)
            {
                BandedGridColumn BandedGridColumnTemp = new BandedGridColumn();
                BandedGridColumnTemp.Caption = "Uwagi";
                BandedGridColumnTemp.FieldName = "Uwagi1";
                BandedGridColumnTemp.Name = "Uwagi1";
                BandedGridColumnTemp.OptionsColumn.ReadOnly = true;
                BandedGridColumnTemp.Visible = false;
                BandedGridColumnTemp.Width = 60;
                BandedGridColumnTemp.OptionsColumn.AllowEdit = false;
                BandedGridColumnTemp.OptionsColumn.ReadOnly = true;

                AdvBandedGridView1.Columns.Add(BandedGridColumnTemp);
                this.gridBand1.Columns.Add(BandedGridColumnTemp);
            }

            if (AdvBandedGridView1.Columns.ColumnByFieldName("Priorytet") == null)
            {
                BandedGridColumn BandedGridColumnTemp = new BandedGridColumn();
                BandedGridColumnTemp.Caption = "Priorytet";
                BandedGridColumnTemp.FieldName = "Priorytet";
                BandedGridColumnTemp.Name = "Priorytet";
                BandedGridColumnTemp.OptionsColumn.ReadOnly = true;
                BandedGridColumnTemp.Visible = false;
                BandedGridColumnTemp.Width = 60;
                BandedGridColumnTemp.OptionsColumn.AllowEdit = false;
                BandedGridColumnTemp.OptionsColumn.ReadOnly = true;

                AdvBandedGridView1.Columns.Add(BandedGridColumnTemp);
                this.gridBand1.Columns.Add(BandedGridColumnTemp);
            }
        }

        /// <summary>
        /// Runs on each configuration change. It reapplies only the default fonts and colours; the
        /// grouping, filter and hint settings made in odczytajKonfig stay as they were. The view,
        /// data collections and layout are held in init/suspended state around the update, and
        /// released in the same order after Invalidate.
        /// </summary>
        private void zmienionaKonfiguracja()
        {
            ((ISupportInitialize)this.xpCollectionZlecenia).BeginInit();
            this.gridControl1.BeginInit();
            this.AdvBandedGridView1.BeginInit();
            ((ISupportInitialize)this.xpCollectionWydzialy).BeginInit();
            this.layoutControl1.SuspendLayout();
            this.rgWyborListy.Properties.BeginInit();
            this.SuspendLayout(); 
            
            this.ustawDefaultoweWlasciwosciGrida();            
            
            this.Invalidate();

            ((ISupportInitialize)this.xpCollectionZlecenia).EndInit();
            this.gridControl1.EndInit();
            this.AdvBandedGridView1.EndInit();
            ((ISupportInitialize)this.xpCollectionWydzialy).EndInit();
            this.layoutControl1.ResumeLayout(false);
            this.rgWyborListy.Properties.EndInit();
            this.ResumeLayout(false); 
        }

        #endregion

        #region Pobieranie i dzialanie na zleceniach

        /// <summary>
        /// Returns null for a negative row handle or a row whose OID is not an integer; otherwise
        /// the order is loaded by key in the session passed in.
        /// </summary>
        XpoZlecenia zwrocZlecenieZWierszaONumerze(int numerWiersza, Session _session)
        {
            XpoZlecenia targetZlecenie = null;

            if (numerWiersza >= 0)
            {
                var _oid = pobierzOidZleceniaDlaWiersza(numerWiersza);
                if (_oid == null) return null;

                targetZlecenie = _session.GetObjectByKey<XpoZlecenia>(_oid);
            }

            return targetZlecenie;
        }

        /// <summary>
        /// Reads the OID cell of the row and parses its text. A value that does not parse is
        /// written to the trace log, and null is returned.
        /// </summary>
        int? pobierzOidZleceniaDlaWiersza(int numerWiersza)
        {
            var oid = AdvBandedGridView1.GetRowCellValue(numerWiersza, colOid);
            int _oid;

            if (!int.TryParse(oid.ToString(), out _oid))
            {
                logger.Trace(string.Format("Wartość wierza nie jest rzutowalna na integer: [{0}]", oid));
                return null;
            }
            return _oid;
        }

        /// <summary>
        /// Requires the zlec_zmienilosc permission and a sub-order found for the selected main
        /// order and sub-order number; otherwise the command does nothing.
        /// </summary>
        private void cmdZmienIloscDoProd(object sender, EventArgs e)
        {
            if (!Alrizo.Baza.Db.Upraw.GetAuth("zlec_zmienilosc")) return;
            
            XpoZleceniaProdukcyjne targetZleceniaProdukcyjne = zleceniaSerwis.ZwrocPodzlecenieDlaZleceniaINumeru(wybraneZlecenieGlowne, wybranePodzlecenieNumer);

            if (targetZleceniaProdukcyjne == null) return;

            // The sub-order is loaded again in a new session, so the dialog edits a separate copy
            // and the session is disposed when the dialog ends.
            using (Session currentSession = Alrizo.Baza.Core.FabrykaSesjiXpo.PobierzNowaSesje())
            {
                targetZleceniaProdukcyjne = currentSession.GetObjectByKey<XpoZleceniaProdukcyjne>(targetZleceniaProdukcyjne.Oid);

                ZmienIloscDoprod frm = new ZmienIloscDoprod(targetZleceniaProdukcyjne);

                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // After OK both the sub-order and the main order are reloaded before the grid
                    // is refreshed, so the list shows the saved quantity.
                    targetZleceniaProdukcyjne.Reload();
                    wybraneZlecenieGlowne.Reload();
                    OdswiezZlecenia(false);
                }
            }
        }

        #endregion
    }
}
