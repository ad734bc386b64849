using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Simulation.Engine;
using Alrizo.TorraTec.TimeLibrary;

namespace Alrizo.TorraTec.Cbsim
{
    /// <summary>
    /// The capacity of one resource (its Target) within the current bucket cycle: the window
    /// StartTime..EndTime of its Calendar, less the calendar's non-working sections. The resource gives
    /// Capacity per TimeUnit minutes of working time (one minute when TimeUnit is not set); an infinite
    /// resource is never full and loads without taking time. CurrentTime is how far the bucket is used,
    /// Usage the capacity used so far in the window, Remain what is left.
    /// </summary>
    public class CbsBucket
    {
        private HashSet<CbsPlan> loadables = new HashSet<CbsPlan>();

        public CbsBucket(CbsBucketStep step, CbsResource target)
        {
            if (target == null)
                throw new ArgumentNullException("target");

            this.Step = step;
            this.Target = target;
        }

        public CbsBucketStep Step { get; private set; }

        public CbsResource Target { get; private set; }

        public string Name
        {
            get { return this.Target.Name; }
        }

        /// <summary>
        /// Lower values come first in the default bucket order.
        /// </summary>
        public int Priority { get; set; }

        public bool IsInfinite
        {
            get { return this.Target.IsInfinite; }
        }

        public CbsPeriod Calendar { get; private set; }

        public DateTime StartTime
        {
            get { return this.Calendar.StartTime; }
        }

        public DateTime EndTime
        {
            get { return this.Calendar.EndTime; }
        }

        public DateTime CurrentTime { get; set; }

        public double Usage { get; set; }

        /// <summary>
        /// Capacity of the whole window.
        /// </summary>
        public double Capacity
        {
            get { return this.IsInfinite ? double.MaxValue : this.GetWorkingCapacity(this.StartTime, this.EndTime); }
        }

        public double Remain
        {
            get
            {
                if (this.IsInfinite)
                    return double.MaxValue;

                var remain = this.Capacity - this.Usage;
                return remain > 0 ? remain : 0;
            }
        }

        /// <summary>
        /// The plans whose batches this bucket can load.
        /// </summary>
        public ICollection<CbsPlan> Loadables
        {
            get { return this.loadables; }
        }

        /// <summary>
        /// The candidates of bucket-first allocation; null until the allocator arranges them.
        /// </summary>
        public List<ICbsBatch> Batches { get; set; }

        public CbsReserveInfo ReserveInfo { get; private set; }

        public void AddLoadable(CbsPlan plan)
        {
            this.loadables.Add(plan);
        }

        public void AddBatch(ICbsBatch batch)
        {
            if (this.Batches == null)
                this.Batches = new List<ICbsBatch>();

            if (!this.Batches.Contains(batch))
                this.Batches.Add(batch);
        }

        /// <summary>
        /// A calendar without a window; Rolling sets the window of each cycle.
        /// </summary>
        public virtual void InitializeCalendar()
        {
            this.Calendar = new CbsPeriod();
            this.CurrentTime = this.Calendar.StartTime;
            this.Usage = 0;
        }

        /// <summary>
        /// Moves the bucket to the cycle nextStartTime..nextEndTime: a fresh calendar with the
        /// non-working times that the bucket control gives, nothing used yet. A reservation stays.
        /// </summary>
        public virtual void Rolling(DateTime now, DateTime nextStartTime, DateTime nextEndTime)
        {
            var control = CbsBucketControl.Instance;
            control.OnBeginRolling(this, now, nextStartTime, nextEndTime);

            this.Calendar = new CbsPeriod(nextStartTime, nextEndTime);
            var nonWorkingTimes = (control.GetNonWorkingTimes(this) ?? Enumerable.Empty<DateTimeInterval>())
                .Select(x => new CbsPeriodSection(x)).ToList();
            control.AdjustNonWorkingTimeBeforeAllocation(this, nonWorkingTimes);
            this.Calendar.AddNonWorkingTimes(nonWorkingTimes);
            this.Calendar.GetNonWorkingTimes(nextStartTime, nextEndTime, (start, end) => control.WriteNonWorkingTime(this, start, end));

            this.CurrentTime = nextStartTime;
            this.Usage = 0;

            control.OnEndRolling(this);
        }

        /// <summary>
        /// Clears what one allocation of the bucket step kept on the bucket.
        /// </summary>
        public virtual void ResetAllocation()
        {
            this.Batches = null;
        }

        public virtual bool CanOperation(DateTime now)
        {
            return this.CurrentTime < this.EndTime && this.Remain > 0;
        }

