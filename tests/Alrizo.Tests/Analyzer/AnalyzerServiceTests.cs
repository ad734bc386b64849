using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using Alrizo.DataActions;
using Alrizo.DataActions.Metadata;
using Alrizo.JobScheduler;
using Alrizo.Task.Analyzer;
using Alrizo.Task.Analyzer.Service;
using Alrizo.Task.DeployManagement.DataModel;
using Alrizo.Task.Framework;
using Alrizo.Task.Model;
using Xunit;

namespace Alrizo.Tests.Analyzer
{
    [Collection("Jobs application data")]
    public class AnalyzerServiceTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "anl-" + Guid.NewGuid().ToString("N"));

        public AnalyzerServiceTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>A scenario (with its model) and one execution, written into the folder.</summary>
        internal static void WriteScenario(string folder)
        {
            var model = new ModelEngine("Totals", new TargetDefinition { Title = "Totals" });
            ModelEngine.Save(Path.Combine(folder, "Totals.vmodel"), model);
            var scenarioPath = Path.Combine(folder, "Lines.vscenario");
            var scenario = new ScenarioEngine(scenarioPath, "Totals");
            scenario.CreateExecution("Exec");
            ScenarioEngine.Save(scenarioPath, scenario);
        }

        private static DataItem CsvItem(string name, string file, bool write, DataItemOptions options, params string[] intColumns)
        {
            var meta = new DataMetaInfo(name);
            foreach (var column in intColumns)
                meta.AddProperty(column, typeof(int));
            var action = new DataAction("file");
            action.Commands.Add(new DataCommand(write ? "write" : "read", CommandType.Text, "file-name=" + file, null) { ExtendedType = ExtendedType.Csv, IsBindTable = write });
            var item = new DataItem(name) { Options = options, MetaInfo = meta };
            item.AddAction(action);
            item.SetActiveAction();
            return item;
        }

        /// <summary>
        /// A scenario whose factor takes the values 10 and 20 over a model whose task (FactorTotalTask) writes
        /// Totals = Qty * Price * factor from parts.csv (both files in the test's folder), written into the folder.
        /// </summary>
        private void WriteRunnableScenario(string folder)
        {
            File.WriteAllText(Path.Combine(dir, "parts.csv"), "Id,Qty,Price\r\n1,2,3\r\n");
            var task = typeof(Alrizo.Tests.Analyzer.FactorTotalTask);
            var model = new ModelEngine("Totals", new TargetDefinition
            {
                Title = "FactorTotals",
                AssemblyName = task.Assembly.GetName().Name,
                TypeName = task.FullName,
                PrivatePath = Path.GetDirectoryName(task.Assembly.Location)
            });
            model.LicType = ModelLicType.DataSvc;
            model.Inputs.AddItem(CsvItem("Parts", Path.Combine(dir, "parts.csv"), false, new InputItemOptions(), "Id", "Qty", "Price"));
            model.Outputs.AddItem(CsvItem("Totals", Path.Combine(dir, "totals.csv"), true, new OutputItemOptions(), "Id", "Total"));
            model.AddExperiment("Run1").Arguments["factor"] = 1;
            ModelEngine.Save(Path.Combine(folder, "Totals.vmodel"), model);
            var scenarioPath = Path.Combine(folder, "Lines.vscenario");
            var scenario = new ScenarioEngine(scenarioPath, "Totals");
            var factor = new IntegratedFactor("factor", "Arguments") { FactorType = IntegratedFactorType.ArgumentSet };
            foreach (var value in new[] { "10", "20" })
            {
                var level = new SetLevels(value);
                level.LevelsInfo["factor"] = new ArgumentLevelsEditInfo("factor") { Value = value };
                factor.FactorLevels.Add(level);
            }
            scenario.Factors.AddItem(factor);
            var execution = scenario.CreateExecution("Exec");
            execution.Option.BaseModelRunType = BaseModelRunType.Skip;
            execution.Option.EnabledFactorValueList.Add("factor");
            ScenarioEngine.Save(scenarioPath, scenario);
        }

        [Fact]
        public void AScenarioExecutedThroughTheServiceIsScheduledAndItsJobWritesItsHistory()
        {
            int port = AnalyzerHost.FreePort(), schedulerPort = AnalyzerHost.FreePort();
            var url = "http://localhost:" + port + "/AnalyzerService";
            var config = AnalyzerHost.WriteConfig(dir,
                "<service name=\"JobScheduler\" type=\"Alrizo.Task.JobIntergration.TaskJobScheduler, Alrizo.Task.JobIntergration\" remoting=\"true\" />" +
                "<service name=\"AnalyzerService\" type=\"Alrizo.Task.Analyzer.Service.AnalyzerService, Alrizo.Task.Analyzer\" />",
                "<add key=\"#channelPort\" value=\"" + schedulerPort + "\" />" +
                "<add key=\"workingDirectory\" value=\"" + dir + "\" />" +
                "<add key=\"analyzerServiceUrl\" value=\"" + url + "\" />" +
                "<add key=\"deployManagementDirectory\" value=\"" + Path.Combine(dir, "dm") + "\" />",
                "<service name=\"Alrizo.Task.Analyzer.Service.AnalyzerService\"><endpoint address=\"" + url + "\" binding=\"basicHttpBinding\" contract=\"Alrizo.Task.Analyzer.Service.IAnalyzerService\" /></service>",
                remoting: "<system.runtime.remoting><application><service><wellknown mode=\"Singleton\" type=\"Alrizo.Task.JobIntergration.TaskJobService, Alrizo.Task.JobIntergration\" objectUri=\"JobScheduler\" /></service></application></system.runtime.remoting>");
            using (var host = new AnalyzerHost(config))
            {
                Assert.Equal(2, host.Started);
                // The scenario job type, deployed to the scheduler.
                var scheduler = (IJobScheduler)Activator.GetObject(typeof(IJobScheduler), "tcp://localhost:" + schedulerPort + "/JobScheduler");
                scheduler.SetJobTypeInfo("$scenarioWithDB", new ScenarioTaskWithDB().GetTargetDefinition().ToBinary());
                var factory = new ChannelFactory<IAnalyzerService>(new BasicHttpBinding(), url);
                var client = factory.CreateChannel();
                var upload = client.PrepareUploadScenario("analyst", "Lines", "two lines");
                WriteRunnableScenario(upload.UploadDirectory);
                client.DoneUploadScenario("analyst", upload.Guid, new[]
                {
                    new FileChangeInfo { FileName = "Lines.vscenario", Action = ChangeAction.Add, NeedUploadFile = true },
                    new FileChangeInfo { FileName = "Totals.vmodel", Action = ChangeAction.Add, NeedUploadFile = true },
                });

                var triggerName = client.ExecuteScenario("analyst", upload.Guid, "Exec", new Dictionary<string, object>());

                // The job and its trigger are on the scheduler, the schedule is recorded.
                var trigger = scheduler.GetTrigger(new GroupedName(triggerName, ""));
                Assert.Equal("$scenarioWithDB", scheduler.GetJobDefinition(trigger.JobKey).JobType);
                var schedule = Assert.Single(client.GetScenarioSchedules("analyst", upload.Guid));
                Assert.Equal(triggerName, schedule.TriggerName);
                // When the trigger fires, the job runs the scenario and writes its history to the service.
                var error = host.Run.RunScenarioJob(dir, triggerName, trigger.StartTime, new Dictionary<string, object>(trigger.Arguments));
                Assert.Null(error);
                var history = Assert.Single(client.GetScenarioExecutionHistories("analyst", upload.Guid, DateTime.MinValue, DateTime.MaxValue));
                Assert.Equal(triggerName, history.TriggerName);
                Assert.Equal("SUCCESS", history.Result);
                Assert.Equal(2, history.RunCount);
                Assert.Equal("1,120", File.ReadAllLines(Path.Combine(dir, "totals.csv")).Last());
                factory.Close();
            }
        }

        [Fact]
        public void TheHostedAnalyzerServiceTakesAnUploadedScenario()
        {
            int port = AnalyzerHost.FreePort();
            var url = "http://localhost:" + port + "/AnalyzerService";
            var config = AnalyzerHost.WriteConfig(dir,
                "<service name=\"AnalyzerService\" type=\"Alrizo.Task.Analyzer.Service.AnalyzerService, Alrizo.Task.Analyzer\" />",
                "<add key=\"deployManagementDirectory\" value=\"" + Path.Combine(dir, "dm") + "\" />",
                "<service name=\"Alrizo.Task.Analyzer.Service.AnalyzerService\"><endpoint address=\"" + url + "\" binding=\"basicHttpBinding\" contract=\"Alrizo.Task.Analyzer.Service.IAnalyzerService\" /></service>");
            using (var host = new AnalyzerHost(config))
            {
                Assert.Equal(1, host.Started);
                var factory = new ChannelFactory<IAnalyzerService>(new BasicHttpBinding(), url);
                var client = factory.CreateChannel();

                var upload = client.PrepareUploadScenario("analyst", "Lines", "two lines");
                WriteScenario(upload.UploadDirectory);
                var files = new[]
                {
                    new FileChangeInfo { FileName = "Lines.vscenario", Action = ChangeAction.Add, NeedUploadFile = true },
                    new FileChangeInfo { FileName = "Totals.vmodel", Action = ChangeAction.Add, NeedUploadFile = true },
                };
                int changeset = client.DoneUploadScenario("analyst", upload.Guid, files);

                Assert.True(changeset > 0);
                var scenario = client.GetScenario("analyst", upload.Guid);
                Assert.True(scenario.IsActive);
                Assert.Equal("Lines", scenario.Name);
                var update = Assert.Single(client.GetScenarioUpdates("analyst", upload.Guid, DateTime.MinValue, DateTime.MaxValue));
                Assert.Equal(changeset, update.ProjectChangeset);
                var download = client.PrepareDownloadScenario("analyst", upload.Guid);
                Assert.Equal(new[] { "Exec" }, download.Executions);
                Assert.Equal(2, download.Files.Count);
                factory.Close();
            }
        }
    }
}
