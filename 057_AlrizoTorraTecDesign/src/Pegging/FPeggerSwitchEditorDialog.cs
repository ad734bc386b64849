using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Studio.UIComponents;
using Alrizo.Task.Execution.Design.Extension;

namespace Alrizo.TorraTec.Design.Pegging
{
    /// <summary>
    /// Edits a switch of a pegging flow: its expression and its cases (added by name, removed with what they
    /// hold). The switch is changed on OK only.
    /// </summary>
    public class FPeggerSwitchEditorDialog : VsForm
    {
        private readonly FPeggerSwitch switchEntry;
        private readonly TextBox expressionTextBox;
        private readonly ListBox caseListBox;

        public FPeggerSwitchEditorDialog(IServiceProvider serviceProvider, IFExtensionHelper helper, FPeggerSwitch switchEntry)
            : base(serviceProvider)
        {
            this.switchEntry = switchEntry;
            Text = "Switch " + switchEntry.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(360, 260);

            expressionTextBox = new TextBox { Name = "expressionTextBox", Text = switchEntry.Expression, Location = new Point(90, 10), Width = 260 };
            caseListBox = new ListBox { Name = "caseListBox", Location = new Point(90, 40), Size = new Size(180, 170) };
            caseListBox.Items.AddRange(switchEntry.Cases.Select(c => (object)c.Name).ToArray());
            var add = new Button { Name = "addButton", Text = "Add", Location = new Point(276, 40) };
            var remove = new Button { Name = "removeButton", Text = "Remove", Location = new Point(276, 70) };
            add.Click += (s, e) =>
            {
                var name = Alrizo.Task.Execution.Design.Tools2.Prompt(ServiceProvider, "Add case", "Enter the case name",
                    n => n.Contains(' ') ? "spaces are not allowed" : caseListBox.Items.Contains(n) ? "already exists" : null);
                if (!string.IsNullOrEmpty(name))
                    caseListBox.Items.Add(name);
            };
            remove.Click += (s, e) =>
            {
                if (caseListBox.SelectedIndex >= 0)
                    caseListBox.Items.RemoveAt(caseListBox.SelectedIndex);
            };
            var ok = new Button { Name = "okButton", Text = "OK", Location = new Point(194, 225) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(275, 225) };
            ok.Click += (s, e) => Accept();
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Expression", Location = new Point(10, 13), AutoSize = true }, expressionTextBox,
                new Label { Text = "Cases", Location = new Point(10, 43), AutoSize = true }, caseListBox, add, remove,
                ok, cancel,
            });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void Accept()
        {
            switchEntry.Expression = expressionTextBox.Text;
            var names = caseListBox.Items.Cast<string>().ToList();
            foreach (var old in switchEntry.Cases.Where(c => !names.Contains(c.Name)).ToList())
                switchEntry.RemoveCase(old.Name);
            foreach (var name in names)
                switchEntry.AddCase(name);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
