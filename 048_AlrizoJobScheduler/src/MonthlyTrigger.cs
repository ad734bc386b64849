using System;

namespace Alrizo.JobScheduler
{
    /// <summary>
    /// A trigger that fires on selected days of the month in selected months
    /// of the year.
    /// </summary>
    /// <seealso cref="MonthlyDOWTrigger" />
    [Serializable]
    public class MonthlyTrigger : TriggerBase
    {
        /// <summary>
        /// Gets or sets the days of month (1..31).
        /// </summary>
        /// <value>The days of month.</value>
        public int[] DaysOfMonth
        {
            get
            {
                // Returns the selected days in ascending order, e.g. mask 5 gives {1, 3}.
                return MaskToIndices(daysOfMonth);
            }
            set
            {
                // Duplicates fold into one bit, so {3, 3} reads back as {3}. An empty array gives
                // mask 0 and is rejected below.
                int mask = IndicesToMask(value);
                if (mask == 0)
                {
                    throw new ArgumentException("must specify days of month");
                }
                daysOfMonth = mask;
            }
        }

        /// <summary>
        /// Gets or sets the months of year.
        /// </summary>
        /// <value>The months of year.</value>
        public MonthsOfTheYear MonthsOfYear
        {
            get { return monthsOfYear; }
            set
            {
                if (value == 0)
                {
                    throw new ArgumentException("must specify months of week");
                }
                monthsOfYear = value;
            }
        }

        public bool RunOnLastDayOfMonth { get; set; }

        /// <summary>
        /// Gets the final time at which the <see cref="ITrigger" /> will fire, if 
        /// the Trigger will repeat indefinitely, null will be returned.
        /// </summary>
        /// <remarks>
        /// Note that the return time *may* be in the past.
        /// </remarks>
        public override DateTime? FinalFireTime
        {
            get
            {
                if (!EndTime.HasValue)
                {
                    return null;
                }

                // Counts runs earlier than one day past EndTime. With EndTime on day 10 at 08:00,
                // a run later on day 10 still counts.
                return GetFireTimeBefore(EndTime.Value.AddDays(1));
            }
        }

        /// <summary>
        /// Bits 0 to 30 set, so all 31 days are selected by default.
        /// </summary>
        private int daysOfMonth = int.MaxValue;
        private MonthsOfTheYear monthsOfYear = MonthsOfTheYear.AllMonths;

