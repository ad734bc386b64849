using System;
using Alrizo.Simulation.Engine;


namespace Alrizo.Simulation.EnterpriseLibrary
{
    /// <summary>
    /// Routers select incoming entities and route them to their destination.
    /// Selection behaviour allows to modify transport capacity and routing.
    /// Selector implements a Select-Output functionality
    /// </summary>
    public class AoSelectOutput : ActiveObject
    {
        protected ISimEntity _entity;
        private EventCondition _inMonitor;
        public readonly EntityInPort Input;
        public readonly EntityOutPortPush OutputTrue;
        public readonly EntityOutPortPush OutputFalse;
        /// <summary>
        /// Delegate Handler. Called when entering selector
        /// </summary>
        public NotifyHandler Enter;
        /// <summary>
        /// Delegate Handler. Called when selected (true) at exit
        /// </summary>
        public NotifyHandler ExitTrue;
        /// <summary>
        /// Delegate Handler. Called when not selected (false) at exit
        /// </summary>
        public NotifyHandler ExitFalse;

        /// <summary>
        /// Delegate Handler. Called to select the output; by default true or false with equal probability
        /// </summary>
        private bool DefaultSelectCondition => Uniform() > 0.5;
        /// <summary>
        /// When null, OnSelectCondition falls back to DefaultSelectCondition, an even split drawn
        /// from Uniform().
        /// </summary>
        public GetBooleanHandler SelectCondition;

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="co">Simulation coordinator</param>
        public AoSelectOutput(Coordinator co) : base(co)
        {
            Input = new EntityInPort(this);
            OutputTrue = new EntityOutPortPush(this);
            OutputFalse = new EntityOutPortPush(this);
            _inMonitor = new EventCondition(this, new ConditionDelegate(checkInput), new ActionDelegate(getInput));
        }

        /// <summary>
        /// Constructor used for Composition and object nestting
        /// </summary>
        /// <param name="ao">Creator of this object</param>
        public AoSelectOutput(ActiveObject ao) : this(ao.Engine)
        {
            ao.AddChild(this);
        }

        /// <summary>
        /// Gets (last retrieved) material
        /// </summary>
        /// <value>
        /// The entity.
        /// </value>
        public ISimEntity Entity => _entity;

        protected void OnEnter() => Enter?.Invoke(this);
        protected void OnExitTrue() => ExitTrue?.Invoke(this);
        protected void OnExitFalse() => ExitFalse?.Invoke(this);
        protected bool OnSelectCondition() => SelectCondition?.Invoke(this) ?? DefaultSelectCondition;
        protected override void OnStart()
        {
            Input.Register();
            OutputTrue.Register();
            OutputFalse.Register();
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            _inMonitor.Dispose();
        }

        protected override void OnModified()
        {
            // Input monitoring is restarted each time the object is marked modified.
            _inMonitor.Start();
        }
        private bool checkInput(object sender)
        {
            return Input.IsEntityReady();
        }

        private void getInput(object sender, object args)
        {
            _entity = Input.GetEntity();
            if (_entity == null) return;    // No entities available

            onEntityIn(_entity);
            // Keep pulling while the input has entities ready.
            _inMonitor.ContinueMonitoring();
        }

        private void onEntityIn(ISimEntity entity)
        {
            _entity = entity;
            OnEnter();
            // The exit handler runs before the push, while Entity still holds the routed item.
            if (OnSelectCondition())
            {
                OnExitTrue();
                OutputTrue.Take(_entity);
            }
            else
            {
                OnExitFalse();
                OutputFalse.Take(_entity);
            }
        }
    }
}
