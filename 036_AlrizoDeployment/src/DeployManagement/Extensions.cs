using System;
using System.Linq;
using Alrizo.JobScheduler;
using Alrizo.Task.DeployManagement.DataModel;

namespace Alrizo.Task.DeployManagement
{
    /// <summary>
    /// Records of a job or trigger of the job scheduler for the deploy management service.
    /// </summary>
    public static class Extensions
    {
        public static JobChangeset Convert(this IJobDefinition job, string userID, string comment, ChangeAction action)
        {
            return new JobChangeset
            {
                JobName = job.Key.Name,
                JobGroup = job.Key.Group,
                UserID = userID,
                Description = job.Description,
                JobType = job.JobType,
                Arguments = ToSettings(job.Arguments),
                Action = action,
                Comment = comment,
                ChangeTime = DateTime.Now
            };
        }

        public static TriggerChangeset Convert(this ITrigger trigger, string userID, string comment, ChangeAction action)
        {
            return new TriggerChangeset
            {
                TriggerName = trigger.Key.Name,
                TriggerGroup = trigger.Key.Group,
                UserID = userID,
                Category = trigger.Category,
                Description = trigger.Description,
                TriggerType = trigger.GetType().Name,
                StartTime = trigger.StartTime,
                TargetJob = trigger.JobKey?.ToString(),
                TargetArgSettings = ToSettings(trigger.Arguments),
                FailureJob = trigger.FailureJobKey?.ToString(),
                Action = action,
                Comment = comment,
                ChangeTime = DateTime.Now
            };
        }

        private static string ToSettings(DataDictionary arguments)
        {
            return arguments == null ? string.Empty : string.Join(Environment.NewLine, arguments.Select(kv => kv.Key + "=" + kv.Value));
        }
    }
}
