using System;
using System.Reflection;
using System.Windows.Forms;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.Projects;

namespace AlrizoStudio
{
    /// <summary>
    /// The documents of the project's items: opening an item shows the editor that the item (or its entry) names in a
    /// window of its own, owned by the window that shows the project; closing it takes the editor's changes into the
    /// item. An item whose editor this build lacks gets a message saying so.
    /// </summary>
    internal static class ShellDocuments
    {
        public static void Open(ShellProject project, VProjectItem item)
        {
            var viewType = (item as IDesignerViewProvider)?.GetDesignerViewType()
                ?? (item.Entry as IDesignerViewProvider)?.GetDesignerViewType() ?? item.Entry?.GetDesignerViewType()
                ?? item.GetType().GetCustomAttribute<FEDesignerViewAttribute>(true)?.ViewType;
            if (viewType == null)
            {
                project.UI.ShowMessage(item.Caption + ": the editor of this item is not in this build.", "AlrizoStudio - " + item.Caption);
                return;
            }
            var view = (Control)Activator.CreateInstance(viewType, (IServiceProvider)project);
            var document = (IVxmlDocumentView)view;
            document.LoadFromDocument(item as IVxmlDocumentItem);
            var form = new Form { Text = "AlrizoStudio - " + item.Caption, Width = 900, Height = 600 };
            view.Dock = DockStyle.Fill;
            form.Controls.Add(view);
            form.FormClosing += (s, e) => { if (document.IsDirty) document.SaveToDocument(); };
            form.Show(project.UI.Owner);
        }
    }
}
