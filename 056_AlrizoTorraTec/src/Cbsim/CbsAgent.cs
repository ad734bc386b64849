/*
 * Holds the simulation's agents and drives them through Initialize, Run and Done as the solver
 * calls them. Each run step puts the agents that may run into groups by ThreadGroup. The groups
 * run on parallel tasks when the configuration allows it and there is more than one group;
 * otherwise they run one after another. Each agent keeps batches in per-key StockInfo queues, and
 * CbsAgentRunControl gives both the owning agent id and the key. Clock reads pass from agent to
 * manager to solver. CbsAllocateContext is a keyed store for dispatch that also carries the
 * resolved ModelContext.
 */
using System;
using System.Collections.Generic;

using Alrizo.Task.Execution;
using Alrizo.Simulation.Engine;
using Alrizo.TorraTec.Simulation;
using Alrizo.Common;

namespace Alrizo.TorraTec.Cbsim
{
    #region CbsAgentManager
    /// <summary>
    /// Manages agents.
    /// </summary>
    public class CbsAgentManager : ISimulationClock
    {
        /// <summary>
        /// Supplies the current time and the engine start time used to detect the first step.
        /// </summary>
        private CbsSolver solver;
        private List<CbsAgent> agents = new List<CbsAgent>();

        internal CbsAgentManager(CbsSolver solver)
        {
            this.solver = solver;
        }

        #region ISimulationClock Members
        public Alrizo.Simulation.Engine.Time Now 
        {
            get { return solver.Now; }
        }

        public DateTime NowDT 
        {
            get { return solver.NowDT; }
        }

        #endregion
        
        /// <summary>
        /// Returns false with no agents and then skips all setup. Otherwise InitializeBatches runs
        /// before any agent's Initialize, and each agent is bound to this manager.
        /// </summary>
        internal bool Initialize()
        {
            if (this.agents.Count == 0) return false;

            this.InitializeBatches();

            foreach (var agent in this.agents) {
                agent.Initialize(this);
            }

            return true;
        }

        /// <summary>
        /// False tells the caller that no agents exist and nothing ran.
        /// </summary>
        internal bool Run()
        {
            if (this.agents.Count == 0) return false;

            this.OnRun();

            return true;
        }

        internal void Done()
        {
            if (this.agents.Count == 0) return;

            this.OnDone();
        }

        private void OnRun()
        {
            var now = this.solver.Now;
            // True only when solver time equals the engine start time; it is passed to CanRun and
            // Run so agents can do their start handling on the first step.
            var atBegin = now == this.solver.Engine.StartTime;

            // Agents in one group run one after another on the same task, in list order.
            var rungroups = new Dictionary<string, List<CbsAgent>>();

            foreach (var a in this.agents)
            {
                if (!a.CanRun(atBegin)) 
                    continue;

                // Dictionary keys cannot be null, so a null ThreadGroup joins the same group as an
                // empty one.
                var gid = a.ThreadGroup??""; // null is empty group.
                
                List<CbsAgent> l;
                if (!rungroups.TryGetValue(gid, out l))
                    rungroups[gid] = l = new List<CbsAgent>();

                l.Add(a);
            }

            // Tasks are used only with at least two groups and the flag set. Agents in different
            // groups then run at once, so their Run code must not share unsynchronized state.
            if (rungroups.Count > 1 && CbsConfiguration.Instance.EnableThreadedAgentRun)
            {                
                int idx = 0;
                var tasks = new System.Threading.Tasks.Task[rungroups.Count];

                foreach (var l in rungroups.Values)                    
                {
                    // Each task captures the group list of its own loop iteration and runs that
                    // group's agents in order.
                    tasks[idx] = new System.Threading.Tasks.Task(
                        () => {
                            foreach (var agent in l) {
                                agent.Run(atBegin);
                            }
                        }
                        );

                    tasks[idx++].Start();
                }

                // Blocks until every group finishes; an exception in any task comes out of WaitAll
                // as an AggregateException.
                System.Threading.Tasks.Task.WaitAll(tasks);
            }
            else
            {
                foreach (var arr in rungroups.Values)
                {
                    foreach (var agent in arr)
                    {
                        agent.Run(atBegin);
                    }
                }
            }
        }
        
        /// <summary>
        /// Done is called on every agent, with no CanRun check.
        /// </summary>
        private void OnDone()
        {
            foreach (var a in this.agents)
            {
                a.Done();
            }
        }

        /// <summary>
        /// Returns the live list, so changes through it alter which agents run.
        /// </summary>
        public ICollection<CbsAgent> Agents
        {
            get
            {
                return this.agents;
            }
        }

        /// <summary>
        /// Linear search that returns the first agent with a matching id, or null if none has it.
        /// </summary>
        public CbsAgent GetAgent(string id)
        {
            foreach (var a in this.Agents)
            {
                if (a.Id == id) return a;
            }

            return null;
        }

