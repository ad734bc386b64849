using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Alrizo.TorraTec.TimeLibrary
{
    using System.Linq;

    /// <summary>
    /// <para>
    /// Represents the working calendar of a resource or a task in a project.
    /// A work calendar keeps information about the working hours a resource
    /// or task is able to work (or to do something). Each work calendar can have
    /// a base calendar (another work calendar) from which the working hours
    /// are inherited (<see cref="BaseCalendar"/> property).
    /// </para>
    /// </summary>
    /// <remarks>
    /// <para>
    /// The predefined work calendar instances (<see cref="Standard"/>, <see cref="TwentyFourHours"/> and <see cref="NightShift"/>) 
    /// can not be modified.
    /// </para>
    /// </remarks>
    public class WorkCalendar : MarshalByValueComponent, ICloneable, ISupportInitialize
    {
        #region Predefined instances

        /// <summary>
        /// A night shift calendar that works from 11 pm to 8 am, with a break from 3 am to 4 am
        /// </summary>
        public static readonly WorkCalendar NightShift = CreateNightShift();

        /// <summary>
        /// The standard calendar that has regular working schedule of 8 am to 5 pm
        /// </summary>
        public static readonly WorkCalendar Standard = CreateStandard();

        /// <summary>
        /// A twenty four hour per day calendar that contains no non-working periods
        /// </summary>
        public static readonly WorkCalendar TwentyFourHours = Create24Hours();

        #endregion

        #region Fields

        /// <summary>
        /// Number of milliseconds in one day: 24 × 60 × 60 × 1000 = 86,400,000.
        /// HasNextNonWorkingTime compares a working time's EndTicks with it to tell whether that
        /// working time runs to the end of the day.
        /// </summary>
        internal static readonly long OneDay = 86400000L;

        private static readonly object calendarChangedKey = new object();
        private static readonly object calendarNameChangedKey = new object();
        internal Calendar calendar;

        private string name = null;

        private WorkCalendar baseCalendar;
        private List<Period> periods;
        private List<WeakReference> subCalendars;
        private WorkingDay[] workingDays;

        private bool disableEvents;
        private bool initializing;

        private bool workingDaysSet;
        private bool hasWorkingDays;
        private bool hasNonWorkingDays;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkCalendar"/> class.
        /// </summary>
        public WorkCalendar()
            : this("Default", Standard)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkCalendar"/> class with a <paramref name="name"/>.
        /// </summary>
        /// <param name="name"></param>
        public WorkCalendar(string name)
            : this(name, Standard)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkCalendar"/> class with a <paramref name="name"/> and
        /// the specified <paramref name="baseCalendar"/> as the base calendar.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="baseCalendar"></param>
        public WorkCalendar(string name, WorkCalendar baseCalendar)
        {
            // A calendar that has a base of its own cannot serve as a base. GetWorkingDay falls
            // back only one level, so the base must hold all seven days itself.
            if (baseCalendar != null && !baseCalendar.IsBaseCalendar)
                throw new ArgumentException(Strings.EXCEPTION_INVALID_BASE_CAL_ARG);

            this.name = name ?? String.Empty;
            this.periods = new List<Period>(2);
            this.calendar = CultureInfo.CurrentCulture.Calendar;
            this.workingDays = new WorkingDay[7];
            this.baseCalendar = baseCalendar;

            // The calendar is registered with its base before it inherits periods, so later
            // changes to the base reach it through OnChanged. The registration is only a weak
            // reference, so the base does not keep this calendar alive.
            if (this.baseCalendar != null)
                this.baseCalendar.AddSubCalendar(this);

            // A base calendar owns all seven days. A derived calendar leaves workingDays null,
            // which means "use the base", and copies the base's dated periods as Standard periods.
            if (IsBaseCalendar)
            {
                InitWorkingDays();
            }
            else
            {
                InheritBasePeriods();
            }
        }

        #endregion

        /// <summary>
        /// Resets the calendar to standard values, i.e. a standar work calendar.
        /// </summary>
        public void Reset()
        {
            // Predefined calendars are returned unchanged, without an exception.
            if (IsPredefinedCalendar) return;

            // Clearing this flag makes HasWorkingDays and HasNonWorkingDays recompute from the
            // current days on their next read.
            workingDaysSet = false;
            if (periods != null)
                periods.Clear();

            if (IsBaseCalendar)
            {
                InitWorkingDays();
                OnChanged(EventArgs.Empty);
            }
            else
            {
                // For a derived calendar, the periods cleared above are rebuilt from the base.
                // InheritBasePeriods suppresses its own events, so Changed is not raised on this
                // path.
                InheritBasePeriods();
            }
        }

        #region Public methods

        /// <summary>
        /// <para>
        /// Returns the date by adding a <paramref name="work"/> resource 
        /// (or task) working time to the <paramref name="time"/> expressed as date of the project.
        /// </para> 
        /// </summary>
        /// <param name="time">Start working time for the resource</param>
        /// <param name="work">Working time duration that should be performed</param>
        /// <returns>System.DateTime expressed as date of the project</returns>
        public DateTime Add(DateTime time, TimeSpan work)
        {
            WorkingDay day;
            try
            {
                // Zero or negative work returns the start time unchanged.
                if (work.Ticks <= 0)
                    return time;

                long newWork = work.Ticks;
                long addedWork;

                do
                {
                    // Each pass first moves to the next working instant. If no working time lies
                    // ahead at all, the current time is returned, with part of the work still
                    // unconsumed.
                    time = NextWorkingTime(time);
                    if (!HasNextWorkingTime(time))
                        return time;

                    // Inside a dated period, the period itself consumes as much work as it can and
                    // reduces newWork.
                    Period period = GetPeriod(time);
                    if (period != null)
                    {
                        time = period.Add(time, ref newWork);
                    }
                    else
                    {
                        // Outside periods, the weekly schedule applies up to the next period. Only
                        // the work that fits before that period's start is handled here, and the
                        // rest is left in newWork for the next pass.
                        period = NextPeriod(time);

                        addedWork = newWork;
                        long calWork;
                        if (period != null)
                        {
                            calWork = StandardWorkBetween(time, period.StartDate);
                            addedWork = Math.Min(newWork, calWork);
                        }
                        newWork -= addedWork;

                        calWork = WorkInOneWeek;
                        long numWeeks;
                        // This guard avoids a division by zero when the weekly schedule contains
                        // no work at all.
                        if (calWork != 0)
                            if (addedWork >= calWork)
                            {
                                // Whole weeks are skipped in one step, but one week is held back
                                // when the work is an exact multiple of a week. That last week is
                                // then walked day by day, so the result lands at the end of the
                                // last working interval rather than at the next start. Example:
                                // with 40 h a week and 80 h to add, numWeeks is 2, reduced to 1.
                                // The calendar skips 7 days, and the remaining 40 h are added day
                                // by day.
                                numWeeks = addedWork / calWork;
                                if (addedWork % calWork == 0)
                                    numWeeks--;
                                time = time.AddDays(7 * (double)numWeeks);
                                addedWork -= numWeeks * calWork;
                            }

                        // Each WorkingDay.Add consumes work up to the end of that day's working
                        // time. The loop ends when addedWork reaches exactly zero.
                        for (; addedWork != 0; )
                        {
                            time = NextWorkingTime(time);

                            day = GetWorkingDay(time);
                            time = day.Add(time, ref addedWork);
                            // Forces the cached working-day flags to be recomputed the next time
                            // they are read.
                            workingDaysSet = false;
                        }
                        // continue adding, if there is remaining work to add
                    }
                }
                while (newWork != 0);

                return time;
            }
            catch (Exception)
            {
                // Any exception during the calculation makes the result DateTime.MaxValue.
                return DateTime.MaxValue;
            }
        }

        private void AddSubCalendar(WorkCalendar cal)
        {
            // Predefined calendars keep no list of derived calendars. Because of this, their
            // changes are never pushed to derived calendars.
            if (!IsPredefinedCalendar)
            {
                if (subCalendars == null)
                    subCalendars = new List<WeakReference>(2);
                subCalendars.Add(new WeakReference(cal));
            }
        }

        private void AssertNotReadOnly()
        {
            if (IsPredefinedCalendar)
                throw new InvalidOperationException(Strings.EXCEPTION_INVALID_TRY_TO_CHANGE);
        }

        /// <summary>
        /// Begins the initialization of the WorkingCalendar, which is used on a form or used by another 
        /// component. The initialization occurs at run time.
        /// </summary>
        public void BeginInit()
        {
            initializing = true;
        }

        private static void CheckWorkingTimes(WorkingTime[] times)
        {
            // A null or empty array is rejected here. The public setters filter these cases out
            // first and keep the default working times instead.
            if (times == null || times.Length == 0)
                throw new ArgumentNullException(
                    String.Format(Strings.EXCEPTION_ARG_NULL, "WorkCalendar.CheckWorkingTimes", "times"));

            // Working times must be in ascending order and must not overlap. A start equal to the
            // previous end is allowed, for example 8–12 followed by 12–13.
            for (int i = 1; i < times.Length; i++)
            {
                if (times[i].StartTime < times[i - 1].EndTime)
                    throw new ArgumentException(Strings.EXCEPTION_INVALID_ARG_ARRAY_ORDER);
            }
        }

        /// <summary>
        /// Creates a shallow copy of the work calendar.
        /// </summary>
        /// <returns>This instance copied without its subcalendars</returns>
        public WorkCalendar ShallowCopy()
        {
            // MemberwiseClone copies field references, so the copy shares this calendar's periods
            // list, workingDays array and subcalendar list. Changes made through either object are
            // visible in both.
            return (WorkCalendar)MemberwiseClone();
        }

        /// <summary>
        /// Creates a deep copy of the work calendar with the same name.
        /// </summary>
        /// <returns>A work calendar with deep copy of its properties and periods</returns>
        public WorkCalendar DeepCopy()
        {
            // The constructor registers the copy with the same base and inherits that base's
            // periods. Both are then replaced by clones of this calendar's own days and periods.
            WorkCalendar wcal = new WorkCalendar(CalendarName, BaseCalendar);
            wcal.workingDays = Copy(workingDays);
            wcal.Periods = new List<Period>(Periods.Count);
            foreach (Period period in Periods)
            {
                wcal.Periods.Add(period.Clone() as Period);
            }

            return wcal;
        }

        /// <summary>
        /// Creates a deep copy of the work calendar.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            return DeepCopy();
        }

        private static WorkingDay[] Copy(WorkingDay[] days)
        {
            if (days == null) return null;

            WorkingDay[] wdays = new WorkingDay[days.Length];
            // Exactly seven entries are copied, one for each DayOfWeek. Null entries stay null, so
            // a derived copy keeps inheriting those days.
            for (int i = 0; i < 7; i++)
            {
                if (days[i] != null)
                    wdays[i] = (WorkingDay)days[i].Clone();
            }
            return wdays;
        }

        /// <summary>
        /// Copies the template calendar.
        /// </summary>
        /// <param name="cal">The work calendar to be copied</param>
        public void CopyFrom(WorkCalendar cal)
        {
            // CopyFrom only copies the days and periods. The name and the base calendar of this
            // instance stay as they are.
            AssertNotReadOnly();
            for (int i = 0; i < 7; i++)
            {
                WorkingDay day = cal.workingDays[i];
                workingDays[i] = day != null ? (WorkingDay)day.Clone() : null;
            }
            Periods.Clear();
            foreach (Period period in cal.Periods)
            {
                Periods.Add(period.Clone() as Period);
            }
            // When the two calendars have different bases, the copied Standard periods belong to
            // the other base, so they are rebuilt from this calendar's own base.
            if (cal.BaseCalendar != BaseCalendar)
            {
                InheritBasePeriods();
            }
            OnChanged(EventArgs.Empty);
        }

        #endregion Public methods

        #region Static methods

        internal static void Set24Hours(WorkCalendar wcalendar)
        {
            // A single working time covering 0–24 h on every day of the week, so the calendar has
            // no non-working time.
            WorkingTime[] times = new WorkingTime[]
			{
				new WorkingTime(TimeSpan.FromHours(0), TimeSpan.FromHours(24)),
			};

            for (int i = 0; i < 7; i++)
            {
                wcalendar.SetWorkingTimes((DayOfWeek)i, times);
            }
        }

        private static WorkCalendar Create24Hours()
        {
            // The base calendar is passed as null so that building a predefined calendar never
            // reads another predefined field that may not be assigned yet.
            WorkCalendar cal = new("24 Hours", null);
            Set24Hours(cal);
            return cal;
        }

        internal static WorkingDay CreateDefaultWorkingDay(WorkCalendar cal, DayOfWeek d)
        {
            // Monday to Friday are working days by default, and Saturday and Sunday are not.
            return new WorkingDay(cal, d != DayOfWeek.Saturday && d != DayOfWeek.Sunday, d);
        }

        private static WorkCalendar CreateNightShift()
        {
            WorkCalendar cal = new("Night Shift", null);
            cal.SetNonWorking(DayOfWeek.Sunday);
            WorkingTime[] workingTimes = new WorkingTime[]
			{
				new WorkingTime(TimeSpan.FromHours(23), TimeSpan.FromHours(24))
			};
            cal.SetWorkingTimes(DayOfWeek.Monday, workingTimes);
            workingTimes = new WorkingTime[]
			{
				new WorkingTime(TimeSpan.FromHours(0), TimeSpan.FromHours(3)),
				new WorkingTime(TimeSpan.FromHours(4), TimeSpan.FromHours(8)),
				new WorkingTime(TimeSpan.FromHours(23), TimeSpan.FromHours(24))
			};
            cal.SetWorkingTimes(DayOfWeek.Tuesday, workingTimes);
            cal.SetWorkingTimes(DayOfWeek.Wednesday, workingTimes);
            cal.SetWorkingTimes(DayOfWeek.Thursday, workingTimes);
            cal.SetWorkingTimes(DayOfWeek.Friday, workingTimes);
            workingTimes = new WorkingTime[]
			{
				new WorkingTime(TimeSpan.FromHours(0), TimeSpan.FromHours(3)),
				new WorkingTime(TimeSpan.FromHours(4), TimeSpan.FromHours(8))
			};
            cal.SetWorkingTimes(DayOfWeek.Saturday, workingTimes);
            return cal;
        }

        private static WorkCalendar CreateStandard()
        {
            // With a null base, the constructor fills all seven days with CreateDefaultWorkingDay
            // and marks them Standard.
            return new WorkCalendar("Standard", null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && subCalendars != null)
            {
                // The loop runs over a copy because setting a child's BaseCalendar calls
                // RemoveSubcalendar on this calendar, which changes subCalendars. Children that
                // are still alive fall back to Standard.
                foreach (WeakReference child in subCalendars.ToArray())
                {
                    WorkCalendar wc = (WorkCalendar)child.Target;
                    if (wc != null)
                        wc.BaseCalendar = Standard;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Ends the initialization of the WorkingCalendar, which is used on a form or used by another 
        /// component. The initialization occurs at run time.
        /// </summary>
        public void EndInit()
        {
            initializing = false;
        }

        /// <summary>
        /// Compares values of another work calendar with values of this object
        /// </summary>
        /// <param name="obj">A work calendar object to be compared</param>
        /// <returns>true if the work calendar obj is equal to this instance or false otherwise</returns>
        public bool Equals(WorkCalendar obj)
        {
            if (obj == this)
                return true;

            // The base calendar is compared by reference, while days and periods are compared by
            // value and in list order.
            return obj.baseCalendar == baseCalendar && obj.name == name
                && SameWorkingDays(obj.workingDays, workingDays) && SamePeriods(obj.periods, periods);
        }

        private void FireEvent(object key, EventArgs e)
        {
            // FireEvent reads the handler stored under this key in the component's Events list.
            // Nothing is raised if no handler was added.
            EventHandler handler = (EventHandler)Events[key];
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// A dated period takes precedence over the weekly schedule for the day that contains the
        /// time.
        /// </summary>
        internal CalendarPeriod GetCalendarPeriod(DateTime time)
        {
            Period period = GetPeriod(time);
            if (period != null) return period;
            return GetWorkingDay(calendar.GetDayOfWeek(time));
        }

        /// <summary>
        /// This method depends on periods being sorted by date and not overlapping, so the scan can
        /// stop at the first period that starts after the day. Only the date part of time is
        /// compared.
        /// </summary>
        private Period GetPeriod(DateTime time)
        {
            int count = periods.Count;
            if (count != 0)
            {
                DateTime d = time.Date;
                for (int i = 0; i < count; i++)
                {
                    Period period = periods[i];
                    if (d < period.StartDate)
                    {
                        break;
                    }
                    if (d <= period.EndDate)
                    {
                        return period;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// When moving backward, midnight at the end of a period still belongs to that period
        /// (EndDate + 1 day is included), and a time equal to StartDate belongs to the days before
        /// it. Example: for a period from the 3rd to the 5th, midnight of the 6th finds the period,
        /// and midnight of the 3rd does not.
        /// </summary>
        private Period GetPeriodBackward(DateTime time)
        {
            int count = periods.Count;
            if (count != 0)
            {
                for (int i = 0; i < count; i++)
                {
                    Period period = periods[i];
                    if (time <= period.StartDate)
                        break;
                    if (time <= period.EndDate.AddDays(1))
                        return period;
                }
            }
            return null;
        }

        /// <summary>
        /// Gives the period only for testing and deserialization purposes.
        /// </summary>
        /// <returns>An array with all WorkingPeriod</returns>
        public WorkingPeriod[] GetPeriods()
        {
            // Only the periods this calendar defines itself are returned. Periods inherited from
            // the base (Standard) are left out.
            List<WorkingPeriod> workingPeriods = new List<WorkingPeriod>();

            foreach (Period period in periods)
            {
                if (!period.Standard)
                    workingPeriods.Add(
                        new WorkingPeriod(period.StartDate, period.EndDate, period.IsWorking, period.GetWorkingTimes()));
            }

            return workingPeriods.ToArray();
        }

        private WorkingDay GetWorkingDay(DateTime time)
        {
            return GetWorkingDay(time.DayOfWeek);
        }

        private WorkingDay GetWorkingDay(DayOfWeek dow)
        {
            // A null entry means the day is inherited from the base calendar. The base is a base
            // calendar, so its entry is never null.
            WorkingDay wd = workingDays[(int)dow];
            return wd == null ? baseCalendar.workingDays[(int)dow] : wd;
        }

        /// <summary>
        /// Midnight is treated as the end of the previous day. Sunday (0) wraps around to Saturday
        /// (6).
        /// </summary>
        private WorkingDay GetWorkingDayBackward(DateTime time)
        {
            if (time != time.Date) return GetWorkingDay(time.DayOfWeek);

            int dow = ((int)time.DayOfWeek) - 1;
            if (dow == -1) dow = 6;
            return GetWorkingDay((DayOfWeek)dow);
        }

        /// <summary>
        /// Gets the working times for a specific <paramref name="date"/>.
        /// </summary>
        /// <param name="date"></param>
        /// <returns>An array of <see cref="WorkingTime"/></returns>
        public WorkingTime[] GetWorkingTimes(DateTime date)
        {
            return GetCalendarPeriod(date.Date).GetWorkingTimes();
        }

        /// <summary>
        /// Gets the working times for a specific <paramref name="dayOfWeek"/>.
        /// </summary>
        /// <param name="dayOfWeek"></param>
        /// <returns>An array of this class</returns>
        public WorkingTime[] GetWorkingTimes(DayOfWeek dayOfWeek)
        {
            return GetWorkingDay(dayOfWeek).GetWorkingTimes();
        }

        /// <summary>
        /// Returns true if can be found at least one non-working time
        /// from a <paramref name="time"/>
        /// </summary>
        /// <param name="time"></param>
        /// <returns>true if exist one or false otherwise</returns>
        public bool HasNextNonWorkingTime(DateTime time)
        {
            try
            {
                // Any day of the week that is not 24-hour work already guarantees non-working time
                // ahead. Only when the weekly schedule is fully 24 hours do the dated periods
                // decide.
                if (HasNonWorkingDays) return true;
                DateTime d = time.Date;
                {
                    int _n = periods.Count;
                    for (int i = 0; i < _n; i++)
                    {
                        Period period = periods[i];
                        // Periods that end before the day of time are skipped. The first period
                        // that reaches it and is non-working, or is not fully 24 hours on a later
                        // day, answers true.
                        if (d <= period.EndDate)
                        {
                            if (!period.IsWorking) return true;
                            if (!period.Is24HoursWork())
                            {
                                if (d < period.EndDate)
                                    return true;

                                // On the period's last day, only the working times that are still
                                // ahead matter. A gap before one of them, or a working time that
                                // ends before midnight, is non-working time.
                                long ticks = (time - d).Ticks;
                                {
                                    int _m = period.WorkingTimes.Count;
                                    for (int j = 0; j < _m; j++)
                                    {
                                        WorkingTime wt = period.WorkingTimes[j];
                                        if (ticks < wt.StartTicks)
                                            return true;
                                        if (ticks <= wt.EndTicks)
                                        {
                                            // When the last period ends inside a working time, the
                                            // weekly schedule takes over after it.
                                            if (i == _n - 1)
                                                return true;
                                            if (wt.EndTicks != OneDay)
                                                return true;
                                        }
                                    }
                                }
                                return false;
                            }
                            time = period.EndDate.AddDays(1);
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                // Exceptions are reported as false.
                return false;
            }
        }

        private bool HasWorkingDays
        {
            get
            {
                if (!workingDaysSet) SetWorkingDaysFlags();
                return hasWorkingDays;
            }
        }

        private bool HasNonWorkingDays
        {
            get
            {
                if (!workingDaysSet) SetWorkingDaysFlags();
                return hasNonWorkingDays;
            }
        }

        /// <summary>
        /// This method caches whether any weekday works and whether any weekday is not fully 24
        /// hours, taking inherited days into account. The loop stops once both flags are set.
        /// </summary>
        private void SetWorkingDaysFlags()
        {
            hasWorkingDays = false;
            hasNonWorkingDays = false;
            for (int i = 0; i < 7; i++)
            {
                WorkingDay wd = GetWorkingDay((DayOfWeek)i);
                if (wd.IsWorking)
                {
                    hasWorkingDays = true;
                }
                if (!wd.Is24HoursWork())
                {
                    hasNonWorkingDays = true;
                }
                if (hasWorkingDays && hasNonWorkingDays) break;
            }
            workingDaysSet = true;
        }

        /// <summary>
        /// Returns true if can be found at least one working time
        /// from a <paramref name="time"/>
        /// </summary>
        /// <param name="time"></param>
        /// <returns>true if exist one or false otherwise</returns>
        public bool HasNextWorkingTime(DateTime time)
        {
            try
            {
                // If any day of the week works, working time always lies ahead. Otherwise only a
                // working period that has not ended yet can provide some.
                if (HasWorkingDays) return true;
                DateTime d = time.Date;
                for (int i = periods.Count - 1; i >= 0; i--)
                {
                    Period period = periods[i];
                    if (d <= period.EndDate && period.IsWorking)
                    {
                        // A working period that ends on a later day than time is enough. On its
                        // last day, time must fall before the end of one of its working times.
                        if (d < period.EndDate)
                            return true;

                        long ticks = (time - d).Ticks;
                        for (int j = period.WorkingTimes.Count - 1; j >= 0; j--)
                        {
                            WorkingTime wt = period.WorkingTimes[j];
                            if (ticks < wt.EndTicks) return true;
                        }
                        return false;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true if can be found at least one working time
        /// before a <paramref name="time"/>
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public bool HasPreviousWorkingTime(DateTime time)
        {
            try
            {
                // If any day of the week works, working time always lies behind. Otherwise periods
                // are scanned from the latest one back to the day of time.
                if (HasWorkingDays) return true;
                DateTime d = time.Date;
                for (int i = periods.Count - 1; i >= 0; i--)
                {
                    Period period = periods[i];
                    if (d < period.StartDate)
                        return false;
                    if (period.IsWorking)
                    {
                        // A working period that started before this day has working time behind
                        // time. On its first day, time must be at or after the start of one of its
                        // working times.
                        if (d > period.StartDate)
                            return true;

                        long ticks = (time - d).Ticks;
                        for (int j = period.WorkingTimes.Count - 1; j >= 0; j--)
                        {
                            WorkingTime wt = period.WorkingTimes[j];
                            if (ticks >= wt.StartTicks)
                                return true;
                        }
                        return false;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal static bool HasStandardWorkingTimes(CalendarPeriod wd)
        {
            // Only exactly two working times, 8–12 and 13–17, count as the standard schedule.
            if (wd.WorkingTimes.Count == 2)
            {
                WorkingTime wt1 = wd.WorkingTimes[0];
                WorkingTime wt2 = wd.WorkingTimes[1];
                if (wt1.StartTime.TotalHours == 8)
                {
                    if (wt1.EndTime.TotalHours == 12)
                    {
                        if (wt2.StartTime.TotalHours == 13)
                        {
                            if (wt2.EndTime.TotalHours == 17)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if a <paramref name="date"/> has standard working times
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool HasStandardWorkingTimes(DateTime date)
        {
            return HasStandardWorkingTimes(GetCalendarPeriod(date.Date));
        }

        /// <summary>
        /// Returns true if a <paramref name="dayOfWeek"/> has standard working times
        /// </summary>
        /// <param name="dayOfWeek"></param>
        /// <returns></returns>
        public bool HasStandardWorkingTimes(DayOfWeek dayOfWeek)
        {
            return HasStandardWorkingTimes(GetWorkingDay(dayOfWeek));
        }

        private void InitWorkingDays()
        {
            for (int i = 0; i < 7; i++)
            {
                DayOfWeek dow = (DayOfWeek)i;
                // Each day is rebuilt from CreateDefaultWorkingDay and marked Standard, which
                // means "as in the default schedule".
                workingDays[i] = CreateDefaultWorkingDay(this, dow);
                workingDays[i].Standard = true;
            }
        }

        private void InheritBasePeriods()
        {
            try
            {
                // Events are suppressed while the Set* calls below re-apply this calendar's own
                // periods. The caller raises Changed once afterward.
                disableEvents = true;
                // The calendar's own periods are kept aside, then the base periods are copied in
                // as Standard. Replaying the own periods through SetNonWorking and SetWorkingTimes
                // cuts them into the inherited periods, so the calendar's own settings win where
                // they overlap.
                Period[] temp = new Period[Periods.Count];
                Periods.CopyTo(temp, 0);
                Periods.Clear();
                foreach (Period period in baseCalendar.Periods)
                {
                    Period p = (Period)period.Clone();
                    p.Standard = true;
                    Periods.Add(p);
                }

                foreach (Period period in temp)
                {
                    if (!period.Standard)
                    {
                        if (!period.IsWorking)
                        {
                            SetNonWorking(period.StartDate, period.EndDate);
                        }
                        else
                        {
                            WorkingTime[] wts = new WorkingTime[period.WorkingTimes.Count];
                            period.WorkingTimes.CopyTo(wts, 0);
                            SetWorkingTimes(period.StartDate, period.EndDate, wts);
                        }
                    }
                }
            }
            finally
            {
                disableEvents = false;
            }
        }

        /// <summary>
        /// Returns true if a <paramref name="dayOfWeek"/> has the default value.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Checks if a given day of the week has a modified value
        /// over the base working calendar (<see cref="BaseCalendar"/>).
        /// If a day has no working times or its working times
        /// is the same than the base work calendar then is consider 
        /// to be the default value.
        /// </para>
        /// </remarks>
        /// <param name="dayOfWeek"></param>
        /// <returns></returns>
        public bool IsDefaultDayOfWeek(DayOfWeek dayOfWeek)
        {
            if (IsBaseCalendar)
            {
                // In a base calendar, a day keeps its default state while it is flagged Standard.
                // In a derived calendar, only a day that is still inherited (null) counts as
                // default.
                return workingDays[(int)dayOfWeek].Standard;
            }
            else
            {
                return workingDays[(int)dayOfWeek] == null;
            }
        }

        /// <summary>
        /// Returns true if a <paramref name="date"/> has the default value.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Checks if a given date has a modified value over the 
        /// base working calendar (<see cref="BaseCalendar"/>).
        /// If a date has no working times or its working times 
        /// is the same than the work calendar then is consider 
        /// to be the default value.
        /// </para>
        /// </remarks>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool IsDefaultWorkingDay(DateTime date)
        {
            if (IsBaseCalendar)
            {
                CalendarPeriod p = GetCalendarPeriod(date.Date);
                // A base calendar judges a weekday against the default Monday–Friday 8–12/13–17
                // schedule, and a dated period by its working hours.
                if (p is WorkingDay)
                {
                    return IsStandard(((WorkingDay)p).DayOfWeek);
                }
                else
                {
                    return HasStandardWorkingTimes(p);
                }
            }
            else
            {
                return GetCalendarPeriod(date.Date).Standard;
            }
        }

        /// <summary>
        /// Returns true if a <paramref name="dayOfWeek"/> is the default <see cref="WorkingDay"/>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Checks if a given day of the week is the default 
        /// value over the base working calendar (<see cref="BaseCalendar"/>).
        /// If a day has no working times or its working times 
        /// is the same than the work calendar then is consider 
        /// to be the default value.
        /// </para>
        /// </remarks>
        /// <param name="dayOfWeek"></param>
        /// <returns></returns>
        public bool IsDefaultWorkingDay(DayOfWeek dayOfWeek)
        {
            if (IsBaseCalendar)
            {
                return IsStandard(dayOfWeek);
            }
            else
            {
                return GetWorkingDay(dayOfWeek).Standard;
            }
        }

        /// <summary>
        /// Returns true if the work calendar has something different
        /// from the work calendar where it comes from.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Checks the work calendar against the base work calendar and
        /// returns true if a distinct value against the base value is found.
        /// </para>
        /// </remarks>
        /// <returns></returns>
        public bool IsModifiedFromBaseCalendar()
        {
            // Days are compared with the base calendar by value. Any period of the calendar's own
            // (not Standard) also counts as a modification.
            if (!IsBaseCalendar)
            {
                for (int i = 0; i < 7; i++)
                {
                    if (workingDays[i] != null)
                    {
                        if (!workingDays[i].Equals(baseCalendar.workingDays[i]))
                        {
                            return true;
                        }
                    }
                }
                {
                    IList<Period> periods = Periods;
                    int _n = periods.Count;
                    for (int i = 0; i < _n; i++)
                    {
                        if (!periods[i].Standard)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if the date is a modified period from the
        /// standard or from the base work calendar.
        /// </summary>
        /// <remarks>
        /// Checks a date against the base work calendar or against the
        /// base standard work calendar if it is a modified period.
        /// </remarks>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool IsModifiedPeriod(DateTime date)
        {
            if (IsBaseCalendar)
            {
                // For a base calendar, true means that no dated period covers the date. For a
                // derived calendar, a period inherited from the base also gives true.
                return !(GetCalendarPeriod(date.Date) is Period);
            }
            else
            {
                CalendarPeriod p = GetCalendarPeriod(date.Date);
                return !(p is Period) || p.Standard;
            }
        }

        private bool IsStandard(DayOfWeek dayOfWeek)
        {
            // Saturday and Sunday are standard when they are non-working days. Other days are
            // standard when they work exactly 8–12 and 13–17.
            if (dayOfWeek == DayOfWeek.Saturday || dayOfWeek == DayOfWeek.Sunday)
                return !GetWorkingDay(dayOfWeek).IsWorking;
            else
            {
                WorkingDay wd = GetWorkingDay(dayOfWeek);
                return wd.IsWorking && HasStandardWorkingTimes(wd);
            }
        }

        /// <summary>
        /// Returns true if a day is a working day
        /// for a given <paramref name="date"/>.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool IsWorkingDay(DateTime date)
        {
            return GetCalendarPeriod(date.Date).IsWorking;
        }

        /// <summary>
        /// Returns true if a day is a working day
        /// for a given <paramref name="dayOfWeek"/>.
        /// </summary>
        /// <param name="dayOfWeek"></param>
        /// <returns></returns>
        public bool IsWorkingDay(DayOfWeek dayOfWeek)
        {
            return GetWorkingDay(dayOfWeek).IsWorking;
        }

        /// <summary>
        /// Returns the first non working time found
        /// from a <paramref name="time"/>
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public DateTime NextNonWorkingTime(DateTime time)
        {
            try
            {
                // Without non-working time ahead, the input time is returned unchanged.
                if (HasNextNonWorkingTime(time))
                {
                    bool found = false;
                    while (!found)
                    {
                        Period period = GetPeriod(time);
                        if (period != null)
                        {
                            // In a working period, NextNonWorkingTimeFromWT either finds the gap
                            // or moves time forward, and the loop tries again. A non-working
                            // period means time is already non-working.
                            if (period.IsWorking)
                            {
                                time = period.NextNonWorkingTimeFromWT(time, out found);
                                if (found)
                                    break;

                                continue;
                            }
                            found = true;
                            break;
                        }
                        // Outside periods, the day of the week comes from the culture calendar
                        // that was captured when the calendar was created.
                        WorkingDay wd = GetWorkingDay(calendar.GetDayOfWeek(time));
                        if (wd.IsWorking)
                        {
                            time = wd.NextNonWorkingTimeFromWT(time, out found);
                            if (found)
                                break;
                        }
                        else
                        {
                            found = true;
                            break;
                        }
                    }
                }
                return time;
            }
            catch (Exception)
            {
                return DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Returns the first period, in list order, that ends on or after the day of t. This may be
        /// the period that contains t.
        /// </summary>
        private Period NextPeriod(DateTime t)
        {
            if (periods.Count != 0)
            {
                DateTime d = t.Date;
                foreach (Period p in periods)
                {
                    if (d <= p.EndDate)
                        return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first working time found
        /// from a <paramref name="time"/>
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public DateTime NextWorkingTime(DateTime time)
        {
            try
            {
                // Without working time ahead, the input time is returned unchanged, so callers
                // must not assume the result is a working instant.
                if (!HasNextWorkingTime(time))
                    return time;

                bool found = false;
                if (periods.Count == 0)
                    do
                    {
                        WorkingDay wd = GetWorkingDay(time.DayOfWeek);

                        // A non-working day jumps to the next midnight. A non-working period jumps
                        // to the day after its EndDate.
                        if (!wd.IsWorking)
                            time = time.Date.AddDays(1);
                        else
                            time = wd.NextWorkingTimeFromWT(time, out found);
                    } while (!found);
                else
                    do
                    {
                        Period period = GetPeriod(time);

                        if (period == null)
                        {
                            WorkingDay wd = GetWorkingDay(time.DayOfWeek);
                            if (wd.IsWorking)
                                time = wd.NextWorkingTimeFromWT(time, out found);
                            else
                                time = time.Date.AddDays(1);
                        }
                        else if (!period.IsWorking)
                        {
                            time = period.EndDate.AddDays(1);
                        }
                        else
                            time = period.NextWorkingTimeFromWT(time, out found);
                    } while (!found);

                return time;
            }
            catch
            {
                // Any exception makes the result DateTime.MaxValue.
                return DateTime.MaxValue;
            }
        }

        #endregion Static methods

        #region Events and delegates

        private void OnBaseCalendarChanged()
        {
            // When the base changes, the inherited periods are rebuilt and this calendar's own
            // listeners are notified.
            InheritBasePeriods();
            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when the <see cref="CalendarName"/> property has changed on the calendar.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the CalendarName property has changed on the calendar.")]
        public event EventHandler CalendarNameChanged
        {
            add
            {
                // Handlers are not stored on predefined calendars, so the shared static instances
                // never hold references to subscribers.
                if (!IsPredefinedCalendar)
                    Events.AddHandler(calendarNameChangedKey, value);
            }
            remove
            {
                if (!IsPredefinedCalendar)
                    Events.RemoveHandler(calendarNameChangedKey, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="CalendarNameChanged"/> event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void OnCalendarNameChanged(object sender, EventArgs e)
        {
            FireEvent(calendarNameChangedKey, e);
        }

        /// <summary>
        /// Occurs when the calendar has changed.
        /// </summary>
        [Description("Occurs when the calendar has changed.")]
        public event EventHandler Changed
        {
            add
            {
                if (!IsPredefinedCalendar)
                    Events.AddHandler(calendarChangedKey, value);
            }
            remove
            {
                if (!IsPredefinedCalendar)
                    Events.RemoveHandler(calendarChangedKey, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="Changed"/> event.
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnChanged(EventArgs e)
        {
            // While disableEvents is set, neither derived calendars nor listeners are notified.
            workingDaysSet = false;
            if (!disableEvents)
            {
                if (subCalendars != null)
                {
                    // The loop runs over a copy so that entries for collected calendars can be
                    // removed from subCalendars during the loop. Each live derived calendar
                    // rebuilds its inherited periods before this calendar's own Changed handlers
                    // run.
                    WeakReference[] temp = new WeakReference[subCalendars.Count];
                    subCalendars.CopyTo(temp);
                    foreach (WeakReference r in temp)
                    {
                        WorkCalendar wc = (WorkCalendar)r.Target;
                        if (wc != null)
                            wc.OnBaseCalendarChanged();
                        else
                            subCalendars.Remove(r);
                    }
                }

                FireEvent(calendarChangedKey, e);
            }
        }

        /// <summary>
        /// Returns the latest period that starts before the day of t.
        /// </summary>
        private Period PreviousPeriod(DateTime t)
        {
            int count = periods.Count;
            if (count != 0)
            {
                DateTime d = t.Date;
                for (int i = count - 1; i >= 0; i--)
                {
                    Period p = periods[i];
                    if (d > p.StartDate)
                        return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the previous working time found
        /// from a <paramref name="time"/>
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public DateTime PreviousWorkingTime(DateTime time)
        {
            try
            {
                // Without working time behind, the input time is returned unchanged.
                if (!HasPreviousWorkingTime(time))
                    return time;

                bool found = false;
                do
                {
                    Period period = GetPeriodBackward(time);
                    if (period == null)
                    {
                        WorkingDay wd = GetWorkingDayBackward(time);
                        if (wd.IsWorking)
                            time = wd.PreviousWorkingTimeFromWT(time, out found);
                        else
                            time = time == time.Date ? time.AddDays(-1) : time.Date;
                    }
                    else
                    {
                        if (!period.IsWorking)
                        {
                            // A non-working period jumps back to its StartDate. GetPeriodBackward
                            // no longer finds that period at this time, so the loop moves on to
                            // the day before it.
                            time = period.StartDate;
                            continue;
                        }
                        time = period.PreviousWorkingTimeFromWT(time, out found);
                    }
                } while (!found);
                return time;
            }
            catch (Exception)
            {
                // Any exception makes the result DateTime.MinValue.
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Returns a date by substracting a <paramref name="work"/> of resource consumption 
        /// from a <paramref name="time"/> of the project.
        /// </summary>
        /// <param name="time">Date from which the work is substracted</param>
        /// <param name="work">Duration of the resource consumption expressed as resource working time</param>
        /// <returns></returns>
        public DateTime Remove(DateTime time, TimeSpan work)
        {
            WorkingDay day;
            try
            {
                long newWork = work.Ticks;
                long remWork;
                DateTime time1;

                // Zero or negative work returns the time unchanged.
                if (newWork > 0)
                    do
                    {
                        time = PreviousWorkingTime(time);
                        if (!HasPreviousWorkingTime(time))
                            return time;

                        Period period = GetPeriodBackward(time);
                        if (period != null)
                        {
                            time = period.Remove(time, ref newWork);
                        }
                        else
                        {
                            // Outside periods, the weekly schedule is used back to the day after
                            // the previous period ends. Only the work that fits in that span is
                            // handled here.
                            period = PreviousPeriod(time);

                            remWork = newWork;
                            long calWork, standardWork;
                            if (period != null)
                            {
                                time1 = period.EndDate;

                                standardWork = StandardWorkBetween(time1.AddDays(1), time);
                                remWork = Math.Min(newWork, standardWork);
                            }
                            newWork -= remWork;

                            calWork = WorkInOneWeek;
                            long numWeeks;
                            if (remWork >= calWork)
                            {
                                // This mirrors Add: whole weeks are skipped, but one week is held
                                // back when the work is an exact multiple of a week, so the result
                                // lands at the start of the first working interval. Example: with
                                // 40 h a week and 120 h to remove, numWeeks is 3, reduced to 2.
                                // The calendar goes back 14 days and removes the last 40 h day by
                                // day.
                                numWeeks = remWork / calWork;
                                if (remWork % calWork == 0)
                                    numWeeks--;

                                time = time.AddDays(-7 * (double)numWeeks);
                                remWork -= numWeeks * calWork;
                            }

                            // The loop also stops at DateTime.MinValue, the value
                            // PreviousWorkingTime returns on failure.
                            for (; remWork != 0 && time != DateTime.MinValue; )
                            {
                                time = PreviousWorkingTime(time);

                                day = GetWorkingDayBackward(time);
                                time = day.Remove(time, ref remWork);
                            }
                        }
                    } while (newWork != 0);

                return time;
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        private void RemoveSubcalendar(WorkCalendar cal)
        {
            if (!IsPredefinedCalendar && subCalendars != null)
            {
                foreach (WeakReference r in subCalendars)
                {
                    // Only the first entry pointing to cal is removed. Returning right away keeps
                    // foreach from continuing over the changed list.
                    if (r.Target == cal)
                    {
                        subCalendars.Remove(r);
                        return;
                    }
                }
            }
        }

        private void ResetBaseCalendar()
        {
            BaseCalendar = Standard;
        }

        /// <summary>
        /// Resets a working day to its default working time
        /// </summary>
        /// <param name="dow"></param>
        public void ResetToDefault(DayOfWeek dow)
        {
            AssertNotReadOnly();
            // A base calendar gets a fresh default day marked Standard. A derived calendar sets
            // the day back to null, so it inherits from the base again.
            if (!IsDefaultWorkingDay(dow))
            {
                if (IsBaseCalendar)
                {
                    workingDays[(int)dow] = CreateDefaultWorkingDay(this, dow);
                    workingDays[(int)dow].Standard = true;
                }
                else
                {
                    workingDays[(int)dow] = null;
                }
                OnChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Resets a period to its default working times
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void ResetToDefault(DateTime start, DateTime end)
        {
            AssertNotReadOnly();
            start = start.Date;
            end = end.Date;

            if (end < start)
                throw new ArgumentException(
                    String.Format(Strings.EXCEPTION_INVALID_ARG, "end", "start"));

            if (Periods.Count == 0)
                return;

            // The loop runs over a copy because Periods changes inside it. Each intersecting
            // period is removed, and the parts outside start..end are put back at its old
            // position.
            foreach (Period period in new List<Period>(Periods))
            {
                if (period.Intersects(start, end))
                {
                    int index = Periods.IndexOf(period);
                    Periods.Remove(period);

                    if (period.StartDate < start)
                    {
                        Period newPeriod = (Period)period.Clone();
                        newPeriod.EndDate = start.AddDays(-1);
                        Periods.Insert(index++, newPeriod);
                    }
                    if (period.EndDate > end)
                    {
                        Period newPeriod = (Period)period.Clone();
                        newPeriod.StartDate = end.AddDays(1);
                        Periods.Insert(index, newPeriod);
                    }
                }
            }

            // The base calendar's periods that overlap the range are clipped to start..end, marked
            // Standard, and inserted before the first period that starts later, which keeps the
            // list sorted.
            if (baseCalendar != null)
            {
                foreach (Period period in baseCalendar.Periods)
                {
                    if (period.Intersects(start, end))
                    {
                        Period newPeriod = (Period)period.Clone();
                        newPeriod.Standard = true;
                        newPeriod.StartDate = TimeUtility.Max(period.StartDate, start);
                        newPeriod.EndDate = TimeUtility.Min(period.EndDate, end);

                        int ind = Periods.Count;

                        int count = 0;
                        foreach (Period p in Periods)
                        {
                            if (newPeriod.StartDate < p.StartDate)
                            {
                                ind = count;
                                break;
                            }
                            count++;
                        }
                        Periods.Insert(ind, newPeriod);
                    }
                }
            }

            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Order matters: the same periods in a different order compare as different.
        /// </summary>
        private static bool SamePeriods(IList<Period> a, IList<Period> b)
        {
            if (a.Count != b.Count) return false;

            for (int i = 0; i < a.Count; i++)
            {
                if (!a[i].Equals(b[i])) return false;
            }

            return true;
        }

        /// <summary>
        /// Both arrays are assumed to have seven entries. Two nulls at the same index count as
        /// equal.
        /// </summary>
        private static bool SameWorkingDays(WorkingDay[] a, WorkingDay[] b)
        {
            for (int i = 0; i < 7; i++)
            {
                if (a[i] != null || b[i] != null)
                {
                    if (a[i] != null && b[i] == null)
                        return false;

                    if (a[i] == null && b[i] != null)
                        return false;

                    if (!a[i].Equals(b[i]))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets a day of the week to be a non-working day.
        /// </summary>
        /// <param name="dayOfWeek">The day of week to be modified</param>
        public void SetNonWorking(DayOfWeek dayOfWeek)
        {
            AssertNotReadOnly();
            // The new day replaces any inherited or earlier value for that day. Changed is raised
            // even if the value did not change.
            workingDays[(int)dayOfWeek] = new WorkingDay(this, false, dayOfWeek);

            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Sets a day to be a non-working day.
        /// </summary>
        /// <param name="from">The day to be modified</param>
        public void SetNonWorking(DateTime from)
        {
            SetNonWorking(from, from);
        }

        /// <summary>
        /// Sets a period to be a non-working period.
        /// </summary>
        /// <param name="from">The start of the period</param>
        /// <param name="to">The end of the period</param>
        public void SetNonWorking(DateTime from, DateTime to)
        {
            AssertNotReadOnly();
            // Only whole days are used, so the times of day of from and to are dropped.
            from = from.Date;
            to = to.Date;

            Period np = new Period(this, false, from, to);
            if (Periods.Count == 0)
            {
                Periods.Add(np);
            }
            else
            {
                List<Period> temp = new List<Period>(Periods);
                List<Period> newPeriods = new List<Period>();
                foreach (Period period in temp)
                {
                    if (!period.IsWorking)
                    {
                        // An adjacent or overlapping non-working period of the calendar's own is
                        // merged into the new one. Example: own non-working days 1–3 and a new
                        // non-working range 4–6 become one period 1–6. An inherited (Standard)
                        // non-working period is instead cut around the new one and kept separate.
                        if (period.Intersects(np) || period.EndDate.AddDays(1) == np.StartDate ||
                            np.EndDate.AddDays(1) == period.StartDate)
                        {
                            if (period.Standard)
                            {
                                if (period.StartDate < np.StartDate)
                                {
                                    Period newPeriod = (Period)period.Clone();
                                    newPeriod.EndDate = np.StartDate.AddDays(-1);
                                    newPeriods.Add(newPeriod);
                                }

                                if (period.EndDate > np.EndDate)
                                {
                                    Period newPeriod = (Period)period.Clone();
                                    newPeriod.StartDate = np.EndDate.AddDays(1);
                                    newPeriods.Add(newPeriod);
                                }
                            }
                            else
                            {
                                np.StartDate = TimeUtility.Min(period.StartDate, np.StartDate);
                                np.EndDate = TimeUtility.Max(period.EndDate, np.EndDate);
                            }
                        }
                        else
                        {
                            newPeriods.Add(period);
                        }
                    }
                    else
                    {
                        // Working periods that overlap are cut, and only the parts before and
                        // after the new range are kept.
                        if (period.Intersects(np))
                        {
                            if (period.StartDate < np.StartDate)
                            {
                                Period newPeriod = (Period)period.Clone();
                                newPeriod.EndDate = np.StartDate.AddDays(-1);
                                newPeriods.Add(newPeriod);
                            }

                            if (period.EndDate > np.EndDate)
                            {
                                Period newPeriod = (Period)period.Clone();
                                newPeriod.StartDate = np.EndDate.AddDays(1);
                                newPeriods.Add(newPeriod);
                            }
                        }
                        else
                        {
                            newPeriods.Add(period);
                        }
                    }
                }

                // The new period goes before the first remaining period that ends later, so the
                // list stays sorted and GetPeriod's early stop still works.
                int ind = 0;
                bool okind = false;
                foreach (Period p in newPeriods)
                {
                    if (np.EndDate < p.EndDate)
                    {
                        newPeriods.Insert(ind, np);
                        okind = true;
                        break;
                    }
                    ind++;
                }
                if (!okind)
                    newPeriods.Add(np);

                Periods.Clear();
                foreach (Period p in newPeriods)
                {
                    Periods.Add(p);
                }
            }

            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Sets a day to be a working day with certain working times.
        /// </summary>
        /// <param name="dayOfWeek">The week day to be modified</param>
        /// <param name="times">An array of <see cref="WorkingTime"/></param>
        public void SetWorkingTimes(DayOfWeek dayOfWeek, WorkingTime[] times)
        {
            AssertNotReadOnly();
            // If times is null or empty, the day keeps WorkingDay's default working times but is
            // marked as working.
            WorkingDay newDay = new WorkingDay(this, true, dayOfWeek);

            if (times != null && times.Length != 0)
            {
                CheckWorkingTimes(times);
                newDay.WorkingTimes.Clear();
                for (int i = 0; i < times.Length; i++)
                {
                    newDay.WorkingTimes.Add(times[i].Clone() as WorkingTime);
                }
            }
            workingDays[(int)dayOfWeek] = newDay;
            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Sets a date to be a working day.
        /// </summary>
        /// <param name="from"></param>
        public void SetWorking(DateTime from)
        {
            // A single date becomes a working day for the full 24 hours.
            SetWorkingTimes(from, from, new WorkingTime[] {
				new WorkingTime(TimeSpan.FromHours(0), TimeSpan.FromHours(24)) } );
        }

        /// <summary>
        /// Sets a period to be a working period with specified working times.
        /// </summary>
        /// <param name="from">the period start</param>
        /// <param name="to">the period end</param>
        /// <param name="times">an array of <see cref="WorkingTime"/></param>
        public void SetWorkingTimes(DateTime from, DateTime to, WorkingTime[] times)
        {
            AssertNotReadOnly();
            from = from.Date;
            to = to.Date;
            Period np = new Period(this, true, from, to);

            if (times != null && times.Length != 0)
            {
                CheckWorkingTimes(times);
                np.WorkingTimes.Clear();
                foreach (WorkingTime wt in times)
                {
                    np.WorkingTimes.Add(wt.Clone() as WorkingTime);
                }
            }

            if (Periods.Count == 0)
            {
                Periods.Add(np);
            }
            else
            {
                List<Period> temp = new List<Period>(Periods);
                List<Period> newPeriods = new List<Period>();
                foreach (Period period in temp)
                {
                    if (period.IsWorking)
                    {
                        // An adjacent or overlapping working period of the calendar's own with the
                        // same working times is merged into the new one. An inherited period, or
                        // one with different working times, is cut around the new range.
                        if (np.Intersects(period)
                            || period.EndDate.AddDays(1) == np.StartDate
                            || np.EndDate.AddDays(1) == period.StartDate)
                        {
                            if (period.Standard || !np.SameWorkingTimes(period))
                            {
                                if (period.StartDate < np.StartDate)
                                {
                                    Period newPeriod = (Period)period.Clone();
                                    newPeriod.EndDate = np.StartDate.AddDays(-1);
                                    newPeriods.Add(newPeriod);
                                }
                                if (period.EndDate > np.EndDate)
                                {
                                    Period newPeriod = (Period)period.Clone();
                                    newPeriod.StartDate = np.EndDate.AddDays(1);
                                    newPeriods.Add(newPeriod);
                                }
                            }
                            else
                            {
                                np.StartDate = TimeUtility.Min(period.StartDate, np.StartDate);
                                np.EndDate = TimeUtility.Max(period.EndDate, np.EndDate);
                            }
                        }
                        else
                        {
                            newPeriods.Add(period);
                        }
                    }
                    else
                    {
                        if (period.Intersects(np))
                        {
                            if (period.StartDate < np.StartDate)
                            {
                                Period newPeriod = (Period)period.Clone();
                                newPeriod.EndDate = np.StartDate.AddDays(-1);
                                newPeriods.Add(newPeriod);
                            }
                            if (period.EndDate > np.EndDate)
                            {
                                Period newPeriod = (Period)period.Clone();
                                newPeriod.StartDate = np.EndDate.AddDays(1);
                                newPeriods.Add(newPeriod);
                            }
                        }
                        else
                        {
                            newPeriods.Add(period);
                        }
                    }
                }
                int ind = 0;
                bool okind = false;
                foreach (Period p in newPeriods)
                {
                    if (np.EndDate < p.EndDate)
                    {
                        newPeriods.Insert(ind, np);
                        okind = true;
                        break;
                    }
                    ind++;
                }
                if (!okind)
                    newPeriods.Add(np);

                Periods.Clear();
                foreach (Period p in newPeriods)
                {
                    Periods.Add(p);
                }
            }

            OnChanged(EventArgs.Empty);
        }

        #endregion Events and delegates

        #region Type Converter

        /// <summary>
        /// Indicates whether the <see cref="BaseCalendar"/> property should be presisted.
        /// </summary>
        /// <returns></returns>
        private bool ShouldSerializeBaseCalendar()
        {
            // By the ShouldSerialize<Property> convention of System.ComponentModel, BaseCalendar
            // is persisted only when it differs from Standard.
            return BaseCalendar != Standard;
        }

        #endregion Type Converter

        #region Private methods

        /// <summary>
        /// This method uses only the weekly schedule and ignores dated periods. Callers must pass
        /// t1 ≤ t2, otherwise an ArgumentException is thrown.
        /// </summary>
        private long StandardWorkBetween(DateTime t1, DateTime t2)
        {
            if (t1 > t2)
                throw new ArgumentException(String.Format(Strings.EXCEPTION_INVALID_ARG, "t2", "t1"));

            if (t1 == t2)
                return 0;

            WorkingDay wd = GetWorkingDay(t1);
            DateTime d0 = t1.Date;
            DateTime d2 = t2.Date;
            DateTime d1 = d0.AddDays(1);

            // When both times fall on the same day, or t2 is the following midnight, a single day
            // is measured.
            if (t1.Date == t2.Date || t2 == d1)
            {
                return wd.WorkBetween(t1, t2);
            }

            long newWork = wd.WorkBetween(t1, d1);
            DateTime t = d1;

            // After the first partial day, whole weeks are counted with WorkInOneWeek, and the
            // remaining days are walked one at a time. Example: t1 on a Monday at 10:00 and t2 on
            // the Thursday of the next week at 15:00. The part of Monday after 10:00 is counted
            // first. Then 9 days remain up to Thursday, which is 1 week. The calendar adds one
            // week, Tuesday and Wednesday, and Thursday up to 15:00.
            int numWeeks = (t2.Date - t.Date).Days / 7;
            newWork += numWeeks * WorkInOneWeek;
            t = t.AddDays(numWeeks * 7);

            for (; t < d2; t = d1)
            {
                d1 = t.AddDays(1);
                wd = GetWorkingDay(t);
                newWork += wd.WorkBetween(t, d1);
            }
            if (t2 > t)
            {
                wd = GetWorkingDay(t);
                newWork += wd.WorkBetween(t, t2);
            }
            return newWork;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>		
        public override string ToString()
        {
            // A derived calendar is shown as "Base/Name".
            return IsBaseCalendar ? CalendarName : BaseCalendar.CalendarName + "/" + CalendarName;
        }

        /// <summary>
        /// <para>
        /// Returns the working time between <paramref name="t1"/> and <paramref name="t2"/>.
        /// </para>
        /// </summary>
        /// <param name="t1">First date</param>
        /// <param name="t2">Second date</param>
        /// <returns>System.TimeSpan of working time, negative if <paramref name="t2"/> is before <paramref name="t1"/></returns>
        public TimeSpan WorkBetween(DateTime t1, DateTime t2)
        {
            bool inverted = false;
            // The two times are swapped so that the calculation always runs forward. The sign is
            // restored on every return.
            if (t2 < t1)
            {
                DateTime t = t1;
                t1 = t2;
                t2 = t;
                inverted = true;
            }
            if (t1 == t2)
                return TimeSpan.Zero;

            long newWork = 0;
            // Within a single day, the day's period or weekday measures the hours directly.
            if (t1.Date == t2.Date)
            {
                CalendarPeriod wd = GetCalendarPeriod(t1.Date);
                if (!wd.IsWorking)
                    return TimeSpan.Zero;
                newWork = wd.WorkBetweenHours(t1, t2);
                return TimeSpan.FromTicks(inverted ? -newWork : newWork);
            }

            // Both ends are moved onto working time. If they meet or cross, no working time lies
            // between them.
            t1 = NextWorkingTime(t1);
            t2 = PreviousWorkingTime(t2);

            if (t1 >= t2)
                return TimeSpan.Zero;
            Period period;
            while (true)
            {
                // The periods are walked in order. The weekly schedule fills the gaps before,
                // between and after them.
                period = NextPeriod(t1);
                if (period == null)
                    break;

                if (t2.Date < period.StartDate)
                {
                    newWork += StandardWorkBetween(t1, t2);
                    return TimeSpan.FromTicks(inverted ? -newWork : newWork);
                }
                if (t1 < period.StartDate)
                {
                    newWork += StandardWorkBetween(t1, period.StartDate);
                    t1 = period.StartDate;
                }
                if (t2.Date <= period.EndDate)
                {
                    newWork += period.WorkBetween(t1, t2);
                    return TimeSpan.FromTicks(inverted ? -newWork : newWork);
                }
                newWork += period.WorkBetween(t1, period.EndDate.AddDays(1));
                t1 = period.EndDate.AddDays(1);
            }
            newWork += StandardWorkBetween(t1, t2);
            return TimeSpan.FromTicks(inverted ? -newWork : newWork);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the base work calendar of a work calendar.
        /// </summary>
        public WorkCalendar BaseCalendar
        {
            get { return baseCalendar; }
            set
            {
                AssertNotReadOnly();
                // A calendar cannot be its own base.
                if (value != null && value == this)
                    throw new ArgumentException(Strings.EXCEPTION_INVALID_BASE_CAL_SAME);

                if (value != null && !value.IsBaseCalendar)
                {
                    // Outside of initialization, a derived calendar is rejected as a base. During
                    // BeginInit/EndInit it is first detached from its own base, so that it becomes
                    // a base calendar.
                    if (!value.initializing)
                        throw new ArgumentException(Strings.EXCEPTION_INVALID_BASE_CAL_ARG);

                    value.BaseCalendar = null;
                }

                if (value != BaseCalendar)
                {
                    if (IsBaseCalendar)
                    {
                        // A calendar that gains a base can no longer serve as a base, so its
                        // derived calendars are moved to Standard.
                        if (subCalendars != null)
                        {
                            WeakReference[] temp = subCalendars.ToArray();
                            subCalendars.Clear();
                            foreach (WeakReference r in temp)
                            {
                                WorkCalendar wc = (WorkCalendar)r.Target;
                                if (wc != null)
                                    wc.BaseCalendar = Standard;
                            }
                        }

                        for (int i = 0; i < 7; i++)
                        {
                            // Days that equal the new base's days, or that match the default
                            // schedule, become null and are inherited. The other days are kept as
                            // this calendar's own.
                            if (workingDays[i].Equals(value.workingDays[i]))
                            {
                                workingDays[i] = null;
                            }
                            else if (IsStandard((DayOfWeek)i))
                            {
                                workingDays[i] = null;
                            }
                            else
                            {
                                workingDays[i].Standard = false;
                            }
                        }

                        // All current periods become this calendar's own before the new base's
                        // periods are merged in by InheritBasePeriods.
                        foreach (Period period in periods)
                        {
                            period.Standard = false;
                        }

                        baseCalendar = value;
                        baseCalendar.AddSubCalendar(this);
                        InheritBasePeriods();
                    }
                    else
                    {
                        baseCalendar.RemoveSubcalendar(this);
                        // On detaching from the base, the inherited days are filled with defaults
                        // and the inherited (Standard) periods are dropped.
                        if (value == null)
                        {
                            for (int i = 0; i < 7; i++)
                            {
                                if (workingDays[i] == null)
                                {
                                    workingDays[i] = CreateDefaultWorkingDay(this, (DayOfWeek)i);
                                }
                                workingDays[i].Standard = true;
                            }
                            foreach (Period period in new List<Period>(periods))
                            {
                                if (period.Standard) periods.Remove(period);
                            }
                            baseCalendar = null;
                        }
                        else
                        {
                            baseCalendar = value;
                            baseCalendar.AddSubCalendar(this);
                            InheritBasePeriods();
                        }
                    }
                    OnChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the work calendar.
        /// </summary>
        public string CalendarName
        {
            get { return name ?? String.Empty; }
            set
            {
                AssertNotReadOnly();
                if (name != value)
                {
                    name = value;
                    OnCalendarNameChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets true if this work calendar has not their own base calendar.
        /// </summary>
        public bool IsBaseCalendar
        {
            get { return baseCalendar == null; }
        }

        /// <summary>
        /// Gets true if this calendar is a predefined value.
        /// </summary>
        public bool IsPredefinedCalendar
        {
            // Predefined calendars are recognised by reference only, so copies of them can be
            // changed.
            get { return this == Standard || this == TwentyFourHours || this == NightShift; }
        }

        /// <summary>
        /// Gets an array of <see cref="Period"/> that represents
        /// the periods defined within the work calendar.
        /// </summary>
        private IList<Period> Periods
        {
            get { return periods; }
            // The setter only accepts a List<Period>. Any other IList throws an
            // InvalidCastException.
            set { periods = (List<Period>)value; }
        }

        /// <summary>
        /// Total work of one week by the weekly schedule, including inherited days and excluding
        /// dated periods. It is zero when no day works.
        /// </summary>
        private long WorkInOneWeek
        {
            get
            {
                long t = 0;
                for (int i = 0; i < 7; i++)
                {
                    t += GetWorkingDay((DayOfWeek)i).WorkInOneDay;
                }
                return t;
            }
        }

        #endregion Properties
    }
}
