using System;
using System.IO;
using System.Windows.Forms;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Model;

namespace AlrizoStudio
{
    /// <summary>
    /// An item of a project's map (one node file, as the project keeps it: Models/&lt;map&gt;/&lt;item&gt;.json) in the
    /// editor that the item names; the project's data items are those of its models. Save writes the item back.
    /// </summary>
    public class EditorForm : Form
    {
        private readonly string itemPath;

        public EditorForm(string itemPath, string modelPath)
        {
            this.itemPath = Path.GetFullPath(itemPath);
            Node = JsonSerialization.DeserializeFromFile<FENode>(this.itemPath, JsonSerialization.GetSerializerSettings());
            if (Node == null)
                throw new InvalidDataException(itemPath + " holds no item of a project.");

            string projectDirectory = ProjectDirectory(this.itemPath);
            Project = new ShellProject(Path.GetFileName(projectDirectory), projectDirectory);
            Project.UI.Owner = this;
            if (!string.IsNullOrEmpty(modelPath))
                Project.AddModel(ModelForm.DocOf(ModelEngine.Load(modelPath)));

            var viewType = Node.GetDesignerViewType();
            if (viewType == null)
                throw new NotSupportedException(Node.GetType().Name + " names no editor.");
            View = (Control)Activator.CreateInstance(viewType, (IServiceProvider)Project);
            Document = new VxmlDocument(Node, Node.GetType().Name, Node.Name);
            ((IVxmlDocumentView)View).LoadFromDocument(new DocumentItem(Document));

            Text = "AlrizoStudio - " + Node.Name;
            Width = 900;
            Height = 600;
            View.Dock = DockStyle.Fill;
            var save = new Button { Text = "Save", Dock = DockStyle.Bottom, Name = "saveButton" };
            save.Click += (s, e) => Save();
            Controls.Add(View);
            Controls.Add(save);
        }

        public ShellProject Project { get; }
        public FENode Node { get; }
        public VxmlDocument Document { get; }
        public Control View { get; }

        /// <summary>
        /// Takes the editor's changes into the item and writes the item to its file; false when the editor refuses.
        /// </summary>
        public bool Save()
        {
            if (!((IVxmlDocumentView)View).SaveToDocument())
                return false;
            JsonSerialization.SerializeToFile(itemPath, Node, JsonSerialization.GetSerializerSettings());
            Document.IsDirty = false;
            return true;
        }

        /// <summary>
        /// The project's folder: the one above its Models folder (else the item's own folder).
        /// </summary>
        private static string ProjectDirectory(string itemPath)
        {
            for (var dir = new DirectoryInfo(Path.GetDirectoryName(itemPath)); dir?.Parent != null; dir = dir.Parent)
                if (dir.Name == JsonSerialization.ModelFilesDir)
                    return dir.Parent.FullName;
            return Path.GetDirectoryName(itemPath);
        }

        private sealed class DocumentItem : IVxmlDocumentItem
        {
            public DocumentItem(VxmlDocument document) { Document = document; }
            public VxmlDocument Document { get; }
        }
    }
}
