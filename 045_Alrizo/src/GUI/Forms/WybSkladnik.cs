/*
 * Shows a modal picker that lists goods rows (XpoTowView) in a DevExpress grid and returns the
 * user's choice. By default the grid is fed by a server-mode XPO collection whose fixed filter
 * hides deleted rows and can narrow to one component type; one constructor feeds it a ready list
 * instead. Every constructor stores the session, builds the controls, shows a wait message, sets
 * the data filter and appends read-only columns for standard extra fields. Load then renames the
 * Cecha columns and applies an optional grid filter. Confirming fills WybranySkladnik,
 * WybraneTowary and, for type "P", possibly WybranyWariant before the dialog returns OK.
 */
namespace Alrizo.GUI.Forms
{
    using AppTools;
    using Baza.Controls;
    using Baza.Core;
    using Baza.Helpers;
    using Baza.Alrizo2.Modele.DodatkowePolaStandardowe;
    using Baza.Alrizo2.Serwisy;
    using Baza.Serwisy;
    using Baza.Tabele;
    using Baza.Forms;
    using DevExpress.Data;
    using DevExpress.Data.Filtering;
    using DevExpress.Utils;
    using DevExpress.Xpo;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraLayout;
    using Logika;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Alrizo.Tools.Logowanie;

    /// <summary>
    /// Klasa do wybrania składnika.
    /// </summary>
    /// <seealso cref="DevExpress.XtraEditors.XtraForm" />
    public class WybSkladnik : XtraForm
    {
        /// <summary>
        /// Backing field for session; stays null until a constructor stores a non-null session or
        /// the getter creates one.
        /// </summary>
        private DevExpress.Xpo.Session _session;
        private SimpleButton buttonDodajTowar;
        private SimpleButton buttonEdytukTowar;
        private SimpleButton buttonStanyMagazynowe;
        private SimpleButton cmdExit;
        private SimpleButton cmdOk;
        private GridColumn colCecha1;
        private GridColumn colCecha10;
        private GridColumn colCecha2;
        private GridColumn colCecha3;
        private GridColumn colCecha4;
        private GridColumn colCecha5;
        private GridColumn colCecha6;
        private GridColumn colCecha7;
        private GridColumn colCecha8;
        private GridColumn colCecha9;
        private GridColumn colJednostka;
        private GridColumn colKod;
        private GridColumn collGrupa;
        private GridColumn collOpis;
        private GridColumn colNazwa;
        private GridColumn colTypSkladnika;
        private IContainer components;
        private CtFind ctFind;
        private FormLay formLay;
        private GridControl grdTowary;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        public DevExpress.XtraGrid.Views.Grid.GridView gridTowView;
        /// <summary>
        /// Set only by the constructor taking wyborWieluTowarow; every other constructor leaves it
        /// false, so cmdEdit_Click uses the single-row path.
        /// </summary>
        private bool wybieracWieleTowarow;
        public XpoTowary WybranySkladnik;
        public XpoWarianty WybranyWariant;
        private GridColumn gridColumnCustomUnbound1;
        private GridColumn gridColumnCustomUnbound2;
        private GridColumn gridColumnCustomUnbound3;
        private GridColumn gridColumnCustomUnbound4;
        private GridColumn gridColumnCustomUnbound5;
        private GridColumn colSymbolUDostawcy;
        private SimpleButton simpleButtonJestSkladowa;
        private StrukturaFormHelper strukturaFormHelper;
        private XPServerCollectionSource xpCollSkladServerModeView;
        private LayoutControl layoutControl1;
        private LayoutControlGroup Root;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutControlItem8;
        private LayoutControlItem layoutControlItem9;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem6;
        private LayoutControlItem layoutControlItem7;
        private EmptySpaceItem emptySpaceItem2;
        /// <summary>
        /// Grid filter string applied in SlowTowary_Load; only the constructor taking
        /// dodatkowyFiltr sets it.
        /// </summary>
        private string dodatkowyFiltr;
        private GridColumn gridColumnPMSymbol;
        private GridColumn gridColumnPMNazwa;

        /// <summary>
        /// On first read with no stored session, the getter creates one through FabrykaSesjiXpo.
        /// Handlers and the server-mode source's ResolveSession all share that session for the life
        /// of the form.
        /// </summary>
        private Session session
        {
            get
            {
                if (_session is null)
                {
                    _session = FabrykaSesjiXpo.PobierzNowaSesje();
                }

                return _session;
            }

            set
            {
                _session = value;
            }
        }

        /// <summary>
        /// Defaults to true; when true, confirming a type "P" goods that has active variants also
        /// sets WybranyWariant.
        /// </summary>
        private bool wybieracWariant = true;

        /// <summary>
        /// Result list. cmdEdit_Click replaces it on each confirm, and buttonStanyMagazynowe_Click
        /// reads it, so it stays empty until a choice is made or the setter is used.
        /// </summary>
        private List<XpoTowary> wybraneTowary = new List<XpoTowary>();

        private Logger logger = new Logger("WybSkladnik");

        /// <summary>
        /// Initializes a new instance of the <see cref="WybSkladnik" /> class.
        /// </summary>
        /// <param name="argTypSkladnika">Typ składnika.</param>
        /// <param name="wyborWieluTowarow">Czy możliwy wybór wielu towarów.</param>
        /// <param name="sesja">Sesja Xpo.</param>
        public WybSkladnik(string argTypSkladnika, bool wyborWieluTowarow, Session sesja)
        {
            // The setter stores even a null value, so a null sesja leaves the getter to create a
            // session later.
            this.session = sesja;

            this.strukturaFormHelper = new StrukturaFormHelper();
            this.InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.Dpi;
            // The wait message stays up until SlowTowary_Load calls MyMsgBox.Wait again without
            // text.
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");

            // Runs after InitializeComponent, so the criteria set here replace the
            // FixedFilterString assigned there.
            this.inicjalizujFiltrKolekcji(argTypSkladnika);
            // Needs the designer columns already added, because new columns are numbered after
            // their highest VisibleIndex.
            this.InicjalizujKolumnDlaPolDodatkowych(session);

            gridTowView.OptionsSelection.MultiSelect = wyborWieluTowarow;
            this.wybieracWieleTowarow = wyborWieluTowarow;
        }

