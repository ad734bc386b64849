using System;
using System.Data.SQLite;
using System.IO;
using Alrizo.Studio.Configurator;
using Alrizo.Studio.Configurator.Design;
using Xunit;

namespace Alrizo.Tests.Studio2
{
    public class LogMigrationTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "lm-" + Guid.NewGuid().ToString("N"));
        private readonly string oldDirectory = Environment.CurrentDirectory;
        private readonly string packageName = "JobScheduler-" + Guid.NewGuid().ToString("N");
        private readonly string packageDir;

        public LogMigrationTests()
        {
            Directory.CreateDirectory(dir);
            // The package folder stands beside the folder of the running program (Helper.GetComponentPacakgeDirectory).
            packageDir = Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)), packageName);
        }

        /// <summary>
        /// Runs the package's actions in an application domain whose entry program stands beside
        /// the tests, as the configurator does from its own folder (the test host has none).
        /// </summary>
        public class ActionRunner : MarshalByRefObject
        {
            public void Commit(string packageName, string currentDirectory)
            {
                Environment.CurrentDirectory = currentDirectory;
                JobSchedulerCustomAction.MoveLocalDatabaseFile(new ComponentPackageManifest { Name = packageName }, null);
            }
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDirectory;
            try { Directory.Delete(dir, true); } catch (IOException) { }
            try { Directory.Delete(packageDir, true); } catch (IOException) { }
        }

        private static void Execute(string database, string sql)
        {
            using (var conn = new SQLiteConnection("Data Source = " + database + ";Version=3;Enlist=False;"))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private static object Scalar(string database, string sql)
        {
            using (var conn = new SQLiteConnection("Data Source = " + database + ";Version=3;Enlist=False;"))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// The job scheduler package's first commit action copies the trigger log tables from
        /// DeployLogging.db into SchedulerLogging.db with the package's scripts.
        /// </summary>
        [Fact]
        public void TheJobSchedulerPackageMigratesTheTriggerLogTables()
        {
            // Off Windows the LocalService profile folder is taken relative to the current directory.
            var profile = Path.Combine(dir, "ServiceProfiles", "LocalService", "AppData", "Roaming", "Alrizo");
            Directory.CreateDirectory(profile);
            var from = Path.Combine(profile, "DeployLogging.db");
            var to = Path.Combine(profile, "SchedulerLogging.db");
            Execute(from, "CREATE TABLE tbl_TriggerExecutionLog_2024 (ID INTEGER PRIMARY KEY, NAME TEXT); INSERT INTO tbl_TriggerExecutionLog_2024 VALUES (1, 'nightly'), (2, 'weekly');" +
                          "CREATE TABLE tbl_TriggerRunTimeLog (ID INTEGER, SECONDS REAL); INSERT INTO tbl_TriggerRunTimeLog VALUES (1, 2.5);");
            Execute(to, "CREATE TABLE tbl_TriggerRunTimeLog (ID INTEGER, SECONDS REAL);");
            // The configurator's install puts the package's files, its Scripts among them, in the package folder.
            Directory.CreateDirectory(Path.Combine(packageDir, "Scripts"));
            foreach (var script in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scripts"), "*.sql"))
                File.Copy(script, Path.Combine(packageDir, "Scripts", Path.GetFileName(script)));

            var domain = AppDomain.CreateDomain("configurator", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            // A program beside the tests whose Main, given no arguments, only prints its help.
            domain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VSilent.exe"), new string[0]);
            var runner = (ActionRunner)domain.CreateInstanceAndUnwrap(typeof(ActionRunner).Assembly.FullName, typeof(ActionRunner).FullName);
            runner.Commit(packageName, dir);
            AppDomain.Unload(domain);

            Assert.Equal("weekly", Scalar(to, "SELECT NAME FROM tbl_TriggerExecutionLog_2024 WHERE ID = 2"));
            // A table already in the target is left as it is.
            Assert.Equal(0L, Scalar(to, "SELECT COUNT(*) FROM tbl_TriggerRunTimeLog"));
        }
    }
}
