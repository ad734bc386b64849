using System.IO;
using System.Windows.Forms;
using Alrizo.DataActions;
using Alrizo.Studio.AnalysisView;
using Alrizo.Task.Analyzer;

namespace AlrizoStudio
{
    /// <summary>
    /// A scenario (.vscenario) in the studio: its base model's inputs and its executions with their runs, each with
    /// its tables; a chosen table opens in the analysis.
    /// </summary>
    public class ScenarioForm : Form
    {
        private readonly string scenarioPath;

        public ScenarioForm(string path)
        {
            scenarioPath = Path.GetFullPath(path);
            var scenario = ScenarioEngine.Load(scenarioPath);
            Text = "AlrizoStudio - " + scenario.Name;
            Width = 1000;
            Height = 700;

            Tree = new TreeView { Dock = DockStyle.Left, Width = 300, HideSelection = false, Name = "scenarioTree" };
            Analysis = new AnalysisPanel { Dock = DockStyle.Fill, Name = "analysis" };
            Controls.Add(Analysis);
            Controls.Add(Tree);

            var baseModel = Tree.Nodes.Add("Base model: " + scenario.ModelName);
            AddTables(baseModel, "Inputs", scenario.BaseModel?.Inputs, name => new ScenarioBaseInputTable(name));
            foreach (var execution in scenario.Executions.Values)
            {
                var executionNode = Tree.Nodes.Add(execution.Name);
                foreach (var run in execution.Runs)
                {
                    var runNode = executionNode.Nodes.Add(run.Name);
                    AddTables(runNode, "Inputs", run.Inputs, name => new ScenarioRunInputTable(name) { ExecutionName = execution.Name, RunName = run.Name });
                    AddTables(runNode, "Outputs", run.Outputs, name => new ScenarioRunOutputTable(name) { ExecutionName = execution.Name, RunName = run.Name });
                    AddTables(runNode, "Run outputs", run.CustomRunOutputs, name => new ScenarioCustomRunOutputTable(name) { ExecutionName = execution.Name, RunName = run.Name });
                }
                AddTables(executionNode, "Execution outputs", execution.CustomExecutionOutputs, name => new ScenarioCustomExecutionOutputTable(name) { ExecutionName = execution.Name });
            }
            Tree.ExpandAll();
            Tree.AfterSelect += (s, e) =>
            {
                if (e.Node.Tag is AnalysisPanel.Source source)
                    Analysis.SourceList.SelectedItem = source;
            };
        }

        public TreeView Tree { get; }
        public AnalysisPanel Analysis { get; }

        private void AddTables(TreeNode parent, string group, DataItemRepository items, System.Func<string, TableInfo> table)
        {
            if (items == null) return;
            TreeNode groupNode = null;
            foreach (var name in items.GetItemList())
            {
                if (groupNode == null) groupNode = parent.Nodes.Add(group);
                Analysis.AddSource(parent.FullPath + " / " + name, new ModelSource { FilePath = scenarioPath, Table = table(name) });
                groupNode.Nodes.Add(name).Tag = Analysis.SourceList.Items[Analysis.SourceList.Items.Count - 1];
            }
        }
    }
}
