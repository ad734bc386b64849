using System;
using System.Windows.Forms;
using AppTools;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Alrizo
{
    /// <summary>
    /// Zmiana ilości składnika w wielu strukturach naraz (okno "Gdzie użyty"): ustawienie nowej
    /// ilości, pomnożenie lub powiększenie dotychczasowej o podaną wartość. PrzeliczIlosc podaje
    /// nową ilość dla dotychczasowej.
    /// </summary>
    public class ZmienIloscView : XtraForm
    {
        public enum SposobZmiany { Ustaw = 0, Pomnoz = 1, Dodaj = 2 }

        private RadioGroup sposob;
        private SpinEdit wartosc;
        private SimpleButton cmdOk;
        private SimpleButton cmdAnuluj;

        public ZmienIloscView()
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
        }

        public SposobZmiany Sposob
        {
            get { return (SposobZmiany)Convert.ToInt32(sposob.EditValue); }
            set { sposob.EditValue = (int)value; }
        }

        public decimal Wartosc
        {
            get { return Convert.ToDecimal(wartosc.EditValue ?? 0m); }
            set { wartosc.EditValue = value; }
        }

        /// <summary>Nowa ilość składnika, który dotąd miał ilość argIlosc.</summary>
        public decimal PrzeliczIlosc(decimal argIlosc)
        {
            switch (Sposob)
            {
                case SposobZmiany.Pomnoz: return argIlosc * Wartosc;
                case SposobZmiany.Dodaj: return argIlosc + Wartosc;
                default: return Wartosc;
            }
        }

        private void zatwierdz()
        {
            if (Sposob != SposobZmiany.Dodaj && Wartosc < 0)
            {
                MyMsgBox.Mess("Ilość nie może być ujemna");
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.sposob = new RadioGroup();
            this.wartosc = new SpinEdit();
            this.cmdOk = new SimpleButton();
            this.cmdAnuluj = new SimpleButton();
            this.SuspendLayout();
            this.sposob.Location = new System.Drawing.Point(8, 8);
            this.sposob.Size = new System.Drawing.Size(244, 80);
            this.sposob.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(0, "Ustaw ilość"),
                new RadioGroupItem(1, "Pomnóż ilość przez"),
                new RadioGroupItem(2, "Dodaj do ilości") });
            this.sposob.EditValue = 0;
            this.wartosc.Location = new System.Drawing.Point(8, 96);
            this.wartosc.Size = new System.Drawing.Size(244, 20);
            this.wartosc.EditValue = 0m;
            this.cmdOk.Text = "&OK";
            this.cmdOk.Location = new System.Drawing.Point(96, 126);
            this.cmdOk.Size = new System.Drawing.Size(75, 23);
            this.cmdOk.Click += (s, e) => zatwierdz();
            this.cmdAnuluj.Text = "&Anuluj";
            this.cmdAnuluj.Location = new System.Drawing.Point(177, 126);
            this.cmdAnuluj.Size = new System.Drawing.Size(75, 23);
            this.cmdAnuluj.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdAnuluj;
            this.ClientSize = new System.Drawing.Size(260, 158);
            this.Controls.AddRange(new Control[] { this.sposob, this.wartosc, this.cmdOk, this.cmdAnuluj });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ZmienIloscView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Zmień ilość składnika";
            this.ResumeLayout(false);
        }
    }
}
