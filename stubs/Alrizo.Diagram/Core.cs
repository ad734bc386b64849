// Stand-in for the core of the Alrizo.Diagram library (namespace Alrizo.Diagram): points and sizes, anchor
// positions, the element base class with its bounds, anchors and links, and the element mouse events. Written from
// the calls of 057's pegging editors only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Alrizo.Diagram.Graphic;
using Alrizo.TorraTec.Diagrams;

namespace Alrizo.Diagram
{
    public struct Point2D
    {
        public Point2D(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }
        public float Y { get; set; }

        public static explicit operator Point2D(Point p) => new Point2D(p.X, p.Y);
        public static explicit operator Point2D(PointF p) => new Point2D(p.X, p.Y);
        public PointF ToPointF() => new PointF(X, Y);
    }

    public struct Size2D
    {
        public Size2D(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; set; }
        public float Height { get; set; }

        public static explicit operator Size2D(Size s) => new Size2D(s.Width, s.Height);
    }

    /// <summary>
    /// The side of a shape an anchor sits on; West/East/North/South name the same sides as Left/Right/Top/Bottom.
    /// </summary>
    public enum AnchorPosition
    {
        Center = 0,
        Top = 1,
        Bottom = 2,
        Left = 3,
        Right = 4,
        North = Top,
        South = Bottom,
        West = Left,
        East = Right,
    }

    /// <summary>
    /// A list of the library's objects (elements, anchors, members).
    /// </summary>
    public class Collection<T> : List<T>
    {
        public Collection()
        {
        }

        public Collection(IEnumerable<T> items) : base(items)
        {
        }
    }

    public class ElementMouseEventArgs : EventArgs
    {
        public ElementMouseEventArgs(Element element, Point2D location)
        {
            Element = element;
            Location = location;
        }

        public Element Element { get; }
        public Point2D Location { get; }
    }

    /// <summary>
    /// A link between two anchors.
    /// </summary>
    public interface ILink
    {
        Anchor StartAnchor { get; set; }
        Anchor EndAnchor { get; set; }
    }

    /// <summary>
    /// A point of an element that links attach to; it keeps the links that start or end at it.
    /// </summary>
    public class Anchor
    {
        private readonly Collection<ILink> links = new Collection<ILink>();

        public Anchor(Element owner)
        {
            Owner = owner;
        }

        public Element Owner { get; internal set; }

        public IList<ILink> Links => links;

        internal void Connect(ILink link)
        {
            if (!links.Contains(link))
                links.Add(link);
        }

        public void Disconnect(ILink link)
        {
            links.Remove(link);
        }

        /// <summary>
        /// The anchor's point in the diagram's coordinates.
        /// </summary>
        public virtual Point2D Point => Owner == null ? default(Point2D) : Owner.GetAnchorPoint(AnchorPosition.Center);

        public Point2D GetRelativePoint(Element content, Point2D point) => Point;
    }

    /// <summary>
    /// An anchor on a side (or the centre) of its owner's bounds.
    /// </summary>
    public class BoundsAnchor : Anchor
    {
        public BoundsAnchor(Element owner, AnchorPosition position) : base(owner)
        {
            Position = position;
        }

        public AnchorPosition Position { get; }

        public override Point2D Point => Owner.GetAnchorPoint(Position);
    }

    /// <summary>
    /// An object of a diagram: its name and text, bounds, anchors on its sides, owner and mouse events.
    /// Top-level elements keep their bounds in the diagram's coordinates; elements of an area's canvas in the
    /// canvas's.
    /// </summary>
    public class Element
    {
        private RectangleF bounds;
        private Collection<Anchor> anchors;
        private Font font;

        public Element() : this(new Size2D(80, 30))
        {
        }

        protected Element(Size2D size)
        {
            bounds = new RectangleF(0, 0, size.Width, size.Height);
            CanMove = true;
            CanHitTest = true;
            CanEditText = true;
        }

