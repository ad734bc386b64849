using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms.Design;
using Alrizo.Studio.UIComponents;
using Alrizo.Task.Execution;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.DataModel;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.Projects;
using Alrizo.Task.Execution.Design.VModel;

namespace AlrizoStudio
{
    /// <summary>
    /// The project the shell has open: a folder with its models (a root item per model), and the services that the
    /// project's items and editors ask the shell for. Creating, moving and saving items is not offered by this shell.
    /// </summary>
    public sealed class ShellProject : VProject
    {
        private readonly Root root;
        private readonly string directory;
        private VModelDoc activeModel;
        private readonly List<FActionMap> maps = new List<FActionMap>();

        public ShellProject(string name, string directory) : this(new ServiceContainer(), name, directory)
        {
        }

        private ShellProject(ServiceContainer services, string name, string directory) : base(services)
        {
            this.directory = directory;
            root = new Root(this, name);
            Services = services;
            Solution = new ShellSolution(this);
            services.AddService(typeof(IVSolution), Solution);
            services.AddService(typeof(IDataMetaService), new ModelMetaService(this));
            services.AddService(typeof(IVModelEditorService), new ModelEditorService());
            UI = new ShellUIService();
            services.AddService(typeof(IUIService), UI);
            services.AddService(typeof(IVsUIService), UI);
        }

        public ServiceContainer Services { get; }

        /// <summary>
        /// The shell's dialogs; the window that shows the project owns them.
        /// </summary>
        public ShellUIService UI { get; }

        /// <summary>
        /// The models of the project, in the order they were added.
        /// </summary>
        public IEnumerable<VModelDoc> Models => root.ChildItems.OfType<VModelRootItem>().Select(m => m.Doc);

        public VModelRootItem AddModel(VModelDoc doc)
        {
            if (activeModel == null) activeModel = doc;
            return (VModelRootItem)root.AddChildItem(new VModelRootItem(doc));
        }

        /// <summary>
        /// Shows a map of the project (its custom entries and their items) under the project's root.
        /// </summary>
        public FExtProjectItem AddMap(FActionMap map)
        {
            maps.Add(map);
            return (FExtProjectItem)root.AddChildItem(new FExtProjectItem(map));
        }

        private sealed class Root : VRootProjectItem
        {
            public Root(VProject project, string name) : base(project, name) { }

            /// <summary>
            /// The models are added to the root by the shell: they stay when the children are made again.
            /// </summary>
            protected override void CreateChildItems(List<VProjectItem> oldItems)
            {
                foreach (var item in oldItems ?? new List<VProjectItem>())
                    AddChildItem(item);
                base.CreateChildItems(oldItems);
            }
        }

        private sealed class ShellSolution : IVSolution
        {
            public ShellSolution(VProject project) { ActiveProject = project; }
            public VProject ActiveProject { get; }
            public IEnumerable<VProject> Projects => new[] { ActiveProject };
            public bool UserCodeMode { get; set; }
            public void OnError(Exception ex) => System.Windows.Forms.MessageBox.Show(ex.Message, "AlrizoStudio");
            public event VProjectEventHandler ProjectAdded { add { } remove { } }
            public event VProjectEventHandler ProjectClosed { add { } remove { } }
        }

