using System;
using System.Collections;
using System.Windows.Forms;
using AppTools;

namespace Alrizo.Pririlia.Narzedzia
{
	/// <summary>
	/// Edits the SQL query of a dictionary and the database it runs against. "Testuj" runs the
	/// text as it stands and shows the first column of the result; the description is changed only
	/// when OK is pressed.
	/// </summary>
	public class EdytorZapytania : System.Windows.Forms.Form
	{
		private Label labelZrodlo;
		private ComboBox comboBoxZrodlo;
		private TextBox textBoxZapytanie;
		private Button buttonTestuj;
		private Button buttonOk;
		private Button buttonAnuluj;

		private OpisZapytania opisZapytania;

		public EdytorZapytania(OpisZapytania _opisZapytania)
		{
			this.opisZapytania = _opisZapytania;
			InitializeComponent();
			AutoScaleMode = AutoScaleMode.Dpi;

			foreach (object typ in Enum.GetValues(typeof(TypZrodlaDanychEnum)))
				comboBoxZrodlo.Items.Add(typ);
			comboBoxZrodlo.SelectedItem = opisZapytania.TypZrodlaDanych;
			textBoxZapytanie.Text = opisZapytania.TrescZapytania;
		}

		/// <summary>
		/// The query as edited, not yet written to the description.
		/// </summary>
		public OpisZapytania ZapytanieEdytowane
		{
			get
			{
				OpisZapytania opis = new OpisZapytania();
				opis.TypZrodlaDanych = (TypZrodlaDanychEnum)comboBoxZrodlo.SelectedItem;
				opis.TrescZapytania = textBoxZapytanie.Text;
				return opis;
			}
		}

		private void buttonTestuj_Click(object sender, EventArgs e)
		{
			OpisSlownika slownik = new OpisSlownika();
			slownik.TypSlownika = TypSlownikaEnum.ZapytanieSql;
			slownik.OpisZapytaniaDoBazy = ZapytanieEdytowane;
			try
			{
				ArrayList wynik = new ArrayList(slownik.zwrocZawartoscSlownika(null));
				using (WynikTestuZapytania okno = new WynikTestuZapytania(wynik))
					okno.ShowDialog(this);
			}
			catch (Exception ex)
			{
				MyMsgBox.Uwaga("Błąd zapytania", ex.Message);
			}
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			OpisZapytania opis = ZapytanieEdytowane;
			opisZapytania.TypZrodlaDanych = opis.TypZrodlaDanych;
			opisZapytania.TrescZapytania = opis.TrescZapytania;
		}

		private void InitializeComponent()
		{
			this.labelZrodlo = new System.Windows.Forms.Label();
			this.comboBoxZrodlo = new System.Windows.Forms.ComboBox();
			this.textBoxZapytanie = new System.Windows.Forms.TextBox();
			this.buttonTestuj = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonAnuluj = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelZrodlo
			// 
			this.labelZrodlo.Location = new System.Drawing.Point(8, 8);
			this.labelZrodlo.Name = "labelZrodlo";
			this.labelZrodlo.Size = new System.Drawing.Size(96, 21);
			this.labelZrodlo.Text = "Baza danych:";
			this.labelZrodlo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxZrodlo
			// 
			this.comboBoxZrodlo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxZrodlo.Location = new System.Drawing.Point(112, 8);
			this.comboBoxZrodlo.Name = "comboBoxZrodlo";
			this.comboBoxZrodlo.Size = new System.Drawing.Size(160, 21);
			this.comboBoxZrodlo.TabIndex = 0;
			// 
			// textBoxZapytanie
			// 
			this.textBoxZapytanie.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.textBoxZapytanie.Location = new System.Drawing.Point(8, 40);
			this.textBoxZapytanie.Multiline = true;
			this.textBoxZapytanie.Name = "textBoxZapytanie";
			this.textBoxZapytanie.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxZapytanie.Size = new System.Drawing.Size(400, 200);
			this.textBoxZapytanie.TabIndex = 1;
			// 
			// buttonTestuj
			// 
			this.buttonTestuj.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.buttonTestuj.Location = new System.Drawing.Point(8, 248);
			this.buttonTestuj.Name = "buttonTestuj";
			this.buttonTestuj.Size = new System.Drawing.Size(64, 24);
			this.buttonTestuj.TabIndex = 2;
			this.buttonTestuj.Text = "Testuj";
			this.buttonTestuj.Click += new System.EventHandler(this.buttonTestuj_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(352, 248);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(56, 24);
			this.buttonOk.TabIndex = 4;
			this.buttonOk.Text = "Ok";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonAnuluj
			// 
			this.buttonAnuluj.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonAnuluj.Location = new System.Drawing.Point(288, 248);
			this.buttonAnuluj.Name = "buttonAnuluj";
			this.buttonAnuluj.Size = new System.Drawing.Size(56, 24);
			this.buttonAnuluj.TabIndex = 3;
			this.buttonAnuluj.Text = "Anuluj";
			// 
			// EdytorZapytania
			// 
			this.CancelButton = this.buttonAnuluj;
			this.ClientSize = new System.Drawing.Size(416, 280);
			this.Controls.Add(this.labelZrodlo);
			this.Controls.Add(this.comboBoxZrodlo);
			this.Controls.Add(this.textBoxZapytanie);
			this.Controls.Add(this.buttonTestuj);
			this.Controls.Add(this.buttonAnuluj);
			this.Controls.Add(this.buttonOk);
			this.MinimizeBox = false;
			this.Name = "EdytorZapytania";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edycja zapytania słownika";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
