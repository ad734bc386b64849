/*
 * Keeps a resource's free and busy time in step. Free intervals live in a collection keyed by
 * Start plus a per-calendar-day index, and busy intervals live in lists keyed by Start plus their
 * own day index. Adding free time merges it with overlapping free intervals. Adding busy time
 * carves it out of the free intervals it overlaps, and removing busy time gives back the parts no
 * other busy interval still covers. Overlap searches scan only the day lists an interval spans, so
 * the keyed store and the day index must always be updated together.
 */
using Scheduler.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Scheduler.Core.Services
{
    public class ResourceService
    {
        /// <summary>
        /// Returns the first fit in the free collection's enumeration order, or null. An interval
        /// starting at or after startDate (or any interval, with no startDate) is returned whole if
        /// long enough, not trimmed to requiredTime. One that starts before startDate and covers it
        /// yields exactly requiredTime from startDate: free 08:00–12:00, start 10:00, need 1h gives
        /// 10:00–11:00.
        /// </summary>
        public Interval FindFreeInterval(ResourceInSchedule resource, TimeSpan requiredTime, DateTime? startDate = null)
        {
            var interval = default(Interval);

            if (startDate.HasValue)
            {
                // With no free intervals, or when the last one enumerated ends before startDate,
                // nothing can fit and the scan is skipped.
                if (resource.FreeIntervals.Count == 0 || resource.FreeIntervals.Last().Value.End < startDate.Value)
                    return null;
            }

            foreach (var kv in resource.FreeIntervals)
            {
                var freeInterval = kv.Value;

                if (!startDate.HasValue || freeInterval.Start >= startDate.Value)
                {
                    if (freeInterval.Duration >= requiredTime)
                    {
                        interval = freeInterval;
                        break;
                    }
                }
                else if (freeInterval.Start < startDate.Value && freeInterval.End > startDate.Value && freeInterval.End >= startDate.Value.Add(requiredTime))
                {
                    interval = new Interval
                    {
                        Start = startDate.Value,
                        End = startDate.Value.Add(requiredTime)
                    };
                    break;
                }
            }

            return interval;
        }


        /// <summary>
        /// Merges with overlapping free intervals before indexing, so the caller's interval object
        /// may come back widened.
        /// </summary>
        public void AddFreeInterval(ResourceInSchedule resource, Interval interval)
        {
            IEnumerable<DateTime> indexDays = CalculateDaysForInterval(interval);

            // A merge widens interval in place, so its days are recomputed; otherwise the widened
            // span would be missing from its new outer days.
            if (CheckForMergeWithExistingFreeIntervals(resource, interval, indexDays.ToList()))
                indexDays = CalculateDaysForInterval(interval);  

            foreach (var day in indexDays)
            {
                if (!resource.FreeIntervalsDaysIndex.ContainsKey(day))
                    resource.FreeIntervalsDaysIndex[day] = new List<Interval>();

                resource.FreeIntervalsDaysIndex[day].Add(interval);
            }

            resource.FreeIntervals.Add(interval.Start, interval);

        }

        /// <summary>
        /// Busy intervals sharing a Start share one list, so overlapping busy entries are accepted.
        /// Free 08:00–17:00 with busy 10:00–11:00 leaves free 08:00–10:00 and 11:00–17:00.
        /// </summary>
        public void AddBusyInterval(ResourceInSchedule resourceInSchedule, Interval interval)
        {
            IEnumerable<DateTime> indexDays = CalculateDaysForInterval(interval);

            if (!resourceInSchedule.BusyIntervals.ContainsKey(interval.Start))
                resourceInSchedule.BusyIntervals[interval.Start] = new List<Interval>();

            resourceInSchedule.BusyIntervals[interval.Start].Add(interval);

            foreach (var day in indexDays)
            {
                if (!resourceInSchedule.BusyIntervalsDaysIndex.ContainsKey(day))
                    resourceInSchedule.BusyIntervalsDaysIndex[day] = new List<Interval>();

                resourceInSchedule.BusyIntervalsDaysIndex[day].Add(interval);
            }



            // Searches the free day index, so these are the free intervals the busy span overlaps,
            // whatever the variable name says.
            List<Interval> existingBusyIntervals = FindIntersectingIntervals(resourceInSchedule.FreeIntervalsDaysIndex, interval, indexDays);

            var newStart = interval.Start;
            var newEnd = interval.End;
            foreach (var existingBusyInterval in existingBusyIntervals)
            {
                if (newStart > existingBusyInterval.Start)
                    newStart = existingBusyInterval.Start;
                if (newEnd < existingBusyInterval.End)
                    newEnd = existingBusyInterval.End;

                RemoveFreeInterval(resourceInSchedule, existingBusyInterval);
            }

            // newStart and newEnd span the removed free intervals; only the stretches outside the
            // busy interval are given back, and AddFreeInterval merges them with neighbours.
            if (newStart < interval.Start)
            {
                AddFreeInterval(resourceInSchedule, new Interval { Start = newStart, End = interval.Start });
            }
            if (newEnd > interval.End)
            {
                AddFreeInterval(resourceInSchedule, new Interval { Start = interval.End, End = newEnd });
            }

            
        }

        /// <summary>
        /// The interval must have been added before under the same Start and days; the
        /// SortedDictionary day lookup throws KeyNotFoundException on a missing day.
        /// </summary>
        public void RemoveBusyInterval(ResourceInSchedule resourceInSchedule, Interval interval)
        {
            IEnumerable<DateTime> indexDays = CalculateDaysForInterval(interval);

            resourceInSchedule.BusyIntervals[interval.Start].Remove(interval); //You know all existing keys

            foreach (var day in indexDays)
            {
                resourceInSchedule.BusyIntervalsDaysIndex[day].Remove(interval); //You know all existing keys
            }



            // The interval was removed from both busy stores first, so only other busy intervals
            // are found; otherwise it would match itself and free nothing.
            List<Interval> existingBusyIntervals = FindIntersectingIntervals(resourceInSchedule.BusyIntervalsDaysIndex, interval, indexDays);
            // Cuts each overlapping busy interval out of a copy of the span: removing busy
            // 09:00–12:00 while 10:00–11:00 remains frees 09:00–10:00 and 11:00–12:00.
            var existingFreedIntervals = new List<Interval> { new Interval { Start = interval.Start, End = interval.End } };

            if (existingBusyIntervals.Any())
            {
                foreach (var intersectingBusyInterval in existingBusyIntervals)
                {
                    // ToList takes a snapshot, so pieces can be added and removed below without
                    // breaking this enumeration.
                    var intersectingFreedIntervals = existingFreedIntervals
                        .Where(inv => inv.IntersectsWith(intersectingBusyInterval))
                        .ToList();

                    foreach (var intersectingFreedInterval in intersectingFreedIntervals)
                    {
                        if (intersectingFreedInterval.Start >= intersectingBusyInterval.Start && intersectingFreedInterval.End > intersectingBusyInterval.End) //right side intersect
                        {
                            existingFreedIntervals.Add(new Interval { Start = intersectingBusyInterval.End, End = intersectingFreedInterval.End });

                        }
                        else if (intersectingFreedInterval.Start < intersectingBusyInterval.Start && intersectingFreedInterval.End <= intersectingBusyInterval.End) //left side intersect
                        {
                            existingFreedIntervals.Add(new Interval { Start = intersectingFreedInterval.Start, End = intersectingBusyInterval.Start });
                        }
                        else if (intersectingFreedInterval.Start < intersectingBusyInterval.Start && intersectingFreedInterval.End > intersectingBusyInterval.End)//inside
                        {
                            existingFreedIntervals.Add(new Interval { Start = intersectingFreedInterval.Start, End = intersectingBusyInterval.Start });
                            existingFreedIntervals.Add(new Interval { Start = intersectingBusyInterval.End, End = intersectingFreedInterval.End });
                        }

                        // The overlapped piece is always dropped; if the busy interval covers it
                        // entirely, no branch above adds a replacement.
                        existingFreedIntervals.Remove(intersectingFreedInterval);
                    }

                   
                }
               


            }

            foreach (var freedInterval in existingFreedIntervals)
            {
                AddFreeInterval(resourceInSchedule, freedInterval);
            }


        }

        /// <summary>
        /// Removes each overlapping free interval and widens interval in place to their combined
        /// extent; new 10:00–12:00 with 09:00–11:00 and 11:30–13:00 becomes 09:00–13:00. Returns
        /// true if anything merged.
        /// </summary>
        private bool CheckForMergeWithExistingFreeIntervals(ResourceInSchedule resource, Interval interval, IEnumerable<DateTime> indexDays)
        {
            var merged = false;
            List<Interval> existingIntervalsToMergeWith = FindIntersectingIntervals(
                resource.FreeIntervalsDaysIndex,
                interval,
                indexDays);

            if (existingIntervalsToMergeWith.Count > 0)
            {
                merged = true;

                var newStart = interval.Start;
                var newEnd = interval.End;
                foreach (var existingInterval in existingIntervalsToMergeWith)
                {
                    if (newStart > existingInterval.Start)
                        newStart = existingInterval.Start;
                    if (newEnd < existingInterval.End)
                        newEnd = existingInterval.End;

                    RemoveFreeInterval(resource, existingInterval);
                }

                // Bounds change only after the removals, which locate stored intervals by their
                // own days.
                interval.Start = newStart;
                interval.End = newEnd;
            }

            return merged;

        }

        /// <summary>
        /// An interval indexed on several of the given days is added once per shared day, so the
        /// result can repeat it.
        /// </summary>
        private static List<Interval> FindIntersectingIntervals(SortedDictionary<DateTime, List<Interval>> existingIntervals, Interval interval, IEnumerable<DateTime> indexDays)
        {
            var allIntersectingBusyIntervals = new List<Interval>();
            foreach (var day in indexDays)
            {
                if (existingIntervals.ContainsKey(day))
                {
                    allIntersectingBusyIntervals.AddRange(
                        existingIntervals[day]
                        .Where(inv => inv.IntersectsWith(interval)));
                }
            }
            return allIntersectingBusyIntervals;
        }

        /// <summary>
        /// The day lists are found from the interval's bounds, so those must be unchanged since it
        /// was indexed.
        /// </summary>
        private void RemoveFreeInterval(ResourceInSchedule resource, Interval interval)
        {
            resource.FreeIntervals.Remove(interval.Start); //You know all existing keys

            IEnumerable<DateTime> indexDays = CalculateDaysForInterval(interval);

            foreach (var day in indexDays)
            {
                resource.FreeIntervalsDaysIndex[day].Remove(interval); //You know all existing keys
            }
        }

        /// <summary>
        /// Yields every date from Start.Date to End.Date inclusive; 22:00 Monday to 00:00 Tuesday
        /// yields both days. As an iterator, it throws only on first enumeration and recomputes on
        /// each one.
        /// </summary>
        private IEnumerable<DateTime> CalculateDaysForInterval(Interval interval)
        {
            if (interval.Start >= interval.End)
                throw new Exception("Interval start must be before end");

            var intervalStart = interval.Start.Date;
            var intervalEnd = interval.End.Date;

            for (var day = intervalStart; day <= intervalEnd; day = day.AddDays(1))
            {
                yield return day;
            }
        }
    }
}
