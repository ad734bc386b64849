/*
 * A DevExpress form that lists machine records in a read-only grid and lets the user add, edit and
 * delete them, or pick one. The grid is bound to an XPO collection that loads through the session
 * passed to the constructor, and the delete checks query that same session. Adding and editing go
 * through an EditMaszyny dialog, and the object is saved only when that dialog returns OK. In
 * selection mode the chosen row is stored in Maszyna and the form closes; otherwise the select
 * button is hidden.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AppTools;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Xpo;
using Alrizo.Baza;
using Alrizo.Baza.Tabele;

namespace Alrizo
{
	public class SlowMaszyny : XtraForm
	{
		private Session _sesja;

		private SimpleButton cmdAdd;

		private SimpleButton cmdDel;

		private SimpleButton cmdEdit;

		private SimpleButton cmdExit;

		private SimpleButton cmdWyb;

		private GridColumn colNazwa;

		private GridColumn colOpis;

		private GridColumn colSymbol;

		private IContainer components;

		private GridControl gridControl;

		private GridView gridView;

		private XpoMaszyny maszyna;

		private Panel panel1;

		private bool wyb;

		private XPCollection xpCollMaszyny;

		/// <summary>
		/// Only cmdWyb_Click assigns this inside the form, so it keeps its earlier value when the
		/// form is closed through the exit button.
		/// </summary>
		public XpoMaszyny Maszyna
		{
			get
			{
				return maszyna;
			}
			set
			{
				maszyna = value;
			}
		}

		public SlowMaszyny(Form argParent, bool argWyb, Session sesja)
		{
			_sesja = sesja;
			if (argParent != null)
			{
				base.MdiParent = argParent;
			}
			wyb = argWyb;
			// Paired with the parameterless Wait() call in SlowMeble_Load, so the message spans
			// component setup.
			MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
			InitializeComponent();
			base.AutoScaleMode = AutoScaleMode.Dpi;
			// Clearing AcceptButton stops Enter from triggering the hidden select button.
			if (!wyb)
			{
				base.AcceptButton = null;
				cmdWyb.Visible = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void AddRecord(object sender, EventArgs e)
		{
			gridView.AddNewRow();
			// AutoFocusNewRow is enabled, so the focused row is the row AddNewRow just created.
			XpoMaszyny xpoMaszyny = (XpoMaszyny)gridView.GetRow(gridView.FocusedRowHandle);
			xpoMaszyny.Symbol = "";
			xpoMaszyny.Nazwa = "";
			xpoMaszyny.Opis = "";
			EditMaszyny editMaszyny = new EditMaszyny(xpoMaszyny);
			if (editMaszyny.ShowDialog(this) == DialogResult.OK)
			{
				gridView.BeginUpdate();
				xpoMaszyny.Save();
				gridView.EndUpdate();
			}
			else
			{
				// A cancelled dialog removes the unsaved new object so no blank row stays in the
				// grid.
				xpoMaszyny.Delete();
			}
			gridView.UpdateCurrentRow();
		}

		private void cmdExit_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void cmdWyb_Click(object sender, EventArgs e)
		{
			Maszyna = (XpoMaszyny)gridView.GetRow(gridView.FocusedRowHandle);
			base.Close();
		}

		private void DelRecord(object sender, EventArgs e)
		{
			XpoMaszyny xpoMaszyny = (XpoMaszyny)gridView.GetRow(gridView.FocusedRowHandle);
			if (xpoMaszyny == null)
			{
				return;
			}
			// Product links are checked before order links, and the related record is reloaded so
			// the message shows its current code or number.
			XpoTowarMaszyny towarMaszyny = _sesja.FindObject<XpoTowarMaszyny>(new BinaryOperator("Maszyna", xpoMaszyny));
			if (towarMaszyny != null)
			{
				towarMaszyny.Towar.Reload();
				MyMsgBox.Mess("Nie można usunąć tej maszyny.\nJest przypisana do produktu " + towarMaszyny.Towar.Kod);
				return;
			}
			XpoZleceniaMaszyny zlecenieMaszyny = _sesja.FindObject<XpoZleceniaMaszyny>(new BinaryOperator("Maszyna", xpoMaszyny));
			if (zlecenieMaszyny != null)
			{
				zlecenieMaszyny.Zlecenie.Reload();
				MyMsgBox.Mess("Nie można usunąć tej maszyny.\nJest przypisana do zlecenia " + zlecenieMaszyny.Zlecenie.PelnyNumer);
			}
			else if (MyMsgBox.NieTak("Czy na pewno chcesz usunąć tę maszynę ?"))
			{
				// Delete marks the object, and Save writes the deletion through the session.
				xpoMaszyny.Delete();
				xpoMaszyny.Save();
				xpoMaszyny.Reload();
			}
		}

		private void EditRecord(object sender, EventArgs e)
		{
			XpoMaszyny xpoMaszyny = (XpoMaszyny)gridView.GetRow(gridView.FocusedRowHandle);
			if (xpoMaszyny == null)
			{
				return;
			}
			EditMaszyny editMaszyny = new EditMaszyny(xpoMaszyny);
			if (editMaszyny.ShowDialog(this) == DialogResult.OK)
			{
				gridView.BeginUpdate();
				xpoMaszyny.Save();
				gridView.EndUpdate();
			}
		}

		private void Form_Activated(object sender, EventArgs e)
		{
			App.CurrentForm = this;
		}

		/// <summary>
		/// Makes the grid's collection load through the caller's session, the same one the delete
		/// checks query.
		/// </summary>
		private void ResolveSession(object sender, ResolveSessionEventArgs e)
		{
			e.Session = _sesja;
		}

		private void SlowMeble_Load(object sender, EventArgs e)
		{
			MyMsgBox.Wait();
			base.ControlBox = false;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.gridControl = new DevExpress.XtraGrid.GridControl();
			this.xpCollMaszyny = new DevExpress.Xpo.XPCollection(this.components);
			this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colSymbol = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colNazwa = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colOpis = new DevExpress.XtraGrid.Columns.GridColumn();
			this.cmdAdd = new DevExpress.XtraEditors.SimpleButton();
			this.cmdEdit = new DevExpress.XtraEditors.SimpleButton();
			this.cmdDel = new DevExpress.XtraEditors.SimpleButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cmdExit = new DevExpress.XtraEditors.SimpleButton();
			this.cmdWyb = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xpCollMaszyny)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
			base.SuspendLayout();
			this.gridControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gridControl.DataSource = this.xpCollMaszyny;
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
			this.gridControl.Size = new System.Drawing.Size(584, 344);
			this.gridControl.TabIndex = 0;
			this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[1] { this.gridView });
			this.xpCollMaszyny.ObjectType = typeof(Alrizo.Baza.Tabele.XpoMaszyny);
			this.xpCollMaszyny.ResolveSession += new DevExpress.Xpo.ResolveSessionEventHandler(ResolveSession);
			this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[3] { this.colSymbol, this.colNazwa, this.colOpis });
			this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.gridView.GridControl = this.gridControl;
			this.gridView.GroupPanelText = "Lista mebli";
			this.gridView.Name = "gridView";
			this.gridView.OptionsBehavior.AllowIncrementalSearch = true;
			this.gridView.OptionsBehavior.AutoSelectAllInEditor = false;
			this.gridView.OptionsBehavior.Editable = false;
			this.gridView.OptionsDetail.EnableMasterViewMode = false;
			this.gridView.OptionsFilter.UseNewCustomFilterDialog = true;
			this.gridView.OptionsNavigation.AutoFocusNewRow = true;
			this.gridView.OptionsView.ShowAutoFilterRow = true;
			this.gridView.OptionsView.ShowGroupPanel = false;
			this.gridView.OptionsView.ShowIndicator = false;
			this.gridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			this.gridView.VertScrollTipFieldName = "Numer";
			this.gridView.ViewCaption = "Lista mebli";
			this.colSymbol.Caption = "Symbol";
			this.colSymbol.FieldName = "Symbol";
			this.colSymbol.Name = "colSymbol";
			this.colSymbol.OptionsColumn.AllowEdit = false;
			this.colSymbol.OptionsColumn.ReadOnly = true;
			this.colSymbol.Visible = true;
			this.colSymbol.VisibleIndex = 0;
			this.colSymbol.Width = 72;
			this.colNazwa.Caption = "Nazwa";
			this.colNazwa.FieldName = "Nazwa";
			this.colNazwa.Name = "colNazwa";
			this.colNazwa.OptionsColumn.AllowEdit = false;
			this.colNazwa.OptionsColumn.ReadOnly = true;
			this.colNazwa.Visible = true;
			this.colNazwa.VisibleIndex = 1;
			this.colNazwa.Width = 173;
			this.colOpis.Caption = "Opis";
			this.colOpis.FieldName = "Opis";
			this.colOpis.Name = "colOpis";
			this.colOpis.OptionsColumn.AllowEdit = false;
			this.colOpis.OptionsColumn.ReadOnly = true;
			this.colOpis.Visible = true;
			this.colOpis.VisibleIndex = 2;
			this.colOpis.Width = 335;
			this.cmdAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.cmdAdd.Location = new System.Drawing.Point(8, 368);
			this.cmdAdd.Name = "cmdAdd";
			this.cmdAdd.Size = new System.Drawing.Size(75, 23);
			this.cmdAdd.TabIndex = 4;
			this.cmdAdd.Text = "&Dodaj";
			this.cmdAdd.Click += new System.EventHandler(AddRecord);
			this.cmdEdit.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.cmdEdit.Location = new System.Drawing.Point(96, 368);
			this.cmdEdit.Name = "cmdEdit";
			this.cmdEdit.Size = new System.Drawing.Size(75, 23);
			this.cmdEdit.TabIndex = 5;
			this.cmdEdit.Text = "&Popraw";
			this.cmdEdit.Click += new System.EventHandler(EditRecord);
			this.cmdDel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.cmdDel.Location = new System.Drawing.Point(184, 368);
			this.cmdDel.Name = "cmdDel";
			this.cmdDel.Size = new System.Drawing.Size(75, 23);
			this.cmdDel.TabIndex = 6;
			this.cmdDel.Text = "&Usuń";
			this.cmdDel.Click += new System.EventHandler(DelRecord);
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(600, 360);
			this.panel1.TabIndex = 7;
			this.cmdExit.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cmdExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdExit.Location = new System.Drawing.Point(512, 368);
			this.cmdExit.Name = "cmdExit";
			this.cmdExit.Size = new System.Drawing.Size(75, 23);
			this.cmdExit.TabIndex = 8;
			this.cmdExit.Text = "&Wyjdź";
			this.cmdExit.Click += new System.EventHandler(cmdExit_Click);
			this.cmdWyb.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cmdWyb.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdWyb.Location = new System.Drawing.Point(431, 368);
			this.cmdWyb.Name = "cmdWyb";
			this.cmdWyb.Size = new System.Drawing.Size(75, 23);
			this.cmdWyb.TabIndex = 9;
			this.cmdWyb.Text = "&Wybierz";
			this.cmdWyb.Click += new System.EventHandler(cmdWyb_Click);
			base.AcceptButton = this.cmdWyb;
			base.CancelButton = this.cmdExit;
			base.ClientSize = new System.Drawing.Size(600, 397);
			base.Controls.Add(this.cmdWyb);
			base.Controls.Add(this.cmdExit);
			base.Controls.Add(this.cmdDel);
			base.Controls.Add(this.cmdEdit);
			base.Controls.Add(this.cmdAdd);
			base.Controls.Add(this.gridControl);
			base.Controls.Add(this.panel1);
			base.ControlBox = false;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.MinimumSize = new System.Drawing.Size(300, 300);
			base.Name = "SlowMaszyny";
			base.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Słownik maszyn";
			base.Activated += new System.EventHandler(Form_Activated);
			base.Load += new System.EventHandler(SlowMeble_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xpCollMaszyny)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
			base.ResumeLayout(false);
		}
	}
}
