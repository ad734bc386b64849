using System.Windows.Forms;
using DevExpress.XtraWaitForm;

namespace Alrizo.GUI.Forms
{
    /// <summary>
    /// Okno oczekiwania list programu (SplashScreenManager okna zleceń): panel z tytułem
    /// "Proszę czekać" i opisem wykonywanej czynności.
    /// </summary>
    public class WaitForm1 : WaitForm
    {
        private ProgressPanel progressPanel1;

        public WaitForm1()
        {
            InitializeComponent();
            progressPanel1.AutoSize = true;
        }

        public override void SetCaption(string caption)
        {
            base.SetCaption(caption);
            progressPanel1.Caption = caption;
        }

        public override void SetDescription(string description)
        {
            base.SetDescription(description);
            progressPanel1.Description = description;
        }

        private void InitializeComponent()
        {
            this.progressPanel1 = new ProgressPanel();
            this.SuspendLayout();
            this.progressPanel1.Caption = "Proszę czekać";
            this.progressPanel1.Description = "Wczytywanie danych...";
            this.progressPanel1.Dock = DockStyle.Fill;
            this.ClientSize = new System.Drawing.Size(246, 73);
            this.Controls.Add(this.progressPanel1);
            this.Name = "WaitForm1";
            this.Text = "Proszę czekać";
            this.ResumeLayout(false);
        }
    }
}
