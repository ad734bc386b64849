using System.Linq;
using System.Windows.Forms;
using Alrizo.Simulation.Engine;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.DataModel;
using Alrizo.TorraTec.Design;
using Alrizo.TorraTec.Design.Statistics;
using Alrizo.TorraTec.StatModel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Alrizo.Tests.TorraTecDesign
{
    public class StatSheetEditorViewsTests
    {
        [Fact]
        public void WipStatEditorShowsTheKeysAndSavesTheStatisticBack()
        {
            var project = new DesignProject(new MetaService().List(DataMetaLocation.DataSchema, "Wip"));
            var entry = new WipStatInstance("Wip") { RowType = "Wip", Duration = Time.FromHours(2) };
            entry.Columns.Add(new WipColumnInfo { ColumnName = "StepID", ColumnDataType = "string", IsKey = true });
            entry.Columns.Add(new WipColumnInfo { ColumnName = "Qty", ColumnDataType = "int", CollectType = WipCollectType.ROLLING, TargetValue = "now.Hour" });
            entry.Columns.Add(new WipColumnInfo { ColumnName = "", ColumnDataType = "int" });
            var document = new VxmlDocument(entry, "WipStat", entry.Name);

            using (var view = new WipStatEditorView(project))
            {
                view.LoadFromDocument(new DocumentItem(document));
                var info = (StatSheetInfoControl)view.Controls.Find("statSheetInfoControl", true).Single();

                Assert.Equal("StepID", view.Controls.Find("keyColumnTextBox", true).Single().Text);
                Assert.False(view.IsDirty);

                info.TimeUnit = TimeUnitEnum.Minute;
                info.EventCycle = 30;
                Assert.True(view.IsDirty);
                Assert.True(view.SaveToDocument());
            }

            Assert.True(document.IsDirty);
            Assert.Equal(Time.FromMinutes(30), entry.Duration);
            // The column without a name is not valid and is dropped.
            Assert.Equal(new[] { "StepID", "Qty" }, entry.Columns.Select(c => c.ColumnName));
            var qty = (WipColumnInfo)entry.Columns[1];
            Assert.Equal(WipCollectType.ROLLING, qty.CollectType);
            Assert.Equal("now.Hour", qty.TargetValue);
        }

        [Fact]
        public void WipStatEditorSavesEachViewOfTheStatisticOnce()
        {
            var project = new DesignProject(new MetaService().List(DataMetaLocation.DataSchema, "Wip"));
            var entry = new WipStatInstance("Wip") { RowType = "Wip" };
            entry.Columns.Add(new WipColumnInfo { ColumnName = "StepID", ColumnDataType = "string", IsKey = true });
            var byStep = new StatViewInfo { Name = "ByStep" };
            byStep.StringKeys = "StepID";
            entry.Views.Add(byStep);
            var document = new VxmlDocument(entry, "WipStat", entry.Name);

            using (var view = new WipStatEditorView(project))
            {
                view.LoadFromDocument(new DocumentItem(document));
                view.IsDirty = true;
                Assert.True(view.SaveToDocument());
            }

            Assert.Equal(new[] { "ByStep" }, entry.Views.Select(v => v.Name));
        }

        [Fact]
        public void StatSheetEditorShowsTheKeysAndSavesTheStatisticBack()
        {
            var project = new DesignProject(new MetaService().List(DataMetaLocation.DataSchema, "Out"));
            var entry = new StatSheetInstance("Sheet") { RowType = "Out", Duration = Time.FromHours(1) };
            entry.Columns.Add(new StatColumnInfo { ColumnName = "ProductID", ColumnDataType = "string", IsKey = true });
            entry.Columns.Add(new StatColumnInfo { ColumnName = "OutQty", ColumnDataType = "double", AggregateType = AggregateType.Last });
            var document = new VxmlDocument(entry, "StatSheet", entry.Name);

            using (var view = new StatSheetEditorView(project))
            {
                view.LoadFromDocument(new DocumentItem(document));
                var info = (StatSheetInfoControl)view.Controls.Find("statSheetInfoControl", true).Single();

                Assert.Equal("ProductID", view.Controls.Find("keyColumnTextBox", true).Single().Text);

                info.TimeUnit = TimeUnitEnum.Minute;
                info.EventCycle = 45;
                Assert.True(view.IsDirty);
                Assert.True(view.SaveToDocument());
                Assert.False(view.IsDirty);
            }

            Assert.True(document.IsDirty);
            Assert.Equal(Time.FromMinutes(45), entry.Duration);
            Assert.Equal(new[] { "ProductID", "OutQty" }, entry.Columns.Select(c => c.ColumnName));
            Assert.Equal(AggregateType.Last, entry.Columns[1].AggregateType);
        }

        [Fact]
        public void LoadHistEditorSavesItsColumnsAndPackingColumnsBack()
        {
            var project = new DesignProject(new MetaService().List(DataMetaLocation.DataSchema, "EqpHist"));
            var entry = new LoadHistInstance("Hist") { RowType = "EqpHist" };
            entry.Columns.Add(new LoadHistColumnInfo { ColumnName = "EqpID", ColumnDataType = "string", IsKey = true });
            entry.Columns.Add(new LoadHistColumnInfo { ColumnName = "Info", ColumnDataType = "string", CollectType = LoadHistCollectType.LOAD_INFO });
            entry.PackingColumns.Add(new LoadHistPackingColumnInfo { Name = "LotID", TargetValue = "hb.LotID" });
            var document = new VxmlDocument(entry, "LoadHist", entry.Name);

            using (var view = new LoadHistEditorView(project))
            {
                view.LoadFromDocument(new DocumentItem(document));
                var info = (StatSheetInfoControl)view.Controls.Find("statSheetInfoControl", true).Single();

                Assert.Equal("EqpHist", info.OutputSchema);
                Assert.False(view.IsDirty);

                view.IsDirty = true;
                Assert.True(view.SaveToDocument());
            }

            Assert.True(document.IsDirty);
            Assert.Equal(Time.FromHours(24), entry.Duration);
            Assert.Equal(new[] { "EqpID", "Info" }, entry.Columns.Select(c => c.ColumnName));
            Assert.Equal(LoadHistCollectType.LOAD_INFO, ((LoadHistColumnInfo)entry.Columns[1]).CollectType);
            Assert.Equal("hb.LotID", entry.PackingColumns.Single(p => p.Name == "LotID").TargetValue);
        }

        [Fact]
        public void LoadHistEditorRejectsAPackingNameThatAnotherRowHas()
        {
            var project = new DesignProject(new MetaService().List(DataMetaLocation.DataSchema, "EqpHist"));
            var entry = new LoadHistInstance("Hist") { RowType = "EqpHist" };
            entry.PackingColumns.Add(new LoadHistPackingColumnInfo { Name = "LotID", TargetValue = "hb.LotID" });
            entry.PackingColumns.Add(new LoadHistPackingColumnInfo { Name = "StepID", TargetValue = "hb.StepID" });

            using (var view = new LoadHistEditorView(project))
            {
                view.LoadFromDocument(new DocumentItem(new VxmlDocument(entry, "LoadHist", entry.Name)));
                var packing = (GridControl)view.Controls.Find("gridControl1", true).Single();
                var packingView = (GridView)packing.MainView;
                packingView.FocusedRowHandle = 1;
                packingView.FocusedColumn = packingView.Columns["Name"];

                packing.InnerGrid.Rows[1].Cells["packingNameGridColumn"].Value = "LotID";
                ((System.ComponentModel.IEditableObject)packingView.GetRow(1)).EndEdit();

                view.IsDirty = true;
                Assert.True(view.SaveToDocument());
            }

            Assert.Equal(new[] { "LotID", "StepID" }, entry.PackingColumns.Select(p => p.Name));
        }

        private sealed class DocumentItem : IVxmlDocumentItem
        {
            public DocumentItem(VxmlDocument document) { Document = document; }
            public VxmlDocument Document { get; }
        }
    }
}
