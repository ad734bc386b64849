using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Simulation.Engine;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.DataModel;
using Alrizo.Task.Execution.Design.Projects;
using Alrizo.TorraTec.Simulation;

namespace Alrizo.TorraTec.Design.Statistics
{
    /// <summary>
    /// The head of every statistics editor: the statistic's name, the data item or class its rows are
    /// written to (OutputSchema, the statistic's RowType), its description, how often it is collected
    /// (EventCycle in TimeUnit, the statistic's Duration), at which point of the event (Timing) and
    /// whether its rows are kept. Edits made while SkipChanges is set (during loading) are not reported.
    /// </summary>
    [ToolboxItem(false)]
    public class StatSheetInfoControl : UserControl
    {
        private readonly TextBox sheetNameTextBox = new TextBox { ReadOnly = true };
        private readonly ComboBox outputSchemaComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown };
        private readonly TextBox descriptionTextBox = new TextBox();
        private readonly NumericUpDown eventCycleUpDown = new NumericUpDown { Minimum = 0, Maximum = 999999, Value = 1 };
        private readonly ComboBox timeUnitComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox timingComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox keepRowsCheckBox = new CheckBox { Text = "Keep rows", AutoSize = true };
        private readonly Label timingLabel;
        private string outputSchema;
        private bool fixedEventTime;

        public StatSheetInfoControl()
        {
            timeUnitComboBox.Items.AddRange(Enum.GetNames(typeof(TimeUnitEnum)));
            timeUnitComboBox.SelectedItem = TimeUnitEnum.Minute.ToString();
            timingComboBox.Items.AddRange(Enum.GetNames(typeof(CalendarEventAt)));
            timingComboBox.SelectedIndex = 0;

            Height = 98;
            AddRow(0, "Name:", sheetNameTextBox, 200);
            AddRow(0, "Output:", outputSchemaComboBox, 200, 320);
            AddRow(1, "Description:", descriptionTextBox, 520);
            AddRow(2, "Cycle:", eventCycleUpDown, 70);
            timeUnitComboBox.SetBounds(170, 2 * 30 + 6, 80, 21);
            Controls.Add(timeUnitComboBox);
            timingLabel = AddRow(2, "Timing:", timingComboBox, 120, 270);
            keepRowsCheckBox.Location = new System.Drawing.Point(480, 2 * 30 + 8);
            Controls.Add(keepRowsCheckBox);

            sheetNameTextBox.TextChanged += (s, e) => OnChanged();
            descriptionTextBox.TextChanged += (s, e) => OnChanged();
            eventCycleUpDown.ValueChanged += (s, e) => OnChanged();
            timeUnitComboBox.SelectedIndexChanged += (s, e) => OnChanged();
            timingComboBox.SelectedIndexChanged += (s, e) => OnChanged();
            keepRowsCheckBox.CheckedChanged += (s, e) => OnChanged();
            outputSchemaComboBox.SelectedIndexChanged += (s, e) => SetOutputSchema(outputSchemaComboBox.Text);
            outputSchemaComboBox.Leave += (s, e) => SetOutputSchema(outputSchemaComboBox.Text);
        }

        private Label AddRow(int row, string caption, Control control, int width, int left = 0)
        {
            var label = new Label { Text = caption, AutoSize = true, Location = new System.Drawing.Point(left + 6, row * 30 + 9) };
            control.SetBounds(left + 90, row * 30 + 6, width, 21);
            Controls.Add(label);
            Controls.Add(control);
            return label;
        }

        /// <summary>
        /// Any edit made while changes are not skipped.
        /// </summary>
        public event EventHandler DocumentChanged;

        /// <summary>
        /// Another output (row type) was chosen.
        /// </summary>
        public event EventHandler SchemaChanged;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IServiceProvider ServiceProvider { get; set; }

        public bool IsDirty { get; set; }

        public bool SkipChanges { get; set; }

        public CheckBox KeepRowsCheckBox => keepRowsCheckBox;

        public string SheetName
        {
            get { return sheetNameTextBox.Text; }
            set { sheetNameTextBox.Text = value ?? string.Empty; }
        }

