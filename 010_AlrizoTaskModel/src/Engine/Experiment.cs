using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alrizo.Common;
using Alrizo.Serialization.Compact;
using Alrizo.Task.Framework;

namespace Alrizo.Task.Model
{
    /// <summary>
    /// One experiment of a model: the argument values a run uses and the results of its runs.
    /// A run goes through a <see cref="ModelTask"/>, which loads the model file, runs the model's
    /// target task and saves the new result into the file.
    /// </summary>
    [Serializable]
    public class Experiment : ICompactSerialization
    {
        private string name;
        private Dictionary<string, object> arguments = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
        private List<ExperimentResult> results = new List<ExperimentResult>();

        [NonSerialized] private ModelEngine engine;
        [NonSerialized] private ITask runningTask;

        protected Experiment()
        {
        }

        public Experiment(ModelEngine engine, string name)
        {
            this.engine = engine;
            this.name = name;
        }

        public string Name { get => name; set => name = value; }

        public ModelEngine Engine { get => engine; internal set => engine = value; }

        /// <summary> The argument values of the experiment by name. </summary>
        public Dictionary<string, object> Arguments => arguments;

        public List<ExperimentResult> ResultList => results;

        public int ResultCount => results.Count;

        /// <summary> The results of the experiment's runs, oldest first. </summary>
        public IEnumerable<ExperimentResult> Results => results;

        /// <summary> The result at the index (0 is the oldest). </summary>
        public ExperimentResult GetResult(int index) => results[index];

        /// <summary> Asks the task of the running run to stop. </summary>
        public void StopGracefully() => runningTask?.Stop();

        /// <summary> Ends the task of the running run at once (an isolated task's host process ends with it). </summary>
        public void Kill() => runningTask?.Dispose();

        /// <summary> The folder under which the experiment's results keep their data. </summary>
        public string GetDataFolder()
        {
            return Path.Combine(engine.DataDirectory, name);
        }

        /// <summary>
        /// A new result of this experiment, not yet in <see cref="ResultList"/>, keyed by the index it
        /// takes there ("Result 0" for the first, the folder that the scenario analyzer reads).
        /// </summary>
        public ExperimentResult CreateResult()
        {
            return new ExperimentResult(this, Constants.ResultPrefix + results.Count);
        }

        /// <summary> Removes every result with its data folder. </summary>
        public void ClearResults()
        {
            foreach (var result in results)
                result.DeleteData();
            results.Clear();
        }

        /// <summary> Takes over the run's argument values; '#' keys are run settings and stay out. </summary>
        public void UpdateArguments(IDictionary<string, object> args)
        {
            if (args == null)
                return;
            foreach (var pair in args)
            {
                if (!pair.Key.StartsWith("#", StringComparison.Ordinal))
                    arguments[pair.Key] = pair.Value;
            }
        }

        /// <summary> A copy of the experiment's argument values. </summary>
        protected internal Dictionary<string, object> CopyArguments()
        {
            return new Dictionary<string, object>(arguments, StringComparer.CurrentCultureIgnoreCase);
        }

        /// <summary> The arguments with the given extra arguments put over them. </summary>
        protected internal IDictionary<string, object> InitArguments(IDictionary<string, object> args, IDictionary<string, object> exArgs)
        {
            if (exArgs != null)
            {
                foreach (var pair in exArgs)
                    args[pair.Key] = pair.Value;
            }
            return args;
        }

        public virtual void Assign(Experiment other)
        {
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            arguments.Clear();
            foreach (var pair in other.arguments)
                arguments[pair.Key] = pair.Value;
        }

        #region Run
        public virtual ExperimentResult[] Run(ITaskService taskService, IProgressMonitor monitor, TaskIsolation taskIsolation, bool withLinkModels)
        {
            return Run(taskService, monitor, taskIsolation, withLinkModels, null, false);
        }

