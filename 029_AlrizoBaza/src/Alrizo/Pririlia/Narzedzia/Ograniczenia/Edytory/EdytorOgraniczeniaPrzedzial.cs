using System;
using System.Windows.Forms;

namespace Alrizo.Pririlia.Narzedzia.Ograniczenia.Edytory
{
	/// <summary>
	/// Edits the given Przedzial in place. OK writes both bounds into it, Anuluj leaves it
	/// untouched.
	/// </summary>
	public class EdytorOgraniczeniaPrzedzial : System.Windows.Forms.Form
	{
		private Label labelDolna;
		private Label labelGorna;
		private NumericUpDown numericUpDownDolna;
		private NumericUpDown numericUpDownGorna;
		private Button buttonOk;
		private Button buttonAnuluj;
		private Przedzial przedzial;

		public EdytorOgraniczeniaPrzedzial(Przedzial przedzial)
		{
			this.przedzial = przedzial;
			InitializeComponent();
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.numericUpDownDolna.Value = (decimal)this.przedzial.dolnaGranica;
			this.numericUpDownGorna.Value = (decimal)this.przedzial.gornaGranica;
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			this.przedzial.dolnaGranica = (double)this.numericUpDownDolna.Value;
			this.przedzial.gornaGranica = (double)this.numericUpDownGorna.Value;
			this.Close();
		}

		private void InitializeComponent()
		{
			this.labelDolna = new System.Windows.Forms.Label();
			this.labelGorna = new System.Windows.Forms.Label();
			this.numericUpDownDolna = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownGorna = new System.Windows.Forms.NumericUpDown();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonAnuluj = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDolna)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGorna)).BeginInit();
			this.SuspendLayout();
			// 
			// labelDolna
			// 
			this.labelDolna.Location = new System.Drawing.Point(0, 16);
			this.labelDolna.Name = "labelDolna";
			this.labelDolna.Size = new System.Drawing.Size(88, 24);
			this.labelDolna.Text = "Dolna granica";
			this.labelDolna.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericUpDownDolna
			// 
			this.numericUpDownDolna.DecimalPlaces = 4;
			this.numericUpDownDolna.Location = new System.Drawing.Point(96, 16);
			this.numericUpDownDolna.Maximum = 1000000000M;
			this.numericUpDownDolna.Minimum = -1000000000M;
			this.numericUpDownDolna.Name = "numericUpDownDolna";
			this.numericUpDownDolna.Size = new System.Drawing.Size(120, 20);
			this.numericUpDownDolna.TabIndex = 0;
			// 
			// labelGorna
			// 
			this.labelGorna.Location = new System.Drawing.Point(0, 48);
			this.labelGorna.Name = "labelGorna";
			this.labelGorna.Size = new System.Drawing.Size(88, 24);
			this.labelGorna.Text = "Górna granica";
			this.labelGorna.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericUpDownGorna
			// 
			this.numericUpDownGorna.DecimalPlaces = 4;
			this.numericUpDownGorna.Location = new System.Drawing.Point(96, 48);
			this.numericUpDownGorna.Maximum = 1000000000M;
			this.numericUpDownGorna.Minimum = -1000000000M;
			this.numericUpDownGorna.Name = "numericUpDownGorna";
			this.numericUpDownGorna.Size = new System.Drawing.Size(120, 20);
			this.numericUpDownGorna.TabIndex = 1;
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(168, 80);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(48, 23);
			this.buttonOk.TabIndex = 2;
			this.buttonOk.Text = "Ok";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonAnuluj
			// 
			this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonAnuluj.Location = new System.Drawing.Point(112, 80);
			this.buttonAnuluj.Name = "buttonAnuluj";
			this.buttonAnuluj.Size = new System.Drawing.Size(48, 23);
			this.buttonAnuluj.TabIndex = 3;
			this.buttonAnuluj.Text = "Anuluj";
			// 
			// EdytorOgraniczeniaPrzedzial
			// 
			this.CancelButton = this.buttonAnuluj;
			this.ClientSize = new System.Drawing.Size(218, 108);
			this.Controls.Add(this.labelDolna);
			this.Controls.Add(this.numericUpDownDolna);
			this.Controls.Add(this.labelGorna);
			this.Controls.Add(this.numericUpDownGorna);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonAnuluj);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "EdytorOgraniczeniaPrzedzial";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ograniczenie \"Przedział\"";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDolna)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGorna)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
