/*
 * Edits one component line of a recipe: its gross, net and percentage quantities, a waste product
 * and waste quantity, unit, order number, description and remarks, loss and batch size, and a list
 * of substitute products. The constructor takes the component product, keeps its XPO session and
 * fills the code, name, unit label and unit list. The caller reads results after ShowDialog
 * through the public properties and the IlBrutto/IlNetto/IlOdpad fields. Saving has two steps:
 * entering the Save button runs the checks and sets zapisMozliwy, then its Click keeps the dialog
 * open when that flag is false. getVal is the shared step that copies the editors into fields and
 * fills a zero quantity from the other one.
 */
using DevExpress.Xpo.Helpers;
using Alrizo.Baza;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Towary;
using Alrizo.Baza.Serwisy;
using Alrizo.GUI.Forms;
using Alrizo.Types.Modele.Towary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrizo
{
    public class EditSkladIlosc : DevExpress.XtraEditors.XtraForm
    {
        private DevExpress.XtraEditors.SimpleButton btnExit;

        private DevExpress.XtraEditors.SimpleButton btnZapisz;

        private System.ComponentModel.IContainer components;

        private DevExpress.XtraLayout.LayoutControl EditSkladIloscConvertedLayout;

        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

        private System.Windows.Forms.Label labelJm;

        public System.Windows.Forms.Label LabelOdpadJm;

        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;

        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;

        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;

        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;

        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;

        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupIlosc;

        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupOpis;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;

        private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;

        public DevExpress.XtraEditors.MemoEdit MemoEditOpis;

        public DevExpress.XtraEditors.MemoEdit MemoEditUwagi;

        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;

        private DevExpress.XtraEditors.TextEdit textKod;

        public DevExpress.XtraEditors.SpinEdit textKolejnosc;

        private DevExpress.XtraEditors.TextEdit textNazwa;

        /// <summary>
        /// Snapshot of the gross editor taken by getVal, not a live value; IloscBrutto reads the
        /// editor itself. IlNetto and IlOdpad below follow the same rule.
        /// </summary>
        public decimal IlBrutto;

        public decimal IlNetto;

        public decimal IlOdpad;

        public DevExpress.XtraEditors.ComboBoxEdit comboBoxEditJednostka;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemJednostka;

        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;

        private DevExpress.XtraEditors.SpinEdit spinEditWsad;

        private DevExpress.XtraEditors.SpinEdit spinEditUbytek;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemUbytek;

        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemWsad;

        /// <summary>
        /// Component product passed to the constructor. It must not be null, because the
        /// constructor reads its Session, Kod, Nazwa and Jednostka.
        /// </summary>
        private XpoTowary towar;

        /// <summary>
        /// Session of the edited product. Both ResolveSession handlers hand it to their
        /// collections, and both chooser dialogs receive it.
        /// </summary>
        private DevExpress.Xpo.Session _sesja;

        /// <summary>
        /// Selected waste product. It is assigned only through inicjalizujOdpad, so the code box
        /// and unit label stay in step with it.
        /// </summary>
        private XpoTowary _odpad;

        private DevExpress.XtraEditors.SimpleButton buttonUsunZamiennik;

        private DevExpress.XtraEditors.SimpleButton buttonDodajZamiennik;

        private DevExpress.XtraGrid.GridControl gridControlZamienniki;

        private DevExpress.XtraGrid.Views.Grid.GridView gridViewZamienniki;

        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupZamienniki;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;

        private DevExpress.Xpo.XPCollection xpCollectionZamienniki;

        private DevExpress.XtraGrid.Columns.GridColumn colPrzelicznik;

        private DevExpress.XtraGrid.Columns.GridColumn colJednostka;

        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;

        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;

        private DevExpress.XtraEditors.CalcEdit TextIloscBrutto;

        private DevExpress.XtraEditors.CalcEdit TextIloscNetto;

        private DevExpress.XtraEditors.CalcEdit spinEditIloscWProcentach;

        private DevExpress.XtraEditors.CalcEdit TextOdpadIlosc;

        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.Xpo.XPServerCollectionSource xpCollTowServer;
        private DevExpress.XtraEditors.ButtonEdit buttonEditOdpad;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOdpad;

        /// <summary>
        /// Caps used by ZwalidujIlosci for the percentage, net and gross editors; a value of zero
        /// means no cap.
        /// </summary>
        private decimal wartoscMaksymalnaIloscWProcentach = decimal.Zero;

        private decimal wartoscMaksymalnaIloscNetto = decimal.Zero;

        private decimal wartoscMaksymalnaIloscBrutto = decimal.Zero;

        private KonfigAplikacji konfig = KonfigAplikacji.PobierzKonfig();

        /// <summary>
        /// The caller's substitute list, bound directly as the grid's data source. Add and remove
        /// act on this same instance, so the caller sees the changes without copying them back.
        /// </summary>
        private List<Zamiennik> zamienniki = new List<Zamiennik>();

        /// <summary>
        /// Set by btnZapisz_Enter and read by btnZapisz_Click. It starts true and is reset to false
        /// at the start of every check run.
        /// </summary>
        private bool zapisMozliwy = true;

        /// <summary>
        /// Builds the four tabs: quantities, description, extra fields and substitutes. The Save
        /// button carries DialogResult.OK and Exit carries Cancel, so a click closes the form
        /// unless a handler resets DialogResult. The substitutes grid starts bound to an
        /// XPCollection with loading disabled; the constructor rebinds it to the list. Here only
        /// gross and loss changes are wired to the batch recalculation. Leave and Validating for
        /// gross and net are wired in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnExit = new DevExpress.XtraEditors.SimpleButton();
            this.EditSkladIloscConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.buttonUsunZamiennik = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDodajZamiennik = new DevExpress.XtraEditors.SimpleButton();
            this.gridControlZamienniki = new DevExpress.XtraGrid.GridControl();
            this.xpCollectionZamienniki = new DevExpress.Xpo.XPCollection(this.components);
            this.gridViewZamienniki = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPrzelicznik = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colJednostka = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.spinEditWsad = new DevExpress.XtraEditors.SpinEdit();
            this.spinEditUbytek = new DevExpress.XtraEditors.SpinEdit();
            this.comboBoxEditJednostka = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnZapisz = new DevExpress.XtraEditors.SimpleButton();
            this.textKolejnosc = new DevExpress.XtraEditors.SpinEdit();
            this.labelJm = new System.Windows.Forms.Label();
            this.textNazwa = new DevExpress.XtraEditors.TextEdit();
            this.textKod = new DevExpress.XtraEditors.TextEdit();
            this.LabelOdpadJm = new System.Windows.Forms.Label();
            this.MemoEditUwagi = new DevExpress.XtraEditors.MemoEdit();
            this.MemoEditOpis = new DevExpress.XtraEditors.MemoEdit();
            this.TextIloscBrutto = new DevExpress.XtraEditors.CalcEdit();
            this.TextIloscNetto = new DevExpress.XtraEditors.CalcEdit();
            this.spinEditIloscWProcentach = new DevExpress.XtraEditors.CalcEdit();
            this.TextOdpadIlosc = new DevExpress.XtraEditors.CalcEdit();
            this.buttonEditOdpad = new DevExpress.XtraEditors.ButtonEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutControlGroupIlosc = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemJednostka = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemOdpad = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroupOpis = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemUbytek = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemWsad = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupZamienniki = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            this.xpCollTowServer = new DevExpress.Xpo.XPServerCollectionSource(this.components);
            this.layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.EditSkladIloscConvertedLayout)).BeginInit();
            this.EditSkladIloscConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlZamienniki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpCollectionZamienniki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewZamienniki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditWsad.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditUbytek.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditJednostka.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textKolejnosc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textNazwa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textKod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MemoEditUwagi.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MemoEditOpis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextIloscBrutto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextIloscNetto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditIloscWProcentach.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextOdpadIlosc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditOdpad.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupIlosc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemJednostka)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOdpad)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupOpis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemUbytek)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWsad)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupZamienniki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpCollTowServer)).BeginInit();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(422, 522);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(116, 22);
            this.btnExit.StyleController = this.EditSkladIloscConvertedLayout;
            this.btnExit.TabIndex = 3;
            this.btnExit.Text = "&Wyjdź";
            // 
            // EditSkladIloscConvertedLayout
            // 
            this.EditSkladIloscConvertedLayout.Controls.Add(this.buttonUsunZamiennik);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.buttonDodajZamiennik);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.gridControlZamienniki);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.spinEditWsad);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.spinEditUbytek);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.comboBoxEditJednostka);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.btnExit);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.btnZapisz);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.textKolejnosc);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.labelJm);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.textNazwa);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.textKod);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.LabelOdpadJm);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.MemoEditUwagi);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.MemoEditOpis);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.TextIloscBrutto);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.TextIloscNetto);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.spinEditIloscWProcentach);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.TextOdpadIlosc);
            this.EditSkladIloscConvertedLayout.Controls.Add(this.buttonEditOdpad);
            this.EditSkladIloscConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditSkladIloscConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.EditSkladIloscConvertedLayout.Name = "EditSkladIloscConvertedLayout";
            this.EditSkladIloscConvertedLayout.Root = this.layoutControlGroup1;
            this.EditSkladIloscConvertedLayout.Size = new System.Drawing.Size(562, 568);
            this.EditSkladIloscConvertedLayout.TabIndex = 1;
            // 
            // buttonUsunZamiennik
            // 
            this.buttonUsunZamiennik.Location = new System.Drawing.Point(283, 522);
            this.buttonUsunZamiennik.Name = "buttonUsunZamiennik";
            this.buttonUsunZamiennik.Size = new System.Drawing.Size(255, 22);
            this.buttonUsunZamiennik.StyleController = this.EditSkladIloscConvertedLayout;
            this.buttonUsunZamiennik.TabIndex = 17;
            this.buttonUsunZamiennik.Text = "Usuń";
            this.buttonUsunZamiennik.Click += new System.EventHandler(this.buttonUsunZamiennik_Click);
            // 
            // buttonDodajZamiennik
            // 
            this.buttonDodajZamiennik.Location = new System.Drawing.Point(24, 522);
            this.buttonDodajZamiennik.Name = "buttonDodajZamiennik";
            this.buttonDodajZamiennik.Size = new System.Drawing.Size(255, 22);
            this.buttonDodajZamiennik.StyleController = this.EditSkladIloscConvertedLayout;
            this.buttonDodajZamiennik.TabIndex = 16;
            this.buttonDodajZamiennik.Text = "Dodaj";
            this.buttonDodajZamiennik.Click += new System.EventHandler(this.buttonDodajZamiennik_Click);
            // 
            // gridControlZamienniki
            // 
            this.gridControlZamienniki.DataSource = this.xpCollectionZamienniki;
            this.gridControlZamienniki.Location = new System.Drawing.Point(24, 47);
            this.gridControlZamienniki.MainView = this.gridViewZamienniki;
            this.gridControlZamienniki.Name = "gridControlZamienniki";
            this.gridControlZamienniki.Size = new System.Drawing.Size(514, 471);
            this.gridControlZamienniki.TabIndex = 15;
            this.gridControlZamienniki.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewZamienniki});
            // 
            // xpCollectionZamienniki
            // 
            this.xpCollectionZamienniki.DisplayableProperties = "This;Oid;Przelicznik;Jednostka;Towar!;Towar!Key;Towar;Skladnik!;Skladnik!Key;Skladni" +
    "k;SkladnikOperacji!;SkladnikOperacji!Key;SkladnikOperacji;TowarZamiennik.Kod;Tow" +
    "arZamiennik.Nazwa";
            this.xpCollectionZamienniki.LoadingEnabled = false;
            this.xpCollectionZamienniki.ObjectType = typeof(Alrizo.Baza.Tabele.Towary.Zamiennik);
            this.xpCollectionZamienniki.ResolveSession += new DevExpress.Xpo.ResolveSessionEventHandler(this.xpCollectionZamienniki_ResolveSession);
            // 
            // gridViewZamienniki
            // 
            this.gridViewZamienniki.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPrzelicznik,
            this.colJednostka,
            this.gridColumn7,
            this.gridColumn8});
            this.gridViewZamienniki.GridControl = this.gridControlZamienniki;
            this.gridViewZamienniki.Name = "gridViewZamienniki";
            this.gridViewZamienniki.OptionsDetail.EnableMasterViewMode = false;
            // 
            // colPrzelicznik
            // 
            this.colPrzelicznik.FieldName = "Przelicznik";
            this.colPrzelicznik.Name = "colPrzelicznik";
            this.colPrzelicznik.Visible = true;
            this.colPrzelicznik.VisibleIndex = 2;
            // 
            // colJednostka
            // 
            this.colJednostka.FieldName = "Jednostka";
            this.colJednostka.Name = "colJednostka";
            this.colJednostka.OptionsColumn.AllowEdit = false;
            this.colJednostka.OptionsColumn.ReadOnly = true;
            this.colJednostka.Visible = true;
            this.colJednostka.VisibleIndex = 3;
            // 
            // gridColumn7
            // 
            this.gridColumn7.FieldName = "TowarZamiennik.Kod";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowEdit = false;
            this.gridColumn7.OptionsColumn.ReadOnly = true;
            this.gridColumn7.Visible = true;
            this.gridColumn7.VisibleIndex = 0;
            // 
            // gridColumn8
            // 
            this.gridColumn8.FieldName = "TowarZamiennik.Nazwa";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowEdit = false;
            this.gridColumn8.OptionsColumn.ReadOnly = true;
            this.gridColumn8.Visible = true;
            this.gridColumn8.VisibleIndex = 1;
            // 
            // spinEditWsad
            // 
            this.spinEditWsad.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEditWsad.Location = new System.Drawing.Point(124, 71);
            this.spinEditWsad.Name = "spinEditWsad";
            this.spinEditWsad.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditWsad.Properties.ReadOnly = true;
            this.spinEditWsad.Size = new System.Drawing.Size(414, 20);
            this.spinEditWsad.StyleController = this.EditSkladIloscConvertedLayout;
            this.spinEditWsad.TabIndex = 14;
            // 
            // spinEditUbytek
            // 
            this.spinEditUbytek.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEditUbytek.Location = new System.Drawing.Point(124, 47);
            this.spinEditUbytek.Name = "spinEditUbytek";
            this.spinEditUbytek.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditUbytek.Size = new System.Drawing.Size(414, 20);
            this.spinEditUbytek.StyleController = this.EditSkladIloscConvertedLayout;
            this.spinEditUbytek.TabIndex = 13;
            this.spinEditUbytek.EditValueChanged += new System.EventHandler(this.spinEditUbytek_EditValueChanged);
            // 
            // comboBoxEditJednostka
            // 
            this.comboBoxEditJednostka.Location = new System.Drawing.Point(136, 128);
            this.comboBoxEditJednostka.Name = "comboBoxEditJednostka";
            this.comboBoxEditJednostka.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditJednostka.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEditJednostka.Size = new System.Drawing.Size(390, 20);
            this.comboBoxEditJednostka.StyleController = this.EditSkladIloscConvertedLayout;
            this.comboBoxEditJednostka.TabIndex = 12;
            // 
            // btnZapisz
            // 
            this.btnZapisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZapisz.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnZapisz.Location = new System.Drawing.Point(422, 496);
            this.btnZapisz.Name = "btnZapisz";
            this.btnZapisz.Size = new System.Drawing.Size(116, 22);
            this.btnZapisz.StyleController = this.EditSkladIloscConvertedLayout;
            this.btnZapisz.TabIndex = 2;
            this.btnZapisz.Text = "&Zapisz";
            this.btnZapisz.Click += new System.EventHandler(this.btnZapisz_Click);
            this.btnZapisz.Enter += new System.EventHandler(this.btnZapisz_Enter);
            // 
            // textKolejnosc
            // 
            this.textKolejnosc.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.textKolejnosc.Location = new System.Drawing.Point(434, 197);
            this.textKolejnosc.Name = "textKolejnosc";
            this.textKolejnosc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.textKolejnosc.Properties.IsFloatValue = false;
            this.textKolejnosc.Properties.Mask.EditMask = "######";
            this.textKolejnosc.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.textKolejnosc.Size = new System.Drawing.Size(92, 20);
            this.textKolejnosc.StyleController = this.EditSkladIloscConvertedLayout;
            this.textKolejnosc.TabIndex = 4;
            // 
            // labelJm
            // 
            this.labelJm.Location = new System.Drawing.Point(362, 197);
            this.labelJm.Name = "labelJm";
            this.labelJm.Size = new System.Drawing.Size(44, 68);
            this.labelJm.TabIndex = 7;
            this.labelJm.Text = "szt.";
            this.labelJm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textNazwa
            // 
            this.textNazwa.EditValue = "Nazwa składnika";
            this.textNazwa.Location = new System.Drawing.Point(136, 104);
            this.textNazwa.Name = "textNazwa";
            this.textNazwa.Properties.ReadOnly = true;
            this.textNazwa.Size = new System.Drawing.Size(390, 20);
            this.textNazwa.StyleController = this.EditSkladIloscConvertedLayout;
            this.textNazwa.TabIndex = 3;
            this.textNazwa.TabStop = false;
            // 
            // textKod
            // 
            this.textKod.EditValue = "Kod składnika";
            this.textKod.Location = new System.Drawing.Point(136, 80);
            this.textKod.Name = "textKod";
            this.textKod.Properties.ReadOnly = true;
            this.textKod.Size = new System.Drawing.Size(390, 20);
            this.textKod.StyleController = this.EditSkladIloscConvertedLayout;
            this.textKod.TabIndex = 1;
            this.textKod.TabStop = false;
            // 
            // LabelOdpadJm
            // 
            this.LabelOdpadJm.Location = new System.Drawing.Point(293, 338);
            this.LabelOdpadJm.Name = "LabelOdpadJm";
            this.LabelOdpadJm.Size = new System.Drawing.Size(113, 20);
            this.LabelOdpadJm.TabIndex = 4;
            this.LabelOdpadJm.Text = "szt.";
            // 
            // MemoEditUwagi
            // 
            this.MemoEditUwagi.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MemoEditUwagi.Location = new System.Drawing.Point(24, 286);
            this.MemoEditUwagi.Name = "MemoEditUwagi";
            this.MemoEditUwagi.Properties.MaxLength = 1024;
            this.MemoEditUwagi.Size = new System.Drawing.Size(514, 258);
            this.MemoEditUwagi.StyleController = this.EditSkladIloscConvertedLayout;
            this.MemoEditUwagi.TabIndex = 3;
            // 
            // MemoEditOpis
            // 
            this.MemoEditOpis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MemoEditOpis.Location = new System.Drawing.Point(24, 63);
            this.MemoEditOpis.Name = "MemoEditOpis";
            this.MemoEditOpis.Properties.MaxLength = 1024;
            this.MemoEditOpis.Size = new System.Drawing.Size(514, 203);
            this.MemoEditOpis.StyleController = this.EditSkladIloscConvertedLayout;
            this.MemoEditOpis.TabIndex = 1;
            // 
            // TextIloscBrutto
            // 
            this.TextIloscBrutto.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.TextIloscBrutto.Location = new System.Drawing.Point(136, 197);
            this.TextIloscBrutto.Name = "TextIloscBrutto";
            this.TextIloscBrutto.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.TextIloscBrutto.Properties.DisplayFormat.FormatString = "#0.######";
            this.TextIloscBrutto.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.TextIloscBrutto.Properties.EditFormat.FormatString = "#0.######";
            this.TextIloscBrutto.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.TextIloscBrutto.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.TextIloscBrutto.Size = new System.Drawing.Size(222, 20);
            this.TextIloscBrutto.StyleController = this.EditSkladIloscConvertedLayout;
            this.TextIloscBrutto.TabIndex = 6;
            this.TextIloscBrutto.EditValueChanged += new System.EventHandler(this.TextIloscBrutto_EditValueChanged);
            // 
            // TextIloscNetto
            // 
            this.TextIloscNetto.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.TextIloscNetto.Location = new System.Drawing.Point(136, 221);
            this.TextIloscNetto.Name = "TextIloscNetto";
            this.TextIloscNetto.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.TextIloscNetto.Properties.DisplayFormat.FormatString = "#0.######";
            this.TextIloscNetto.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.TextIloscNetto.Properties.EditFormat.FormatString = "#0.######";
            this.TextIloscNetto.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.TextIloscNetto.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.TextIloscNetto.Size = new System.Drawing.Size(222, 20);
            this.TextIloscNetto.StyleController = this.EditSkladIloscConvertedLayout;
            this.TextIloscNetto.TabIndex = 8;
            // 
            // spinEditIloscWProcentach
            // 
            this.spinEditIloscWProcentach.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEditIloscWProcentach.Location = new System.Drawing.Point(136, 245);
            this.spinEditIloscWProcentach.Name = "spinEditIloscWProcentach";
            this.spinEditIloscWProcentach.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditIloscWProcentach.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.spinEditIloscWProcentach.Size = new System.Drawing.Size(222, 20);
            this.spinEditIloscWProcentach.StyleController = this.EditSkladIloscConvertedLayout;
            this.spinEditIloscWProcentach.TabIndex = 5;
            // 
            // TextOdpadIlosc
            // 
            this.TextOdpadIlosc.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.TextOdpadIlosc.Location = new System.Drawing.Point(136, 338);
            this.TextOdpadIlosc.Name = "TextOdpadIlosc";
            this.TextOdpadIlosc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.TextOdpadIlosc.Properties.DisplayFormat.FormatString = "#0.######";
            this.TextOdpadIlosc.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.TextOdpadIlosc.Properties.EditFormat.FormatString = "#0.######";
            this.TextOdpadIlosc.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.TextOdpadIlosc.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.TextOdpadIlosc.Size = new System.Drawing.Size(153, 20);
            this.TextOdpadIlosc.StyleController = this.EditSkladIloscConvertedLayout;
            this.TextOdpadIlosc.TabIndex = 3;
            // 
            // buttonEditOdpad
            // 
            this.buttonEditOdpad.Location = new System.Drawing.Point(136, 314);
            this.buttonEditOdpad.Name = "buttonEditOdpad";
            this.buttonEditOdpad.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
            this.buttonEditOdpad.Properties.NullText = "* brak *";
            this.buttonEditOdpad.Properties.Click += new System.EventHandler(this.buttonEditOdpad_Properties_Click);
            this.buttonEditOdpad.Size = new System.Drawing.Size(270, 20);
            this.buttonEditOdpad.StyleController = this.EditSkladIloscConvertedLayout;
            this.buttonEditOdpad.TabIndex = 18;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabbedControlGroup1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(562, 568);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.CustomizationFormText = "tabitem";
            this.tabbedControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.tabbedControlGroup1.Name = "tabitem";
            this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroupIlosc;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(542, 548);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupIlosc,
            this.layoutControlGroupOpis,
            this.layoutControlGroup2,
            this.layoutControlGroupZamienniki});
            // 
            // layoutControlGroupIlosc
            // 
            this.layoutControlGroupIlosc.CustomizationFormText = "Ilość";
            this.layoutControlGroupIlosc.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlGroup3,
            this.layoutControlGroup4,
            this.layoutControlGroup5,
            this.layoutControlGroup6,
            this.layoutControlItem1,
            this.emptySpaceItem1});
            this.layoutControlGroupIlosc.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupIlosc.Name = "layoutControlGroupIlosc";
            this.layoutControlGroupIlosc.Size = new System.Drawing.Size(518, 501);
            this.layoutControlGroupIlosc.Text = "Ilość";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.btnZapisz;
            this.layoutControlItem2.CustomizationFormText = "btnZapiszitem";
            this.layoutControlItem2.Location = new System.Drawing.Point(398, 449);
            this.layoutControlItem2.Name = "btnZapiszitem";
            this.layoutControlItem2.Size = new System.Drawing.Size(120, 26);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.CustomizationFormText = "Kolejność";
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3});
            this.layoutControlGroup3.Location = new System.Drawing.Point(398, 117);
            this.layoutControlGroup3.Name = "groupBox1item";
            this.layoutControlGroup3.Size = new System.Drawing.Size(120, 69);
            this.layoutControlGroup3.Text = "Kolejność";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.textKolejnosc;
            this.layoutControlItem3.CustomizationFormText = "textKolejnoscitem";
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "textKolejnoscitem";
            this.layoutControlItem3.Size = new System.Drawing.Size(96, 24);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.CustomizationFormText = " Zużycie składnika ";
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 117);
            this.layoutControlGroup4.Name = "groupIloscitem";
            this.layoutControlGroup4.Size = new System.Drawing.Size(398, 117);
            this.layoutControlGroup4.Text = " Zużycie składnika ";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.TextIloscNetto;
            this.layoutControlItem4.CustomizationFormText = "Ilość netto :";
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem4.Name = "TextIloscNettoitem";
            this.layoutControlItem4.Size = new System.Drawing.Size(326, 24);
            this.layoutControlItem4.Text = "Ilość netto :";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(97, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.TextIloscBrutto;
            this.layoutControlItem5.CustomizationFormText = "Ilość brutto :";
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.Name = "TextIloscBruttoitem";
            this.layoutControlItem5.Size = new System.Drawing.Size(326, 24);
            this.layoutControlItem5.Text = "Ilość brutto :";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(97, 13);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.spinEditIloscWProcentach;
            this.layoutControlItem6.CustomizationFormText = "Ilość w procentach :";
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem6.Name = "spinEditIloscWProcentachitem";
            this.layoutControlItem6.Size = new System.Drawing.Size(326, 24);
            this.layoutControlItem6.Text = "Ilość w procentach :";
            this.layoutControlItem6.TextSize = new System.Drawing.Size(97, 13);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.labelJm;
            this.layoutControlItem7.CustomizationFormText = "label9item";
            this.layoutControlItem7.Location = new System.Drawing.Point(326, 0);
            this.layoutControlItem7.Name = "label9item";
            this.layoutControlItem7.Size = new System.Drawing.Size(48, 72);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.CustomizationFormText = " Składnik ";
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItemJednostka});
            this.layoutControlGroup5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup5.Name = "GroupTytulitem";
            this.layoutControlGroup5.Size = new System.Drawing.Size(518, 117);
            this.layoutControlGroup5.Text = " Składnik ";
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.textNazwa;
            this.layoutControlItem9.CustomizationFormText = "Nazwa :";
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem9.Name = "textNazwaitem";
            this.layoutControlItem9.Size = new System.Drawing.Size(494, 24);
            this.layoutControlItem9.Text = "Nazwa :";
            this.layoutControlItem9.TextSize = new System.Drawing.Size(97, 13);
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.textKod;
            this.layoutControlItem10.CustomizationFormText = "Kod :";
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem10.Name = "textKoditem";
            this.layoutControlItem10.Size = new System.Drawing.Size(494, 24);
            this.layoutControlItem10.Text = "Kod :";
            this.layoutControlItem10.TextSize = new System.Drawing.Size(97, 13);
            // 
            // layoutControlItemJednostka
            // 
            this.layoutControlItemJednostka.Control = this.comboBoxEditJednostka;
            this.layoutControlItemJednostka.CustomizationFormText = "Jednostka :";
            this.layoutControlItemJednostka.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItemJednostka.Name = "layoutControlItemJednostka";
            this.layoutControlItemJednostka.Size = new System.Drawing.Size(494, 24);
            this.layoutControlItemJednostka.Text = "Jednostka :";
            this.layoutControlItemJednostka.TextSize = new System.Drawing.Size(97, 13);
            // 
            // layoutControlGroup6
            // 
            this.layoutControlGroup6.CustomizationFormText = " Odpad ";
            this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem12,
            this.layoutControlItem13,
            this.emptySpaceItem3,
            this.layoutControlItemOdpad});
            this.layoutControlGroup6.Location = new System.Drawing.Point(0, 234);
            this.layoutControlGroup6.Name = "groupOdpaditem";
            this.layoutControlGroup6.Size = new System.Drawing.Size(398, 267);
            this.layoutControlGroup6.Text = " Odpad ";
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.TextOdpadIlosc;
            this.layoutControlItem12.CustomizationFormText = "Ilość :";
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem12.Name = "TextOdpadIloscitem";
            this.layoutControlItem12.Size = new System.Drawing.Size(257, 24);
            this.layoutControlItem12.Text = "Ilość :";
            this.layoutControlItem12.TextSize = new System.Drawing.Size(97, 13);
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.LabelOdpadJm;
            this.layoutControlItem13.CustomizationFormText = "LabelOdpadJmitem";
            this.layoutControlItem13.Location = new System.Drawing.Point(257, 24);
            this.layoutControlItem13.Name = "LabelOdpadJmitem";
            this.layoutControlItem13.Size = new System.Drawing.Size(117, 24);
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 48);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(374, 174);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemOdpad
            // 
            this.layoutControlItemOdpad.Control = this.buttonEditOdpad;
            this.layoutControlItemOdpad.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemOdpad.Name = "layoutControlItemOdpad";
            this.layoutControlItemOdpad.Size = new System.Drawing.Size(374, 24);
            this.layoutControlItemOdpad.Text = "Kod :";
            this.layoutControlItemOdpad.TextSize = new System.Drawing.Size(97, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.btnExit;
            this.layoutControlItem1.CustomizationFormText = "btnExititem";
            this.layoutControlItem1.Location = new System.Drawing.Point(398, 475);
            this.layoutControlItem1.Name = "btnExititem";
            this.layoutControlItem1.Size = new System.Drawing.Size(120, 26);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(398, 186);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(120, 263);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroupOpis
            // 
            this.layoutControlGroupOpis.CustomizationFormText = "Opis";
            this.layoutControlGroupOpis.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem14,
            this.layoutControlItem15});
            this.layoutControlGroupOpis.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupOpis.Name = "layoutControlGroupOpis";
            this.layoutControlGroupOpis.Size = new System.Drawing.Size(518, 501);
            this.layoutControlGroupOpis.Text = "Opis";
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.MemoEditUwagi;
            this.layoutControlItem14.CustomizationFormText = " Uwagi : ";
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 223);
            this.layoutControlItem14.Name = "MemoEditUwagiitem";
            this.layoutControlItem14.Size = new System.Drawing.Size(518, 278);
            this.layoutControlItem14.Text = " Uwagi : ";
            this.layoutControlItem14.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem14.TextSize = new System.Drawing.Size(97, 13);
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.MemoEditOpis;
            this.layoutControlItem15.CustomizationFormText = " Opis : ";
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem15.Name = "MemoEditOpisitem";
            this.layoutControlItem15.Size = new System.Drawing.Size(518, 223);
            this.layoutControlItem15.Text = " Opis : ";
            this.layoutControlItem15.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem15.TextSize = new System.Drawing.Size(97, 13);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.CustomizationFormText = "Dodatkowe pola";
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemUbytek,
            this.emptySpaceItem2,
            this.layoutControlItemWsad});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(518, 501);
            this.layoutControlGroup2.Text = "Dodatkowe pola";
            // 
            // layoutControlItemUbytek
            // 
            this.layoutControlItemUbytek.Control = this.spinEditUbytek;
            this.layoutControlItemUbytek.CustomizationFormText = "Ubytek";
            this.layoutControlItemUbytek.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemUbytek.Name = "layoutControlItemUbytek";
            this.layoutControlItemUbytek.Size = new System.Drawing.Size(518, 24);
            this.layoutControlItemUbytek.Text = "Ubytek";
            this.layoutControlItemUbytek.TextSize = new System.Drawing.Size(97, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 48);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(518, 453);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemWsad
            // 
            this.layoutControlItemWsad.Control = this.spinEditWsad;
            this.layoutControlItemWsad.CustomizationFormText = "Wsad";
            this.layoutControlItemWsad.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItemWsad.Name = "layoutControlItemWsad";
            this.layoutControlItemWsad.Size = new System.Drawing.Size(518, 24);
            this.layoutControlItemWsad.Text = "Wsad";
            this.layoutControlItemWsad.TextSize = new System.Drawing.Size(97, 13);
            // 
            // layoutControlGroupZamienniki
            // 
            this.layoutControlGroupZamienniki.CustomizationFormText = "Zamienniki";
            this.layoutControlGroupZamienniki.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem8,
            this.layoutControlItem16,
            this.layoutControlItem17});
            this.layoutControlGroupZamienniki.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupZamienniki.Name = "layoutControlGroupZamienniki";
            this.layoutControlGroupZamienniki.Size = new System.Drawing.Size(518, 501);
            this.layoutControlGroupZamienniki.Text = "Zamienniki";
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.gridControlZamienniki;
            this.layoutControlItem8.CustomizationFormText = "layoutControlItem8";
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(518, 475);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.buttonDodajZamiennik;
            this.layoutControlItem16.CustomizationFormText = "layoutControlItem16";
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 475);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(259, 26);
            this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.buttonUsunZamiennik;
            this.layoutControlItem17.CustomizationFormText = "layoutControlItem17";
            this.layoutControlItem17.Location = new System.Drawing.Point(259, 475);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Size = new System.Drawing.Size(259, 26);
            this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem17.TextVisible = false;
            // 
            // xpCollTowServer
            // 
            this.xpCollTowServer.ObjectType = typeof(Alrizo.Baza.Tabele.XpoTowView);
            this.xpCollTowServer.ResolveSession += new DevExpress.Xpo.ResolveSessionEventHandler(this.xpCollTow_ResolveSession);
            // 
            // EditSkladIlosc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(562, 568);
            this.ControlBox = false;
            this.Controls.Add(this.EditSkladIloscConvertedLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "EditSkladIlosc";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edycja składnika";
            this.Activated += new System.EventHandler(this.Form_Activated);
            this.Load += new System.EventHandler(this.EditSkladIlosc_Load);
            ((System.ComponentModel.ISupportInitialize)(this.EditSkladIloscConvertedLayout)).EndInit();
            this.EditSkladIloscConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlZamienniki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpCollectionZamienniki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewZamienniki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditWsad.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditUbytek.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditJednostka.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textKolejnosc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textNazwa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textKod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MemoEditUwagi.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MemoEditOpis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextIloscBrutto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextIloscNetto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditIloscWProcentach.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextOdpadIlosc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditOdpad.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupIlosc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemJednostka)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOdpad)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupOpis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemUbytek)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWsad)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupZamienniki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpCollTowServer)).EndInit();
            this.ResumeLayout(false);

        }

        public decimal IloscBrutto
        {
            get { return this.TextIloscBrutto.Value; }
            set { this.TextIloscBrutto.Value = value; }
        }

        public decimal IloscNetto
        {
            get { return this.TextIloscNetto.Value; }
            set { this.TextIloscNetto.Value = value; }
        }

        public decimal IloscWProcentach
        {
            get { return this.spinEditIloscWProcentach.Value; }
            set { this.spinEditIloscWProcentach.Value = value; }
        }

        public decimal OdpadIlosc
        {
            get { return this.TextOdpadIlosc.Value; }
            set { this.TextOdpadIlosc.Value = value; }
        }

        /// <summary>
        /// The setter goes through inicjalizujOdpad, which also refreshes the waste code box and
        /// unit label.
        /// </summary>
        public XpoTowary Odpad
        {
            get { return this._odpad; }
            set { this.inicjalizujOdpad(value); }
        }

        /// <summary>
        /// Upper limits set by the caller. They take effect only when ZwalidujIlosci is called.
        /// </summary>
        public decimal WartoscMaksymalnaIloscNetto
        {
            get { return this.wartoscMaksymalnaIloscNetto; }
            set { this.wartoscMaksymalnaIloscNetto = value; }
        }

        public decimal WartoscMaksymalnaIloscBrutto
        {
            get { return this.wartoscMaksymalnaIloscBrutto; }
            set { this.wartoscMaksymalnaIloscBrutto = value; }
        }

        public decimal WartoscMaksymalnaIloscWProcentach
        {
            get { return this.wartoscMaksymalnaIloscWProcentach; }
            set { this.wartoscMaksymalnaIloscWProcentach = value; }
        }

        /// <summary>
        /// Replacing the list also rebinds the grid, so the grid shows the new instance at once.
        /// </summary>
        public List<Zamiennik> Zamienniki
        {
            get { return zamienniki; }
            set
            {
                zamienniki = value;
                InicjalizujZamienniki();
            }
        }

        /// <summary>
        /// Returns an empty string when nothing is selected, so callers never get null.
        /// </summary>
        public string Jednostka
        {
            get { return this.comboBoxEditJednostka.EditValue == null ? string.Empty : this.comboBoxEditJednostka.EditValue.ToString(); }
            set { this.comboBoxEditJednostka.EditValue = value; }
        }

        public decimal Ubytek
        {
            get { return this.spinEditUbytek.Value; }
            set { this.spinEditUbytek.Value = value; }
        }

        /// <summary>
        /// The editor is read-only. PrzeliczWsad overwrites it whenever the loss or the gross value
        /// changes, so a value set here lasts only until the next such change.
        /// </summary>
        public decimal Wsad
        {
            get { return this.spinEditWsad.Value; }
            set { this.spinEditWsad.Value = value; }
        }

        /// <summary>
        /// InitializeComponent must run first, because every later line writes to controls it
        /// creates. The designer defaults are then replaced by the product's data and zero
        /// quantities.
        /// </summary>
        public EditSkladIlosc(XpoTowary argTow, bool argUwagi)
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.towar = argTow;
            _sesja = towar.Session;
            this.textKod.Text = argTow.Kod;
            this.textNazwa.Text = argTow.Nazwa;
            this.TextIloscNetto.EditValue = decimal.Zero;
            this.TextIloscBrutto.EditValue = decimal.Zero;
            this.labelJm.Text = argTow.Jednostka;
            this.buttonEditOdpad.EditValue = null;
            this.TextOdpadIlosc.EditValue = decimal.Zero;
            // Leave and Validating for gross and net are attached here rather than in the designer
            // code. They run getVal and keep gross at or above net.
            this.TextIloscBrutto.Leave += new EventHandler(this.TextIloscBrutto_Leave);
            this.TextIloscBrutto.Validating += new System.ComponentModel.CancelEventHandler(this.TextIloscBrutto_Validating);
            this.TextIloscNetto.Leave += new EventHandler(this.TextIloscNetto_Leave);
            this.TextIloscNetto.Validating += new System.ComponentModel.CancelEventHandler(this.TextIloscNetto_Validating);

            // The unit list holds only the codes of the units that TowarySerwis returns for this
            // product.
            var jednostki = TowarySerwis.pobierzJednostkiTowaru(towar);
            this.comboBoxEditJednostka.Properties.Items.AddRange(jednostki.Select(jednostka => jednostka.Kod).ToList());

            this.InicjalizujZamienniki();

            // With precision control on, the designer's "#0.######" format is replaced by a
            // fixed-decimal format. For example, precision 3 gives "f3", so 2.5 is shown as 2.500.
            // The percentage editor keeps its own format.
            if (Baza.Param.CzyKontrolowacPrecyzje)
            {
                int precyzja = towar.GetPrecyzja();

                // 2012-08-10 zmiana wyświetlania z powodu "fifonacci" przy precyzjach innych niż domyślna
                TextIloscBrutto.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                TextIloscBrutto.Properties.DisplayFormat.FormatString = string.Format("f{0}", precyzja);

                TextIloscBrutto.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                TextIloscBrutto.Properties.EditFormat.FormatString = string.Format("f{0}", precyzja);


                /*textEditIloscNetto*/
                TextIloscNetto.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                TextIloscNetto.Properties.DisplayFormat.FormatString = string.Format("f{0}", precyzja);

                TextIloscNetto.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                TextIloscNetto.Properties.EditFormat.FormatString = string.Format("f{0}", precyzja);

                /*textOdpadIlosc*/
                TextOdpadIlosc.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                TextOdpadIlosc.Properties.DisplayFormat.FormatString = string.Format("f{0}", precyzja);

                TextOdpadIlosc.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                TextOdpadIlosc.Properties.EditFormat.FormatString = string.Format("f{0}", precyzja);
            }
        }

        /// <summary>
        /// A plain List raises no change notifications, so after each add or remove the handlers
        /// call RefreshData to redraw the grid.
        /// </summary>
        private void InicjalizujZamienniki()
        {
            this.gridControlZamienniki.DataSource = this.zamienniki;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void btnZapisz_Click(object sender, EventArgs e)
        {
            // Takes a fresh snapshot at click time, including the fill-in of a zero gross or net,
            // before the flag decides whether the dialog closes.
            getVal();
            if (!this.zapisMozliwy)
            {
                // Setting None overrides the button's OK, so the dialog stays open and the user
                // can correct the field that the Enter checks focused.
                this.DialogResult = System.Windows.Forms.DialogResult.None;
            }
            // The Click handler writes the values that getVal normalised back into the editors.
            // When the checks run on entering the button passed, the form then closes with OK.
            this.TextOdpadIlosc.EditValue = this.IlOdpad;
            this.TextIloscBrutto.EditValue = this.IlBrutto;
            this.TextIloscNetto.EditValue = this.IlNetto;
        }

        /// <summary>
        /// Runs when focus reaches the button, by Tab or by mouse, before Click. The flag is
        /// cleared first, so every early return below blocks saving.
        /// </summary>
        private void btnZapisz_Enter(object sender, EventArgs e)
        {
            this.getVal();
            this.zapisMozliwy = false;
            // Example: gross 10, net 8, waste 0. With automatic waste on, waste becomes 2. With it
            // off, the message is shown, focus goes to the waste field and saving stays blocked.
            if (this.IlOdpad == decimal.Zero && this.IlBrutto - this.IlNetto != decimal.Zero)
            {
                if (KonfigAplikacjiGlobalny.PobierzKonfig().AutomatycznieUstawiajIloscOdpadu)
                {
                    TextOdpadIlosc.EditValue = Math.Abs(this.IlBrutto - this.IlNetto);
                    this.IlOdpad = Math.Abs(this.IlBrutto - this.IlNetto);
                }
                else
                {
                    AppTools.MyMsgBox.Mess("Ilość odpadu nie może być 0 dla różnych ilości brutto i netto");
                    TextOdpadIlosc.Focus();
                    return;
                }
            }
            // When the difference still differs from the waste and the question call returns true,
            // focus moves to the waste field. This check does not return, so the checks below can
            // still allow saving.
            if (this.IlBrutto - this.IlNetto != this.IlOdpad && AppTools.MyMsgBox.NieTak("Ilość odpadu jest różna od różnicy brutto i netto\nCzy poprawić ilość odpadu ?"))
            {
                this.TextOdpadIlosc.Focus();
            }

            // A positive waste quantity needs a waste product chosen. Zero or negative waste
            // passes without one.
            if (this.IlOdpad > decimal.Zero && this._odpad == null)
            {
                AppTools.MyMsgBox.Mess("Proszę wskazać odpad");
                this.buttonEditOdpad.Focus();
                return;
            }
            this.zapisMozliwy = true;
        }

        private void EditSkladIlosc_Load(object sender, EventArgs e)
        {
            AppTools.MyMsgBox.Wait();
        }

        /// <summary>
        /// Runs each time the form becomes active, including when a chooser dialog closes, so focus
        /// returns to the gross field each time.
        /// </summary>
        private void Form_Activated(object sender, EventArgs e)
        {
            App.CurrentForm = this;
            this.TextIloscBrutto.Focus();
        }

        /// <summary>
        /// A zero quantity takes the other value only when that value is positive. For example,
        /// gross 0 and net 5 gives both 5, and the gross editor is updated to match. A negative
        /// value is never copied. The waste quantity is copied as it is.
        /// </summary>
        private void getVal()
        {
            this.IlBrutto = TextIloscBrutto.Value;
            this.IlNetto = TextIloscNetto.Value;

            if (IlBrutto == decimal.Zero && IlNetto > decimal.Zero)
            {
                IlBrutto = IlNetto;
                TextIloscBrutto.Value = IlBrutto;
            }

            if (IlNetto == decimal.Zero && IlBrutto > decimal.Zero)
            {
                IlNetto = IlBrutto;
                TextIloscNetto.Value = IlNetto;
            }
            this.IlOdpad = TextOdpadIlosc.Value;
        }

        /// <summary>
        /// Runs getVal as soon as focus leaves gross, so a zero net is filled in right away.
        /// </summary>
        private void TextIloscBrutto_Leave(object sender, EventArgs e)
        {
            this.getVal();
            if (IlOdpad == decimal.Zero)
            {
                przeliczOdpad();
            }
        }

        /// <summary>
        /// Runs in order: negative gross is rejected unless the global setting allows negative
        /// components, and Cancel keeps focus in the field. While the percentage is zero, a zero
        /// side takes the other side's value. If gross is below net, net is lowered. For example,
        /// gross 4 and net 6 sets net to 4.
        /// </summary>
        private void TextIloscBrutto_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.getVal();

            if (!KonfigAplikacjiGlobalny.PobierzKonfig().CzyUjemneSkladniki && IlBrutto < decimal.Zero)
            {
                AppTools.MyMsgBox.Mess("Ilość nie może być mniejsza niż 0");
                e.Cancel = true;
                return;
            }
            if (IlBrutto == decimal.Zero && this.spinEditIloscWProcentach.Value == decimal.Zero)
            {
                e.Cancel = false;
                this.TextIloscBrutto.Value = this.TextIloscNetto.Value;
                return;
            }
            if (IlNetto == decimal.Zero && this.spinEditIloscWProcentach.Value == decimal.Zero)
            {
                e.Cancel = false;
                this.TextIloscNetto.Value = this.TextIloscBrutto.Value;
                return;
            }
            if (IlBrutto < IlNetto)
            {
                e.Cancel = false;
                this.TextIloscNetto.Value = this.TextIloscBrutto.Value;
                return;
            }
        }

        /// <summary>
        /// Same snapshot step as for gross, run when focus leaves the net field.
        /// </summary>
        private void TextIloscNetto_Leave(object sender, EventArgs e)
        {
            this.getVal();
            if (IlOdpad == decimal.Zero)
            {
                przeliczOdpad();
            }
        }

        /// <summary>
        /// Mirrors the gross check but resolves the other way. When net exceeds gross, gross is
        /// raised, so gross 4 and net 6 sets gross to 6. The order in which the user leaves the two
        /// fields decides which value is kept.
        /// </summary>
        private void TextIloscNetto_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.getVal();

            if (!KonfigAplikacjiGlobalny.PobierzKonfig().CzyUjemneSkladniki && IlNetto < decimal.Zero)
            {
                AppTools.MyMsgBox.Mess("Ilość nie może być mniejsza inż 0");
                e.Cancel = true;
                return;
            }

            if (IlNetto == decimal.Zero && this.spinEditIloscWProcentach.Value == decimal.Zero)
            {
                this.TextIloscNetto.EditValue = this.TextIloscBrutto.EditValue;
                e.Cancel = false;
                return;
            }
            if (IlBrutto == decimal.Zero && this.spinEditIloscWProcentach.Value == decimal.Zero)
            {
                e.Cancel = false;
                this.TextIloscBrutto.EditValue = this.TextIloscNetto.EditValue;
                return;
            }
            if (IlBrutto < IlNetto)
            {
                e.Cancel = false;
                this.TextIloscBrutto.EditValue = this.TextIloscNetto.EditValue;
                return;
            }
        }

        /// <summary>
        /// A change of loss recalculates the read-only batch field.
        /// </summary>
        private void spinEditUbytek_EditValueChanged(object sender, EventArgs e)
        {
            this.PrzeliczWsad();
        }

        /// <summary>
        /// A change of gross recalculates the batch as well, so the batch follows both inputs.
        /// </summary>
        private void TextIloscBrutto_EditValueChanged(object sender, EventArgs e)
        {
            this.PrzeliczWsad();
        }

        private void PrzeliczWsad()
        {
            // The batch size is gross divided by loss, using the current value of the gross
            // editor. A zero loss yields 0 instead of raising DivideByZeroException. Example:
            // gross 12, loss 4 gives batch 3.
            this.spinEditWsad.Value = this.Ubytek != decimal.Zero ? this.IloscBrutto / this.Ubytek : decimal.Zero;
        }

        /// <summary>
        /// Opens the product chooser in the form's session. Cancel or an empty selection adds
        /// nothing. Otherwise a new Zamiennik for the chosen product is appended to the shared
        /// list.
        /// </summary>
        private void buttonDodajZamiennik_Click(object sender, EventArgs e)
        {
            WybSkladnik ws = new WybSkladnik(_sesja);
            if (ws.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                if (ws.WybranySkladnik != null)
                {
                    var zam = new Zamiennik(ws.WybranySkladnik);
                    this.zamienniki.Add(zam);
                    gridViewZamienniki.RefreshData();
                }
            }
        }

        /// <summary>
        /// Acts on the focused grid row only. The object leaves the list and Delete and Save are
        /// called on it at once, before the form closes with OK or Cancel.
        /// </summary>
        private void buttonUsunZamiennik_Click(object sender, EventArgs e)
        {
            var zam = gridViewZamienniki.GetFocusedRow() as Zamiennik;
            if (zam != null)
            {
                this.zamienniki.Remove(zam);
                zam.Delete();
                zam.Save();
                gridViewZamienniki.RefreshData();
            }
        }

        /// <summary>
        /// Public clamp for the caller. Each editor is lowered to its cap when the cap is positive
        /// and the value exceeds it. For example, net cap 50 and net 60 gives 50. Gross and net are
        /// clamped separately, and their order is not checked again here.
        /// </summary>
        public void ZwalidujIlosci()
        {
            if (this.WartoscMaksymalnaIloscWProcentach > decimal.Zero
                && this.spinEditIloscWProcentach.Value > this.WartoscMaksymalnaIloscWProcentach)
            {
                this.spinEditIloscWProcentach.Value = this.WartoscMaksymalnaIloscWProcentach;
            }

            if (this.WartoscMaksymalnaIloscNetto > decimal.Zero
                && this.TextIloscNetto.Value > this.WartoscMaksymalnaIloscNetto)
            {
                this.TextIloscNetto.Value = this.WartoscMaksymalnaIloscNetto;
            }

            if (this.WartoscMaksymalnaIloscBrutto > decimal.Zero
                && this.TextIloscBrutto.Value > this.WartoscMaksymalnaIloscBrutto)
            {
                this.TextIloscBrutto.Value = this.WartoscMaksymalnaIloscBrutto;
            }
        }

        /// <summary>
        /// Gives the product-view server collection the edited product's session, so it loads from
        /// the same session.
        /// </summary>
        private void xpCollTow_ResolveSession(object sender, DevExpress.Xpo.ResolveSessionEventArgs e)
        {
            e.Session = _sesja;
        }

        /// <summary>
        /// Same session for the substitutes collection, so its objects share the session of the
        /// edited product.
        /// </summary>
        private void xpCollectionZamienniki_ResolveSession(object sender, DevExpress.Xpo.ResolveSessionEventArgs e)
        {
            e.Session = _sesja;
        }

        private void przeliczOdpad()
        {
        }

        /// <summary>
        /// Chooses the waste product in the form's session. Cancel or an empty selection leaves the
        /// current waste unchanged.
        /// </summary>
        private void buttonEditOdpad_Properties_Click(object sender, EventArgs e)
        {
            WybSkladnik ws = new WybSkladnik(_sesja);
            if (ws.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                if (ws.WybranySkladnik != null)
                {
                    inicjalizujOdpad(ws.WybranySkladnik);
                }
            }
        }

        /// <summary>
        /// A non-null product shows its code and unit. Null clears the edit value, so the "* brak
        /// *" null text appears, and the unit label keeps its previous text.
        /// </summary>
        private void inicjalizujOdpad(XpoTowary wybranyTowar)
        {
            this._odpad = wybranyTowar;
            if (this._odpad != null)
            {
                this.buttonEditOdpad.Text = this._odpad.Kod;
                this.LabelOdpadJm.Text = this._odpad.Jednostka;
            }
            else
            {
                this.buttonEditOdpad.EditValue = null;
            }
        }
    }
}
