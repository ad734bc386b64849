// Stand-in for DevExpress XtraGantt's scheduling types: tasks and dependencies of the Gantt control, the work week
// and exception rules, the work-time calculator and the task scheduling strategies (which of start, finish and
// duration is derived from the other two).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGantt.Exceptions;
using DevExpress.XtraGantt.Scheduling;

namespace DevExpress.XtraGantt
{
    public enum DependencyType { FinishToStart, StartToStart, FinishToFinish, StartToFinish }
    public enum GanttChartItemType { Task, SummaryTask, Milestone, DependencyEditingPointLeft, DependencyEditingPointRight, TextLabel, Dependency }
}

namespace DevExpress.XtraGantt.Scheduling
{
    public enum WorkDayOfWeek { Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday }

    /// <summary>The scheduling state of one node: its scheduled dates, progress and the counters of a scheduling pass.</summary>
    public class GanttControlTask
    {
        int pass = -1, predecessorsCount, nonScheduledChildCount;
        public GanttControlTask(GanttControlNode node) { Node = node; }
        public GanttControlNode Node { get; internal set; }
        public string Text { get; set; }
        public string TooltipText { get; set; }
        public float Progress { get; set; }
        public DateTime? ScheduledStartDate { get; set; }
        public DateTime? ScheduledFinishDate { get; set; }
        public TimeSpan? ScheduledDuration { get; set; }
        public DateTime? ScheduledBaselineStartDate { get; set; }
        public DateTime? ScheduledBaselineFinishDate { get; set; }
        public TimeSpan? ScheduledBaselineDuration { get; set; }
        public bool VisibleInTimeline { get; set; }
        public bool IsReady { get; set; }
        public GanttChartItemType Type { get; set; }
        /// <summary>Predecessors not yet scheduled in the current pass (starts at the number of predecessors).</summary>
        public int PredecessorsCount { get { EnsurePass(); return predecessorsCount; } set { EnsurePass(); predecessorsCount = value; } }
        /// <summary>Children not yet scheduled in the current pass (starts at the number of children).</summary>
        public int NonScheduledChildCount { get { EnsurePass(); return nonScheduledChildCount; } set { EnsurePass(); nonScheduledChildCount = value; } }
        void EnsurePass()
        {
            int current = Node?.GanttControl?.SchedulingPass ?? 0;
            if (pass == current) return;
            pass = current;
            predecessorsCount = Node?.Predecessors.Count ?? 0;
            nonScheduledChildCount = Node?.Nodes.Count ?? 0;
        }
    }

    /// <summary>A link between two tasks: its type and lag.</summary>
    public class GanttControlDependency
    {
        public GanttControlDependency(GanttControlNode predecessor, GanttControlNode successor) { Predecessor = predecessor; Successor = successor; }
        public GanttControlNode Predecessor { get; }
        public GanttControlNode Successor { get; }
        public DependencyType Type { get; set; }
        public TimeSpan Lag { get; set; }
        public int PredecessorVisibleIndex { get; set; } = -1;
        public int SuccessorVisibleIndex { get; set; } = -1;
    }

    public class WorkTime
    {
        public WorkTime(TimeSpan start, TimeSpan finish) { Start = start; Finish = finish; }
        public TimeSpan Start { get; }
        public TimeSpan Finish { get; }
    }

