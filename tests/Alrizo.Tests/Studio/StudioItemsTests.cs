using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Alrizo.DataActions;
using Alrizo.DataActions.Metadata;
using Alrizo.Diagram;
using Alrizo.Diagram.Forms;
using Alrizo.Simulation.Engine;
using Alrizo.Studio.AnalysisView.Controls;
using Alrizo.Studio.UIComponents.ExpressionBuilder;
using Alrizo.Task.Framework;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.UIComponents;
using Alrizo.Task.Model;
using Alrizo.TorraTec.Design;
using Alrizo.TorraTec.Design.Pegging;
using Alrizo.TorraTec.Design.Statistics;
using AlrizoStudio;
using Xunit;

namespace Alrizo.Tests.Studio
{
    /// <summary>
    /// The studio's start on a model, a statistics item and a pegging map of a project (Fab).
    /// </summary>
    public class StudioItemsTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "studio4-" + Guid.NewGuid().ToString("N"));

        public StudioItemsTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Opens the window of the command line through the program's start, shown, on a thread of its own; a modal
        /// window it opens meanwhile is handed to <paramref name="modal"/>, or closed when that is null.
        /// </summary>
        private static void Open(string[] args, Action<Form> use, Action<Form> modal = null)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.InvokeRequired).ToList())
                        if (modal != null) modal(form); else form.Close();
                };
                timer.Start();
                try
                {
                    using (var form = AlrizoStudio.Program.Start(args))
                    {
                        form.Show();
                        Application.DoEvents();
                        use(form);
                        form.Close();
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    timer.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(120)));
            if (error != null)
                throw new Exception("The studio's window failed", error);
        }

        private static DataItem Item(string name, DataItemOptions options, params (string, Type)[] columns)
        {
            var meta = new DataMetaInfo(name);
            foreach (var (column, type) in columns)
                meta.AddProperty(column, type);
            return new DataItem(null, name) { Options = options, MetaInfo = meta };
        }

        /// <summary>
        /// The model Fab with the output Loads (Shop, Load) and one result of its experiment Base, and the
        /// statistics item ShopLoad of the project on Loads (the columns Shop and Load).
        /// </summary>
        private (string model, string item) WriteFab()
        {
            var modelPath = Path.Combine(dir, "Fab.vmodel");
            var model = new ModelEngine("Fab", new TargetDefinition { Title = "none" });
            model.Outputs.AddItem(Item("Loads", new OutputItemOptions(), ("Shop", typeof(string)), ("Load", typeof(int))));
            model.AddExperiment("Base");
            ModelEngine.Save(modelPath, model);
            model = ModelEngine.Load(modelPath);
            var experiment = model.GetExperiment("Base");
            var result = experiment.CreateResult();
            experiment.ResultList.Add(result);
            var loads = new DataTable("Loads");
            loads.Columns.Add("Shop", typeof(string));
            loads.Columns.Add("Load", typeof(int));
            loads.Rows.Add("Press", 20);
            loads.Rows.Add("Weld", 10);
            loads.Rows.Add("Press", 21);
            loads.Rows.Add("Paint", 30);
            loads.Rows.Add("Weld", 20);
            using (var output = result.LocalAccessorFor("Loads"))
                output.Save(loads);
            ModelEngine.Save(modelPath, model);

            var entry = new LoadStatInstance("ShopLoad") { RowType = "Loads", Duration = Time.FromHours(1) };
            entry.Columns.Add(new LoadStatColumnInfo { ColumnName = "Shop", ColumnDataType = "string", IsKey = true });
            entry.Columns.Add(new LoadStatColumnInfo { ColumnName = "Load", ColumnDataType = "int", CollectType = LoadStatCollectType.BUSY, TargetValue = "hb.UnitQty" });
            var itemPath = Path.Combine(dir, JsonSerialization.ModelFilesDir, "Stats", "ShopLoad.json");
            JsonSerialization.SerializeToFile(itemPath, entry, JsonSerialization.GetSerializerSettings());
            return (modelPath, itemPath);
        }

        private static DataGridView ColumnGrid(Form form) =>
            (DataGridView)Assert.IsType<LoadStatEditorView>(((EditorForm)form).View).Controls.Find("columGrid", true).Single();

        [Fact]
        public void StatisticsItem_SavedTwiceReadsBackWithItsColumns()
        {
            var (model, item) = WriteFab();
            for (int i = 0; i < 2; i++)
                Open(new[] { item, "-model:" + model }, form =>
                {
                    Assert.Equal(new[] { "Shop", "Load" }, ColumnGrid(form).Rows.Cast<DataGridViewRow>().Select(r => r.Cells["ColumnColumn"].Value));
                    Assert.True(((EditorForm)form).Save());
                });

            var saved = (LoadStatInstance)JsonSerialization.DeserializeFromFile<FENode>(item, JsonSerialization.GetSerializerSettings());
            Assert.Equal(new[] { "Shop", "Load" }, saved.Columns.Select(c => c.ColumnName));
        }

        [Fact]
        public void StatisticsItem_TargetValueChosenInTheBuilderIsSaved()
        {
            var (model, item) = WriteFab();
            Open(new[] { item, "-model:" + model }, form =>
            {
                var grid = ColumnGrid(form);
                var column = (DataGridViewTextButtonColumn)grid.Columns["TargetValueColumn"];
                grid.CurrentCell = grid.Rows[1].Cells[column.Index];
                column.PerformButtonClick(1);
                // Leaving the grid for the Save button ends its edit.
                grid.EndEdit();
                Assert.Equal("hb.UnitQty * 2", grid.Rows[1].Cells[column.Index].Value);
                Assert.True(((EditorForm)form).Save());
            }, modal =>
            {
                // The builder: the expression is written in its box and taken with OK.
                var box = modal.Controls.Find("expressionControlContainer", true).Single().Controls.OfType<IExpressionBox>().Single();
                box.Expression = "hb.UnitQty * 2";
                ((Button)modal.Controls.Find("okButton", true).Single()).PerformClick();
            });

            var saved = (LoadStatInstance)JsonSerialization.DeserializeFromFile<FENode>(item, JsonSerialization.GetSerializerSettings());
            Assert.Equal("hb.UnitQty * 2", ((LoadStatColumnInfo)saved.Columns.Single(c => c.ColumnName == "Load")).TargetValue);
        }

        [Fact]
        public void PeggingMap_DrawsTheLinkedAreasAndOpensTheSecondAreasFlow()
        {
            var mapDir = Path.Combine(dir, JsonSerialization.ModelFilesDir, "Pegging");
            Directory.CreateDirectory(mapDir);
            var map = (FActionMap)new FEActionFileSystem().Load(dir, "Pegging");
            map.Name = "Pegging";
            var assembly = new FPeggerArea("Assembly") { AreaType = FPeggerAreaType.Normal };
            assembly.AddNode(new FPeggerNode("Build"));
            var shipping = new FPeggerArea("Shipping") { AreaType = FPeggerAreaType.Normal };
            shipping.AddNode(new FPeggerNode("Ship"));
            assembly.AddNext(shipping);
            var pegging = new FPeggerModel("Main");
            pegging.AddArea(assembly);
            pegging.AddArea(shipping);
            var models = new FCustomEntry(typeof(PeggerModelEditor), "Models");
            models.AddChild(pegging, true);
            map.AddChild(models, true);
            new FEActionFileSystem(map, dir).Save();

            Open(new[] { Path.Combine(mapDir, "Models.json") }, form =>
            {
                var view = Assert.IsType<PeggerModelView2>(((EditorForm)form).View);
                var diagram = All(view).OfType<DiagramView>().First();
                Assert.NotNull(diagram.Content.FindChild("Shipping"));
                var flow = diagram.Content.FindChild("Ship");
                var b = flow.DiagramBounds;
                var at = diagram.ToClient(new System.Drawing.PointF(b.X + b.Width / 2, b.Y + b.Height / 2));
                typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(diagram, new object[] { new MouseEventArgs(MouseButtons.Left, 2, at.X, at.Y, 0) });
                Assert.Equal("Ship", All(view).OfType<PeggerFlowEditView>().Single().FlowName);
            });
        }

        private static IEnumerable<Control> All(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        [Fact]
        public void Analysis_FilterPanelFiltersThePivotAndThePie()
        {
            var (model, _) = WriteFab();
            Open(new[] { model }, form =>
            {
                var analysis = ((ModelForm)form).Analysis;
                analysis.SourceList.SelectedIndex = 0;
                var pivot = (AnalysisPivotControl)analysis.Views.Single(v => v.Name == "Pivot");
                var pie = (AnalysisPieChartControl)analysis.Views.Single(v => v.Name == "Pie");
                Assert.Equal(3, pie.Series[0].Points.Count);

                analysis.FilterPanel.Controls.Find("comboBox", true).OfType<ComboBox>().Single().SelectedItem = "Press";
                Assert.Equal(2, analysis.Table.DefaultView.Count);
                Assert.Equal(new[] { "Press", "Total" }, pivot.PivotTable.Rows.Cast<DataRow>().Select(r => (string)r[0]));
                Assert.Equal(41m, pivot.PivotTable.Rows[0][1]);
                var point = Assert.Single(pie.Series[0].Points);
                Assert.Equal(("Press", 41.0), ((string)point.Argument, point.Value));
            });
        }
    }
}
