using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Task.Execution.Design.UIComponents;
using Alrizo.TorraTec.StatModel;

namespace Alrizo.TorraTec.Design.Statistics
{
    /// <summary>
    /// Adds or edits one column of a statistic: its name (unique among the statistic's columns; fixed
    /// when editing), data type, aggregate, the expression of its value (through the view's expression
    /// builder), how it is collected (the collect types of the statistic kind, EditMode) and its
    /// description.
    /// </summary>
    public class StatSheetColumnEditDialog : Form
    {
        public enum EditMode
        {
            Custom,
            LoadStat,
            LoadHist,
            EqpPlan,
            Moving,
            Wip
        }

        private static readonly string[] CommonTypes = { "string", "int", "long", "double", "float", "decimal", "bool", "DateTime", "TimeSpan" };

        private readonly TextBox columnNameTextBox = new TextBox();
        private readonly ComboBox dataTypeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown };
        private readonly ComboBox aggregateComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox collectTypeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox targetValueTextBox = new TextBox();
        private readonly Button targetValueButton = new Button { Text = "..." };
        private readonly TextBox descriptionTextBox = new TextBox();
        private readonly Label collectTypeLabel;
        private readonly Button okButton = new Button { Text = "OK" };
        private readonly Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        private HashSet<string> otherColumns = new HashSet<string>();
        private bool editing;

        public StatSheetColumnEditDialog(Control owner)
        {
            Owner = owner?.FindForm();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(420, 230);

            AddRow(0, "Column:", columnNameTextBox);
            AddRow(1, "Type:", dataTypeComboBox);
            AddRow(2, "Aggregate:", aggregateComboBox);
            collectTypeLabel = AddRow(3, "Collect type:", collectTypeComboBox);
            AddRow(4, "Target value:", targetValueTextBox);
            targetValueTextBox.Width -= 30;
            targetValueButton.SetBounds(targetValueTextBox.Right + 4, targetValueTextBox.Top - 1, 26, 23);
            Controls.Add(targetValueButton);
            AddRow(5, "Description:", descriptionTextBox);
            okButton.SetBounds(250, 195, 75, 25);
            cancelButton.SetBounds(335, 195, 75, 25);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;

            dataTypeComboBox.Items.AddRange(CommonTypes);
            aggregateComboBox.Items.AddRange(Enum.GetNames(typeof(AggregateType)));
            aggregateComboBox.SelectedItem = AggregateType.None.ToString();
            targetValueButton.Click += (s, e) => EditTargetValue();
            okButton.Click += (s, e) => Accept();
        }

        private Label AddRow(int row, string caption, Control control)
        {
            var label = new Label { Text = caption, AutoSize = true, Location = new System.Drawing.Point(10, row * 30 + 13) };
            control.SetBounds(110, row * 30 + 10, 300, 21);
            Controls.Add(label);
            Controls.Add(control);
            return label;
        }

        /// <summary>
        /// The expression builder of the editing view; without one the target value is typed only.
        /// </summary>
        public ExpressionBuilderHost ExpressionBuilderHost { get; set; }

        public string ColumnName => columnNameTextBox.Text.Trim();

        public string ColumnDataType => dataTypeComboBox.Text.Trim();

        public string AggregateTypeName => (string)aggregateComboBox.SelectedItem;

        public string TargetValue => targetValueTextBox.Text;

        public string Description => descriptionTextBox.Text;

        /// <summary>
        /// Fills the dialog with the column (null to add one), next to the statistic's columns (names
        /// and types), for a statistic of the kind.
        /// </summary>
        public void SetParameter(StatColumnInfo info, IEnumerable<Tuple<string, string>> columns, EditMode mode)
        {
            var list = (columns ?? Enumerable.Empty<Tuple<string, string>>()).ToList();
            foreach (var type in list.Select(c => c.Item2).Where(t => !string.IsNullOrEmpty(t)).Distinct())
                if (!dataTypeComboBox.Items.Contains(type))
                    dataTypeComboBox.Items.Add(type);

            var collectType = CollectTypeOf(mode);
            collectTypeLabel.Visible = collectTypeComboBox.Visible = collectType != null;
            collectTypeComboBox.Items.Clear();
            if (collectType != null)
            {
                collectTypeComboBox.Items.AddRange(Enum.GetNames(collectType));
                collectTypeComboBox.SelectedIndex = 0;
            }

            editing = info != null;
            otherColumns = new HashSet<string>(list.Select(c => c.Item1).Where(n => !editing || n != info.ColumnName));
            if (info == null)
            {
                dataTypeComboBox.Text = CommonTypes[0];
                return;
            }
            columnNameTextBox.Text = info.ColumnName;
            columnNameTextBox.ReadOnly = true;
            dataTypeComboBox.Text = info.ColumnDataType;
            aggregateComboBox.SelectedItem = info.AggregateType.ToString();
            descriptionTextBox.Text = info.Description;
            var targetValue = info.GetType().GetProperty("TargetValue");
            if (targetValue != null)
                targetValueTextBox.Text = Convert.ToString(targetValue.GetValue(info, null));
        }

        public void SetCollectType<T>(T value) where T : struct
        {
            collectTypeComboBox.SelectedItem = value.ToString();
        }

        public T GetCollectType<T>() where T : struct
        {
            var name = collectTypeComboBox.SelectedItem as string;
            return name != null && Enum.TryParse(name, out T value) ? value : default(T);
        }

        private static Type CollectTypeOf(EditMode mode)
        {
            switch (mode)
            {
                case EditMode.LoadStat: return typeof(LoadStatCollectType);
                case EditMode.LoadHist: return typeof(LoadHistCollectType);
                case EditMode.EqpPlan: return typeof(EqpPlanCollectType);
                case EditMode.Moving: return typeof(MovingCollectType);
                case EditMode.Wip: return typeof(WipCollectType);
                default: return null;
            }
        }

        private void EditTargetValue()
        {
            if (ExpressionBuilderHost == null) return;
            var code = targetValueTextBox.Text;
            if (ExpressionBuilderHost.ShowDialog(ref code, ColumnName))
                targetValueTextBox.Text = code;
        }

        /// <summary>
        /// What keeps the column from being taken, or null.
        /// </summary>
        public string CheckValidation()
        {
            if (string.IsNullOrEmpty(ColumnName))
                return "Enter the name of the column.";
            if (!editing && otherColumns.Contains(ColumnName))
                return string.Format("'{0}' already exists.", ColumnName);
            if (string.IsNullOrEmpty(ColumnDataType))
                return "Enter the type of the column.";
            return null;
        }

        private void Accept()
        {
            var message = CheckValidation();
            if (message != null)
            {
                MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
