// Stand-in for the DevExpress.Utils / DevExpress.Skins / DevExpress.Data helper types that the XtraGantt code calls
// (graphics cache, object states and painters, skin elements, the animator, command-aware controls, pooled arrays).
// They live in the DevExpress.XtraGantt assembly because only the Gantt control uses them; painting is plain GDI+,
// skin elements carry a minimum size and no image.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils.Drawing.Animation;

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }

    /// <summary>Wraps a Graphics for measuring and drawing.</summary>
    public class GraphicsCache : IDisposable
    {
        readonly bool ownsGraphics;
        public GraphicsCache(Graphics graphics) { Graphics = graphics; }
        public GraphicsCache() { Graphics = Graphics.FromHwnd(IntPtr.Zero); ownsGraphics = true; }
        public Graphics Graphics { get; }
        public SizeF CalcTextSize(string text, Font font, StringFormat format, int maxWidth) => Graphics.MeasureString(text ?? string.Empty, font ?? Control.DefaultFont, maxWidth, format);
        public void Dispose() { if (ownsGraphics) Graphics.Dispose(); }
    }

    public class ObjectInfoArgs { public Rectangle Bounds { get; set; } public ObjectState State { get; set; } }

    public abstract class ObjectPainter
    {
        public abstract Rectangle CalcObjectMinBounds(ObjectInfoArgs e);
        public static Rectangle CalcObjectMinBounds(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e) => painter.CalcObjectMinBounds(e);
    }
}

namespace DevExpress.Skins
{
    public class SkinImage { public SkinImage(Image image) { Image = image; } public Image Image { get; } }

    /// <summary>A named look element: its minimum size, margins, font and (here none) image.</summary>
    public class SkinElement
    {
        public SkinElement(string name, Size minSize) { ElementName = name; MinSize = minSize; }
        public string ElementName { get; }
        public Size MinSize { get; }
        public SkinImage Image { get; set; }
        public SkinPaddingEdges ContentMargins { get; set; } = new SkinPaddingEdges(3, 1, 3, 1);
        public Font Font { get; set; }
        public Font GetFont(Font defaultFont) => Font ?? defaultFont ?? Control.DefaultFont;
    }

    public class SkinPaddingEdges
    {
        public SkinPaddingEdges(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left { get; } public int Top { get; } public int Right { get; } public int Bottom { get; }
        public int Width => Left + Right;
        public int Height => Top + Bottom;
    }

    public class SkinElementInfo : DevExpress.Utils.Drawing.ObjectInfoArgs
    {
        public SkinElementInfo(SkinElement element) { Element = element; }
        public SkinElement Element { get; }
    }

    public class SkinElementPainter : DevExpress.Utils.Drawing.ObjectPainter
    {
        public static readonly SkinElementPainter Default = new SkinElementPainter();
        public override Rectangle CalcObjectMinBounds(DevExpress.Utils.Drawing.ObjectInfoArgs e) => new Rectangle(Point.Empty, (e as SkinElementInfo)?.Element?.MinSize ?? Size.Empty);
    }
}

namespace DevExpress.Utils.Drawing.Animation
{
    public interface ISupportXtraAnimation { bool CanAnimate { get; } Control OwnerControl { get; } }
    public interface IXtraAnimationListener { void OnAnimation(BaseAnimationInfo info); void OnEndAnimation(BaseAnimationInfo info); }

    /// <summary>One running animation of an object: its length and delay in ticks, stepped by the animator's timer.</summary>
    public abstract class BaseAnimationInfo : IDisposable
    {
        protected BaseAnimationInfo(ISupportXtraAnimation obj, object animationId, int ms)
        {
            AnimatedObject = obj; AnimationId = animationId; AnimationLength = ms * TimeSpan.TicksPerMillisecond;
        }
        public ISupportXtraAnimation AnimatedObject { get; }
        public object AnimationId { get; }
        public long AnimationLength { get; }
        /// <summary>Delay before the animation starts, in milliseconds.</summary>
        public int Delay { get; set; }
        public long DelayTicks => Delay * TimeSpan.TicksPerMillisecond;
        public bool IsFinalFrame { get; private set; }
        internal DateTime Started { get; } = DateTime.Now;
        internal void Step()
        {
            long elapsed = (DateTime.Now - Started).Ticks - DelayTicks;
            if (elapsed < 0) return;
            float k = AnimationLength <= 0 ? 1f : Math.Min(1f, (float)elapsed / AnimationLength);
            IsFinalFrame = k >= 1f;
            FrameStepCore(k);
        }
        protected virtual void FrameStepCore(float k) { }
        public virtual void Dispose() { }
    }

