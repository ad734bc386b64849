using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Alrizo.Baza.Forms
{
    /// <summary>
    /// Import of a structure from a CSV file: shows the first lines of the file and lets the user
    /// pick the field separator before the import reads it.
    /// </summary>
    public class fmImportCSV : DevExpress.XtraEditors.XtraForm
    {
        private const int LiczbaLiniiPodgladu = 20;

        private Label labelSeparator;
        private ComboBox comboSeparator;
        private TextBox textPodglad;
        private Button cmdOk;
        private Button cmdAnuluj;

        public fmImportCSV(string argPlik)
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            Text = "Import struktury z pliku " + Path.GetFileName(argPlik);
            comboSeparator.SelectedIndex = 0;
            textPodglad.Text = CzytajPoczatekPliku(argPlik);
        }

        /// <summary>
        /// The chosen separator: ";", ",", a tab, or what the user typed.
        /// </summary>
        public string Separator
        {
            get
            {
                switch (comboSeparator.Text)
                {
                    case "Średnik ;": return ";";
                    case "Przecinek ,": return ",";
                    case "Tabulator": return "\t";
                    default: return comboSeparator.Text;
                }
            }
        }

        private static string CzytajPoczatekPliku(string argPlik)
        {
            if (!File.Exists(argPlik)) return "";
            StringBuilder sb = new StringBuilder();
            using (StreamReader sr = new StreamReader(argPlik, Encoding.GetEncoding(1250)))
            {
                string linia;
                for (int i = 0; i < LiczbaLiniiPodgladu && (linia = sr.ReadLine()) != null; i++)
                    sb.AppendLine(linia);
            }
            return sb.ToString();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // An empty separator can't split the file, so the dialog stays open.
            if (Separator.Length == 0)
            {
                comboSeparator.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.labelSeparator = new System.Windows.Forms.Label();
            this.comboSeparator = new System.Windows.Forms.ComboBox();
            this.textPodglad = new System.Windows.Forms.TextBox();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdAnuluj = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSeparator
            // 
            this.labelSeparator.Location = new System.Drawing.Point(8, 11);
            this.labelSeparator.Name = "labelSeparator";
            this.labelSeparator.Size = new System.Drawing.Size(80, 20);
            this.labelSeparator.Text = "Separator:";
            // 
            // comboSeparator
            // 
            this.comboSeparator.Items.AddRange(new object[] { "Średnik ;", "Przecinek ,", "Tabulator" });
            this.comboSeparator.Location = new System.Drawing.Point(96, 8);
            this.comboSeparator.Name = "comboSeparator";
            this.comboSeparator.Size = new System.Drawing.Size(160, 21);
            this.comboSeparator.TabIndex = 0;
            // 
            // textPodglad
            // 
            this.textPodglad.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textPodglad.Location = new System.Drawing.Point(8, 40);
            this.textPodglad.Multiline = true;
            this.textPodglad.Name = "textPodglad";
            this.textPodglad.ReadOnly = true;
            this.textPodglad.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textPodglad.Size = new System.Drawing.Size(576, 280);
            this.textPodglad.TabIndex = 1;
            this.textPodglad.WordWrap = false;
            // 
            // cmdOk
            // 
            this.cmdOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdOk.Location = new System.Drawing.Point(428, 328);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(75, 23);
            this.cmdOk.TabIndex = 2;
            this.cmdOk.Text = "&Importuj";
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdAnuluj
            // 
            this.cmdAnuluj.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdAnuluj.Location = new System.Drawing.Point(509, 328);
            this.cmdAnuluj.Name = "cmdAnuluj";
            this.cmdAnuluj.Size = new System.Drawing.Size(75, 23);
            this.cmdAnuluj.TabIndex = 3;
            this.cmdAnuluj.Text = "&Anuluj";
            // 
            // fmImportCSV
            // 
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(592, 359);
            this.Controls.Add(this.labelSeparator);
            this.Controls.Add(this.comboSeparator);
            this.Controls.Add(this.textPodglad);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.cmdAnuluj);
            this.MinimizeBox = false;
            this.Name = "fmImportCSV";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