        public override VRootProjectItem ProjectItem => root;
        public override IVSolution Solution { get; }
        public override bool IsDomainProject => false;
        public override bool IsVModelProject => false;
        public override bool IsSiteProject => false;
        public override bool IsDebugMode => false;
        public override AlrizoLicType LicType => default(AlrizoLicType);
        public override VModelDoc VModel => activeModel;
        public override bool IsActiveVModel(VModelDoc vdoc) => vdoc != null && vdoc == activeModel;
        public override void SetActiveVModel(VModelDoc vdoc) => activeModel = vdoc;
        public override string GetNameSpace() => root.Name;
        public override string GetProjectRootPath() => directory;
        public override IEnumerable<string> GetAssemblyReferences() => Enumerable.Empty<string>();
        public override IModuleLibrary Library => null;
        public override T GetGlobalService<T>() => GetService(typeof(T)) as T;
        public override IEnumerable<string> GetBoolArguments() =>
            activeModel == null ? Enumerable.Empty<string>() : activeModel.Arguments.Values.Where(a => a.Type == typeof(bool)).Select(a => a.Name);
        public override string CombinePath(string path1, string path2) => Path.Combine(path1, path2);
        public override string CombineRelativePath(string path1, string path2) => Path.Combine(path1, path2);
        protected override string GetProjectItemPathInternal(VProjectItem projectItem, int start = 1) =>
            string.Join("/", GetHiearchyList(projectItem).Skip(start).Select(i => i.Name));
        protected override string GetProjectItemUrlInternal(VProjectItem item) => GetProjectItemPathInternal(item);
        public override bool ProjectItemExists(string itemPath) => ParsePathInternal(itemPath, false) != null;
        protected override VProjectItem ParsePathInternal(string path, bool newFile) =>
            root.FindItemTree(path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
        public override VProjectItem Find(DataMetaLocation loc, string name)
        {
            string rootName = loc == DataMetaLocation.Input ? "Inputs" : loc == DataMetaLocation.Output ? "Outputs" : null;
            return root.FindItemRecur<DataItemDocItem>(i => i.Name == name && i.Parent?.Parent?.Name == rootName, false);
        }
        public override bool ValidateProjectItemName(string itemName) => !string.IsNullOrEmpty(itemName) && itemName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        public override bool ValidateProjectItemPath(string itemPath, bool createIfNeeded) => !string.IsNullOrEmpty(itemPath);
        protected override bool DeleteProjectItemInternal(VProjectItem item) => item.Delete();

        protected override void OpenProjectItemInternal(VProjectItem item) => ShellDocuments.Open(this, item);

        // What this shell does not offer: documents of a project on disk, code generation and tools.
        protected override void CloseProjectItemInternal(VProjectItem item) { }
        protected override void SaveProjectItemInternal(VProjectItem item) => throw new NotSupportedException();
        protected override VProjectItem CreateDocumentInternal(VProjectItem parentItem) => throw new NotSupportedException();
        protected override VProjectItem CreateFolderInternal(VProjectItem parentItem) => throw new NotSupportedException();
        public override IFExtensionHelper GetHelper(FENode map)
        {
            // The map that holds the node: its root, or the project's map among whose entries the root is (the entries
            // of a map read from its folder do not point back at it).
            var top = map?.Root;
            var holder = top as FActionMap ?? maps.FirstOrDefault(m => m.Children.Contains(top));
            return holder == null ? null : new ShellExtensionHelper(this, holder);
        }
        public override VxmlDocument DocVModel => null;
        public override IEnumerable<VxmlDocument> Documents() => Enumerable.Empty<VxmlDocument>();
        public override VxmlDocument DocMain => null;
        public override IEnumerable<VxmlDocument> DocModules => Enumerable.Empty<VxmlDocument>();
        public override VxmlDocument GetDocDataClass() => null;
        public override VxmlDocument GetDoc(object content) => null;
        public override void SetDocDirty(object content) { }
        public override bool IsDocDirty(object content) => false;
        public override void SaveDoc(object content) => throw new NotSupportedException();
        public override string GetOutputFileName() => throw new NotSupportedException();
        public override string GetAssemblyName() => throw new NotSupportedException();
        public override string BaseLibrary => null;
        public override string BaseLibraryVersion { get; set; }
        public override string GetIntermediateTargetFilePath() => throw new NotSupportedException();
        public override bool DeleteModule(VProjectItem vitem) => throw new NotSupportedException();
        public override void CloseView(VProjectItem vitem, bool discardChanges) { }
        public override System.Threading.Tasks.Task ExecToolAsync(VProjectItem projectItem) => throw new NotSupportedException();
        public override void ExecTool(VProjectItem projectItem) => throw new NotSupportedException();
    }
}
