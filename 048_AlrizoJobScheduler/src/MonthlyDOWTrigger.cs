using System;

namespace Alrizo.JobScheduler
{
    /// <summary>
    /// A trigger that fires on selected days of the week, in selected weeks
    /// of the month and selected months of the year.
    /// </summary>
    /// <seealso cref="MonthlyTrigger" />
    [Serializable]
    public class MonthlyDOWTrigger : TriggerBase
    {
        /// <summary>
        /// Gets or sets the days of week.
        /// </summary>
        /// <value>The days of week.</value>
        public DaysOfTheWeek DaysOfWeek
        {
            get { return daysOfWeek; }
            set
            {
                if (value == 0)
                {
                    throw new ArgumentException("must specify days of week");
                }
                daysOfWeek = value;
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

        /// <summary>
        /// Gets or sets the weeks of month.
        /// </summary>
        /// <value>The weeks of month.</value>
        public WhichWeek WeeksOfMonth
        {
            get { return weeksOfMonth; }
            set
            {
                if (value == 0)
                {
                    throw new ArgumentException("must specify weeks of month");
                }
                weeksOfMonth = value;
            }
        }

        public bool RunOnLastWeekOfMonth { get; set; }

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
                // the cutoff is day 11 at 08:00, so a run on day 10 after 08:00 can be returned.
                return GetFireTimeBefore(EndTime.Value.AddDays(1));
            }
        }

        private DaysOfTheWeek daysOfWeek = DaysOfTheWeek.AllDays;
        private WhichWeek weeksOfMonth = WhichWeek.AllWeeks;
        private MonthsOfTheYear monthsOfYear = MonthsOfTheYear.AllMonths;

        /// <summary>
        /// Initializes a new instance of the <see cref="MonthlyDOWTrigger"/> class.
        /// </summary>
        public MonthlyDOWTrigger()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MonthlyDOWTrigger"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public MonthlyDOWTrigger(string name)
            : this(name, null)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MonthlyDOWTrigger"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="group">The group.</param>
        public MonthlyDOWTrigger(string name, string group)
            : this(name, group, SystemTime.Now(), null, MonthsOfTheYear.AllMonths,
                DaysOfTheWeek.AllDays, WhichWeek.AllWeeks)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MonthlyDOWTrigger"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="group">The group.</param>
        /// <param name="startTime">The start time.</param>
        /// <param name="endTime">The end time.</param>
        /// <param name="monthsOfYear">The months of year.</param>
        /// <param name="daysOfWeek">The days of week.</param>
        /// <param name="whichWeek">The weeks of month.</param>
        public MonthlyDOWTrigger(
            string name,
            string group,
            DateTime startTime,
            DateTime? endTime,
            MonthsOfTheYear monthsOfYear,
            DaysOfTheWeek daysOfWeek,
            WhichWeek whichWeek)
            : base(name, group)
        {
            StartTime = startTime;
            EndTime = endTime;
            MonthsOfYear = monthsOfYear;
            DaysOfWeek = daysOfWeek;
            WeeksOfMonth = whichWeek;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MonthlyDOWTrigger"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="group">The group.</param>
        /// <param name="jobName">Name of the job.</param>
        /// <param name="jobGroup">The job group.</param>
        /// <param name="startTime">The start time.</param>
        /// <param name="endTime">The end time.</param>
        /// <param name="monthsOfYear">The months of year.</param>
        /// <param name="daysOfWeek">The days of week.</param>
        /// <param name="whichWeek">The weeks of month.</param>

        public MonthlyDOWTrigger(string name, string group, string jobName, string jobGroup, 
                                DateTime startTime, DateTime? endTime, MonthsOfTheYear monthsOfYear,
                                DaysOfTheWeek daysOfWeek, WhichWeek whichWeek)
            : base(name, group, jobName, jobGroup)
        {
            StartTime = startTime;
            EndTime = endTime;
            MonthsOfYear = monthsOfYear;
            DaysOfWeek = daysOfWeek;
            WeeksOfMonth = whichWeek;
        }

        public override void CopyProperties(ITrigger trigger)
        {
            base.CopyProperties(trigger);
            if (trigger is MonthlyDOWTrigger)
            {
                MonthlyDOWTrigger monthlyTrigger = trigger as MonthlyDOWTrigger;
                // Copies through the property setters, so a source holding a zero mask would make
                // them throw.
                this.MonthsOfYear = monthlyTrigger.MonthsOfYear;
                this.DaysOfWeek = monthlyTrigger.DaysOfWeek;
                this.WeeksOfMonth = monthlyTrigger.WeeksOfMonth;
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

            // Walks forward one included day at a time from StartTime. Cost grows with the number
            // of included days before endTime, and StartTime itself is the answer when no included
            // day falls before endTime.
            DateTime? test = StartTime;
            while (true)
            {
                DateTime next = GetNextIncludeDay(test.Value);
                // The result is strictly before endTime. The equality check ends the walk if a
                // step returns its own input.
                if (next >= endTime.Value || test == next)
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
            // The setters never store 0, so this only matters if the field is set another way.
            if (daysOfWeek == 0)
            {
                return false;
            }

            // DayOfWeek counts Sunday as 0, so Sunday is bit 0 and Wednesday (3) is mask 8.
            int dayBit = (int)dt.DayOfWeek;
            return ((DaysOfWeek & (DaysOfTheWeek)(1 << dayBit)) != 0);
        }

        protected bool IsWeekIncluded(DateTime dt)
        {
            if (weeksOfMonth == 0)
            {
                return false;
            }

            // A week number of 1 maps to bit 0.
            int weekBit = dt.WeekOfMonthFromSunday() - 1;
            return ((WeeksOfMonth & (WhichWeek)(1 << weekBit)) != 0);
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
            // if no days, weeks or months are selected, there is no next day
            if (daysOfWeek == 0 || weeksOfMonth == 0 || monthsOfYear == 0)
            {
                // Without this check the loops below would never find a match and would not end.
                return DateTime.MaxValue;
            }

            // skip the passed in value
            dt = dt.AddDays(1);

            // Every step adds whole days, so the result keeps the time of day of dt.
            while (!IsDayIncluded(dt) || !IsMonthIncluded(dt) || !IsWeekIncluded(dt))
            {
                DateTime temp = dt.AddDays(1);

                if (dt.Month != temp.Month)
                {
                    // temp has just crossed into a new month, so it is the 1st, and AddMonths(1)
                    // keeps it on the 1st of each later month.
                    while (!IsMonthIncluded(temp))
                    {
                        temp = temp.AddMonths(1);
                    }
                }

                // When a step enters a new week, whole weeks that are not selected are skipped,
                // landing seven days past the start of each skipped week.
                if (dt.StartDayOfWeek() != temp.StartDayOfWeek())
                {
                    while (!IsWeekIncluded(temp))
                    {
                        temp = temp.StartDayOfWeek().AddDays(7);
                    }
                }

                dt = temp;
            }
            return dt;
        }
    }
}
