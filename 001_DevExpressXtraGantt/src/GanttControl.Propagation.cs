/*
 * Keeps a Gantt tree's scheduled dates and progress consistent after edits, and keeps the splitter
 * between the task list and the chart in place. A start, finish, duration or predecessor change
 * first shifts the task's children. It then calls _ScheduleDependentTasks. That picks the tasks to
 * start from, lets _SimulateTraversal decrement the per-task NonScheduledChildCount and
 * PredecessorsCount counters for tasks reachable without them, and lets _BreadthFirstTraversal
 * move children and successors and write each finished task back through _PostTaskValues. Progress
 * code spreads a percentage over leaf tasks in timeline order and rolls duration-weighted averages
 * up to summary tasks. The splitter position is clamped, stored with its ratio to the width, and
 * adjusted on resize according to FixedPanel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Commands;
using DevExpress.XtraEditors;
using DevExpress.XtraGantt.Scheduling;
using DevExpress.XtraTreeList;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGantt.Ribbon;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraTreeList.Internal.Operations;
using DevExpress.XtraTreeList.Nodes;
namespace DevExpress.XtraGantt {
	public partial class GanttControl : TreeList, DevExpress.Utils.Commands.ICommandAwareControl<GanttCommandId>, IServiceProvider, XtraEditors.IGanttControl {
		#region IGantt changes
		/// <summary>
		/// Snapshots the three scheduled values before raising the custom scheduling event and
		/// restores them when RaiseCustomTaskScheduling returns false, so a handler's edits are
		/// kept only when it returns true. The result is then written to the mapped start, finish
		/// and duration fields. The task is marked ready only when both dates exist.
		/// </summary>
		void _PostTaskValues(GanttControlTask task) {
			DateTime? scheduledStartDate = task.ScheduledStartDate;
			DateTime? scheduledFinishDate = task.ScheduledFinishDate;
			TimeSpan? scheduledDuration = task.ScheduledDuration;
			if(!RaiseCustomTaskScheduling(task)) {
				task.ScheduledStartDate = scheduledStartDate;
				task.ScheduledFinishDate = scheduledFinishDate;
				task.ScheduledDuration = scheduledDuration;
			}
			BaseSetNodeValue(task.Node, ChartMappings.StartDateFieldName, task.ScheduledStartDate, true);
			BaseSetNodeValue(task.Node, ChartMappings.FinishDateFieldName, task.ScheduledFinishDate, true);
			BaseSetNodeValue(task.Node, ChartMappings.DurationFieldName, task.ScheduledDuration, true);
			UpdateChartStartAndFinish(task);
			task.IsReady = task.ScheduledStartDate.HasValue && task.ScheduledFinishDate.HasValue;
		}
		/// <summary>
		/// Gives the successor start implied by one dependency, using the predecessor's and
		/// successor's current scheduled values. FinishToStart runs the predecessor finish through
		/// CalcFinishDate and back through CalcStartDate with the successor's duration.
		/// FinishToFinish and StartToFinish pass the predecessor's finish or start to
		/// CalcStartDate. StartToStart copies the predecessor start. Any other type leaves
		/// DateTime.MinValue, which callers treat as no constraint.
		/// </summary>
		DateTime? CalcStartDate(GanttControlDependency dependency) { 
			var pred = Tasks[dependency.Predecessor.Id];
			var succ = Tasks[dependency.Successor.Id];
			DateTime? result = new DateTime?(DateTime.MinValue);
			switch(dependency.Type) {
				case DependencyType.FinishToStart:
					var pStart = CalcFinishDate(pred.ScheduledFinishDate, succ.ScheduledDuration);
					result = CalcStartDate(pStart, succ.ScheduledDuration);
					break;
				case DependencyType.FinishToFinish:
					result = CalcStartDate(pred.ScheduledFinishDate, succ.ScheduledDuration);
					break;
				case DependencyType.StartToFinish:
					result = CalcStartDate(pred.ScheduledStartDate, succ.ScheduledDuration);
					break;
				case DependencyType.StartToStart:
					result = pred.ScheduledStartDate;
					break;
			}
			// A lag adjusts the result by going forward and back with durations that differ by the
			// lag. For a 3-day successor with lag -1 day, the start is backed off from the finish
			// by 4 days, which moves it earlier. With a positive lag, the lag is added on the
			// forward step instead, which moves the start later.
			if(dependency.Lag < TimeSpan.Zero)
				result = CalcStartDate(CalcFinishDate(result, succ.ScheduledDuration), succ.ScheduledDuration - dependency.Lag);
			if(dependency.Lag > TimeSpan.Zero)
				result = CalcStartDate(CalcFinishDate(result, succ.ScheduledDuration + dependency.Lag), succ.ScheduledDuration);
			return result;
		}
		/// <summary>
		/// The order matters: the simulation pass must consume the counters of unaffected tasks
		/// before the real traversal starts from the locked tasks. Otherwise parents and successors
		/// would wait for counts that never reach zero.
		/// </summary>
		void _ScheduleDependentTasks(GanttControlTask task, bool moveRight) {
			var lockedNodeList = _BuildLockedNodeList(task);
			_SimulateTraversal(Nodes, lockedNodeList);
			Queue<int> queue = CreateGanttControlTaskQueue();
			for(int i = 0; i < lockedNodeList.Count; i++) {
				queue.Enqueue(lockedNodeList[i]);
			}
			_BreadthFirstTraversal(queue, moveRight);
		}
		/// <summary>
		/// For a summary task, collects the descendants that have a successor outside the summary,
		/// adding one entry per such dependency. If there are none, or the task is a leaf, the task
		/// itself is the only start point.
		/// </summary>
		List<int> _BuildLockedNodeList(GanttControlTask task) {
			List<int> nodeList = new List<int>();
			GanttControlNode node = task.Node;
			if(node.HasChildren) {
				using(DefaultNodesIterator iterator = new DefaultNodesIterator()) {
					iterator.Prepare(node.Nodes);
					while(iterator.MoveInOrder()) {
						var itNode = (GanttControlNode)iterator.Current;
						for(int i = 0; i < itNode.Successors.Count; i++) {
							var s = itNode.Successors[i];
							if(!s.Successor.HasAsParent(node)) {
								nodeList.Add(s.Predecessor.Id);
							}
						}
					}
				}
				if(nodeList.Count == 0)
					nodeList.Add(node.Id);
			}
			else {
				nodeList.Add(node.Id);
			}
			return nodeList;
		}
		/// <summary>
		/// Performs the same counter bookkeeping as _BreadthFirstTraversal without touching dates.
		/// It starts from nodes with a non-negative id that GetNodeHasIndependentNodes accepts, and
		/// never enqueues a locked id, so locked tasks and everything waiting on them are left for
		/// the real pass.
		/// </summary>
		void _SimulateTraversal(GanttControlNodes nodes, List<int> lockedNodes) {
			if(nodes.Count == 0) {
				return;
			}
			Queue<int> queue = CreateGanttControlTaskQueue();
			for(int i = 0; i < nodes.Count; i++) {
				GanttControlNode node = nodes[i];
				if(node.Id >= 0 && GetNodeHasIndependentNodes(node) && !lockedNodes.Contains(node.Id)) {
					queue.Enqueue(node.Id);
				}
			}
			while(queue.Count > 0) {
				GanttControlTask task = Tasks[queue.Dequeue()];
				// Children are settled first by recursion. If that brings the count to zero, the
				// next check completes this task in the same iteration.
				if(task.NonScheduledChildCount > 0) {
					_SimulateTraversal(task.Node.Nodes, lockedNodes);
				}
				if(task.NonScheduledChildCount == 0) {
					// Dropping the count to -1 marks the task done, so it can never match zero
					// again and be processed twice.
					task.NonScheduledChildCount--;
					if(task.Node.ParentNode != null) {
						GanttControlTask parent = Tasks[task.Node.ParentNode.Id];
						if((--parent.NonScheduledChildCount == 0) && !lockedNodes.Contains(parent.Node.Id)) {
							queue.Enqueue(parent.Node.Id);
						}
					}
					for(int i = 0; i < task.Node.Successors.Count; i++) {
						GanttControlDependency dependency = task.Node.Successors[i];
						GanttControlTask successorTask = Tasks[dependency.Successor.Id];
						// A count of 1 before the decrement means this was the successor's last
						// pending predecessor.
						if(successorTask.PredecessorsCount == 1 && !lockedNodes.Contains(successorTask.Node.Id)) {
							queue.Enqueue(successorTask.Node.Id);
						}
						successorTask.PredecessorsCount--;
					}
				}
			}
		}
		/// <summary>
		/// Processes tasks whose predecessors and children are all settled. Dates only move when a
		/// constraint demands it, and each task is posted once, when its child count reaches zero.
		/// </summary>
		void _BreadthFirstTraversal(Queue<int> queue, bool moveRight) {
			while(queue.Count > 0) {
				GanttControlTask task = Tasks[queue.Dequeue()];
				if(task.NonScheduledChildCount > 0) {
					Queue<int> qChildren = CreateGanttControlTaskQueue();
					for(int i = 0; i < task.Node.Nodes.Count; i++) {
						GanttControlTask child = Tasks[task.Node.Nodes[i].Id];
						// When moving right, a child is only pushed later, to the parent's start.
						// Otherwise its start is recomputed from the parent and its predecessors,
						// which may move it earlier.
						if(moveRight) {
							if(child.ScheduledStartDate < task.ScheduledStartDate) {
								_UpdateTaskStartDate(child, task.ScheduledStartDate);
							}
						}
						else {
							_UpdateTaskStartDate(child, _FindTaskStartDate(child, true));
						}
						// Only children without pending predecessors seed the nested pass; the
						// others are reached later through successor links.
						if(child.PredecessorsCount == 0) {
							qChildren.Enqueue(child.Node.Id);
						}
					}
					_BreadthFirstTraversal(qChildren, moveRight);
				}
				if(task.NonScheduledChildCount == 0) {
					_LazyUpdateStartFinish(task);
					_PostTaskValues(task);
					task.NonScheduledChildCount--;
					if(task.Node.ParentNode != null) {
						GanttControlTask parent = Tasks[task.Node.ParentNode.Id];
						if(--parent.NonScheduledChildCount == 0) {
							queue.Enqueue(parent.Node.Id);
						}
					}
					for(int i = 0; i < task.Node.Successors.Count; i++) {
						GanttControlDependency dependency = task.Node.Successors[i];
						GanttControlTask successorTask = Tasks[dependency.Successor.Id];
						DateTime? date = CalcStartDate(dependency);
						// Same rule as for children: moving right only delays the successor when
						// the dependency requires a later start. Otherwise the start is recomputed
						// from all of its predecessors.
						if(moveRight) {
							if(successorTask.ScheduledStartDate < date) {
								_UpdateTaskStartDate(successorTask, date);
							}
						}
						else {
							_UpdateTaskStartDate(successorTask, _FindTaskStartDate(successorTask, false));
						}
						if(successorTask.PredecessorsCount == 1) {
							queue.Enqueue(successorTask.Node.Id);
						}
						successorTask.PredecessorsCount--;
					}
				}
			}
		}
		/// <summary>
		/// Returns the latest of the parent's start (when checkParent is set) and each dependency's
		/// implied start, ignoring a dependency that points back to the task itself. A null date
		/// compares false and is skipped. If nothing beats DateTime.MinValue, MinChartDateTime is
		/// used. With checkParent set, the task must have a parent node.
		/// </summary>
		DateTime? _FindTaskStartDate(GanttControlTask task, bool checkParent = true) {
			DateTime? maxDate = new DateTime?(DateTime.MinValue);
			if(checkParent) {
				DateTime? parentDate = Tasks[task.Node.ParentNode.Id].ScheduledStartDate;
				if(maxDate < parentDate) maxDate = parentDate;
			}
			for(int i = 0; i < task.Node.Predecessors.Count; i++) {
				GanttControlDependency dependency = task.Node.Predecessors[i];
				GanttControlTask predecessorTask = Tasks[dependency.Predecessor.Id];
				if(task != predecessorTask) {
					DateTime? dependencyStart = CalcStartDate(dependency);
					if(maxDate < dependencyStart) {
						maxDate = dependencyStart;
					}
				}
			}
			if(maxDate == DateTime.MinValue)
				maxDate = MinChartDateTime;
			return maxDate;
		}
		#endregion
		void OnStartChangedCore(GanttControlTask task, TimeSpan? delta) {
			OnStartFinishChangedCore(task, delta);
		}
		void OnFinishChangedCore(GanttControlTask task, TimeSpan? delta) {
			OnStartFinishChangedCore(task, delta);
		}
		/// <summary>
		/// The whole subtree is shifted by the same delta first, so propagation starts from
		/// children that already moved with their parent. Propagation here only pushes later.
		/// </summary>
		void OnStartFinishChangedCore(GanttControlTask task, TimeSpan? delta) {
			_LazyModeChildrenStart(task, delta);
			_ScheduleDependentTasks(task, true);
		}
		/// <summary>
		/// A longer duration can only push dependents later; a shorter one lets them be recomputed
		/// and pulled earlier.
		/// </summary>
		void OnDurationChangedCore(GanttControlTask task, bool increased) {
			_ScheduleDependentTasks(task, increased);
		}
		/// <summary>
		/// The task's own start is recomputed from its predecessors alone, without the parent. An
		/// added predecessor then only pushes dependents later, while a removed one lets them move
		/// earlier.
		/// </summary>
		void OnPredecessorChangedCore(GanttControlTask task, bool added) {
			_UpdateTaskStartDate(task, _FindTaskStartDate(task, false));
			_ScheduleDependentTasks(task, added);
		}
		void OnTaskAddedCore(GanttControlTask task) {
		}
		void OnTaskRemovedCore(GanttControlTask parent) {
		}
		/// <summary>
		/// Shifts every descendant, depth first, by delta while keeping its duration. A negative
		/// delta backs the start off the finish by duration minus delta. A positive delta goes
		/// forward from the start by duration plus delta and then back by duration.
		/// </summary>
		void _LazyModeChildrenStart(GanttControlTask task, TimeSpan? delta) {
			GanttControlNode node = task.Node;
			for(int i = 0; i < node.Nodes.Count; i++) {
				GanttControlNode child = node.Nodes[i];
				var ctask = Tasks[child.Id];
				DateTime? start;
				if(delta < TimeSpan.Zero)
					start = ScheduleCalculator.CalcStartDate(ctask.ScheduledFinishDate, ctask.ScheduledDuration - delta);
				else {
					var finish = ScheduleCalculator.CalcFinishDate(ctask.ScheduledStartDate, ctask.ScheduledDuration + delta);
					start = ScheduleCalculator.CalcStartDate(finish, ctask.ScheduledDuration);
				}
				_UpdateTaskStartDate(ctask, start);
				_LazyModeChildrenStart(ctask, delta);
			}
		}
		Queue<int> GetTaskQueue(IEnumerable<XtraTreeList.Nodes.TreeListNode> nodes) {
			Queue<int> q = CreateGanttControlTaskQueue();
			foreach(TreeListNode node in nodes) {
				q.Enqueue(node.Id);
			}
			return q;
		}
		#region Progress
		/// <summary>
		/// Progress is held as a fraction and written to the mapped field as a percentage, so 0.25
		/// is stored as 25, after the custom progress event has had a chance to change it.
		/// </summary>
		void SetProgress(GanttControlTask task, float value) {
			task.Progress = value;
			RaiseCustomTaskProgress(task);
			BaseSetNodeValue(task.Node, ChartMappings.ProgressFieldName, task.Progress * 100, true);
		}
		/// <summary>
		/// Sets each summary node's progress to the duration-weighted average of its leaves, for
		/// the whole tree when node is null. Example: leaves of 2 days at 50% and 6 days at 0% give
		/// 1/8 = 0.125. The given node itself is also updated.
		/// </summary>
		void UpdateSummaryProgressCore(GanttControlNode node) {
			GanttControlNodes nodes = node == null ? Nodes : node.Nodes;
			using(DefaultNodesIterator iterator = new DefaultNodesIterator()) {
				iterator.Prepare(nodes);
				while(iterator.MoveInOrder()) {
					var itNode = (GanttControlNode)iterator.Current;
					if(itNode.HasChildren) {
						long totalDuration = 0;
						long totalComplete = 0;
						CalcTotalDurationAndComplete(itNode, ref totalDuration, ref totalComplete);
						float progress = (float)((double)totalComplete / (double)totalDuration);
						SetProgress(Tasks[itNode.Id], progress);
					}
				}
			}
			if(node != null) {
				long totalDuration = 0;
				long totalComplete = 0;
				CalcTotalDurationAndComplete(node, ref totalDuration, ref totalComplete);
				float progress = (float)((double)totalComplete / (double)totalDuration);
				SetProgress(Tasks[node.Id], progress);
			}
		}
		/// <summary>
		/// The incoming value is a percentage and is converted to a fraction. It is spread over the
		/// node's leaves, and then summary nodes inside the subtree are recomputed. Finally every
		/// ancestor up to the root is recomputed from its leaves.
		/// </summary>
		void OnSetProgressCore(GanttControlNode node, float value) {
			value = value / 100;
			var nodeProcess = Tasks[node.Id];
			nodeProcess.Progress = value;
			UpdateChildrenProgress(node, value);
			long totalDurationTicks = 0;
			long totalCompleteTicks = 0;
			var parentList = new List<GanttControlNode>();
			Action<TreeListNode> fetchParentNode = (child) => {
				if(child.HasChildren)
					parentList.Add((GanttControlNode)child);
			};
			node.GanttControl.NodesIterator.DoLocal(fetchParentNode, node.Nodes);
			// Deepest summaries are handled first, so each parent averages children whose progress
			// was already recomputed.
			var nodes = parentList.OrderBy(current => -current.Level);
			foreach(var parent in nodes) {
				totalDurationTicks = totalCompleteTicks = 0;
				for(int i = 0; i < parent.Nodes.Count; i++) {
					var child = Tasks[parent.Nodes[i].Id];
					long taskDuration = CalcTotalDuration(child.Node);
					totalDurationTicks += taskDuration;
					// A child summary is weighted by the total of its leaf durations, not by its
					// own scheduled duration.
					totalCompleteTicks += (long)((double)taskDuration * child.Progress);
				}
				value = (float)((double)totalCompleteTicks / (double)totalDurationTicks);
				SetProgress(Tasks[parent.Id], value);
			}
			for(var parent = node.ParentNode; parent != null; parent = parent.ParentNode) {
				totalDurationTicks = totalCompleteTicks = 0;
				CalcTotalDurationAndComplete(parent, ref totalDurationTicks, ref totalCompleteTicks);
				value = (float)((double)totalCompleteTicks / (double)totalDurationTicks);
				SetProgress(Tasks[parent.Id], value);
			}
		}
		/// <summary>
		/// Sums leaf durations recursively, ignoring summary durations. Reading Value on a leaf
		/// without a duration throws InvalidOperationException.
		/// </summary>
		long CalcTotalDuration(GanttControlNode node) {
			long r = 0;
			if(!node.HasChildren) {
				return Tasks[node.Id].ScheduledDuration.Value.Ticks;
			}
			for(int i = 0; i < node.Nodes.Count; i++) {
				r += CalcTotalDuration(node.Nodes[i]);
			}
			return r;
		}
		/// <summary>
		/// Like CalcTotalDuration, but a missing duration counts as zero, and each leaf's completed
		/// ticks are accumulated as well.
		/// </summary>
		void CalcTotalDurationAndComplete(GanttControlNode node, ref long totalDuration, ref long totalComplete) {
			if(!node.HasChildren) {
				var p = Tasks[node.Id];
				totalDuration += p.ScheduledDuration.GetValueOrDefault().Ticks;
				totalComplete += (long)((double)p.ScheduledDuration.GetValueOrDefault().Ticks * p.Progress);
				return;
			}
			for(int i = 0; i < node.Nodes.Count; i++) {
				CalcTotalDurationAndComplete(node.Nodes[i], ref totalDuration, ref totalComplete);
			}
		}
		/// <summary>
		/// Fills leaves in timeline order until the target amount of work is reached. Each leaf
		/// gets a start event keyed id+1 and a finish event keyed -id-1; the +1 keeps the two keys
		/// for id 0 distinct. Example, treating CalcDuration as elapsed days: A runs days 0–4 and B
		/// runs days 2–6, so the total is 8 and 50% gives a target of 4. After the start of A, the
		/// start of B uses 2 and leaves 2. At A's finish the 4 days run since day 2 exceed the
		/// remaining 2, so A gets (2+1)/4 and B gets (0+1)/4.
		/// </summary>
		void UpdateChildrenProgress(GanttControlNode node, float val) {
			var dict = new Dictionary<int, GanttControlTask>();
			long duration = 0L;
			Action<TreeListNode> fetch = (child) => {
				if(!child.HasChildren) {
					var p = Tasks[child.Id];
					dict.Add(child.Id + 1, p);
					dict.Add((-child.Id) - 1, p);
					duration += p.ScheduledDuration.Value.Ticks;
				}
			};
			node.GanttControl.NodesIterator.DoLocal(fetch, node.Nodes);
			// Positive keys sort by start date and negative keys by finish date, so both kinds of
			// event share one timeline.
			IEnumerable<KeyValuePair<int, GanttControlTask>> pointers = dict.OrderBy(pair => pair.Key > 0 ? pair.Value.ScheduledStartDate : pair.Value.ScheduledFinishDate);
			foreach(var leaf in dict.Values.Distinct().ToList())
				SetProgress(leaf, 0f);
			var startedTasks = new List<GanttControlTask>();
			long actualProgress, targetProgress = (long)(duration * Convert.ToDouble(val.ToString()));
			DateTime current = DateTime.MinValue;
			foreach(var pair in pointers) {
				var pInstant = pair.Key > 0 ? pair.Value.ScheduledStartDate : pair.Value.ScheduledFinishDate;
				if(startedTasks.Count > 0) {
					// Work done since the previous event is the number of running tasks times the
					// elapsed interval.
					actualProgress = startedTasks.Count * CalcDuration(current, pInstant).Value.Ticks;
				}
				else {
					actualProgress = 0;
				}
				if(pair.Key > 0) {
					if(targetProgress > actualProgress) {
						targetProgress -= actualProgress;
					}
					else {
						// The target falls inside the last interval: each running task gets its
						// time up to the previous event plus an equal share of what remains,
						// divided by its duration.
						for(var i = 0; i < startedTasks.Count; i++) {
							var t = startedTasks[i];
							double r = CalcDuration(t.ScheduledStartDate, current).Value.Ticks + (double)targetProgress / (double)startedTasks.Count;
							val = (float)(r / t.ScheduledDuration.Value.Ticks);
							SetProgress(t, val);
						}
						return;
					}
					startedTasks.Add(pair.Value);
				}
				else {
					if(targetProgress > actualProgress) {
						targetProgress -= actualProgress;
						// The target passed this finish, so the task is complete and leaves the
						// running set.
						SetProgress(pair.Value, 1f);
					}
					else {
						for(var i = 0; i < startedTasks.Count; i++) {
							var t = startedTasks[i];
							double r = CalcDuration(t.ScheduledStartDate, current).Value.Ticks + (double)targetProgress / (double)startedTasks.Count;
							val = (float)(r / t.ScheduledDuration.Value.Ticks);
							SetProgress(t, val);
						}
						return;
					}
					startedTasks.Remove(pair.Value);
				}
				current = pInstant.Value;
			}
		}
		#endregion
		#region splitter
		[Category(CategoryName.Layout), DefaultValue(200), DescriptionAttribute("Gets or sets the position of the splitter that separates the task list and chart."),
XtraSerializableProperty]
		public int SplitterPosition {
			get { return splitterPositionCore; }
			// An unchanged value is ignored. The Changing event can cancel the change, and an
			// accepted value is clamped. The ratio to the width is stored for proportional
			// resizing.
			set {
				if(value == splitterPositionCore) {
					return;
				}
				if(OnSplitterPositionChanging(value)) {
					splitterPositionCore = ValidateSplitterPosition(value);
					splitterPositionRatioCore = (float)splitterPositionCore / (float)Width;
					LayoutChanged();
					OnSplitterPositionChanged();
				}
			}
		}
		protected virtual bool OnSplitterPositionChanging(int value) {
			return RaiseSplitterPositionChanging(new SplitterPositionChangingEventArgs(SplitterPosition, value));
		}
		protected virtual void OnSplitterPositionChanged() {
			RaiseSplitterPositionChanged(EventArgs.Empty);
		}
		/// <summary>
		/// Clamps between the padding, plus the vertical scrollbar width on the left in
		/// right-to-left layout, and the client width minus the padding, minus the scrollbar on the
		/// right otherwise. With a padding of 10, width 500 and a visible 17-pixel scrollbar in
		/// left-to-right layout, the range is 10 to 473.
		/// </summary>
		internal int ValidateSplitterPosition(int position) {
			int min = GanttSplitterViewInfo.SplitterPadding + (IsRightToLeft && ScrollInfo.VScrollVisible ? ScrollInfo.VScrollWidth : 0);
			if(position < min) {
				return min;
			}
			int max = ClientSize.Width - GanttSplitterViewInfo.SplitterPadding - (!IsRightToLeft && ScrollInfo.VScrollVisible ? ScrollInfo.VScrollWidth : 0);
			if(position > max) {
				return max;
			}
			return position;
		}
		[Category(CategoryName.Options), DescriptionAttribute("Provides access to options of the splitter that separates the task list and chart."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
		public GanttControlOptionsSplitter OptionsSplitter {
			get { return optionsSplitter; }
		}
		protected virtual GanttControlOptionsSplitter CreateOptionsSplitter() {
			return new GanttControlOptionsSplitter(this);
		}
		bool ShouldSerializeOptionsSplitter() { return OptionsSplitter.ShouldSerializeCore(this); }
		void ResetOptionsSplitter() { OptionsSplitter.Reset(); }
		/// <summary>
		/// A PanelVisibility change also forces the scroll bars to be recalculated; any option
		/// change refreshes the UI commands.
		/// </summary>
		protected internal virtual void OnOptionsSplitterChanged(object sender, DevExpress.Utils.Controls.BaseOptionChangedEventArgs e) {
			switch(e.Name) {
				case "PanelVisibility":
					ScrollInfo.needRecalScrollBar = true;
					LayoutChanged();
					break;
				case "FixedPanel":
				case "SplitterThickness":
					LayoutChanged();
					break;
			}
			UpdateUICommandsOnIdle();
		}
		/// <summary>
		/// Before a width change is applied, the splitter is moved by CalcSplitDelta. If the ratio
		/// is still zero, it is first computed against the new width.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
			if(Bounds.Width != width) {
				if(splitterPositionRatioCore == 0.0f) {
					splitterPositionRatioCore = (float)splitterPositionCore / (float)width;
				}
				splitterPositionCore += CalcSplitDelta(Bounds.Width, width);
			}
			base.SetBoundsCore(x, y, width, height, specified);
		}
		/// <summary>
		/// With no fixed panel the change is split by the ratio: a 0.4 ratio and a width going from
		/// 500 to 600 move the splitter by 40. With the chart fixed, the list absorbs the whole
		/// 100. Any other setting keeps the position.
		/// </summary>
		int CalcSplitDelta(int oldWidth, int width) {
			if(OptionsSplitter.FixedPanel == GanttFixedPanel.None) {
				return (int)((width - oldWidth) * splitterPositionRatioCore);
			}
			else if(OptionsSplitter.FixedPanel == GanttFixedPanel.Chart) {
				return (width - oldWidth);
			}
			return 0;
		}
		[DXCategory(CategoryName.Behavior), DescriptionAttribute("Fires before the splitter changes its position. Allows you to cancel the action.")]
		public event SplitterPositionChangingEventHandler SplitterPositionChanging {
			add { Events.AddHandler(splitterPositionChanging, value); }
			remove { Events.RemoveHandler(splitterPositionChanging, value); }
		}
		[DXCategory(CategoryName.Behavior), DescriptionAttribute("Fires after the splitter changes its position.")]
		public event EventHandler SplitterPositionChanged {
			add { Events.AddHandler(splitterPositionChanged, value); }
			remove { Events.RemoveHandler(splitterPositionChanged, value); }
		}
		/// <summary>
		/// Returns true unless a handler set Cancel.
		/// </summary>
		protected bool RaiseSplitterPositionChanging(SplitterPositionChangingEventArgs e) {
			SplitterPositionChangingEventHandler handler = (SplitterPositionChangingEventHandler)Events[splitterPositionChanging];
			if(handler != null) {
				handler(this, e);
			}
			return !e.Cancel;
		}
		protected void RaiseSplitterPositionChanged(EventArgs e) {
			EventHandler handler = (EventHandler)Events[splitterPositionChanged];
			if(handler != null) {
				handler(this, e);
			}
		}
		#endregion
	}
}
