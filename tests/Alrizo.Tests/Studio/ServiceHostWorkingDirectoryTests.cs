using System;
using System.IO;
using System.Linq;
using Alrizo.Common;
using Alrizo.JobScheduler;
using Alrizo.ServiceHosting;
using Alrizo.Task.Framework;
using Xunit;

namespace Alrizo.Tests.Studio
{
    public class ServiceHostWorkingDirectoryTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "wd-" + Guid.NewGuid().ToString("N"));

        public ServiceHostWorkingDirectoryTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "Targets"));
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Runs the host in an application domain of its own: the job scheduler stands once per domain.
        /// </summary>
        public class HostRunner : MarshalByRefObject
        {
            public string[] JobTypes(string appSettings, string config)
            {
                ConfigManager.MoreConfigFilePath = appSettings;
                var host = new ServiceHost();
                host.Start(config);
                try
                {
                    return ((IJobScheduler)host.Services.Single()).GetJobTypes().Select(t => t.Name).ToArray();
                }
                finally
                {
                    host.Stop();
                }
            }
        }

        private static string ShippedAppSettings()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "069_AlrizoTaskJobIntergration")))
                folder = folder.Parent;
            return Path.Combine(folder.FullName, "069_AlrizoTaskJobIntergration", "ServiceHost", "appsettings.json");
        }

        [Fact]
        public void TheJobSchedulerFindsTheTargetsOfTheWorkingDirectorySetBesideTheHost()
        {
            new TargetDefinition { Title = "RunScript", AssemblyName = typeof(ExecTask).Assembly.GetName().Name, TypeName = typeof(ExecTask).FullName }
                .SaveXml(Path.Combine(dir, "Targets", "script.vtarget"));
            var shipped = File.ReadAllText(ShippedAppSettings());
            var appSettings = Path.Combine(dir, "appsettings.json");
            File.WriteAllText(appSettings, shipped.Replace("\"workingDirectory\": \"\"", "\"workingDirectory\": \"" + dir.Replace("\\", "\\\\") + "\""));
            var config = Path.Combine(dir, "host.config");
            File.WriteAllText(config,
                "<configuration><services>" +
                "<service name=\"JobScheduler\" type=\"Alrizo.Task.JobIntergration.TaskJobScheduler, Alrizo.Task.JobIntergration\" remoting=\"false\" />" +
                "</services></configuration>");

            var domain = AppDomain.CreateDomain("host", null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (HostRunner)domain.CreateInstanceAndUnwrap(typeof(HostRunner).Assembly.FullName, typeof(HostRunner).FullName);

            Assert.Contains("RunScript", runner.JobTypes(appSettings, config));
        }
    }
}
