using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Alrizo.Diagram;
using Alrizo.Diagram.Forms;
using Alrizo.Diagram.Graphic;
using Alrizo.Studio.UIComponents;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.TorraTec.Design;
using Alrizo.TorraTec.Design.Pegging;
using Alrizo.TorraTec.Diagrams;
using Alrizo.TorraTec.Diagrams.FEView;
using AlrizoStudio;
using Xunit;

namespace Alrizo.Tests.Pegging
{
    public class PeggingFlowEditorTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pegging-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// A project with a pegging map: the model Main (area Assembly with the flow Flow1, which uses the stage
        /// template CutStage as its stage Cut), the stage template CutStage with the rule LotRule, and the rule.
        /// </summary>
        private string WritePeggingMap(Action<FPeggerNode> fill = null)
        {
            var mapDir = Path.Combine(dir, JsonSerialization.ModelFilesDir, "Pegging");
            Directory.CreateDirectory(mapDir);
            var map = (FActionMap)new FEActionFileSystem().Load(dir, "Pegging");
            map.Name = "Pegging";

            var category = new FDefinitionCategory("Rules");
            var definition = new FDefinitionEntry(category, "LotRule") { Description = "by lot" };
            category.AddChild(definition, true);
            map.Definitions.Add(category);
            var rules = new FCustomEntry(typeof(PegRuleEditor), "Rules");
            rules.AddChild(new PegRuleInstance(definition), true);

            var stages = new FCustomEntry(typeof(PegStageEditor), "Stages");
            var stage = new PegStageInstance("CutStage") { Description = "cutting" };
            stage.AddChild(new PegRuleReference(definition) { InstanceName = "LotRule" }, true);
            stages.AddChild(stage, true);

            var flow = new FPeggerNode("Flow1");
            flow.GetStage("Cut", "CutStage", true);
            fill?.Invoke(flow);
            var area = new FPeggerArea("Assembly") { AreaType = FPeggerAreaType.Normal };
            area.AddNode(flow);
            var model = new FPeggerModel("Main");
            model.AddArea(area);
            var models = new FCustomEntry(typeof(PeggerModelEditor), "Models");
            models.AddChild(model, true);

            map.AddChild(models, true);
            map.AddChild(stages, true);
            map.AddChild(rules, true);
            new FEActionFileSystem(map, dir).Save();
            return Path.Combine(mapDir, "Models.json");
        }

