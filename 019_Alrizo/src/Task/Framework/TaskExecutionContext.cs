using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;
using Alrizo.Common;

namespace Alrizo.Task.Framework
{
    /// <summary>
    /// The context that <see cref="TaskService.CreateContext"/> builds. It travels to a child
    /// process with the task, without the cancellation token; the child makes its own service.
    /// </summary>
    [Serializable]
    public class TaskExecutionContext : ITaskExecutionContext, ISerializable
    {
        private readonly Dictionary<string, object> _values;
        private readonly Dictionary<string, object> _arguments;
        [NonSerialized]
        private ITaskService _service;
        [NonSerialized]
        private CancellationToken _cancellationToken;

        public TaskExecutionContext(ITaskService service, IDictionary<string, object> contextArgs, IDictionary<string, object> taskArgs)
        {
            _service = service;
            _values = contextArgs != null ? new Dictionary<string, object>(contextArgs) : new Dictionary<string, object>();
            _arguments = taskArgs != null ? new Dictionary<string, object>(taskArgs) : new Dictionary<string, object>();
        }

        protected TaskExecutionContext(SerializationInfo info, StreamingContext context)
        {
            _values = (Dictionary<string, object>)info.GetValue("values", typeof(Dictionary<string, object>)) ?? new Dictionary<string, object>();
            _arguments = (Dictionary<string, object>)info.GetValue("arguments", typeof(Dictionary<string, object>)) ?? new Dictionary<string, object>();
            // The child process gets a task service of the same application folder.
            var applicationPath = info.GetString("applicationPath");
            if (applicationPath != null)
                _service = new TaskService(applicationPath);
        }

        /// <summary> Writes the values, the arguments and the task service's application folder. </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("values", _values);
            info.AddValue("arguments", _arguments);
            info.AddValue("applicationPath", (_service as TaskService)?.ApplicationPath);
        }

        public IDictionary<string, object> Arguments => _arguments;

        public ITaskService Service => _service;

        public IProgressMonitor Monitor => Get<IProgressMonitor>("#monitor", null);

        public bool Scheduled => Get("#scheduled", false);

        public string TriggerName => Get<string>("#trigger-name", null);

        public DateTime FireTime => Get("#fired-time", DateTime.MinValue);

        public DateTime ScheduledTime => Get("#scheduled-time", FireTime);

        public CancellationToken CancellationToken
        {
            get => _cancellationToken;
            set => _cancellationToken = value;
        }

        public T Get<T>(string key, T defaultValue)
        {
            if (!_values.TryGetValue(key, out var value) && !_arguments.TryGetValue(key, out value))
                return defaultValue;
            return Helpers.ConvertValue(value, defaultValue);
        }

        public void Set(string key, object value) => _values[key] = value;

        public bool Remove(string key) => _values.Remove(key);

        public IDictionary<string, object> AllValues() => new Dictionary<string, object>(_values);

        public IDictionary<string, object> GetExtendedProperties()
            => Get<IDictionary<string, object>>("#extended-properties", null) ?? new Dictionary<string, object>();

        public void Dispose()
        {
            _values.Clear();
        }
    }
}
