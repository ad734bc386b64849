// Stands in for the members of DevExpress' GanttControl that the project's pieces of the class (GanttControl.cs,
// GanttControl.Editing.cs, GanttControl.Propagation.cs) call but do not hold: its fields, mappings, options, the task list indexed by
// node id, the dependency source, events, the loading of tasks when the nodes are built, and a plain chart panel
// beside the task list that draws the task bars and dependency lines.
namespace DevExpress.XtraGantt {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using DevExpress.Utils;
	using DevExpress.Utils.Drawing;
	using DevExpress.XtraGantt.Base.Scheduling;
	using DevExpress.XtraGantt.Chart.Item.Task;
	using DevExpress.XtraGantt.Exceptions;
	using DevExpress.XtraGantt.Internal;
	using DevExpress.XtraGantt.Internal.Scheduling;
	using DevExpress.XtraGantt.Options;
	using DevExpress.XtraGantt.Scheduling;
	using DevExpress.XtraGantt.ViewInfo;
	using DevExpress.XtraTreeList;
	using DevExpress.XtraTreeList.Nodes;

	public partial class GanttControl {
		static readonly char[] Separators = { ',', ';', ' ' };
		static readonly object customTaskScheduling = new object();
		static readonly object customTaskProgress = new object();
		static readonly object splitterPositionChanging = new object();
		static readonly object splitterPositionChanged = new object();

		readonly List<GanttControlDependency> dependencies = new List<GanttControlDependency>();
		readonly Dictionary<object, GanttControlNode> keyByNode = new Dictionary<object, GanttControlNode>();
		readonly GanttControlChartMappings chartMappings = new GanttControlChartMappings();
		readonly GanttControlDependencyMappings dependencyMappings = new GanttControlDependencyMappings();
		readonly CustomTaskSchedulingEventArgs defaultCustomTaskScheduledArgs = new CustomTaskSchedulingEventArgs();
		readonly CustomTaskProgressEventArgs defaultCustomTaskProgressArgs = new CustomTaskProgressEventArgs();
		TaskSchedulingStrategyBase schedulingStrategyCore = TaskSchedulingStrategyDefault.Default;
		TaskSchedulingStrategyBase baselineSchedulingStrategyCore = TaskSchedulingStrategyDefault.Default;
		ScheduleCalculator scheduleCalculatorCore;
		WorkWeekRule workWeekCore;
		ExceptionRuleCollection exceptionsCore;
		int[] visibleIndicesCache = new int[0];
		bool visibleIndicesIsReady;
		int lockAutoScheduling;
		bool shouldScheduleBatchUpdate;
		DateTime scheduleFromDate;
		int shouldScheduleFromStartDate;
		bool addingFromSource;
		int counter;
		bool lockDependencyListChanged;
		int splitterPositionCore = 200;
		float splitterPositionRatioCore;
		// Created here because the base constructor already sizes the control (SetBoundsCore reads it).
		GanttControlOptionsSplitter optionsSplitter = new GanttControlOptionsSplitter(null);
		object dependencySource;
		int listLockDepth;
		bool updateUIPending;
		ScaleHelper scaleDPI;
		readonly GanttChartPanel chartPanel;

		public GanttControl() {
			TreeListMappings = new TreeListMappings(this);
			DependencyDataController = new GanttDependencyDataController(dependencyMappings);
			workWeekCore = CreateWorkWeekRule();
			exceptionsCore = CreateExceptionRuleCollection();
			scheduleCalculatorCore = CreatesScheduleCalculator();
			optionsSplitter = CreateOptionsSplitter();
			optionsSplitter.Changed += OnOptionsSplitterChanged;
			ViewInfo = new GanttViewInfo(this);
			chartPanel = new GanttChartPanel(this) { Dock = DockStyle.Right };
			Controls.Add(chartPanel);
			SplitterPositionChanged += (s, e) => PerformLayout();
			InnerTree.AfterExpand += (s, e) => InvalidateChart();
			InnerTree.AfterCollapse += (s, e) => InvalidateChart();
			OnNodesLoaded();
		}

