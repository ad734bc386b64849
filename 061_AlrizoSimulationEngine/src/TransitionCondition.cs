using System;

namespace Alrizo.Simulation.Engine
{
    /// <summary>
    /// Fires once its condition holds. The condition is polled through IPredicateEvent while
    /// _isMonitoring is true.
    /// </summary>
    [Serializable]
    public class TransitionCondition : Transition, IPredicateEvent
    {
        private ConditionDelegate _condition;
        private bool _isMonitoring;
        
        public TransitionCondition(Statechart sc, ConditionDelegate condition, GuardDelegate guard, ActionDelegate action, State exitState, State enterState) :
            base(sc, guard, action, exitState, enterState)
        {
            this._condition = condition;
            this._isMonitoring = false;
        }

        public bool IsMonitoring { get => this._isMonitoring; }
        public void ContinueMonitoring()
        {
            // to judge whether the condition is maintained
            _isMonitoring = true;
        }

        internal bool TestCondition()
        {
            if (_condition != null)
            {
                return _condition.Invoke(this);
            }
            // Without a condition the transition can never fire by condition.
            return false;
        }
       
        /// <summary>
        /// monitoring start
        /// </summary>
        public override void Start()
        {
            // if first condition not mat, start condition moniter
            if (IsMonitoring) return;
            // Start is idempotent; repeated calls while monitoring or scheduled do nothing.
            if (IsScheduled) return;

            _isMonitoring = true;
            // Registered for polling before the first test, so a condition that is false now is
            // caught later by Check.
            this.Engine.Submit(this);

            // is condition already true?
            if (TestCondition())
            {
                // delay activation
                Delay();
            }

            //set active transition for statechart
            this.Statechart.AddActiveTransition(this);
        }

        /// <summary>
        /// Clears the monitoring flag and unsubmits, so a later Start can rearm the transition.
        /// </summary>
        public override void Cancel()
        {
            base.Cancel();

            //remove active transition on cancel
            this.Statechart.RemoveActiveTransition(this);

            _isMonitoring = false;
            this.Engine.Unsubmit(this);
        }

        internal override void Execute()
        {
            this.Statechart.RemoveActiveTransition(this);

            base.Execute();
        }

        protected override void OnActivate()
        {
            // evaluate guard
            if (TestGuard())
            {
                // execute action
                ExecuteAction();
            }

            // continue condition monitoring
            // exists if not condition met or actived
            if (IsMonitoring)
            {
                // Monitoring is rearmed only when the action called ContinueMonitoring, or when
                // the guard failed while the flag was still set.
                this.Engine.Submit(this);
            }
        }

        /// <summary>
        /// Returns true only when the condition held and activation was delayed. Then monitoring
        /// stops here, and OnActivate decides whether it resumes; a false condition is polled again.
        /// </summary>
        bool IPredicateEvent.Check()
        {

            if (!IsMonitoring) return false; // already stopped
            if (IsScheduled) return false;  // already scheduled
            
            // run only once
            if (TestCondition())
            {
                _isMonitoring = false;
                // Unsubmitted so the predicate is not polled again while its activation is pending.
                this.Engine.Unsubmit(this);
                if (!IsScheduled)
                {
                    Delay();
                    // if activation delayed, step -> scanchart -> activate, this event canceled automatically
                }
                return true;
            }
            return false;
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            _isMonitoring = false;
            this.Engine.Unsubmit(this);
        }


    }
}
