using System.Linq;
using System.Windows.Forms;
using Alrizo.Simulation.Engine;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.DataModel;
using Alrizo.TorraTec.Design;
using Alrizo.TorraTec.Design.Statistics;
using Xunit;

namespace Alrizo.Tests.TorraTecDesign
{
    public class StatEditorViewTests
    {
        [Fact]
        public void LoadStatEditorShowsTheStatisticAndSavesAnEditedColumnBack()
        {
            var project = new DesignProject(new MetaService().List(DataMetaLocation.DataSchema, "EqpLoad", "EqpPlan"));
            var entry = new LoadStatInstance("EqpLoad") { RowType = "EqpLoad", Description = "load", Duration = Time.FromHours(2), CollectInterval = 3 };
            entry.Columns.Add(new LoadStatColumnInfo { ColumnName = "EqpID", ColumnDataType = "string", IsKey = true });
            entry.Columns.Add(new LoadStatColumnInfo { ColumnName = "Busy", ColumnDataType = "double", CollectType = LoadStatCollectType.BUSY, TargetValue = "hb.UnitQty" });
            var document = new VxmlDocument(entry, "LoadStat", entry.Name);

            using (var view = new LoadStatEditorView(project))
            {
                view.LoadFromDocument(new DocumentItem(document));
                var info = (StatSheetInfoControl)view.Controls.Find("statSheetInfoControl", true).Single();
                var grid = (DataGridView)view.Controls.Find("columGrid", true).Single();

                Assert.Equal("EqpLoad", info.OutputSchema);
                Assert.Equal(120, info.EventCycle);
                Assert.Equal(TimeUnitEnum.Minute, info.TimeUnit);
                Assert.Equal(new[] { "EqpID", "Busy" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["ColumnColumn"].Value));
                Assert.False(view.IsDirty);

                grid.Rows[1].Cells["CollectTypeColumn"].Value = LoadStatCollectType.IDLE.ToString();
                info.EventCycle = 90;

                Assert.True(view.IsDirty);
                Assert.True(view.SaveToDocument());
            }

            Assert.True(document.IsDirty);
            Assert.Equal(Time.FromMinutes(90), entry.Duration);
            Assert.Equal(3f, entry.CollectInterval);
            var busy = (LoadStatColumnInfo)entry.Columns.Single(c => c.ColumnName == "Busy");
            Assert.Equal(LoadStatCollectType.IDLE, busy.CollectType);
            Assert.Equal("hb.UnitQty", busy.TargetValue);
            Assert.True(entry.Columns.Single(c => c.ColumnName == "EqpID").IsKey);
        }

        [Fact]
        public void LoadStatEditorKeepsItsEditWhenActivatedAgain()
        {
            var project = new DesignProject(new MetaService().List(DataMetaLocation.DataSchema, "EqpLoad"));
            var entry = new LoadStatInstance("EqpLoad") { RowType = "EqpLoad", Duration = Time.FromHours(2) };
            entry.Columns.Add(new LoadStatColumnInfo { ColumnName = "EqpID", ColumnDataType = "string", IsKey = true });
            var document = new VxmlDocument(entry, "LoadStat", entry.Name);

            using (var view = new LoadStatEditorView(project))
            {
                view.LoadFromDocument(new DocumentItem(document));
                ((StatSheetInfoControl)view.Controls.Find("statSheetInfoControl", true).Single()).EventCycle = 90;
                ((IVxmlDocumentView)view).Activate(true);
                Assert.True(view.SaveToDocument());
            }

            Assert.Equal(Time.FromMinutes(90), entry.Duration);
        }

        [Fact]
        public void EqpPlanEditorKeepsTheViewsOfTheStatisticKeyedByItsColumns()
        {
            var project = new DesignProject(new MetaService().List(DataMetaLocation.Local, "EqpPlan"));
            var entry = new EqpPlanInstance("Plan") { RowType = "EqpPlan" };
            entry.Columns.Add(new EqpPlanColumnInfo { ColumnName = "EqpID", ColumnDataType = "string", IsKey = true });
            entry.Columns.Add(new EqpPlanColumnInfo { ColumnName = "Qty", ColumnDataType = "int" });
            var byEqp = new StatViewInfo { Name = "ByEqp" };
            byEqp.StringKeys = "EqpID, Gone";
            entry.Views.Add(byEqp);
            var document = new VxmlDocument(entry, "EqpPlan", entry.Name);

            using (var view = new EqpPlanEditorView(project))
            {
                view.LoadFromDocument(new DocumentItem(document));
                var views = (StatSheetViewControl)view.Controls.Find("statSheetViewControl", true).Single();

                Assert.True(views.CanDeleteable("EqpID"));
                Assert.False(views.CanDeleteable("Qty"));

                view.IsDirty = true;
                Assert.True(view.SaveToDocument());
            }

            // A key that names no column of the statistic is dropped.
            Assert.Equal(new[] { "EqpID" }, entry.Views.Single(v => v.Name == "ByEqp").Keys);
            Assert.Equal(new[] { "EqpID", "Qty" }, entry.Columns.Select(c => c.ColumnName));
        }

        [Fact]
        public void AStatisticWithoutAnOutputIsNotSaved()
        {
            var info = new StatSheetInfoControl { EventCycle = 5 };

            Assert.NotNull(info.CheckValidation());
            info.OutputSchema = "EqpLoad";
            Assert.Null(info.CheckValidation());
        }

        private sealed class DocumentItem : IVxmlDocumentItem
        {
            public DocumentItem(VxmlDocument document) { Document = document; }
            public VxmlDocument Document { get; }
        }
    }
}
