using System;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraEditors;
using Alrizo.Baza.Tabele;

namespace Alrizo
{
    /// <summary>
    /// Edycja grupy cenowej (symbol i opis). Wartości trafiają do grupy dopiero przy zapisie;
    /// zapis do bazy zostawia się wywołującemu (słownikowi grup cen).
    /// </summary>
    public class EditGrupyCen : XtraForm
    {
        private readonly XpoGrupaCen grupa;
        private LabelControl labelSymbol;
        private TextEdit textEditSymbol;
        private LabelControl labelOpis;
        private TextEdit textEditOpis;
        private SimpleButton btnZapisz;
        private SimpleButton btnExit;

        public EditGrupyCen(XpoGrupaCen argGrupa)
        {
            grupa = argGrupa;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            textEditSymbol.Text = grupa.Symbol;
            textEditOpis.Text = grupa.Opis;
        }

        private void btnZapisz_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(textEditSymbol.Text))
            {
                MyMsgBox.Mess("Podaj symbol grupy cenowej");
                return;
            }
            grupa.Symbol = textEditSymbol.Text.Trim();
            grupa.Opis = textEditOpis.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.labelSymbol = new LabelControl();
            this.textEditSymbol = new TextEdit();
            this.labelOpis = new LabelControl();
            this.textEditOpis = new TextEdit();
            this.btnZapisz = new SimpleButton();
            this.btnExit = new SimpleButton();
            this.SuspendLayout();
            this.labelSymbol.Location = new System.Drawing.Point(12, 16);
            this.labelSymbol.Text = "Symbol:";
            this.textEditSymbol.Location = new System.Drawing.Point(80, 12);
            this.textEditSymbol.Size = new System.Drawing.Size(120, 20);
            this.labelOpis.Location = new System.Drawing.Point(12, 44);
            this.labelOpis.Text = "Opis:";
            this.textEditOpis.Location = new System.Drawing.Point(80, 40);
            this.textEditOpis.Size = new System.Drawing.Size(240, 20);
            this.btnZapisz.Text = "&Zapisz";
            this.btnZapisz.Location = new System.Drawing.Point(164, 76);
            this.btnZapisz.Size = new System.Drawing.Size(75, 23);
            this.btnZapisz.Click += new EventHandler(this.btnZapisz_Click);
            this.btnExit.Text = "&Wyjdź";
            this.btnExit.Location = new System.Drawing.Point(245, 76);
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnZapisz;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(332, 111);
            this.Controls.AddRange(new Control[] { this.labelSymbol, this.textEditSymbol, this.labelOpis, this.textEditOpis, this.btnZapisz, this.btnExit });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditGrupyCen";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Grupa cenowa";
            this.Activated += (s, e) => App.CurrentForm = this;
            this.ResumeLayout(false);
        }
    }
}
