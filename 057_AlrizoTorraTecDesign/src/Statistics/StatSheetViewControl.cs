using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Data.Entity;
using Alrizo.Text;

namespace Alrizo.TorraTec.Design.Statistics
{
    /// <summary>
    /// The views (lookup groups) of a statistic: each has a name, an index type and the columns that
    /// key it (names of the statistic's columns, which StatRows gives). Edits made while SkipChanges is
    /// set (during loading) are not reported.
    /// </summary>
    [ToolboxItem(false)]
    public class StatSheetViewControl : UserControl
    {
        private readonly DataGridView viewGrid = new DataGridView
        {
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
            MultiSelect = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            Dock = DockStyle.Fill,
            Name = "viewGrid"
        };
        private readonly Button addButton = new Button { Text = "+", Width = 20 };
        private readonly Button deleteButton = new Button { Text = "-", Width = 20 };

        public StatSheetViewControl()
        {
            var nameColumn = new DataGridViewTextBoxColumn { Name = "NameColumn", HeaderText = "View", Width = 160 };
            var indexColumn = new DataGridViewComboBoxColumn { Name = "IndexTypeColumn", HeaderText = "Index", Width = 100 };
            indexColumn.Items.AddRange(Enum.GetNames(typeof(IndexType)));
            var keysColumn = new DataGridViewTextBoxColumn { Name = "KeysColumn", HeaderText = "Keys", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
            viewGrid.Columns.AddRange(nameColumn, indexColumn, keysColumn);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(deleteButton);
            buttons.Controls.Add(addButton);
            Controls.Add(viewGrid);
            Controls.Add(buttons);
            Height = 150;

            addButton.Click += (s, e) => AddView();
            deleteButton.Click += (s, e) => DeleteView();
            viewGrid.CellValueChanged += (s, e) => OnChanged();
        }

        /// <summary>
        /// Any edit made while changes are not skipped.
        /// </summary>
        public event EventHandler DocumentChanged;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IServiceProvider ServiceProvider { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Func<IEnumerable<StatColumnInfo>> StatRows { get; set; }

        public bool IsDirty { get; set; }

        public bool SkipChanges { get; set; }

        public void SetStatView(IList<StatViewInfo> views)
        {
            viewGrid.Rows.Clear();
            if (views == null) return;
            foreach (var view in views)
            {
                var row = viewGrid.Rows[viewGrid.Rows.Add()];
                row.Cells["NameColumn"].Value = view.Name;
                row.Cells["IndexTypeColumn"].Value = view.IndexType.ToString();
                row.Cells["KeysColumn"].Value = view.StringKeys;
            }
        }

        /// <summary>
        /// The views of the rows that have a name; keys that name no column of the statistic are left out.
        /// </summary>
        public IEnumerable<StatViewInfo> GetStatView()
        {
            var columns = StatRows == null ? null : new HashSet<string>(StatRows().Select(c => c.ColumnName));
            foreach (DataGridViewRow row in viewGrid.Rows)
            {
                var name = Convert.ToString(row.Cells["NameColumn"].Value)?.Trim();
                if (string.IsNullOrEmpty(name)) continue;
                var view = new StatViewInfo { Name = name };
                if (Enum.TryParse(Convert.ToString(row.Cells["IndexTypeColumn"].Value), out IndexType indexType))
                    view.IndexType = indexType;
                foreach (var key in Convert.ToString(row.Cells["KeysColumn"].Value).SplitToList())
                    if (columns == null || columns.Contains(key))
                        view.Keys.Add(key);
                yield return view;
            }
        }

        /// <summary>
        /// True when a view is keyed by the column (so the column may not be deleted).
        /// </summary>
        public bool CanDeleteable(string columnName)
        {
            return GetStatView().Any(v => v.Keys.Contains(columnName));
        }

        public void SetReadOnly()
        {
            viewGrid.ReadOnly = true;
            addButton.Enabled = deleteButton.Enabled = false;
        }

        private void AddView()
        {
            var names = new HashSet<string>(viewGrid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells["NameColumn"].Value)));
            var n = viewGrid.Rows.Count + 1;
            while (names.Contains("View" + n)) n++;
            var row = viewGrid.Rows[viewGrid.Rows.Add()];
            row.Cells["NameColumn"].Value = "View" + n;
            row.Cells["IndexTypeColumn"].Value = IndexType.Hashtable.ToString();
            OnChanged();
        }

        private void DeleteView()
        {
            if (viewGrid.CurrentRow == null) return;
            viewGrid.Rows.Remove(viewGrid.CurrentRow);
            OnChanged();
        }

        private void OnChanged()
        {
            if (SkipChanges) return;
            IsDirty = true;
            DocumentChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
