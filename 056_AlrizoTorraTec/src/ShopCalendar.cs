using System;

namespace Alrizo.TorraTec
{
    /// <summary>
    /// Represents a shop calendar.
    /// </summary>
    [Serializable]
    public static class ShopCalendar
    {
        /// <summary>
        /// Both MinValue and the day after it are passed through unchanged by SplitDate, because
        /// stepping a day back from them would underflow.
        /// </summary>
        private static DateTime DateTime_MinValue1 = DateTime.MinValue.AddDays(1);

        /// <summary>Indicates whether it is now in early morning, in other words,
        /// whether a shift crosses a day.</summary>
        public static bool IsMinusStartOffset
        {
            get { return FactoryConfiguration.Current.StartOffset < TimeSpan.Zero; }
        }

        /// <summary>
        /// Gets the starting time, in time of a day, of each working date.
        /// </summary>
        public static TimeSpan StartTime
        {
            get { return FactoryConfiguration.Current.StartTime; }
        }

        /// <summary>
        /// Gets the ending time, in time of a day, of each working date.
        /// </summary>
        public static TimeSpan EndTime
        {
            get { return FactoryConfiguration.Current.EndTime; }
        }

        /// <summary>
        /// Represents the shift count.
        /// </summary>
        public static int ShiftCount
        {
            get { return FactoryConfiguration.Current.ShiftCount; }
        }

        /// <summary>
        /// Represents the shift hours.
        /// </summary>
        public static float ShiftHours
        {
            get { return FactoryConfiguration.Current.ShiftHours; }
        }

        /// <summary>
        /// Gets an array of <see cref="ShiftInfo"/>.
        /// </summary>
        public static ShiftInfo[] Shifts
        {
            get { return FactoryConfiguration.Current.Shifts; }
        }

        /// <summary>
        /// Gets an array of shift names.
        /// </summary>
        public static string[] ShiftNames
        {
            get { return FactoryConfiguration.Current.ShiftNames; }
        }

        /// <summary>Specifies day of the week with which a week starts.</summary>
        public static DayOfWeek StartWeek
        {
            get { return FactoryConfiguration.Current.StartWeek; }
        }

        /// <summary>Specifies day of the week with which a week ends.</summary>
        public static DayOfWeek EndWeek
        {
            get { return FactoryConfiguration.Current.EndWeek; }
        }

        /// <summary>
        /// Indicates whether the specified date is a holiday.
        /// </summary>
        /// <param name="dt">
        /// The time used.
        /// If <see cref="FactoryConfiguration.StartOffset"/> is GT 0, the 00:00 ~ StartOffset time belongs to the previous day.
        /// If <see cref="FactoryConfiguration.StartOffset"/> is LT 0, the 24:00 ~ |StartOffset| + 24 time belongs to the previous day.
        /// If <see cref="DateTime.MinValue"/> is invalid time of indefinite length.
        /// </param>
        /// <returns>True if it is a holiday; otherwise False.</returns>
        public static bool IsHolidayT(DateTime dt)
        {
            return FactoryConfiguration.Current.IsHoliday(dt.SplitDate());
        }

        /// <summary>
        /// Indicates whether the specified date is a holiday.
        /// </summary>
        /// <param name="dt">
        /// The time used.
        /// If <see cref="FactoryConfiguration.StartOffset"/> is GT 0, the 00:00 ~ StartOffset time belongs to the next day.
        /// If <see cref="FactoryConfiguration.StartOffset"/> is LT 0, the 24:00 ~ |StartOffset| + 24 time belongs to the next day.
        /// If <see cref="DateTime.MinValue"/> is invalid time of indefinite length.
        /// </param>
        /// <returns>True if it is a holiday; otherwise False.</returns>
        public static bool IsHolidayTEnd(DateTime dt)
        {
            return FactoryConfiguration.Current.IsHoliday(dt.SplitDateEnd());
        }

        /// <summary>
        /// Indicates whether the specified date is a holiday.
        /// </summary>
        /// <param name="dt">The time used.</param>
        /// <returns>True if it is a holiday; otherwise False.</returns>
        public static bool IsHoliday(DateTime dt)
        {
            return FactoryConfiguration.Current.IsHoliday(dt.Date);
        }

