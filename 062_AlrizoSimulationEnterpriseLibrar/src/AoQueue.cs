using Alrizo.Simulation.Engine;

using System;
using System.Collections.Generic;

namespace Alrizo.Simulation.EnterpriseLibrary
{
  /// <summary>
  /// implemented queue
  /// </summary>
  public class AoQueue : ActiveObject
  {
    #region EVENTS RAISED

    /// <summary>
    /// This notify handler is executed when an entity is entering the queue.
    /// </summary>
    public NotifyHandler Enter;

    /// <summary>
    /// This notify handler is executed when the entity is leaving the queue tail - either by a 
    /// regular Remove() or by preemption
    /// </summary>
    public NotifyHandler Exit;

    /// <summary>
    /// This notify handler is executed when the entity is located next to the tail of the server - i.e.
    /// in the position when it is on the way to output
    /// </summary>
    public NotifyHandler AtExit;

    /// <summary>
    /// This notify handler is executed when the entity that timeouted specified time meanwhile
    /// </summary>
    public NotifyHandler ExitTimeout;

    /// <summary>
    /// This notify handler is executed when the entity that is preempted
    /// </summary>
    public NotifyHandler ExitPreempted;
    #endregion

    #region GETTERS CALLED BY THIS OBJECT
    /// <summary>
    /// This get time handler prescribes an individual timeout period (similarly as Timeout parameter).
    /// This persists only when [allow timeout] is true.
    /// </summary>
    public GetTimeHandler GetTimeout;
    #endregion

    private bool _statsEnabled;
    private EventCondition _inMonitor;
    private Statistics _statsSize;
    private int _exitedTimeout;
    private int _preempted;
    /// <summary>
    /// A value of -1 (or any negative) means unlimited.
    /// </summary>
    private int _capacity = -1;
    private List<DynamicEvent> _timers;
    private bool _allowPreemption;
    private bool _allowTimeout;
    private int _position;
    private Time _timeout;
    private AoQueueType _queueType;

    /// <summary>
    /// Entity currently handled by the queue
    /// </summary>
    protected ISimEntity _entity;
    /// <summary>
    /// Inner storage for entities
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
    /// Output port for entities that timed out
    /// </summary>
    public readonly EntityOutPortPush OutputTimeout;
    /// <summary>
    /// Output port for preempted entities
    /// </summary>
    public readonly EntityOutPortPush OutputPreempted;

    /// <summary>
    /// Constructor. Name is automatically generated.
    /// </summary>
    /// <param name="co">Coordinator of the model</param>
    public AoQueue(Coordinator co) : base(co)
    {
      Input = new EntityInPort(this);
      Output = new QueueOutPort(this);
      OutputTimeout = new EntityOutPortPush(this);
      OutputPreempted = new EntityOutPortPush(this);
      _inMonitor = new EventCondition(this,
          checkInput, getInput);
    }

    /// <summary>
    /// Creates new queue as a child of an ordinary AO.
    /// </summary>
    public AoQueue(ActiveObject ao) : this(ao.Engine)
    {
      ao.AddChild(this);
    }

    /// <summary>
    /// Entity in AoQueue available for query (for get interface), such as in the Enter notify handler
    /// </summary>
    /// <value>entity</value>
    public ISimEntity Entity { get { return _entity; } }

    /// <include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/ExitedTimeout/*'/>
    public int ExitedTimeout { get { return _exitedTimeout; } }

    /// <include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/Preempted/*'/>
    public int Preempted { get { return _preempted; } }

    /// <include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/Size/*'/>
    public int Capacity { get { return _capacity; } set { _capacity = value; } }
    /// <include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/AllowPreemption/*'/>
    public bool AllowPreemption { get { return _allowPreemption; } set { _allowPreemption = value; } }

    /// <include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/AllowTimeout/*'/>
    public bool AllowTimeout { get { return _allowTimeout; } set { _allowTimeout = value; } }
    /// <include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/Timeout/*'/>
    public Time Timeout { get { return _timeout; } set { _timeout = value; } }

    /// <include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/Position/*'/>
    public int Position { get { return _position; } set { _position = value; } }

    /// <include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/Type/*'/>
    public AoQueueType QueueType { get { return _queueType; } set { _queueType = value; } }

    /// <summary>
    /// Enables/ disables statistical data collection during simulation.
    /// Statistical data gets cleared on start of the simulation.
    /// </summary>
    /// <value><c>true</c> if enables statistics; otherwise, <c>false</c>.</value>
    public bool StatsEnabled
    {
      get { return _statsEnabled; }
      set { _statsEnabled = value; }
    }

