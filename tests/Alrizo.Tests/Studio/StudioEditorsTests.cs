using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Alrizo.DataActions;
using Alrizo.DataActions.Metadata;
using Alrizo.Diagram;
using Alrizo.Diagram.Forms;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.UserInterface.Persists;
using Alrizo.Task.Framework;
using Alrizo.Task.Model;
using Alrizo.TorraTec.Design;
using Alrizo.TorraTec.Design.Pegging;
using Alrizo.TorraTec.Design.Pegging.Version2;
using Alrizo.TorraTec.Diagrams;
using AlrizoStudio;
using Xunit;

namespace Alrizo.Tests.Studio
{
    public class StudioEditorsTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "studio3-" + Guid.NewGuid().ToString("N"));

        public StudioEditorsTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Opens the window of the command line through the studio's start, shown, on a thread of its own; each modal
        /// window opened meanwhile is given to <paramref name="modal"/> (which closes it) or, without one, noted by
        /// its title and closed.
        /// </summary>
        private static List<string> Open(string[] args, Action<Form> use, Action<Form> modal = null)
        {
            var titles = new List<string>();
            Exception error = null;
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        titles.Add(form.Text);
                        if (modal != null) modal(form); else form.Close();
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
            return titles;
        }

        private static DataItem Item(string category, string name, DataItemOptions options, params (string, Type)[] columns)
        {
            var meta = new DataMetaInfo(name);
            foreach (var (column, type) in columns)
                meta.AddProperty(column, type);
            return new DataItem(category, name) { Options = options, MetaInfo = meta };
        }

        private static ProjectTreeNode Child(TreeNode node, string text)
        {
            node.Expand();
            return node.Nodes.Cast<ProjectTreeNode>().Single(n => n.Text == text);
        }

        private static IEnumerable<Control> All(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        private static void DoubleClick(DiagramView view, Element element)
        {
            var b = element.DiagramBounds;
            var at = view.ToClient(new System.Drawing.PointF(b.X + b.Width / 2, b.Y + b.Height / 2));
            typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 2, at.X, at.Y, 0) });
        }

        [Fact]
        public void DataItem_DoubleClickedInTheModelTree_OpensItsDocumentAndTheArgumentsListTheirDocuments()
        {
            var path = Path.Combine(dir, "Fab.vmodel");
            var model = new ModelEngine("Fab", new TargetDefinition { Title = "none" });
            model.Arguments.Add(new ArgumentInfo("factor"));
            model.Inputs.AddItem(Item("Plant", "Lines", new InputItemOptions(), ("Shop", typeof(string)), ("Qty", typeof(int))));
            model.Outputs.AddItem(Item("Results", "Totals", new OutputItemOptions(), ("Shop", typeof(string)), ("Total", typeof(int))));
            model.Outputs.AddItem(Item("Results", "Loads", new OutputItemOptions(), ("Line", typeof(string)), ("Load", typeof(int))));
            ModelEngine.Save(path, model);

            var titles = Open(new[] { path }, form =>
            {
                var modelForm = (ModelForm)form;
                var modelNode = Child(modelForm.Tree.Nodes[0], "Fab");
                var arguments = Child(modelNode, "Arguments");
                arguments.Expand();
                Assert.Equal(new[] { "Input Args", "Config Args" }, arguments.Nodes.Cast<TreeNode>().Select(n => n.Text));

                // The editor of a data item (068's DataItemSchemaEditView) is in no part: the shell says so, and stays.
                var loads = Child(Child(Child(modelNode, "Outputs"), "Results"), "Loads");
                typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(modelForm.Tree, new object[] { new TreeNodeMouseClickEventArgs(loads, MouseButtons.Left, 2, 0, 0) });
                Assert.True(modelForm.Visible);
            });

            Assert.Equal(new[] { "AlrizoStudio - Loads" }, titles);
        }

        [Fact]
        public void AlignEditor_DoubleClickedInTheFlowEditor_ShowsTheAlignsNameAndHandlersAndItsChoiceIsSaved()
        {
            var mapDir = Path.Combine(dir, JsonSerialization.ModelFilesDir, "Pegging");
            Directory.CreateDirectory(mapDir);
            var map = (FActionMap)new FEActionFileSystem().Load(dir, "Pegging");
            map.Name = "Pegging";
            var keys = map.GetOrCreateForDefinition("AlignLots_get");
            var byShop = new FDefinitionEntry(keys, "ByShop");
            keys.AddChild(byShop, true);
            keys.AddChild(new FDefinitionEntry(keys, "ByLine"), true);
            var compares = map.GetOrCreateForDefinition("AlignLots_compare");
            var byDue = new FDefinitionEntry(compares, "ByDue");
            compares.AddChild(byDue, true);
            var flow = new FPeggerNode("Flow1");
            var align = flow.GetAlign("AlignLots", true);
            align.GetAlignKeyAction = new FPeggerFunc(FPeggerFuncType.GetAlignKey) { Method = byShop };
            align.CompareAlignKeyAction = new FPeggerFunc(FPeggerFuncType.CompareAlignKey) { Method = byDue };
            var area = new FPeggerArea("Assembly") { AreaType = FPeggerAreaType.Normal };
            area.AddNode(flow);
            var pegging = new FPeggerModel("Main");
            pegging.AddArea(area);
            var models = new FCustomEntry(typeof(PeggerModelEditor), "Models");
            models.AddChild(pegging, true);
            map.AddChild(models, true);
            new FEActionFileSystem(map, dir).Save();

            string name = null;
            List<string> getKeys = null, compareKeys = null;
            var titles = Open(new[] { Path.Combine(mapDir, "Models.json") }, form =>
            {
                var editor = (EditorForm)form;
                var modelView = (PeggerModelView2)editor.View;
                var modelDiagram = All(modelView).OfType<DiagramView>().First();
                DoubleClick(modelDiagram, modelDiagram.Content.FindChild("Flow1"));
                var flowDiagram = All(All(modelView).OfType<PeggerFlowEditView>().Single()).OfType<DiagramView>().Single();
                DoubleClick(flowDiagram, Assert.IsType<MDAlign>(flowDiagram.Content.FindChild("AlignLots")));
                Assert.True(editor.Save());
            }, modal =>
            {
                var dialog = (FPeggerAlignEditorDialog)modal;
                name = dialog.Controls.Find("alignNameTextBox", true).Single().Text;
                var get = (MethodComboBox)dialog.Controls.Find("getAlignKeyComboBox", true).Single();
                var compare = (MethodComboBox)dialog.Controls.Find("compareAlignKeyComboBox", true).Single();
                getKeys = get.Items.Cast<string>().ToList();
                getKeys.Add((string)get.SelectedItem);
                compareKeys = compare.Items.Cast<string>().ToList();
                compareKeys.Add((string)compare.SelectedItem);
                get.SelectedItem = "ByLine";
                ((Button)dialog.Controls.Find("okButton", true).Single()).PerformClick();
            });

            Assert.Equal(new[] { "Align Editor" }, titles);
            Assert.Equal("AlignLots", name);
            Assert.Equal(new[] { "ByLine", "ByShop", "ByShop" }, getKeys);
            Assert.Equal(new[] { "ByDue", "ByDue" }, compareKeys);
            var saved = (FActionMap)new FEActionFileSystem().Load(dir, "Pegging");
            var savedAlign = ((FPeggerModel)saved.FindCustom("Models").FindChildByName("Main")).Areas.Single(a => a.Name == "Assembly").Nodes.Single().GetAlign("AlignLots");
            Assert.Equal("ByLine", savedAlign.GetAlignKeyAction.Method.Name);
        }
    }
}
