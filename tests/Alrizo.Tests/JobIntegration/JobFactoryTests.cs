using System;
using System.Collections.Generic;
using Alrizo.JobScheduler;
using Alrizo.Task.Framework;
using Alrizo.Task.JobIntergration;
using Xunit;

namespace Alrizo.Tests.JobIntegration
{
    public class JobFactoryTests
    {
        public class CountingJob : IJob
        {
            public void Execute(IJobExecutionContext context) { }
            public void Interrupt(bool timeLimited) { }
        }

        private static TriggerFiredInfo Firing(string jobType)
        {
            var trigger = new SimpleTrigger("t", null, "j", null, DateTime.Now);
            return new TriggerFiredInfo(new JobDefinition("j", jobType), null, trigger, false, DateTime.Now, DateTime.Now, null, null);
        }

        [Fact]
        public void AJobTypeRegisteredInTheSchedulerResourcesIsCreatedByTheJobFactory()
        {
            var resources = new SchedulerResources();
            object added = null;
            resources.JobTypeAdded += (s, e) => added = s;
            var jobType = new JobTypeInfo(Guid.NewGuid().ToString(), "counting", "Tests", typeof(CountingJob), "counts");
            resources.AddJobType(jobType);
            var factory = new JobFactory(resources);

            Assert.Same(jobType, added);
            Assert.IsType<CountingJob>(factory.Create(Firing("counting"), null));
            Assert.Null(factory.Create(Firing("unknown"), null));
        }

        private class FailingContextService : ITaskService
        {
            public ITargetManager Targets => null;
            public ITaskExecutionContext CreateContext(IDictionary<string, object> contextArgs, IDictionary<string, object> taskArgs)
                => throw new InvalidOperationException("no context");
            public ITask CreateTask(string jobType, string key, TaskIsolation isolation) => null;
            public string FixPath(string path, IDictionary<string, object> props) => path;
        }

        private class IdleTask : ITask
        {
            public object Result => null;
            public Exception Exception => null;
            public Alrizo.Task.Framework.TaskStatus Status => default;
            public void Init(ITaskExecutionContext context) { }
            public void Run() { }
            public void Stop() { }
            public object Command(string[] args) => null;
            public void Reset() { }
            public void Step() { }
            public void Pause() { }
            public void Dispose() { }
        }

        [Fact]
        public void ATaskJobWhoseContextCannotBeMadeFails()
        {
            IJob job = new TaskJob(new FailingContextService(), new IdleTask());
            var context = new JobExecutionContext(null, Firing("task"), job, null);

            Assert.Throws<JobExecutionException>(() => job.Execute(context));
        }

        [Fact]
        public void AFileArgumentOfAJobTypeComesBackFromItsTargetDefinition()
        {
            var jobType = new JobTypeInfo(Guid.NewGuid().ToString(), "import", "Tests", typeof(CountingJob), "reads a file");
            jobType.Arguments.Add(new ArgumentInfo("Files", "input", "input", ArgumentType.FileName, "in.csv", "*.csv", ""));

            var back = Helper.ConvertToJobTypeInfo(Helper.ConvertToTargetDefinition(jobType));

            var argument = Assert.Single(back.Arguments);
            Assert.Equal(ArgumentType.FileName, argument.Type);
            Assert.Equal("*.csv", argument.Range);
        }
    }
}
