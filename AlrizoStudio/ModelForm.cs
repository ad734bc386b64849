using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Alrizo.Studio.AnalysisView;
using Alrizo.Task.Execution.Design.Projects;
using Alrizo.Task.Execution.Design.VModel;
using Alrizo.Task.Model;

namespace AlrizoStudio
{
    /// <summary>
    /// A model (.vmodel) in the studio: its project tree with the property grid of the selected item, and the
    /// analysis of its results (and of LINQPad scripts over it).
    /// </summary>
    public class ModelForm : Form
    {
        public ModelForm(string modelPath, IEnumerable<string> scripts)
        {
            var engine = ModelEngine.Load(modelPath);
            Text = "AlrizoStudio - " + engine.Name;
            Width = 1000;
            Height = 700;

            Project = new ShellProject(engine.Name, Path.GetDirectoryName(Path.GetFullPath(modelPath)));
            Project.UI.Owner = this;
            ModelItem = Project.AddModel(DocOf(engine));

            Tree = new ProjectTreeView { Dock = DockStyle.Fill, Name = "projectTree" };
            Properties = new PropertyGrid { Dock = DockStyle.Bottom, Height = 250, Name = "propertyGrid" };
            Tree.AfterSelect += (s, e) => Properties.SelectedObject = ItemProperties.For((e.Node as ProjectTreeNode)?.ProjectItem);
            Analysis = new AnalysisPanel { Dock = DockStyle.Fill, Name = "analysis" };

            var split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            split.Panel1.Controls.Add(Tree);
            split.Panel1.Controls.Add(Properties);
            split.Panel2.Controls.Add(Analysis);
            Controls.Add(split);
            Load += (s, e) =>
            {
                split.SplitterDistance = 300;
                if (Analysis.SourceList.Items.Count > 0)
                    Analysis.SourceList.SelectedIndex = 0;
            };

            Tree.Rebuild(Project);
            foreach (var experiment in engine.Experiments)
                foreach (var result in experiment.Results)
                    foreach (var table in engine.Outputs.GetItemList())
                        Analysis.AddSource(experiment.Name + " / " + result.Name + " / " + table, new ModelSource
                        {
                            FilePath = Path.GetFullPath(modelPath),
                            Table = new ModelOutputTable(table) { ExperimentName = experiment.Name, ResultName = result.Name },
                        });
            foreach (var script in scripts)
                Analysis.AddSource(Path.GetFileName(script), new LINQPadScriptSource
                {
                    FilePath = Path.GetFullPath(script),
                    Data = new ILINQPadConnectionData[] { new ModelLINQPadConnectionData { Name = engine.Name, Path = Path.GetFullPath(modelPath) } },
                });
        }

        public ShellProject Project { get; }
        public VModelRootItem ModelItem { get; }
        public ProjectTreeView Tree { get; }
        public PropertyGrid Properties { get; }
        public AnalysisPanel Analysis { get; }

        /// <summary>
        /// The design document of a model file: its target, arguments, configs, data sources and data items.
        /// </summary>
        public static VModelDoc DocOf(ModelEngine engine)
        {
            var doc = new VModelDoc
            {
                Name = engine.Name,
                TargetDefinition = engine.TargetDefinition,
                InputStorageType = engine.InputStorageType,
                OutputStorageType = engine.OutputStorageType,
            };
            doc.Arguments.AddRange(engine.Arguments.Values);
            doc.Configs.AddRange(engine.Configs.Values);
            foreach (var source in engine.DataSources.GetDataSources(false))
                doc.DataSources.AddDataSource(source);
            foreach (var item in engine.Inputs.GetItems())
                doc.Inputs.AddItem(item);
            foreach (var item in engine.Outputs.GetItems())
                doc.Outputs.AddItem(item);
            return doc;
        }
    }
}
