/*
 * Keeps a job scheduler's job types and a task service's targets in step, and turns fired triggers
 * into jobs. The constructor builds a task service on the working directory and calls Start, which
 * syncs both sides once and then subscribes to the scheduler's job-type add and delete events.
 * Jobs come from the task service, except for "$legacy" types and targets that cannot be created;
 * those go to the wrapped JobFactory. Keyed calls return target binaries, models and scenarios,
 * resolving relative file paths against a private path or the working directory. Dispose detaches
 * the handlers before it disposes the task service.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using Microsoft.Extensions.Logging;
using Alrizo.Common;
using Alrizo.JobScheduler;
using Alrizo.Task.Framework;
using Alrizo.Utility;
using Alrizo.Task.Model;

namespace Alrizo.Task.JobIntergration
{
    /// <summary>
    /// The task service is created and disposed here. The JobFactory's SchedulerResources are only
    /// subscribed to and updated.
    /// </summary>
    [Serializable]
    public class TaskJobFactory : Disposable, IJobFactory
    {
        /// <summary>
        /// Created in the constructor and set to null in Dispose.
        /// </summary>
        private ITaskService taskService;
        /// <summary>
        /// Supplies SchedulerResources for syncing. It also creates "$legacy" jobs and the fallback
        /// failure jobs.
        /// </summary>
        private JobFactory typeFactory;

        /// <summary>
        /// Start runs inside the constructor, so a new instance is already synced and subscribed.
        /// </summary>
        internal TaskJobFactory(JobFactory jobFactory)
        {
            this.typeFactory = jobFactory;
            taskService = new TaskService(Helper.GetWorkingDirectory());
            Start();
        }

        /// <summary>
        /// Handlers are detached only while taskService is still set. Nulling it afterwards makes a
        /// second Dispose skip this block.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.taskService != null)
                {
                    Shutdown();
                    if (taskService is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }
                this.taskService = null;
            }
        }

        /// <summary>
        /// Scan runs before the handlers are attached, so job types that Scan adds do not come back
        /// through SchedulerResources_JobTypeAdded on this instance.
        /// </summary>
        internal void Start()
        {
            Scan();
            this.typeFactory.SchedulerResources.JobTypeAdded += SchedulerResources_JobTypeAdded;
            this.typeFactory.SchedulerResources.JobTypeDeleted += SchedulerResources_JobTypeDeleted;
        }

        /// <summary>
        /// Called by Dispose before taskService is disposed, because it reads taskService.Targets.
        /// </summary>
        internal void Shutdown()
        {
            taskService.Targets.Changed -= new EventHandler(Targets_Changed);
            this.typeFactory.SchedulerResources.JobTypeAdded -= SchedulerResources_JobTypeAdded;
            this.typeFactory.SchedulerResources.JobTypeDeleted -= SchedulerResources_JobTypeDeleted;
        }

        private void Targets_Changed(object sender, EventArgs e)
        {
            Scan();
        }

        /// <summary>
        /// Two passes. The first imports targets the scheduler lacks as job types. The second
        /// rewrites a target for each scheduler job type, including ones just imported.
        /// </summary>
        internal void Scan()
        {
            foreach (TargetDefinition item in taskService.Targets.Definitions)
            {
                // Targets titled "$backup" and "$cola" never become scheduler job types here.
                if (item.Title == "$backup" || item.Title == "$cola")
                {
                    continue;
                }

                if (!typeFactory.SchedulerResources.JobTypes.ContainsKey(item.Title))
                {
                    JobTypeInfo jobType = Helper.ConvertToJobTypeInfo(item);
                    typeFactory.SchedulerResources.AddJobType(jobType);
                }
            }

            // When the targets cannot be modified, only the import pass has any effect.
            if (taskService.Targets is ITargetModification modification)
            {
                foreach (JobTypeInfo jobType in typeFactory.SchedulerResources.JobTypes.Values)
                {
                    TargetDefinition definition = Helper.ConvertToTargetDefinition(jobType);
                    TargetDefinition old = taskService.Targets.GetDefinition(definition.Title);
                    // A target is replaced by deleting it and then adding the new one, so a title
                    // keeps one matching definition instead of two.
                    if (old != null)
                    {
                        modification.Delete(old.Guid);
                    }
                    modification.Add(definition);
                }
            }
        }

        /// <summary>
        /// The event's sender is the added JobTypeInfo itself. Any other sender is ignored.
        /// </summary>
        private void SchedulerResources_JobTypeAdded(object sender, EventArgs e)
        {
            if (taskService.Targets is ITargetModification modification)
            {
                if (sender is JobTypeInfo jobType)
                {
                    TargetDefinition definition = Helper.ConvertToTargetDefinition(jobType);
                    TargetDefinition old = taskService.Targets.GetDefinition(definition.Title);
                    if (old != null)
                    {
                        modification.Delete(old.Guid);
                    }
                    modification.Add(definition);
                }
            }
        }

        /// <summary>
        /// The sender is the deleted job type's title. Other sender types, or an empty title, do
        /// nothing.
        /// </summary>
        private void SchedulerResources_JobTypeDeleted(object sender, EventArgs e)
        {
            if (taskService.Targets is ITargetModification modification)
            {
                if (sender is string jobType)
                {
                    if (!string.IsNullOrEmpty(jobType))
                    {
                        TargetDefinition definition = taskService.Targets.GetDefinition(jobType);
                        if (definition != null)
                        {
                            modification.Delete(definition.Guid);
                        }
                    }
                }
            }
        }

        public IJob Create(TriggerFiredInfo info, IJobScheduler scheduler)
        {
            return CreateJob(info.JobDefinition, info, scheduler);
        }

        /// <summary>
        /// Same path as Create, but driven by the trigger's failure job definition.
        /// </summary>
        public IJob CreateFailureJob(TriggerFiredInfo info, IJobScheduler scheduler)
        {
            return CreateJob(info.FailureJobDefinition, info, scheduler);
        }

        private IJob CreateJob(IJobDefinition jobDef, TriggerFiredInfo info, IJobScheduler scheduler)
        {
            // "$legacy" types skip the task service. The whole trigger info goes to the
            // JobFactory, whose failure job is tried when Create returns null.
            if (jobDef.JobType == "$legacy")
            {
                IJob job = typeFactory.Create(info, scheduler);
                if (job == null)
                {
                    IJob failureJob = typeFactory.CreateFailureJob(info, scheduler);
                    if (failureJob == null)
                    {
                        throw new ArgumentException(
                            $"target '{jobDef.JobType}' not found for '{jobDef.Key}'");
                    }
                    return failureJob;
                }
                return job;
            }

            // The trigger's key, as a string, is passed along with the target name. The task runs
            // with TaskIsolation.None.
            Framework.ITask task = taskService.CreateTask(jobDef.JobType, info.Trigger.Key.ToString(), TaskIsolation.None);
            // A target the task service cannot create falls back to the JobFactory's failure job.
            // The call throws only when that is null too.
            if (task == null)
            {
                IJob job = typeFactory.CreateFailureJob(info, scheduler);
                if (job == null)
                {
                    throw new ArgumentException($"target '{jobDef.JobType}' not found for '{jobDef.Key}'");
                }
                return job;
            }

            TaskJob taskJob = new TaskJob(taskService, task);
            return taskJob;
        }

        /// <summary>
        /// Null jobs and jobs that are not IDisposable are ignored.
        /// </summary>
        public void Destroy(IJob job)
        {
            if (job != null)
            {
                if (job is IDisposable disposable)
                {
                    disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// Unlike Scan, this lists every target, "$backup" and "$cola" included. Each entry is
        /// typed as TaskHost.
        /// </summary>
        public IList<JobTypeInfo> GetJobTypes()
        {
            List<JobTypeInfo> types = new List<JobTypeInfo>();
            foreach (TargetDefinition item in taskService.Targets.Definitions)
            {
                types.Add(new JobTypeInfo
                {
                    Category = item.Category,
                    Name = item.Title,
                    Description = item.Description,
                    Guid = item.Guid.ToString(),
                    Type = typeof(TaskHost)
                });
            }
            return types;
        }

        public byte[] GetJobTypeInfo(string jobKey)
        {
            if (string.IsNullOrEmpty(jobKey))
            {
                throw new ArgumentNullException(nameof(jobKey));
            }

            // A key such as "Import:get-model" splits into the title "Import" and the command
            // "get-model".
            string[] keys = jobKey.Split(new[] { ':' }, StringSplitOptions.None);
            jobKey = keys[0];

            TargetDefinition target = taskService.Targets.GetDefinition(jobKey);
            if (target == null)
            {
                return null;
            }

            // Any command other than "get-model", or a missing model file, yields null instead of
            // the target.
            if (keys.Length > 1)
            {
                if (keys[1] == "get-model")
                {
                    string path = GetModelFileName(target.ExtendedProperties);
                    if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    {
                        ModelEngine model = ModelEngine.Load(path, taskService);
                        return Deflater.Serialize(model);
                    }
                }
                return null;
            }

            // With no command, the result is the target's own binary form, which SetJobTypeInfo
            // accepts.
            return target.ToBinary();
        }

        /// <summary>
        /// The data is a target's binary form, as GetJobTypeInfo returns it; it replaces the target of that title.
        /// </summary>
        public void SetJobTypeInfo(string jobKey, byte[] data)
        {
            if (string.IsNullOrEmpty(jobKey))
            {
                throw new ArgumentNullException(nameof(jobKey));
            }

            // Nothing happens when the targets cannot be modified. The target removed is found by
            // the key's title, not by the title inside the data.
            if (taskService.Targets is ITargetModification modification)
            {
                TargetDefinition definition = TargetDefinition.FromBinary(data);
                TargetDefinition old = taskService.Targets.GetDefinition(jobKey.Split(':')[0]);
                if (old != null)
                {
                    modification.Delete(old.Guid);
                }
                modification.Add(definition);
            }
        }

        /// <summary>
        /// The model file (resolved as the "#model" property is) loaded and packed, or null when it does not exist.
        /// </summary>
        public byte[] GetModel(string modelPath, string privatePath)
        {
            // Uses the same resolution as the "#model" property: rooted paths as given, otherwise
            // relative to privatePath or the working directory.
            string path = GetModelFileName(modelPath, privatePath);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }

            return Deflater.Serialize(ModelEngine.Load(path, taskService));
        }

        /// <summary>
        /// The scenario file loaded and packed, or null when it does not exist.
        /// </summary>
        public byte[] GetScenario(string scenarioPath, string privatePath)
        {
            // Scenario paths are resolved by the same rule as model paths.
            string path = GetModelFileName(scenarioPath, privatePath);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }

            return Deflater.Serialize(Alrizo.Task.Analyzer.ScenarioEngine.Load(path, taskService));
        }

        public void DeleteJobType(string jobKey)
        {
            if (string.IsNullOrEmpty(jobKey))
            {
                throw new ArgumentNullException(nameof(jobKey));
            }

            // Only the part before the first ':' names the target.
            jobKey = jobKey.Split(new[] { ':' }, StringSplitOptions.None)[0];

            if (taskService.Targets is ITargetModification)
            {
                // Every target with that title is deleted, not just the first.
                foreach (TargetDefinition item in taskService.Targets.Definitions)
                {
                    if (item.Title == jobKey)
                    {
                        (taskService.Targets as ITargetModification).Delete(item.Guid);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the key is absent, otherwise the value's string form.
        /// </summary>
        private string Get(IDictionary<string, object> props, string key)
        {
            if (!props.TryGetValue(key, out object value))
            {
                return null;
            }

            return value.ToString();
        }

        /// <summary>
        /// Returns null when the "#model" property is missing or empty. A relative path here
        /// resolves against the working directory.
        /// </summary>
        private string GetModelFileName(IDictionary<string, object> props)
        {
            string path = Get(props, "#model");
            if (!string.IsNullOrEmpty(path))
            {
                return GetModelFileName(path, null);
            }

            return null;
        }

        /// <summary>
        /// No existence check is made here; GetJobTypeInfo, GetModel and GetScenario do that.
        /// </summary>
        private string GetModelFileName(string modelPath, string privatePath)
        {
            if (Path.IsPathRooted(modelPath))
            {
                return modelPath;
            }

            // A non-empty privatePath replaces the working directory as the base.
            string path = Helper.GetWorkingDirectory();
            if (!string.IsNullOrEmpty(privatePath))
            {
                path = privatePath;
            }

            // An empty result from Helpers.CorrectFilePath is returned as null.
            string original = Helpers.CorrectFilePath(modelPath, path);
            if (!string.IsNullOrEmpty(original))
            {
                return original;
            }

            return null;
        }
    }
}
