// Stand-in for DevExpress XtraPivotGrid: PivotGridControl groups the rows of its DataSource by the row-area and
// column-area fields and shows the data-area fields' summaries (sum, count, min, max, average) in a DataGridView;
// it reads a DataTable through its DefaultView and builds the pivot again when that list changes (a row filter).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.PivotGrid;

namespace DevExpress.Data.PivotGrid
{
    public enum PivotSummaryType { Count, Sum, Min, Max, Average, StdDev, StdDevp, Var, Varp, Custom }
}

namespace DevExpress.XtraPivotGrid
{
    public enum PivotArea { RowArea, ColumnArea, FilterArea, DataArea }
    public enum PivotSortOrder { Ascending, Descending }

    public class PivotGridField : Component
    {
        public PivotGridField() { }
        public PivotGridField(string fieldName, PivotArea area) { FieldName = fieldName; Area = area; }
        public string Name { get; set; }
        public string FieldName { get; set; }
        string caption;
        public string Caption { get => caption ?? FieldName; set => caption = value; }
        public PivotArea Area { get; set; }
        public int AreaIndex { get; set; }
        public PivotSortOrder SortOrder { get; set; }
        public PivotSummaryType SummaryType { get; set; } = PivotSummaryType.Sum;
        public bool Visible { get; set; } = true;
        public int Width { get; set; } = 100;
        public DevExpress.Utils.FormatInfo CellFormat { get; } = new DevExpress.Utils.FormatInfo();
        public DevExpress.Utils.FormatInfo ValueFormat { get; } = new DevExpress.Utils.FormatInfo();
        public object Tag { get; set; }
    }

    public class PivotGridFieldCollection : List<PivotGridField>
    {
        readonly PivotGridControl owner;
        public PivotGridFieldCollection(PivotGridControl owner) { this.owner = owner; }
        public new void Add(PivotGridField field) { base.Add(field); owner.RefreshData(); }
        public PivotGridField Add(string fieldName, PivotArea area) { var f = new PivotGridField(fieldName, area); Add(f); return f; }
        public void AddRange(PivotGridField[] fields) { base.AddRange(fields); owner.RefreshData(); }
        public PivotGridField this[string fieldName] => this.FirstOrDefault(f => f.FieldName == fieldName);
    }

    public class PivotGridOptionsView { public bool ShowColumnGrandTotals { get; set; } = true; public bool ShowRowGrandTotals { get; set; } = true; public bool ShowFilterHeaders { get; set; } = true; public bool ShowDataHeaders { get; set; } = true; public bool ShowColumnHeaders { get; set; } = true; public bool ShowRowHeaders { get; set; } = true; }

