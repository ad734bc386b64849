using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Alrizo.Data;
using Alrizo.DataActions;
using Alrizo.DataActions.Metadata;
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.DataProvider.SqlServer;
using Xunit;

namespace Alrizo.Tests.Data
{
    public class DataExecTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "data2-" + Guid.NewGuid().ToString("N"));

        static DataExecTests()
        {
            // Alrizo.DataActions sets up the ValueTask of linq2db under Mono when it loads.
            System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(DataAction).Module.ModuleHandle);
        }

        public DataExecTests()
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

        private static DataItemProviderWithOptions Store(DataItem item)
        {
            var repository = new DataItemRepository("outputs");
            repository.AddItem(item);
            return new DataItemProviderWithOptions(repository);
        }

        private static DataItem Output(string name, DataCommand command)
        {
            var action = new DataAction("save", "dst");
            action.Commands.Add(command);
            var meta = new DataMetaInfo(name);
            meta.AddProperty("Id", typeof(int));
            meta.AddProperty("Name", typeof(string));
            var item = new DataItem(name) { Options = new OutputItemOptions(), MetaInfo = meta };
            item.AddAction(action);
            item.SetActiveAction();
            return item;
        }

        [Fact]
        public void BulkCopyCommandCopiesTheRowsIntoTheTable()
        {
            var sources = new DataSourceRepository();
            var cs = Db("dst", "CREATE TABLE Items (Id INTEGER, Name TEXT)");
            sources.AddDataSource(new DataSource("dst", "Microsoft.Data.Sqlite", cs));
            var copy = new DataCommand("copy", CommandType.Text, "table-name=Items\nmax-batch-size=100", null)
            {
                ExtendedType = ExtendedType.BulkCopy,
                IsBindTable = true,
            };
            var item = Output("Items", copy);
            var rows = item.Schema;
            rows.Rows.Add(1, "bolt");
            rows.Rows.Add(2, "nut, hex");

            int saved = new OutputLayer(Store(item), sources, null) { UseDatabase = true }.Save("Items", rows, null);

            Assert.Equal(2, saved);
            using (var db = new DataConnection("SQLite.MS", cs))
            using (var reader = db.ExecuteReader("SELECT Id, Name FROM Items ORDER BY Id").Reader)
            {
                var copied = reader.Map<Part>().ToList();
                Assert.Equal(new[] { 1, 2 }, copied.Select(p => p.Id));
                Assert.Equal("nut, hex", copied[1].Name);
            }
        }

        [Fact]
        public void BulkCopyCopiesTheRowsOfATableWithoutAName()
        {
            var cs = Db("dst", "CREATE TABLE Items (Id INTEGER, Name TEXT)");
            var rows = new DataTable();
            rows.Columns.Add("Id", typeof(int));
            rows.Columns.Add("Name", typeof(string));
            rows.Rows.Add(1, "bolt");

            using (var db = new DataConnection("SQLite.MS", cs))
            using (var copy = new DataTableBulkCopy(db))
                Assert.Equal(1, copy.BulkCopy(rows, rows.Rows.Cast<DataRow>(), new BulkCopyOptions { TableName = "Items" }).RowsCopied);
        }

        [Fact]
        public void BulkCopyWithoutTableNameIsRefused()
        {
            var sources = new DataSourceRepository();
            sources.AddDataSource(new DataSource("dst", "Microsoft.Data.Sqlite", Db("dst", "CREATE TABLE Items (Id INTEGER, Name TEXT)")));
            var copy = new DataCommand("copy", CommandType.Text, "max-batch-size=100", null) { ExtendedType = ExtendedType.BulkCopy, IsBindTable = true };
            var item = Output("Items", copy);
            var rows = item.Schema;
            rows.Rows.Add(1, "bolt");

            var e = Assert.Throws<DataActionException>(() => new OutputLayer(Store(item), sources, null) { UseDatabase = true }.Save("Items", rows, null));
            Assert.Contains("table-name", e.ToString());
        }

        [Fact]
        public void SqlCmdUploadToSqlServerRunsBcpWithTheScriptProperties()
        {
            using (var db = new DataConnection(new DataOptions().UseSqlServer("Server=localhost;Database=Plant;User ID=sa;Password=pw", SqlServerVersion.v2019, SqlServerProvider.SystemDataSqlClient)))
            using (var options = new SqlCmdOptions
            {
                DataSource = "localhost", UserID = "sa", Password = "pw", Database = "Plant",
                Script = "table-name=dbo.Items\n# comment\n", DataFile = Path.Combine(dir, "items.csv"), IsUpload = true,
            })
            {
                var provider = DataProviderEx.Get(db);
                var start = new ProcessStartInfo();
                provider.WriteProcessStartInfo(start, options);

                Assert.True(provider.CanProviderSpecificBulkCopy);
                Assert.Equal("bcp", start.FileName);
                Assert.Contains(" \"dbo.Items\" in -U \"sa\" -P \"pw\" -S \"localhost\" ", start.Arguments);
                Assert.EndsWith("\"" + Path.Combine(dir, "items.csv") + "\"", start.Arguments);
                Assert.StartsWith(" -d \"Plant\"", start.Arguments);
            }
        }

        [Fact]
        public void SqlCmdScriptOnOracleGivesThePasswordOnStandardInput()
        {
            var provider = (IDataProviderEx)Activator.CreateInstance(typeof(DataProviderEx).Assembly.GetType("Alrizo.Data.OracleDataProviderEx"), true);
            using (var options = new SqlCmdOptions { DataSource = "plant", UserID = "scott", Password = "tiger", Script = "select 1 from dual;" })
            {
                var start = new ProcessStartInfo();
                var input = new StringWriter();
                provider.WriteProcessStartInfo(start, options);
                provider.WriteStandardInput(input, options);

                Assert.Equal("sqlplus", start.FileName);
                Assert.StartsWith("\"scott@plant\" ", start.Arguments);
                Assert.DoesNotContain("tiger", start.Arguments);
                Assert.Equal("tiger" + Environment.NewLine, input.ToString());
            }
        }

        [Fact]
        public void SqlCmdOnAProviderWithoutCommandLineToolFailsAsTheAction()
        {
            var sources = new DataSourceRepository();
            sources.AddDataSource(new DataSource("dst", "Microsoft.Data.Sqlite", Db("dst", "CREATE TABLE Items (Id INTEGER)")));
            var run = new DataAction("script", "dst");
            run.Commands.Add(new DataCommand("run", CommandType.Text, "DELETE FROM Items", null) { ExtendedType = ExtendedType.SqlCmd });

            using (var accessor = run.CreateAccessor(new DataItem("Items"), sources, null))
            {
                var e = Assert.Throws<DataActionException>(() => accessor.Execute(null));
                Assert.Contains("'script'", e.Message);
            }
        }

        [Fact]
        public void ProviderWithoutExtensionGetsThePlainOne()
        {
            using (var sqlite = new DataConnection("SQLite.MS", Db("x")))
            {
                var plain = sqlite.Get();
                Assert.False(plain.CanProviderSpecificBulkCopy);
                Assert.False(plain.IsConnectionBroken(new IOException("gone")));
                Assert.Same(plain, DataProviderEx.Get(sqlite));
            }
        }

        [Fact]
        public void LocalRowsReadBackAsTypedObjects()
        {
            var output = Output("Items", new DataCommand("none"));
            var input = Output("Items", new DataCommand("none"));
            input.Options = new InputItemOptions();
            var storage = new LocalFileStorage(dir);
            var rows = output.Schema;
            rows.Rows.Add(1, "bolt");
            rows.Rows.Add(2, null);
            new OutputLayer(Store(output), null, storage).Save("Items", rows, null);

            var parts = new InputLayer(Store(input), null, storage).Query<Part>("Items", null).ToList();

            Assert.Equal(new[] { 1, 2 }, parts.Select(p => p.Id));
            Assert.Equal(new[] { "bolt", null }, parts.Select(p => p.Name));
        }

        [Fact]
        public void ReaderColumnsInAnotherOrderFillTheirOwnTableColumns()
        {
            var source = new DataTable();
            source.Columns.Add("Name", typeof(string));
            source.Columns.Add("Id", typeof(int));
            source.Rows.Add("bolt", 1);
            var table = new DataTable("Items");
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name", typeof(string));

            var row = table.AsEnumerable(source.CreateDataReader()).Single();

            Assert.Equal(1, row["Id"]);
            Assert.Equal("bolt", row["Name"]);
        }

        public class Part
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }
    }
}
