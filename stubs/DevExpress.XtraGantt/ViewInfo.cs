// Stand-in for DevExpress XtraGantt's view info and chart item types: the layout of the chart (dates to x positions,
// rows, dependency infos), the chart item base with its hot/pressed states and animations, appearances, hit tests,
// the look-and-feel of chart elements (plain sizes, no skin images) and the range-control item interface.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Drawing.Animation;
using DevExpress.XtraGantt.Internal;
using DevExpress.XtraGantt.Scheduling;

namespace DevExpress.XtraGantt
{
    public class GanttChartItemAppearance : AppearanceObject { }
    public class GanttChartTaskAppearance : GanttChartItemAppearance { }
    public class GanttChartTaskFrozenAppearance : GanttChartTaskAppearance { }
}

namespace DevExpress.XtraGantt.Internal
{
    public enum GanttRangeControlClientItemType { Task, SummaryTask, Milestone }

    /// <summary>A chart item as the range control shows it.</summary>
    public interface IGanttRangeControlClientItem
    {
        GanttRangeControlClientItemType Type { get; }
        object Task { get; }
        int VisibleIndex { get; }
        DateTime Start { get; }
        DateTime Finish { get; }
        Color Color { get; }
        double Progress { get; }
    }

    /// <summary>The look of the chart elements: a plain minimum size per element, no skin images.</summary>
    public class GanttChartElementsLookAndFeel
    {
        readonly Dictionary<string, SkinElement> elements = new Dictionary<string, SkinElement>();
        SkinElement Element(string name, int width, int height)
        {
            if (!elements.TryGetValue(name, out var e)) elements[name] = e = new SkinElement(name, new Size(width, height));
            return e;
        }
        public SkinElement GetSkinElement(GanttChartItemType type)
        {
            switch (type)
            {
                case GanttChartItemType.SummaryTask: return Element("SummaryTask", 0, 8);
                case GanttChartItemType.Milestone: return Element("Milestone", 12, 12);
                case GanttChartItemType.DependencyEditingPointLeft: return Element("DependencyEditingPointLeft", 8, 8);
                case GanttChartItemType.DependencyEditingPointRight: return Element("DependencyEditingPointRight", 8, 8);
                case GanttChartItemType.TextLabel: return Element("TextLabel", 0, 0);
                case GanttChartItemType.Dependency: return Element("Dependency", 1, 1);
                default: return Element("Task", 0, 14);
            }
        }
        public SkinElement GetBaselineSkinElement(GanttChartItemType type) => type == GanttChartItemType.Milestone ? Element("MilestoneBaseline", 8, 8) : Element("Baseline", 0, 4);
        public Size GetTaskElementMinSize(GraphicsCache cache, GanttChartItemType type) => GetSkinElement(type).MinSize;
        public Size GetTaskElementMinSize(GraphicsCache cache, SkinElement element) => element?.MinSize ?? Size.Empty;
        public int GetEditingPointIndentLeft(float scaleFactor) => (int)Math.Round(2 * scaleFactor);
        public int GetEditingPointIndentRight(float scaleFactor) => (int)Math.Round(2 * scaleFactor);
        public int GetTaskToTextIndent(float scaleFactor) => (int)Math.Round(4 * scaleFactor);
    }
}

namespace DevExpress.XtraGantt.ViewInfo
{
    public static class GanttSplitterViewInfo
    {
        /// <summary>Least width kept on either side of the splitter.</summary>
        public const int SplitterPadding = 20;
    }

    public class GanttViewInfo
    {
        public GanttViewInfo(GanttControl owner) { Owner = owner; RowsInfo = new GanttRowsInfo(owner); ChartViewInfo = new GanttChartViewInfo(owner); }
        public GanttControl Owner { get; }
        public GanttRowsInfo RowsInfo { get; }
        public GanttChartViewInfo ChartViewInfo { get; }
        /// <summary>Recalculates the chart and repaints it.</summary>
        public void UpdateChart() { RowsInfo.RecreateRows = true; Owner.InvalidateChart(); }
    }

    public class GanttRowsInfo
    {
        readonly GanttControl owner;
        public GanttRowsInfo(GanttControl owner) { this.owner = owner; }
        public bool RecreateRows { get; set; }
        /// <summary>Rows shown in the chart: the visible nodes from the top row down to the bottom of the control.</summary>
        public int Count
        {
            get
            {
                int rowHeight = Math.Max(1, owner.InnerTree.ItemHeight);
                int fit = owner.ClientSize.Height / rowHeight + 1;
                return Math.Max(0, Math.Min(owner.VisibleNodesCount - owner.TopVisibleNodeIndex, fit));
            }
        }
    }

    /// <summary>A dependency line between two shown rows.</summary>
    public class GanttChartDependencyInfo
    {
        public GanttChartDependencyInfo(GanttControlDependency dependency, GanttControlTask predecessor, GanttControlTask successor) { Dependency = dependency; Predecessor = predecessor; Successor = successor; }
        public GanttControlDependency Dependency { get; }
        public GanttControlTask Predecessor { get; }
        public GanttControlTask Successor { get; }
    }

