using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Alrizo.Studio.UIComponents.ExpressionBuilder;
using Alrizo.Task.Execution.Design.UIComponents;
using Xunit;

namespace Alrizo.Tests.Design
{
    public class ExpressionBuilderHostTests
    {
        /// <summary>
        /// The shell's dialog service, played by the user: shows the builder modeless, waits for its categories,
        /// opens the Variables category, types the new expression and presses OK.
        /// </summary>
        private sealed class UserAtDialog : IUIService
        {
            private readonly string typed;
            public string Title, StartExpression;
            public List<string> Categories = new List<string>();
            public List<string> Variables = new List<string>();

            public UserAtDialog(string typed) { this.typed = typed; }

            public DialogResult ShowDialog(Form form)
            {
                form.Show();
                var trees = All(form).OfType<TreeView>().ToList();
                var categoryTree = trees.First(t => t.Name == "categoryTreeView");
                var itemTree = trees.First(t => t.Name == "itemTreeView");
                var until = DateTime.Now.AddSeconds(20);
                while (DateTime.Now < until && (categoryTree.Nodes.Count == 0 || categoryTree.Nodes[0].Text == "Loading..."))
                    Application.DoEvents();

                Title = form.Text;
                Categories.AddRange(categoryTree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                categoryTree.SelectedNode = categoryTree.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == "Variables");
                Application.DoEvents();
                Variables.AddRange(itemTree.Nodes.Cast<TreeNode>().Select(n => n.Text));

                var box = All(form).OfType<IExpressionBox>().Single();
                StartExpression = box.Expression;
                box.Expression = typed;
                All(form).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                Application.DoEvents();
                return form.DialogResult;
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

            public bool CanShowComponentEditor(object component) { return false; }
            public IWin32Window GetDialogOwnerWindow() { return null; }
            public void SetUIDirty() { }
            public bool ShowComponentEditor(object component, IWin32Window parent) { return false; }
            public void ShowError(string message) { }
            public void ShowError(Exception ex) { }
            public void ShowError(Exception ex, string message) { }
            public void ShowMessage(string message) { }
            public void ShowMessage(string message, string caption) { }
            public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons) { return DialogResult.None; }
            public bool ShowToolWindow(Guid toolWindow) { return false; }
            public System.Collections.IDictionary Styles { get { return new System.Collections.Hashtable(); } }
        }

        [Fact]
        public void HostOpensTheBuilderWithItsVariablesAndTakesTheEditedExpression()
        {
            var user = new UserAtDialog("= now.Year + 1");
            var services = new ServiceContainer();
            services.AddService(typeof(IUIService), user);
            var host = new ExpressionBuilderHost(services);
            host.Options.IsVariablesTreeVisible = true;
            host.AddVariable("now", typeof(DateTime));

            string expression = "= now.Year";
            Assert.True(host.ShowDialog(ref expression, "Quantity"));

            Assert.Equal("= now.Year + 1", expression);
            Assert.EndsWith(" - Quantity", user.Title);
            Assert.Equal("= now.Year", user.StartExpression);
            Assert.Contains("Variables", user.Categories);
            Assert.Equal(new[] { "now" }, user.Variables);
        }

        [Fact]
        public void UnchangedExpressionIsNoEdit()
        {
            var services = new ServiceContainer();
            services.AddService(typeof(IUIService), new UserAtDialog("= now.Year"));
            var host = new ExpressionBuilderHost(services);
            host.AddVariable("now", typeof(DateTime));

            string expression = "= now.Year";
            Assert.False(host.ShowDialog(ref expression, null));
            Assert.Equal("= now.Year", expression);
        }
    }
}
