/*
 * Extends the tree list into a Gantt control that keeps a Tasks list indexed by node Id, a
 * keyByNode map and a dependencies list in step with the tree's nodes. Dependencies come either
 * from each node's predecessor field, parsed into keys and resolved through keyByNode, or from the
 * rows of DependencySource, one dependency per row. The scheduling strategy is chosen from which
 * start, finish and duration columns the data has, and a ScheduleCalculator holds the work-week
 * and exception rules used to compute working durations. Node edits, additions and removals feed
 * into scheduling hooks only while auto scheduling is allowed. A lock counter defers rescheduling
 * during batch updates.
 */
namespace DevExpress.XtraGantt {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing.Design;
	using System.Globalization;
	using System.Linq;
	using System.Windows.Forms;
	using DevExpress.Data.Helpers;
	using DevExpress.Utils;
	using DevExpress.Utils.Drawing;
	using DevExpress.Utils.Serializing;
	using DevExpress.XtraEditors;
	using DevExpress.XtraGantt.Exceptions;
	using DevExpress.XtraGantt.Internal.Scheduling;
	using DevExpress.XtraGantt.Options;
	using DevExpress.XtraGantt.Ribbon;
	using DevExpress.XtraGantt.Scheduling;
	using DevExpress.XtraGantt.ViewInfo;
	using DevExpress.XtraTreeList;
	using DevExpress.XtraTreeList.Data;
	using DevExpress.XtraTreeList.Nodes;
	using DevExpress.Utils.Commands;
	using DevExpress.XtraGantt.Base.Scheduling;
	using ExceptionRuleCollection = DevExpress.XtraGantt.Exceptions.ExceptionRuleCollection;


	public partial class GanttControl : TreeList, DevExpress.XtraEditors.IGanttControl, ICommandAwareControl<GanttCommandId>, IServiceProvider {

		#region Key Methods

		/// <summary>
		/// A null key is replaced by NullValue.Default, so a node without a key value still gets a
		/// non-null object to store in keyByNode.
		/// </summary>
		object GetNodeKey(GanttControlNode node) {
			var value = Data.GetValue(node.Id, TreeListMappings.KeyFieldName);
			return value == null ? (object)NullValue.Default : value;
		}

		/// <summary>
		/// Empties only each node's own Successors and Predecessors lists; the shared dependencies
		/// list is cleared separately by CreateAllDependencies.
		/// </summary>
		void ClearDependenciesInTasks() {
			for (int i = 0; i < Tasks.Count; i++) {
				GanttControlNode node = Tasks[i].Node;
				node.Successors.Clear();
				node.Predecessors.Clear();
			}
		}

		/// <summary>
		/// Rebuilds the shared list from scratch. Without DependencySource each task's predecessor
		/// field is parsed; otherwise every source row yields one dependency carrying its own type
		/// and lag.
		/// </summary>
		void CreateAllDependencies() {
			dependencies.Clear();
			if (DependencySource == null) {
				for (int i = 0; i < Tasks.Count; i++)
					CreateDependenciesCore(Tasks[i].Node);
				return;
			}
			foreach (object row in DependencyDataController.ListSource) {
				AddPredecessors(GetSuccessor(row), GetPredecessor(row), GetDependencyType(row), GetLag(row));
			}
		}

		/// <summary>
		/// Keys that are null or not present in keyByNode are skipped, so a predecessor reference
		/// to a missing task creates no dependency.
		/// </summary>
		protected virtual void CreateDependenciesCore(GanttControlNode node) {
			IEnumerable deps = ParseDependencies(GetPredecessors(node));
			if (deps != null) {
				foreach (object key in deps) {
					GanttControlNode parentNode;
					if (key != null && keyByNode.TryGetValue(key, out parentNode)) {
						AddPredecessors(node, parentNode);
					}
				}
			}
		}