		#region Nodes and tasks
		public new GanttControlNodes Nodes { get { return (GanttControlNodes)base.Nodes; } }
		protected override TreeListNodes CreateNodesCollection() { return new GanttControlNodes(this, null); }
		protected override TreeListNode CreateNode(int nodeID, TreeListNodes owner, object tag) { return new GanttControlNode(nodeID, this) { Tag = tag }; }
		internal GanttControlTaskCollection Tasks { get; } = new GanttControlTaskCollection();
		internal bool TasksAreLoaded { get; private set; }
		internal bool DependenciesAreReady { get; set; }
		/// <summary>Without a dependency source and a predecessors field there are no dependencies to keep.</summary>
		internal bool IsSimpleMode { get { return DependencySource == null && (IsUnboundMode || Data.GetDataColumnInfo(ChartMappings.PredecessorsFieldName) == null); } }
		/// <summary>Incremented each time a batch of list changes starts; the tasks' scheduling counters restart with it.</summary>
		internal int SchedulingPass { get; private set; }
		public List<GanttControlDependency> Dependencies { get { return dependencies; } }

		/// <summary>Builds a task per node (indexed by node id), the keys and the dependencies, once the nodes are built.</summary>
		protected override void OnNodesLoaded() {
			base.OnNodesLoaded();
			TasksAreLoaded = false;
			Tasks.Clear();
			keyByNode.Clear();
			dependencies.Clear();
			if (Tasks.Capacity < Data.DataList.Count) Tasks.Capacity = Data.DataList.Count;
			var nodes = AllNodes().OfType<GanttControlNode>().OrderBy(n => n.Id).ToList();
			foreach (var node in nodes) {
				while (Tasks.Count < node.Id) Tasks.Add(null);
				Tasks.Add(CreateTask(node, true));
				if (!IsSimpleMode) {
					node.Key = GetNodeKey(node);
					keyByNode[node.Key] = node;
				}
			}
			if (!IsSimpleMode) {
				ClearDependenciesInTasks();
				CreateAllDependencies();
			}
			MinChartDateTime = DateTime.MaxValue;
			MaxChartDateTime = DateTime.MinValue;
			foreach (var task in Tasks) {
				if (task == null) continue;
				SchedulingStrategy.CalcTaskType(task);
				task.IsReady = task.ScheduledStartDate.HasValue && task.ScheduledFinishDate.HasValue;
				UpdateChartStartAndFinish(task);
			}
			if (MinChartDateTime > MaxChartDateTime) {
				MinChartDateTime = DateTime.Today;
				MaxChartDateTime = DateTime.Today.AddDays(7);
			}
			TasksAreLoaded = true;
			if (shouldScheduleFromStartDate == 1) ScheduleFromStartDate(scheduleFromDate);
			else if (shouldScheduleFromStartDate == 2) ScheduleToFinishDate(scheduleFromDate);
			ViewInfo?.UpdateChart();
		}

		internal GanttControlTask CreateTask(GanttControlNode node, bool calculate) {
			var task = new GanttControlTask(node);
			if (calculate) {
				SchedulingStrategy.Calculate(task, node.Id);
				BaselineSchedulingStrategy.CalculateBaseline(task, node.Id);
				task.Text = GetText(node.Id);
				task.TooltipText = GetTooltipText(node.Id);
				task.Progress = CalcProgress(node.Id);
			}
			return task;
		}

