using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using Alrizo.Common;
using Alrizo.DataActions;
using Alrizo.DataActions.Metadata;
using Alrizo.Task.Analyzer;
using Alrizo.Task.Framework;
using Alrizo.Task.Model;
using Xunit;

namespace Alrizo.Tests.Scenario
{
    /// <summary> The model's task: saves Value = factor * k for k = 1..3 into its local output Values. </summary>
    public class FactorValuesTask : ITask
    {
        private ITaskExecutionContext context;

        public object Result { get; private set; }
        public Exception Exception { get; private set; }
        public TaskStatus Status { get; private set; }

        public void Init(ITaskExecutionContext context) => this.context = context;

        public void Run()
        {
            try
            {
                var outputs = context.Get<IOutputLayer>("#outputs", null);
                int factor = Convert.ToInt32(context.Arguments["factor"]);
                var values = outputs.GetSchema("Values");
                for (int k = 1; k <= 3; k++)
                    values.Rows.Add(factor * k);
                Result = outputs.Save("Values", values, null);
                Status = TaskStatus.RanToCompletion;
            }
            catch (Exception ex)
            {
                Exception = ex;
                Status = TaskStatus.Faulted;
            }
        }

        public void Stop() { }
        public object Command(string[] args) => null;
        public void Reset() { }
        public void Step() { }
        public void Pause() { }
        public void Dispose() { }
    }

    public class ScenarioOutputTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "scn2-" + Guid.NewGuid().ToString("N"));

        public ScenarioOutputTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary> Fab.vmodel in the folder: experiment Run1 (factor = 10) whose task saves the local output Values. </summary>
        private static ScenarioEngine NewScenario(string folder)
        {
            Directory.CreateDirectory(folder);
            var task = typeof(FactorValuesTask);
            var model = new ModelEngine("Fab", new TargetDefinition
            {
                Title = "FactorValues",
                AssemblyName = task.Assembly.GetName().Name,
                TypeName = task.FullName,
                PrivatePath = Path.GetDirectoryName(task.Assembly.Location)
            });
            model.LicType = ModelLicType.DataSvc;
            var meta = new DataMetaInfo("Values");
            meta.AddProperty("Value", typeof(int));
            var values = new DataItem("Values") { Options = new OutputItemOptions { Local = true }, MetaInfo = meta };
            values.AddAction(new DataAction("none"));
            values.SetActiveAction();
            model.Outputs.AddItem(values);
            model.AddExperiment("Run1").Arguments["factor"] = 10;
            ModelEngine.Save(Path.Combine(folder, "Fab.vmodel"), model);
            return new ScenarioEngine(Path.Combine(folder, "Fab.vscenario"), "Fab");
        }

        private static int[] ValuesOf(IRun run)
        {
            using (var accessor = run.LocalAccessorFor("Values", DataStorageType.Output))
                return accessor.QueryTable(null, -1, -1).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["Value"])).ToArray();
        }

        [Fact]
        public void KpisOverARunsOutputsCountAndSumItsSavedRows()
        {
            var scenario = NewScenario(dir);
            var factor = new IntegratedFactor("factor", "Arguments") { FactorType = IntegratedFactorType.ArgumentSet };
            foreach (var value in new[] { "2", "3" })
            {
                var level = new SetLevels(value);
                level.LevelsInfo["factor"] = new ArgumentLevelsEditInfo("factor") { Value = value };
                factor.FactorLevels.Add(level);
            }
            scenario.Factors.AddItem(factor);
            scenario.KPIs.AddItem(new KPI("Rows", "Values", ListSortDirection.Ascending) { Expression = new Expression { Text = "Outputs.Values.Rows.Count" } });
            scenario.KPIs.AddItem(new KPI("Sum", "Values", ListSortDirection.Ascending) { Expression = new Expression { Text = "Outputs.Values.Compute('Sum(Value)','')" } });
            ScenarioEngine.Save(Path.Combine(dir, "Fab.vscenario"), scenario);
            var execution = scenario.CreateExecution("Exec");
            execution.Option.EnabledFactorValueList.Add("factor");

            var runs = execution.Run(new TaskService(AppDomain.CurrentDomain.BaseDirectory), new NullProgressMonitor(), TaskIsolation.None);

            Assert.All(runs, run => Assert.True(run.State == RunState.Done, run.ErrorLog));
            Assert.Equal(new[] { 3d, 3d }, runs.Select(run => run.KPIs["Rows"]));
            Assert.Equal(new[] { 12d, 18d }, runs.Select(run => run.KPIs["Sum"]));
            // Each run's result keeps its data where the scenario reads it: the run's <experiment>/Result 0.
            Assert.All(runs, run => Assert.True(File.Exists(Path.Combine(run.Directory, "Run1", "Result 0", "Values.vdat"))));
        }

        [Fact]
        public void ScenarioTaskRunsEachLevelOfAnArgumentFactorIntoItsRunsResult()
        {
            var scenarioPath = Path.Combine(dir, "Projects", "Fab", "Fab.vscenario");
            var scenario = NewScenario(Path.GetDirectoryName(scenarioPath));
            var factor = new TargetBasedFactor("factor", "Arguments") { FactorType = IntegratedFactorType.Argument };
            factor.FactorTargetInfo.TargetValueName = "factor";
            var levels = new Levels { LevelsType = typeof(int) };
            levels.LevelsList.AddRange(new[] { "2", "3" });
            factor.FactorLevels.Add(levels);
            scenario.Factors.AddItem(factor);
            scenario.CreateExecution("Exec").Option.EnabledFactorValueList.Add("factor");
            ScenarioEngine.Save(scenarioPath, scenario);
            var props = new PropertyDictionary { ["#scenario-file"] = scenarioPath, ["#execution-name"] = "Exec" };
            var hostArgs = new Dictionary<string, object> { ["#monitor"] = new NullProgressMonitor(), ["#extended-properties"] = props };

            IRun[] runs;
            using (var task = new ScenarioTask())
            {
                task.Init(new TaskService(dir).CreateContext(hostArgs, new Dictionary<string, object>()));
                task.Run();
                Assert.Null(task.Exception);
                runs = (IRun[])task.Result;
            }

            Assert.Equal(new[] { "2", "3" }, runs.Select(run => run.Factors["factor"]));
            Assert.Equal(new object[] { 2, 3 }, runs.Select(run => ((Run)run).Model.GetExperiment(0).Arguments["factor"]));
            Assert.Equal(new[] { 2, 4, 6 }, ValuesOf(runs[0]));
            Assert.Equal(new[] { 3, 6, 9 }, ValuesOf(runs[1]));
        }
    }
}