        public string Name { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public bool CanMove { get; set; }
        public bool CanHitTest { get; set; }
        public bool CanEditText { get; set; }
        public bool Visible { get; set; } = true;

        /// <summary>
        /// The group or shape that holds the element.
        /// </summary>
        public Element Parent { get; internal set; }

        public Font Font
        {
            get { return font ?? System.Windows.Forms.Control.DefaultFont; }
            set { font = value; }
        }

        public void ResetFont() => font = null;

        public RectangleF Bounds => bounds;
        public float X => bounds.X;
        public float Y => bounds.Y;
        public float Width => bounds.Width;
        public float Height => bounds.Height;
        public Point2D Location => new Point2D(bounds.X, bounds.Y);

        public Size2D Size
        {
            get { return new Size2D(bounds.Width, bounds.Height); }
            set { bounds.Size = new SizeF(value.Width, value.Height); }
        }

        public void Move(Point2D location) => bounds.Location = new PointF(location.X, location.Y);

        /// <summary>
        /// The bounds in the diagram's coordinates (an element on an area's canvas is placed from the canvas).
        /// </summary>
        public virtual RectangleF DiagramBounds
        {
            get
            {
                var owner = (this as MDConnectableObject)?.Owner as MDArea;
                if (owner == null)
                    return bounds;
                var canvas = owner.CanvasBounds;
                return new RectangleF(canvas.X + bounds.X, canvas.Y + bounds.Y, bounds.Width, bounds.Height);
            }
        }

        /// <summary>
        /// The anchors of the element: its centre and four sides (a link has none).
        /// </summary>
        public virtual Collection<Anchor> Anchors
        {
            get
            {
                if (anchors == null)
                {
                    anchors = new Collection<Anchor>();
                    foreach (var position in new[] { AnchorPosition.Top, AnchorPosition.Bottom, AnchorPosition.Left, AnchorPosition.Right, AnchorPosition.Center })
                        anchors.Add(new MDShapeBoundsAnchor(this, position));
                }
                return anchors;
            }
        }

        public MDShapeBoundsAnchor GetAnchor(AnchorPosition position) =>
            Anchors.OfType<MDShapeBoundsAnchor>().FirstOrDefault(a => a.Position == position);

        public Point2D GetAnchorPoint(AnchorPosition position)
        {
            var b = DiagramBounds;
            switch (position)
            {
                case AnchorPosition.Top: return new Point2D(b.X + b.Width / 2, b.Top);
                case AnchorPosition.Bottom: return new Point2D(b.X + b.Width / 2, b.Bottom);
                case AnchorPosition.Left: return new Point2D(b.Left, b.Y + b.Height / 2);
                case AnchorPosition.Right: return new Point2D(b.Right, b.Y + b.Height / 2);
                default: return new Point2D(b.X + b.Width / 2, b.Y + b.Height / 2);
            }
        }

        /// <summary>
        /// The elements at the other end of the links of the anchor at <paramref name="position"/>, in link order.
        /// </summary>
        public IEnumerable<Element> GetConnectedElements(AnchorPosition position, bool first)
        {
            var anchor = GetAnchor(position);
            if (anchor == null)
                yield break;
            foreach (var link in anchor.Links.ToList())
            {
                var other = link.StartAnchor == anchor ? link.EndAnchor : link.StartAnchor;
                if (other?.Owner != null)
                    yield return other.Owner;
            }
        }

        /// <summary>
        /// The element at the other end of the first link of the anchor at <paramref name="position"/>, or null.
        /// </summary>
        public Element GetConnectedElement(AnchorPosition position, bool first) =>
            GetConnectedElements(position, first).FirstOrDefault();

        /// <summary>
        /// The element named <paramref name="name"/> among this element's children and their children.
        /// </summary>
        public virtual Element FindChild(string name, bool recursive = true) => null;

        /// <summary>
        /// The topmost element under <paramref name="point"/> (diagram coordinates): this element, one of its
        /// children, or null.
        /// </summary>
        public virtual Element HitTest(PointF point) =>
            Visible && CanHitTest && DiagramBounds.Contains(point) ? this : null;

        public void SetTextName(string text, string name)
        {
            Text = text ?? string.Empty;
            Name = string.IsNullOrEmpty(name) ? Text : name;
        }

        /// <summary>
        /// A copy of the element with its own anchors, without links and handlers.
        /// </summary>
        public virtual Element Clone()
        {
            var copy = (Element)MemberwiseClone();
            copy.anchors = null;
            copy.Parent = null;
            copy.MouseClick = null;
            copy.MouseDoubleClick = null;
            return copy;
        }

        public event EventHandler<ElementMouseEventArgs> MouseClick;
        public event EventHandler<ElementMouseEventArgs> MouseDoubleClick;

        protected internal virtual void OnMouseClick(ElementMouseEventArgs e) => MouseClick?.Invoke(this, e);
        protected internal virtual void OnMouseDoubleClick(ElementMouseEventArgs e) => MouseDoubleClick?.Invoke(this, e);

        /// <summary>
        /// Draws the element as a box with its text.
        /// </summary>
        public virtual void Draw(Graphics g)
        {
            if (!Visible)
                return;
            var b = DiagramBounds;
            using (var brush = new SolidBrush(FillColor))
                g.FillRectangle(brush, b);
            g.DrawRectangle(Pens.Black, b.X, b.Y, b.Width, b.Height);
            var text = string.IsNullOrEmpty(Text) ? Name : Text;
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(text, Font, Brushes.Black, b, format);
        }

        protected virtual Color FillColor => Color.White;

        public override string ToString() => Name;
    }
}
