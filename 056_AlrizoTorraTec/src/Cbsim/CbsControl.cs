using Alrizo.TorraTec.TimeLibrary;
using Alrizo.Simulation.Engine;
using Alrizo.Task.Execution;
using System;
using System.Collections.Generic;

namespace Alrizo.TorraTec.Cbsim
{
    /// <summary>
    /// Central hook set for time-cycle rolling, allocation ordering and filtering, constraints,
    /// quantities and flow times.
    /// </summary>
    [FEComponent("Solver", "Control", Root = "Cbs")]
    public class CbsControl : IModelController
    {
        private static CbsControl _instance = null;

        public CbsControl()
        {
            _instance = this;
        }

        public static CbsControl Instance
        {
            get
            {
                return _instance ?? (_instance = ServiceLocator.Resolve<CbsControl>(true));
            }
        }

        #region IModelController Members

        Type IModelController.ControllerType
        {
            get
            {
                return typeof(CbsControl);
            }
        }

        #endregion IModelController Members

        #region Rolling

        /// <summary>
        /// Gets the length of the bucket cycle.
        /// </summary>
        /// <param name="now">The now.</param>
        /// <returns>Time.</returns>
        public static Time GetBucketCycleTime(DateTime now)
        {
            // The configured cycle in minutes is the default, and the overridable overload below
            // may replace it for a given time.
            var defaultHorizon = Time.FromMinutes(CbsConfiguration.Instance.BucketCycleTimeMinutes);
            return Instance.GetBucketCycleTime(now, defaultHorizon);
        }

        [FEAction]
        public virtual Time GetBucketCycleTime(DateTime now, Time defaultCycleTime)
        {
            return defaultCycleTime;
        }

        /// <summary>
        /// Gets the next working start time.
        /// </summary>
        /// <param name="now">The now.</param>
        /// <param name="horizon">The length of the cycle.</param>
        /// <returns>DateTime.</returns>
        [FEAction]
        public virtual DateTime GetNextWorkingStartTime(DateTime now, Time horizon)
        {
            // Start of the next cycle after the one containing now. Example: now 10:20 with a
            // 60-minute horizon gives 10:00 + 60 = 11:00.
            DateTime nextStartTime = DateUtility.GetStartTimeOfInterval(now, (TimeSpan)horizon) + (TimeSpan)horizon;
            DateTime nextWorkingTime = FactoryConfiguration.Current.GetWorkCalendar().NextWorkingTime(nextStartTime);
            if (nextStartTime != nextWorkingTime)
            {
                DateTime searchingStartTime = nextStartTime;
                // When the calendar pushes the start into a non-working period, step in whole
                // horizons up to the first cycle boundary after the next working time.
                while (searchingStartTime <= nextWorkingTime)
                {
                    searchingStartTime += (TimeSpan)horizon;
                }
                // Then step back one horizon, so the result is the boundary at or before the
                // working time and keeps the cycle grid. Example: start 11:00, working time 13:30,
                // 60-minute horizon gives a search ending at 14:00 and a result of 13:00.
                nextStartTime = searchingStartTime - (TimeSpan)horizon;
            }

            return nextStartTime;
        }

        #endregion Rolling

        #region Allocate

        /// <summary>
        /// Return whether the specified CBS bucket step can process an operation.
        /// </summary>
        /// <param name="cbsBucketStep">The CBS bucket step.</param>
        /// <param name="now">The now.</param>
        /// <returns>True if the bucket step can process an operation.</returns>
        [FEAction]
        public virtual bool CanOperation(CbsBucketStep cbsBucketStep, DateTime now)
        {
            return true;
        }

        /// <summary>
        /// Compares the bucket steps.
        /// </summary>
        /// <param name="x">The x bucket step.</param>
        /// <param name="y">The y bucket step.</param>
        /// <returns>System.Int32.</returns>
        [FEAction]
        public virtual int CompareBucketStep(CbsBucketStep x, CbsBucketStep y)
        {
            // Lower Priority first, then Name as a tie-breaker.
            int val = x.Priority.CompareTo(y.Priority);
            if (val == 0)
            {
                val = x.Name.CompareTo(y.Name);
            }

            return val;
        }

        [FEAction]
        public virtual void PrepareAllocation(CbsAllocator allocator)
        {
        }