    public class PivotGridControl : UserControl, ISupportInitialize
    {
        readonly DataGridView grid;
        object dataSource;
        bool initializing;
        public PivotGridControl()
        {
            Fields = new PivotGridFieldCollection(this);
            grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, BackgroundColor = SystemColors.Window };
            Controls.Add(grid);
        }
        public PivotGridFieldCollection Fields { get; }
        public PivotGridOptionsView OptionsView { get; } = new PivotGridOptionsView();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public object DataSource { get => dataSource; set { dataSource = value; RefreshData(); } }
        public string DataMember { get; set; }
        [Browsable(false)] public DataGridView InnerGrid => grid;
        public DataTable PivotTable { get; private set; }

        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; RefreshData(); }
        public void BestFitRowArea() => grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        public void BestFitColumnArea() => grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        public void BestFit() => grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);

        /// <summary>Groups the rows and fills the pivot table that the grid shows.</summary>
        public void RefreshData()
        {
            if (initializing) return;
            PivotTable = Build();
            grid.DataSource = PivotTable;
        }

        IBindingList bound;

        /// <summary>The rows of the data source's list (a DataTable's DefaultView); a change of that list builds the pivot again.</summary>
        IList Rows()
        {
            var l = dataSource == null ? null : ListBindingHelper.GetList(dataSource, string.IsNullOrEmpty(DataMember) ? null : DataMember);
            if (!ReferenceEquals(bound, l))
            {
                if (bound != null) bound.ListChanged -= OnListChanged;
                bound = l as IBindingList;
                if (bound != null) bound.ListChanged += OnListChanged;
            }
            return l as IList ?? (l as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
        }

        void OnListChanged(object sender, ListChangedEventArgs e) => RefreshData();

        static object Value(object row, string field)
        {
            if (row is DataRowView v) return v.Row.Table.Columns.Contains(field) ? v[field] : null;
            var p = TypeDescriptor.GetProperties(row).Find(field, true);
            return p?.GetValue(row);
        }

        IEnumerable<PivotGridField> Area(PivotArea a) => Fields.Where(f => f.Visible && f.Area == a).OrderBy(f => f.AreaIndex);

        static string Key(object row, IEnumerable<PivotGridField> fields) => string.Join(" | ", fields.Select(f => Convert.ToString(Value(row, f.FieldName), CultureInfo.CurrentCulture)));

        static IEnumerable<IGrouping<string, object>> Sort(IEnumerable<IGrouping<string, object>> groups, List<PivotGridField> fields)
        {
            if (fields.Count == 0) return groups;
            IOrderedEnumerable<IGrouping<string, object>> ordered = null;
            foreach (var f in fields)
            {
                Func<IGrouping<string, object>, object> key = g => { var v = Value(g.First(), f.FieldName); return v is DBNull ? null : v; };
                ordered = ordered == null
                    ? (f.SortOrder == PivotSortOrder.Descending ? groups.OrderByDescending(key, Comparer<object>.Default) : groups.OrderBy(key, Comparer<object>.Default))
                    : (f.SortOrder == PivotSortOrder.Descending ? ordered.ThenByDescending(key, Comparer<object>.Default) : ordered.ThenBy(key, Comparer<object>.Default));
            }
            return ordered;
        }

        public static object Summarize(IEnumerable<object> values, PivotSummaryType type)
        {
            var list = values.Where(v => v != null && !(v is DBNull)).ToList();
            var nums = list.Select(v => { try { return (decimal?)Convert.ToDecimal(v, CultureInfo.InvariantCulture); } catch (Exception) { return null; } }).Where(d => d.HasValue).Select(d => d.Value).ToList();
            switch (type)
            {
                case PivotSummaryType.Count: return list.Count;
                case PivotSummaryType.Sum: return nums.Sum();
                case PivotSummaryType.Min: return list.Count == 0 ? null : list.Min();
                case PivotSummaryType.Max: return list.Count == 0 ? null : list.Max();
                case PivotSummaryType.Average: return nums.Count == 0 ? (object)null : nums.Average();
                case PivotSummaryType.StdDev:
                case PivotSummaryType.StdDevp:
                case PivotSummaryType.Var:
                case PivotSummaryType.Varp:
                    if (nums.Count < (type == PivotSummaryType.StdDev || type == PivotSummaryType.Var ? 2 : 1)) return null;
                    var avg = (double)nums.Average();
                    var ss = nums.Sum(n => Math.Pow((double)n - avg, 2));
                    var variance = ss / (type == PivotSummaryType.StdDev || type == PivotSummaryType.Var ? nums.Count - 1 : nums.Count);
                    return type == PivotSummaryType.Var || type == PivotSummaryType.Varp ? variance : Math.Sqrt(variance);
                default: return null;
            }
        }

        DataTable Build()
        {
            var rowFields = Area(PivotArea.RowArea).ToList();
            var colFields = Area(PivotArea.ColumnArea).ToList();
            var dataFields = Area(PivotArea.DataArea).ToList();
            var rows = Rows().Cast<object>().ToList();
            var table = new DataTable("Pivot");
            table.Columns.Add(rowFields.Count == 0 ? " " : string.Join(" | ", rowFields.Select(f => f.Caption)), typeof(string));
            var colGroups = Sort(rows.GroupBy(r => Key(r, colFields)), colFields).ToList();
            var colNames = new List<(string key, PivotGridField data)>();
            foreach (var cg in colGroups)
                foreach (var d in dataFields)
                {
                    var name = (colFields.Count == 0 ? "" : cg.Key + " | ") + d.Caption;
                    if (table.Columns.Contains(name)) continue;
                    table.Columns.Add(name, typeof(object)); colNames.Add((cg.Key, d));
                }
            if (OptionsView.ShowRowGrandTotals && colFields.Count > 0)
                foreach (var d in dataFields) { var n = "Total | " + d.Caption; if (!table.Columns.Contains(n)) table.Columns.Add(n, typeof(object)); }
            foreach (var rg in Sort(rows.GroupBy(r => Key(r, rowFields)), rowFields))
            {
                var dr = table.NewRow();
                dr[0] = rg.Key;
                int c = 1;
                foreach (var (key, data) in colNames)
                    dr[c++] = Summarize(rg.Where(r => Key(r, colFields) == key).Select(r => Value(r, data.FieldName)), data.SummaryType) ?? DBNull.Value;
                if (OptionsView.ShowRowGrandTotals && colFields.Count > 0)
                    foreach (var d in dataFields) dr[c++] = Summarize(rg.Select(r => Value(r, d.FieldName)), d.SummaryType) ?? DBNull.Value;
                table.Rows.Add(dr);
            }
            if (OptionsView.ShowColumnGrandTotals && rowFields.Count > 0 && rows.Count > 0)
            {
                var dr = table.NewRow();
                dr[0] = "Total";
                int c = 1;
                foreach (var (key, data) in colNames) dr[c++] = Summarize(rows.Where(r => Key(r, colFields) == key).Select(r => Value(r, data.FieldName)), data.SummaryType) ?? DBNull.Value;
                if (OptionsView.ShowRowGrandTotals && colFields.Count > 0)
                    foreach (var d in dataFields) dr[c++] = Summarize(rows.Select(r => Value(r, d.FieldName)), d.SummaryType) ?? DBNull.Value;
                table.Rows.Add(dr);
            }
            return table;
        }
    }
}

namespace DevExpress.XtraPivotGrid.Data
{
    public class PivotGridData { }
}