    /// <summary>The working hours of each day of the week (by default Monday to Friday, 8:00-12:00 and 13:00-17:00).</summary>
    public class WorkWeekRule
    {
        readonly GanttControl owner;
        readonly Dictionary<WorkDayOfWeek, List<WorkTime>> days = new Dictionary<WorkDayOfWeek, List<WorkTime>>();
        public WorkWeekRule(GanttControl owner)
        {
            this.owner = owner;
            foreach (WorkDayOfWeek d in Enum.GetValues(typeof(WorkDayOfWeek))) days[d] = new List<WorkTime>();
            Reset();
        }
        static readonly WorkTime[] DefaultTimes = { new WorkTime(TimeSpan.FromHours(8), TimeSpan.FromHours(12)), new WorkTime(TimeSpan.FromHours(13), TimeSpan.FromHours(17)) };
        void Reset()
        {
            foreach (var d in days.Keys.ToList())
            {
                days[d].Clear();
                if (d != WorkDayOfWeek.Saturday && d != WorkDayOfWeek.Sunday) days[d].AddRange(DefaultTimes);
            }
        }
        public IList<WorkTime> GetWorkTimes(WorkDayOfWeek day) => days[day].AsReadOnly();
        public void SetWorkTimes(WorkDayOfWeek day, params WorkTime[] times)
        {
            days[day].Clear();
            days[day].AddRange(times.OrderBy(t => t.Start));
            owner?.OnWorkWeekRuleChanged(day);
        }
        public bool ShouldSerialize()
        {
            foreach (var pair in days)
            {
                bool workday = pair.Key != WorkDayOfWeek.Saturday && pair.Key != WorkDayOfWeek.Sunday;
                var expected = workday ? DefaultTimes : new WorkTime[0];
                if (pair.Value.Count != expected.Length) return true;
                for (int i = 0; i < expected.Length; i++) if (pair.Value[i].Start != expected[i].Start || pair.Value[i].Finish != expected[i].Finish) return true;
            }
            return false;
        }
    }
}

namespace DevExpress.XtraGantt.Exceptions
{
    /// <summary>Days taken out of (or, with work times, put into) the regular work week.</summary>
    public class ExceptionRule
    {
        public ExceptionRule(DateTime startDate, DateTime endDate) { StartDate = startDate.Date; EndDate = endDate.Date; }
        public DateTime StartDate { get; }
        public DateTime EndDate { get; }
        /// <summary>Working hours on these days; none means the days are free.</summary>
        public List<WorkTime> WorkTimes { get; } = new List<WorkTime>();
        public bool Contains(DateTime day) => day.Date >= StartDate && day.Date <= EndDate;
    }

    public class ExceptionRuleCollection : Collection<ExceptionRule>
    {
        readonly GanttControl owner;
        public ExceptionRuleCollection(GanttControl owner) { this.owner = owner; }
        protected override void InsertItem(int index, ExceptionRule item) { base.InsertItem(index, item); owner?.OnExceptionRuleCollectionChanged(CollectionChangedAction.Add, item); }
        protected override void RemoveItem(int index) { var item = this[index]; base.RemoveItem(index); owner?.OnExceptionRuleCollectionChanged(CollectionChangedAction.Remove, item); }
        protected override void SetItem(int index, ExceptionRule item) { base.SetItem(index, item); owner?.OnExceptionRuleCollectionChanged(CollectionChangedAction.Changed, item); }
        protected override void ClearItems() { base.ClearItems(); owner?.OnExceptionRuleCollectionChanged(CollectionChangedAction.Remove, null); }
    }
}

namespace DevExpress.XtraGantt.Internal.Scheduling
{
    /// <summary>Start, duration and finish of a task as scheduled.</summary>
    public class GanttTaskSchedulingInfo
    {
        public GanttTaskSchedulingInfo(DateTime start, TimeSpan duration, DateTime finish) { Start = start; Duration = duration; Finish = finish; }
        public DateTime Start { get; }
        public TimeSpan Duration { get; }
        public DateTime Finish { get; }
    }

    /// <summary>Date arithmetic in working time: durations count only the work hours of the work week and exceptions.</summary>
    public class ScheduleCalculator
    {
        const int MaxDays = 366 * 200;
        WorkWeekRule workWeek;
        ExceptionRuleCollection exceptions;
        public ScheduleCalculator(WorkWeekRule workWeek, ExceptionRuleCollection exceptions) { SetRules(workWeek, exceptions); }
        public void SetRules(WorkWeekRule workWeek, ExceptionRuleCollection exceptions) { this.workWeek = workWeek; this.exceptions = exceptions; }

        IList<WorkTime> WorkTimes(DateTime day)
        {
            var rule = exceptions?.LastOrDefault(e => e.Contains(day));
            if (rule != null) return rule.WorkTimes;
            return workWeek.GetWorkTimes((WorkDayOfWeek)(int)day.DayOfWeek);
        }
        bool HasWorkTime() => Enum.GetValues(typeof(WorkDayOfWeek)).Cast<WorkDayOfWeek>().Any(d => workWeek.GetWorkTimes(d).Count > 0);

