using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using Alrizo.Baza.Core;
using Alrizo.Baza.Tabele;

namespace Alrizo.Pririlia.Narzedzia
{
	/// <summary>
	/// Asks whom a generated configuration is for: everyone, one role or one operator. The chosen
	/// role's or operator's name is the prefix of the configuration's key, as XpoKonfiguracja
	/// builds it; the general configuration has no prefix.
	/// </summary>
	public class EkranWyboruPrzeznaczeniaKonfiguracji : System.Windows.Forms.Form
	{
		public string przedrostekKonfigu = "";
		public XpoRole wybranaRola;
		public XpoOperator wybranyOperator;

		private RadioButton radioButtonOgolna;
		private RadioButton radioButtonRola;
		private RadioButton radioButtonOperator;
		private ComboBox comboBoxRola;
		private ComboBox comboBoxOperator;
		private Button buttonOk;
		private Button buttonAnuluj;
		private Session sesja;
		private XpoRole[] role;
		private XpoOperator[] operatorzy;

		public EkranWyboruPrzeznaczeniaKonfiguracji()
		{
			InitializeComponent();
			AutoScaleMode = AutoScaleMode.Dpi;
			sesja = FabrykaSesjiXpo.PobierzNowaSesje();
			// The lists show the names; the same index picks the object.
			role = new XPCollection<XpoRole>(sesja).OrderBy(r => r.Nazwa).ToArray();
			operatorzy = new XPCollection<XpoOperator>(sesja).OrderBy(o => o.Nazwa).ToArray();
			comboBoxRola.Items.AddRange(role.Select(r => (object)r.Nazwa).ToArray());
			comboBoxOperator.Items.AddRange(operatorzy.Select(o => (object)o.Nazwa).ToArray());
			radioButtonOgolna.Checked = true;
			ustawDostepnosc(this, EventArgs.Empty);
		}

		/// <summary>
		/// Takes the choice: a role or an operator must then be picked from its list.
		/// </summary>
		public bool Zatwierdz()
		{
			wybranaRola = null;
			wybranyOperator = null;
			przedrostekKonfigu = "";
			if (radioButtonRola.Checked)
			{
				wybranaRola = comboBoxRola.SelectedIndex >= 0 ? role[comboBoxRola.SelectedIndex] : null;
				if (wybranaRola == null) return false;
				przedrostekKonfigu = wybranaRola.Nazwa;
			}
			else if (radioButtonOperator.Checked)
			{
				wybranyOperator = comboBoxOperator.SelectedIndex >= 0 ? operatorzy[comboBoxOperator.SelectedIndex] : null;
				if (wybranyOperator == null) return false;
				przedrostekKonfigu = wybranyOperator.Nazwa;
			}
			return true;
		}

		private void ustawDostepnosc(object sender, EventArgs e)
		{
			comboBoxRola.Enabled = radioButtonRola.Checked;
			comboBoxOperator.Enabled = radioButtonOperator.Checked;
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			if (!Zatwierdz())
			{
				AppTools.MyMsgBox.Mess(radioButtonRola.Checked ? "Proszę wybrać rolę" : "Proszę wybrać operatora");
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && sesja != null)
			{
				sesja.Dispose();
				sesja = null;
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.radioButtonOgolna = new System.Windows.Forms.RadioButton();
			this.radioButtonRola = new System.Windows.Forms.RadioButton();
			this.radioButtonOperator = new System.Windows.Forms.RadioButton();
			this.comboBoxRola = new System.Windows.Forms.ComboBox();
			this.comboBoxOperator = new System.Windows.Forms.ComboBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonAnuluj = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// radioButtonOgolna
			// 
			this.radioButtonOgolna.Location = new System.Drawing.Point(8, 8);
			this.radioButtonOgolna.Name = "radioButtonOgolna";
			this.radioButtonOgolna.Size = new System.Drawing.Size(200, 24);
			this.radioButtonOgolna.TabIndex = 0;
			this.radioButtonOgolna.Text = "Konfiguracja ogólna";
			this.radioButtonOgolna.CheckedChanged += new System.EventHandler(this.ustawDostepnosc);
			// 
			// radioButtonRola
			// 
			this.radioButtonRola.Location = new System.Drawing.Point(8, 40);
			this.radioButtonRola.Name = "radioButtonRola";
			this.radioButtonRola.Size = new System.Drawing.Size(96, 24);
			this.radioButtonRola.TabIndex = 1;
			this.radioButtonRola.Text = "Dla roli";
			this.radioButtonRola.CheckedChanged += new System.EventHandler(this.ustawDostepnosc);
			// 
			// comboBoxRola
			// 
			this.comboBoxRola.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRola.Location = new System.Drawing.Point(112, 40);
			this.comboBoxRola.Name = "comboBoxRola";
			this.comboBoxRola.Size = new System.Drawing.Size(176, 21);
			this.comboBoxRola.TabIndex = 2;
			// 
			// radioButtonOperator
			// 
			this.radioButtonOperator.Location = new System.Drawing.Point(8, 72);
			this.radioButtonOperator.Name = "radioButtonOperator";
			this.radioButtonOperator.Size = new System.Drawing.Size(96, 24);
			this.radioButtonOperator.TabIndex = 3;
			this.radioButtonOperator.Text = "Dla operatora";
			this.radioButtonOperator.CheckedChanged += new System.EventHandler(this.ustawDostepnosc);
			// 
			// comboBoxOperator
			// 
			this.comboBoxOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxOperator.Location = new System.Drawing.Point(112, 72);
			this.comboBoxOperator.Name = "comboBoxOperator";
			this.comboBoxOperator.Size = new System.Drawing.Size(176, 21);
			this.comboBoxOperator.TabIndex = 4;
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(232, 104);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(56, 24);
			this.buttonOk.TabIndex = 6;
			this.buttonOk.Text = "Ok";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonAnuluj
			// 
			this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonAnuluj.Location = new System.Drawing.Point(168, 104);
			this.buttonAnuluj.Name = "buttonAnuluj";
			this.buttonAnuluj.Size = new System.Drawing.Size(56, 24);
			this.buttonAnuluj.TabIndex = 5;
			this.buttonAnuluj.Text = "Anuluj";
			// 
			// EkranWyboruPrzeznaczeniaKonfiguracji
			// 
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonAnuluj;
			this.ClientSize = new System.Drawing.Size(296, 136);
			this.Controls.Add(this.radioButtonOgolna);
			this.Controls.Add(this.radioButtonRola);
			this.Controls.Add(this.comboBoxRola);
			this.Controls.Add(this.radioButtonOperator);
			this.Controls.Add(this.comboBoxOperator);
			this.Controls.Add(this.buttonAnuluj);
			this.Controls.Add(this.buttonOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EkranWyboruPrzeznaczeniaKonfiguracji";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Przeznaczenie konfiguracji";
			this.ResumeLayout(false);
		}
	}
}
