using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Alrizo.Task.Execution;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.DataModel;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.Projects;
using Alrizo.Task.Execution.Design.VModel;

namespace Alrizo.Tests.TorraTecDesign
{
    /// <summary>
    /// A design project of namespace "Fab" whose data-meta service knows the project's own objects by
    /// the library type they stand for; what the tests do not reach is not supported.
    /// </summary>
    internal sealed class DesignProject : VProject
    {
        private readonly Root root;

        public DesignProject(MetaService meta) : this(new ServiceContainer(), meta)
        {
        }

        private DesignProject(ServiceContainer services, MetaService meta) : base(services)
        {
            root = new Root(this);
            services.AddService(typeof(IDataMetaService), meta);
            services.AddService(typeof(IVSolution), new OpenSolution(this));
        }

        /// <summary>
        /// The solution that has the project open.
        /// </summary>
        private sealed class OpenSolution : IVSolution
        {
            public OpenSolution(VProject project) { ActiveProject = project; }
            public VProject ActiveProject { get; }
            public IEnumerable<VProject> Projects => new[] { ActiveProject };
            public bool UserCodeMode { get; set; }
            public void OnError(Exception ex) => throw ex;
            public event VProjectEventHandler ProjectAdded { add { } remove { } }
            public event VProjectEventHandler ProjectClosed { add { } remove { } }
        }

        private sealed class Root : VRootProjectItem
        {
            public Root(VProject project) : base(project, "Project") { }
        }

        public override string GetNameSpace() => "Fab";
        public override IModuleLibrary Library => null;
        public override VRootProjectItem ProjectItem => root;
        public override bool IsDomainProject => false;
        public override bool IsVModelProject => false;
        public override bool IsSiteProject => false;
        public override bool IsDebugMode => false;
        public override bool IsActiveVModel(VModelDoc vdoc) => false;
        protected override bool DeleteProjectItemInternal(VProjectItem item) => item.Delete();

        public override string CombinePath(string path1, string path2) => throw new NotSupportedException();
        public override string CombineRelativePath(string path1, string path2) => throw new NotSupportedException();
        protected override VProjectItem CreateDocumentInternal(VProjectItem parentItem) => throw new NotSupportedException();
        protected override VProjectItem CreateFolderInternal(VProjectItem parentItem) => throw new NotSupportedException();
        protected override string GetProjectItemPathInternal(VProjectItem projectItem, int start = 1) => throw new NotSupportedException();
        protected override string GetProjectItemUrlInternal(VProjectItem item) => throw new NotSupportedException();
        public override T GetGlobalService<T>() => throw new NotSupportedException();
        protected override void OpenProjectItemInternal(VProjectItem item) => throw new NotSupportedException();
        protected override void CloseProjectItemInternal(VProjectItem item) => throw new NotSupportedException();
        protected override void SaveProjectItemInternal(VProjectItem item) => throw new NotSupportedException();
        protected override VProjectItem ParsePathInternal(string path, bool newFile) => throw new NotSupportedException();
        public override bool ProjectItemExists(string itemPath) => throw new NotSupportedException();
        public override bool ValidateProjectItemName(string itemName) => throw new NotSupportedException();
        public override bool ValidateProjectItemPath(string itemPath, bool createIfNeeded) => throw new NotSupportedException();
        public override IFExtensionHelper GetHelper(FENode map) => throw new NotSupportedException();
        public override IVSolution Solution => throw new NotSupportedException();
        public override AlrizoLicType LicType => throw new NotSupportedException();
        public override VModelDoc VModel => throw new NotSupportedException();
        public override VxmlDocument DocVModel => throw new NotSupportedException();
        public override IEnumerable<VxmlDocument> Documents() => throw new NotSupportedException();
        public override VxmlDocument DocMain => throw new NotSupportedException();
        public override IEnumerable<VxmlDocument> DocModules => throw new NotSupportedException();
        public override VxmlDocument GetDocDataClass() => throw new NotSupportedException();
        public override VxmlDocument GetDoc(object content) => throw new NotSupportedException();
        public override void SetDocDirty(object content) => throw new NotSupportedException();
        public override bool IsDocDirty(object content) => throw new NotSupportedException();
        public override void SaveDoc(object content) => throw new NotSupportedException();
        public override IEnumerable<string> GetBoolArguments() => throw new NotSupportedException();
        public override VProjectItem Find(DataMetaLocation loc, string name) => throw new NotSupportedException();
        public override void SetActiveVModel(VModelDoc vdoc) => throw new NotSupportedException();
        public override string GetProjectRootPath() => throw new NotSupportedException();
        public override string GetOutputFileName() => throw new NotSupportedException();
        public override string GetAssemblyName() => throw new NotSupportedException();
        public override IEnumerable<string> GetAssemblyReferences() => throw new NotSupportedException();
        public override string BaseLibrary => throw new NotSupportedException();
        public override string BaseLibraryVersion { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override string GetIntermediateTargetFilePath() => throw new NotSupportedException();
        public override bool DeleteModule(VProjectItem vitem) => throw new NotSupportedException();
        public override void CloseView(VProjectItem vitem, bool discardChanges) => throw new NotSupportedException();
        public override System.Threading.Tasks.Task ExecToolAsync(VProjectItem projectItem) => throw new NotSupportedException();
        public override void ExecTool(VProjectItem projectItem) => throw new NotSupportedException();
    }

    /// <summary>
    /// The data-meta service of <see cref="DesignProject"/>: the project's own objects by the library type
    /// they stand for.
    /// </summary>
    internal sealed class MetaService : IDataMetaService
    {
        private readonly Dictionary<Type, FDataClassItem> objects = new Dictionary<Type, FDataClassItem>();
        private readonly Dictionary<DataMetaLocation, List<string>> lists = new Dictionary<DataMetaLocation, List<string>>();

        public MetaService Own(Type libraryType, string name)
        {
            objects[libraryType] = new FDataClassItem(name);
            return this;
        }

        public MetaService List(DataMetaLocation location, params string[] names)
        {
            lists[location] = new List<string>(names);
            return this;
        }

        public IEnumerable<string> GetDataMetaList(DataMetaLocation ctype, bool formatted) => lists.TryGetValue(ctype, out var names) ? names : new List<string>();
        public FDataClassItem FindMyObject(Type type) => objects.TryGetValue(type, out var item) ? item : null;
        public string BaseNameSpace => "Fab";

        public IEnumerable<string> GetMyObjectList(bool formatted) => throw new NotSupportedException();
        public Alrizo.DataActions.Metadata.DataMetaInfo GetDataMeta(DataMetaLocation ctype, string name) => throw new NotSupportedException();
        public string ToNativeName(string shortName) => throw new NotSupportedException();
        public string ToNativeName(DataMetaLocation loc, string name) => throw new NotSupportedException();
        public string ToLocalName(string shortName) => throw new NotSupportedException();
        public string ToLocationName(DataMetaLocation loc, string name) => throw new NotSupportedException();
        public FDataClassItem GetMyObject(string name) => throw new NotSupportedException();
        public DataMetaLocation? GetLocation(string shortName) => throw new NotSupportedException();
        public string GetNameSpace(string shortName) => throw new NotSupportedException();
    }
}