        /// <summary>
        /// Runs the experiment once with its arguments and the given extra arguments. With
        /// updateModel the run's arguments become the experiment's and the earlier results are
        /// removed, and the model file is saved before the run.
        /// </summary>
        public virtual ExperimentResult[] Run(ITaskService taskService, IProgressMonitor monitor, TaskIsolation taskIsolation, bool withLinkModels, IDictionary<string, object> exArgs, bool updateModel = false)
        {
            var args = InitArguments(CopyArguments(), exArgs);
            if (updateModel)
            {
                UpdateArguments(args);
                ClearResults();
                ModelEngine.Save(engine.FilePath, engine);
            }
            return new[] { Run(taskService, monitor, args, taskIsolation, withLinkModels, null) };
        }

        /// <summary>
        /// One run: a <see cref="ModelTask"/> for this experiment of the model file runs where the
        /// isolation says (InProcess and None in this process), then the results saved in the file
        /// are read back; the new result is returned (named resultName when given).
        /// </summary>
        protected ExperimentResult Run(ITaskService taskService, IProgressMonitor monitor, IDictionary<string, object> args, TaskIsolation taskIsolation, bool withLinkModels, string resultName)
        {
            if (taskService == null)
                throw new ArgumentNullException(nameof(taskService));
            if (string.IsNullOrEmpty(engine.FilePath))
                throw new InvalidOperationException("The model must be saved to a file before it runs.");

            var props = new PropertyDictionary();
            props.Set(KnownKeys.ModelFile, engine.FilePath);
            props.Set(KnownKeys.Experiment, name);
            props.Set(KnownKeys.WorkingDirectory, engine.ModelDirectory);
            var contextArgs = new Dictionary<string, object>
            {
                [KnownKeys.ExtendedProperties] = props,
                [ModelKeys.Monitor] = monitor
            };

            var modelTaskType = typeof(ModelTask);
            var info = new TaskInfo(name, modelTaskType.Assembly.FullName, modelTaskType.FullName, null,
                Path.GetDirectoryName(modelTaskType.Assembly.Location), engine.TargetDefinition?.BaseLibraryVersion, null,
                taskIsolation == TaskIsolation.InProcess ? TaskIsolation.None : taskIsolation);

            int before = results.Count;
            using (var context = taskService.CreateContext(contextArgs, new Dictionary<string, object>(args ?? new Dictionary<string, object>())))
            using (var task = TaskHost.Create(info))
            {
                task.Init(context);
                if (task.Exception != null)
                    throw new TaskExecutionException(task.Exception.Message, task.Exception);
                runningTask = task;
                try
                {
                    task.Run();
                }
                finally
                {
                    runningTask = null;
                }
                if (task.Exception != null)
                    throw new TaskExecutionException(task.Exception.Message, task.Exception);
            }

            // The task saved the model file with the new result; take the file's results over.
            var saved = ModelEngine.Load(engine.FilePath).GetExperiment(name);
            if (saved != null)
            {
                results = saved.results;
                foreach (var result in results)
                    result.Parent = this;
            }
            var last = results.Count > 0 ? results[results.Count - 1] : null;
            if (last != null && !string.IsNullOrEmpty(resultName) && results.Count > before)
                last.Name = resultName;
            return last;
        }
        #endregion

        void ICompactSerialization.Serialize(SerializationArchive archive) => Serialize(archive);

        void ICompactSerialization.Deserialize(DeserializationArchive archive) => Deserialize(archive);

        protected virtual void Serialize(SerializationArchive archive)
        {
            archive.WriteVersion(1, 0, 0, 0);
            archive.Write(name, true);
            archive.WriteDictionary(arguments);
            archive.WriteCompacts(results);
        }

        protected virtual void Deserialize(DeserializationArchive archive)
        {
            archive.ReadVersion();
            name = archive.ReadString(true);
            var values = archive.ReadDictionary<object>();
            arguments = new Dictionary<string, object>(values ?? new Dictionary<string, object>(), StringComparer.CurrentCultureIgnoreCase);
            results = archive.ReadCompacts<ExperimentResult>() ?? new List<ExperimentResult>();
            foreach (var result in results)
                result.Parent = this;
        }

        public override string ToString() => name;
    }
}
