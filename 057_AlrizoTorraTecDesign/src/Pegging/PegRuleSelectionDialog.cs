using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Studio.UIComponents;
using Alrizo.Task.Execution.Design.Extension;

namespace Alrizo.TorraTec.Design.Pegging
{
    /// <summary>
    /// Chooses rules of the pegging map's Rules to add to a stage: every rule is listed (a rule may be used more
    /// than once under different names); the rules the stage's list already holds are marked as used.
    /// </summary>
    public class PegRuleSelectionDialog : VsForm
    {
        private readonly ListView listView;

        public PegRuleSelectionDialog(IServiceProvider serviceProvider, PegStageInstance stage, IEnumerable<FENode> currentRules)
            : base(serviceProvider)
        {
            Text = "Add rules";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(420, 300);

            var used = new HashSet<FENode>((currentRules ?? Enumerable.Empty<FENode>())
                .Select(r => (r as FDefinitionReference)?.Definition as FENode ?? r));
            listView = new ListView { Name = "ruleListView", Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true };
            listView.Columns.Add("Rule", 160);
            listView.Columns.Add("Description", 160);
            listView.Columns.Add("", 60);
            foreach (var rule in stage == null ? Enumerable.Empty<FENode>() : stage.GetAllRules())
            {
                var definition = (rule as FDefinitionReference)?.Definition as FENode ?? rule;
                listView.Items.Add(new ListViewItem(new[] { rule.Name, rule.Description, used.Contains(definition) || used.Contains(rule) ? "used" : "" }) { Tag = rule });
            }

            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            var ok = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Top, Location = new Point(254, 6) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Top, Location = new Point(335, 6) };
            buttons.Controls.AddRange(new Control[] { ok, cancel });
            Controls.Add(listView);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The checked rules, in list order.
        /// </summary>
        public IEnumerable<FENode> AddingRules => listView.CheckedItems.Cast<ListViewItem>().Select(i => (FENode)i.Tag).ToList();
    }
}
