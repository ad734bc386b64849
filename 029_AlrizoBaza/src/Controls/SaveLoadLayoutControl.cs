/*
 * A WinForms user control lets the user save, list, restore and delete named layouts of a grid
 * view or tree list, stored as text entries through XpoKonfiguracja and an XPO session. Each
 * entry's key is LayName + "_slc_" + the user's name. Extra entries append "Layout1" for the
 * layout control, or a detail view's name for the other views of the same grid. The Load handler
 * creates the session and calls initLay, which fills the combo once LayName and a target are set.
 * Each button handler calls initLay first, and saving and loading build the same keys.
 */
namespace Alrizo.Baza.Controls
{
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using global::Alrizo.Baza.Core;
    using global::Alrizo.Baza.Tabele;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraLayout;
    using global::Alrizo.Core;
    using AppTools;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Base;
    using Alrizo.Baza;

    public class SaveLoadLayoutControl : UserControl
    {
        private string layName = "";
        private string styleCurr = "";
        /// <summary>
        /// Folder under the application base directory; initLay combines it with LayName to build
        /// styleCurr.
        /// </summary>
        private string styleFolder = AppDomain.CurrentDomain.BaseDirectory + "LAY\\";
        private string styleWzr = "";
        /// <summary>
        /// Session for every configuration read, write and delete; it stays null until FormLay_Load
        /// runs outside design mode.
        /// </summary>
        private DevExpress.Xpo.Session _sesja;
        private DevExpress.XtraGrid.Columns.GridColumn _wybranaKolumna;
        private DevExpress.XtraTreeList.Columns.TreeListColumn _wybranaKolumnaTree;
        private bool err;
        /// <summary>
        /// Set only after initLay has filled the combo, so later calls return at once; while the
        /// preconditions fail, it stays false and initLay retries on each click.
        /// </summary>
        private bool init;
        private LayoutControl layout1;
        private PrintableComponentLink _printableComponentLink = new PrintableComponentLink();
        private PrintingSystem _printingSystem = new PrintingSystem();
        /// <summary>
        /// When true, every other GridView in the main view's GridControl is saved and restored
        /// under its own suffixed key.
        /// </summary>
        private bool saveDetailViews = true;
        private TreeList list;
        private GridView view;
        private System.ComponentModel.IContainer components;
        public SimpleButton btnSaveLay;
        public SimpleButton btnUser;
        private ComboBoxEdit comboBoxEdit1;
        private TextEdit textEdit1;
        private SimpleButton btnDelete;

        public SaveLoadLayoutControl()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent, so it replaces the Font scaling mode set there.
            this.AutoScaleMode = AutoScaleMode.Dpi; 
        }

        [Browsable(true)]
        public bool SaveDetailViews
        {
            get => this.saveDetailViews;
            set => this.saveDetailViews = value;
        }

        [Browsable(true)]
        public SimpleButton BtnSaveLay
        {
            get => this.btnSaveLay;
            set => this.btnSaveLay = value;
        }

        /// <summary>
        /// Exposes the btnUser field, which the designer wires to btnLoadLay_Click.
        /// </summary>
        [Browsable(true)]
        public SimpleButton BtnLoadLay
        {
            get => this.btnUser;
            set => this.btnUser = value;
        }

        [Browsable(true)]
        [Description("Nazwa pliku LAY, w którym będa pamiętane ustawienia ekranu")]
        public string LayName
        {
            get => this.layName;
            set => this.layName = value;
        }

        [Browsable(true)]
        public LayoutControl Layout1
        {
            get => this.layout1;
            set => this.layout1 = value;
        }

        private string nazwaDomyslnegoKonfigu => this.layName + "Domyslny";

        public PrintableComponentLink PrintableComponentLink => this._printableComponentLink;

        [Browsable(true)]
        [Description("Nazwa widoku który będzie pamiętany")]
        public TreeList Tree
        {
            get => this.list;
            set => this.list = value;
        }

        [Browsable(true)]
        [Description("Nazwa widoku który będzie pamiętany")]
        public GridView View
        {
            get => this.view;
            set => this.view = value;
        }

        protected GridColumn wybranaKolumna
        {
            get => this._wybranaKolumna;
            set => this._wybranaKolumna = value;
        }

