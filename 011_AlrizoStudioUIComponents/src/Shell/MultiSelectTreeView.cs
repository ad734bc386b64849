using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Alrizo.Studio.UIComponents
{
    public enum TreeSelectionMode
    {
        /// <summary>One node at a time, as a plain TreeView.</summary>
        Standard,
        /// <summary>Ctrl+click adds or removes nodes anywhere in the tree.</summary>
        MultiSelect,
        /// <summary>Ctrl+click adds only siblings of the nodes already chosen.</summary>
        MultiSelectChildrenSameBranch,
    }

    public class ShowContextMenuEventArgs : EventArgs
    {
        public ShowContextMenuEventArgs(Point location)
        {
            Location = location;
        }

        public Point Location { get; private set; }
    }

    public delegate void ShowContextMenuEventHandler(object sender, ShowContextMenuEventArgs e);

    /// <summary>
    /// A TreeView whose nodes can be chosen several at a time with Ctrl+click; SelNodes holds the
    /// chosen nodes, which are drawn highlighted. A right click raises ShowContextMenu.
    /// </summary>
    public class MultiSelectTreeView : TreeView
    {
        private readonly SelectedNodeCollection _selNodes;

        public MultiSelectTreeView()
        {
            _selNodes = new SelectedNodeCollection(this);
            HideSelection = false;
        }

        public TreeSelectionMode SelectionMode { get; set; } = TreeSelectionMode.MultiSelect;

        public ICollection<TreeNode> SelNodes => _selNodes;

        /// <summary>
        /// Full-row selection with hot tracking, as the explorer's tree shows it.
        /// </summary>
        public bool UseExplorerTheme
        {
            get { return FullRowSelect && HotTracking; }
            set { FullRowSelect = HotTracking = value; ShowLines = !value; }
        }

        /// <summary>
        /// Grey text shown while the tree has no nodes.
        /// </summary>
        public string WatermarkText { get; set; }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            const int WM_PAINT = 0x000F;
            if (m.Msg == WM_PAINT && Nodes.Count == 0 && !string.IsNullOrEmpty(WatermarkText))
            {
                using (var g = CreateGraphics())
                    TextRenderer.DrawText(g, WatermarkText, Font, ClientRectangle, SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
        }

        /// <summary>
        /// The text colour of the nodes when the tree draws them itself (OwnerDrawAll): ForeColor may then be set to
        /// the background.
        /// </summary>
        public Color ForeColor2 { get; set; } = SystemColors.WindowText;

        public Color GetCustomForeColor() => ForeColor2;

        /// <summary>
        /// The node's own text colour, else <see cref="ForeColor2"/> (a node without one reports the tree's ForeColor
        /// under Mono).
        /// </summary>
        public Color GetNodeForeColor(TreeNode node) => node.ForeColor.IsEmpty || node.ForeColor == ForeColor ? ForeColor2 : node.ForeColor;

        /// <summary>
        /// With OwnerDrawAll the tree draws each row: its background (highlighted when chosen), the node's image and
        /// its text, which a node of its own drawing (<see cref="ICustomDrawTreeNode"/>) draws itself when it can.
        /// </summary>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);
            if (DrawMode != TreeViewDrawMode.OwnerDrawAll || e.Node == null)
            {
                e.DrawDefault = true;
                return;
            }
            var custom = e.Node as ICustomDrawTreeNode;
            var selected = (e.State & TreeNodeStates.Selected) != 0 || _selNodes.Contains(e.Node);
            var row = new Rectangle(0, e.Bounds.Y, ClientSize.Width, e.Bounds.Height);
            using (var back = new SolidBrush(selected ? (UseExplorerTheme ? Color.FromArgb(204, 232, 255) : SystemColors.Highlight) : BackColor))
                e.Graphics.FillRectangle(back, row);
            var x = e.Node.Bounds.X + (custom?.GetExtraIndent() ?? 0);
            if (ImageList != null && e.Node.ImageIndex >= 0 && e.Node.ImageIndex < ImageList.Images.Count)
                e.Graphics.DrawImage(ImageList.Images[e.Node.ImageIndex], x - ImageList.ImageSize.Width - 2, e.Bounds.Y + (e.Bounds.Height - ImageList.ImageSize.Height) / 2);
            var rc = new Rectangle(x, e.Bounds.Y, Math.Max(0, ClientSize.Width - x), e.Bounds.Height);
            if (custom != null && custom.DrawText(e, rc))
                return;
            var color = selected && !UseExplorerTheme ? SystemColors.HighlightText : GetNodeForeColor(e.Node);
            TextRenderer.DrawText(e.Graphics, custom != null ? custom.GetBoundText(e.Node.Text) : e.Node.Text, Font, new Point(rc.X, rc.Y + 2), color);
        }

        public event EventHandler SelectionChanged;

        public event ShowContextMenuEventHandler ShowContextMenu;

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (e.Button == MouseButtons.Right)
            {
                SelectedNode = e.Node;
                ShowContextMenu?.Invoke(this, new ShowContextMenuEventArgs(e.Location));
                return;
            }
            if (e.Button != MouseButtons.Left)
                return;

            if (SelectionMode != TreeSelectionMode.Standard && (ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (_selNodes.Contains(e.Node))
                    _selNodes.Remove(e.Node);
                else if (SelectionMode == TreeSelectionMode.MultiSelect || _selNodes.All(x => x.Parent == e.Node.Parent))
                    _selNodes.Add(e.Node);
            }
            else
            {
                _selNodes.Clear();
                _selNodes.Add(e.Node);
            }
            OnSelectionChanged(EventArgs.Empty);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if (e.Action != TreeViewAction.ByMouse && e.Node != null && !_selNodes.Contains(e.Node))
            {
                _selNodes.Clear();
                _selNodes.Add(e.Node);
                OnSelectionChanged(EventArgs.Empty);
            }
            base.OnAfterSelect(e);
        }

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            SelectionChanged?.Invoke(this, e);
        }

        private class SelectedNodeCollection : ICollection<TreeNode>
        {
            private readonly List<TreeNode> _nodes = new List<TreeNode>();
            private readonly MultiSelectTreeView _owner;

            public SelectedNodeCollection(MultiSelectTreeView owner)
            {
                _owner = owner;
            }

            public int Count => _nodes.Count;
            public bool IsReadOnly => false;

            public void Add(TreeNode item)
            {
                if (item == null || _nodes.Contains(item))
                    return;
                _nodes.Add(item);
                item.BackColor = SystemColors.Highlight;
                item.ForeColor = SystemColors.HighlightText;
            }

            public bool Remove(TreeNode item)
            {
                if (!_nodes.Remove(item))
                    return false;
                item.BackColor = _owner.BackColor;
                item.ForeColor = _owner.ForeColor;
                return true;
            }

            public void Clear()
            {
                foreach (var node in _nodes.ToArray())
                    Remove(node);
            }

            public bool Contains(TreeNode item) => _nodes.Contains(item);
            public void CopyTo(TreeNode[] array, int arrayIndex) => _nodes.CopyTo(array, arrayIndex);
            public IEnumerator<TreeNode> GetEnumerator() => _nodes.GetEnumerator();
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _nodes.GetEnumerator();
        }
    }
}
