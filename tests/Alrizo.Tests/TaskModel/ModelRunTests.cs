using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using Alrizo.DataActions;
using Alrizo.DataActions.Metadata;
using Alrizo.Task.Framework;
using Alrizo.Task.Model;
using Xunit;

namespace Alrizo.Tests.TaskModel
{
    /// <summary>
    /// The model's task: reads the Parts input, computes Total = Qty * Price * factor (an
    /// experiment argument) and writes the Totals output.
    /// </summary>
    public class LineTotalTask : ITask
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

    public class ModelRunTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "tm-" + Guid.NewGuid().ToString("N"));

        public ModelRunTests()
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
        /// The small model the tests build (Totals.vmodel): one experiment "Run1" (factor = 10)
        /// whose task reads Parts from parts.csv and writes Totals to totals.csv.
        /// </summary>
        internal static string BuildModel(string dir)
        {
            File.WriteAllText(Path.Combine(dir, "parts.csv"), "Id,Qty,Price\r\n1,2,3\r\n2,5,4\r\n");
            var task = typeof(LineTotalTask);
            var model = new ModelEngine("Totals", new TargetDefinition
            {
                Title = "LineTotals",
                AssemblyName = task.Assembly.GetName().Name,
                TypeName = task.FullName,
                PrivatePath = Path.GetDirectoryName(task.Assembly.Location)
            });
            model.LicType = ModelLicType.DataSvc;
            model.Inputs.AddItem(CsvItem("Parts", Path.Combine(dir, "parts.csv"), false, new InputItemOptions(), "Id", "Qty", "Price"));
            model.Outputs.AddItem(CsvItem("Totals", Path.Combine(dir, "totals.csv"), true, new OutputItemOptions(), "Id", "Total"));
            model.AddExperiment("Run1").Arguments["factor"] = 10;
            var path = Path.Combine(dir, "Totals.vmodel");
            ModelEngine.Save(path, model);
            return path;
        }

        internal static (int exitCode, string output) RunSilent(params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VSilent.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output + error.Result);
            }
        }

        [Fact]
        public void SavedModelLoadsAndRunsItsExperimentInVSilent()
        {
            var path = BuildModel(dir);

            var loaded = ModelEngine.Load(path);
            Assert.Equal("Totals", loaded.Name);
            Assert.Equal(10, loaded.GetExperiment("Run1").Arguments["factor"]);
            Assert.Equal(ModelLicType.DataSvc, ModelEngine.LoadHeader(path));

            var (exitCode, output) = RunSilent("\"" + path + "\"", "-exp:Run1");

            Assert.True(exitCode == 0, output);
            Assert.Equal("Id,Total" + Environment.NewLine + "1,60" + Environment.NewLine + "2,200" + Environment.NewLine,
                File.ReadAllText(Path.Combine(dir, "totals.csv")));
            // The run's result is saved in the model.
            var result = Assert.Single(ModelEngine.Load(path).GetExperiment("Run1").ResultList);
            Assert.NotEqual(DateTime.MinValue, result.EndTime);
        }

        [Fact]
        public void ModelInputDataIsKeptInTheModelsInputsFolder()
        {
            var path = BuildModel(dir);

            using (var accessor = ModelEngine.Load(path).LocalAccessorFor("Parts"))
                Assert.Equal(Path.Combine(dir, "Totals.Inputs"), accessor.DataDirectory);
        }

        [Fact]
        public void UpdateModelKeepsTheArgumentFileValuesInTheModel()
        {
            var path = BuildModel(dir);
            var argFile = Path.Combine(dir, "run.args");
            File.WriteAllText(argFile, "factor=3\r\n");

            var (exitCode, output) = RunSilent("\"" + path + "\"", "-args:\"" + argFile + "\"", "-updateModel");

            Assert.True(exitCode == 0, output);
            Assert.Contains("1,18", File.ReadAllText(Path.Combine(dir, "totals.csv")));
            var experiment = ModelEngine.Load(path).GetExperiment("Run1");
            Assert.Equal("3", experiment.Arguments["factor"]);
            Assert.Single(experiment.ResultList);
        }

        [Fact]
        public void MissingExperimentNameGivesTheProgramsMessage()
        {
            var path = BuildModel(dir);

            var (exitCode, output) = RunSilent("\"" + path + "\"", "-exp:Nope");

            Assert.Contains("experiment 'Nope' not found", output);
            Assert.NotEqual(0, exitCode);
            Assert.False(File.Exists(Path.Combine(dir, "totals.csv")));
        }
    }
}
