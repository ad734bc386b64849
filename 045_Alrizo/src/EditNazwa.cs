using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Alrizo
{
    /// <summary>
    /// Okno podania nazwy (np. planu): Zapisz lub Enter zamyka z OK, Wyjdź lub Escape z Cancel.
    /// Wywołujący ustawia tytuł i czyta nazwę przez TextEdit.
    /// </summary>
    public class EditNazwa : XtraForm
    {
        private SimpleButton btnExit;
        private SimpleButton btnZapisz;
        private GroupBox groupTytul;
        public TextEdit TextEdit;

        public EditNazwa()
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
        }

        private void InitializeComponent()
        {
            this.btnExit = new SimpleButton();
            this.btnZapisz = new SimpleButton();
            this.groupTytul = new GroupBox();
            this.TextEdit = new TextEdit();
            this.groupTytul.SuspendLayout();
            this.SuspendLayout();
            this.btnExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnExit.DialogResult = DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(297, 74);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 24);
            this.btnExit.Text = "&Wyjdź";
            this.btnZapisz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnZapisz.DialogResult = DialogResult.OK;
            this.btnZapisz.Location = new System.Drawing.Point(216, 74);
            this.btnZapisz.Name = "btnZapisz";
            this.btnZapisz.Size = new System.Drawing.Size(75, 24);
            this.btnZapisz.Text = "&Zapisz";
            this.groupTytul.Controls.Add(this.TextEdit);
            this.groupTytul.Location = new System.Drawing.Point(8, 9);
            this.groupTytul.Size = new System.Drawing.Size(368, 51);
            this.groupTytul.Text = " Podaj nazwę : ";
            this.TextEdit.Location = new System.Drawing.Point(16, 18);
            this.TextEdit.Name = "TextEdit";
            this.TextEdit.Properties.MaxLength = 100;
            this.TextEdit.Size = new System.Drawing.Size(336, 20);
            this.AcceptButton = this.btnZapisz;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(384, 106);
            this.Controls.Add(this.groupTytul);
            this.Controls.Add(this.btnZapisz);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditNazwa";
            this.StartPosition = FormStartPosition.CenterParent;
            this.groupTytul.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
