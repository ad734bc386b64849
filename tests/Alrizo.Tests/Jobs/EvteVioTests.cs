using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using Alrizo.Deployment;
using Xunit;

namespace Alrizo.Tests.Jobs
{
    /// <summary>
    /// EvteVio (a net10.0 program) against an OutFileService hosted here on 127.0.0.1. Without an
    /// app-output-dir setting the service serves the sub-folders of the current directory; its
    /// paths use '\', so the tests run with MONO_IOMAP=all.
    /// </summary>
    [Collection("Jobs application data")]
    public class EvteVioTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "evtevio-" + Guid.NewGuid().ToString("N"));
        private readonly string oldDirectory = Environment.CurrentDirectory;
        private readonly ServiceHost host;
        private readonly string uri;

        public EvteVioTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "server", "models"));
            using (var zip = ZipFile.Open(Path.Combine(root, "server", "models", "plan_20260101.zip"), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("result.txt").Open()))
            {
                writer.Write("result of the plan");
            }
            Environment.CurrentDirectory = Path.Combine(root, "server");

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            uri = "http://127.0.0.1:" + port + "/";
            host = new ServiceHost(typeof(OutFileService), new Uri(uri));
            host.AddServiceEndpoint(typeof(IOutFileService), new WSHttpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue }, "");
            host.Open();
        }

        public void Dispose()
        {
            host.Close();
            Environment.CurrentDirectory = oldDirectory;
            Directory.Delete(root, true);
        }

        private static string EvteVio([CallerFilePath] string source = null)
        {
            var project = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "075_Alrizo"));
            var dll = Path.Combine(project, "bin", "Debug", "net10.0", "EvteVio.dll");
            if (!File.Exists(dll))
            {
                Run("dotnet", "build \"" + Path.Combine(project, "EvteVio.csproj") + "\"");
            }
            return dll;
        }

        private static string Run(string file, string arguments)
        {
            var info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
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
        public void ListsAndDownloadsAFileAndUnpacksIt()
        {
            var list = Run("dotnet", "\"" + EvteVio() + "\" -list -v1 -uri:" + uri + " -sub:models");
            Assert.Contains("plan_20260101.zip;", list);

            var local = Path.Combine(root, "local");
            Run("dotnet", "\"" + EvteVio() + "\" plan_20260101.zip -v1 -uri:" + uri + " -sub:models -dir:" + local);

            Assert.Equal("result of the plan", File.ReadAllText(Path.Combine(local, "plan_20260101", "result.txt")));
            Assert.False(File.Exists(Path.Combine(local, "plan_20260101.zip")));
        }

        [Fact]
        public void ListShowsAFileWhoseNameHoldsNoValidDate()
        {
            File.Copy(Path.Combine(root, "server", "models", "plan_20260101.zip"), Path.Combine(root, "server", "models", "plan_20261301.zip"));

            var list = Run("dotnet", "\"" + EvteVio() + "\" -list -v1 -uri:" + uri + " -sub:models");

            Assert.Contains("plan_20261301.zip;", list);
            Assert.Contains("plan_20260101.zip;", list);
        }
    }
}