        [FEAction]
        public virtual bool CanAllocation(CbsAllocator allocator, ICbsBatch batch, DateTime nextDt)
        {
            // A batch whose last step finished after the target time is not yet available in this
            // cycle.
            if (batch.LastStepTime > nextDt)
            {
                return false;
            }

            return true;
        }

        [FEAction]
        public virtual void InitAllocation(CbsAllocator allocator)
        {
        }

        /// <summary>
        /// Compares the bucket.
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns>System.Int32.</returns>
        [FEAction]
        public virtual int CompareBucket(CbsCompareInfo info, CbsBucket x, CbsBucket y)
        {
            if (x == y)
            {
                return 0;
            }

            // Lower Priority first, with Name ordering ties so the sort is repeatable.
            int val = x.Priority.CompareTo(y.Priority);
            if (val == 0)
            {
                val = x.Name.CompareTo(y.Name);
            }

            return val;
        }

        [FEAction]
        public virtual int CompareBatch(CbsCompareInfo info, ICbsBatch x, ICbsBatch y)
        {
            if (x == y)
            {
                return 0;
            }

            // Ordering is Priority, then DueDate, then LotID. The last key makes the order total
            // between distinct batches.
            int val = x.Priority.CompareTo(y.Priority);
            if (val == 0)
            {
                val = x.DueDate.CompareTo(y.DueDate);
            }

            if (val == 0)
            {
                val = x.Sample.LotID.CompareTo(y.Sample.LotID);
            }

            return val;
        }

        [FEAction]
        public virtual void BeforeAllocation(CbsAllocator allocator)
        {
        }

        [FEAction]
        public virtual bool FilterBatch(CbsAllocator allocator, ICbsBatch batch)
        {
            // Default keeps every batch. Returning true is taken to exclude the batch.
            return false;
        }

        [FEAction]
        public virtual bool RequiresSortedBucketByBatch(ICbsBatch batch)
        {
            return false;
        }

        /// <summary>
        /// Filters the bucket by batch.
        /// </summary>
        /// <param name="batch">The batch.</param>
        /// <param name="buckets">The buckets.</param>
        /// <returns>List&lt;CbsBucket&gt;.</returns>
        [FEAction(DependentTo = nameof(CbsControl.RequiresSortedBucketByBatch), DependentType = FEDependencyType.PreCall)]
        public virtual List<CbsBucket> FilterBucketByBatch(ICbsBatch batch, List<CbsBucket> buckets)
        {
            // Default returns the input list unfiltered, as the same instance.
            return buckets;
        }

        /// <summary>
        /// Checks whether the batch is allocable to the bucket.
        /// </summary>
        /// <param name="allocator">The allocator.</param>
        /// <param name="bucket">The bucket.</param>
        /// <param name="batch">The batch.</param>
        /// <param name="nowDt">The now dt.</param>
        /// <returns>True if the batch can be allocated to the bucket.</returns>
        [FEAction]
        public virtual bool PreAllocable(CbsAllocator allocator, CbsBucket bucket, ICbsBatch batch, DateTime nowDt)
        {
            return true;
        }

        [FEAction]
        public virtual IEnumerable<ICbsBatch> GetLoadableBatches(CbsAllocator allocator, CbsBucket bucket, CbsBatchGroup batchGroup, DateTime nowDt)
        {
            // The group itself is treated as the single loadable batch.
            return new List<ICbsBatch>() { batchGroup };
        }

        #region Bundle

        [FEAction]
        public virtual CbsBundleInfo GetBundleInfo(CbsAllocator allocator, CbsBucket bucket, ICbsBatch batch, DateTime nowDt)
        {
            return null;
        }

        #endregion Bundle

        #region Setup

        [FEAction]
        public virtual bool NeedsTobeSetup(CbsAllocator allocator, CbsBucket bucket, ICbsBatch batch, DateTime nowDt, ref DateTime toTime)
        {
            return false;
        }

        #endregion Setup

        #region Constraint

        [FEAction]
        public virtual double GetCapacityUsage(ICbsBatch batch, CbsBucket bucket)
        {
            return 0;
        }

        [FEAction]
        public virtual object GetConstraintSetKey(ICbsBatch batch, CbsBucket bucket)
        {
            return null;
        }

        [FEAction]
        public virtual IEnumerable<ICbsConstraint> GetConstraints(CbsConstraintManager cm, ICbsBatch batch, CbsBucket bucket, DateTime now)
        {
            yield break;
        }

        [FEAction]
        public virtual void ConstraintRolling(CbsCapacityConstraint cc, DateTime now, TimeSpan horizon, bool atBoundary, bool atDayChanged)
        {
        }

