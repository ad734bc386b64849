using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Studio.UIComponents;
using Alrizo.Task.Execution.Design.Projects;

namespace Alrizo.TorraTec.Design.Pegging
{
    /// <summary>
    /// Adds a stage to a flow: the stage template (one of the map's Stages) and the stage's name in the flow, which
    /// defaults to the template's and must have no spaces and not be taken (<c>exists</c>).
    /// </summary>
    public class FPegStageAddDialog : VsForm
    {
        private readonly Func<string, bool> exists;
        private readonly ComboBox stageComboBox;
        private readonly TextBox nameTextBox;
        private readonly Label error;

        public FPegStageAddDialog(IServiceProvider serviceProvider, FCustomProjectItem modelItem, Func<string, bool> exists)
            : base(serviceProvider)
        {
            this.exists = exists;
            Text = "Add stage";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(360, 140);

            stageComboBox = new ComboBox { Name = "stageComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 10), Width = 260 };
            foreach (var stage in PeggerModelHelper.GetStageTemplates(modelItem).Where(s => s != null))
                stageComboBox.Items.Add(stage.Name);
            nameTextBox = new TextBox { Name = "nameTextBox", Location = new Point(90, 40), Width = 260 };
            stageComboBox.SelectedIndexChanged += (s, e) => nameTextBox.Text = StageName;
            error = new Label { ForeColor = Color.Firebrick, Location = new Point(10, 72), AutoSize = true };
            var ok = new Button { Name = "okButton", Text = "OK", Location = new Point(194, 105) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(275, 105) };
            ok.Click += (s, e) => Accept();
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Stage", Location = new Point(10, 13), AutoSize = true }, stageComboBox,
                new Label { Text = "Name", Location = new Point(10, 43), AutoSize = true }, nameTextBox,
                error, ok, cancel,
            });
            AcceptButton = ok;
            CancelButton = cancel;
            if (stageComboBox.Items.Count > 0)
                stageComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// The chosen stage template.
        /// </summary>
        public string StageName => stageComboBox.SelectedItem as string;

        /// <summary>
        /// The stage's name in the flow.
        /// </summary>
        public string DisplayName => nameTextBox.Text;

        private void Accept()
        {
            if (string.IsNullOrEmpty(StageName) || string.IsNullOrEmpty(DisplayName))
                error.Text = "Choose a stage and enter its name.";
            else if (DisplayName.Contains(' '))
                error.Text = string.Format("'{0}' has space, it is not allowed", DisplayName);
            else if (exists != null && exists(DisplayName))
                error.Text = string.Format("'{0}' exist already stage name", DisplayName);
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
