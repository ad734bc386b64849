using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using Alrizo.Studio.Licensing;
using Alrizo.Studio.TaskDeploy;
using Alrizo.Task.Analyzer.Service;
using Alrizo.Task.DeployManagement.DataModel;
using Alrizo.Tests.Analyzer;
using Xunit;

namespace Alrizo.Tests.Services
{
    /// <summary>
    /// AlrizoServiceHost's ServiceHost serving 036's WCF services from its configuration (as the program's
    /// AlrizoServiceHost.exe.config does, on free ports), and their clients. 036's services join paths with '\': the
    /// tests run with MONO_IOMAP=all.
    /// </summary>
    [Collection("Jobs application data")]
    public class ServiceHostWcfTests : IDisposable
    {
        private const string Binding =
            "<customBinding><binding name=\"plain\"><textMessageEncoding messageVersion=\"Soap12WSAddressing10\" />" +
            "<httpTransport maxReceivedMessageSize=\"2147483647\" /></binding></customBinding>";

        private readonly string dir = Path.Combine(Path.GetTempPath(), "svc3-" + Guid.NewGuid().ToString("N"));
        private readonly string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public ServiceHostWcfTests()
        {
            // An empty application-data folder: no server licence on this machine.
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        private static string Endpoint(string type, string address, string contract)
        {
            return "<service name=\"" + type + "\"><endpoint address=\"" + address + "\" binding=\"customBinding\" bindingConfiguration=\"plain\" contract=\"" + contract + "\" /></service>";
        }

        private static string EvteVio(string arguments, [CallerFilePath] string source = null)
        {
            var project = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "075_Alrizo"));
            var dll = Path.Combine(project, "bin", "Debug", "net10.0", "EvteVio.dll");
            if (!File.Exists(dll))
                Run("build \"" + Path.Combine(project, "EvteVio.csproj") + "\"");
            return Run("\"" + dll + "\" " + arguments);
        }

        private static string Run(string arguments)
        {
            var info = new ProcessStartInfo("dotnet", arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            info.EnvironmentVariables.Remove("MONO_IOMAP");
            using (var process = Process.Start(info))
            {
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, output);
                return output;
            }
        }

        [Fact]
        public void EvteVioListsAndDownloadsFromTheHostedOutFileService()
        {
            var output = Path.Combine(dir, "output");
            Directory.CreateDirectory(Path.Combine(output, "models"));
            using (var zip = ZipFile.Open(Path.Combine(output, "models", "plan_20260101.zip"), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("result.txt").Open()))
            {
                writer.Write("result of the plan");
            }
            var uri = "http://127.0.0.1:" + AnalyzerHost.FreePort() + "/";
            var config = AnalyzerHost.WriteConfig(dir,
                "<service name=\"OutFileService\" type=\"Alrizo.Deployment.OutFileService, Alrizo.Deployment\" />",
                "<add key=\"app-output-dir\" value=\"" + output + "\" />",
                Endpoint("Alrizo.Deployment.OutFileService", uri, "Alrizo.Deployment.IOutFileService"), Binding);
            using (var host = new AnalyzerHost(config))
            {
                Assert.Equal(1, host.Started);

                Assert.Contains("plan_20260101.zip;", EvteVio("-list -v1 -uri:" + uri + " -sub:models"));
                var local = Path.Combine(dir, "local");
                EvteVio("-latest -v1 -uri:" + uri + " -sub:models -dir:" + local);

                Assert.Equal("result of the plan", File.ReadAllText(Path.Combine(local, "plan_20260101", "result.txt")));
            }
        }

