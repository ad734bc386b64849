/*
 * Shows the operations of one product variant in a grid and, in edit mode, lets the user add, edit
 * or delete them, or copy them from another variant. The constructor opens a wait message, keeps
 * the variant's XPO session and binds the grid to the variant's Operacje collection; the Load
 * handler then sets the print header and closes that message. Each button handler opens a dialog,
 * changes objects in that shared session and then calls gridView.RefreshData so the grid shows the
 * change. Three unbound columns are computed per row in the CustomUnboundColumnData handler.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors;

using Alrizo.Baza;
using Alrizo.GUI.Forms;
using Alrizo.Baza.Controls;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using DevExpress.Xpo;
using System.Linq;
using AppTools;

namespace Alrizo
{
    public class SlowOperacjeWariantu : XtraForm
    {
        private SimpleButton cmdAdd;
        private SimpleButton cmdDel;
        private SimpleButton cmdEdit;
        private SimpleButton cmdExit;
        private SimpleButton cmdKopiuj;
        private DevExpress.XtraGrid.Columns.GridColumn colGrupaOperacji;
        private DevExpress.XtraGrid.Columns.GridColumn colIlosc;
        private DevExpress.XtraGrid.Columns.GridColumn colKolejnosc;
        private DevExpress.XtraGrid.Columns.GridColumn colMiejscePowstawaniaKosztow;
        private DevExpress.XtraGrid.Columns.GridColumn colNazwa;
        private DevExpress.XtraGrid.Columns.GridColumn colNormaNaGodzine;
        private DevExpress.XtraGrid.Columns.GridColumn colNrOperacji;
        private DevExpress.XtraGrid.Columns.GridColumn colOperacja;
        private DevExpress.XtraGrid.Columns.GridColumn colOpis;
        private DevExpress.XtraGrid.Columns.GridColumn colStawkaAkord;
        private DevExpress.XtraGrid.Columns.GridColumn colStawkaGodz;
        private DevExpress.XtraGrid.Columns.GridColumn colTj;
        private DevExpress.XtraGrid.Columns.GridColumn colTpz;
        private DevExpress.XtraGrid.Columns.GridColumn colUwagi;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private FormLay formLay;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCzasLaczny;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCzasLacznyBezTpz;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;

        private ImageList imageList1;

        /// <summary>
        /// Counts operations added through this form instance. It starts at 0 and AddRecord raises
        /// it before use, so the first added operation gets Kolejnosc 1 and the second gets 2,
        /// whatever orders the variant already holds.
        /// </summary>
        private int kolej;
        private Panel panel1;

        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit;

        /// <summary>
        /// The variant whose operations are listed and changed. Added or copied operations are
        /// attached to it, and its Oid is compared in the copy check.
        /// </summary>
        private XpoWarianty wariant;

        private DevExpress.Xpo.XPCollection xpCollTowOper;

        public SlowOperacjeWariantu(XpoWarianty argWariant, bool argCzyEdit)
        {
            // This wait message stays up until SlowTowOper_Load calls MyMsgBox.Wait() with no
            // text.
            MyMsgBox.Wait("Proszę czekać... Przygotowuję dane");
            wariant = argWariant;
            // The session is stored before InitializeComponent, so it is already set when the
            // designer-created collection asks for a session through xpCollTowOper_ResolveSession.
            sesja = argWariant.Session;
            InitializeComponent();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            // Replaces the designer's binding to xpCollTowOper with the variant's own operation
            // collection. Operations added or removed through the services therefore show up after
            // RefreshData.
            gridControl.DataSource = wariant.Operacje;
            // In view-only mode only the exit button is left.
            if (!argCzyEdit)
            {
                cmdAdd.Visible = false;
                cmdDel.Visible = false;
                cmdEdit.Visible = false;
                cmdKopiuj.Visible = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void AddRecord(object sender, EventArgs e)
        {
            // The operation picker opens in the variant's session.
            SlowOperacje formOperacje = new SlowOperacje(null, true, sesja);
            if (formOperacje.ShowDialog(this) == DialogResult.OK)
            {
                if (formOperacje.Operacja != null)
                {
                    // The service is built on the chosen operation's session, and the new variant
                    // operation is created through it.
                    OperacjeWariantuSerwis operacjeS = new OperacjeWariantuSerwis(formOperacje.Operacja.Session);
                    var nowaopWariantu = operacjeS.DodajOperacjeDoWariantu(wariant, formOperacje.Operacja);
                    // Raising kolej before the assignment makes ordering values start at 1 rather
                    // than 0.
                    kolej++;
                    nowaopWariantu.Kolejnosc = kolej;
                    nowaopWariantu.Operacja = formOperacje.Operacja;
                    if (KonfigAplikacjiGlobalny.PobierzKonfig().CzyKopiowacNazweOperacjiDoOpisu == true)
                    {
                        nowaopWariantu.Opis = formOperacje.Operacja.Nazwa;
                    }
                    // The user can still change the prefilled operation. Its OK or cancel result
                    // decides whether the object stays.
                    EditOperacjaWariantu edit = new EditOperacjaWariantu(nowaopWariantu);
                    if (edit.ShowDialog(this) == DialogResult.OK)
                    {
                        // On OK the operation is attached to the variant and saved.
                        WariantySerwis.DodajOperacje(wariant, nowaopWariantu);
                        nowaopWariantu.Save();
                    }
                    else
                    {
                        // On cancel the new object is deleted, and the deletion is saved so it
                        // does not linger in the session.
                        nowaopWariantu.Delete();
                        nowaopWariantu.Save();
                    }
                    gridView.RefreshData();
                }
            }
        }

        private void cmdEdit_Click(object sender, EventArgs e)
        {
            // GetRow yields null when no row is focused, for example in an empty grid, so the
            // handler simply returns.
            OperacjaWariantu rec = (OperacjaWariantu)gridView.GetRow(gridView.FocusedRowHandle);
            if (rec == null)
            {
                return;
            }
            EditOperacjaWariantu formOperacje = new EditOperacjaWariantu(rec);
            if (formOperacje.ShowDialog(this) == DialogResult.OK)
            {
                // Only an accepted dialog is saved; a cancelled one is not saved here.
                rec.Save();
                gridView.RefreshData();
            }
        }

        private void cmdExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cmdKopiuj_Click(object sender, EventArgs e)
        {
            // The picker returns both the chosen component and one of its variants.
            WybSkladnik frmwKopia = new WybSkladnik("P", sesja);
            if (frmwKopia.ShowDialog(this) == DialogResult.OK)
            {
                if (frmwKopia.WybranySkladnik != null)
                {
                    // A chosen component without a positive Oid ends the copy silently, with no
                    // message.
                    if (frmwKopia.WybranySkladnik.Oid <= 0)
                    {
                        return;
                    }
                    var wariantKopia = frmwKopia.WybranyWariant;
                    // Reload refreshes the source variant from the data store before its Operacje
                    // are read; the null check follows because the picker may return no variant.
                    wariantKopia?.Reload();
                    if (wariantKopia == null)
                    {
                        MyMsgBox.Mess("Brak takiego wariantu");
                        return;
                    }
                    // Copying a variant onto itself would add operations to the same collection
                    // that is being enumerated, so it is refused.
                    if (wariantKopia.Oid == this.wariant.Oid)
                    {
                        MyMsgBox.Mess("Nie można kopiować tego samego wariantu");
                        return;
                    }
                    // NieTak returns true when the user confirms, as DelRecord also relies on, so
                    // false aborts the copy.
                    if (MyMsgBox.NieTak("Czy chcesz skopiować operacje z produktu " + frmwKopia.WybranySkladnik.Kod.Trim() + " ?") == false)
                    {
                        return;
                    }

                    // Asked once, so the answer applies to every copied operation.
                    bool czyKopiowacMaszyny = MyMsgBox.TakNie("Czy kopiowac również maszyny przyporzadkowane operacjom ?");

                    MyMsgBox.Wait("Proszę czekać... Kopiuję opeacje");
                    foreach (OperacjaWariantu operacjaizWariantukopia in wariantKopia.Operacje)
                    {
                        // Each copy is created in the source operation's session.
                        OperacjaWariantu operacjaKopiowana = OperacjeWariantuSerwis.UtworzNowaOperacje(operacjaizWariantukopia.Session);

                        // InicjalizujDane runs first, so the explicit assignments below take
                        // precedence over whatever it sets. Kolejnosc and NrOperacji are copied as
                        // they are, so copies keep the source's ordering values.
                        operacjaKopiowana.InicjalizujDane(operacjaizWariantukopia);
                        operacjaKopiowana.Wariant = this.wariant;
                        operacjaKopiowana.Operacja = operacjaizWariantukopia.Operacja;
                        operacjaKopiowana.NrOperacji = operacjaizWariantukopia.NrOperacji;
                        operacjaKopiowana.Kolejnosc = operacjaizWariantukopia.Kolejnosc;
                        operacjaKopiowana.Ilosc = operacjaizWariantukopia.Ilosc;
                        operacjaKopiowana.StawkaAkord = operacjaizWariantukopia.StawkaAkord;
                        operacjaKopiowana.StawkaGodz = operacjaizWariantukopia.StawkaGodz;
                        operacjaKopiowana.Tj = operacjaizWariantukopia.Tj;
                        operacjaKopiowana.Tpz = operacjaizWariantukopia.Tpz;
                        operacjaKopiowana.Opis = operacjaizWariantukopia.Opis;
                        // The copy is attached to this form's variant and saved before its
                        // machines are added, so each machine can point at an operation that is
                        // already saved.
                        WariantySerwis.DodajOperacje(this.wariant, operacjaKopiowana);
                        operacjaKopiowana.Save();

                        if (czyKopiowacMaszyny)
                        {
                            foreach (OperacjaWariantuMaszyna maszyna in operacjaizWariantukopia.Maszyny)
                            {
                                // Each machine record is copied field by field and linked to the
                                // new operation. It is also added to the operation's Maszyny so
                                // the in-memory collection matches.
                                OperacjaWariantuMaszyna m = new OperacjaWariantuMaszyna(operacjaizWariantukopia.Session);
                                m.Maszyna = maszyna.Maszyna;
                                m.Ilosc = maszyna.Ilosc;
                                m.Kolejnosc = maszyna.Kolejnosc;
                                m.Operacja = operacjaKopiowana;
                                m.Stanowisko = maszyna.Stanowisko;
                                m.Tj = maszyna.Tj;
                                m.Tpz = maszyna.Tpz;
                                m.Save();
                                operacjaKopiowana.Maszyny.Add(m);
                            }
                        }
                    }
                    gridView.RefreshData();
                    // Closes the wait message opened before the loop.
                    MyMsgBox.Wait();
                }
            }
        }

        private void DelRecord(object sender, EventArgs e)
        {
            OperacjaWariantu rec = (OperacjaWariantu)gridView.GetRow(gridView.FocusedRowHandle);
            if (rec == null)
            {
                return;
            }
            if (MyMsgBox.NieTak("Czy na pewno chcesz usunąć tę operację ?"))
            {
                // The variant is taken from the record itself and passed to the service along with
                // the record.
                WariantySerwis.UsunOperacje(rec.Wariant, rec);
                gridView.RefreshData();
            }
        }

        private void Form_Activated(object sender, EventArgs e)
        {
            // Registers this form as the application's current form each time it becomes active.
            App.CurrentForm = this;
        }

        private void gridView_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            // The event gives a data-source index, while GetRow needs a view row handle, so the
            // index is converted first.
            int rowHandle = gridView.GetRowHandle(e.ListSourceRowIndex);
            if (e.IsGetData && e.Column == gridColumnCzasLaczny)
            {
                OperacjaWariantu rec = (OperacjaWariantu)gridView.GetRow(rowHandle);
                if (rec == null)
                {
                    return;
                }
                // Example: Tj 0.5, Ilosc 4 and Tpz 10 give (0.5 × 4) + 10 = 12.
                decimal czastrwaniaoperacji = (rec.Tj * rec.Ilosc) + rec.Tpz;
                e.Value = czastrwaniaoperacji;
            }

            if (e.IsGetData && e.Column == gridColumnCzasLacznyBezTpz)
            {
                OperacjaWariantu rec = (OperacjaWariantu)gridView.GetRow(rowHandle);
                if (rec == null)
                {
                    return;
                }
                // Same product without the setup time: Tj 0.5 and Ilosc 4 give 2.
                decimal czastrwaniaoperacji = (rec.Tj * rec.Ilosc);
                e.Value = czastrwaniaoperacji;
            }

            if (e.IsGetData && e.Column == gridColumnMaszyny)
            {
                OperacjaWariantu rec = (OperacjaWariantu)gridView.GetRow(rowHandle);
                if (rec == null)
                {
                    return;
                }
                // A null and an empty machine list are treated alike: e.Value is left unset and
                // the cell stays empty.
                if (rec.Maszyny?.Count > 0)
                {
                    // Machines with symbols M1 and M2 show as "M1;M2", in the order the collection
                    // returns them.
                    string symboleMaszyn = string.Join(";", rec.Maszyny.Select(m => m.Maszyna.Symbol));
                    e.Value = symboleMaszyn;
                }
            }
        }

        private void SlowTowOper_Load(object sender, EventArgs e)
        {
            // The header is cleared first so the variant's product data is not added twice.
            DevExpress.XtraPrinting.PageHeaderFooter phf = formLay.PrintableComponentLink.PageHeaderFooter as DevExpress.XtraPrinting.PageHeaderFooter;
            phf.Header.Content.Clear();
            if (wariant != null)
            {
                // The product code, name and description fill the header sections. The bracketed
                // text is a DevExpress placeholder for the print date and time.
                phf.Header.Content.AddRange(new string[] {
                    wariant.Produkt.Kod,
                    wariant.Produkt.Nazwa,
                    wariant.Produkt.Opis,
                    "[Date Printed] [Time Printed]"});
                phf.Header.LineAlignment = DevExpress.XtraPrinting.BrickAlignment.Center;
            }
            // Closes the wait message opened in the constructor.
            MyMsgBox.Wait();
            ControlBox = false;
        }

        private void XpDokum_ListChanged(object sender, ListChangedEventArgs e)
        {
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SlowOperacjeWariantu));
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.xpCollTowOper = new DevExpress.Xpo.XPCollection(this.components);
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colOperacja = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNrOperacji = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNazwa = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStawkaAkord = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOpis = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTpz = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTj = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNormaNaGodzine = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKolejnosc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIlosc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStawkaGodz = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUwagi = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMiejscePowstawaniaKosztow = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCzasLaczny = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCzasLacznyBezTpz = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGrupaOperacji = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMaszyny = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.cmdAdd = new DevExpress.XtraEditors.SimpleButton();
            this.cmdDel = new DevExpress.XtraEditors.SimpleButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.formLay = new Alrizo.Baza.Controls.FormLay();
            this.cmdExit = new DevExpress.XtraEditors.SimpleButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cmdEdit = new DevExpress.XtraEditors.SimpleButton();
            this.cmdKopiuj = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpCollTowOper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // gridControl
            //
            this.gridControl.ShowOnlyPredefinedDetails = true;
            this.gridControl.Anchor = ((AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl.DataSource = this.xpCollTowOper;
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
            this.gridControl.Location = new System.Drawing.Point(8, 47);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.EditorContainer.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEdit});
            this.gridControl.Size = new System.Drawing.Size(1029, 583);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            //
            // xpCollTowOper
            //
            this.xpCollTowOper.DisplayableProperties = resources.GetString("xpCollTowOper.DisplayableProperties");
            this.xpCollTowOper.LoadingEnabled = false;
            this.xpCollTowOper.ObjectType = typeof(Alrizo.Baza.Tabele.Operacje.OperacjaWariantu);
            this.xpCollTowOper.ResolveSession += new DevExpress.Xpo.ResolveSessionEventHandler(this.xpCollTowOper_ResolveSession);
            //
            // gridView
            //
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colOperacja,
            this.colNrOperacji,
            this.colNazwa,
            this.colStawkaAkord,
            this.colOpis,
            this.colTpz,
            this.colTj,
            this.colNormaNaGodzine,
            this.colKolejnosc,
            this.colIlosc,
            this.colStawkaGodz,
            this.colUwagi,
            this.colMiejscePowstawaniaKosztow,
            this.gridColumnCzasLaczny,
            this.gridColumnCzasLacznyBezTpz,
            this.gridColumn1,
            this.colGrupaOperacji,
            this.gridColumnMaszyny});
            this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.gridView.GridControl = this.gridControl;
            this.gridView.GroupPanelText = "Lista mebli";
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AllowIncrementalSearch = true;
            this.gridView.OptionsBehavior.AutoSelectAllInEditor = false;
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsFilter.UseNewCustomFilterDialog = true;
            this.gridView.OptionsNavigation.AutoFocusNewRow = true;
            this.gridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
            this.gridView.OptionsView.ShowFooter = true;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.VertScrollTipFieldName = "Numer";
            this.gridView.ViewCaption = "Lista mebli";
            this.gridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridView_CustomUnboundColumnData);
            //
            // colOperacja
            //
            this.colOperacja.Caption = "Operacja";
            this.colOperacja.FieldName = "Operacja.Symbol";
            this.colOperacja.Name = "colOperacja";
            this.colOperacja.OptionsColumn.AllowEdit = false;
            this.colOperacja.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colOperacja.OptionsColumn.ReadOnly = true;
            this.colOperacja.Visible = true;
            this.colOperacja.VisibleIndex = 1;
            this.colOperacja.Width = 61;
            //
            // colNrOperacji
            //
            this.colNrOperacji.Caption = "Nr operacji";
            this.colNrOperacji.FieldName = "NrOperacji";
            this.colNrOperacji.Name = "colNrOperacji";
            this.colNrOperacji.OptionsColumn.AllowEdit = false;
            this.colNrOperacji.OptionsColumn.ReadOnly = true;
            this.colNrOperacji.Visible = true;
            this.colNrOperacji.VisibleIndex = 0;
            this.colNrOperacji.Width = 73;
            //
            // colNazwa
            //
            this.colNazwa.Caption = "Nazwa";
            this.colNazwa.FieldName = "Operacja.Nazwa";
            this.colNazwa.Name = "colNazwa";
            this.colNazwa.OptionsColumn.AllowEdit = false;
            this.colNazwa.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colNazwa.OptionsColumn.ReadOnly = true;
            this.colNazwa.Visible = true;
            this.colNazwa.VisibleIndex = 2;
            this.colNazwa.Width = 102;
            //
            // colStawkaAkord
            //
            this.colStawkaAkord.Caption = "Akord";
            this.colStawkaAkord.DisplayFormat.FormatString = "d4";
            this.colStawkaAkord.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colStawkaAkord.FieldName = "StawkaAkord";
            this.colStawkaAkord.Name = "colStawkaAkord";
            this.colStawkaAkord.OptionsColumn.AllowEdit = false;
            this.colStawkaAkord.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colStawkaAkord.OptionsColumn.ReadOnly = true;
            this.colStawkaAkord.Visible = true;
            this.colStawkaAkord.VisibleIndex = 4;
            this.colStawkaAkord.Width = 65;
            //
            // colOpis
            //
            this.colOpis.Caption = "Opis";
            this.colOpis.FieldName = "Opis";
            this.colOpis.Name = "colOpis";
            this.colOpis.OptionsColumn.AllowEdit = false;
            this.colOpis.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colOpis.OptionsColumn.ReadOnly = true;
            this.colOpis.Visible = true;
            this.colOpis.VisibleIndex = 3;
            this.colOpis.Width = 196;
            //
            // colTpz
            //
            this.colTpz.Caption = "Tpz";
            this.colTpz.FieldName = "Tpz";
            this.colTpz.Name = "colTpz";
            this.colTpz.OptionsColumn.AllowEdit = false;
            this.colTpz.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colTpz.OptionsColumn.ReadOnly = true;
            this.colTpz.Visible = true;
            this.colTpz.VisibleIndex = 5;
            //
            // colTj
            //
            this.colTj.Caption = "Tj";
            this.colTj.FieldName = "Tj";
            this.colTj.Name = "colTj";
            this.colTj.OptionsColumn.AllowEdit = false;
            this.colTj.OptionsColumn.ReadOnly = true;
            this.colTj.Visible = true;
            this.colTj.VisibleIndex = 6;
            //
            // colNormaNaGodzine
            //
            this.colNormaNaGodzine.Caption = "Norma na godzinę";
            this.colNormaNaGodzine.FieldName = "NormaNaGodzine";
            this.colNormaNaGodzine.Name = "colNormaNaGodzine";
            this.colNormaNaGodzine.OptionsColumn.AllowEdit = false;
            this.colNormaNaGodzine.OptionsColumn.ReadOnly = true;
            this.colNormaNaGodzine.Visible = true;
            this.colNormaNaGodzine.VisibleIndex = 7;
            //
            // colKolejnosc
            //
            this.colKolejnosc.Caption = "Kolejność";
            this.colKolejnosc.FieldName = "Kolejnosc";
            this.colKolejnosc.Name = "colKolejnosc";
            this.colKolejnosc.OptionsColumn.AllowEdit = false;
            this.colKolejnosc.OptionsColumn.ReadOnly = true;
            //
            // colIlosc
            //
            this.colIlosc.Caption = "Ilość";
            this.colIlosc.FieldName = "Ilosc";
            this.colIlosc.Name = "colIlosc";
            this.colIlosc.OptionsColumn.AllowEdit = false;
            this.colIlosc.OptionsColumn.ReadOnly = true;
            //
            // colStawkaGodz
            //
            this.colStawkaGodz.Caption = "Stawka godzinowa";
            this.colStawkaGodz.FieldName = "StawkaGodz";
            this.colStawkaGodz.Name = "colStawkaGodz";
            this.colStawkaGodz.OptionsColumn.AllowEdit = false;
            this.colStawkaGodz.OptionsColumn.ReadOnly = true;
            //
            // colUwagi
            //
            this.colUwagi.Caption = "Uwagi";
            this.colUwagi.FieldName = "Uwagi";
            this.colUwagi.Name = "colUwagi";
            this.colUwagi.OptionsColumn.AllowEdit = false;
            this.colUwagi.OptionsColumn.ReadOnly = true;
            //
            // colMiejscePowstawaniaKosztow
            //
            this.colMiejscePowstawaniaKosztow.Caption = "Miejsce powstawania kosztów";
            this.colMiejscePowstawaniaKosztow.FieldName = "MiejscePowstawaniaKosztow";
            this.colMiejscePowstawaniaKosztow.Name = "colMiejscePowstawaniaKosztow";
            this.colMiejscePowstawaniaKosztow.OptionsColumn.AllowEdit = false;
            this.colMiejscePowstawaniaKosztow.OptionsColumn.ReadOnly = true;
            //
            // gridColumnCzasLaczny
            //
            this.gridColumnCzasLaczny.Caption = "(Czas TJ*Ilość)+Tpz";
            this.gridColumnCzasLaczny.FieldName = "gridColumnCzasLaczny";
            this.gridColumnCzasLaczny.Name = "gridColumnCzasLaczny";
            this.gridColumnCzasLaczny.OptionsColumn.AllowEdit = false;
            this.gridColumnCzasLaczny.OptionsColumn.ReadOnly = true;
            this.gridColumnCzasLaczny.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            //
            // gridColumnCzasLacznyBezTpz
            //
            this.gridColumnCzasLacznyBezTpz.Caption = "(Czas TJ*Ilość)";
            this.gridColumnCzasLacznyBezTpz.FieldName = "gridColumnCzasLacznyBezTpz";
            this.gridColumnCzasLacznyBezTpz.Name = "gridColumnCzasLacznyBezTpz";
            this.gridColumnCzasLacznyBezTpz.OptionsColumn.AllowEdit = false;
            this.gridColumnCzasLacznyBezTpz.OptionsColumn.ReadOnly = true;
            this.gridColumnCzasLacznyBezTpz.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            //
            // gridColumn1
            //
            this.gridColumn1.Caption = "Typ operacji";
            this.gridColumn1.FieldName = "Operacja.TypOperacji.Nazwa";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 8;
            //
            // colGrupaOperacji
            //
            this.colGrupaOperacji.FieldName = "GrupaOperacji";
            this.colGrupaOperacji.Name = "colGrupaOperacji";
            this.colGrupaOperacji.OptionsColumn.AllowEdit = false;
            this.colGrupaOperacji.OptionsColumn.ReadOnly = true;
            this.colGrupaOperacji.Visible = true;
            this.colGrupaOperacji.VisibleIndex = 9;
            //
            // gridColumnMaszyny
            //
            this.gridColumnMaszyny.Caption = "Maszyny";
            this.gridColumnMaszyny.FieldName = "gridColumnMaszyny";
            this.gridColumnMaszyny.MinWidth = 35;
            this.gridColumnMaszyny.Name = "gridColumnMaszyny";
            this.gridColumnMaszyny.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridColumnMaszyny.Visible = true;
            this.gridColumnMaszyny.VisibleIndex = 10;
            this.gridColumnMaszyny.Width = 131;
            //
            // repositoryItemLookUpEdit
            //
            this.repositoryItemLookUpEdit.AutoHeight = false;
            this.repositoryItemLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Symbol", "Symbol", 10, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa", 40, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Opis", "Opis", 100, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.repositoryItemLookUpEdit.DisplayMember = "Symbol";
            this.repositoryItemLookUpEdit.Name = "repositoryItemLookUpEdit";
            this.repositoryItemLookUpEdit.NullText = "Brak";
            this.repositoryItemLookUpEdit.ValidateOnEnterKey = true;
            this.repositoryItemLookUpEdit.ValueMember = "This";
            //
            // cmdAdd
            //
            this.cmdAdd.Anchor = (((AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdAdd.Location = new System.Drawing.Point(1082, 94);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new System.Drawing.Size(75, 23);
            this.cmdAdd.TabIndex = 4;
            this.cmdAdd.Text = "&Dodaj";
            this.cmdAdd.Click += new System.EventHandler(this.AddRecord);
            //
            // cmdDel
            //
            this.cmdDel.Anchor = (((AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDel.Location = new System.Drawing.Point(1083, 152);
            this.cmdDel.Name = "cmdDel";
            this.cmdDel.Size = new System.Drawing.Size(75, 23);
            this.cmdDel.TabIndex = 6;
            this.cmdDel.Text = "&Usuń";
            this.cmdDel.Click += new System.EventHandler(this.DelRecord);
            //
            // panel1
            //
            this.panel1.Anchor = (((AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.formLay);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1044, 635);
            this.panel1.TabIndex = 7;
            //
            // formLay
            //
            this.formLay.Anchor = (((AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.formLay.AutoSize = true;
            this.formLay.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.formLay.LayName = "slowtowoper";
            this.formLay.Layout1 = null;
            this.formLay.Location = new System.Drawing.Point(886, -2);
            this.formLay.Margin = new System.Windows.Forms.Padding(6);
            this.formLay.MinimumSize = new System.Drawing.Size(156, 26);
            this.formLay.Name = "formLay";
            this.formLay.SaveDetailViews = true;
            this.formLay.Size = new System.Drawing.Size(156, 26);
            this.formLay.TabIndex = 15;
            this.formLay.Tree = null;
            this.formLay.View = this.gridView;
            this.formLay.wybranaKolumnaTree = null;
            //
            // cmdExit
            //
            this.cmdExit.Anchor = ((AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdExit.Location = new System.Drawing.Point(1082, 604);
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.Size = new System.Drawing.Size(75, 23);
            this.cmdExit.TabIndex = 8;
            this.cmdExit.Text = "&Wyjdź";
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            //
            // imageList1
            //
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "moveup.bmp");
            this.imageList1.Images.SetKeyName(1, "movedown.bmp");
            //
            // cmdEdit
            //
            this.cmdEdit.Anchor = (((AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEdit.Location = new System.Drawing.Point(1082, 123);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.Size = new System.Drawing.Size(75, 23);
            this.cmdEdit.TabIndex = 13;
            this.cmdEdit.Text = "&Popraw";
            this.cmdEdit.Click += new System.EventHandler(this.cmdEdit_Click);
            //
            // cmdKopiuj
            //
            this.cmdKopiuj.Anchor = ((AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdKopiuj.Location = new System.Drawing.Point(1082, 575);
            this.cmdKopiuj.Name = "cmdKopiuj";
            this.cmdKopiuj.Size = new System.Drawing.Size(75, 23);
            this.cmdKopiuj.TabIndex = 14;
            this.cmdKopiuj.Text = "&Skopiuj";
            this.cmdKopiuj.ToolTip = "Kopiuj wariant";
            this.cmdKopiuj.Click += new System.EventHandler(this.cmdKopiuj_Click);
            //
            // SlowOperacjeWariantu
            //
            this.CancelButton = this.cmdExit;
            this.ClientSize = new System.Drawing.Size(1200, 653);
            this.ControlBox = false;
            this.Controls.Add(this.cmdKopiuj);
            this.Controls.Add(this.cmdEdit);
            this.Controls.Add(this.cmdExit);
            this.Controls.Add(this.cmdDel);
            this.Controls.Add(this.cmdAdd);
            this.Controls.Add(this.gridControl);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "SlowOperacjeWariantu";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Operacje";
            this.Activated += new System.EventHandler(this.Form_Activated);
            this.Load += new System.EventHandler(this.SlowTowOper_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xpCollTowOper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The variant's XPO session. It is shared by the picker dialogs, xpCollTowOper and every
        /// object created in this form.
        /// </summary>
        private DevExpress.Xpo.Session sesja;

        /// <summary>
        /// Makes the designer collection use the variant's session instead of a default one.
        /// </summary>
        private void xpCollTowOper_ResolveSession(object sender, ResolveSessionEventArgs e)
        {
            e.Session = sesja;
        }

        /// <summary>
        /// Unbound string column filled with the semicolon-joined machine symbols of each
        /// operation.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMaszyny;
    }
}
