// Stand-in for Alrizo.TorraTec.Diagrams (the TorraTec diagram symbols): connectable symbols (connectors, stages,
// switches, aligns, areas, stocks, flows) and the links between them, kept with their names, bounds, anchors,
// owners and tags, drawn as plain boxes and lines; and the flow diagram control with its view and tool strip.
// Written from the calls of 057's pegging editors only.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Diagram;
using Alrizo.Diagram.Forms;
using Alrizo.Diagram.Graphic;

namespace Alrizo.TorraTec.Diagrams
{
    public class MDShapeBoundsAnchor : BoundsAnchor
    {
        public MDShapeBoundsAnchor(Element owner, AnchorPosition position) : base(owner, position)
        {
        }
    }

    public enum LinkShapeType
    {
        None,
        Straight,
        Orthogonal,
        OrthogonalCurved,
    }

    /// <summary>
    /// A symbol that links attach to; a symbol on an area's canvas has the area as its owner.
    /// </summary>
    public class MDConnectableObject : UserSymbol
    {
        private bool highlighted;

        public MDConnectableObject()
        {
        }

        protected MDConnectableObject(Size2D size) : base(size)
        {
        }

        public Element Owner { get; set; }

        /// <summary>
        /// Shows (or hides) the symbol's drop highlight.
        /// </summary>
        public void SetElementsVisibility(bool visible) => highlighted = visible;

        protected override Color FillColor => highlighted ? Color.LightSkyBlue : ShapeColor;

        protected virtual Color ShapeColor => Color.White;

        public override Element Clone()
        {
            var copy = (MDConnectableObject)base.Clone();
            copy.highlighted = false;
            return copy;
        }
    }

    /// <summary>
    /// A link between symbols.
    /// </summary>
    public class MDConnectingObject : Link
    {
        private bool highlighted;

        public bool AllowDrag { get; private set; } = true;

        public void SetNotAllowDrag() => AllowDrag = false;

        public void SetElementsVisibility(bool visible) => highlighted = visible;

        protected override Pen LinePen => highlighted ? Pens.DodgerBlue : base.LinePen;
    }

    public class MDLinker : MDConnectingObject
    {
        public MDLinker() : this(LinkShapeType.Straight)
        {
        }

        public MDLinker(LinkShapeType shapeType) : this(shapeType, false, true)
        {
        }

        public MDLinker(LinkShapeType shapeType, bool startArrow, bool endArrow)
        {
            ShapeType = shapeType;
            EndArrow = endArrow ? new object() : null;
        }

        public LinkShapeType ShapeType { get; set; }
        public object EndArrow { get; set; }
        public float OrthogonalSpacing { get; set; }
        public float LabelPosition { get; private set; } = 0.5f;

        public void SetLabelPosition(float position) => LabelPosition = position;

        /// <summary>
        /// A side link (from a left or right anchor down to another point) runs out by its orthogonal spacing,
        /// down, and back in.
        /// </summary>
        public override PointF[] GetPath()
        {
            var path = base.GetPath();
            if (path.Length != 2 || OrthogonalSpacing == 0 || !(StartAnchor is BoundsAnchor start))
                return path;
            float dx = start.Position == AnchorPosition.Left ? -OrthogonalSpacing : start.Position == AnchorPosition.Right ? OrthogonalSpacing : 0;
            if (dx == 0)
                return path;
            float x = path[0].X + dx;
            return new[] { path[0], new PointF(x, path[0].Y), new PointF(x, path[1].Y), path[1] };
        }
    }

    public class MDSwitchLinker : MDLinker
    {
        public MDSwitchLinker() : base(LinkShapeType.Orthogonal, false, true)
        {
        }
    }

    public class MDActionLinker : MDLinker
    {
        public MDActionLinker() : base(LinkShapeType.Straight, false, false)
        {
        }

        protected override Pen LinePen => Pens.Gray;
    }

    /// <summary>
    /// The start or end connector of a flow.
    /// </summary>
    public class MDConnector : MDConnectableObject
    {
        public MDConnector() : base(new Size2D(30, 30))
        {
        }

        protected override Color ShapeColor => Color.LightGray;
    }

    public class MDSwitch : MDConnectableObject
    {
        public MDSwitch() : base(new Size2D(80, 30))
        {
        }