        /// <summary>
        /// Adds a new holiday. Repeated addition leads to an error.
        /// </summary>
        /// <param name="dt">The specified date.</param>
        /// <param name="name">The name of the specified date.</param>
        public static void AddHoliday(DateTime dt, string name = null)
        {
            FactoryConfiguration.Current.AddHoliday(dt, name);
        }

        /// <summary>Removes a holiday.</summary>
        /// <param name="dt">The specified date.</param>
        public static void RemoveHoliday(DateTime dt)
        {
            FactoryConfiguration.Current.RemoveHoliday(dt);
        }

        /// <summary>Classifies the shift information.</summary>
        /// <remarks>
        /// Shift day start time GT 0 is classified as before.
        /// </remarks>
        /// <param name="dt">time used</param>
        public static int ClassifyShift(this DateTime dt)
        {
            var shifts = FactoryConfiguration.Current.Shifts;
            var ts = dt.SplitTime();
            var len = shifts.Length;

            // The search starts at index 1 because shift 1 covers everything before shift 2's
            // ordered start; the result is 1-based, and a time past every start belongs to the
            // last shift.
            for (var i = 1; i < len; i++)
            {
                if (ts < shifts[i].OrderedTime)
                {
                    return i;
                }
            }

            return len;
        }

        /// <summary>
        /// Classifies the shift time.
        /// </summary>
        /// <param name="dt">Time used.</param>
        /// <remarks>
        /// Shift day start time LT 0 is classified as later.
        /// </remarks>
        public static int ClassifyShiftEnd(this DateTime dt)
        {
            var shifts = FactoryConfiguration.Current.Shifts;
            var ts = dt.SplitTime();
            var len = shifts.Length;

            // This scans from the last shift backward and compares strictly, so a time exactly on
            // a shift boundary counts as the end of the earlier shift.
            for (var i = len - 1; i >= 0; i--)
            {
                if (ts > shifts[i].OrderedTime)
                {
                    return (i + 1);
                }
            }

            return len;
        }

        /// <summary>Convert a shift number to a starting shift time.</summary>
        /// <param name="dt"><c>Time used</c></param>
        /// <param name="shiftNo">shift number</param>
        public static DateTime GetShiftStartTime(this DateTime dt, int shiftNo)
        {
            // Shift numbers are 1-based. Numbers beyond the shift count roll into later days; with
            // 3 shifts, shift 7 becomes day +2, shift 1.
            if (shiftNo < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(shiftNo), string.Format(Strings.EXCEPTION_ARG_VIOLATE_MIN_SIZE, shiftNo));
            }

            var shifts = FactoryConfiguration.Current.Shifts;
            var len = shifts.Length;

            if (shiftNo > shifts.Length)
            {
                dt = dt.AddDays((shiftNo - 1) / len);
                shiftNo %= len;

                if (shiftNo == 0)
                {
                    shiftNo = len;
                }
            }

            var ts = shifts[shiftNo - 1].OrderedTime;
            var retDt = dt.Date + ts;

            // A negative offset means the working date starts on the previous calendar day, so the
            // computed time moves back one day.
            if (IsMinusStartOffset)
            {
                return retDt.AddDays(-1);
            }

            // dt current day starts shift, early morning belongs to current day.
            // e.g. shift time is 06:00
            //      dt=2002-10-09 00:30 retdt=2002-10-09 06:00
            //      dt=2002-10-09 10:00 retdt=2002-10-09 06:00
            //      dt=2002-10-10 00:00 retdt=2002-10-10 06:00
            return retDt;
        }

        /// <summary>
        /// Converts a DateTime to a start time of its shift.
        /// </summary>
        /// <param name="dt">A DateTime used to calcuate shift and shift start time.</param>
        public static DateTime ShiftStartTimeOfDayT(this DateTime dt)
        {
            var shiftNo = ClassifyShift(dt);
            return GetShiftStartTime(dt.SplitDate(), shiftNo);
        }

        /// <summary>
        /// 將時間轉換爲結束時間所在班別的開始時間。
        /// Converts a time to a start time of the shift.
        /// </summary>
        /// <param name="dt"><c>Time used.</c></param>
        public static DateTime ShiftStartTimeOfDayTEnd(this DateTime dt)
        {
            var shiftNo = ClassifyShiftEnd(dt);
            return GetShiftStartTime(dt.SplitDateEnd(), shiftNo);
        }

