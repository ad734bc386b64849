using System;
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

namespace Alrizo.Tests.Analyzer
{
    /// <summary>
    /// The model's task of the scenario tests: writes Totals = Qty * Price * factor for the Parts
    /// input, factor being the experiment's argument.
    /// </summary>
    public class FactorTotalTask : ITask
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
                var inputs = context.Get<IInputLayer>("#inputs", null);
                var outputs = context.Get<IOutputLayer>("#outputs", null);
                int factor = Convert.ToInt32(context.Arguments["factor"]);
                var totals = outputs.GetSchema("Totals");
                foreach (DataRow part in inputs.QueryTable("Parts", null).Rows)
                    totals.Rows.Add(part["Id"], (int)part["Qty"] * (int)part["Price"] * factor);
                Result = outputs.Save("Totals", totals, null);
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

    public class ScenarioRunTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "scn-" + Guid.NewGuid().ToString("N"));

        public ScenarioRunTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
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
        /// Totals.vmodel in the scenario folder: one experiment (factor = 1) whose task reads
        /// parts.csv and writes the Totals output.
        /// </summary>
        private void BuildModel()
        {
            File.WriteAllText(Path.Combine(dir, "parts.csv"), "Id,Qty,Price\r\n1,2,3\r\n2,5,4\r\n");
            var task = typeof(FactorTotalTask);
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
            ModelEngine.Save(Path.Combine(dir, "Totals.vmodel"), model);
        }

        [Fact]
        public void ScenarioWithTwoParameterValuesGivesOneResultPerValue()
        {
            BuildModel();
            var scenarioPath = Path.Combine(dir, "Lines.vscenario");
            var scenario = new ScenarioEngine(scenarioPath, "Totals");
            var factor = new IntegratedFactor("factor", "Arguments") { FactorType = IntegratedFactorType.ArgumentSet };
            foreach (var value in new[] { "10", "20" })
            {
                var level = new SetLevels(value);
                level.LevelsInfo["factor"] = new ArgumentLevelsEditInfo("factor") { Value = value };
                factor.FactorLevels.Add(level);
            }
            scenario.Factors.AddItem(factor);
            // A KPI whose expression names no target (the Expression() constructor) is saved with the scenario.
            scenario.KPIs.AddItem(new KPI("Three", "Checks", System.ComponentModel.ListSortDirection.Ascending) { Expression = new Expression { Text = "1 + 2" } });
            ScenarioEngine.Save(scenarioPath, scenario);
            var execution = scenario.CreateExecution("Exec");
            execution.Option.BaseModelRunType = BaseModelRunType.Skip;
            execution.Option.EnabledFactorValueList.Add("factor");

            var runs = execution.Run(new TaskService(AppDomain.CurrentDomain.BaseDirectory), new NullProgressMonitor(), TaskIsolation.None);

            Assert.Equal(2, runs.Length);
            Assert.All(runs, run => Assert.True(run.State == RunState.Done, run.ErrorLog));
            Assert.Equal(new[] { "10", "20" }, runs.Select(run => run.Factors["factor"]));
            Assert.All(runs, run => Assert.Equal(3d, run.KPIs["Three"]));
            // Each run ran its own copy of the model with its factor value, and has its own result.
            Assert.Equal(new object[] { "10", "20" }, runs.Select(run => ModelEngine.Load(run.ModelPath).GetExperiment(0).Arguments["factor"]));
            Assert.All(runs, run => Assert.Single(ModelEngine.Load(run.ModelPath).GetExperiment(0).ResultList));
            // The execution saved the scenario with its runs.
            var loaded = ScenarioEngine.Load(scenarioPath);
            Assert.Equal("factor", Assert.Single(loaded.Factors.Values).Name);
            Assert.Equal("1 + 2", Assert.Single(loaded.KPIs.Values).Expression.Text);
            Assert.Equal(new[] { "10", "20" }, loaded.GetExecution("Exec").Runs.Select(run => run.Factors["factor"]));
            // The runs ran one after the other; the shared output file holds the last run's totals.
            Assert.Equal("Id,Total" + Environment.NewLine + "1,120" + Environment.NewLine + "2,400" + Environment.NewLine, File.ReadAllText(Path.Combine(dir, "totals.csv")));
        }

        [Fact]
        public void ExecutionOptionAssignedTwiceOrThroughItsDictionaryKeepsItsValues()
        {
            var source = new ExecutionOption();
            source.CustomExecutionOptions["retries"] = 3;
            var copy = new ExecutionOption();

            copy.Assign(source);
            copy.Assign(source);
            copy.Assign(source.ToDictionary());

            Assert.Equal(3, copy.CustomExecutionOptions["retries"]);
            Assert.Empty(copy.InputSaveList);
        }
    }
}