        /// <summary>
        /// The bucket takes batches of the plans it can load, unless it is full or the batch holds
        /// another bucket's reservation.
        /// </summary>
        public virtual bool CanAllocate(ICbsBatch batch, DateTime now)
        {
            if (batch.ReservedBucket != null && batch.ReservedBucket != this)
                return false;

            if (!this.loadables.Contains(batch.Plan))
                return false;

            return this.CanOperation(now);
        }

        /// <summary>
        /// The bucket is used up to the given time: the working time in between counts as used.
        /// </summary>
        public virtual void UseTo(DateTime time)
        {
            if (time <= this.CurrentTime)
                return;

            if (!this.IsInfinite)
                this.Usage += this.GetWorkingCapacity(this.CurrentTime, time);

            this.CurrentTime = time;
        }

        /// <summary>
        /// The capacity left from the current time until the given time.
        /// </summary>
        public virtual double CalculateCapacity(DateTime until)
        {
            if (this.IsInfinite)
                return double.MaxValue;

            return Math.Min(this.GetWorkingCapacity(this.CurrentTime, until), this.Remain);
        }

        /// <summary>
        /// How much of qty the bucket can still load from availTime (or its current time, if later)
        /// to the end of the window, each unit taking usage capacity (1 when usage is not positive).
        /// </summary>
        public virtual double AllocableQty(ICbsBatch batch, double qty, double usage, DateTime availTime = default(DateTime))
        {
            if (this.IsInfinite)
                return qty;

            var from = availTime > this.CurrentTime ? availTime : this.CurrentTime;
            var capacity = Math.Min(this.GetWorkingCapacity(from, this.EndTime), this.Remain);
            var allocable = capacity / (usage > 0 ? usage : 1);

            return allocable < qty ? allocable : qty;
        }

        /// <summary>
        /// Loads qty of the batch from the bucket's current time: the load takes the time its
        /// capacity needs, the batch records it as a plan of its current step, and it can move on
        /// when the control's next allocable time comes. Returns the loaded quantity.
        /// </summary>
        public virtual double Allocate(CbsBatch batch, double qty, double usage, Time flowTime)
        {
            var start = this.CurrentTime;
            var end = start;
            if (this.IsInfinite)
                this.Usage += qty * usage;
            else
            {
                end = start.AddSeconds(qty * (usage > 0 ? usage : 1) / this.RatePerSecond);
                this.UseTo(end);
            }

            batch.Process(start, end, this.Target, qty, usage);
            batch.LastStepTime = CbsControl.Instance.GetNextBatchAllocableTime(this, batch, start, end, qty, usage, flowTime);

            return qty;
        }

        /// <summary>
        /// Loads qty of the batch as part of a bundle that runs from startTime to endTime; the last
        /// batch of the bundle uses the bucket up to the bundle's end. Returns the loaded quantity.
        /// </summary>
        public virtual double Allocate(CbsBatch batch, DateTime startTime, DateTime endTime, double qty, double usage, bool isLast)
        {
            batch.Process(startTime, endTime, this.Target, qty, usage);
            if (batch.LastStepTime < endTime)
                batch.LastStepTime = endTime;

            if (isLast)
                this.UseTo(endTime);

            return qty;
        }

        /// <summary>
        /// Keeps qty of the batch (and the setup time still to run) for this bucket's next cycle.
        /// </summary>
        public virtual void Reserve(ICbsBatch batch, double qty, TimeSpan remainSetupTime, double usage)
        {
            this.ReserveInfo = new CbsReserveInfo(batch, qty, remainSetupTime, usage);
            batch.ReservedBucket = this;
        }

        public virtual void ClearReserveInfo()
        {
            if (this.ReserveInfo == null)
                return;

            if (this.ReserveInfo.Batch.ReservedBucket == this)
                this.ReserveInfo.Batch.ReservedBucket = null;

            this.ReserveInfo = null;
        }

        private double RatePerSecond
        {
            get
            {
                var unitMinutes = this.Target.TimeUnit > 0 ? this.Target.TimeUnit : 1;
                return this.Target.Capacity / (unitMinutes * 60);
            }
        }

        /// <summary>
        /// Capacity of the working time from start to end within the window.
        /// </summary>
        private double GetWorkingCapacity(DateTime start, DateTime end)
        {
            if (start < this.StartTime)
                start = this.StartTime;
            if (end > this.EndTime)
                end = this.EndTime;
            if (start >= end)
                return 0;

            var working = (end - start) - this.Calendar.GetNonWorkingTimes(start, end, (s, e) => { });
            if (working <= TimeSpan.Zero)
                return 0;

            return working.TotalSeconds * this.RatePerSecond;
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
