using System;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraEditors;

namespace Alrizo.GUI.Forms
{
    /// <summary>
    /// Przeliczenie czasu jednostkowego: czas wykonania partii podzielony przez liczbę sztuk partii
    /// daje Tj (w tych samych jednostkach czasu).
    /// </summary>
    public class PrzeliczTjWidok : XtraForm
    {
        private SpinEdit spinCzas;
        private SpinEdit spinIlosc;
        private SimpleButton cmdOk;
        private SimpleButton cmdAnuluj;

        public PrzeliczTjWidok()
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
        }

        public decimal CzasPartii { get { return Convert.ToDecimal(spinCzas.EditValue ?? 0m); } set { spinCzas.EditValue = value; } }
        public decimal IloscWPartii { get { return Convert.ToDecimal(spinIlosc.EditValue ?? 0m); } set { spinIlosc.EditValue = value; } }

        /// <summary>Czas jednostkowy: czas partii / ilość w partii.</summary>
        public decimal TjJednostkowe { get { return IloscWPartii == 0 ? 0 : CzasPartii / IloscWPartii; } }

        private void zatwierdz()
        {
            if (IloscWPartii <= 0)
            {
                MyMsgBox.Mess("Ilość w partii musi być większa od zera");
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.spinCzas = new SpinEdit();
            this.spinIlosc = new SpinEdit();
            this.cmdOk = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.Controls.Add(new LabelControl { Text = "Czas wykonania partii", Location = new System.Drawing.Point(8, 11), AutoSize = true });
            this.spinCzas.Location = new System.Drawing.Point(150, 8);
            this.spinCzas.Size = new System.Drawing.Size(110, 20);
            this.spinCzas.EditValue = 0m;
            this.Controls.Add(new LabelControl { Text = "Ilość w partii", Location = new System.Drawing.Point(8, 39), AutoSize = true });
            this.spinIlosc.Location = new System.Drawing.Point(150, 36);
            this.spinIlosc.Size = new System.Drawing.Size(110, 20);
            this.spinIlosc.EditValue = 1m;
            this.cmdOk.Text = "&OK";
            this.cmdOk.Location = new System.Drawing.Point(104, 68);
            this.cmdOk.Size = new System.Drawing.Size(75, 23);
            this.cmdOk.Click += (s, e) => zatwierdz();
            this.cmdAnuluj.Text = "&Anuluj";
            this.cmdAnuluj.Location = new System.Drawing.Point(185, 68);
            this.cmdAnuluj.Size = new System.Drawing.Size(75, 23);
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(270, 100);
            this.Controls.AddRange(new Control[] { this.spinCzas, this.spinIlosc, this.cmdOk, this.cmdAnuluj });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "PrzeliczTjWidok";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Przelicz Tj";
            this.ResumeLayout(false);
        }
    }
}