        protected override Color ShapeColor => Color.LightYellow;
    }

    public class MDAlign : MDConnectableObject
    {
        public MDAlign() : base(new Size2D(80, 30))
        {
        }

        protected override Color ShapeColor => Color.Lavender;
    }

    public class MDConnectPoint : MDConnectableObject
    {
        public MDConnectPoint() : base(new Size2D(10, 10))
        {
        }

        protected override Color ShapeColor => Color.DarkGray;

        public override void Draw(Graphics g)
        {
            var b = DiagramBounds;
            using (var brush = new SolidBrush(FillColor))
                g.FillEllipse(brush, b);
        }
    }

    /// <summary>
    /// An area of parallel flows: the flows sit on its canvas, the lower part of its bounds.
    /// </summary>
    public class MDArea : MDConnectableObject
    {
        private const float TitleHeight = 20;

        public MDArea() : base(new Size2D(100, 80))
        {
            GraphicalElements = new ElementCollection(this);
        }

        public ElementCollection GraphicalElements { get; private set; }

        public Size2D DefaultSize => new Size2D(100, 80);

        public Size2D CanvasSize => new Size2D(Width, Height - TitleHeight);

        public RectangleF CanvasBounds
        {
            get
            {
                var b = DiagramBounds;
                return new RectangleF(b.X, b.Y + TitleHeight, b.Width, b.Height - TitleHeight);
            }
        }

        /// <summary>
        /// Orders the flows by their place on the canvas (right to left when <paramref name="descending"/>).
        /// </summary>
        public void SortChildElement(bool descending)
        {
            GraphicalElements.Sort((x, y) => descending ? y.X.CompareTo(x.X) : x.X.CompareTo(y.X));
        }

        public override Element FindChild(string name, bool recursive = true) =>
            GraphicalElements.FirstOrDefault(e => e.Name == name);

        public override Element HitTest(PointF point)
        {
            if (!Visible || !CanHitTest || !DiagramBounds.Contains(point))
                return null;
            foreach (var element in GraphicalElements.AsEnumerable().Reverse())
            {
                var hit = element.HitTest(point);
                if (hit != null)
                    return hit;
            }
            return this;
        }

        public override Element Clone()
        {
            var copy = (MDArea)base.Clone();
            copy.GraphicalElements = new ElementCollection(copy);
            return copy;
        }

        public override void Draw(Graphics g)
        {
            var b = DiagramBounds;
            using (var brush = new SolidBrush(FillColor))
                g.FillRectangle(brush, b);
            g.DrawRectangle(Pens.Black, b.X, b.Y, b.Width, b.Height);
            g.DrawString(Text, Font, Brushes.Black, b.X + 2, b.Y + 2);
            foreach (var element in GraphicalElements.ToList())
                element.Draw(g);
        }

        protected override Color ShapeColor => Color.AliceBlue;
    }

    public class MDStock : MDConnectableObject
    {
        public MDStock() : base(new Size2D(60, 40))
        {
        }

        public Size2D ShapeSize => Size;

        protected override Color ShapeColor => Color.Wheat;
    }

    public class MDProcessFlow : MDConnectableObject
    {
        public MDProcessFlow() : base(new Size2D(60, 30))
        {
        }

        protected override Color ShapeColor => Color.MistyRose;
    }

    public class MDNormalFlow : MDConnectableObject
    {
        public MDNormalFlow() : base(new Size2D(60, 30))
        {
        }
    }

    /// <summary>
    /// The pegging flow's diagram: the view and its tool strip, whose first button saves.
    /// </summary>
    public class PeggerFlowDiagramControl : UserControl
    {
        public DiagramView mainView;
        public ToolStrip toolStrip;
        public ToolStripButton toolStripButton1;

        public PeggerFlowDiagramControl()
        {
            mainView = new DiagramView { Dock = DockStyle.Fill, AllowDrop = true, Name = "mainView" };
            toolStrip = new ToolStrip { Dock = DockStyle.Top, Name = "toolStrip" };
            toolStripButton1 = new ToolStripButton("Save") { Name = "toolStripButton1" };
            toolStrip.Items.Add(toolStripButton1);
            Controls.Add(mainView);
            Controls.Add(toolStrip);
        }
    }
}