        /// <summary>
        /// The type comes from GetAgentType, so it may be a registered subclass. That type needs a
        /// constructor taking (CbsAgentManager, string). A null or empty id throws.
        /// </summary>
        public CbsAgent Add(string id)
        {
            if (string.IsNullOrEmpty(id)) throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, "CbsAgentManager.Add", "id"));

            var res = (CbsAgent)Activator.CreateInstance(CbsAgent.GetAgentType(), this, id);

            this.Add(res);

            return res;
        }

        /// <summary>
        /// Duplicates are not checked; an agent added twice is run twice per step.
        /// </summary>
        public void Add(CbsAgent agent)
        {
            if (agent == null) throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, "CbsAgentManager.Add", "agent"));

            this.agents.Add(agent);
        }

        public void Remove(string id)
        {
            if (string.IsNullOrEmpty(id)) throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, "CbsAgentManager.Remove", "id"));

            // The break matters: changing the list and then continuing the foreach would throw
            // InvalidOperationException. Only the first agent with the id is removed.
            foreach (var a in this.agents)
            {
                if (a.Id == id)
                {
                    this.agents.Remove(a);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the first match, or null when none matches.
        /// </summary>
        public CbsAgent Find(Predicate<CbsAgent> match)
        {
            if (match == null) throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, "CbsAgentManager.Find", "match"));

            return this.agents.Find(match);
        }

        private string GetAgentID(CbsBatch batch)
        {
            return CbsAgentRunControl.Instance.GetAgentID(batch);
        }

        /// <summary>
        /// The agent chosen by the run control must already be added, because GetAgent returns null
        /// for an unknown id.
        /// </summary>
        public void AddBatch(CbsBatch batch)
        {
            var id = this.GetAgentID(batch);
            var mgr = this.GetAgent(id);
            mgr.Enter(batch);
        }

        public void RemoveBatch(CbsBatch batch)
        {
            var id = this.GetAgentID(batch);
            var mgr = this.GetAgent(id);
            mgr.Remove(batch);
        }

        private void InitializeBatches()
        {

        }
    }
    #endregion

    /// <summary>
    /// Keeps batches grouped by a key into StockInfo entries and passes its lifecycle hooks to the
    /// shared init and run controls; subclasses can override the On* hooks.
    /// </summary>
    [FEBaseClass(Root = "Cbs", IsTypeBinding = true, Description = "Cbs agent class" )]
    public class CbsAgent : ISimulationClock
    {
        /// <summary>
        /// Pairs one key with the queue of batches filed under it.
        /// </summary>
        public class StockInfo
        {
            public object Key { get; private set; }
            public SearchQueueEx<ICbsBatch> Batches { get; private set; }

            public StockInfo(object key)
            {
                this.Key = key;
                this.Batches = new SearchQueueEx<ICbsBatch>(null);
            }
        }

        public Dictionary<object, StockInfo> Stocks {
            get {
                return this.mappings;
            }
        }

        public string Id { get; private set; }

        public int Priority { get; set; }

        /// <summary>
        /// Agents that share this value run one after another on a single task; null and empty
        /// count as the same group.
        /// </summary>
        public string ThreadGroup { get; set; }        

        internal CbsAgentInitControl InitControl { get; set; }

        internal CbsAgentRunControl RunControl { get; set; }

        private CbsAgentManager mgr;
        private Dictionary<object, StockInfo> mappings = new Dictionary<object, StockInfo>();

        #region constructors & methods
        /// <summary>
        /// This signature is the one the manager's Add(string) uses through Activator.
        /// </summary>
        public CbsAgent(CbsAgentManager mgr, string id)
        {
            this.mgr = mgr;
            this.Id = id;

            this.InitControl = CbsAgentInitControl.Instance;
            this.RunControl = CbsAgentRunControl.Instance;
        }

        /// <summary>
        /// The key comes from the run control, and a null key throws. The first batch for a key
        /// creates its StockInfo, then the batch is added with AddFirst.
        /// </summary>
        public virtual void Enter(ICbsBatch batch)
        {
            var key = this.GetKey(batch);
            if (key == null) throw new ArgumentNullException("key");

            this.GetStockInfo(key, true).Batches.AddFirst(batch);
        }

        /// <summary>
        /// Never creates a StockInfo; an unknown key returns quietly. The key must resolve the same
        /// way as in Enter for the batch to be found.
        /// </summary>
        public virtual void Remove(ICbsBatch batch)
        {
            var key = this.GetKey(batch);
            if (key == null) throw new ArgumentNullException("key");

            var s = this.GetStockInfo(key);
            if (s == null) return;

            s.Batches.Remove(batch);
        }

        public StockInfo GetStockInfo(object key)
        {
            return this.GetStockInfo(key, false);
        }

        /// <summary>
        /// With create false a missing key gives null; with create true a new entry is stored and
        /// returned.
        /// </summary>
        protected StockInfo GetStockInfo(object key, bool create)
        {
            StockInfo res = null;
            if (!this.mappings.TryGetValue(key, out res) && create) 
                this.mappings.Add(key, res = new StockInfo(key));

            return res;
        }

        private object GetKey(ICbsBatch batch)
        {
            return this.RunControl.GetBatchKey(this, batch);
        }
        #endregion

        #region ISimulationClock Members

        /// <summary>
        /// Explicit interface member, reachable only through an ISimulationClock reference; it
        /// reads the manager, so agents see the solver's time.
        /// </summary>
        Time ISimulationClock.Now
        {
            get { return this.mgr.Now; }
        }

        DateTime ISimulationClock.NowDT
        {
            get { return this.mgr.NowDT; }
        }

        #endregion

        #region methods called from TaskParent.

        /// <summary>
        /// Replaces the manager given at construction with the one now initializing this agent.
        /// </summary>
        internal void Initialize(CbsAgentManager mgr)
        {
            this.mgr = mgr;

            this.OnInitialize();
        }

        /// <summary>
        /// Order per step: OnStartAgent only on the first step, then OnBeforeRun, OnRun and
        /// OnAfterRun on the run control.
        /// </summary>
        internal void Run(bool atBegin)
        {
            if (atBegin)
            {
                this.OnStartAgent();
            }

            this.RunControl.OnBeforeRun(this);
            
            this.OnRun();

            this.RunControl.OnAfterRun(this);
        }

        internal void Done()
        {
            this.OnDone();
        }

        #endregion

        protected virtual void OnStartAgent()
        {
            this.RunControl.OnStartAgent(this);
        }

        protected virtual void OnInitialize()
        {
            this.InitControl.OnInitializedAgent(this);
        }

        protected virtual void OnRun()
        {
            this.RunControl.OnRun(this);
        }

        protected virtual void OnDone()
        {
        }

        /// <summary>
        /// Uses the type registered for CbsAgent if there is one, else CbsAgent itself.
        /// </summary>
        internal static Type GetAgentType()
        {
            var res = TypeRegistry.Resolve<CbsAgent>(null);

            if (res == null) return typeof(CbsAgent);

            return res;
        }

        internal bool CanRun(bool atBegin)
        {
            return this.RunControl.CanAgentRun(this, atBegin);
        }
    }

    public class CbsAllocateContext : IDispatchContext
    {
        private ModelContext _ctx;

        public CbsAllocateContext()
        {
            // Resolved once here, so every later read returns this same instance.
            _ctx = ServiceLocator.Resolve<ModelContext>(true);
        }

        /// <summary>
        /// Clears the stored entries but keeps the ModelContext.
        /// </summary>
        public void Reset()
        {
            _dict.Clear();
        }

        #region IDispatchContext Members
        public ModelContext ModelContext 
        {
            get { return _ctx; }
        }
        #endregion
        #region member KeyValue controllers.
        private Dictionary<object, object> _dict = new Dictionary<object, object>();

        /// <summary>
        /// A missing key on get throws KeyNotFoundException; set overwrites an existing value.
        /// </summary>
        public object this[object key]
        {
            get { return _dict[key]; }
            set { _dict[key] = value; }
        }

        public ICollection<object> Keys
        {
            get { return _dict.Keys; }
        }

        public void Set(object key, object value)
        {
            if (key == null) throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, "DispatchContext.Set", "key"));
            _dict[key] = value;
        }

        public void Remove(object key)
        {
            if (key == null) throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, "DispatchContext.Remove", "key"));
            // A missing key is ignored rather than reported.
            if (_dict.ContainsKey(key)) _dict.Remove(key);
        }

        public TValue Get<TValue>(object key, TValue defaultValue)
        {
            if (key == null) throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, "DispatchContext.Get", "key"));
            return _dict.GetValue<TValue>(key, defaultValue);
        }

        public TValue GetOrAdd<TValue>(object key, Func<object, TValue> creator)
        {
            if (key == null) throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, "DispatchContext.GetOrAdd", "key"));
            if (creator == null) throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, "DispatchContext.GetOrAdd", "creator"));

            // An existing key returns its stored value and never calls creator. For example, a
            // first GetOrAdd("k", f) calls f("k") and stores the result, and a second call returns
            // that stored value.
            if (_dict.ContainsKey(key))
            {
                return _dict.GetValue<TValue>(key, default(TValue));
            }

            var res = creator(key); _dict[key] = res; return res;
        }

        public TValue Pop<TValue>(object key, TValue defaultValue)
        {
            if (key == null) throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, "DispatchContext.Pop", "key"));

            object o;

            // Removes the entry and casts it. A stored value of another type throws
            // InvalidCastException, and a missing key returns defaultValue.
            if (_dict.TryGetValue(key, out o))
            {
                _dict.Remove(key);
                return (TValue)o;
            }
            else
            {
                return defaultValue;
            }
        }

        #endregion
    }
}