        public TreeListColumn wybranaKolumnaTree
        {
            get => this._wybranaKolumnaTree;
            set => this._wybranaKolumnaTree = value;
        }

        /// <summary>
        /// Saves under the name typed in textEdit1, and does nothing when that name is empty. If
        /// the combo already lists the name, it overwrites only when MyMsgBox.NieTak returns true.
        /// For example, LayName "Faktury" and text "Moj" give the key "Faktury_slc_Moj". The combo
        /// is reloaded afterwards so a new name appears.
        /// </summary>
        public void btnSaveLay_Click(System.Object sender, System.EventArgs e)
        {
            this.initLay();
            if (this.err)
            {
                return;
            }

            if (string.IsNullOrEmpty(textEdit1.Text)) 
                return;

            if (comboBoxEdit1.Properties.Items.OfType<string>().Any(x => x == textEdit1.Text))
            {
                if (AppTools.MyMsgBox.NieTak("Konfiguracja o podanej nazwie już istnieje. Czy nadpisać?"))
                {
                    this.zapiszWKonfigu(this.layName + "_slc_" + textEdit1.Text);
                    ZaladujZapisaneWidoki();
                }
                return;
            }
             
            this.zapiszWKonfigu(this.layName + "_slc_" + textEdit1.Text);
            ZaladujZapisaneWidoki();
        }

        public void btnLoadLay_Click(System.Object sender, System.EventArgs e)
        {
            this.initLay();
            if (this.err)
            {
                return;
            }
            
            // Removes the current columns so the restored layout supplies them. View may be null
            // when only a tree list or layout is bound.
            View?.Columns.Clear();
            // The key comes from the combo text; an empty selection yields just LayName + "_slc_".
            this.ZaladujKonfig(this.layName + "_slc_" + comboBoxEdit1.Text);


        }

        /// <summary>
        /// Lists the user's saved names by prefix query, drops suffixed companion entries, then
        /// strips the prefix. The extra 5 is the length of "_slc_": "Faktury_slc_Moj" minus 7 + 5
        /// characters leaves "Moj".
        /// </summary>
        public void ZaladujZapisaneWidoki()
        {
            var nazwy = XpoKonfiguracja.ZwrocNazwyKonfiguZaczynajaceSieOd(this.layName + "_slc_", this._sesja);
            // Materialized once so the same array can serve as the lookup set inside
            // JestWpisemDodatkowym.
            var wszystkie = nazwy.ToArray();
            nazwy = wszystkie.Where(x => !this.JestWpisemDodatkowym(x, wszystkie)).ToArray();
            nazwy = nazwy.Select(x => x.Substring(this.layName.Length + 5)).ToArray();
            comboBoxEdit1.Properties.Items.Clear();
            comboBoxEdit1.Properties.Items.AddRange(nazwy);
            comboBoxEdit1.Refresh();
        }

        /// <summary>
        /// True when the name ends with "Layout1" or with the name of another GridView in the grid,
        /// and the name without that suffix is itself stored. With "X_slc_A" and "X_slc_ALayout1"
        /// stored, only the second counts as extra. A name "X_slc_BLayout1" with no "X_slc_B" entry
        /// stays listed. Empty suffixes and names no longer than the suffix never match.
        /// </summary>
        private bool JestWpisemDodatkowym(string nazwa, string[] wszystkie)
        {
            var sufiksy = new[] { "Layout1" }.AsEnumerable();
            if (this.view != null && this.view.GridControl != null)
                sufiksy = sufiksy.Concat(this.view.GridControl.ViewCollection.OfType<GridView>().Where(v => v != this.view).Select(v => v.Name));
            return sufiksy.Any(s => !string.IsNullOrEmpty(s) && nazwa.Length > s.Length
                && nazwa.EndsWith(s, StringComparison.Ordinal)
                && wszystkie.Contains(nazwa.Substring(0, nazwa.Length - s.Length)));
        }

