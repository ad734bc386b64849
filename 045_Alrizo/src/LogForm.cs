using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Alrizo
{
    /// <summary>
    /// Okno dziennika długiej operacji: wywołujący dopisuje tekst (AddLine zaczyna nowy wiersz,
    /// AddText dopisuje do bieżącego), a OK zamyka okno, gdy wywołujący je odblokuje.
    /// </summary>
    public class LogForm : XtraForm
    {
        private MemoEdit memoLog;
        private PanelControl panelDol;
        public SimpleButton cmdOk;

        public LogForm()
        {
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.Dpi;
            // Shown, hidden and shown again as a dialog (as the plan shows it): Mono's modal loop disables the
            // windows open before it, this one among them, so its OK could not be clicked.
            VisibleChanged += (s, e) => { if (Visible && Modal) Enabled = true; };
        }

        /// <summary>
        /// Tekst dziennika.
        /// </summary>
        public string Log => memoLog.Text;

        public void AddLine(string tekst)
        {
            if (memoLog.Text.Length > 0)
                memoLog.Text += Environment.NewLine;
            AddText(tekst);
        }

        public void AddText(string tekst)
        {
            memoLog.Text += tekst;
            // The log is shown as it grows, while the caller's loop still runs.
            if (Visible)
                Application.DoEvents();
        }

        private void InitializeComponent()
        {
            this.memoLog = new MemoEdit();
            this.panelDol = new PanelControl();
            this.cmdOk = new SimpleButton();
            this.SuspendLayout();
            this.memoLog.Dock = DockStyle.Fill;
            this.memoLog.Name = "memoLog";
            this.memoLog.Properties.ReadOnly = true;
            this.memoLog.Properties.ScrollBars = ScrollBars.Both;
            this.panelDol.Dock = DockStyle.Bottom;
            this.panelDol.Size = new System.Drawing.Size(584, 40);
            this.cmdOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdOk.DialogResult = DialogResult.OK;
            this.cmdOk.Location = new System.Drawing.Point(500, 8);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(75, 24);
            this.cmdOk.Text = "&OK";
            this.cmdOk.Click += (s, e) => Close();
            this.panelDol.Controls.Add(this.cmdOk);
            this.AcceptButton = this.cmdOk;
            this.ClientSize = new System.Drawing.Size(584, 361);
            this.Controls.Add(this.memoLog);
            this.Controls.Add(this.panelDol);
            this.Name = "LogForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Log";
            this.ResumeLayout(false);
        }
    }
}
