using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Alrizo.Studio.UIComponents
{
    /// <summary>
    /// Dialog of the studio shell that tracks whether it was edited: edits made while <see cref="SkipChanges"/> is
    /// set (while it loads) do not make it dirty.
    /// </summary>
    public class DirtyForm : VsForm
    {
        private bool isDirty;

        public DirtyForm()
        {
        }

        public DirtyForm(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public event EventHandler DirtyChanged;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SkipChanges { get; set; }

        /// <summary>
        /// Edited since loaded or saved; setting it while changes are skipped does nothing.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDirty
        {
            get { return isDirty; }
            set
            {
                if (value && SkipChanges) return;
                if (isDirty == value) return;
                isDirty = value;
                DirtyChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public static class ListViewExtensions
    {
        /// <summary>
        /// Moves the selected item one place up; false when nothing is selected or it is first.
        /// </summary>
        public static bool MoveUp(this ListView listView) => Move(listView, -1);

        /// <summary>
        /// Moves the selected item one place down; false when nothing is selected or it is last.
        /// </summary>
        public static bool MoveDown(this ListView listView) => Move(listView, 1);

        private static bool Move(ListView listView, int step)
        {
            if (listView.SelectedItems.Count == 0)
                return false;
            var item = listView.SelectedItems[0];
            var index = item.Index + step;
            if (index < 0 || index >= listView.Items.Count)
                return false;
            listView.BeginUpdate();
            listView.Items.Remove(item);
            listView.Items.Insert(index, item);
            item.Selected = true;
            item.Focused = true;
            listView.EndUpdate();
            item.EnsureVisible();
            return true;
        }
    }
}
