using System;
using Alrizo.Common;

namespace Alrizo.TorraTec.DataModel
{
	[Serializable]
	public class PeriodSection : ICloneable 
	{
		/// <summary>
		/// Values of the schedule items of a section: its start (the down continues from there)
		/// and its end.
		/// </summary>
		public const int SCHEDULE_ENTER = 1;
		public const int SCHEDULE_LEAVE = 0;
		public const int DOWN_CONTINUE = SCHEDULE_ENTER;

		#region Fields...
		private DateTime start;
		private DateTime end;
		private DownScheduleType scheduleType;
		private int scheduleFactor;
		#endregion

		#region Properties...
		public DateTime StartTime {
			get	{ return start; }
			set	{ start = value;}
        }
        public DateTime EndTime {
			get	{ return end; }
			set	{ end = value;}
		}
		public TimeSpan Duration
		{
			get
			{
				return end - start;
			}
		}

		public bool IsEmpty
		{
			// A zero-length or reversed period counts as empty.
			get { return StartTime >= EndTime; }
		}

		public DownScheduleType ScheduleType
		{
			get { return scheduleType; }
			set { scheduleType = value; }
		}

		public int ScheduleFactor
		{
			get { return scheduleFactor; }
			set { scheduleFactor = value; }
		}
		#endregion

		#region ICloneable Members
		public virtual object Clone() 
		{
			return this.MemberwiseClone();
		}
		#endregion

		/// <summary>
		/// On overlap the next period is moved to start here and this one collapses to zero length,
		/// so the two merge into next. Example: 08:00-10:00 then 09:00-11:00 gives 08:00-08:00 and
		/// 08:00-11:00.
		/// </summary>
		public virtual void ValidateToNext(PeriodSection next)
		{
            if (EndTime >= next.StartTime)
            {
                next.StartTime = StartTime;
                // if next overlapped cancel itself
                EndTime = StartTime;
            }
		}
		public bool Overlaps(PeriodSection p)
		{
			return Overlaps(p.StartTime, p.EndTime);
		}

		/// <summary>
		/// End points are inclusive, so periods that only touch, like 08:00-09:00 and 09:00-10:00,
		/// count as overlapping.
		/// </summary>
		public bool Overlaps(DateTime start, DateTime end)
		{
			if ((StartTime <= start && start <= EndTime) ||
				(StartTime <= end && end <= EndTime) ||
				(start <= StartTime && StartTime <= end) ||
				(start <= EndTime && EndTime <= end))
				return true;
			else
				return false;
		}

        /// <summary>
        /// Only start and end are compared; schedule type and factor are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is PeriodSection))
                return false;

            PeriodSection p = (PeriodSection)obj;
            return p.start.Equals(start) && p.end.Equals(end);
        }

        public override int GetHashCode()
        {
            // Uses start and end, matching Equals, so equal periods give the same hash code.
            return start.GetHashCode() ^ (end.GetHashCode() * 397);
        }
        #region IFormattable

        #region ToString overrides...
        /// <summary>
        /// Returns a <span class="keyword">String</span> that represents the value of this <see cref="PeriodSection"/> using the current culture.
        /// </summary>
        /// <returns>A <span class="keyword">String</span> that defines the date values.</returns>
        public override string ToString()
        {
            return this.ToString(null, null);
        }

        /// <summary>
        /// Returns a <span class="keyword">String</span> that represents the value of the 　current instance as specified by format.
        /// </summary>
        /// <param name="format">A <span class="keyword">String</span> that specifies the range format.</param>
        /// <returns>A <span class="keyword">String</span> that defines the date values.</returns>
        public string ToString(string format)
        {
            return this.ToString(format, null);
        }

        /// <summary>
        /// Returns a <span class="keyword">String</span> that represents the value of this <see cref="PeriodSection"/> using the specified format provider.
        /// </summary>
        /// <param name="formatProvider">An <see cref="IFormatProvider"/> to use when formatting the date-time values. 　If <b>null</b>, the <b>CurrentCulture</b> of the calling thread is used.</param>
        /// <returns>A <span class="keyword">String</span> representation of the value of this object.</returns>
        public string ToString(IFormatProvider formatProvider)
        {
            return this.ToString(null, formatProvider);
        }

