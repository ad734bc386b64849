using System;
using System.ComponentModel;
using Alrizo.Studio.UIComponents;
using Alrizo.Task.Execution.Design.Projects;

namespace Alrizo.Task.Execution.Design.UIComponents
{
    /// <summary>
    /// Base of the editor views of a project's documents: it is given a project item, loads the
    /// view from the item's <see cref="VxmlDocument"/> (<see cref="LoadDocument"/>) and writes it
    /// back (<see cref="SaveDocument"/>); edits made while <see cref="SkipChanges"/> is set (during
    /// loading) do not make the view dirty.
    /// </summary>
    public class VxmlUserControlView : VsUserControl, IVxmlDocumentView
    {
        private bool isDirty;

        public VxmlUserControlView()
        {
        }

        public VxmlUserControlView(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public event EventHandler DocumentChanged;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Pane { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IVxmlDocumentItem DocumentItem { get; private set; }

        [Browsable(false)]
        public VProjectItem ProjectItem { get { return DocumentItem as VProjectItem; } }

        [Browsable(false)]
        public VProject Project { get { return ProjectItem?.Project; } }

        [Browsable(false)]
        public VxmlDocument Document { get { return DocumentItem?.Document; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool SkipChanges { get; set; }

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
                if (value) DocumentChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DiscardChanges { get; set; }

        public virtual bool CanDeactivate { get { return true; } }

        public virtual string ViewName { get { return Name; } }

        void IVxmlDocumentView.Activate(bool viewSwitch)
        {
            Activate(viewSwitch);
        }

        void IVxmlDocumentView.Deactivate(bool closing)
        {
            Deactivate(closing);
        }

        /// <summary>
        /// The view is shown (again); views override it to refresh what they show.
        /// </summary>
        protected virtual void Activate(bool viewSwitch)
        {
        }

        protected virtual void Deactivate(bool closing)
        {
        }

        public void LoadFromDocument(IVxmlDocumentItem projectItem)
        {
            DocumentItem = projectItem;
            LoadDocument();
            isDirty = false;
        }

        /// <summary>
        /// Writes the view to the document when it has changes; false when it could not.
        /// </summary>
        public bool SaveToDocument()
        {
            if (!isDirty || DiscardChanges) return true;
            if (!SaveDocument()) return false;
            isDirty = false;
            return true;
        }

        public virtual void DocumentRenamed()
        {
        }

        /// <summary>
        /// Fills the view from <see cref="Document"/>.
        /// </summary>
        protected virtual void LoadDocument()
        {
        }

        /// <summary>
        /// Writes the view to <see cref="Document"/>; false when it could not.
        /// </summary>
        protected virtual bool SaveDocument()
        {
            return true;
        }
    }
}
