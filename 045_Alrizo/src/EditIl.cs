using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Alrizo
{
    /// <summary>
    /// Okno podania ilości (składnika, pozycji planu): Zapisz lub Enter zamyka z OK, Wyjdź lub
    /// Escape z Cancel. Wywołujący ustawia i czyta ilość przez TxtIlosc.
    /// </summary>
    public class EditIl : XtraForm
    {
        private SimpleButton btnExit;
        private SimpleButton btnZapisz;
        private GroupBox GroupTytul;
        public CalcEdit TxtIlosc;

        public EditIl()
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
        }

        private void InitializeComponent()
        {
            this.btnExit = new SimpleButton();
            this.btnZapisz = new SimpleButton();
            this.GroupTytul = new GroupBox();
            this.TxtIlosc = new CalcEdit();
            this.GroupTytul.SuspendLayout();
            this.SuspendLayout();
            this.btnExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnExit.DialogResult = DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(177, 74);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 24);
            this.btnExit.Text = "&Wyjdź";
            this.btnZapisz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnZapisz.DialogResult = DialogResult.OK;
            this.btnZapisz.Location = new System.Drawing.Point(96, 74);
            this.btnZapisz.Name = "btnZapisz";
            this.btnZapisz.Size = new System.Drawing.Size(75, 24);
            this.btnZapisz.Text = "&Zapisz";
            this.GroupTytul.Controls.Add(this.TxtIlosc);
            this.GroupTytul.Location = new System.Drawing.Point(8, 9);
            this.GroupTytul.Size = new System.Drawing.Size(248, 51);
            this.GroupTytul.Text = " Podaj ilość składnika : ";
            this.TxtIlosc.Location = new System.Drawing.Point(16, 18);
            this.TxtIlosc.Name = "TxtIlosc";
            this.TxtIlosc.Properties.DisplayFormat.FormatString = "f6";
            this.TxtIlosc.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.TxtIlosc.Properties.EditFormat.FormatString = "f6";
            this.TxtIlosc.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.TxtIlosc.Size = new System.Drawing.Size(216, 20);
            this.AcceptButton = this.btnZapisz;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(264, 110);
            this.ControlBox = false;
            this.Controls.Add(this.GroupTytul);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnZapisz);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "EditIl";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Kod składnika";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.GroupTytul.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
