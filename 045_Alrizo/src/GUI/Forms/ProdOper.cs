/*
 * Shows every variant entry that uses one production operation, and lets the user bulk-edit the
 * selected rows. Edits include setting their quantity, adding another operation to their variants,
 * deleting them, and swapping them to a different operation. The grid is bound to an XPCollection
 * that resolves to the operation's own session. Each editing handler opens a nested unit of work
 * on that session and re-fetches the selected rows into it by Oid. It then edits them through the
 * service classes and commits before reloading the collection. Printing and Excel export work
 * straight from the grid.
 */
using AppTools;
using Alrizo.Baza;
using Alrizo.Baza.Tabele;
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace Alrizo.GUI.Forms
{
    public class ProdOper : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Session that owns the operation passed to the constructor; the grid's collection loads
        /// from it and every nested unit of work is started from it.
        /// </summary>
        Session sesja;
        /// <summary>
        /// Operation whose variant entries are listed; buttonZmienIlosc_Click and cmdZmien_Click
        /// replace it with the copy fetched into their nested unit of work.
        /// </summary>
        XpoOperacje operacja;
        private DevExpress.XtraEditors.PanelControl panelControl;
        private DevExpress.XtraEditors.SimpleButton cmdExit;
        private DevExpress.XtraGrid.GridControl grid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private Alrizo.Baza.Controls.FormLay formLay;
        /// <summary>
        /// Holds OperacjaWariantu objects; it is created with the components container and reloaded
        /// after each bulk edit so the grid shows committed changes.
        /// </summary>
        private DevExpress.Xpo.XPCollection collOperacjiWariantu;
        private DevExpress.XtraGrid.Columns.GridColumn colIlosc;
        private DevExpress.XtraGrid.Columns.GridColumn colKod;
        private DevExpress.XtraGrid.Columns.GridColumn colNazwa;
        private DevExpress.XtraEditors.SimpleButton cmdZmien;
        private DevExpress.XtraGrid.Columns.GridColumn collWariant;
        private DevExpress.XtraEditors.SimpleButton cmdEksport;
        private DevExpress.XtraEditors.SimpleButton cmdDruk;
        private System.Windows.Forms.SaveFileDialog saveFileExcel;
        private DevExpress.XtraEditors.SimpleButton cmdDodaj;
        private DevExpress.XtraEditors.SimpleButton cmdUsun;
        private DevExpress.XtraEditors.SimpleButton buttonZmienIlosc;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The fields are set before InitializeComponent, so the collection's ResolveSession
        /// handler already has a session to return. initData runs last because it needs the
        /// designer-built collection and the designer's title text.
        /// </summary>
        public ProdOper(XpoOperacje argOper)
        {
            operacja = argOper;
            sesja = argOper.Session;
            InitializeComponent();
            // Overrides the Font scaling mode that InitializeComponent sets.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            initData();
        }

        private void buttonZmienIlosc_Click(object sender, EventArgs e)
        {
            // The same "skladzmien" right guards all four editing handlers; without it the handler
            // returns silently.
            if (!Alrizo.Baza.Db.Upraw.GetAuth("skladzmien")) return;
            // Row handles of the selected grid rows, as returned by the helper; an empty array
            // stops the handler with a prompt.
            var indexy = Alrizo.Baza.Helpers.WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(gridView);
            if (indexy.Length == 0)
            {
                MyMsgBox.Mess("Proszę zaznaczyć rekordy do zmiany");
                return;
            }
            var serwis = new Alrizo.Baza.Serwisy.OperacjeSerwis();
            // Changes made here reach the form's session only through CommitTransaction; leaving
            // the using block without committing drops them.
            using (var sesjaZaneg = this.sesja.BeginNestedUnitOfWork())
            {
                sesjaZaneg.BeginTransaction();
                operacja = sesjaZaneg.GetObjectByKey<XpoOperacje>(operacja.Oid);
                var listaModyfikowanych = new System.Collections.Generic.List<Baza.Tabele.Operacje.OperacjaWariantu>();

                foreach (var index in indexy)
                {
                    // Grid rows belong to the form's session, so each is looked up again by Oid in
                    // the nested unit of work before it is changed.
                    var rekord = gridView.GetRow(index) as Baza.Tabele.Operacje.OperacjaWariantu;
                    if (rekord != null)
                    {
                        rekord = sesjaZaneg.GetObjectByKey<Baza.Tabele.Operacje.OperacjaWariantu>(rekord.Oid);
                        var wariant = rekord.Wariant;
                        // Rows without a variant are left out, so they keep their quantity.
                        if (wariant != null)
                        {
                            listaModyfikowanych.Add(rekord);
                        }
                    }
                }

                var okno = new PoprawIloscView();
                // One quantity is applied to every collected row; for example, 3 selected rows and
                // an entry of 2.5 set all three to 2.5.
                if (okno.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (var op in listaModyfikowanych)
                    {
                        op.Ilosc = okno.Ilosc;
                        op.Save();
                    }
                }

                // On cancel no row was edited and the method leaves before the commit, the reload
                // and the message.
                if (okno.DialogResult != DialogResult.OK)
                    return;
                sesjaZaneg.CommitTransaction();
            }
            collOperacjiWariantu.Reload();
            // The count in the message is the number of selected rows, including any skipped for
            // lacking a variant.
            MyMsgBox.Mess("Zmodyfikowano operacje wariantu " + operacja.Symbol + " / " + operacja.Nazwa + " z " + indexy.Length + " struktur");
            MyMsgBox.Wait();
        }

        private void cmdDodaj_Click(object sender, EventArgs e)
        {
            if (!Alrizo.Baza.Db.Upraw.GetAuth("skladzmien"))
            {
                return;
            }

            var indexy = Alrizo.Baza.Helpers.WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(gridView);
            if (indexy.Length == 0)
            {
                MyMsgBox.Mess("Proszę zaznaczyć rekordy do których należy dodać składnik");
                return;
            }

            MyMsgBox.Wait("Wybierz operacje, którą chcesz dodać do wybranych");

            using (var sesjaZaneg = this.sesja.BeginNestedUnitOfWork())
            {
                var slow = new SlowOperacje(null, true);
                if (slow.ShowDialog(this) == DialogResult.OK)
                {
                    if (slow.Operacja != null)
                    {
                        if (MyMsgBox.NieTak("Czy jesteś pewien, że chcesz dodać operację " + slow.Operacja.Symbol + " / " + slow.Operacja.Nazwa + " ?"))
                        {
                            // The chosen operation comes from the picker dialog, so it is fetched
                            // into the nested unit of work before it is attached to variants.
                            XpoOperacje zamiennik = sesjaZaneg.GetObjectByKey<XpoOperacje>(slow.Operacja.Oid);

                            var okno = new PoprawIloscView();
                            // The quantity is asked for before the transaction starts; cancelling
                            // here leaves the data untouched.
                            if (okno.ShowDialog(this) != DialogResult.OK)
                            {
                                return;
                            }

                            decimal ilosc = okno.Ilosc;

                            sesjaZaneg.BeginTransaction();

                            // Collects distinct variants rather than rows. For example, rows A1
                            // and A2 of variant W1 plus B1 of W2 give two additions, one per
                            // variant.
                            var listaModyfikowanych = new System.Collections.Generic.List<XpoWarianty>();

                            foreach (var index in indexy)
                            {
                                var rekord = gridView.GetRow(index) as Baza.Tabele.Operacje.OperacjaWariantu;
                                if (rekord != null)
                                {
                                    rekord = sesjaZaneg.GetObjectByKey<Baza.Tabele.Operacje.OperacjaWariantu>(rekord.Oid);

                                    if (rekord.Wariant != null)
                                    {
                                        if (!listaModyfikowanych.Contains(rekord.Wariant))
                                        {
                                            listaModyfikowanych.Add(rekord.Wariant);
                                        }
                                    }
                                }
                            }

                            var serwis = new Alrizo.Baza.Serwisy.OperacjeWariantuSerwis(sesjaZaneg);
                            foreach (var wariant in listaModyfikowanych)
                            {
                                var nowy = serwis.DodajOperacjeDoWariantu(wariant, zamiennik);
                                // Every new entry gets the same quantity entered above.
                                nowy.Ilosc = ilosc;
                            }

                            sesjaZaneg.CommitTransaction();

                            collOperacjiWariantu.Reload();
                            MyMsgBox.Mess("Dodano operację " + zamiennik.Symbol + " / " + zamiennik.Nazwa);
                        }
                    }
                }
            }
            MyMsgBox.Wait();
        }

        private void cmdDruk_Click(object sender, EventArgs e)
        {
            PrintingSystem ps = new PrintingSystem();
            PrintableComponentLink pcl = new PrintableComponentLink(ps);
            pcl.Component = this.grid;
            // The grid is printed in landscape under a bold 13-point header.
            pcl.Landscape = true;
            PageHeaderFooter pfooter = new PageHeaderFooter();
            // The empty first entry pushes the form title into the second header slot.
            pfooter.Header.Content.Add("");
            pfooter.Header.Content.Add(this.Text);
            pfooter.Header.Font = new Font(this.Font.FontFamily, 13, FontStyle.Bold);
            pcl.PageHeaderFooter = pfooter;

            pcl.ShowPreviewDialog(this);
        }

        private void cmdEksport_Click(object sender, EventArgs e)
        {
            if (this.saveFileExcel.ShowDialog(this) != DialogResult.OK)
                return;
            string sciezka = this.saveFileExcel.FileName;
            if (sciezka != "")
            {
                // The grid's main view is written to the chosen XLSX file, which is then opened
                // with the program registered for that file type.
                this.grid.MainView.ExportToXlsx(sciezka);
                System.Diagnostics.Process.Start(sciezka);
            }
        }

        private void cmdExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cmdUsun_Click(object sender, System.EventArgs e)
        {
            if (!Alrizo.Baza.Db.Upraw.GetAuth("skladzmien")) return;

            var indexy = Alrizo.Baza.Helpers.WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(gridView);
            if (indexy.Length == 0)
            {
                MyMsgBox.Mess("Proszę zaznaczyć rekordy do zmiany");
                return;
            }

            using (var sesjaZaneg = this.sesja.BeginNestedUnitOfWork())
            {
                var serwis = new Alrizo.Baza.Serwisy.OperacjeWariantuSerwis(sesjaZaneg);
                // The confirmation names the form's operation, which is the one being removed from
                // the selected rows.
                if (MyMsgBox.NieTak("Czy jesteś pewien, że chcesz usunąć operację " + operacja.Symbol + " / " + operacja.Nazwa + " ?"))
                {
                    sesjaZaneg.BeginTransaction();

                    // The progress bar runs from 0 to the number of selected rows, one step per
                    // row.
                    MyMsgBox.ProgBar("Trwa usuwanie...", 0, indexy.Length, 1);

                    var licznik = 0;
                    foreach (var index in indexy)
                    {
                        var rekord = gridView.GetRow(index) as Baza.Tabele.Operacje.OperacjaWariantu;
                        if (rekord != null)
                        {
                            rekord = sesjaZaneg.GetObjectByKey<Baza.Tabele.Operacje.OperacjaWariantu>(rekord.Oid);
                            var wariant = rekord.Wariant;
                            if (wariant != null)
                            {
                                // Only rows that still have a variant are removed; the others
                                // still advance the counter.
                                serwis.UsunOperacjeWariantu(rekord);
                            }
                        }
                        // The counter advances for every index, skipped rows included, so the bar
                        // always reaches its end.
                        MyMsgBox.ProgBar("Trwa usuwanie...", ++licznik);
                    }

                    sesjaZaneg.CommitTransaction();

                    collOperacjiWariantu.Reload();

                    MyMsgBox.ProgBar();
                    MyMsgBox.Mess("Usunięto operację " + operacja.Symbol + " / " + operacja.Nazwa + " z " + indexy.Length.ToString() + " struktur");
                }
            }

            MyMsgBox.Wait();
        }

        private void cmdZmien_Click(object sender, System.EventArgs e)
        {
            if (!Alrizo.Baza.Db.Upraw.GetAuth("skladzmien"))
            {
                return;
            }

            var indexy = Alrizo.Baza.Helpers.WinFormGridHelper.PobierzWybraneWierszeTylkoZDanymi(gridView);
            if (indexy.Length == 0)
            {
                MyMsgBox.Mess("Proszę zaznaczyć rekordy do zmiany");
                return;
            }

            MyMsgBox.Wait("Wybierz składnik, na który chcesz zmienić wybrane");

            using (var sesjaZaneg = this.sesja.BeginNestedUnitOfWork())
            {
                operacja = sesjaZaneg.GetObjectByKey<XpoOperacje>(operacja.Oid);
                var serwis = new Alrizo.Baza.Serwisy.OperacjeWariantuSerwis(sesjaZaneg);
                // Unlike the add handler, this picker receives the form's session.
                var slow = new SlowOperacje(null, true, sesja);
                if (slow.ShowDialog(this) == DialogResult.OK)
                {
                    if (slow.Operacja != null)
                    {
                        if (MyMsgBox.NieTak("Czy jesteś pewien, że chcesz dokonać zamiany na " + slow.Operacja.Symbol + " / " + slow.Operacja.Nazwa + " ?"))
                        {
                            var zamiennik = sesjaZaneg.GetObjectByKey<XpoOperacje>(slow.Operacja.Oid);
                            var licznik = 0;
                            sesjaZaneg.BeginTransaction();
                            foreach (var index in indexy)
                            {
                                var rekord = gridView.GetRow(index) as Baza.Tabele.Operacje.OperacjaWariantu;
                                if (rekord != null)
                                {
                                    rekord = sesjaZaneg.GetObjectByKey<Baza.Tabele.Operacje.OperacjaWariantu>(rekord.Oid);

                                    // Each re-fetched row is handed to the service together with
                                    // the replacement operation; this handler does not check the
                                    // row's variant first.
                                    serwis.ZamienOperacjeWariantu(rekord, zamiennik);
                                    licznik++;
                                }
                            }
                            sesjaZaneg.CommitTransaction();

                            // licznik counts only rows that were found in the grid, so no message
                            // appears when nothing was changed.
                            if (licznik > 0)
                            {
                                MyMsgBox.Mess(String.Format("Zmieniono {0} struktur", licznik));
                            }
                        }
                    }
                }

                // Reloads whether or not the user confirmed a replacement.
                collOperacjiWariantu.Reload();
            }
            MyMsgBox.Wait();

        }

        private void initData()
        {
            // TrimEnd with an empty array strips trailing white space. For example, a symbol of
            // "AB  " and a name of "Frez" give the title "Lista produktów zawierających : (AB)
            // Frez".
            this.Text = this.Text + " : (" + operacja.Symbol.TrimEnd(Array.Empty<char>()) + ") " + operacja.Nazwa.TrimEnd(Array.Empty<char>());
            int x = operacja.Oid;

            // Criteria limits what is loaded to entries of this operation. The in-memory Filter
            // below then hides entries whose variant is not active.
            this.collOperacjiWariantu.Criteria = new GroupOperator(new BinaryOperator("Operacja.Oid", x));
            collOperacjiWariantu.Filter = new BinaryOperator("Wariant.AktywnyWariant", true);
        }
        #region metody czysto standardowe

        private void ProdSklad_Activated(object sender, EventArgs e)
        {
            // Records this form in App.CurrentForm each time it is activated.
            App.CurrentForm = this;
        }

        private void ProdSklad_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
        }

        private void ProdSklad_Load(object sender, EventArgs e)
        {
            MyMsgBox.Wait();
        }

        private void collSklad_ResolveSession(object sender, ResolveSessionEventArgs e)
        {
            // Makes the collection load from the operation's session. This lets the handlers
            // re-fetch grid rows by Oid in nested units of work of that same session.
            e.Session = sesja;
        }
        #endregion

        #region Kod wygenerowany przez Projektanta formularzy systemu Windows

        /// <summary>
        /// Wymagana metoda obsługi projektanta

        /// Nie należy modyfikować
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelControl = new DevExpress.XtraEditors.PanelControl();
            this.grid = new DevExpress.XtraGrid.GridControl();
            this.collOperacjiWariantu =
                new DevExpress.Xpo.XPCollection(this.components);
            this.gridView =
                new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colKod =
                new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNazwa =
                new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIlosc =
                new DevExpress.XtraGrid.Columns.GridColumn();
            this.collWariant =
                new DevExpress.XtraGrid.Columns.GridColumn();
            this.cmdExit = new DevExpress.XtraEditors.SimpleButton();
            this.formLay = new Alrizo.Baza.Controls.FormLay();
            this.cmdZmien = new DevExpress.XtraEditors.SimpleButton();
            this.cmdEksport = new DevExpress.XtraEditors.SimpleButton();
            this.cmdDruk = new DevExpress.XtraEditors.SimpleButton();
            this.saveFileExcel = new System.Windows.Forms.SaveFileDialog();
            this.cmdDodaj = new DevExpress.XtraEditors.SimpleButton();
            this.cmdUsun = new DevExpress.XtraEditors.SimpleButton();
            this.buttonZmienIlosc = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl)).BeginInit();
            this.panelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.collOperacjiWariantu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl
            // 
            this.panelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControl.Controls.Add(this.grid);
            this.panelControl.Location = new System.Drawing.Point(12, 22);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new System.Drawing.Size(777, 386);
            this.panelControl.TabIndex = 0;
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.DataSource = this.collOperacjiWariantu;
            this.grid.Location = new System.Drawing.Point(5, 11);
            this.grid.MainView = this.gridView;
            this.grid.Name = "grid";
            this.grid.ShowOnlyPredefinedDetails = true;
            this.grid.Size = new System.Drawing.Size(767, 370);
            this.grid.TabIndex = 0;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // collOperacjiWariantu
            // 
            this.collOperacjiWariantu.ObjectType =  typeof(Baza.Tabele.Operacje.OperacjaWariantu);
            this.collOperacjiWariantu.ResolveSession += new DevExpress.Xpo.ResolveSessionEventHandler(this.collSklad_ResolveSession);
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colKod,
            this.colNazwa,
            this.colIlosc,
            this.collWariant});
            this.gridView.GridControl = this.grid;
            this.gridView.Name = "gridView";
            this.gridView.OptionsSelection.MultiSelect = true;
            // 
            // colKod
            // 
            this.colKod.Caption = "Kod produktu";
            this.colKod.FieldName = "Towar.Kod";
            this.colKod.Name = "colKod";
            this.colKod.OptionsColumn.AllowEdit = false;
            this.colKod.OptionsColumn.ReadOnly = true;
            this.colKod.Visible = true;
            this.colKod.VisibleIndex = 0;
            this.colKod.Width = 110;
            // 
            // colNazwa
            // 
            this.colNazwa.Caption = "Nazwa produktu";
            this.colNazwa.FieldName = "Towar.Nazwa";
            this.colNazwa.Name = "colNazwa";
            this.colNazwa.OptionsColumn.AllowEdit = false;
            this.colNazwa.OptionsColumn.ReadOnly = true;
            this.colNazwa.Visible = true;
            this.colNazwa.VisibleIndex = 1;
            this.colNazwa.Width = 160;
            // 
            // colIlosc
            // 
            this.colIlosc.Caption = "Ilosc operacji";
            this.colIlosc.FieldName = "Ilosc";
            this.colIlosc.Name = "colIlosc";
            this.colIlosc.OptionsColumn.AllowEdit = false;
            this.colIlosc.OptionsColumn.ReadOnly = true;
            this.colIlosc.Visible = true;
            this.colIlosc.VisibleIndex = 3;
            this.colIlosc.Width = 148;
            // 
            // collWariant
            // 
            this.collWariant.Caption = "Wariant produktu";
            this.collWariant.FieldName = "Wariant.Nazwa";
            this.collWariant.Name = "collWariant";
            this.collWariant.OptionsColumn.AllowEdit = false;
            this.collWariant.OptionsColumn.ReadOnly = true;
            this.collWariant.Visible = true;
            this.collWariant.VisibleIndex = 2;
            this.collWariant.Width = 179;
            // 
            // cmdExit
            // 
            this.cmdExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdExit.Location = new System.Drawing.Point(795, 385);
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.Size = new System.Drawing.Size(88, 23);
            this.cmdExit.TabIndex = 1;
            this.cmdExit.Text = "&Wyjdź";
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            // 
            // formLay
            // 
            this.formLay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.formLay.AutoSize = true;
            this.formLay.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.formLay.LayName = "prodoper";
            this.formLay.Layout1 = null;
            this.formLay.Location = new System.Drawing.Point(754, -2);
            this.formLay.Name = "formLay";
            this.formLay.SaveDetailViews = true;
            this.formLay.Size = new System.Drawing.Size(143, 29);
            this.formLay.TabIndex = 2;
            this.formLay.Tree = null;
            this.formLay.View = this.gridView;
            this.formLay.wybranaKolumnaTree = null;
            // 
            // cmdZmien
            // 
            this.cmdZmien.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdZmien.Location = new System.Drawing.Point(795, 91);
            this.cmdZmien.Name = "cmdZmien";
            this.cmdZmien.Size = new System.Drawing.Size(88, 23);
            this.cmdZmien.TabIndex = 3;
            this.cmdZmien.Text = "&Zmień na";
            this.cmdZmien.Click += new System.EventHandler(this.cmdZmien_Click);
            // 
            // cmdEksport
            // 
            this.cmdEksport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEksport.Location = new System.Drawing.Point(795, 356);
            this.cmdEksport.Name = "cmdEksport";
            this.cmdEksport.Size = new System.Drawing.Size(88, 23);
            this.cmdEksport.TabIndex = 12;
            this.cmdEksport.Text = "&Eksport XLS";
            this.cmdEksport.Click += new System.EventHandler(this.cmdEksport_Click);
            // 
            // cmdDruk
            // 
            this.cmdDruk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDruk.Location = new System.Drawing.Point(795, 327);
            this.cmdDruk.Name = "cmdDruk";
            this.cmdDruk.Size = new System.Drawing.Size(88, 23);
            this.cmdDruk.TabIndex = 13;
            this.cmdDruk.Text = "&Drukuj";
            this.cmdDruk.Click += new System.EventHandler(this.cmdDruk_Click);
            // 
            // saveFileExcel
            // 
            this.saveFileExcel.DefaultExt = "XLSX";
            this.saveFileExcel.FileName = "produkty";
            this.saveFileExcel.Filter = "Excel (*.XLSX)|*.XLSX";
            this.saveFileExcel.Title = "Wskaż plik do eksportu";
            // 
            // cmdDodaj
            // 
            this.cmdDodaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDodaj.Location = new System.Drawing.Point(795, 33);
            this.cmdDodaj.Name = "cmdDodaj";
            this.cmdDodaj.Size = new System.Drawing.Size(88, 23);
            this.cmdDodaj.TabIndex = 14;
            this.cmdDodaj.Text = "&Dodaj";
            this.cmdDodaj.Click += new System.EventHandler(this.cmdDodaj_Click);
            // 
            // cmdUsun
            // 
            this.cmdUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdUsun.Location = new System.Drawing.Point(795, 62);
            this.cmdUsun.Name = "cmdUsun";
            this.cmdUsun.Size = new System.Drawing.Size(88, 23);
            this.cmdUsun.TabIndex = 15;
            this.cmdUsun.Text = "&Usuń";
            this.cmdUsun.Click += new System.EventHandler(this.cmdUsun_Click);
            // 
            // buttonZmienIlosc
            // 
            this.buttonZmienIlosc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonZmienIlosc.Location = new System.Drawing.Point(795, 120);
            this.buttonZmienIlosc.Name = "buttonZmienIlosc";
            this.buttonZmienIlosc.Size = new System.Drawing.Size(88, 23);
            this.buttonZmienIlosc.TabIndex = 16;
            this.buttonZmienIlosc.Text = "&Zmień ilość";
            this.buttonZmienIlosc.Click += new System.EventHandler(this.buttonZmienIlosc_Click);
            // 
            // ProdOper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(895, 420);
            this.Controls.Add(this.buttonZmienIlosc);
            this.Controls.Add(this.cmdUsun);
            this.Controls.Add(this.cmdDodaj);
            this.Controls.Add(this.cmdDruk);
            this.Controls.Add(this.cmdEksport);
            this.Controls.Add(this.cmdZmien);
            this.Controls.Add(this.cmdExit);
            this.Controls.Add(this.formLay);
            this.Controls.Add(this.panelControl);
            this.MinimizeBox = false;
            this.Name = "ProdOper";
            this.ShowIcon = false;
            this.Text = "Lista produktów zawierających";
            this.Activated += new System.EventHandler(this.ProdSklad_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProdSklad_FormClosing);
            this.Load += new System.EventHandler(this.ProdSklad_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl)).EndInit();
            this.panelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.collOperacjiWariantu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the XPCollection, so the collection is disposed together with the
            // form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
