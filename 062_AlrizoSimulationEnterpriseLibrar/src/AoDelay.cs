using Alrizo.Simulation.Engine;

using System;
using System.Collections.Generic;

namespace Alrizo.Simulation.EnterpriseLibrary
{
  /// <summary>
  /// defines active object used for item delaying (putting them on hold for a time, or working on them)
  /// </summary>
  public class AoDelay : ActiveObject
  {

    #region EVENTS RAISED
    /// <summary>
    /// This notify handler is executed when a new entity is coming in
    /// </summary>
    public NotifyHandler Enter;

    /// <summary>
    /// This notify handler is executed when the entity has finished its delay and goes out
    /// </summary>
    public NotifyHandler Exit;
    #endregion

    #region GETTERS CALLED BY THIS OBJECT
    /// <summary>
    /// This get time handler prescribes an individual delay time interval of the entity  (similarly as Delay time parameter).
    /// </summary>
    public GetTimeHandler GetDelayTime;
    #endregion


    private bool _statsEnabled;
    private EventCondition _inMonitor;
    private Statistics _statsUtilization;
    private int _capacity = 1;

    private AoSchedule _schedule;

    private Time _delayTime = Time.Zero;
    /// <summary>
    /// Entity being delayed
    /// </summary>
    protected ISimEntity _entity;

    /// <summary>
    /// Inner storage of contents
    /// </summary>
    protected List<ISimEntity> _contents = new List<ISimEntity>();

    /// <summary>
    /// Entity input port
    /// </summary>
    public readonly EntityInPort Input;
    /// <summary>
    /// Entity output port
    /// </summary>
    public readonly EntityOutPortPush Output;

    /// <summary>
    /// Constructor for an active object delay item.
    /// </summary>
    /// <param name="co">Coordinator of the model</param>
    public AoDelay(Coordinator co) : base(co)
    {
      Input = new EntityInPort(this);
      Output = new EntityOutPortPush(this);
      // The condition checks checkInput and, when it holds, pulls an entity through getInput.
      _inMonitor = new EventCondition(this,
          checkInput, getInput);
    }

    /// <summary>
    /// Creates new active object as a child of another AO.
    /// </summary>
    public AoDelay(ActiveObject ao) : this(ao.Engine)
    {
      ao.AddChild(this);
    }

    /// <summary>
    /// Entity being delayed
    /// </summary>
    public ISimEntity Entity { get { return _entity; } }

    /// <summary>
    /// Current delay time for the entity
    /// </summary>
    public Time DelayTime { get { return _delayTime; } }

    /// <summary>
    /// Maximal number of parallel entities being currently delayed.
    /// </summary>
    /// <value>capacity</value>
    public int Capacity { get { return _capacity; } set { _capacity = value; } }

    /// <summary>
    /// Attaches the schedule that controls capacity of this object.
    /// The capacity is modified at the start of each shift.
    /// </summary>
    public AoSchedule Schedule { get { return _schedule; } set { _schedule = value; } }

    /// <summary>
    /// Enables/ disables statistical data collection during simulation.
    /// Statistical data gets cleared at the very start of the simulation.
    /// </summary>
    /// <value><c>true</c> if enables statistics; otherwise, <c>false</c>.</value>
    public bool StatsEnabled
    {
      get { return _statsEnabled; }
      set { _statsEnabled = value; }
    }

    /// <summary>
    /// Collected stats about utilization (current size/ capacity) of the object
    /// </summary>
    /// <value>Stats of utilization.</value>
    public Statistics StatsUtilization
    {
      get
      {
        if (_statsUtilization == null)
          _statsUtilization = new StatisticsContinuous(this);
        return _statsUtilization;
      }
      set { _statsUtilization = value; }
    }

    /// <summary>
    /// Current contents of the object.
    /// </summary>
    /// <seealso cref="ISimEntity" />
    /// <include file='../Alrizo.Simulation/DelayAo.doc.xml' path='Docs/Contents/*'/>
    public IEnumerable<ISimEntity> Contents { get { return _contents; } }

    /// <summary>
    /// Inner storage 
    /// </summary>
    protected List<ISimEntity> ContentList { get { return _contents; } }



    #region implementation
    /// <summary>
    /// Number of entities current being delayer
    /// </summary>
    /// <seealso cref="Contents" />
    public int Count { get { return _contents.Count; } }

    /// <summary>
    /// Returns i-th entity in the internal list of this object. I-th position is the one
    /// whose delay finishes i-th.
    /// </summary>
    public ISimEntity Get(int index)
    {
      return _contents[index];
    }

