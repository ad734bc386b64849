/*
 * Shows a list of production-order components in a read-only grid and lets the user add,
 * requantify, remove or clear entries. All edits change the caller's list in place. Adding picks a
 * component, can register it on the order with a chosen warehouse, and then asks for a quantity.
 * The warehouse button turns positive-quantity entries into document rows, issues an RW through
 * the order and adds the same quantities to per-department stock positions. The stock button
 * builds two kinds of document positions from the list and shows them in a shortage view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AppTools;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Alrizo.Baza;
using static Alrizo.Baza.Db;
using Alrizo.Baza.Forms;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.MagazynAlrizo;
using Alrizo.Baza.Tabele.Zlecenia;
using Alrizo.GUI.Forms;
using Alrizo.Types;

namespace Alrizo
{
    public class ListaSurowcow : XtraForm
    {
        /// <summary>
        /// Designer default; the constructor replaces it from the list's precision, and the add and
        /// edit quantity dialogs reuse it.
        /// </summary>
        string format = "n6";
        /// <summary>
        /// Built by makeSkladList just before the warehouse push, which passes it to PutRw.
        /// </summary>
        private ZawDok[] listaRw;
        /// <summary>
        /// The caller's own list instance: every add, edit, delete and clear here is visible to the
        /// caller after the form closes.
        /// </summary>
        private List<SkladnikZlecenia> lista;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraEditors.SimpleButton cmdAdd;
        private DevExpress.XtraEditors.SimpleButton cmdEdit;
        private DevExpress.XtraEditors.SimpleButton cmdDel;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.SimpleButton cmdExit;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNazwa;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIlosc;
        private DevExpress.XtraEditors.SimpleButton cmdCzysc;
        private DevExpress.XtraEditors.SimpleButton simpleButtonWrzucNaMagazyn;
        private System.ComponentModel.IContainer components;
        private DataView dvMagazyny;
        private DatasetMagazyn dsMagazyn;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnKod;
        private Alrizo.Baza.Controls.FormLay formLayProd;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnJednostka;
        private DevExpress.XtraEditors.SimpleButton buttonStanyMagazynowe;
        /// <summary>
        /// May be null. In that case the warehouse button stays hidden and AddRecord skips
        /// registering goods on the order.
        /// </summary>
        private XpoZleceniaProdukcyjne zlecenieProdukcyjne;
        private Session _sesja;


        public ListaSurowcow(List<SkladnikZlecenia> argLista , XpoZleceniaProdukcyjne _zlecenieProdukcyjne, Session sesja)
        {
            this._sesja = sesja;
            this.zlecenieProdukcyjne = _zlecenieProdukcyjne;
            lista = argLista;
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.Dpi;
            // Uses the largest component precision so no row is rounded; for precisions 2 and 4
            // the format becomes "n4". An empty list falls back to Mag.MaksymalnaPrecyzja.
            int precyzja = Mag.MaksymalnaPrecyzja;
            if (lista.Count > 0)
            {
                precyzja = lista.Select(p => p.Precyzja).Max();
            }
            format = "n" + precyzja.ToString();
            gridControl.DataSource = lista;
            // On an empty list the column keeps the designer's "n6", while the dialogs still use
            // the format computed above.
            if (lista.Count > 0)
            {
                gridColumnIlosc.DisplayFormat.FormatString = format;
                this.gridControl.RefreshDataSource();
            }

            // The button is shown only when there is an order with a department, and then only if
            // that department's CzyMagazynAlrizo is true. Otherwise it keeps the designer's hidden
            // state.
            if (this.zlecenieProdukcyjne != null)
            {
                XpoWydzialy wydzial = zlecenieProdukcyjne.GetWydzial();
                if (wydzial != null)
                {
                    this.simpleButtonWrzucNaMagazyn.Visible = zlecenieProdukcyjne.Wydzial.CzyMagazynAlrizo;
                }
            }
            else
            {
                this.simpleButtonWrzucNaMagazyn.Visible = false;
            }

            // Warehouses are loaded only when the shared table is missing or empty. Rebinding the
            // view then replaces the designer's Kontrahenci table.
            if (Mag.DsMagazyn.Magazyny == null || Mag.DsMagazyn.Magazyny.Rows.Count < 1)
            {
                Mag.FillMagazyny();
            }
            this.dvMagazyny.Table = Mag.DsMagazyn.Magazyny;
        }


        protected override void Dispose( bool disposing )
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnNazwa = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnIlosc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnKod = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnJednostka = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cmdAdd = new DevExpress.XtraEditors.SimpleButton();
            this.cmdEdit = new DevExpress.XtraEditors.SimpleButton();
            this.cmdDel = new DevExpress.XtraEditors.SimpleButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.formLayProd = new Alrizo.Baza.Controls.FormLay();
            this.cmdExit = new DevExpress.XtraEditors.SimpleButton();
            this.cmdCzysc = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonWrzucNaMagazyn = new DevExpress.XtraEditors.SimpleButton();
            this.dvMagazyny = new System.Data.DataView();
            this.dsMagazyn = new Alrizo.Types.DatasetMagazyn();
            this.buttonStanyMagazynowe = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dvMagazyny)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMagazyn)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            this.gridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.gridControl.Location = new System.Drawing.Point(8, 30);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.Size = new System.Drawing.Size(672, 357);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            this.gridControl.DoubleClick += new System.EventHandler(this.EditRecord);
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnNazwa,
            this.gridColumnIlosc,
            this.gridColumnKod,
            this.gridColumnJednostka});
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AllowIncrementalSearch = true;
            this.gridView.OptionsBehavior.AutoSelectAllInEditor = false;
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsFilter.UseNewCustomFilterDialog = true;
            this.gridView.OptionsNavigation.AutoFocusNewRow = true;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            // 
            // gridColumnNazwa
            // 
            this.gridColumnNazwa.Caption = "Nazwa";
            this.gridColumnNazwa.FieldName = "Nazwa";
            this.gridColumnNazwa.Name = "gridColumnNazwa";
            this.gridColumnNazwa.Visible = true;
            this.gridColumnNazwa.VisibleIndex = 0;
            this.gridColumnNazwa.Width = 545;
            // 
            // gridColumnIlosc
            // 
            this.gridColumnIlosc.Caption = "Ilość";
            this.gridColumnIlosc.DisplayFormat.FormatString = "n6";
            this.gridColumnIlosc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumnIlosc.FieldName = "Ilosc";
            this.gridColumnIlosc.Name = "gridColumnIlosc";
            this.gridColumnIlosc.Visible = true;
            this.gridColumnIlosc.VisibleIndex = 1;
            this.gridColumnIlosc.Width = 278;
            // 
            // gridColumnKod
            // 
            this.gridColumnKod.Caption = "Kod";
            this.gridColumnKod.FieldName = "Kod";
            this.gridColumnKod.Name = "gridColumnKod";
            this.gridColumnKod.OptionsColumn.AllowEdit = false;
            this.gridColumnKod.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnJednostka
            // 
            this.gridColumnJednostka.Caption = "Jednostka";
            this.gridColumnJednostka.FieldName = "Jednostka";
            this.gridColumnJednostka.Name = "gridColumnJednostka";
            // 
            // cmdAdd
            // 
            this.cmdAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdAdd.Location = new System.Drawing.Point(8, 403);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new System.Drawing.Size(75, 23);
            this.cmdAdd.TabIndex = 4;
            this.cmdAdd.Text = "&Dodaj";
            this.cmdAdd.Click += new System.EventHandler(this.AddRecord);
            // 
            // cmdEdit
            // 
            this.cmdEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdEdit.Location = new System.Drawing.Point(88, 403);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.Size = new System.Drawing.Size(75, 23);
            this.cmdEdit.TabIndex = 5;
            this.cmdEdit.Text = "&Popraw";
            this.cmdEdit.Click += new System.EventHandler(this.EditRecord);
            // 
            // cmdDel
            // 
            this.cmdDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdDel.Location = new System.Drawing.Point(168, 403);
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
            this.panel1.Controls.Add(this.formLayProd);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(688, 395);
            this.panel1.TabIndex = 7;
            // 
            // formLayProd
            // 
            this.formLayProd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.formLayProd.AutoSize = true;
            this.formLayProd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.formLayProd.LayName = "ListaSkladnikowZlecenia";
            this.formLayProd.Layout1 = null;
            this.formLayProd.Location = new System.Drawing.Point(535, 3);
            this.formLayProd.Name = "formLayProd";
            this.formLayProd.Size = new System.Drawing.Size(143, 29);
            this.formLayProd.TabIndex = 9;
            this.formLayProd.Tree = null;
            this.formLayProd.View = this.gridView;
            // 
            // cmdExit
            // 
            this.cmdExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdExit.Location = new System.Drawing.Point(608, 403);
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.Size = new System.Drawing.Size(75, 23);
            this.cmdExit.TabIndex = 8;
            this.cmdExit.Text = "&Wyjdź";
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            // 
            // cmdCzysc
            // 
            this.cmdCzysc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdCzysc.Location = new System.Drawing.Point(248, 403);
            this.cmdCzysc.Name = "cmdCzysc";
            this.cmdCzysc.Size = new System.Drawing.Size(75, 23);
            this.cmdCzysc.TabIndex = 9;
            this.cmdCzysc.Text = "Wy&czyść";
            this.cmdCzysc.Click += new System.EventHandler(this.cmdCzysc_Click);
            // 
            // simpleButtonWrzucNaMagazyn
            // 
            this.simpleButtonWrzucNaMagazyn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonWrzucNaMagazyn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonWrzucNaMagazyn.Location = new System.Drawing.Point(491, 403);
            this.simpleButtonWrzucNaMagazyn.Name = "simpleButtonWrzucNaMagazyn";
            this.simpleButtonWrzucNaMagazyn.Size = new System.Drawing.Size(111, 23);
            this.simpleButtonWrzucNaMagazyn.TabIndex = 10;
            this.simpleButtonWrzucNaMagazyn.Text = "&Wrzuć na magazyn";
            this.simpleButtonWrzucNaMagazyn.Visible = false;
            this.simpleButtonWrzucNaMagazyn.Click += new System.EventHandler(this.simpleButtonWrzucNaMagazyn_Click);
            // 
            // dvMagazyny
            // 
            this.dvMagazyny.Table = this.dsMagazyn.Kontrahenci;
            // 
            // dsMagazyn
            // 
            this.dsMagazyn.DataSetName = "DatasetMagazyn";
            this.dsMagazyn.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsMagazyn.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // buttonStanyMagazynowe
            // 
            this.buttonStanyMagazynowe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonStanyMagazynowe.Location = new System.Drawing.Point(329, 403);
            this.buttonStanyMagazynowe.Name = "buttonStanyMagazynowe";
            this.buttonStanyMagazynowe.Size = new System.Drawing.Size(75, 23);
            this.buttonStanyMagazynowe.TabIndex = 11;
            this.buttonStanyMagazynowe.Text = "Stany";
            this.buttonStanyMagazynowe.Click += new System.EventHandler(this.buttonStanyMagazynowe_Click);
            // 
            // ListaSurowcow
            // 
            this.CancelButton = this.cmdExit;
            this.ClientSize = new System.Drawing.Size(688, 432);
            this.ControlBox = false;
            this.Controls.Add(this.buttonStanyMagazynowe);
            this.Controls.Add(this.simpleButtonWrzucNaMagazyn);
            this.Controls.Add(this.cmdCzysc);
            this.Controls.Add(this.cmdExit);
            this.Controls.Add(this.cmdDel);
            this.Controls.Add(this.cmdEdit);
            this.Controls.Add(this.cmdAdd);
            this.Controls.Add(this.gridControl);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "ListaSurowcow";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Surowce dla zlecenia";
            this.Activated += new System.EventHandler(this.Form_Activated);
            this.Load += new System.EventHandler(this.ListaSurowcow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dvMagazyny)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMagazyn)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The component picker runs first, and cancelling it adds nothing. Any order registration
        /// happens before the quantity prompt, so cancelling the quantity dialog still leaves that
        /// registration saved while the list stays unchanged.
        /// </summary>
        private void AddRecord(object sender, System.EventArgs e)
        {
            SkladnikZlecenia record = new SkladnikZlecenia();
            record.Ilosc = 0;
            record.Nazwa = "";

            WybSkladnik wybSkladnik = new WybSkladnik(_sesja);
            wybSkladnik.RefreshWindow();

            if (wybSkladnik.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }
            record.Id = wybSkladnik.WybranySkladnik.TowId;
            record.TowarId = wybSkladnik.WybranySkladnik.Oid;
            if (wybSkladnik.WybranyWariant != null)
            {
                record.WariantId = wybSkladnik.WybranyWariant.Oid;
            }
            record.Nazwa = wybSkladnik.WybranySkladnik.Nazwa;
            record.Kod = wybSkladnik.WybranySkladnik.Kod;
            record.Jednostka = wybSkladnik.WybranySkladnik.Jednostka;
            record.Typ = wybSkladnik.WybranySkladnik.TypSkladnika;

            // Runs only for a real order and only when the check returns false for this component.
            // Cancelling the warehouse dialog still adds the goods, just without IdMagazynu.
            if (zlecenieProdukcyjne != null && !ZleceniaSerwis.SprawdzCzyTowarJesJuzWZleceniu(zlecenieProdukcyjne.Zlecenie, wybSkladnik.WybranySkladnik))
            {
                WybierzMagazynView wybierzMagazynView = new WybierzMagazynView();
                int? mId = null;
                if (wybierzMagazynView.ShowDialog(this) == DialogResult.OK)
                {
                    mId = wybierzMagazynView.MagazynId;
                }
                TowarZlecenia towarzlecenia = ZleceniaSerwis.DodajTowarZlecenieDoZlecenia(wybSkladnik.WybranySkladnik, zlecenieProdukcyjne.Zlecenie, zlecenieProdukcyjne.Session);
                // The record is saved a second time only when a warehouse was chosen, so that its
                // id is stored.
                if (mId.HasValue)
                {
                    towarzlecenia.IdMagazynu = mId.Value;
                    towarzlecenia.Save();
                }
            }
            EditIl dlg = new EditIl();
            dlg.Text = "Dodawanie składnika";
            // A new entry proposes a quantity of 1, shown with the same precision as the grid.
            dlg.TxtIlosc.Value = 1;
            dlg.TxtIlosc.Properties.DisplayFormat.FormatString = format;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                record.Ilosc = dlg.TxtIlosc.Value;
                lista.Add(record);
                this.gridControl.RefreshDataSource();
            }
        }
        /// <summary>
        /// Also wired to grid double-click. With no focused row, GetRow gives null and nothing
        /// opens.
        /// </summary>
        private void EditRecord(object sender, System.EventArgs e)
        {
            SkladnikZlecenia record = ( SkladnikZlecenia )gridView.GetRow(gridView.FocusedRowHandle);
            if (record == null)
            {
                return;
            }
            EditIl formlIlosc = new EditIl();
            formlIlosc.TxtIlosc.EditValue = record.Ilosc;
            formlIlosc.TxtIlosc.Properties.DisplayFormat.FormatString = format;
            if (formlIlosc.ShowDialog(this) == DialogResult.OK)
            {
                // The row object is changed directly, so the update bracket makes the grid repaint
                // the new quantity.
                gridView.BeginUpdate();
                record.Ilosc = (decimal)formlIlosc.TxtIlosc.EditValue;
                gridView.EndUpdate();
            }
        }

        /// <summary>
        /// Removes the focused row only after the user confirms. The data-update bracket is used
        /// because the list's structure changes, not just a value.
        /// </summary>
        private void DelRecord(object sender, System.EventArgs e)
        {
            SkladnikZlecenia record = ( SkladnikZlecenia )gridView.GetRow(gridView.FocusedRowHandle);
            if (record == null)
            {
                return;
            }
            if (MyMsgBox.NieTak("Czy na pewno chcesz usunąć ten produkt ?"))
            {
                gridView.BeginDataUpdate();
                lista.Remove(record);
                gridView.EndDataUpdate();
            }
        }

        /// <summary>
        /// The parameterless Wait call matches the Wait message opened in the constructor.
        /// </summary>
        private void ListaSurowcow_Load(object sender, System.EventArgs e)
        {
            MyMsgBox.Wait();
            this.ControlBox = false;
        }

        private void cmdExit_Click( object sender, System.EventArgs e )
        {
            Close();
        }

        private void Form_Activated( object sender, System.EventArgs e )
        {
            // Registers this form as App.CurrentForm each time it gains focus.
            App.CurrentForm = this;
        }

        /// <summary>
        /// Empties the shared list after confirmation, so the caller also receives an empty list.
        /// </summary>
        private void cmdCzysc_Click( object sender, System.EventArgs e )
        {
            if (MyMsgBox.NieTak("Czy chcesz usunąć wszystkie składniki z listy ?"))
            {
                gridView.BeginDataUpdate();
                lista.Clear();
                gridView.EndDataUpdate();
            }
        }

        /// <summary>
        /// Zero and negative quantities are dropped. For quantities 2, 0 and -1 the array gets one
        /// row.
        /// </summary>
        private void makeSkladList()
        {
            ArrayList tmpList = new ArrayList();
            foreach (SkladnikZlecenia sk in lista)
            {
                if (sk.Ilosc > 0)
                {
                    tmpList.Add(sk);
                }
            }
            // alokacja tablicy we
            listaRw = new ZawDok[tmpList.Count];

            for (int i = 0; i != listaRw.Length; i++)
            {
                SkladnikZlecenia sk = ( SkladnikZlecenia )tmpList[i];
                XpoTowView towView = _sesja.GetObjectByKey<XpoTowView>(sk.Id);
                listaRw[i] = new ZawDok();
                listaRw[i].TowId = sk.Id;
                listaRw[i].Typ = sk.Typ;
                listaRw[i].Jm = sk.Jednostka;
                listaRw[i].Ilosc = sk.Ilosc;
                // Rodzaj is filled only when the product view exists for the id. A price is set
                // only for services, taken from the last purchase price.
                if (towView != null)
                {
                    listaRw[i].Rodzaj = towView.Rodzaj;
                    if (towView.Rodzaj == RodzajTowaru.Usluga)
                    {
                            listaRw[i].Cena = towView.Towar.OstatniaCenaZakupu;
                    }
                }
                listaRw[i].Typ = sk.Typ;
            }
        }

        /// <summary>
        /// The button is disabled first to block a repeated push and is re-enabled only on an
        /// error. Because the button's DialogResult is Cancel, a modally shown form closes after
        /// this handler.
        /// </summary>
        private void simpleButtonWrzucNaMagazyn_Click(object sender, EventArgs e)
        {
            this.simpleButtonWrzucNaMagazyn.Enabled = false;

            // listaRw must be rebuilt here, because the edits since the last push change it.
            this.makeSkladList();
            MyMsgBox.Wait("Wystawiam dokument RW");

            Exception blad = null;
            try
            {
                this.zlecenieProdukcyjne.PutRw(listaRw, 1, false, true);

                // Zapisz dokument przyjęcia na magazny
                var wrzutNaMagazyn = new WrzutNaMagazynAlrizo();
                wrzutNaMagazyn.MagazynWydzialu = this.zlecenieProdukcyjne.Wydzial;
                wrzutNaMagazyn.ZlecenieProdukcyjneWrzutu = this.zlecenieProdukcyjne;
                // Stock positions and the push record are written only when the order has a
                // department; otherwise only the RW and SaveLastDocs run.
                if (this.zlecenieProdukcyjne.Wydzial != null)
                {
                    // Walks the live list again, not listaRw. Entries with a non-positive quantity
                    // or an unresolved TowarId are skipped, and IloscWrzucona sums the rest: 2.5
                    // and 1.5 give 4.
                    foreach (var pozycja in lista)
                    {
                        XpoTowary towar = _sesja.GetObjectByKey<XpoTowary >(pozycja.TowarId);
                        if (pozycja.Ilosc > 0 && towar != null)
                        {
                            wrzutNaMagazyn.IloscWrzucona = wrzutNaMagazyn.IloscWrzucona + pozycja.Ilosc;
                            // Looks up the department's existing stock row for this goods item,
                            // creates it if none exists, and adds to its quantity.
                            PozycjaMagazynu pozycjaMagazynu = _sesja.FindObject<PozycjaMagazynu >(
                                new DevExpress.Data.Filtering.GroupOperator(
                                DevExpress.Data.Filtering.GroupOperatorType.And,
                                new DevExpress.Data.Filtering.BinaryOperator("MagazynWydzialu", this.zlecenieProdukcyjne.Wydzial),
                                new DevExpress.Data.Filtering.BinaryOperator("Towar",towar)));
                            if (pozycjaMagazynu == null)
                            {
                                pozycjaMagazynu = new PozycjaMagazynu();
                                pozycjaMagazynu.MagazynWydzialu = this.zlecenieProdukcyjne.Wydzial;
                                pozycjaMagazynu.Towar = towar;
                            }
                            pozycjaMagazynu.IloscTowaruNaMagazynie = pozycjaMagazynu.IloscTowaruNaMagazynie + pozycja.Ilosc;
                            pozycjaMagazynu.Save();

                        }
                    }
                    wrzutNaMagazyn.Save();
                }


                this.zlecenieProdukcyjne.SaveLastDocs();
            }
            catch (Exception ex)
            {
                blad = ex;
                this.simpleButtonWrzucNaMagazyn.Enabled = true;
            }
            MyMsgBox.Wait();
            if (blad != null)
            {
                XtraMessageBox.Show(this, blad.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


        }

        /// <summary>
        /// Combines issue-to-production and receipt-from-production positions built from the same
        /// list, and shows them together in the shortage view.
        /// </summary>
        private void buttonStanyMagazynowe_Click(object sender, EventArgs e)
        {
            List<ZawDok> listaPozycji = new List<ZawDok>();
            listaPozycji.AddRange(RaportySerwis.UtworzPozycjeDokumentuZListySkladnikow(lista,TypDokumentu.WydaniaNaProdukcje,null,zlecenieProdukcyjne,null));
            listaPozycji.AddRange(RaportySerwis.UtworzPozycjeDokumentuZListySkladnikow(lista, TypDokumentu.PrzyjeciaZProdukcji, null, zlecenieProdukcyjne, null));
            ListaBrakowView lbw = new ListaBrakowView(listaPozycji.ToArray(),0,0);
            lbw.ShowDialog(this);
        }

    }
}
