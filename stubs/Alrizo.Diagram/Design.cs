// Stand-in for Alrizo.Diagram.Design, .Layout and .Utility (the diagram library's editing tools, layout settings
// and helpers): the text-editing selection tool, removing, bringing to front, resizing and aligning elements.
// Written from the calls of 057's pegging editors only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Diagram.Forms;
using Alrizo.Diagram.Graphic;
using Alrizo.TorraTec.Diagrams;

namespace Alrizo.Diagram.Design
{
    /// <summary>
    /// A tool that a view hands its editing to.
    /// </summary>
    public abstract class Tool
    {
        protected DiagramView View { get; private set; }

        internal void Attach(DiagramView view) => View = view;

        internal void Detach()
        {
            OnDetach();
            View = null;
        }

        protected virtual void OnDetach()
        {
        }
    }

    public class CustomToolTextChangedEventArgs : EventArgs
    {
        public CustomToolTextChangedEventArgs(Element targetElement, string oldName, string newName)
        {
            TargetElement = targetElement;
            OldName = oldName;
            NewName = newName;
        }

        public Element TargetElement { get; }
        public string OldName { get; }
        public string NewName { get; }
    }

    /// <summary>
    /// Selects elements and edits an element's name in a text box over it: Enter raises TextChanged with the old
    /// and new name, Escape or leaving the box drops the edit.
    /// </summary>
    public class CustomSelectionTool : Tool
    {
        private TextBox editor;
        private Element target;

        public event EventHandler<CustomToolTextChangedEventArgs> TextChanged;

        public void StartEditText(Element element)
        {
            if (View == null || element == null)
                return;
            EndEdit();
            target = element;
            var b = element.DiagramBounds;
            var location = View.ToClient(b.Location);
            editor = new TextBox { Text = element.Name, Bounds = new System.Drawing.Rectangle(location.X, location.Y, Math.Max(60, (int)b.Width), 20) };
            editor.KeyDown += Editor_KeyDown;
            editor.LostFocus += (s, e) => EndEdit();
            View.Controls.Add(editor);
            editor.Focus();
            editor.SelectAll();
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                var element = target;
                var oldName = element.Name;
                var newName = editor.Text;
                EndEdit();
                if (!string.IsNullOrEmpty(newName) && newName != oldName)
                    TextChanged?.Invoke(this, new CustomToolTextChangedEventArgs(element, oldName, newName));
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                EndEdit();
                e.Handled = true;
            }
        }

        private void EndEdit()
        {
            if (editor == null)
                return;
            var box = editor;
            editor = null;
            target = null;
            box.Parent?.Controls.Remove(box);
            box.Dispose();
        }

        protected override void OnDetach() => EndEdit();
    }

    public static class DesignerUtil
    {
        public enum Alignment
        {
            Left,
            Center,
            Right,
            Top,
            Middle,
            Bottom,
        }

        /// <summary>
        /// Takes <paramref name="element"/> out of the group of <paramref name="content"/> that holds it (or off
        /// its area's canvas).
        /// </summary>
        public static void RemoveElement(Element content, Element element)
        {
            if (element == null)
                return;
            if (element.Parent is Group parent)
            {
                parent.Elements.Remove(element);
                return;
            }
            var group = content as Group;
            if (group == null)
                return;
            if (group.Elements.Remove(element))
                return;
            foreach (var child in group.Elements.OfType<Group>())
                RemoveElement(child, element);
        }

        /// <summary>
        /// Draws the elements over the others of their groups.
        /// </summary>
        public static void BringToFront(IEnumerable<Element> elements)
        {
            foreach (var element in elements)
            {
                if (element?.Parent is Group parent)
                {
                    parent.Elements.Remove(element);
                    parent.Elements.Add(element);
                }
            }
        }

        /// <summary>
        /// Grows (or shrinks) each element by the given amounts.
        /// </summary>
        public static void ResizeElements(IEnumerable<Element> elements, float dx, float dy)
        {
            foreach (var element in elements)
                element.Size = new Size2D(Math.Max(1, element.Width + dx), Math.Max(1, element.Height + dy));
        }

        /// <summary>
        /// Lines the elements up with <paramref name="reference"/>.
        /// </summary>
        public static void Align(IEnumerable<Element> elements, Element reference, Alignment alignment)
        {
            foreach (var element in elements)
            {
                if (element == reference)
                    continue;
                float x = element.X, y = element.Y;
                switch (alignment)
                {
                    case Alignment.Left: x = reference.X; break;
                    case Alignment.Center: x = reference.X + reference.Width / 2 - element.Width / 2; break;
                    case Alignment.Right: x = reference.X + reference.Width - element.Width; break;
                    case Alignment.Top: y = reference.Y; break;
                    case Alignment.Middle: y = reference.Y + reference.Height / 2 - element.Height / 2; break;
                    case Alignment.Bottom: y = reference.Y + reference.Height - element.Height; break;
                }
                element.Move(new Point2D(x, y));
            }
        }
    }
}

namespace Alrizo.Diagram.Layout
{
    public enum TreeLayoutAlignment
    {
        Near,
        Center,
        Far,
        Both,
    }

    public enum LayoutFlowDirection
    {
        TopBottom,
        BottomTop,
        LeftRight,
        RightLeft,
    }

    /// <summary>
    /// The settings of a tree layout (the editors lay their diagrams out themselves).
    /// </summary>
    public class TreeLayout
    {
        public TreeLayoutAlignment Alignment { get; set; }
        public LayoutFlowDirection FlowDirection { get; set; }
    }
}

namespace Alrizo.Diagram.Utility
{
    public static class DiagramUtil
    {
        public static void RemoveElement(Element content, Element element) => Design.DesignerUtil.RemoveElement(content, element);
    }
}