        [Fact]
        public void TheHostedDeployAgentServesWsDeployAgentAndTheAnalyzersResultsDownload()
        {
            int agentPort = AnalyzerHost.FreePort(), analyzerPort = AnalyzerHost.FreePort();
            var agentUrl = "http://localhost:" + agentPort + "/DeployAgent";
            var analyzerUrl = "http://localhost:" + analyzerPort + "/AnalyzerService";
            var config = AnalyzerHost.WriteConfig(dir,
                "<service name=\"DeployAgent\" type=\"Alrizo.Deployment.DeployAgent, Alrizo.Deployment\" />" +
                "<service name=\"AnalyzerService\" type=\"Alrizo.Task.Analyzer.Service.AnalyzerService, Alrizo.Task.Analyzer\" />",
                "<add key=\"deployAgentUrl\" value=\"" + agentUrl + "\" />" +
                "<add key=\"deployManagementDirectory\" value=\"" + Path.Combine(dir, "dm") + "\" />",
                Endpoint("Alrizo.Deployment.DeployAgent", agentUrl, "Alrizo.Deployment.IDeployAgent") +
                "<service name=\"Alrizo.Task.Analyzer.Service.AnalyzerService\"><endpoint address=\"" + analyzerUrl + "\" binding=\"basicHttpBinding\" contract=\"Alrizo.Task.Analyzer.Service.IAnalyzerService\" /></service>",
                Binding);
            string results = null;
            using (var host = new AnalyzerHost(config))
            using (var agent = new WsDeployAgent(agentUrl))
            {
                Assert.Equal(2, host.Started);
                var folder = Path.Combine(dir, "files", "new");
                Assert.True(agent.CreateFolder(folder));
                Assert.True(Directory.Exists(folder));
                File.WriteAllText(Path.Combine(dir, "files", "a.txt"), "abc");
                Assert.Equal("new", Assert.Single(agent.GetDirectoryInformations(Path.Combine(dir, "files"))).Name);
                Assert.Equal(3, Assert.Single(agent.GetFileInformations(Path.Combine(dir, "files"), 0)).Length);

                // A scenario executed by a job: its history and its zipped results under the agent's working directory.
                var factory = new ChannelFactory<IAnalyzerService>(new BasicHttpBinding(), analyzerUrl);
                var client = factory.CreateChannel();
                var upload = client.PrepareUploadScenario("analyst", "Lines", "two lines");
                AnalyzerServiceTests.WriteScenario(upload.UploadDirectory);
                client.DoneUploadScenario("analyst", upload.Guid, new[]
                {
                    new FileChangeInfo { FileName = "Lines.vscenario", Action = ChangeAction.Add, NeedUploadFile = true },
                    new FileChangeInfo { FileName = "Totals.vmodel", Action = ChangeAction.Add, NeedUploadFile = true },
                });
                var scheduled = new DateTime(2026, 3, 4, 5, 6, 7);
                client.WriteScenarioExecutionStartHistory(upload.Guid, "trigger1", scheduled, scheduled, "Exec");
                results = Path.Combine(agent.GetWorkingDirectory(), "Results", upload.Guid);
                Directory.CreateDirectory(results);
                var zip = Path.Combine(results, "Exec_20260304050607.zip");
                File.WriteAllText(zip, "");
                try
                {
                    Assert.Equal(zip, client.GetDownloadFileName("analyst", upload.Guid, "trigger1", scheduled));
                }
                finally
                {
                    Directory.Delete(results, true);
                    factory.Close();
                }
            }
        }

        [Fact]
        public void TheLicenceHelperReachesTheHostedLicenceServiceWhichRefusesWithoutAServerLicence()
        {
            var root = "http://localhost:" + AnalyzerHost.FreePort() + "/alrizo";
            var config = AnalyzerHost.WriteConfig(dir,
                "<service name=\"LicenseService\" type=\"Alrizo.Deployment.LicenseService, Alrizo.Deployment\" />", "",
                Endpoint("Alrizo.Deployment.LicenseService", root + "/LicenseService", "Alrizo.Deployment.ILicenseService"), Binding);
            using (var host = new AnalyzerHost(config))
            using (var helper = new LicenseServiceHelper(root))
            {
                Assert.Equal(1, host.Started);

                Assert.Null(helper.RequestLicense2("00-11-22-33-44-55", "user", "ide", "user@example.com"));
                Assert.Null(helper.RequestFloatingLicense("00-11-22-33-44-55"));
                // The server's own argument check answers.
                Assert.ThrowsAny<FaultException>(() => helper.RequestLicense("", "user", "ide"));
            }
        }
    }
}
