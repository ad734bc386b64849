using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Types;

namespace Alrizo.Navireo.DbMagazyn.UI
{
    /// <summary>
    /// Okno logowania operatora Navireo: wybór operatora z listy operatorów bazy i hasło. OK zamyka okno
    /// z wybranym operatorem (IdOperator - jego id, Operator - nazwa) i hasłem; sprawdza je dopiero
    /// logowanie do Navireo.
    /// </summary>
    public class LoginFormView : Form
    {
        private readonly List<DatasetMagazyn.OperatorzyRow> operatorzy;
        private readonly ComboBox cmbOperator = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 100, Top = 12, Width = 200 };
        private readonly TextBox txtHaslo = new TextBox { UseSystemPasswordChar = true, Left = 100, Top = 44, Width = 200 };
        private readonly Label lblBlad = new Label { Left = 12, Top = 76, Width = 290, ForeColor = System.Drawing.Color.Red };

        public string IdOperator { get; private set; }
        public string Operator { get; private set; }
        public string Password { get; private set; } = "";

        public LoginFormView(List<DatasetMagazyn.OperatorzyRow> operatorzy)
        {
            this.operatorzy = operatorzy;
            Text = "Logowanie do Navireo";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(315, 140);
            MaximizeBox = false;
            MinimizeBox = false;

            cmbOperator.Items.AddRange(operatorzy.Select(o => (object)o.Nazwa).ToArray());
            if (cmbOperator.Items.Count > 0)
                cmbOperator.SelectedIndex = 0;
            var btnOk = new Button { Text = "OK", Left = 144, Top = 104, Width = 75 };
            var btnAnuluj = new Button { Text = "Anuluj", Left = 225, Top = 104, Width = 75, DialogResult = DialogResult.Cancel };
            btnOk.Click += (s, e) => Zaloguj();
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Operator", Left = 12, Top = 15, Width = 85 }, cmbOperator,
                new Label { Text = "Hasło", Left = 12, Top = 47, Width = 85 }, txtHaslo,
                lblBlad, btnOk, btnAnuluj
            });
            AcceptButton = btnOk;
            CancelButton = btnAnuluj;
        }

        private void Zaloguj()
        {
            var wybrany = operatorzy.FirstOrDefault(o => o.Nazwa == (string)cmbOperator.SelectedItem);
            if (wybrany == null)
            {
                lblBlad.Text = "Wybierz operatora";
                return;
            }
            IdOperator = wybrany.ID.ToString();
            Operator = wybrany.Nazwa;
            Password = txtHaslo.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