        /// <summary>
        /// Restores in three steps from one base key: the main view or tree, then the layout
        /// control from key + "Layout1", then each detail view from key + its Name. Detail views
        /// are read with zwrocKonfig and Db.Mag.Operator, while the other two entries use
        /// zwrocKonfigOgolny.
        /// </summary>
        public void ZaladujKonfig(string nazwakonfigu)
        {
            string konfig = XpoKonfiguracja.zwrocKonfigOgolny(this._sesja, nazwakonfigu);
            // A null or empty entry leaves the main view or tree as it is.
            if (!string.IsNullOrEmpty(konfig))
                this.zaladujKonfig(konfig);
            if (this.layout1 != null)
            {
                 
                konfig = XpoKonfiguracja.zwrocKonfigOgolny(this._sesja, nazwakonfigu + "Layout1");
                if (konfig != null)
                    this.zaladujKonfigDlaLayout(konfig, this.layout1);
            }

            if (this.view != null && this.SaveDetailViews)
            {
                var grid = this.view.GridControl;
                if (grid != null)
                {
                    foreach (GridView v1 in grid.ViewCollection)
                    {
                        if (v1 != this.view)
                        {
                            string nazwaKonfigu = nazwakonfigu + v1.Name;
                            var konfiguracja = XpoKonfiguracja.zwrocKonfig(this._sesja, nazwaKonfigu, Db.Mag.Operator);
                            if (!string.IsNullOrEmpty(konfiguracja))
                            {
                                // The text is written through the StreamWriter and the stream is
                                // rewound so the restore reads from the start. Disposing the
                                // writer also disposes the stream.
                                var memoryStream = new MemoryStream();
                                using (StreamWriter writer = new StreamWriter(memoryStream))
                                {
                                    writer.Write(konfiguracja);
                                    writer.Flush();
                                    memoryStream.Position = 0;

                                    // Text carrying the LayoutVersion 2.00 property was written
                                    // with GetStoreOptionsForSaveLayout and is restored with the
                                    // matching options. Any other text uses the view's default
                                    // restore.
                                    if (konfiguracja.Contains("<property name=\"#LayoutVersion\">2.00</property>"))
                                            v1.RestoreLayoutFromStream(memoryStream, GetStoreOptionsForRestoreLayout());
                                    else
                                        v1.RestoreLayoutFromStream(memoryStream);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Skipped in the designer. The session must exist before initLay, because
        /// ZaladujZapisaneWidoki queries through it.
        /// </summary>
        private void FormLay_Load(Object sender, System.EventArgs e)
        {
            if (this.DesignMode)
                return;
            
            this._sesja = FabrykaSesjiXpo.PobierzNowaSesje();
            

            this.initLay();
        }

        /// <summary>
        /// Restore options: current columns missing from the stored layout are kept
        /// (AddNewColumns). Stored columns missing from the view are added rather than discarded
        /// (RemoveOldColumns false).
        /// </summary>
        private static OptionsLayoutGrid GetStoreOptionsForRestoreLayout()
        {
            var g = new OptionsLayoutGrid();
            g.StoreAppearance = true;
            g.StoreVisualOptions = true;

            g.Columns.AddNewColumns = true;
            g.Columns.RemoveOldColumns = false;
            g.Columns.StoreAppearance = true;
            g.Columns.StoreLayout = true;
            g.Columns.StoreAllOptions = true;
            
            
            return g;
        }

        /// <summary>
        /// Stamps LayoutVersion "2.00", which is the marker the load paths check before choosing
        /// GetStoreOptionsForRestoreLayout.
        /// </summary>
        private static OptionsLayoutGrid GetStoreOptionsForSaveLayout()
        {
            var g = new OptionsLayoutGrid();
            g.LayoutVersion = "2.00";
            g.StoreAppearance = true;
            g.StoreVisualOptions = true;

            g.Columns.StoreAppearance = true;
            g.Columns.StoreLayout = true;
            g.Columns.StoreAllOptions = true;
            g.StoreAllOptions = true;

            return g;
        }

        /// <summary>
        /// Binds the control once its targets are known. It gives up quietly, leaving init false,
        /// until LayName is set and a view, tree or layout is assigned.
        /// </summary>
        private void initLay()
        {
            if (this.init)
            {
                return;
            }

            // && binds tighter than ||, so this reads: LayName empty, or all three targets null.
            if (this.layName == "" || this.view == null && this.list == null && this.layout1 == null)
            {
                return;
            }

            if (!this.DesignMode)
                this.styleCurr = this.styleFolder + $"{this.layName}.lay";
            this.ZaladujZapisaneWidoki();
            this.init = true; 
        }


        /// <summary>
        /// Only one target is restored: the grid view when set, otherwise the tree list. This
        /// matches the preference order zapiszWKonfigu uses.
        /// </summary>
        private void zaladujKonfig(string konfig)
        {
            var memoryStream = new MemoryStream();
            using (StreamWriter writer = new StreamWriter(memoryStream))
            {
                writer.Write(konfig);
                writer.Flush();
                memoryStream.Position = 0;
                if (this.view != null)
                {

                    if (konfig.Contains("<property name=\"#LayoutVersion\">2.00</property>"))
                        this.view.RestoreLayoutFromStream(memoryStream, GetStoreOptionsForRestoreLayout());
                    else
                        this.view.RestoreLayoutFromStream(memoryStream);
                }
                else if (this.list != null)
                {
                    if (konfig.Contains("<property name=\"#LayoutVersion\">2.00</property>"))
                        this.list.RestoreLayoutFromStream(memoryStream, GetStoreOptionsForRestoreLayout());
                    else
                        this.list.RestoreLayoutFromStream(memoryStream);
                }

                writer.Close(); 
            }
        }

        /// <summary>
        /// Turns on restoring of captions, texts, paddings, spacings and appearances before
        /// reading. DiscardOldItems false keeps items that are absent from the stored layout.
        /// </summary>
        private void zaladujKonfigDlaLayout(string konfig, LayoutControl layout)
        {
            var memoryStream = new MemoryStream();
            using (StreamWriter writer = new StreamWriter(memoryStream))
            {
                writer.Write(konfig);
                writer.Flush();
                memoryStream.Position = 0;
                if (layout != null)
                {
                    layout.OptionsSerialization.DiscardOldItems = false;
                    layout.OptionsSerialization.RestoreAppearanceItemCaption = true;
                    layout.OptionsSerialization.RestoreAppearanceTabPage = true;
                    layout.OptionsSerialization.RestoreGroupPadding = true;
                    layout.OptionsSerialization.RestoreGroupSpacing = true;
                    layout.OptionsSerialization.RestoreLayoutGroupAppearanceGroup = true;
                    layout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = true;
                    layout.OptionsSerialization.RestoreLayoutItemPadding = true;
                    layout.OptionsSerialization.RestoreLayoutItemSpacing = true;
                    layout.OptionsSerialization.RestoreLayoutItemText = true;
                    layout.OptionsSerialization.RestoreTabbedGroupPadding = true;
                    layout.OptionsSerialization.RestoreTabbedGroupSpacing = true;
                    layout.OptionsSerialization.RestoreTextToControlDistance = true;
                    layout.RestoreLayoutFromStream(memoryStream);
                }


                writer.Close();
            }
        }

        /// <summary>
        /// Writes the main view, or otherwise the tree list, under the base key. Then it writes
        /// each detail view under key + view Name when SaveDetailViews is set, and layout1 under
        /// key + "Layout1". These keys must stay in step with ZaladujKonfig and
        /// JestWpisemDodatkowym. With no view or tree, an empty string is stored under the base
        /// key.
        /// </summary>
        private void zapiszWKonfigu(string nazwaKonfigu)
        {
            var memoryStream = new MemoryStream();
            using (var streamReader = new StreamReader(memoryStream))
            {
                if (this.view != null)
                {
                    // Sets the version on the view's own options as well as on the options passed
                    // to the save call.
                    this.view.OptionsLayout.LayoutVersion = "2.00";
                    view.SaveLayoutToStream(memoryStream, GetStoreOptionsForSaveLayout()); 
                }
                else if (this.list != null)
                {
                    this.list.OptionsLayout.LayoutVersion = "2.00";
                    list.SaveLayoutToStream(memoryStream, GetStoreOptionsForSaveLayout()); 
                }

                // Rewound so the reader returns the whole serialized layout.
                memoryStream.Position = 0;

                XpoKonfiguracja.zapiszKonfig(_sesja, nazwaKonfigu, streamReader.ReadToEnd()); 
            }

            if (this.view != null && this.SaveDetailViews)
            {
                var grid = this.view.GridControl;
                if (grid != null)
                {
                    foreach (GridView v1 in grid.ViewCollection)
                    {
                        if (v1 != this.view)
                        {
                            // Each detail view gets a fresh stream and its own key, e.g.
                            // "Faktury_slc_MojgridView2" for a view named gridView2.
                            memoryStream = new MemoryStream();
                            using (var streamReader = new StreamReader(memoryStream))
                            {
                                v1.SaveLayoutToStream(memoryStream, GetStoreOptionsForSaveLayout());
                                string nazwaKonfiguWidoku = nazwaKonfigu + v1.Name;
                                memoryStream.Position = 0;
                                XpoKonfiguracja.zapiszKonfig(_sesja, nazwaKonfiguWidoku, streamReader.ReadToEnd());
                            }
                        }
                    }
                }
            }
            if (layout1 != null)
            {
                
                layout1.LayoutVersion = "2.00";
                // Set before saving as well as before restoring in zaladujKonfigDlaLayout.
                layout1.OptionsSerialization.DiscardOldItems = false;
                memoryStream = new MemoryStream();
                using (var streamReader = new StreamReader(memoryStream))
                {
                    layout1.SaveLayoutToStream(memoryStream);
                    memoryStream.Position = 0;
                    XpoKonfiguracja.zapiszKonfig(_sesja, nazwaKonfigu + "Layout1", streamReader.ReadToEnd());
                }
            }
        }

        /// <summary>
        /// Deletes the entry named in the combo only when MyMsgBox.NieTak returns true. The list is
        /// reloaded in either case.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            this.initLay();
            if (this.err)
                return; 

            if (MyMsgBox.NieTak("Czy na pewno chcesz usunąć widok o nazwie " + this.comboBoxEdit1.Text))
            {
                this.UsunKonfig(this.layName + "_slc_" + this.comboBoxEdit1.Text);
            }
            ZaladujZapisaneWidoki();
        }

        private void UsunKonfig(string nazwaKonfigu)
        {
            XpoKonfiguracja.UsunKonfig(nazwaKonfigu, this._sesja);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: builds the combo, text box and three buttons, wires their Click
        /// handlers, and hooks Load to FormLay_Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveLoadLayoutControl));
            this.btnSaveLay = new DevExpress.XtraEditors.SimpleButton();
            this.btnUser = new DevExpress.XtraEditors.SimpleButton();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSaveLay
            // 
            this.btnSaveLay.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveLay.Image")));
            this.btnSaveLay.Location = new System.Drawing.Point(305, 3);
            this.btnSaveLay.Name = "btnSaveLay";
            this.btnSaveLay.Size = new System.Drawing.Size(24, 25);
            this.btnSaveLay.TabIndex = 10;
            this.btnSaveLay.ToolTip = "Zapis wyglądu okna";
            this.btnSaveLay.Click += new System.EventHandler(this.btnSaveLay_Click);
            // 
            // btnUser
            // 
            this.btnUser.Image = ((System.Drawing.Image)(resources.GetObject("btnUser.Image")));
            this.btnUser.Location = new System.Drawing.Point(124, 3);
            this.btnUser.Name = "btnUser";
            this.btnUser.Size = new System.Drawing.Size(24, 25);
            this.btnUser.TabIndex = 12;
            this.btnUser.ToolTip = "Przywracanie zapamiętanego wyglądu użytkownika";
            this.btnUser.Click += new System.EventHandler(this.btnLoadLay_Click);
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.Location = new System.Drawing.Point(3, 8);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Size = new System.Drawing.Size(115, 20);
            this.comboBoxEdit1.TabIndex = 13;
            // 
            // textEdit1
            // 
            this.textEdit1.Location = new System.Drawing.Point(184, 8);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(115, 20);
            this.textEdit1.TabIndex = 14;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(154, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(24, 25);
            this.btnDelete.TabIndex = 15;
            this.btnDelete.Text = "-";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // SaveLoadLayoutControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.textEdit1);
            this.Controls.Add(this.comboBoxEdit1);
            this.Controls.Add(this.btnUser);
            this.Controls.Add(this.btnSaveLay);
            this.Name = "SaveLoadLayoutControl";
            this.Size = new System.Drawing.Size(332, 31);
            this.Load += new System.EventHandler(this.FormLay_Load);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
