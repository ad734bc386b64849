/*
 * A dialog for editing one machine record that the caller passes in. The constructor copies the
 * record's symbol, name, description and hourly cost into the editors, and the Zapisz click copies
 * them back onto the same object. The symbol is checked for uniqueness within the record's own
 * session twice: when the symbol editor validates and when the save button gains focus. Both
 * lookups leave out the record itself by its Oid. The buttons' DialogResult values close the form
 * with OK or Cancel, and no code here saves the session.
 */
using AppTools;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Alrizo
{   
    public class EditMaszyny : DevExpress.XtraEditors.XtraForm
    {
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SimpleButton btnZapisz;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.TextEdit textEditNazwa;
        private DevExpress.XtraEditors.SimpleButton btnExit;
        /// <summary>
        /// The record being edited; its Session also serves the duplicate-symbol lookups.
        /// </summary>
        private Baza.Tabele.XpoMaszyny _maszyna;
        private DevExpress.XtraEditors.TextEdit textEditSymbol;
        private GroupBox groupBox1;
        private Label label3;
        private DevExpress.XtraEditors.MemoEdit memoEditOpis;
        private DevExpress.XtraEditors.TextEdit textEditKoszt;
        private Label label5;
        private Label label4;
        private System.ComponentModel.Container components = null;

        public EditMaszyny(Baza.Tabele.XpoMaszyny maszyna)
        {
            // Set before the controls are built; Form_Activated sets it again each time this form
            // becomes active.
            App.CurrentForm = this;
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            _maszyna = maszyna;

            textEditNazwa.EditValue = _maszyna.Nazwa;
            textEditSymbol.EditValue = _maszyna.Symbol;
            memoEditOpis.EditValue = _maszyna.Opis;
            
            // The cost editor uses a numeric mask, so a decimal goes in here and btnZapisz reads a
            // decimal back out.
            textEditKoszt.EditValue = _maszyna.KosztGodz;
        }       

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            textEditSymbol = new DevExpress.XtraEditors.TextEdit();
            label1 = new System.Windows.Forms.Label();
            btnZapisz = new DevExpress.XtraEditors.SimpleButton();
            label2 = new System.Windows.Forms.Label();
            textEditNazwa = new DevExpress.XtraEditors.TextEdit();
            btnExit = new DevExpress.XtraEditors.SimpleButton();
            groupBox1 = new GroupBox();
            memoEditOpis = new DevExpress.XtraEditors.MemoEdit();
            label3 = new Label();
            label4 = new Label();
            label5 = new Label();
            textEditKoszt = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)textEditSymbol.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditNazwa.Properties).BeginInit();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)memoEditOpis.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoszt.Properties).BeginInit();
            SuspendLayout();
            // 
            // textEditSymbol
            // 
            textEditSymbol.EditValue = "";
            textEditSymbol.Location = new System.Drawing.Point(83, 14);
            textEditSymbol.Name = "textEditSymbol";
            textEditSymbol.Properties.CharacterCasing = CharacterCasing.Upper;
            textEditSymbol.Properties.MaxLength = 10;
            textEditSymbol.Properties.Validating += new System.ComponentModel.CancelEventHandler(textEditSymbol_Properties_Validating);
            textEditSymbol.Size = new System.Drawing.Size(64, 20);
            textEditSymbol.TabIndex = 1;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(8, 17);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(48, 17);
            label1.TabIndex = 0;
            label1.Text = "Symbol :";
            // 
            // btnZapisz
            // 
            btnZapisz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnZapisz.DialogResult = DialogResult.OK;
            btnZapisz.Location = new System.Drawing.Point(411, 103);
            btnZapisz.Name = "btnZapisz";
            btnZapisz.Size = new System.Drawing.Size(75, 24);
            btnZapisz.TabIndex = 1;
            btnZapisz.Text = "&Zapisz";
            btnZapisz.Enter += new System.EventHandler(btnZapisz_Enter);
            btnZapisz.Click += new System.EventHandler(btnZapisz_Click);
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(8, 43);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(48, 17);
            label2.TabIndex = 2;
            label2.Text = "Nazwa :";
            // 
            // textEditNazwa
            // 
            textEditNazwa.EditValue = "";
            textEditNazwa.Location = new System.Drawing.Point(83, 40);
            textEditNazwa.Name = "textEditNazwa";
            textEditNazwa.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            textEditNazwa.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            textEditNazwa.Properties.MaxLength = 40;
            textEditNazwa.Size = new System.Drawing.Size(287, 20);
            textEditNazwa.TabIndex = 3;
            textEditNazwa.EditValueChanged += new System.EventHandler(textEditNazwa_EditValueChanged);
            // 
            // btnExit
            // 
            btnExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnExit.DialogResult = DialogResult.Cancel;
            btnExit.Location = new System.Drawing.Point(411, 137);
            btnExit.Name = "btnExit";
            btnExit.Size = new System.Drawing.Size(75, 25);
            btnExit.TabIndex = 2;
            btnExit.Text = "&Wyjdź";
            // 
            // groupBox1
            // 
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox1.Controls.Add(textEditKoszt);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(memoEditOpis);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(textEditSymbol);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(textEditNazwa);
            groupBox1.Location = new System.Drawing.Point(4, 1);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(390, 161);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            // 
            // memoEditOpis
            // 
            memoEditOpis.Location = new System.Drawing.Point(83, 66);
            memoEditOpis.Name = "memoEditOpis";
            memoEditOpis.Properties.MaxLength = 254;
            memoEditOpis.Size = new System.Drawing.Size(287, 60);
            memoEditOpis.TabIndex = 5;
            // 
            // label3
            // 
            label3.Location = new System.Drawing.Point(8, 69);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(48, 17);
            label3.TabIndex = 4;
            label3.Text = "Opis :";
            // 
            // label4
            // 
            label4.Location = new System.Drawing.Point(8, 135);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(78, 17);
            label4.TabIndex = 6;
            label4.Text = "Koszt pracy  :";
            // 
            // label5
            // 
            label5.Location = new System.Drawing.Point(189, 135);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(62, 17);
            label5.TabIndex = 7;
            label5.Text = "zł/godzinę";
            // 
            // textEditKoszt
            // 
            textEditKoszt.Location = new System.Drawing.Point(83, 132);
            textEditKoszt.Name = "textEditKoszt";
            textEditKoszt.Properties.Mask.EditMask = "c4";
            textEditKoszt.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            textEditKoszt.Size = new System.Drawing.Size(100, 20);
            textEditKoszt.TabIndex = 8;
            // 
            // EditMaszyny
            // 
            AcceptButton = btnZapisz;
            AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            CancelButton = btnExit;
            ClientSize = new System.Drawing.Size(498, 170);
            ControlBox = false;
            Controls.Add(btnExit);
            Controls.Add(btnZapisz);
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "EditMaszyny";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Maszyna";
            Activated += new System.EventHandler(this.Form_Activated);
            Load += new System.EventHandler(this.DokEdit_Load);
            ((System.ComponentModel.ISupportInitialize)textEditSymbol.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditNazwa.Properties).EndInit();
            groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)memoEditOpis.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoszt.Properties).EndInit();
            ResumeLayout(false);

        }
        #endregion

        private void DokEdit_Load(object sender, System.EventArgs e)
        {
            MyMsgBox.Wait();
        }

        /// <summary>
        /// Runs on the OK button, so the values written here are changed on the in-memory object
        /// only.
        /// </summary>
        private void btnZapisz_Click(object sender, System.EventArgs e)
        {
            _maszyna.Symbol = textEditSymbol.Text;
            _maszyna.Nazwa = textEditNazwa.Text;
            _maszyna.Opis = memoEditOpis.Text;
            // The cast needs EditValue to hold a boxed decimal, as loaded from KosztGodz in the
            // constructor.
            _maszyna.KosztGodz= (decimal)textEditKoszt.EditValue;
        }

        private void textEditNazwa_EditValueChanged(object sender, System.EventArgs e)
        {

        }

        private void textEditSymbol_Properties_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Looks up XpoMaszyny, so this catches a symbol already used by
            // another machine record.
            Baza.Tabele.XpoMaszyny kon = (Baza.Tabele.XpoMaszyny)_maszyna.Session.FindObject(typeof(Baza.Tabele.XpoMaszyny),
                                                  new GroupOperator(
                                                  new BinaryOperator("Symbol", textEditSymbol.Text),
                                                  new NotOperator(new BinaryOperator("Oid", _maszyna.Oid)))
                                                  );
            // A match means another record already uses this symbol. Undo restores the editor's
            // earlier text, and Cancel keeps focus in the symbol field.
            if (kon != null)
            {
                MyMsgBox.Uwaga("Taki symbol już jest");
                textEditSymbol.Undo();
                e.Cancel = true;
                textEditSymbol.Focus();
            }
        }

        /// <summary>
        /// Runs when focus reaches the save button. It checks an empty symbol, then a duplicate
        /// symbol, then an empty name, and stops at the first failure by moving focus to that
        /// field.
        /// </summary>
        private void btnZapisz_Enter(object sender, System.EventArgs e)
        {
            if (textEditSymbol.Text == "")
            {
                MyMsgBox.Mess("Proszę wyepłnić symbol");
                textEditSymbol.Focus();
                return;
            }

            Baza.Tabele.XpoMaszyny kon = _maszyna.Session.FindObject<Baza.Tabele.XpoMaszyny>(
                                                  new GroupOperator(
                                                  new BinaryOperator("Symbol", textEditSymbol.Text),
                                                  new NotOperator(new BinaryOperator("Oid", _maszyna.Oid)))
                                                  );
            if (kon != null)
            {
                MyMsgBox.Mess("Taki symbol już jest");
                textEditSymbol.Focus();
                return;
            }
            if (textEditNazwa.Text == "")
            {
                MyMsgBox.Mess("Proszę wyepłnić nazwę");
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
