namespace Alrizo.Baza.Forms
{
  partial class WybierzMagazynView
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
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
      this.lookUpEditMagazyn = new DevExpress.XtraEditors.LookUpEdit();
      this.dvMagazyny = new System.Data.DataView();
      this.dsMagazyn = new Alrizo.Types.DatasetMagazyn();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
      this.simpleButtonAnuluj = new DevExpress.XtraEditors.SimpleButton();
      ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazyn.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dvMagazyny)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsMagazyn)).BeginInit();
      this.SuspendLayout();
      // 
      // lookUpEditMagazyn
      // 
      this.lookUpEditMagazyn.Location = new System.Drawing.Point(88, 16);
      this.lookUpEditMagazyn.Name = "lookUpEditMagazyn";
      this.lookUpEditMagazyn.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.lookUpEditMagazyn.Properties.DataSource = this.dvMagazyny;
      this.lookUpEditMagazyn.Properties.DisplayMember = "Nazwa";
      this.lookUpEditMagazyn.Properties.NullText = "Brak";
      this.lookUpEditMagazyn.Properties.ValueMember = "ID";
      this.lookUpEditMagazyn.Size = new System.Drawing.Size(192, 20);
      this.lookUpEditMagazyn.TabIndex = 0;
      // 
      // dvMagazyny
      // 
      this.dvMagazyny.Table = this.dsMagazyn.Kontrahenci;
      // 
      // dsMagazyn
      // 
      this.dsMagazyn.DataSetName = "DatasetMagazyn";
      this.dsMagazyn.Locale = new System.Globalization.CultureInfo("en-US");
      this.dsMagazyn.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
      // 
      // labelControl1
      // 
      this.labelControl1.Location = new System.Drawing.Point(21, 19);
      this.labelControl1.Name = "labelControl1";
      this.labelControl1.Size = new System.Drawing.Size(43, 13);
      this.labelControl1.TabIndex = 1;
      this.labelControl1.Text = "Magazyn";
      // 
      // simpleButtonOk
      // 
      this.simpleButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.simpleButtonOk.Location = new System.Drawing.Point(56, 70);
      this.simpleButtonOk.Name = "simpleButtonOk";
      this.simpleButtonOk.Size = new System.Drawing.Size(75, 23);
      this.simpleButtonOk.TabIndex = 2;
      this.simpleButtonOk.Text = "OK";
      // 
      // simpleButtonAnuluj
      // 
      this.simpleButtonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.simpleButtonAnuluj.Location = new System.Drawing.Point(159, 70);
      this.simpleButtonAnuluj.Name = "simpleButtonAnuluj";
      this.simpleButtonAnuluj.Size = new System.Drawing.Size(75, 23);
      this.simpleButtonAnuluj.TabIndex = 3;
      this.simpleButtonAnuluj.Text = "Anuluj";
      // 
      // WybierzMagazynView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(292, 110);
      this.Controls.Add(this.simpleButtonAnuluj);
      this.Controls.Add(this.simpleButtonOk);
      this.Controls.Add(this.labelControl1);
      this.Controls.Add(this.lookUpEditMagazyn);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.Name = "WybierzMagazynView";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Wybierz magazyn";
      ((System.ComponentModel.ISupportInitialize)(this.lookUpEditMagazyn.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dvMagazyny)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsMagazyn)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private DevExpress.XtraEditors.LookUpEdit lookUpEditMagazyn;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
    private DevExpress.XtraEditors.SimpleButton simpleButtonAnuluj;
    private System.Data.DataView dvMagazyny;
    private Alrizo.Types.DatasetMagazyn dsMagazyn;

    public int? MagazynId
    {
      get
      {
        return lookUpEditMagazyn.EditValue != null ? (int?)(int)lookUpEditMagazyn.EditValue : null;
      }
      set
      {
        lookUpEditMagazyn.EditValue = value;
      }
    }
  }
}
