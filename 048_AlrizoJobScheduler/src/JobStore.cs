/*
 * Keeps jobs and triggers in memory, indexed both by key and by group, and persists them to a
 * binary file under the user's application-data folder. The scheduler drives each trigger through
 * a cycle. AcquireNextTriggers pops due triggers from a waiting set sorted by fire time.
 * TriggersFired advances them and can hold back a job that disallows concurrent runs.
 * TriggeredJobComplete lifts that hold, schedules dependent triggers and applies the completion
 * instruction. One lock object guards every shared collection, and Initialize must run first so
 * the file is loaded and loaded triggers get fresh fire times. Most mutating calls mark the store
 * dirty and rewrite the whole file; a flag suppresses this while loading.
 */
using Alrizo.Serialization.Compact;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace Alrizo.JobScheduler
{

	/// <summary>
	/// Thread-safe.
	/// </summary>
	public class JobStore : IJobStore
	{
		#region fields
		/// <summary>
		/// Joined under ALRIZO_PATH inside the application-data folder by GetFilePath; the save and
		/// load warnings also quote it.
		/// </summary>
		internal static readonly string FILE_NAME = "job-store.conf";
		internal static readonly string  ALRIZO_PATH = "alrizo";
		/// <summary>
		/// Seed for fire-instance ids, taken from the current tick count when the type is first
		/// used. Each call to GetFiredTriggerRecordId increments it atomically, so ids handed out
		/// within one process never repeat.
		/// </summary>
		static long ftrCtr = SystemTime.Now().Ticks;


		/// <summary>
		/// Scheduler passed to Initialize. AcquireNextTriggers asks it whether a trigger is running
		/// and skips that check while it is null.
		/// </summary>
		private IJobScheduler jsched;

		/// <summary>
		/// True only while Load runs, so the StoreJob and StoreTrigger calls that rebuild state
		/// from the file cannot mark the store dirty.
		/// </summary>
		private bool skipChanges = false;
		/// <summary>
		/// Read by SaveToFile, which writes only when this is set and clears it before writing.
		/// </summary>
		private bool isDirty = false;
		
		/// <summary>
		/// Maps the "key" of the job to the job object.
		/// </summary>
		private readonly Dictionary<GroupedName, IJobDefinition> jobsByKey = new Dictionary<GroupedName, IJobDefinition>(10);
		/// <summary>
		/// Authoritative trigger records by key; every state change looks records up here.
		/// </summary>
		private readonly Dictionary<GroupedName, TriggerInfo> triggersByKey = new Dictionary<GroupedName, TriggerInfo>(10);
		/// <summary>
		/// The same job objects as jobsByKey, bucketed by group name. An emptied bucket is removed,
		/// so GetJobGroups lists only groups that still hold jobs.
		/// </summary>
		private readonly Dictionary<string, IDictionary<GroupedName, IJobDefinition>> jobsByGroup = new Dictionary<string, IDictionary<GroupedName, IJobDefinition>>(25);
		private readonly Dictionary<string, IDictionary<GroupedName, TriggerInfo>> triggersByGroup = new Dictionary<string, IDictionary<GroupedName, TriggerInfo>>(25);

		/// <summary>
		/// Triggers eligible for acquisition, ordered by TriggerInfoComparer on next fire time.
		/// Because the order depends on a mutable fire time, a record is removed before its fire
		/// time changes and added back afterwards; otherwise the set may no longer find it (see
		/// RebuildWaitingTriggers).
		/// </summary>
		private readonly SortedSet<TriggerInfo> waitingTriggers = new SortedSet<TriggerInfo>(new TriggerInfoComparer());
		/// <summary>
		/// Every stored trigger record in insertion order. Trigger counts and job-to-trigger
		/// lookups scan this list linearly.
		/// </summary>
		private readonly List<TriggerInfo> triggers = new List<TriggerInfo>(10);
		/// <summary>
		/// Keys of jobs that disallow concurrent execution and have a fired trigger in progress.
		/// Their triggers sit in Blocked or PausedAndBlocked until AllowConcurrentExecution lifts
		/// the hold.
		/// </summary>
		private readonly HashSet<GroupedName> blockedJobs = new HashSet<GroupedName>();

		/// <summary>
		/// Single monitor for all collections above. C# lock is reentrant, so the methods here call
		/// one another while already holding it.
		/// </summary>
		private readonly object lockObject = new object();

		/// <summary>
		/// Gets or sets the amount by which a job is allowed to miss its
		/// fire time, and have still been treated as timely.
		/// </summary>
		/// <value>The misfire threshold.</value>
		private TimeSpan misfireThreshold = TimeSpan.FromSeconds(29);

		private readonly Logging.ILog log = Logging.LogManager.GetLog("General");

		#endregion fields
		
		#region properties

		/// <summary>
		/// Built-in jobs filled by BuildSystemJobs during Load. They are merged into the loaded
		/// jobs only when no loaded job has the same full name.
		/// </summary>
		private List<IJobDefinition> systemJobs = new List<IJobDefinition>();

		/// <summary>
		/// Gets or sets the amount by which a job is allowed to miss its
		/// fire time, and have still been treated as timely.
		/// </summary>
		/// <value>The misfire threshold.</value>
		public virtual TimeSpan MisfireThreshold
		{
			get => misfireThreshold;
			set
			{
				// Rejects anything under one millisecond, such as TimeSpan.Zero or a negative
				// span.
				if (value.TotalMilliseconds < 1)
				{
					throw new ArgumentException("Misfirethreashold must be larger than 0");
				}
				this.misfireThreshold = value;
			}
		}

		#endregion properties

		#region SchedulerConstants

		/// <summary>
		/// Gets the fired trigger record id.
		/// </summary>
		/// <returns>The fired trigger record id.</returns>
		protected virtual string GetFiredTriggerRecordId()
		{
			// Atomic increment of the shared counter, formatted in invariant culture. A seed of
			// 1000 yields "1001" and then "1002".
			return (Interlocked.Increment(ref ftrCtr)).ToString(CultureInfo.InvariantCulture);
		}

		#endregion SchedulerConstants

		#region event handlers

		/// <summary>
		/// These events are raised synchronously by the On* methods below, mostly from code that
		/// already holds the store lock, so handlers run under that lock.
		/// </summary>
		public event EventHandler<TriggerEventArgs> Misfired;
		public event EventHandler<TriggerEventArgs> Finalized;
		public event EventHandler<KeyEventArgs> JobDeleted;
		public event EventHandler<SchedulingChangeEventArgs> SchedulingChange;

		#endregion event handlers

		#region IJobStore interface items

		#region Initialization

		/// <summary>
		/// Stores the scheduler, then loads persisted jobs and triggers. LoadFromFile also rebuilds
		/// the waiting set, so this must precede any acquisition.
		/// </summary>
		public virtual void Initialize(IJobScheduler js)
		{
			this.jsched = js;
			LoadFromFile();

			log.Info("JobStore initialized.");
		}

		public virtual void Start()
		{
		}

		public virtual void Shutdown()
		{
			// Forces the dirty flag so the file is rewritten even when nothing changed since the
			// last save.
			SetDirty(true); SaveToFile();
		}

		void IJobStore.SchedulerResumed()
		{
			// Re-runs InitializeLoadedTriggers, so every active trigger gets its fire time
			// initialized again from the current time and the waiting set is rebuilt.
			InitializeLoadedTriggers();
		}

		public void Clear()
		{
			lock (lockObject)
			{
				// Triggers are removed before jobs, so RemoveJob finds none left to delete. The
				// group and key getters return copies, so these loops walk snapshots rather than
				// the maps being modified; each removal rewrites the file.
				foreach (var triggerGroup in GetTriggerGroups())
				{
					foreach (GroupedName triggerKey in GetTriggerKeys(triggerGroup))
					{
						RemoveTrigger(triggerKey);
					}
				}
				foreach (var jobGroup in GetJobGroups())
				{
					foreach (GroupedName jobKey in GetJobKeys(jobGroup))
					{
						RemoveJob(jobKey);
					}
				}
			}
		}

		#endregion Initialization

		#region storing and removing Job/Trigger

		public virtual void StoreJob(IJobDefinition newJob, bool replaceExisting, bool saveToFile)
		{
			// Only a clone is stored, so later changes to the caller's object do not reach the
			// store.
			var newJobClone = newJob.Clone() as IJobDefinition;
			GroupedName newJobKey = newJobClone.Key;
			bool exists = false;

			lock (lockObject)
			{
				if (jobsByKey.ContainsKey(newJobKey))
				{
					if (!replaceExisting)
					{
						throw new ObjectAlreadyExistsException(newJob);
					}

					exists = true;
				}

				if (!exists)
				{
					IDictionary<GroupedName, IJobDefinition> grpMap;
					// Group buckets are created on first use.
					if (!jobsByGroup.TryGetValue(newJob.Key.Group, out grpMap))
					{
						grpMap = new Dictionary<GroupedName, IJobDefinition>(10);
						jobsByGroup[newJob.Key.Group] = grpMap;
					}
					grpMap[newJobKey] = newJobClone;

					jobsByKey[newJobKey] = newJobClone;
				}
				else
				{
					// Replacement swaps the object in both maps and leaves the job's trigger
					// records untouched.
					var oldJob = jobsByKey[newJobKey];
					jobsByKey[newJobKey] = newJobClone;
					jobsByGroup[newJobKey.Group][newJobKey] = newJobClone;

					// Only a switch from disallowed to allowed is handled here: the hold is lifted
					// so blocked triggers return to the waiting set. A switch the other way takes
					// effect the next time TriggersFired sees the job.
					if (oldJob.ConcurrentExecutionDisallowed != newJobClone.ConcurrentExecutionDisallowed
						&& !newJobClone.ConcurrentExecutionDisallowed)
					{
						AllowConcurrentExecution(newJobClone);
						OnSchedulingChange(null);
					}
				}

				// Load passes false so rebuilding from the file does not rewrite it.
				if (saveToFile)
				{
					SetDirty(true); SaveToFile();
				}
			}
		}

		/// <summary>
		/// Lifts the concurrency hold on a job. Blocked triggers become Waiting and re-enter the
		/// waiting set only if they are time-based and still have a next fire time.
		/// PausedAndBlocked triggers become Paused and stay out. Dependent triggers are left out of
		/// the set because only their source triggers schedule them.
		/// </summary>
		void AllowConcurrentExecution(IJobDefinition jd)
		{
			this.blockedJobs.Remove(jd.Key);
			var triggersInfos = GetTriggerInfosForJob(jd.Key);
			lock (lockObject)
			{
				foreach (TriggerInfo ti in triggersInfos)
				{
					if (ti.State == InternalTrigState.Blocked)
					{
						ti.State = InternalTrigState.Waiting;

						if (ti.IsTriggerDependentTrigger == false && ti.Trigger.GetNextFireTime() != null)
						{
							waitingTriggers.Add(ti);
						}
					}
					if (ti.State == InternalTrigState.PausedAndBlocked)
					{
						ti.State = InternalTrigState.Paused;
					}
				}
			}
		}

		/// <summary>
		/// Holds back every trigger of a job that disallows concurrency: Waiting becomes Blocked,
		/// Paused becomes PausedAndBlocked, and every record, whatever its state, is taken out of
		/// the waiting set. It returns at once for jobs that allow concurrency.
		/// </summary>
		void DisallowConcurrentExecution(IJobDefinition jd)
		{
			if (!jd.ConcurrentExecutionDisallowed) { return; }

			var triggersInfos = GetTriggerInfosForJob(jd.Key);
			lock (lockObject)
			{
				foreach (var ti in triggersInfos)
				{
					if (ti.State == InternalTrigState.Waiting) { ti.State = InternalTrigState.Blocked; }
					if (ti.State == InternalTrigState.Paused) { ti.State = InternalTrigState.PausedAndBlocked; }
					waitingTriggers.Remove(ti);
				}
				blockedJobs.Add(jd.Key);
			}
		}

		/// <summary> 
		/// Remove (delete) the <see cref="IJobDefinition" /> with the
		/// given name, and any <see cref="ITrigger" />s that reference
		/// it.
		/// </summary>
		public virtual bool RemoveJob(GroupedName jobKey)
		{
			bool found = false;

			lock (lockObject)
			{
				// GetTriggersForJob returns clones; only their keys are used to delete the stored
				// records.
				foreach (ITrigger trig in GetTriggersForJob(jobKey))
				{
					RemoveTrigger(trig.Key);
					found = true;
				}
				IJobDefinition data;
				if (jobsByKey.TryGetValue(jobKey, out data))
				{
					jobsByKey.Remove(jobKey);
				}
				// Reports success if the job existed or if at least one trigger referenced the
				// key, so a key with only orphan triggers still counts as found.
				found = data != null || found;
				if (found)
				{
					IDictionary<GroupedName, IJobDefinition> grpMap;
					jobsByGroup.TryGetValue(jobKey.Group, out grpMap);
					if (grpMap != null)
					{
						grpMap.Remove(jobKey);
						if (grpMap.Count == 0)
						{
							jobsByGroup.Remove(jobKey.Group);
						}
					}
				}

				// The file is rewritten even when nothing was found.
				SetDirty(true); SaveToFile();
			}
			return found;
		}

		public bool RemoveJobs(ICollection<GroupedName> jobKeys)
		{
			bool allFound = true;
			lock (lockObject)
			{
				foreach (GroupedName key in jobKeys)
				{
					// RemoveJob is evaluated first so every key is processed after a miss. The
					// result is true only if every key was found.
					allFound = RemoveJob(key) && allFound;
				}
			}
			return allFound;
		}

		public void StoreJobsAndTriggers(IDictionary<IJobDefinition, ISet<ITrigger>> jobsAndTriggers, bool replace)
		{
			lock (lockObject)
			{
				// All keys are checked before anything is stored, so with replace false a conflict
				// throws while the store is still unchanged.
				if (!replace)
				{
					foreach (IJobDefinition job in jobsAndTriggers.Keys)
					{
						if (ContainsJob(job.Key))
						{
							throw new ObjectAlreadyExistsException(job);
						}

						foreach (ITrigger trigger in jobsAndTriggers[job])
						{
							if (ContainsTrigger(trigger.Key))
							{
								throw new ObjectAlreadyExistsException(trigger);
							}
						}
					}
				}

				foreach (IJobDefinition job in jobsAndTriggers.Keys)
				{
					// Each store call rewrites the file, so a batch of n jobs and m triggers
					// writes it n+m times.
					StoreJob(job, true, true);  // by the time we get here, we know we can replace without issue
					foreach (ITrigger trigger in jobsAndTriggers[job])
					{
						StoreTrigger(trigger, true, true);
					}
				}
			}
		}

		public virtual void StoreTrigger(ITrigger newTrigger, bool replaceExisting, bool saveToFile)
		{
			var tii = new TriggerInfo((ITrigger)newTrigger.Clone());	// 復元時のデシリアライズを考慮すると、タイミングによっては初期化済みのトリガーがシリアライズされないことがあるため。

			lock (lockObject)
			{
				TriggerInfo previousTrigger;
				// When replacing, the old record's dependents list survives in previousTrigger and
				// is copied onto the new record below. Triggers that depend on it keep their link.
				if (triggersByKey.TryGetValue(tii.Key, out previousTrigger))
				{
					if (!replaceExisting)
					{
						throw new ObjectAlreadyExistsException(newTrigger);
					}
					else
					{
						RemoveTrigger(newTrigger.Key);
					}
				}
				// When replacing, the old record has already been removed by the time this check
				// throws.
				if (RetrieveJob(newTrigger.JobKey) == null)
				{
					throw new JobPersistenceException("The job (" + newTrigger.JobKey + ") referenced by the trigger does not exist.");
				}

				triggers.Add(tii);
				// For a dependent trigger, registers its key on each source trigger it refers to
				// that is already stored. Sources stored later are linked by the extra pass at the
				// end of Load.
				MakeDependency(tii);

				IDictionary<GroupedName, TriggerInfo> grpMap;
				triggersByGroup.TryGetValue(newTrigger.Key.Group, out grpMap);
				if (grpMap == null)
				{
					grpMap = new Dictionary<GroupedName, TriggerInfo>(100);
					triggersByGroup[newTrigger.Key.Group] = grpMap;
				}
				grpMap[newTrigger.Key] = tii;
				triggersByKey[tii.Key] = tii;
				if (previousTrigger != null)
				{
					tii.SetDependentTriggers(previousTrigger.GetDependentTriggers());
				}

				// Triggers of a held job start Blocked and stay out of the waiting set. Otherwise
				// the record is queued only when saveToFile is true; during Load,
				// InitializeLoadedTriggers queues it afterwards. Dependent triggers are never
				// queued here, because their source schedules them.
				if (blockedJobs.Contains(tii.JobKey))
				{
					tii.State = InternalTrigState.Blocked;
				}
				else if (saveToFile && !tii.IsTriggerDependentTrigger)
				{
					waitingTriggers.Add(tii);
				}

				if (saveToFile)
				{
					SetDirty(true); SaveToFile();
				}
			}
		}

		/// <summary> 
		/// Remove (delete) the <see cref="ITrigger" /> with the
		/// given key.
		/// </summary>
		public virtual bool RemoveTrigger(GroupedName key)
		{
			// Detaches the record from its source triggers and removes it from the key map, its
			// group bucket, the record list and the waiting set. The file is rewritten whether or
			// not the key was found.
			bool found;
			lock (lockObject)
			{
				TriggerInfo data;
				if (triggersByKey.TryGetValue(key, out data))
				{
					triggersByKey.Remove(key);
					RemoveDependency(data);
				}

				found = data != null;
				if (found)
				{
					RemoveDependency(data);

					IDictionary<GroupedName, TriggerInfo> grpMap;
					triggersByGroup.TryGetValue(key.Group, out grpMap);
					if (grpMap != null)
					{
						grpMap.Remove(key);
						if (grpMap.Count == 0)
						{
							triggersByGroup.Remove(key.Group);
						}
					}
					// After this scan, data holds the list entry with the matching key, and that
					// entry is what gets removed from the waiting set.
					for (int i = 0; i < triggers.Count; i++)
					{
						data = triggers[i];
						if (key.Equals(data.Key))
						{
							triggers.RemoveAt(i);
							break;
						}
					}

					waitingTriggers.Remove(data);
				}

				SetDirty(true); SaveToFile();
			}
			return found;
		}

		public bool RemoveTriggers(ICollection<GroupedName> triggerKeys)
		{
			bool allFound = true;
			lock (lockObject)
			{
				foreach (GroupedName key in triggerKeys)
				{
					allFound = RemoveTrigger(key) && allFound;
				}
				// The closing SetDirty forces one more write after the per-key writes made by
				// RemoveTrigger.
				SetDirty(true); SaveToFile();
			}

			return allFound;
		}

		/// <summary>
		/// Store the given <see cref="ITrigger" />.
		/// </summary>
		public virtual bool ReplaceTrigger(GroupedName triggerKey, ITrigger newTrigger)
		{
			// Takes the old record out by hand instead of calling RemoveTrigger, so its dependents
			// list can be kept. It then stores the new trigger and reattaches those dependents to
			// whatever record now has the old key. An unknown key returns false with nothing
			// changed.
			lock (lockObject)
			{
				TriggerInfo previousTrigger;

				List<GroupedName> depTriggers = null;
				if (triggersByKey.TryGetValue(triggerKey, out previousTrigger))
				{
					var deps = previousTrigger.GetDependentTriggers();
					if (deps != null)
					{
						// Copied to a list because the old record is about to be dropped.
						depTriggers = deps.ToList();
					}
					triggersByKey.Remove(triggerKey);
					RemoveDependency(previousTrigger);
				}
				if (previousTrigger == null)
				{
					return false;
				}
				// Reset so that after the list scan previousTrigger holds the list entry with this
				// key.
				previousTrigger = null;
				IDictionary<GroupedName, TriggerInfo> grpMap;
				triggersByGroup.TryGetValue(triggerKey.Group, out grpMap);
				if (grpMap != null)
				{
					grpMap.Remove(triggerKey);
					if (grpMap.Count == 0)
					{
						triggersByGroup.Remove(triggerKey.Group);
					}
				}
				for (int i = 0; i < triggers.Count; i++)
				{
					previousTrigger = triggers[i];
					if (triggerKey.Equals(previousTrigger.Key))
					{
						triggers.RemoveAt(i);
						break;
					}
				}

				waitingTriggers.Remove(previousTrigger);
				try
				{
					// If the new trigger's job is missing, StoreTrigger throws
					// JobPersistenceException. The old trigger is then stored again and the error
					// rethrown.
					StoreTrigger(newTrigger, false, true);
				}
				catch (JobPersistenceException)
				{
					StoreTrigger(previousTrigger.Trigger, false, true); // put previous trigger back...
					throw;
				}
				if (depTriggers != null)
				{
					// Dependents are reattached only when the new trigger uses the same key as the
					// old one.
					if (triggersByKey.TryGetValue(triggerKey, out previousTrigger))
					{
						foreach (GroupedName d in depTriggers)
						{
							previousTrigger.MakeDependency(d);
						}
					}
				}
			}
			return true;
		}

		public virtual void SetTriggersArguments(GroupedName jobKey, DataDictionary args)
		{
			lock (lockObject)
			{
				// This local array shadows the trigger list field; it is a snapshot of the records
				// whose job key matches.
				var triggers = triggersByKey.Values.Where(x => (x.JobKey == jobKey)).ToArray();
				if (triggers.Length == 0)
				{
					return;
				}

				// The stored triggers are changed in place, so they keep their state and their
				// place in the waiting set; the file is written once.
				foreach (var tti in triggers.Select(x => x.Trigger).OfType<TriggerBase>())
				{
					// Arguments start as an empty dictionary when absent and are then merged with
					// args. Triggers not deriving from TriggerBase are skipped.
					if (tti.Arguments == null)
					{
						tti.Arguments = new DataDictionary();
					}
					tti.Arguments.AddRange(args);
				}

				SetDirty(true); SaveToFile();
			}
		}

		/// <summary> 
		/// Retrieve the <see cref="IJobDefinition" /> for the given
		/// <see cref="IJobDefinition" />.
		/// </summary>
		/// <returns>
		/// The desired <see cref="IJobDefinition" />, or null if there is no
		/// match.
		/// </returns>
		public virtual IJobDefinition RetrieveJob(GroupedName jobKey)
		{
			// A key without a name returns null without taking the lock.
			if (jobKey.Name == null)
			{
				return null;
			}

			lock (lockObject)
			{
				IJobDefinition job;
				jobsByKey.TryGetValue(jobKey, out job);
				// Returns a clone, so callers cannot change the stored definition;
				// TriggeredJobComplete therefore updates arguments through jobsByKey directly.
				return job != null ? job.Clone() as IJobDefinition : null;
			}
		}
		/// <summary>
		/// Returns null, not an empty list, for an unknown group. Job types must match exactly, and
		/// the list holds the stored instances rather than clones.
		/// </summary>
		public virtual IList<IJobDefinition> RetrieveJobs(string group,string jobType)
		{
			List<IJobDefinition> lst = null;

			lock (lockObject)
			{
				IDictionary<GroupedName, IJobDefinition> grpMap;
				jobsByGroup.TryGetValue(group, out grpMap);
				if (grpMap != null)
				{
					lst = new List<IJobDefinition>();
					foreach (var jobInfo in grpMap.Values)
					{
						if (jobInfo != null && jobInfo.JobType == jobType)
						{
							lst.Add(jobInfo);
						}
					}
				}
			}
			return lst;
		}

		/// <summary> 
		/// Retrieve the given <see cref="ITrigger" />.
		/// </summary>
		/// <returns>
		/// The desired <see cref="ITrigger" />, or null if there is no
		/// match.
		/// </returns>
		public virtual ITrigger RetrieveTrigger(GroupedName triggerKey)
		{
			lock (lockObject)
			{
				TriggerInfo bti;
				triggersByKey.TryGetValue(triggerKey, out bti);
				return bti != null ? bti.Trigger.Clone() as ITrigger : null;
			}
		}

		/// <summary>
		/// Returns null for an unknown group. The job type is resolved per trigger through
		/// RetrieveJob, and the list holds the stored trigger objects rather than clones.
		/// </summary>
		public virtual IList<ITrigger> RetrieveTriggers(string group, string jobType)
		{
			List<ITrigger> lst = null;
			lock (lockObject)
			{
				IDictionary<GroupedName, TriggerInfo> grpMap;
				triggersByGroup.TryGetValue(group, out grpMap);
				if (grpMap != null)
				{
					lst = new List<ITrigger>();
					foreach (TriggerInfo ti in grpMap.Values)
					{
						var job = RetrieveJob(ti.JobKey);
						if (job != null && job.JobType == jobType)
						{
							lst.Add(ti.Trigger);
						}
					}
				}
			}
			return lst;
		}
		#endregion storing and removing Job/Trigger

		#region queries

		/// <summary>
		/// Determine whether a <see cref="IJobDefinition" /> with the given identifier already 
		/// exists within the scheduler.
		/// </summary>
		/// <returns></returns>
		public bool ContainsJob(GroupedName jobKey)
		{
			lock (lockObject)
			{
				return jobsByKey.ContainsKey(jobKey);
			}
		}

		/// <summary>
		/// Determine whether a <see cref="ITrigger" /> with the given identifier already 
		/// exists within the scheduler.
		/// </summary>
		/// <returns></returns>
		public bool ContainsTrigger(GroupedName triggerKey)
		{
			lock (lockObject)
			{
				return triggersByKey.ContainsKey(triggerKey);
			}
		}

		/// <summary>
		/// Maps internal states to public ones. PausedAndBlocked reports Paused, both Waiting and
		/// Acquired report Normal, and an unknown key reports None.
		/// </summary>
		public virtual TriggerState GetTriggerState(GroupedName triggerKey)
		{
			lock (lockObject)
			{
				TriggerInfo ti;
				triggersByKey.TryGetValue(triggerKey, out ti);

				if (ti == null)
				{
					return TriggerState.None;
				}

				if (ti.State == InternalTrigState.Complete)
				{
					return TriggerState.Complete;
				}

				if (ti.State == InternalTrigState.Paused)
				{
					return TriggerState.Paused;
				}
				if (ti.State == InternalTrigState.PausedAndBlocked)
				{
					return TriggerState.Paused;
				}

				if (ti.State == InternalTrigState.Blocked)
				{
					return TriggerState.Blocked;
				}

				if (ti.State == InternalTrigState.Error)
				{
					return TriggerState.Error;
				}

				if (ti.State == InternalTrigState.Executing)
				{
					return TriggerState.Run;
				}

				return TriggerState.Normal;
			}
		}

		/// <summary> 
		/// Get the number of <see cref="IJobDefinition" />s that
		/// are stored in the <see cref="IJobStore" />.
		/// </summary>
		public virtual int GetNumberOfJobs()
		{
			lock (lockObject)
			{
				return jobsByKey.Count;
			}
		}

		/// <summary> 
		/// Get the number of <see cref="ITrigger" />s that
		/// are stored in the <see cref="IJobStore" />.
		/// </summary>
		public virtual int GetNumberOfTriggers()
		{
			lock (lockObject)
			{
				// Counts the record list, which StoreTrigger and RemoveTrigger keep in step with
				// triggersByKey.
				return triggers.Count;
			}
		}

		public virtual ISet<GroupedName> GetJobKeys(string group)
		{
			ISet<GroupedName> outList = null;

			lock (lockObject)
			{
				// A null or empty group means every group; an unknown group yields an empty set.
				if (string.IsNullOrEmpty(group))
				{
					outList = new HashSet<GroupedName>();
					foreach (var jobInfoMap in jobsByGroup.Values)
					{
						foreach (IJobDefinition jobInfo in jobInfoMap.Values)
						{
							if (jobInfo != null)
							{
								outList.Add(jobInfo.Key);
							}
						}
					}

					return outList;
				}

				IDictionary<GroupedName, IJobDefinition> grpMap;
				jobsByGroup.TryGetValue(group, out grpMap);
				if (grpMap != null)
				{
					outList = new HashSet<GroupedName>();
					foreach (IJobDefinition jobInfo in grpMap.Values)
					{
						if (jobInfo != null)
						{
							outList.Add(jobInfo.Key);
						}
					}
				}
			}

			return outList ?? (new HashSet<GroupedName>());
		}

		/// <summary>
		/// The predicate is applied to each job group name; the result is empty when no group
		/// matches.
		/// </summary>
		public virtual ISet<GroupedName> GetJobKeys(Predicate<string> match)
		{
			ISet<GroupedName> outList = null;
			lock (lockObject)
			{
				foreach (var matchingGroup in jobsByGroup)
				{
					if (match(matchingGroup.Key) && matchingGroup.Value != null)
					{
						if (outList == null)
						{
							outList = new HashSet<GroupedName>();
						}
						foreach (IJobDefinition jobInfo in matchingGroup.Value.Values)
						{
							if (jobInfo != null)
							{
								outList.Add(jobInfo.Key);
							}
						}
					}
				}
			}

			return outList ?? (new HashSet<GroupedName>());
		}

		public virtual ISet<GroupedName> GetTriggerKeys(string group)
		{
			ISet<GroupedName> outList = null;
			lock (lockObject)
			{
				// A null or empty group is looked up as the "" group. Unlike GetJobKeys, it does
				// not mean every group.
				if (string.IsNullOrEmpty(group))
				{
					group = "";
				}

				IDictionary<GroupedName, TriggerInfo> grpMap;

				triggersByGroup.TryGetValue(group, out grpMap);
				if (grpMap != null)
				{
					outList = new HashSet<GroupedName>();
					foreach (TriggerInfo trigInfo in grpMap.Values)
					{
						if (trigInfo != null)
						{
							outList.Add(trigInfo.Trigger.Key);
						}
					}
				}
			}

			return outList ?? (new HashSet<GroupedName>());
		}

		public virtual ISet<GroupedName> GetTriggerKeys(Predicate<string> match)
		{
			ISet<GroupedName> outList = null;
			lock (lockObject)
			{
				foreach (var matchingGroup in triggersByGroup)
				{
					if (match(matchingGroup.Key) && matchingGroup.Value != null)
					{
						if (outList == null)
						{
							outList = new HashSet<GroupedName>();
						}
						foreach (TriggerInfo trigInfo in matchingGroup.Value.Values)
						{
							if (trigInfo != null)
							{
								outList.Add(trigInfo.Trigger.Key);
							}
						}
					}
				}
			}

			return outList ?? (new HashSet<GroupedName>());
		}

		/// <summary>
		/// Returns the names of the job groups.
		/// </summary>
		public virtual IList<string> GetJobGroups()
		{
			lock (lockObject)
			{
				return new List<string>(jobsByGroup.Keys);
			}
		}

		/// <summary>
		/// Returns the names of the trigger groups.
		/// </summary>
		public virtual IList<string> GetTriggerGroups()
		{
			lock (lockObject)
			{
				return new List<string>(triggersByGroup.Keys);
			}
		}

		/// <summary> 
		/// Get all of the Triggers that are associated to the given Job.
		/// 
		/// <p>
		/// If there are no matches, an empty list is returned.
		/// </p>
		/// </summary>
		public virtual IList<ITrigger> GetTriggersForJob(GroupedName jobKey)
		{
			// Always returns a list, empty when no trigger references the job, containing clones
			// of the matching triggers.
			var trigList = new List<ITrigger>();

			lock (lockObject)
			{
				for (int i = 0; i < triggers.Count; i++)
				{
					TriggerInfo trigInfo = triggers[i];
					if (trigInfo.JobKey.Equals(jobKey))
					{
						trigList.Add((ITrigger)trigInfo.Trigger.Clone());
					}
				}
				return trigList;
			}
		}

		/// <summary>
		/// Unlike the other GetJobKeys overloads, this one returns null for an unknown group.
		/// </summary>
		public virtual ISet<GroupedName> GetJobKeys(string group, string jobType)
		{
			ISet<GroupedName> lst = null;
			IDictionary<GroupedName, IJobDefinition> grpMap;

			lock (lockObject)
			{
				jobsByGroup.TryGetValue(group, out grpMap);
				if (grpMap != null)
				{
					lst = new HashSet<GroupedName>();
					foreach (var jobInfo in grpMap.Values)
					{
						if (jobInfo != null && jobInfo.JobType == jobType)
						{
							lst.Add(jobInfo.Key);
						}
					}
				}
			}
			return lst;
		}

		/// <summary>
		/// Returns the live records, which the state-changing methods mutate directly.
		/// </summary>
		protected virtual List<TriggerInfo> GetTriggerInfosForJob(GroupedName jobKey)
		{
			List<TriggerInfo> lst = new List<TriggerInfo>();
			lock (lockObject)
			{
				for (int i = 0; i < triggers.Count; i++)
				{
					TriggerInfo trigInfo = triggers[i];
					if (trigInfo.JobKey.Equals(jobKey))
					{
						lst.Add(trigInfo);
					}
				}
			}
			return lst;
		}
		#endregion queries

		/// <summary>
		/// Disables the trigger object even when the record is Complete; Complete keeps its state.
		/// A Blocked record becomes PausedAndBlocked, so lifting the job's hold later leaves it
		/// Paused instead of Waiting. The cast assumes the stored trigger derives from TriggerBase.
		/// </summary>
		public virtual void PauseTrigger(GroupedName triggerKey)
		{
			lock (lockObject)
			{
				TriggerInfo trigInfo;
				if (!triggersByKey.TryGetValue(triggerKey, out trigInfo) || trigInfo.Trigger == null)
				{
					return;
				}
				((TriggerBase)trigInfo.Trigger).Enabled = false;

				if (trigInfo.State == InternalTrigState.Complete)
				{
					return;
				}

				if (trigInfo.State == InternalTrigState.Blocked)
				{
					trigInfo.State = InternalTrigState.PausedAndBlocked;
				}
				else
				{
					trigInfo.State = InternalTrigState.Paused;
				}

				waitingTriggers.Remove(trigInfo);
			}
		}

		/// <summary>
		/// Re-enables the trigger. Only Paused or PausedAndBlocked records change state, becoming
		/// Blocked if the job is still held and Waiting otherwise. Misfire handling runs before
		/// requeueing, so a trigger paused past its fire time follows its misfire instruction and
		/// may end Complete instead of being queued.
		/// </summary>
		public virtual void ResumeTrigger(GroupedName triggerKey)
		{
			lock (lockObject)
			{
				TriggerInfo trigInfo;
				if (!triggersByKey.TryGetValue(triggerKey, out trigInfo) || trigInfo.Trigger == null)
				{
					return;
				}
				var trigger = trigInfo.Trigger;
				((TriggerBase)trigger).Enabled = true;

				if (trigInfo.State != InternalTrigState.Paused && trigInfo.State != InternalTrigState.PausedAndBlocked)
				{
					return;
				}

				if (blockedJobs.Contains(trigger.JobKey))
				{
					trigInfo.State = InternalTrigState.Blocked;
				}
				else
				{
					trigInfo.State = InternalTrigState.Waiting;
				}

				// Removed before ApplyMisfire because that can change the fire time the sorted set
				// orders by.
				waitingTriggers.Remove(trigInfo);
				ApplyMisfire(trigInfo);

				if ((trigInfo.State == InternalTrigState.Waiting) && !(trigInfo.IsTriggerDependentTrigger))
				{
					waitingTriggers.Add(trigInfo);
				}
			}
		}

		/// <summary>
		/// Returns true when the trigger had missed its time and the misfire changed its schedule.
		/// With a 29 s threshold the cutoff is now minus 29 s: a fire time 60 s ago misfires, while
		/// one 10 s ago does not. If the updated fire time is missing or still before the cutoff,
		/// the trigger becomes Complete and Finalized is raised. An unchanged fire time also
		/// returns false.
		/// </summary>
		protected virtual bool ApplyMisfire(TriggerInfo ti)
		{
			DateTime misfireTime = SystemTime.Now();
			if (MisfireThreshold > TimeSpan.Zero)
			{
				misfireTime = misfireTime.AddMilliseconds(-1 * MisfireThreshold.TotalMilliseconds);
			}

			DateTime? tnft = ti.Trigger.GetNextFireTime();
			if (!tnft.HasValue || tnft.Value > misfireTime
				|| ti.Trigger.MisfireInstruction == MisfireInstructions.Ignore)
			{
				return false;
			}

			OnMisfired((ITrigger)ti.Trigger.Clone());
			ti.Trigger.UpdateAfterMisfire();

			var nextFireTime = ti.Trigger.GetNextFireTime();
			if (!nextFireTime.HasValue || nextFireTime.Value < misfireTime)
			{
				ti.Trigger.SetNextFireTime(null);
				ti.State = InternalTrigState.Complete;
				OnFinalized(ti.Trigger);
				// Reentrant lock; callers may already hold it.
				lock (lockObject)
				{
					waitingTriggers.Remove(ti);
				}
			}
			else
			{
				if (tnft.Equals(ti.Trigger.GetNextFireTime()))
				{
					return false;
				}
			}

			return true;
		}


		/// <summary> 
		/// Get a handle to the next trigger to be fired, and mark it as 'reserved'
		/// by the calling scheduler.
		/// </summary>
		/// <param name="noLaterThan">If &gt; 0, the JobStore should only return a Trigger
		/// that will fire at or before this time.</param>
		/// <param name="maxCount">The maximum number of triggers to return</param>
		/// <param name="timeWindow">If &gt; 0, the JobStore can use this value
		/// to determine if triggers due within that time frame should be acquired
		/// and fired at the same time.</param>
		/// <returns>
		/// A (never null, possible empty) list of the next triggers to be fired.
		/// </returns>
		public virtual IList<ITrigger> AcquireNextTriggers(DateTime noLaterThan, int maxCount, TimeSpan timeWindow)
		{
			// Pops triggers earliest first until maxCount is reached or a stop rule hits. Misfired
			// triggers are requeued with their new time and the loop goes on. A trigger past
			// noLaterThan plus timeWindow stops the batch. With window 5 s and fire times t, t+3
			// s, t+7 s, the first two are acquired, and t+7 s exceeds t+5 s so it is put back.
			// Acquired triggers stay out of the set until TriggersFired or ReleaseAcquiredTrigger.
			lock (lockObject)
			{
				var result = new List<ITrigger>();

				var executingGroupedJobs = new HashSet<GroupedName>();
				var unfireSet = new HashSet<TriggerInfo>();
				DateTime? firstFireTime = null;

				while (true)
				{
					if (waitingTriggers.Count == 0)
					{
						break;
					}
					TriggerInfo ti = waitingTriggers.First();
					if (ti == null) { break; }

					// Removal fails when the record's sort position no longer matches its fire
					// time. Rebuilding the set without it lets the loop continue with this record.
					if (!waitingTriggers.Remove(ti))
					{
						log.InfoFormat("AcquireNextTriggers : The first waiting trigger ({0}={1}) cannot remove. Rebuild waiting trigger list", ti.Key, ti.Trigger.GetNextFireTime() ?? DateTime.MaxValue);

						if (!RebuildWaitingTriggers(ti))
						{
							break;
						}
					}

					if (firstFireTime != null && ti.Trigger.GetNextFireTime() > (firstFireTime.Value + timeWindow))
					{
						waitingTriggers.Add(ti);
						break;
					}

					if (ApplyMisfire(ti))
					{
						var nnft = ti.Trigger.GetNextFireTime();
						if (nnft != null)
						{
							waitingTriggers.Add(ti);
						}
						continue;
					}

					if (ti.Trigger.GetNextFireTime() > noLaterThan + timeWindow)
					{
						waitingTriggers.Add(ti);
						break;
					}

					GroupedName gjk = ti.Trigger.JobKey;
					// A second trigger of a non-concurrent job in the same batch, or a
					// one-at-a-time trigger that is still running, is set aside rather than
					// acquired.
					if (jobsByKey[ti.Trigger.JobKey].ConcurrentExecutionDisallowed == true)
					{
						if (executingGroupedJobs.Contains(gjk))
						{
							unfireSet.Add(ti);
							continue;
						}
						else
						{
							executingGroupedJobs.Add(gjk);
						}
					}

					if (ti.Trigger.OnlyOneToRun == true && jsched != null && jsched.IsCurrentlyExecuting(ti.Key) == true)
					{
						unfireSet.Add(ti);
						continue;
					}

					// AtStart dependents are scheduled now, at the source's fire time or the
					// current time if later, plus their own delay.
					if (ti.HasDepdendentTriggers)
					{
						AddDependentWaitingTriggers(ti, DependentExecution.AtStart);
					}

					ti.State = InternalTrigState.Acquired;
					// The fire-instance id is set on the stored trigger before cloning, so the
					// returned clone carries it.
					ti.Trigger.FireInstanceId = GetFiredTriggerRecordId();
					ITrigger clonedTrigger = (ITrigger)ti.Trigger.Clone();
					result.Add(clonedTrigger);

					if (firstFireTime == null)
					{
						firstFireTime = ti.Trigger.GetNextFireTime();
					}

					if (result.Count == maxCount)
						break;
				}

				// Set-aside triggers return only after the loop; adding them inside it would let
				// the loop pick them again at once.
				if (unfireSet.Count > 0)
				{
					waitingTriggers.AddRange(unfireSet);
				}

				return result;
			}
		}

		/// <summary>
		/// Re-inserts every record except ti into the emptied set, so each is sorted again by its
		/// current fire time.
		/// </summary>
		bool RebuildWaitingTriggers(TriggerInfo ti)
		{
			var arrWt = waitingTriggers.ToArray();
			waitingTriggers.Clear();
			foreach (var wt in arrWt)
			{
				if (ti.Key != wt.Key)
				{
					waitingTriggers.Add(wt);
				}
			}
			return true;
		}
		/// <summary>
		/// Inform the <see cref="IJobStore" /> that the scheduler no longer plans to
		/// fire the given <see cref="ITrigger" />, that it had previously acquired.
		/// </summary>
		public virtual void ReleaseAcquiredTrigger(ITrigger trigger)
		{
			lock (lockObject)
			{
				TriggerInfo ti;
				// Only records still in Acquired go back to Waiting; any other state is ignored.
				if (triggersByKey.TryGetValue(trigger.Key, out ti) && ti.State == InternalTrigState.Acquired)
				{
					log.InfoFormat("ReleaseAcquiredTrigger : trigger ({0}={1})", ti.Key, ti.Trigger.GetNextFireTime() ?? DateTime.MaxValue);

					ti.State = InternalTrigState.Waiting;
					waitingTriggers.Add(ti);
				}
			}
		}

		/// <summary> 
		/// Inform the <see cref="IJobStore" /> that the scheduler is now firing the
		/// given <see cref="ITrigger" /> (executing its associated <see cref="IJobDefinition" />),
		/// at the proper time.
		/// </summary>
		public virtual IList<TriggerFiredResult> TriggersFired(IList<ITrigger> triggers)
		{
			// Skips triggers whose record is gone or no longer Acquired, such as released or
			// replaced ones. Both the stored copy and the scheduler's copy are advanced. A
			// non-concurrent job has all of its triggers held until completion; any other trigger
			// is requeued if it still has a next fire time.
			lock (lockObject)
			{
				var results = new List<TriggerFiredResult>();

				foreach (ITrigger trigger in triggers)
				{
					TriggerInfo ti;
					if (!triggersByKey.TryGetValue(trigger.Key, out ti) || ti.Trigger == null || ti.State != InternalTrigState.Acquired)
					{
						continue;
					}

					// Captured before Triggered advances the trigger, so the fired info carries
					// both the old and the new previous fire times.
					DateTime? prevFireTime = trigger.GetPreviousFireTime();

					// In case trigger was replaced between acquiring and firing.
					waitingTriggers.Remove(ti);

					// call triggered on our copy, and the scheduler's copy
					ti.Trigger.Triggered();
					trigger.Triggered();
					ti.State = InternalTrigState.Waiting;

					TriggerFiredInfo tfi = new TriggerFiredInfo(
						RetrieveJob(trigger.JobKey),
						RetrieveJob(trigger.FailureJobKey),
						trigger,
						false,
						SystemTime.Now(),
						trigger.GetPreviousFireTime(), prevFireTime,
						trigger.GetNextFireTime());

					IJobDefinition job = tfi.JobDefinition;

					if (job.ConcurrentExecutionDisallowed)
					{
						DisallowConcurrentExecution(job);
					}
					else
					{
						if (ti.Trigger.GetNextFireTime() != null)
						{
							lock (lockObject)
							{
								waitingTriggers.Add(ti);
							}
						}
					}
					results.Add(new TriggerFiredResult(tfi));
				}

				return results;
			}
		}


		/// <summary> 
		/// Inform the <see cref="IJobStore" /> that the scheduler has completed the
		/// firing of the given <see cref="ITrigger" /> (and the execution its
		/// associated <see cref="IJobDefinition" />), and that the arguments
		/// in the given IJobDefinition should be updated if the  <see cref="IJobDefinition" />
		/// is stateful, and any associated <see cref="ITrigger" />s should be updated 
		/// accordingly (perhaps nulling out their 'next fire time' so they will no 
		/// fire again).
		/// </summary>
		public virtual void TriggeredJobComplete(ITrigger trigger,
			IJobDefinition jobDefinition, SchedulerInstructions triggerInstCode, object result)
		{
			// Works in a fixed order: it persists job arguments, lifts any concurrency hold,
			// schedules dependent triggers, catches up a one-at-a-time trigger, removes volatile
			// triggers, and finally applies the completion instruction. An unknown trigger key
			// stops after the hold and dependent steps.
			lock (lockObject)
			{
				IJobDefinition job;
				TriggerInfo ti;

				// it's possible that job is null, if it was deleted during execution
				if (jobsByKey.TryGetValue(jobDefinition.Key, out job))
				{
					if (jobDefinition.PersistJobDataAfterExecution)
					{
						// update the job data map

						var jobArgs = jobDefinition.Arguments;
						// Arguments are cloned with their dirty flag cleared, so later changes to
						// the caller's definition do not reach the store.
						if (jobArgs != null)
						{
							jobArgs = jobArgs.Clone() as DataDictionary;
							jobArgs.ClearDirtyFlag();
						}
						((JobDefinition)job).Arguments = jobArgs;
					}

					if (blockedJobs.Contains(job.Key))
					{
						AllowConcurrentExecution(job);

						OnSchedulingChange(null);
					}
				}
				else if (blockedJobs.Contains(jobDefinition.Key))
				{
					blockedJobs.Remove(jobDefinition.Key);
				}

				triggersByKey.TryGetValue(trigger.Key, out ti);
				if ((ti != null) && ti.HasDepdendentTriggers)
				{
					if (triggerInstCode != SchedulerInstructions.SetTriggerError
						&& triggerInstCode != SchedulerInstructions.SetAllJobTriggersError)
					{
						bool addedTriggers = false;
						// The job result selects ReturnIfTrue dependents. A bool true selects all
						// of them. A dictionary with "#return-if-true" uses that bool, and that
						// key wins even when false. Otherwise "#exec-dependent-list" selects only
						// the listed names, so "a, b,,c" gives {a, b, c}.
						if (result != null)
						{
							bool doReturnTrue = false;
							ISet<string> pred = null;

							if (result is bool)
							{
								doReturnTrue = (bool)result;
							}
							else if (result is IDictionary<string, object>)
							{
								IDictionary<string, object> dicRet = result as IDictionary<string, object>;
								object oo;
								if (dicRet.TryGetValue("#return-if-true", out oo))
								{
									if (oo is bool)
									{
										doReturnTrue = (bool)oo;
									}
								}
								else if (dicRet.TryGetValue("#exec-dependent-list", out oo) && oo is string)
								{
									doReturnTrue = true;
									pred = new HashSet<string>();
									foreach (var n in (oo as string).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
									{
										pred.Add(n.Trim());
									}
								}
							}

							if (doReturnTrue)
							{
								addedTriggers |= AddDependentWaitingTriggers(ti, DependentExecution.ReturnIfTrue, pred);
							}
						}
						// AtEnd dependents run after every completion that is not an error
						// instruction.
						addedTriggers |= AddDependentWaitingTriggers(ti, DependentExecution.AtEnd);
						if (addedTriggers)
						{
							OnSchedulingChange(null);
						}
					}
				}

				// It's possible that the job or trigger is null if it was
				// deleted during execution
				if ((ti?.Trigger.OnlyOneToRun == true))
				{
					// If a one-at-a-time trigger's fire time passed while it ran, which
					// acquisition skipped, it is moved to now so it fires promptly. It is
					// repositioned in the set only if it was queued.
					var tNext = ti.Trigger.GetNextFireTime();
					if (tNext != null && tNext.Value < SystemTime.Now())
					{
						bool wasWaiting = waitingTriggers.Remove(ti);
						ti.Trigger.SetNextFireTime(SystemTime.Now());
						if (wasWaiting)
						{
							waitingTriggers.Add(ti);
						}
					}
					OnSchedulingChange(null);
				}

				if (ti == null)
				{
					return;
				}
				// Volatile triggers are deleted after any run, whatever the instruction.
				if (trigger.Volatile == true)
				{
					RemoveTrigger(trigger.Key);
					OnSchedulingChange(null);
					return;
				}

				// If the scheduler's copy has a next fire time, the trigger is deleted. If it has
				// none, the stored copy decides: it is deleted only when that copy has no next
				// fire time either.
				if (triggerInstCode == SchedulerInstructions.DeleteTrigger)
				{
					log.Debug("Deleting trigger");
					DateTime? d = trigger.GetNextFireTime();
					if (!d.HasValue)
					{
						d = ti.Trigger.GetNextFireTime();
						if (!d.HasValue)
						{
							RemoveTrigger(trigger.Key);
						}
						else
						{
							log.Debug("Deleting cancelled - trigger still active");
						}
					}
					else
					{
						RemoveTrigger(trigger.Key);
						OnSchedulingChange(null);
					}
				}
				else if (triggerInstCode == SchedulerInstructions.SetTriggerComplete)
				{
					ti.State = InternalTrigState.Complete;
					waitingTriggers.Remove(ti);
					OnSchedulingChange(null);
				}
				else if (triggerInstCode == SchedulerInstructions.SetTriggerError)
				{
					log.Info(string.Format("Trigger {0} set to ERROR state.",
						trigger.Key));
					ti.State = InternalTrigState.Error;
					OnSchedulingChange(null);
				}
				else if (triggerInstCode == SchedulerInstructions.SetAllJobTriggersError)
				{
					log.Info(string.Format("All triggers of Job {0} set to ERROR state.",
						trigger.Key));
					SetAllTriggersOfJobToState(trigger.JobKey, InternalTrigState.Error);
					OnSchedulingChange(null);
				}
				else if (triggerInstCode == SchedulerInstructions.SetAllJobTriggersComplete)
				{
					SetAllTriggersOfJobToState(trigger.JobKey, InternalTrigState.Complete);
					OnSchedulingChange(null);
				}
				else if ((trigger as TriggerBase).DisableAfterExecution == true)
				{
					PauseTrigger(ti.Key);
				}
			}
		}

		/// <summary>
		/// Sets every record of the job to the given state. Any state other than Waiting also
		/// removes the record from the waiting set; Waiting records are not added back.
		/// </summary>
		protected virtual void SetAllTriggersOfJobToState(GroupedName jobKey, InternalTrigState state)
		{
			var tis = GetTriggerInfosForJob(jobKey);
			foreach (TriggerInfo ti in tis)
			{
				ti.State = state;
				if (state != InternalTrigState.Waiting)
				{
					waitingTriggers.Remove(ti);
				}
			}
		}

		/// <summary>
		/// For each record not in Error or Complete, this clears holds and initializes its fire
		/// time again from now. Disabled triggers are collected and paused after the lock is
		/// released. Any other record, including dependent ones, is queued if its fire time is at
		/// or after the cutoff; otherwise it is completed with no fire time.
		/// </summary>
		protected virtual void InitializeLoadedTriggers()
		{
			var disabledKeys = new List<GroupedName>();

			lock (lockObject)
			{
				DateTime misfireTime = SystemTime.Now();
				if (MisfireThreshold > TimeSpan.Zero)
				{
					misfireTime = misfireTime.AddMilliseconds(-1d * this.MisfireThreshold.TotalMilliseconds);
				}

				// Snapshot, so the loop does not walk the live list.
				foreach (TriggerInfo tinfo in triggers.ToArray())
				{
					if (tinfo.State == InternalTrigState.Error || tinfo.State == InternalTrigState.Complete)
					{
						continue;
					}
					waitingTriggers.Remove(tinfo);
					if (tinfo.State == InternalTrigState.Blocked)
					{
						tinfo.State = InternalTrigState.Waiting;
					}
					if (tinfo.State == InternalTrigState.PausedAndBlocked)
					{
						tinfo.State = InternalTrigState.Paused;
					}

					tinfo.Trigger.InitializeFireTime(TimeSpan.Zero, false);

					if (tinfo.Trigger.Enabled == false)
					{
						disabledKeys.Add(tinfo.Key);
					}
					else
					{
						DateTime? duf = tinfo.Trigger.GetNextFireTime();
						if (duf.HasValue && duf.Value >= misfireTime)
						{
							tinfo.State = InternalTrigState.Waiting;
							waitingTriggers.Add(tinfo);
						}
						else
						{
							tinfo.Trigger.SetNextFireTime(null);
							tinfo.State = InternalTrigState.Complete;
						}
					}
				}
			}
			// PauseTrigger takes the lock itself, so this step runs after the loop's lock is
			// released.
			if (disabledKeys.Count > 0)
			{
				foreach (var dkey in disabledKeys)
				{
					PauseTrigger(dkey);
				}
			}
		}

		void SetDirty(bool dirty = true)
		{
			if (!skipChanges)
			{
				isDirty = dirty;
			}
		}

		string GetFilePath()
		{
			return Path.Combine(
				Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ALRIZO_PATH), FILE_NAME);
		}

		bool SaveToFile()
		{
			if (isDirty)
			{
				// Cleared before writing, so a failed save is not retried until the next change
				// marks the store dirty.
				isDirty = false;
				return Save(GetFilePath());
			}
			return true;
		}
		bool LoadFromFile()
		{
			if (Load(GetFilePath()))
			{
				InitializeLoadedTriggers();
				return true;
			}

			return false;
		}

		static int CheckSignature(byte[] hdr)
		{
			return 0;
		}
		static int ReadHdrVersion(Stream stream)
		{
			return 0;
		}

		/// <summary>
		/// Moves the existing file to a .bak name, replacing any older backup, then writes a fresh
		/// file. It contains the job list and then the list of trigger objects; record states and
		/// dependency links are not written. Errors are logged and false returned.
		/// </summary>
		bool Save(string fullPath)
		{
			Stream stream = null;
			lock (lockObject)
			{
				try
				{
					var dirName = Path.GetDirectoryName(fullPath);
					if (!Directory.Exists(dirName))
					{
						Directory.CreateDirectory(dirName);
					}

					if (File.Exists(fullPath))
					{
						var att = File.GetAttributes(fullPath);
						if ((att | FileAttributes.ReadOnly) != 0)
						{
							att &= ~FileAttributes.ReadOnly;
							File.SetAttributes(fullPath, att);
						}

						// "job-store.conf" becomes "job-store.bak".
						var fnBak = Path.ChangeExtension(fullPath, "bak");
						if (File.Exists(fnBak))
						{
							File.Delete(fnBak);
						}
						File.Move(fullPath, fnBak);
					}

					// The old file was moved away, so this creates a new file with no other access
					// allowed while writing.
					stream = File.Open(fullPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);

					CompactBinaryFormatter bf = new CompactBinaryFormatter();
					// Jobs are written before triggers; Load reads them back in the same order.
					var lsJob = jobsByKey.Values.ToList();
					var lsTrig = triggersByKey.Values.Select(t => t.Trigger).ToList();

					bf.Serialize(stream, lsJob);
					bf.Serialize(stream, lsTrig);
					return true;
				}
				catch (Exception ex)
				{
					log.Warn("fail on save to " + FILE_NAME, ex);
				}
				finally
				{
					if (stream != null)
					{
						stream.Close();
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Reads the job list and the trigger list, merges in missing system jobs, and stores jobs
		/// before triggers because StoreTrigger rejects a trigger whose job is absent. A missing
		/// file returns false, but system jobs are still stored. Exceptions are logged and return
		/// false; anything stored before the failure remains.
		/// </summary>
		bool Load(string fullPath)
		{
			bool loaded = false;

			Stream stream = null;
			try
			{
				skipChanges = true;

				List<IJobDefinition> lsJob = null;
				List<ITrigger> lsTri = null;
				if (File.Exists(fullPath))
				{
					stream = File.Open(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read);
					int version = ReadHdrVersion(stream);

					CompactBinaryFormatter bf = new CompactBinaryFormatter();
					lsJob = (List<IJobDefinition>)bf.Deserialize(stream);
					lsTri = (List<ITrigger>)bf.Deserialize(stream);
					loaded = true;
				}

				// system job
				BuildSystemJobs();
				foreach (var it in systemJobs)
				{
					// System jobs match loaded jobs by full name only.
					bool def = lsJob is null ? false : (lsJob.Where(x => x.Key.FullName == it.Key.FullName).FirstOrDefault() != null);
					if (def == false)
					{
						if (lsJob == null)
						{
							lsJob = new List<IJobDefinition>();
						}
						lsJob.Add(it);
					}
				}

				if (lsJob != null)
				{
					foreach (var job in lsJob)
					{
						// Replace is true, so a repeated key later in the file overwrites the
						// earlier one.
						StoreJob(job, true, false);
					}

					if (lsTri != null)
					{
						foreach (var trig in lsTri)
						{
							StoreTrigger(trig, true, false);
						}

						// Second linking pass for dependents stored before their sources.
						// TriggerInfo.MakeDependency ignores keys it already holds.
						foreach (var tti in triggers)
						{
							MakeDependency(tti);
						}
					}
				}
			}
			catch (Exception ex)
			{
				log.Warn("Fail on load from " + FILE_NAME, ex);
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
				skipChanges = false;
			}

			return loaded;
		}

		void BuildSystemJobs()
		{
			JobDefinition backJob = new JobDefinition("$Backup", "$Backup");
			systemJobs.Add(backJob);
		}

		#region ILog

		/// <summary>
		/// Raises the <see cref=" Misfired" /> event.
		/// </summary>
		/// <param name="trigger">The trigger.</param>
		protected void OnMisfired(ITrigger trigger)
		{
			if (Misfired != null)
			{
				Misfired(this, new TriggerEventArgs(trigger));
			}
		}

		/// <summary>
		/// Raises the <see cref=" Finalized" /> event.
		/// </summary>
		/// <param name="trigger">The trigger.</param>
		protected void OnFinalized(ITrigger trigger)
		{
			if (Finalized != null)
			{
				Finalized(this, new TriggerEventArgs(trigger));
			}
		}

		/// <summary>
		/// Raises the <see cref="JobDeleted" /> event.
		/// </summary>
		protected void OnJobDeleted(GroupedName key)
		{
			if (JobDeleted != null)
			{
				JobDeleted(this, new KeyEventArgs(key.Name, key.Group));
			}
		}

		/// <summary>
		/// Raises the <see cref="SchedulingChange" /> event.
		/// </summary>
		protected void OnSchedulingChange(DateTime? newNextFireTime)
		{
			if (SchedulingChange != null)
			{
				SchedulingChange(this, new SchedulingChangeEventArgs(
					newNextFireTime
				));
			}
		}

		#endregion ILog
		#endregion IJobStore interface items


		#region dependent triggers

		/// <summary>
		/// Links a dependent trigger to its sources by adding its key to each stored source's
		/// dependents list. Null keys and sources that are not stored are ignored.
		/// </summary>
		void MakeDependency(TriggerInfo ti)
		{
			if (ti.IsTriggerDependentTrigger)
			{
				var cond = ti.Trigger as TriggerDependentTrigger;
				foreach (var triggerKey in cond.ReferTriggerKeys)
				{
					TriggerInfo triggerInfo;
					if (triggerKey != null && triggersByKey.TryGetValue(triggerKey, out triggerInfo))
					{
						triggerInfo.MakeDependency(ti.Key);
					}
				}
			}
		}

		/// <summary>
		/// Reverse of MakeDependency: drops this dependent's key from each stored source it refers
		/// to.
		/// </summary>
		void RemoveDependency(TriggerInfo ti)
		{
			if (ti.IsTriggerDependentTrigger)
			{
				var cond = ti.Trigger as TriggerDependentTrigger;
				foreach (var triggerKey in cond.ReferTriggerKeys)
				{
					TriggerInfo triggerInfo;
					if (triggerKey != null && triggersByKey.TryGetValue(triggerKey, out triggerInfo))
					{
						triggerInfo.RemoveDependency(ti.Key);
					}
				}
			}
		}

		TriggerInfo GetTriggerInfo(GroupedName key)
		{
			TriggerInfo ti;
			if (triggersByKey.TryGetValue(key, out ti))
			{
				return ti;
			}

			return null;
		}

		/// <summary>
		/// Resolves a source's dependent keys to stored dependent-trigger records. When
		/// onlyAvailables is set, it skips records that are blocked, paused, disabled, or whose job
		/// is held.
		/// </summary>
		IEnumerable<TriggerInfo> GetDependentTriggers(TriggerInfo ti, bool onlyAvailables)
		{
			var lst = new List<TriggerInfo>();
			foreach (var triggerKey in ti.GetDependentTriggers())
			{
				TriggerInfo triggerInfo;
				if (triggersByKey.TryGetValue(triggerKey, out triggerInfo) && triggerInfo.IsTriggerDependentTrigger)
				{
					if (onlyAvailables)
					{
						var geTrigger = triggerInfo.Trigger;
						if (triggerInfo.State == InternalTrigState.Blocked 
							|| triggerInfo.State == InternalTrigState.Paused 
							|| triggerInfo.State == InternalTrigState.PausedAndBlocked 
							|| blockedJobs.Contains(triggerInfo.JobKey) || !geTrigger.Enabled)
						{
							continue;
						}
					}
					lst.Add(triggerInfo);
				}
			}
			return lst;
		}

		/// <summary>
		/// Lazy iterator, evaluated as AddDependentWaitingTriggers walks it. That loop changes only
		/// the waiting set, not the maps or lists this reads.
		/// </summary>
		IEnumerable<TriggerInfo> GetDependentTriggers(TriggerInfo ti, DependentExecution de)
		{
			foreach (var triggerKey in ti.GetDependentTriggers())
			{
				TriggerInfo triggerInfo;

				if (triggersByKey.TryGetValue(triggerKey, out triggerInfo)
					&& triggerInfo.IsTriggerDependentTrigger
					&& (triggerInfo.Trigger as TriggerDependentTrigger).DependentExecution == de)
				{
					yield return triggerInfo;
				}
			}
		}

		/// <summary>
		/// Each eligible dependent of kind de, limited to names in pred when pred is given, gets a
		/// next fire time of base plus its FireDelayTime. Base is now, or for AtStart the source's
		/// next fire time if later. A source due in 10 s with a 5 s delay gives now+15 s. Returns
		/// whether anything was scheduled.
		/// </summary>
		bool AddDependentWaitingTriggers(TriggerInfo ti, DependentExecution de, ISet<string> pred = null)
		{
			bool changed = false;

			foreach (var item in GetDependentTriggers(ti, de))
			{
				var gti = item.Trigger as TriggerDependentTrigger;

				if (item.State != InternalTrigState.Blocked
				  && item.State != InternalTrigState.Paused
				  && item.State != InternalTrigState.PausedAndBlocked
				  && !blockedJobs.Contains(item.JobKey)
				  && item.Trigger.Enabled)
				{
					// pred compares the trigger's Name only, not its group.
					if (pred == null || pred.Contains(item.Trigger.Key.Name))
					{
						DateTime? base_time = SystemTime.Now();
						if (de == DependentExecution.AtStart)
						{
							var nextFireTime = ti.Trigger.GetNextFireTime();
							if (nextFireTime > base_time)
							{
								base_time = nextFireTime;
							}
						}

						// Removed before the fire time changes and re-added afterwards so the
						// sorted order stays valid.
						waitingTriggers.Remove(item);
						gti.SetNextFireTime(base_time + gti.FireDelayTime);
						waitingTriggers.Add(item);
						changed = true;
					}
				}
			}

			return changed;
		}

		#endregion dependent triggers

		/// <summary>
		/// Writes the job result into the context's "#result-arguments" dictionary under the key of
		/// each available dependent trigger, creating the dictionary when absent. Unknown triggers
		/// and triggers without available dependents leave the context untouched.
		/// </summary>
		public void StoreResult(SchedulerContext ctx, GroupedName triggerKey, object result)
		{
			lock (lockObject)
			{
				var ti = GetTriggerInfo(triggerKey);
				if (ti == null)
				{
					return;
				}

				var depTriggers = GetDependentTriggers(ti, true);
				if (depTriggers.Count() == 0)
				{
					return;
				}

				object oo;
				if (ctx.TryGetValue("#result-arguments", out oo) == false)
				{
					ctx.Add("#result-arguments", oo = new Dictionary<GroupedName, object>());
				}
				var dicArgs = oo as Dictionary<GroupedName, object>;
				foreach (var dep in depTriggers)
				{
					dicArgs[dep.Key] = result;
				}
			}
		}

		public IEnumerable<GroupedName> GetDependentTriggers(ITrigger trigger)
		{
			lock (lockObject)
			{
				// Copied to a list, so the caller does not enumerate the live dependents
				// collection outside the lock.
				return GetTriggerInfo(trigger.Key).GetDependentTriggers().ToList();
			}
		}

		#region nested types

		/// <summary>
		/// Orders records by their triggers through TriggerTimeComparer. A SortedSet refuses to add
		/// a record that compares as 0 to one it already holds.
		/// </summary>
		private class TriggerInfoComparer : IComparer<TriggerInfo>
		{
			private readonly TriggerTimeComparer ttc = new TriggerTimeComparer();

			public int Compare(TriggerInfo x, TriggerInfo y)
			{
				return ttc.Compare(x.Trigger, y.Trigger);
			}
		}

		/// <summary>
		/// Mutable per-trigger record holding the state and the keys of triggers that depend on
		/// this one. Equality and hash code use the trigger key only.
		/// </summary>
		[DebuggerDisplay("{Key}")]
		protected internal class TriggerInfo : IEquatable<TriggerInfo>
		{
			public readonly GroupedName Key;
			public readonly GroupedName JobKey;
			public readonly ITrigger Trigger;
			public InternalTrigState State;

			/// <summary>
			/// Created on first MakeDependency; null means no dependents.
			/// </summary>
			private Common.Array<GroupedName> dependentTriggers;

			public bool IsTriggerDependentTrigger
			{
				get { return Trigger is TriggerDependentTrigger; }
			}

			internal TriggerInfo(ITrigger trigger)
			{
				Trigger = trigger;
				Key = trigger.Key;
				JobKey = trigger.JobKey;
			}

			public bool Equals(TriggerInfo other)
			{
				if (ReferenceEquals(this, other))
				{
					return true;
				}
				return other != null && other.Key.Equals(Key);
			}

			public override bool Equals(object obj)
			{
				return Equals(obj as TriggerInfo);
			}

			public override int GetHashCode()
			{
				return Key.GetHashCode();
			}

			internal bool HasDepdendentTriggers
			{
				get { return dependentTriggers != null && dependentTriggers.Count > 0; }
			}

			/// <summary>
			/// Adds a dependent key once; repeated keys are ignored.
			/// </summary>
			internal void MakeDependency(GroupedName triggerKey)
			{
				if (dependentTriggers == null)
				{
					dependentTriggers = new Common.Array<GroupedName>();
				}
				if (!dependentTriggers.Contains(triggerKey))
				{
					dependentTriggers.Add(triggerKey);
				}
			}

			internal void RemoveDependency(GroupedName triggerKey)
			{
				if (dependentTriggers != null)
				{
					dependentTriggers.Remove(triggerKey);
				}
			}

			/// <summary>
			/// Yields an empty sequence when no dependents were ever added; otherwise it returns
			/// the live collection.
			/// </summary>
			internal IEnumerable<GroupedName> GetDependentTriggers()
			{
				IEnumerable<GroupedName> deps = dependentTriggers;
				return deps ?? Enumerable.Empty<GroupedName>();
			}

			internal void SetDependentTriggers(IEnumerable<GroupedName> dependentTriggers)
			{
				if (dependentTriggers == null)
				{
					return;
				}
				foreach (GroupedName triggerKey in dependentTriggers)
				{
					MakeDependency(triggerKey);
				}
			}
		}

		/// <summary>
		/// Waiting is 0, so a newly created record starts in Waiting.
		/// </summary>
		protected internal enum InternalTrigState
		{
			Waiting = 0,
			Acquired = 1,
			Executing = 2,
			Complete = 3,
			Paused = 4,
			Blocked = 5,
			PausedAndBlocked = 6,
			Error = 7,
		}

		#endregion nested types
	}
}
