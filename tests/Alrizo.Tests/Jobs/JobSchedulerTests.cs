using System;
using System.IO;
using Alrizo.JobScheduler;
using Xunit;

namespace Alrizo.Tests.Jobs
{
    /// <summary>
    /// The Jobs tests set the application-data folder and the current directory of the process, so
    /// they run alone, after the tests that run in parallel.
    /// </summary>
    [CollectionDefinition("Jobs application data", DisableParallelization = true)]
    public class JobsApplicationDataCollection
    {
    }

    /// <summary>
    /// The job store keeps its file under the application-data folder; each test points that folder
    /// at a fresh temporary one.
    /// </summary>
    [Collection("Jobs application data")]
    public class JobSchedulerTests : IDisposable
    {
        private readonly string dataDir = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N"));
        private readonly string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public JobSchedulerTests()
        {
            Directory.CreateDirectory(dataDir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dataDir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
            Directory.Delete(dataDir, true);
        }

        private static JobStore NewStore()
        {
            var store = new JobStore();
            store.Initialize(null);
            return store;
        }

        private static SimpleTrigger StoreJobWithTrigger(JobStore store, int repeatCount)
        {
            store.StoreJob(new JobDefinition("report", "daily", "send-mail"), false, true);
            var trigger = new SimpleTrigger("every-second", "daily", "report", "daily", DateTime.Now, null, repeatCount, TimeSpan.FromSeconds(1));
            trigger.ComputeFirstFireTime();
            store.StoreTrigger(trigger, false, true);
            return trigger;
        }

        private static int FireAll(JobStore store)
        {
            int fired = 0;
            while (true)
            {
                var due = store.AcquireNextTriggers(DateTime.Now.AddDays(1), 1, TimeSpan.Zero);
                if (due.Count == 0)
                {
                    return fired;
                }
                fired += store.TriggersFired(due).Count;
            }
        }

        [Fact]
        public void SimpleTriggerFiresOncePlusItsRepeatCount()
        {
            var store = NewStore();
            StoreJobWithTrigger(store, 2);

            Assert.Equal(3, FireAll(store));
        }

        [Fact]
        public void PausedTriggerDoesNotFire()
        {
            var store = NewStore();
            var trigger = StoreJobWithTrigger(store, 2);

            store.PauseTrigger(trigger.Key);

            Assert.Equal(0, FireAll(store));
            Assert.Equal(TriggerState.Paused, store.GetTriggerState(trigger.Key));
        }

        [Fact]
        public void JobStoreSavesAndReloadsJobAndTrigger()
        {
            var store = NewStore();
            StoreJobWithTrigger(store, 5);

            var reloaded = NewStore();

            var job = reloaded.RetrieveJob(new GroupedName("report", "daily"));
            var trigger = (SimpleTrigger)reloaded.RetrieveTrigger(new GroupedName("every-second", "daily"));
            Assert.Equal("send-mail", job.JobType);
            Assert.Equal(new GroupedName("report", "daily"), trigger.JobKey);
            Assert.Equal(5, trigger.RepeatCount);
            Assert.Equal(TimeSpan.FromSeconds(1), trigger.RepeatInterval);
        }

        [Fact]
        public void SchedulerIsPublishedOverRemoting()
        {
            var scheduler = new JobScheduler.JobScheduler(new SchedulerResources { JobStore = NewStore() }, TimeSpan.Zero, TimeSpan.Zero);
            scheduler.AddJob(new JobDefinition("report", "daily", "send-mail"), false);
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var channelName = "jobs-" + port;
            scheduler.Bind("JobScheduler", "tcp", channelName, port);
            try
            {
                var remote = (IJobScheduler)Activator.GetObject(typeof(IJobScheduler), "tcp://127.0.0.1:" + port + "/JobScheduler");

                Assert.Contains("daily", remote.GetJobGroups());
            }
            finally
            {
                scheduler.Unbind();
                System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(System.Runtime.Remoting.Channels.ChannelServices.GetChannel(channelName));
            }
        }

        [Fact]
        public void SchedulerTakesJobsAfterAPauseThatInterruptsAndItsResume()
        {
            var scheduler = new JobScheduler.JobScheduler(new SchedulerResources { JobStore = NewStore() }, TimeSpan.Zero, TimeSpan.Zero);
            scheduler.AddJob(new JobDefinition("report", "daily", "send-mail"), false);
            var trigger = new SimpleTrigger("every-second", "daily", "report", "daily", DateTime.Now, null, 2, TimeSpan.FromSeconds(1));
            scheduler.ScheduleJob(trigger);

            Assert.True(scheduler.Pause(new[] { trigger.Key }, false, true));
            scheduler.Resume();

            scheduler.AddJob(new JobDefinition("backup", "daily", "copy-files"), false);
            Assert.Equal(TriggerState.Normal, scheduler.GetTriggerState(trigger.Key));
        }

        [Fact]
        public void AdminPasswordMatchesOnlyTheOneLastSet()
        {
            var scheduler = new JobScheduler.JobScheduler(new SchedulerResources { JobStore = NewStore() }, TimeSpan.Zero, TimeSpan.Zero);
            scheduler.ChangeAdminPassword("<default-admin-password>", "night-shift");

            scheduler.MatchAdminPassword("night-shift");
            Assert.Throws<JobSchedulerException>(() => scheduler.MatchAdminPassword("day-shift"));
        }

        [Fact]
        public void MonthlyTriggerFiresOnlyInItsMonthsAndNotBeforeItsStart()
        {
            // Every day of February, from 2026-02-01 at 08:00.
            var trigger = new MonthlyTrigger("february", "", "report", "", new DateTime(2026, 2, 1, 8, 0, 0), null, MonthsOfTheYear.February, null);

            Assert.Equal(new DateTime(2026, 2, 1, 8, 0, 0), trigger.GetFireTimeAfter(new DateTime(2026, 1, 10)));
            Assert.Equal(new DateTime(2027, 2, 1, 8, 0, 0), trigger.GetFireTimeAfter(new DateTime(2026, 2, 28, 9, 0, 0)));
        }

        [Fact]
        public void CronTriggerSkipsToTheNextWeekday()
        {
            var trigger = new CronTrigger("open", "", "report", "", new DateTime(2026, 1, 1), null, "0 30 9 ? * MON-FRI");

            // 2026-01-02 is a Friday.
            Assert.Equal(new DateTime(2026, 1, 5, 9, 30, 0), trigger.GetFireTimeAfter(new DateTime(2026, 1, 2, 10, 0, 0)));
        }
    }
}
