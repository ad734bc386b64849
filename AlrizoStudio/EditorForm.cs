using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alrizo.Task.Execution;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.Projects;
using Alrizo.Task.Model;

namespace AlrizoStudio
{
    /// <summary>
    /// An item of a project's map (one node file, as the project keeps it: Models/&lt;map&gt;/&lt;item&gt;.json) in the
    /// editor that the item names, or, for an item whose entries name the editors (the pegging map's Models), its first
    /// such entry in the project's map; the project's data items are those of its models. Save writes the item back
    /// (the whole map in the second case).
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

            IVxmlDocumentItem documentItem;
            var viewType = ViewType(Node);
            if (viewType != null)
            {
                Document = new VxmlDocument(Node, Node.GetType().Name, Node.Name);
                documentItem = new DocumentItem(Document);
            }
            else
            {
                // An item whose own entries have the editors (the pegging map's Models): its map is read whole from
                // the item's folder and shown in the project, and the first of the item's entries that names an
                // editor is opened on its project item.
                mapFiles = new FEActionFileSystem();
                var mapName = Path.GetFileName(Path.GetDirectoryName(this.itemPath));
                var map = mapFiles.Load(projectDirectory, mapName) as FActionMap;
                var entry = map?.FindChildByName(Node.Name);
                if (entry == null)
                    throw new NotSupportedException(Node.GetType().Name + " names no editor.");
                map.Name = mapName;
                SetEditors(map);
                Node = entry;
                var item = (Project.AddMap(map).FindItem(Node.Name) as FCustomProjectItem)?.FindItemRecur<FCustomProjectItem>(i => ViewType(i.Entry) != null, true);
                if (item == null)
                    throw new NotSupportedException(Node.GetType().Name + " names no editor.");
                viewType = ViewType(item.Entry);
                documentItem = item;
                Document = ((IVxmlDocumentItem)item).Document;
            }
            View = (Control)Activator.CreateInstance(viewType, (IServiceProvider)Project);
            ((IVxmlDocumentView)View).LoadFromDocument(documentItem);

            Text = "AlrizoStudio - " + Node.Name;
            Width = 900;
            Height = 600;
            View.Dock = DockStyle.Fill;
            var save = new Button { Text = "Save", Dock = DockStyle.Bottom, Name = "saveButton" };
            save.Click += (s, e) => Save();
            Controls.Add(View);
            Controls.Add(save);
        }

        private readonly FEActionFileSystem mapFiles;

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
            if (mapFiles != null)
                mapFiles.Save();
            else
                JsonSerialization.SerializeToFile(itemPath, Node, JsonSerialization.GetSerializerSettings());
            Document.IsDirty = false;
            return true;
        }

        /// <summary>
        /// The editor a node names: through its own provider (the pegging model), else its
        /// <see cref="FEDesignerViewAttribute"/>; null for none.
        /// </summary>
        private static Type ViewType(FENode node) => (node as IDesignerViewProvider)?.GetDesignerViewType() ?? node?.GetDesignerViewType();

        /// <summary>
        /// A map's files do not keep the editors of its custom entries: each entry gets the editor that declares the
        /// entry's category for the map's root (<see cref="FEComponentAttribute"/>), among the loaded assemblies
        /// that build on the design assembly.
        /// </summary>
        private static void SetEditors(FActionMap map)
        {
            var design = typeof(ICustomEditor).Assembly.GetName().Name;
            var editors = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == design))
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null).ToArray(); } })
                .Where(t => typeof(ICustomEditor).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => new { Type = t, Component = t.GetCustomAttribute<FEComponentAttribute>(false) })
                .Where(e => e.Component != null && (e.Component.Root ?? string.Empty).Split(',').Contains(map.Name))
                .ToList();
            foreach (var entry in map.Children.OfType<FCustomEntry>().Where(e => e.EditorType == null))
                entry.EditorType = editors.FirstOrDefault(e => e.Component.Category == entry.Name)?.Type;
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