        public string Description
        {
            get { return descriptionTextBox.Text; }
            set { descriptionTextBox.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// The location-qualified name of the data item or class that the rows are written to.
        /// </summary>
        public string OutputSchema
        {
            get { return outputSchema; }
            set
            {
                outputSchema = value;
                outputSchemaComboBox.Text = value ?? string.Empty;
            }
        }

        public int EventCycle
        {
            get { return (int)eventCycleUpDown.Value; }
            set { eventCycleUpDown.Value = Math.Max(eventCycleUpDown.Minimum, Math.Min(eventCycleUpDown.Maximum, value)); }
        }

        public TimeUnitEnum TimeUnit
        {
            get { return (TimeUnitEnum)Enum.Parse(typeof(TimeUnitEnum), (string)timeUnitComboBox.SelectedItem); }
            set { timeUnitComboBox.SelectedItem = value.ToString(); }
        }

        public CalendarEventAt Timing
        {
            get { return (CalendarEventAt)Enum.Parse(typeof(CalendarEventAt), (string)timingComboBox.SelectedItem); }
            set { timingComboBox.SelectedItem = value.ToString(); }
        }

        public bool KeepRows
        {
            get { return keepRowsCheckBox.Checked; }
            set { keepRowsCheckBox.Checked = value; }
        }

        /// <summary>
        /// The statistic is collected at a fixed point of its event: the timing is not chosen here
        /// (and is left as the statistic has it).
        /// </summary>
        public void UseFixedEventTime()
        {
            fixedEventTime = true;
            timingLabel.Visible = false;
            timingComboBox.Visible = false;
        }

        /// <summary>
        /// Offers the project's output data items and entity classes as outputs.
        /// </summary>
        public void Initialize(VProject project)
        {
            var names = new List<string>();
            var service = project?.GetService<IDataMetaService>();
            if (service != null)
            {
                names.AddRange(service.GetDataMetaList(DataMetaLocation.DataSchema, true) ?? Enumerable.Empty<string>());
                names.AddRange(service.GetDataMetaList(DataMetaLocation.Entity, true) ?? Enumerable.Empty<string>());
            }
            outputSchemaComboBox.Items.Clear();
            outputSchemaComboBox.Items.AddRange(names.Distinct().Cast<object>().ToArray());
        }

        public void LoadEntry(IStatInstance entry)
        {
            SheetName = entry.Name;
            OutputSchema = entry.RowType;
            Description = entry.Description;
            KeepRows = entry.KeepRows;
            Timing = entry.Timing;

            // The cycle is shown in the view's unit, or in the largest smaller unit of which the
            // duration is a whole number.
            var seconds = entry.Duration.TotalSeconds;
            var unit = TimeUnit;
            while (unit > TimeUnitEnum.Second && seconds % UnitSeconds(unit) != 0)
                unit--;
            TimeUnit = unit;
            EventCycle = (int)Math.Round(seconds / UnitSeconds(unit));
        }

        public void SaveEntry(IStatInstance entry)
        {
            entry.RowType = OutputSchema;
            entry.Description = Description;
            entry.KeepRows = KeepRows;
            entry.Duration = Time.FromSeconds(EventCycle * UnitSeconds(TimeUnit));
            if (!fixedEventTime)
                entry.Timing = Timing;
        }

        /// <summary>
        /// What keeps the head from being saved, or null.
        /// </summary>
        public string CheckValidation()
        {
            if (string.IsNullOrWhiteSpace(OutputSchema))
                return "Select the output of the statistic.";
            if (EventCycle <= 0)
                return "The cycle of the statistic must be greater than 0.";
            return null;
        }

        /// <summary>
        /// Follows the rename of a data item or class (both names location-qualified).
        /// </summary>
        public void UpdateSchemaRename(string oldName, string newName)
        {
            var index = outputSchemaComboBox.Items.IndexOf(oldName);
            if (index >= 0)
                outputSchemaComboBox.Items[index] = newName;
            if (OutputSchema == oldName)
            {
                OutputSchema = newName;
                OnChanged();
            }
        }

        private static double UnitSeconds(TimeUnitEnum unit)
        {
            switch (unit)
            {
                case TimeUnitEnum.Minute: return 60;
                case TimeUnitEnum.Hour: return 60 * 60;
                case TimeUnitEnum.Day: return 24 * 60 * 60;
                default: return 1;
            }
        }

        private void SetOutputSchema(string name)
        {
            if (string.IsNullOrEmpty(name) || name == outputSchema) return;
            outputSchema = name;
            if (SkipChanges) return;
            OnChanged();
            SchemaChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnChanged()
        {
            if (SkipChanges) return;
            IsDirty = true;
            DocumentChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
