using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Alrizo.Task.Execution.Design.UserInterface.Persists
{
    /// <summary>
    /// A drop-down list of methods with buttons to create a new method, rename the chosen one and go to its code;
    /// the buttons raise Create, Edit and Navigate, and choosing a method raises SelectionChanged.
    /// </summary>
    public class MethodComboBox : UserControl
    {
        private readonly ComboBox comboBox;
        private readonly Button createButton;
        private readonly Button editButton;
        private readonly Button navigateButton;

        public MethodComboBox()
        {
            comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill, Name = "comboBox" };
            createButton = new Button { Text = "+", Dock = DockStyle.Right, Width = 28, Name = "createButton" };
            editButton = new Button { Text = "...", Dock = DockStyle.Right, Width = 28, Name = "editButton" };
            navigateButton = new Button { Text = ">", Dock = DockStyle.Right, Width = 28, Name = "navigateButton" };
            createButton.Click += (s, e) => Create?.Invoke(this, EventArgs.Empty);
            editButton.Click += (s, e) => Edit?.Invoke(this, EventArgs.Empty);
            navigateButton.Click += (s, e) => Navigate?.Invoke(this, EventArgs.Empty);
            comboBox.SelectedIndexChanged += (s, e) =>
            {
                UpdateButtons();
                if (comboBox.SelectedIndex >= 0)
                    SelectionChanged?.Invoke(this, EventArgs.Empty);
            };
            Controls.Add(comboBox);
            Controls.Add(createButton);
            Controls.Add(editButton);
            Controls.Add(navigateButton);
            Size = new Size(300, 24);
            UpdateButtons();
        }

        public event EventHandler Create;
        public event EventHandler Edit;
        public event EventHandler Navigate;
        public event EventHandler SelectionChanged;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ComboBox.ObjectCollection Items => comboBox.Items;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get { return comboBox.SelectedIndex; }
            set { comboBox.SelectedIndex = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedItem
        {
            get { return comboBox.SelectedItem; }
            set { comboBox.SelectedItem = value; }
        }

        /// <summary>
        /// Renaming and going to the code need a chosen method.
        /// </summary>
        public void UpdateButtons()
        {
            editButton.Enabled = navigateButton.Enabled = comboBox.SelectedIndex >= 0;
        }
    }
}
