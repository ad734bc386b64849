using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Alrizo.Data.Serialization;
using Alrizo.DataActions;
using DataMetaInfo = Alrizo.DataActions.Metadata.DataMetaInfo;
using Alrizo.DataActions.Schema;
using Alrizo.Studio.AnalysisView;
using Alrizo.Task.Framework;
using Alrizo.Task.Model;
using Xunit;

namespace Alrizo.Tests.Data
{
    public class ExportAndSchemaTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "data2x-" + Guid.NewGuid().ToString("N"));

        static ExportAndSchemaTests()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(DataAction).Module.ModuleHandle);
        }

        public ExportAndSchemaTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        private static DataTable Parts()
        {
            var table = new DataTable("Parts");
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Qty", typeof(int));
            table.Rows.Add(1, 2);
            table.Rows.Add(2, 5);
            return table;
        }

        [Fact]
        public void ZippedModelDataExportsToOneCsvPerTable()
        {
            var content = Path.Combine(dir, "content");
            new DataTableFile(Path.Combine(content, "data"), "parts.vdat").Save(Parts());
            File.WriteAllText(Path.Combine(content, "readme.txt"), "not a table");
            var zip = Path.Combine(dir, "run.zip");
            ZipFile.CreateFromDirectory(content, zip);

            ZipfileHelper.ExportCsv(zip, Path.Combine(dir, "out"));

            var csv = Path.Combine(dir, "out", "run", "data", "parts.csv");
            Assert.Equal("Id,Qty" + Environment.NewLine + "1,2" + Environment.NewLine + "2,5" + Environment.NewLine, File.ReadAllText(csv));
            Assert.False(File.Exists(Path.Combine(dir, "out", "run", "readme.csv")));
        }

        [Fact]
        public void ExportOverALongerOlderCsvReplacesIt()
        {
            var content = Path.Combine(dir, "content");
            new DataTableFile(Path.Combine(content, "data"), "parts.vdat").Save(Parts());
            var zip = Path.Combine(dir, "run.zip");
            ZipFile.CreateFromDirectory(content, zip);
            var csv = Path.Combine(dir, "out", "run", "data", "parts.csv");
            Directory.CreateDirectory(Path.GetDirectoryName(csv));
            File.WriteAllText(csv, "Id,Qty" + Environment.NewLine + new string('9', 100));

            ZipfileHelper.ExportCsv(zip, Path.Combine(dir, "out"));

            Assert.Equal("Id,Qty" + Environment.NewLine + "1,2" + Environment.NewLine + "2,5" + Environment.NewLine, File.ReadAllText(csv));
        }

        [Fact]
        public void MissingZipFileIsRefused()
        {
            Assert.Throws<ArgumentException>(() => ZipfileHelper.ExportCsv(Path.Combine(dir, "none.zip"), dir));
        }

        [Fact]
        public void MetadataTablesListTheActionsCommandsAndSchemaOfAnItem()
        {
            var action = new DataAction("load", "db");
            var select = new DataCommand("select", CommandType.Text, "SELECT Id FROM Parts WHERE Id = @Id", null);
            select.Parameters.Add("@Id");
            action.Commands.Add(select);
            var item = new DataItem("Parts") { MetaInfo = new DataMetaInfo("Parts") };
            item.MetaInfo.AddProperty("Id", typeof(int));
            item.AddAction(action);
            item.SetActiveAction();
            var set = new MDataSet();

            item.Fill(set.DataAction, "inputs");
            item.Fill(set.DataCommand, "inputs");
            item.Fill(set.DataParameter, "inputs");
            item.Fill(set.DataSchema, "inputs");

            var actionRow = Assert.Single(set.DataAction);
            Assert.Equal(("load", true, "Parts", "inputs"), (actionRow.Name, actionRow.Active, actionRow.Path, actionRow.Location));
            var commandRow = Assert.Single(set.DataCommand);
            Assert.Equal(("select", "Text", "inputs", "Parts/load"), (commandRow.Name, commandRow.CommandType, commandRow.Location, commandRow.Path));
            Assert.Equal("@Id", Assert.Single(set.DataParameter).Name);
            Assert.Equal("Id", Assert.Single(set.DataSchema).Name);
        }

        [Fact]
        public void ModelSourceReadsAResultTableAndComputesTheSchemasExpressionColumns()
        {
            var path = Path.Combine(dir, "Plant.vmodel");
            var model = new ModelEngine("Plant", new TargetDefinition { Title = "none" });
            var meta = new DataMetaInfo("Parts");
            meta.AddProperty("Id", typeof(int));
            meta.AddProperty("Qty", typeof(int));
            var output = new DataItem("Parts") { Options = new OutputItemOptions(), MetaInfo = meta };
            output.AddAction(new DataAction("none"));
            output.SetActiveAction();
            model.Outputs.AddItem(output);
            ModelEngine.Save(path, model);
            model = ModelEngine.Load(path);
            var experiment = model.AddExperiment("Run1");
            var result = experiment.CreateResult();
            result.Name = "R1";
            ((OutputLayer)result.Outputs).UseDatabase = false;
            result.Outputs.Save("Parts", Parts(), null);
            experiment.ResultList.Add(result);
            ModelEngine.Save(path, model);

            var schema = new DataTable();
            schema.Columns.Add("Id", typeof(long));
            schema.Columns.Add("Double", typeof(int)).SetExpression("Qty * 2");
            var source = new ModelSource { FilePath = path, Table = new ModelOutputTable("Parts") { ExperimentName = "Run1", ResultName = "R1" } };

            var data = source.GetData(schema, null);

            Assert.Equal(new object[] { 1L, 4 }, data.Rows[0].ItemArray);
            Assert.Equal(new object[] { 2L, 10 }, data.Rows[1].ItemArray);
            // An unknown result gives the schema's empty table.
            source.Table = new ModelOutputTable("Parts") { ExperimentName = "Run1", ResultName = "none" };
            Assert.Equal(0, source.GetData(schema, null).Rows.Count);
        }

        [Fact]
        public void LINQPadScriptWithoutTheLINQPadRunnerGivesTheSchemasEmptyTable()
        {
            File.WriteAllText(Path.Combine(dir, "parts.linq"),
                "<Query Kind=\"Expression\">\n  <Connection>\n    <ID>1</ID>\n    <DriverData>\n      <vmodel><filePath>old.vmodel</filePath></vmodel>\n    </DriverData>\n  </Connection>\n</Query>\n\nParts\n");
            var schema = new DataTable();
            schema.Columns.Add("Id", typeof(int));
            var source = new LINQPadScriptSource { FilePath = "parts.linq" };
            var parameters = new LINQPadScriptSourceParameters
            {
                BaseDirectory = dir,
                Data = new ILINQPadConnectionData[] { new ModelLINQPadConnectionData { Path = Path.Combine(dir, "Plant.vmodel") } },
            };

            var data = source.GetData(schema, parameters);

            Assert.Equal(new[] { "Id" }, data.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(0, data.Rows.Count);
        }
    }
}
