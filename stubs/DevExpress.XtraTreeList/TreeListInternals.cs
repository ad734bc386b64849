// Stand-in for the inner parts of DevExpress XtraTreeList that derived controls (the project's GanttControl) build on:
// the data layer (TreeListData, DataColumnInfo), the node iterators, the scroll info and the protected hooks that
// TreeList calls when nodes are added, removed, moved or their source rows change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Internal.Operations;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        TreeListData data;
        int lockListChanged;
        TreeListScrollInfo scrollInfo;
        TreeListFilteringService filteringService;

        /// <summary>The data layer over the DataSource (or, unbound, over the columns and nodes).</summary>
        protected internal TreeListData Data => data ?? (data = new TreeListData(this));
        protected internal bool IsUnboundMode => dataSource == null;
        protected internal bool IsInitialized => !IsLoading;
        protected internal TreeListFilteringService FilteringService => filteringService ?? (filteringService = new TreeListFilteringService(this));
        protected internal TreeListScrollInfo ScrollInfo => scrollInfo ?? (scrollInfo = new TreeListScrollInfo(this));
        public bool IsRightToLeft => RightToLeft == RightToLeft.Yes;
        /// <summary>The stand-in shows no new-item row, so there is no new-item node.</summary>
        public TreeListNode NewItemNode => null;
        public int TopVisibleNodeIndex => view.TopNode?.Tag is TreeListNode top ? GetVisibleIndexByNode(top) : 0;

        /// <summary>A row appended at the end of the source becomes one new node (under its parent) without rebuilding the
        /// others; any other addition rebuilds all nodes.</summary>
        bool TryAppendSourceRow(int index)
        {
            if (List == null || index < 0 || index != List.Count - 1 || index != nextId) return false;
            if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns) return false;
            var row = List[index];
            var key = DevExpress.XtraGrid.Views.Base.RowValues.Get(row, KeyFieldName);
            // Rows that waited for this key as their parent are re-parented only by a rebuild.
            if (key != null && !(key is DBNull) && AllNodes().Any(n => n.ParentNode == null && n.Row != null && Equals(DevExpress.XtraGrid.Views.Base.RowValues.Get(n.Row, ParentFieldName), key))) return false;
            var parentKey = DevExpress.XtraGrid.Views.Base.RowValues.Get(row, ParentFieldName);
            TreeListNode parent = parentKey == null || parentKey is DBNull || Equals(parentKey, RootValue) ? null
                : FindNode(n => n.Row != null && Equals(DevExpress.XtraGrid.Views.Base.RowValues.Get(n.Row, KeyFieldName), parentKey));
            OnItemAdding();
            var owner = parent?.Nodes ?? Nodes;
            var node = CreateNode(nextId++, owner, null);
            node.Row = row;
            owner.AddInternal(node);
            if (Data.Columns.Count == 0) data = null;
            OnAfterAddingNode(node);
            NodeChanged?.Invoke(this, new NodeChangedEventArgs(node, NodeChangeTypeEnum.Add));
            ShowNodes();
            return true;
        }

        protected virtual TreeListNodes CreateNodesCollection() => new TreeListNodes(this, null);
        protected virtual TreeListNode CreateNode(int nodeID, TreeListNodes owner, object tag) => new TreeListNode(nodeID, this) { Tag = tag };

        protected virtual void OnColumnInfosPopulated() { }
        /// <summary>Called after the nodes were built from the data source.</summary>
        protected virtual void OnNodesLoaded() { }
        protected virtual void OnItemAdding() { }
        protected virtual void OnAfterAddingNode(TreeListNode node) { }
        protected virtual void OnSourceItemChanged(int id, PropertyDescriptor descriptor) { var node = FindNodeByID(id); if (node != null && updateCount == 0) UpdateText(node); }
        protected virtual void OnNodeRemoved(TreeListNodes nodes, TreeListNode node) { }
        protected virtual void OnAfterDeletingNodes(IEnumerable<int> ids) { }
        protected virtual void InternalDeleteNodeCore(TreeListNode node, bool fromSource)
        {
            (node.ParentNode?.Nodes ?? Nodes).RemoveInternal(node);
            if (!fromSource && node.Row != null && List != null && !List.IsReadOnly && !List.IsFixedSize)
            {
                lockListChanged++;
                try { List.Remove(node.Row); } finally { lockListChanged--; }
            }
        }
        protected virtual bool MoveNodesCore(IEnumerable<TreeListNode> sourceNodes, TreeListNode destinationNode, bool modifySource, int position)
        {
            bool moved = false;
            foreach (var node in sourceNodes.ToList()) moved |= MoveNodeCore(node, destinationNode, modifySource);
            return moved;
        }
        protected virtual int GetVisibleIndexByNodeCore(TreeListNode node) => VisibleNodesList().ToList().IndexOf(node);
        protected virtual void ClearVisibleIndicesCache() { }
        /// <summary>Writes a value into the node's row (or unbound store) without raising the cell events.</summary>
        protected virtual void SetNodeValue(TreeListNode node, object columnId, object val, bool initEdit)
        {
            if (node == null) return;
            var column = columnId as TreeListColumn ?? (columnId is int i ? (i >= 0 && i < Columns.Count ? Columns[i] : null) : Columns.ColumnByFieldName(columnId as string));
            if (column != null) WriteValue(node, column, val, false);
            else if (columnId is string field && node.Row != null) DevExpress.XtraGrid.Views.Base.RowValues.Set(node.Row, field, val);
            if (updateCount == 0) UpdateText(node);
        }
        protected virtual void PostEditor(bool causeValidation) { }
        protected internal virtual void BeginLockListChanged() { lockListChanged++; }
        protected internal virtual void CancelLockListChanged() { if (lockListChanged > 0) lockListChanged--; }
        protected internal void RaiseCellValueChanged(CellValueChangedEventArgs e) => CellValueChanged?.Invoke(this, e);

        public void SetRowCellValue(TreeListNode node, object columnId, object value)
        {
            if (node == null) return;
            SetNodeValue(node, columnId, value, false);
            var column = columnId as TreeListColumn ?? Columns.ColumnByFieldName(Data.GetColumnNameByColumnID(columnId));
            RaiseCellValueChanged(new CellValueChangedEventArgs(column, node, value));
        }
        /// <summary>Values are written straight into the rows, so ending the current edit commits the focused row when it edits itself.</summary>
        public void EndCurrentEdit() { if (focusedNode?.Row is IEditableObject row) row.EndEdit(); }
        public DataColumnInfo GetDataColumnInfo(string fieldName) => Data.GetDataColumnInfo(fieldName);
    }

    /// <summary>Visits the nodes that are shown (visible, under expanded parents).</summary>
    public class TreeListFilteringService
    {
        readonly TreeList treeList;
        public TreeListFilteringService(TreeList treeList) { this.treeList = treeList; }
        public DefaultNodesIterator Iterator => new DefaultNodesIterator();
    }

    public class TreeListScrollInfo
    {
        readonly TreeList treeList;
        public bool needRecalScrollBar;
        public TreeListScrollInfo(TreeList treeList) { this.treeList = treeList; }
        public bool VScrollVisible
        {
            get { var tv = treeList.InnerTree; return tv.Nodes.Count > 0 && tv.VisibleCount < treeList.VisibleNodesCount; }
        }
        public int VScrollWidth => SystemInformation.VerticalScrollBarWidth;
    }

    public partial class TreeListNodesIterator
    {
        /// <summary>Runs the action on the given nodes and all their descendants.</summary>
        public void DoLocal(Action<TreeListNode> operation, TreeListNodes nodes) { foreach (var n in nodes.SelectMany(x => x.SelfAndDescendants()).ToList()) operation(n); }
    }
}