    /// <summary>
    /// Called when enters
    /// </summary>
    protected virtual void OnEnter()
    {
      if (Enter != null)
        Enter(this);
    }

    /// <summary>
    /// Called when exits
    /// </summary>
    protected virtual void OnExit()
    {
      if (Exit != null)
        Exit(this);
    }

    /// <summary>
    /// Called when gets delay time
    /// </summary>
    protected virtual Time OnGetDelayTime()
    {
      if (GetDelayTime != null)
        return FixTime(GetDelayTime(this));
      else
        return Time.Zero;
    }

    /// <include file='../Alrizo.Simulation/DelayAo.doc.xml' path='Docs/InternalUpdateStats/*'/>
    internal void UpdateStats()
    {
      // Utilization is Count / Capacity. For example, 3 entities with capacity 4 records 0.75. A
      // zero or negative capacity records 0.
      if (_statsEnabled)
        StatsUtilization.Add((_capacity > 0)
            ? (double)_contents.Count / _capacity
            : 0);
    }

    /// <include file='../Alrizo.Simulation/DelayAo.doc.xml' path='Docs/ResetStats/*'/>
    public void ResetStats()
    {
      if (_statsUtilization != null)
        _statsUtilization.Reset();
    }

    /// <include file='../Alrizo.Simulation/DelayAo.doc.xml' path='Docs/CanEnter/*'/>
    public virtual bool CanEnter()
    {
      // A negative capacity means there is no limit.
      if (_capacity >= 0 && _contents.Count >= _capacity)
      {
        return false;
      }
      return true;
    }

    protected override void OnStart()
    {
      Input.Register();
      Output.Register();
      // The schedule is hooked up by a zero-delay event, so it runs after start rather than inside
      // OnStart.
      if (_schedule != null)
        AddTimeout(Time.Zero, setupSchedule);
      // Records the initial utilization sample at start.
      UpdateStats();
    }

    // clears internal objects on end of simulation
    protected override void OnDispose()
    {
      base.OnDispose();
      _inMonitor.Dispose();
    }

    // indicate that the input of the delay has changed,
    // and a check-and-get should start immediatelly now (not at the next step)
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
      if (entity == null)
        return; // the port might have been received an entity elsewhere an the checking conditioned failed
      onEntityIn(entity);
      // Keeps pulling while further entities are ready and capacity allows.
      _inMonitor.ContinueMonitoring();
    }

    /// <summary>
    /// input port - local interface
    /// </summary>
    public void Take(ISimEntity entity)
    {
      // Take does not call CanEnter, so the caller is responsible for respecting capacity.
      onEntityIn(entity);
    }

    // gets called whenever an entity comes in
    private void onEntityIn(ISimEntity entity)
    {
      _entity = entity;
      // delay time set from input property
      _delayTime = OnGetDelayTime();
      // Zero delay is allowed. Only a negative value is rejected.
      if (_delayTime < Time.Zero)
        throw new ArgumentException("negative time returned by DelayTime()");
      // The entity and its own delay travel with the timeout, because _entity and _delayTime are
      // overwritten by later arrivals before this one leaves.
      AddTimeout(_delayTime, entityOut, new DelayInfo(_entity, _delayTime));

      ContentList.Add(_entity);
      OnEnter();
      UpdateStats();
    }

    private void entityOut(object sender, object args)
    {
      // A place has just freed up, so the input is marked for checking again.
      SetModified();
      DelayInfo info = (DelayInfo)args;
      // Removal is by reference. List.Remove drops only the first occurrence.
      ContentList.Remove(info.Entity);
      _entity = info.Entity;
      _delayTime = info.DelayTime;
      // The Exit handler and the stats update run before the push, so handlers see the leaving
      // entity and the count already excludes it.
      OnExit();
      UpdateStats();
      Output.Take(_entity);
    }

    private void setupSchedule(object sender, object args)
    {
      if (_schedule != null)
      {
        // From now on, every schedule notification copies its capacity. Lowering the capacity
        // evicts no one; CanEnter simply refuses entries until the count drops below it.
        _schedule.Notify += changeCapacity;
        _capacity = _schedule.Capacity;
      }
    }
    private void changeCapacity(object sender)
    {
      Capacity = _schedule.Capacity;
    }

    // entity with its delay time, passed to the timeout event
    private struct DelayInfo
    {
      public ISimEntity Entity;
      public Time DelayTime;

      public DelayInfo(ISimEntity ent, Time dt)
      {
        Entity = ent;
        DelayTime = dt;
      }
    }
    #endregion

  }
}