    /// <summary>
    /// Collected stats about size of the queue
    /// </summary>
    /// <value>Stats of size.</value>
    public Statistics StatsSize
    {
      get
      {
        if (_statsSize == null)
          _statsSize = new StatisticsContinuous(this);
        return _statsSize;
      }
      set { _statsSize = value; }
    }


    /// <include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/Contents/*'/>
    public IEnumerable<ISimEntity> Contents { get { return _contents; } }

    /// <summary>
    /// Inner storage 
    /// </summary>
    protected List<ISimEntity> ContentList { get { return _contents; } }

    /// <summary>
    /// Timers for queue timeouts
    /// </summary>
    protected List<DynamicEvent> Timers
    {
      get
      {
        if (_timers == null)
          _timers = new List<DynamicEvent>();
        return _timers;
      }
    }

    #region implementation
    /// <include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/Count/*'/>
    public int Count { get { return _contents.Count; } }

    /// <include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/Get/*'/>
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
    /// Called when gets timeout
    /// </summary>
    protected virtual Time OnGetTimeout()
    {
      if (GetTimeout != null)
        return FixTime(GetTimeout(this));
      else
        return _timeout;
    }

    /// <summary>
    /// Called when reaches queue end
    /// </summary>
    protected virtual void OnAtExit()
    {
      if (AtExit != null)
        AtExit(this);
    }

    /// <summary>
    /// Called when exit timeout
    /// </summary>
    protected virtual void OnExitTimeout()
    {
      if (ExitTimeout != null)
        ExitTimeout(this);
    }

    /// <summary>
    /// Called when exits preempted
    /// </summary>
    protected virtual void OnExitPreempted()
    {
      if (ExitPreempted != null)
        ExitPreempted(this);
    }

    /// <include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/InternalUpdateStats/*'/>
    internal void UpdateStats()
    {
      if (_statsEnabled)
        StatsSize.Add(_contents.Count);
    }

    ///<include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/ResetStats/*'/>
    public void ResetStats()
    {
      if (_statsSize != null)
        _statsSize.Reset();
    }

    /// <include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/Add/*'/>
    public ISimEntity Add(ISimEntity entity)
    {
      // A refused entity is returned to the caller. Null means it was accepted.
      if (!CanEnter()) return entity;
      onEntityIn(entity);
      return null;
    }

    ///<include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/RemoveAt/*'/>
    /// <returns>Entity that has been removed</returns>
    public ISimEntity RemoveAt(int index)
    {
      // Only the upper bound is checked here; a negative index fails in the list indexer with
      // ArgumentOutOfRangeException.
      if (index >= _contents.Count) throw new ArgumentException("wrong index in remove");
      _entity = _contents[index];
      _contents.RemoveAt(index);
      // Cancels the entity's timeout so it cannot fire for an entity no longer in the queue.
      KillTimer(_entity);
      // Position tells the Exit handler which index the entity left from.
      _position = index;
      OnExit();
      UpdateStats();
      return _entity;
    }

    /// <include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/RemoveEntity/*'/>
    public ISimEntity Remove(ISimEntity entity)
    {
      // An entity not in the queue gives index -1, which fails in RemoveAt.
      int index = _contents.IndexOf(entity);
      return RemoveAt(index);
    }