        /// <summary>
        /// 將班別名稱轉換成班別編號，由1開始。
        /// </summary>
        public static int ConvertToShiftNo(string shiftName)
        {
            var shifts = FactoryConfiguration.Current.Shifts;
            for (int i = 0; i < shifts.Length; i++)
            {
                if (string.Equals(shifts[i].Name, shiftName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return (i + 1);
                }
            }
            // Zero means not found; the match ignores case under the current culture.
            return 0;
        }

        /// <summary>
        /// 將班別編碼轉換成班別名稱。
        /// </summary>
        public static string ConverToShiftName(int shiftNo)
        {
            var shifts = FactoryConfiguration.Current.Shifts;

            // Out-of-range numbers, including zero, give null rather than throwing.
            if (shiftNo <= 0 || shiftNo > shifts.Length)
            {
                return null;
            }
            return shifts[shiftNo - 1].Name;
        }

        /// <summary>
        /// Converts a time to a start time, in time of a day, of its shift.
        /// </summary>
        /// <param name="dateTime">The DateTime used to determine the start time of the day it belongs.</param>
        public static DateTime StartTimeOfDayT(this DateTime dateTime)
        {
            // MinValue stands for an indefinite time and is returned unchanged.
            if (DateTime.MinValue == dateTime)
            {
                return dateTime;
            }

            if (IsMinusStartOffset)
            {
                return dateTime.SplitDate().AddDays(-1) + StartTime;
            }

            return dateTime.SplitDate() + StartTime;
        }

        /// <summary>
        /// Converts a time to a start time, in time of a day, of its shift.
        /// </summary>
        /// <param name="dateTime">Time used.</param>
        public static DateTime StartTimeOfDayTEnd(this DateTime dateTime)
        {
            if (DateTime.MinValue == dateTime)
            {
                return dateTime;
            }

            if (IsMinusStartOffset)
            {
                return dateTime.SplitDateEnd().AddDays(-1) + StartTime;
            }
            else
            {
                return dateTime.SplitDateEnd() + StartTime;
            }
        }

        /// <summary>
        /// Converts a time to its ending time.
        /// </summary>
        /// <param name="dateTime">Time used.</param>
        public static DateTime EndTimeOfDayT(this DateTime dateTime)
        {
            if (DateTime.MinValue == dateTime)
            {
                return dateTime;
            }

            if (IsMinusStartOffset)
            {
                return dateTime.SplitDate().AddDays(-1) + EndTime;
            }

            return dateTime.SplitDate() + EndTime;
        }

        /// <summary>Converts a time to its belonged start time of next day.</summary>
        /// <param name="dateTime">Time used.</param>
        public static DateTime StartTimeOfNextDayT(this DateTime dateTime)
        {
            if (DateTime.MinValue == dateTime)
            {
                return dateTime;
            }

            if (IsMinusStartOffset)
            {
                return dateTime.SplitDate() + StartTime;
            }

            return dateTime.SplitDate().AddDays(1) + StartTime;
        }

        #region .. DateTimeExtensions ..

        /// <summary>Converts a date to its starting time.</summary>
        /// <param name="date">Time used.</param>
        public static DateTime StartTimeOfDay(this DateTime date)
        {
            if (DateTime.MinValue == date)
            {
                return date;
            }

            if (IsMinusStartOffset)
            {
                return date.Date.AddDays(-1) + StartTime;
            }

            return date.Date + StartTime;
        }

        /// <summary>Converts a date to its starting time ending time.</summary>
        /// <param name="date">時間</param>
        public static DateTime EndTimeOfDay(this DateTime date)
        {
            if (DateTime.MinValue == date)
            {
                return date;
            }

            if (IsMinusStartOffset)
            {
                return date.Date.AddDays(-1) + EndTime;
            }

            return date.Date + EndTime;
        }

        /// <summary>Converts a date to its starting time of the next day.</summary>
        /// <param name="date">時間</param>
        public static DateTime StartTimeOfNextDay(this DateTime date)
        {
            if (DateTime.MinValue == date)
            {
                return date;
            }

            // IsMinusStartOffset is checked here, like StartTimeOfDay.
            if (IsMinusStartOffset)
            {
                return date.Date + StartTime;
            }

            return date.Date.AddDays(1) + StartTime;
        }
        #endregion

        /// <summary>
        /// Converts a DateTime to its belonged working date.
        /// </summary>
        /// <param name="dt">The time used.</param>
        public static DateTime SplitDate(this DateTime dt)
        {
            // MinValue and MinValue plus one day are returned unchanged so that AddDays(-1) cannot
            // go below DateTime.MinValue.
            if (dt <= DateTime_MinValue1)
            {
                // dt == DateTime.MinValue || dt == DateTime.MinValue.AddDays(1)
                return dt;
            }

            var retNow = dt.Date;

            // With a negative offset, a time at or after StartTime already belongs to the next
            // working date.
            if (IsMinusStartOffset)
            {
                // 班別起始時間小於 0, 結束時間跨日。
                if (StartTime <= dt.TimeOfDay)
                {
                    return retNow.AddDays(1);
                }
            }
            else if (StartTime > dt.TimeOfDay)
            {
                return retNow.AddDays(-1);   // Current day 00:00 but its work date starts a day before.
            }

            return retNow;
        }

        /// <summary>Converts a DateTime to its belonged working date.</summary>
        /// <param name="dt">The time used.</param>
        public static DateTime SplitDateEnd(this DateTime dt)
        {
            if (dt <= DateTime_MinValue1)
            {
                // dt == DateTime.MinValue || dt == DateTime.MinValue.AddDays(1)
                return dt;
            }

            var retNow = dt.Date;

            if (IsMinusStartOffset)
            {
                // The comparisons here are the opposite of SplitDate's: a time exactly at
                // StartTime is taken as the end of the previous working date.
                if (StartTime < dt.TimeOfDay)
                {
                    return retNow.AddDays(1);
                }
            }
            else if (StartTime >= dt.TimeOfDay)
            {
                return retNow.AddDays(-1);   // Current day 00:00 but its work date starts a day before.
            }

            return retNow;
        }

        /// <summary>Parses a datetime to separate date and time.</summary>
        /// <param name="dt">Time used.</param>
        /// <param name="date">Date part.</param>
        /// <param name="time">Time part.</param>
        public static void SplitDateTime(this DateTime dt, out DateTime date, out TimeSpan time)
        {
            date = dt.SplitDate();
            time = dt.SplitTime();
        }

        /// <summary>Parses a date to separate date and time.</summary>
        /// <param name="dt">Time used.</param>
        /// <param name="date">Date part.</param>
        /// <param name="time">Time part.</param>
        public static void SplitDateTimeEnd(this DateTime dt, out DateTime date, out TimeSpan time)
        {
            date = dt.SplitDateEnd();
            time = dt.SplitTime();
        }

        /// <summary>Converts a date to its start time of a working day.</summary>
        /// <param name="dt">Time used.</param>
        public static TimeSpan SplitTime(this DateTime dt)
        {
            if (DateTime.MinValue >= dt)
            {
                return dt.TimeOfDay;
            }
            var ts = dt.TimeOfDay;

            // Times before StartTime are pushed past 24 hours so they sort after later times of
            // the same working date; with 06:00, 02:00 becomes 26:00.
            if (StartTime > ts)
            {
                return (ts + TimeSpan.FromDays(1));
            }

            return ts;
        }

        /// <summary>Converts a date to its start time of a workday.</summary>
        /// <param name="time">Time used.</param>
        public static TimeSpan AdjustSectionTime(this TimeSpan time)
        {
            if (StartTime > time)
            {
                return (time + TimeSpan.FromDays(1));
            }

            return time;
        }

        /// <summary>
        /// Converts a date to its start time of a working day.
        /// </summary>
        /// <param name="dt">Time used.</param>
        public static DateTime AdjustSectionDateTime(this DateTime dt)
        {
            // This moves the full DateTime by a day, in the opposite direction to the working-date
            // shift applied by SplitDate.
            if (IsMinusStartOffset)
            {
                if (StartTime <= dt.TimeOfDay)
                {
                    return dt.AddDays(-1);
                }
            }
            else if (StartTime > dt.TimeOfDay)
            {
                return dt.AddDays(1);
            }

            return dt;
        }

        /// <summary>
        /// 取得指定班次的工作日曆
        /// </summary>
        public static TimeLibrary.WorkCalendar GetWorkCalendar(int shift)
        {
            return FactoryConfiguration.Current.GetWorkCalendar(shift);
        }
    }
}