		/// <summary>
		/// Builds dependencies for one node, as after adding it. With DependencySource it scans
		/// every row and keeps only those whose successor is this node.
		/// </summary>
		protected virtual void CreateDependencies(GanttControlNode node) {
			if (DependencySource != null) {
				foreach (object row in DependencyDataController.ListSource) {
					GanttControlNode successor = GetSuccessor(row);
					if (successor == node) {
						AddPredecessors(successor, GetPredecessor(row), GetDependencyType(row), GetLag(row));
					}
				}
			} else {
				CreateDependenciesCore(node);
			}
		}

		/// <summary>
		/// The dependency always goes into the shared list with its type, and a null lag becomes
		/// zero. It is linked into both nodes only when both nodes exist and the loop check finds
		/// no cycle.
		/// </summary>
		void AddPredecessors(GanttControlNode node, GanttControlNode predecessorNode, DependencyType type = DependencyType.FinishToStart, TimeSpan? lag = null) {
			GanttControlDependency dependency = CreateDependency(predecessorNode, node);
			dependencies.Add(dependency);
			dependency.Type = type;
			dependency.Lag = lag == null ? TimeSpan.Zero : lag.Value;
			if (node != null && predecessorNode != null && !CheckDependencyMakesLoop(predecessorNode, node, DependencyType.FinishToStart, false)) {
				node.Predecessors.Add(dependency);
				predecessorNode.Successors.Add(dependency);
			}
		}

		GanttControlDependency CreateDependency(GanttControlNode predecessor, GanttControlNode node) {
			return new GanttControlDependency(predecessor, node);
		}

		/// <summary>
		/// A null value or a single non-string value is wrapped in a one-element array. A null is
		/// later skipped by CreateDependenciesCore, so it yields no dependency.
		/// </summary>
		IEnumerable ParseDependencies(object dependencies) {
			if (dependencies is string) return ParseDependenciesString(dependencies);
			if (dependencies is IEnumerable) return dependencies as IEnumerable;
			return new object[] { dependencies };
		}

		/// <summary>
		/// Returns null when splitting leaves no ids. For an int key type, the text "4" followed by
		/// a separator and "x" converts "4" to 4 and "x" to null, so only 4 is kept unless
		/// TreeListData.IsNull reports it as null.
		/// </summary>
		List<object> ParseDependenciesString(object dependencies) {
			string[] ids = ((string)dependencies).Split(Separators, StringSplitOptions.RemoveEmptyEntries);
			if (ids.Length == 0) return null;
			var type = GetKeyType();
			var keyList = new List<object>(ids.Length);
			for (int i = 0; i < ids.Length; i++) {
				var key = ConvertStringTo(ids[i], type);
				if (!TreeListData.IsNull(key))
					keyList.Add(key);
			}
			return keyList;
		}
		/// <summary>
		/// Scans from the end, so when a string holds several different separator characters, the
		/// one nearest the end is returned. A null or separator-free string falls back to
		/// Separators[0].
		/// </summary>
		char TryToFindSeparator(string predecessors) {
			if (predecessors != null) {
				for (int i = predecessors.Length - 1; i >= 0; i--)
					if (Separators.Contains(predecessors[i])) return predecessors[i];
			}
			return Separators[0];
		}

		/// <summary>
		/// Unbound and hierarchical data use int keys; a key field with no column info falls back
		/// to object.
		/// </summary>
		Type GetKeyType() {
			if (IsUnboundMode || Data is HierarchicalListData)
				return typeof(int);
			var ci = Data.GetDataColumnInfo(TreeListMappings.KeyFieldName);
			if (ci == null)
				return typeof(object);
			return ci.Type;
		}

		/// <summary>
		/// Strings pass through unchanged, enums go through Enum.Parse, and other types use
		/// ChangeType with the invariant culture. Any conversion exception yields null instead of
		/// propagating.
		/// </summary>
		object ConvertStringTo(string value, Type type) {
			try {
				if (typeof(string) == type) return value;
				if (type.IsEnum) return Enum.Parse(type, value);
				if (value != null)
					return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
				return null;
			} catch { return null; }
		}
		#endregion Key Methods

