using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Studio.AnalysisView;
using Alrizo.Studio.AnalysisView.Controls;
using Xunit;
using SortOrder = Alrizo.Studio.AnalysisView.SortOrder;

namespace Alrizo.Tests.AnalysisView
{
    public class FilterControlTests
    {
        private static DataTable Sales()
        {
            var dt = new DataTable();
            dt.Columns.Add("Region", typeof(string));
            dt.Columns.Add("Qty", typeof(int));
            dt.Rows.Add("North", 3);
            dt.Rows.Add("South", 5);
            dt.Rows.Add("North", 7);
            return dt;
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (var d in All(c))
                    yield return d;
            }
        }

        [Fact]
        public void RadioFilter_CheckedValueBecomesARowFilter()
        {
            var item = new RadioFilter("Region") { Value = new FilterValue("Region") { SortOrder = SortOrder.Descending } };
            var table = Sales();

            var filter = AnalysisRadioFilterControl.Create(item, table);
            var buttons = All(filter).OfType<RadioButton>().ToList();

            Assert.Equal(new[] { "(ALL)", "South", "North" }, buttons.Select(b => b.Text));
            Assert.Equal(string.Empty, filter.GetFilterString());
            buttons[2].Checked = true;
            Assert.Equal("Region='North'", filter.GetFilterString());
            table.DefaultView.RowFilter = filter.GetFilterString();
            Assert.Equal(2, table.DefaultView.Count);
        }

        [Fact]
        public void RadioFilter_CheckedDate_FiltersItsRows()
        {
            var table = new DataTable();
            table.Columns.Add("Day", typeof(DateTime));
            table.Rows.Add(new DateTime(2026, 3, 1));
            table.Rows.Add(new DateTime(2026, 3, 2, 8, 30, 0));

            var filter = AnalysisRadioFilterControl.Create(new RadioFilter("Day") { Value = new FilterValue("Day") }, table);
            All(filter).OfType<RadioButton>().ToList()[2].Checked = true;
            table.DefaultView.RowFilter = filter.GetFilterString();

            Assert.Equal(new DateTime(2026, 3, 2, 8, 30, 0), table.DefaultView.Cast<DataRowView>().Single()["Day"]);
        }

        [Fact]
        public void CheckedComboBoxFilter_SomeValuesChecked_JoinsTermsWithOr()
        {
            var item = new CheckedComboBoxFilter("Qty") { Value = new FilterValue("Qty") { SortOrder = SortOrder.Ascending } };

            var filter = AnalysisCheckedComboBoxFilterControl.Create(item, Sales());
            var box = All(filter).OfType<CheckedListBox>().Single();

            // Everything checked at first: no filter.
            Assert.Equal(string.Empty, filter.GetFilterString());
            box.SetItemChecked(box.Items.IndexOf("7"), false);
            Assert.Equal("(Qty=3 OR Qty=5)", filter.GetFilterString());
        }

        [Fact]
        public void CheckedComboBoxFilter_UncheckingAValue_RaisesFilterChangedWithTheNewFilter()
        {
            var item = new CheckedComboBoxFilter("Qty") { Value = new FilterValue("Qty") { SortOrder = SortOrder.Ascending } };
            var filter = AnalysisCheckedComboBoxFilterControl.Create(item, Sales());
            var box = All(filter).OfType<CheckedListBox>().Single();
            var seen = new List<string>();
            filter.OnFilterChanged += (s, e) => seen.Add(filter.GetFilterString());

            box.SetItemChecked(box.Items.IndexOf("7"), false);

            Assert.Equal(new[] { "(Qty=3 OR Qty=5)" }, seen);
        }

        [Fact]
        public void TreeFilter_ParentsWithTheSameChildValue_EachGetTheirOwnChild()
        {
            var item = new TreeFilter("Tree");
            item.Values.Add(new FilterValue("Region") { SortOrder = SortOrder.Ascending });
            item.Values.Add(new FilterValue("Qty") { SortOrder = SortOrder.Ascending });
            var table = Sales();
            table.Rows[1]["Qty"] = 7;

            var filter = AnalysisTreeFilterControl.Create(item, table);
            var root = All(filter).OfType<TreeView>().Single().Nodes[0];

            Assert.Equal(new[] { "3", "7" }, root.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "7" }, root.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));
        }
    }
}
