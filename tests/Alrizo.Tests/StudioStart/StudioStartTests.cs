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
using Alrizo.Licensing;
using Alrizo.Simulation.Engine;
using Alrizo.Studio.Licensing;
using Alrizo.Task.Analyzer;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Framework;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.UIComponents;
using Alrizo.Task.Execution.Design.VModel;
using Alrizo.Task.Model;
using Alrizo.TorraTec.Design;
using Alrizo.TorraTec.Design.Statistics;
using AlrizoStudio;
using Xunit;

namespace Alrizo.Tests.StudioStart
{
    public class StudioStartTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "studio-" + Guid.NewGuid().ToString("N"));

        public StudioStartTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Opens the window of the command line through the program's start, shown, on a thread of its own; the
        /// modal windows it opens meanwhile are closed and their titles given back.
        /// </summary>
        private static List<string> Open(string[] args, Action<Form> use)
        {
            var modals = new List<string>();
            Exception error = null;
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                        if (form.Modal && !form.InvokeRequired)
                        {
                            modals.Add(form.Text);
                            form.Close();
                        }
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
            return modals;
        }

        private static void SetText(object panel, string field, string text)
        {
            var box = (Control)panel.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
            box.Text = text;
        }

        private static DataItem Item(string category, string name, DataItemOptions options, params (string, Type)[] columns)
        {
            var meta = new DataMetaInfo(name);
            foreach (var (column, type) in columns)
                meta.AddProperty(column, type);
            return new DataItem(category, name) { Options = options, MetaInfo = meta };
        }

        [Fact]
        public void LicenseWizard_GoesThroughItsPagesAndARefusedActivationKeepsItsPage()
        {
            var licenseBefore = LicenseHelper.License;

            var modals = Open(new[] { "-license:studio-start-test" }, form =>
            {
                var wizard = (LicenseWizardForm)form;
                Assert.IsType<WelcomeWizardPanel>(wizard.Page);
                Assert.False(wizard.BackButton.Enabled);

                wizard.NextButton.PerformClick();
                var option = Assert.IsType<OptionWizardPanel>(wizard.Page);
                option.CheckedOption = (int)LicenseAction.ACTIVATE_LOCAL_SERVER;
                wizard.NextButton.PerformClick();
                var server = Assert.IsType<ActivationByLocalServerWizardPanel>(wizard.Page);
                Assert.False(wizard.FinishButton.Enabled);
                SetText(server, "userTextBox", "user");
                SetText(server, "serverTextBox", "http://localhost:1");
                SetText(server, "emailTextBox", "user@example.com");

                // The licence server stand-in refuses: the page says so and the wizard stays on it.
                wizard.NextButton.PerformClick();
                Assert.Same(server, wizard.Page);

                wizard.BackButton.PerformClick();
                Assert.Same(option, wizard.Page);
                option.CheckedOption = (int)LicenseAction.REQUEST_WEB;
                wizard.NextButton.PerformClick();
                Assert.IsType<RequestAutoWizardPanel>(wizard.Page);
                wizard.NextButton.PerformClick();
                Assert.IsType<FinishWizardPanel>(wizard.Page);
                Assert.True(wizard.FinishButton.Enabled);
                Assert.False(wizard.NextButton.Enabled);
            });

            Assert.Single(modals);
            Assert.Same(licenseBefore, LicenseHelper.License);
            Assert.Null(LicenseUtility.GetLicenseServerInfo("studio-start-test"));
        }

        [Fact]
        public void Model_ShowsItsProjectTreeAndTheAnalysisOfItsResults()
        {
            var path = Path.Combine(dir, "Plant.vmodel");
            var model = new ModelEngine("Plant", new TargetDefinition { Title = "none" });
            model.Arguments.Add(new ArgumentInfo("Horizon"));
            model.Inputs.AddItem(Item("Master", "Parts", new InputItemOptions(), ("Id", typeof(int)), ("Qty", typeof(int))));
            model.Outputs.AddItem(Item(null, "Totals", new OutputItemOptions(), ("Line", typeof(string)), ("Total", typeof(int))));
            model.AddExperiment("Run1");
            ModelEngine.Save(path, model);
            model = ModelEngine.Load(path);
            var experiment = model.GetExperiment("Run1");
            var result = experiment.CreateResult();
            experiment.ResultList.Add(result);
            var totals = new DataTable("Totals");
            totals.Columns.Add("Line", typeof(string));
            totals.Columns.Add("Total", typeof(int));
            totals.Rows.Add("A", 3);
            totals.Rows.Add("B", 4);
            totals.Rows.Add("A", 5);
            using (var output = result.LocalAccessorFor("Totals"))
                output.Save(totals);
            ModelEngine.Save(path, model);

            Open(new[] { path }, form =>
            {
                var modelForm = (ModelForm)form;
                var modelNode = (ProjectTreeNode)modelForm.Tree.Nodes[0].Nodes.Cast<TreeNode>().Single();
                Assert.Equal("Plant", modelNode.Text);
                modelNode.Expand();
                Assert.Equal(new[] { "Arguments", "Database", "Inputs", "Outputs" }, modelNode.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n).ToArray());
                var inputs = modelNode.Nodes.Cast<ProjectTreeNode>().Single(n => n.Text == "Inputs");
                inputs.Expand();
                var group = inputs.Nodes.Cast<ProjectTreeNode>().Single();
                Assert.Equal("Master", group.Text);
                group.Expand();
                Assert.Equal("Parts", group.Nodes.Cast<TreeNode>().Single().Text);

                modelForm.Tree.SelectedNode = modelNode;
                var properties = (System.ComponentModel.ICustomTypeDescriptor)modelForm.Properties.SelectedObject;
                Assert.True((bool)properties.GetProperties()["Active"].GetValue(properties));

                var analysis = modelForm.Analysis;
                analysis.SourceList.SelectedIndex = 0;
                Assert.Equal("Run1 / " + result.Name + " / Totals", analysis.SourceList.SelectedItem.ToString());
                Assert.Equal(3, analysis.Table.Rows.Count);
                Assert.Equal(new[] { "Grid", "Pivot", "Pie", "Histogram", "Box plot" }, analysis.Views.Select(v => v.Name));
                // The filter panel filters the table that the views show.
                var filter = analysis.FilterPanel.Controls.Find("comboBox", true).OfType<ComboBox>().Single();
                filter.SelectedItem = "A";
                Assert.Equal(2, analysis.Table.DefaultView.Count);
            });
        }

        [Fact]
        public void Scenario_ShowsItsRunsAndOpensATableInTheAnalysis()
        {
            var modelPath = Path.Combine(dir, "Plant.vmodel");
            var model = new ModelEngine("Plant", new TargetDefinition { Title = "none" });
            model.Inputs.AddItem(Item(null, "Parts", new InputItemOptions(), ("Line", typeof(string)), ("Qty", typeof(int))));
            ModelEngine.Save(modelPath, model);
            var parts = new DataTable("Parts");
            parts.Columns.Add("Line", typeof(string));
            parts.Columns.Add("Qty", typeof(int));
            parts.Rows.Add("A", 2);
            parts.Rows.Add("B", 5);
            using (var inputs = ModelEngine.Load(modelPath).LocalAccessorFor("Parts"))
                inputs.Save(parts);
            var scenarioPath = Path.Combine(dir, "Lines.vscenario");
            var scenario = new ScenarioEngine(scenarioPath, "Plant");
            var run = scenario.CreateExecution("Exec").CreateRun();
            ScenarioEngine.Save(scenarioPath, scenario, false);

            Open(new[] { scenarioPath }, form =>
            {
                var scenarioForm = (ScenarioForm)form;
                var execution = scenarioForm.Tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Exec");
                Assert.Contains(run.Name, execution.Nodes.Cast<TreeNode>().Select(n => n.Text));
                var table = scenarioForm.Tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Inputs").Nodes.Cast<TreeNode>().Single();
                Assert.Equal("Parts", table.Text);

                scenarioForm.Tree.SelectedNode = table;
                Assert.Equal(2, scenarioForm.Analysis.Table.Rows.Count);
                Assert.Equal(5, Convert.ToInt32(scenarioForm.Analysis.Table.Rows[1]["Qty"]));
            });
        }

        [Fact]
        public void StatisticsItem_OpensInTheEditorItNamesWhoseExpressionBuilderTheShellShows()
        {
            var modelPath = Path.Combine(dir, "Fab.vmodel");
            var model = new ModelEngine("Fab", new TargetDefinition { Title = "none" });
            model.Outputs.AddItem(Item(null, "EqpLoad", new OutputItemOptions(), ("EqpID", typeof(string)), ("Busy", typeof(double))));
            ModelEngine.Save(modelPath, model);
            var entry = new LoadStatInstance("EqpLoad") { RowType = "EqpLoad", Duration = Time.FromHours(2) };
            entry.Columns.Add(new LoadStatColumnInfo { ColumnName = "EqpID", ColumnDataType = "string", IsKey = true });
            entry.Columns.Add(new LoadStatColumnInfo { ColumnName = "Busy", ColumnDataType = "double", CollectType = LoadStatCollectType.BUSY, TargetValue = "hb.UnitQty" });
            var itemPath = Path.Combine(dir, JsonSerialization.ModelFilesDir, "Main", "EqpLoad.json");
            JsonSerialization.SerializeToFile(itemPath, entry, JsonSerialization.GetSerializerSettings());

            var modals = Open(new[] { itemPath, "-model:" + modelPath }, form =>
            {
                var editor = (EditorForm)form;
                var view = Assert.IsType<LoadStatEditorView>(editor.View);
                var info = (StatSheetInfoControl)view.Controls.Find("statSheetInfoControl", true).Single();
                Assert.Equal("EqpLoad", info.OutputSchema);
                Assert.Equal(120, info.EventCycle);

                // The Busy column's expression button opens the builder through the shell's dialog service.
                var grid = (DataGridView)view.Controls.Find("columGrid", true).Single();
                grid.CurrentCell = grid.Rows[1].Cells["TargetValueColumn"];
                typeof(LoadStatEditorView).GetMethod("TargetValueColumn_ButtonClickHandler", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(view, new object[] { grid, new TextButtonEventArgs(1, "hb.UnitQty") });

                info.EventCycle = 90;
                Assert.True(editor.Save());
            });

            Assert.EndsWith(" - Busy", Assert.Single(modals));
            var saved = JsonSerialization.DeserializeFromFile<FENode>(itemPath, JsonSerialization.GetSerializerSettings());
            Assert.Equal(Time.FromMinutes(90), ((LoadStatInstance)saved).Duration);
        }
    }
}
