using System.Data;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Studio.AnalysisView;
using Alrizo.Studio.AnalysisView.Controls;
using Xunit;

namespace Alrizo.Tests.Data
{
    public class FilterPanelTests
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

        [Fact]
        public void FilterPanelJoinsTheTermsOfItsFiltersIncludingARange()
        {
            var item = new FilterPanelViewItem("filters") { Orientation = OrientationType.Horizontal };
            item.Filters.Add(new ComboBoxFilter("Region") { Value = new FilterValue("Region") });
            item.Filters.Add(new RangeFilter("Qty") { Value = new FilterValue("Qty"), ShowLabel = true, LabelText = "Qty" });
            var table = Sales();

            var panel = AnalysisFilterPanel.Create(item, table);
            var flow = panel.Controls.OfType<FlowLayoutPanel>().Single();
            var combo = flow.Controls.OfType<AnalysisComboBoxFilterControl>().Single().Controls.OfType<ComboBox>().Single();
            var range = flow.Controls.OfType<AnalysisRangeFilterControl>().Single();

            Assert.Equal(string.Empty, panel.GetFilterString());
            combo.SelectedItem = "North";
            range.From = "4";
            Assert.Equal("Region='North' AND Qty>=4", panel.GetFilterString());
            table.DefaultView.RowFilter = panel.GetFilterString();
            Assert.Equal(7, table.DefaultView.Cast<DataRowView>().Single()["Qty"]);
        }

        [Fact]
        public void QueryButtonHoldsBackTheChangesOfSingleFilters()
        {
            var item = new FilterPanelViewItem("filters") { ShowQueryButton = true };
            item.Filters.Add(new RangeFilter("Qty") { Value = new FilterValue("Qty") });
            var panel = AnalysisFilterPanel.Create(item, Sales());
            int raised = 0;
            panel.OnFilterChanged += (s, e) => raised++;
            var range = panel.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<AnalysisRangeFilterControl>().Single();

            range.OnFilterChanged(range, System.EventArgs.Empty);
            Assert.Equal(0, raised);
            panel.Controls.OfType<Button>().Single().PerformClick();
            Assert.Equal(1, raised);
        }
    }
}
