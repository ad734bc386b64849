/*
 * Dialog that shows a production order's number, product code and name and lets the user change
 * the quantity to produce. The constructor keeps the order it is given and fills the fields
 * through OdswiezWidok. Load closes the form if the order is in state Z. Saving loads the order
 * into a fresh XPO session and asks for confirmation when the quantity goes down. It then passes
 * the new quantity to ZleceniaProdukcyjneSerwis, reloads the form's own order and redisplays it.
 */
using System;
using System.Windows.Forms;
using Alrizo.Baza.Tabele;
using DevExpress.Xpo;
using Alrizo.Baza.Core;
using Alrizo.Baza.Serwisy;
using System.Configuration.Install;
using System.ComponentModel;
namespace Alrizo
{
    public class ZmienIloscDoprod:DevExpress.XtraEditors.XtraForm
    {
        private Alrizo.Baza.Tabele.XpoZleceniaProdukcyjne zlecprod;
        private Alrizo.Baza.Serwisy.LogowanieOperacjiSerwis serwisLogow;


        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton btnExit;
        private DevExpress.XtraEditors.SimpleButton btnZapisz;
        public System.Windows.Forms.GroupBox groupIlosc;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.TextEdit TextIlosc;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.TextEdit textNumer;
        private DevExpress.XtraEditors.TextEdit textProdNazwa;
        private DevExpress.XtraEditors.TextEdit textProdKod;

        public ZmienIloscDoprod(Alrizo.Baza.Tabele.XpoZleceniaProdukcyjne argZlec)
        {
            this.zlecprod=argZlec;
            this.serwisLogow=new Alrizo.Baza.Serwisy.LogowanieOperacjiSerwis();

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Set after InitializeComponent so it replaces the Font scaling mode that the designer
            // code assigns.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

            //Zaladuj widok
            this.OdswiezWidok();
        }

        public void OdswiezWidok()
        {
            this.textNumer.Text = this.zlecprod.PelnyNumer;
            this.textProdKod.Text = this.zlecprod.Produkt.Kod;
            this.textProdNazwa.Text = this.zlecprod.Produkt.Nazwa;
            // EditValue receives the order's quantity value itself, which the save handler later
            // casts straight back to decimal.
            this.TextIlosc.EditValue = this.zlecprod.Ilosc;
        }

        /// <summary>
        /// Because btnZapisz carries DialogResult OK, a modally shown form closes after this
        /// handler returns, including after the early returns below.
        /// </summary>
        private void btnZapisz_Click(object sender, System.EventArgs e)
        {
            // The order is fetched by its Oid into a new session, so the service works on a
            // separate object; the form's own instance is brought up to date afterwards with
            // Reload.
            DevExpress.Xpo.Session LocalSession=FabrykaSesjiXpo.PobierzNowaSesje();
            XpoZleceniaProdukcyjne locZlecProd=LocalSession.GetObjectByKey<XpoZleceniaProdukcyjne>(this.zlecprod.Oid);

            if (this.TextIlosc.EditValue == null) {
                return;
            }
            // Lowering the quantity, for example from 10 to 8, needs a Yes in the dialog; raising
            // it or keeping it equal saves without asking.
            if ((decimal)this.TextIlosc.EditValue<locZlecProd.Ilosc) {
                if(AppTools.MyMsgBox.NieTak("Uwaga zmniejszasz ilość na zleceniu, taka operacja nie modyfikuje dokumentów rezerwacji na wyższym poziomie, czy jesteś pewien że chcesz kontynuować?")==true) {
                } else {
                    return;
                }
            }

            ZleceniaProdukcyjneSerwis.ZmienIloscDoProdukcji(locZlecProd,(decimal)this.TextIlosc.EditValue);

            //odswiez zlecenie
            this.zlecprod.Reload();
            
            
            // Reload on the line above pulls the saved values into the form's order, so this shows
            // the quantity as stored.
            this.OdswiezWidok();
        }

        private void ZmienIloscDoprod_Load(object sender, System.EventArgs e)
        {
            // Wait with no text ends the waiting message, as in the installer, before the state
            // check.
            AppTools.MyMsgBox.Wait();
            // An order in state Z is finished, so the form shows a message and closes itself
            // before any edit is possible.
            if(this.zlecprod.StanZlecenia=="Z") {
                AppTools.MyMsgBox.Mess("To zlecenie zostało zakończone - nie można zmienić ilości");
                this.Close();
                return;
            }
        }

