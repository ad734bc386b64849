using System;
using System.Collections.Generic;

namespace Alrizo.JobScheduler
{
    /// <summary>
    /// The job types the scheduler knows, by name. Adding one raises JobTypeAdded with the
    /// JobTypeInfo as sender; deleting one raises JobTypeDeleted with its name as sender.
    /// </summary>
    public partial class SchedulerResources
    {
        private readonly Dictionary<string, JobTypeInfo> jobTypes = new Dictionary<string, JobTypeInfo>();

        public event EventHandler JobTypeAdded;

        public event EventHandler JobTypeDeleted;

        public IDictionary<string, JobTypeInfo> JobTypes
        {
            get { return jobTypes; }
        }

        /// <summary> Adds the job type, or replaces the one of the same name. </summary>
        public void AddJobType(JobTypeInfo jobType)
        {
            if (jobType == null) throw new ArgumentNullException(nameof(jobType));
            lock (jobTypes)
                jobTypes[jobType.Name] = jobType;
            JobTypeAdded?.Invoke(jobType, EventArgs.Empty);
        }

        public bool DeleteJobType(string name)
        {
            bool removed;
            lock (jobTypes)
                removed = jobTypes.Remove(name);
            if (removed)
                JobTypeDeleted?.Invoke(name, EventArgs.Empty);
            return removed;
        }
    }
}