        public DateTime? CalcFinishDate(DateTime? start, TimeSpan? duration)
        {
            if (start == null || duration == null) return null;
            if (duration.Value < TimeSpan.Zero) return CalcStartDate(start, -duration);
            if (duration.Value == TimeSpan.Zero) return start;
            if (!HasWorkTime()) return start + duration;
            var remaining = duration.Value;
            var t = start.Value;
            var day = t.Date;
            for (int i = 0; i < MaxDays; i++)
            {
                foreach (var w in WorkTimes(day))
                {
                    var from = day + w.Start; var to = day + w.Finish;
                    if (t >= to) continue;
                    var s = t > from ? t : from;
                    var available = to - s;
                    if (remaining <= available) return s + remaining;
                    remaining -= available;
                }
                if (day >= DateTime.MaxValue.Date) return DateTime.MaxValue;
                day = day.AddDays(1);
                t = day;
            }
            return start + duration;
        }

        public DateTime? CalcStartDate(DateTime? finish, TimeSpan? duration)
        {
            if (finish == null || duration == null) return null;
            if (duration.Value < TimeSpan.Zero) return CalcFinishDate(finish, -duration);
            if (duration.Value == TimeSpan.Zero) return finish;
            if (!HasWorkTime()) return finish - duration;
            var remaining = duration.Value;
            var t = finish.Value;
            // A finish at midnight ends the day before.
            var day = t.TimeOfDay == TimeSpan.Zero && t > DateTime.MinValue ? t.Date.AddDays(-1) : t.Date;
            for (int i = 0; i < MaxDays; i++)
            {
                foreach (var w in WorkTimes(day).Reverse())
                {
                    var from = day + w.Start; var to = day + w.Finish;
                    if (t <= from) continue;
                    var e = t < to ? t : to;
                    var available = e - from;
                    if (remaining <= available) return e - remaining;
                    remaining -= available;
                }
                if (day <= DateTime.MinValue.Date) return DateTime.MinValue;
                t = day;
                day = day.AddDays(-1);
            }
            return finish - duration;
        }

        public TimeSpan? CalcDuration(DateTime? start, DateTime? finish)
        {
            if (start == null || finish == null) return null;
            if (finish < start) return -CalcDuration(finish, start);
            if (!HasWorkTime()) return finish - start;
            DateTime s = start.Value, f = finish.Value;
            if (s.Date == f.Date) return WorkBetween(s.Date, s, f);
            // First and last day in part; the whole days between by whole weeks, then the exception days among them.
            var total = WorkBetween(s.Date, s, s.Date.AddDays(1)) + WorkBetween(f.Date, f.Date, f);
            var first = s.Date.AddDays(1);
            int days = (int)(f.Date - first).TotalDays;
            if (days <= 0) return total;
            var weekTotal = TimeSpan.Zero;
            foreach (WorkDayOfWeek d in Enum.GetValues(typeof(WorkDayOfWeek))) weekTotal += RegularDay(d);
            total += TimeSpan.FromTicks(weekTotal.Ticks * (days / 7));
            for (int k = 0; k < days % 7; k++) total += RegularDay((WorkDayOfWeek)(int)first.AddDays(k).DayOfWeek);
            var last = f.Date.AddDays(-1);
            var exceptionDays = new HashSet<DateTime>();
            if (exceptions != null)
                foreach (var rule in exceptions)
                    for (var d = rule.StartDate < first ? first : rule.StartDate; d <= rule.EndDate && d <= last; d = d.AddDays(1)) exceptionDays.Add(d);
            foreach (var d in exceptionDays) total += WorkBetween(d, d, d.AddDays(1)) - RegularDay((WorkDayOfWeek)(int)d.DayOfWeek);
            return total;
        }

        TimeSpan RegularDay(WorkDayOfWeek day)
        {
            var total = TimeSpan.Zero;
            foreach (var w in workWeek.GetWorkTimes(day)) total += w.Finish - w.Start;
            return total;
        }