namespace DevExpress.XtraTreeList.Internal.Operations
{
    /// <summary>Walks nodes depth first: MoveInOrder visits all of them, MoveNextVisible only the shown ones.</summary>
    public class DefaultNodesIterator : IDisposable
    {
        List<TreeListNode> all = new List<TreeListNode>();
        List<TreeListNode> visible = new List<TreeListNode>();
        int index = -1;
        public Func<TreeListNode, bool> CanVisitFullyVisibleChildren => n => n.Visible && n.Expanded;
        public TreeListNode Current { get; private set; }
        public void Prepare(TreeListNodes nodes) => Prepare(nodes, n => true, null);
        public void Prepare(TreeListNodes nodes, Func<TreeListNode, bool> canVisitChildren, object tag)
        {
            Clear();
            foreach (var n in nodes) Collect(n, canVisitChildren ?? (x => true), true);
        }
        void Collect(TreeListNode node, Func<TreeListNode, bool> canVisitChildren, bool shown)
        {
            all.Add(node);
            bool nodeShown = shown && node.Visible;
            if (nodeShown) visible.Add(node);
            bool childrenShown = nodeShown && canVisitChildren(node);
            foreach (var c in node.Nodes) Collect(c, canVisitChildren, childrenShown);
        }
        public bool MoveInOrder() => Move(all);
        public bool MoveNextVisible() => Move(visible);
        bool Move(List<TreeListNode> list) { index++; Current = index < list.Count ? list[index] : null; return Current != null; }
        public void Clear() { all.Clear(); visible.Clear(); index = -1; Current = null; }
        public void Dispose() => Clear();
    }
}

