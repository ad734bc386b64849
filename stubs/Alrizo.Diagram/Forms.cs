// Stand-in for Alrizo.Diagram.Forms (the diagram library's Windows Forms view): a scrolling control that draws its
// content as plain boxes and lines, keeps a selection, hit-tests and raises the mouse events of the element under
// the pointer. Written from the calls of 057's pegging editors only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Diagram.Design;

namespace Alrizo.Diagram.Forms
{
    public class SelectionStyle
    {
        public bool CanMove { get; set; } = true;
        public bool CanCopy { get; set; } = true;
        public bool CanResize { get; set; } = true;
        public bool CanEditText { get; set; } = true;
    }

    /// <summary>
    /// The selected elements of a view; the first is the primary selection.
    /// </summary>
    public class Selection
    {
        private readonly List<Element> elements = new List<Element>();
        private readonly Control view;

        internal Selection(Control view)
        {
            this.view = view;
        }

        public Element PrimarySelection => elements.FirstOrDefault();

        public IEnumerable<Element> GetSelectedElements() => elements.ToList();

        public bool Contains(Element element) => elements.Contains(element);

        public void AddSelectedElement(Element element)
        {
            if (element != null && !elements.Contains(element))
                elements.Add(element);
            view.Invalidate();
        }

        public void RemoveSelectedElement(Element element)
        {
            elements.Remove(element);
            view.Invalidate();
        }

        public void ClearSelection()
        {
            elements.Clear();
            view.Invalidate();
        }
    }

    /// <summary>
    /// The diagram's view: draws <see cref="Content"/>, scrolls over it and hands mouse clicks to the element under
    /// the pointer.
    /// </summary>
    public class DiagramView : ScrollableControl
    {
        private Element content;
        private Tool tool;

        public DiagramView()
        {
            Selection = new Selection(this);
            SelectionStyle = new SelectionStyle();
            BackColor = Color.White;
            AutoScroll = true;
            DoubleBuffered = true;
            SetStyle(ControlStyles.Selectable, true);
        }

        public Selection Selection { get; }
        public SelectionStyle SelectionStyle { get; }

        public Element Content
        {
            get { return content; }
            set
            {
                content = value;
                Selection.ClearSelection();
                Invalidate();
            }
        }

        /// <summary>
        /// The tool that edits the diagram (text editing); null for none.
        /// </summary>
        public Tool Tool
        {
            get { return tool; }
            set
            {
                tool?.Detach();
                tool = value;
                tool?.Attach(this);
            }
        }

        /// <summary>
        /// The element under <paramref name="point"/> (client coordinates), or null.
        /// </summary>
        public Element HitTest(Point point) => content?.HitTest(ToDiagram(point));

        public PointF ToDiagram(Point client) => new PointF(client.X - AutoScrollPosition.X, client.Y - AutoScrollPosition.Y);

        public Point ToClient(PointF diagram) => new Point((int)diagram.X + AutoScrollPosition.X, (int)diagram.Y + AutoScrollPosition.Y);

        public void ResetVScrollBar()
        {
            AutoScrollPosition = new Point(-AutoScrollPosition.X, 0);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var element = HitTest(e.Location);
            element?.OnMouseClick(new ElementMouseEventArgs(element, (Point2D)ToDiagram(e.Location)));
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var element = HitTest(e.Location);
            element?.OnMouseDoubleClick(new ElementMouseEventArgs(element, (Point2D)ToDiagram(e.Location)));
            Invalidate();
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            Invalidate();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (content == null)
                return;
            var extent = content.DiagramBounds;
            var size = new Size((int)extent.Right + 40, (int)extent.Bottom + 40);
            if (AutoScrollMinSize != size)
                AutoScrollMinSize = size;
            e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            content.Draw(e.Graphics);
            using (var pen = new Pen(Color.RoyalBlue, 2))
                foreach (var element in Selection.GetSelectedElements())
                {
                    var b = element.DiagramBounds;
                    e.Graphics.DrawRectangle(pen, b.X - 2, b.Y - 2, b.Width + 4, b.Height + 4);
                }
        }
    }
}
