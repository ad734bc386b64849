using System;
using System.Threading;

namespace Alrizo.ServiceHosting
{
    /// <summary>
    /// AlrizoServiceHost.exe: starts the services of its configuration file and runs until Ctrl+C.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var host = new ServiceHost();
            host.Start(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            if (host.Services.Count == 0)
            {
                Console.Error.WriteLine("No service could be started.");
                return 1;
            }

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            Console.WriteLine("AlrizoServiceHost running; Ctrl+C stops it.");
            stop.WaitOne();
            host.Stop();
            return 0;
        }
    }
}
