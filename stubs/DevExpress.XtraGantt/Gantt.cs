// Stand-in for the DevExpress XtraGantt types around GanttControl: its nodes, mappings, options, task list,
// dependency data, event arguments and command ids. GanttControl itself is the project's own class (001).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGantt.Scheduling;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraGantt
{
    /// <summary>A node of the Gantt control: its key and the dependencies that link it to other tasks.</summary>
    public class GanttControlNode : TreeListNode
    {
        public GanttControlNode(int id, GanttControl owner) : base(id, owner) { }
        protected override TreeListNodes CreateChildNodes(TreeList owner) => new GanttControlNodes(owner, this);
        public GanttControl GanttControl => (GanttControl)TreeList;
        public new GanttControlNodes Nodes => (GanttControlNodes)base.Nodes;
        public new GanttControlNode ParentNode => (GanttControlNode)base.ParentNode;
        public object Key { get; internal set; }
        public List<GanttControlDependency> Predecessors { get; } = new List<GanttControlDependency>();
        public List<GanttControlDependency> Successors { get; } = new List<GanttControlDependency>();
    }

    public class GanttControlNodes : TreeListNodes
    {
        public GanttControlNodes(TreeList treeList, TreeListNode parent) : base(treeList, parent) { }
        public new GanttControlNode this[int index] => (GanttControlNode)base[index];
    }

    /// <summary>The key of a node whose key field is empty.</summary>
    public sealed class NullValue
    {
        public static readonly NullValue Default = new NullValue();
        NullValue() { }
        public override string ToString() => string.Empty;
    }

    /// <summary>The tree list fields of the Gantt control (the key and parent fields of the task rows).</summary>
    public class TreeListMappings
    {
        readonly TreeList owner;
        public TreeListMappings(TreeList owner) { this.owner = owner; }
        public string KeyFieldName { get => owner.KeyFieldName; set => owner.KeyFieldName = value; }
        public string ParentFieldName { get => owner.ParentFieldName; set => owner.ParentFieldName = value; }
    }

    /// <summary>The fields of the task rows that the chart reads.</summary>
    public class GanttControlChartMappings
    {
        public string StartDateFieldName { get; set; } = "StartDate";
        public string FinishDateFieldName { get; set; } = "FinishDate";
        public string DurationFieldName { get; set; } = "Duration";
        public string BaselineStartDateFieldName { get; set; } = "BaselineStartDate";
        public string BaselineFinishDateFieldName { get; set; } = "BaselineFinishDate";
        public string BaselineDurationFieldName { get; set; } = "BaselineDuration";
        public string ProgressFieldName { get; set; } = "Progress";
        public string TextFieldName { get; set; } = "Text";
        public string InteractionTooltipTextFieldName { get; set; } = "Text";
        public string PredecessorsFieldName { get; set; } = "Predecessors";
    }

    /// <summary>The fields of the rows of a separate dependency source.</summary>
    public class GanttControlDependencyMappings
    {
        public string PredecessorFieldName { get; set; } = "PredecessorID";
        public string SuccessorFieldName { get; set; } = "SuccessorID";
        public string TypeFieldName { get; set; } = "DependencyType";
        public string LagFieldName { get; set; } = "Lag";
    }

    /// <summary>The tasks of the Gantt control, indexed by node id.</summary>
    public class GanttControlTaskCollection : List<GanttControlTask>
    {
        public GanttControlTask UnsafeGetObject(int index) => index >= 0 && index < Count ? this[index] : null;
    }

    /// <summary>The rows of the dependency source and the descriptors of their mapped fields.</summary>
    public class GanttDependencyDataController
    {
        readonly GanttControlDependencyMappings mappings;
        public GanttDependencyDataController(GanttControlDependencyMappings mappings) { this.mappings = mappings; }
        public IList ListSource { get; private set; }
        public PropertyDescriptor SuccIdDescriptor => Find(mappings.SuccessorFieldName);
        public PropertyDescriptor PredIdDescriptor => Find(mappings.PredecessorFieldName);
        public PropertyDescriptor DependencyTypeDescriptor => Find(mappings.TypeFieldName);
        public PropertyDescriptor LagDescriptor => Find(mappings.LagFieldName);
        object newRow;
        public void SetSource(object source)
        {
            ListSource = source is IListSource ls ? ls.GetList() : source as IList;
        }
        PropertyDescriptorCollection Properties
        {
            get
            {
                if (ListSource is ITypedList typed) return typed.GetItemProperties(null);
                var itemType = ItemType;
                if (itemType != null && itemType != typeof(object)) return TypeDescriptor.GetProperties(itemType);
                return ListSource != null && ListSource.Count > 0 ? TypeDescriptor.GetProperties(ListSource[0]) : null;
            }
        }
        Type ItemType => ListSource?.GetType().GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)).Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
        PropertyDescriptor Find(string name) => string.IsNullOrEmpty(name) ? null : Properties?.Find(name, true);
        /// <summary>Adds a new row to the dependency source (AddNew of a binding list, or a new item of the list's type).</summary>
        public object _AddNewRow()
        {
            if (ListSource == null || ListSource.IsReadOnly || ListSource.IsFixedSize) return null;
            if (ListSource is IBindingList bl && bl.AllowNew) newRow = bl.AddNew();
            else
            {
                var type = ItemType;
                if (type == null || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
                newRow = Activator.CreateInstance(type);
                ListSource.Add(newRow);
            }
            return newRow;
        }
        public void EndNewRowEdit()
        {
            if (newRow == null) return;
            if (newRow is IEditableObject editable) editable.EndEdit();
            if (ListSource is ICancelAddNew cancel) cancel.EndNew(ListSource.IndexOf(newRow));
            newRow = null;
        }
    }

    public enum GanttFixedPanel { None, TreeList, Chart }
    public enum GanttPanelVisibility { Default, Both, TreeList, Chart }

    /// <summary>Options of the splitter between the task list and the chart.</summary>
    public class GanttControlOptionsSplitter : BaseOptions
    {
        readonly GanttControl owner;
        GanttFixedPanel fixedPanel;
        GanttPanelVisibility panelVisibility;
        int splitterThickness = 5;
        public GanttControlOptionsSplitter(GanttControl owner) { this.owner = owner; }
        public GanttFixedPanel FixedPanel { get => fixedPanel; set { if (fixedPanel == value) return; var old = fixedPanel; fixedPanel = value; OnChanged("FixedPanel", old, value); } }
        public GanttPanelVisibility PanelVisibility { get => panelVisibility; set { if (panelVisibility == value) return; var old = panelVisibility; panelVisibility = value; OnChanged("PanelVisibility", old, value); } }
        public int SplitterThickness { get => splitterThickness; set { if (splitterThickness == value) return; var old = splitterThickness; splitterThickness = value; OnChanged("SplitterThickness", old, value); } }
        public bool ShouldSerializeCore(IComponent component) => fixedPanel != GanttFixedPanel.None || panelVisibility != GanttPanelVisibility.Default || splitterThickness != 5;
        public void Reset() { FixedPanel = GanttFixedPanel.None; PanelVisibility = GanttPanelVisibility.Default; SplitterThickness = 5; }
    }

    public class SplitterPositionChangingEventArgs : CancelEventArgs
    {
        public SplitterPositionChangingEventArgs(int oldValue, int newValue) { OldValue = oldValue; NewValue = newValue; }
        public int OldValue { get; }
        public int NewValue { get; }
    }
    public delegate void SplitterPositionChangingEventHandler(object sender, SplitterPositionChangingEventArgs e);

    /// <summary>Lets a handler change or refuse the dates the scheduler computed for a task.</summary>
    public class CustomTaskSchedulingEventArgs : EventArgs
    {
        public GanttControlTask Task { get; private set; }
        public bool Cancel { get; set; }
        internal CustomTaskSchedulingEventArgs Init(GanttControlTask task) { Task = task; Cancel = false; return this; }
        internal void CleanUp() { Task = null; }
    }
    public delegate void CustomTaskSchedulingEventHandler(object sender, CustomTaskSchedulingEventArgs e);

    /// <summary>Tells a handler that the scheduler set a task's progress.</summary>
    public class CustomTaskProgressEventArgs : EventArgs
    {
        public GanttControlTask Task { get; private set; }
        internal CustomTaskProgressEventArgs Init(GanttControlTask task) { Task = task; return this; }
        internal void CleanUp() { Task = null; }
    }
    public delegate void CustomTaskProgressEventHandler(object sender, CustomTaskProgressEventArgs e);

    public class GanttControlOptionsView : TreeListOptionsView
    {
        public bool ShowBaselines { get; set; }
    }
}

namespace DevExpress.XtraGantt.Options
{
    public enum ScheduleMode { Auto, Manual }
    public enum TaskDateChangeMode { UpdateFinishDate, UpdateDuration }

    public class GanttControlOptionsBehavior : TreeListOptionsBehavior
    {
        public ScheduleMode ScheduleMode { get; set; } = ScheduleMode.Auto;
        public DefaultBoolean UpdateDependentTaskProgress { get; set; } = DefaultBoolean.Default;
        public TaskDateChangeMode TaskDateChangeMode { get; set; } = TaskDateChangeMode.UpdateFinishDate;
        public bool LegacyScheduleMode { get; set; }
    }
}

namespace DevExpress.XtraGantt.Ribbon
{
    /// <summary>Commands of the Gantt control's ribbon.</summary>
    public enum GanttCommandId { None }
}
