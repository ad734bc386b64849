using System.Collections.Generic;
using Alrizo.Simulation.Engine;

namespace Alrizo.Simulation.EnterpriseLibrary
{
    /// <summary>
    /// Simulation object describing a Scheduler
    /// </summary>
    public class AoSchedule : ActiveObject
    {
        #region private members

        /// <summary>
        /// Ceiling for _capacity: repairs never lift capacity above it. It starts as the initial
        /// capacity and each timetable row then replaces it.
        /// </summary>
        private int _limit;
        private int _eventPriority = -20;
        /// <summary>
        /// Completed passes through a periodic timetable. Each row's EventTime is offset by
        /// _periodNum * _period.
        /// </summary>
        private int _periodNum = 0;

        /// <summary>
        /// -1 marks a non-periodic timetable. Any other value repeats the table with this period.
        /// </summary>
        private Time _period = -1.0;
        private IList<AoScheduleItem> _scheduleTable;
        //Pairs of ScheduleTime and failTime, since using list to store current toFails events,
        //To find the next toFail and remove
        private List<ScheduleTS> _toFailed = new List<ScheduleTS>();
        /// <summary>
        /// Entry the failure timer is armed for. It is null when _toFailed is empty.
        /// </summary>
        private ScheduleTS _toFTS;
        private List<ScheduleTS> _toCapacity = new List<ScheduleTS>();
        private ScheduleTS _toCTS;
        private int _capacity;
        private int _initialCapacity = 1;
        private object _tag;
        private int _failed;
        private int _step;
        private int _totalFailures;
        private int _totalRepairs;
        private Time _mttr;
        private Time _mttf;
        private bool _enableFailures;
        EventTimeout _toFailureTimer;
        EventTimeout _toCapacityTimer;
        private DynamicEvent _timer;

        #endregion

        /// <summary>
        /// Delegate Handler. Called when capacity changes
        /// </summary>
        public event NotifyHandler Notify;

        /// <summary>
        /// Used by dynamic event invokes the notification (if installed) for changing capacity
        /// </summary>
        protected virtual void OnNotify()
        {
            Notify?.Invoke(this);
        }

        /// <summary>
        /// Delegate Handlers. Use these callbacks to get the time to failure and the time to repair
        /// </summary>
        public GetTimeHandler GetTTF;
        public GetTimeHandler GetTTR;
        /// <summary>
        /// Without a GetTTF handler the time to failure is infinite, so the unit never fails.
        /// </summary>
        protected virtual Time OnGetTTF()
        {
            if (GetTTF != null)
                return FixTime(GetTTF(this));
            else
                return Time.Infinity;
        }

        /// <summary>
        /// Without a GetTTR handler repair takes zero time.
        /// </summary>
        protected virtual Time OnGetTTR()
        {
            if (GetTTR != null)
                return FixTime(GetTTR(this));
            else return Time.Zero;
        }

        /// <summary>
        /// Standard constructor
        /// </summary>
        public AoSchedule(Coordinator co) : base(co)
        {
            // Both timers use priority -200 and are rearmed with Restart, so at most one failure
            // event and one repair event are pending at a time.
            _toFailureTimer = new EventTimeout(this, Time.Zero, new ActionDelegate(toFailerTimer));
            _toFailureTimer.Priority = -200;
            _toCapacityTimer = new EventTimeout(this, Time.Zero, new ActionDelegate(toCapacityTimer));
            _toCapacityTimer.Priority = -200;
        }

        /// <summary>
        /// Used for composition and object nesting
        /// </summary>
        /// <param name="ao">Object containing this active object</param>
        public AoSchedule(ActiveObject ao) : this(ao.Engine)
        {
            ao.AddChild(this);
        }

        /// <summary>
        /// Gets the max scheduled capacity.
        /// </summary>
        /// <value>
        /// The limit.
        /// </value>
        public int Limit => _limit;

        /// <summary>
        /// Gets or sets the priority of events doing scheduling.
        /// If capacity change at the same time as other Active Object , we may need to change it to makesure
        /// schedule happen before other Active Object
        /// </summary>
        /// <value>
        /// The eventPriority.
        /// </value>
        public int EventPriority
        {
            get { return _eventPriority; }
            set { _eventPriority = value; }
        }

        public IList<AoScheduleItem> ScheduleTable
        {
            get { return _scheduleTable; }
            set { _scheduleTable = value; }
        }

        /// <summary>
        /// Gets or sets the period.
        /// </summary>
        /// <value>
        /// The period.
        /// </value>
        public Time Period
        {
            get { return _period; }
            set { _period = value; }
        }

        /// <summary>
        /// Gets the current step.
        /// </summary>
        /// <value>
        /// The step.
        /// </value>
        public int Step => _step;

        /// <summary>
        /// Gets the current max capacity.
        /// </summary>
        /// <value>
        /// The capacity.
        /// </value>
        public int Capacity => _capacity;

        /// <summary>
        /// Gets or sets the initial capacity , participating in failure scheduling
        /// </summary>
        /// <value>
        /// The initialCapacity.
        /// </value>
        public int InitialCapacity
        {
            get => _initialCapacity;
            set => _initialCapacity = value;
        }

