// Stand-in for DevExpress XtraCharts: ChartControl aggregates its DataSource per argument as each series' summary
// function says ("SUM([Y])", "COUNT()", "AVERAGE([Y])", "MIN", "MAX"), keeps the top N points when asked, and draws
// pie slices (PieSeriesView) or bars with GDI+, with a simple legend. A DataTable is read through its DefaultView, and a
// change of that list (a row filter) computes the points again.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraCharts
{
    public abstract class SeriesViewBase : ISupportInitialize { public void BeginInit() { } public void EndInit() { } public Color Color { get; set; } }
    public class PieSeriesView : SeriesViewBase { public int RuntimeExploding { get; set; } public int HoleRadiusPercent { get; set; } }
    public class DoughnutSeriesView : PieSeriesView { }
    public class SideBySideBarSeriesView : SeriesViewBase { }
    public class LineSeriesView : SeriesViewBase { }
    public class PointSeriesView : SeriesViewBase { }

    public class QualitativeSummaryOptions { public string SummaryFunction { get; set; } }
    public class NumericSummaryOptions { public string SummaryFunction { get; set; } }
    public class TopNOptions { public bool Enabled { get; set; } public int Count { get; set; } = 5; public bool ShowOthers { get; set; } public string OthersArgument { get; set; } = "Others"; }
    public class ValueDataMemberCollection : List<string> { public void AddRange(string[] members) { base.AddRange(members); } }

    public class SeriesPoint
    {
        public SeriesPoint(object argument, params double[] values) { Argument = argument; Values = values; }
        public object Argument { get; }
        public double[] Values { get; }
        public double Value => Values.Length > 0 ? Values[0] : 0;
    }
    public class SeriesPointCollection : List<SeriesPoint> { }

    public class Series : ISupportInitialize
    {
        public Series() { }
        public Series(string name, ViewType viewType) { Name = name; }
        public string Name { get; set; }
        public string LegendTextPattern { get; set; } = "{A}";
        public string ArgumentDataMember { get; set; }
        public ValueDataMemberCollection ValueDataMembers { get; } = new ValueDataMemberCollection();
        public QualitativeSummaryOptions QualitativeSummaryOptions { get; } = new QualitativeSummaryOptions();
        public NumericSummaryOptions NumericSummaryOptions { get; } = new NumericSummaryOptions();
        public TopNOptions TopNOptions { get; } = new TopNOptions();
        public SeriesViewBase View { get; set; }
        public SeriesPointCollection Points { get; } = new SeriesPointCollection();
        public object DataSource { get; set; }
        public bool Visible { get; set; } = true;
        public void BeginInit() { }
        public void EndInit() { }

        static readonly Regex Function = new Regex(@"^\s*(?<f>\w+)\s*\(\s*(\[(?<m>[^\]]*)\])?\s*\)\s*$");

        /// <summary>Computes the points from the rows: one point per argument value, summed as SummaryFunction says.</summary>
        public void Bind(IEnumerable rows)
        {
            Points.Clear();
            if (rows == null || string.IsNullOrEmpty(ArgumentDataMember)) return;
            var list = rows.Cast<object>().ToList();
            var fn = QualitativeSummaryOptions.SummaryFunction ?? NumericSummaryOptions.SummaryFunction;
            string func = null, member = ValueDataMembers.FirstOrDefault();
            var m = fn == null ? null : Function.Match(fn);
            if (m != null && m.Success) { func = m.Groups["f"].Value.ToUpperInvariant(); if (m.Groups["m"].Success) member = m.Groups["m"].Value; }
            var groups = list.GroupBy(r => Convert.ToString(ValueOf(r, ArgumentDataMember), CultureInfo.CurrentCulture));
            var points = new List<SeriesPoint>();
            foreach (var g in groups)
            {
                var nums = g.Select(r => ValueOf(r, member)).Where(v => v != null && !(v is DBNull)).Select(v => { try { return (double?)Convert.ToDouble(v, CultureInfo.InvariantCulture); } catch (Exception) { return null; } }).Where(v => v.HasValue).Select(v => v.Value).ToList();
                double value;
                switch (func)
                {
                    case "COUNT": value = g.Count(); break;
                    case "AVERAGE": case "AVG": value = nums.Count == 0 ? 0 : nums.Average(); break;
                    case "MIN": value = nums.Count == 0 ? 0 : nums.Min(); break;
                    case "MAX": value = nums.Count == 0 ? 0 : nums.Max(); break;
                    case "SUM": value = nums.Sum(); break;
                    default: value = nums.Count == 0 ? 0 : nums.Last(); break;
                }
                points.Add(new SeriesPoint(g.Key, value));
            }
            if (TopNOptions.Enabled && TopNOptions.Count > 0 && points.Count > TopNOptions.Count)
            {
                var top = points.OrderByDescending(p => p.Value).Take(TopNOptions.Count).ToList();
                if (TopNOptions.ShowOthers) top.Add(new SeriesPoint(TopNOptions.OthersArgument, points.Except(top).Sum(p => p.Value)));
                points = top;
            }
            Points.AddRange(points);
        }

        static object ValueOf(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member)) return null;
            if (row is DataRowView v) return v.Row.Table.Columns.Contains(member) ? v[member] : null;
            if (row is DataRow r) return r.Table.Columns.Contains(member) ? r[member] : null;
            return TypeDescriptor.GetProperties(row).Find(member, true)?.GetValue(row);
        }
    }
    public enum ViewType { Bar, Line, Point, Pie, Doughnut, Area }
    public class SeriesCollection : List<Series> { public void AddRange(Series[] series) { base.AddRange(series); } }

    public class Legend { public string Name { get; set; } public bool Visible { get; set; } = true; }

    public class ChartControl : Control, ISupportInitialize
    {
        object dataSource;
        bool initializing;
        static readonly Color[] Palette = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple, Color.Chocolate, Color.CadetBlue, Color.OliveDrab, Color.HotPink, Color.SlateGray };
        public ChartControl() { DoubleBuffered = true; BackColor = Color.White; Size = new Size(300, 200); }
        public SeriesCollection Series { get; } = new SeriesCollection();
        public Series[] SeriesSerializable { get => Series.ToArray(); set { Series.Clear(); if (value != null) Series.AddRange(value); Rebind(); } }
        public Legend Legend { get; } = new Legend();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public object DataSource { get => dataSource; set { dataSource = value; Rebind(); } }
        public string DataMember { get; set; }
        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; Rebind(); }
        public void RefreshData() => Rebind();

        IBindingList bound;

        void Rebind()
        {
            if (initializing) return;
            IEnumerable rows = null;
            if (dataSource != null) { var l = ListBindingHelper.GetList(dataSource, string.IsNullOrEmpty(DataMember) ? null : DataMember); rows = l as IEnumerable; }
            if (!ReferenceEquals(bound, rows))
            {
                if (bound != null) bound.ListChanged -= OnListChanged;
                bound = rows as IBindingList;
                if (bound != null) bound.ListChanged += OnListChanged;
            }
            foreach (var s in Series) s.Bind(s.DataSource is IEnumerable own ? own : rows);
            Invalidate();
        }

        void OnListChanged(object sender, ListChangedEventArgs e) => Rebind();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            var series = Series.FirstOrDefault(s => s.Visible);
            if (series == null || series.Points.Count == 0) return;
            var area = new Rectangle(10, 10, Math.Max(10, Width * 2 / 3 - 20), Math.Max(10, Height - 20));
            if (series.View is PieSeriesView)
            {
                double total = series.Points.Sum(p => Math.Max(0, p.Value));
                int d = Math.Min(area.Width, area.Height);
                var rect = new Rectangle(area.X, area.Y, d, d);
                float angle = -90;
                for (int i = 0; i < series.Points.Count; i++)
                {
                    float sweep = total <= 0 ? 0 : (float)(360 * Math.Max(0, series.Points[i].Value) / total);
                    using (var b = new SolidBrush(Palette[i % Palette.Length])) g.FillPie(b, rect, angle, sweep);
                    angle += sweep;
                }
            }
            else
            {
                double max = Math.Max(1e-9, series.Points.Max(p => p.Value));
                float w = (float)area.Width / series.Points.Count;
                for (int i = 0; i < series.Points.Count; i++)
                {
                    float h = (float)(area.Height * Math.Max(0, series.Points[i].Value) / max);
                    using (var b = new SolidBrush(Palette[i % Palette.Length])) g.FillRectangle(b, area.X + i * w + 2, area.Bottom - h, Math.Max(1, w - 4), h);
                }
            }
            if (!Legend.Visible) return;
            int y = 10;
            for (int i = 0; i < series.Points.Count; i++, y += 16)
            {
                using (var b = new SolidBrush(Palette[i % Palette.Length])) g.FillRectangle(b, Width * 2 / 3, y, 10, 10);
                var text = (series.LegendTextPattern ?? "{A}").Replace("{A}", Convert.ToString(series.Points[i].Argument)).Replace("{V}", series.Points[i].Value.ToString("0.##", CultureInfo.CurrentCulture));
                g.DrawString(text, Font, Brushes.Black, Width * 2 / 3 + 14, y - 2);
            }
        }
    }
}
