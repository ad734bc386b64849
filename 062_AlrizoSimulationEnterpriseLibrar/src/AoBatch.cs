using Alrizo.Simulation.Engine;

using System;
using System.Collections.Generic;

// <ADD GROUP="Entity Flow">
namespace Alrizo.Simulation.EnterpriseLibrary
{
  /// <summary>
  /// Class AoBatch 
  /// </summary>
  public class AoBatch : ActiveObject
  {
    /// <summary>
    /// This notify handler is executed when a new element is newly added to the batch queue
    /// </summary>
    public NotifyHandler Adding;

    /// <summary>
    /// This notify handler is executed when the whole batch is formed and put to the output port
    /// </summary>
    public NotifyHandler Enter;

    /// <summary>
    /// This notify handler is executed when a new entity is newly created, just before it is sent out
    /// </summary>
    public NotifyHandler Exit;
    private Type _newType = typeof(ISimEntity);
    private int _batchSize = 2;
    private ISimEntity _container;
    private bool _permanent = true;
    private int _position;
    private AoQueue _queue;
    /// <summary>
    /// Entity in the batch queue, before it is batched
    /// </summary>
    protected ISimEntity _entity;

    /// <summary>
    /// Input port
    /// </summary>
    public readonly Port Input;
    /// <summary>
    /// Entity output port
    /// </summary>
    public readonly EntityOutPortPush Output;

    /// <summary>
    /// Constructor. Name is automatically generated.
    /// </summary>
    /// <param name="co">Coordinator of the model</param>
    public AoBatch(Coordinator co)
      : base(co)
    {
      // The inner queue stores the waiting entities and applies QueueType, Size and the size
      // statistics for this block.
      _queue = new AoQueue(co);
      _queue.Enter = delegate (object s)
      {
        // The batch is built as soon as the queue holds exactly BatchSize entities. Entities
        // arrive one at a time, so the count reaches the size before it can pass it.
        if (_queue.Count == _batchSize) BuildBatch();
      };
      Input = new Port(this);
      Output = new EntityOutPortPush(this);
      // Entities entering this block go straight into the inner queue through this mapping.
      Input.Map(_queue.Input);
    }

    /// <summary>
    /// Queue type (LIFO, FIFO, RANDOM, PRIORITY).
    /// </summary>
    /// <value>queue type</value>
    public AoQueueType QueueType
    {
      get { return _queue.QueueType; }
      set { _queue.QueueType = value; }
    }

    /// <summary>
    /// Maximal size of the queue. If -1 (by default), the queue lenght is unlimited.
    /// Note that the size of the entire block (queue and active enity) is by 1 higher
    /// than the max queue size becouse of the fact that one entity is always being
    /// processed.
    /// </summary>
    /// <value>size</value>
    public int Size
    {
      get { return _queue.Capacity; }
      set { _queue.Capacity = value; }
    }

    /// <summary>
    /// Enables/disables statistical data collection during simulation. 
    /// By default, statistics is enabled.
    /// </summary>
    public bool StatsEnabled
    {
      get { return _queue.StatsEnabled; }
      set { _queue.StatsEnabled = value; }
    }

    /// <summary>
    /// Type of entities in the queue
    /// </summary>
    /// <value>type</value>
    public Type NewType { get { return _newType; } set { _newType = value; } }

    /// <summary>
    /// True if entities are kept in the batch (and thus can be queried by Get() and Remove),
    /// false if they are not.
    /// </summary>
    /// <value>true if permanent</value>
    public bool Permanent
    {
      get { return _permanent; }
      set { _permanent = value; }
    }

    /// <summary>
    /// Number of entities in each batch. Default value is 2.
    /// </summary>
    public int BatchSize
    {
      get { return _batchSize; }
      set
      {
        if (value <= 0)
          throw new ArgumentException("batch size must be positive");
        _batchSize = value;
        // If the size is lowered below the current queue length, full batches are built at once
        // until fewer than BatchSize remain. For example, with 7 queued and the size set to 3, two
        // batches leave and 1 entity stays.
        while (_queue.Count >= _batchSize)
          BuildBatch();
      }
    }