        /// <summary>
        /// Builds the fixed server-side criteria. Rows with Usuniety true are always excluded; a
        /// null or empty type adds no type condition. Example: "P" gives TypSkladnika = 'P' And
        /// (Usuniety Is Null Or Usuniety = False).
        /// </summary>
        private void inicjalizujFiltrKolekcji(string argTypSkladnika)
        {
            CriteriaOperator opNonDeleted = CriteriaOperator.Parse("[Usuniety] Is Null Or [Usuniety] = False");

            CriteriaOperator op = null;
            if (!string.IsNullOrEmpty(argTypSkladnika))
            {
                op = new BinaryOperator("TypSkladnika", argTypSkladnika);
            }

            if (op != null)
            {
                xpCollSkladServerModeView.FixedFilterCriteria = CriteriaOperator.And(op, opNonDeleted);
            }
            else
            {
                xpCollSkladServerModeView.FixedFilterCriteria = opNonDeleted;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WybSkladnik" /> class.
        /// </summary>
        /// <param name="argTypSkladnika">Typ składnika.</param>
        /// <param name="sesja">Sesja Xpo.</param>
        public WybSkladnik(string argTypSkladnika, Session sesja = null)
        {
            // Only a non-null sesja is stored; otherwise the lazy getter supplies a session when
            // one is first needed.
            if (!(sesja is null))
            {
                this.session = sesja;
            }

            this.strukturaFormHelper = new StrukturaFormHelper();
            this.InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.Dpi;
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");

            this.inicjalizujFiltrKolekcji(argTypSkladnika);
            this.InicjalizujKolumnDlaPolDodatkowych(session);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WybSkladnik" /> class.
        /// </summary>
        /// <param name="sesja">Sesja Xpo.</param>
        public WybSkladnik(Session sesja = null)
        {
            if (!(sesja is null))
            {
                this.session = sesja;
            }

            this.strukturaFormHelper = new StrukturaFormHelper();
            this.InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.Dpi;
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");

            // Passing null leaves only the condition that hides deleted rows.
            this.inicjalizujFiltrKolekcji(null);
            this.InicjalizujKolumnDlaPolDodatkowych(session);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WybSkladnik" /> class.
        /// </summary>
        /// <param name="towary">Towary do wyświetlenia.</param>
        /// <param name="sesja">Sesja Xpo.</param>
        public WybSkladnik(List<XpoTowView> towary, Session sesja = null)
        {
            if (!(sesja is null))
            {
                this.session = sesja;
            }

            this.strukturaFormHelper = new StrukturaFormHelper();
            this.InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.Dpi;
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");

            // Replaces the server-mode source assigned in InitializeComponent, so the given rows
            // are shown exactly as passed and no fixed filter applies to them.
            grdTowary.DataSource = towary;
            this.InicjalizujKolumnDlaPolDodatkowych(session);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WybSkladnik" /> class.
        /// </summary>
        /// <param name="argTypSkladnika">Typ składnika.</param>
        /// <param name="dodatkowyFiltr">Dodatkowy filtr.</param>
        /// <param name="sesja">Sesja Xpo.</param>
        public WybSkladnik(string argTypSkladnika, string dodatkowyFiltr, Session sesja = null)
        {
            if (!(sesja is null))
            {
                this.session = sesja;
            }

            // Stored before InitializeComponent but read only when the form loads.
            this.dodatkowyFiltr = dodatkowyFiltr;

            this.strukturaFormHelper = new StrukturaFormHelper();
            this.InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.Dpi;
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");

            this.inicjalizujFiltrKolekcji(argTypSkladnika);
            this.InicjalizujKolumnDlaPolDodatkowych(session);
        }

        /// <summary>
        /// Fetches the standard extra-field descriptions for XpoTowary and adds one read-only,
        /// contains-filtered column per field. Fields marked Pokazuj are numbered after the current
        /// highest VisibleIndex; the designer's highest is 6, so two shown fields get 7 and 8.
        /// Hidden fields are added but not placed.
        /// </summary>
        private void InicjalizujKolumnDlaPolDodatkowych(Session sesja)
        {
            var dodatkowePolaStd = new DodatkowePolaStandardoweSerwis(null).PobierzOpisyPolStandardowychDlaTypu(typeof(XpoTowary), sesja);

            // Columns is non-empty here because InitializeComponent adds the designer columns; Max
            // over an empty sequence would throw.
            int maxViS = gridTowView.Columns.Max(c => c.VisibleIndex);

            foreach (var item in dodatkowePolaStd)
            {
                var col = new GridColumn();

                col.Caption = item.WyswietlanaNazwa;
                // Grid rows are XpoTowView, while the fields belong to XpoTowary, so the binding
                // goes through the Towar navigation property.
                col.FieldName = "Towar." + item.NazwaPola;
                col.Name = item.NazwaPola;
                col.OptionsColumn.ReadOnly = true;
                col.Visible = item.Pokazuj;
                col.OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
                if (item.Pokazuj)
                {
                    col.VisibleIndex = ++maxViS;
                }

                col.OptionsColumn.AllowEdit = false;
                col.OptionsColumn.ReadOnly = true;
                gridTowView.Columns.Add(col);
            }
        }

        /// <summary>
        /// Czy wybieracz wariantu ma zostać wyświetlony.
        /// </summary>
        /// <value>
        ///   <c>true</c> jeśli tak; w przeciwnym wypadku, <c>false</c>.
        /// </value>
        public bool WybieracWariant
        {
            get
            {
                return this.wybieracWariant;
            }

            set
            {
                this.wybieracWariant = value;
            }
        }

        /// <summary>
        /// Gets or sets the wybrane towary.
        /// </summary>
        /// <value>
        /// The wybrane towary.
        /// </value>
        public List<XpoTowary> WybraneTowary
        {
            get
            {
                return this.wybraneTowary;
            }

            set
            {
                this.wybraneTowary = value;
            }
        }

        /// <summary>
        /// Odświeża listę składników.
        /// </summary>
        public void RefreshWindow()
        {
            // Re-queries the server-mode source so that new or changed goods appear in the grid.
            xpCollSkladServerModeView.Reload();
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.ComponentModel.Component" /> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// After a new goods item is created, reloads the grid, clears the selection and sets
        /// WybranySkladnik to it, then opens the editor. Only when the editor returns true is the
        /// new row located by TowId and focused. DialogResult is not changed here.
        /// </summary>
        private void buttonDodajTowar_Click(object sender, EventArgs e)
        {
            var dodajTowarView = new Towary.DodajTowarView(session);

            if (dodajTowarView.ShowDialog(this) == DialogResult.OK)
            {
                xpCollSkladServerModeView.Reload();
                gridTowView.ClearSelection();

                WybranySkladnik = dodajTowarView.NowyTowar;
                if (EditTowar.WyswietlEditTowar(WybranySkladnik, true, this))
                {
                    // If the row is not found, for example because the type filter excludes it,
                    // the handle is invalid and positioning is skipped.
                    var rowHandle = gridTowView.LocateByValue("TowId", WybranySkladnik.TowId);
                    if (gridTowView.IsValidRowHandle(rowHandle))
                    {
                        gridTowView.MakeRowVisible(rowHandle);
                        gridTowView.SelectRow(rowHandle);
                        gridTowView.FocusedRowHandle = rowHandle;
                    }
                }
            }
        }

        /// <summary>
        /// Edits the goods behind the focused row. Reload refreshes the object from the database so
        /// the editor starts from current values.
        /// </summary>
        private void buttonEdytukTowar_Click(object sender, EventArgs e)
        {
            XpoTowView towar = gridTowView.GetRow(this.gridTowView.FocusedRowHandle) as XpoTowView;

            if (towar == null)
            {
                MyMsgBox.Mess("Nie wybrano żadnego składnika");
                return;
            }

            this.WybranySkladnik = towar.Towar;
            this.WybranySkladnik.Reload();

            EditTowar.WyswietlEditTowar(this.WybranySkladnik, true, this);
        }

        /// <summary>
        /// Builds one shared stock-state dictionary by passing each chosen goods' TowarWidok, 0 and
        /// the dictionary to StanySerwis.InicjalizujStanSkladnika, then shows its values in
        /// ListaBrakowView.
        /// </summary>
        private void buttonStanyMagazynowe_Click(object sender, EventArgs e)
        {
            Dictionary<int, Baza.Modele.Towary.StanSkladnikaRozszerzony> stany = new Dictionary<int, Baza.Modele.Towary.StanSkladnikaRozszerzony>();
            foreach (var t in wybraneTowary)
            {
                StanySerwis.InicjalizujStanSkladnika(t.TowarWidok, 0, stany, session);
            }

            List<Baza.Modele.Towary.StanSkladnikaRozszerzony> s = new List<Baza.Modele.Towary.StanSkladnikaRozszerzony>();
            s.AddRange(stany.Values);

                var listaBrak = new ListaBrakowView(s, zlec: null, czyPrzeliczacStany: true, argCzyProdukty: false);
            listaBrak.ShowDialog(this);
        }

        /// <summary>
        /// Cancelling works through cmdExit.DialogResult = Cancel and CancelButton, so this handler
        /// needs no body.
        /// </summary>
        private void cmdClose_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Confirms the choice. In single mode the focused row's goods is reloaded and becomes both
        /// WybranySkladnik and a one-element WybraneTowary. For type "P" with WybieracWariant, one
        /// active variant is taken directly, several open WybWariant, and zero leave WybranyWariant
        /// unchanged. In multi mode the goods of the selected data rows are collected.
        /// </summary>
        private void cmdEdit_Click(object sender, EventArgs e)
        {
            if (!wybieracWieleTowarow)
            {
                XpoTowView towar = gridTowView.GetRow(this.gridTowView.FocusedRowHandle) as XpoTowView;

                if (towar == null)
                {
                    MyMsgBox.Mess("Nie wybrano żadnego składnika");
                    return;
                }

                this.WybranySkladnik = towar.Towar;
                this.WybranySkladnik.Reload();

                this.wybraneTowary = new List<XpoTowary>();
                this.wybraneTowary.Add(this.WybranySkladnik);

                // WybranyWariant is not cleared beforehand, so a value from an earlier pick stays
                // when this branch sets nothing.
                if (WybieracWariant && WybranySkladnik.TypSkladnika == "P")
                {
                    if (WybranySkladnik.AktywneWarianty.Count > 0)
                    {
                        if (WybranySkladnik.AktywneWarianty.Count > 1)
                        {
                            var wybWariantView = new WybWariant(WybranySkladnik);

                            // WybranyWariant changes only when the variant dialog returns OK.
                            if (wybWariantView.ShowDialog(this) == DialogResult.OK)
                            {
                                WybranyWariant = wybWariantView.Wariant;
                            }

                            // A form shown with ShowDialog is not disposed when it closes, so it
                            // is disposed explicitly here.
                            wybWariantView.Dispose();
                        }
                        else
                        {
                            this.WybranyWariant = WybranySkladnik.AktywneWarianty[0];
                        }
                    }
                }
            }
            else
            {
                this.wybraneTowary = new List<XpoTowary>();

                foreach (int rHand in gridTowView.PobierzWybraneWierszeTylkoZDanymi())
                {
                    XpoTowView t = gridTowView.GetRow(rHand) as XpoTowView;
                    // Rows that are not XpoTowView, or that have no Towar, are skipped.
                    if (t != null && t.Towar != null)
                    {
                        this.wybraneTowary.Add(t.Towar);
                    }

                    // Reassigned on every pass, so it ends as the first collected goods, or null
                    // if none was collected. With no selected rows the loop does not run and the
                    // earlier value stays.
                    this.WybranySkladnik = this.wybraneTowary.FirstOrDefault();
                }
            }

            // Setting DialogResult closes the modal form even when multi mode collected nothing.
            this.DialogResult = DialogResult.OK;
        }

        private void Form_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A double-click behaves like the Wybierz button.
        /// </summary>
        private void grdTowary_DoubleClick(object sender, EventArgs e)
        {
            this.cmdEdit_Click(sender, e);
        }

        /// <summary>
        /// Sets the captions of Cecha1 to Cecha10 from Baza.Db.Mag.CechyTwName. Positions missing
        /// from a shorter array keep the default "CechaN": with three names, Cecha1 to Cecha3 get
        /// them and Cecha4 to Cecha10 keep their defaults. Names beyond the tenth are ignored.
        /// </summary>
        private void setCollName()
        {
            var n = Baza.Db.Mag.CechyTwName;
            gridTowView.Columns["Cecha1"].Caption = n.Length < 1 ? "Cecha1" : n[0];
            gridTowView.Columns["Cecha2"].Caption = n.Length < 2 ? "Cecha2" : n[1];
            gridTowView.Columns["Cecha3"].Caption = n.Length < 3 ? "Cecha3" : n[2];
            gridTowView.Columns["Cecha4"].Caption = n.Length < 4 ? "Cecha4" : n[3];
            gridTowView.Columns["Cecha5"].Caption = n.Length < 5 ? "Cecha5" : n[4];
            gridTowView.Columns["Cecha6"].Caption = n.Length < 6 ? "Cecha6" : n[5];
            gridTowView.Columns["Cecha7"].Caption = n.Length < 7 ? "Cecha7" : n[6];
            gridTowView.Columns["Cecha8"].Caption = n.Length < 8 ? "Cecha8" : n[7];
            gridTowView.Columns["Cecha9"].Caption = n.Length < 9 ? "Cecha9" : n[8];
            gridTowView.Columns["Cecha10"].Caption = n.Length < 10 ? "Cecha10" : n[9];
        }

        /// <summary>
        /// Runs once the controls exist: sets the captions, applies the optional grid filter, then
        /// calls MyMsgBox.Wait without text after the wait message shown by the constructor.
        /// </summary>
        private void SlowTowary_Load(object sender, EventArgs e)
        {
            this.setCollName();

            logger.Trace($"Przekazany filtr : {dodatkowyFiltr}");
            if (!string.IsNullOrEmpty(dodatkowyFiltr))
            {
                gridTowView.ActiveFilterEnabled = true;
                // This is the grid view's own active filter on top of the source's fixed filter.
                gridTowView.ActiveFilterString = dodatkowyFiltr;
            }

            MyMsgBox.Wait();
        }

        /// <summary>
        /// Gives the server-mode source the form's session whenever it asks, which creates the
        /// session lazily if none was passed.
        /// </summary>
        private void xpCollSklad_ResolveSession(object sender, ResolveSessionEventArgs e)
        {
            e.Session = this.session;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WybSkladnik));
            this.grdTowary = new GridControl();
            this.xpCollSkladServerModeView = new XPServerCollectionSource(this.components);
            this.gridTowView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colKod = new GridColumn();
            this.colNazwa = new GridColumn();
            this.colJednostka = new GridColumn();
            this.colTypSkladnika = new GridColumn();
            this.colCecha1 = new GridColumn();
            this.colCecha2 = new GridColumn();
            this.colCecha3 = new GridColumn();
            this.colCecha4 = new GridColumn();
            this.colCecha5 = new GridColumn();
            this.colCecha6 = new GridColumn();
            this.colCecha7 = new GridColumn();
            this.colCecha8 = new GridColumn();
            this.colCecha9 = new GridColumn();
            this.colCecha10 = new GridColumn();
            this.collGrupa = new GridColumn();
            this.collOpis = new GridColumn();
            this.gridColumn1 = new GridColumn();
            this.gridColumn2 = new GridColumn();
            this.gridColumnCustomUnbound1 = new GridColumn();
            this.gridColumnCustomUnbound2 = new GridColumn();
            this.gridColumnCustomUnbound3 = new GridColumn();
            this.gridColumnCustomUnbound4 = new GridColumn();
            this.gridColumnCustomUnbound5 = new GridColumn();
            this.colSymbolUDostawcy = new GridColumn();
            this.gridColumnPMSymbol = new GridColumn();
            this.gridColumnPMNazwa = new GridColumn();
            this.formLay = new FormLay();
            this.cmdOk = new SimpleButton();
            this.cmdExit = new SimpleButton();
            this.ctFind = new CtFind();
            this.buttonEdytukTowar = new SimpleButton();
            this.buttonStanyMagazynowe = new SimpleButton();
            this.buttonDodajTowar = new SimpleButton();
            this.simpleButtonJestSkladowa = new SimpleButton();
            this.layoutControl1 = new LayoutControl();
            this.Root = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.layoutControlItem5 = new LayoutControlItem();
            this.layoutControlItem6 = new LayoutControlItem();
            this.layoutControlItem7 = new LayoutControlItem();
            this.layoutControlItem8 = new LayoutControlItem();
            this.layoutControlItem9 = new LayoutControlItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            ((ISupportInitialize)this.grdTowary).BeginInit();
            ((ISupportInitialize)this.xpCollSkladServerModeView).BeginInit();
            ((ISupportInitialize)this.gridTowView).BeginInit();
            ((ISupportInitialize)this.layoutControl1).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)this.Root).BeginInit();
            ((ISupportInitialize)this.layoutControlItem1).BeginInit();
            ((ISupportInitialize)this.layoutControlItem2).BeginInit();
            ((ISupportInitialize)this.layoutControlItem3).BeginInit();
            ((ISupportInitialize)this.layoutControlItem4).BeginInit();
            ((ISupportInitialize)this.emptySpaceItem1).BeginInit();
            ((ISupportInitialize)this.layoutControlItem5).BeginInit();
            ((ISupportInitialize)this.layoutControlItem6).BeginInit();
            ((ISupportInitialize)this.layoutControlItem7).BeginInit();
            ((ISupportInitialize)this.layoutControlItem8).BeginInit();
            ((ISupportInitialize)this.layoutControlItem9).BeginInit();
            ((ISupportInitialize)this.emptySpaceItem2).BeginInit();
            this.SuspendLayout();

            // grdTowary
            this.grdTowary.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdTowary.DataSource = this.xpCollSkladServerModeView;
            this.grdTowary.Location = new Point(12, 63);
            this.grdTowary.MainView = this.gridTowView;
            this.grdTowary.Name = "grdTowary";
            this.grdTowary.ShowOnlyPredefinedDetails = true;
            this.grdTowary.Size = new Size(969, 451);
            this.grdTowary.TabIndex = 0;
            this.grdTowary.ViewCollection.AddRange(new BaseView[] { this.gridTowView });
            this.grdTowary.DoubleClick += new EventHandler(this.grdTowary_DoubleClick);

            // xpCollSkladServerModeView
            this.xpCollSkladServerModeView.FixedFilterString = "[Usuniety] Is Null Or [Usuniety] = False";
            this.xpCollSkladServerModeView.ObjectType = typeof(XpoTowView);
            this.xpCollSkladServerModeView.ResolveSession += new ResolveSessionEventHandler(this.xpCollSklad_ResolveSession);

            // gridTowView
            this.gridTowView.Columns.AddRange(new GridColumn[]
            {
                this.colKod,
                this.colNazwa,
                this.colJednostka,
                this.colTypSkladnika,
                this.colCecha1,
                this.colCecha2,
                this.colCecha3,
                this.colCecha4,
                this.colCecha5,
                this.colCecha6,
                this.colCecha7,
                this.colCecha8,
                this.colCecha9,
                this.colCecha10,
                this.collGrupa,
                this.collOpis,
                this.gridColumn1,
                this.gridColumn2,
                this.gridColumnCustomUnbound1,
                this.gridColumnCustomUnbound2,
                this.gridColumnCustomUnbound3,
                this.gridColumnCustomUnbound4,
                this.gridColumnCustomUnbound5,
                this.colSymbolUDostawcy,
                this.gridColumnPMSymbol,
                this.gridColumnPMNazwa,
            });
            this.gridTowView.CustomizationFormBounds = new Rectangle(874, 341, 208, 251);
            this.gridTowView.GridControl = this.grdTowary;
            this.gridTowView.GroupPanelText = "Panel grupowania kolumn";
            this.gridTowView.Name = "gridTowView";
            this.gridTowView.OptionsBehavior.AllowIncrementalSearch = true;
            this.gridTowView.OptionsView.ShowAutoFilterRow = true;
            this.gridTowView.OptionsView.ShowGroupedColumns = true;
            this.gridTowView.SortInfo.AddRange(new GridColumnSortInfo[]
            {
                new GridColumnSortInfo(this.colKod, ColumnSortOrder.Ascending),
            });

            // colKod
            this.colKod.Caption = "Kod";
            this.colKod.FieldName = "Kod";
            this.colKod.Name = "colKod";
            this.colKod.OptionsColumn.AllowEdit = false;
            this.colKod.OptionsColumn.ReadOnly = true;
            this.colKod.Visible = true;
            this.colKod.VisibleIndex = 0;
            this.colKod.Width = 100;

            // colNazwa
            this.colNazwa.Caption = "Nazwa";
            this.colNazwa.FieldName = "Nazwa";
            this.colNazwa.Name = "colNazwa";
            this.colNazwa.OptionsColumn.AllowEdit = false;
            this.colNazwa.OptionsColumn.ReadOnly = true;
            this.colNazwa.Visible = true;
            this.colNazwa.VisibleIndex = 1;
            this.colNazwa.Width = 302;

            // colJednostka
            this.colJednostka.Caption = "Jm";
            this.colJednostka.FieldName = "Jednostka";
            this.colJednostka.Name = "colJednostka";
            this.colJednostka.OptionsColumn.AllowEdit = false;
            this.colJednostka.OptionsColumn.AllowFocus = false;
            this.colJednostka.OptionsColumn.ReadOnly = true;
            this.colJednostka.Visible = true;
            this.colJednostka.VisibleIndex = 3;
            this.colJednostka.Width = 44;

            // colTypSkladnika
            this.colTypSkladnika.Caption = "Typ";
            this.colTypSkladnika.FieldName = "TypSkladnika";
            this.colTypSkladnika.Name = "colTypSkladnika";
            this.colTypSkladnika.OptionsColumn.AllowEdit = false;
            this.colTypSkladnika.OptionsColumn.AllowFocus = false;
            this.colTypSkladnika.OptionsColumn.ReadOnly = true;
            this.colTypSkladnika.Visible = true;
            this.colTypSkladnika.VisibleIndex = 4;
            this.colTypSkladnika.Width = 49;

            // colCecha1
            this.colCecha1.Caption = "Cecha1";
            this.colCecha1.FieldName = "Cecha1";
            this.colCecha1.Name = "colCecha1";
            this.colCecha1.OptionsColumn.AllowEdit = false;
            this.colCecha1.OptionsColumn.AllowFocus = false;
            this.colCecha1.OptionsColumn.ReadOnly = true;

            // colCecha2
            this.colCecha2.Caption = "Cecha2";
            this.colCecha2.FieldName = "Cecha2";
            this.colCecha2.Name = "colCecha2";
            this.colCecha2.OptionsColumn.AllowEdit = false;
            this.colCecha2.OptionsColumn.AllowFocus = false;
            this.colCecha2.OptionsColumn.ReadOnly = true;

            // colCecha3
            this.colCecha3.Caption = "Cecha3";
            this.colCecha3.FieldName = "Cecha3";
            this.colCecha3.Name = "colCecha3";
            this.colCecha3.OptionsColumn.AllowEdit = false;
            this.colCecha3.OptionsColumn.AllowFocus = false;
            this.colCecha3.OptionsColumn.ReadOnly = true;

            // colCecha4
            this.colCecha4.Caption = "Cecha4";
            this.colCecha4.FieldName = "Cecha4";
            this.colCecha4.Name = "colCecha4";
            this.colCecha4.OptionsColumn.AllowEdit = false;
            this.colCecha4.OptionsColumn.AllowFocus = false;
            this.colCecha4.OptionsColumn.ReadOnly = true;

            // colCecha5
            this.colCecha5.Caption = "Cecha5";
            this.colCecha5.FieldName = "Cecha5";
            this.colCecha5.Name = "colCecha5";
            this.colCecha5.OptionsColumn.AllowEdit = false;
            this.colCecha5.OptionsColumn.AllowFocus = false;
            this.colCecha5.OptionsColumn.ReadOnly = true;

            // colCecha6
            this.colCecha6.Caption = "Cecha6";
            this.colCecha6.FieldName = "Cecha6";
            this.colCecha6.Name = "colCecha6";
            this.colCecha6.OptionsColumn.AllowEdit = false;
            this.colCecha6.OptionsColumn.AllowFocus = false;
            this.colCecha6.OptionsColumn.ReadOnly = true;

            // colCecha7
            this.colCecha7.Caption = "Cecha7";
            this.colCecha7.FieldName = "Cecha7";
            this.colCecha7.Name = "colCecha7";
            this.colCecha7.OptionsColumn.AllowEdit = false;
            this.colCecha7.OptionsColumn.AllowFocus = false;
            this.colCecha7.OptionsColumn.ReadOnly = true;

            // colCecha8
            this.colCecha8.Caption = "Cecha8";
            this.colCecha8.FieldName = "Cecha8";
            this.colCecha8.Name = "colCecha8";
            this.colCecha8.OptionsColumn.AllowEdit = false;
            this.colCecha8.OptionsColumn.AllowFocus = false;
            this.colCecha8.OptionsColumn.ReadOnly = true;

            // colCecha9
            this.colCecha9.Caption = "Cecha9";
            this.colCecha9.FieldName = "Cecha9";
            this.colCecha9.Name = "colCecha9";
            this.colCecha9.OptionsColumn.AllowEdit = false;
            this.colCecha9.OptionsColumn.AllowFocus = false;
            this.colCecha9.OptionsColumn.ReadOnly = true;

            // colCecha10
            this.colCecha10.Caption = "Cecha10";
            this.colCecha10.FieldName = "Cecha10";
            this.colCecha10.Name = "colCecha10";
            this.colCecha10.OptionsColumn.AllowEdit = false;
            this.colCecha10.OptionsColumn.AllowFocus = false;
            this.colCecha10.OptionsColumn.ReadOnly = true;

            // collGrupa
            this.collGrupa.Caption = "Grupa";
            this.collGrupa.FieldName = "Grupa";
            this.collGrupa.Name = "collGrupa";
            this.collGrupa.OptionsColumn.AllowEdit = false;
            this.collGrupa.OptionsColumn.AllowFocus = false;
            this.collGrupa.OptionsColumn.ReadOnly = true;
            this.collGrupa.Visible = true;
            this.collGrupa.VisibleIndex = 6;

            // collOpis
            this.collOpis.Caption = "Opis";
            this.collOpis.FieldName = "Opis";
            this.collOpis.Name = "collOpis";
            this.collOpis.OptionsColumn.AllowEdit = false;
            this.collOpis.OptionsColumn.AllowFocus = false;
            this.collOpis.OptionsColumn.ReadOnly = true;
            this.collOpis.Visible = true;
            this.collOpis.VisibleIndex = 5;

            // gridColumn1
            this.gridColumn1.Caption = "Rozszerzona nazwa";
            this.gridColumn1.FieldName = "Towar.RozszerzonaNazwa";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.ReadOnly = true;

            // gridColumn2
            this.gridColumn2.Caption = "Rozszerzony kod";
            this.gridColumn2.FieldName = "Towar.RozszerzonyKod";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.ReadOnly = true;

            // gridColumnCustomUnbound1
            this.gridColumnCustomUnbound1.Caption = "CustomUnbound1";
            this.gridColumnCustomUnbound1.Name = "gridColumnCustomUnbound1";
            this.gridColumnCustomUnbound1.OptionsColumn.AllowEdit = false;
            this.gridColumnCustomUnbound1.OptionsColumn.ReadOnly = true;

            // gridColumnCustomUnbound2
            this.gridColumnCustomUnbound2.Caption = "CustomUnbound2";
            this.gridColumnCustomUnbound2.Name = "gridColumnCustomUnbound2";
            this.gridColumnCustomUnbound2.OptionsColumn.AllowEdit = false;
            this.gridColumnCustomUnbound2.OptionsColumn.ReadOnly = true;

            // gridColumnCustomUnbound3
            this.gridColumnCustomUnbound3.Caption = "CustomUnbound3";
            this.gridColumnCustomUnbound3.Name = "gridColumnCustomUnbound3";
            this.gridColumnCustomUnbound3.OptionsColumn.AllowEdit = false;
            this.gridColumnCustomUnbound3.OptionsColumn.ReadOnly = true;

            // gridColumnCustomUnbound4
            this.gridColumnCustomUnbound4.Caption = "CustomUnbound4";
            this.gridColumnCustomUnbound4.Name = "gridColumnCustomUnbound4";
            this.gridColumnCustomUnbound4.OptionsColumn.AllowEdit = false;
            this.gridColumnCustomUnbound4.OptionsColumn.ReadOnly = true;

            // gridColumnCustomUnbound5
            this.gridColumnCustomUnbound5.Caption = "CustomUnbound5";
            this.gridColumnCustomUnbound5.Name = "gridColumnCustomUnbound5";
            this.gridColumnCustomUnbound5.OptionsColumn.AllowEdit = false;
            this.gridColumnCustomUnbound5.OptionsColumn.ReadOnly = true;

            // colSymbolUDostawcy
            this.colSymbolUDostawcy.Caption = "Symbol u dostawcy";
            this.colSymbolUDostawcy.FieldName = "Towar.TowarWidok.SymbolUDostawcy";
            this.colSymbolUDostawcy.Name = "colSymbolUDostawcy";
            this.colSymbolUDostawcy.OptionsColumn.AllowEdit = false;
            this.colSymbolUDostawcy.OptionsColumn.ReadOnly = true;
            this.colSymbolUDostawcy.Visible = true;
            this.colSymbolUDostawcy.VisibleIndex = 2;

            // gridColumnPMSymbol
            this.gridColumnPMSymbol.Caption = "Wydział symbol";
            this.gridColumnPMSymbol.FieldName = "Towar.Wydzial.Symbol";
            this.gridColumnPMSymbol.Name = "gridColumnPMSymbol";
            this.gridColumnPMSymbol.OptionsColumn.AllowEdit = false;
            this.gridColumnPMSymbol.OptionsColumn.ReadOnly = true;

            // gridColumnPMNazwa
            this.gridColumnPMNazwa.Caption = "Wydział nazwa";
            this.gridColumnPMNazwa.FieldName = "Towar.Wydzial.Nazwa";
            this.gridColumnPMNazwa.Name = "gridColumnPMNazwa";
            this.gridColumnPMNazwa.OptionsColumn.AllowEdit = false;
            this.gridColumnPMNazwa.OptionsColumn.ReadOnly = true;

            // formLay
            this.formLay.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.formLay.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.formLay.LayName = "WybSkladnik";
            this.formLay.Layout1 = null;
            this.formLay.Location = new Point(693, 12);
            this.formLay.Margin = new Padding(3, 6, 3, 6);
            this.formLay.MinimumSize = new Size(260, 40);
            this.formLay.Name = "formLay";
            this.formLay.SaveDetailViews = true;
            this.formLay.Size = new Size(288, 47);
            this.formLay.TabIndex = 1;
            this.formLay.Tree = null;
            this.formLay.View = this.gridTowView;
            this.formLay.wybranaKolumnaTree = null;

            // cmdOk
            this.cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdOk.DialogResult = DialogResult.None;
            this.cmdOk.Location = new Point(741, 518);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new Size(126, 32);
            this.cmdOk.StyleController = this.layoutControl1;
            this.cmdOk.TabIndex = 1;
            this.cmdOk.Text = "&Wybierz";
            this.cmdOk.Click += new EventHandler(this.cmdEdit_Click);

            // cmdExit
            this.cmdExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdExit.DialogResult = DialogResult.Cancel;
            this.cmdExit.Location = new Point(871, 518);
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.Size = new Size(110, 32);
            this.cmdExit.StyleController = this.layoutControl1;
            this.cmdExit.TabIndex = 2;
            this.cmdExit.Text = "&Zamknij";
            this.cmdExit.Click += new EventHandler(this.cmdClose_Click);

            // ctFind
            this.ctFind.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ctFind.Location = new Point(645, 12);
            this.ctFind.Name = "ctFind";
            this.ctFind.Size = new Size(44, 47);
            this.ctFind.TabIndex = 3;
            this.ctFind.View = this.gridTowView;

            // buttonEdytukTowar
            this.buttonEdytukTowar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonEdytukTowar.Location = new Point(12, 518);
            this.buttonEdytukTowar.Name = "buttonEdytukTowar";
            this.buttonEdytukTowar.Size = new Size(99, 32);
            this.buttonEdytukTowar.StyleController = this.layoutControl1;
            this.buttonEdytukTowar.TabIndex = 4;
            this.buttonEdytukTowar.Text = "&Edytuj";
            this.buttonEdytukTowar.Click += new EventHandler(this.buttonEdytukTowar_Click);

            // buttonStanyMagazynowe
            this.buttonStanyMagazynowe.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonStanyMagazynowe.Location = new Point(638, 518);
            this.buttonStanyMagazynowe.Name = "buttonStanyMagazynowe";
            this.buttonStanyMagazynowe.Size = new Size(99, 32);
            this.buttonStanyMagazynowe.StyleController = this.layoutControl1;
            this.buttonStanyMagazynowe.TabIndex = 12;
            this.buttonStanyMagazynowe.Text = "Stany";
            this.buttonStanyMagazynowe.Click += new EventHandler(this.buttonStanyMagazynowe_Click);

            // buttonDodajTowar
            this.buttonDodajTowar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonDodajTowar.Location = new Point(115, 518);
            this.buttonDodajTowar.Name = "buttonDodajTowar";
            this.buttonDodajTowar.Size = new Size(123, 32);
            this.buttonDodajTowar.StyleController = this.layoutControl1;
            this.buttonDodajTowar.TabIndex = 13;
            this.buttonDodajTowar.Text = "&Dodaj towar";
            this.buttonDodajTowar.Click += new EventHandler(this.buttonDodajTowar_Click);

            // simpleButtonJestSkladowa
            this.simpleButtonJestSkladowa.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.simpleButtonJestSkladowa.Location = new Point(242, 518);
            this.simpleButtonJestSkladowa.Name = "simpleButtonJestSkladowa";
            this.simpleButtonJestSkladowa.Size = new Size(143, 32);
            this.simpleButtonJestSkladowa.StyleController = this.layoutControl1;
            this.simpleButtonJestSkladowa.TabIndex = 14;
            this.simpleButtonJestSkladowa.Text = "Jest Składową";
            this.simpleButtonJestSkladowa.Click += new EventHandler(this.simpleButtonJestSkladowa_Click);

            // layoutControl1
            this.layoutControl1.Controls.Add(this.grdTowary);
            this.layoutControl1.Controls.Add(this.cmdExit);
            this.layoutControl1.Controls.Add(this.ctFind);
            this.layoutControl1.Controls.Add(this.cmdOk);
            this.layoutControl1.Controls.Add(this.formLay);
            this.layoutControl1.Controls.Add(this.buttonStanyMagazynowe);
            this.layoutControl1.Controls.Add(this.simpleButtonJestSkladowa);
            this.layoutControl1.Controls.Add(this.buttonDodajTowar);
            this.layoutControl1.Controls.Add(this.buttonEdytukTowar);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Location = new Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(2022, 401, 975, 600);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new Size(993, 562);
            this.layoutControl1.TabIndex = 15;
            this.layoutControl1.Text = "layoutControl1";

            // Root
            this.Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new BaseLayoutItem[]
            {
                this.layoutControlItem2,
                this.layoutControlItem3,
                this.layoutControlItem4,
                this.emptySpaceItem1,
                this.layoutControlItem5,
                this.layoutControlItem8,
                this.layoutControlItem9,
                this.layoutControlItem1,
                this.layoutControlItem6,
                this.layoutControlItem7,
                this.emptySpaceItem2,
            });
            this.Root.Name = "Root";
            this.Root.Size = new Size(993, 562);
            this.Root.TextVisible = false;

            // layoutControlItem1
            this.layoutControlItem1.Control = this.grdTowary;
            this.layoutControlItem1.Location = new Point(0, 51);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(973, 455);
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextVisible = false;

            // layoutControlItem2
            this.layoutControlItem2.Control = this.buttonEdytukTowar;
            this.layoutControlItem2.Location = new Point(0, 506);
            this.layoutControlItem2.MaxSize = new Size(150, 45);
            this.layoutControlItem2.MinSize = new Size(103, 36);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new Size(103, 36);
            this.layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new Size(0, 0);
            this.layoutControlItem2.TextVisible = false;

            // layoutControlItem3
            this.layoutControlItem3.Control = this.buttonDodajTowar;
            this.layoutControlItem3.Location = new Point(103, 506);
            this.layoutControlItem3.MaxSize = new Size(150, 45);
            this.layoutControlItem3.MinSize = new Size(127, 36);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new Size(127, 36);
            this.layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new Size(0, 0);
            this.layoutControlItem3.TextVisible = false;

            // layoutControlItem4
            this.layoutControlItem4.Control = this.simpleButtonJestSkladowa;
            this.layoutControlItem4.Location = new Point(230, 506);
            this.layoutControlItem4.MaxSize = new Size(170, 45);
            this.layoutControlItem4.MinSize = new Size(147, 36);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new Size(147, 36);
            this.layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new Size(0, 0);
            this.layoutControlItem4.TextVisible = false;

            // emptySpaceItem1
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new Point(377, 506);
            this.emptySpaceItem1.MaxSize = new Size(0, 45);
            this.emptySpaceItem1.MinSize = new Size(104, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(249, 36);
            this.emptySpaceItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new Size(0, 0);

            // layoutControlItem5
            this.layoutControlItem5.Control = this.buttonStanyMagazynowe;
            this.layoutControlItem5.Location = new Point(626, 506);
            this.layoutControlItem5.MaxSize = new Size(150, 45);
            this.layoutControlItem5.MinSize = new Size(103, 36);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new Size(103, 36);
            this.layoutControlItem5.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new Size(0, 0);
            this.layoutControlItem5.TextVisible = false;

            // layoutControlItem6
            this.layoutControlItem6.Control = this.formLay;
            this.layoutControlItem6.Location = new Point(681, 0);
            this.layoutControlItem6.MaxSize = new Size(292, 51);
            this.layoutControlItem6.MinSize = new Size(292, 51);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new Size(292, 51);
            this.layoutControlItem6.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new Size(0, 0);
            this.layoutControlItem6.TextVisible = false;

            // layoutControlItem7
            this.layoutControlItem7.Control = this.ctFind;
            this.layoutControlItem7.Location = new Point(633, 0);
            this.layoutControlItem7.MaxSize = new Size(48, 51);
            this.layoutControlItem7.MinSize = new Size(48, 51);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new Size(48, 51);
            this.layoutControlItem7.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new Size(0, 0);
            this.layoutControlItem7.TextVisible = false;

            // layoutControlItem8
            this.layoutControlItem8.Control = this.cmdOk;
            this.layoutControlItem8.Location = new Point(729, 506);
            this.layoutControlItem8.MaxSize = new Size(150, 45);
            this.layoutControlItem8.MinSize = new Size(130, 36);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new Size(130, 36);
            this.layoutControlItem8.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem8.TextSize = new Size(0, 0);
            this.layoutControlItem8.TextVisible = false;

            // layoutControlItem9
            this.layoutControlItem9.Control = this.cmdExit;
            this.layoutControlItem9.Location = new Point(859, 506);
            this.layoutControlItem9.MaxSize = new Size(150, 45);
            this.layoutControlItem9.MinSize = new Size(114, 36);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new Size(114, 36);
            this.layoutControlItem9.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new Size(0, 0);
            this.layoutControlItem9.TextVisible = false;

            // emptySpaceItem2
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new Point(0, 0);
            this.emptySpaceItem2.MaxSize = new Size(0, 51);
            this.emptySpaceItem2.MinSize = new Size(104, 51);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new Size(633, 51);
            this.emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new Size(0, 0);

            // WybSkladnik
            this.AcceptButton = this.cmdOk;
            this.AutoScaleBaseSize = new Size(8, 20);
            this.CancelButton = this.cmdExit;
            this.ClientSize = new Size(993, 562);
            this.Controls.Add(this.layoutControl1);
            this.DoubleBuffered = true;
            this.IconOptions.Icon = (Icon)resources.GetObject("WybSkladnik.IconOptions.Icon");
            this.KeyPreview = true;
            this.MinimumSize = new Size(750, 460);
            this.Name = "WybSkladnik";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Wybierz składnik";
            this.Activated += new EventHandler(this.Form_Activated);
            this.Load += new EventHandler(this.SlowTowary_Load);
            this.KeyDown += new KeyEventHandler(this.WybSkladnik_KeyDown);
            ((ISupportInitialize)this.grdTowary).EndInit();
            ((ISupportInitialize)this.xpCollSkladServerModeView).EndInit();
            ((ISupportInitialize)this.gridTowView).EndInit();
            ((ISupportInitialize)this.layoutControl1).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)this.Root).EndInit();
            ((ISupportInitialize)this.layoutControlItem1).EndInit();
            ((ISupportInitialize)this.layoutControlItem2).EndInit();
            ((ISupportInitialize)this.layoutControlItem3).EndInit();
            ((ISupportInitialize)this.layoutControlItem4).EndInit();
            ((ISupportInitialize)this.emptySpaceItem1).EndInit();
            ((ISupportInitialize)this.layoutControlItem5).EndInit();
            ((ISupportInitialize)this.layoutControlItem6).EndInit();
            ((ISupportInitialize)this.layoutControlItem7).EndInit();
            ((ISupportInitialize)this.layoutControlItem8).EndInit();
            ((ISupportInitialize)this.layoutControlItem9).EndInit();
            ((ISupportInitialize)this.emptySpaceItem2).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Reads the clipboard as plain text and returns an empty string when there is no data
        /// object or no text format. The setter places the value on the clipboard as a data object.
        /// </summary>
        private string ClipboardData
        {
            get
            {
                IDataObject dane = Clipboard.GetDataObject();
                if (dane == null)
                {
                    return "";
                }

                if (dane.GetDataPresent(DataFormats.Text))
                {
                    return (string)dane.GetData(DataFormats.Text);
                }

                return "";
            }

            set
            {
                Clipboard.SetDataObject(value);
            }
        }

        /// <summary>
        /// KeyPreview lets the form see Ctrl+V before the grid does. The clipboard text is split on
        /// CR and LF with empty entries removed, so "A1\r\nB2\r\n" gives "A1" and "B2". Each
        /// trimmed code selects the row whose Kod display text matches, searching from row 0.
        /// Existing selections are kept.
        /// </summary>
        private void WybSkladnik_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.V)
            {
                string[] kody = ClipboardData.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                if (kody.Length < 1)
                {
                    return;
                }

                foreach (string kod in kody)
                {
                    int rowHandle = gridTowView.LocateByDisplayText(0, colKod, kod.Trim());
                    gridTowView.SelectRow(rowHandle);
                }
            }
        }

        private void simpleButtonJestSkladowa_Click(object sender, EventArgs e)
        {
            // Passes the session, the grid view and this form as owner to StrukturaFormHelper,
            // which shows the products containing the chosen goods.
            this.strukturaFormHelper.WyswietlProduktyZawierajace(session, gridTowView, this);
        }
    }
}
