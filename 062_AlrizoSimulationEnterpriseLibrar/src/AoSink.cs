using System;
using Alrizo.Simulation.Engine;


namespace Alrizo.Simulation.EnterpriseLibrary
{
    /// <summary>
    /// Objects of type Sink test whether all resource units of an exiting entity have been released.
    /// Violating this policy, causes simulation to break off with an exception
    /// </summary>
    public class AoSink : ActiveObject
    {
        private ISimEntity _entity;
        private Time _avgInterArrivalTime;
        private Time _lastEnter;
        private int _count;
        private EventCondition _inMonitor;
        public readonly EntityInPort Input;

        /// <summary>
        /// Delegate Handler. Called when entering sink
        /// </summary>
        public NotifyHandler Enter;

        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <param name="co">Simulation coordinator</param>
        public AoSink(Coordinator co) : base(co)
        {
            Input = new EntityInPort(this);
            _inMonitor = new EventCondition(this, new ConditionDelegate(checkInput), new ActionDelegate(getInput));
        }

        /// <summary>
        /// Constructor when used for composition and object nesting
        /// </summary>
        /// <param name="ao">Creator of this object</param>
        public AoSink(ActiveObject ao) : this(ao.Engine)
        {
            ao.AddChild(this);
        }

        /// <summary>
        /// Gets last retrieved entity
        /// </summary>
        /// <value>
        /// The entity.
        /// </value>
        public ISimEntity Entity => _entity;

        /// <summary>
        /// Gets count of entity arrivals
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        public int Count => _count;

        /// <summary>
        /// Gets the average inter-arrival time in ticks.
        /// </summary>
        /// <value>
        /// The avg inter arrival time.
        /// </value>
        public Time AvgInterArrivalTime => _avgInterArrivalTime;

        /// <summary>
        /// Called when ActiveObject has been started.
        /// </summary>
        protected override void OnStart()
        {
            Input.Register();
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            _inMonitor.Dispose();
        }

        /// <summary>
        /// Called when ActiveObject has been modified.
        /// </summary>
        protected override void OnModified()
        {
            _inMonitor.Start();
        }

        /// <summary>
        /// Takes the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public void Take(ISimEntity entity)
        {
            // Accepts an entity directly, bypassing the input port, with the same counting and
            // resource check.
            onEntityIn(entity);
        }

        private bool checkInput(object sender)
        {
            return Input.IsEntityReady();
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
            _count++;
            // Running mean. Example: 2 arrivals averaging 5 and a third 8 after the last give (2*5
            // + 8) / 3 = 6. The first arrival is measured from the initial _lastEnter.
            _avgInterArrivalTime = ((_count - 1) * _avgInterArrivalTime + (Engine.Now - _lastEnter)) / _count;
            _lastEnter = Engine.Now;
            OnEnter();

            // Checked after counting and the Enter handler, so an entity still holding resources
            // is counted before the exception.
            if (_entity.HasResources)
            {
                int resourcesLeft = _entity.Resources.Count;
                if (resourcesLeft > 0)
                {
                    String errMsg = "Exiting entity possesses " + resourcesLeft.ToString() + " unreleased resource units";
                    throw new InvalidOperationException(errMsg);
                }
            }
        }

        /// <summary>
        /// Called when reseting statistics.
        /// </summary>
        public void Reset()
        {
            // Neither reset touches _lastEnter. ResetStats below clears only the count, and the
            // next arrival then discards the old average because it gets weight zero.
            _count = 0;
            _avgInterArrivalTime = 0.0;
        }

        /// <summary>
        /// Called when reseting statistics.
        /// </summary>
        public void ResetStats()
        {
            _count = 0;
        }

        protected virtual void OnEnter()
        {
            if (Enter != null)
                Enter(this);
        }

    }
}