        TimeSpan WorkBetween(DateTime day, DateTime start, DateTime finish)
        {
            var total = TimeSpan.Zero;
            foreach (var w in WorkTimes(day))
            {
                var from = day + w.Start; var to = day + w.Finish;
                var s = from > start ? from : start;
                var e = to < finish ? to : finish;
                if (e > s) total += e - s;
            }
            return total;
        }
    }
}

namespace DevExpress.XtraGantt.Base.Scheduling
{
    /// <summary>Reads a task's dates from its row and derives the one that is not mapped (or, when all three are,
    /// the finish) from the other two, in working time.</summary>
    public abstract class TaskSchedulingStrategyBase
    {
        protected TaskSchedulingStrategyBase(GanttControl owner) { Owner = owner; }
        protected GanttControl Owner { get; }
        bool IsBaseline => Owner != null && Owner.IsBaselineSchedulingStrategy(this);
        string StartField => IsBaseline ? Owner.ChartMappings.BaselineStartDateFieldName : Owner.ChartMappings.StartDateFieldName;
        string FinishField => IsBaseline ? Owner.ChartMappings.BaselineFinishDateFieldName : Owner.ChartMappings.FinishDateFieldName;
        string DurationField => IsBaseline ? Owner.ChartMappings.BaselineDurationFieldName : Owner.ChartMappings.DurationFieldName;
        bool IsMapped(string field) => Owner != null && !string.IsNullOrEmpty(field) && Owner.GetDataColumnInfo(field) != null;

        public virtual bool ValidateFieldName(string fieldName)
        {
            if (Owner == null || string.IsNullOrEmpty(fieldName)) return false;
            return (fieldName == StartField && IsMapped(StartField)) || (fieldName == FinishField && IsMapped(FinishField)) || (fieldName == DurationField && IsMapped(DurationField));
        }

        protected DateTime? ReadDate(int id, string field)
        {
            if (!IsMapped(field)) return null;
            var v = Owner.GetTaskValue(id, field);
            if (v == null || v is DBNull) return null;
            if (v is DateTime d) return d;
            try { return Convert.ToDateTime(v, System.Globalization.CultureInfo.InvariantCulture); } catch (FormatException) { return null; } catch (InvalidCastException) { return null; }
        }
        protected TimeSpan? ReadDuration(int id, string field)
        {
            if (!IsMapped(field)) return null;
            var v = Owner.GetTaskValue(id, field);
            if (v == null || v is DBNull) return null;
            if (v is TimeSpan t) return t;
            if (v is string s) return TimeSpan.TryParse(s, System.Globalization.CultureInfo.InvariantCulture, out var parsed) ? parsed : (TimeSpan?)null;
            try { return TimeSpan.FromDays(Convert.ToDouble(v, System.Globalization.CultureInfo.InvariantCulture)); } catch (FormatException) { return null; } catch (InvalidCastException) { return null; }
        }

        /// <summary>Which of the three values this strategy derives.</summary>
        protected abstract string DerivedField { get; }

        void Derive(ref DateTime? start, ref DateTime? finish, ref TimeSpan? duration, string derived)
        {
            if (derived == "Start" && finish != null && duration != null) start = Owner.CalcStartDate(finish, duration);
            else if (derived == "Duration" && start != null && finish != null) duration = Owner.CalcDuration(start, finish);
            else if (derived == "Finish" && start != null && duration != null) finish = Owner.CalcFinishDate(start, duration);
            else if (start != null && duration != null && finish == null) finish = Owner.CalcFinishDate(start, duration);
            else if (start != null && finish != null && duration == null) duration = Owner.CalcDuration(start, finish);
            else if (finish != null && duration != null && start == null) start = Owner.CalcStartDate(finish, duration);
        }

        public virtual void Calculate(GanttControlTask task, int id)
        {
            if (Owner == null) return;
            DateTime? start = ReadDate(id, StartField), finish = ReadDate(id, FinishField);
            TimeSpan? duration = ReadDuration(id, DurationField);
            Derive(ref start, ref finish, ref duration, DerivedField);
            task.ScheduledStartDate = start; task.ScheduledFinishDate = finish; task.ScheduledDuration = duration;
            CalcTaskType(task);
        }