        private static IEnumerable<Control> All(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        private static void Mouse(DiagramView view, Element element, string handler, int clicks)
        {
            var b = element.DiagramBounds;
            var at = view.ToClient(new System.Drawing.PointF(b.X + b.Width / 2, b.Y + b.Height / 2));
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, clicks, at.X, at.Y, 0) });
        }

        [Fact]
        public void PeggingModel_OpensItsFlowWithStagesAndRulesAndAStageEditedInTheDialogIsSavedWithTheMap()
        {
            var itemPath = WritePeggingMap();
            var others = new List<string>();
            Exception error = null;
            var thread = new Thread(() =>
            {
                // The peg-stage dialog gets a new description and OK; any other modal window is noted and closed.
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (form is PegStageEditorDialog dialog)
                        {
                            dialog.Controls.Find("descripionMessageBox", true).Single().Text = "cutting to length";
                            ((Button)dialog.Controls.Find("okButton", true).Single()).PerformClick();
                        }
                        else
                        {
                            others.Add(form.Text);
                            form.Close();
                        }
                    }
                };
                timer.Start();
                try
                {
                    using (var form = (EditorForm)AlrizoStudio.Program.Start(new[] { itemPath }))
                    {
                        form.Show();
                        Application.DoEvents();
                        var modelView = Assert.IsType<PeggerModelView2>(form.View);
                        var modelDiagram = All(modelView).OfType<DiagramView>().First();
                        Mouse(modelDiagram, modelDiagram.Content.FindChild("Flow1"), "OnMouseDoubleClick", 2);

                        var flowView = All(modelView).OfType<PeggerFlowEditView>().Single();
                        Assert.Equal("Flow1", flowView.FlowName);
                        var flowDiagram = All(flowView).OfType<DiagramView>().Single();
                        var stage = Assert.IsType<MDStage>(flowDiagram.Content.FindChild("Cut"));
                        Mouse(flowDiagram, stage, "OnMouseClick", 1);
                        var tree = (MultiSelectTreeView)flowView.Controls.Find("treeView", true).Single();
                        Assert.Equal(new[] { "LotRule" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));

                        Mouse(flowDiagram, stage, "OnMouseDoubleClick", 2);
                        Assert.True(form.Save());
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
                throw new Exception("The pegging editor failed", error);
            Assert.Empty(others);

            var saved = (FActionMap)new FEActionFileSystem().Load(dir, "Pegging");
            var savedStage = (PegStageInstance)saved.FindCustom("Stages").FindChildByName("CutStage");
            Assert.Equal("cutting to length", savedStage.Description);
            Assert.Equal("LotRule", savedStage.Rules.Single().Name);
        }

        [Fact]
        public void SwitchRedrawnAfterItsEditor_LeavesEachCaseOnItsOwnLink()
        {
            // SW1's case B holds the switch SW10; OK in SW1's editor redraws SW1 with what it holds, and the flow is saved.
            var itemPath = WritePeggingMap(flow =>
            {
                flow.GetSwitchPoint("SW1_StartPoint", true);
                var sw1 = flow.GetSwitch("SW1", true);
                flow.GetSwitchPoint("SW1_EndPoint", true);
                sw1.AddCase("A").Order = 1;
                var b = sw1.AddCase("B");
                b.Order = 2;
                b.GetSwitchPoint("SW10_StartPoint", true);
                var sw10 = b.GetSwitch("SW10", true);
                b.GetSwitchPoint("SW10_EndPoint", true);
                sw10.AddCase("C").Order = 1;
                sw10.AddCase("D").Order = 2;
            });
            var misplaced = new List<string>();
            Exception error = null;
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (var dialog in Application.OpenForms.OfType<FPeggerSwitchEditorDialog>().ToList())
                        ((Button)dialog.Controls.Find("okButton", true).Single()).PerformClick();
                };
                timer.Start();
                try
                {
                    using (var form = (EditorForm)AlrizoStudio.Program.Start(new[] { itemPath }))
                    {
                        form.Show();
                        Application.DoEvents();
                        var modelDiagram = All(form.View).OfType<DiagramView>().First();
                        Mouse(modelDiagram, modelDiagram.Content.FindChild("Flow1"), "OnMouseDoubleClick", 2);
                        var flowDiagram = All(All(form.View).OfType<PeggerFlowEditView>().Single()).OfType<DiagramView>().Single();
                        Mouse(flowDiagram, flowDiagram.Content.FindChild("SW1"), "OnMouseDoubleClick", 2);
                        // A case link is named "<switch>_<case>" and carries its case as its Tag.
                        misplaced.AddRange(((Group)flowDiagram.Content).Elements.OfType<MDLinker>()
                            .Where(l => l.Name.Contains("_") && l.Name != ((FENode)l.Tag)?.Parent?.Name + "_" + ((FENode)l.Tag)?.Name)
                            .Select(l => l.Name + " carries " + ((FENode)l.Tag)?.Name));
                        misplaced.AddRange(((Group)flowDiagram.Content).Elements.Where(el => el.Name == "SW10").Skip(1).Select(el => "stale SW10"));
                        Assert.True(form.Save());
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
                throw new Exception("The pegging editor failed", error);
            Assert.Empty(misplaced);
            var saved = (FActionMap)new FEActionFileSystem().Load(dir, "Pegging");
            var savedFlow = ((FPeggerModel)saved.FindCustom("Models").FindChildByName("Main")).Areas.Single(a => a.Name == "Assembly").Nodes.Single(n => n.Name == "Flow1");
            Assert.Equal("SW1_EndPoint", savedFlow.GetSwitch("SW1").GetCase("B").AttachTo);
        }
    }
}