        /// <summary>
        /// Gets the current capacity tag.
        /// </summary>
        /// <value>
        /// The tag.
        /// </value>
        public object Tag => _tag;

        /// <summary>
        /// Gets or sets the MTTF.
        /// </summary>
        /// <value>
        /// The MTTF.
        /// </value>
        public Time MTTF
        {
            get => _mttf;
            set => _mttf = FixTime(value);
        }

        /// <summary>
        /// Gets or sets the MTTR.
        /// </summary>
        /// <value>
        /// The MTTR.
        /// </value>
        public Time MTTR
        {
            get => _mttr;
            set => _mttr = FixTime(value);
        }

        /// <summary>
        /// Gets the total number of failures.
        /// </summary>
        /// <value>
        /// The total failures.
        /// </value>
        public int TotalFailures => _totalFailures;

        /// <summary>
        /// Gets the total number of repairs.
        /// </summary>
        /// <value>
        /// The total repairs.
        /// </value>
        public int TotalRepairs => _totalRepairs;

        /// <summary>
        /// Called when [start].
        /// </summary>
        protected override void OnStart()
        {
            _capacity = _initialCapacity;
            if (_enableFailures)
            {
                for (int i = 0; i < _initialCapacity; i++)
                {
                    // Each capacity unit gets its own time to failure, measured from now.
                    _toFailed.Add(new ScheduleTS(Engine.Now + OnGetTTF(),Engine.Now));
                }
                SetupToFTimer();
            }
            // The initial capacity is the first ceiling until a timetable row replaces it.
            _limit = _capacity;
            if (_scheduleTable != null && _scheduleTable.Count > 0)
            {
                //start schedule timer
                SetupTimer();
            }
        }

        //setup schedule timer for the capacity change at the current step
        private void SetupTimer()
        {
            if (_timer != null)
            {
                _timer.Cancel();
                _timer = null;
            }
            if (_scheduleTable == null || _scheduleTable.Count == 0)
            {
                return;
            }
            if (_step >= _scheduleTable.Count)// reach the end of table
                return;
            // EventTime is absolute, so the timeout needs the delay from now. No period offset is
            // added here.
            Time t = FixTime(_scheduleTable[_step].EventTime) - Engine.Now;
            _timer = AddTimeout(t, new ActionDelegate(changeCapacity), EventPriority);
            // This overrides the EventPriority passed to AddTimeout, for this timer only.
            _timer.Priority = -200;
        }
        //tofailTimer is a event which the next failer will occur and should not be in a queue
        private void SetupToFTimer()
        {
            // Arms the timer for the earliest pending failure. On ties the later entry wins
            // because of <=. With an empty list the delay is infinite and _toFTS stays null.
            Time failTimer = Time.Infinity;
            _toFTS = null;
            for (int i = 0; i < _toFailed.Count; i++)
            {
                Time toF = _toFailed[i].eventTime;
                if (toF <= failTimer)
                {
                    failTimer = toF;
                    _toFTS = _toFailed[i];
                }
            }
            Time t = failTimer - Engine.Now;
            _toFailureTimer.Restart(t);
        }

        //List contains all the capacity changes (repairs) that might happen later
        // if the scheduled time is smaller with toFailed's time, we will see toCapacity change before toFailed change.
        private void SetupToCTimer()
        {
            Time toCapacityTime = Time.Infinity;
            _toCTS = null;
            for (int i = 0; i < _toCapacity.Count; i++)
            {
                Time toC = _toCapacity[i].eventTime;
                if (toC <= toCapacityTime)
                {
                    toCapacityTime = toC;
                    _toCTS = _toCapacity[i];
                }
            }
            Time t = toCapacityTime - Engine.Now;
            _toCapacityTimer.Restart(t);
        }
        //here we need to remove the toF from list
        //for toFailer, we need to find the earliest one in the list and that is the one is comming now since the capacity never increase.
        private void toFailerTimer(object sender, object args)
        {
            ScheduleTS repairT = _toFTS;
            // Remove fails when _toFTS is null, so MTTF averages only failures that had a pending
            // entry.
            if (_toFailed.Remove(_toFTS))
            {
                Time actualToF = Engine.Now - repairT.setupTime;
                // Running mean. Example: 2 earlier failures averaging 10 and a new interval of 16
                // give (2*10 + 16) / 3 = 12.
                _mttf = FixTime((_totalFailures * _mttf + actualToF) / (_totalFailures + 1));
                _totalFailures++;
            }
            // At zero capacity nothing is left to fail, so no repair is scheduled.
            if (_capacity > 0)
            {
                _capacity--;
                _failed++;

                _toCapacity.Add(new ScheduleTS(Engine.Now + OnGetTTR(),Engine.Now)); // Next capacity change up (repair)
                OnNotify();
            }
            SetupToFTimer();
            SetupToCTimer();
        }
        private void toCapacityTimer(object sender, object args)
        {
            //Add the repairtime into calculation of MTTR

            ScheduleTS repairT = _toCTS;
            if (_toCapacity.Remove(_toCTS))
            {
                Time actualToR = Engine.Now - repairT.setupTime;
                // The repair timer was armed for exactly this entry's time. A mismatch means the
                // list and the timer disagree.
                if (repairT.eventTime != Engine.Now)
                    throw new System.InvalidOperationException("internal error");
                _mttr = FixTime((_totalRepairs * _mttr + actualToR) / (_totalRepairs + 1));
                _totalRepairs++;
            }

            // A repair restores a unit only while capacity is below the limit, and it starts a new
            // failure clock for that unit. If the limit dropped meanwhile, the repair adds
            // nothing.
            if (_capacity < _limit)
            {
                _capacity++;
                _toFailed.Add(new ScheduleTS(Engine.Now + OnGetTTF(),Engine.Now));//FailTimer runing till it failed and then will be removed from list
                OnNotify();
            }
            SetupToFTimer();
            SetupToCTimer();
        }
        /// <summary>
        /// Restarts schedule timer at the current step. Not supported in periodic mode
        /// </summary>
        public void RestartTimer()
        {
            // A periodic table needs the _periodNum offset, and SetupTimer does not apply it.
            if (_period != -1)
                throw new System.InvalidOperationException("restart timer not supported");
            SetupTimer();
        }

