using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Alrizo.Studio.AnalysisView;
using Alrizo.Studio.AnalysisView.Browser;
using Alrizo.Studio.AnalysisView.Controls;
using CefSharp.WinForms;
using Xunit;

namespace Alrizo.Tests.AnalysisView
{
    public class HtmlChartTests
    {
        /// <summary>
        /// Shows the chart control in a form, so its browser loads the page and the control sends its data, and
        /// returns the script the control ran last.
        /// </summary>
        private static string ScriptSentBy(Control chart)
        {
            using (var form = new Form())
            {
                chart.Dock = DockStyle.Fill;
                form.Controls.Add(chart);
                form.Show();
                var browser = chart.Controls.OfType<ChromiumWebBrowser>().Single();
                Assert.Contains("localfolder://content.example/", browser.Address);
                return browser.ExecutedScripts.Last();
            }
        }

        /// <summary>
        /// Runs the chart page's script under node with the call the control made, and gives back what the page
        /// drew into its chart element.
        /// </summary>
        private static string RunPage(string page, string call)
        {
            string html = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html", page));
            string script = Regex.Match(html, @"<script>([\s\S]*?)</script>").Groups[1].Value;
            string file = Path.Combine(Path.GetTempPath(), "alrizo-page-" + Guid.NewGuid().ToString("N") + ".js");
            File.WriteAllText(file,
                "var els = {}; var document = { getElementById: function (id) { return els[id] || (els[id] = { innerHTML: '' }); } };\n" +
                "var window = {};\n" + script + "\n" + call + "\nprocess.stdout.write(els.chart.innerHTML);\n");
            try
            {
                var start = new ProcessStartInfo("node", "\"" + file + "\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                using (var node = Process.Start(start))
                {
                    string output = node.StandardOutput.ReadToEnd();
                    string error = node.StandardError.ReadToEnd();
                    node.WaitForExit();
                    Assert.True(node.ExitCode == 0, error);
                    return output;
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        private static string[] Titles(string svg)
        {
            return Regex.Matches(svg, "<title>([^<]*)</title>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void BoxPlot_PageDrawsTheQuartilesOfEachArgument()
        {
            var dt = new DataTable();
            dt.Columns.Add("Line", typeof(string));
            dt.Columns.Add("Hours", typeof(int));
            for (int i = 1; i <= 10; i++)
                dt.Rows.Add("A", i);
            foreach (int v in new[] { 1, 2, 3, 50 })
                dt.Rows.Add("B", v);
            var item = new BoxPlotViewItem("Hours") { Argument = new BoxPlotArgument("Line"), Series = new BoxPlotSeries { Name = "Hours", Value = "Hours" } };

            string script = ScriptSentBy(AnalysisBoxPlotHtmlControl.Create(item, dt));

            Assert.StartsWith("initDraw(\"Line,Hours", script);
            Assert.Equal(new[]
            {
                "A: n 10, min 1, Q1 3.25, median 5.5, Q3 7.75, max 10",
                "B: n 4, min 1, Q1 1.75, median 2.5, Q3 14.75, max 3, outliers 50",
            }, Titles(RunPage("box-plot.html", script)));
        }

        [Fact]
        public void Histogram_PageCountsValuesInThresholdsBuckets()
        {
            var dt = new DataTable();
            dt.Columns.Add("Wait", typeof(double));
            for (int i = 0; i <= 10; i++)
                dt.Rows.Add((double)i);
            var item = new HistogramViewItem("Wait") { Argument = new HistogramArgument("Wait") { Thresholds = 5 } };

            string script = ScriptSentBy(AnalysisHistogramHtmlControl.Create(item, dt));

            // The last bucket holds the largest value too.
            Assert.Equal(new[] { "[0, 2): 2", "[2, 4): 2", "[4, 6): 2", "[6, 8): 2", "[8, 10]: 3" },
                Titles(RunPage("histogram.html", script)));
        }

        [Fact]
        public void CommonChart_PageDrawsEverySeriesFromItsColumn()
        {
            var dt = new DataTable();
            dt.Columns.Add("Day", typeof(string));
            dt.Columns.Add("Out", typeof(int));
            dt.Columns.Add("Wip", typeof(int));
            dt.Rows.Add("Mon", 3, 4);
            dt.Rows.Add("Tue", 5, 1);
            var item = new CommonChartViewItem("Flow") { Argument = new CommonChartArgument("Day") };
            item.Series.Add(new CommonChartSeries { Name = "Out", Type = CommonSeriesType.Bar, Value = "Out" });
            item.Series.Add(new CommonChartSeries { Name = "Wip", Type = CommonSeriesType.Line, Value = "Wip" });

            string svg = RunPage("common-chart.html", ScriptSentBy(AnalysisCommonChartHtmlControl.Create(item, dt)));

            Assert.Equal(new[] { "Out: Mon, 3", "Out: Tue, 5", "Wip: Mon, 4", "Wip: Tue, 1" }, Titles(svg));
            Assert.Contains("<polyline", svg);
        }

        [Fact]
        public void PieChart_PageSumsUpEachSliceAsTheAggregationSays()
        {
            var dt = new DataTable();
            dt.Columns.Add("Product", typeof(string));
            dt.Columns.Add("Qty", typeof(int));
            dt.Rows.Add("P1", 1);
            dt.Rows.Add("P1", 3);
            dt.Rows.Add("P2", 6);
            var item = new PieChartViewItem("Qty") { Argument = new PieChartArgument("Product"), Value = new PieChartValue("Qty") { AggregationType = AggregationType.Average } };

            string svg = RunPage("pie-chart.html", ScriptSentBy(AnalysisPieChartHtmlControl.Create(item, dt)));

            Assert.Equal(new[] { "P1: 2 (25%)", "P2: 6 (75%)" }, Titles(svg));
        }

        [Fact]
        public void ToCsv_EscapesCommasAndWritesDatesInOneFormat()
        {
            var dt = new DataTable();
            dt.Columns.Add("Name, full", typeof(string));
            dt.Columns.Add("At", typeof(DateTime));
            dt.Rows.Add("a,b", new DateTime(2026, 3, 4, 5, 6, 7));

            string[] lines = dt.ToCsv().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal(new[] { "Name&#44; full,At", "a&#44;b,2026-03-04 05:06:07" }, lines);
        }
    }
}