    /// <include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/CanEnter/*'/>
    public virtual bool CanEnter()
    {
      // A preemptive queue accepts every entity; overflow is resolved after insertion by dropping
      // the tail.
      if (_allowPreemption) return true; // always OK
      if (_capacity >= 0 && _contents.Count >= _capacity)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Registers ports
    /// </summary>
    protected override void OnStart()
    {
      Input.Register();
      Output.Register();
      OutputTimeout.Register();
      OutputPreempted.Register();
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
      _inMonitor.ContinueMonitoring();
    }

    // gets called whenever an entity comes in
    private void onEntityIn(ISimEntity entity)
    {
      _entity = entity;
      int index = 0;
      switch (_queueType)
      {
        case AoQueueType.Fifo: index = _contents.Count; break;
        case AoQueueType.Lifo: index = 0; break;
        // Count + 1 is the number of insertion slots, from head to tail.
        case AoQueueType.Random: index = UniformDiscrete(_contents.Count + 1); break;
        // The scan skips every entity with priority greater than or equal to the new one. Higher
        // priorities stay toward index 0, and equal priorities keep arrival order. For example,
        // [5,3,3,1] plus a 3 inserts at index 3.
        case AoQueueType.Priority: // stable insert, always before until smaller element
          for (index = 0; index < _contents.Count && _entity.Priority <= _contents[index].Priority;
              index++) ;
          break;
        default:
          break;
      }
      _contents.Insert(index, _entity);
      _position = index;

      // set timeout
      if (_allowTimeout)
      {
        // With timeouts enabled, each entity gets its own timer. Without a GetTimeout handler,
        // the Timeout property is used.
        Time timeout = OnGetTimeout();
        // The timeout must be positive. Time.MaxValue passes this check but starts no timer.
        if (timeout <= Time.Zero)
          throw new ArgumentException(" negative or zero timeout");
        if (timeout > Time.Zero && timeout < Time.MaxValue)
        {
          DynamicEvent evn = AddTimeout(timeout, onTimeout, _entity);
          evn.Priority = -300; // before the server gets activated
          Timers.Add(evn);
        }
      }
      // The order is: Enter, then AtExit if the entity is at the head, then output notification,
      // then preemption. The Enter handler may therefore see an entity that is preempted right
      // afterwards.
      OnEnter();
      // AtExit fires only when the new entity lands at the head.
      if (_position == 0)
        OnAtExit();

      // notify waiting outpot port
      if (_contents.Count == 1)
        Output.EntityIsReady();

      // if preemptive queue and overfilled, then remove last element and signal preemption
      if (_capacity >= 0 && _contents.Count > _capacity)
      {
        // This is reachable only if the entry bypassed CanEnter.
        if (!_allowPreemption)
          throw new ArgumentException("[internal error] nonpreemptive queue overflow");
        // The last element is preempted, which may be the entity just added. In a priority queue,
        // this is the lowest priority.
        _entity = _contents[_contents.Count - 1];
        _contents.RemoveAt(_contents.Count - 1);
        KillTimer(_entity);
        OnExitPreempted();
        _preempted++;
        // send it out through preemption port
        OutputPreempted.Take(_entity);
      }
      UpdateStats();
    }

    /// <summary>
    /// Timers are matched by reference on their argument. The first match is cancelled, and nothing
    /// happens if no timer exists.
    /// </summary>
    private void KillTimer(ISimEntity e)
    {
      if (_timers == null) return;
      for (int i = 0; i < _timers.Count; i++)
      {
        DynamicEvent t = _timers[i];
        if (t.Arguments == e)
        {
          t.Cancel();
          _timers.RemoveAt(i);
          return;
        }
      }
    }

    private void onTimeout(object sender, object args)
    {
      // A place has just freed up, so the input is marked for checking again.
      SetModified();
      ISimEntity entity = (ISimEntity)args;
      // find entity that timeouted and remove it from contents
      _position = 0;
      // Position ends at the timed-out entity's index, and the ExitTimeout handler can read it
      // there.
      while (_position < _contents.Count)
      {
        if (_contents[_position] == entity) break;
        _position++;
      }
      if (_position >= _contents.Count)
        throw new InvalidOperationException(" [internal error] the entity timed out not found in the queue");
      _contents.RemoveAt(_position);
      _entity = entity;
      OnExitTimeout();
      UpdateStats();

      // send it out through the timeout port
      OutputTimeout.Take(_entity);
      _exitedTimeout++;

      // attach at-exit handler to the next position
      if (_position == 0 && _contents.Count > 0)
      {
        // The new head gets AtExit only when the head itself timed out.
        _entity = _contents[0];
        OnAtExit();
      }

      // The fired timer is removed from the list only here; KillTimer is not called for it.
      _timers.Remove((DynamicEvent)sender); // remove handled timer from list
    }

    /// <summary>
    /// Output port that hands out the head of the queue when the next object pulls; the queue
    /// only signals readiness (onEntityIn), so the entities stay in _contents until taken.
    /// </summary>
    private class QueueOutPort : EntityOutPortPush
    {
      public QueueOutPort(AoQueue ao)
        : base(ao)
      {
      }

      public override ISimEntity GetEntity()
      {
        AoQueue x = (AoQueue)Owner;
        if (x._contents.Count == 0)
        {
          _ready = false;
          return null;
        }

        ISimEntity entity = x.RemoveAt(0);
        _outCount++;
        // A place has just freed up, so the input is marked for checking again.
        x.SetModified();

        if (x._contents.Count > 0)
        {
          x._entity = x._contents[0];
          x.OnAtExit();
          // More entities wait, so signal again for the next one.
          EntityIsReady();
        }
        else
          _ready = false;

        return entity;
      }
    }
    #endregion

  }
}
