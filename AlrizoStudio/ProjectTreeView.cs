using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Task.Execution.Design.ExplorerTree;
using Alrizo.Task.Execution.Design.Projects;
using Alrizo.Task.Execution.Design.PropertyEditing;

namespace AlrizoStudio
{
    /// <summary>
    /// The project tree: one node per project item, children made when a node is expanded. Copying and pasting
    /// items is not offered by this shell.
    /// </summary>
    public class ProjectTreeView : TreeView, IVProjectTreeView
    {
        public ProjectTreeView()
        {
            HideSelection = false;
        }

        public bool IsEmpty => Nodes.Count == 0;

        public IEnumerable<IVProjectTreeNode> RootNodes => Nodes.OfType<IVProjectTreeNode>();

        public IVProjectTreeNode GetRootNode(VProject project) => RootNodes.FirstOrDefault(n => n.ProjectItem.Project == project);

        public void Rebuild(VProject project)
        {
            BeginUpdate();
            try
            {
                var old = GetRootNode(project);
                old?.RemoveNode();
                var node = new ProjectTreeNode(project.ProjectItem);
                Nodes.Add(node);
                node.EnsureChildren();
                node.Expand();
            }
            finally
            {
                EndUpdate();
            }
        }

        IVProjectTreeNode IVProjectTreeView.SelectedNode
        {
            get => SelectedNode as IVProjectTreeNode;
            set => SelectedNode = value as TreeNode;
        }

        public IEnumerable<IVProjectTreeNode> SelectedNodes => SelectedNode is IVProjectTreeNode node ? new[] { node } : new IVProjectTreeNode[0];

        public int SelectedCount => SelectedNode == null ? 0 : 1;

        public bool Copy() => false;
        public bool Cut() => false;
        public bool Paste() => false;
        public bool CanPaste => false;

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            (e.Node as ProjectTreeNode)?.EnsureChildren();
            base.OnBeforeExpand(e);
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            (e.Node as ProjectTreeNode)?.ProcessCommand(ProjectCommand.DoubleClick);
            base.OnNodeMouseDoubleClick(e);
        }
    }

    /// <summary>
    /// A node of the project tree, showing one project item.
    /// </summary>
    public class ProjectTreeNode : TreeNode, IVProjectTreeNode
    {
        private const string DummyText = "...";

        public ProjectTreeNode(VProjectItem item) : base(item.Caption)
        {
            ProjectItem = item;
            Name = item.Name ?? string.Empty;
            item.ItemNode = this;
            if (item.IsExpandable)
                Nodes.Add(new TreeNode(DummyText));
        }

        public VProjectItem ProjectItem { get; }

        public string Key => ProjectItem.Path;

        public bool HasDummyNode => Nodes.Count == 1 && !(Nodes[0] is ProjectTreeNode);

        public IVProjectTreeNode RootNode
        {
            get
            {
                TreeNode node = this;
                while (node.Parent != null) node = node.Parent;
                return node as IVProjectTreeNode;
            }
        }

        IVProjectTreeNode IVProjectTreeNode.Parent => Parent as IVProjectTreeNode;

        public IEnumerable<IVProjectTreeNode> Children => Nodes.OfType<IVProjectTreeNode>();

        public void EnsureChildren()
        {
            if (!HasDummyNode) return;
            Nodes.Clear();
            foreach (var child in ProjectItem.ChildItems)
                Nodes.Add(new ProjectTreeNode(child));
        }

        public void RefreshChildren()
        {
            bool expanded = IsExpanded;
            Nodes.Clear();
            ProjectItem.Refresh();
            if (ProjectItem.IsExpandable)
                Nodes.Add(new TreeNode(DummyText));
            if (expanded)
            {
                EnsureChildren();
                Expand();
            }
        }

        public void AfterAddItem(VProjectItem item)
        {
            if (HasDummyNode) return;
            AddNewNode(new ProjectTreeNode(item));
        }

        public void AddNewNode(IVProjectTreeNode newNode) => Nodes.Add((TreeNode)newNode);

        public void InsertNode(int toIndex, IVProjectTreeNode node) => Nodes.Insert(toIndex, (TreeNode)node);

        public void RemoveNode() => Remove();

        public void RemoveWithProjectItem()
        {
            Remove();
            ProjectItem.RemoveThis();
        }

        public void SetImageIndex() { }
        public void RefreshImageIndex() { }

        public void SelectNode()
        {
            if (TreeView != null) TreeView.SelectedNode = this;
        }

        public void RefreshNode() => Text = ProjectItem.Caption;

        public void BeginUpdateTree() => TreeView?.BeginUpdate();
        public void EndUpdateTree() => TreeView?.EndUpdate();
        public void InvalidateTree() => TreeView?.Invalidate();
        public void EnsureVisibleNode() => EnsureVisible();
        public void SetNodeState(bool enabled) => ForeColor = enabled ? System.Drawing.SystemColors.WindowText : System.Drawing.SystemColors.GrayText;

        public void DoEvents(int milliseconds)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            do Application.DoEvents(); while (DateTime.Now < until);
        }

        public void ProcessCommand(ProjectCommand command)
        {
            if (command.HasFlag(ProjectCommand.CreateChildren)) EnsureChildren();
            if (command.HasFlag(ProjectCommand.Refresh)) RefreshChildren();
            if (command.HasFlag(ProjectCommand.DoubleClick)) ProjectItem.Open();
        }

        public IVProjectTreeNode UpdateDependent(bool add) => this;

        public void Rebuild() => RefreshChildren();
    }

    /// <summary>
    /// What the property grid shows of a project item: its design properties, read and written through the item;
    /// an item without any shows its property object.
    /// </summary>
    public sealed class ItemProperties : PropertyBag
    {
        private readonly VProjectItem item;

        private ItemProperties(VProjectItem item)
        {
            this.item = item;
            Properties.AddRange(item.GetDesignProperties());
        }

        public static object For(VProjectItem item)
        {
            if (item == null) return null;
            var bag = new ItemProperties(item);
            return bag.Properties.Count > 0 ? bag : item.PropertyObject;
        }

        protected override void OnGetValue(PropertySpecificationEventArgs e) => item.GetDesignValue(e);

        protected override void OnSetValue(PropertySpecificationEventArgs e)
        {
            item.SetDesignValue(e);
            item.RefreshNode();
        }
    }
}
