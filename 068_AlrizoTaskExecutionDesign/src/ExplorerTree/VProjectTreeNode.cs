using System.Windows.Forms;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.Projects;

namespace Alrizo.Task.Execution.Design.ExplorerTree
{
    /// <summary>
    /// A node of the project explorer's tree: it shows a project item (and is what the tree drags).
    /// </summary>
    public class VProjectTreeNode : TreeNode
    {
        public VProjectTreeNode(VProjectItem projectItem)
        {
            ProjectItem = projectItem;
            Text = projectItem?.Caption;
        }

        public VProjectItem ProjectItem { get; }
    }

    /// <summary>
    /// The explorer's node of an item of a map, with the item's entry.
    /// </summary>
    public class FExtTreeNode : VProjectTreeNode
    {
        public FExtTreeNode(FExtProjectItem projectItem) : base(projectItem)
        {
        }

        public FENode Entry => (ProjectItem as FExtProjectItem)?.Entry;
    }
}
