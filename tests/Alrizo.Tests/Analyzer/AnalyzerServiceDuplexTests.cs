using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Alrizo.Task.Analyzer.Service;
using Alrizo.Task.DeployManagement;
using Alrizo.Task.DeployManagement.DataModel;
using Alrizo.Utility;
using LinqToDB;
using LinqToDB.Data;
using Xunit;

namespace Alrizo.Tests.Analyzer
{
    [Collection("Jobs application data")]
    public class AnalyzerServiceDuplexTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "anld-" + Guid.NewGuid().ToString("N"));

        public AnalyzerServiceDuplexTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
        public sealed class Callback : IAnalyzerServiceCallback
        {
            public readonly List<string> Messages = new List<string>();
            public void Notify(string guid, string scenarioName, string executionName, DateTime scheduledTime, DateTime finishedTime)
            {
                lock (Messages) Messages.Add("done " + scenarioName + "/" + executionName);
            }
            public void OnException(string message)
            {
                lock (Messages) Messages.Add(message);
            }
        }

        [Fact]
        public void TheDuplexServiceNotifiesTheOwnerOfAFinishedScenarioAndReportsErrors()
        {
            int port = AnalyzerHost.FreePort(), schedulerPort = AnalyzerHost.FreePort();
            var url = "net.tcp://localhost:" + port + "/AnalyzerServiceDuplex";
            var dm = Path.Combine(dir, "dm");
            new DeployManagementService(dm);
            using (var db = new DataConnection("SQLite.MS", "Data Source=" + Path.Combine(dm, "DeployManagement.db")))
                db.Insert(new User { UserId = "analyst", Password = PasswordUtility.EncyptBase64("secret") });
            var config = AnalyzerHost.WriteConfig(dir,
                "<service name=\"JobScheduler\" type=\"Alrizo.Task.JobIntergration.TaskJobScheduler, Alrizo.Task.JobIntergration\" remoting=\"true\" />" +
                "<service name=\"AnalyzerServiceDuplex\" type=\"Alrizo.Task.Analyzer.Service.AnalyzerServiceDuplex, Alrizo.Task.Analyzer\" />",
                "<add key=\"#channelPort\" value=\"" + schedulerPort + "\" />" +
                "<add key=\"workingDirectory\" value=\"" + dir + "\" />" +
                "<add key=\"deployManagementDirectory\" value=\"" + dm + "\" />",
                "<service name=\"Alrizo.Task.Analyzer.Service.AnalyzerServiceDuplex\"><endpoint address=\"" + url + "\" binding=\"netTcpBinding\" bindingConfiguration=\"open\" contract=\"Alrizo.Task.Analyzer.Service.IAnalyzerServiceDuplex\" /></service>",
                "<netTcpBinding><binding name=\"open\"><security mode=\"None\" /></binding></netTcpBinding>",
                "<system.runtime.remoting><application><service><wellknown mode=\"Singleton\" type=\"Alrizo.Task.JobIntergration.TaskJobService, Alrizo.Task.JobIntergration\" objectUri=\"JobScheduler\" /></service></application></system.runtime.remoting>");
            using (var host = new AnalyzerHost(config))
            {
                Assert.Equal(2, host.Started);
                var callback = new Callback();
                var factory = new DuplexChannelFactory<IAnalyzerServiceDuplex>(new InstanceContext(callback), new NetTcpBinding(SecurityMode.None), url);
                var client = factory.CreateChannel();

                // A wrong password is reported through the callback.
                client.Login("analyst", "wrong", "token");
                Assert.Contains(callback.Messages, m => m.Contains("Unknown user or wrong password: analyst"));

                client.Login("analyst", "secret", "token");
                var upload = client.PrepareUploadScenario("analyst", "Lines", "two lines");
                AnalyzerServiceTests.WriteScenario(upload.UploadDirectory);
                client.DoneUploadScenario("analyst", upload.Guid, new[]
                {
                    new FileChangeInfo { FileName = "Lines.vscenario", Action = ChangeAction.Add, NeedUploadFile = true },
                    new FileChangeInfo { FileName = "Totals.vmodel", Action = ChangeAction.Add, NeedUploadFile = true },
                });
                var triggerName = client.ExecuteScenario("analyst", upload.Guid, "Exec", new Dictionary<string, object>());
                var schedule = Assert.Single(client.GetScenarioSchedules("analyst", upload.Guid));

                // The executing side reports the run's start and end; the owner is told that it finished.
                client.WriteScenarioExecutionStartHistory(upload.Guid, triggerName, schedule.ScheduledTime, DateTime.Now);
                Assert.Equal(1, client.WriteScenarioExectionEndHistory(upload.Guid, triggerName, schedule.ScheduledTime, DateTime.Now, "Exec", "", null));

                for (int i = 0; i < 50 && !callback.Messages.Contains("done Lines/Exec"); i++)
                    Thread.Sleep(100);
                Assert.Contains("done Lines/Exec", callback.Messages);
                Assert.Equal("SUCCESS", client.GetScenarioExecutionHistory("analyst", upload.Guid, triggerName, schedule.ScheduledTime).Result);
                factory.Close();
            }
        }
    }
}
