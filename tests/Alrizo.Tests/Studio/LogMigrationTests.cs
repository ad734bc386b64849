using System;
using System.Data.SQLite;
using System.IO;
using System.Runtime.InteropServices;
using Alrizo.ProcessHosting;
using Alrizo.Studio.Configurator;
using Alrizo.Studio.Configurator.Design;
using Xunit;

namespace Alrizo.Tests.Studio
{
    public class LogMigrationTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "lm-" + Guid.NewGuid().ToString("N"));
        private readonly string packageName = "JobScheduler-" + Guid.NewGuid().ToString("N");
        private readonly string packageDir;

        public LogMigrationTests()
        {
            Directory.CreateDirectory(dir);
            // The package folder stands beside the folder of the running program (Helper.GetComponentPacakgeDirectory).
            packageDir = Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)), packageName);
        }

        public interface IActionRunner
        {
            void Commit(string packageName, string currentDirectory);
            void Execute(string database, string sql);
            object Scalar(string database, string sql);
        }

        /// <summary>
        /// Runs the package's actions, and the databases' SQL, in ProcessHost: a program that stands
        /// beside the tests, as the configurator runs them from its own folder (the test host has no
        /// entry program), and whose collection of garbage (the migration forces one) and ambient
        /// transactions are its own.
        /// </summary>
        public class ActionRunner : IActionRunner
        {
            public void Commit(string packageName, string currentDirectory)
            {
                Environment.CurrentDirectory = currentDirectory;
                JobSchedulerCustomAction.MoveLocalDatabaseFile(new ComponentPackageManifest { Name = packageName }, null);
            }

            public void Execute(string database, string sql)
            {
                using (var conn = new SQLiteConnection("Data Source = " + database + ";Version=3;"))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            public object Scalar(string database, string sql)
            {
                using (var conn = new SQLiteConnection("Data Source = " + database + ";Version=3;"))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        return cmd.ExecuteScalar();
                    }
                }
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
            try { Directory.Delete(packageDir, true); } catch (IOException) { }
        }

        /// <summary>
        /// The job scheduler package's first commit action copies the trigger log tables from
        /// DeployLogging.db into SchedulerLogging.db with the package's scripts.
        /// </summary>
        [Fact]
        public async System.Threading.Tasks.Task TheJobSchedulerPackageMigratesTheTriggerLogTables()
        {
            using (var host = ProcessClient.Start(new ProcessOptions
            {
                TargetVersionName = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar),
                TargetExeName = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "ProcessHost" : "ProcessHost.exe",
            }))
            {
                var runner = await host.GetNewServer<IActionRunner, ActionRunner>();
                // Off Windows the LocalService profile folder is taken relative to the current directory (ProcessHost's, see Commit).
                var profile = Path.Combine(dir, "ServiceProfiles", "LocalService", "AppData", "Roaming", "Alrizo");
                Directory.CreateDirectory(profile);
                var from = Path.Combine(profile, "DeployLogging.db");
                var to = Path.Combine(profile, "SchedulerLogging.db");
                await runner.RunAsync(r => r.Execute(from, "CREATE TABLE tbl_TriggerExecutionLog_2024 (ID INTEGER PRIMARY KEY, NAME TEXT); INSERT INTO tbl_TriggerExecutionLog_2024 VALUES (1, 'nightly'), (2, 'weekly');" +
                              "CREATE TABLE tbl_TriggerRunTimeLog (ID INTEGER, SECONDS REAL); INSERT INTO tbl_TriggerRunTimeLog VALUES (1, 2.5);"));
                await runner.RunAsync(r => r.Execute(to, "CREATE TABLE tbl_TriggerRunTimeLog (ID INTEGER, SECONDS REAL);"));
                // The configurator's install puts the package's files, its Scripts among them, in the package folder.
                Directory.CreateDirectory(Path.Combine(packageDir, "Scripts"));
                foreach (var script in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scripts"), "*.sql"))
                    File.Copy(script, Path.Combine(packageDir, "Scripts", Path.GetFileName(script)));

                await runner.RunAsync(r => r.Commit(packageName, dir));

                Assert.Equal("weekly", await runner.EvalAsync(r => r.Scalar(to, "SELECT NAME FROM tbl_TriggerExecutionLog_2024 WHERE ID = 2")));
                // A table already in the target is left as it is.
                Assert.Equal(0L, await runner.EvalAsync(r => r.Scalar(to, "SELECT COUNT(*) FROM tbl_TriggerRunTimeLog")));
            }
        }
    }
}
