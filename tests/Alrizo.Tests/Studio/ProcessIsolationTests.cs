using System;
using System.IO;
using System.Runtime.InteropServices;
using Alrizo.Task.Model;
using Alrizo.Tests.TaskModel;
using Xunit;

namespace Alrizo.Tests.Studio
{
    public class ProcessIsolationTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pi-" + Guid.NewGuid().ToString("N"));

        public ProcessIsolationTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        [Fact]
        public void ProcessIsolationRunsTheModelInProcessHostAndSavesItsResult()
        {
            // The build puts "ProcessHost" beside AlrizoSilent.exe outside Windows; here beside the tests.
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && !File.Exists(Path.Combine(folder, "ProcessHost")))
                File.Copy(Path.Combine(folder, "ProcessHost.exe"), Path.Combine(folder, "ProcessHost"));
            var path = ModelRunTests.BuildModel(dir);

            var (exitCode, output) = ModelRunTests.RunSilent("\"" + path + "\"", "-exp:Run1", "-processIsolation");

            Assert.True(exitCode == 0, output);
            Assert.Contains("2,200", File.ReadAllText(Path.Combine(dir, "totals.csv")));
            Assert.Single(ModelEngine.Load(path).GetExperiment("Run1").ResultList);
        }
    }
}
