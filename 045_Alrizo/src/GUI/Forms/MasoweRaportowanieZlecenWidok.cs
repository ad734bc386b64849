/*
 * Shows a grid of production orders and reports them all at once. The constructor keeps only the
 * orders that RaportySerwis accepts and wraps each one in a RaportZleceniaProdukcyjnego row, which
 * pre-fills the quantity to report. The user can then edit RaportowanaIlosc in the grid. On
 * Raportuj, each row in turn is checked against available materials, priced for labour, posted
 * through RaportySerwis.RealizujZlecenie and, on success, saved with a worker report. The fields
 * skladnikiZlecenia, listaRw and listaPw are overwritten for each row, so the component list must
 * be computed before PrzygotujListySkladnikowPWiRW reads it.
 */
#pragma warning disable
namespace Alrizo.GUI.Forms {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using Alrizo.Baza.Serwisy;
    using Alrizo.Baza.Tabele;
    using Alrizo.Types;
    using System.Text;
    using AppTools;
    using DevExpress.XtraEditors.Repository;

    public partial class MasoweRaportowanieZlecenWidok : XtraForm {
        #region Constructor(s)
        public MasoweRaportowanieZlecenWidok(IList<XpoZleceniaProdukcyjne> listaZlecenDoZaraportowania) {
            InitializeComponent();
            // Runs after InitializeComponent, so it replaces the Font scaling mode the designer
            // sets there.
            base.AutoScaleMode = AutoScaleMode.Dpi;
            zleceniaDoZaraportowania = new List<RaportZleceniaProdukcyjnego>();
            foreach (var listaZlecenDoZaraportowania_item in listaZlecenDoZaraportowania) {
                // Orders that fail this check are dropped without any message and never appear in
                // the grid.
                if (RaportySerwis.CzyMoznaRaportowacZlecenie(listaZlecenDoZaraportowania_item)) {
                    RaportZleceniaProdukcyjnego raport = new RaportZleceniaProdukcyjnego();
                    raport.BylBlad = false;
                    // Setting Zlecenie also fills RaportowanaIlosc with the order's default
                    // remaining quantity.
                    raport.Zlecenie = listaZlecenDoZaraportowania_item;
                    zleceniaDoZaraportowania.Add(raport);
                }
            }
            // Binds the grid straight to this list in place of the designer's BindingSource, so
            // quantities edited in the grid are written into these row objects.
            gridControlRaportowaneZlecenia.DataSource = zleceniaDoZaraportowania;
        }
        #endregion
        #region Metoda(y)
        //====================================================
        /// <summary>
        /// akcja przycisku raportuj
        /// </summary>
        private void btnRaportuj_Click(object sender, EventArgs e) {
            // Collects failures from all rows so they can be shown in a single message after the
            // loop.
            StringBuilder sLogger = new StringBuilder();
            bool bCzyBylyBledy = false;
            foreach (var zlecenie in zleceniaDoZaraportowania) {
                try {
                    bool bWBD = zlecenie.Zlecenie.GetWydzial().BezDokum;
                    decimal pozostaloDoZaraportowania;
                    pozostaloDoZaraportowania = 0;

                    if (bWBD) { 
                        // Departments flagged BezDokum measure the remainder against the issued
                        // quantity: Ilosc 100 and IloscWydana 30 give 70.
                        pozostaloDoZaraportowania = zlecenie.Zlecenie.Ilosc - zlecenie.Zlecenie.IloscWydana;
                    } else { 
                        // Otherwise finished goods and rejects are both subtracted: Ilosc 100,
                        // IloscWykonana 60 and IloscBrakow 5 give 35.
                        pozostaloDoZaraportowania = zlecenie.Zlecenie.Ilosc - zlecenie.Zlecenie.IloscWykonana - zlecenie.Zlecenie.IloscBrakow;
                    }


                    // Must run before PrzygotujListySkladnikowPWiRW, which splits this field into
                    // the RW and PW arrays used below.
                    this.skladnikiZlecenia = RaportySerwis.WyliczListeSkladnikowZleceniaDlaIlosci(zlecenie.Zlecenie, zlecenie.RaportowanaIlosc);
                    this.PrzygotujListySkladnikowPWiRW(zlecenie.Zlecenie);

                    // Material availability is checked against the RW positions built for this
                    // row's quantity.
                    if (!zlecenie.Zlecenie.Check(this.listaRw, true)) {
                        zlecenie.KomunikatBledu = "Brak wystarczającej ilości materiałów";
                        zlecenie.ZaraportowanePoprawnie = false;
                        zlecenie.BylBlad = true;
                    } else {
                        bool doZakonczenia = true;
                        // The order is closed only when the reported quantity reaches the
                        // remainder: with 35 remaining, reporting 20 keeps it open, while
                        // reporting 35 or 40 closes it.
                        if (zlecenie.RaportowanaIlosc < pozostaloDoZaraportowania) {
                            doZakonczenia = false;
                        }
                        
                        // Labour is priced for this quantity alone, with an empty list of earlier
                        // reports.
                        decimal pracadozaraportowania = KosztySerwis.WyliczCenePracy(zlecenie.Zlecenie, zlecenie.RaportowanaIlosc, new List<XpoRaporty>(), doZakonczenia);
                        
                        TypyZakonczenia rodzaj = zlecenie.Zlecenie.GetWydzial().SposobZakon;
                        if (bWBD) {
                            // BezDokum departments always close at unit cost, whatever the
                            // department's own SposobZakon says.
                            rodzaj = TypyZakonczenia.KosztJednostkowy;                            
                        }

                        // When the result is false, no report is written and nothing is saved, and
                        // the row is marked as an error and logged.
                        WynikRealizacjiZlecenia doktawildo = RaportySerwis.RealizujZlecenie(zlecenie.Zlecenie, this.listaPw, this.listaRw, pozostaloDoZaraportowania, 0.00M, zlecenie.RaportowanaIlosc, pracadozaraportowania, 0, doZakonczenia, rodzaj, false);

                        if (doktawildo.Wynik) {
                            // The worker report is created only after a successful posting, and it
                            // carries the PW document number returned by the posting.
                            ZapiszRaportPracownika(doktawildo.NumerDokumentuPw, zlecenie.RaportowanaIlosc, zlecenie.Zlecenie);

                            // Saves the order, its last-document data and the order reached
                            // through its Zlecenie property.
                            zlecenie.Zlecenie.Save();
                            zlecenie.Zlecenie.SaveLastDocs();
                            zlecenie.Zlecenie.Zlecenie.Save();

                        } else {
                            bCzyBylyBledy = true;
                            sLogger.AppendLine("===========================");
                            sLogger.AppendLine("Zlecenie : " + zlecenie.NumerZlecenia);
                            sLogger.AppendLine("Nie udało się zrealizować zlecenia");
                            sLogger.AppendLine("===========================");
                            zlecenie.KomunikatBledu = "Nie udało się zrealizować zlecenia";
                            zlecenie.ZaraportowanePoprawnie = false;
                            zlecenie.BylBlad = true;
                        }

                    }

                    // Rows flagged by the stock check or a failed posting keep ZaraportowanePoprawnie false; every
                    // other row that got here without an exception is marked true.
                    if (!zlecenie.BylBlad)
                        zlecenie.ZaraportowanePoprawnie = true;
                }
                catch (Exception ex) {
                    // Catching per row lets the loop go on to the next order after an exception in
                    // any step.
                    bCzyBylyBledy = true;
                    sLogger.AppendLine("===========================");
                    sLogger.AppendLine("Zlecenie : " + zlecenie.NumerZlecenia);
                    sLogger.AppendLine(ex.ToString());
                    sLogger.AppendLine("===========================");
                    zlecenie.BylBlad = true;
                    zlecenie.ZaraportowanePoprawnie = false;
                    // Appends to the message, which starts as an empty string, so it reads as this
                    // text unless an earlier message was already set.
                    zlecenie.KomunikatBledu += "Wystąpił błąd podczas raportowania";

                }
            }

            // A fully successful run shows no message; the result of each row is visible in the
            // grid's status columns.
            if (bCzyBylyBledy)
                MyMsgBox.Uwaga("Podczas raportowania wystąpiły błędy, szczegóły poniżej", sLogger.ToString(), FmUwaga.RodzajKomunikatu.Blad);

            // Disabled after one pass, even when some rows failed, so this form instance cannot
            // post the same rows again.
            this.btnRaportuj.Enabled = false;
        }
        //====================================================
        private void PrzygotujListySkladnikowPWiRW(XpoZleceniaProdukcyjne zlecenieProdukcyjne) {
            // Components with positive quantity go to RW and those with negative quantity go to
            // PW; components with zero quantity go to neither list.
            List<SkladnikZlecenia> skladnikiRW = new List<SkladnikZlecenia>();
            List<SkladnikZlecenia> skladnikiPW = new List<SkladnikZlecenia>();
            IList<ZawDok> zawDok;

            foreach (SkladnikZlecenia skladnik in this.skladnikiZlecenia) {
                if (skladnik.Ilosc > 0)
                    skladnikiRW.Add(skladnik);

                if (skladnik.Ilosc < 0)
                    skladnikiPW.Add(skladnik);
            }

            zawDok = RaportySerwis.UtworzPozycjeDokumentuZListySkladnikow(skladnikiRW, TypDokumentu.RW, null, zlecenieProdukcyjne, null);
            // The positions returned by the service are copied into an array sized by the number
            // of RW components.
            this.listaRw = new ZawDok[skladnikiRW.Count];
            int i = 0;

            foreach (ZawDok zwdok in zawDok) {
                this.listaRw[i] = zwdok;
                i++;
            }

            // Builds the PW positions the same way as the RW ones, from the negative-quantity
            // components.
            zawDok = RaportySerwis.UtworzPozycjeDokumentuZListySkladnikow(skladnikiPW, TypDokumentu.PW, null, zlecenieProdukcyjne, null);
            this.listaPw = new ZawDok[skladnikiPW.Count];
            i = 0;

            foreach (ZawDok zwdok in zawDok) {
                this.listaPw[i] = zwdok;
                i++;
            }
        }
        //====================================================
        private void ZapiszRaportPracownika(string argDokPw, decimal argIle, XpoZleceniaProdukcyjne zlecenieProdukcyjne) {
            // Creates the report in the order's own session, sets its quantity and PW document,
            // attaches it to the order's Raporty and saves it.
            XpoRaporty rap = RaportySerwis.UtworzRaport(zlecenieProdukcyjne.Session, zlecenieProdukcyjne);
            rap.Ilosc = argIle;
            rap.Dokument = argDokPw;
            zlecenieProdukcyjne.Raporty.Add(rap);
            RaportySerwis.ZapiszRaport(rap);
        }
        #endregion
        #region Pole(a)
        /// <summary>
        /// Rows shown in the grid; the Raportuj handler also writes their status fields.
        /// </summary>
        private IList<RaportZleceniaProdukcyjnego> zleceniaDoZaraportowania;
        /// <summary>
        /// Working arrays for the row currently being processed, rebuilt for each order by
        /// PrzygotujListySkladnikowPWiRW.
        /// </summary>
        private ZawDok[] listaRw;
        private ZawDok[] listaPw;
        /// <summary>
        /// Components computed for the current row's quantity; this is the input to the RW and PW
        /// split.
        /// </summary>
        private IList<SkladnikZlecenia> skladnikiZlecenia;
        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez projektanta Windows Form
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton btnWyjdz;
        private DevExpress.XtraEditors.SimpleButton btnRaportuj;
        private DevExpress.XtraGrid.GridControl gridControlRaportowaneZlecenia;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewRaportowaneZlecenia;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemGrid;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private BindingSource raportZleceniaProdukcyjnegoBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colBylBlad;
        private DevExpress.XtraGrid.Columns.GridColumn colZlecenie;
        private DevExpress.XtraGrid.Columns.GridColumn colRaportowanaIlosc;
        private DevExpress.XtraGrid.Columns.GridColumn colNumerZlecenia;
        private DevExpress.XtraGrid.Columns.GridColumn colTowarKod;
        private DevExpress.XtraGrid.Columns.GridColumn colTowarNazwa;
        private RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private RepositoryItemCalcEdit repositoryItemCalcEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colKomunikatBledu;
        private DevExpress.XtraGrid.Columns.GridColumn colZaraportowanePoprawnie;
        private IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.btnWyjdz = new DevExpress.XtraEditors.SimpleButton();
            this.btnRaportuj = new DevExpress.XtraEditors.SimpleButton();
            this.gridControlRaportowaneZlecenia = new DevExpress.XtraGrid.GridControl();
            this.raportZleceniaProdukcyjnegoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewRaportowaneZlecenia = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colBylBlad = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colZlecenie = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRaportowanaIlosc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.colNumerZlecenia = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTowarKod = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTowarNazwa = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKomunikatBledu = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colZaraportowanePoprawnie = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCalcEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemGrid = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlRaportowaneZlecenia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.raportZleceniaProdukcyjnegoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewRaportowaneZlecenia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCalcEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.Controls.Add(this.btnWyjdz);
            this.layoutControl.Controls.Add(this.btnRaportuj);
            this.layoutControl.Controls.Add(this.gridControlRaportowaneZlecenia);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(821, 406);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControlTop";
            // 
            // btnWyjdz
            // 
            this.btnWyjdz.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnWyjdz.Location = new System.Drawing.Point(686, 363);
            this.btnWyjdz.Name = "btnWyjdz";
            this.btnWyjdz.Size = new System.Drawing.Size(129, 37);
            this.btnWyjdz.StyleController = this.layoutControl;
            this.btnWyjdz.TabIndex = 6;
            this.btnWyjdz.Text = "Wyjdź";
            // 
            // btnRaportuj
            // 
            this.btnRaportuj.Location = new System.Drawing.Point(552, 363);
            this.btnRaportuj.Name = "btnRaportuj";
            this.btnRaportuj.Size = new System.Drawing.Size(123, 37);
            this.btnRaportuj.StyleController = this.layoutControl;
            this.btnRaportuj.TabIndex = 5;
            this.btnRaportuj.Text = "Raportuj";
            this.btnRaportuj.Click += new System.EventHandler(this.btnRaportuj_Click);
            // 
            // gridControlRaportowaneZlecenia
            // 
            this.gridControlRaportowaneZlecenia.DataSource = this.raportZleceniaProdukcyjnegoBindingSource;
            this.gridControlRaportowaneZlecenia.Location = new System.Drawing.Point(7, 32);
            this.gridControlRaportowaneZlecenia.MainView = this.gridViewRaportowaneZlecenia;
            this.gridControlRaportowaneZlecenia.Name = "gridControlRaportowaneZlecenia";
            this.gridControlRaportowaneZlecenia.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCalcEdit1,
            this.repositoryItemSpinEdit1});
            this.gridControlRaportowaneZlecenia.Size = new System.Drawing.Size(808, 320);
            this.gridControlRaportowaneZlecenia.TabIndex = 4;
            this.gridControlRaportowaneZlecenia.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewRaportowaneZlecenia});
            // 
            // raportZleceniaProdukcyjnegoBindingSource
            // 
            this.raportZleceniaProdukcyjnegoBindingSource.DataSource = typeof(Alrizo.GUI.Forms.RaportZleceniaProdukcyjnego);
            // 
            // gridViewRaportowaneZlecenia
            // 
            this.gridViewRaportowaneZlecenia.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colBylBlad,
            this.colZlecenie,
            this.colRaportowanaIlosc,
            this.colNumerZlecenia, 
            this.colTowarKod,
            this.colTowarNazwa,
            this.colKomunikatBledu,
            this.colZaraportowanePoprawnie});
            this.gridViewRaportowaneZlecenia.GridControl = this.gridControlRaportowaneZlecenia;
            this.gridViewRaportowaneZlecenia.Name = "gridViewRaportowaneZlecenia";
            // 
            // colBylBlad
            // 
            this.colBylBlad.Caption = "Był błąd";
            this.colBylBlad.FieldName = "BylBlad";
            this.colBylBlad.Name = "colBylBlad";
            this.colBylBlad.OptionsColumn.AllowEdit = false;
            this.colBylBlad.OptionsColumn.ReadOnly = true;
            this.colBylBlad.Visible = true;
            this.colBylBlad.VisibleIndex = 4;
            // 
            // colZlecenie
            // 
            this.colZlecenie.Caption = "Zlecenie";
            this.colZlecenie.FieldName = "Zlecenie";
            this.colZlecenie.Name = "colZlecenie";
            this.colZlecenie.OptionsColumn.AllowEdit = false;
            this.colZlecenie.OptionsColumn.ReadOnly = true;
            // 
            // colRaportowanaIlosc
            // 
            this.colRaportowanaIlosc.Caption = "Raportowana ilosć";
            this.colRaportowanaIlosc.ColumnEdit = this.repositoryItemSpinEdit1;
            this.colRaportowanaIlosc.FieldName = "RaportowanaIlosc";
            this.colRaportowanaIlosc.Name = "colRaportowanaIlosc";
            this.colRaportowanaIlosc.Visible = true;
            this.colRaportowanaIlosc.VisibleIndex = 3;
            // 
            // repositoryItemSpinEdit1
            // 
            this.repositoryItemSpinEdit1.AutoHeight = false;
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            0});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // colNumerZlecenia
            // 
            this.colNumerZlecenia.Caption = "Numer zlecenia";
            this.colNumerZlecenia.FieldName = "NumerZlecenia";
            this.colNumerZlecenia.Name = "colNumerZlecenia";
            this.colNumerZlecenia.OptionsColumn.AllowEdit = false;
            this.colNumerZlecenia.OptionsColumn.ReadOnly = true;
            this.colNumerZlecenia.Visible = true;
            this.colNumerZlecenia.VisibleIndex = 0;
            // 
            // colTowarKod
            // 
            this.colTowarKod.Caption = "Kod";
            this.colTowarKod.FieldName = "TowarKod";
            this.colTowarKod.Name = "colTowarKod";
            this.colTowarKod.OptionsColumn.AllowEdit = false;
            this.colTowarKod.OptionsColumn.ReadOnly = true;
            this.colTowarKod.Visible = true;
            this.colTowarKod.VisibleIndex = 1;
            // 
            // colTowarNazwa
            // 
            this.colTowarNazwa.Caption = "Nazwa";
            this.colTowarNazwa.FieldName = "TowarNazwa";
            this.colTowarNazwa.Name = "colTowarNazwa";
            this.colTowarNazwa.OptionsColumn.AllowEdit = false;
            this.colTowarNazwa.OptionsColumn.ReadOnly = true;
            this.colTowarNazwa.Visible = true;
            this.colTowarNazwa.VisibleIndex = 2;
            // 
            // colKomunikatBledu
            // 
            this.colKomunikatBledu.Caption = "Komunikat";
            this.colKomunikatBledu.FieldName = "KomunikatBledu";
            this.colKomunikatBledu.Name = "colKomunikatBledu";
            this.colKomunikatBledu.OptionsColumn.AllowEdit = false;
            this.colKomunikatBledu.OptionsColumn.ReadOnly = true;
            this.colKomunikatBledu.Visible = true;
            this.colKomunikatBledu.VisibleIndex = 6;
            // 
            // colZaraportowanePoprawnie
            // 
            this.colZaraportowanePoprawnie.Caption = "Zaraportowane poprawnie";
            this.colZaraportowanePoprawnie.FieldName = "ZaraportowanePoprawnie";
            this.colZaraportowanePoprawnie.Name = "colZaraportowanePoprawnie";
            this.colZaraportowanePoprawnie.OptionsColumn.AllowEdit = false;
            this.colZaraportowanePoprawnie.OptionsColumn.ReadOnly = true;
            this.colZaraportowanePoprawnie.Visible = true;
            this.colZaraportowanePoprawnie.VisibleIndex = 5;
            // 
            // repositoryItemCalcEdit1
            // 
            this.repositoryItemCalcEdit1.AutoHeight = false;
            this.repositoryItemCalcEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemCalcEdit1.Name = "repositoryItemCalcEdit1";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemGrid,
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(821, 406);
            this.layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItemGrid
            // 
            this.layoutControlItemGrid.Control = this.gridControlRaportowaneZlecenia;
            this.layoutControlItemGrid.CustomizationFormText = "Raportowane zlecenia";
            this.layoutControlItemGrid.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemGrid.Name = "layoutControlItemGrid";
            this.layoutControlItemGrid.Size = new System.Drawing.Size(819, 356);
            this.layoutControlItemGrid.Text = "Raportowane zlecenia";
            this.layoutControlItemGrid.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemGrid.TextSize = new System.Drawing.Size(106, 20);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.btnRaportuj;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(545, 356);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(134, 48);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(134, 48);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(134, 48);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.Text = "layoutControlItem1";
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.btnWyjdz;
            this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem2.Location = new System.Drawing.Point(679, 356);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(140, 48);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(140, 48);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(140, 48);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.Text = "layoutControlItem2";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 356);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(110, 30);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(545, 48);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.Text = "emptySpaceItem1";
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // MasoweRaportowanieZlecenWidok
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(821, 406);
            this.Controls.Add(this.layoutControl);
            this.Name = "MasoweRaportowanieZlecenWidok";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Raportowanie wielu zleceń";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlRaportowaneZlecenia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.raportZleceniaProdukcyjnegoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewRaportowaneZlecenia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCalcEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// One grid row: it wraps an order together with the quantity to report and the result of
    /// reporting it. Property names match the grid columns' FieldName values.
    /// </summary>
    public class RaportZleceniaProdukcyjnego {
        public bool BylBlad {
            get { return bylBlad; }
            set {
                bylBlad = value;
            }
        }

        public string KomunikatBledu {
            get { return komunikatBledu; }
            set {
                komunikatBledu = value;
            }
        }

        public XpoZleceniaProdukcyjne Zlecenie {
            get { return zlecenie; }
            set {
                zlecenie = value;
                if (zlecenie != null) {
                    // The default always uses Ilosc minus IloscWykonana minus IloscBrakow, even
                    // for BezDokum departments: 100 − 60 − 5 gives 35.
                    raportowanaIlosc = value.Ilosc - value.IloscWykonana - value.IloscBrakow;
                    // An over-reported order, such as 100 − 90 − 20 = −10, is clamped to a default
                    // of 0.
                    if (raportowanaIlosc < 0) {
                        raportowanaIlosc = 0;
                    }
                }
            }
        }

        public bool ZaraportowanePoprawnie {
            get { return zaraportowanePoprawnie; }
            set {
                zaraportowanePoprawnie = value;
            }
        }
        
        public decimal RaportowanaIlosc
        {
            get { return raportowanaIlosc; }
            set
            {
                raportowanaIlosc = value;
            }
        }

        public string NumerZlecenia
        {
            get
            {
                // The three display properties read through the wrapped order, so Zlecenie must be
                // set before the grid shows the row.
                return zlecenie.PelnyNumer;
            }
        }

        public string TowarKod
        {
            get
            {
                return zlecenie.Produkt.Kod;
            }
        }

        public string TowarNazwa
        {
            get
            {
                return zlecenie.Produkt.Nazwa;
            }
        }

        private bool bylBlad;
        /// <summary>
        /// Starts as an empty string so the exception handler's += yields just its own text.
        /// </summary>
        private string komunikatBledu = string.Empty;
        private bool zaraportowanePoprawnie;
        private XpoZleceniaProdukcyjne zlecenie;
        private decimal raportowanaIlosc;
    }
}
