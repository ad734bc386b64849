// Stand-in for small DevExpress.Utils types (PointFloat, KeyShortcut, DXMouseEventArgs, ImageCollection, option base
// classes, WaitDialogForm, ImageOptions) built on System.Drawing / Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public struct PointFloat
    {
        public PointFloat(float x, float y) { X = x; Y = y; }
        public PointFloat(PointF p) { X = p.X; Y = p.Y; }
        public float X { get; set; }
        public float Y { get; set; }
        public bool IsEmpty { get { return X == 0 && Y == 0; } }
        public static readonly PointFloat Empty = new PointFloat(0, 0);
        public PointF ToPointF() { return new PointF(X, Y); }
        public static implicit operator PointF(PointFloat p) { return new PointF(p.X, p.Y); }
        public override string ToString() { return "{X=" + X + ", Y=" + Y + "}"; }
    }

    public class KeyShortcut
    {
        public static readonly KeyShortcut Empty = new KeyShortcut(Keys.None);
        public KeyShortcut() : this(Keys.None) { }
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
        public bool IsExist { get { return Key != Keys.None; } }
        public override string ToString() { return IsExist ? new KeysConverter().ConvertToString(Key) : ""; }
    }

    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }
        public DXMouseEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { }
        public bool Handled { get; set; }
        public bool IsHMouseWheel { get; set; }
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e) { return e as DXMouseEventArgs ?? new DXMouseEventArgs(e); }
        public static DXMouseEventArgs GetMouseArgs(Control control, EventArgs e)
        {
            if (e is DXMouseEventArgs dx) return dx;
            if (e is MouseEventArgs m) return new DXMouseEventArgs(m);
            var p = control != null ? control.PointToClient(Control.MousePosition) : Control.MousePosition;
            return new DXMouseEventArgs(Control.MouseButtons, 1, p.X, p.Y, 0);
        }
    }

    /// <summary>Serialized image list of an ImageCollection (as a designer stores it in resources).</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        public List<Image> Images { get; } = new List<Image>();
    }

    public class ImageCollection : Component
    {
        readonly ImageList list = new ImageList();
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }
        public ImageList.ImageCollection Images { get { return list.Images; } }
        public Size ImageSize { get { return list.ImageSize; } set { list.ImageSize = value; } }
        public ImageCollectionStreamer ImageStream
        {
            get { var s = new ImageCollectionStreamer(); foreach (Image i in list.Images) s.Images.Add(i); return s; }
            set { list.Images.Clear(); if (value != null) foreach (var i in value.Images) list.Images.Add(i); }
        }
        public int Count { get { return list.Images.Count; } }
        public Image this[int index] { get { return list.Images[index]; } }
        public void AddImage(Image image) { list.Images.Add(image); }
        public void AddImage(Image image, string key) { list.Images.Add(key, image); }
        public ImageList ImageList { get { return list; } }
        protected override void Dispose(bool disposing) { if (disposing) list.Dispose(); base.Dispose(disposing); }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ImageOptions
    {
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
        public int ImageIndex { get; set; } = -1;
        public object Images { get; set; }
        public ContentAlignment ImageAlignment { get; set; }
        public Size ImageSize { get; set; }
        public Image SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public bool AllowGlyphSkinning { get; set; }
        public Locations Location { get; set; }
        public ContentAlignment Alignment { get; set; }
        public bool HasImage { get { return Image != null; } }
    }

    public class BaseOptions
    {
        public event DevExpress.Utils.Controls.BaseOptionChangedEventHandler Changed;
        protected void OnChanged(string name, object oldValue, object newValue) { Changed?.Invoke(this, new DevExpress.Utils.Controls.BaseOptionChangedEventArgs(name, oldValue, newValue)); }
        public virtual void Assign(BaseOptions options) { }
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }

    /// <summary>A small window telling the user to wait while work runs.</summary>
    public class WaitDialogForm : Form
    {
        readonly Label label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        public WaitDialogForm() : this("Loading...") { }
        public WaitDialogForm(string caption) : this(caption, "") { }
        public WaitDialogForm(string caption, string title)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog; ControlBox = false; StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(300, 90); Text = title; label.Text = caption; Controls.Add(label); ShowInTaskbar = false;
            Show(); Application.DoEvents();
        }
        public string Caption { get { return label.Text; } set { label.Text = value; Application.DoEvents(); } }
        public void SetCaption(string caption) { Caption = caption; }
    }
}

namespace DevExpress.Utils.Controls
{
    public class BaseOptionChangedEventArgs : EventArgs
    {
        public BaseOptionChangedEventArgs() { }
        public BaseOptionChangedEventArgs(string name, object oldValue, object newValue) { Name = name; OldValue = oldValue; NewValue = newValue; }
        public string Name { get; }
        public object OldValue { get; }
        public object NewValue { get; set; }
    }
    public delegate void BaseOptionChangedEventHandler(object sender, BaseOptionChangedEventArgs e);
}

namespace DevExpress.Utils.Drawing.Animation
{
    /// <summary>Eases a value along a spline over time (here a smooth-step curve).</summary>
    public class SplineAnimationHelper
    {
        public double Value { get; private set; }
        public void Init(double start, double end, double duration) { Start = start; End = end; Value = start; }
        public double Start { get; private set; }
        public double End { get; private set; }
        public double CalcSpline(double t) { t = Math.Max(0, Math.Min(1, t)); return t * t * (3 - 2 * t); }
        public double CalcValue(double t) { t = Math.Max(0, Math.Min(1, t)); double k = t * t * (3 - 2 * t); Value = Start + (End - Start) * k; return Value; }
    }
}
