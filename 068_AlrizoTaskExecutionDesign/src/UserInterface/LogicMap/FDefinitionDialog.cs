using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Task.Execution.Design.Extension;

namespace Alrizo.Task.Execution.Design.UserInterface.LogicMap
{
    /// <summary>
    /// Names a new definition (a method of a category, the class of its code): OK adds the definition entry to its
    /// category through the extension helper and gives it as <see cref="Entry"/>; a name the category already holds
    /// is refused.
    /// </summary>
    public class FDefinitionDialog : Form, IEventMethodDialog
    {
        private readonly IFExtensionHelper helper;
        private readonly TextBox categoryTextBox;
        private readonly TextBox methodTextBox;
        private readonly Label error;

        public FDefinitionDialog(IFExtensionHelper helper)
        {
            this.helper = helper;
            Text = "New definition";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(360, 150);
            categoryTextBox = new TextBox { Name = "categoryTextBox", Location = new Point(90, 10), Width = 260 };
            methodTextBox = new TextBox { Name = "methodTextBox", Location = new Point(90, 40), Width = 260 };
            error = new Label { ForeColor = Color.Firebrick, Location = new Point(10, 72), AutoSize = true };
            var ok = new Button { Name = "okButton", Text = "OK", Location = new Point(194, 115) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(275, 115) };
            ok.Click += (s, e) => Accept();
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Class", Location = new Point(10, 13), AutoSize = true }, categoryTextBox,
                new Label { Text = "Method", Location = new Point(10, 43), AutoSize = true }, methodTextBox,
                error, ok, cancel,
            });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string Category
        {
            get { return categoryTextBox.Text; }
            set { categoryTextBox.Text = value; }
        }

        public string MethodName
        {
            get { return methodTextBox.Text; }
            set { methodTextBox.Text = value; }
        }

        public FDefinitionEntry Entry { get; set; }

        private void Accept()
        {
            if (string.IsNullOrEmpty(Category) || string.IsNullOrEmpty(MethodName))
            {
                error.Text = "Enter the class and the method name.";
                return;
            }
            var category = helper.AddDefinitionCategory(Category);
            if (category.Children.Any(x => x.Name == MethodName))
            {
                error.Text = string.Format("'{0}' already exists.", MethodName);
                return;
            }
            Entry = new FDefinitionEntry(category, MethodName);
            category.AddChild(Entry, true);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