    public class GanttChartDependencyInfoCollection : List<GanttChartDependencyInfo>
    {
        public int Remove(Predicate<GanttChartDependencyInfo> match) => RemoveAll(match);
    }

    /// <summary>The chart area: maps dates between the control's MinChartDateTime and MaxChartDateTime to x positions.</summary>
    public class GanttChartViewInfo
    {
        public GanttChartViewInfo(GanttControl owner) { GanttControl = owner; }
        public GanttControl GanttControl { get; }
        public Rectangle Bounds { get; set; }
        public bool IsRightToLeft => GanttControl.IsRightToLeft;
        public GanttChartElementsLookAndFeel ElementsLookAndFeel { get; } = new GanttChartElementsLookAndFeel();
        public GanttChartDependencyInfoCollection DependenciesInfo { get; } = new GanttChartDependencyInfoCollection();

        double X(DateTime date)
        {
            var min = GanttControl.MinChartDateTime; var max = GanttControl.MaxChartDateTime;
            double span = (max - min).Ticks;
            double k = span <= 0 ? 0 : (date - min).Ticks / span;
            return IsRightToLeft ? Bounds.Right - k * Bounds.Width : Bounds.X + k * Bounds.Width;
        }
        public double GetLeftPosition(DateTime start, DateTime finish) => Math.Min(X(start), X(finish));
        public double GetRightPosition(DateTime start, DateTime finish) => Math.Max(X(start), X(finish));
        public RectangleF GetVisibleBounds(RectangleF bounds) { var r = RectangleF.Intersect(bounds, Bounds); return r.Width < 0 || r.Height < 0 ? RectangleF.Empty : r; }
        public RectangleF GetVisibleBounds(double left, double top, double right, double bottom) => GetVisibleBounds(RectangleF.FromLTRB((float)left, (float)top, (float)right, (float)bottom));

        /// <summary>Adds the line of a dependency when one of its ends lies in the shown rows.</summary>
        public void CreateDependencyInfo(int firstVisibleIndex, int bottomVisibleIndex, GanttControlDependency dependency, Func<int, GanttControlTask> getTask)
        {
            if (dependency?.Predecessor == null || dependency.Successor == null) return;
            int last = firstVisibleIndex + bottomVisibleIndex;
            bool shown(int index) => index >= firstVisibleIndex && index <= last;
            if (!shown(dependency.PredecessorVisibleIndex) && !shown(dependency.SuccessorVisibleIndex)) return;
            DependenciesInfo.Add(new GanttChartDependencyInfo(dependency, getTask(dependency.Predecessor.Id), getTask(dependency.Successor.Id)));
        }
    }

    /// <summary>Where a point lies on a chart item.</summary>
    public class GanttChartHitTest
    {
        public GanttChartHitTest(PointF point, GanttChartItemInfo itemInfo, RectangleF shape, RectangleF leftPoint, RectangleF rightPoint)
        {
            Point = point; ItemInfo = itemInfo;
            InsideTaskShape = shape.Contains(point); InsideLeftPoint = leftPoint.Contains(point); InsideRightPoint = rightPoint.Contains(point);
        }
        public PointF Point { get; }
        public GanttChartItemInfo ItemInfo { get; }
        public bool InsideTaskShape { get; }
        public bool InsideLeftPoint { get; }
        public bool InsideRightPoint { get; }
    }

    /// <summary>A chart item: its appearance and its normal/hot/pressed state; animations of it report back here.</summary>
    public abstract class GanttChartItemInfo : ISupportXtraAnimation, IXtraAnimationListener
    {
        GanttChartItemAppearance appearance;
        public GanttChartItemAppearance Appearance => appearance ?? (appearance = CreateAppearance());
        public virtual GanttChartItemAppearance CreateAppearance() => new GanttChartItemAppearance();
        public ObjectState State { get; private set; }
        protected void SetState(ObjectState state) { State = state; }
        internal virtual void Reset() { State = ObjectState.Normal; }
        public virtual void EnablePressed(GanttChartHitTest ht) { SetState(ObjectState.Pressed); }
        public virtual void DisablePressed(GanttChartHitTest ht) { SetState(ObjectState.Normal); }
        public virtual void EnableHot(GanttChartHitTest ht) { SetState(ObjectState.Hot); }
        public virtual void DisableHot(GanttChartHitTest ht) { SetState(ObjectState.Normal); }
        public virtual void ProcessMouseMove(GanttChartHitTest ht) { }
        public virtual void ResetState() { SetState(ObjectState.Normal); }
        protected virtual void OnAnimationCore(BaseAnimationInfo info) { }
        protected virtual void OnEndAnimationCore(BaseAnimationInfo info) { }
        bool ISupportXtraAnimation.CanAnimate => true;
        Control ISupportXtraAnimation.OwnerControl => null;
        void IXtraAnimationListener.OnAnimation(BaseAnimationInfo info) => OnAnimationCore(info);
        void IXtraAnimationListener.OnEndAnimation(BaseAnimationInfo info) => OnEndAnimationCore(info);
    }
}