		#region Scheuling Strategies
		/// <summary>
		/// Strategies depend on the data's columns, so both are rebuilt after the column infos are
		/// repopulated, but only once data exists and the control is initialized.
		/// </summary>
		protected override void OnColumnInfosPopulated() {
			base.OnColumnInfosPopulated();
			if (Data == null || !IsInitialized) return;
			schedulingStrategyCore = CreateSchedulingStrategy();
			baselineSchedulingStrategyCore = CreateBaselineSchedulingStrategy();
		}

		/// <summary>
		/// Decision table: start and duration without finish gives the finish strategy; all three
		/// columns give TaskSchedulingStrategy; start and finish without duration gives the
		/// duration strategy; duration and finish without start gives the start strategy. Any other
		/// combination, such as only a start column, gets TaskSchedulingStrategyDefault.Default.
		/// </summary>
		TaskSchedulingStrategyBase CreateSchedulingStrategy(string startDateFieldName, string finishDateFieldName, string durationFieldName) {
			DataColumnInfo startDateCol = Data.Columns[startDateFieldName];
			DataColumnInfo durationCol = Data.Columns[durationFieldName];
			DataColumnInfo finishDateCol = Data.Columns[finishDateFieldName];
			if (startDateCol != null) {
				if (durationCol != null) {
					if (finishDateCol == null) {
						return CreateTaskFinishSchedulingStrategy();
					} else {
						return CreateTaskSchedulingStrategy();
					}
				} else {
					if (finishDateCol != null)
						return CreateTaskDurationSchedulingStrategy();
				}
			} else {
				if (durationCol != null && finishDateCol != null)
					return CreateTaskStartSchedulingStrategy();
			}
			return TaskSchedulingStrategyDefault.Default;
		}

		protected virtual TaskSchedulingStrategyBase CreateBaselineSchedulingStrategy() {
			return CreateSchedulingStrategy(ChartMappings.BaselineStartDateFieldName, ChartMappings.BaselineFinishDateFieldName, ChartMappings.BaselineDurationFieldName);
		}

		protected virtual TaskSchedulingStrategyBase CreateSchedulingStrategy() {
			return CreateSchedulingStrategy(ChartMappings.StartDateFieldName, ChartMappings.FinishDateFieldName, ChartMappings.DurationFieldName);
		}

		protected virtual TaskSchedulingStrategyBase CreateTaskStartSchedulingStrategy() {
			return new TaskStartSchedulingStrategy(this);
		}

		protected virtual TaskSchedulingStrategyBase CreateTaskSchedulingStrategy() {
			return new TaskSchedulingStrategy(this);
		}

		protected virtual TaskSchedulingStrategyBase CreateTaskFinishSchedulingStrategy() {
			return new TaskFinishSchedulingStrategy(this);
		}

		protected virtual TaskSchedulingStrategyBase CreateTaskDurationSchedulingStrategy() {
			return new TaskDurationSchedulingStrategy(this);
		}

		protected TaskSchedulingStrategyBase SchedulingStrategy { get { return schedulingStrategyCore; } }
		protected TaskSchedulingStrategyBase BaselineSchedulingStrategy { get { return baselineSchedulingStrategyCore; } }
		#endregion Strategies

		#region Scheduling
		protected virtual ScheduleCalculator CreatesScheduleCalculator() {
			return new ScheduleCalculator(WorkWeek,Exceptions);
		}

		protected internal ScheduleCalculator ScheduleCalculator { get { return scheduleCalculatorCore; } }

		#region WorkWeek
		[
		DXCategory(CategoryName.Behavior),
		Editor("DevExpress.XtraGantt.Design.TypeEditors.WorkWeekRuleEditor, DevExpress.XtraGantt.v20.1.Design, Version=20.1.8.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(UITypeEditor)),
		Description("Provides access to a rule that specifies work hours for a workweek."),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Content)
		]
		public WorkWeekRule WorkWeek { get { return workWeekCore; } }

