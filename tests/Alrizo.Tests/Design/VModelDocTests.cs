using System;
using System.IO;
using System.Linq;
using Alrizo.DataActions;
using Alrizo.Task.Execution.Design.Persists;
using Alrizo.Task.Execution.Design.VModel;
using Alrizo.Task.Model;
using Xunit;

namespace Alrizo.Tests.Design
{
    public class VModelDocTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "VModelDocTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        [Fact]
        public void SavedModelLoadsWithItsArgumentsSourcesItemsAndPersists()
        {
            var doc = new VModelDoc { Name = "Plan" };
            doc.Arguments.Add(new ArgumentInfo("Horizon") { InitialValue = 7 });
            doc.Configs.Add(new ArgumentInfo("Site"));
            doc.DataSources.AddDataSource(new DataSource("Local", "SQLite", "Data Source=plan.db"));
            doc.Inputs.AddItem(new DataItem("Master", "Products"));
            doc.Outputs.AddItem(new DataItem("Result", "Plan"));
            doc.PersistInput.AddGroup("Master Persists").AddItem(doc.Inputs.GetItem("Products"), null, true);

            new VModelFileSystem(doc, dir).Save();
            var loaded = new VModelFileSystem().Load(dir, "Plan");

            Assert.Equal("Plan", loaded.Name);
            Assert.Equal(new[] { "Horizon" }, loaded.Arguments.Keys.ToArray());
            Assert.Equal(new[] { "Site" }, loaded.Configs.Keys.ToArray());
            Assert.True(loaded.DataSources.ContainsDataSource("Local"));
            Assert.Equal("Master", loaded.Inputs.GetItem("Products").Category);
            Assert.NotNull(loaded.Outputs.GetItem("Plan"));
            Assert.NotNull(loaded.PersistInput.FindDataItem("Products"));
            Assert.True(loaded.PersistInput.IsInput);
        }

        [Fact]
        public void ModelWithoutInputItemsKeepsItsArgumentsAndChildDocNames()
        {
            var doc = new VModelDoc { Name = "Plan" };
            doc.Arguments.Add(new ArgumentInfo("Horizon") { InitialValue = 7 });
            doc.ChildDocs.Add(new VModelDoc { Name = "Variant" });

            new VModelFileSystem(doc, dir).Save();
            var loaded = new VModelFileSystem().Load(dir, "Plan");

            Assert.False(loaded.IsDataService);
            Assert.Equal(new[] { "Horizon" }, loaded.Arguments.Keys.ToArray());
            Assert.Equal("Variant", Assert.Single(loaded.ChildDocs).Name);
        }

        [Fact]
        public void PersistFlagsTurnedOffStayOffAfterSaveAndLoad()
        {
            var doc = new VModelDoc { Name = "Plan" };
            doc.Inputs.AddItem(new DataItem("Master", "Products"));
            doc.PersistInput.AutoBatch = false;
            var group = doc.PersistInput.AddGroup("Master Persists");
            group.IsPerformance = false;
            group.AddItem(doc.Inputs.GetItem("Products"), null, true).IsPerformance = false;

            new VModelFileSystem(doc, dir).Save();
            var loaded = new VModelFileSystem().Load(dir, "Plan").PersistInput;

            Assert.False(loaded.AutoBatch);
            Assert.False(loaded.GetGroupItems()["Master Persists"].IsPerformance);
            Assert.False(loaded.FindDataItem("Products").IsPerformance);
        }
    }
}