        public virtual void CalculateBaseline(GanttControlTask task, int id)
        {
            if (Owner == null) return;
            DateTime? start = ReadDate(id, StartField), finish = ReadDate(id, FinishField);
            TimeSpan? duration = ReadDuration(id, DurationField);
            Derive(ref start, ref finish, ref duration, DerivedField);
            task.ScheduledBaselineStartDate = start; task.ScheduledBaselineFinishDate = finish; task.ScheduledBaselineDuration = duration;
        }

        /// <summary>The start has changed: either keep the duration and move the finish, or keep the finish and change the duration.</summary>
        public virtual void StartChanged(GanttControlTask task, int id, bool saveDuration)
        {
            if (Owner == null) return;
            if (saveDuration) task.ScheduledFinishDate = Owner.CalcFinishDate(task.ScheduledStartDate, task.ScheduledDuration);
            else task.ScheduledDuration = Owner.CalcDuration(task.ScheduledStartDate, task.ScheduledFinishDate);
        }

        /// <summary>The finish (already written to the row) has changed: either keep the duration and move the start, or change the duration.</summary>
        public virtual void FinishChanged(GanttControlTask task, int id, bool saveDuration)
        {
            if (Owner == null) return;
            var finish = ReadDate(id, FinishField) ?? task.ScheduledFinishDate;
            task.ScheduledFinishDate = finish;
            if (saveDuration) task.ScheduledStartDate = Owner.CalcStartDate(finish, task.ScheduledDuration);
            else task.ScheduledDuration = Owner.CalcDuration(task.ScheduledStartDate, finish);
        }

        public virtual void DurationChanged(GanttControlTask task, int id)
        {
            if (Owner == null) return;
            task.ScheduledFinishDate = Owner.CalcFinishDate(task.ScheduledStartDate, task.ScheduledDuration);
            CalcTaskType(task);
        }

        /// <summary>A task with children is a summary, one of zero duration a milestone, any other a task.</summary>
        public virtual void CalcTaskType(GanttControlTask task)
        {
            if (task == null) return;
            if (task.Node != null && task.Node.HasChildren) task.Type = GanttChartItemType.SummaryTask;
            else if (task.ScheduledDuration == TimeSpan.Zero) task.Type = GanttChartItemType.Milestone;
            else task.Type = GanttChartItemType.Task;
        }
    }

    /// <summary>Start derived from finish and duration.</summary>
    public class TaskStartSchedulingStrategy : TaskSchedulingStrategyBase { public TaskStartSchedulingStrategy(GanttControl owner) : base(owner) { } protected override string DerivedField => "Start"; }
    /// <summary>Start, finish and duration all mapped: the finish follows start and duration.</summary>
    public class TaskSchedulingStrategy : TaskSchedulingStrategyBase { public TaskSchedulingStrategy(GanttControl owner) : base(owner) { } protected override string DerivedField => "Finish"; }
    /// <summary>Finish derived from start and duration.</summary>
    public class TaskFinishSchedulingStrategy : TaskSchedulingStrategyBase { public TaskFinishSchedulingStrategy(GanttControl owner) : base(owner) { } protected override string DerivedField => "Finish"; }
    /// <summary>Duration derived from start and finish.</summary>
    public class TaskDurationSchedulingStrategy : TaskSchedulingStrategyBase { public TaskDurationSchedulingStrategy(GanttControl owner) : base(owner) { } protected override string DerivedField => "Duration"; }
    /// <summary>Fewer than two of start, finish and duration are mapped: nothing is computed.</summary>
    public class TaskSchedulingStrategyDefault : TaskSchedulingStrategyBase
    {
        public static readonly TaskSchedulingStrategyDefault Default = new TaskSchedulingStrategyDefault();
        TaskSchedulingStrategyDefault() : base(null) { }
        protected override string DerivedField => null;
        public override bool ValidateFieldName(string fieldName) => false;
    }
}
