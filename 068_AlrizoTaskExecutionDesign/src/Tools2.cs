using System;
using System.Drawing;
using System.Windows.Forms;
using Alrizo.Studio.UIComponents;
using Alrizo.Task.Execution.Design.Projects;

namespace Alrizo.Task.Execution.Design
{
    /// <summary>
    /// Asks the user for a text: through the shell's dialog service when it offers one, else in a small dialog of
    /// its own shown by the shell's IVsUIService (or on its own).
    /// </summary>
    public static class Tools2
    {
        public static string Prompt(IServiceProvider serviceProvider, string caption, string message, string initialValue)
        {
            return Prompt(serviceProvider, caption, message, null, initialValue);
        }

        /// <summary>
        /// The text entered, or null when cancelled; <paramref name="checker"/> gives the reason a text is refused
        /// (null to accept it), and OK stays disabled while it refuses.
        /// </summary>
        public static string Prompt(IServiceProvider serviceProvider, string caption, string message, Func<string, string> checker, string initialValue = null)
        {
            var dialogs = serviceProvider?.GetService(typeof(IVDialogService)) as IVDialogService;
            if (dialogs != null)
                return checker == null ? dialogs.Prompt(caption, message, initialValue) : dialogs.Prompt(caption, message, checker, initialValue);

            using (var form = new PromptForm(caption, message, checker, initialValue))
            {
                var ui = serviceProvider?.GetService(typeof(IVsUIService)) as IVsUIService;
                var result = ui != null ? ui.ShowDialog(form) : form.ShowDialog();
                return result == DialogResult.OK ? form.Value : null;
            }
        }

        private sealed class PromptForm : Form
        {
            private readonly TextBox textBox;
            private readonly Label error;
            private readonly Button ok;
            private readonly Func<string, string> checker;

            public PromptForm(string caption, string message, Func<string, string> checker, string initialValue)
            {
                this.checker = checker;
                Text = caption;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterParent;
                MinimizeBox = MaximizeBox = ShowInTaskbar = false;
                ClientSize = new Size(360, 120);
                var label = new Label { Text = message, Location = new Point(10, 10), AutoSize = true };
                textBox = new TextBox { Name = "valueTextBox", Text = initialValue ?? string.Empty, Location = new Point(10, 32), Width = 340 };
                error = new Label { ForeColor = Color.Firebrick, Location = new Point(10, 58), AutoSize = true };
                ok = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(194, 86) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(275, 86) };
                textBox.TextChanged += (s, e) => Check();
                Controls.AddRange(new Control[] { label, textBox, error, ok, cancel });
                AcceptButton = ok;
                CancelButton = cancel;
                Check();
            }

            public string Value => textBox.Text;

            private void Check()
            {
                var reason = string.IsNullOrEmpty(textBox.Text) ? null : checker?.Invoke(textBox.Text);
                error.Text = reason ?? string.Empty;
                ok.Enabled = !string.IsNullOrEmpty(textBox.Text) && reason == null;
            }
        }
    }
}