		/// <summary>
		/// Serialization hook that writes the rule only when the rule itself reports a non-default
		/// state.
		/// </summary>
		bool ShouldSerializeWorkWeek() { return WorkWeek.ShouldSerialize(); }
		#endregion

		#region Exceptions
		[
		XtraSerializableProperty(XtraSerializationVisibility.Collection, true, false, true, 1002, XtraSerializationFlags.Cached), 
		DXCategory(CategoryName.Behavior),
		Editor("DevExpress.XtraGantt.Design.TypeEditors.ExceptionRulesEditor, DevExpress.XtraGantt.v20.1.Design, Version=20.1.8.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(UITypeEditor)),
		Description("Provides access to rules that specify exceptions to the regular workweek schedule."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public ExceptionRuleCollection Exceptions { get { return exceptionsCore; } }

		/// <summary>
		/// The collection is serialized only when it holds at least one exception.
		/// </summary>
		bool ShouldSerializeExceptions() { return Exceptions.Count > 0; }
		#endregion

		protected virtual WorkWeekRule CreateWorkWeekRule() {
			return new WorkWeekRule(this);
		}

		protected virtual ExceptionRuleCollection CreateExceptionRuleCollection() {
			return new ExceptionRuleCollection(this);
		}

		protected internal virtual void OnExceptionRuleCollectionChanged(CollectionChangedAction action, ExceptionRule exception) {
			OnRulesChangedCore();
		}

		/// <summary>
		/// Pushes the current rules into the calculator first, so the rescheduling that follows
		/// uses them. In Auto mode every task is rescheduled from MinChartDateTime; otherwise only
		/// the chart is refreshed.
		/// </summary>
		void OnRulesChangedCore() {
			if (scheduleCalculatorCore != null)
				scheduleCalculatorCore.SetRules(WorkWeek,Exceptions);
			if (OptionsBehavior.ScheduleMode == Options.ScheduleMode.Auto)
				ScheduleFromStartDate(MinChartDateTime);
			else
				ViewInfo.UpdateChart();
		}

		protected internal virtual void OnWorkWeekRuleChanged(WorkDayOfWeek day) {
			OnRulesChangedCore();
		}
		#endregion

		public void UpdateSummaryProgress(GanttControlNode node = null) {
			UpdateSummaryProgressCore(node);
		}

		#region Visible indices
		/// <summary>
		/// Reads the cache directly by node Id and, unlike GetVisibleIndexByNodeCore, has no
		/// fallback to the base lookup.
		/// </summary>
		internal int GetFastVisibleIndex(int nodeId) {
			return visibleIndicesCache[nodeId];
		}

		/// <summary>
		/// Fills the cache once, until ClearVisibleIndicesCache resets the ready flag. The visible
		/// nodes are walked in display order and numbered from 0, skipping nodes whose Id is
		/// -100001.
		/// </summary>
		void CalcVisibleIndices() {
			if (visibleIndicesIsReady || !TasksAreLoaded || Nodes.Count == 0) return;
			EnsureVisibleIndicesCache(Data.DataList.Count);
			visibleIndicesIsReady = true;
			var iterator = FilteringService.Iterator;
			iterator.Prepare(Nodes, iterator.CanVisitFullyVisibleChildren, null);
			int visIndex = 0;
			while (iterator.MoveNextVisible()) {
				if (iterator.Current.Id != -100001)
					visibleIndicesCache[iterator.Current.Id] = visIndex++;
			}
			iterator.Clear();
		}

		/// <summary>
		/// The array is sized by the data list count and taken from a pool. A too-small array goes
		/// back to the pool before a larger one is taken, so the cache may be longer than count.
		/// </summary>
		void EnsureVisibleIndicesCache(int count) {
			if (visibleIndicesCache == null || visibleIndicesCache.Length < count) {
				if (visibleIndicesCache != null)
					LohPooled.ArrayPool.Put(visibleIndicesCache);
				visibleIndicesCache = LohPooled.ArrayPool.Get<int>(count);
			}
		}

		protected override int GetVisibleIndexByNodeCore(TreeListNode node) {
			if (visibleIndicesIsReady) return visibleIndicesCache[node.Id];
			return base.GetVisibleIndexByNodeCore(node);
		}

		/// <summary>
		/// Marks every entry as -1 and clears both ready flags, so visible indices and dependencies
		/// are recomputed on next use.
		/// </summary>
		protected override void ClearVisibleIndicesCache() {
			base.ClearVisibleIndicesCache();
			for (int i = 0; i < visibleIndicesCache.Length; i++) {
				visibleIndicesCache[i] = -1;
			}
			visibleIndicesIsReady = false;
			DependenciesAreReady = false;
		}
		#endregion

		#region Batch Update
		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public void BeginAutoScheduling() {
			// Nested calls are counted; rescheduling is deferred until the matching
			// EndAutoScheduling brings the count back to zero.
			lockAutoScheduling++;
		}

		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public void EndAutoScheduling() {
			// Extra calls at zero are ignored. When the last lock is released and
			// IsAllowAutoScheduling was read during the lock, one full reschedule runs from
			// MinChartDateTime.
			if (lockAutoScheduling == 0) return;
			if (--lockAutoScheduling == 0 && shouldScheduleBatchUpdate) {
				ScheduleFromStartDate(MinChartDateTime);
				shouldScheduleBatchUpdate = false;
			}
		}

		[Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public void CancelAutoScheduling() {
			// Releases one lock level without running the deferred reschedule. The pending flag is
			// left set.
			if (lockAutoScheduling == 0) return;
			lockAutoScheduling--;
		}

		public override void BeginUpdate() {
			base.BeginUpdate();
			BeginAutoScheduling();
		}

		public override void EndUpdate() {
			// Auto scheduling is released before the base update ends, so any deferred reschedule
			// runs before the base EndUpdate.
			EndAutoScheduling();
			base.EndUpdate();
		}

		public override void CancelUpdate() {
			CancelAutoScheduling();
			base.CancelUpdate();
		}
		#endregion

		#region ScheduleFromStartDate
		/// <summary>
		/// If tasks are not loaded yet, records the date and mode flag 1 and returns without
		/// scheduling. Otherwise every task is reset to MinChartDateTime and scheduled through the
		/// node tree, with list-change notifications locked meanwhile.
		/// </summary>
		public void ScheduleFromStartDate(DateTime startDate) {
			MinChartDateTime = startDate;
			if (!TasksAreLoaded) {
				scheduleFromDate = startDate;
				shouldScheduleFromStartDate = 1;
				return;
			}
			shouldScheduleFromStartDate = 0;
			ResetSchedulings();
			BeginLockListChanged();
			ScheduleFromStartDateCore(Nodes);
			CancelLockListChanged();
			LayoutChanged();
		}
		#endregion

		#region ScheduleToFinishDate
		/// <summary>
		/// Schedules forward as ScheduleFromStartDate does, then shifts every task so the latest
		/// scheduled finish lands on finishDate; before tasks load it only records the date with
		/// mode flag 2.
		/// </summary>
		public void ScheduleToFinishDate(DateTime finishDate) {
			MaxChartDateTime = finishDate;
			if (!TasksAreLoaded) {
				scheduleFromDate = finishDate;
				shouldScheduleFromStartDate = 2;
				return;
			}
			shouldScheduleFromStartDate = 0;
			ResetSchedulings();
			BeginLockListChanged();
			ScheduleFromStartDateCore(Nodes);
			GanttControlTask taskToFinish = Tasks[0];
			for (int i = 1; i < Tasks.Count; i++) {
				GanttControlTask currentToEnd = Tasks[i];
				if (currentToEnd.ScheduledFinishDate > taskToFinish.ScheduledFinishDate)
					taskToFinish = currentToEnd;
			}
			// Earlier target: each start moves back by duration plus delta from its finish, then
			// the finish is recomputed. With a latest finish on day 10 and a target on day 8,
			// delta is 2; a 3-day task finishing on day 5 gets start day 0 and finish day 3, in
			// working time.
			if (finishDate < taskToFinish.ScheduledFinishDate.Value) {
				TimeSpan? delta = CalcDuration(finishDate, taskToFinish.ScheduledFinishDate.Value);
				for (int i = 0; i < Tasks.Count; i++) {
					GanttControlTask currentTask = Tasks[i];
					currentTask.ScheduledStartDate = CalcStartDate(currentTask.ScheduledFinishDate, currentTask.ScheduledDuration + delta);
					currentTask.ScheduledFinishDate = CalcFinishDate(currentTask.ScheduledStartDate, currentTask.ScheduledDuration);
					BaseSetNodeValue(currentTask.Node, ChartMappings.StartDateFieldName, currentTask.ScheduledStartDate, true, false);
					BaseSetNodeValue(currentTask.Node, ChartMappings.FinishDateFieldName, currentTask.ScheduledFinishDate, true, false);
				}
			}
			else {
				// Later target: each finish is pushed forward by duration plus delta from the
				// start, then the start is recomputed from that finish, so every task moves later
				// by delta.
				TimeSpan? delta = CalcDuration(taskToFinish.ScheduledFinishDate.Value, finishDate);
				for (int i = 0; i < Tasks.Count; i++) {
					GanttControlTask currentTask = Tasks[i];
					currentTask.ScheduledFinishDate = CalcFinishDate(currentTask.ScheduledStartDate, currentTask.ScheduledDuration + delta);
					currentTask.ScheduledStartDate = CalcStartDate(currentTask.ScheduledFinishDate, currentTask.ScheduledDuration);
					BaseSetNodeValue(currentTask.Node, ChartMappings.StartDateFieldName, currentTask.ScheduledStartDate, true, false);
					BaseSetNodeValue(currentTask.Node, ChartMappings.FinishDateFieldName, currentTask.ScheduledFinishDate, true, false);
				}
			}
			CancelLockListChanged();
			LayoutChanged();
		}

		/// <summary>
		/// Places every task at MinChartDateTime with a finish computed from its own duration, as
		/// the starting point for scheduling.
		/// </summary>
		void ResetSchedulings() {
			for (int i = 0; i < Tasks.Count; i++) {
				GanttControlTask currentTask = Tasks[i];
				currentTask.ScheduledStartDate = MinChartDateTime;
				currentTask.ScheduledFinishDate = CalcFinishDate(currentTask.ScheduledStartDate, currentTask.ScheduledDuration);
			}
		}
		#endregion

		void OnSetProgress(GanttControlNode node) {
			// Runs unless the option is explicitly False, so Default counts as enabled. Child
			// progress is zeroed first, then the node's progress value is applied.
			if (OptionsBehavior.UpdateDependentTaskProgress != DefaultBoolean.False) {
				ClearChildrenProgress(node.Nodes);
				OnSetProgressCore(node, (float)Convert.ToDouble(GetProgress(node)));
			}
		}

		void ClearChildrenProgress(GanttControlNodes nodes) {
			// Zeroes progress both in the task object and in the bound data field of each node
			// visited.
			Action<TreeListNode> resetGCNodeTaskProgress = (TreeListNode node) => {
				GanttControlNode gcNode = node as GanttControlNode;
				Tasks[gcNode.Id].Progress = 0;
				BaseSetNodeValue(gcNode, ChartMappings.ProgressFieldName, 0, false, false);
			};

			NodesIterator.DoLocal(resetGCNodeTaskProgress, nodes);
		}

		internal bool IsAllowAutoScheduling {
			// Manual mode returns false without touching the pending flag. Otherwise each read
			// sets shouldScheduleBatchUpdate to whether a lock is held, so a change made during a
			// batch marks a reschedule for EndAutoScheduling and returns false.
			get { return OptionsBehavior.ScheduleMode == Options.ScheduleMode.Manual ? false : !(shouldScheduleBatchUpdate = lockAutoScheduling > 0); }
		}

		void TaskSummaryChanged(GanttControlNode node, GanttControlNode oldParent) {
			// Removes every dependency in both directions. The loops run backward so indices stay
			// valid if a removal shortens the list being walked.
			for (int j = node.Successors.Count - 1; j >= 0; j--) {
				GanttControlNode gcNode = node.Successors[j].Successor;
				InteractiveRemovePredecessor(gcNode, node);
			}

			for (int j = node.Predecessors.Count - 1; j >= 0; j--) {
				InteractiveRemovePredecessor(node, node.Predecessors[j].Predecessor);
			}
		}

		void OnSetStartDate(GanttControlNode node, DateTime? oldValue, DateTime? newValue) {
			if (IsAllowAutoScheduling) {
				// The delta is signed working time: moving a start from Wednesday back to Monday
				// gives minus CalcDuration(Monday, Wednesday). If either value is null, the
				// comparison is false and the forward branch is used.
				TimeSpan? delta = newValue < oldValue ? -ScheduleCalculator.CalcDuration(newValue, oldValue) : ScheduleCalculator.CalcDuration(oldValue, newValue);
				OnStartChangedCore(Tasks[node.Id], delta);
				ViewInfo.RowsInfo.RecreateRows = true;
			}
		}

		void OnSetFinishDate(GanttControlNode node, DateTime? oldValue, DateTime? newValue) {
			if (IsAllowAutoScheduling) {
				TimeSpan? delta = newValue < oldValue ? -ScheduleCalculator.CalcDuration(newValue, oldValue) : ScheduleCalculator.CalcDuration(oldValue, newValue);
				OnFinishChangedCore(Tasks[node.Id], delta);
				ViewInfo.RowsInfo.RecreateRows = true;
			}
		}

		void OnSetDuration(GanttControlNode node, bool increased) {
			if (IsAllowAutoScheduling) {
				OnDurationChangedCore(Tasks[node.Id], increased);
				ViewInfo.RowsInfo.RecreateRows = true;
			}
		}

		void OnSetPredecessor(GanttControlNode node, bool added) {
			if (IsAllowAutoScheduling) {
				GanttControlTask task = Tasks[node.Id];
				// The predecessor count is reset to zero before the change is processed.
				task.PredecessorsCount = 0;
				OnPredecessorChangedCore(task, added);
				ViewInfo.RowsInfo.RecreateRows = true;
			}
		}

		void OnSetSuccessor(GanttControlNode node, bool added) {
			if (IsAllowAutoScheduling) {
				ViewInfo.RowsInfo.RecreateRows = true;
			}
		}

		/// <summary>
		/// Only widens the chart range; comparisons against a null date are false, so tasks without
		/// dates leave it unchanged. Baseline dates count only while baselines are shown.
		/// </summary>
		void UpdateChartStartAndFinish(GanttControlTask task) {
			if (task.ScheduledStartDate < MinChartDateTime)
				MinChartDateTime = task.ScheduledStartDate.Value;
			if (task.ScheduledFinishDate > MaxChartDateTime)
				MaxChartDateTime = task.ScheduledFinishDate.Value;
			if (OptionsView.ShowBaselines) {
				if (task.ScheduledBaselineStartDate < MinChartDateTime)
					MinChartDateTime = task.ScheduledBaselineStartDate.GetValueOrDefault(MinChartDateTime);
				if (task.ScheduledBaselineFinishDate > MaxChartDateTime)
					MaxChartDateTime = task.ScheduledBaselineFinishDate.GetValueOrDefault(MaxChartDateTime);
			}
		}

		protected override void OnAfterAddingNode(TreeListNode node) {
			// When the data and task counts already match, the task exists at node.Id. Otherwise a
			// task is created and inserted at that index, keeping Tasks aligned with node Ids.
			if (!TasksAreLoaded || node.Id == -100001) return;
			GanttControlTask task = null;
			if (Data.DataList.Count == Tasks.Count) {
				task = Tasks[node.Id];
			} else if (node is GanttControlNode) {
				GanttControlNode gNode = (GanttControlNode)node;
				task = this.CreateTask(gNode, true);
				Tasks.Insert(node.Id, task);
				// Outside simple mode, the node's key is registered before its dependencies are
				// built, because dependency parsing resolves keys through keyByNode.
				if (!IsSimpleMode) {
					gNode.Key = GetNodeKey(gNode);
					keyByNode.Add(gNode.Key, gNode);
					CreateDependencies(gNode);
				}
				UpdateChartStartAndFinish(task);
			}
			if (task != null) {
				// Rows added from the data source skip the task-added scheduling; the flag set by
				// OnItemAdding applies to one addition and is then cleared.
				if (!addingFromSource && IsAllowAutoScheduling)
					OnTaskAddedCore(task);
				addingFromSource = false;
				if (node.ParentNode != null) {
					GanttControlTask parentTask = Tasks[node.ParentNode.Id];
					// Setting the parent's count to -1 comes before its task type is recalculated
					// for the new child.
					parentTask.NonScheduledChildCount = -1;
					SchedulingStrategy.CalcTaskType(parentTask);
				}
			}
		}

		protected override void OnItemAdding() {
			addingFromSource = true;
			base.OnItemAdding();
		}

		protected override void OnAfterDeletingNodes(IEnumerable<int> ids) {
			base.OnAfterDeletingNodes(ids);
			// For each deleted node, every linked dependency is removed from the node at its other
			// end and from the shared list. Without DependencySource the list is also swept for
			// any remaining entry that references the node.
			foreach (int id in ids) {
				GanttControlTask task = Tasks[id];
				if (!IsSimpleMode) {
					GanttControlNode node = task.Node;
					this.keyByNode.Remove(task.Node.Key);
					for (int i = 0; i < node.Successors.Count; i++) {
						GanttControlDependency dep = node.Successors[i];
						if (dep != null) {
							dep.Successor.Predecessors.Remove(dep);
							dependencies.Remove(dep);
						}
					}
					for (int i = 0; i < node.Predecessors.Count; i++) {
						GanttControlDependency dep = node.Predecessors[i];
						if (dep != null) {
							dep.Predecessor.Successors.Remove(dep);
							dependencies.Remove(dep);
						}
					}
					if (DependencySource == null) {
						for (int i = dependencies.Count - 1; i > -1; i--) {
							GanttControlDependency dep = dependencies[i];
							if (dep.Successor == node || dep.Predecessor == node)
								dependencies.RemoveAt(i);
						}
					}
				}
				// Tasks are removed in every mode.
				Tasks.RemoveAt(id);
			}
		}

		protected override void InternalDeleteNodeCore(TreeListNode node, bool fromSource) {
			// Only deletions not coming from the data source trigger removal scheduling, and only
			// while auto scheduling is allowed.
			if (!fromSource && IsAllowAutoScheduling) {
				OnTaskRemovedCore(null);
			}
			// The parent is captured before the base deletion detaches the node, then its task
			// type is recalculated after the child is gone.
			TreeListNode parent = node.ParentNode;
			base.InternalDeleteNodeCore(node, fromSource);
			if (parent != null) {
				SchedulingStrategy.CalcTaskType(Tasks[parent.Id]);
			}
		}

		protected override void OnNodeRemoved(TreeListNodes nodes, TreeListNode node) {
			base.OnNodeRemoved(nodes, node);
			// Root-level removals and removals before tasks load are ignored; otherwise the parent
			// task's non-scheduled child count is set to -1.
			if (!TasksAreLoaded || nodes.ParentNode == null) return;
			GanttControlTask task = Tasks[nodes.ParentNode.Id];
			if (task != null) task.NonScheduledChildCount = -1;
		}
	}
}