    /// <summary>
    /// Entity available for query (of get interface), such as in the Exit
    /// notify handler
    /// </summary>
    /// <value>available entity</value>
    public ISimEntity Entity { get { return _entity; } }

    /// <summary>
    /// Index of the entity in the batch to which this event refers.
    /// Usable only in Enter and Exit notify handlers.
    /// </summary>
    /// <value>index</value>
    public int Position { get { return _position; } }

    /// <summary>
    /// Previously created entity to contain entities in the batch
    /// </summary>
    public ISimEntity Container { get { return _container; } }

    /// <summary>
    /// Inner queue
    /// </summary>
    protected AoQueue Queue { get { return _queue; } }

    // <USER FILL="internal notify handlers">
    /// <summary>
    /// Called when a new entity is added in the batch queue
    /// </summary>
    protected virtual void OnEnter()
    {
      if (Enter != null)
        Enter(this);
    }

    /// <summary>
    /// Called when a batch is finished and sent out from this AO
    /// </summary>
    protected virtual void OnExit()
    {
      if (Exit != null)
        Exit(this);
    }

    /// <summary>
    /// Called when element batch.Position is moved to the batch container
    /// </summary>
    protected virtual void OnAdding()
    {
      if (Adding != null)
        Adding(this);
    }
    // </USER>

    /// <summary>
    /// Inner implementation
    /// </summary>
    public ISimEntity Get(int i) { return _queue.Get(i); }
    /// <summary>
    /// Inner implementation
    /// </summary>
    public ISimEntity Remove(int i) { return _queue.RemoveAt(i); }
    /// <summary>
    /// Inner implementation
    /// </summary>
    public bool CanEnter() { return _queue.CanEnter(); }
    /// <summary>
    /// Inner implementation
    /// </summary>
    public Statistics StatsSize { get { return _queue.StatsSize; } }
    /// <summary>
    /// Inner implementation
    /// </summary>
    public void ResetStats() { _queue.ResetStats(); }

    /// <include file='../Alrizo.Simulation/QueueAo.doc.xml' path='Docs/Contents/*'/>
    public IEnumerable<ISimEntity> Contents { get { return _queue.Contents; } }

    /// <summary>
    /// Wraps the first BatchSize entities, in queue order, into a new NewType instance and pushes
    /// that container out.
    /// </summary>
    private void BuildBatch()
    {
      object c = null;
      // NewType needs a public parameterless constructor. Any failure is rethrown with the
      // original error text included.
      try { c = Activator.CreateInstance(_newType); }
      catch (Exception e)
      {
        throw new InvalidOperationException("cannot create new instance of " + _newType.ToString()
            + ".\nCheck contructor code.\nDetailed error: " + e.ToString());
      }
      // The cast fails if the created object does not implement ISimEntity.
      try { _container = (ISimEntity)c; }
      catch (Exception e)
      {
        throw new InvalidOperationException("newType paramter should be message class derived from Entity. Please\nspecify Entity in parameter 'Base class' for your message class.\nDetailed error: "
            + e.ToString());
      }

      _position = 0;
      while (_position < _batchSize)
      {
        // Entity and Position are set before OnAdding so the Adding handler can read which entity
        // is being added and at which index.
        _entity = _queue.Get(_position);
        OnAdding();
        // Entities are copied into the container's Contents only when Permanent is true.
        if (_permanent)
          _container.Contents.Add(_entity);
        _position++;
      }
      // Removing index 0 BatchSize times drops the same entities read above. Each removal raises
      // the inner queue's Exit handler and updates its size statistics.
      for (int i = 0; i < _batchSize; i++)
        _queue.RemoveAt(0);

      // The Exit handler runs before the push, so it sees the filled Container.
      OnExit();
      Output.Take(_container);
    }

    protected override void OnStart() { Output.Register(); }
  }
}
