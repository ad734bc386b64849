/*
 * Lets the user define extra fields for one of several persisted business types, then compiles
 * them into a subclass library. The combo box picks the base type and rebuilds the shared class
 * description (opisKlasy), which the add, edit and delete buttons change while keeping listBoxPola
 * in step with it. That description can be saved to or loaded from an XML file. Generuj then
 * produces source from it, optionally lets the user edit that source, builds a DLL and stores a
 * small XML record naming the new class and library in the general settings.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using AppTools;
using DevExpress.XtraEditors;

namespace Generator.Forms
{
    public class NowePola : DevExpress.XtraEditors.XtraForm
    {
        private System.Windows.Forms.ListBox listBoxPola;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonGeneruj;
        private System.Windows.Forms.Button buttonZapiszKonfig;
        private System.Windows.Forms.Button buttonWczytajKonfig;
        private System.Windows.Forms.Button buttonDodaj;
        private System.Windows.Forms.Button buttonEdytuj;
        private System.Windows.Forms.Button buttonUsun;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Each entry must match a case in comboBoxRozszerzanyTyp_SelectedIndexChanged, or
        /// selecting it leaves typPrzodka unchanged.
        /// </summary>
        string[] dostepneTypy = { "XpoProdukty", "XpoTowary", "XpoWarianty", "XpoWydzialy", "XpoZlecenia", "XpoSkladniki", "XpoGrupaCen" };
        /// <summary>
        /// Shared by every handler and replaced whenever the base type changes or a configuration
        /// is loaded.
        /// </summary>
        Generator.OpisyKlas.OpisKlasy opisKlasy;
        /// <summary>
        /// Starts as XpoZlecenia to match SelectedIndex 4, which the constructors pick in
        /// dostepneTypy.
        /// </summary>
        Type typPrzodka = typeof(Alrizo.Baza.Tabele.XpoZlecenia);
        private Button buttonUsunKonfigi;
        private Label label2;
        private ComboBox comboBoxRozszerzanyTyp;

        public NowePola()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            listBoxPola.ValueMember = "NazwaPola";
            comboBoxRozszerzanyTyp.Items.AddRange(dostepneTypy);
            // Changing the index from -1 to 4 raises SelectedIndexChanged, which is already wired,
            // so opisKlasy is built for XpoZlecenia before the form is shown.
            comboBoxRozszerzanyTyp.SelectedIndex = 4;
        }

        public NowePola(System.Windows.Forms.Form parent)
        {
            // MdiParent is set before the controls are created, so the form opens as an MDI child.
            MdiParent = parent;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            listBoxPola.ValueMember = "NazwaPola";
            comboBoxRozszerzanyTyp.Items.AddRange(dostepneTypy);
            comboBoxRozszerzanyTyp.SelectedIndex = 4;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listBoxPola = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonGeneruj = new System.Windows.Forms.Button();
            this.buttonZapiszKonfig = new System.Windows.Forms.Button();
            this.buttonWczytajKonfig = new System.Windows.Forms.Button();
            this.buttonDodaj = new System.Windows.Forms.Button();
            this.buttonEdytuj = new System.Windows.Forms.Button();
            this.buttonUsun = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.buttonUsunKonfigi = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxRozszerzanyTyp = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // listBoxPola
            // 
            this.listBoxPola.HorizontalScrollbar = true;
            this.listBoxPola.Location = new System.Drawing.Point(8, 78);
            this.listBoxPola.Name = "listBoxPola";
            this.listBoxPola.Size = new System.Drawing.Size(304, 238);
            this.listBoxPola.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 24);
            this.label1.TabIndex = 1;
            this.label1.Text = "Nowe pola";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // buttonGeneruj
            // 
            this.buttonGeneruj.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonGeneruj.Location = new System.Drawing.Point(144, 356);
            this.buttonGeneruj.Name = "buttonGeneruj";
            this.buttonGeneruj.Size = new System.Drawing.Size(136, 26);
            this.buttonGeneruj.TabIndex = 2;
            this.buttonGeneruj.Text = "Generuj";
            this.buttonGeneruj.Click += new System.EventHandler(this.buttonGeneruj_Click);
            // 
            // buttonZapiszKonfig
            // 
            this.buttonZapiszKonfig.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonZapiszKonfig.Location = new System.Drawing.Point(280, 356);
            this.buttonZapiszKonfig.Name = "buttonZapiszKonfig";
            this.buttonZapiszKonfig.Size = new System.Drawing.Size(136, 26);
            this.buttonZapiszKonfig.TabIndex = 3;
            this.buttonZapiszKonfig.Text = "Zapisz konfig";
            this.buttonZapiszKonfig.Click += new System.EventHandler(this.buttonZapiszKonfig_Click);
            // 
            // buttonWczytajKonfig
            // 
            this.buttonWczytajKonfig.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonWczytajKonfig.Location = new System.Drawing.Point(8, 356);
            this.buttonWczytajKonfig.Name = "buttonWczytajKonfig";
            this.buttonWczytajKonfig.Size = new System.Drawing.Size(136, 26);
            this.buttonWczytajKonfig.TabIndex = 4;
            this.buttonWczytajKonfig.Text = "Wczytaj konfig";
            this.buttonWczytajKonfig.Click += new System.EventHandler(this.buttonWczytajKonfig_Click);
            // 
            // buttonDodaj
            // 
            this.buttonDodaj.Location = new System.Drawing.Point(328, 121);
            this.buttonDodaj.Name = "buttonDodaj";
            this.buttonDodaj.Size = new System.Drawing.Size(75, 24);
            this.buttonDodaj.TabIndex = 5;
            this.buttonDodaj.Text = "Dodaj";
            this.buttonDodaj.Click += new System.EventHandler(this.buttonDodaj_Click);
            // 
            // buttonEdytuj
            // 
            this.buttonEdytuj.Location = new System.Drawing.Point(328, 181);
            this.buttonEdytuj.Name = "buttonEdytuj";
            this.buttonEdytuj.Size = new System.Drawing.Size(75, 25);
            this.buttonEdytuj.TabIndex = 6;
            this.buttonEdytuj.Text = "Edytuj";
            this.buttonEdytuj.Click += new System.EventHandler(this.buttonEdytuj_Click);
            // 
            // buttonUsun
            // 
            this.buttonUsun.Location = new System.Drawing.Point(328, 241);
            this.buttonUsun.Name = "buttonUsun";
            this.buttonUsun.Size = new System.Drawing.Size(75, 25);
            this.buttonUsun.TabIndex = 7;
            this.buttonUsun.Text = "Usuń";
            this.buttonUsun.Click += new System.EventHandler(this.buttonUsun_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xml";
            // 
            // buttonUsunKonfigi
            // 
            this.buttonUsunKonfigi.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonUsunKonfigi.Location = new System.Drawing.Point(120, 322);
            this.buttonUsunKonfigi.Name = "buttonUsunKonfigi";
            this.buttonUsunKonfigi.Size = new System.Drawing.Size(176, 26);
            this.buttonUsunKonfigi.TabIndex = 8;
            this.buttonUsunKonfigi.Text = "Usuń starą konfigurację";
            this.buttonUsunKonfigi.Click += new System.EventHandler(this.buttonUsunKonfigi_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 24);
            this.label2.TabIndex = 9;
            this.label2.Text = "Rozszerzany typ:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxRozszerzanyTyp
            // 
            this.comboBoxRozszerzanyTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRozszerzanyTyp.Location = new System.Drawing.Point(112, 9);
            this.comboBoxRozszerzanyTyp.Name = "comboBoxRozszerzanyTyp";
            this.comboBoxRozszerzanyTyp.Size = new System.Drawing.Size(200, 21);
            this.comboBoxRozszerzanyTyp.TabIndex = 10;
            this.comboBoxRozszerzanyTyp.SelectedIndexChanged += new System.EventHandler(this.comboBoxRozszerzanyTyp_SelectedIndexChanged);
            // 
            // NowePola
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(416, 390);
            this.Controls.Add(this.comboBoxRozszerzanyTyp);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonUsunKonfigi);
            this.Controls.Add(this.buttonUsun);
            this.Controls.Add(this.buttonEdytuj);
            this.Controls.Add(this.buttonDodaj);
            this.Controls.Add(this.buttonWczytajKonfig);
            this.Controls.Add(this.buttonZapiszKonfig);
            this.Controls.Add(this.buttonGeneruj);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBoxPola);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "NowePola";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Nowe pola";
            this.ResumeLayout(false);

        }

        private void buttonDodaj_Click(object sender, System.EventArgs e)
        {
            Generator.OpisyKlas.OpisPola opis = new Generator.OpisyKlas.OpisPola();
            // The dialog gets the whole field list along with the new empty description, which it
            // fills in.
            DodajPole dp = new DodajPole(opisKlasy.OpisyPol, opis);
            // Only on OK is the field added, to the model and the list box alike; cancelling
            // discards it.
            if (dp.ShowDialog(this) == DialogResult.OK)
            {
                opisKlasy.OpisyPol.Add(opis);
                listBoxPola.Items.Add(opis);
            }
        }

        private void buttonEdytuj_Click(object sender, System.EventArgs e)
        {
            Generator.OpisyKlas.OpisPola opis = (Generator.OpisyKlas.OpisPola)listBoxPola.SelectedItem;
            // The dialog edits the selected object in place, and the list box holds that same
            // reference, so the dialog result is not checked.
            DodajPole dp = new DodajPole(opisKlasy.OpisyPol, opis);
            if (opis == null)
            {
                MessageBox.Show("Nie wybrano elementu", "Uwaga");
                return;
            }
            dp.ShowDialog();
        }

        private void buttonUsun_Click(object sender, System.EventArgs e)
        {
            Generator.OpisyKlas.OpisPola opis = (Generator.OpisyKlas.OpisPola)listBoxPola.SelectedItem;
            if (opis == null)
            {
                MessageBox.Show("Nie wybrano elementu", "Uwaga");
                return;
            }
            if (MyMsgBox.TakNie("Czy na pewno chcesz usunąć?"))
            {
                // The item is removed from both collections, so the generated class and the
                // visible list stay the same.
                opisKlasy.OpisyPol.Remove(opis);
                listBoxPola.Items.Remove(opis);
            }
        }

        private void buttonWczytajKonfig_Click(object sender, System.EventArgs e)
        {
            openFileDialog1.Title = "Wskaż plik z konfiguracją";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The old description is dropped before parsing, so a failed load leaves a fresh
                // or partly filled one rather than the previous one.
                opisKlasy = new Generator.OpisyKlas.OpisKlasy();
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external DTDs and entities named in the file are not
                    // fetched.
                    doc.XmlResolver = null;
                    doc.Load(openFileDialog1.FileName);
                    opisKlasy.zdeserializujSie(doc);
                }
                catch (Exception ex)
                {
                    MyMsgBox.Uwaga("Błąd wczytania konfiguracji", ex.ToString(), FmUwaga.RodzajKomunikatu.Błąd);
                }
                // This runs even after a load error and shows whatever fields were read. The combo
                // box and typPrzodka are not changed, so they may not match the loaded
                // NazwaRodzica.
                Text = "Nowe pola: "+opisKlasy.NazwaRodzica;
                listBoxPola.ValueMember = "NazwaPola";
                listBoxPola.Items.Clear();
                listBoxPola.Items.AddRange(opisKlasy.OpisyPol.ToArray());
            }
        }

        private void buttonZapiszKonfig_Click(object sender, System.EventArgs e)
        {
            saveFileDialog1.Title = "Wskaż gdzie zapisać konfiguracje";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                XmlDocument doc = opisKlasy.zserializujSie();
                try
                {
                    doc.Save(saveFileDialog1.FileName);
                }
                catch (Exception ex)
                {
                    MyMsgBox.Uwaga("Błąd zapisu konfiguracji", ex.ToString(), FmUwaga.RodzajKomunikatu.Błąd);
                }
            }
        }

        private void buttonGeneruj_Click(object sender, System.EventArgs e)
        {
            // Relative paths used later, such as the bare library names in DodatkoweBiblioteki,
            // then resolve against the application folder.
            System.Environment.CurrentDirectory = System.Windows.Forms.Application.StartupPath + "\\";
            // Takes the last dotted segment, for example "Alrizo.Baza.Tabele.XpoZlecenia" gives
            // "XpoZlecenia". A name with no dot is used whole.
            string[] a1 = opisKlasy.NazwaRodzica.Split('.');
            string nazwaKlasyWynikowej = a1[a1.Length - 1];
            // The tick count makes each build's class name unique, for example "XpoZlecenia"
            // followed by the current ticks, while the DLL file name stays fixed.
            opisKlasy.NazwaKlasy = typPrzodka.Name + DateTime.Now.Ticks.ToString();
            BuisnessObjectGenerator generator = new BuisnessObjectGenerator();
            generator.DefinicjaKlasy = opisKlasy;
            // The generated files are keyed by file name; the class source is found under
            // NazwaKlasy + ".cs".
            System.Collections.Hashtable h = generator.generateCode();
            try
            {

                GeneratorBiblioteki generatorBiblioteki = new GeneratorBiblioteki();
                generatorBiblioteki.NazwaBibliotekiWyjsciowej = System.Windows.Forms.Application.StartupPath + "\\" + nazwaKlasyWynikowej + ".dll";
                generatorBiblioteki.DefinicjaKlasy = opisKlasy;
                if (MyMsgBox.TakNie("Czy chcesz zmodyfikować kod?"))
                {

                    EdycjaKodu okno = new EdycjaKodu();
                    string kod = (string)h[opisKlasy.NazwaKlasy + ".cs"];
                    okno.Kod = kod;
                    if (okno.ShowDialog(this) == DialogResult.OK)
                    {
                        // Only on OK does the edited text replace the generated source; otherwise
                        // the generated code is compiled unchanged.
                        h[opisKlasy.NazwaKlasy + ".cs"] = okno.Kod;
                    }
                    
                }
                generatorBiblioteki.Pliki = h;
                generatorBiblioteki.generuj();
                // This builds <root><class name="Namespace.NazwaKlasy"
                // library="XpoZlecenia.dll"/></root>, which records which class to load from which
                // library.
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement("root");
                doc.AppendChild(root);
                XmlElement el = doc.CreateElement("class");
                root.AppendChild(el);
                XmlAttribute att1 = doc.CreateAttribute("name");
                att1.Value = opisKlasy.NameSpace + "." + opisKlasy.NazwaKlasy;
                el.Attributes.Append(att1);
                XmlAttribute att2 = doc.CreateAttribute("library");
                att2.Value = nazwaKlasyWynikowej + ".dll";
                el.Attributes.Append(att2);
                try
                {
                    // The document is saved to memory and read back to turn it into a string for
                    // the settings table.
                    MemoryStream ms = new MemoryStream();
                    doc.Save(ms);
                    ms.Position = 0;
                    StreamReader sr = new StreamReader(ms);
                    string cfg = sr.ReadToEnd();
                    sr.Close();
                    
                    // The settings key comes from NazwaRodzica, for example
                    // "XpoZleceniaBiblioteka", the same name the DLL is given.
                    string nazwaBiblioteki = nazwaKlasyWynikowej + "Biblioteka";
                    // This uses the default XPO session. Its own try block reports a failed save
                    // apart from a failed build, and the success message appears only after the
                    // save.
                    Alrizo.Baza.Tabele.XpoKonfiguracja.zapiszKonfigOgolny(DevExpress.Xpo.Session.DefaultSession, nazwaBiblioteki, cfg);
                    MessageBox.Show("Generowanie biblioteki zakończyło się sukcesem", "Info");
                }
                catch (Exception ex)
                {
                    MyMsgBox.Uwaga("Błąd zapisu konfiga", ex.ToString(), FmUwaga.RodzajKomunikatu.Błąd);
                }
            }
            catch (Exception ex)
            {
                MyMsgBox.Uwaga("Nieudana próba generowania biblioteki", ex.ToString(), FmUwaga.RodzajKomunikatu.Błąd);
            }
        }

        private void buttonUsunKonfigi_Click(object sender, EventArgs e)
        {
            // Uses the same last-segment rule as Generuj, so it targets the files that Generuj
            // produced for the current NazwaRodzica.
            string[] a1 = opisKlasy.NazwaRodzica.Split('.');
            string nazwaKlasyWynikowej = a1[a1.Length - 1];
            if (MyMsgBox.TakNie("Czy na pewno chcesz usunąć?"))
            {
                // Deleting the XML file is not guarded; only the DLL deletion is caught, since
                // deleting a library the process has loaded fails.
                if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\Konfigi\\" + nazwaKlasyWynikowej + ".xml"))
                {
                    File.Delete(System.Windows.Forms.Application.StartupPath + "\\Konfigi\\" + nazwaKlasyWynikowej + ".xml");
                }
                if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\" + nazwaKlasyWynikowej + ".dll"))
                {
                    
                    try
                    {
                        File.Delete(System.Windows.Forms.Application.StartupPath + "\\" + nazwaKlasyWynikowej + ".dll");
                    }
                    catch (Exception ex)
                    {
                        MyMsgBox.Uwaga("Bilioteka jest używana przez inny program", ex.ToString(), FmUwaga.RodzajKomunikatu.Błąd);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Each change of type starts a new description from scratch, so any fields not yet saved
        /// are discarded and the list is emptied.
        /// </summary>
        private void comboBoxRozszerzanyTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboBoxRozszerzanyTyp.Text)
            {
                case "XpoProdukty":
                    typPrzodka = typeof(Alrizo.Baza.Tabele.XpoProdukty);
                    break;
                case "XpoTowary":
                    typPrzodka = typeof(Alrizo.Baza.Tabele.XpoTowary);
                    break;
                case "XpoWarianty":
                    typPrzodka = typeof(Alrizo.Baza.Tabele.XpoWarianty);
                    break;
                case "XpoWydzialy":
                    typPrzodka = typeof(Alrizo.Baza.Tabele.XpoWydzialy);
                    break;
                case "XpoZlecenia":
                    typPrzodka = typeof(Alrizo.Baza.Tabele.XpoZlecenia);
                    break;
                case "XpoSkladniki":
                    typPrzodka = typeof(Alrizo.Baza.Tabele.XpoSkladniki);
                    break;
                case "XpoGrupaCen":
                    typPrzodka = typeof(Alrizo.Baza.Tabele.XpoGrupaCen);
                    break;
            }
            opisKlasy = new Generator.OpisyKlas.OpisKlasy();
            // NazwaKlasy starts as the base name here, but Generuj replaces it with a unique name
            // before generating.
            opisKlasy.NazwaKlasy = typPrzodka.Name;
            opisKlasy.NazwaRodzica = typPrzodka.Name;
            opisKlasy.NameSpace = typPrzodka.Namespace;
            opisKlasy.OpisyPol = new System.Collections.ArrayList();
            Text = "Nowe pola: " + typPrzodka.Name;
            opisKlasy.DodatkoweNamespacy = new ArrayList();
            // These namespaces and assemblies let the generated subclass compile against the base
            // persisted types.
            opisKlasy.DodatkoweNamespacy.Add("Alrizo.Baza.Tabele");
            opisKlasy.DodatkoweBiblioteki = new System.Collections.ArrayList();
            opisKlasy.DodatkoweBiblioteki.Add("DevExpress.Xpo.dll");
            opisKlasy.DodatkoweBiblioteki.Add("Alrizo.Baza.dll");
            opisKlasy.DodatkoweBiblioteki.Add("Alrizo.DbMagazyn.dll");
            listBoxPola.Items.Clear();
        }
    }
}
