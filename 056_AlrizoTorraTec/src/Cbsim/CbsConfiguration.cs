using Alrizo.Task.Execution;

namespace Alrizo.TorraTec.Cbsim
{
    /// <summary>
    /// Settings of the capacity-bucket simulation (the values CbsConfigValues edits).
    /// </summary>
    public class CbsConfiguration
    {
        private static CbsConfiguration _instance;

        public CbsConfiguration()
        {
            // Defaults; times are in minutes and -1 means no limit on the batch plan list.
            BucketCycleTimeMinutes = 8 * 60;
            MinimumAllocationQuantity = 0;
            MaxBatchPlanListCount = -1;
            // The most recently built instance becomes the shared Instance.
            _instance = this;
        }

        /// <summary>
        /// Length of one bucket cycle.
        /// </summary>
        public float BucketCycleTimeMinutes { get; set; }

        /// <summary>
        /// A quantity at or below this counts as nothing left to allocate.
        /// </summary>
        public double MinimumAllocationQuantity { get; set; }

        public int MaxBatchPlanListCount { get; set; }

        /// <summary>
        /// Each plan and resource goes to the line it names, instead of one line for all.
        /// </summary>
        public bool ClassifyByLine { get; set; }

        /// <summary>
        /// Allocated quantities are rounded up to whole numbers.
        /// </summary>
        public bool UseOnlyInteger { get; set; }

        public bool EnableThreadedAgentRun { get; set; }

        public bool EnableThreadedLineAllocation { get; set; }

        public static CbsConfiguration Instance
        {
            get
            {
                // Resolved from the service locator only when no instance was built before.
                if (_instance == null)
                    _instance = ServiceLocator.Resolve<CbsConfiguration>(true);
                return _instance;
            }
        }
    }
}
