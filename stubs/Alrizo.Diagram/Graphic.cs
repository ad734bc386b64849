// Stand-in for Alrizo.Diagram.Graphic (the diagram library's graphic objects): groups of elements, links drawn as
// lines between their anchors, basic shapes and user symbols. Written from the calls of 057's pegging editors only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Alrizo.Diagram.Graphic
{
    /// <summary>
    /// The elements of a group; adding one makes the group its parent.
    /// </summary>
    public class ElementCollection : Collection<Element>
    {
        private readonly Element owner;

        public ElementCollection(Element owner)
        {
            this.owner = owner;
        }

        public new void Add(Element element)
        {
            if (element == null)
                return;
            base.Add(element);
            element.Parent = owner;
        }

        public new bool Remove(Element element)
        {
            if (element == null || !base.Remove(element))
                return false;
            if (element.Parent == owner)
                element.Parent = null;
            return true;
        }
    }

    /// <summary>
    /// A group of elements; the diagram's content is one.
    /// </summary>
    public class Group : Element
    {
        public Group()
        {
            Elements = new ElementCollection(this);
        }

        public ElementCollection Elements { get; private set; }

        public override Collection<Anchor> Anchors => new Collection<Anchor>();

        public override RectangleF DiagramBounds
        {
            get
            {
                var shapes = Elements.Where(e => !(e is Link)).Select(e => e.DiagramBounds).ToList();
                if (shapes.Count == 0)
                    return RectangleF.Empty;
                return shapes.Aggregate(RectangleF.Union);
            }
        }

        public override Element FindChild(string name, bool recursive = true)
        {
            foreach (var element in Elements)
            {
                if (element.Name == name)
                    return element;
            }
            if (!recursive)
                return null;
            foreach (var element in Elements)
            {
                var found = element.FindChild(name, true);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Shapes are hit before links, the last added first.
        /// </summary>
        public override Element HitTest(PointF point)
        {
            if (!Visible)
                return null;
            foreach (var element in Elements.AsEnumerable().Reverse().Where(e => !(e is Link)))
            {
                var hit = element.HitTest(point);
                if (hit != null)
                    return hit;
            }
            foreach (var element in Elements.AsEnumerable().Reverse().OfType<Link>())
            {
                var hit = element.HitTest(point);
                if (hit != null)
                    return hit;
            }
            return null;
        }

        public override Element Clone()
        {
            var copy = (Group)base.Clone();
            copy.Elements = new ElementCollection(copy);
            foreach (var element in Elements)
                copy.Elements.Add(element.Clone());
            return copy;
        }

        public override void Draw(Graphics g)
        {
            if (!Visible)
                return;
            foreach (var link in Elements.OfType<Link>().ToList())
                link.Draw(g);
            foreach (var element in Elements.Where(e => !(e is Link)).ToList())
                element.Draw(g);
        }
    }

    /// <summary>
    /// A line from its start anchor to its end anchor (or through the points it was given); it registers itself
    /// with the anchors it is attached to.
    /// </summary>
    public class Link : Element, ILink
    {
        private Anchor startAnchor;
        private Anchor endAnchor;
        private List<Point2D> points;

        public Link() : base(new Size2D(0, 0))
        {
        }

        public Anchor StartAnchor
        {
            get { return startAnchor; }
            set
            {
                if (startAnchor != null && startAnchor != endAnchor)
                    startAnchor.Disconnect(this);
                startAnchor = value;
                startAnchor?.Connect(this);
            }
        }

        public Anchor EndAnchor
        {
            get { return endAnchor; }
            set
            {
                if (endAnchor != null && endAnchor != startAnchor)
                    endAnchor.Disconnect(this);
                endAnchor = value;
                endAnchor?.Connect(this);
            }
        }

        public Element Source => startAnchor?.Owner;
        public Element Target => endAnchor?.Owner;

        public Point2D StartPoint => startAnchor == null ? default(Point2D) : startAnchor.Point;
        public Point2D EndPoint => endAnchor == null ? default(Point2D) : endAnchor.Point;

        public override Collection<Anchor> Anchors => new Collection<Anchor>();

        public void SetPoints(List<Point2D> points) => this.points = points == null ? null : new List<Point2D>(points);

        public virtual PointF[] GetPath()
        {
            var path = new List<PointF>();
            if (startAnchor != null)
                path.Add(StartPoint.ToPointF());
            if (points != null)
                path.AddRange(points.Select(p => p.ToPointF()));
            if (endAnchor != null)
                path.Add(EndPoint.ToPointF());
            return path.ToArray();
        }

        public override RectangleF DiagramBounds
        {
            get
            {
                var path = GetPath();
                if (path.Length == 0)
                    return RectangleF.Empty;
                float left = path.Min(p => p.X), top = path.Min(p => p.Y);
                return new RectangleF(left, top, path.Max(p => p.X) - left, path.Max(p => p.Y) - top);
            }
        }

        /// <summary>
        /// A link is hit within 4 pixels of one of its segments.
        /// </summary>
        public override Element HitTest(PointF point)
        {
            if (!Visible || !CanHitTest)
                return null;
            var path = GetPath();
            for (int i = 1; i < path.Length; i++)
                if (Distance(point, path[i - 1], path[i]) <= 4)
                    return this;
            return null;
        }

        private static float Distance(PointF p, PointF a, PointF b)
        {
            float dx = b.X - a.X, dy = b.Y - a.Y;
            float length = dx * dx + dy * dy;
            float t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / length));
            float x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
            return (float)Math.Sqrt(x * x + y * y);
        }

        protected virtual Pen LinePen => Pens.Black;

        public override void Draw(Graphics g)
        {
            var path = GetPath();
            if (!Visible || path.Length < 2)
                return;
            g.DrawLines(LinePen, path);
            if (!string.IsNullOrEmpty(Text))
                g.DrawString(Text.Trim(), Font, Brushes.DarkBlue, path[path.Length / 2]);
        }

        public override Element Clone()
        {
            var copy = (Link)base.Clone();
            copy.startAnchor = null;
            copy.endAnchor = null;
            return copy;
        }
    }

    public enum Basic2DShapeType
    {
        Rectangle,
        Ellipse,
        Star,
    }

    public class SolidFill
    {
        public SolidFill(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public class Basic2DShape : Element
    {
        public Basic2DShape() : base(new Size2D(10, 10))
        {
        }

        public Basic2DShapeType ShapeType { get; set; }
        public SolidFill Fill { get; set; }

        protected override Color FillColor => Fill?.Color ?? Color.White;

        public override void Draw(Graphics g)
        {
            var b = DiagramBounds;
            using (var brush = new SolidBrush(FillColor))
            {
                if (ShapeType == Basic2DShapeType.Rectangle)
                    g.FillRectangle(brush, b);
                else
                    g.FillEllipse(brush, b);
            }
        }
    }

    /// <summary>
    /// A symbol drawn by the application (a box with its text).
    /// </summary>
    public class UserSymbol : Element
    {
        public UserSymbol()
        {
        }

        protected UserSymbol(Size2D size) : base(size)
        {
        }
    }
}
