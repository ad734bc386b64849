using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using Alrizo.DataActions;
using LinqToDB.Data;
using Xunit;

namespace Alrizo.Tests.DataActions
{
    public class DataActionTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "da-" + Guid.NewGuid().ToString("N"));

        static DataActionTests()
        {
            // Alrizo.DataActions sets up the ValueTask of linq2db under Mono when it loads; this
            // loads it before the tests touch linq2db.
            System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(DataAction).Module.ModuleHandle);
        }

        public DataActionTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        private string Db(string name, params string[] sql)
        {
            var cs = "Data Source=" + Path.Combine(dir, name + ".db");
            using (var db = new DataConnection("SQLite.MS", cs))
                foreach (var s in sql)
                    db.Execute(s);
            return cs;
        }

        private static DataItem Item(string name, DataAction action, DataItemOptions options)
        {
            var item = new DataItem(name) { Options = options };
            item.AddAction(action);
            item.SetActiveAction();
            return item;
        }

        private static DataItemProviderWithOptions Store(string name, DataItem item)
        {
            var repository = new DataItemRepository(name);
            repository.AddItem(item);
            return new DataItemProviderWithOptions(repository);
        }

        /// <summary>
        /// The two data sources, without creating their databases.
        /// </summary>
        private DataSourceRepository Catalog()
        {
            var sources = new DataSourceRepository();
            sources.AddDataSource(new DataSource("src", "Microsoft.Data.Sqlite", "Data Source=" + Path.Combine(dir, "src.db")));
            sources.AddDataSource(new DataSource("dst", "Microsoft.Data.Sqlite", "Data Source=" + Path.Combine(dir, "dst.db")));
            return sources;
        }

        private DataSourceRepository Sources()
        {
            var sources = new DataSourceRepository();
            sources.AddDataSource(new DataSource("src", "Microsoft.Data.Sqlite",
                Db("src", "CREATE TABLE Items (Id INTEGER, Name TEXT)",
                    "INSERT INTO Items VALUES (1, 'bolt')", "INSERT INTO Items VALUES (2, 'nut, hex')")));
            sources.AddDataSource(new DataSource("dst", "Microsoft.Data.Sqlite",
                Db("dst", "CREATE TABLE Items (Id INTEGER, Name TEXT)", "INSERT INTO Items VALUES (9, 'old')")));
            return sources;
        }

        private static DataAction SaveAction()
        {
            var save = new DataAction("save", "dst");
            save.Commands.Add(new DataCommand("clear", CommandType.Text, "DELETE FROM Items", null));
            var insert = new DataCommand("insert", CommandType.Text, "INSERT INTO Items (Id, Name) VALUES (@Id, @Name)", null) { IsBindTable = true };
            insert.Parameters.Add("@Id");
            insert.Parameters.Add("@Name");
            save.Commands.Add(insert);
            return save;
        }

        [Fact]
        public void DataActionCopiesRowsFromOneSourceToAnother()
        {
            var sources = Sources();
            var load = new DataAction("load", "src");
            load.Commands.Add(new DataCommand("select", CommandType.Text, "SELECT Id, Name FROM Items ORDER BY Id", null));

            var inputs = new InputLayer(Store("inputs", Item("Items", load, new InputItemOptions())), sources, null) { UseDatabase = true };
            var outputs = new OutputLayer(Store("outputs", Item("Items", SaveAction(), new OutputItemOptions())), sources, null) { UseDatabase = true };

            var rows = inputs.QueryTable("Items", null);
            int saved = outputs.Save("Items", rows, null);

            Assert.Equal(2, saved);
            var check = new DataAction("check", "dst");
            check.Commands.Add(new DataCommand("select", CommandType.Text, "SELECT Id, Name FROM Items ORDER BY Id", null));
            using (var accessor = check.CreateAccessor(null, sources, null))
            {
                var copied = accessor.QueryTable(null);
                Assert.Equal(2, copied.Rows.Count);
                Assert.Equal("nut, hex", copied.Rows[1]["Name"]);
            }
        }

        private static string[] Names(DataSourceRepository sources)
        {
            var check = new DataAction("check", "dst");
            check.Commands.Add(new DataCommand("select", CommandType.Text, "SELECT Name FROM Items ORDER BY Id", null));
            using (var accessor = check.CreateAccessor(null, sources, null))
                return accessor.QueryTable(null).Rows.Cast<DataRow>().Select(r => (string)r["Name"]).ToArray();
        }

        [Fact]
        public void SavesInOneTransactionAreCommittedTogether()
        {
            var sources = Sources();
            var append = new DataAction("append", "dst");
            var insert = new DataCommand("insert", CommandType.Text, "INSERT INTO Items (Id, Name) VALUES (@Id, @Name)", null) { IsBindTable = true };
            insert.Parameters.Add("@Id");
            insert.Parameters.Add("@Name");
            append.Commands.Add(insert);
            var outputs = new OutputLayer(Store("outputs", Item("Items", append, new OutputItemOptions())), sources, null) { UseDatabase = true };
            var first = new DataTable();
            first.Columns.Add("Id", typeof(int));
            first.Columns.Add("Name", typeof(string));
            var second = first.Clone();
            first.Rows.Add(1, "bolt");
            second.Rows.Add(2, "nut");

            outputs.BeginTransaction();
            outputs.Save("Items", first, null);
            outputs.Save("Items", second, null);
            outputs.EndTransaction();

            Assert.Equal(new[] { "bolt", "nut", "old" }, Names(sources));
        }

        public class Part
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }

        [Fact]
        public void QueuedEntitySaveReachesTheTable()
        {
            var sources = Sources();
            var outputs = new OutputLayer(Store("outputs", Item("Items", SaveAction(), new OutputItemOptions())), sources, null) { UseDatabase = true };

            outputs.BeginUpload();
            Assert.Equal(-1, outputs.Save("Items", new[] { new Part { Id = 5, Name = "washer" } }.ToList(), null));
            outputs.EndUpload(null, 1, 0, null);

            Assert.Equal(new[] { "washer" }, Names(sources));
        }

        [Theory]
        [InlineData(',')]
        [InlineData(';')]
        public void CsvDataActionsCopyRowsFromOneFileToAnother(char delimiter)
        {
            var source = Path.Combine(dir, "in.csv");
            var target = Path.Combine(dir, "out.csv");
            File.WriteAllText(source, "Id,Name\r\n1,bolt\r\n2,\"nut, hex\"\r\n".Replace(',', delimiter));
            var meta = new Alrizo.DataActions.Metadata.DataMetaInfo("Parts");
            meta.AddProperty("Id", typeof(int));
            meta.AddProperty("Name", typeof(string));

            var read = new DataAction("file");
            read.Commands.Add(new DataCommand("read", CommandType.Text, "file-name=" + source + "\ndelimiter=" + delimiter, null) { ExtendedType = ExtendedType.Csv });
            var input = Item("Parts", read, new InputItemOptions());
            input.MetaInfo = meta;
            var write = new DataAction("file");
            write.Commands.Add(new DataCommand("write", CommandType.Text, "file-name=" + target + "\ndelimiter=" + delimiter, null) { ExtendedType = ExtendedType.Csv, IsBindTable = true });
            var output = Item("Parts", write, new OutputItemOptions());
            output.MetaInfo = meta.Clone();

            var inputs = new InputLayer(Store("inputs", input), new DataSourceRepository(), null) { UseDatabase = true };
            var outputs = new OutputLayer(Store("outputs", output), new DataSourceRepository(), null) { UseDatabase = true };
            var rows = inputs.QueryTable("Parts", null);

            Assert.Equal(typeof(int), rows.Columns["Id"].DataType);
            Assert.Equal(2, outputs.Save("Parts", rows, null));
            Assert.Equal(File.ReadAllText(source).Replace("\r\n", Environment.NewLine), File.ReadAllText(target));
        }

        [Fact]
        public void WithoutDatabaseLayersKeepRowsInLocalStorage()
        {
            var meta = new Alrizo.DataActions.Metadata.DataMetaInfo("Parts");
            meta.AddProperty("Id", typeof(int));
            meta.AddProperty("Name", typeof(string));
            var output = Item("Parts", SaveAction(), new OutputItemOptions());
            output.MetaInfo = meta;
            var input = Item("Parts", new DataAction("load", "src"), new InputItemOptions());
            input.MetaInfo = meta.Clone();
            var storage = new LocalFileStorage(dir);

            var rows = output.Schema;
            rows.Rows.Add(1, "bolt");
            rows.Rows.Add(2, null);
            new OutputLayer(Store("outputs", output), null, storage).Save("Parts", rows, null);
            var inputs = new InputLayer(Store("inputs", input), null, storage);
            var read = inputs.QueryTable("Parts", null);

            Assert.True(File.Exists(Path.Combine(dir, "Parts.vdat")));
            Assert.Equal(2, read.Rows.Count);
            Assert.Equal("bolt", read.Rows[0]["Name"]);
            Assert.Equal(DBNull.Value, read.Rows[1]["Name"]);
            var csv = new StringWriter();
            Assert.Equal(2, inputs.ExportCsv("Parts", csv, new CsvFormat { Delimiter = ';' }));
            Assert.StartsWith("Id;Name", csv.ToString());
        }

        [Fact]
        public void CommandTextIsATemplateOverTheArguments()
        {
            var sources = Sources();
            var load = new DataAction("load", "src");
            load.Commands.Add(new DataCommand("select", CommandType.Text, "SELECT Name FROM $table WHERE Id = @Id", null));
            load.Commands[0].Parameters.Add("@Id");

            using (var accessor = load.CreateAccessor(new DataItem("Items"), sources, null))
            {
                var table = accessor.QueryTable(new Hashtable { { "table", "Items" }, { "Id", 2L } });
                Assert.Equal("nut, hex", Assert.Single(table.Rows.Cast<DataRow>())["Name"]);
            }
        }

        [Fact]
        public void FailingCommandRaisesDataActionExceptionNamingTheAction()
        {
            var sources = Sources();
            var bad = new DataAction("bad", "src");
            bad.Commands.Add(new DataCommand("run", CommandType.Text, "UPDATE NoSuchTable SET x = 1", null));

            using (var accessor = bad.CreateAccessor(new DataItem("Items"), sources, null))
            {
                var e = Assert.Throws<DataActionException>(() => accessor.Execute(null));
                Assert.Contains("'bad'", e.Message);
                Assert.NotNull(e.InnerException);
            }
        }

        [Fact]
        public void UnknownDataSourceIsRefused()
        {
            var action = new DataAction("load", "nowhere");
            action.Commands.Add(new DataCommand("select", CommandType.Text, "SELECT 1", null));
            using (var accessor = action.CreateAccessor(new DataItem("Items"), Catalog(), null))
            {
                var e = Assert.Throws<DataActionException>(() => accessor.QueryTable(null));
                Assert.IsType<ArgumentException>(e.InnerException);
            }
        }

        [Fact]
        public void FixupSchemasTakesTheReferenceColumnTypes()
        {
            var local = new Alrizo.DataActions.Metadata.DataMetaInfo("Parts");
            local.AddProperty("Id", typeof(int));
            local.AddProperty("Name", typeof(string));
            var reference = new Alrizo.DataActions.Metadata.DataMetaInfo("Parts");
            reference.AddProperty("Id", typeof(int));
            reference.AddProperty("Name", typeof(int));
            var repository = new DataItemRepository("local");
            repository.AddItem(new DataItem("Parts") { MetaInfo = local });
            var full = new DataItemRepository("full");
            full.AddItem(new DataItem("Parts") { MetaInfo = reference });

            repository.FixupSchemas(full);

            Assert.Equal(typeof(int), repository.GetSchema("Parts").Columns["Name"].DataType);
        }

        [Fact]
        public void LayerUsesTheActionNamedByTheItemOptions()
        {
            var item = Item("Items", new DataAction("first", "src"), new InputItemOptions());
            item.AddAction(new DataAction("second", "src"));
            var layer = new InputLayer(Store("inputs", item), Catalog(), null);

            Assert.Equal("first", layer.GetDataAction(item).Name);
            layer.GetOptions("Items").DataAction = "second";
            Assert.Equal("second", layer.GetDataAction(item).Name);
        }

        [Fact]
        public void DataSourceDefaultMustExistOnceExceptionIsSet()
        {
            var sources = Catalog();
            sources.GetDataSource("src").Items.Add(new DataSourceItem("backup", "Microsoft.Data.Sqlite", "Data Source=:memory:"));
            var layer = new InputLayer(Store("inputs", new DataItem("Items")), sources, null);

            layer.SetDataSourceDefaults("src=backup,dst=backup");
            Assert.Equal("backup", layer.GetDataSourceDefault("src"));
            Assert.Null(layer.GetDataSourceDefault("dst"));

            layer.SetDataSourceDefaultException();
            Assert.Throws<ArgumentOutOfRangeException>(() => layer.GetDataSourceDefault("dst"));
        }
    }
}
