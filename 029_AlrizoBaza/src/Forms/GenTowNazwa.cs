using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Alrizo.Baza.Forms
{
    /// <summary>
    /// A product that a CSV structure line names is missing from the warehouse: the user fills in
    /// its features and the name of the new product, which "Generuj" composes from the features.
    /// </summary>
    public class GenTowNazwa : DevExpress.XtraEditors.XtraForm
    {
        public TextBox textNazwa;
        public TextBox textGrupa;
        public TextBox textModel;
        public TextBox textTyp;
        public TextBox textGatunek;
        public TextBox textEtykieta;
        public TextBox textParam;
        public TextBox textDlugosc;
        public TextBox textSzer;
        public TextBox textGrub;
        public TextBox textNazwaTowaru;
        private Label labelNazwa;
        private Label labelGrupa;
        private Label labelModel;
        private Label labelTyp;
        private Label labelGatunek;
        private Label labelEtykieta;
        private Label labelParam;
        private Label labelDlugosc;
        private Label labelSzer;
        private Label labelGrub;
        private Label labelNazwaTowaru;
        private Label labelLinia;
        private Button cmdGeneruj;
        private Button cmdOk;
        private Button cmdAnuluj;

        /// <summary>
        /// Takes the fields of the CSV line: the element name fills "Nazwa elementu", the BOM name
        /// the product name (generated from the features when the line has none).
        /// </summary>
        public GenTowNazwa(string argKod, string argNazwaBom, string argUwagi, string argNazwa, string argElement)
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            labelLinia.Text = "Kod: " + argKod + "   Nazwa: " + argNazwa + Environment.NewLine + "Uwagi: " + argUwagi;
            textNazwa.Text = argElement;
            textNazwaTowaru.Text = string.IsNullOrWhiteSpace(argNazwaBom) ? GenerujNazwe() : argNazwaBom;
        }

        /// <summary>
        /// The features that are filled in, in order, then the dimensions as length x width x
        /// thickness, e.g. "Blat Buk 1200x600x18".
        /// </summary>
        public string GenerujNazwe()
        {
            IEnumerable<string> cechy = new[] { textNazwa, textModel, textTyp, textGatunek, textParam }
                .Select(t => t.Text.Trim()).Where(t => t.Length > 0);
            string wymiary = string.Join("x", new[] { textDlugosc, textSzer, textGrub }
                .Select(t => t.Text.Trim()).Where(t => t.Length > 0));
            if (wymiary.Length > 0)
                cechy = cechy.Concat(new[] { wymiary });
            return string.Join(" ", cechy);
        }

        private void cmdGeneruj_Click(object sender, EventArgs e)
        {
            textNazwaTowaru.Text = GenerujNazwe();
        }

        private void InitializeComponent()
        {
            this.textNazwa = new System.Windows.Forms.TextBox();
            this.labelNazwa = new System.Windows.Forms.Label();
            this.textGrupa = new System.Windows.Forms.TextBox();
            this.labelGrupa = new System.Windows.Forms.Label();
            this.textModel = new System.Windows.Forms.TextBox();
            this.labelModel = new System.Windows.Forms.Label();
            this.textTyp = new System.Windows.Forms.TextBox();
            this.labelTyp = new System.Windows.Forms.Label();
            this.textGatunek = new System.Windows.Forms.TextBox();
            this.labelGatunek = new System.Windows.Forms.Label();
            this.textEtykieta = new System.Windows.Forms.TextBox();
            this.labelEtykieta = new System.Windows.Forms.Label();
            this.textParam = new System.Windows.Forms.TextBox();
            this.labelParam = new System.Windows.Forms.Label();
            this.textDlugosc = new System.Windows.Forms.TextBox();
            this.labelDlugosc = new System.Windows.Forms.Label();
            this.textSzer = new System.Windows.Forms.TextBox();
            this.labelSzer = new System.Windows.Forms.Label();
            this.textGrub = new System.Windows.Forms.TextBox();
            this.labelGrub = new System.Windows.Forms.Label();
            this.textNazwaTowaru = new System.Windows.Forms.TextBox();
            this.labelNazwaTowaru = new System.Windows.Forms.Label();
            this.labelLinia = new System.Windows.Forms.Label();
            this.cmdGeneruj = new System.Windows.Forms.Button();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdAnuluj = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelLinia
            // 
            this.labelLinia.Location = new System.Drawing.Point(8, 8);
            this.labelLinia.Name = "labelLinia";
            this.labelLinia.Size = new System.Drawing.Size(472, 40);
            this.Controls.Add(this.labelLinia);
            // 
            // textNazwa
            // 
            this.labelNazwa.Location = new System.Drawing.Point(8, 59);
            this.labelNazwa.Name = "labelNazwa";
            this.labelNazwa.Size = new System.Drawing.Size(104, 20);
            this.labelNazwa.Text = "Nazwa elementu:";
            this.textNazwa.Location = new System.Drawing.Point(120, 56);
            this.textNazwa.Name = "textNazwa";
            this.textNazwa.Size = new System.Drawing.Size(280, 20);
            this.textNazwa.TabIndex = 0;
            this.Controls.Add(this.labelNazwa);
            this.Controls.Add(this.textNazwa);
            // 
            // textGrupa
            // 
            this.labelGrupa.Location = new System.Drawing.Point(8, 85);
            this.labelGrupa.Name = "labelGrupa";
            this.labelGrupa.Size = new System.Drawing.Size(104, 20);
            this.labelGrupa.Text = "Grupa:";
            this.textGrupa.Location = new System.Drawing.Point(120, 82);
            this.textGrupa.Name = "textGrupa";
            this.textGrupa.Size = new System.Drawing.Size(280, 20);
            this.textGrupa.TabIndex = 1;
            this.Controls.Add(this.labelGrupa);
            this.Controls.Add(this.textGrupa);
            // 
            // textModel
            // 
            this.labelModel.Location = new System.Drawing.Point(8, 111);
            this.labelModel.Name = "labelModel";
            this.labelModel.Size = new System.Drawing.Size(104, 20);
            this.labelModel.Text = "Model:";
            this.textModel.Location = new System.Drawing.Point(120, 108);
            this.textModel.Name = "textModel";
            this.textModel.Size = new System.Drawing.Size(280, 20);
            this.textModel.TabIndex = 2;
            this.Controls.Add(this.labelModel);
            this.Controls.Add(this.textModel);
            // 
            // textTyp
            // 
            this.labelTyp.Location = new System.Drawing.Point(8, 137);
            this.labelTyp.Name = "labelTyp";
            this.labelTyp.Size = new System.Drawing.Size(104, 20);
            this.labelTyp.Text = "Typ:";
            this.textTyp.Location = new System.Drawing.Point(120, 134);
            this.textTyp.Name = "textTyp";
            this.textTyp.Size = new System.Drawing.Size(280, 20);
            this.textTyp.TabIndex = 3;
            this.Controls.Add(this.labelTyp);
            this.Controls.Add(this.textTyp);
            // 
            // textGatunek
            // 
            this.labelGatunek.Location = new System.Drawing.Point(8, 163);
            this.labelGatunek.Name = "labelGatunek";
            this.labelGatunek.Size = new System.Drawing.Size(104, 20);
            this.labelGatunek.Text = "Gatunek:";
            this.textGatunek.Location = new System.Drawing.Point(120, 160);
            this.textGatunek.Name = "textGatunek";
            this.textGatunek.Size = new System.Drawing.Size(280, 20);
            this.textGatunek.TabIndex = 4;
            this.Controls.Add(this.labelGatunek);
            this.Controls.Add(this.textGatunek);
            // 
            // textEtykieta
            // 
            this.labelEtykieta.Location = new System.Drawing.Point(8, 189);
            this.labelEtykieta.Name = "labelEtykieta";
            this.labelEtykieta.Size = new System.Drawing.Size(104, 20);
            this.labelEtykieta.Text = "Etykieta:";
            this.textEtykieta.Location = new System.Drawing.Point(120, 186);
            this.textEtykieta.Name = "textEtykieta";
            this.textEtykieta.Size = new System.Drawing.Size(280, 20);
            this.textEtykieta.TabIndex = 5;
            this.Controls.Add(this.labelEtykieta);
            this.Controls.Add(this.textEtykieta);
            // 
            // textParam
            // 
            this.labelParam.Location = new System.Drawing.Point(8, 215);
            this.labelParam.Name = "labelParam";
            this.labelParam.Size = new System.Drawing.Size(104, 20);
            this.labelParam.Text = "Parametr:";
            this.textParam.Location = new System.Drawing.Point(120, 212);
            this.textParam.Name = "textParam";
            this.textParam.Size = new System.Drawing.Size(280, 20);
            this.textParam.TabIndex = 6;
            this.Controls.Add(this.labelParam);
            this.Controls.Add(this.textParam);
            // 
            // textDlugosc
            // 
            this.labelDlugosc.Location = new System.Drawing.Point(8, 241);
            this.labelDlugosc.Name = "labelDlugosc";
            this.labelDlugosc.Size = new System.Drawing.Size(104, 20);
            this.labelDlugosc.Text = "Długość:";
            this.textDlugosc.Location = new System.Drawing.Point(120, 238);
            this.textDlugosc.Name = "textDlugosc";
            this.textDlugosc.Size = new System.Drawing.Size(280, 20);
            this.textDlugosc.TabIndex = 7;
            this.Controls.Add(this.labelDlugosc);
            this.Controls.Add(this.textDlugosc);
            // 
            // textSzer
            // 
            this.labelSzer.Location = new System.Drawing.Point(8, 267);
            this.labelSzer.Name = "labelSzer";
            this.labelSzer.Size = new System.Drawing.Size(104, 20);
            this.labelSzer.Text = "Szerokość:";
            this.textSzer.Location = new System.Drawing.Point(120, 264);
            this.textSzer.Name = "textSzer";
            this.textSzer.Size = new System.Drawing.Size(280, 20);
            this.textSzer.TabIndex = 8;
            this.Controls.Add(this.labelSzer);
            this.Controls.Add(this.textSzer);
            // 
            // textGrub
            // 
            this.labelGrub.Location = new System.Drawing.Point(8, 293);
            this.labelGrub.Name = "labelGrub";
            this.labelGrub.Size = new System.Drawing.Size(104, 20);
            this.labelGrub.Text = "Grubość:";
            this.textGrub.Location = new System.Drawing.Point(120, 290);
            this.textGrub.Name = "textGrub";
            this.textGrub.Size = new System.Drawing.Size(280, 20);
            this.textGrub.TabIndex = 9;
            this.Controls.Add(this.labelGrub);
            this.Controls.Add(this.textGrub);
            // 
            // textNazwaTowaru
            // 
            this.labelNazwaTowaru.Location = new System.Drawing.Point(8, 319);
            this.labelNazwaTowaru.Name = "labelNazwaTowaru";
            this.labelNazwaTowaru.Size = new System.Drawing.Size(104, 20);
            this.labelNazwaTowaru.Text = "Nazwa towaru:";
            this.textNazwaTowaru.Location = new System.Drawing.Point(120, 316);
            this.textNazwaTowaru.Name = "textNazwaTowaru";
            this.textNazwaTowaru.Size = new System.Drawing.Size(360, 20);
            this.textNazwaTowaru.TabIndex = 10;
            this.Controls.Add(this.labelNazwaTowaru);
            this.Controls.Add(this.textNazwaTowaru);
            // 
            // cmdGeneruj
            // 
            this.cmdGeneruj.Location = new System.Drawing.Point(8, 350);
            this.cmdGeneruj.Name = "cmdGeneruj";
            this.cmdGeneruj.Size = new System.Drawing.Size(90, 23);
            this.cmdGeneruj.Text = "&Generuj";
            this.cmdGeneruj.Click += new System.EventHandler(this.cmdGeneruj_Click);
            // 
            // cmdOk
            // 
            this.cmdOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOk.Location = new System.Drawing.Point(324, 350);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(75, 23);
            this.cmdOk.Text = "&Dodaj";
            // 
            // cmdAnuluj
            // 
            this.cmdAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdAnuluj.Location = new System.Drawing.Point(405, 350);
            this.cmdAnuluj.Name = "cmdAnuluj";
            this.cmdAnuluj.Size = new System.Drawing.Size(75, 23);
            this.cmdAnuluj.Text = "&Anuluj";
            // 
            // GenTowNazwa
            // 
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(488, 381);
            this.Controls.Add(this.cmdGeneruj);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.cmdAnuluj);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GenTowNazwa";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Nowy towar ze struktury";
            this.ResumeLayout(false);
        }
    }
}
