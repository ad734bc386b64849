/*
 * Shows the operation dictionary (XpoOperacje) in a grid bound to an XPCollection, which loads
 * through the session given to the form. With argWyb false the form is a browser: the choose
 * button and checkbox are hidden. With argWyb true it is a picker: inactive rows are filtered out,
 * and Wybierz stores the focused row in Operacja and closes the form. Add, edit and delete go
 * through the EditOperacje dialog and the same session. Delete is refused while any product norm,
 * order or variant operation still references the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Xpo;
using Alrizo.Baza;
using Alrizo.Baza.Controls;
using static Alrizo.Baza.Db;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using Alrizo.Baza.Helpers;
using Alrizo.UI.Reports;
namespace Alrizo
{
  public class SlowOperacje : DevExpress.XtraEditors.XtraForm
  {
    /// <summary>
    /// Set only by cmdWyb_Click to the focused row; stays null when the form is closed with Wyjdź.
    /// </summary>
    public XpoOperacje Operacja;

    // prywatne pola
    private bool wyb;
    /// <summary>
    /// Replaced by both constructors before InitializeComponent, so the collection's ResolveSession
    /// handler sees the chosen session.
    /// </summary>
    private Session _sesja = Session.DefaultSession;
    private DevExpress.XtraGrid.GridControl gridControl;
    private DevExpress.XtraGrid.Views.Grid.GridView gridView;
    private DevExpress.XtraEditors.SimpleButton cmdAdd;
    private DevExpress.XtraEditors.SimpleButton cmdEdit;
    private DevExpress.XtraEditors.SimpleButton cmdDel;
    private DevExpress.Xpo.XPCollection xpCollOperacje;
    private System.Windows.Forms.Panel panel1;
    private DevExpress.XtraEditors.SimpleButton cmdExit;
    private DevExpress.XtraGrid.Columns.GridColumn colSymbol;
    private DevExpress.XtraGrid.Columns.GridColumn colNazwa;
    private DevExpress.XtraGrid.Columns.GridColumn colOpis;
    private DevExpress.XtraEditors.SimpleButton cmdWyb;
    private Alrizo.Baza.Controls.CtFind ctFind;
    private DevExpress.XtraEditors.CheckEdit checkKopNazwaOpis;
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraGrid.Columns.GridColumn colNieaktywna;
    private DevExpress.XtraEditors.SimpleButton buttonDrukuj;
    private DevExpress.XtraEditors.SimpleButton simpleButtonJestSkladowa;
    private DevExpress.XtraGrid.Columns.GridColumn colTpz;
    private DevExpress.XtraGrid.Columns.GridColumn colTj;
    private DevExpress.XtraGrid.Columns.GridColumn colStawkaAkord;
    private DevExpress.XtraGrid.Columns.GridColumn colStawkaGodz;
    private DevExpress.XtraGrid.Columns.GridColumn colTypOperacjiNazwa;
    private DevExpress.XtraGrid.Columns.GridColumn colMPK;
    private Alrizo.Baza.Controls.FormLay formLay1;

    public SlowOperacje(Form argParent, bool argWyb)
    {
      this._sesja = Session.DefaultSession;
      this.InitializeComponent();
      base.AutoScaleMode = AutoScaleMode.Dpi;
      this.Inicjalizuj(argParent, argWyb);

    }
    /// <summary>
    /// Every query, new object and save in this form goes through the given session.
    /// </summary>
    public SlowOperacje(Form argParent, bool argWyb, Session sesja)
    {
      this._sesja = sesja;
      this.InitializeComponent();
      base.AutoScaleMode = AutoScaleMode.Dpi;
      this.Inicjalizuj(argParent, argWyb);
    }


    /// <summary>
    /// The filter is applied only in pick mode, so browse mode also lists inactive operations.
    /// </summary>
    private void Inicjalizuj(Form argParent, bool argWyb)
    {
      if (argParent != null) base.MdiParent = argParent;
      this.wyb = argWyb;

      MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
      DodatkowePolaHelper.DodajPolaStandardoweDoGrida(typeof(XpoOperacje), gridView, null, _sesja);
      if (!wyb)
      {
        // Clearing AcceptButton stops Enter from triggering the hidden cmdWyb, which the designer
        // set as AcceptButton.
        base.AcceptButton = null;
        cmdWyb.Visible = false;
        checkKopNazwaOpis.Visible = false;
      }
      else
        {
      // The checkbox starts from the global setting, and cmdWyb_Click writes it back.
      checkKopNazwaOpis.Checked = KonfigAplikacjiGlobalny.PobierzKonfig().CzyKopiowacNazweOperacjiDoOpisu;
          xpCollOperacje.Filter = CriteriaOperator.Parse("[Nieaktywna] <> True");
      }
    }


    // dispose
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.components != null) this.components.Dispose();
      }
      base.Dispose(disposing);
    }


    #region InitializeComponent
    /// <summary>
    /// Of the ten columns, only Symbol, Nazwa, Opis and Nieaktywna are set visible; the rest start
    /// hidden. formLay1 works on gridView under the layout name laySlowOperacje. cmdWyb returns
    /// DialogResult.OK and cmdExit returns Cancel.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.gridControl = new DevExpress.XtraGrid.GridControl();
      this.xpCollOperacje = new DevExpress.Xpo.XPCollection(this.components);
      this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colSymbol = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colNazwa = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colOpis = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colNieaktywna = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colTpz = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colTj = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colStawkaAkord = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colStawkaGodz = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colTypOperacjiNazwa = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colMPK = new DevExpress.XtraGrid.Columns.GridColumn();
      this.cmdAdd = new DevExpress.XtraEditors.SimpleButton();
      this.cmdEdit = new DevExpress.XtraEditors.SimpleButton();
      this.cmdDel = new DevExpress.XtraEditors.SimpleButton();
      this.panel1 = new System.Windows.Forms.Panel();
      this.cmdExit = new DevExpress.XtraEditors.SimpleButton();
      this.cmdWyb = new DevExpress.XtraEditors.SimpleButton();
      this.ctFind = new Alrizo.Baza.Controls.CtFind();
      this.checkKopNazwaOpis = new DevExpress.XtraEditors.CheckEdit();
      this.buttonDrukuj = new DevExpress.XtraEditors.SimpleButton();
      this.simpleButtonJestSkladowa = new DevExpress.XtraEditors.SimpleButton();
      this.formLay1 = new Alrizo.Baza.Controls.FormLay();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.xpCollOperacje)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkKopNazwaOpis.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // gridControl
      // 
      this.gridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.gridControl.DataSource = this.xpCollOperacje;
      // 
      // gridControl.EmbeddedNavigator
      // 
      this.gridControl.EmbeddedNavigator.Buttons.Append.Hint = "Dodaj";
      this.gridControl.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
      this.gridControl.EmbeddedNavigator.Buttons.Edit.Hint = "Popraw";
      this.gridControl.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
      this.gridControl.EmbeddedNavigator.Buttons.First.Hint = "Pierwszy";
      this.gridControl.EmbeddedNavigator.Buttons.Last.Hint = "Ostatni";
      this.gridControl.EmbeddedNavigator.Buttons.Next.Hint = "Następny";
      this.gridControl.EmbeddedNavigator.Buttons.NextPage.Hint = "Następna strona";
      this.gridControl.EmbeddedNavigator.Buttons.Prev.Hint = "Poprzedni";
      this.gridControl.EmbeddedNavigator.Buttons.PrevPage.Hint = "Poprzednia strona";
      this.gridControl.EmbeddedNavigator.Buttons.Remove.Hint = "Usuń";
      this.gridControl.EmbeddedNavigator.Enabled = false;
      this.gridControl.Location = new System.Drawing.Point(8, 8);
      this.gridControl.MainView = this.gridView;
      this.gridControl.Name = "gridControl";
      this.gridControl.Size = new System.Drawing.Size(766, 322);
      this.gridControl.TabIndex = 0;
      this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
      // 
      // xpCollOperacje
      // 
      this.xpCollOperacje.ObjectType = typeof(Alrizo.Baza.Tabele.XpoOperacje);
      this.xpCollOperacje.ResolveSession += new ResolveSessionEventHandler(this.xpCollOperacje_ResolveSession);
      // 
      // gridView
      // 
      this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSymbol,
            this.colNazwa,
            this.colOpis,
            this.colNieaktywna,
            this.colTpz,
            this.colTj,
            this.colStawkaAkord,
            this.colStawkaGodz,
            this.colTypOperacjiNazwa,
            this.colMPK});
      this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
      this.gridView.GridControl = this.gridControl;
      this.gridView.Name = "gridView";
      this.gridView.OptionsBehavior.AllowIncrementalSearch = true;
      this.gridView.OptionsBehavior.AutoSelectAllInEditor = false;
      this.gridView.OptionsBehavior.Editable = false;
      this.gridView.OptionsDetail.EnableMasterViewMode = false;
      this.gridView.OptionsFilter.UseNewCustomFilterDialog = true;
      this.gridView.OptionsNavigation.AutoFocusNewRow = true;
      this.gridView.OptionsSelection.MultiSelect = true;
      this.gridView.OptionsView.ShowAutoFilterRow = true;
      this.gridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
      this.gridView.OptionsView.ShowGroupPanel = false;
      this.gridView.OptionsView.ShowIndicator = false;
      this.gridView.VertScrollTipFieldName = "Numer";
      this.gridView.ViewCaption = "Lista mebli";
      // 
      // colSymbol
      // 
      this.colSymbol.Caption = "Symbol";
      this.colSymbol.FieldName = "Symbol";
      this.colSymbol.Name = "colSymbol";
      this.colSymbol.OptionsColumn.AllowEdit = false;
      this.colSymbol.OptionsColumn.ReadOnly = true;
      this.colSymbol.Visible = true;
      this.colSymbol.VisibleIndex = 0;
      this.colSymbol.Width = 72;
      // 
      // colNazwa
      // 
      this.colNazwa.Caption = "Nazwa";
      this.colNazwa.FieldName = "Nazwa";
      this.colNazwa.Name = "colNazwa";
      this.colNazwa.OptionsColumn.AllowEdit = false;
      this.colNazwa.OptionsColumn.ReadOnly = true;
      this.colNazwa.Visible = true;
      this.colNazwa.VisibleIndex = 1;
      this.colNazwa.Width = 173;
      // 
      // colOpis
      // 
      this.colOpis.Caption = "Opis";
      this.colOpis.FieldName = "Opis";
      this.colOpis.Name = "colOpis";
      this.colOpis.OptionsColumn.AllowEdit = false;
      this.colOpis.OptionsColumn.ReadOnly = true;
      this.colOpis.Visible = true;
      this.colOpis.VisibleIndex = 2;
      this.colOpis.Width = 335;
      // 
      // colNieaktywna
      // 
      this.colNieaktywna.FieldName = "Nieaktywna";
      this.colNieaktywna.Name = "colNieaktywna";
      this.colNieaktywna.OptionsColumn.AllowEdit = false;
      this.colNieaktywna.OptionsColumn.ReadOnly = true;
      this.colNieaktywna.Visible = true;
      this.colNieaktywna.VisibleIndex = 3;
      // 
      // colTpz
      // 
      this.colTpz.Caption = "Tpz";
      this.colTpz.FieldName = "Tpz";
      this.colTpz.Name = "colTpz";
      // 
      // colTj
      // 
      this.colTj.Caption = "Tj";
      this.colTj.FieldName = "Tj";
      this.colTj.Name = "colTj";
      // 
      // colStawkaAkord
      // 
      this.colStawkaAkord.Caption = "Stawka akordowa";
      this.colStawkaAkord.FieldName = "StawkaAkord";
      this.colStawkaAkord.Name = "colStawkaAkord";
      // 
      // colStawkaGodz
      // 
      this.colStawkaGodz.Caption = "Stawka godzinowa";
      this.colStawkaGodz.FieldName = "StawkaGodz";
      this.colStawkaGodz.Name = "colStawkaGodz";
      // 
      // colTypOperacjiNazwa
      // 
      this.colTypOperacjiNazwa.Caption = "Typ operacji";
      this.colTypOperacjiNazwa.FieldName = "TypOperacji.Nazwa";
      this.colTypOperacjiNazwa.Name = "colTypOperacjiNazwa";
      // 
      // colMPK
      // 
      this.colMPK.Caption = "MPK";
      this.colMPK.FieldName = "MiejscePowstawaniaKosztow";
      this.colMPK.Name = "colMPK";
      // 
      // cmdAdd
      // 
      this.cmdAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.cmdAdd.Location = new System.Drawing.Point(8, 370);
      this.cmdAdd.Name = "cmdAdd";
      this.cmdAdd.Size = new System.Drawing.Size(75, 23);
      this.cmdAdd.TabIndex = 4;
      this.cmdAdd.Text = "&Dodaj";
      this.cmdAdd.Click += new System.EventHandler(this.AddRecord);
      // 
      // cmdEdit
      // 
      this.cmdEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.cmdEdit.Location = new System.Drawing.Point(89, 370);
      this.cmdEdit.Name = "cmdEdit";
      this.cmdEdit.Size = new System.Drawing.Size(75, 23);
      this.cmdEdit.TabIndex = 5;
      this.cmdEdit.Text = "&Popraw";
      this.cmdEdit.Click += new System.EventHandler(this.EditRecord);
      // 
      // cmdDel
      // 
      this.cmdDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.cmdDel.Location = new System.Drawing.Point(170, 370);
      this.cmdDel.Name = "cmdDel";
      this.cmdDel.Size = new System.Drawing.Size(75, 23);
      this.cmdDel.TabIndex = 6;
      this.cmdDel.Text = "&Usuń";
      this.cmdDel.Click += new System.EventHandler(this.DelRecord);
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(782, 335);
      this.panel1.TabIndex = 7;
      // 
      // cmdExit
      // 
      this.cmdExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cmdExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cmdExit.Location = new System.Drawing.Point(694, 370);
      this.cmdExit.Name = "cmdExit";
      this.cmdExit.Size = new System.Drawing.Size(75, 23);
      this.cmdExit.TabIndex = 8;
      this.cmdExit.Text = "&Wyjdź";
      this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
      // 
      // cmdWyb
      // 
      this.cmdWyb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cmdWyb.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.cmdWyb.Location = new System.Drawing.Point(613, 370);
      this.cmdWyb.Name = "cmdWyb";
      this.cmdWyb.Size = new System.Drawing.Size(75, 23);
      this.cmdWyb.TabIndex = 9;
      this.cmdWyb.Text = "&Wybierz";
      this.cmdWyb.Click += new System.EventHandler(this.cmdWyb_Click);
      // 
      // ctFind
      // 
      this.ctFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.ctFind.Location = new System.Drawing.Point(462, 341);
      this.ctFind.Name = "ctFind";
      this.ctFind.Size = new System.Drawing.Size(26, 23);
      this.ctFind.TabIndex = 10;
      this.ctFind.View = this.gridView;
      // 
      // checkKopNazwaOpis
      // 
      this.checkKopNazwaOpis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.checkKopNazwaOpis.Location = new System.Drawing.Point(424, 372);
      this.checkKopNazwaOpis.Name = "checkKopNazwaOpis";
      this.checkKopNazwaOpis.Properties.Caption = "Kopiować nazwę do opisu";
      this.checkKopNazwaOpis.Size = new System.Drawing.Size(149, 23);
      this.checkKopNazwaOpis.TabIndex = 12;
      // 
      // buttonDrukuj
      // 
      this.buttonDrukuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buttonDrukuj.Location = new System.Drawing.Point(251, 370);
      this.buttonDrukuj.Name = "buttonDrukuj";
      this.buttonDrukuj.Size = new System.Drawing.Size(75, 23);
      this.buttonDrukuj.TabIndex = 13;
      this.buttonDrukuj.Text = "Drukuj";
      this.buttonDrukuj.Click += new System.EventHandler(this.buttonDrukuj_Click);
      // 
      // simpleButtonJestSkladowa
      // 
      this.simpleButtonJestSkladowa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.simpleButtonJestSkladowa.Location = new System.Drawing.Point(332, 370);
      this.simpleButtonJestSkladowa.Name = "simpleButtonJestSkladowa";
      this.simpleButtonJestSkladowa.Size = new System.Drawing.Size(75, 23);
      this.simpleButtonJestSkladowa.TabIndex = 14;
      this.simpleButtonJestSkladowa.Text = "Jest składową";
      this.simpleButtonJestSkladowa.Click += new System.EventHandler(this.simpleButtonJestSkladowa_Click);
      // 
      // formLay1
      // 
      this.formLay1.Anchor =
          ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
      this.formLay1.AutoSize = true;
      this.formLay1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.formLay1.LayName = "laySlowOperacje";
      this.formLay1.Layout1 = null;
      this.formLay1.Location = new System.Drawing.Point(626, 343);
      this.formLay1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.formLay1.MinimumSize = new System.Drawing.Size(156, 26);
      this.formLay1.Name = "formLay1";
      this.formLay1.SaveDetailViews = true;
      this.formLay1.Size = new System.Drawing.Size(156, 26);
      this.formLay1.TabIndex = 15;
      this.formLay1.Tree = null;
      this.formLay1.View = this.gridView;
      this.formLay1.wybranaKolumnaTree = null;
      // 
      // SlowOperacje
      // 
      this.AcceptButton = this.cmdWyb;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.CancelButton = this.cmdExit;
      this.ClientSize = new System.Drawing.Size(824, 441);
      this.ControlBox = false;
      this.Controls.Add(this.formLay1);
      this.Controls.Add(this.simpleButtonJestSkladowa);
      this.Controls.Add(this.buttonDrukuj);
      this.Controls.Add(this.checkKopNazwaOpis);
      this.Controls.Add(this.ctFind);
      this.Controls.Add(this.cmdWyb);
      this.Controls.Add(this.cmdExit);
      this.Controls.Add(this.cmdDel);
      this.Controls.Add(this.cmdEdit);
      this.Controls.Add(this.cmdAdd);
      this.Controls.Add(this.gridControl);
      this.Controls.Add(this.panel1);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(300, 300);
      this.Name = "SlowOperacje";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Text = "Słownik operacji";
      this.Activated += new System.EventHandler(this.Form_Activated);
      this.Load += new System.EventHandler(this.SlowMeble_Load);
      ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.xpCollOperacje)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkKopNazwaOpis.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    private void XpDokum_ListChanged(object sender, ListChangedEventArgs e)
    {
    }

    #region METODY
    /// <summary>
    /// The new operation starts with empty Symbol, Nazwa and Opis. If the dialog is cancelled, the
    /// row is deleted. Save runs on both paths, then the collection is reloaded so the grid
    /// reflects the change.
    /// </summary>
    private void AddRecord(object sender, EventArgs e)
    {
      XpoOperacje row = OperacjeSerwis.UtworzNowaOperacje(_sesja);
      row.Symbol = "";
      row.Nazwa = "";
      row.Opis = "";
      // persystesja danych
      EditOperacje dlg = new EditOperacje(row);
      if (dlg.ShowDialog(this) != DialogResult.OK) row.Delete();
      // odświeżanie
      row.Save();  // niezbędne dla potrzeb xpCollection
      xpCollOperacje.Reload();
      gridView.RefreshData();
    }

    private void EditRecord(object sender, EventArgs e)
    {
      // GetRow gives null when no data row is focused, and the method then does nothing.
      XpoOperacje row = (XpoOperacje) gridView.GetRow(gridView.FocusedRowHandle);
    if (row == null) return;
      // persystesja danych
    EditOperacje dlg = new EditOperacje(row);
    if (dlg.ShowDialog(this) != DialogResult.OK) return;
    // odświeżanie
    gridView.BeginUpdate();
    row.Save();
    gridView.EndUpdate();
    }

    /// <summary>
    /// The three reference checks run in order: product norms, orders, variant operations. The
    /// first match shows where the operation is used and stops, before any confirmation is asked.
    /// </summary>
    private void DelRecord(object sender, EventArgs e)
    {
      XpoOperacje row = (XpoOperacje) gridView.GetRow(gridView.FocusedRowHandle);
      if (row == null) return;
      XpoTowarOperacje xpNorm = _sesja.FindObject<XpoTowarOperacje>(new BinaryOperator("Operacja", row));
      if (xpNorm != null)
      {
        // Reloading the product reads its current Kod from the database before showing it.
        xpNorm.Towar.Reload();
        MyMsgBox.Mess( "Nie można usunąć tej operacji.\nJest przypisana do produktu " + xpNorm.Towar.Kod);
        return;
      }
      XpoZleceniaOperacje xpZlec = _sesja.FindObject<XpoZleceniaOperacje>(new BinaryOperator("Operacja", row));
      if (xpZlec != null)
      {
        xpZlec.Zlecenie.Reload();
        MyMsgBox.Mess("Nie można usunąć tej operacji.\nJest przypisana do zlecenia " + xpZlec.Zlecenie.PelnyNumer);
        return;
      }

      var xpOperProd = _sesja.FindObject<OperacjaWariantu>(new BinaryOperator("Operacja", row));
      if (xpOperProd != null)
      {
        MyMsgBox.Mess("Nie można usunąć tej operacji.\nJest przypisana do produktu " + xpOperProd.Wariant.Produkt.Kod);
        return;
      }

      // The row is deleted only when NieTak returns true.
      if (MyMsgBox.NieTak("Czy na pewno chcesz tę operacje ?"))
      {
        // Delete marks the object, Save commits it, and Reload refreshes its state from the
        // session.
        row.Delete();
        row.Save();
        row.Reload();
      }
    }

    private void SlowMeble_Load(object sender, EventArgs e)
    {
      MyMsgBox.Wait();
      base.ControlBox = false;
    }

    private void cmdExit_Click(object sender, EventArgs e)
    {
      base.Close();
    }

    private void Form_Activated(object sender, EventArgs e)
    {
      // Records this form as App.CurrentForm each time it gains focus.
      App.CurrentForm = this;
    }

    private void cmdWyb_Click(object sender, EventArgs e)
    {
      // The checkbox state is stored globally even when no row is focused; Operacja then becomes
      // null.
      KonfigAplikacjiGlobalny.PobierzKonfig().CzyKopiowacNazweOperacjiDoOpisu = checkKopNazwaOpis.Checked;
      Operacja = (XpoOperacje)gridView.GetRow(gridView.FocusedRowHandle);
      base.Close();
    }


    /// <summary>
    /// Collects the multi-selected data rows; the result is empty when nothing is selected.
    /// </summary>
    public List<XpoOperacje> PobierzWybraneOperacje()
    {
      var wynik = new List<XpoOperacje>();
      int[] selectedRows = WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(gridView);
      foreach (int i in selectedRows)
        wynik.Add(gridView.GetRow(i) as XpoOperacje);
      return wynik;
    }

    private void xpCollOperacje_ResolveSession(object sender, ResolveSessionEventArgs e)
    {
      // Uses the default session when _sesja is null.
      if (_sesja != null)
        e.Session = _sesja;
      else
        e.Session = Session.DefaultSession;
    }

    private void buttonDrukuj_Click(object sender, EventArgs e)
    {
      XpoOperacje row = (XpoOperacje)gridView.GetRow(gridView.FocusedRowHandle);
    if (row == null)
      return;
    RaportKartaOperacji raport = new RaportKartaOperacji();
    // The report receives a one-element list, so only the focused operation is printed.
    raport.DataSource = new List<XpoOperacje>() { row };
    DevExpress.XtraReports.UI.XtraReportPreviewExtensions.ShowPreviewDialog(raport);
    }

    private void simpleButtonJestSkladowa_Click(object sender, EventArgs e)
    {
      // Requires the skladsklad permission; otherwise the click is ignored.
      if (!Upraw.GetAuth("skladsklad")) return; //tylko dla uprawnionych

      MyMsgBox.Wait("Proszę czekać... Wczytuję listę produktów");
      XpoOperacje xpoOper =
          (XpoOperacje) gridView.GetRow(gridView.FocusedRowHandle);
      if (xpoOper == null)
      {
        MyMsgBox.Wait();
        return;
      }
      var xpoTow = xpoOper;
      // Counts variant operations whose operation has the same Oid. Zero means no product uses it,
      // and only a non-zero count opens ProdOper.
      var ileProduktow = _sesja.Query<OperacjaWariantu>().Count(x => x.Operacja.Oid == xpoTow.Oid);
      if (ileProduktow == 0)
      {
        MyMsgBox.Wait();
        MyMsgBox.Mess("To nie jest składnik żadnego produktu");
        return;
      }
      var prodOper = new Alrizo.GUI.Forms.ProdOper(xpoTow);
      prodOper.ShowDialog(this);
    }
  }
  #endregion
}
