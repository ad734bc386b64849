using System;
using System.Collections.Generic;
using Alrizo.Common;
using Alrizo.Task.Analyzer;
using Alrizo.Task.Framework;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Alrizo.ServiceHosting;

namespace Alrizo.Tests.Analyzer
{
    /// <summary>
    /// AlrizoServiceHost's ServiceHost, run in an application domain of its own whose configuration file is written
    /// here: its services read their settings (appSettings, system.serviceModel) from that file, as in the program.
    /// </summary>
    public sealed class AnalyzerHost : IDisposable
    {
        public sealed class Runner : MarshalByRefObject
        {
            private ServiceHost host;

            public int Start(string config)
            {
                host = new ServiceHost();
                host.Start(config);
                return host.Services.Count;
            }

            public void Stop() => host.Stop();

            /// <summary>
            /// Runs the scenario job's task as the host's job scheduler does when the trigger fires: with the trigger's
            /// arguments and its schedule; returns the task's error, if any.
            /// </summary>
            public string RunScenarioJob(string workingDirectory, string triggerName, DateTime scheduledTime, Dictionary<string, object> arguments)
            {
                var schedule = new Dictionary<string, object>
                {
                    ["#trigger-name"] = triggerName, ["#scheduled-time"] = scheduledTime, ["#fired-time"] = scheduledTime, ["#scheduled"] = true
                };
                var taskArgs = new Dictionary<string, object>(arguments) { ["#working-dir"] = workingDirectory };
                foreach (var kv in schedule)
                    taskArgs[kv.Key] = kv.Value;
                schedule["#monitor"] = new NullProgressMonitor();
                var properties = new PropertyDictionary();
                foreach (var kv in taskArgs)
                    if (kv.Key.StartsWith("#"))
                        properties[kv.Key] = kv.Value;
                schedule["#extended-properties"] = properties;
                var service = new TaskService(workingDirectory);
                using (var task = new ScenarioTaskWithDB())
                {
                    task.Init(service.CreateContext(schedule, taskArgs));
                    task.Run();
                    return task.Exception?.ToString();
                }
            }
        }

        private readonly AppDomain domain;
        private readonly Runner runner;

        public Runner Run => runner;

        public int Started { get; }

        public AnalyzerHost(string config)
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            domain = AppDomain.CreateDomain("AlrizoServiceHost", null, setup);
            runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Started = runner.Start(config);
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>A host configuration: the services, the settings and the WCF services' endpoints.</summary>
        public static string WriteConfig(string dir, string services, string settings, string endpoints, string bindings = "", string remoting = "")
        {
            var config = Path.Combine(dir, "host.config");
            File.WriteAllText(config,
                "<configuration><configSections>" +
                "<section name=\"services\" type=\"System.Configuration.IgnoreSection, System.Configuration\" /></configSections>" +
                "<appSettings>" + settings + "</appSettings>" +
                "<services>" + services + "</services>" + remoting +
                "<system.serviceModel><services>" + endpoints + "</services><bindings>" + bindings + "</bindings>" +
                "<behaviors><serviceBehaviors><behavior name=\"\" /></serviceBehaviors></behaviors></system.serviceModel></configuration>");
            return config;
        }

        /// <summary>
        /// Stops the services. The domain stays loaded: under Mono, unloading a domain whose native SQLite library and
        /// channel threads were in use can crash the process.
        /// </summary>
        public void Dispose()
        {
            runner.Stop();
        }
    }
}
