/*
 * Shows one product's structure (variants at tree level 0, with components and operations under
 * them) from the DsStruktura table, in a tree list and in a second grid that uses the same table.
 * The constructor reads the percent-quantity setting and hides editing buttons in read-only mode.
 * It then adds dynamic columns for prices, features, custom fields and standard additional product
 * fields, and only after that binds the filtered view to the tree. The feature and custom-field
 * loaders share the listaKolumnCech and listaKolumnPolaWlasne dictionaries: a row value is written
 * only for a column already registered there, so each method registers its columns before it fills
 * any row. Per-product data is cached by product id in cachePolaWlasne for the lifetime of the
 * form.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using Alrizo.Baza;
using Alrizo.Baza.Controls;
using Alrizo.Baza.Alrizo2.Modele.DodatkowePolaStandardowe;
using Alrizo.Baza.Alrizo2.Serwisy;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Core;
using Alrizo.Tools.Logowanie;
using Alrizo.Types;
using Alrizo.Types.Modele;
using Alrizo.Types.ModeleV2;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Alrizo.GUI.Forms
{
    public partial class StrukturaProduktu : XtraForm
    {
        private Dictionary<int, XpoTowary> towaryCache = new Dictionary<int, XpoTowary>();
        /// <summary>
        /// Prefix for the FieldName of standard additional product field columns, joined to the
        /// field's NazwaPola by wyliczFieldNameDlaDodatkowePoleAlrizoTowarow; use the text exactly
        /// as spelled, since the column names depend on it.
        /// </summary>
        private const string towarPoleWlasneAlrizo = "TowarPoleWlansAlrizo-";
        /// <summary>
        /// Filled by InicjalizujKolumnyPolWlasnychTowarowAlrizo, which adds one tree column per
        /// entry.
        /// </summary>
        private List<DodatkowePoleStandardowe> _dodatkowePoleStandardoweTowarow = new List<DodatkowePoleStandardowe>();
        private decimal _maxIlosc;
        private decimal _maxProcenty;
        private Logger _logger = new Logger(nameof(StrukturaProduktu));
        private DevExpress.Xpo.Session _sesja;
        private Dictionary<int, Dictionary<string, decimal>> cacheCenTowarow = new Dictionary<int, Dictionary<string, decimal>>();
        /// <summary>
        /// Custom fields per component, keyed by IdTowaru and filled lazily by
        /// ZaladujPolaWlasneDlaTowaru; an id whose product lookup returns null is never stored, so
        /// it is looked up again each time.
        /// </summary>
        private Dictionary<int, List<PoleWlasne>> cachePolaWlasne = new Dictionary<int, List<PoleWlasne>>();
        private decimal _sumaIlosci;
        private decimal _sumaProcentow;
        private decimal _wielkoscPartii;
        /// <summary>
        /// When false, the constructor both hides and disables the structure editing buttons.
        /// </summary>
        private bool czyEdit;
        private DsTowary dsSkladniki;
        private DsTowary dsTow;
        private int focusedRow;
        private XpoTowary produkt;
        /// <summary>
        /// Starts from the global configuration and may be switched on by the one-time migration
        /// prompt in the constructor.
        /// </summary>
        private bool strukturaProduktuIlosciWProcentach;
        private Dictionary<string, TreeListColumn> listaKolumnCen = new Dictionary<string, TreeListColumn>();
        /// <summary>
        /// Keyed by generated column name ("kolumnaCecha" + feature name); the feature loader
        /// writes a row value only for keys present here.
        /// </summary>
        private Dictionary<string, TreeListColumn> listaKolumnCech = new Dictionary<string, TreeListColumn>();
        /// <summary>
        /// Keyed by "kolumnaPoleWlasne" + field name; acts as the filter for which custom-field
        /// values are copied into structure rows.
        /// </summary>
        private Dictionary<string, TreeListColumn> listaKolumnPolaWlasne = new Dictionary<string, TreeListColumn>();
        private DodatkowePolaStandardoweSerwis _dodatkowePolaStandardoweSerwis = new DodatkowePolaStandardoweSerwis((TowaryMagazynoweSerwis)null);
        private SimpleButton btnExit;
        private DsStruktura dsStruktura;
        private TreeList treeList;
        private Label lblProdukt;
        private TreeListColumn colKod;
        private TreeListColumn colNazwa;
        private TreeListColumn colJednostka;
        private TreeListColumn colIlosc;
        private SimpleButton cmdAddWar;
        private SimpleButton cmdRemWar;
        private SimpleButton cmdEditWar;
        private SimpleButton cmdEditSkl;
        private SimpleButton cmdRemSkl;
        private SimpleButton cmdAddSkl;
        private DataView dvStruktura;
        private SimpleButton cmdKopiuj;
        private SimpleButton cmdZwin;
        private SimpleButton cmdRozwin;
        private TreeListColumn colWariant;
        private SimpleButton cmdImport;
        private SimpleButton cmdWydrukOpisow;
        private TreeListColumn collOpis;
        private TreeListColumn collUwagi;
        private FormLay formLay;
        private TreeListColumn collCena;
        private TreeListColumn collWartosc;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit;
        private SimpleButton cmdDrukuj;
        private TreeListColumn colKolejnosc;
        private TreeListColumn colKosztPracy;
        private TreeListColumn colKosztyRazem;
        private TreeListColumn colCzasPracy;
        private TreeListColumn colIloscWProcentach;
        private SimpleButton simpleButtonPoprawOperacje;
        private SimpleButton simpleButtonUsunOperacje;
        private SimpleButton simpleButtonDodajOperacje;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupStruktura;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupStrukturaProcentowa;
        private DevExpress.XtraGrid.GridControl gridControlStrukturaProcentowa;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewStrukturaProcentowa;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DataView dvStrukturaProcentowa;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
        private DevExpress.XtraGrid.Columns.GridColumn colKod1;
        private DevExpress.XtraGrid.Columns.GridColumn colNazwa1;
        private DevExpress.XtraGrid.Columns.GridColumn colIlosc1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit repositoryItemCalcEditIlosc;
        private DevExpress.XtraGrid.Columns.GridColumn colIloscWProcentach1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditIloscWProcentach;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditIlosc;
        private System.ComponentModel.IContainer components;
        private DevExpress.Xpo.XPCollection xpCollectionOperacjeWariantu;
        private SimpleButton simpleButtonListaOperacji;
        private SimpleButton buttonZalaczniki;
        private TreeListColumn treeListColumnWydzialNazwa;
        private TreeListColumn treeListColumnWydzialSymbol;
        private TreeListColumn colNazwaSkladnika;
        private SimpleButton buttonSplaszcz;
        private TreeListColumn colWariantDomyslny;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private TreeListColumn colUsuniety;
        private TreeListColumn treeListColumnNazwaOperatora;
        private TreeListColumn treeListColumnDataModyfikacji;
        private TreeListColumn treeListColumnGrupa;
        private TreeListColumn treeListColumnGrupaProduktowKod;
        private TreeListColumn treeListColumnGrupaProduktowNazwa;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private SimpleButton definiowalnePolaDodatkoweButton;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupPozostale;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem32;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupWarianty;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupSkladniki;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private TreeListColumn treeListColumnNrOperacji;
        private TreeListColumn treeListColumnCenaAlrizo;
        private TreeListColumn treeListColumnKosztAlrizo;
        private TreeListColumn treeListColumnKosztMaterialowAlrizo;
        private TreeListColumn colMagazynNazwa;
        private TreeListColumn colMagazynKod;
        private TreeListColumn colDodatkowaNotatka;
        private SimpleButton buttonDrukujWariant;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private SimpleButton cmdDispMat;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;

        /// <summary>
        /// argTow is the product whose structure is shown; argDsTow and argDsStru are held by
        /// reference, not copied, and argCzyEdit selects edit or read-only mode. argTow.Session
        /// becomes the session for configuration reads and the per-cell variant lookups.
        /// </summary>
        public StrukturaProduktu(XpoTowary argTow, DsTowary argDsTow, DsStruktura argDsStru, bool argCzyEdit)
        {
            _logger.Trace("Konstruktor start");
            _sesja = argTow.Session;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            formLay.btnDrukuj.Click += btnDrukuj_Click;
            FormClosing += StrukturaProduktu_FormClosing;
            czyEdit = argCzyEdit;
            dsTow = argDsTow;
            dsStruktura = argDsStru;
            produkt = argTow;
            lblProdukt.Text = produkt.Nazwa;
            // A filter that matches no row keeps the view empty while columns are added to the
            // tree and to the DataTable; the real filter replaces it further down.
            dvStruktura.RowFilter = "1<>1";

            treeList.RefreshDataSource();
            // Both controls suspend repainting during column setup; the finally block resumes them
            // even if a step throws, though the exception still leaves the constructor.
            treeList.BeginUpdate();
            gridViewStrukturaProcentowa.BeginDataUpdate();
            try
            {
                strukturaProduktuIlosciWProcentach = KonfigAplikacjiGlobalny.PobierzKonfig().StrukturaProduktuIlosciWProcentach;
                // An older per-operator setting is moved to the global configuration.
                // Boolean.Parse accepts only "True"/"False" (any case, surrounding spaces
                // allowed), so any other stored text throws FormatException.
                var wartoscKonfiguracji = XpoKonfiguracja.zwrocKonfig(_sesja, "StrukturaProduktu.IlosciWProcentach", Db.Mag.Operator);
                if (!string.IsNullOrEmpty(wartoscKonfiguracji) && Boolean.Parse(wartoscKonfiguracji))
                {
                    // The prompt appears only when the old setting is on and the global option is
                    // off; when MyMsgBox.NieTak returns true, the global option is set and saved
                    // and the local flag follows.
                    if (!strukturaProduktuIlosciWProcentach && AppTools.MyMsgBox.NieTak("Uwaga. Masz zaznaczoną opcję ilość w procentach, ta opcja jest teraz na ekranie konfiguracji. Czy na pewno chcesz mieć tą opcją włączoną?"))
                    {
                        KonfigAplikacjiGlobalny.PobierzKonfig().StrukturaProduktuIlosciWProcentach = true;
                        KonfigAplikacjiGlobalny.PobierzKonfig().zapiszSie();
                        strukturaProduktuIlosciWProcentach = true;
                    }
                    // The old key is reset to false whatever the user answered, so on the next
                    // opening the condition fails and the prompt does not reappear.
                    XpoKonfiguracja.zapiszKonfig(_sesja, "StrukturaProduktu.IlosciWProcentach", false.ToString(), Db.Mag.Operator);
                }


                if (!czyEdit)
                {
                    // Read-only mode: nine editing buttons are hidden and also disabled, so
                    // neither their visibility nor a direct Click can reach their handlers.
                    cmdAddSkl.Visible = false;
                    cmdAddWar.Visible = false;
                    cmdDispMat.Visible = false;
                    cmdEditSkl.Visible = false;
                    cmdEditWar.Visible = false;
                    cmdKopiuj.Visible = false;
                    cmdRemSkl.Visible = false;
                    cmdRemWar.Visible = false;
                    cmdImport.Visible = false;

                    cmdAddSkl.Enabled = false;
                    cmdAddWar.Enabled = false;
                    cmdDispMat.Enabled = false;
                    cmdEditSkl.Enabled = false;
                    cmdEditWar.Enabled = false;
                    cmdKopiuj.Enabled = false;
                    cmdRemSkl.Enabled = false;
                    cmdRemWar.Enabled = false;
                    cmdImport.Enabled = false;
                }

                if (!KonfigAplikacjiGlobalny.PobierzKonfig().PokazujOperacjeWStrukturze)
                {
                    // Unlike the read-only case, the operation buttons stay visible and are only
                    // disabled.
                    simpleButtonDodajOperacje.Enabled = false;
                    simpleButtonPoprawOperacje.Enabled = false;
                    simpleButtonUsunOperacje.Enabled = false;
                }

                //załaduj wariant żeby mieć wszystkie kolumny w tree list
                InicjalizujKolumnyCen(argTow);
                // Feature and custom-field columns are added hidden, so they do not raise the
                // highest VisibleIndex that the standard-field columns (added last) are numbered
                // from.
                InicjalizujKolumnyCech(argTow);
                InicjalizujKolumnyPolWlasnych(argTow);
                InicjalizujKolumnyPolWlasnychTowarowAlrizo();
            }
            finally
            {
                gridViewStrukturaProcentowa.EndDataUpdate();
                treeList.EndUpdate();
            }


            // Attached after EndUpdate; from here on every painted cell runs the default-variant
            // check.
            treeList.NodeCellStyle += TreeListOnNodeCellStyle;


            _logger.Trace("Podpinanie zasobow");
            //odpinamy i podpinamy zasoby od struktury
            this.dvStruktura.Table = dsStruktura.Struktura;

            // Rows whose Status is 'u' are left out of the tree; the rows themselves stay in
            // dsStruktura.Struktura.
            this.dvStruktura.RowFilter = "NOT Status='u'";
            // The percent grid view gets the same table but no RowFilter is set on it here.
            this.dvStrukturaProcentowa.Table = dsStruktura.Struktura;

            // The filter is set before the data source, so the tree builds its nodes only from
            // rows that pass it; ExpandAll then opens every level.
            treeList.DataSource = this.dvStruktura;
            treeList.ExpandAll();

            _logger.Trace("Konstruktor koniec");
        }

        /// <summary>
        /// W strukturze wariant domyślny ma być zielony
        /// </summary>
        private void TreeListOnNodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // Called for every painted cell, so any failure (Poziom empty or DBNull giving
            // FormatException, WariantID with no matching object giving NullReferenceException) is
            // swallowed, and the cell keeps its normal look instead of breaking the paint.
            try
            {
                if (e.Node == null)
                    return;

                var drv = this.treeList.GetDataRecordByNode(e.Node) as DataRowView;

                // Only level-0 rows are variants; Poziom is parsed from its text, so both numeric
                // and string column values work.
                if (drv != null && int.Parse(drv["Poziom"].ToString()) == 0)
                {
                    var wariant = _sesja.GetObjectByKey<XpoWarianty>(drv["WariantID"]);
                    if (wariant.DomyslnyWariant)
                    {
                        e.Appearance.BackColor = Color.LightGreen;
                    }
                }
            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// Adds one read-only column per standard additional field defined for XpoTowary. Columns
        /// with Pokazuj set are appended after the current last visible column in list order, and
        /// the rest are added hidden.
        /// </summary>
        private void InicjalizujKolumnyPolWlasnychTowarowAlrizo()
        {
            _dodatkowePoleStandardoweTowarow = _dodatkowePolaStandardoweSerwis.PobierzOpisyPolStandardowychDlaTypu(typeof(XpoTowary), _sesja);

            // Hidden columns have VisibleIndex -1 and do not count. Example: if the highest
            // visible index is 7, the first shown field gets 8 and the next 9, while hidden fields
            // use no number. Enumerable.Max throws if the tree has no columns at all.
            var ostatniaWidocznaKolumna = treeList.Columns.Max(c => c.VisibleIndex);

            foreach (var dodatkowePoleStandardowe in _dodatkowePoleStandardoweTowarow)
            {
                var kolumna = new TreeListColumn();
                kolumna.Caption = dodatkowePoleStandardowe.WyswietlanaNazwa;
                // The FieldName is prefix plus NazwaPola, so it never collides with the
                // "kolumnaCecha…" or "kolumnaPoleWlasne…" columns.
                kolumna.FieldName = (wyliczFieldNameDlaDodatkowePoleAlrizoTowarow(dodatkowePoleStandardowe));
                kolumna.Name = dodatkowePoleStandardowe.NazwaPola;
                kolumna.OptionsColumn.ReadOnly = true;
                kolumna.Visible = dodatkowePoleStandardowe.Pokazuj;

                // Field types not listed leave UnboundType at its default, so that column is
                // treated as bound to FieldName in the data source.
                switch (dodatkowePoleStandardowe.Typ)
                {
                    case TypDodatkowegoPolaStandardowego.Logiczne:
                        kolumna.UnboundType = UnboundColumnType.Boolean;
                        break;
                    case TypDodatkowegoPolaStandardowego.Calkowite:
                        kolumna.UnboundType = UnboundColumnType.Integer;
                        break;
                    case TypDodatkowegoPolaStandardowego.Liczbowe:
                        kolumna.UnboundType = UnboundColumnType.Decimal;
                        break;
                    case TypDodatkowegoPolaStandardowego.Tekstowe:
                        kolumna.UnboundType = UnboundColumnType.String;
                        break;
                }

                if (dodatkowePoleStandardowe.Pokazuj)
                {
                    // The pre-increment moves the counter first, so each shown column takes the
                    // next free index and the order follows _dodatkowePoleStandardoweTowarow.
                    kolumna.VisibleIndex = ++ostatniaWidocznaKolumna;
                }

                kolumna.OptionsColumn.AllowEdit = false;
                kolumna.OptionsColumn.ReadOnly = true;

                treeList.Columns.Add(kolumna);
            }
        }

        /// <summary>
        /// Example: field name "X" gives column "TowarPoleWlansAlrizo-X".
        /// </summary>
        private static string wyliczFieldNameDlaDodatkowePoleAlrizoTowarow(DodatkowePoleStandardowe dodatkowePoleStandardowe)
        {
            return towarPoleWlasneAlrizo + dodatkowePoleStandardowe.NazwaPola;
        }

        /// <summary>
        /// Inicjalizuje kolumny z polami definiowalnymi
        /// </summary>
        /// <param name="argTow">Towar, dla którego inicjalizowane są definiowalne pola</param>
        private void InicjalizujKolumnyPolWlasnych(XpoTowary argTow)
        {
            // Does nothing unless the global option PokazujPolaWlasneWStrukturze is on, so no
            // custom-field columns or cached values exist otherwise.
            if (KonfigAplikacjiGlobalny.PobierzKonfig().PokazujPolaWlasneWStrukturze)
            {
                _logger.Trace("InicjalizujKolumnyPolWlasnych start");
                // The lookup is given only the main product's id; the value of the first entry in
                // the result is taken as that product's custom-field list, which sets the columns
                // offered for all rows.
                var cachePolaWlasneProdukt = Db.Mag.KonkretnyMagazyn.ZwrocPolaWlasneDlaTowarow(new List<int>() { argTow.TowId });

                if (cachePolaWlasneProdukt.Count > 0)
                {
                    foreach (var cechaStru in cachePolaWlasneProdukt.FirstOrDefault().Value)
                    {
                        // A blank name would make a column named only by the prefix, so such
                        // fields are skipped.
                        if (string.IsNullOrWhiteSpace(cechaStru.NazwaPola))
                            continue;

                        var nazwaKolumnyDlaCecha = GetNazwaKolumnyDlaPoleWlasne(cechaStru);

                        // An existing tree column of that name is reused instead of adding a
                        // second one.
                        var lastColumn = treeList.Columns.ColumnByName(nazwaKolumnyDlaCecha);
                        if (lastColumn == null)
                        {
                            lastColumn = new TreeListColumn();
                            lastColumn.Visible = false;
                            lastColumn.FieldName = nazwaKolumnyDlaCecha;
                            lastColumn.Name = nazwaKolumnyDlaCecha;
                            lastColumn.Caption = nazwaKolumnyDlaCecha;
                            lastColumn.OptionsColumn.AllowEdit = false;
                            lastColumn.OptionsColumn.ReadOnly = true;

                            treeList.Columns.AddRange(new[] { lastColumn });
                        }


                        // The DataTable needs a matching string column before
                        // ZaladujPolaWlasneDlaTowaru can assign row values by column name.
                        if (!dsStruktura.Struktura.Columns.Contains(nazwaKolumnyDlaCecha))
                        {
                            dsStruktura.Struktura.Columns.Add(nazwaKolumnyDlaCecha, typeof(string));
                        }


                        // Dictionary.Add throws ArgumentException if two fields map to the same
                        // column name.
                        listaKolumnPolaWlasne.Add(nazwaKolumnyDlaCecha, lastColumn);
                    }

                    //załaduj wartości pól definiowalnych
                    foreach (var wierszStruktury in dsStruktura.Struktura)
                    {
                        ZaladujPolaWlasneDlaTowaru(wierszStruktury);
                    }
                }

                _logger.Trace("InicjalizujKolumnyPolWlasnych start");
            }
        }

        /// <summary>
        /// Example: a field named "Kolor" gives the column name "kolumnaPoleWlasneKolor".
        /// </summary>
        private static string GetNazwaKolumnyDlaPoleWlasne(PoleWlasne poleWlasne)
        {
            return "kolumnaPoleWlasne" + poleWlasne.NazwaPola;
        }

        /// <summary>
        /// Copies a component's custom-field values into the row's generated columns; operation
        /// rows and rows with IdTowaru of 0 or less are left untouched.
        /// </summary>
        private void ZaladujPolaWlasneDlaTowaru(Alrizo.Baza.Ds.DsStruktura.StrukturaRow wierszStruktury)
        {
            if (!wierszStruktury.JestOperacja && wierszStruktury.IdTowaru > 0)
            {
                List<PoleWlasne> polaWlasne = null;
                if (!cachePolaWlasne.ContainsKey(wierszStruktury.IdTowaru))
                {
                    // On a cache miss a new service instance fetches the stock product and its
                    // fields are converted and cached; if the result is null nothing is cached and
                    // polaWlasne stays null.
                    MagazynTowar towar = new TowaryMagazynoweSerwis((DodatkowePolaStandardoweSerwis)null).PobierzTowarMagazynowyCached(wierszStruktury.IdTowaru);
                    if (towar != null)
                    {
                        polaWlasne = towar.PolaWlasne.Select(p => p.ToPoleWlasne()).ToList();
                        cachePolaWlasne.Add(wierszStruktury.IdTowaru, polaWlasne);
                    }
                }
                else
                {
                    polaWlasne = cachePolaWlasne[wierszStruktury.IdTowaru];
                }

                if (polaWlasne != null)
                {
                    foreach (var cechaStru in polaWlasne)
                    {
                        // Only fields that have a column registered from the main product are
                        // written. Example: if the main product defines "Kolor" and the component
                        // has "Kolor" and "Waga", only "kolumnaPoleWlasneKolor" gets a value.
                        if (listaKolumnPolaWlasne.ContainsKey(GetNazwaKolumnyDlaPoleWlasne(cechaStru)))
                        {
                            wierszStruktury[GetNazwaKolumnyDlaPoleWlasne(cechaStru)] = cechaStru.WartoscPola;
                        }
                    }
                }
            }
        }

        #region Inicjalizacja cech

        /// <summary>
        /// Same two-stage pattern as the custom-field columns, but it runs without a configuration
        /// check: one hidden, read-only column per named feature of the main product, a string
        /// column in the table, then values for every row.
        /// </summary>
        private void InicjalizujKolumnyCech(XpoTowary argTow)
        {
            _logger.Trace("InicjalizujKolumnyCech start");

            foreach (var cechaStru in argTow.Cechy)
            {
                if (string.IsNullOrWhiteSpace(cechaStru.Nazwa))
                    continue;

                var nazwaKolumnyDlaCecha = GetNazwaKolumnyDlaCecha(cechaStru);

                var lastColumn = treeList.Columns.ColumnByName(nazwaKolumnyDlaCecha);
                if (lastColumn == null)
                {
                    lastColumn = new TreeListColumn();
                    lastColumn.Visible = false;
                    lastColumn.FieldName = nazwaKolumnyDlaCecha;
                    lastColumn.Name = nazwaKolumnyDlaCecha;
                    lastColumn.Caption = nazwaKolumnyDlaCecha;
                    lastColumn.OptionsColumn.AllowEdit = false;
                    lastColumn.OptionsColumn.ReadOnly = true;

                    treeList.Columns.AddRange(new[] { lastColumn });
                }


                if (!dsStruktura.Struktura.Columns.Contains(nazwaKolumnyDlaCecha))
                {
                    dsStruktura.Struktura.Columns.Add(nazwaKolumnyDlaCecha, typeof(string));
                }


                // Dictionary.Add throws ArgumentException if two features produce the same column
                // name.
                listaKolumnCech.Add(nazwaKolumnyDlaCecha, lastColumn);
            }

            //załaduj wartości cech
            foreach (var wierszStruktury in dsStruktura.Struktura)
            {
                ZaladujCechyDlaTowaru(wierszStruktury);
            }

            _logger.Trace("InicjalizujKolumnyCech koniec");
        }

        /// <summary>
        /// Example: a feature named "Rozmiar" gives the column name "kolumnaCecha" followed by
        /// "Rozmiar".
        /// </summary>
        private static string GetNazwaKolumnyDlaCecha(CechaStru cechaStru)
        {
            return "kolumnaCecha" + cechaStru.Nazwa;
        }

        /// <summary>
        /// Fills feature columns for component rows only, skipping operations and ids of 0 or less.
        /// </summary>
        private void ZaladujCechyDlaTowaru(Alrizo.Baza.Ds.DsStruktura.StrukturaRow wierszStruktury)
        {
            if (!wierszStruktury.JestOperacja && wierszStruktury.IdTowaru > 0)
            {
                var towarByTowId = pobierzTowarByTowId(wierszStruktury.IdTowaru);
                foreach (var cechaStru in towarByTowId.Cechy)
                {
                    // Features of the component that the main product does not have get no column
                    // and are dropped; matching ones receive their Cecha value as text.
                    if (listaKolumnCech.ContainsKey(GetNazwaKolumnyDlaCecha(cechaStru)))
                    {
                        wierszStruktury[GetNazwaKolumnyDlaCecha(cechaStru)] = cechaStru.Cecha;
                    }
                }
            }
        }

        #endregion
    }
}