    public class FloatAnimationInfo : BaseAnimationInfo
    {
        public FloatAnimationInfo(ISupportXtraAnimation obj, object animationId, int ms, float start, float end, bool useSpline) : base(obj, animationId, ms)
        {
            Start = start; End = end; UseSpline = useSpline; Value = start;
        }
        public float Start { get; }
        public float End { get; }
        public bool UseSpline { get; }
        public float Value { get; protected set; }
        protected override void FrameStepCore(float k) { Value = Start + (End - Start) * k; }
    }

    /// <summary>Runs the animations on a UI timer and tells their objects about each frame and the end.</summary>
    public class XtraAnimator
    {
        public static XtraAnimator Current { get; } = new XtraAnimator();
        readonly Timer timer = new Timer { Interval = 15 };
        XtraAnimator() { timer.Tick += (s, e) => Tick(); }
        public List<BaseAnimationInfo> Animations { get; } = new List<BaseAnimationInfo>();
        public BaseAnimationInfo Get(ISupportXtraAnimation obj, object animationId) => Animations.Find(a => a.AnimatedObject == obj && Equals(a.AnimationId, animationId));
        public void AddAnimation(BaseAnimationInfo info) { Animations.Add(info); timer.Enabled = true; }
        public static void RemoveObject(ISupportXtraAnimation obj, object animationId)
        {
            var current = Current.Get(obj, animationId);
            if (current == null) return;
            Current.Animations.Remove(current);
            current.Dispose();
        }
        void Tick()
        {
            foreach (var info in Animations.ToArray())
            {
                info.Step();
                var listener = info.AnimatedObject as IXtraAnimationListener;
                listener?.OnAnimation(info);
                if (info.IsFinalFrame) { Animations.Remove(info); listener?.OnEndAnimation(info); info.Dispose(); }
            }
            if (Animations.Count == 0) timer.Enabled = false;
        }
    }
}

namespace DevExpress.Utils.Commands
{
    /// <summary>A control whose commands (ribbon items) follow its state: UpdateUI tells them to refresh.</summary>
    public interface ICommandAwareControl<TCommandId> { event EventHandler UpdateUI; }
}

namespace DevExpress.Utils
{
    public enum CollectionChangedAction { Add, Remove, Changed, EndBatchUpdate }

    /// <summary>The scale factors of a control's screen against 96 DPI.</summary>
    public class ScaleHelper
    {
        public ScaleHelper() { using (var g = Graphics.FromHwnd(IntPtr.Zero)) { ScaleFactorHorz = g.DpiX / 96f; ScaleFactorVert = g.DpiY / 96f; } }
        public float ScaleFactorHorz { get; }
        public float ScaleFactorVert { get; }
    }
}

namespace DevExpress.Data.Helpers
{
    /// <summary>Hands out arrays for large caches; here each Get is a new array and Put lets the old one go.</summary>
    public static class LohPooled
    {
        public static class ArrayPool
        {
            public static T[] Get<T>(int count) => new T[count];
            public static void Put<T>(T[] array) { }
        }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A Gantt control as the range control and other editors see it.</summary>
    public interface IGanttControl { }
}

namespace DevExpress.XtraGantt.Utils
{
    using DevExpress.Utils.Drawing;
    /// <summary>Scopes a DPI change of painting; the stand-in paints at the screen's DPI, so there is nothing to restore.</summary>
    public sealed class SafeForcedXPaintDpiChange : IDisposable
    {
        SafeForcedXPaintDpiChange() { }
        public static IDisposable Create(GraphicsCache cache) => new SafeForcedXPaintDpiChange();
        public void Dispose() { }
    }
    public sealed class SafeForcedSkinElementDpiChange : IDisposable
    {
        SafeForcedSkinElementDpiChange() { }
        public static IDisposable Create(DevExpress.Skins.SkinElement element, float scaleFactor, bool vertical) => new SafeForcedSkinElementDpiChange();
        public void Dispose() { }
    }
}
