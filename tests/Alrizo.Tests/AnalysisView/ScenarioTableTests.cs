using System;
using System.Data;
using System.IO;
using Alrizo.DataActions;
using Alrizo.DataActions.Metadata;
using Alrizo.Studio.AnalysisView;
using Alrizo.Task.Analyzer;
using Alrizo.Task.Framework;
using Alrizo.Task.Model;
using Xunit;

namespace Alrizo.Tests.AnalysisView
{
    public class ScenarioTableTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "av2-" + Guid.NewGuid().ToString("N"));

        public ScenarioTableTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        [Fact]
        public void ScenarioSource_ReadsAnInputTableOfTheBaseModel()
        {
            var meta = new DataMetaInfo("Parts");
            meta.AddProperty("Id", typeof(int));
            meta.AddProperty("Qty", typeof(int));
            var model = new ModelEngine("Plant", new TargetDefinition { Title = "none" });
            model.Inputs.AddItem(new DataItem("Parts") { Options = new InputItemOptions(), MetaInfo = meta });
            var modelPath = Path.Combine(dir, "Plant.vmodel");
            ModelEngine.Save(modelPath, model);
            var parts = new DataTable("Parts");
            parts.Columns.Add("Id", typeof(int));
            parts.Columns.Add("Qty", typeof(int));
            parts.Rows.Add(1, 2);
            parts.Rows.Add(2, 5);
            using (var inputs = ModelEngine.Load(modelPath).LocalAccessorFor("Parts"))
                inputs.Save(parts);
            var scenarioPath = Path.Combine(dir, "Lines.vscenario");
            ScenarioEngine.Save(scenarioPath, new ScenarioEngine(scenarioPath, "Plant"), false);

            var source = new ModelSource { FilePath = scenarioPath, Table = new ScenarioBaseInputTable("Parts") };
            DataTable data = source.GetData(null, null);

            Assert.Equal(2, data.Rows.Count);
            Assert.Equal(5, Convert.ToInt32(data.Rows[1]["Qty"]));
        }

        [Fact]
        public void RunTable_WithoutARunName_LinksNoTable()
        {
            var table = new ScenarioRunOutputTable { ExecutionName = "Exec", RunName = "", TableName = "Totals" };

            // The names are checked before the scenario file is opened.
            Assert.Null(table.LocalAccessorFor(Path.Combine(dir, "missing.vscenario"), null));
            Assert.Equal(DataStorageType.Output, table.DataType);
        }
    }
}
