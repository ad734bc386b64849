// Stand-in for DevExpress.XtraTreeList: TreeList shows its nodes in a Windows Forms TreeView (one line per node,
// the visible columns' texts side by side). Nodes come from the DataSource (KeyFieldName/ParentFieldName) or from
// AppendNode; values, focus, selection, expansion, layout and the handled events are kept here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum SummaryItemType { None, Sum, Min, Max, Count, Average, Custom }
    public enum ScrollVisibility { Never, Always, Auto }
    public enum TreeListMenuType { User, Column, Node, Summary, AutoFilter }
    public enum HitInfoType { None, Cell, Column, ColumnPanel, RowIndicator, Node, Button, EmptyRow, SummaryFooter, RowFooter }

    public class TreeListOptionsView
    {
        public bool ShowSummaryFooter { get; set; }
        public bool ShowRowFooterSummary { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumns { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowPreview { get; set; }
        public bool ShowIndentAsRowStyle { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowButtons { get; set; } = true;
        public bool ShowRoot { get; set; } = true;
        public bool ShowCheckBoxes { get; set; }
        public bool ShowFocusedFrame { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool ShowFilterPanelMode { get; set; }
        public DefaultBoolean ShowTreeLines { get; set; }
        public bool FocusRectStyle { get; set; }
    }
    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool PopulateServiceColumns { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool EnableFiltering { get; set; }
        public bool ImmediateEditor { get; set; } = true;
        public bool DragNodes { get; set; }
        public bool AllowExpandOnDblClick { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; }
        public bool AllowRecursiveNodeChecking { get; set; }
        public bool ExpandNodesOnIncrementalSearch { get; set; }
        public bool AutoNodeHeight { get; set; } = true;
        public bool CloseEditorOnLostFocus { get; set; } = true;
        public bool AllowCopyToClipboard { get; set; } = true;
        public bool KeepSelectedOnClick { get; set; } = true;
        public bool ShowToolTips { get; set; } = true;
    }
    public class TreeListOptionsSelection { public bool MultiSelect { get; set; } public bool EnableAppearanceFocusedCell { get; set; } = true; public bool EnableAppearanceFocusedRow { get; set; } = true; public bool InvertSelection { get; set; } public bool UseIndicatorForSelection { get; set; } }
    public class TreeListOptionsPrint { public bool PrintVertLines { get; set; } = true; public bool PrintHorzLines { get; set; } = true; public bool PrintRowFooterSummary { get; set; } public bool PrintTree { get; set; } = true; public bool PrintPageHeader { get; set; } = true; public bool PrintReportFooter { get; set; } = true; public bool PrintFilledTreeIndent { get; set; } public bool PrintImages { get; set; } = true; public bool AutoWidth { get; set; } = true; public bool PrintTreeButtons { get; set; } = true; public bool PrintAllNodes { get; set; } = true; public bool UsePrintStyles { get; set; } = true; }
    public class TreeListOptionsCustomization { public bool AllowFilter { get; set; } = true; public bool AllowSort { get; set; } = true; public bool AllowColumnMoving { get; set; } = true; public bool AllowColumnResizing { get; set; } = true; public bool AllowQuickHideColumns { get; set; } = true; public bool AllowBandMoving { get; set; } = true; }
    public class TreeListOptionsMenu { public bool EnableColumnMenu { get; set; } = true; public bool EnableFooterMenu { get; set; } = true; public bool EnableNodeMenu { get; set; } = true; public bool ShowAutoFilterRowItem { get; set; } = true; }
    public class TreeListOptionsFind { public bool AlwaysVisible { get; set; } public bool AllowFindPanel { get; set; } = true; }
    public class TreeListOptionsFilter { public bool AllowFilterEditor { get; set; } = true; public bool FilterMode { get; set; } }
    public class TreeListOptionsNavigation { public bool AutoMoveRowFocus { get; set; } public bool EnterMovesNextColumn { get; set; } public bool AutoFocusNewNode { get; set; } }
    public class OptionsLayoutTreeList : OptionsLayoutGrid { public bool AddNewColumns { get; set; } = true; public bool RemoveOldColumns { get; set; } = true; }

    public class TreeListAppearanceCollection
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupFooter { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject Preview { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject TreeLine { get; } = new AppearanceObject();
    }

    // ---- events ----
    public class NodeEventArgs : EventArgs { public NodeEventArgs(TreeListNode node) { Node = node; } public TreeListNode Node { get; } }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public class FocusedNodeChangedEventArgs : NodeEventArgs { public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; } public TreeListNode OldNode { get; } }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public class BeforeFocusNodeEventArgs : NodeEventArgs { public BeforeFocusNodeEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; } public TreeListNode OldNode { get; } public bool CanFocus { get; set; } = true; }
    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);
    public class CellValueChangedEventArgs : NodeEventArgs { public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value) : base(node) { Column = column; Value = value; } public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value, bool fromEditor) : this(column, node, value) { } public TreeListColumn Column { get; } public object Value { get; } public object OldValue { get; internal set; } public string ChangedByUser { get; } }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class GetNodeDisplayValueEventArgs : NodeEventArgs { public GetNodeDisplayValueEventArgs(TreeListColumn column, TreeListNode node, object value) : base(node) { Column = column; Value = value; } public TreeListColumn Column { get; } public object Value { get; set; } }
    public delegate void GetNodeDisplayValueEventHandler(object sender, GetNodeDisplayValueEventArgs e);
    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs { public GetCustomNodeCellStyleEventArgs(TreeListColumn column, TreeListNode node, AppearanceObject appearance) : base(node) { Column = column; Appearance = appearance; } public TreeListColumn Column { get; } public AppearanceObject Appearance { get; } }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);
    public class TreeListCustomColumnDataEventArgs : EventArgs
    {
        public TreeListCustomColumnDataEventArgs(TreeListColumn column, TreeListNode node, object row, bool isGetData, object value) { Column = column; Node = node; Row = row; IsGetData = isGetData; Value = value; }
        public TreeListColumn Column { get; }
        public TreeListNode Node { get; }
        public object Row { get; }
        public bool IsGetData { get; }
        public bool IsSetData => !IsGetData;
        public object Value { get; set; }
        public int ListSourceRowIndex => Node?.Id ?? -1;
        public int NodeID => Node?.Id ?? -1;
    }
    public delegate void CustomColumnDataEventHandler(object sender, TreeListCustomColumnDataEventArgs e);
    public class CustomDrawRowFooterCellEventArgs : EventArgs
    {
        public CustomDrawRowFooterCellEventArgs(Graphics g, Rectangle bounds, TreeListColumn column, TreeListNode node, AppearanceObject appearance, string text) { Graphics = g; Bounds = bounds; Column = column; Node = node; Appearance = appearance; Text = text; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public TreeListColumn Column { get; }
        public TreeListNode Node { get; }
        public AppearanceObject Appearance { get; }
        public string Text { get; set; }
        public bool Handled { get; set; }
        public SummaryItemType ItemType { get; internal set; }
    }
    public delegate void CustomDrawRowFooterCellEventHandler(object sender, CustomDrawRowFooterCellEventArgs e);
    public class GetCustomSummaryValueEventArgs : EventArgs { public GetCustomSummaryValueEventArgs(TreeListNodes nodes, TreeListColumn column, bool isSummaryFooter) { Nodes = nodes; Column = column; IsSummaryFooter = isSummaryFooter; } public TreeListNodes Nodes { get; } public TreeListColumn Column { get; } public bool IsSummaryFooter { get; } public object CustomValue { get; set; } }
    public delegate void GetCustomSummaryValueEventHandler(object sender, GetCustomSummaryValueEventArgs e);
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(DXPopupMenu menu, Point point, TreeListMenuType type, TreeListHitInfo hitInfo) { Menu = menu; Point = point; MenuType = type; HitInfo = hitInfo; }
        public DXPopupMenu Menu { get; set; }
        public Point Point { get; }
        public TreeListMenuType MenuType { get; }
        public TreeListHitInfo HitInfo { get; }
        public bool Allow { get; set; } = true;
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public class NodeChangedEventArgs : NodeEventArgs { public NodeChangedEventArgs(TreeListNode node, NodeChangeTypeEnum changeType) : base(node) { ChangeType = changeType; } public NodeChangeTypeEnum ChangeType { get; } }
    public enum NodeChangeTypeEnum { Add, Remove, Expanded, Collapsed, User1, CheckedState, ParentNode, Selected }
    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);
    public class BeforeExpandEventArgs : NodeEventArgs { public BeforeExpandEventArgs(TreeListNode node) : base(node) { } public bool CanExpand { get; set; } = true; }
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);
    public class CompareNodeValuesEventArgs : EventArgs { public TreeListNode Node1 { get; internal set; } public TreeListNode Node2 { get; internal set; } public object NodeValue1 { get; internal set; } public object NodeValue2 { get; internal set; } public TreeListColumn Column { get; internal set; } public int Result { get; set; } public DevExpress.Data.ColumnSortOrder SortOrder { get; internal set; } }
    public delegate void CompareNodeValuesEventHandler(object sender, CompareNodeValuesEventArgs e);

    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; set; }
        public TreeListNode Node { get; set; }
        public TreeListColumn Column { get; set; }
        public Point MousePoint { get; set; }
        public bool InRow => Node != null;
        public bool InRowCell => Node != null;
        public bool InColumn => HitInfoType == HitInfoType.Column;
    }

    /// <summary>A tree of nodes with columns, shown in a TreeView.</summary>
    public partial class TreeList : UserControl, ISupportInitialize, DevExpress.XtraPrinting.IPrintable
    {
        readonly TreeView view;
        object dataSource;
        TreeListNode focusedNode;
        int nextId;
        int updateCount;
        bool syncing;
        readonly Dictionary<TreeListNode, TreeNode> shown = new Dictionary<TreeListNode, TreeNode>();

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Nodes = CreateNodesCollection();
            view = new TreeView { Dock = DockStyle.Fill, HideSelection = false, FullRowSelect = true };
            Controls.Add(view);
            view.AfterSelect += (s, e) => { if (!syncing && e.Node?.Tag is TreeListNode n) SetFocusedNode(n); };
            view.AfterExpand += (s, e) => { if (!syncing && e.Node?.Tag is TreeListNode n) { n.ExpandedValue = true; AfterExpand?.Invoke(this, new NodeEventArgs(n)); } };
            view.AfterCollapse += (s, e) => { if (!syncing && e.Node?.Tag is TreeListNode n) { n.ExpandedValue = false; AfterCollapse?.Invoke(this, new NodeEventArgs(n)); } };
            view.AfterCheck += (s, e) => { if (!syncing && e.Node?.Tag is TreeListNode n) { n.CheckedValue = e.Node.Checked; AfterCheckNode?.Invoke(this, new NodeEventArgs(n)); } };
            view.NodeMouseClick += View_NodeMouseClick;
            view.Click += (s, e) => OnClick(e);
            view.DoubleClick += (s, e) => OnDoubleClick(e);
            view.KeyDown += (s, e) => OnKeyDown(e);
            view.MouseDown += (s, e) => OnMouseDown(e);
            view.MouseUp += (s, e) => OnMouseUp(e);
            Size = new Size(300, 200);
        }

        [Browsable(false)] public TreeView InnerTree => view;
        public TreeListColumnCollection Columns { get; }
        public TreeListNodes Nodes { get; }
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        public string PreviewFieldName { get; set; }
        public string ImageIndexFieldName { get; set; }
        public string CheckBoxFieldName { get; set; }
        public object RootValue { get; set; }
        public string DataMember { get; set; }
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsPrint OptionsPrint { get; } = new TreeListOptionsPrint();
        public TreeListOptionsCustomization OptionsCustomization { get; } = new TreeListOptionsCustomization();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        public TreeListOptionsNavigation OptionsNavigation { get; } = new TreeListOptionsNavigation();
        public OptionsLayoutTreeList OptionsLayout { get; } = new OptionsLayoutTreeList();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public Rectangle CustomizationFormBounds { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public ScrollVisibility VertScrollVisibility { get; set; }
        public object StateImageList { get; set; }
        public object SelectImageList { get; set; }
        public int TreeLevelWidth { get; set; } = 18;
        public int RowHeight { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public object MenuManager { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public string ActiveFilterString { get; set; }
        public bool ActiveFilterEnabled { get; set; } = true;
        public TreeListColumn FocusedColumn { get; set; }
        public bool IsLoading { get; private set; }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event BeforeFocusNodeEventHandler BeforeFocusNode;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event GetNodeDisplayValueEventHandler GetNodeDisplayValue;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CustomDrawRowFooterCellEventHandler CustomDrawRowFooterCell;
        public event GetCustomSummaryValueEventHandler GetCustomSummaryValue;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event NodeEventHandler AfterExpand;
        public event NodeEventHandler AfterCollapse;
        public event BeforeExpandEventHandler BeforeExpand;
        public event NodeEventHandler AfterCheckNode;
        public event NodeChangedEventHandler NodeChanged;
        public event EventHandler SelectionChanged;
        public event CompareNodeValuesEventHandler CompareNodeValues;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event EventHandler DataSourceChanged2;
        public event EventHandler VirtualTreeGetChildNodes;

        public object DataSource
        {
            get => dataSource;
            set
            {
                if (dataSource is IBindingList ob) ob.ListChanged -= Source_ListChanged;
                dataSource = value;
                if (dataSource is IBindingList nb) nb.ListChanged += Source_ListChanged;
                RefreshDataSource();
                DataSourceChanged2?.Invoke(this, EventArgs.Empty);
            }
        }
        void Source_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (lockListChanged > 0) return;
            if (e.ListChangedType == ListChangedType.ItemChanged) { if (e.NewIndex >= 0) OnSourceItemChanged(e.NewIndex, e.PropertyDescriptor); return; }
            if (updateCount == 0 && !(e.ListChangedType == ListChangedType.ItemAdded && TryAppendSourceRow(e.NewIndex))) RefreshDataSource();
        }

        public void BeginInit() { IsLoading = true; }
        public void EndInit() { IsLoading = false; ShowNodes(); }
        public virtual void BeginUpdate() { updateCount++; }
        public virtual void EndUpdate() { if (updateCount > 0 && --updateCount == 0) ShowNodes(); }
        public virtual void CancelUpdate() { if (updateCount > 0) updateCount--; }
        public void BeginUnboundLoad() => BeginUpdate();
        public void EndUnboundLoad() => EndUpdate();
        public void LockReloadNodes() => BeginUpdate();
        public void UnlockReloadNodes() => EndUpdate();
        public void BeginSort() => BeginUpdate();
        public void EndSort() => EndUpdate();
        public void LayoutChanged() => ShowNodes();
        public void RefreshNode(TreeListNode node) => ShowNodes();
        public void RefreshCell(TreeListNode node, TreeListColumn column) => ShowNodes();
        public void InvalidateNodes() => ShowNodes();
        public void InvalidateNode(TreeListNode node) => ShowNodes();

        internal IList List { get; private set; }

        /// <summary>Builds the nodes from the data source: a row whose parent key matches no row (or RootValue) is a root.</summary>
        public void RefreshDataSource()
        {
            var focusedRow = focusedNode?.Row;
            Nodes.ClearInternal();
            nextId = 0;
            List = dataSource == null ? null : ColumnView.ResolveList(dataSource, DataMember);
            if (List != null)
            {
                if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns) PopulateColumns();
                data = null;
                OnColumnInfosPopulated();
                var rows = List.Cast<object>().ToList();
                var byKey = new Dictionary<object, TreeListNode>();
                var nodes = new List<(TreeListNode node, object parent)>();
                foreach (var row in rows)
                {
                    var node = CreateNode(nextId++, Nodes, null); node.Row = row;
                    var key = RowValues.Get(row, KeyFieldName);
                    if (key != null && !(key is DBNull) && !byKey.ContainsKey(key)) byKey[key] = node;
                    nodes.Add((node, RowValues.Get(row, ParentFieldName)));
                }
                foreach (var (node, parent) in nodes)
                {
                    bool isRoot = parent == null || parent is DBNull || Equals(parent, RootValue) || !byKey.TryGetValue(parent, out var p) || p == node;
                    if (isRoot) Nodes.AddInternal(node);
                    else byKey[parent].Nodes.AddInternal(node);
                }
            }
            data = null;
            OnNodesLoaded();
            TreeListNode refocus = focusedRow == null ? null : FindNode(n => Equals(n.Row, focusedRow));
            focusedNode = null;
            ShowNodes();
            SetFocusedNode(refocus ?? (Nodes.Count > 0 ? Nodes[0] : null));
        }
        public void PopulateColumns()
        {
            var props = List is ITypedList tl ? tl.GetItemProperties(null) : (List != null && List.Count > 0 ? TypeDescriptor.GetProperties(List[0]) : null);
            if (props == null) return;
            int vi = 0;
            foreach (PropertyDescriptor p in props)
            {
                if (!OptionsBehavior.PopulateServiceColumns && (p.Name == KeyFieldName || p.Name == ParentFieldName)) continue;
                if (Columns.ColumnByFieldName(p.Name) != null || typeof(IList).IsAssignableFrom(p.PropertyType)) continue;
                var c = Columns.Add(); c.FieldName = p.Name; c.Caption = p.DisplayName; c.Name = "col" + p.Name; c.VisibleIndex = vi++;
            }
        }
        public void ClearNodes() { Nodes.ClearInternal(); ShowNodes(); SetFocusedNode(null); }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) => AppendNode(nodeData, parentNode, null);
        public TreeListNode AppendNode(object nodeData, int parentNodeId) => AppendNode(nodeData, FindNodeByID(parentNodeId), null);
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var node = CreateNode(nextId++, parentNode?.Nodes ?? Nodes, tag);
            if (nodeData is object[] values) { for (int i = 0; i < values.Length && i < Columns.Count; i++) node.SetValueInternal(Columns[i], values[i]); }
            else if (nodeData is DataRow dr) { foreach (var c in Columns) if (dr.Table.Columns.Contains(c.FieldName)) node.SetValueInternal(c, dr[c.FieldName]); }
            else if (nodeData != null) node.Row = nodeData;
            (parentNode?.Nodes ?? Nodes).AddInternal(node);
            OnAfterAddingNode(node);
            NodeChanged?.Invoke(this, new NodeChangedEventArgs(node, NodeChangeTypeEnum.Add));
            ShowNodes();
            return node;
        }
        public void DeleteNode(TreeListNode node)
        {
            if (node == null) return;
            var owner = node.ParentNode?.Nodes ?? Nodes;
            var ids = node.SelfAndDescendants().Select(n => n.Id).ToList();
            InternalDeleteNodeCore(node, false);
            OnNodeRemoved(owner, node);
            OnAfterDeletingNodes(ids);
            if (List != null) { foreach (var n in AllNodes()) { int i = n.Row == null ? -1 : List.IndexOf(n.Row); if (i >= 0) n.Id = i; } nextId = Math.Max(List.Count, AllNodes().Select(n => n.Id + 1).DefaultIfEmpty(0).Max()); }
            if (focusedNode == node || (focusedNode != null && IsDescendant(focusedNode, node))) SetFocusedNode(node.ParentNode ?? (Nodes.Count > 0 ? Nodes[0] : null));
            NodeChanged?.Invoke(this, new NodeChangedEventArgs(node, NodeChangeTypeEnum.Remove));
            ShowNodes();
        }
        public void DeleteSelectedNodes() { foreach (var n in Selection.ToList()) DeleteNode(n); }
        public void MoveNode(TreeListNode node, TreeListNode destination) => MoveNode(node, destination, false);
        public bool MoveNode(TreeListNode node, TreeListNode destination, bool modifySource) => MoveNodesCore(new[] { node }, destination, modifySource, -1);
        bool MoveNodeCore(TreeListNode node, TreeListNode destination, bool modifySource)
        {
            if (node == null || node == destination || (destination != null && IsDescendant(destination, node))) return false;
            (node.ParentNode?.Nodes ?? Nodes).RemoveInternal(node);
            (destination?.Nodes ?? Nodes).AddInternal(node);
            if (modifySource && node.Row != null) RowValues.Set(node.Row, ParentFieldName, destination == null ? RootValue : destination.GetValue(KeyFieldName));
            ShowNodes();
            return true;
        }
        static bool IsDescendant(TreeListNode node, TreeListNode ancestor) { for (var p = node.ParentNode; p != null; p = p.ParentNode) if (p == ancestor) return true; return false; }

        // ---- values ----
        public object GetDataRecordByNode(TreeListNode node) => node?.Row;
        public TreeListNode GetNodeByRecord(object record) => FindNode(n => Equals(n.Row, record));
        public object GetNodeValue(TreeListNode node, TreeListColumn column) => node?.GetValue(column);
        internal object ReadValue(TreeListNode node, TreeListColumn column)
        {
            if (column == null) return null;
            if (column.UnboundType != DevExpress.XtraTreeList.Data.UnboundColumnType.Bound)
            {
                if (node.Unbound.TryGetValue(column, out var stored) && CustomUnboundColumnData == null) return stored;
                var e = new TreeListCustomColumnDataEventArgs(column, node, node.Row, true, stored);
                CustomUnboundColumnData?.Invoke(this, e);
                return e.Value;
            }
            if (node.Row != null) return RowValues.Get(node.Row, column.FieldName);
            return node.Unbound.TryGetValue(column, out var v) ? v : null;
        }
        internal void WriteValue(TreeListNode node, TreeListColumn column, object value, bool raise)
        {
            var old = ReadValue(node, column);
            if (raise) CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(column, node, value) { OldValue = old });
            if (column.UnboundType != DevExpress.XtraTreeList.Data.UnboundColumnType.Bound)
            {
                node.Unbound[column] = value;
                CustomUnboundColumnData?.Invoke(this, new TreeListCustomColumnDataEventArgs(column, node, node.Row, false, value));
            }
            else if (node.Row != null) RowValues.Set(node.Row, column.FieldName, value);
            else node.Unbound[column] = value;
            if (raise) { CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(column, node, value) { OldValue = old }); if (updateCount == 0) UpdateText(node); }
        }
        internal string DisplayText(TreeListNode node, TreeListColumn column)
        {
            var value = ReadValue(node, column);
            if (GetNodeDisplayValue != null) { var e = new GetNodeDisplayValueEventArgs(column, node, value); GetNodeDisplayValue(this, e); value = e.Value; }
            if (column.ColumnEdit != null) return column.ColumnEdit.GetDisplayText(column.Format.IsEmpty ? column.ColumnEdit.DisplayFormat : column.Format, value);
            if (!column.Format.IsEmpty) return column.Format.GetDisplayText(value);
            return value == null || value is DBNull ? "" : Convert.ToString(value);
        }

        // ---- focus, selection, navigation ----
        public TreeListNode FocusedNode { get => focusedNode; set => SetFocusedNode(value); }
        void SetFocusedNode(TreeListNode node)
        {
            if (node == focusedNode) return;
            var before = new BeforeFocusNodeEventArgs(focusedNode, node);
            BeforeFocusNode?.Invoke(this, before);
            if (!before.CanFocus) { SyncSelection(); return; }
            var old = focusedNode;
            focusedNode = node;
            if (!OptionsSelection.MultiSelect) { Selection.ClearInternal(); if (node != null) Selection.AddInternal(node); }
            SyncSelection();
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
        void SyncSelection()
        {
            syncing = true;
            try { view.SelectedNode = focusedNode != null && shown.TryGetValue(focusedNode, out var tn) ? tn : null; }
            finally { syncing = false; }
        }
        public TreeListMultiSelection Selection { get; } = new TreeListMultiSelection();
        public void SelectNode(TreeListNode node) { Selection.Add(node); SelectionChanged?.Invoke(this, EventArgs.Empty); }
        public void UnselectNode(TreeListNode node) { Selection.Remove(node); SelectionChanged?.Invoke(this, EventArgs.Empty); }
        public void SelectAll() { Selection.Set(AllNodes()); SelectionChanged?.Invoke(this, EventArgs.Empty); }
        public void ClearSelection() { Selection.ClearInternal(); SelectionChanged?.Invoke(this, EventArgs.Empty); }
        public TreeListNode[] GetSelectedNodes() => Selection.ToArray();

        public IEnumerable<TreeListNode> AllNodes() { foreach (var n in Nodes) foreach (var d in n.SelfAndDescendants()) yield return d; }
        public List<TreeListNode> GetNodeList() => AllNodes().ToList();
        public IEnumerable<TreeListNode> VisibleNodesList() { foreach (var n in Nodes) foreach (var d in Visible(n)) yield return d; }
        static IEnumerable<TreeListNode> Visible(TreeListNode n) { if (!n.Visible) yield break; yield return n; if (n.Expanded) foreach (var c in n.Nodes) foreach (var d in Visible(c)) yield return d; }
        public TreeListNode FindNodeByID(int id) => FindNode(n => n.Id == id);
        public TreeListNode FindNodeByKeyID(object keyId) => FindNode(n => Equals(n.GetValue(KeyFieldName), keyId));
        public TreeListNode FindNodeByFieldValue(string fieldName, object value) => FindNode(n => Equals(n.GetValue(fieldName), value));
        public TreeListNode FindNode(Predicate<TreeListNode> match) => AllNodes().FirstOrDefault(n => match(n));
        public TreeListNode GetNodeByVisibleIndex(int index) => VisibleNodesList().ElementAtOrDefault(index);
        public int GetVisibleIndexByNode(TreeListNode node) => GetVisibleIndexByNodeCore(node);
        public int VisibleNodesCount => VisibleNodesList().Count();
        public int AllNodesCount => AllNodes().Count();
        public void ExpandAll() { foreach (var n in AllNodes()) n.ExpandedValue = true; ShowNodes(); }
        public void CollapseAll() { foreach (var n in AllNodes()) n.ExpandedValue = false; ShowNodes(); }
        public void ExpandToLevel(int level) { foreach (var n in AllNodes()) n.ExpandedValue = n.Level < level; ShowNodes(); }
        public void MoveFirst() => FocusedNode = Nodes.FirstNode;
        public void MoveNext() { var l = VisibleNodesList().ToList(); int i = l.IndexOf(focusedNode); if (i + 1 < l.Count) FocusedNode = l[i + 1]; }
        public void MovePrev() { var l = VisibleNodesList().ToList(); int i = l.IndexOf(focusedNode); if (i > 0) FocusedNode = l[i - 1]; }
        public void MakeNodeVisible(TreeListNode node) { for (var p = node?.ParentNode; p != null; p = p.ParentNode) p.ExpandedValue = true; ShowNodes(); }
        public void SetFocusedNode(TreeListNode node, bool ensureVisible) => SetFocusedNode(node);
        public void NodesIterator_DoOperation(Action<TreeListNode> op) { foreach (var n in AllNodes().ToList()) op(n); }
        public TreeListNodesIterator NodesIterator => new TreeListNodesIterator(this);

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var tn = view.GetNodeAt(point);
            return new TreeListHitInfo { MousePoint = point, Node = tn?.Tag as TreeListNode, Column = Columns.VisibleColumns.FirstOrDefault(), HitInfoType = tn != null ? HitInfoType.Cell : HitInfoType.EmptyRow };
        }

        // ---- editing (values are edited by code; the TreeView shows them) ----
        public object EditingValue { get; set; }
        public DevExpress.XtraEditors.BaseEdit ActiveEditor => null;
        public void ShowEditor() { var e = new CancelEventArgs(); ShowingEditor?.Invoke(this, e); if (!e.Cancel) ShownEditor?.Invoke(this, EventArgs.Empty); }
        public void HideEditor() { }
        public void CloseEditor() { }
        public bool PostEditor() { PostEditor(true); return true; }
        public void ShowCustomization() { }
        public void ColumnsCustomization() { }
        public void BestFitColumns() { }
        public void ForceInitialize() => ShowNodes();
        public void ClearSorting() { foreach (var c in Columns) c.SortOrderValue = DevExpress.Data.ColumnSortOrder.None; ShowNodes(); }
        public void ClearColumnsFilter() { }

        // ---- summaries ----
        public object GetSummaryValue(TreeListColumn column) => Summary(Nodes, column, column.SummaryFooter, true);
        public object GetGroupSummaryValue(TreeListColumn column, TreeListNodes nodes) => Summary(nodes, column, column.RowFooterSummary, false);
        object Summary(TreeListNodes nodes, TreeListColumn column, SummaryItemType type, bool allLevels)
        {
            var list = (allLevels ? nodes.SelectMany(n => n.SelfAndDescendants()) : nodes.Cast<TreeListNode>()).ToList();
            var vals = list.Select(n => n.GetValue(column)).Where(v => v != null && !(v is DBNull)).ToList();
            switch (type)
            {
                case SummaryItemType.Count: return list.Count;
                case SummaryItemType.Sum: return vals.Sum(v => { try { return Convert.ToDecimal(v); } catch (Exception) { return 0m; } });
                case SummaryItemType.Average: return vals.Count == 0 ? 0m : vals.Average(v => { try { return Convert.ToDecimal(v); } catch (Exception) { return 0m; } });
                case SummaryItemType.Min: return vals.Count == 0 ? null : vals.Min();
                case SummaryItemType.Max: return vals.Count == 0 ? null : vals.Max();
                case SummaryItemType.Custom: var e = new GetCustomSummaryValueEventArgs(nodes, column, allLevels); GetCustomSummaryValue?.Invoke(this, e); return e.CustomValue;
                default: return null;
            }
        }

        // ---- layout ----
        public void SaveLayoutToStream(Stream stream) => SaveLayoutToStream(stream, null);
        public void SaveLayoutToStream(Stream stream, OptionsLayoutBase options)
        {
            var root = new XElement("XtraSerializer", new XAttribute("version", OptionsLayout.LayoutVersion ?? ""));
            foreach (var c in Columns) root.Add(new XElement("Column", new XAttribute("Name", c.Name ?? ""), new XAttribute("FieldName", c.FieldName ?? ""), new XAttribute("VisibleIndex", c.VisibleIndex), new XAttribute("Width", c.Width)));
            new XDocument(root).Save(stream);
        }
        public void RestoreLayoutFromStream(Stream stream) => RestoreLayoutFromStream(stream, null);
        public void RestoreLayoutFromStream(Stream stream, OptionsLayoutBase options)
        {
            if (stream == null || stream.Length - stream.Position <= 0) return;
            var doc = XDocument.Load(stream);
            foreach (var e in doc.Root.Elements("Column"))
            {
                var c = Columns.ColumnByName((string)e.Attribute("Name")) ?? Columns.ColumnByFieldName((string)e.Attribute("FieldName"));
                if (c == null) continue;
                c.VisibleIndex = (int?)e.Attribute("VisibleIndex") ?? c.VisibleIndex;
                c.Width = (int?)e.Attribute("Width") ?? c.Width;
            }
            ShowNodes();
        }
        public void SaveLayoutToXml(string path) { using (var f = File.Create(path)) SaveLayoutToStream(f); }
        public void RestoreLayoutFromXml(string path) { if (File.Exists(path)) using (var f = File.OpenRead(path)) RestoreLayoutFromStream(f); }
        public void SaveLayoutToRegistry(string path) { }
        public void RestoreLayoutFromRegistry(string path) { }

        // ---- printing / export ----
        public string[] GetPrintHeader() => Columns.VisibleColumns.Select(c => c.Caption).ToArray();
        public IEnumerable<string[]> GetPrintRows()
        {
            var cols = Columns.VisibleColumns.ToList();
            foreach (var n in AllNodes()) yield return cols.Select((c, i) => (i == 0 ? new string(' ', n.Level * 2) : "") + DisplayText(n, c)).ToArray();
        }
        public void ShowPrintPreview() { var link = new DevExpress.XtraPrinting.PrintableComponentLink { Component = this }; link.CreateDocument(); link.ShowPreviewDialog(); }
        public void ShowRibbonPrintPreview() => ShowPrintPreview();
        public void Print() { var link = new DevExpress.XtraPrinting.PrintableComponentLink { Component = this }; link.CreateDocument(); link.Print(); }
        public void ExportToXlsx(string path) { var link = new DevExpress.XtraPrinting.PrintableComponentLink { Component = this }; link.CreateDocument(); link.ExportToXlsx(path); }
        public void ExportToXls(string path) { var link = new DevExpress.XtraPrinting.PrintableComponentLink { Component = this }; link.CreateDocument(); link.ExportToXls(path); }
        public void ExportToPdf(string path) { var link = new DevExpress.XtraPrinting.PrintableComponentLink { Component = this }; link.CreateDocument(); link.ExportToPdf(path); }

        // ---- display ----
        internal void ShowNodes()
        {
            if (updateCount > 0 || IsLoading) return;
            ClearVisibleIndicesCache();
            syncing = true;
            try
            {
                view.BeginUpdate();
                view.Nodes.Clear();
                shown.Clear();
                view.CheckBoxes = OptionsView.ShowCheckBoxes;
                foreach (var n in Sorted(Nodes)) AddTreeNode(view.Nodes, n);
                view.EndUpdate();
            }
            finally { syncing = false; }
            SyncSelection();
        }
        IEnumerable<TreeListNode> Sorted(TreeListNodes nodes)
        {
            var sort = Columns.Where(c => c.SortOrderValue != DevExpress.Data.ColumnSortOrder.None).OrderBy(c => c.SortIndexValue).ToList();
            IEnumerable<TreeListNode> r = nodes;
            if (sort.Count == 0) return r;
            var list = r.ToList();
            list.Sort((a, b) =>
            {
                foreach (var c in sort)
                {
                    var va = a.GetValue(c); var vb = b.GetValue(c);
                    int res;
                    if (CompareNodeValues != null) { var e = new CompareNodeValuesEventArgs { Node1 = a, Node2 = b, NodeValue1 = va, NodeValue2 = vb, Column = c, SortOrder = c.SortOrderValue }; CompareNodeValues(this, e); res = e.Result; }
                    else res = Comparer.Default.Compare(va is DBNull ? null : va, vb is DBNull ? null : vb);
                    if (res != 0) return c.SortOrderValue == DevExpress.Data.ColumnSortOrder.Descending ? -res : res;
                }
                return a.Id.CompareTo(b.Id);
            });
            return list;
        }
        void AddTreeNode(TreeNodeCollection target, TreeListNode node)
        {
            if (!node.Visible) return;
            var tn = new TreeNode(NodeText(node)) { Tag = node, Checked = node.Checked };
            var app = new AppearanceObject();
            var first = Columns.VisibleColumns.FirstOrDefault();
            if (NodeCellStyle != null && first != null) { NodeCellStyle(this, new GetCustomNodeCellStyleEventArgs(first, node, app)); if (app.Options.UseBackColor) tn.BackColor = app.BackColor; if (app.Options.UseForeColor) tn.ForeColor = app.ForeColor; if (app.Options.UseFont) tn.NodeFont = app.Font; }
            shown[node] = tn;
            target.Add(tn);
            foreach (var c in Sorted(node.Nodes)) AddTreeNode(tn.Nodes, c);
            if (node.Expanded) tn.Expand();
        }
        string NodeText(TreeListNode node) => string.Join("  |  ", Columns.VisibleColumns.Select(c => DisplayText(node, c)));
        internal void UpdateText(TreeListNode node) { if (shown.TryGetValue(node, out var tn)) tn.Text = NodeText(node); }
        internal void SetExpanded(TreeListNode node, bool expanded)
        {
            if (expanded) { var e = new BeforeExpandEventArgs(node); BeforeExpand?.Invoke(this, e); if (!e.CanExpand) return; }
            node.ExpandedValue = expanded;
            if (shown.TryGetValue(node, out var tn)) { syncing = true; try { if (expanded) tn.Expand(); else tn.Collapse(); } finally { syncing = false; } }
            if (expanded) AfterExpand?.Invoke(this, new NodeEventArgs(node)); else AfterCollapse?.Invoke(this, new NodeEventArgs(node));
        }

        void View_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            var node = e.Node?.Tag as TreeListNode;
            if (node != null) FocusedNode = node;
            var menu = new DXPopupMenu();
            var args = new PopupMenuShowingEventArgs(menu, e.Location, node != null ? TreeListMenuType.Node : TreeListMenuType.User, CalcHitInfo(e.Location));
            PopupMenuShowing?.Invoke(this, args);
            if (!args.Allow || args.Menu == null || args.Menu.Items.Count == 0) return;
            var cms = new ContextMenuStrip();
            foreach (var item in args.Menu.Items)
            {
                if (!item.Visible) continue;
                if (item.BeginGroup && cms.Items.Count > 0) cms.Items.Add(new ToolStripSeparator());
                var mi = new ToolStripMenuItem(item.Caption) { Enabled = item.Enabled, Image = item.Image };
                var captured = item;
                mi.Click += (s2, e2) => captured.GenerateClickEvent();
                cms.Items.Add(mi);
            }
            cms.Show(view, e.Location);
        }

        internal int NewId() => nextId++;
    }

    public class TreeListMultiSelection : IEnumerable<TreeListNode>
    {
        readonly List<TreeListNode> items = new List<TreeListNode>();
        public int Count => items.Count;
        public TreeListNode this[int index] => items[index];
        public void Add(TreeListNode node) { if (node != null && !items.Contains(node)) items.Add(node); }
        public void Remove(TreeListNode node) => items.Remove(node);
        public void Clear() => items.Clear();
        public bool Contains(TreeListNode node) => items.Contains(node);
        public void Set(IEnumerable<TreeListNode> nodes) { items.Clear(); items.AddRange(nodes); }
        public void SelectAll() { }
        internal void ClearInternal() => items.Clear();
        internal void AddInternal(TreeListNode n) => Add(n);
        public IEnumerator<TreeListNode> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public partial class TreeListNodesIterator
    {
        readonly TreeList tree;
        public TreeListNodesIterator(TreeList tree) { this.tree = tree; }
        public void DoOperation(DevExpress.XtraTreeList.Nodes.Operations.TreeListOperation operation) { foreach (var n in tree.AllNodes().ToList()) if (operation.NeedsVisitChildren(n) || true) operation.Execute(n); }
        public void DoOperation(Action<TreeListNode> operation) { foreach (var n in tree.AllNodes().ToList()) operation(n); }
        public void DoLocalOperation(DevExpress.XtraTreeList.Nodes.Operations.TreeListOperation operation, TreeListNodes nodes) { foreach (var n in nodes.SelectMany(x => x.SelfAndDescendants()).ToList()) operation.Execute(n); }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
        public virtual bool NeedsVisitChildren(TreeListNode node) => true;
        public virtual bool NeedsFullIteration => true;
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        internal readonly Dictionary<TreeListColumn, object> Unbound = new Dictionary<TreeListColumn, object>();
        public TreeListNode(int id, TreeList owner) { Id = id; TreeList = owner; Nodes = CreateChildNodes(owner); }
        protected virtual TreeListNodes CreateChildNodes(TreeList owner) => new TreeListNodes(owner, this);
        public int Id { get; internal set; }
        public TreeList TreeList { get; }
        public TreeListNodes Nodes { get; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNode RootNode { get { var n = this; while (n.ParentNode != null) n = n.ParentNode; return n; } }
        public int Level { get { int l = 0; for (var p = ParentNode; p != null; p = p.ParentNode) l++; return l; } }
        public bool HasChildren => Nodes.Count > 0;
        public object Tag { get; set; }
        public object Row { get; internal set; }
        public int ImageIndex { get; set; } = -1;
        public int SelectImageIndex { get; set; } = -1;
        public int StateImageIndex { get; set; } = -1;
        internal bool ExpandedValue { get; set; }
        public bool Expanded { get => ExpandedValue; set => TreeList.SetExpanded(this, value); }
        internal bool CheckedValue { get; set; }
        public bool Checked { get => CheckedValue; set { CheckedValue = value; TreeList.ShowNodes(); } }
        public CheckState CheckState { get => CheckedValue ? CheckState.Checked : CheckState.Unchecked; set => Checked = value != CheckState.Unchecked; }
        public bool Visible { get; set; } = true;
        public bool Selected { get => TreeList.Selection.Contains(this); set { if (value) TreeList.SelectNode(this); else TreeList.UnselectNode(this); } }
        public bool Focused => TreeList.FocusedNode == this;
        public int Index => (ParentNode?.Nodes ?? TreeList.Nodes).IndexOf(this);
        public TreeListNode NextNode { get { var s = ParentNode?.Nodes ?? TreeList.Nodes; int i = s.IndexOf(this); return i + 1 < s.Count ? s[i + 1] : null; } }
        public TreeListNode PrevNode { get { var s = ParentNode?.Nodes ?? TreeList.Nodes; int i = s.IndexOf(this); return i > 0 ? s[i - 1] : null; } }
        public TreeListNode FirstNode => Nodes.FirstNode;
        public TreeListNode LastNode => Nodes.LastNode;
        public TreeListNode NextVisibleNode { get { var l = TreeList.VisibleNodesList().ToList(); int i = l.IndexOf(this); return i >= 0 && i + 1 < l.Count ? l[i + 1] : null; } }
        public TreeListNode PrevVisibleNode { get { var l = TreeList.VisibleNodesList().ToList(); int i = l.IndexOf(this); return i > 0 ? l[i - 1] : null; } }
        public object this[object columnId] { get => GetValue(columnId); set => SetValue(columnId, value); }

        TreeListColumn Column(object columnId) =>
            columnId is TreeListColumn c ? c : columnId is int i ? (i >= 0 && i < TreeList.Columns.Count ? TreeList.Columns[i] : null) : TreeList.Columns.ColumnByFieldName(columnId as string) ?? TreeList.Columns.ColumnByName(columnId as string);
        public object GetValue(object columnId)
        {
            var c = Column(columnId);
            if (c != null) return TreeList.ReadValue(this, c);
            return columnId is string field && Row != null ? RowValues.Get(Row, field) : null;
        }
        public void SetValue(object columnId, object value)
        {
            var c = Column(columnId);
            if (c != null) TreeList.WriteValue(this, c, value, true);
            else if (columnId is string field && Row != null) RowValues.Set(Row, field, value);
        }
        internal void SetValueInternal(TreeListColumn c, object value) => Unbound[c] = value;
        public string GetDisplayText(object columnId) { var c = Column(columnId); return c == null ? Convert.ToString(GetValue(columnId)) : TreeList.DisplayText(this, c); }
        public void ExpandAll() { foreach (var n in SelfAndDescendants()) n.ExpandedValue = true; TreeList.ShowNodes(); }
        public void CollapseAll() { foreach (var n in SelfAndDescendants()) n.ExpandedValue = false; TreeList.ShowNodes(); }
        public void Remove() => TreeList.DeleteNode(this);
        public bool HasAsParent(TreeListNode node) { for (var p = ParentNode; p != null; p = p.ParentNode) if (p == node) return true; return false; }
        internal IEnumerable<TreeListNode> SelfAndDescendants() { yield return this; foreach (var c in Nodes) foreach (var d in c.SelfAndDescendants()) yield return d; }
        public IEnumerable<TreeListNode> Descendants() => SelfAndDescendants().Skip(1);
        public override string ToString() => TreeList.Columns.Count > 0 ? GetDisplayText(TreeList.Columns.VisibleColumns.FirstOrDefault() ?? TreeList.Columns[0]) : base.ToString();
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly List<TreeListNode> items = new List<TreeListNode>();
        public TreeListNodes(TreeList treeList, TreeListNode parent) { TreeList = treeList; ParentNode = parent; }
        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; }
        public int Count => items.Count;
        public TreeListNode this[int index] => items[index];
        public TreeListNode FirstNode => items.FirstOrDefault();
        public TreeListNode LastNode => items.LastOrDefault();
        public int IndexOf(TreeListNode node) => items.IndexOf(node);
        public bool Contains(TreeListNode node) => items.Contains(node);
        public TreeListNode Add(object nodeData) => TreeList.AppendNode(nodeData, ParentNode);
        public TreeListNode Add(params object[] nodeData) => TreeList.AppendNode(nodeData, ParentNode);
        public void Remove(TreeListNode node) => TreeList.DeleteNode(node);
        public void Clear() { items.Clear(); TreeList.ShowNodes(); }
        internal void AddInternal(TreeListNode node) { node.ParentNode = ParentNode; items.Add(node); }
        internal void RemoveInternal(TreeListNode node) { items.Remove(node); node.ParentNode = null; }
        internal void ClearInternal() => items.Clear();
        public IEnumerator<TreeListNode> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool Printable { get => PrintableValue != DefaultBoolean.False; set => PrintableValue = value ? DefaultBoolean.True : DefaultBoolean.False; }
        DefaultBoolean PrintableValue { get; set; }
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
        public bool TabStop { get; set; } = true;
    }
    public class TreeListOptionsColumnFilter { public bool AllowFilter { get; set; } = true; public bool AllowAutoFilter { get; set; } = true; }

    public class TreeListColumn : Component
    {
        int visibleIndex = -1;
        public TreeListColumn() { }
        public string Name { get; set; }
        public string FieldName { get; set; } = "";
        string caption;
        public string Caption { get => caption ?? FieldName; set => caption = value; }
        public string CustomizationCaption { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public TreeList TreeList { get; internal set; }
        public int AbsoluteIndex => TreeList?.Columns.IndexOf(this) ?? -1;
        public bool Visible { get => visibleIndex >= 0; set { if (value == Visible) return; visibleIndex = value ? (TreeList?.Columns.Count(c => c.Visible) ?? 0) : -1; TreeList?.ShowNodes(); } }
        public int VisibleIndex { get => visibleIndex; set { visibleIndex = value; TreeList?.ShowNodes(); } }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; } = 20;
        public int VisibleWidth => Width;
        public FixedStyle Fixed { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public FormatInfo Format { get; } = new FormatInfo();
        public FormatInfo DisplayFormat => Format;
        public AppearanceObjectEx AppearanceCell { get; } = new AppearanceObjectEx();
        public AppearanceObjectEx AppearanceHeader { get; } = new AppearanceObjectEx();
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public TreeListOptionsColumnFilter OptionsFilter { get; } = new TreeListOptionsColumnFilter();
        public DevExpress.XtraTreeList.Data.UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; }
        public SummaryItemType SummaryFooter { get; set; }
        public string SummaryFooterStrFormat { get; set; }
        public SummaryItemType RowFooterSummary { get; set; }
        public string RowFooterSummaryStrFormat { get; set; }
        public bool AllNodesSummary { get; set; }
        public Type ColumnType { get; set; } = typeof(object);
        public int ImageIndex { get; set; } = -1;
        public HorzAlignment ImageAlignment { get; set; }
        internal DevExpress.Data.ColumnSortOrder SortOrderValue { get; set; }
        internal int SortIndexValue { get; set; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get => SortOrderValue; set { SortOrderValue = value; TreeList?.ShowNodes(); } }
        public int SortIndex { get => SortIndexValue; set { SortIndexValue = value; if (value >= 0 && SortOrderValue == DevExpress.Data.ColumnSortOrder.None) SortOrderValue = DevExpress.Data.ColumnSortOrder.Ascending; TreeList?.ShowNodes(); } }
        public void BestFit() { }
        public string GetTextCaption() => Caption;
        public override string ToString() => Caption;
    }
    public enum FixedStyle { None, Left, Right }

    public class TreeListColumnCollection : CollectionBase, IEnumerable<TreeListColumn>
    {
        readonly TreeList tree;
        public TreeListColumnCollection(TreeList tree) { this.tree = tree; }
        public TreeListColumn this[int index] => (TreeListColumn)List[index];
        public TreeListColumn this[string fieldName] => ColumnByFieldName(fieldName);
        public TreeListColumn Add() { var c = new TreeListColumn(); Add(c); return c; }
        public TreeListColumn Add(TreeListColumn column) { if (!List.Contains(column)) List.Add(column); return column; }
        public TreeListColumn AddField(string fieldName) { var c = new TreeListColumn { FieldName = fieldName, Name = "col" + fieldName }; Add(c); return c; }
        public TreeListColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.Visible = true; return c; }
        public TreeListColumn AddVisible(string fieldName, string caption) { var c = AddVisible(fieldName); c.Caption = caption; return c; }
        public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) Add(c); }
        public void Remove(TreeListColumn column) { if (List.Contains(column)) List.Remove(column); }
        public bool Contains(TreeListColumn column) => List.Contains(column);
        public int IndexOf(TreeListColumn column) => List.IndexOf(column);
        public TreeListColumn ColumnByFieldName(string fieldName) => fieldName == null ? null : this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        public TreeListColumn ColumnByName(string name) => name == null ? null : this.FirstOrDefault(c => c.Name == name);
        public IEnumerable<TreeListColumn> VisibleColumns => this.Where(c => c.Visible).OrderBy(c => c.VisibleIndex);
        public void BeginUpdate() { }
        public void EndUpdate() { tree?.ShowNodes(); }
        protected override void OnInsertComplete(int index, object value) { ((TreeListColumn)value).TreeList = tree; tree?.ShowNodes(); }
        protected override void OnRemoveComplete(int index, object value) { ((TreeListColumn)value).TreeList = null; tree?.ShowNodes(); }
        public new IEnumerator<TreeListColumn> GetEnumerator() => InnerList.Cast<TreeListColumn>().GetEnumerator();
        IEnumerator<TreeListColumn> IEnumerable<TreeListColumn>.GetEnumerator() => GetEnumerator();
    }
}

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.XtraTreeList.Menu
{
    public class TreeListMenu : DXPopupMenu { public TreeListMenu(TreeList treeList) { TreeList = treeList; } public TreeList TreeList { get; } }
    public class TreeListColumnMenu : TreeListMenu { public TreeListColumnMenu(TreeList treeList) : base(treeList) { } public DevExpress.XtraTreeList.Columns.TreeListColumn Column { get; set; } }
    public class TreeListNodeMenu : TreeListMenu { public TreeListNodeMenu(TreeList treeList) : base(treeList) { } public DevExpress.XtraTreeList.Nodes.TreeListNode Node { get; set; } }
}
