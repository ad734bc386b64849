/*
 * Modal dialog that edits the name of one operation-type record passed to the constructor. The
 * constructor shows the record's current Nazwa in the text box, and confirming with the save
 * button or Enter copies the typed text back onto that same object. An empty name keeps the dialog
 * open, and nothing is saved to storage here.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Alrizo
{
  public class EditTypOperacji : DevExpress.XtraEditors.XtraForm
  {
    private DevExpress.XtraEditors.SimpleButton btnZapisz;
    private Label label2;
    private DevExpress.XtraEditors.TextEdit textEditNazwa;
    private DevExpress.XtraEditors.SimpleButton btnExit;
    private Baza.Tabele.XpoTypyOperacji row;
    private GroupBox groupBox1;
    private System.ComponentModel.Container components;

    public EditTypOperacji(Baza.Tabele.XpoTypyOperacji argTypOperacji)
    {
      // Form_Activated repeats this assignment, so App.CurrentForm keeps pointing at this dialog
      // whenever it is reactivated.
      App.CurrentForm = this;
      this.InitializeComponent();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      row = argTypOperacji;
      // Must come after InitializeComponent, which sets EditValue to an empty string and would
      // otherwise overwrite the loaded name.
      textEditNazwa.EditValue = row.Nazwa;
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.btnZapisz = new DevExpress.XtraEditors.SimpleButton();
      this.label2 = new Label();
      this.textEditNazwa = new DevExpress.XtraEditors.TextEdit();
      this.btnExit = new DevExpress.XtraEditors.SimpleButton();
      this.groupBox1 = new GroupBox();
      ((System.ComponentModel.ISupportInitialize)(this.textEditNazwa.Properties)).BeginInit();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnZapisz
      // 
      this.btnZapisz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnZapisz.DialogResult = DialogResult.OK;
      this.btnZapisz.Location = new System.Drawing.Point(404, 21);
      this.btnZapisz.Name = "btnZapisz";
      this.btnZapisz.Size = new System.Drawing.Size(75, 25);
      this.btnZapisz.TabIndex = 1;
      this.btnZapisz.Text = "&Zapisz";
      this.btnZapisz.Click += new System.EventHandler(this.btnZapisz_Click);
      this.btnZapisz.Enter += new System.EventHandler(this.btnZapisz_Enter);
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(3, 23);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(79, 18);
      this.label2.TabIndex = 2;
      this.label2.Text = "Typ operacji :";
      // 
      // textEditNazwa
      // 
      this.textEditNazwa.EditValue = "";
      this.textEditNazwa.Location = new System.Drawing.Point(88, 20);
      this.textEditNazwa.Name = "textEditNazwa";
      this.textEditNazwa.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
      this.textEditNazwa.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
      this.textEditNazwa.Properties.MaxLength = 50;
      this.textEditNazwa.Size = new System.Drawing.Size(286, 20);
      this.textEditNazwa.TabIndex = 3;
      // 
      // btnExit
      // 
      this.btnExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnExit.DialogResult = DialogResult.Cancel;
      this.btnExit.Location = new System.Drawing.Point(404, 52);
      this.btnExit.Name = "btnExit";
      this.btnExit.Size = new System.Drawing.Size(75, 24);
      this.btnExit.TabIndex = 2;
      this.btnExit.Text = "&Wyjdź";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.textEditNazwa);
      this.groupBox1.Location = new System.Drawing.Point(12, 12);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(380, 64);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      // 
      // EditTypOperacji
      // 
      this.AcceptButton = this.btnZapisz;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
      this.CancelButton = this.btnExit;
      this.ClientSize = new System.Drawing.Size(491, 88);
      this.ControlBox = false;
      this.Controls.Add(this.btnExit);
      this.Controls.Add(this.btnZapisz);
      this.Controls.Add(this.groupBox1);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.Name = "EditTypOperacji";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Typ operacji";
      this.Load += new System.EventHandler(this.EditBladRap_Load);
      this.Activated += new System.EventHandler(this.Form_Activated);
      ((System.ComponentModel.ISupportInitialize)(this.textEditNazwa.Properties)).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion


    private void EditBladRap_Load(object sender, EventArgs e)
    {
      AppTools.MyMsgBox.Wait();
    }

    private void btnZapisz_Click(object sender, EventArgs e)
    {
      // Copies the typed name onto the record. btnZapisz has DialogResult.OK, so the dialog closes
      // after this handler unless the name is empty. MaxLength caps the text at 50 characters.
      if (textEditNazwa.Text == "")
      {
        AppTools.MyMsgBox.Mess("Proszę wypełnić typ operacji");
        textEditNazwa.Focus();
        this.DialogResult = DialogResult.None;
        return;
      }
      row.Nazwa = textEditNazwa.Text;
    }

    private void btnZapisz_Enter(object sender, EventArgs e)
    {
      // Runs when the save button gains focus, for example by tabbing. It only warns and moves
      // focus back to the name box; blocking the close is left to the Click handler.
      if (textEditNazwa.Text == "")
      {
        AppTools.MyMsgBox.Mess("Proszę wypełnić typ operacji");
        textEditNazwa.Focus();
        return;
      }
    }

    private void Form_Activated(object sender, EventArgs e)
    {
      App.CurrentForm = this;
    }
  }
}
