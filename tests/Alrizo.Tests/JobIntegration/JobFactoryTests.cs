using System;
using Alrizo.JobScheduler;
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
