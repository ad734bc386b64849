using System.Drawing;
using System.Windows.Forms;

namespace Alrizo.Studio.UIComponents
{
    /// <summary>
    /// Gives the context menu of a tree model node.
    /// </summary>
    public interface IContextMenuProvider
    {
        ContextMenuStrip ContextMenu { get; }
    }

    /// <summary>
    /// Fills the children of a tree node on demand.
    /// </summary>
    public interface ITreeNodeLoader
    {
        void BeginLoad(TreeNode node);
    }

    /// <summary>
    /// A tree node whose children are filled on first expand.
    /// </summary>
    public interface ILazyLoadTreeNode
    {
        bool IsLoaded { get; }

        void BeginLoad(ITreeNodeLoader loader);
    }

    /// <summary>
    /// A tree node that draws its own text in an owner-drawn tree (<see cref="MultiSelectTreeView"/>): DrawText
    /// returns false to leave the plain caption to the tree.
    /// </summary>
    public interface ICustomDrawTreeNode
    {
        bool DrawText(DrawTreeNodeEventArgs e, Rectangle rc);

        int GetExtraIndent();

        string GetBoundText(string text);
    }
}
