/*
 * Wraps a project item as a tree-view node: its text comes from the item's caption, an icon may be
 * chosen from the entry's runtime type, and custom-draw hooks are supplied through
 * ICustomDrawTreeNode. When the entry implements IFDisplayText, the drawing hook paints the
 * shorter of the node text and the display text in the node's color, followed by the rest of the
 * longer string in gray. The explicit interface members only forward to protected virtual methods,
 * which subclasses can override.
 */
using System.Drawing;
using Alrizo.Task.Execution.Design.Projects;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.Extension;
using System.Windows.Forms;
using Alrizo.Studio.UIComponents;

namespace Alrizo.TorraTec.Design.Pegging
{
    public class FPeggerTreeNode : TreeNode, ICustomDrawTreeNode
    {
        public FExtProjectItem ProjectItem { get; private set; }
        public FENode Entry { get { return ProjectItem.Entry; } }

        public FPeggerTreeNode(FExtProjectItem item, bool setIcon = false)
        {
            this.ProjectItem = item;

            this.Text = item.Caption;

            if (setIcon)
            {
                SetIcon();
            }
        }

        public bool IsDisabled
        {
            get { return ProjectItem.IsDisabled; }
        }

        public void Rebuild()
        {
            var node = ProjectItem;

            // Assigns only when the caption differs, so an unchanged caption is not written back
            // to the node.
            if (this.Text != node.Caption)
                this.Text = node.Caption;
        }

        #region ICustomTreeNode Members

        protected virtual bool DrawOverappedText(DrawTreeNodeEventArgs e, Rectangle rc, string name)
		{
			var node = e.Node;

			Point point = rc.Location;
			Point altPoint = new Point(point.X, point.Y + 2);

			// Draw special text
			MultiSelectTreeView treeView = e.Node.TreeView as MultiSelectTreeView;

			string altText = node.Text;
			// Returns false with nothing drawn whenever the lengths match, even if the two strings
			// differ.
			if (name.Length == altText.Length)
				return false;

			string remainedText = string.Empty;
			// Only lengths are compared, not characters. For example, display text "AbcDef" with
			// node text "Abc" draws "Abc" plus a gray "Def". Display text "Ab" with node text
			// "Abcd" draws "Ab" plus a gray "cd".
			if (name.Length > altText.Length)
			{
                remainedText = name.Substring(altText.Length);
			}
			else
			{
                remainedText = altText.Substring(name.Length);
				altText = name;
			}

			// The measured width of altText places the gray tail directly after it. Both pieces
			// share altPoint, which is 2 pixels below the top of rc.
			Size altSize = Interop.GetTextExtentPoint(e.Graphics, altText, treeView.Font);
			TextRenderer.DrawText(e.Graphics, remainedText, treeView.Font, 
									new Point(altPoint.X + altSize.Width, altPoint.Y), 
									SystemColors.GrayText);

			Color customForeColor = treeView.GetCustomForeColor();
			Color nodeForeColor = treeView.GetNodeForeColor(node);

			// A selected node uses the view's custom color under the explorer theme, otherwise
			// HighlightText. An unselected node whose color is HighlightText also falls back to
			// the custom color under that theme.
			if ((e.State & TreeNodeStates.Selected) != 0)
			{
				if (treeView.UseExplorerTheme)
					nodeForeColor = customForeColor;
				else
					nodeForeColor = SystemColors.HighlightText;
			}
			else if (nodeForeColor == SystemColors.HighlightText && treeView.UseExplorerTheme)
			{
				nodeForeColor = customForeColor;
			}

			TextRenderer.DrawText(e.Graphics, altText, treeView.Font, altPoint, nodeForeColor);

			return true;
		}

        protected bool DrawText(DrawTreeNodeEventArgs e, Rectangle rc)
        {
            return (Entry is IFDisplayText && DrawOverappedText(e, rc, (Entry as IFDisplayText).DisplayText));
        }

		protected virtual int GetExtraIndent()
		{
			var node = this.ProjectItem;

			// Action entries, and definitions whose parent is an action entry, are shifted by -6
			// when that action entry is not action-dependent and by 6 when it is. All other nodes
			// get 0.
			if (node.IsActionEntry ||
				(node.IsDefinition && node.Parent.IsActionEntry))
			{
                var entry = (node.IsActionEntry) ? node : node.Parent;

                if (!entry.IsActionDependent)
                    return -6;
				
                return 6;
			}

			return 0;
		}

		protected virtual string GetBoundText(string text)
		{
            // The display text replaces the given text entirely.
            if (Entry is IFDisplayText)
                return (Entry as IFDisplayText).DisplayText;

			return text;
		}
        #endregion

        #region ICustomTreeNode Members

        bool ICustomDrawTreeNode.DrawText(DrawTreeNodeEventArgs e, Rectangle rc)
        {
            return DrawText(e, rc);
        }

        int ICustomDrawTreeNode.GetExtraIndent()
        {
            return GetExtraIndent();
        }

        string ICustomDrawTreeNode.GetBoundText(string text)
        {
            return GetBoundText(text);
        }

        #endregion
        void SetIcon()
        { 
            string iconPath = GetIconPath(this.Entry);
            if (!string.IsNullOrEmpty(iconPath))
            {
                var index = IconConstants.GetIndex(iconPath);

                // A negative index leaves the node's image indices unchanged. Otherwise both
                // indices are set, so the icon stays the same when the node is selected.
                if (index >= 0)
                {
                    this.ImageIndex = this.SelectedImageIndex = index;
                }
            }
        }
        private string GetIconPath(FENode node)
        {
            // The first matching type wins. PegRuleInstance and FDefinitionReference share an
            // icon, and any other type yields null, so SetIcon assigns no image.
            if (node is PegStageInstance)
            {
                return "vsobject_class.png";
            }
            else if (node is FActionEntry)
            {
                return "fe_action.png";
            }
            else if (node is PegRuleInstance)
            {
                return "vsobject_method.png";
            }
            else if (node is PredefinedPegRule)
            {
                return "vsobject_method_private.png";
            }
            else if (node is FDefinitionReference)
            {
                return "vsobject_method.png";
            }
                        
            return null;
        }
    }

}
