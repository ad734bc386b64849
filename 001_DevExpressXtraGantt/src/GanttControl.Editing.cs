/*
 * Handles editing for the Gantt control. Tree-list value writes and source-item changes are routed
 * by field name (start, duration, finish, progress, text, tooltip, predecessors, baseline) to task
 * recalculation and chart refresh. Edits made on the chart enter through the Interactive* methods,
 * which either write the bound cell or update the task directly inside a list-change lock. A
 * predecessor change rebuilds all of the node's dependency objects and their chart infos. A
 * breadth-first search detects dependency loops, and a queue-driven pass schedules tasks from
 * their start dates, moving dates from children up to parents and from predecessors on to
 * successors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Commands;
using DevExpress.XtraTreeList;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraGantt.Ribbon;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
namespace DevExpress.XtraGantt {
	public partial class GanttControl : TreeList, ICommandAwareControl<GanttCommandId>, IServiceProvider, IGanttControl {
		#region Move
		/// <summary>
		/// Parent ids are collected before the base move, because afterwards ParentNode refers to
		/// the new parent. Each old parent's task type is then recalculated, for example for a
		/// summary that lost its last child. A parent that appears twice is recalculated twice.
		/// </summary>
		protected override bool MoveNodesCore(IEnumerable<TreeListNode> sourceNodes, TreeListNode destinationNode, bool modifySource, int position) {
			List<int> list = new List<int>();
			foreach (TreeListNode item in sourceNodes) {
				if (item.ParentNode != null)
					list.Add(item.ParentNode.Id);
			}
			bool canMove = base.MoveNodesCore(sourceNodes, destinationNode, modifySource, position);
			for (int i = 0; i < list.Count; i++) {
				SchedulingStrategy.CalcTaskType(Tasks[list[i]]);
			}
			return canMove;
		}
		#endregion
		#region ServiceColumns
		/// <summary>
		/// Returns true only when the field is one of the mapped service fields, so the caller
		/// knows to update the chart. Scheduling-strategy fields are tested first, so they take
		/// priority over the other mappings.
		/// </summary>
		bool ServiceColumnValueChanged(int id, PropertyDescriptor descriptor) {
			string fieldName = descriptor.Name;
			if (SchedulingStrategy.ValidateFieldName(fieldName)) {
				var task = Tasks[id];
				SchedulingStrategy.Calculate(task, id);
				UpdateChartStartAndFinish(task);
				return true;
			}
			else if (BaselineSchedulingStrategy.ValidateFieldName(fieldName)) {
				BaseLineValueChanged(id);
				return true;
			}
			else if (fieldName == chartMappings.ProgressFieldName) {
				ProgressValueChanged(id);
				return true;
			}
			else if (fieldName == ChartMappings.TextFieldName) {
				TextValueChanged(id);
				return true;
			}
			else if (fieldName == ChartMappings.InteractionTooltipTextFieldName) {
				NameValueChanged(id);
				return true;
			}
			else if (fieldName == ChartMappings.PredecessorsFieldName) {
				PredecessorValueChanged(Tasks[id].Node);
				return true;
			}
			return false;
		}
		void BaseLineValueChanged(int id) {
			BaselineSchedulingStrategy.CalculateBaseline(Tasks[id], id);
		}
		void TextValueChanged(int id) {
			Tasks[id].Text = GetText(id);
		}
		void NameValueChanged(int id) {
			Tasks[id].TooltipText = GetTooltipText(id);
		}
		void ProgressValueChanged(int id) {
			Tasks[id].Progress = CalcProgress(id);
		}
		/// <summary>
		/// Rebuilds the node's links from scratch. Each old dependency is removed from the global
		/// list, from the chart infos and from its predecessor's successor list. CreateDependencies
		/// then reads the links again, and chart infos are created only for the rows from
		/// TopVisibleNodeIndex to the last row info. Does nothing in simple mode.
		/// </summary>
		void PredecessorValueChanged(GanttControlNode node) {
			if (IsSimpleMode)
				return;
			for (int i = 0; i < node.Predecessors.Count; i++) {
				Scheduling.GanttControlDependency predecessor = node.Predecessors[i];
				Dependencies.Remove(predecessor);
				ViewInfo.ChartViewInfo.DependenciesInfo.Remove(info => info.Dependency == predecessor);
				predecessor.Predecessor.Successors.Remove(predecessor);
			}
			node.Predecessors.Clear();
			CreateDependencies(node);
			int firstVisibleIndex = TopVisibleNodeIndex;
			int bottomVisibleIndex = ViewInfo.RowsInfo.Count - 1;
			for (int i = 0; i < node.Predecessors.Count; i++) {
				Scheduling.GanttControlDependency predecessor = node.Predecessors[i];
				UpdateDependencyVisibleIndex(predecessor);
				ViewInfo.ChartViewInfo.CreateDependencyInfo(firstVisibleIndex, bottomVisibleIndex, predecessor, Tasks.UnsafeGetObject);
			}
			InvalidateChart();
		}
		/// <summary>
		/// Does nothing when the column is not bound in the data. With raiseChanged set,
		/// CellValueChanged is raised here because the base write does not raise it.
		/// </summary>
		void BaseSetNodeValue(TreeListNode node, string columnName, object val, bool raiseChanged = false, bool initEdit = false) {
			if (Data.GetDataColumnInfo(columnName) == null)
				return;
			base.SetNodeValue(node, columnName, val, initEdit);
			if (raiseChanged) {
				this.RaiseCellValueChanged(new CellValueChangedEventArgs(Columns[columnName], node, val, false));
			}
		}
		#endregion
		/// <summary>
		/// The raw value is written first and its dependent service writes follow, all between
		/// BeginLockListChanged and CancelLockListChanged.
		/// </summary>
		protected override void SetNodeValue(TreeListNode node, object columnId, object val, bool initEdit) {
			string columnName = Data.GetColumnNameByColumnID(columnId);
			GanttControlNode gNode = node as GanttControlNode;
			if (gNode != null && !CheckNodeServiceValue(gNode, columnName, val))
				return;
			BeginLockListChanged();
			BaseSetNodeValue(node, columnName, val, false, initEdit);
			SetNodeServiceValue(gNode, columnName, val);
			CancelLockListChanged();
		}
		/// <summary>
		/// NewItemNode is skipped. The casts require val to be null or of the column's nullable
		/// type (DateTime? or TimeSpan?); any other type throws InvalidCastException. Several
		/// branches can match one column name, since each is tested independently.
		/// </summary>
		protected virtual void SetNodeServiceValue(GanttControlNode node, string columnName, object val) {
			if (node == null || node == NewItemNode)
				return;
			if (columnName == ChartMappings.StartDateFieldName) {
				SetNodeServiceStart(node, (DateTime?)val);
			}
			if (columnName == ChartMappings.DurationFieldName) {
				SetNodeServiceDuration(node, (TimeSpan?)val);
			}
			if (columnName == ChartMappings.FinishDateFieldName) {
				SetNodeServiceFinish(node, (DateTime?)val);
			}
			if (columnName == ChartMappings.PredecessorsFieldName) {
				// Comparing the predecessor count before and after the rebuild tells
				// OnSetPredecessor whether a link was added.
				var countBefore = node.Predecessors.Count;
				PredecessorValueChanged(node);
				OnSetPredecessor(node, countBefore < node.Predecessors.Count);
			}
			if (columnName == ChartMappings.ProgressFieldName) {
				ProgressValueChanged(node.Id);
				OnSetProgress(node);
			}
			if (columnName == ChartMappings.TextFieldName) {
				TextValueChanged(node.Id);
			}
			if (columnName == ChartMappings.InteractionTooltipTextFieldName) {
				NameValueChanged(node.Id);
			}
			if (BaselineSchedulingStrategy.ValidateFieldName(columnName)) {
				BaseLineValueChanged(node.Id);
			}
		}
		/// <summary>
		/// The result depends on TaskDateChangeMode. In UpdateDuration mode the finish stays and
		/// the recomputed duration is written back; in every other mode the finish is written back
		/// instead. When interactive is set, CellValueChanged is not raised. The old start is kept
		/// so OnSetStartDate, raised only for a ready task, receives both dates.
		/// </summary>
		void SetNodeServiceStart(GanttControlNode node, DateTime? startDate, bool interactive = false) {
			var task = Tasks[node.Id];
			var scheduledStartDateBefore = task.ScheduledStartDate;
			task.ScheduledStartDate = startDate;
			bool save = OptionsBehavior.TaskDateChangeMode != DevExpress.XtraGantt.Options.TaskDateChangeMode.UpdateDuration;
			SchedulingStrategy.StartChanged(task, node.Id, save);
			if (save) {
				BaseSetNodeValue(node, ChartMappings.FinishDateFieldName, task.ScheduledFinishDate, !interactive);
			}
			else {
				BaseSetNodeValue(node, ChartMappings.DurationFieldName, task.ScheduledDuration, !interactive);
			}
			if (node == FocusedNode)
				RefreshCell(node, Columns[ChartMappings.FinishDateFieldName]);
			UpdateChartStartAndFinish(task);
			if (task.IsReady)
				OnSetStartDate(node, scheduledStartDateBefore, startDate);
		}
		/// <summary>
		/// The finish is always recomputed from the new duration and written back. OnSetDuration is
		/// told whether the duration grew; because of lifted comparison, a null on either side
		/// counts as not grown.
		/// </summary>
		void SetNodeServiceDuration(GanttControlNode node, TimeSpan? duration, bool interactive = false) {
			var task = Tasks[node.Id];
			var scheduleDurationBefore = task.ScheduledDuration;
			task.ScheduledDuration = duration;
			SchedulingStrategy.DurationChanged(task, node.Id);
			BaseSetNodeValue(node, ChartMappings.FinishDateFieldName, task.ScheduledFinishDate, !interactive);
			if (node == FocusedNode)
				RefreshCell(node, Columns[ChartMappings.FinishDateFieldName]);
			UpdateChartStartAndFinish(task);
			if (task.IsReady)
				OnSetDuration(node, duration > scheduleDurationBefore);
		}
		/// <summary>
		/// Mirrors SetNodeServiceStart from the finish side: outside UpdateDuration mode the start
		/// is rewritten, otherwise the duration is. CellValueChanged is always raised here.
		/// </summary>
		void SetNodeServiceFinish(GanttControlNode node, DateTime? finishDate) {
			var task = Tasks[node.Id];
			var scheduledFinishDateBefore = task.ScheduledFinishDate;
			bool save = OptionsBehavior.TaskDateChangeMode != DevExpress.XtraGantt.Options.TaskDateChangeMode.UpdateDuration;
			SchedulingStrategy.FinishChanged(task, node.Id, save);
			if (save) {
				BaseSetNodeValue(node, ChartMappings.StartDateFieldName, task.ScheduledStartDate, true);
			}
			else {
				BaseSetNodeValue(node, ChartMappings.DurationFieldName, task.ScheduledDuration, true);
			}
			if (node == FocusedNode)
				RefreshCell(node, Columns[ChartMappings.StartDateFieldName]);
			UpdateChartStartAndFinish(task);
			if (task.IsReady)
				OnSetFinishDate(node, scheduledFinishDateBefore, finishDate);
		}
		/// <summary>
		/// A single shared args object is reused through Init and CleanUp. Returns true when no
		/// handler is attached, and false only if a handler set Cancel.
		/// </summary>
		bool RaiseCustomTaskScheduling(Scheduling.GanttControlTask task) {
			CustomTaskSchedulingEventHandler handler = Events[customTaskScheduling] as CustomTaskSchedulingEventHandler;
			if (handler != null) {
				CustomTaskSchedulingEventArgs args = defaultCustomTaskScheduledArgs.Init(task);
				handler(this, args);
				args.CleanUp();
				return !args.Cancel;
			}
			return true;
		}
		void RaiseCustomTaskProgress(Scheduling.GanttControlTask task) {
			CustomTaskProgressEventHandler handler = Events[customTaskProgress] as CustomTaskProgressEventHandler;
			if (handler != null) {
				CustomTaskProgressEventArgs args = defaultCustomTaskProgressArgs.Init(task);
				handler(this, args);
				args.CleanUp();
			}
		}
		bool CheckNodeServiceValue(GanttControlNode node, string columnName, object value) {
			return true;
		}
		/// <summary>
		/// TryGetValue sets predecessor on every non-null key, to null on a miss, so only the last
		/// non-null parsed key decides the result. That result is its node, or null if the key is
		/// unknown or already a predecessor. Example: with 1 already linked, "1,2" yields node 2,
		/// but "2,1" yields null.
		/// </summary>
		GanttControlNode GetNewPredecessor(GanttControlNode node, object value) {
			IEnumerable dependencys = ParseDependencies(value);
			if (dependencys == null) return null;
			GanttControlNode predecessor = null;
			foreach (object item in dependencys) {
				if (item == null)
					continue;
				if (keyByNode.TryGetValue(item, out predecessor)) {
					for (int i = 0; i < node.Predecessors.Count; i++) {
						Scheduling.GanttControlDependency dependency = node.Predecessors[i];
						if (object.Equals(dependency.Predecessor.Key, item))
							predecessor = null;
					}
				}
			}
			return predecessor;
		}
		/// <summary>
		/// Moving a task needs both the start and finish columns writable. An unbound column counts
		/// as writable, because IsColumnReadOnly returns false when no column info is found.
		/// </summary>
		internal bool AllowMoveTask(GanttControlNode node) {
			return IsNodeValid(node) && !IsColumnReadOnly(chartMappings.StartDateFieldName) && !IsColumnReadOnly(chartMappings.FinishDateFieldName);
		}
		bool IsNodeValid(GanttControlNode node) {
			if (node == null)
				return false;
			return true;
		}
		internal bool AllowChangedTaskProgress(GanttControlNode node) {
			return IsNodeValid(node) && !IsColumnReadOnly(ChartMappings.ProgressFieldName);
		}
		internal bool AllowResizeTask(GanttControlNode node) {
			return IsNodeValid(node) && !IsColumnReadOnly(ChartMappings.FinishDateFieldName);
		}
		bool IsColumnReadOnly(string fieldName) {
			DevExpress.XtraTreeList.Data.DataColumnInfo info = GetDataColumnInfo(fieldName);
			return info != null ? info.ReadOnly : false;
		}
		/// <summary>
		/// Row infos are rebuilt after the editor value is committed, so the chart reflects the
		/// posted value.
		/// </summary>
		protected override void PostEditor(bool causeValidation) {
			base.PostEditor(causeValidation);
			RefreshRowsInfo();
		}
		/// <summary>
		/// Ignored until tasks are loaded. The key check uses reference inequality on object, so an
		/// equal boxed key held in a different instance also takes this path and simply re-adds the
		/// same key. A null or unnamed descriptor means no single field is known, so no
		/// field-specific update runs.
		/// </summary>
		protected override void OnSourceItemChanged(int id, PropertyDescriptor descriptor) {
			base.OnSourceItemChanged(id, descriptor);
			if (!TasksAreLoaded)
				return;
			Scheduling.GanttControlTask task = Tasks[id];
			object newKey = GetNodeKey(task.Node);
			if (!IsSimpleMode && newKey != task.Node.Key) {
				keyByNode.Remove(task.Node.Key);
				task.Node.Key = newKey;
				keyByNode.Add(newKey, task.Node);
			}
			if (descriptor == null || string.IsNullOrEmpty(descriptor.Name)) return;
			if (ServiceColumnValueChanged(id, descriptor)) {
				ViewInfo.UpdateChart();
			}
		}
		/// <summary>
		/// The stored value is a percentage: 50 becomes 0.5. Null or non-IConvertible values give
		/// 0; a string that is not numeric makes Convert.ToDecimal throw.
		/// </summary>
		float CalcProgress(int id) {
			object res = GetProgress(id);
			if (res is IConvertible) 
				return (float)Convert.ToDecimal(res) / 100f;
			return 0;
		}
		/// <summary>
		/// Legacy schedule mode disables manual mode regardless of ScheduleMode.
		/// </summary>
		internal bool IsManualMode { get { return !OptionsBehavior.LegacyScheduleMode && OptionsBehavior.ScheduleMode == Options.ScheduleMode.Manual; } }
		/// <summary>
		/// In manual mode this is plain subtraction, and a null operand gives null. Otherwise
		/// finishDate must be non-null. For finishes before year 1900, if the work computed forward
		/// from DateTime.MinValue would end after the given finish, the start is clamped to
		/// DateTime.MinValue so the backward calculation cannot run past the earliest date.
		/// </summary>
		internal DateTime? CalcStartDate(DateTime? finishDate, TimeSpan? duration) {
			if (IsManualMode)
				return finishDate - duration;
			if (finishDate.Value.Year < 1900) {
				var calculatedFinish = ScheduleCalculator.CalcFinishDate(DateTime.MinValue, duration);
				if (calculatedFinish > finishDate)
					return DateTime.MinValue;
			}
			return ScheduleCalculator.CalcStartDate(finishDate, duration);
		}
		/// <summary>
		/// Manual mode uses raw date subtraction; otherwise ScheduleCalculator decides the span.
		/// </summary>
		internal TimeSpan? CalcDuration(DateTime? startDate, DateTime? finishDate) {
			if (IsManualMode)
				return finishDate - startDate;
			return ScheduleCalculator.CalcDuration(startDate, finishDate);
		}
		/// <summary>
		/// Same split as CalcDuration: raw addition in manual mode, ScheduleCalculator otherwise.
		/// </summary>
		internal DateTime? CalcFinishDate(DateTime? startDate, TimeSpan? duration) {
			if (IsManualMode)
				return startDate + duration;
			return ScheduleCalculator.CalcFinishDate(startDate, duration);
		}
		/// <summary>
		/// When the strategy accepts the start field name, the change goes through the normal cell
		/// write, so SetNodeValue runs the service logic, and EndCurrentEdit commits it. Otherwise
		/// the task is updated directly and, being interactive, no CellValueChanged is raised.
		/// </summary>
		internal void InteractiveSetStart(GanttControlNode node, DateTime? startDate) {
			if (SchedulingStrategy.ValidateFieldName(ChartMappings.StartDateFieldName)) {
				SetRowCellValue(node, ChartMappings.StartDateFieldName, startDate);
				EndCurrentEdit();
				return;
			}
			BeginLockListChanged();
			SetNodeServiceStart(node, startDate, true);
			CancelLockListChanged();
		}
		internal void InteractiveSetDuration(GanttControlNode node, TimeSpan? duration) {
			if (SchedulingStrategy.ValidateFieldName(ChartMappings.DurationFieldName)) {
				SetRowCellValue(node, ChartMappings.DurationFieldName, duration);
				EndCurrentEdit();
				return;
			}
			BeginLockListChanged();
			SetNodeServiceDuration(node, duration, true);
			CancelLockListChanged();
		}
		internal void InteractiveSetProgress(GanttControlNode node, float progress) {
			// The inverse of CalcProgress: 0.25 is stored as 25.
			SetRowCellValue(node, ChartMappings.ProgressFieldName, progress * 100.0f);
			EndCurrentEdit();
		}
		/// <summary>
		/// Links are stored either as rows in a separate dependency source or in the task's
		/// predecessor column. In the source branch, the new row gets the successor key, the
		/// predecessor key, the type and a zero lag; any descriptor that is null is skipped.
		/// EndNewRowEdit runs even when no row was created, and the early return skips the shared
		/// OnSetPredecessor call at the end.
		/// </summary>
		internal void InteractiveSetPredecessor(GanttControlNode predecessor, GanttControlNode node, DependencyType dependencyType = DependencyType.FinishToStart) {
			if (DependencySource != null) {
				lockDependencyListChanged = true;
				object item = DependencyDataController._AddNewRow();
				if (item != null) {
					DependencyDataController.SuccIdDescriptor?.SetValue(item, node.GetValue(TreeListMappings.KeyFieldName));
					DependencyDataController.PredIdDescriptor?.SetValue(item, predecessor.GetValue(TreeListMappings.KeyFieldName));
					DependencyDataController.DependencyTypeDescriptor?.SetValue(item, dependencyType);
					DependencyDataController.LagDescriptor?.SetValue(item, TimeSpan.Zero);
					PredecessorValueChanged(node);
					BeginLockListChanged();
					OnSetPredecessor(node, true);
					CancelLockListChanged();
				}
				DependencyDataController.EndNewRowEdit();
				lockDependencyListChanged = false;
				return;
			}
			else {
				DataColumnInfo info = Data.GetDataColumnInfo(ChartMappings.PredecessorsFieldName);
				if (info == null)
					return;
				object value = node.GetValue(ChartMappings.PredecessorsFieldName);
				Type itemType = info.Type;
				// For a text column, the key is appended after the separator found in the existing
				// text; if the text is empty, the new value is just the key.
				if (itemType == typeof(string)) {
					var strValue = value as string;
					string sep = string.Empty;
					if (strValue != null && strValue != string.Empty)
						sep = TryToFindSeparator(strValue).ToString();
					string newValue = strValue + sep + predecessor.Key;
					BaseSetNodeValue(node, ChartMappings.PredecessorsFieldName, newValue, true);
					PredecessorValueChanged(node);
				}
				else {
					IList list = value as IList;
					if (list != null && !list.IsReadOnly) {
						list.Add(predecessor.Key);
						PredecessorValueChanged(node);
						// Assumes the rebuild appended the new link as the last entry of
						// Dependencies, so the requested type is set on it.
						Dependencies[Dependencies.Count - 1].Type = dependencyType;
					}
				}
			}
			BeginLockListChanged();
			OnSetPredecessor(node, true);
			CancelLockListChanged();
		}
		internal void InteractiveRemovePredecessor(GanttControlNode node, GanttControlNode predecessor) {
			if (DependencySource != null) {
				if (DependencyDataController.ListSource != null) {
					// The position in Dependencies is used as the index into ListSource, so both
					// lists must keep the same order.
					int index = Dependencies.FindIndex(
						candidate => candidate.Successor == node && candidate.Predecessor == predecessor);
					if (index < 0)
						return;
					DependencyDataController.ListSource.RemoveAt(index);
					// An IBindingList raises its own change notification. For any other list,
					// Dependencies and the node's links are updated here.
					if (!(DependencyDataController.ListSource is IBindingList)) {
						Dependencies.RemoveAt(index);
						PredecessorValueChanged(node);
					}
					BeginLockListChanged();
					OnSetPredecessor(node, false);
					CancelLockListChanged();
				}
			}
			else {
				DataColumnInfo info = Data.GetDataColumnInfo(ChartMappings.PredecessorsFieldName);
				if (info == null)
					return;
				object value = node.GetValue(ChartMappings.PredecessorsFieldName);
				IEnumerable dependencies = ParseDependencies(value);
				object predValue = predecessor.Key;
				Type itemType = info.Descriptor.PropertyType;
				if (itemType == typeof(string)) {
					if (value != null) {
						string strValue = (string)value;
						char sep = TryToFindSeparator(strValue);
						string val = predValue.ToString();
						// The text is split at the separator and only entries equal to the key are
						// dropped. This way "1,2,3" minus 2 leaves "1,3" with no doubled separator.
						strValue = string.Join(sep.ToString(), strValue.Split(sep).Where(part => part.Trim() != val));
						// Writing through the cell runs SetNodeValue, which rebuilds the node's
						// links from the new text.
						SetRowCellValue(node, ChartMappings.PredecessorsFieldName, strValue);
						EndCurrentEdit();
					}
				}
				else {
					IList list = dependencies as IList;
					if (list != null && !list.IsReadOnly) {
						list.Remove(predecessor.Key);
						PredecessorValueChanged(node);
						BeginLockListChanged();
						OnSetPredecessor(node, false);
						CancelLockListChanged();
					}
				}
			}
		}
		Queue<int> CreateGanttControlTaskQueue() {
			return new Queue<int>();
		}
		/// <summary>
		/// Reports true when the two nodes are the same, when checkExisted is set and they are
		/// already directly linked in either direction, or when a search starting at dependentNode
		/// reaches node. dependentNode must not be null, because its Id seeds the search.
		/// </summary>
		internal bool CheckDependencyMakesLoop(GanttControlNode node, GanttControlNode dependentNode, DependencyType type = DependencyType.FinishToStart, bool checkExisted = false) {
			if (node == null)
				return false;
			counter++;
			if (object.Equals(node, dependentNode))
				return true;
			if (checkExisted) {
				for (int i = 0; i < node.Predecessors.Count; i++) {
					if (object.Equals(node.Predecessors[i].Predecessor, dependentNode))
						return true;
				}
				for (int i = 0; i < node.Successors.Count; i++) {
					if (object.Equals(node.Successors[i].Successor, dependentNode))
						return true;
				}
			}
			HashSet<int> visited = new HashSet<int>();
			Queue<int> queue = CreateGanttControlTaskQueue();
			queue.Enqueue(dependentNode.Id);
			return CheckDependencyLoopCore(queue, node, visited);
		}
		/// <summary>
		/// Ids are marked visited when queued, so each task enters the queue at most once per
		/// search.
		/// </summary>
		void AddInTaskQueue(int id, Queue<int> queue, HashSet<int> visited) {
			if (visited.Contains(id))
				return;
			visited.Add(id);
			queue.Enqueue(id);
		}
		/// <summary>
		/// Each dequeued task is checked against parentNode, then its child queue is searched
		/// recursively with the same visited set. After that, its successors, its children and the
		/// successors of each ancestor are queued, because a summary's successors also follow its
		/// children. Reaching parentNode as an ancestor also counts as a loop. Ancestors are marked
		/// visited without being queued.
		/// </summary>
		bool CheckDependencyLoopCore(Queue<int> queue, GanttControlNode parentNode, HashSet<int> visited) {
			while (queue.Count > 0) {
				Scheduling.GanttControlTask task = Tasks[queue.Dequeue()];
				GanttControlNode node = task.Node;
				if (node == parentNode || CheckDependencyLoopCore(GetTaskQueue(task.Node.Nodes), parentNode, visited))
					return true;
				for (int i = 0; i < node.Successors.Count; i++) {
					AddInTaskQueue(node.Successors[i].Successor.Id, queue, visited);
				}
				for (int i = 0; i < node.Nodes.Count; i++) {
					AddInTaskQueue(node.Nodes[i].Id, queue, visited);
				}
				for (GanttControlNode n = node.ParentNode; n != null; n = n.ParentNode) {
					for (int i = 0; i < n.Successors.Count; i++) {
						AddInTaskQueue(n.Successors[i].Successor.Id, queue, visited);
					}
					if (n == parentNode)
						return true;
					if (!visited.Contains(n.Id))
						visited.Add(n.Id);
				}
			}
			return false;
		}
		#region ScheduleFromStart
		/// <summary>
		/// A leaf is independent when it has no predecessors. A summary is independent only when it
		/// has no predecessors itself and at least one child subtree is independent. Example: a
		/// summary without links whose children all have predecessors gives false.
		/// </summary>
		bool GetNodeHasIndependentNodes(GanttControlNode node) {
			if (node.HasChildren) {
				for (int i = 0; i < node.Nodes.Count; i++) {
					if (GetNodeHasIndependentNodes(node.Nodes[i]))
						return node.Predecessors.Count == 0;
				}
				return false;
			}
			return node.Predecessors.Count == 0;
		}
		/// <summary>
		/// A topological pass over one sibling level. NonScheduledChildCount and PredecessorsCount
		/// act as remaining-work counters and must be set before the call. It is seeded with
		/// independent nodes whose Id is not negative, and a task is finished only once all of its
		/// children are.
		/// </summary>
		void ScheduleFromStartDateCore(GanttControlNodes nodes) {
			if (nodes.Count == 0)
				return;
			Queue<int> queue = CreateGanttControlTaskQueue();
			for (int i = 0; i < nodes.Count; i++) {
				GanttControlNode node = nodes[i];
				if (GetNodeHasIndependentNodes(node) && node.Id >= 0)
					queue.Enqueue(node.Id);
			}
			while (queue.Count > 0) {
				Scheduling.GanttControlTask task = Tasks[queue.Dequeue()];
				// The children's starts are first pushed to no earlier than the parent's, then
				// that level is scheduled recursively. The recursion can bring the counter to
				// zero, so the same iteration then finishes the task.
				if (task.NonScheduledChildCount > 0) {
					_LazyUpdateChildrenStart(task);
					ScheduleFromStartDateCore(task.Node.Nodes);
				}
				if (task.NonScheduledChildCount == 0) {
					_LazyUpdateStartFinish(task);
					_PostTaskValues(task);
					// Going from 0 to -1 marks the task done, so the check for zero above cannot
					// match it again.
					task.NonScheduledChildCount--;
					if (task.Node.ParentNode != null) {
						Scheduling.GanttControlTask taskParent = Tasks[task.Node.ParentNode.Id];
						if (--taskParent.NonScheduledChildCount == 0)
							queue.Enqueue(taskParent.Node.Id);
					}
					// A successor's start is only ever moved later, to the date computed for that
					// dependency. It is queued when its last pending predecessor finishes, which
					// is when the count is 1 just before the decrement.
					for (int i = 0; i < task.Node.Successors.Count; i++) {
						Scheduling.GanttControlDependency successor = task.Node.Successors[i];
						Scheduling.GanttControlTask successorTask = Tasks[successor.Successor.Id];
						DateTime? startDate = CalcStartDate(successor);
						if (successorTask.ScheduledStartDate < startDate)
							_UpdateTaskStartDate(successorTask, startDate);
						if (successorTask.PredecessorsCount == 1)
							queue.Enqueue(successorTask.Node.Id);
						successorTask.PredecessorsCount--;
					}
				}
			}
		}
		/// <summary>
		/// Only moves children later, never earlier, so each child starts no earlier than its
		/// parent.
		/// </summary>
		void _LazyUpdateChildrenStart(Scheduling.GanttControlTask task) {
			for (int i = 0; i < task.Node.Nodes.Count; i++) {
				Scheduling.GanttControlTask child = Tasks[task.Node.Nodes[i].Id];
				if (child.ScheduledStartDate < task.ScheduledStartDate)
					_UpdateTaskStartDate(child, task.ScheduledStartDate);
			}
		}
		/// <summary>
		/// A summary spans from its earliest child start to its latest child finish; for example,
		/// children 1–3 and 2–5 give 1–5. The start is applied first because it recomputes the
		/// finish from the old duration; the finish update then overwrites that finish and
		/// recomputes the duration. Leaves are left unchanged.
		/// </summary>
		void _LazyUpdateStartFinish(Scheduling.GanttControlTask task) {
			GanttControlNode node = task.Node;
			if (!node.HasChildren)
				return;
			DateTime? startDate = DateTime.MaxValue;
			DateTime? finishDate = DateTime.MinValue;
			for (int i = 0; i < node.Nodes.Count; i++) {
				Scheduling.GanttControlTask child = Tasks[node.Nodes[i].Id];
				if (startDate > child.ScheduledStartDate)
					startDate = child.ScheduledStartDate;
				if (finishDate < child.ScheduledFinishDate)
					finishDate = child.ScheduledFinishDate;
			}
			if (task.ScheduledStartDate != startDate)
				_UpdateTaskStartDate(task, startDate);
			if (task.ScheduledFinishDate != finishDate)
				_UpdateTaskFinishDate(task, finishDate);
		}
		/// <summary>
		/// Keeps start, duration and finish consistent: the duration is held and the finish is
		/// recomputed.
		/// </summary>
		void _UpdateTaskStartDate(Scheduling.GanttControlTask task, DateTime? startDate) {
			task.ScheduledStartDate = startDate;
			DateTime? finishDate = CalcFinishDate(task.ScheduledStartDate, task.ScheduledDuration);
			task.ScheduledFinishDate = finishDate;
		}
		/// <summary>
		/// The start is held, and the duration is recomputed to match the new finish.
		/// </summary>
		void _UpdateTaskFinishDate(Scheduling.GanttControlTask task, DateTime? finishDate) {
			task.ScheduledFinishDate = finishDate;
			TimeSpan? duration = CalcDuration(task.ScheduledStartDate, finishDate);
			task.ScheduledDuration = duration;
		}
		#endregion
	}
}
