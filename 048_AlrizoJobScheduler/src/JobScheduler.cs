using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;

using Alrizo.Task.Model;

using Alrizo.Collections;
using Alrizo.Text;

using Alrizo.Licensing;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Alrizo.JobScheduler
{
    public class JobScheduler : MarshalByRefObject, IJobScheduler
    {
        #region fields
        private Random random = new Random();

        private object lockObject = new object();

        private readonly SchedulerEvents events = new SchedulerEvents();

        private readonly SchedulerContext context = new SchedulerContext();

        private bool signalOnSchedulingChange = true;

        private IDictionary<string, JobExecutionContext> executingJobs
            = new Dictionary<string, JobExecutionContext>();

        private readonly HashSet<GroupedName> readyDelployJobs = new HashSet<GroupedName>();

        [NonSerialized]
        private readonly List<object> holdToPreventGC = new List<object>(5);

        private Logging.ILog log = Logging.LogManager.GetLog("General");

        private readonly static FileVersionInfo versionInfo;

        private SchedulerResources sres;
        private JobThreadPool threadPool;
        private volatile bool closed;
        private volatile bool shuttingDown;
        private DateTime? initialStart = null;
        private bool boundRemotely;
        private SchedulerThread schedThread;
        private int numJobsFired;

        private const string DefaultAdminPassword = "<default-admin-password>";
        private const string AdminPasswordFile = "password.dat";
        private const string SetupRegistryKey = @"Software\CYNOTEC\Alrizo\Setup";

        private const string MODEL_JOB_TYPE = "$model";
        private const string MODEL = "model-file";
        private const string PRIVATE_PATH = "#privatePath";
        private const string WORKING_DIR = "workingDirectory";
        #endregion

        #region constructors
        static JobScheduler()
        {
            versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetAssembly(typeof(JobScheduler)).Location);
        }

        public JobScheduler(SchedulerResources sres, TimeSpan idleWaitTime, TimeSpan dbRetryInterval)
        {
            threadPool = new JobThreadPool();
            if (sres.ThreadPoolSize != null)
            {
                threadPool.ThreadCount = (int)sres.ThreadPoolSize;
            }
            this.sres = sres;
            this.schedThread = new SchedulerThread(this, sres);
            if (idleWaitTime > TimeSpan.Zero)
            {
                this.schedThread.IdleWaitTime = idleWaitTime;
            }
            if (dbRetryInterval > TimeSpan.Zero)
            {
                this.schedThread.DbFailureRetryInterval = dbRetryInterval;
            }
            this.DbRetryInterval = dbRetryInterval;

            this.sres.JobStore.Initialize(this);

            InitializePlugins();
            this.log.InfoFormat("Job Scheduler v.{0} created.", this.Version);
        }
        #endregion

        public string Version
        {
            get { return JobScheduler.versionInfo.FileVersion; }
        }

        internal Logging.ILog Logger
        {
            get { return log; }
        }

        #region implements IRemotableRemotableJobScheduler
        /// <summary>
        /// Clears (deletes!) all scheduling data - all Jobs, Triggers and Calendars.
        /// </summary>
        /// <throws>  SchedulerException </throws>
        public void Clear()
        {
            ValidateState();

            sres.JobStore.Clear();

            RaiseUnscheduled(null);
        }


        /// <summary> <para>
        /// Schedule the given <see cref="Trigger{TJob}" /> with the
        /// <see cref="Job" /> identified by the <see cref="Trigger{TJob}" />'s settings.
        /// </para>
        /// </summary>
        /// <returns>
        /// The first time the <see cref="Trigger{TJob}" /> will fire.
        /// </returns>
        /// <throws>  SchedulerException </throws>
        public virtual DateTime ScheduleJob(IJobDefinition jobDefinition, ITrigger trigger)
        {
            ValidateState();

            if (jobDefinition == null)
            {
                throw new JobSchedulerException("jobDefinition cannot be null");
            }

            if (trigger == null)
            {
                throw new JobSchedulerException("trigger cannot be null");
            }

            if (jobDefinition.Key == null)
            {
                throw new JobSchedulerException("Job's key cannot be null");
            }

            if (string.IsNullOrEmpty(jobDefinition.JobType))
            {
                throw new JobSchedulerException("Job's class cannot be null");
            }

            TriggerBase trig = (TriggerBase)trigger;

            if (trig.JobKey == null)
            {
                trig.JobKey = jobDefinition.Key;
            }
            else if (!trig.JobKey.Equals(jobDefinition.Key))
            {
                throw new JobSchedulerException("Trigger does not reference given job!");
            }

            trig.Validate();

            DateTime? ft = trig.InitializeFireTime();
            if (!ft.HasValue)
            {
                throw new JobSchedulerException(string.Format("Based on configured schedule, the given trigger '{0}' will never fire.", trigger.Key));
            }

            sres.JobStore.StoreJob(jobDefinition, false, true);
            sres.JobStore.StoreTrigger(trig, false, true);

            RaiseJobAdded(jobDefinition);
            if (trig.Enabled)
            {
                NotifySchedulingChange(trigger.GetNextFireTime());
                RaiseScheduled(trigger);
            }
            else
            {
                this.PauseTrigger(trigger.Key);
            }

            return ft.Value;
        }


        /// <summary> <para>
        /// Add the given <see cref="Trigger{TJob}" />  to the <see cref="Scheduler" />,
        /// and associate it with an existing <see cref="Job" />.
        /// </para>
        /// 
        /// <para>
        /// If the given <see cref="Trigger{TJob}" /> then it's next fire time is computed.
        /// </para>
        /// </summary>
        /// <returns> 
        /// The first time the <see cref="Trigger{TJob}" /> will fire.
        /// 	</returns>
        /// <throws>  SchedulerException </throws>
        public virtual DateTime ScheduleJob(ITrigger trigger)
        {
            ValidateState();

            if (trigger == null)
            {
                throw new JobSchedulerException("Trigger cannot be null");
            }

            TriggerBase trig = (TriggerBase)trigger;

            trig.Validate();

            DateTime? ft = trig.InitializeFireTime();
            if (!(trigger is TriggerDependentTrigger) && !ft.HasValue)
            {
                throw new JobSchedulerException(string.Format("Based on configured schedule, the given trigger '{0}' will never fire.", trigger.Key));
            }

            sres.JobStore.StoreTrigger(trig, false, true);

            if (trig.Enabled)
            {
                NotifySchedulingChange(trigger.GetNextFireTime());
                RaiseScheduled(trigger);
            }
            else
            {
                this.PauseTrigger(trigger.Key);
            }

            return (trigger is TriggerDependentTrigger) ? DateTime.MaxValue : ft.Value;
        }

        /// <summary>
        /// Add the given <code>{@link Job}</code> to the
        /// <code>Scheduler</code> - with no associated <code>{@link Trigger}</code>.
        /// </summary>
        /// <param name="jobDefinition">
        /// The <code>Job</code> to be added.
        /// </param>
        /// <param name="replace">
        /// If <code>true</code> and a <code>Job</code> with the same name already
        /// exists, it will be replaced.
        /// </param>
        /// <throws>  SchedulerException </throws>. 
        /// <seealso cref="StoreDurably" />
        public virtual void AddJob(IJobDefinition jobDefinition, bool replace)
        {
            ValidateState();
            CheckModelLicType(jobDefinition);

            sres.JobStore.StoreJob(jobDefinition, replace, true);
            NotifySchedulingChange(null);
            RaiseJobAdded(jobDefinition);
        }

        private void CheckModelLicType(IJobDefinition definition)
        {
            if (definition.JobType != MODEL_JOB_TYPE) return;

            object modelPathObject;
            if (!definition.Arguments.TryGetValue(MODEL, out modelPathObject)) return;
            var modelPath = modelPathObject.ToString();

            object privatePathObject;
            if (!Path.IsPathRooted(modelPath) && definition.Arguments.TryGetValue(PRIVATE_PATH, out privatePathObject))
            {
                var privatePath = privatePathObject.ToString();
                if (Path.IsPathRooted(privatePath))
                {
                    modelPath = Path.Combine(privatePath, modelPath);
                }
                else
                {
                    string wd = System.Configuration.ConfigurationManager.AppSettings[WORKING_DIR];
                    if (string.IsNullOrEmpty(wd))
                        wd = AppDomain.CurrentDomain.BaseDirectory;

                    modelPath = Path.Combine(Path.Combine(wd, privatePath), modelPath);
                }
            }


            var licType = ModelEngine.LoadHeader(modelPath);
            if (licType == ModelLicType.DontCare) return;
            if (LicenseHelper.License == null) return;

            foreach (var lic in LicenseHelper.License.Client.Split(','))
            {
                string type = lic.Split(' ')[0];
                if (licType.ToString().ToUpper() == type.ToUpper())
                {
                    return;
                }
            }

            throw new Exception(string.Format("invalid license! can't load file '{0}' that built from {1} Studio.", modelPath, licType.ToString()));
        }

        private string NewTriggerId()
        {
            long id = NextLong();
            if (id < 0L)
            {
                id = -id;
            }

            return "MT_" + Convert.ToString(id, System.Globalization.CultureInfo.InvariantCulture);
        }

        private long NextLong()
        {
            long value = random.Next();
            value = (value << 32) + random.Next();
            if (random.Next(-1, 1) < 0)
            {
                return -value;
            }

            return value;
        }

        public bool IsReadyToDeploy(GroupedName triggerKey)
        {
            return readyDelployJobs.Contains(triggerKey);
        }

        public void ReadyToDeploy(IList<GroupedName> jobKeys)
        {
            foreach (var key in jobKeys)
            {
                var triggers = this.GetTriggersOfJob(key);
                foreach (var item in triggers)
                {
                    readyDelployJobs.Add(item.Key);
                }
            }
        }

        public void DoneDeploy(IList<GroupedName> jobKeys)
        {
            foreach (var key in jobKeys)
            {
                var triggers = this.GetTriggersOfJob(key);
                foreach (var item in triggers)
                {
                    readyDelployJobs.Remove(item.Key);
                }
            }
        }

        /// <summary>
        /// Delete the identified <code>Job</code> from the <code>Scheduler</code> -
        /// and any associated <code>Triggers</code>.
        /// </summary>
        /// <returns> <code>true</code> if the Job was found and deleted.</returns>
        /// <exception cref="JobSchedulerException">
        /// </exception>
        public virtual bool DeleteJob(GroupedName jobKey)
        {
            ValidateState();
            bool result = false;

            foreach (ITrigger trig in this.GetTriggersOfJob(jobKey))
            {
                if (!this.UnscheduleJob(trig.Key))
                {
                    throw new JobSchedulerException("Unable to unschedule trigger [" + trig.Key + "] while deleting job [" + jobKey + "]");
                }
                result = true;
            }

            result = sres.JobStore.RemoveJob(jobKey) || result;
            if (result)
            {
                NotifySchedulingChange(null);
                RaiseJobDeleted(jobKey);
            }

            return result;
        }

        /// <summary>
        /// Delete the identified <code>IJob</code>s from the <code>Scheduler</code> -
        /// and any associated <code>{@link Trigger}</code>s.
        /// </summary>
        /// <param name="jobKeys">The jobs to be deleted.</param>
        /// <returns> <code>true</code> if all of the Jobs were found and deleted, else
        /// <code>false</code> if one or more were not deleted.</returns>
        /// <exception cref="JobSchedulerException">
        /// </exception>
        public bool DeleteJobs(IList<GroupedName> jobKeys)
        {
            ValidateState();
            bool result = sres.JobStore.RemoveJobs(jobKeys);
            NotifySchedulingChange(null);
            foreach (GroupedName key in jobKeys)
            {
                RaiseJobDeleted(key);
            }
            return result;
        }

        /// <summary>
        /// Add the given <code>IJob</code> to the <code>Scheduler</code>, and
        /// associate the given <code>ITrigger</code> with it.
        /// If the given <code>Trigger</code> has already been stored, a
        /// SchedulerException will be thrown.
        /// </summary>
        /// <param name="jobsAndTriggers"></param>
        /// <param name="replace"></param>
        /// <exception cref="JobSchedulerException">
        /// if the Job or Trigger cannot be added to the Scheduler, or
        /// there is an internal Scheduler error. 
        /// </exception>
        public void ScheduleJobs(IDictionary<IJobDefinition, ISet<ITrigger>> jobsAndTriggers, bool replace)
        {
            this.ValidateState();

            foreach (IJobDefinition job in jobsAndTriggers.Keys)
            {
                if (job != null)
                {
                    ISet<ITrigger> triggers = jobsAndTriggers[job];

                    if (triggers != null)
                    {
                        foreach (var trig in triggers.Cast<TriggerBase>())
                        {
                            trig.JobKey = job.Key;
                            trig.Validate();
                            DateTime? ft = trig.InitializeFireTime();
                            if (!ft.HasValue)
                            {
                                throw new JobSchedulerException(string.Format("Based on configured schedule, the given trigger '{0}' will never fire.", trig.Key));
                            }
                        }
                    }
                }
            }

            sres.JobStore.StoreJobsAndTriggers(jobsAndTriggers, replace);

            NotifySchedulingChange(null);

            foreach (IJobDefinition job in jobsAndTriggers.Keys)
            {
                RaiseJobAdded(job);
            }
        }

        /// <summary>
        /// Add the given <see cref="IJobDefinition"/> and <see cref="Trigger{TJob}"/>s to the <see cref="Scheduler"/>.
        /// </summary>
        /// <exception cref="JobSchedulerException">
        /// if the <see cref="IJobDefinition"/> or <see cref="Trigger{TJob}"/>s cannot be added to the <see cref="Scheduler"/>, or
        /// there is an internal Scheduler error. 
        /// </exception>
        public void ScheduleJob(IJobDefinition jobDefinition, ISet<ITrigger> triggersForJob, bool replace)
        {
            var triggersAndJobs = new Dictionary<IJobDefinition, ISet<ITrigger>>();
            triggersAndJobs.Add(jobDefinition, triggersForJob);
            ScheduleJobs(triggersAndJobs, replace);
        }

        /// <summary>
        /// Delete the identified <code>ITrigger</code> from the <code>Scheduler</code>.
        /// </summary>
        /// <returns> <code>true</code> if the Trigger was found and deleted.</returns>
        /// <exception cref="SchedulerException">
        /// </exception>
        public bool UnscheduleJobs(IList<GroupedName> triggerKeys)
        {
            ValidateState();
            bool result = sres.JobStore.RemoveTriggers(triggerKeys);
            NotifySchedulingChange(null);
            foreach (GroupedName key in triggerKeys)
            {
                RaiseUnscheduled(key);
            }
            return result;
        }

        /// <summary>
        /// Delete the identified <code>ITrigger</code> from the <code>Scheduler</code>.
        /// </summary>
        /// <returns> <code>true</code> if the Trigger was found and deleted.</returns>
        /// <exception cref="SchedulerException">
        /// </exception>
        public virtual bool UnscheduleJob(GroupedName triggerKey)
        {
            ValidateState();

            if (sres.JobStore.RemoveTrigger(triggerKey))
            {
                NotifySchedulingChange(null);
                RaiseUnscheduled(triggerKey);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Remove the indicated <code>ITrigger</code> from the scheduler, and
        /// schedule a new <code>Trigger</code> in its place.
        /// </summary>
        /// <param name="triggerKey">The <code>Trigger</code> to be replaced and removed.</param>
        /// <param name="newTrigger">
        /// The new <code>Trigger</code> to be stored.
        /// </param>
        /// <returns> 
        /// The first time that the replaced <code>ITrigger</code>'s associated <code>Job</code> will fire.
        /// </returns>
        /// <exception cref="SchedulerException">
        /// if the old <code>ITrigger</code> is not found, the new one cannot
        /// be validated, or there is an internal Scheduler error.</exception>
        public virtual DateTime? RescheduleJob(GroupedName triggerKey, ITrigger newTrigger)
        {
            ValidateState();
            if (triggerKey == null)
            {
                throw new ArgumentException("triggerKey cannot be null");
            }

            if (newTrigger == null)
            {
                throw new ArgumentException("newTrigger cannot be null");
            }

            TriggerBase trig = (TriggerBase)newTrigger;
            if (GetTrigger(triggerKey) == null)
            {
                return null;
            }

            trig.Validate();
            DateTime? ft = trig.InitializeFireTime();
            if (!ft.HasValue && !(newTrigger is TriggerDependentTrigger))
            {
                throw new JobSchedulerException(string.Format("Based on configured schedule, the given trigger '{0}' will never fire.", trig.Key));
            }

            if (sres.JobStore.ReplaceTrigger(triggerKey, trig))
            {
                RaiseUnscheduled(triggerKey);

                if (newTrigger.Enabled)
                {
                    NotifySchedulingChange(newTrigger.GetNextFireTime());
                    RaiseScheduled(newTrigger);
                }
                else
                {
                    this.PauseTrigger(newTrigger.Key);
                }
            }
            else
            {
                return null;
            }

            return ft;
        }

        /// <summary>
        /// Trigger the identified <code>{@link IJobDetail}</code> immediately.
        /// Also, employ given <see cref="JobDataDictionary" /> to each trigger in following order,
        /// </summary>
        /// 1. cloned <see cref="JobDataDictionary"/> from previous trigger
        /// 2. <see cref="JobDataDictionary"/> for <see cref="J:Job"/>
        /// 3. <see cref="data"/>
        /// 
        /// <see cref="jobKey"/>
        /// <exception cref="JobSchedulerException">
        /// </exception>
        public virtual void TriggerJob(GroupedName jobKey)
        {
            TriggerJob(jobKey, (DataDictionary)null);
        }

        /// <summary>
        /// Trigger the identified <code>IJobDetail</code> immediately.
        /// Also, employ given <see cref="JobDataDictionary"/> to a trigger.
        /// <seealso cref="data"/>
        /// <exception cref="JobSchedulerException">
        /// </exception>
        /// </summary>
        public virtual void TriggerJob(GroupedName jobKey, DataDictionary data)
        {
            ValidateState();

            var trig = new SimpleTrigger(NewTriggerId(), "", jobKey.Name, jobKey.Group, SystemTime.Now(), null, 0, TimeSpan.Zero);
            trig.ComputeFirstFireTime();
            if (data != null)
            {
                trig.Arguments = data;
            }

            bool collision = true;
            while (collision)
            {
                try
                {
                    this.sres.JobStore.StoreTrigger(trig, false, true);
                    collision = false;
                }
                catch (ObjectAlreadyExistsException)
                {
                    trig.Key = new GroupedName(NewTriggerId(), "");
                }
            }

            this.NotifySchedulingChange(trig.GetNextFireTime());
            RaiseScheduled(trig);
        }

        public void TriggerJob(TriggerBase trig)
        {
            ValidateState();

            trig.InitializeFireTime();

            bool collision = true;
            while (collision)
            {
                try
                {
                    this.sres.JobStore.StoreTrigger(trig, false, true);
                    collision = false;
                }
                catch (ObjectAlreadyExistsException)
                {
                    trig.Key = new GroupedName(NewTriggerId(), "");
                }
            }

            this.NotifySchedulingChange(trig.GetNextFireTime());
            RaiseScheduled(trig);
        }

        /// <summary>
        /// Pause the <code>{@link ITrigger}</code> with the given name.
        /// <exception cref="JobSchedulerException"></exception>
        /// </summary>
        public virtual void PauseTrigger(GroupedName triggerKey)
        {
            ValidateState();

            sres.JobStore.PauseTrigger(triggerKey);
            NotifySchedulingChange(null);
            RaiseTriggerPaused(triggerKey);
        }

        /// <summary>
        /// Resume (un-pause) the <code>{@link ITrigger}</code> with the given name.
        /// <para>
        /// If the <code>Trigger</code> missed one or more fire-times, then the
        /// <code>Trigger</code>'s misfire instruction will be applied.
        /// </para>
        /// <exception cref="JobSchedulerException"></exception>
        /// </summary>
        public virtual void ResumeTrigger(GroupedName triggerKey)
        {
            ValidateState();

            sres.JobStore.ResumeTrigger(triggerKey);
            NotifySchedulingChange(null);
            RaiseTriggerResumed(triggerKey);
        }

        /// <summary>
        /// Get the names of all known <code>IJob</code> groups.
        /// <exception cref="JobSchedulerException"></exception>
        /// </summary>
        public virtual IList<string> GetJobGroups()
        {
            ValidateState();
            return sres.JobStore.GetJobGroups();
        }

        /// <summary>
        /// Get the names of all of the <code>IJob</code>s.
        /// </summary>
        /// <exception cref="JobSchedulerException">
        /// </exception>
        public virtual ISet<GroupedName> GetJobKeys(Predicate<string> match)
        {
            ValidateState();
            if (match == null)
            {
                return sres.JobStore.GetJobKeys("");
            }

            return sres.JobStore.GetJobKeys(match);
        }

        /// <summary>
        /// Get the names of all of the <code>IJob</code>s in the
        /// given group.
        /// </summary>
        /// <exception cref="JobSchedulerException">
        /// </exception>
        public virtual ISet<GroupedName> GetJobKeys(string group)
        {
            ValidateState();
            return sres.JobStore.GetJobKeys(group);
        }

        /// <summary>
        /// Get all <code>{@link Trigger}</code> s that are associated with the
        /// identified <code>{@link IJob}</code>.
        /// <exception cref="JobSchedulerException"></exception>
        /// </summary>
        public virtual IList<ITrigger> GetTriggersOfJob(GroupedName jobKey)
        {
            ValidateState();
            return sres.JobStore.GetTriggersForJob(jobKey);
        }

        /// <summary>
        /// Get the names of all known <code>{@link ITrigger}</code> groups.	
        /// <exception cref="JobSchedulerException"></exception>
        /// </summary>
        public virtual IList<string> GetTriggerGroups()
        {
            ValidateState();
            return sres.JobStore.GetTriggerGroups();
        }

        /// <summary>
        /// Get the names of all of the <code>{@link ITrigger}s</code>.
        /// <exception cref="JobSchedulerException"></exception>
        /// </summary>
        public virtual ISet<GroupedName> GetTriggerKeys(Predicate<string> match)
        {
            ValidateState();
            if (match == null)
            {
                return sres.JobStore.GetTriggerKeys("");
            }

            return sres.JobStore.GetTriggerKeys(match);
        }


        /// <summary>
        /// Get the names of all of the <see cref="TTrigger"/>s in the
        /// given group.
        /// <para>
        /// If there are no registered groups, an empty list is returned.
        /// </para>
        /// </summary>
        /// <exception cref="JobSchedulerException">
        /// </exception>
        public virtual ISet<GroupedName> GetTriggerKeys(string group)
        {
            ValidateState();
            return sres.JobStore.GetTriggerKeys(group);
        }

        /// <summary>
        /// Get the <see cref="IJob"/> instance definition identified by the given <see cref="GroupedName"/>.
        /// </summary>
        public virtual IJobDefinition GetJobDefinition(GroupedName jobKey)
        {
            ValidateState();
            return sres.JobStore.RetrieveJob(jobKey);
        }

        /// <summary>
        /// Get the <see cref="TTrigger"/> instance identified by the given <see cref="GroupedName"/>.
        /// </summary>        
        public virtual ITrigger GetTrigger(GroupedName triggerKey)
        {
            ValidateState();
            return sres.JobStore.RetrieveTrigger(triggerKey);
        }


        /// <summary>
        /// Determine whether a <see cref="IJob"/> with the given identifier already 
        /// exists within the <see cref="Scheduler"/>.
        /// </summary>
        public bool ContainsJob(GroupedName jobKey)
        {
            ValidateState();
            return sres.JobStore.ContainsJob(jobKey);
        }

        /// <summary>
        /// Determine whether a <see cref="TTrigger"/> with the given identifier already 
        /// exists within the <see cref="Scheduler"/>.
        /// </summary>
        public bool ContainsTrigger(GroupedName triggerKey)
        {
            ValidateState();
            return sres.JobStore.ContainsTrigger(triggerKey);
        }

        /// <summary>
        /// Get the current state of the identified <see cref="TTrigger"/>.
        /// </summary>
        public virtual TriggerState GetTriggerState(GroupedName triggerKey)
        {
            ValidateState();
            return sres.JobStore.GetTriggerState(triggerKey);
        }

        #region Misc Job Type Manipulation API

        public virtual IList<JobTypeInfo> GetJobTypes()
        {
            ValidateState();
            return sres.JobFactory.GetJobTypes();
        }

        /// <summary>
        /// get unmanaged job type information
        /// </summary>
        /// <param name="jobType"></param>
        /// <returns></returns>
        public virtual byte[] GetJobTypeInfo(string jobType)
        {
            ValidateState();
            return sres.JobFactory.GetJobTypeInfo(jobType);
        }

        /// <summary>
        /// add unmanaged job assembly information
        /// </summary>
        /// <param name="jobType"></param>
        /// <param name="data"></param>
        public virtual void SetJobTypeInfo(string jobType, byte[] data)
        {
            ValidateState();
            sres.JobFactory.SetJobTypeInfo(jobType, data);
        }

        /// <summary>
        /// delete unmanaged job assembly information
        /// </summary>
        /// <param name="jobType"></param>
        public virtual void DeleteJobType(string jobType)
        {
            ValidateState();
            sres.JobFactory.DeleteJobType(jobType);
        }

        #endregion

        /// <summary>
        /// 로그 IO 최적화
        /// </summary>
        /// <param name="triggerKey"></param>
        /// <returns></returns>
        public virtual TaskEvent[] GetTaskEventLog(string triggerKey)
        {
            ValidateState();

            TaskEventLog evLog = new TaskEventLog(Environment.MachineName, triggerKey);
            TaskEventEnumerator enumerator = evLog.GetEnumerator() as TaskEventEnumerator;

            var events = new List<TaskEvent>();
            while (enumerator.MoveNext())
            {
                var evt = enumerator.Current;
                events.Add(evt);
            }

            return events.ToArray();
        }

        /// <summary>
        /// get model file
        /// </summary>
        /// <param name="modelPath"></param>
        /// <returns></returns>
        public virtual byte[] GetModel(string modelPath, string privatePath)
        {
            ValidateState();

            return this.sres.JobFactory.GetModel(modelPath, privatePath);
        }

        /// <summary>
        /// get scenario file
        /// </summary>
        /// <param name="scenarioPath"></param>
        /// <returns></returns>
        public virtual byte[] GetScenario(string scenarioPath, string privatePath)
        {
            ValidateState();

            return this.sres.JobFactory.GetScenario(scenarioPath, privatePath);
        }
        #endregion

        #region implements IJobScheduler
        /// <summary>
        /// Returns the name of the <code>IScheduler</code>.
        /// </summary>
        /// <exception cref="JobSchedulerException">
        /// </exception>
        public virtual string SchedulerName
        {
            get { return sres.Name; }
        }


        /// <summary>
        /// Returns the instance Id of the <code>IScheduler</code>.
        /// </summary>
        /// <exception cref="JobSchedulerException">
        /// </exception>
        public virtual string SchedulerInstanceId
        {
            get { return sres.InstanceId; }
        }


        /// <summary>
        /// Return an object that can be used to set and retrieve the
        /// context for this <code>Scheduler</code>.
        /// </summary>
        public virtual SchedulerContext Context
        {
            get { return context; }
        }

        public virtual IJobSchedulerEvents Events
        {
            get { return events; }
        }

        /// <summary>
        /// Gets the job factory.
        /// </summary>
        /// <returns>An instance of the currently set job factory.</returns>
        public IJobFactory JobFactory
        {
            get { return sres.JobFactory; }
        }


        /// <summary>
        /// Get a reference to the scheduler's JobStore.  
        /// </summary>
        /// <remarks>
        /// The JobStore is responsible for persisting Job/Trigger data.
        /// </remarks>
        /// <see cref="RAMJobStore"/>
        /// <see cref="AdoJobStore"/>
        public IJobStore JobStore
        {
            get { return sres.JobStore; }
        }


        /// <summary>
        /// Get a reference to the scheduler's thread pool.  
        /// </summary>
        /// <remarks>
        /// The thread pool is responsible for executing jobs as trigger times are reached.
        /// </remarks>
        /// <see cref="JobThreadPool"/>
        public IThreadPool ThreadPool
        {
            get { return threadPool; }
        }

        /// <summary>
        /// Get the size of the scheduler's thread pool
        /// </summary>
        /// <see cref="JobThreadPool"/>
        public virtual int ThreadPoolSize
        {
            get { return threadPool.PoolSize; }
        }


        /// <summary>
        /// Has the <see cref="Scheduler"/> been shutdown?
        /// </summary>
        /// <remarks>
        /// Shutdown returns a scheduler to a state in which it may not be restarted.
        /// The scheduler rarely is shutdown, but may be important for a long-lived
        /// scheduler on which you would like to perform maintenance tasks.
        /// </remarks>
        public virtual bool IsShutdown
        {
            get { return closed; }
        }

        /// <summary>
        /// Is the <see cref="Scheduler" /> in the process of being stopped.  
        /// </summary>
        /// <remarks>
        /// This may return true while the scheduler is still
        /// processing running jobs.
        /// </remarks>
        /// <see cref="IsShutdown" />
        public virtual bool IsShuttingDown
        {
            get { return shuttingDown; }
        }

        /// <summary>
        /// Has the <see cref="Scheduler"/> been started?
        /// </summary>
        /// <value> <code>true</code> if the <see cref="Scheduler"/> is
        /// in a running mode. </value>
        /// <remarks>
        /// Note: Scheduler.Start() sets this property to true, and Scheduler.Standby() sets it to false.  However, it
        /// does NOT return true if the Scheduler is in the process of starting or if it was started and
        /// not Shutdown().
        /// </remarks>
        public virtual bool IsStarted
        {
            get { return !shuttingDown && !closed && !InStandbyMode && initialStart != null; }
        }

        /// <summary>
        /// If true, signal the scheduling change event whenever fire events occur as jobs <br/>
        /// are put into the jobstore.<br/>
        /// </summary>
        /// <remarks>
        /// Typically, this property is not
        /// modified by anyone but the SchedulerThread. The SchedulerThread sets
        /// it to false while firing a group of jobs so that signalling of trigger
        /// changes can be done at once after all triggers that should fire a 
        /// group of jobs are determined; triggers that will fire after a
        /// previous one compared by <see cref="IComparable&lt;Trigger&gt;.CompareTo"/>
        /// will not be found by the SchedulerThread and thus
        /// would not changed with the jobs being fired. However, they will
        /// be updated in the JobStore.  So batch changes of triggers should be 
        /// signalled as well.
        /// </remarks>
        public virtual bool SignalOnSchedulingChange
        {
            get { return signalOnSchedulingChange; }
            set { this.signalOnSchedulingChange = value; }
        }

        /// <summary>
        /// Is the scheduler in standby mode? 
        /// If its true, jobs are not executed.
        /// </summary>
        public virtual bool InStandbyMode
        {
            get { return schedThread.Paused; }
        }

        /// <summary>
        /// Returns a list of those <see cref="IJobExecutionContext"/> s that are
        /// currently executing.
        /// <para>
        /// The scheduler keeps track of all running jobs - those that have been
        /// scheduled, but do not have the
        /// <see cref="IStatefulJob">Stateful</see>
        /// property set.
        /// This method provides a snapshot of the set that was executing when
        /// the request was processed.
        /// </para>
        /// </summary>
        public IList<IJobExecutionContext> GetCurrentlyExecutingJobs()
        {
            lock (lockObject)
            {
                return new List<IJobExecutionContext>(executingJobs.Values.Where(x => x.Trigger != null));
            }
        }

        public ISet<GroupedName> GetCurrentlyExecutingKeys(bool isJob)
        {
            var executingKeySet = new HashSet<GroupedName>();

            lock (lockObject)
            {
                executingKeySet.AddRange(executingJobs.Values.Where(x => x.Trigger != null).Select(x => isJob ? x.JobDefinition.Key : x.Trigger.Key).ToArray());
            }

            return executingKeySet;
        }

        public bool IsCurrentlyExecuting(GroupedName triggerKey)
        {
            if (triggerKey == null)
            {
                throw new ArgumentNullException("triggerKey");
            }

            if (IsReadyToDeploy(triggerKey))
            {
                return true;
            }

            JobExecutionContext[] ctx;

            lock (lockObject)
            {
                ctx = executingJobs.Values.ToArray();
            }

            foreach (JobExecutionContext cur in ctx)
            {
                if (cur.Trigger != null && cur.Trigger.Key.Equals(triggerKey))
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsCurrentlyExecutingWithTime(GroupedName triggerKey, DateTime fireTime)
        {
            if (triggerKey == null)
            {
                throw new ArgumentNullException("triggerKey");
            }

            JobExecutionContext[] ctx;

            lock (lockObject)
            {
                ctx = executingJobs.Values.ToArray();
            }

            foreach (JobExecutionContext cur in ctx)
            {
                if (cur.Trigger != null)
                {
                    DateTime dt = cur.ScheduledFireTime.Value;
                    dt = dt.AddTicks(-(dt.Ticks % TimeSpan.TicksPerSecond));   // lower resolution to 1 sec

                    if (cur.Trigger.Key.Equals(triggerKey) && dt == fireTime)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the number of jobs currently executing.
        /// </summary>
        /// <value> The jobs currently executing. </value>
        public int NumJobsCurrentlyExecuting
        {
            get
            {
                lock (lockObject)
                {
                    return executingJobs.Count;
                }
            }
        }

        /// <summary>
        /// Gets the time the scheduler was first started.
        /// </summary>
        /// <value> The first start time, or <c>null</c> if it has not been started.
        /// </value>
        public virtual DateTime? RunningSince
        {
            get { return initialStart; }
        }

        /// <summary>
        /// Gets the numer or jobs executed.
        /// </summary>
        /// <value> The numer or jobs executed. </value>
        public virtual int NumJobsExecuted
        {
            get { return numJobsFired; }
        }

        public TimeSpan DbRetryInterval { get; private set; }
        #endregion

        #region Start, Shutdown.. methods

        [System.Security.SecurityCritical]
        public override Object InitializeLifetimeService()
        {
            // Returning null designates an infinite non-expiring lease. 
            return null;
        }

        public virtual void AddNoGCObject(object obj)
        {
            holdToPreventGC.Add(obj);
        }

        public virtual bool RemoveNoGCObject(object obj)
        {
            return holdToPreventGC.Remove(obj);
        }


        /// <summary>
        /// Starts the <code>IScheduler</code>'s threads that fire <code>{@link ITrigger}
        /// s</code>.
        /// </summary>
        /// <throws>  SchedulerException </throws>
        /// <summary>
        /// if <code>shutdown()</code> has been called, or there is an
        /// error within the <code>IScheduler</code>.
        /// </summary>
        public virtual void Start()
        {
            if (!CheckLicense()) return;

            CheckStartable();

            OnStarting();

            if (initialStart == null)
            {

                schedThread.Start();

                initialStart = SystemTime.Now();

                threadPool.Initialize();

                sres.JobStore.Start();

                this.StartPlugins();
            }
            else
            {
                sres.JobStore.SchedulerResumed();
            }

            schedThread.TogglePause(false);

            log.Info(string.Format("Scheduler {0} started.", sres.GetUniqueIdentifier()));

            OnStarted();
        }

        /// <summary>
        /// Starts the <code>IScheduler's</code> threads that fire <code>{@link ITrigger}
        /// s</code>, but only after the given delay.
        /// </summary>
        public void StartDelayed(TimeSpan delay)
        {
            if (!CheckLicense()) return;

            CheckStartable();

            var starter = new DelayStarter(this, delay, log);
            var t = new Thread(new ThreadStart(starter.Run));
            t.IsBackground = true;
            t.Start();
        }

        private void CheckStartable()
        {
            if (this.shuttingDown || this.closed)
            {
                throw new JobSchedulerException("The Scheduler cannot be restarted after Shutdown() has been called.");
            }
        }

        class DelayStarter
        {
            private readonly JobScheduler scheduler;
            private readonly TimeSpan delay;
            private readonly Logging.ILog log;

            public DelayStarter(JobScheduler scheduler, TimeSpan delay, Logging.ILog logger)
            {
                this.scheduler = scheduler;
                this.delay = delay;
                this.log = logger;
            }

            public void Run()
            {
                try
                {
                    Thread.Sleep(delay);
                }
                catch (ThreadInterruptedException)
                {
                }

                try
                {
                    scheduler.Start();
                }
                catch (JobSchedulerException jse)
                {
                    log.Error("Unable to start secheduler after startup delay.", jse);
                }
            }
        }
        #endregion

        #region check licnese
        private bool CheckLicense()
        {
            if (LicenseHelper.License == null)
            {
                try
                {
                    LicenseHelper.VerifyLicense(null, "server", null);
                }
                catch (LicensingException) { }
            }

            if (LicenseHelper.License == null)
            {
                this.Logger.Info("The Scheduler cannot be start. license expired or not found!");
                return false;
            }

            return true;
        }
        #endregion

        #region implements javadocs.Scheduler
        /// <summary>
        /// Temporarily halts the <code>IScheduler</code>'s firing of <code>IJobs</code>.
        /// <para>
        /// When <code>start()</code> is called (to bring the scheduler out of standby),
        /// all trigger misfire instructions will be ignored; thus, when the scheduler
        /// is transitioned from standby mode to started mode, the 
        /// <see cref="ITrigger">Trigger</see>
        /// s that were paused will pick up where they left off as if nothing had changed.  However, because all misfire
        /// instructions are ignored, when the scheduler is resumed, it will not fire any trigger that has missed it's fire
        /// time.  If you need to fire those missed jobs, then instead of putting the scheduler in standby mode, you
        /// should shutdown the scheduler.  
        /// </para>
        /// </summary>
        /// <see cref="MisfireInstruction" />
        public virtual void Standby()
        {
            if (!initialStart.HasValue)
            {
                return;
            }

            schedThread.TogglePause(true);

            log.Info(string.Format("Scheduler {0} paused.", sres.GetUniqueIdentifier()));

            this.OnInStandbyModeChanged();
        }

        /// <summary>
        /// Halts the <code>IScheduler's</code> firing of <code>{@link ITrigger}s</code>,
        /// and cleans up all resources associated with the Scheduler.
        /// </summary>
        /// <remarks>
        /// The scheduler can not be re-started.
        /// </remarks>
        public virtual void Shutdown()
        {
            Shutdown(false);
        }

        /// <summary>
        /// Halts the <code>IScheduler's</code> firing of <code>{@link ITrigger}s</code>,
        /// and cleans up all resources associated with the Scheduler.
        /// </summary>
        /// <remarks>
        /// The scheduler can not be re-started.
        /// </remarks>
        /// <param name="waitForJobsToComplete">if <see langword="true"/>, the scheduler will not allow this method to return
        /// until all currently executing jobs have completed.</param>
        public virtual void Shutdown(bool waitForJobsToComplete)
        {
            // prevent re-entry
            if (shuttingDown || closed) return;

            shuttingDown = true;

            log.Info(string.Format("Scheduler {0} shutting down.", sres.GetUniqueIdentifier()));
            Standby();

            schedThread.Halt();

            OnShuttingdown();

            if (
                (sres.InterruptJobsOnShutdown && !waitForJobsToComplete) ||
                (sres.InterruptJobsOnShutdownWithWait & waitForJobsToComplete)
                )
            {
                InterruptExecutingJobs();
            }

            this.threadPool.Shutdown(waitForJobsToComplete);

            if (waitForJobsToComplete)
            {
                while (NumJobsCurrentlyExecuting > 0)
                {
                    try
                    {
                        Thread.Sleep(100);
                    }
                    catch (ThreadInterruptedException)
                    {
                    }
                }
            }

            try
            {
                this.schedThread.Join();
            }
            catch (ThreadInterruptedException)
            {
            }

            // Scheduler thread may have be waiting for the fire time of an acquired
            //  trigger and need time to release the trigger once halted, so make sure
            //  the thread is dead before continuing to shutdown the job store.

            closed = true;

            ShutdownPlugins();

            sres.JobStore.Shutdown();

            holdToPreventGC.Clear();

            OnShutdown();

            log.Info(string.Format("Scheduler {0} Shutdown complete.",
                                   sres.GetUniqueIdentifier()));
        }

        private void InterruptExecutingJobs()
        {
            // interrupt jobs that are still running
            foreach (IJobExecutionContext job in GetCurrentlyExecutingJobs())
            {
                try
                {
                    job.Interrupt(false);
                }
                catch (Exception ex)
                {
                    log.WarnFormat(
                        "Encountered error when interrupting job {0} during shutdown: {1}", job.JobDefinition.Key, ex);
                }
            }
        }
        #endregion

        #region Pause & Resume
        private PauseInfo pauseInfo;

        private class PauseInfo
        {
            public List<GroupedName> Triggers;

            public bool Interrupt;
        }

        public bool Pause(GroupedName[] keys, bool isJob, bool interrupt)
        {
            if (pauseInfo != null && pauseInfo.Triggers.Count > 0)
            {
                return false;
            }

            List<GroupedName> triggers = new List<GroupedName>();
            if (isJob)
            {
                foreach (var key in keys)
                {
                    IList<ITrigger> list = this.JobStore.GetTriggersForJob(key);
                    triggers.AddRange(list.Select(x => x.Key));
                }
            }
            else
            {
                triggers.AddRange(keys);
            }

            if (interrupt)
            {
                this.Standby();
                if (sres.InterruptJobsOnShutdown)
                {
                    InterruptExecutingJobs();
                }
            }

            lock (lockObject)
            {
                for (int i = 0; i < triggers.Count; i++)
                {
                    var key = triggers[i];
                    var trigger = this.JobStore.RetrieveTrigger(key);
                    if (trigger.Enabled)
                    {
                        this.JobStore.PauseTrigger(key);
                    }
                    else
                    {
                        triggers.RemoveAt(i--);
                    }
                }

                pauseInfo = new PauseInfo { Triggers = triggers, Interrupt = interrupt };
            }

            return true;
        }

        public void Resume()
        {
            if (pauseInfo == null) return;

            lock (lockObject)
            {
                var interrupt = pauseInfo.Interrupt;

                foreach (var key in pauseInfo.Triggers)
                {
                    this.JobStore.ResumeTrigger(key);
                }

                if (interrupt)
                {
                    this.Start();
                }

                pauseInfo = null;
            }
        }
        #endregion

        #region States And Validations

        /// <summary>
        /// Validates whether the current state of the scheduler allows a job to be scheduled.
        /// </summary>
        public virtual void ValidateState()
        {
            if (IsShutdown)
            {
                throw new JobSchedulerException("The Scheduler has been Shutdown.");
            }
        }

        public virtual void MatchAdminPassword(string password)
        {
            var file = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Alrizo.JobScheduler.JobStore.ALRIZO_PATH), AdminPasswordFile);
            if (password != (File.Exists(file) ? File.ReadAllText(file) : DefaultAdminPassword))
            {
                throw new JobSchedulerException("The admin password does not match.");
            }
        }

        public virtual void ChangeAdminPassword(string password, string newPassword)
        {
            MatchAdminPassword(password);
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Alrizo.JobScheduler.JobStore.ALRIZO_PATH);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, AdminPasswordFile), newPassword);
        }

        #endregion

        #region Interrupt
        public virtual bool Interrupt(GroupedName jobKey)
        {
            IList<IJobExecutionContext> jobs = GetCurrentlyExecutingJobs();

            bool interrupted = false;

            foreach (IJobExecutionContext job in jobs)
            {
                IJobDefinition jobDefinition = job.JobDefinition;
                if (jobKey.Equals(jobDefinition.Key))
                {
                    job.Interrupt(false);
                    interrupted = true;
                }
            }

            return interrupted;
        }

        public bool InterruptById(String fireInstanceId)
        {
            foreach (IJobExecutionContext job in GetCurrentlyExecutingJobs())
            {
                if (job.FireInstanceId.Equals(fireInstanceId))
                {
                    job.Interrupt(false);
                    this.NotifyJobVetoed(job.Trigger as TriggerBase, job.JobDefinition, SchedulerInstructions.NoInstruction);
                    return true;
                }
            }

            return false;
        }

        public bool InterruptByTriggerKey(GroupedName triggerKey, DateTime scheduledTime)
        {
            IList<IJobExecutionContext> jobs = GetCurrentlyExecutingJobs();

            bool interrupted = false;

            foreach (IJobExecutionContext job in jobs)
            {
                ITrigger trigger = job.Trigger;
                if (trigger != null)
                {
                    if (triggerKey.Equals(trigger.Key))
                    {
                        DateTime dt = job.ScheduledFireTime.Value;
                        dt = dt.AddTicks(-(dt.Ticks % TimeSpan.TicksPerSecond));   // lower resolution to 1 sec

                        if (scheduledTime == DateTime.MinValue || dt == scheduledTime)
                        {
                            IJobDefinition jobDefinition = job.JobDefinition;
                            job.Interrupt(false);
                            this.NotifyJobVetoed(trigger as TriggerBase, jobDefinition, SchedulerInstructions.NoInstruction);
                            interrupted = true;

                            if (dt == scheduledTime) break;
                        }
                    }
                }
            }

            return interrupted;
        }

        internal JobExecutionContext[] GetExecutionTimeLimitedJobs()
        {
            lock (lockObject)
            {
                return executingJobs.Values.Where(x =>
                        {
                            if (x.Trigger != null)
                            {
                                if (x.Trigger.ExecutionTimeLimit != null)
                                {
                                    var limitTime = x.FireTime + x.Trigger.ExecutionTimeLimit;
                                    var runningTime = x.FireTime + x.JobRunTime;

                                    return limitTime != null && runningTime != null && limitTime <= runningTime;
                                }
                            }
                            return false;
                        }).ToArray();
            }
        }
        #endregion

        #region Job(Trigger) Event Raiser

        private void JobToBeExecuted(JobExecutionContext ctx)
        {
            numJobsFired++;
            lock (lockObject)
            {
                executingJobs[ctx.FireInstanceId] = ctx;
            }
        }

        private void JobWasExecuted(JobExecutionContext ctx)
        {
            lock (lockObject)
            {
                executingJobs.Remove(ctx.FireInstanceId);
            }
        }

        #region Policy Changed related Raisers

        private void OnInStandbyModeChanged()
        {
            try
            {
                events.RaiseStanbyModeChanged(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                log.Error("Error while notifying  change of inStandByMode.", e);
            }
        }

        private void OnStarted()
        {
            try
            {
                events.RaiseStarted(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                log.Error("Error while notifying scheduler startup.", e);
            }
        }

        private void OnStarting()
        {
        }

        private void OnShutdown()
        {
            try
            {
                events.RaiseShutdown(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                log.Error("Error while notifying scheduler shutdown.", e);
            }
        }

        private void OnShuttingdown()
        {
        }

        public virtual void RaiseError(string msg, Exception ex)
        {
            try
            {
                events.RaiseError(this, new ExceptionEventArgs(msg, ex));
            }
            catch (Exception e)
            {
                log.Error("Error while notifying error: ", e);
                log.Error("  Original error (for notification) was: " + msg, ex);
            }
        }
        #endregion

        #region Job & Trigger Complete related Raisers

        protected internal void NotifySchedulingChange(DateTime? candidateNewNextFireTime)
        {
            if (this.SignalOnSchedulingChange)
            {
                schedThread.SignalSchedulingChange(candidateNewNextFireTime);
            }
        }

        protected internal void NotifyJobComplete(TriggerBase trigger, IJobDefinition jobDefinition, SchedulerInstructions instruction, object result)
        {
            sres.JobStore.TriggeredJobComplete(trigger, jobDefinition, instruction, result);
        }

        protected internal void NotifyJobVetoed(TriggerBase trigger, IJobDefinition jobDefinition, SchedulerInstructions instruction)
        {
            // currently, same as trigger complete message
            sres.JobStore.TriggeredJobComplete(trigger, jobDefinition, instruction, null);
        }

        protected internal bool RaiseTriggerFired(IJobExecutionContext ctx)
        {
            bool vetoed = false;

            try
            {
                events.RaiseTriggerFired(this, new TriggerEventArgs(ctx.Trigger, ctx));

                TriggerCancelEventArgs cancelEvent = new TriggerCancelEventArgs(ctx.Trigger, ctx);
                events.RaiseTriggerVeto(this, cancelEvent);

                if (cancelEvent.Cancel)
                {
                    vetoed = true;
                }
            }
            catch (Exception e)
            {
                throw new JobSchedulerException(e);
            }

            return vetoed;
        }

        protected internal void RaiseTriggerMisfired(ITrigger trigger)
        {
            try
            {
                events.RaiseTriggerMisfired(this, new TriggerEventArgs(trigger));
            }
            catch (Exception e)
            {
                throw new JobSchedulerException(e);
            }
        }

        protected internal void RaiseTriggerComplete(IJobExecutionContext ctx, SchedulerInstructions instruction)
        {
            try
            {
                events.RaiseTriggerComplete(this, new TriggerCompletionEventArgs(ctx.Trigger, ctx, instruction));
            }
            catch (Exception e)
            {
                throw new JobSchedulerException(e);
            }
        }

        protected internal void RaiseJobExecuting(IJobExecutionContext ctx)
        {
            try
            {
                JobToBeExecuted(ctx as JobExecutionContext);
                events.RaiseJobExecuting(this, new JobExecutionEventArgs(ctx));
            }
            catch (Exception e)
            {
                throw new JobSchedulerException(e);
            }
        }

        protected internal void RaiseJobExecuted(IJobExecutionContext ctx, JobExecutionException execEx)
        {
            try
            {
                JobWasExecuted(ctx as JobExecutionContext);
                events.RaiseJobExecuted(this, new JobExecutionEventArgs(ctx, execEx));
            }
            catch (Exception e)
            {
                throw new JobSchedulerException(e);
            }
        }

        protected internal void RaiseJobVetoed(IJobExecutionContext ctx)
        {
            try
            {
                events.RaiseJobVetoed(this, new JobExecutionEventArgs(ctx));
            }
            catch (Exception e)
            {
                throw new JobSchedulerException(e);
            }
        }

        protected internal void RaiseTriggerFinalized(ITrigger trigger)
        {
            try
            {
                events.RaiseTriggerFinalized(this, new TriggerEventArgs(trigger));
            }
            catch (Exception e)
            {
                throw new JobSchedulerException(e);
            }
        }

        #endregion

        #region Scheduling and Unscheduling

        protected internal void RaiseScheduled(ITrigger trigger)
        {
            try
            {
                events.RaiseScheduled(this, new TriggerEventArgs(trigger));
            }
            catch (Exception e)
            {
                log.Error(string.Format("Error while notifying scheduled job. Trigger={0}", trigger.Key), e);
            }
        }

        protected internal void RaiseUnscheduled(GroupedName triggerKey)
        {
            try
            {
                if (triggerKey == null)
                {
                    events.RaiseDataCleared(this, EventArgs.Empty);
                }
                else
                {
                    events.RaiseUnscheduled(this, new KeyEventArgs(triggerKey));
                }
            }
            catch (Exception e)
            {
                log.ErrorFormat("Error while notifying unscheduled job. Trigger={0} \r\n {1}", e, triggerKey == null ? "ALL DATA" : triggerKey.ToString());
            }
        }

        protected internal void RaiseTriggerPaused(GroupedName triggerKey)
        {
        }

        protected internal void RaiseTriggerResumed(GroupedName triggerKey)
        {
        }
        #endregion

        #region  Job Changed
        protected internal void RaiseJobAdded(IJobDefinition jobDefinition)
        {
            try
            {
                events.RaiseJobAdded(this, new JobEventArgs(jobDefinition));
            }
            catch (Exception e)
            {
                log.Error("Error while notifying JobAdded.", e);
            }
        }

        public virtual void RaiseJobDeleted(GroupedName jobKey)
        {
            try
            {
                events.RaiseJobDeleted(this, new KeyEventArgs(jobKey));
            }
            catch (Exception e)
            {
                log.Error("Error while notifying SchedulerEvents of job deletion.", e);
            }
        }
        #endregion
        #endregion

        #region Plugin handling

        private void ShutdownPlugins()
        {
            foreach (IJobSchedulerPlugin plugin in sres.SchedulerPlugins)
            {
                plugin.Shutdown();
            }
        }

        private void StartPlugins()
        {
            foreach (IJobSchedulerPlugin plugin in sres.SchedulerPlugins)
            {
                plugin.Start();
            }
        }

        private void InitializePlugins()
        {
            foreach (IJobSchedulerPlugin plugin in sres.SchedulerPlugins)
            {
                plugin.Initialize(this);
            }
        }
        #endregion

        #region Remoting Publication

        public void Bind(string uri, String channelType, string channelName, int port)
        {
            RegisterRemotingChannelIfNeeded(channelType, channelName, port);

            try
            {
                RemotingServices.Marshal(this, uri);
                log.Info(string.Format("Successfully marhalled remotable scheduler under name '{0}'", uri));
                boundRemotely = true;
            }

            catch (RemotingException re)
            {
                log.Error("RemotingException during Bind", re);
            }
            catch (System.Security.SecurityException se)
            {
                log.Error("SecurityException during Bind", se);
            }
            catch (Exception e)
            {
                log.Error("Exception during Bind", e);
            }
        }

        internal void RegisterRemotingChannelIfNeeded(String channelType, string channelName, int port)
        {
            if (port < 0 || channelType == null)
            {
                log.Error("Cannot register remoting if port or channel type not specified");
                return;
            }

            var props = new System.Collections.Hashtable();
            props["port"] = port;
            props["name"] = channelName;

            IChannel channel = null;

            if (ChannelServices.GetChannel(channelName) != null)
            {
                log.WarnFormat("Channel '{0}' already registered for port {1}, not registering again", channelType, port);
                return;
            }

            BinaryServerFormatterSinkProvider rofProv = new BinaryServerFormatterSinkProvider();
            rofProv.TypeFilterLevel = TypeFilterLevel.Full;

            if (channelType == "http")
            {
                channel = new HttpChannel(props, null, rofProv);
            }
            else if (channelType == "tcp")
            {
                channel = new TcpChannel(props, null, rofProv);
            }
            else
            {
                throw new ArgumentException("Unknown remoting channel type '" + channelType + "'");
            }

            log.Info(string.Format("Registering remoting channel of type '{0}' to port ({1}) with name ({2})", channel.GetType(), port, channel.ChannelName));

            ChannelServices.RegisterChannel(channel, false);
            log.Info("Remoting channel registered successfully");
        }

        public void Unbind()
        {
            if (!boundRemotely)
            {
                return;
            }

            try
            {
                RemotingServices.Disconnect(this);
                boundRemotely = false;
                log.Info("Successfully disconnected remotable scheduler");
            }
            catch (ArgumentException ae)
            {
                log.Error("ArgumentException during Unbind", ae);
            }
            catch (System.Security.SecurityException se)
            {
                log.Error("SecurityException during Unbind", se);
            }
            catch (Exception e)
            {
                log.Error("Exception during Unbind", e);
            }
        }

        #endregion

        #region for monitoring
        public virtual DateTime GetServerTime()
        {
            return DateTime.Now;
        }

        public virtual int GetExpirationLeftDays()
        {
            return LicenseHelper.GetExpirationLeftDays();
        }
        #endregion

        public IEnumerable<GroupedName> GetDependentTriggers(ITrigger trigger)
        {
            return sres.JobStore.GetDependentTriggers(trigger);
        }
    }
}