        /// <summary>
        /// Marked Mandatory, so the framework expects this hook to be implemented even though the
        /// base body does nothing.
        /// </summary>
        [FEAction(Mandatory = true)]
        public virtual void AddConstraintMove(CbsCapacityConstraint cb, ICbsBatch batch, double qty, CbsBucket bucket)
        {
        }

        [FEAction]
        public virtual bool CanConstraintMove(CbsCapacityConstraint cb, ICbsBatch batch, ref double qty, DateTime now, CbsBucket bucket, ref DateTime? releaseTime, ref DateTime? endTime)
        {
            return true;
        }

        [FEAction]
        public virtual void WriteCheckConstraintLog(IEnumerable<ICbsConstraint> allConstraints, ICbsBatch batch, DateTime now, ICbsConstraint violate)
        {
        }

        #endregion Constraint

        [FEAction]
        public virtual double AdjustAllocateQty(CbsAllocator allocator, CbsBucket bucket, ICbsBatch batch, DateTime nowDt, double allocQty, double usage, DateTime? endTime)
        {
            return allocQty;
        }

        /// <summary>
        /// Posts the allocate.
        /// </summary>
        /// <param name="allocator">The allocator.</param>
        /// <param name="bucket">The bucket.</param>
        /// <param name="batch">The batch.</param>
        /// <param name="nowDt">The now dt.</param>
        /// <param name="allocQty">The allocate qty.</param>
        /// <returns>True if to make progress with the allocation thread.</returns>
        [FEAction]
        public virtual bool PostAllocate(CbsAllocator allocator, CbsBucket bucket, ICbsBatch batch, DateTime nowDt, double allocQty, double usage)
        {
            return true;
        }

        [FEAction]
        public virtual Time GetFlowTime(ICbsBatch batch, CbsBucket bucket, double allocQty)
        {
            return Time.Zero;
        }

        /// <summary>
        /// Gets the next batch allocable time.
        /// </summary>
        /// <param name="bucket">The bucket.</param>
        /// <param name="batch">The batch.</param>
        /// <param name="startTime">The start time.</param>
        /// <param name="nextBucketAllocableTime">The next bucket allocable time.</param>
        /// <param name="qty">The qty.</param>
        /// <param name="flowTime">The flow time.</param>
        /// <returns>DateTime.</returns>
        [FEAction]
        public virtual DateTime GetNextBatchAllocableTime(CbsBucket bucket, CbsBatch batch, DateTime startTime, DateTime nextBucketAllocableTime, double qty, double usage, Time flowTime)
        {
            // The batch can be allocated again once the bucket's next allocable time plus the flow
            // time has passed. With the zero default flow time that is the bucket time itself.
            return nextBucketAllocableTime.AddSeconds(flowTime.TotalSeconds);
        }

        [FEAction]
        public virtual void OnBatchAllocated(ICbsBatch batch, CbsBucket bucket)
        {
        }

        [FEAction]
        public virtual ICbsBatch SplitBatchDuringAllocation(ICbsBatch released, ICbsBatch batch)
        {
            return null;
        }

        [FEAction]
        public virtual ICbsBatch ReserveBatchDuringAllocation(ICbsBatch batch, CbsBucket bucket)
        {
            return null;
        }

        [FEAction]
        public virtual IEnumerable<CbsBatch> InterceptOnExit(CbsBucketStep group, CbsBatch batch)
        {
            // Default passes the exiting batch through unchanged as a one-element sequence.
            return new CbsBatch[] { batch };
        }

        [FEAction]
        public virtual bool ShouldSortBatchAfterAllocation(CbsAllocator allocator, ICbsBatch batch)
        {
            return false;
        }

        [FEAction]
        public virtual bool StopTheAllocationStepAtFail(CbsAllocator allocator, ICbsBatch batch)
        {
            return false;
        }

        [FEAction]
        public virtual bool IsReAllocation(CbsAllocator allocator)
        {
            return false;
        }

        [FEAction]
        public virtual void AfterAllocation(CbsAllocator allocator)
        {
        }

        [FEAction]
        public virtual bool ShouldSplitBatchAfterAllocation()
        {
            return false;
        }

        [FEAction]
        public virtual ICbsBatch SplitBatchAfterAllocation(ICbsBatch batch)
        {
            return null;
        }

        #endregion Allocate
    }
}
