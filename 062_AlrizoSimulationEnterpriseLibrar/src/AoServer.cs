using System;
using System.Collections;
using System.Collections.Generic;
using Alrizo.Simulation.Engine;


namespace Alrizo.Simulation.EnterpriseLibrary
{
    /// <summary>
    /// Server with optional queuing upon input or output
    /// </summary>
    public class AoServer : ActiveObject
    {
        protected ISimEntity _entity;
        private Statistics _statsUtilization;
        private bool _statsEnabled;
        private EventCondition _inMonitor;
        private EventTimeout _timer;
        

        /// <summary>
        /// Items in service share the server. RemainTime is the work left at full speed, and
        /// LastTime is when it was last brought up to date.
        /// </summary>
        protected List<ProcInfo> _contents = new List<ProcInfo>();    // material contents (for queuing)
        private Time _serviceTime = Time.Zero;
        /// <summary>
        /// CanEnter compares against this, so input is pulled only while Count is below it.
        /// </summary>
        private int _capacity = 1;
        private double _performance = 1.0;
        /// <summary>
        /// Index into _contents of the item that finishes first. It is set whenever finish times
        /// are recomputed.
        /// </summary>
        private int _nextOut = -1;

        public readonly EntityInPort Input;
        public readonly EntityOutPortPush Output;
        /// <summary>
        /// Delegate Handler. Called when material enters server
        /// </summary>
        public NotifyHandler Enter;
        /// <summary>
        /// Delegate Handler. Called material has left server
        /// </summary>
        public NotifyHandler Exit;
        /// <summary>
        /// Delegate Handler. Use this callback to change service time.
        /// </summary>
        public GetTimeHandler GetServiceTime;

        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <param name="co">Simulation coordinator</param>
        public AoServer(Coordinator co) : base(co)
        {
            Input = new EntityInPort(this);
            Output = new EntityOutPortPush(this);
            _inMonitor = new EventCondition(this, new ConditionDelegate(checkInput), new ActionDelegate(getInput));
            _timer = new EventTimeout(this, Time.Zero, new ActionDelegate(entityOut));
        }

        /// <summary>
        /// Gets (last retrieved) material
        /// </summary>
        /// <value>
        /// The entity.
        /// </value>
        public ISimEntity Entity => _entity;

        /// <summary>
        /// Gets or sets the (last) service time.
        /// </summary>
        /// <value>
        /// The service time.
        /// </value>
        public Time ServiceTime
        {
            get => _serviceTime;
            set => _serviceTime = FixTime(value);
        }

        /// <summary>
        /// Gets or sets the capacity.
        /// </summary>
        /// <value>
        /// The capacity.
        /// </value>
        public int Capacity
        {
            get => _capacity;
            set => _capacity = value;
        }

