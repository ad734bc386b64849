/*
 * A DevExpress dialog for entering an attachment's name, file name and category, exposed as three
 * string properties that read and write the editors directly. The constructor fills the category
 * drop-down from the global application configuration. The small button beside it opens a category
 * editor and, on OK, writes the edited list back to that configuration, saves it and refills the
 * drop-down. The Dodaj and Usuń buttons close the dialog with OK and Cancel through their
 * DialogResult settings.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Alrizo.Baza;
using System.Windows.Forms;

namespace Alrizo.GUI.Forms.Zalaczniki
{
    public class ZalacznikWidok : XtraForm
    {
        /// <summary>
        /// The category list last loaded from or saved to the global configuration; it is handed to
        /// the category editor and fills the drop-down.
        /// </summary>
        private System.Collections.Generic.List<string> _kategorie;
        private System.ComponentModel.IContainer components;

        private LayoutControl layoutControl;
        private SimpleButton sbUsun;
        private SimpleButton sbDodaj;
        private LayoutControlGroup layoutControlGroup1;

        private LayoutControlItem lciDodaj;
        private LayoutControlItem lciUsun;
        private OpenFileDialog openFileDialog;
        public TextEdit textEditNazwaPliku;
        public TextEdit TextEditNazwa;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private EmptySpaceItem emptySpaceItem1;
        private ComboBoxEdit comboBoxEditKategorie;
        private SimpleButton simpleButtonKonfigurujKategorie;
        private LayoutControlItem layoutControlItemKategoria;
        private LayoutControlItem layoutControlItem3;

        public string NazwaPliku
        {
            get => textEditNazwaPliku.Text;
            set => textEditNazwaPliku.Text = value;
        }

        public string NazwaZalacznika
        {
            get => TextEditNazwa.Text;
            set => TextEditNazwa.Text = value;
        }

        public string KategoriaZalacznika
        {
            get => comboBoxEditKategorie.Text;
            set => comboBoxEditKategorie.Text = value;
        }

        public ZalacznikWidok(bool popraw)
        {
            InitializeComponent();
            // Runs after InitializeComponent, so it overrides the Font scaling mode set there.
            AutoScaleMode = AutoScaleMode.Dpi;
            _kategorie = KonfigAplikacjiGlobalny.PobierzKonfig().ListaKategoriiZalacznikow;
            comboBoxEditKategorie.Properties.Items.AddRange(_kategorie);
        }

        private void sbDodaj_Click(object sender, System.EventArgs e)
        {
        }

        private void sbUsun_Click(object sender, System.EventArgs e)
        {
        }

        private void simpleButtonKonfigurujKategorie_Click(object sender, System.EventArgs e)
        {
            var w = new KategorieZalacznikowWidok();
            w.Kategorie = _kategorie;
            // Only an OK result changes anything; cancelling the editor leaves the list, the
            // configuration and the drop-down as they were.
            if (w.ShowDialog(this) == DialogResult.OK)
            {
                _kategorie = w.Kategorie;

                // The configuration gets the new list before zapiszSie is called, so the save
                // includes it.
                KonfigAplikacjiGlobalny.PobierzKonfig().ListaKategoriiZalacznikow = _kategorie;
                KonfigAplikacjiGlobalny.PobierzKonfig().zapiszSie();

                // Clearing first keeps old entries from being listed twice after the refill.
                comboBoxEditKategorie.Properties.Items.Clear();
                comboBoxEditKategorie.Properties.Items.AddRange(_kategorie);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZalacznikWidok));
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.sbUsun = new DevExpress.XtraEditors.SimpleButton();
            this.sbDodaj = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciDodaj = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciUsun = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.textEditNazwaPliku = new DevExpress.XtraEditors.TextEdit();
            this.TextEditNazwa = new DevExpress.XtraEditors.TextEdit();
            this.comboBoxEditKategorie = new DevExpress.XtraEditors.ComboBoxEdit();
            this.simpleButtonKonfigurujKategorie = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemKategoria = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDodaj)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUsun)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNazwaPliku.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextEditNazwa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditKategorie.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKategoria)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.textEditNazwaPliku);
            this.layoutControl.Controls.Add(this.TextEditNazwa);
            this.layoutControl.Controls.Add(this.sbUsun);
            this.layoutControl.Controls.Add(this.sbDodaj);
            this.layoutControl.Controls.Add(this.comboBoxEditKategorie);
            this.layoutControl.Controls.Add(this.simpleButtonKonfigurujKategorie);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(958, 378, 250, 350);
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(586, 126);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl1";
            // 
            // sbUsun
            // 
            this.sbUsun.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.sbUsun.Location = new System.Drawing.Point(458, 86);
            this.sbUsun.Name = "sbUsun";
            this.sbUsun.Size = new System.Drawing.Size(116, 28);
            this.sbUsun.StyleController = this.layoutControl;
            this.sbUsun.TabIndex = 8;
            this.sbUsun.Text = "&Usuń";
            this.sbUsun.Click += new System.EventHandler(this.sbUsun_Click);
            // 
            // sbDodaj
            // 
            this.sbDodaj.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.sbDodaj.Location = new System.Drawing.Point(336, 86);
            this.sbDodaj.Name = "sbDodaj";
            this.sbDodaj.Size = new System.Drawing.Size(118, 28);
            this.sbDodaj.StyleController = this.layoutControl;
            this.sbDodaj.TabIndex = 5;
            this.sbDodaj.Text = "&Dodaj";
            this.sbDodaj.Click += new System.EventHandler(this.sbDodaj_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciDodaj,
            this.lciUsun,
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.emptySpaceItem1,
            this.layoutControlItemKategoria,
            this.layoutControlItem3});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(586, 126);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lciDodaj
            // 
            this.lciDodaj.Control = this.sbDodaj;
            this.lciDodaj.CustomizationFormText = "lciBtnDodaj";
            this.lciDodaj.Location = new System.Drawing.Point(324, 74);
            this.lciDodaj.MinSize = new System.Drawing.Size(50, 26);
            this.lciDodaj.Name = "lciDodaj";
            this.lciDodaj.Size = new System.Drawing.Size(122, 32);
            this.lciDodaj.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciDodaj.Text = "lciBtnDodaj";
            this.lciDodaj.TextSize = new System.Drawing.Size(0, 0);
            this.lciDodaj.TextVisible = false;
            // 
            // lciUsun
            // 
            this.lciUsun.Control = this.sbUsun;
            this.lciUsun.CustomizationFormText = "lciUsun";
            this.lciUsun.Location = new System.Drawing.Point(446, 74);
            this.lciUsun.MinSize = new System.Drawing.Size(46, 26);
            this.lciUsun.Name = "lciUsun";
            this.lciUsun.Size = new System.Drawing.Size(120, 32);
            this.lciUsun.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciUsun.TextSize = new System.Drawing.Size(0, 0);
            this.lciUsun.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 74);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(324, 32);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Title = "Wskaż plik do dodania";
            // 
            // textEditNazwaPliku
            // 
            this.textEditNazwaPliku.Location = new System.Drawing.Point(99, 36);
            this.textEditNazwaPliku.Name = "textEditNazwaPliku";
            this.textEditNazwaPliku.Size = new System.Drawing.Size(475, 20);
            this.textEditNazwaPliku.StyleController = this.layoutControl;
            this.textEditNazwaPliku.TabIndex = 9;
            // 
            // TextEditNazwa
            // 
            this.TextEditNazwa.Location = new System.Drawing.Point(99, 12);
            this.TextEditNazwa.Name = "TextEditNazwa";
            this.TextEditNazwa.Size = new System.Drawing.Size(475, 20);
            this.TextEditNazwa.StyleController = this.layoutControl;
            this.TextEditNazwa.TabIndex = 1;
            // 
            // comboBoxEditKategorie
            // 
            this.comboBoxEditKategorie.Location = new System.Drawing.Point(99, 60);
            this.comboBoxEditKategorie.Name = "comboBoxEditKategorie";
            this.comboBoxEditKategorie.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditKategorie.Size = new System.Drawing.Size(443, 20);
            this.comboBoxEditKategorie.StyleController = this.layoutControl;
            this.comboBoxEditKategorie.TabIndex = 10;
            // 
            // simpleButtonKonfigurujKategorie
            // 
            this.simpleButtonKonfigurujKategorie.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonKonfigurujKategorie.ImageOptions.Image")));
            this.simpleButtonKonfigurujKategorie.Location = new System.Drawing.Point(546, 60);
            this.simpleButtonKonfigurujKategorie.Name = "simpleButtonKonfigurujKategorie";
            this.simpleButtonKonfigurujKategorie.Size = new System.Drawing.Size(28, 22);
            this.simpleButtonKonfigurujKategorie.StyleController = this.layoutControl;
            this.simpleButtonKonfigurujKategorie.TabIndex = 11;
            this.simpleButtonKonfigurujKategorie.Click += new System.EventHandler(this.simpleButtonKonfigurujKategorie_Click);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.TextEditNazwa;
            this.layoutControlItem1.CustomizationFormText = "Nazwa załącznika";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(566, 24);
            this.layoutControlItem1.Text = "Nazwa załącznika";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(84, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.textEditNazwaPliku;
            this.layoutControlItem2.CustomizationFormText = "Nazwa pliku";
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(566, 24);
            this.layoutControlItem2.Text = "Nazwa pliku";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(84, 13);
            // 
            // layoutControlItemKategoria
            // 
            this.layoutControlItemKategoria.Control = this.comboBoxEditKategorie;
            this.layoutControlItemKategoria.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItemKategoria.MinSize = new System.Drawing.Size(141, 24);
            this.layoutControlItemKategoria.Name = "layoutControlItemKategoria";
            this.layoutControlItemKategoria.Size = new System.Drawing.Size(534, 26);
            this.layoutControlItemKategoria.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemKategoria.Text = "Kategoria";
            this.layoutControlItemKategoria.TextSize = new System.Drawing.Size(84, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.simpleButtonKonfigurujKategorie;
            this.layoutControlItem3.Location = new System.Drawing.Point(534, 48);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(32, 26);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // ZalacznikWidok
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(586, 126);
            this.Controls.Add(this.layoutControl);
            this.MaximizeBox = false;
            this.Name = "ZalacznikWidok";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Zalacznik dane";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDodaj)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUsun)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNazwaPliku.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextEditNazwa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditKategorie.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKategoria)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Windows Form Designer generated code
    }
}