        /// <summary>
        /// Changes the capacity.
        /// </summary>
        /// <param name="sender">Caller</param>
        /// <param name="args">Empty parameters list</param>
        private void changeCapacity(object sender, object args)
        {
            _timer = null;
            // On the last row of a periodic table, a pass is finished. The first pass must end
            // within the period, otherwise the table overruns its own period.
            if (_period != -1 && (_step + 1) >= _scheduleTable.Count)
            {
                if (_periodNum == 0 && Engine.Now > _period)
                    throw new System.InvalidOperationException(" error 'period is smaller than last time of capacity changing'");

                _periodNum++;
            }

            int scheduledLimit = 0;
            if (_step < _scheduleTable.Count)
            {
                // Row values are truncated to whole capacity units.
                scheduledLimit = (int)_scheduleTable[_step].Value;
                _tag = _scheduleTable[_step].Tag;
                _step++;
            }
            if (_period != -1 && _step >= _scheduleTable.Count) // reached end of periodic timetable
            {
                // Wrap to the first row for the next pass.
                _step = 0;
            }
            Time t;
            if (_period == -1)
            {
                // Non-Periodic
                if (_step < _scheduleTable.Count)
                {
                    t = _scheduleTable[_step].EventTime;
                }
                else
                {
                    t = Time.Infinity;
                }
            }
            else
            {
                // Periodic
                if (_step < _scheduleTable.Count)
                {
                    // Example: period 100 with rows at 10 and 40. After the row at 40 in the first
                    // pass, _periodNum is 1 and _step wraps to 0, so the next change is at 1*100 +
                    // 10 = 110.
                    t = _periodNum * _period + _scheduleTable[_step].EventTime;
                }
                else
                {
                    t = _periodNum * _period + _scheduleTable[0].EventTime;
                }
            }
            var curtime = Engine.NowDT;
            // A positive diff adds that many units, each with its own failure clock. A negative
            // diff removes units but stops at zero. Example: limit 3 to 1 with capacity 2 gives
            // capacity 0.
            int diff = scheduledLimit - _limit;
            _limit = scheduledLimit;
            // Change statistics and failure tables
            if (diff > 0)
            {
                for (int i = 0; i < diff; i++)
                {
                    _capacity++;
                    if (_enableFailures)
                    {
                        _toFailed.Add(new ScheduleTS(curtime + OnGetTTF(), curtime));
                        SetupToFTimer();
                    }
                }
            }
            else if (diff < 0)
            {
                for (int i = 0; i < -diff; i++)
                {
                    if (_capacity <= 0)
                        break; // Beware of negative capacity values

                    if (_enableFailures)
                    {
                        // Drops the oldest pending failure along with the removed unit.
                        _toFailed.RemoveAt(0);
                    }
                    _capacity--;
                    if (_enableFailures) SetupToFTimer();
                }
            }
            if (_capacity < 0)
                _capacity = 0;
            // Listeners are called once _limit and _capacity hold the row's values.
            OnNotify();

            // Next capacity change event
            if (t != Time.Infinity)
            {
                // Compute time delta to next scheduled capacity change. 
                Time delta = t - curtime;

                // Check for any error in the time table (if next event time is smaller than current time -> error)
                if (t < curtime)
                {
                    throw new System.ArgumentException("Invalid TimeTable ");
                }
                _timer = AddTimeout(delta, new ActionDelegate(changeCapacity), EventPriority);
            }
        }
        /// <summary>
        /// Pairs an absolute event time with the time it was scheduled. The difference is the
        /// actual interval fed into the MTTF or MTTR average.
        /// </summary>
        protected class ScheduleTS
        {
            /// add for calculate the interval of MTTF/MTTR
            public Time eventTime;
            public Time setupTime;
            public ScheduleTS(Time eT, Time sT)
            {
                eventTime = eT;
                setupTime = sT;
            }
        }
    }
}
