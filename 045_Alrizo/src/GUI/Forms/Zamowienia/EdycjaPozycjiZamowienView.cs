/*
 * Shows a list of quantity-and-variant calculation results in a grid so the user can adjust how
 * much of each order position to produce and pick a variant before confirming. The constructor
 * seeds each position's IloscDoWykonania from the ordered minus the realised quantity and binds
 * the list to the grid. While editing, ValidatingEditor keeps the quantity column between zero and
 * that remaining amount. Generuj copies IloscDoWykonania back into IloscTowaru and the form closes
 * with OK. The items in the list are changed in place, so whoever holds the same list sees every
 * edit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Alrizo.Baza;
using Alrizo.Baza.Modele.Zamowienia;
using Alrizo.Baza.Tabele;
using Alrizo.Types;

namespace Alrizo.GUI.Forms.Zamowienia
{
	public partial class EdycjaPozycjiZamowienView : XtraForm
	{
        #region DziAily - Zmienne

	    /// <summary>
	    /// The same list instance the caller passed in; the constructor, the Generuj handler and
	    /// the variant dialog all mutate its items.
	    /// </summary>
	    public List<WynikWyliczaniaIlosciIWariantow> _wynikiWyliczen { get; }

	    private DevExpress.Xpo.Session _sesja;

		#endregion

		#region Properties

        /// <summary>
        /// Reads from FocusedView, which may be a detail view rather than the main grid view, and
        /// the result is null when the focused row isn't a ZamowieniaPozycjeRow.
        /// </summary>
        private DatasetMagazyn.ZamowieniaPozycjeRow WybranyWiersz
	    {
	        get
	        {
                DatasetMagazyn.ZamowieniaPozycjeRow row = gcPozycjeZamowien.FocusedView.GetRow(((GridView) gcPozycjeZamowien.FocusedView).FocusedRowHandle) as DatasetMagazyn.ZamowieniaPozycjeRow;

                return row;
	        }
	    }

        private DatasetMagazyn.ZamowieniaRow WybranyWierszZamowienia
	    {
	        // Returns null for an invalid focused handle or a row of another type.
	        get { return gvPozycjeZamowien.IsValidRowHandle(gvPozycjeZamowien.FocusedRowHandle) ? gvPozycjeZamowien.GetRow(gvPozycjeZamowien.FocusedRowHandle) as DatasetMagazyn.ZamowieniaRow : null; }
	    }

	    #endregion

		#region Konstruktory i inicjalizacje

		public EdycjaPozycjiZamowienView(List<WynikWyliczaniaIlosciIWariantow> wynikiWyliczen, DevExpress.Xpo.Session sesja)
		{
			InitializeComponent();
			// Set after InitializeComponent, so it overrides the Font scaling the designer code
			// assigns.
			AutoScaleMode = AutoScaleMode.Dpi;
			_sesja = sesja;
            _wynikiWyliczen = wynikiWyliczen;
            
            foreach (var wyliczenie in _wynikiWyliczen)
            {
                // Clamped at zero: ordered 10 with 4 realised gives 6, while ordered 10 with 12
                // realised gives 0 rather than -2.
                wyliczenie.Pozycja.IloscDoWykonania = Math.Max((wyliczenie.Pozycja.IloscTowaru - wyliczenie.Pozycja.IloscZrealizowana), 0);
            }

		    // When partial realisation is off, the quantity column can't be edited, so the range
		    // check in ValidatingEditor never runs for it.
		    if (!KonfigAplikacjiGlobalny.PobierzKonfig().UmozliwiajCzesciowaRealizacjeZamowien)
		    {
                colIloscTowaruWPozycji.OptionsColumn.ReadOnly = true;
                colIloscTowaruWPozycji.OptionsColumn.AllowEdit = false;
		    }
            else
            {
                colIloscTowaruWPozycji.OptionsColumn.ReadOnly = false;
                colIloscTowaruWPozycji.OptionsColumn.AllowEdit = true;
            }

			// Replaces the designer's BindingSource with the list itself; BestFitColumns runs
			// after binding so widths follow the loaded data.
			gcPozycjeZamowien.DataSource = _wynikiWyliczen;
			gvPozycjeZamowien.BestFitColumns();
		}

		#endregion

		#region Reakcje na zdarzenia

		/// <summary>
		/// The button's DialogResult is OK, so the form closes after this runs; rows with a null
		/// Pozycja are left unchanged.
		/// </summary>
		private void buttonGeneruj_Click(object sender, EventArgs e)
		{
            if (_wynikiWyliczen != null)
            {
               
                foreach(var w in _wynikiWyliczen)
                {
                    if (w.Pozycja != null)
                    {
                        w.Pozycja.IloscTowaru = w.Pozycja.IloscDoWykonania;
                    }
                }
            }
		    
		}

		/// <summary>
		/// Closing with Cancel comes from the button's DialogResult; the IloscDoWykonania values
		/// set in the constructor stay on the items.
		/// </summary>
		private void buttonAnuluj_Click(object sender, EventArgs e)
		{
		}

		private void gridViewPozycjeZamowien_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
		{
			if (gvPozycjeZamowien.FocusedColumn != colIloscTowaruWPozycji)
			{
				return;
			}

			// A null value converts to 0 and so passes the lower bound.
			decimal wartosc = Convert.ToDecimal(e.Value);
			var wiersz = gvPozycjeZamowien.GetFocusedRow() as WynikWyliczaniaIlosciIWariantow;

			if (wiersz != null && wiersz.Pozycja != null)
			{
				// Allowed range is 0 to IloscTowaru minus IloscZrealizowana inclusive: ordered 10
				// with 4 realised accepts 0 to 6 and rejects 7; rows without a Pozycja are not
				// checked.
				if (wartosc < 0)
				{
					e.Valid = false;
					e.ErrorText = "Ilość musi być większa/równa 0";
				}
                else if (wartosc > Convert.ToDecimal(wiersz.Pozycja.IloscTowaru - wiersz.Pozycja.IloscZrealizowana))
				{
					e.Valid = false;
					e.ErrorText = "Przekracza planowaną ilość";
				}
			}
		}

		private void repositoryItemCalcEdit1_Enter(object sender, EventArgs e)
		{

		}

        private void gridViewZamowienia_MasterRowEmpty(object sender, MasterRowEmptyEventArgs e)
		{
            DatasetMagazyn.ZamowieniaRow wiersz = gvPozycjeZamowien.GetRow(e.RowHandle) as DatasetMagazyn.ZamowieniaRow;
			// A row counts as having no detail when it isn't a ZamowieniaRow or has no position
			// rows.
			e.IsEmpty = (wiersz == null) || (wiersz.GetZamowieniaPozycjeRows().Length == 0);
		}

		private void gridViewZamowienia_MasterRowGetChildList(object sender, MasterRowGetChildListEventArgs e)
		{
            // Child rows come from the focused order row, not from e.RowHandle.
            if (WybranyWierszZamowienia != null)
            {
                e.ChildList = WybranyWierszZamowienia.GetZamowieniaPozycjeRows();
            }
		}

		private void gridViewZamowienia_MasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e)
		{
			e.RelationCount = 1;
		}

		private void gridViewZamowienia_MasterRowGetRelationName(object sender, MasterRowGetRelationNameEventArgs e)
		{
			e.RelationName = "ZamowieniaPozycjeZamowien";
		}


		private void btnWariant_Click(object sender, EventArgs e)
		{
		    // GetFocusedRow gives null when no row is focused, which the check below handles.
		    var wiersz = (WynikWyliczaniaIlosciIWariantow)gvPozycjeZamowien.GetFocusedRow();
            if (wiersz != null)
            {
                var wyborWariantu = new WyborWariantuPozycjiZamowieniaView(wiersz);
                if (wyborWariantu.ShowDialog() == DialogResult.OK)
                {
                    wiersz.Wariant = wyborWariantu.SelectedWariant; 

                    // Redraws the grid so the Wariant.Nazwa column shows the newly chosen variant.
                    gvPozycjeZamowien.RefreshData();
                }
            }
		}

        private void gvPozycjeZamowien_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            // Fills only the unbound Bledy column and only while it is visible; errors ["a","b"]
            // become "a; b", and an empty or null list shows "BRAK".
            if (e.Column.FieldName == "Bledy" && e.Column.Visible)
            {
                // The event gives a list-source index, so it is mapped to a row handle before
                // reading the row.
                var rekord = (WynikWyliczaniaIlosciIWariantow)gvPozycjeZamowien.GetRow(gvPozycjeZamowien.GetRowHandle(e.ListSourceRowIndex));
                if (rekord != null && rekord.ListaBledow != null && rekord.ListaBledow.Count > 0)
                {
                    e.Value = string.Join("; ", rekord.ListaBledow);
                }
                else
                {
                    e.Value = "BRAK";
                }
            }
        }

        private void gvPozycjeZamowien_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
          // Right-clicking the row indicator adds a menu item that reuses btnWariant_Click, so it
          // acts on the focused row.
          if (e.HitInfo.HitTest == GridHitTest.RowIndicator)
            {
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Wybierz wariant", btnWariant_Click));
          }
        }
		#endregion

		/// <summary>
		/// Disposes the designer's component container, which owns both BindingSources, before the
		/// base form cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Kod generowany przez projektanta

		private IContainer components;

		/// <summary>
		/// Designer layout: wires the grid events, sets column paths into Pozycja and Wariant, and
		/// gives Generuj and Anuluj their OK and Cancel dialog results.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.datasetMagazyn = new Alrizo.Types.DatasetMagazyn();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.btnWariant = new DevExpress.XtraEditors.SimpleButton();
            this.gcPozycjeZamowien = new DevExpress.XtraGrid.GridControl();
            this.wynikWyliczaniaIlosciIWariantowBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gvPozycjeZamowien = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPozycjaKod = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPozycjaNazwa = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIloscTowaruWPozycji = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWariantNazwa = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBledy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGenerowacZlecenie = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemComboBoxWarianty = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemLookUpEditWarianty = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.xpoWariantyBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.buttonAnuluj = new DevExpress.XtraEditors.SimpleButton();
            this.buttonGeneruj = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.formLay = new Alrizo.Baza.Controls.FormLay();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.datasetMagazyn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcPozycjeZamowien)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wynikWyliczaniaIlosciIWariantowBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPozycjeZamowien)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxWarianty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditWarianty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpoWariantyBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            this.SuspendLayout();
            // 
            // datasetMagazyn
            // 
            this.datasetMagazyn.DataSetName = "DatasetMagazyn";
            this.datasetMagazyn.Locale = new System.Globalization.CultureInfo("en-US");
            this.datasetMagazyn.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // layoutControl
            // 
            this.layoutControl.Controls.Add(this.formLay);
            this.layoutControl.Controls.Add(this.btnWariant);
            this.layoutControl.Controls.Add(this.gcPozycjeZamowien);
            this.layoutControl.Controls.Add(this.buttonAnuluj);
            this.layoutControl.Controls.Add(this.buttonGeneruj);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1066, 146, 650, 400);
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(740, 394);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl1";
            // 
            // btnWariant
            // 
            this.btnWariant.Location = new System.Drawing.Point(231, 360);
            this.btnWariant.Name = "btnWariant";
            this.btnWariant.Size = new System.Drawing.Size(225, 22);
            this.btnWariant.StyleController = this.layoutControl;
            this.btnWariant.TabIndex = 8;
            this.btnWariant.Text = "Wybierz wariant";
            this.btnWariant.Click += new System.EventHandler(this.btnWariant_Click);
            // 
            // gcPozycjeZamowien
            // 
            this.gcPozycjeZamowien.DataSource = this.wynikWyliczaniaIlosciIWariantowBindingSource;
            this.gcPozycjeZamowien.Location = new System.Drawing.Point(12, 45);
            this.gcPozycjeZamowien.MainView = this.gvPozycjeZamowien;
            this.gcPozycjeZamowien.Name = "gcPozycjeZamowien";
            this.gcPozycjeZamowien.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBoxWarianty,
            this.repositoryItemLookUpEditWarianty});
            this.gcPozycjeZamowien.Size = new System.Drawing.Size(716, 311);
            this.gcPozycjeZamowien.TabIndex = 7;
            this.gcPozycjeZamowien.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvPozycjeZamowien});
            // 
            // wynikWyliczaniaIlosciIWariantowBindingSource
            // 
            this.wynikWyliczaniaIlosciIWariantowBindingSource.DataSource = typeof(Alrizo.Baza.Modele.Zamowienia.WynikWyliczaniaIlosciIWariantow);
            // 
            // gvPozycjeZamowien
            // 
            this.gvPozycjeZamowien.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPozycjaKod,
            this.colPozycjaNazwa,
            this.colIloscTowaruWPozycji,
            this.colWariantNazwa,
            this.colBledy,
            this.colGenerowacZlecenie});
            this.gvPozycjeZamowien.GridControl = this.gcPozycjeZamowien;
            this.gvPozycjeZamowien.Name = "gvPozycjeZamowien";
            this.gvPozycjeZamowien.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gvPozycjeZamowien_PopupMenuShowing);
            this.gvPozycjeZamowien.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gvPozycjeZamowien_CustomUnboundColumnData);
            this.gvPozycjeZamowien.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridViewPozycjeZamowien_ValidatingEditor);
            // 
            // colPozycjaKod
            // 
            this.colPozycjaKod.Caption = "Kod";
            this.colPozycjaKod.FieldName = "Pozycja.SymbolTowaru";
            this.colPozycjaKod.Name = "colPozycjaKod";
            this.colPozycjaKod.OptionsColumn.ReadOnly = true;
            this.colPozycjaKod.Visible = true;
            this.colPozycjaKod.VisibleIndex = 0;
            // 
            // colPozycjaNazwa
            // 
            this.colPozycjaNazwa.Caption = "Nazwa";
            this.colPozycjaNazwa.FieldName = "Pozycja.NazwaTowaru";
            this.colPozycjaNazwa.Name = "colPozycjaNazwa";
            this.colPozycjaNazwa.OptionsColumn.ReadOnly = true;
            this.colPozycjaNazwa.Visible = true;
            this.colPozycjaNazwa.VisibleIndex = 1;
            // 
            // colIloscTowaruWPozycji
            // 
            this.colIloscTowaruWPozycji.Caption = "Ilość";
            this.colIloscTowaruWPozycji.FieldName = "IloscTowaruWPozycji";
            this.colIloscTowaruWPozycji.Name = "colIloscTowaruWPozycji";
            this.colIloscTowaruWPozycji.Visible = true;
            this.colIloscTowaruWPozycji.VisibleIndex = 2;
            // 
            // colWariantNazwa
            // 
            this.colWariantNazwa.Caption = "Wariant";
            this.colWariantNazwa.FieldName = "Wariant.Nazwa";
            this.colWariantNazwa.Name = "colWariantNazwa";
            this.colWariantNazwa.Visible = true;
            this.colWariantNazwa.VisibleIndex = 3;
            // 
            // colBledy
            // 
            this.colBledy.Caption = "Błędy";
            this.colBledy.FieldName = "Bledy";
            this.colBledy.Name = "colBledy";
            this.colBledy.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colBledy.Visible = true;
            this.colBledy.VisibleIndex = 4;
            // 
            // colGenerowacZlecenie
            // 
            this.colGenerowacZlecenie.Caption = "Czy generować zlecenie";
            this.colGenerowacZlecenie.FieldName = "GenerowacZlecenie";
            this.colGenerowacZlecenie.Name = "colGenerowacZlecenie";
            this.colGenerowacZlecenie.Visible = true;
            this.colGenerowacZlecenie.VisibleIndex = 5;
            // 
            // repositoryItemComboBoxWarianty
            // 
            this.repositoryItemComboBoxWarianty.AutoHeight = false;
            this.repositoryItemComboBoxWarianty.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBoxWarianty.Name = "repositoryItemComboBoxWarianty";
            // 
            // repositoryItemLookUpEditWarianty
            // 
            this.repositoryItemLookUpEditWarianty.AutoHeight = false;
            this.repositoryItemLookUpEditWarianty.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEditWarianty.DataSource = this.xpoWariantyBindingSource;
            this.repositoryItemLookUpEditWarianty.Name = "repositoryItemLookUpEditWarianty";
            // 
            // xpoWariantyBindingSource
            // 
            this.xpoWariantyBindingSource.DataSource = typeof(Alrizo.Baza.Tabele.XpoWarianty);
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAnuluj.Location = new System.Drawing.Point(491, 360);
            this.buttonAnuluj.Name = "buttonAnuluj";
            this.buttonAnuluj.Size = new System.Drawing.Size(237, 22);
            this.buttonAnuluj.StyleController = this.layoutControl;
            this.buttonAnuluj.TabIndex = 6;
            this.buttonAnuluj.Text = "Anuluj";
            this.buttonAnuluj.Click += new System.EventHandler(this.buttonAnuluj_Click);
            // 
            // buttonGeneruj
            // 
            this.buttonGeneruj.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonGeneruj.Location = new System.Drawing.Point(12, 360);
            this.buttonGeneruj.Name = "buttonGeneruj";
            this.buttonGeneruj.Size = new System.Drawing.Size(215, 22);
            this.buttonGeneruj.StyleController = this.layoutControl;
            this.buttonGeneruj.TabIndex = 5;
            this.buttonGeneruj.Text = "Generuj";
            this.buttonGeneruj.Click += new System.EventHandler(this.buttonGeneruj_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.layoutControlItem5});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(740, 394);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.buttonGeneruj;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 348);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(219, 26);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.buttonAnuluj;
            this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem2.Location = new System.Drawing.Point(479, 348);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(241, 26);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.gcPozycjeZamowien;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 33);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(720, 315);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.btnWariant;
            this.layoutControlItem4.Location = new System.Drawing.Point(219, 348);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(229, 26);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(448, 348);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(31, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(568, 33);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // formLay
            // 
            this.formLay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.formLay.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.formLay.LayName = "edycjaPozycjiZamowienia";
            this.formLay.Layout1 = null;
            this.formLay.Location = new System.Drawing.Point(580, 12);
            this.formLay.Margin = new System.Windows.Forms.Padding(4);
            this.formLay.Name = "formLay";
            this.formLay.SaveDetailViews = true;
            this.formLay.Size = new System.Drawing.Size(148, 29);
            this.formLay.TabIndex = 21;
            this.formLay.Tree = null;
            this.formLay.View = this.gvPozycjeZamowien;
            this.formLay.wybranaKolumnaTree = null;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.formLay;
            this.layoutControlItem5.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem5.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem5.Location = new System.Drawing.Point(568, 0);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(152, 33);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(152, 33);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(152, 33);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // EdycjaPozycjiZamowienView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(740, 394);
            this.Controls.Add(this.layoutControl);
            this.IconOptions.ShowIcon = false;
            this.Name = "EdycjaPozycjiZamowienView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edycja pozycji zamówień";
            ((System.ComponentModel.ISupportInitialize)(this.datasetMagazyn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcPozycjeZamowien)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wynikWyliczaniaIlosciIWariantowBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPozycjeZamowien)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxWarianty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditWarianty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpoWariantyBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            this.ResumeLayout(false);
        }
        private Alrizo.Baza.Controls.FormLay formLay;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private SimpleButton buttonAnuluj;
		private SimpleButton buttonGeneruj;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DatasetMagazyn datasetMagazyn;
		private DevExpress.XtraGrid.GridControl gcPozycjeZamowien;
		private System.Windows.Forms.BindingSource wynikWyliczaniaIlosciIWariantowBindingSource;
		private DevExpress.XtraGrid.Views.Grid.GridView gvPozycjeZamowien;
		private DevExpress.XtraGrid.Columns.GridColumn colPozycjaKod;
		private DevExpress.XtraGrid.Columns.GridColumn colPozycjaNazwa;
		private DevExpress.XtraGrid.Columns.GridColumn colWariantNazwa;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxWarianty;
		private DevExpress.XtraGrid.Columns.GridColumn colIloscTowaruWPozycji;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEditWarianty;
		private System.Windows.Forms.BindingSource xpoWariantyBindingSource;
		private DevExpress.XtraEditors.SimpleButton btnWariant;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        /// <summary>
        /// Unbound string column whose text is supplied by
        /// gvPozycjeZamowien_CustomUnboundColumnData.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colBledy;
        private DevExpress.XtraGrid.Columns.GridColumn colGenerowacZlecenie;
        #endregion
    }
}