namespace DevExpress.XtraTreeList.Data
{
    /// <summary>A data field of the tree list: its name, type, read-only state and property descriptor.</summary>
    public class DataColumnInfo
    {
        public DataColumnInfo(string name, Type type, bool readOnly, PropertyDescriptor descriptor) { Name = name; Type = type ?? typeof(object); ReadOnly = readOnly; Descriptor = descriptor; }
        public string Name { get; }
        public Type Type { get; }
        public bool ReadOnly { get; }
        public PropertyDescriptor Descriptor { get; }
    }

    public class DataColumnInfoCollection : IEnumerable<DataColumnInfo>
    {
        readonly List<DataColumnInfo> items = new List<DataColumnInfo>();
        public int Count => items.Count;
        public DataColumnInfo this[int index] => items[index];
        public DataColumnInfo this[string name] => name == null ? null : items.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        internal void Add(DataColumnInfo info) { if (this[info.Name] == null) items.Add(info); }
        public IEnumerator<DataColumnInfo> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>The tree list's data: the rows of its DataSource, or its nodes when unbound.</summary>
    public class TreeListData
    {
        readonly TreeList treeList;
        public TreeListData(TreeList treeList)
        {
            this.treeList = treeList;
            var list = treeList.List;
            PropertyDescriptorCollection props = null;
            if (list is ITypedList typed) props = typed.GetItemProperties(null);
            else if (list != null)
            {
                var itemType = list.GetType().GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)).Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
                props = itemType != null && itemType != typeof(object) ? TypeDescriptor.GetProperties(itemType) : (list.Count > 0 ? TypeDescriptor.GetProperties(list[0]) : null);
            }
            if (props != null)
                foreach (PropertyDescriptor p in props) Columns.Add(new DataColumnInfo(p.Name, p.PropertyType, p.IsReadOnly, p));
            else
                foreach (var c in treeList.Columns) if (!string.IsNullOrEmpty(c.FieldName)) Columns.Add(new DataColumnInfo(c.FieldName, c.ColumnType, c.OptionsColumn.ReadOnly, null));
        }
        public DataColumnInfoCollection Columns { get; } = new DataColumnInfoCollection();
        public IList DataList => treeList.List ?? treeList.AllNodes().ToList();
        public DataColumnInfo GetDataColumnInfo(string fieldName) => Columns[fieldName];
        public object GetValue(int nodeId, object columnId)
        {
            var node = treeList.FindNodeByID(nodeId);
            return node?.GetValue(columnId is TreeListColumn ? columnId : GetColumnNameByColumnID(columnId));
        }
        public string GetColumnNameByColumnID(object columnId)
        {
            if (columnId is TreeListColumn c) return c.FieldName;
            if (columnId is int i) return i >= 0 && i < treeList.Columns.Count ? treeList.Columns[i].FieldName : null;
            if (columnId is DataColumnInfo info) return info.Name;
            return columnId as string;
        }
        public static bool IsNull(object value) => value == null || value is DBNull;
    }

    /// <summary>Data that hands out child lists of its rows (a hierarchical data source).</summary>
    public class HierarchicalListData : TreeListData
    {
        public HierarchicalListData(TreeList treeList) : base(treeList) { }
    }
}