        #region Dispose
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.btnExit = new DevExpress.XtraEditors.SimpleButton();
            this.btnZapisz = new DevExpress.XtraEditors.SimpleButton();
            this.groupIlosc = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.TextIlosc = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textNumer = new DevExpress.XtraEditors.TextEdit();
            this.textProdKod = new DevExpress.XtraEditors.TextEdit();
            this.textProdNazwa = new DevExpress.XtraEditors.TextEdit();
            this.groupIlosc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TextIlosc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textNumer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textProdKod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textProdNazwa.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles )((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(242, 149);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 24);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "&Wyjdź";
            // 
            // btnZapisz
            // 
            this.btnZapisz.Anchor = ((System.Windows.Forms.AnchorStyles )((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZapisz.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnZapisz.Location = new System.Drawing.Point(161, 149);
            this.btnZapisz.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.btnZapisz.Name = "btnZapisz";
            this.btnZapisz.Size = new System.Drawing.Size(75, 24);
            this.btnZapisz.TabIndex = 3;
            this.btnZapisz.Text = "&Zapisz";
            this.btnZapisz.Click += new System.EventHandler(this.btnZapisz_Click);
            // 
            // groupIlosc
            // 
            this.groupIlosc.Controls.Add(this.textProdNazwa);
            this.groupIlosc.Controls.Add(this.textProdKod);
            this.groupIlosc.Controls.Add(this.textNumer);
            this.groupIlosc.Controls.Add(this.label3);
            this.groupIlosc.Controls.Add(this.label2);
            this.groupIlosc.Controls.Add(this.label1);
            this.groupIlosc.Controls.Add(this.TextIlosc);
            this.groupIlosc.Location = new System.Drawing.Point(12, 12);
            this.groupIlosc.Name = "groupIlosc";
            this.groupIlosc.Size = new System.Drawing.Size(313, 131);
            this.groupIlosc.TabIndex = 5;
            this.groupIlosc.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 101);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Ilość do produkcji  :";
            // 
            // TextIlosc
            // 
            this.TextIlosc.EditValue = "0";
            this.TextIlosc.Location = new System.Drawing.Point(121, 98);
            this.TextIlosc.Name = "TextIlosc";
            this.TextIlosc.Properties.DisplayFormat.FormatString = "#0.######";
            this.TextIlosc.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.TextIlosc.Properties.EditFormat.FormatString = "#0.######";
            this.TextIlosc.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.TextIlosc.Properties.Mask.EditMask = "n6";
            this.TextIlosc.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.TextIlosc.Size = new System.Drawing.Size(88, 20);
            this.TextIlosc.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Zlecenie  :";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Produkt  :";
            // 
            // textNumer
            // 
            this.textNumer.EditValue = "";
            this.textNumer.Location = new System.Drawing.Point(77, 20);
            this.textNumer.Name = "textNumer";
            this.textNumer.Properties.ReadOnly = true;
            this.textNumer.Size = new System.Drawing.Size(230, 20);
            this.textNumer.TabIndex = 4;
            this.textNumer.TabStop = false;
            // 
            // textProdKod
            // 
            this.textProdKod.EditValue = "";
            this.textProdKod.Location = new System.Drawing.Point(75, 46);
            this.textProdKod.Name = "textProdKod";
            this.textProdKod.Properties.ReadOnly = true;
            this.textProdKod.Size = new System.Drawing.Size(232, 20);
            this.textProdKod.TabIndex = 5;
            this.textProdKod.TabStop = false;
            // 
            // textProdNazwa
            // 
            this.textProdNazwa.EditValue = "";
            this.textProdNazwa.Location = new System.Drawing.Point(18, 72);
            this.textProdNazwa.Name = "textProdNazwa";
            this.textProdNazwa.Properties.ReadOnly = true;
            this.textProdNazwa.Size = new System.Drawing.Size(289, 20);
            this.textProdNazwa.TabIndex = 6;
            this.textProdNazwa.TabStop = false;
            // 
            // ZmienIloscDoprod
            // 
            this.AcceptButton = this.btnZapisz;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(329, 185);
            this.Controls.Add(this.groupIlosc);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnZapisz);
            this.Name = "ZmienIloscDoprod";
            this.Text = "Zmiana ilości do procukcji";
            this.Load += new System.EventHandler(this.ZmienIloscDoprod_Load);
            this.groupIlosc.ResumeLayout(false);
            this.groupIlosc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TextIlosc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textNumer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textProdKod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textProdNazwa.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

    }
} 
