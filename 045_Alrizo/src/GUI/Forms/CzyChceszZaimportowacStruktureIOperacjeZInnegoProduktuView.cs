using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Alrizo.GUI.Forms
{
    /// <summary>
    /// Pytanie przy zmianie materiału w produkt: czy skopiować strukturę i operacje z innego produktu,
    /// a z nimi (do wyboru) pola dodatkowe i zakładkę dodatkową. "Tak" = DialogResult.OK.
    /// </summary>
    public class CzyChceszZaimportowacStruktureIOperacjeZInnegoProduktuView : XtraForm
    {
        private CheckEdit checkPolaDodatkowe;
        private CheckEdit checkZakladkaDodatkowa;
        private SimpleButton cmdTak;
        private SimpleButton cmdNie;

        public CzyChceszZaimportowacStruktureIOperacjeZInnegoProduktuView()
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
        }

        public bool ImportujPolaDodatkowe { get { return checkPolaDodatkowe.Checked; } set { checkPolaDodatkowe.Checked = value; } }
        public bool ImportujZakladkeDodatkowe { get { return checkZakladkaDodatkowa.Checked; } set { checkZakladkaDodatkowa.Checked = value; } }

        private void InitializeComponent()
        {
            this.checkPolaDodatkowe = new CheckEdit();
            this.checkZakladkaDodatkowa = new CheckEdit();
            this.cmdTak = new SimpleButton();
            this.cmdNie = new SimpleButton();
            this.SuspendLayout();
            this.Controls.Add(new LabelControl { Text = "Czy chcesz zaimportować strukturę i operacje z innego produktu?", Location = new System.Drawing.Point(8, 8), AutoSize = true });
            this.checkPolaDodatkowe.Properties.Caption = "Importuj pola dodatkowe";
            this.checkPolaDodatkowe.Location = new System.Drawing.Point(8, 32);
            this.checkPolaDodatkowe.Size = new System.Drawing.Size(300, 20);
            this.checkZakladkaDodatkowa.Properties.Caption = "Importuj zakładkę dodatkowe";
            this.checkZakladkaDodatkowa.Location = new System.Drawing.Point(8, 56);
            this.checkZakladkaDodatkowa.Size = new System.Drawing.Size(300, 20);
            this.cmdTak.Text = "&Tak";
            this.cmdTak.Location = new System.Drawing.Point(232, 86);
            this.cmdTak.Size = new System.Drawing.Size(75, 23);
            this.cmdTak.DialogResult = DialogResult.OK;
            this.cmdNie.Text = "&Nie";
            this.cmdNie.Location = new System.Drawing.Point(313, 86);
            this.cmdNie.Size = new System.Drawing.Size(75, 23);
            this.cmdNie.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.cmdTak;
            this.CancelButton = this.cmdNie;
            this.ClientSize = new System.Drawing.Size(396, 118);
            this.Controls.AddRange(new Control[] { this.checkPolaDodatkowe, this.checkZakladkaDodatkowa, this.cmdTak, this.cmdNie });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "CzyChceszZaimportowacStruktureIOperacjeZInnegoProduktuView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Kopiowanie struktury";
            this.ResumeLayout(false);
        }
    }
}
