using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Alrizo.DataActions;
using Alrizo.Task.Execution.Design.CodeEditing;
using Alrizo.Task.Execution.Design.DataModel;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.Persists;
using Alrizo.Task.Execution.Design.VModel;
using Alrizo.Task.Model;
using Xunit;

namespace Alrizo.Tests.Design
{
    public class ModelRulesTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ModelRulesTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        [Fact]
        public void DataServiceModelKeepsOnlySourcesAndQueries()
        {
            var doc = new VModelDoc { Name = "Svc", IsDataService = true };
            doc.Arguments.Add(new ArgumentInfo("Ignored"));
            doc.Inputs.AddItem(new DataItem("Q", "Orders"));

            var fs = new VModelFileSystem(doc, dir);
            fs.Save();
            var loaded = new VModelFileSystem().Load(dir, "Svc");

            // The queries go to MyQuery, and with no Arguments.json the model reads back as a data service.
            Assert.True(Directory.Exists(Path.Combine(fs.Dir, "MyQuery")));
            Assert.False(File.Exists(Path.Combine(fs.Dir, "Arguments.json")));
            Assert.NotNull(loaded.Inputs.GetItem("Orders"));
            Assert.Empty(loaded.Arguments.Keys);
        }

        [Fact]
        public void DerivedModelInheritsArgumentsAndDataItemsOfItsBase()
        {
            var main = new VModelDoc { Name = "Main" };
            main.Arguments.Add(new ArgumentInfo("Horizon") { InitialValue = 7 });
            main.Inputs.AddItem(new DataItem("Master", "Products"));
            var child = new VModelDoc { Name = "Variant" };
            main.ChildDocs.Add(child);

            child.CheckInheritedArguments(false);

            Assert.False(child.IsMain);
            Assert.True(child.Arguments["Horizon"].IsInherited);
            // An inherited argument cannot be removed from the derived model.
            Assert.False(child.Arguments.Remove("Horizon"));
            Assert.NotNull(child.Inputs.GetItem("Products"));
        }

        [Fact]
        public void PersistFixGroupsNewItemsByCategoryAndDropsStaleOnes()
        {
            var root = RootItem.Create(PersistType.Output);
            root.AddGroup("Old Persists").Items.Add(new EntityItem { Name = "Gone" });

            root.Fix(new[] { Tuple.Create(new DataItem("Plan", "Result"), (string)null) });

            Assert.Null(root.FindDataItem("Gone"));
            // A new item goes into the group of its category ("<category> Persists").
            var group = root.GetGroupItems().Values.Single(g => g.Items.OfType<EntityItem>().Any(e => e.Name == "Result"));
            Assert.Equal("Plan Persists", group.Name);
        }

        [Fact]
        public void MainMapSavesAndLoadsItsConfigAndDefinitions()
        {
            var map = new FMainMap();
            var category = new FDefinitionCategory("Rules");
            category.AddChild(new FDefinitionEntry(category, "CheckStock"));
            map.Definitions.Add(category);

            FENodeFileSystem.Create(map, dir).Save();
            var loaded = new FEMainFileSystem().Load(dir, FMainMap.NameOfMain) as FMainMap;

            Assert.NotNull(loaded);
            Assert.NotNull(loaded.Config);
            Assert.Equal(new[] { "CheckStock" }, loaded.Definitions.Single().Definitions.Select(d => d.Name).ToArray());
        }

        [Fact]
        public void DataClassesSaveTheirClassesMartsConstantsAndEnumsApart()
        {
            var root = new FDataClassRoot();
            var folder = new FDataClassFolder("Master");
            folder.AddChild(new FDataClassItem("Product"));
            root.AddChild(folder);
            root.Constants.Arguments.Add(new ArgumentInfo("MaxLot") { InitialValue = 10 });
            root.Enums.AddChild(new FDataClassItem("Status"));

            FENodeFileSystem.Create(root, dir).Save();
            var loaded = (FDataClassRoot)new FEDataClassFileSystem().Load(dir, root.Name);

            var product = loaded.Children.OfType<FDataClassFolder>().Single().Items.Single();
            Assert.Equal("Product", product.Name);
            Assert.False(product.IsEnum);
            Assert.True(loaded.Enums.Items.Single().IsEnum);
            Assert.Equal(new[] { "MaxLot" }, loaded.Constants.Arguments.Keys.ToArray());
            Assert.NotNull(loaded.DataMarts.GetRoot(false));
        }

        private static void TakesIn(in int value, ref int other) { }

        [Fact]
        public void AnInParameterIsPassedByInputReference()
        {
            var parameters = typeof(ModelRulesTests).GetMethod(nameof(TakesIn), BindingFlags.NonPublic | BindingFlags.Static).GetParameters();

            Assert.Equal(ParameterType.In, new CParameterInfo(parameters[0]).Kind);
            Assert.Equal(ParameterType.Ref, new CParameterInfo(parameters[1]).Kind);
        }

        private class Raiser
        {
#pragma warning disable CS0067
            public event EventHandler Changed;
#pragma warning restore CS0067
        }

        [Fact]
        public void AnEventGivesItsDelegatesInvokeMethodAsADelegateFieldDoes()
        {
            Assert.Equal(typeof(EventHandler).GetMethod("Invoke"), Helper.GetMethod(typeof(Raiser).GetEvent(nameof(Raiser.Changed))));
        }
    }
}
