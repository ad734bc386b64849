/*
 * Computes and holds the on-screen geometry of one Gantt task bar and drives the hover and press
 * feedback of its two dependency-editing points. Calc derives each rectangle from the task's
 * scheduled dates and the current row bounds, and later rectangles reuse earlier ones, so the row
 * must be set before Calc runs. The mouse handlers switch the bar and point states between Normal,
 * Hot, Pressed and Disabled, and the points fade in and out through a PointFadeAnimationInfo
 * registered with XtraAnimator under this item's animation key. The same data is exposed to
 * range-control clients through the explicit IGanttRangeControlClientItem members.
 */
namespace DevExpress.XtraGantt.Chart.Item.Task {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using DevExpress.Skins;
	using DevExpress.Utils;
	using DevExpress.Utils.Drawing;
	using DevExpress.Utils.Drawing.Animation;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraGantt.Internal;
	using DevExpress.XtraGantt.Internal.Scheduling;
	using DevExpress.XtraGantt.Scheduling;
	using DevExpress.XtraGantt.Utils;
	using DevExpress.XtraGantt.ViewInfo;
	using DevExpress.XtraTreeList.Nodes;

	public class GanttChartTaskInfo : GanttChartItemInfo, IGanttRangeControlClientItem {
		/// <summary>
		/// Created lazily by AnimationId; it keys this item's point-fade animation in XtraAnimator.
		/// </summary>
		object animationId;
		public GanttChartTaskInfo(GanttControlTask task){
			this.Node = task.Node;
			this.Task = task;
			this.Text = Task.Text;
			// Points start Disabled, so they stay hidden until a hover or press shows them.
			ResetPointsState();
		}
		internal bool IsEmpty { get; set; }
		protected internal GanttControlTask Task { get; private set; }
		public RectangleF ShapeBounds { get; internal set; }
		public Rectangle RowBounds { get; private set; }
		public GanttControlNode Node { get; private set; }
		public virtual float Progress { get { return Task.Progress; } }
		public RectangleF BaselineBounds { get; internal set; }
		public RectangleF VisibleShapeBounds { get; internal set; }
		public RectangleF LeftDependencyPointBounds { get; internal set; }
		public RectangleF RightDependencyPointBounds { get; internal set; }
		public RectangleF ProgressBounds { get; internal set; }
		public RectangleF VisibleBounds { get; internal set; }
		internal RectangleF RightTextContainerBounds { get; set; }
		internal RectangleF LeftTextContainerBounds { get; set; }
		/// <summary>
		/// The scheduled dates and duration are read through Value, so the task must already be
		/// scheduled; on a null value the read throws InvalidOperationException.
		/// </summary>
		public DateTime StartDate { get { return Task.ScheduledStartDate.Value; } }
		public DateTime FinishDate { get { return Task.ScheduledFinishDate.Value; } }
		public virtual TimeSpan Duration { get { return Task.ScheduledDuration.Value; } }
		public DateTime? BaselineStartDate { get { return Task.ScheduledBaselineStartDate; } }
		public virtual TimeSpan? BaselineDuration { get { return Task.ScheduledBaselineDuration; } }
		public DateTime? BaselineFinishDate { get { return Task.ScheduledBaselineFinishDate; } }
		public string Text { get; internal set; }
		internal string LeftText { get; set; }
		internal string InsideText { get; set; }
		public GanttChartTaskAppearance Appearance { get { return base.Appearance as GanttChartTaskAppearance; } }
		public override GanttChartItemAppearance CreateAppearance() {
			return new GanttChartTaskFrozenAppearance();
		}
		[DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public void UpdateRowBounds(Rectangle rowBounds) {
			this.RowBounds = rowBounds;
		}
		/// <summary>
		/// Rebinds a reused info object to another task without touching bounds or point states; a
		/// later Calc recomputes the geometry.
		/// </summary>
		internal void UpdateTask(GanttControlTask task) {
			Task = task;
			Node = task.Node;
			Text = task.Text;
		}
		/// <summary>
		/// The view info is not used here; the signature lets derived item types build their own
		/// scheduling info.
		/// </summary>
		protected internal virtual GanttTaskSchedulingInfo CreateTaskSchedulingInfo(GanttChartViewInfo vi, DateTime start, TimeSpan duration, DateTime finish) {
			return new GanttTaskSchedulingInfo(start, duration, finish);
		}
		#region Reset
		internal override void Reset() {
			base.Reset();
			// The left label is cleared on every reset, so it stays empty unless it is set again
			// before the next Calc.
			LeftText = InsideText = string.Empty;
			LeftPointState = RightPointState = ObjectState.Normal;
		}
		#endregion
		#region IRangeControlClientItem
		GanttRangeControlClientItemType IGanttRangeControlClientItem.Type {
			get {
				switch(this.Type) {
					case GanttChartItemType.SummaryTask:
						return GanttRangeControlClientItemType.SummaryTask;
					case GanttChartItemType.Milestone:
						return GanttRangeControlClientItemType.Milestone;
					default:
						return GanttRangeControlClientItemType.Task;
				}
			}
		}
		object IGanttRangeControlClientItem.Task { get { return this.Task; } }
		int IGanttRangeControlClientItem.VisibleIndex { get { return GetVisibleIndex(); } }
		DateTime IGanttRangeControlClientItem.Start { get { return StartDate; } }
		DateTime IGanttRangeControlClientItem.Finish { get { return FinishDate; } }
		/// <summary>
		/// Samples the centre pixel of the skin image for this item type as a single representative
		/// colour, and returns Color.Empty when the skin has no image.
		/// </summary>
		Color IGanttRangeControlClientItem.Color {
			get {
				Image image = Node.GanttControl.ElementsLookAndFeelInternal.GetSkinElement(this.Type)?.Image?.Image;
				return image != null ? ((Bitmap)image).GetPixel(image.Width / 2, image.Height / 2) : Color.Empty;
			}
		}
		double IGanttRangeControlClientItem.Progress { get { return this.Progress; } }
		#endregion
		#region GanttChartTimelineItemInfo
		public virtual bool VisibleInTimeline {
			get { return this.Task.VisibleInTimeline; }
			set { this.Task.VisibleInTimeline = value; }
		}
		#endregion
		#region HotTrack
		public ObjectState LeftPointState { get; set; }
		public ObjectState RightPointState { get; set; }
		/// <summary>
		/// A press on the bar shows it pressed and hides both points; a press on either point also
		/// hides them.
		/// </summary>
		public override void EnablePressed(GanttChartHitTest ht) {
			if(ht.InsideTaskShape) {
				SetState(ObjectState.Pressed);
				ResetPointsState();
			}
			if(ht.InsideRightPoint || ht.InsideLeftPoint) {
				ResetPointsState();
			}
		}
		private void ResetPointsState() {
			this.LeftPointState = ObjectState.Disabled;
			this.RightPointState = ObjectState.Disabled;
		}
		public override void DisablePressed(GanttChartHitTest ht) {
			SetState(ObjectState.Normal);
			// Points reappear only when the release lands on this item's own bar, not when the
			// pointer has moved elsewhere.
			if(ht != null && ht.ItemInfo == this) {
				if(ht.InsideTaskShape) {
					ShowPoints();
				}
			}
		}
		public override void EnableHot(GanttChartHitTest ht) {
			// Points fade in on any hover over the item, but the bar itself turns Hot only when
			// the pointer is inside its shape.
			ShowPoints();
			if(ht.InsideTaskShape) {
				SetState(ObjectState.Hot);
			}
		}
		public override void DisableHot(GanttChartHitTest ht) {
			HidePoints();
			SetState(ObjectState.Normal);
		}
		public override void ProcessMouseMove(GanttChartHitTest ht) { 
			// Each point is highlighted on its own, so only the point under the cursor is Hot.
			RightPointState = ht.InsideRightPoint ? ObjectState.Hot : ObjectState.Normal;
			LeftPointState = ht.InsideLeftPoint ? ObjectState.Hot : ObjectState.Normal;
		}
		public override void ResetState() {
			StopAnimation();
			ResetPointsState();
		}
		#endregion
		#region animation
		protected object AnimationId {
			get {
				if(animationId == null)
					animationId = new object();
				return animationId;
			}
		}
		/// <summary>
		/// Returns the fade's current opacity so that a new fade can start where the old one
		/// stopped. With no running fade, it returns 0 when fading in, because the points are
		/// hidden, and 1 when fading out, because they are fully shown. A fade that has reached
		/// full progress is finished and removed here, so its end-state logic runs even without a
		/// final animator frame.
		/// </summary>
		internal float GetCurrentEditingPointsOpacity(bool fadeIn = false) {
			PointFadeAnimationInfo current = XtraAnimator.Current.Get(this, AnimationId) as PointFadeAnimationInfo;
			if(current != null) {
				float res = current.GetValue();
				if(current.GetProgress() >= 1.0f) {
					OnEndAnimationCore(current);
					XtraAnimator.Current.Animations.Remove(current);
				}
				return res;
			}
			return fadeIn ? 0.0f : 1.0f;
		}
		internal void ShowPoints() {
			this.LeftPointState = ObjectState.Normal;
			this.RightPointState = ObjectState.Normal;
			// Empty point bounds mean dependency editing is off, so the states are set but no fade
			// is started.
			if(this.LeftDependencyPointBounds.IsEmpty) return;
			if(this.RightDependencyPointBounds.IsEmpty) return;
			const int LOCAL_ANIMATION_TIME = 150;
			PointFadeAnimationInfo info = new PointFadeAnimationInfo(this, AnimationId, LOCAL_ANIMATION_TIME, GetCurrentEditingPointsOpacity(true), 1.0f, true);
			// The fade-in starts only after the delay, so a quick pass of the pointer does not
			// make the points flash.
			info.Delay = LOCAL_ANIMATION_TIME;
			// Any fade still running under the same key is removed first, so only one fade per
			// item is active at a time.
			StopAnimation();
			XtraAnimator.Current.AddAnimation(info);
		}
		internal void HidePoints() {
			if(this.LeftDependencyPointBounds.IsEmpty) return;
			if(this.RightDependencyPointBounds.IsEmpty) return;
			const int LOCAL_ANIMATION_TIME = 150;
			PointFadeAnimationInfo info = new PointFadeAnimationInfo(this, AnimationId, LOCAL_ANIMATION_TIME, GetCurrentEditingPointsOpacity(false), 0.0f, true);
			StopAnimation();
			XtraAnimator.Current.AddAnimation(info);
		}
		protected override void OnAnimationCore(BaseAnimationInfo info) {
			// Every animation frame repaints the chart so the changing point opacity becomes
			// visible.
			Node.GanttControl.InvalidateChart();
		}
		protected override void OnEndAnimationCore(BaseAnimationInfo info) {
			PointFadeAnimationInfo anim = info as PointFadeAnimationInfo;
			if(anim != null) {
				// A fade that ended at 0 was a fade-out, so the points become Disabled; any other
				// end value leaves them Normal.
				if(anim.End == 0.0f) {
					this.ResetPointsState();
				}
				else {
					LeftPointState = ObjectState.Normal;
					RightPointState = ObjectState.Normal;
				}
			}
		}
		internal void StopAnimation() {
			XtraAnimator.RemoveObject(this, AnimationId);
		}
		#endregion animation
		#region IGanttItemInfo
		public virtual GanttChartItemType Type { get { return GanttChartItemType.Task; } }
		/// <summary>
		/// The order of these steps matters. VisibleShapeBounds, ProgressBounds, the dependency
		/// points and the text containers all derive from ShapeBounds, and VisibleBounds is built
		/// from the results of every earlier step, so it must be computed last.
		/// </summary>
		public virtual void Calc(GraphicsCache cache, GanttChartViewInfo chartInfo) {
			this.ShapeBounds = CalcShapeBounds(cache, chartInfo);
			this.VisibleShapeBounds = CalcVisibleShapeBounds(chartInfo);
			this.BaselineBounds = CalcBaselineBounds(cache, chartInfo);
			this.ProgressBounds = CalcVisibleProgressBounds(chartInfo, ShapeBounds, Progress);
			this.RightDependencyPointBounds = CalcRightDependencyEditingPointBounds(cache, chartInfo);
			this.LeftDependencyPointBounds = CalcLeftDependencyEditingPointBounds(cache, chartInfo);
			this.RightTextContainerBounds = CalcTextBoundsRight(cache, chartInfo);
			this.LeftTextContainerBounds = CalcTextBoundsLeft(cache, chartInfo);
			this.VisibleBounds = CalcVisibleBounds(chartInfo);
		}
		RectangleF CalcLeftDependencyEditingPointBounds(GraphicsCache cache, GanttChartViewInfo chartInfo) {
			// Direction 0 is the left side and 1 is the right side; in right-to-left layouts the
			// two are swapped, so the "left" point is placed on the right of the bar.
			return CalcDependencyEditingPointBounds(cache, chartInfo, chartInfo.IsRightToLeft ? 1 : 0);
		}
		RectangleF CalcRightDependencyEditingPointBounds(GraphicsCache cache, GanttChartViewInfo chartInfo) {
			return CalcDependencyEditingPointBounds(cache, chartInfo, chartInfo.IsRightToLeft ? 0 : 1);
		}
		protected virtual RectangleF CalcDependencyEditingPointBounds(GraphicsCache cache, GanttChartViewInfo chartInfo, int direction) {
			// When dependencies cannot be modified, the bounds are empty, and ShowPoints and
			// HidePoints then skip the fade.
			if(chartInfo.GanttControl.AllowModifyDependencies()) {
				float scaleFactor = chartInfo.GanttControl.ScaleDPI.ScaleFactorHorz;
				int indent = GetEditingPointIndentByDirection(chartInfo, direction, scaleFactor);
				GanttChartItemType type = GetEditingPointItemTypeByDirection(direction);
				SkinElement skinElement = chartInfo.ElementsLookAndFeel.GetSkinElement(type);
				// Each point is sized to its skin element's minimum size and centred vertically in
				// the row, so a 24-pixel row with a 10-pixel point gives y = RowBounds.Y + 7.
				Size size = ObjectPainter.CalcObjectMinBounds(cache, SkinElementPainter.Default, new SkinElementInfo(skinElement)).Size;
				float width = size.Width;
				float height = size.Height;
				float x = GetEditingPointXByDirection(direction, indent, width);
				float y = RowBounds.Y + (RowBounds.Height - height) / 2;
				return new RectangleF(x, y, width, height);
			}
			return RectangleF.Empty;
		}
		float GetEditingPointXByDirection(int direction, int indent, float width) {
			switch(direction) {
				case 0:
					// For example, with ShapeBounds.X = 100, an indent of 4 and a width of 10, the
					// left point starts at x = 86. On the right side, with ShapeBounds.Right =
					// 200, it starts at x = 204.
					return ShapeBounds.X - indent - width;
				default:
					return ShapeBounds.Right + indent;
			}
		}
		GanttChartItemType GetEditingPointItemTypeByDirection(int direction) {
			switch(direction) {
				case 0:
					return GanttChartItemType.DependencyEditingPointLeft;
				default:
					return GanttChartItemType.DependencyEditingPointRight;
			}
		}
		int GetEditingPointIndentByDirection(GanttChartViewInfo chartInfo, int direction, float scaleFactor) {
			switch(direction) {
				case 0:
					return chartInfo.ElementsLookAndFeel.GetEditingPointIndentLeft(scaleFactor);
				default:
					return chartInfo.ElementsLookAndFeel.GetEditingPointIndentRight(scaleFactor);
			}
		}
		RectangleF CalcVisibleBounds(GanttChartViewInfo chartInfo) {
			float left = CalcVisibleBoundsLeft(chartInfo.IsRightToLeft);
			float top = VisibleShapeBounds.Top;
			float right = CalcVisibleBoundsRight(chartInfo.IsRightToLeft);
			float bottom = VisibleShapeBounds.Bottom;
			return RectangleF.FromLTRB(left, top, right, bottom);
		}
		/// <summary>
		/// Takes the rightmost edge of the clipped bar, the outer point, the outer label and the
		/// baseline, with the side chosen by the layout direction.
		/// </summary>
		float CalcVisibleBoundsRight(bool isRightToLeft) {
			float textRight = isRightToLeft ? LeftTextContainerBounds.Right : RightTextContainerBounds.Right;
			float pointRight = isRightToLeft ? LeftDependencyPointBounds.Right : RightDependencyPointBounds.Right;
			float maxRight = Math.Max(VisibleShapeBounds.Right, pointRight);
			float maxWithTextRight = Math.Max(maxRight, textRight);
			return Math.Max(maxWithTextRight, BaselineBounds.Right);
		}
		float CalcVisibleBoundsLeft(bool isRightToLeft) {
			RectangleF point = isRightToLeft ? RightDependencyPointBounds : LeftDependencyPointBounds;
			// Empty rectangles are skipped because their Left of 0 would pull the minimum to the
			// chart origin.
			float left = point.IsEmpty ? VisibleShapeBounds.Left : Math.Min(point.Left, VisibleShapeBounds.Left);
			RectangleF text = isRightToLeft ? RightTextContainerBounds : LeftTextContainerBounds;
			left = text.IsEmpty ? left : Math.Min(left, text.Left);
			if(!BaselineBounds.IsEmpty) left = Math.Min(left, BaselineBounds.Left);
			return left;
		}
		RectangleF CalcTextBoundsLeft(GraphicsCache cache, GanttChartViewInfo chartInfo) {
			if(string.IsNullOrEmpty(LeftText)) {
				return RectangleF.Empty;
			}
			return CalcContainerBounds(cache, LeftText, chartInfo, chartInfo.IsRightToLeft ? 1 : 0);
		}
		RectangleF CalcTextBoundsRight(GraphicsCache cache, GanttChartViewInfo chartInfo) {
			if(string.IsNullOrEmpty(Text)) {
				return RectangleF.Empty;
			}
			// The task Text label goes after the bar and LeftText goes before it; right-to-left
			// layouts mirror both.
			return CalcContainerBounds(cache, Text, chartInfo, chartInfo.IsRightToLeft ? 0 : 1);
		}
		RectangleF CalcContainerBounds(GraphicsCache cache, string text, GanttChartViewInfo chartInfo, int direction) { 
			float scaleFactor = chartInfo.GanttControl.ScaleDPI.ScaleFactorHorz;
			int indent = chartInfo.ElementsLookAndFeel.GetTaskToTextIndent(scaleFactor);
			SkinElement labelElement = chartInfo.ElementsLookAndFeel.GetSkinElement(GanttChartItemType.TextLabel);
			using(SafeForcedXPaintDpiChange.Create(cache)) {
				Size objectMinSize = ObjectPainter.CalcObjectMinBounds(cache, SkinElementPainter.Default, new SkinElementInfo(labelElement)).Size;
				int labelMarginsWidth = GetElementContentMarginsWidth(labelElement, scaleFactor);
				Font font = labelElement.GetFont(Appearance.GetFont());
				using(StringFormat format = StringFormat.GenericDefault) {
					SizeF textSize = cache.CalcTextSize(text, font, format, int.MaxValue);
					// The container is as wide as the larger of the text width and the skin
					// minimum, plus the skin's content margins. For example, 60-pixel text, a
					// 20-pixel minimum and 8 pixels of margins give a width of 68. The container
					// is also centred vertically in the row.
					int containerWidth = Math.Max((int)textSize.Width, objectMinSize.Width) + labelMarginsWidth;
					float containerX = GetTextContainerXByDirection(direction, indent, containerWidth);
					int containerHeight = Math.Max(objectMinSize.Height, (int)textSize.Height);
					int containerY = RowBounds.Y + (RowBounds.Height - containerHeight) / 2;
					return new RectangleF(containerX, containerY, containerWidth, containerHeight);
				}
			}
		}
		int GetElementContentMarginsWidth(SkinElement labelElement, float scaleFactorHorz) {
			// Reads the margins with the skin element scaled to the horizontal DPI factor, so they
			// match the scaled indent.
			using(SafeForcedSkinElementDpiChange.Create(labelElement, scaleFactorHorz, false)) {
				return labelElement.ContentMargins.Width;
			}
		}
		float GetTextContainerXByDirection(int direction, int indent, int width) {
			float shapeRight = ShapeBounds.Right;
			float shapeLeft = ShapeBounds.X;
			switch(direction) {
				case 1:
					return shapeRight + indent;
				default:
					// On the left side the container ends one indent before the bar, so its x is
					// shapeLeft minus the width minus the indent.
					return shapeLeft - width - indent;
			}
		}
		protected virtual RectangleF CalcShapeBounds(GraphicsCache cache, GanttChartViewInfo chartInfo) {
			float left = (float)chartInfo.GetLeftPosition(StartDate, FinishDate);
			float right = (float)chartInfo.GetRightPosition(StartDate, FinishDate);
			return CalcShapeBoundsCore(cache, chartInfo, left, right);
		}
		/// <summary>
		/// The bar's height is the skin minimum for this item type, centred in the row using
		/// integer division. For example, a row at Y = 40 with height 24 and a 12-pixel shape gives
		/// top = 46.
		/// </summary>
		RectangleF CalcShapeBoundsCore(GraphicsCache cache, GanttChartViewInfo chartInfo, float left, float right) {
			using(SafeForcedXPaintDpiChange.Create(cache)) {
				Size shapeMinSize = chartInfo.ElementsLookAndFeel.GetTaskElementMinSize(cache, this.Type);
				float top = RowBounds.Y + (RowBounds.Height - shapeMinSize.Height) / 2;
				return new RectangleF(left, top, right - left, shapeMinSize.Height);
			}
		}
		/// <summary>
		/// Same geometry as the parameterless overload, but for arbitrary start and finish dates
		/// instead of the task's scheduled ones.
		/// </summary>
		protected internal virtual RectangleF CalcShapeBounds(GraphicsCache cache, GanttChartViewInfo chartInfo, DateTime start, DateTime finish) {
			float left = (float)chartInfo.GetLeftPosition(start, finish);
			float right = (float)chartInfo.GetRightPosition(start, finish);
			return CalcShapeBoundsCore(cache, chartInfo, left, right);
		}
		protected internal virtual RectangleF CalcVisibleProgressBounds(GanttChartViewInfo chartInfo, RectangleF bounds, float progress) {
			return chartInfo.GetVisibleBounds(CalcProgressBounds(chartInfo, bounds, progress));
		}
		protected internal virtual RectangleF CalcProgressBounds(GanttChartViewInfo chartInfo, RectangleF bounds, float progress) {
			// Zero or negative progress draws no progress bar.
			if(progress <= 0.0f)
				return Rectangle.Empty; 
			float adjustedProgress = Math.Min(1.0f, progress);
			// Progress is capped at 1 and, in right-to-left layouts, fills from the bar's right
			// end. For example, with X = 100, Width = 200 and progress 0.25, the fill is x = 100
			// with width 50, or x = 250 with width 50 in right-to-left.
			float x = chartInfo.IsRightToLeft ? bounds.X + bounds.Width * (1.0f - adjustedProgress) : bounds.X;
			return new RectangleF(x, bounds.Y, bounds.Width * adjustedProgress, bounds.Height);
		}
		protected virtual RectangleF CalcVisibleShapeBounds(GanttChartViewInfo chartInfo) {
			return chartInfo.GetVisibleBounds(ShapeBounds);
		}
		protected virtual RectangleF CalcBaselineBounds(GraphicsCache cache, GanttChartViewInfo chartInfo) {
			// A baseline is drawn only when the view shows baselines and both baseline dates
			// exist. It is sized from the baseline skin element and clipped to the visible area.
			if(chartInfo.GanttControl.OptionsView.ShowBaselines) {
				if(this.BaselineStartDate != null) {
					if(this.BaselineFinishDate != null) {
						using(SafeForcedXPaintDpiChange.Create(cache)) {
							var left = chartInfo.GetLeftPosition(this.BaselineStartDate.Value, this.BaselineFinishDate.Value);
							var right = chartInfo.GetRightPosition(this.BaselineStartDate.Value, this.BaselineFinishDate.Value);
							var skin = chartInfo.ElementsLookAndFeel.GetBaselineSkinElement(this.Type);
							var shapeMinSize = chartInfo.ElementsLookAndFeel.GetTaskElementMinSize(cache, skin);
							double top = RowBounds.Y + (RowBounds.Height - shapeMinSize.Height) / 2;
							return chartInfo.GetVisibleBounds(left, top, right, top + shapeMinSize.Height);
						}
					}
				}
			}
			return RectangleF.Empty;
		}
		#endregion
		public int GetVisibleIndex() {
			// Returns -1 when the item has no node.
			if(Node == null) return -1;
			return Node.GanttControl.GetVisibleIndexByNode(Node);
		}
	}
	/// <summary>
	/// A float fade whose progress comes from its own stopwatch instead of animator frames, so the
	/// opacity can be read at paint time through GetValue.
	/// </summary>
	class PointFadeAnimationInfo : FloatAnimationInfo {
		DevExpress.Utils.Drawing.Animation.SplineAnimationHelper helper;
		Stopwatch sw = new Stopwatch();
		public PointFadeAnimationInfo(ISupportXtraAnimation obj, object animationId, int ms, float start, float end, bool useSpline) : base(obj, animationId, ms, start, end, useSpline) {
			this.sw.Start();
			if(useSpline) {
				this.helper = new DevExpress.Utils.Drawing.Animation.SplineAnimationHelper();
				// The spline helper reshapes the progress fraction k into an eased fraction before
				// interpolation.
				this.helper.Init(0, 1, 1);
			}
		}
		public float GetValue() {
			float k = GetProgress();
			if(this.UseSpline) {
				k = (float)helper.CalcSpline(k);
			}
			// Linear interpolation of the eased fraction; for example, Start 0.4, End 1 and k 0.5
			// give 0.7.
			return Start + (End - Start) * k;
		}
		public float GetProgress() {
			// Elapsed milliseconds are converted to ticks so they are in the same unit as
			// DelayTicks.
			float elapsed = sw.ElapsedMilliseconds * TimeSpan.TicksPerMillisecond;
			// Progress stays at 0 until the delay has passed, and it is capped at 1.
			float progressTime = elapsed < DelayTicks ? 0 : elapsed;
			return Math.Min(1, progressTime / AnimationLength);
		}
		protected override void FrameStepCore(float k) {
			base.FrameStepCore(k);
			// The stopwatch stops on the final frame so that progress stays frozen at its end
			// value.
			if(IsFinalFrame) {
				this.sw.Stop();
			}
		}
		public override void Dispose() {
			base.Dispose();
			this.sw.Stop();
		}
	}
}