        /// <summary>
        /// Returns a <span class="keyword">String</span> that represents the value of this <see cref="PeriodSection"/> using the specified format and format provider.
        /// </summary>
        /// <param name="format">A <span class="keyword">String</span> that specifies the range format.</param>
        /// <param name="formatProvider">An <see cref="IFormatProvider"/> to use when formatting the date-time values. 　If <b>null</b>, the <b>CurrentCulture</b> of the calling thread is used.</param>
        /// <returns>A <span class="keyword">String</span> representation of the value of this object.</returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrEmpty(format))
            {
                return string.Format(formatProvider, "{0} -> {1}", this.start, this.end);
            }

            // The first character picks the field: d duration, s start, e end. The rest is the
            // DateTime format, e.g. "sHH:mm" formats start with "HH:mm". Any other letter formats
            // both ends.
            char f = format[0];
            string rest = format.Substring(1);
            switch (f)
            {
                case 'd':
                case 'D':
                    return string.Format(formatProvider, "{0}", Duration);
                case 's':
                case 'S':
                    return string.Format(formatProvider, (rest.Length == 0) ? "{0}" : ("{0:" + rest + "}"), start);
                case 'e':
                case 'E':
                    return string.Format(formatProvider, (rest.Length == 0) ? "{0}" : ("{0:" + rest + "}"), end);
                default:
                    return string.Format(formatProvider, (rest.Length == 0) ? "{0} -> {1}" : ("{0:" + rest + "} -> {1:" + rest + "}"), start, end);
            }
        }	
        #endregion
        #endregion //IFormattable
    }
	
    [Serializable]
    [PreferredClass]
    public class PMSchedule : PeriodSection
    {
        #region Properties...
        public PMType PMType { get; set; }
        public int DownQty { get; set; }
        public TimeSpan AdjustedTactTime { get; set; }

        public string ComponentID { get; set; }
        #endregion

        public PMSchedule(DateTime eventTime, int stime)
            : this(PMType.Full, eventTime, 1, stime, 0)
        { }
        public PMSchedule(PMType pmType, DateTime eventTime, int qty, int stime, int ttime)
        {
            PMType = pmType;
            StartTime = eventTime;
            // stime is in seconds; e.g. 3600 gives a one-hour period from eventTime.
            EndTime = eventTime + TimeSpan.FromSeconds(stime);
            DownQty = qty;
            AdjustedTactTime = TimeSpan.FromSeconds(ttime);
        }
        public PMSchedule(PMType pmType, DateTime eventTime, string componentID, int stime, int ttime, DownScheduleType scheduleType, int scheduleFactor)
        {
            PMType = pmType;
            StartTime = eventTime;
            EndTime = eventTime + TimeSpan.FromSeconds(stime);
            ComponentID = componentID;
            DownQty = 1;
            AdjustedTactTime = TimeSpan.FromSeconds(ttime);
            ScheduleType = scheduleType;
            ScheduleFactor = scheduleFactor;
        }
        public PMSchedule(PMType pmType, DateTime eventTime, int qty, int stime, int ttime, DownScheduleType scheduleType, int scheduleFactor)
        {
            PMType = pmType;
            StartTime = eventTime;
            EndTime = eventTime + TimeSpan.FromSeconds(stime);
            DownQty = qty;
            AdjustedTactTime = TimeSpan.FromSeconds(ttime);
            ScheduleType = scheduleType;
            ScheduleFactor = scheduleFactor;
        }
        public bool IsFullDown
        {
            get { return PMType == PMType.Full; }
        }

        /// <summary>
        /// Periods that do not reach next are left as they are; plain sections fall back to the
        /// base merge.
        /// </summary>
        public override void ValidateToNext(PeriodSection next)
        {
            if (EndTime < next.StartTime)
                return;
            if (!(next is PMSchedule))
                base.ValidateToNext(next);
            else
            {
                PMSchedule pm = (PMSchedule)next;
                // Same PM type: merge into next as in the base. Otherwise a component PM is cut at
                // next's start, and any other type pushes next to start at this one's end.
                if (PMType == pm.PMType)
                {
                    next.StartTime = StartTime;
                    // if next overlapped cancel itself
                    EndTime = StartTime;
                }
                else if (PMType == PMType.Component)
                    EndTime = next.StartTime;
                else
                    next.StartTime = EndTime;
            }
        }
    }    
}
