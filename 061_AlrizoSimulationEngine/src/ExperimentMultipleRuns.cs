using System;

namespace Alrizo.Simulation.Engine
{
    [Serializable]
    public abstract class ExperimentMultipleRuns : ExperimentSimulation
    {
        public override int Runs => runs;
        private int runs = 0;
        private bool runningSync;

        public ExperimentMultipleRuns()
        {

        }
        public abstract bool OnFinished(Coordinator c, int run);
        public abstract bool ContinueRunning(int run);

        public override void Reset()
        {
            base.Reset();
            this.runs = 0;
        }
        /// <summary>
        /// Called from within the engine's own completion. It stops, rebuilds the root and starts a
        /// new background run for each further run.
        /// </summary>
        protected internal override void OnFinished(Coordinator c)
        {
            // RunSync reports and chains its runs itself.
            if (this.runningSync)
                return;

            this.OnFinished(c, runs);
            this.runs ++;
            if (this.ContinueRunning(this.runs))
            {
                int run = this.runs;
                this.Stop();
                this.Start();
                this.runs = run;
                this._engine.Run();
            }
        }

        public override void RunSync()
        {
            if (!IsCommandEnabled(CommandType.Run))
                return;

            if (_engine.State == CoordinatorStateType.Idle)
                Start();

            bool again;
            this.runningSync = true;
            do
            {
                _engine.RunSync();
                // The hook is called directly because RunSync does not rely on the Finished
                // callback to chain runs. Each RunSync after the first would start from Finished,
                // not Idle or Paused, so the model is stopped and started again between runs.
                this.OnFinished(this._engine, this.runs);
                runs++;
                again = this.ContinueRunning(this.runs);
                if (again)
                {
                    int run = this.runs;
                    this.Stop();
                    this.Start();
                    this.runs = run;
                }
            } while (again);
            this.runningSync = false;
        }
    }
}
