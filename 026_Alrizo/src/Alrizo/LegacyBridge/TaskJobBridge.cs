using System;
using Alrizo.Task.Framework;
using Alrizo.Task.JobIntergration;
using I = Alrizo.JobScheduler;

namespace Alrizo.LegacyBridge
{
    /// <summary>
    /// Runs the bridge's requests on the job integration's TaskJob. The bridge was written for a TaskJob
    /// made from a job type and a trigger key that executed the bridge's JobExecutionContext; the TaskJob
    /// of Alrizo.Task.JobIntergration runs a task of the task service on the scheduler's
    /// IJobExecutionContext, so the request is turned into one: a one-time trigger and a job definition
    /// that carry its names, times and merged arguments.
    /// </summary>
    internal static class TaskJobBridge
    {
        /// <summary>
        /// The task job of a job type (a target of the working directory's task service), as
        /// TaskJobFactory makes it: the trigger key names the task, which runs without isolation.
        /// </summary>
        public static TaskJob Create(string jobType, string triggerKey)
        {
            var service = new TaskService(Helper.GetWorkingDirectory());
            return new TaskJob(service, service.CreateTask(jobType, triggerKey, TaskIsolation.None));
        }

        /// <summary>
        /// Executes the job on the request's context; the job's result goes to context.Result, and a
        /// process id the task reports (#pid) to processId.
        /// </summary>
        public static void Execute(this TaskJob job, JobExecutionContext context, Action<int> processId)
        {
            var now = DateTime.Now;
            var trigger = new I.SimpleTrigger(context.TriggerKeyName, null, context.JobKeyName ?? context.JobType, null, context.ScheduledFireTime ?? now);
            var definition = new I.JobDefinition(context.JobKeyName ?? context.JobType, context.JobType);
            definition.Arguments.AddRange(context.MergedArguments);
            var fired = new I.TriggerFiredInfo(definition, null, trigger, false, context.FireTime ?? now, context.ScheduledFireTime ?? now, null, null);
            var jobContext = new BridgeExecutionContext(fired, job, context.ExecuteFailureJob);

            ((I.IJob)job).Execute(jobContext);

            context.Result = jobContext.Result;
            if (jobContext.MergedArguments.TryGetValue("#pid", out var pid) && pid is int id)
                processId?.Invoke(id);
        }

        public static void Interrupt(this TaskJob job, bool timeLimited)
        {
            ((I.IJob)job).Interrupt(timeLimited);
        }

        /// <summary>
        /// The scheduler's execution context of one bridged request; it tells whether the request runs a
        /// failure job, which only the scheduler sets on its own contexts.
        /// </summary>
        private class BridgeExecutionContext : I.JobExecutionContext, I.IJobExecutionContext
        {
            private readonly bool _executeFailureJob;

            public BridgeExecutionContext(I.TriggerFiredInfo firedInfo, I.IJob job, bool executeFailureJob)
                : base(null, firedInfo, job, null)
            {
                _executeFailureJob = executeFailureJob;
            }

            bool I.IJobExecutionContext.ExecuteFailureJob => _executeFailureJob;
        }
    }
}
