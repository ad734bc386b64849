// Stand-in for Alrizo.TorraTec.Diagrams.FEView: the symbols of functions and actions in a
// flow, and the definitions map (rule groups with their definitions, in rows, with add, remove and edit buttons).
// Written from the calls of 057's pegging editors only.
using System;
using System.Drawing;
using System.Linq;
using Alrizo.Diagram;
using Alrizo.Diagram.Graphic;

namespace Alrizo.TorraTec.Diagrams.FEView
{
    public class MDStage : MDConnectableObject
    {
        public MDStage() : base(new Size2D(100, 30))
        {
        }

        /// <summary>
        /// The project item of the stage template the stage uses.
        /// </summary>
        public object ReferenceStagetemplates { get; set; }

        protected override Color ShapeColor => Color.Honeydew;
    }

    public class MDAction : MDConnectableObject
    {
        public MDAction() : base(new Size2D(100, 26))
        {
        }

        protected override Color ShapeColor => Color.LightCyan;
    }

    public class MDAction2 : MDAction
    {
        public MDAction2(bool hasLinkedElt)
        {
            HasLinkedElt = hasLinkedElt;
        }

        public bool HasLinkedElt { get; set; }
    }

    /// <summary>
    /// A fixed function of a flow, beside the flow's chain.
    /// </summary>
    public class FeMethodSymbol : MDAction
    {
        protected override Color ShapeColor => Color.LightGoldenrodYellow;
    }

    public class MDMemberGroupSymbol : UserSymbol
    {
        public MDMemberGroupSymbol() : base(new Size2D(180, 24))
        {
        }

        /// <summary>
        /// Whether the group shows the map's buttons (it is the active group).
        /// </summary>
        public bool VisibleButtons { get; set; }

        protected override Color FillColor => VisibleButtons ? Color.LightSteelBlue : Color.Gainsboro;
    }

    /// <summary>
    /// A group of definitions of a rule (its parent) in the map.
    /// </summary>
    public class MDDefGroup : MDMemberGroupSymbol
    {
        public string ParentName { get; set; }

        /// <summary>
        /// The group's path from its rule: "rule/group".
        /// </summary>
        public string Path => ParentName + "/" + Name;

        public UserSymbol GraphicObject => this;
    }

    /// <summary>
    /// A definition of a group in the map.
    /// </summary>
    public class MDDefinition : UserSymbol
    {
        private bool focused;

        public MDDefinition(MDDefGroup parentGroup) : base(new Size2D(180, 24))
        {
            this.parentGroup = parentGroup;
        }

        public MDDefGroup parentGroup;

        /// <summary>
        /// The definition's path from its rule: "group/definition".
        /// </summary>
        public string Path => parentGroup.Name + "/" + Name;

        public void SetFocus() => focused = true;

        public void LostFocus() => focused = false;

        public event EventHandler<ElementMouseEventArgs> MouseDoulbeClick;

        protected internal override void OnMouseDoubleClick(ElementMouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            MouseDoulbeClick?.Invoke(this, e);
        }

        protected override Color FillColor => focused ? Color.LightSkyBlue : Color.White;
    }

    /// <summary>
    /// The map of the definitions of a stage's rules: a header with add, remove and edit buttons, then one row
    /// per member (groups and their definitions).
    /// </summary>
    public class MDDefMap : UserSymbol
    {
        private const float RowHeight = 30;

        public MDDefMap() : base(new Size2D(200, 300))
        {
            Members = new Alrizo.Diagram.Collection<Element>();
        }

        public Alrizo.Diagram.Collection<Element> Members { get; private set; }

        public event EventHandler<ElementMouseEventArgs> Add;
        public event EventHandler<ElementMouseEventArgs> Remove;
        public event EventHandler<ElementMouseEventArgs> ViewEditor;

        private RectangleF Button(int index)
        {
            var b = DiagramBounds;
            return new RectangleF(b.Right - (3 - index) * 24, b.Y + 3, 20, 20);
        }

        private void Arrange()
        {
            var b = DiagramBounds;
            for (int i = 0; i < Members.Count; i++)
            {
                var indent = Members[i] is MDDefGroup ? 5 : 20;
                Members[i].Move(new Point2D(b.X + indent, b.Y + RowHeight * (i + 1)));
                Members[i].Size = new Size2D(b.Width - indent - 5, RowHeight - 6);
            }
        }

        public override Element HitTest(PointF point)
        {
            if (!Visible || !DiagramBounds.Contains(point))
                return null;
            Arrange();
            return Members.FirstOrDefault(m => m.DiagramBounds.Contains(point)) ?? this;
        }

        protected internal override void OnMouseClick(ElementMouseEventArgs e)
        {
            base.OnMouseClick(e);
            var point = e.Location.ToPointF();
            if (Button(0).Contains(point))
                Add?.Invoke(this, e);
            else if (Button(1).Contains(point))
                Remove?.Invoke(this, e);
            else if (Button(2).Contains(point))
                ViewEditor?.Invoke(this, e);
        }

        public override void Draw(Graphics g)
        {
            var b = DiagramBounds;
            g.FillRectangle(Brushes.WhiteSmoke, b);
            g.DrawRectangle(Pens.Black, b.X, b.Y, b.Width, b.Height);
            g.DrawString("Definitions", Font, Brushes.Black, b.X + 4, b.Y + 6);
            var labels = new[] { "+", "-", "..." };
            for (int i = 0; i < 3; i++)
            {
                var r = Button(i);
                g.DrawRectangle(Pens.Black, r.X, r.Y, r.Width, r.Height);
                g.DrawString(labels[i], Font, Brushes.Black, r.X + 4, r.Y + 3);
            }
            Arrange();
            foreach (var member in Members.ToList())
                member.Draw(g);
        }

        public override Element Clone()
        {
            var copy = (MDDefMap)base.Clone();
            copy.Members = new Alrizo.Diagram.Collection<Element>();
            return copy;
        }
    }
}