        /// <summary>
        /// Gets or sets the performance modification factor.
        /// </summary>
        /// <value>
        /// The performance.
        /// </value>
        public double Performance
        {
            get => _performance;
            set => _performance = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [stats enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [stats enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool StatsEnabled
        {
            get { return _statsEnabled; }
            set { _statsEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the statistics resource utilisation
        /// </summary>
        /// <value>
        /// The stats resource usage.
        /// </value>
        public Statistics StatsUtilization
        {
            get
            {
                // Created on first use, so ResetStats does nothing until stats have been read or
                // recorded.
                if (_statsUtilization == null)
                {
                    _statsUtilization = new StatisticsContinuous(this);
                }
                return _statsUtilization;
            }
            set
            {
                _statsUtilization = value;
            }
        }
        /// <summary>
        /// Return list of entites in server
        /// </summary>
        /// <value>
        /// The list of all contents.
        /// </value>
        public IEnumerable<ISimEntity> Contents
        {
            get
            {
                foreach (ProcInfo pi in _contents)
                {
                    yield return pi.Entity;
                }
            }
        }

        protected List<ProcInfo> ContentList => _contents;

        /// <summary>
        /// Gets the number of currently contained objects.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        public int Count => _contents.Count;

        /// <summary>
        /// Returns indexed contained object
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public ISimEntity Get(int index)
        {
            return _contents[index].Entity;
        }

        /// <summary>
        /// Used by SimObject invokes the notification (if installed) for entering server
        /// </summary>
        protected virtual void OnEnter()
        {
            if (Enter != null)
                Enter(this);
        }

        /// <summary>
        ///  Used internally, invokes the notification (if installed) for leaving server
        /// </summary>
        protected virtual void OnExit()
        {
            if (Exit != null)
                Exit(this);
        }

        /// <summary>
        /// Used by SimObject invokes the notification (if installed) for modification of service time
        /// </summary>
        protected virtual Time OnGetServiceTime()
        {
            if (GetServiceTime != null)
                return FixTime(GetServiceTime(this));
            else
                return Time.MinValue;
        }

        /// <summary>
        /// Returns true if a new request can be accepted ((Capacity))
        /// </summary>
        /// <returns></returns>
        public virtual bool CanEnter()
        {
            if (_contents.Count >= _capacity)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Called when ActiveObject has been started.
        /// </summary>
        protected override void OnStart()
        {
            Input.Register();
            Output.Register();
        }

        /// <summary>
        /// Called when ActiveObject has been modified.
        /// </summary>
        protected override void OnModified()
        {
            _inMonitor.Start();
        }

        private bool checkInput(object sender)
        {
            return Input.IsEntityReady() && CanEnter();
        }

        private void getInput(object sender, object args)
        {
            ISimEntity entity = Input.GetEntity();
            if (entity == null) return;    // No entities available

            onEntityIn(entity);
            _inMonitor.ContinueMonitoring();
        }

        private void onEntityIn(ISimEntity entity)
        {
            _entity = entity;
            //Server perform ProcessingTime
            Time st = OnGetServiceTime();
            bool useConfigured = st.Equals(Time.MinValue);
            if (useConfigured) st = _serviceTime;
            // Performance scales speed: 2.0 halves the service time, 0.5 doubles it.
            Time scaledTime = FixTime(st / _performance);
            if (!useConfigured) _serviceTime = scaledTime;
            _timer.Reset();     // Reset the timer to compensate for rounding
            Time now = Engine.Now;
            Time minTime = Time.Infinity;
            int count = _contents.Count;
            //the minTime tells us the time period to next exiting , the nextOut will tell us which item is routing out
            for (int i = 0; i < count; i++)
            {
                ProcInfo pi = _contents[i];
                // Before this arrival, count items were sharing, so each progressed by the elapsed
                // time divided by count.
                pi.RemainTime -= (now - pi.LastTime) / (count);
                if (pi.RemainTime < Time.Zero) pi.RemainTime = 0;   // Account for rounding problems
                pi.LastTime = Engine.Now;
                // With count + 1 items sharing, finishing takes remaining work times count + 1.
                // Example: an item with 6 left and a newcomer needing 4 finish in 12 and 8, so the
                // newcomer leaves first.
                Time t = pi.RemainTime * (count + 1);
                if (t < minTime)
                {
                    minTime = t;
                    _nextOut = i;
                }
            }
            _contents.Add(new ProcInfo(_entity, now, scaledTime));
            Time entTime = scaledTime * (count + 1);
            if (entTime < minTime)
            {
                minTime = entTime;
                _nextOut = count;
            }

            // Notify and simulate
            OnEnter();
            _timer.Restart(minTime);
            UpdateStats();
        }

        private void entityOut(object sender, object args)
        {
            // Take next ProcInfo from process queue
            SetModified();  // Setup for update coroutine
            // _nextOut was chosen at the last recompute, and the list has not changed since.
            ProcInfo pi = _contents[_nextOut];
            _contents.RemoveAt(_nextOut);
            _entity = pi.Entity;

            // Notify
            OnExit();
            UpdateStats();
            // Exit and stats run before the entity is pushed downstream.
            Output.Take(_entity);

            // Update process information times
            Time now = Engine.Now;
            Time minTime = Time.Infinity;
            int count = _contents.Count;
            //the minTime tells us the time period to next exiting , the nextOut will tell us which item is routing out
            for (int i = 0; i < count; i++)
            {
                pi = _contents[i];
                // count + 1 items were sharing until this departure, so the elapsed time is split
                // among that many.
                pi.RemainTime -= (now - pi.LastTime) / (count + 1);
                if (pi.RemainTime < Time.Zero) pi.RemainTime = 0;   // Account for rounding problems
                pi.LastTime = now;
                Time t = pi.RemainTime * (count);
                if (t < minTime)
                {
                    minTime = t;
                    _nextOut = i;
                }
            }

            // Restart timer
            if (count > 0)
            {
                _timer.Restart(minTime);
            }
        }

        protected class ProcInfo
        {
            public ISimEntity Entity;
            public Time LastTime;
            public Time RemainTime;

            public ProcInfo(ISimEntity e, Time t, Time r)
            {
                Entity = e;
                LastTime = t;
                RemainTime = r;
            }
        }
        internal void UpdateStats()
        {
            if (_statsEnabled)
                StatsUtilization.Add(_contents.Count > 0 ? 1 : 0);
        }
        public void ResetStats()
        {
            if (_statsUtilization != null)
                _statsUtilization.Reset();
        }
    }
}