        /// <summary>
        /// Initializes a new instance of the <see cref="MonthlyTrigger"/> class.
        /// </summary>
        public MonthlyTrigger()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MonthlyTrigger"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public MonthlyTrigger(string name)
            : this(name, null)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MonthlyTrigger"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="group">The group.</param>
        public MonthlyTrigger(string name, string group)
            : this(name, group, SystemTime.Now(), null, MonthsOfTheYear.AllMonths,
                default(int[]))
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MonthlyTrigger"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="group">The group.</param>
        /// <param name="startTime">The start time.</param>
        /// <param name="endTime">The end time.</param>
        /// <param name="monthsOfYear">The months of year.</param>
        /// <param name="daysOfMonth">The days of month.</param>
        public MonthlyTrigger(
            string name,
            string group,
            DateTime startTime,
            DateTime? endTime,
            MonthsOfTheYear monthsOfYear,
            int[] daysOfMonth)
            : base(name, group)
        {
            StartTime = startTime;
            EndTime = endTime;
            MonthsOfYear = monthsOfYear;
            // A null array keeps the default of every day rather than throwing.
            if (daysOfMonth != null)
            {
                DaysOfMonth = daysOfMonth;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MonthlyTrigger"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="group">The group.</param>
        /// <param name="jobName">Name of the job.</param>
        /// <param name="jobGroup">The job group.</param>
        /// <param name="startTime">The start time.</param>
        /// <param name="endTime">The end time.</param>
        /// <param name="monthsOfYear">The months of year.</param>
        /// <param name="daysOfMonth">The days of month.</param>

        public MonthlyTrigger(string name, string group, string jobName, string jobGroup, 
                                DateTime startTime, DateTime? endTime, MonthsOfTheYear monthsOfYear,
                                int[] daysOfMonth)
            : base(name, group, jobName, jobGroup)
        {
            StartTime = startTime;
            EndTime = endTime;
            MonthsOfYear = monthsOfYear;
            if (daysOfMonth != null)
            {
                DaysOfMonth = daysOfMonth;
            }
        }

        public override void CopyProperties(ITrigger trigger)
        {
            base.CopyProperties(trigger);
            if (trigger is MonthlyTrigger)
            {
                MonthlyTrigger monthlyTrigger = trigger as MonthlyTrigger;
                this.MonthsOfYear = monthlyTrigger.MonthsOfYear;
                this.DaysOfMonth = monthlyTrigger.DaysOfMonth;
            }
        }

        /// <summary>
        /// Gets the fire time before any date.
        /// </summary>
        /// <param name="endTime">The end time.</param>
        /// <returns></returns>
        public virtual DateTime? GetFireTimeBefore(DateTime? endTime)
        {
            // endTime must have a value, since .Value on a null nullable throws
            // InvalidOperationException.
            if (endTime.Value < this.StartTime)
            {
                return null;
            }

            // Walks forward one included day at a time from StartTime. StartTime itself is the
            // answer when no included day falls before endTime.
            DateTime? test = StartTime;
            while (true)
            {
                DateTime next = GetNextIncludeDay(test.Value);
                // The result is strictly before endTime.
                if (next >= endTime.Value)
                {
                    break;
                }
                test = next;
            }

            return test;
        }

        public override DateTime? GetFireTimeAfter(DateTime? afterTime)
        {
            if (!afterTime.HasValue)
            {
                afterTime = SystemTime.Now();
            }

            DateTime? test = afterTime;

            // With no EndTime, only DateTime.MaxValue stops the search.
            DateTime endTime = EndTime ?? DateTime.MaxValue;
            if (endTime <= test)
            {
                return null;
            }

            // Starts from the last run before one day after afterTime, then steps until strictly
            // past afterTime, so a run exactly at afterTime is never returned.
            test = GetFireTimeBefore(test.Value.AddDays(1)) ?? StartTime;

            while (test.Value <= afterTime.Value)
            {
                test = GetNextIncludeDay(test.Value);
            }

            if (test.Value > endTime)
            {
                return null;
            }

            return test;
        }

        protected bool IsDayIncluded(DateTime dt)
        {
            if (daysOfMonth == 0)
            {
                return false;
            }

            int day = dt.Day;
            // Day 1 is bit 0 and day 31 is bit 30, so no selected day reaches the sign bit.
            int dayBit = day - 1;
            return ((daysOfMonth & (1 << dayBit)) != 0);
        }

        protected bool IsMonthIncluded(DateTime dt)
        {
            if (monthsOfYear == 0)
            {
                return false;
            }

            // January is bit 0 and December is bit 11 (mask 2048).
            int monthBit = dt.Month - 1;
            return ((MonthsOfYear & (MonthsOfTheYear)(1 << monthBit)) != 0);
        }

        protected DateTime GetNextIncludeDay(DateTime dt)
        {
            // if no days or months are selected, there is no next day
            if (daysOfMonth == 0 || monthsOfYear == 0)
            {
                return DateTime.MaxValue;
            }

            // skip the passed in value
            dt = dt.AddDays(1);

            // Steps whole days, so the result keeps the time of day of dt. A day such as the 31st
            // is reached only in months that have it.
            while (!IsDayIncluded(dt) || !IsMonthIncluded(dt))
            {
                DateTime temp = dt.AddDays(1);

                if (dt.Month != temp.Month)
                {
                    // temp is the 1st of a new month here, so AddMonths(1) moves to the 1st of
                    // each later month until one is selected.
                    while (!IsMonthIncluded(temp))
                    {
                        temp = temp.AddMonths(1);
                    }
                }
                dt = temp;
            }
            return dt;
        }

        internal static int IndicesToMask(int[] indices)
        {
            int mask = 0;
            foreach (int type in indices)
            {
                // Limits each index to 1..31 so the shifted bit stays within the 31 low bits of a
                // positive int.
                if (type < 1 || type > 31)
                {
                    throw new ArgumentException("Days must be in the range 1..31");
                }
                // Day n sets bit n-1, e.g. {1, 3} gives mask 5.
                mask |= 1 << (type - 1);
            }
            return mask;
        }

        internal static int[] MaskToIndices(int mask)
        {
            int num = 0;
            // Stops once no higher bit is set. This relies on the mask being non-negative, which
            // IndicesToMask guarantees.
            for (int i = 0; (mask >> i) > 0; i++)
            {
                num += (1 & (mask >> i));
            }
            // First pass counts the set bits to size the array, and the second pass fills it in
            // ascending order.
            int[] indices = new int[num];
            num = 0;
            for (int j = 0; (mask >> j) > 0; j++)
            {
                if ((1 & (mask >> j)) == 1)
                {
                    indices[num++] = j + 1;
                }
            }
            return indices;
        }

        /// <summary>
        /// Keeps the time of day, e.g. day 17 at 14:30 gives day 1 at 14:30.
        /// </summary>
        internal static DateTime StartDayOfMonth(DateTime dateTime) { return (new DateTime(dateTime.Year, dateTime.Month, 1, 0, 0, 0) + dateTime.TimeOfDay); }
    }
}
