using System.Windows.Forms;
using AppTools;
using DevExpress.XtraEditors;

namespace Alrizo.GUI.Forms.Warianty
{
    /// <summary>
    /// Ustawienia spłaszczenia wariantu: nazwa nowego (spłaszczonego) wariantu i czy pozostawić
    /// w nim półprodukty. "OK" zwraca DialogResult.OK.
    /// </summary>
    public class SplaszczenieKonfiguracjaView : XtraForm
    {
        private TextEdit textNazwa;
        private CheckEdit checkPolprodukty;
        private SimpleButton cmdOk;
        private SimpleButton cmdAnuluj;

        public SplaszczenieKonfiguracjaView()
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
        }

        public string NazwaWariantu { get { return textNazwa.Text; } set { textNazwa.Text = value; } }
        public bool PozostawicPolprodukty { get { return checkPolprodukty.Checked; } set { checkPolprodukty.Checked = value; } }

        private void zatwierdz()
        {
            if (string.IsNullOrWhiteSpace(NazwaWariantu))
            {
                MyMsgBox.Mess("Podaj nazwę wariantu");
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.textNazwa = new TextEdit();
            this.checkPolprodukty = new CheckEdit();
            this.cmdOk = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.Controls.Add(new LabelControl { Text = "Nazwa wariantu", Location = new System.Drawing.Point(8, 11), AutoSize = true });
            this.textNazwa.Location = new System.Drawing.Point(110, 8);
            this.textNazwa.Size = new System.Drawing.Size(262, 20);
            this.checkPolprodukty.Properties.Caption = "Pozostaw półprodukty";
            this.checkPolprodukty.Location = new System.Drawing.Point(110, 36);
            this.checkPolprodukty.Size = new System.Drawing.Size(200, 20);
            this.cmdOk.Text = "&OK";
            this.cmdOk.Location = new System.Drawing.Point(216, 66);
            this.cmdOk.Size = new System.Drawing.Size(75, 23);
            this.cmdOk.Click += (s, e) => zatwierdz();
            this.cmdAnuluj.Text = "&Anuluj";
            this.cmdAnuluj.Location = new System.Drawing.Point(297, 66);
            this.cmdAnuluj.Size = new System.Drawing.Size(75, 23);
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(380, 98);
            this.Controls.AddRange(new Control[] { this.textNazwa, this.checkPolprodukty, this.cmdOk, this.cmdAnuluj });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "SplaszczenieKonfiguracjaView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Spłaszczenie wariantu";
            this.ResumeLayout(false);
        }
    }
}