		internal object GetTaskValue(int id, string fieldName) {
			if (string.IsNullOrEmpty(fieldName) || Data.GetDataColumnInfo(fieldName) == null) return null;
			return Data.GetValue(id, fieldName);
		}
		object GetProgress(GanttControlNode node) { return GetProgress(node.Id); }
		object GetProgress(int id) { return GetTaskValue(id, ChartMappings.ProgressFieldName); }
		string GetText(int id) { return Convert.ToString(GetTaskValue(id, ChartMappings.TextFieldName)); }
		string GetTooltipText(int id) { return Convert.ToString(GetTaskValue(id, ChartMappings.InteractionTooltipTextFieldName)); }
		object GetPredecessors(GanttControlNode node) { return GetTaskValue(node.Id, ChartMappings.PredecessorsFieldName); }
		internal bool IsBaselineSchedulingStrategy(TaskSchedulingStrategyBase strategy) { return strategy == baselineSchedulingStrategyCore && strategy != schedulingStrategyCore; }

		protected override void BeginLockListChanged() {
			base.BeginLockListChanged();
			if (++listLockDepth == 1) SchedulingPass++;
		}
		protected override void CancelLockListChanged() {
			if (listLockDepth > 0) listLockDepth--;
			base.CancelLockListChanged();
		}

		void UpdateDependencyVisibleIndex(GanttControlDependency dependency) {
			dependency.PredecessorVisibleIndex = dependency.Predecessor == null ? -1 : GetVisibleIndexByNode(dependency.Predecessor);
			dependency.SuccessorVisibleIndex = dependency.Successor == null ? -1 : GetVisibleIndexByNode(dependency.Successor);
		}
		#endregion

