using System;
using System.Collections.Generic;
using Alrizo.TorraTec;
using Alrizo.TorraTec.DataModel;
using Alrizo.TorraTec.TimeLibrary;
using Xunit;

namespace Alrizo.Tests.TorraTec
{
    // The factory's time: working-time arithmetic of the work calendars and the shop calendar's
    // working days and shifts (056 TimeLibrary, ShopCalendar, FactoryConfiguration).
    public class FactoryCalendarTests
    {
        // 2026-12-14 is a Monday.
        private static readonly DateTime Monday = new DateTime(2026, 12, 14);

        [Fact]
        public void Work_runs_through_the_working_times_of_the_standard_week()
        {
            var calendar = new WorkCalendar("Line");

            // Monday gives 8 hours (8-12, 13-17); the last 2 hours fall on Tuesday 8-10.
            DateTime end = calendar.Add(Monday.AddHours(8), TimeSpan.FromHours(10));

            Assert.Equal(Monday.AddDays(1).AddHours(10), end);
            Assert.Equal(Monday.AddHours(8), calendar.Remove(end, TimeSpan.FromHours(10)));
            Assert.Equal(TimeSpan.FromHours(10), calendar.WorkBetween(Monday.AddHours(8), end));
        }

        [Fact]
        public void A_non_working_date_is_skipped()
        {
            var calendar = new WorkCalendar("Line");
            calendar.SetNonWorking(Monday.AddDays(1));

            DateTime end = calendar.Add(Monday.AddHours(8), TimeSpan.FromHours(10));

            Assert.Equal(Monday.AddDays(2).AddHours(10), end);
        }

        [Fact]
        public void The_weekend_waits_for_monday_morning()
        {
            var calendar = new WorkCalendar("Line");

            Assert.Equal(Monday.AddDays(7).AddHours(8), calendar.NextWorkingTime(Monday.AddDays(5).AddHours(9)));
        }

        [Fact]
        public void The_shop_day_starts_at_the_factory_offset_and_splits_into_shifts()
        {
            var saved = FactoryConfiguration.Current;
            try
            {
                FactoryConfiguration.Current = new FactoryConfiguration(new FactoryTimeInfo { ShiftHours = 12 });

                // With the day starting at 06:00, 05:00 on Tuesday still belongs to Monday.
                DateTime early = Monday.AddDays(1).AddHours(5);
                Assert.Equal(Monday, early.SplitDate());
                Assert.Equal(Monday.AddHours(6), early.StartTimeOfDayT());

                // Two shifts of 12 hours: 06:00-18:00 and 18:00-06:00.
                Assert.Equal(2, ShopCalendar.ShiftCount);
                Assert.Equal(1, Monday.AddHours(10).ClassifyShift());
                Assert.Equal(2, Monday.AddHours(19).ClassifyShift());
                Assert.Equal(2, early.ClassifyShift());

                // The factory week of a Wednesday 03:00 (still Tuesday's shop day) starts on Monday.
                Assert.Equal(Monday, Monday.AddDays(2).AddHours(3).StartDayOfWeekF());
            }
            finally
            {
                FactoryConfiguration.Current = saved;
            }
        }

        [Fact]
        public void With_a_day_starting_the_evening_before_the_next_day_starts_one_day_later()
        {
            var saved = FactoryConfiguration.Current;
            try
            {
                FactoryConfiguration.Current = new FactoryConfiguration(new FactoryTimeInfo { StartOffset = TimeSpan.FromHours(-2) });

                // Monday's shop day starts on Sunday at 22:00, Tuesday's on Monday at 22:00.
                Assert.Equal(Monday.AddHours(-2), Monday.StartTimeOfDay());
                Assert.Equal(Monday.AddHours(22), Monday.StartTimeOfNextDay());
            }
            finally
            {
                FactoryConfiguration.Current = saved;
            }
        }

        [Fact]
        public void Equal_periods_are_one_key()
        {
            var periods = new HashSet<PeriodSection>
            {
                new PeriodSection { StartTime = Monday.AddHours(8), EndTime = Monday.AddHours(10) },
                new PeriodSection { StartTime = Monday.AddHours(8), EndTime = Monday.AddHours(10) },
            };

            Assert.Single(periods);
        }

        [Fact]
        public void Packed_text_unpacks_to_the_same_text()
        {
            string text = "LOT-001;STEP-10;EQP-A;" + new string('0', 40);

            string packed = text.Pack();

            Assert.NotEqual(text, packed);
            Assert.Equal(text, packed.Unpack());
        }

        [Fact]
        public void Packed_text_keeps_its_accented_letters()
        {
            string text = "Za\u017c\u00f3\u0142\u0107 g\u0119\u015bl\u0105 ja\u017a\u0144";

            Assert.Equal(text, text.Pack().Unpack());
        }

        [Fact]
        public void A_week_with_some_24_hour_days_still_has_non_working_time()
        {
            var calendar = new WorkCalendar("Line");
            var wholeDay = new[] { new WorkingTime(TimeSpan.Zero, TimeSpan.Zero) };
            calendar.SetWorkingTimes(DayOfWeek.Sunday, wholeDay);
            calendar.SetWorkingTimes(DayOfWeek.Monday, wholeDay);

            // Tuesday keeps the standard 8-12, 13-17.
            Assert.True(calendar.HasNextNonWorkingTime(Monday));
        }
    }
}
