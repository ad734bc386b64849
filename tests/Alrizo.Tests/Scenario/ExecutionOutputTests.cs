using System;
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
    public class ExecutionOutputTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "scn3-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Fab.vscenario over Fab.vmodel (FactorValuesTask: Values = factor * 1..3), its argument factor 'factor' with
        /// the given levels (Int32), the KPI Sum of the run's Values; runs the execution Exec.
        /// </summary>
        private IRun[] RunScenario(params string[] levelValues)
        {
            Directory.CreateDirectory(dir);
            var task = typeof(FactorValuesTask);
            var model = new ModelEngine("Fab", new TargetDefinition { Title = "FactorValues", AssemblyName = task.Assembly.GetName().Name, TypeName = task.FullName, PrivatePath = Path.GetDirectoryName(task.Assembly.Location) });
            model.LicType = ModelLicType.DataSvc;
            var meta = new DataMetaInfo("Values");
            meta.AddProperty("Value", typeof(int));
            var values = new DataItem("Values") { Options = new OutputItemOptions { Local = true }, MetaInfo = meta };
            values.AddAction(new DataAction("none"));
            values.SetActiveAction();
            model.Outputs.AddItem(values);
            model.AddExperiment("Run1").Arguments["factor"] = 10;
            ModelEngine.Save(Path.Combine(dir, "Fab.vmodel"), model);

            var scenarioPath = Path.Combine(dir, "Fab.vscenario");
            var scenario = new ScenarioEngine(scenarioPath, "Fab");
            var factor = new TargetBasedFactor("factor", "Arguments") { FactorType = IntegratedFactorType.Argument };
            factor.FactorTargetInfo.TargetValueName = "factor";
            var levels = new Levels { LevelsType = typeof(int) };
            levels.LevelsList.AddRange(levelValues);
            factor.FactorLevels.Add(levels);
            scenario.Factors.AddItem(factor);
            scenario.KPIs.AddItem(new KPI("Sum", "Values", ListSortDirection.Ascending) { Expression = new Expression { Text = "Outputs.Values.Compute('Sum(Value)','')" } });
            ScenarioEngine.Save(scenarioPath, scenario);
            var execution = scenario.CreateExecution("Exec");
            execution.Option.EnabledFactorValueList.Add("factor");
            return execution.Run(new TaskService(AppDomain.CurrentDomain.BaseDirectory), new NullProgressMonitor(), TaskIsolation.None);
        }

        [Fact]
        public void DefaultReportOfAnExecutionHoldsEachRunsFactorAndKpis()
        {
            RunScenario("2", "3", "4");

            // Read as the studio reads it: the saved scenario's execution, its output DefaultReport.
            var execution = ScenarioEngine.Load(Path.Combine(dir, "Fab.vscenario")).GetExecution("Exec");
            DataTable report;
            using (var accessor = execution.LocalAccessorFor("DefaultReport", DataStorageType.CustomExecutionOutput))
                report = accessor.QueryTable(null, -1, -1);
            Assert.Equal(new[] { "0 FACTOR factor 2", "0 KPI Sum 12", "1 FACTOR factor 3", "1 KPI Sum 18", "2 FACTOR factor 4", "2 KPI Sum 24" },
                report.Rows.Cast<DataRow>().Select(r => string.Join(" ", r["RUN_INDEX"], r["ITEM_TYPE"], r["ITEM_NAME"], r["ITEM_VALUE"])));
        }

        [Fact]
        public void LevelThatTheArgumentsTypeDoesNotTakeEndsItsRunInError()
        {
            var runs = RunScenario("2", "fast");

            Assert.Equal(RunState.Done, runs[0].State);
            Assert.Equal(RunState.Error, runs[1].State);
            Assert.False(runs[1].IsSuccess);
            Assert.Contains("System.FormatException", runs[1].ErrorLog);
        }
    }
}
