using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.DataActions;
using Alrizo.Task.Execution;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.DataModel;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.Projects;
using Alrizo.Task.Execution.Design.VModel;
using Xunit;

namespace Alrizo.Tests.Design
{
    public class ProjectTreeTests
    {
        [Fact]
        public void ModelTreeListsArgumentsSourcesInputsAndOutputs()
        {
            var doc = new VModelDoc { Name = "Plan" };
            doc.DataSources.AddDataSource(new DataSource("Local", "SQLite", "Data Source=plan.db"));
            var model = new TreeProject().AddModel(doc);

            Assert.Equal(new[] { "Arguments", "Database", "Inputs", "Outputs" }, model.ChildItems.Select(i => i.Name).OrderBy(n => n).ToArray());
            Assert.Equal(new[] { "Local" }, model.FindItem("Database").ChildItems.Select(i => i.Name).ToArray());
        }

        [Fact]
        public void DataServiceTreeHasOnlySourcesAndQueries()
        {
            var model = new TreeProject().AddModel(new VModelDoc { Name = "Svc", IsDataService = true });

            Assert.Equal(new[] { "Database", "MyQuery" }, model.ChildItems.Select(i => i.Name).OrderBy(n => n).ToArray());
        }

        [Fact]
        public void RenamedModelTellsTheProjectAndMovesItsPersists()
        {
            var doc = new VModelDoc { Name = "Plan" };
            doc.PersistInput.AddGroup("G").OwnedModel = "Plan";
            var project = new TreeProject();
            var model = project.AddModel(doc);
            var changes = new List<VProjectItemChangeEventArgs>();
            project.ItemChanged += (s, e) => changes.Add(e);

            model.Rename("Plan2");

            Assert.Equal("Plan2", doc.Name);
            Assert.Equal("Plan2", doc.PersistInput.Items.Single().OwnedModel);
            var change = changes.Single();
            Assert.Equal(VProjectItemChangeAction.Set, change.Action);
            Assert.Equal("Name", change.Name);
            Assert.Same(model, change.ProjectItem);
        }

        [Fact]
        public void ProjectRefusesToDeleteFixedItemsAndItemsOfOtherProjects()
        {
            var project = new TreeProject();
            var model = project.AddModel(new VModelDoc { Name = "Plan" });
            var database = model.FindItem("Database");

            Assert.Throws<NotSupportedException>(() => project.DeleteProjectItem(database));
            Assert.Throws<ArgumentNullException>(() => new TreeProject().DeleteProjectItem(database));
        }

        [Fact]
        public void OutputMartListsTheItemsOfEveryChildModel()
        {
            var doc = new VModelDoc { Name = "Plan" };
            doc.Outputs.AddItem(new DataItem("Main"));
            foreach (var name in new[] { "First", "Second" })
            {
                var child = new VModelDoc { Name = name };
                child.Outputs.AddItem(new DataItem(name));
                doc.ChildDocs.Add(child);
            }
            var project = new TreeProject { Model = doc };
            var mart = (DataMartProjectItem)project.ProjectItem.AddChildItem(new DataMartProjectItem(new FDataMartRoot("OutputMart", null)));

            mart.Refresh();

            var model = mart.FolderItem.Folders.Single(f => f.Name == "<MODEL>");
            Assert.Equal(new[] { "First", "Main", "Second" }, model.Children.Select(c => c.Name).OrderBy(n => n).ToArray());
        }

        [Fact]
        public void DiscriminatorDefaultSkipsAFolderBesideTheSubclasses()
        {
            var parent = new FDataClassItem("Order", new FDataClassFolder("Orders"));
            var first = new FDataClassItem("Sale");
            first.Content.IsDiscriminatorDefault = true;
            parent.AddChild(first);
            parent.AddChild(new FDataClassFolder("Drafts"));
            var second = new FDataClassItem("Return");
            parent.AddChild(second);
            var item = new DataClassProjectItem(parent).ChildItems.OfType<DataClassProjectItem>().Single(i => i.Name == "Return");
            second.Content.IsDiscriminatorDefault = true;

            typeof(DataClassProjectItem).GetMethod("UpdateDiscriminatorDefault", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(item, null);

            Assert.False(first.Content.IsDiscriminatorDefault);
        }

        /// <summary>
        /// A project with one root that holds model items; what the tests do not reach is not supported.
        /// </summary>
        private sealed class TreeProject : VProject
        {
            private readonly Root root;

            public TreeProject() : base(null)
            {
                root = new Root(this);
            }

            public VModelRootItem AddModel(VModelDoc doc)
            {
                return (VModelRootItem)root.AddChildItem(new VModelRootItem(doc));
            }

            private sealed class Root : VRootProjectItem
            {
                public Root(VProject project) : base(project, "Project") { }
            }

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
            public VModelDoc Model { get; set; }
            public override VModelDoc VModel => Model ?? throw new NotSupportedException();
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
            public override string GetNameSpace() => throw new NotSupportedException();
            public override string GetProjectRootPath() => throw new NotSupportedException();
            public override string GetOutputFileName() => throw new NotSupportedException();
            public override string GetAssemblyName() => throw new NotSupportedException();
            public override IEnumerable<string> GetAssemblyReferences() => throw new NotSupportedException();
            public override IModuleLibrary Library => throw new NotSupportedException();
            public override string BaseLibrary => throw new NotSupportedException();
            public override string BaseLibraryVersion { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override string GetIntermediateTargetFilePath() => throw new NotSupportedException();
            public override bool DeleteModule(VProjectItem vitem) => throw new NotSupportedException();
            public override void CloseView(VProjectItem vitem, bool discardChanges) => throw new NotSupportedException();
            public override System.Threading.Tasks.Task ExecToolAsync(VProjectItem projectItem) => throw new NotSupportedException();
            public override void ExecTool(VProjectItem projectItem) => throw new NotSupportedException();
        }
    }
}
