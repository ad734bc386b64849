using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Studio.AnalysisView;
using Alrizo.Studio.AnalysisView.Controls;

namespace AlrizoStudio
{
    /// <summary>
    /// The analysis of a model's or scenario's tables: the list of sources on the left; the chosen source's table
    /// in a grid, a pivot, a pie, a histogram and a box plot, with a filter panel over them.
    /// </summary>
    public class AnalysisPanel : UserControl
    {
        private readonly ListBox sourceList = new ListBox { Dock = DockStyle.Left, Width = 220, Name = "sourceList" };
        private readonly Panel viewPanel = new Panel { Dock = DockStyle.Fill, Name = "viewPanel" };

        public AnalysisPanel()
        {
            Controls.Add(viewPanel);
            Controls.Add(sourceList);
            sourceList.DisplayMember = nameof(Source.Name);
            sourceList.SelectedIndexChanged += (s, e) => Show(sourceList.SelectedItem as Source);
        }

        /// <summary>
        /// A table to analyse: a name and the source that reads it.
        /// </summary>
        public sealed class Source
        {
            public Source(string name, IAnalysisSource analysisSource)
            {
                Name = name;
                AnalysisSource = analysisSource;
            }

            public string Name { get; }
            public IAnalysisSource AnalysisSource { get; }
            public override string ToString() => Name;
        }

        public ListBox SourceList => sourceList;

        /// <summary>
        /// The table shown, as the source gave it.
        /// </summary>
        public DataTable Table { get; private set; }

        public AnalysisFilterPanel FilterPanel { get; private set; }

        /// <summary>
        /// The view controls of the table, in their tab order.
        /// </summary>
        public List<Control> Views { get; } = new List<Control>();

        public void AddSource(string name, IAnalysisSource source) => sourceList.Items.Add(new Source(name, source));

        private void Show(Source source)
        {
            viewPanel.Controls.Clear();
            Views.Clear();
            FilterPanel = null;
            Table = null;
            if (source == null) return;

            DataTable table;
            try
            {
                table = source.AnalysisSource.GetData();
            }
            catch (Exception ex)
            {
                viewPanel.Controls.Add(new Label { Dock = DockStyle.Fill, Text = ex.Message, Name = "errorLabel" });
                return;
            }
            if (table == null)
            {
                viewPanel.Controls.Add(new Label { Dock = DockStyle.Fill, Text = source.Name + ": no data.", Name = "errorLabel" });
                return;
            }
            Table = table;

            var columns = table.Columns.Cast<DataColumn>().ToList();
            var category = columns.FirstOrDefault(c => c.DataType == typeof(string));
            var number = columns.FirstOrDefault(c => IsNumber(c.DataType));

            var grid = new GridViewItem(source.Name);
            grid.Columns.AddRange(columns.Select(c => new GridColumn(c.ColumnName)));
            AddView("Grid", AnalysisGridControl.Create(grid, table));
            if (number != null)
            {
                var pivot = new PivotViewItem(source.Name);
                if (category != null) pivot.Rows.Add(new PivotRow(category.ColumnName));
                pivot.Values.Add(new PivotValue(number.ColumnName) { AggregationType = AggregationType.Sum });
                AddView("Pivot", AnalysisPivotControl.Create(pivot, table));
                if (category != null)
                {
                    var pie = new PieChartViewItem(source.Name)
                    {
                        Argument = new PieChartArgument(category.ColumnName),
                        Value = new PieChartValue(number.ColumnName) { AggregationType = AggregationType.Sum },
                    };
                    AddView("Pie", AnalysisPieChartControl.Create(pie, table));
                }
                AddView("Histogram", AnalysisHistogramHtmlControl.Create(new HistogramViewItem(source.Name) { Argument = new HistogramArgument(number.ColumnName) }, table));
                if (category != null)
                {
                    var box = new BoxPlotViewItem(source.Name)
                    {
                        Argument = new BoxPlotArgument(category.ColumnName),
                        Series = new BoxPlotSeries { Name = number.ColumnName, Value = number.ColumnName },
                    };
                    AddView("Box plot", AnalysisBoxPlotHtmlControl.Create(box, table));
                }
            }

            var tabs = new TabControl { Dock = DockStyle.Fill, Name = "viewTabs" };
            foreach (var view in Views)
            {
                var page = new TabPage(view.Name);
                view.Dock = DockStyle.Fill;
                page.Controls.Add(view);
                tabs.TabPages.Add(page);
            }
            viewPanel.Controls.Add(tabs);

            if (category != null)
            {
                var filters = new FilterPanelViewItem(source.Name) { Orientation = OrientationType.Horizontal };
                filters.Filters.Add(new ComboBoxFilter(category.ColumnName) { ShowLabel = true, LabelText = category.ColumnName, Value = new FilterValue(category.ColumnName) });
                FilterPanel = AnalysisFilterPanel.Create(filters, table);
                FilterPanel.Dock = DockStyle.Top;
                FilterPanel.Height = 32;
                FilterPanel.OnFilterChanged += (s, e) => ApplyFilter();
                viewPanel.Controls.Add(FilterPanel);
            }
        }

        private void AddView(string title, Control view)
        {
            view.Name = title;
            Views.Add(view);
        }

        /// <summary>
        /// Filters the shared table by the filter panel's terms; the charts drawn by a page are drawn again.
        /// </summary>
        public void ApplyFilter()
        {
            if (Table == null || FilterPanel == null) return;
            Table.DefaultView.RowFilter = FilterPanel.GetFilterString();
            foreach (var view in Views.OfType<IAnalysisViewHtmlControl>())
                view.AdjustFilter();
        }

        private static bool IsNumber(Type type) =>
            type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(double) || type == typeof(float) || type == typeof(decimal);
    }
}
