using System;
using System.Linq;
using System.Windows.Forms;

namespace Alrizo.Pririlia.Narzedzia
{
	/// <summary>
	/// Edits an Xpo dictionary: which member of the referenced class is its key and which one is
	/// shown. The description is changed only when OK is pressed.
	/// </summary>
	public class EdytorSlownikaXpo : System.Windows.Forms.Form
	{
		private Label labelKlucz;
		private Label labelWyswietlane;
		private ComboBox comboBoxKlucz;
		private ComboBox comboBoxWyswietlane;
		private Button buttonOk;
		private Button buttonAnuluj;

		private OpisSlownika opisSlownika;

		/// <summary>
		/// nazwyPol are the members of the referenced class; Oid, the XPObject key, is always
		/// offered first.
		/// </summary>
		public EdytorSlownikaXpo(OpisSlownika _opisSlownika, string[] nazwyPol)
		{
			this.opisSlownika = _opisSlownika;
			InitializeComponent();
			AutoScaleMode = AutoScaleMode.Dpi;

			object[] pola = new[] { "Oid" }.Concat(nazwyPol ?? new string[0]).Distinct().Cast<object>().ToArray();
			comboBoxKlucz.Items.AddRange(pola);
			comboBoxWyswietlane.Items.AddRange(pola);
			comboBoxKlucz.Text = opisSlownika.PoleKlucz;
			comboBoxWyswietlane.Text = opisSlownika.PoleWyswietlanaWartosc;
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			opisSlownika.PoleKlucz = comboBoxKlucz.Text;
			opisSlownika.PoleWyswietlanaWartosc = comboBoxWyswietlane.Text;
		}

		private void InitializeComponent()
		{
			this.labelKlucz = new System.Windows.Forms.Label();
			this.labelWyswietlane = new System.Windows.Forms.Label();
			this.comboBoxKlucz = new System.Windows.Forms.ComboBox();
			this.comboBoxWyswietlane = new System.Windows.Forms.ComboBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonAnuluj = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelKlucz
			// 
			this.labelKlucz.Location = new System.Drawing.Point(8, 8);
			this.labelKlucz.Name = "labelKlucz";
			this.labelKlucz.Size = new System.Drawing.Size(120, 21);
			this.labelKlucz.Text = "Pole klucza:";
			this.labelKlucz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxKlucz
			// 
			this.comboBoxKlucz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxKlucz.Location = new System.Drawing.Point(136, 8);
			this.comboBoxKlucz.Name = "comboBoxKlucz";
			this.comboBoxKlucz.Size = new System.Drawing.Size(176, 21);
			this.comboBoxKlucz.TabIndex = 0;
			// 
			// labelWyswietlane
			// 
			this.labelWyswietlane.Location = new System.Drawing.Point(8, 40);
			this.labelWyswietlane.Name = "labelWyswietlane";
			this.labelWyswietlane.Size = new System.Drawing.Size(120, 21);
			this.labelWyswietlane.Text = "Pole wyświetlane:";
			this.labelWyswietlane.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxWyswietlane
			// 
			this.comboBoxWyswietlane.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxWyswietlane.Location = new System.Drawing.Point(136, 40);
			this.comboBoxWyswietlane.Name = "comboBoxWyswietlane";
			this.comboBoxWyswietlane.Size = new System.Drawing.Size(176, 21);
			this.comboBoxWyswietlane.TabIndex = 1;
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(256, 72);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(56, 24);
			this.buttonOk.TabIndex = 3;
			this.buttonOk.Text = "Ok";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonAnuluj
			// 
			this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonAnuluj.Location = new System.Drawing.Point(192, 72);
			this.buttonAnuluj.Name = "buttonAnuluj";
			this.buttonAnuluj.Size = new System.Drawing.Size(56, 24);
			this.buttonAnuluj.TabIndex = 2;
			this.buttonAnuluj.Text = "Anuluj";
			// 
			// EdytorSlownikaXpo
			// 
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonAnuluj;
			this.ClientSize = new System.Drawing.Size(320, 104);
			this.Controls.Add(this.labelKlucz);
			this.Controls.Add(this.comboBoxKlucz);
			this.Controls.Add(this.labelWyswietlane);
			this.Controls.Add(this.comboBoxWyswietlane);
			this.Controls.Add(this.buttonAnuluj);
			this.Controls.Add(this.buttonOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EdytorSlownikaXpo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edycja słownika Xpo";
			this.ResumeLayout(false);
		}
	}
}
