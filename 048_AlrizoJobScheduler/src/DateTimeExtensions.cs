using System;
using System.Globalization;

namespace Alrizo.JobScheduler
{
    internal static class DateTimeExtensions
    {
        public static DateTime StartDayOfWeek(this DateTime dt)
        {
            // Sunday gives -1 and becomes 6, so a Sunday maps back to the previous Monday. The
            // time of day is kept.
            int diff = dt.DayOfWeek - DayOfWeek.Monday;
            if (diff < 0)
            {
                diff += 7;
            }

            return dt.AddDays(-1 * diff);
        }

        public static DateTime StartDayOfMonth(this DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, 1) + dt.TimeOfDay;
        }

        public static int Iso8601WeekNumber(this DateTime dt)
        {
            // The result depends on the current culture's calendar, with weeks starting Monday and
            // first-four-day rules.
            var cal = CultureInfo.CurrentCulture.Calendar;
            return cal.GetWeekOfYear(dt, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        public static int WeekOfMonth(this DateTime dt)
        {
            var nWeekNumber = Iso8601WeekNumber(dt);
            if (dt.Month == 1)
            {
                // Days still in the previous year's final week form the month's first week.
                if (nWeekNumber >= 52)
                {
                    return 1;
                }

                return Iso8601WeekNumber(dt.AddDays(1 - dt.Day)) >= 52 ? nWeekNumber + 1 : nWeekNumber;
            }

            // Week number of the month's first day; the month's first week counts as 1.
            var nMonthJanuaryWeekNumber = Iso8601WeekNumber(dt.AddDays(1 - dt.Day));
            return (nWeekNumber - nMonthJanuaryWeekNumber) + 1;
        }

        public static int WeekOfMonthFromSunday(this DateTime dt)
        {
            DateTime beginningOfMonth = new DateTime(dt.Year, dt.Month, 1);
            // Day of month of the first Sunday after the 1st. For a month starting Wednesday, (7-3)+1 = 5, so
            // days 1-4 give week 1 and day 5 gives week 2.
            int firstSundayDay = (7 - (int)beginningOfMonth.DayOfWeek) + 1;

            return 1 + (dt.Day + 7 - firstSundayDay) / 7;
        }
    }
}
