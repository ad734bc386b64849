using System;
using System.Collections.Generic;
using System.IO;

namespace Alrizo.Task.Framework
{
    /// <summary>
    /// The task service of an application folder: the target definitions of its Targets folder,
    /// and the tasks and contexts made from them.
    /// </summary>
    public class TaskService : ITaskService
    {
        private readonly string _applicationPath;
        private readonly TargetManager _targets;

        public TaskService(string applicationPath)
        {
            _applicationPath = applicationPath ?? throw new ArgumentNullException(nameof(applicationPath));
            _targets = new TargetManager(applicationPath, null);
        }

        public ITargetManager Targets => _targets;

        public string ApplicationPath => _applicationPath;

        public ITaskExecutionContext CreateContext(IDictionary<string, object> contextArgs, IDictionary<string, object> taskArgs)
        {
            return new TaskExecutionContext(this, contextArgs, taskArgs);
        }

        /// <summary>
        /// The job type is the definition's title, or its Guid; the key names the task. An unknown
        /// job type throws.
        /// </summary>
        public ITask CreateTask(string jobType, string key, TaskIsolation isolation)
        {
            var definition = Targets.GetDefinition(jobType);
            if (definition == null && Guid.TryParse(jobType, out var guid))
                definition = Targets.GetDefinition(guid);
            if (definition == null)
                throw new TaskExecutionException("Unknown job type '" + jobType + "'.");

            var info = new TaskInfo(definition)
            {
                Name = key,
                Mode = isolation,
                PrivatePath = FixPath(definition.PrivatePath, null)
            };
            return TaskHost.Create(info);
        }

        public string FixPath(string path, IDictionary<string, object> props)
        {
            if (string.IsNullOrEmpty(path))
                return path;
            var folder = props != null && props.TryGetValue(KnownKeys.WorkingDirectory, out var dir) && dir is string s && s.Length > 0
                ? s
                : _applicationPath;
            return Helpers.CorrectFilePath(path, folder);
        }
    }
}