		#region Mappings and dependency source
		[Category(CategoryName.Data), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TreeListMappings TreeListMappings { get; }
		[Category(CategoryName.Data), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GanttControlChartMappings ChartMappings { get { return chartMappings; } }
		[Category(CategoryName.Data), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GanttControlDependencyMappings DependencyMappings { get { return dependencyMappings; } }
		internal GanttDependencyDataController DependencyDataController { get; }

		/// <summary>A list of dependency rows (successor key, predecessor key, type, lag); null reads the predecessors field of the tasks.</summary>
		[Category(CategoryName.Data), DefaultValue(null)]
		public object DependencySource {
			get { return dependencySource; }
			set {
				if (dependencySource == value) return;
				if (DependencyDataController.ListSource is IBindingList old) old.ListChanged -= OnDependencyListChanged;
				dependencySource = value;
				DependencyDataController.SetSource(value);
				if (DependencyDataController.ListSource is IBindingList list) list.ListChanged += OnDependencyListChanged;
				OnNodesLoaded();
			}
		}
		void OnDependencyListChanged(object sender, ListChangedEventArgs e) {
			if (lockDependencyListChanged || !TasksAreLoaded) return;
			ClearDependenciesInTasks();
			CreateAllDependencies();
			DependenciesAreReady = false;
			InvalidateChart();
		}
		GanttControlNode FindNodeByKeyValue(object key) {
			if (key == null || key is DBNull) return null;
			GanttControlNode node;
			if (keyByNode.TryGetValue(key, out node)) return node;
			// Keys from the dependency source may come in another type than the key field (e.g. long against int).
			var type = GetKeyType();
			var converted = ConvertStringTo(Convert.ToString(key, System.Globalization.CultureInfo.InvariantCulture), type);
			return converted != null && keyByNode.TryGetValue(converted, out node) ? node : null;
		}
		GanttControlNode GetSuccessor(object row) { return FindNodeByKeyValue(DependencyDataController.SuccIdDescriptor?.GetValue(row)); }
		GanttControlNode GetPredecessor(object row) { return FindNodeByKeyValue(DependencyDataController.PredIdDescriptor?.GetValue(row)); }
		DependencyType GetDependencyType(object row) {
			object value = DependencyDataController.DependencyTypeDescriptor?.GetValue(row);
			if (value is DependencyType) return (DependencyType)value;
			if (value == null || value is DBNull) return DependencyType.FinishToStart;
			if (value is string) {
				DependencyType parsed;
				return Enum.TryParse((string)value, true, out parsed) ? parsed : DependencyType.FinishToStart;
			}
			try { return (DependencyType)Convert.ToInt32(value); } catch (FormatException) { return DependencyType.FinishToStart; } catch (InvalidCastException) { return DependencyType.FinishToStart; }
		}
		TimeSpan? GetLag(object row) {
			object value = DependencyDataController.LagDescriptor?.GetValue(row);
			if (value is TimeSpan) return (TimeSpan)value;
			if (value == null || value is DBNull) return null;
			try { return TimeSpan.FromDays(Convert.ToDouble(value)); } catch (FormatException) { return null; } catch (InvalidCastException) { return null; }
		}
		#endregion

		#region Options, view info, chart range
		public new GanttControlOptionsBehavior OptionsBehavior { get; } = new GanttControlOptionsBehavior();
		public new GanttControlOptionsView OptionsView { get; } = new GanttControlOptionsView();
		protected internal GanttViewInfo ViewInfo { get; private set; }
		internal GanttChartElementsLookAndFeel ElementsLookAndFeelInternal { get { return ViewInfo.ChartViewInfo.ElementsLookAndFeel; } }
		internal ScaleHelper ScaleDPI { get { return scaleDPI ?? (scaleDPI = new ScaleHelper()); } }
		DateTime minChartDateTime = DateTime.Today, maxChartDateTime = DateTime.Today.AddDays(7);
		[Browsable(false)]
		public DateTime MinChartDateTime { get { return minChartDateTime; } set { minChartDateTime = value; } }
		[Browsable(false)]
		public DateTime MaxChartDateTime { get { return maxChartDateTime; } set { maxChartDateTime = value; } }
		/// <summary>Dependencies are drawn and edited when the control is editable and has dependency data.</summary>
		internal bool AllowModifyDependencies() { return OptionsBehavior.Editable && !OptionsBehavior.ReadOnly && !IsSimpleMode; }
		public void InvalidateChart() { chartPanel?.Invalidate(); }
		void RefreshRowsInfo() { ViewInfo.RowsInfo.RecreateRows = true; InvalidateChart(); }
		protected override void OnLayout(LayoutEventArgs e) {
			if (chartPanel != null) {
				bool showChart = OptionsSplitter.PanelVisibility != GanttPanelVisibility.TreeList;
				bool showList = OptionsSplitter.PanelVisibility != GanttPanelVisibility.Chart;
				chartPanel.Visible = showChart;
				InnerTree.Visible = showList;
				chartPanel.Width = !showList ? ClientSize.Width : Math.Max(0, ClientSize.Width - ValidateSplitterPosition(SplitterPosition) - OptionsSplitter.SplitterThickness);
			}
			base.OnLayout(e);
		}
		#endregion

		#region Commands and services
		public event EventHandler UpdateUI;
		/// <summary>Asks the command items (ribbon) to refresh their state once the application is idle.</summary>
		void UpdateUICommandsOnIdle() {
			if (updateUIPending) return;
			updateUIPending = true;
			EventHandler onIdle = null;
			onIdle = (s, e) => {
				Application.Idle -= onIdle;
				updateUIPending = false;
				if (!IsDisposed) UpdateUI?.Invoke(this, EventArgs.Empty);
			};
			Application.Idle += onIdle;
		}
		object IServiceProvider.GetService(Type serviceType) {
			if (serviceType != null && serviceType.IsInstanceOfType(this)) return this;
			return GetService(serviceType);
		}
		#endregion

		#region Events
		[Category(CategoryName.Behavior)]
		public event CustomTaskSchedulingEventHandler CustomTaskScheduling {
			add { Events.AddHandler(customTaskScheduling, value); }
			remove { Events.RemoveHandler(customTaskScheduling, value); }
		}
		[Category(CategoryName.Behavior)]
		public event CustomTaskProgressEventHandler CustomTaskProgress {
			add { Events.AddHandler(customTaskProgress, value); }
			remove { Events.RemoveHandler(customTaskProgress, value); }
		}
		#endregion

		/// <summary>The chart beside the task list: one bar per shown row (progress filled, text after it) and the dependency lines.</summary>
		class GanttChartPanel : Control {
			readonly GanttControl owner;
			public GanttChartPanel(GanttControl owner) {
				this.owner = owner;
				SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
				BackColor = SystemColors.Window;
			}
			protected override void OnPaint(PaintEventArgs e) {
				base.OnPaint(e);
				var chart = owner.ViewInfo.ChartViewInfo;
				chart.Bounds = new Rectangle(4, 0, Math.Max(0, ClientSize.Width - 8), ClientSize.Height);
				if (!owner.TasksAreLoaded) return;
				int rowHeight = Math.Max(1, owner.InnerTree.ItemHeight);
				int top = owner.TopVisibleNodeIndex;
				var visible = owner.VisibleNodesList().ToList();
				var infos = new Dictionary<GanttControlNode, GanttChartTaskInfo>();
				using (var cache = new GraphicsCache(e.Graphics))
				using (var bar = new SolidBrush(Color.SteelBlue))
				using (var summary = new SolidBrush(Color.DimGray))
				using (var progress = new SolidBrush(Color.MidnightBlue))
				using (var baseline = new SolidBrush(Color.LightGray))
				using (var text = new SolidBrush(ForeColor)) {
					for (int i = top; i < visible.Count && (i - top) * rowHeight < ClientSize.Height; i++) {
						var node = visible[i] as GanttControlNode;
						var task = node == null ? null : owner.Tasks.UnsafeGetObject(node.Id);
						if (task == null || task.ScheduledStartDate == null || task.ScheduledFinishDate == null || task.ScheduledDuration == null) continue;
						var info = new GanttChartTaskInfo(task);
						info.UpdateRowBounds(new Rectangle(0, (i - top) * rowHeight, ClientSize.Width, rowHeight));
						info.Calc(cache, chart);
						infos[node] = info;
						if (!info.BaselineBounds.IsEmpty) e.Graphics.FillRectangle(baseline, info.BaselineBounds);
						var shape = info.ShapeBounds;
						if (task.Type == GanttChartItemType.Milestone) {
							float cx = shape.X, cy = shape.Y + shape.Height / 2, r = Math.Max(4, shape.Height / 2);
							e.Graphics.FillPolygon(bar, new[] { new PointF(cx, cy - r), new PointF(cx + r, cy), new PointF(cx, cy + r), new PointF(cx - r, cy) });
						}
						else {
							e.Graphics.FillRectangle(task.Type == GanttChartItemType.SummaryTask ? summary : bar, shape);
							if (!info.ProgressBounds.IsEmpty) e.Graphics.FillRectangle(progress, info.ProgressBounds);
						}
						if (!string.IsNullOrEmpty(info.Text)) e.Graphics.DrawString(info.Text, Font, text, info.VisibleShapeBounds.Right + 4, info.RowBounds.Y + (rowHeight - Font.Height) / 2);
					}
					using (var pen = new Pen(Color.Black)) {
						foreach (var dependency in owner.Dependencies) {
							GanttChartTaskInfo from, to;
							if (dependency.Predecessor == null || dependency.Successor == null) continue;
							if (!infos.TryGetValue(dependency.Predecessor, out from) || !infos.TryGetValue(dependency.Successor, out to)) continue;
							bool fromStart = dependency.Type == DependencyType.StartToStart || dependency.Type == DependencyType.StartToFinish;
							bool toFinish = dependency.Type == DependencyType.FinishToFinish || dependency.Type == DependencyType.StartToFinish;
							var p1 = new PointF(fromStart ? from.ShapeBounds.Left : from.ShapeBounds.Right, from.ShapeBounds.Y + from.ShapeBounds.Height / 2);
							var p2 = new PointF(toFinish ? to.ShapeBounds.Right : to.ShapeBounds.Left, to.ShapeBounds.Y + to.ShapeBounds.Height / 2);
							e.Graphics.DrawLines(pen, new[] { p1, new PointF(p2.X, p1.Y), p2 });
						}
					}
				}
			}
		}
	}
}
