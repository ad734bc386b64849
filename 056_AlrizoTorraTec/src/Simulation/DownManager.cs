using Alrizo.TorraTec.DataModel;
using Alrizo.Simulation.Engine;
using Alrizo.Simulation.EnterpriseLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrizo.TorraTec.Simulation
{
    /// <summary>
    /// DownEvent를 어떻게 등록하고 관리해야 하는가..
    /// 어떤 장비에 대해서 하나의 DownEvent는 한개의 장비만을 대상으로 등록해야 한다.
    /// 장비별로 Resource의 정보를 가지고 DownEvent가 생성되므로, 장비에 따라서 DownEvent 내용이 달라진다.
    /// 장비의 세트에서 하나의 자원이 제외되더라도, 동일한 DowmEvent가 각각 별도의 장비에 존재하면
    /// 하나의 장비에 적용하고, 다른 장비는 pass하도록 하자.
    /// ScheduleEvent의 입력정보가 Alt-Account가 있어서, 복잡하게 개발되었다.
    /// 실제 입력된 자원 정보와 동일한지 확인하여, 그렇지 않은 경우는 적용하지 않아야 한다.
    /// </summary>
    public class DownManager
    {
        #region Fields

        AoEquipment _eqp;

        /// <summary>
        /// PM, FailureDown Event를 관리하는 객체를 관리한다.(handler, down)
        /// </summary>
        List<IDownEvents> _downHandler;
        AoSchedule _downSchedule;

        #endregion
        #region Properties

        /// <summary>
        /// Down Manager을 소유한 장비를 반환한다.
        /// </summary>
        public AoEquipment Equipment { get { return _eqp; } }
        /// <summary>
        /// Returns a copy of the table, so adding or removing items through this list never changes
        /// the live schedule.
        /// </summary>
        public IList<AoScheduleItem> ScheduleTable { get { return _downSchedule.ScheduleTable.ToList(); } }
        public object Tag { get { return _downSchedule.Tag; } }

        #endregion

        #region Constructors

        /// <summary>
        /// Handlers are only registered here; the schedule table stays empty until Initialize
        /// builds it from them.
        /// </summary>
        internal DownManager(AoEquipment eqp)
        {
            _eqp = eqp;
            _downSchedule = new AoSchedule(eqp);
            _downHandler = new List<IDownEvents>();
        }

        #endregion

        #region Send Methods

        #endregion

        #region Receive Functions

        #endregion

        #region Methods

        /// <summary>
        /// Initialize Methods
        /// </summary>
        internal void Initialize()
        {
            // Every registered handler's schedules go into one table, so PM and failure downs
            // share one timer and one step order.
            List<AoScheduleItem> events = new List<AoScheduleItem>();
            foreach (var handler in _downHandler)
            {
                var items = BuildEvents(handler, _eqp);
                if (items != null)
                {
                    events.AddRange(items);
                }
            }

            _downSchedule.ScheduleTable = events;
            // The notify hook is attached here rather than in the constructor, so no event can
            // fire before the table is filled.
            _downSchedule.Notify += onDownNotify;
        }

        /// <summary>
        /// 특정 장비에 대해서 이벤트 핸들러를 등록한다. 
        /// </summary>
        /// <param name="events"></param>
        public void Register(IDownEvents events)
        {
            _downHandler.Add(events);
        }

        /// <summary>
        /// 특정 장비에 대한 이벤트 핸들러의 등록을 해제한다. 
        /// </summary>
        /// <param name="events"></param>
        public void UnRegister(IDownEvents events)
        {
            if (_downHandler.Contains(events))
            {
                _downHandler.Remove(events);
            }
        }

        /// <summary>
        /// ModelInitializationBuilder 형식에서 사용하기 위해서 EventHandler 타입을 전달받아서
        /// 하나의 Down Event 객체를 생성한 후에 현재 존재하는 이벤트에 대해서 정리한다.
        /// </summary>
        /// <param name="handler">타입</param>
        /// <returns></returns>
        IEnumerable<AoScheduleItem> BuildEvents(IDownEvents handler, AoEquipment aeqp)
        {
            var schedules = handler.GetSchedules(aeqp);
            if (schedules == null)
            {
                return null;
            }

            List<AoScheduleItem> events = new List<AoScheduleItem>();
            // Items that start before the equipment's current time are clamped to now, so no event
            // is put in the past.
            var now = aeqp.NowDT;              // NowDT가 사용되는 이유는 time이 event의 목록에서 존재하지 않을 수 있기 때문이다.

            PeriodSection prevItem = null;
            AoScheduleItem startItem = null, endItem = null;
            foreach (var item in schedules)
            {
                // The clamp runs before the empty check, so an item that ended before now becomes
                // empty and is dropped.
                if (item.StartTime < now)
                {
                    item.StartTime = now;   // 너무 일찍 발생된 Event는 현재의 시간으로 조정한다.
                }
                if (item.IsEmpty)
                {
                    continue;
                }

                AoScheduleItem ssi, ssj;

                if (prevItem != null)
                {
                    PMSchedule pms = prevItem as PMSchedule;    // 이전 항목이 PMSchedule인지 체크한다.
                    // Only the item just before is compared, so the rule assumes the handler
                    // returns its items ordered by start time.
                    if (prevItem.Overlaps(item))    // 일단은 현재 Down Item과 이전의 것을 비교한다.
                    {
                        // An overlap is only trimmed when the earlier item is not a PM with a set
                        // PMType; such PMs may overlap the next item as they are.
                        if (pms == null || pms.PMType == default(DataModel.PMType))
                        {
                            item.StartTime = prevItem.EndTime; // 이벤트 재조정

                            if (item.IsEmpty)   // 이벤트가 그리 긴것이 아니면..
                            {
                                continue;
                            }

                            // The previous leave event is moved to the trimmed start, so its end
                            // and the next start fall on the same instant.
                            endItem.EventTime = item.StartTime;
                        }
                    }
                }
                ssi = new AoScheduleItem(aeqp.FixTime(item.StartTime), PeriodSection.SCHEDULE_ENTER, item);
                ssj = new AoScheduleItem(aeqp.FixTime(item.EndTime), PeriodSection.SCHEDULE_LEAVE, item);

                prevItem = item;
                events.Add(startItem = ssi);     // down Event가 목록에 등록된다.
                events.Add(endItem = ssj);
            }
            // Sorted by event time, because the moves above can leave the enter and leave items
            // out of order.
            return events.OrderBy((x) => x.EventTime);
        }

        /// <summary>
        /// Returns the first slot after the given time; at an equal time it takes the slot only
        /// when the event-type value is above the item's Value, otherwise it skips it. Returns -1
        /// when nothing is later.
        /// </summary>
        int FindIndex(Time time, bool checkEquals, DownEventType? eventType)
        {
            Time objectTime = Equipment.FixTime(time);
            int index = -1;

            var table = _downSchedule.ScheduleTable;

            for (int i = 0; i < table.Count; i++)
            {
                AoScheduleItem down = table[i];
                // A null event type matches every item, so an equal time is always a hit.
                bool comparisonType = eventType == null ? true : (int)eventType.Value > down.Value;
                if (comparisonType == false && objectTime == down.EventTime)
                {
                    continue;
                }

                if (objectTime < down.EventTime || (checkEquals == true && objectTime == down.EventTime && comparisonType == true))
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        /// <summary>
        /// DownEvent를 장비에 추가한다. DownEvent는 스케쥴을 변경함.
        /// </summary>
        /// <param name="section"></param>
        public void AddEvent(PeriodSection section)
        {
            if (section.IsEmpty)   // 너무 짧으면 이벤트를 만들 수 없음. 
            {
                return;
            }

            // Both positions are found before either insert; the start insert then shifts later
            // items by one, which the end insert at eindex + 1 relies on.
            int sindex = FindIndex(section.StartTime, true, DownEventType.Start);
            int eindex = FindIndex(section.EndTime, true, DownEventType.End);

            var table = _downSchedule.ScheduleTable;

            Time startTime = _downSchedule.FixTime(section.StartTime);
            Time endTime = _downSchedule.FixTime(section.EndTime);

            AoScheduleItem set = new AoScheduleItem(startTime, PeriodSection.SCHEDULE_ENTER, section);
            AoScheduleItem eet = new AoScheduleItem(endTime, PeriodSection.SCHEDULE_LEAVE, section);

            // No later event means the start goes at the end; sindex is set to that slot so
            // RestartTimer is given the real position.
            if (sindex < 0)
            {
                sindex = table.Count;
                table.Add(set);
            }
            else
            {
                table.Insert(sindex, set);
            }

            if (eindex < 0)
            {
                table.Add(eet);
            }
            else
            {
                table.Insert(eindex + 1, eet);
            }

            // The timer only restarts when the change is at the current step or the one after it.
            RestartTimer(sindex);
        }

        /// <summary>
        /// start Time으로 변경된 Event를 찾는다.
        /// </summary>
        /// <param name="startTime"></param>
        public void CancelEvent(Time startTime)
        {
            int index;
            if(CancelEvent(startTime, out index) == true)
            {
                RestartTimer(index);
            }
        }

        /// <summary>
        /// ScheduItem을 찾아서 변경
        /// </summary>
        /// <param name="item"></param>
        public void CancelEvent(AoScheduleItem item)
        {
            int index;
            if (CancelEvent(item, out index) == true)
            {
                RestartTimer(index);
            }
        }

        /// <summary>
        /// The timer is restarted only when the changed slot is the pending step or the one right
        /// after it, because later changes are read when the schedule reaches them.
        /// </summary>
        void RestartTimer(int index)
        {
            int step = _downSchedule.Step;
            if (step == index || step == (index + 1))
            {
                _downSchedule.RestartTimer();
            }
        }

        bool CancelEvent(Time startTime, out int index)
        {
            // Finds the first item at or after startTime, not an exact match, so the nearest later
            // event is the one cancelled.
            index = FindIndex(startTime, true, null);
            var table = _downSchedule.ScheduleTable;

            // A leave item at the same instant belongs to the preceding section, so it is skipped.
            Time fixedStart = Equipment.FixTime(startTime);
            while (index >= 0 && index < table.Count && table[index].EventTime == fixedStart
                   && table[index].Value == PeriodSection.SCHEDULE_LEAVE)
            {
                index++;
            }

            if (index < 0 || index >= table.Count)
            {
                return false;
            }

            // 취소하려는 모든 이벤트를 찾아서 (시작/종료) 지워준다.
            AoScheduleItem item = table[index];
            table.RemoveAt(index);

            // Only the first other item with the same Tag is removed, so each section is assumed
            // to own exactly one enter and one leave item.
            for (int i = 0; i < table.Count; i++)
            {
                AoScheduleItem info = table[i];
                if (info != item && item.Tag == info.Tag)
                {
                    table.RemoveAt(i);
                    return true;
                }
            }

            return false;
        }

        bool CancelEvent(AoScheduleItem item, out int index)
        {
            var table = _downSchedule.ScheduleTable;

            // The index is taken before the removal, so it points at the slot the cancelled item
            // held; it is -1 when the item is not in the table.
            index = table.IndexOf(item);
            _downSchedule.ScheduleTable.Remove(item);
            for (int i = 0; i < table.Count; i++)
            {
                AoScheduleItem info = table[i];
                if (info != item && item.Tag == info.Tag)
                {
                    table.RemoveAt(i);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 새롭게 생성된 section으로 기존의 Down Event를 교체한다.
        /// </summary>
        /// <param name="startTime">찾으려는 대상의 시작시간</param>
        /// <param name="section">바뀌는 PeriodSection</param>
        public void AdjustEvent(Time startTime, PeriodSection section)
        {
            if (section.IsEmpty)
            {
                return;
            }

            int index = 0;
            if (CancelEvent(startTime, out index) == false)
            {
                return;
            }

            // The timer is restarted here and again inside AddEvent, because the cancel and the
            // add can touch different slots.
            RestartTimer(index);
            AddEvent(section);
        }

        /// <summary>
        /// 새롭게 생성된 section으로 기존의 Down Event를 교체한다.
        /// </summary>
        /// <param name="item">찾으려는 대상의 시작시간</param>
        /// <param name="section">바뀌는 PeriodSection</param>
        public void AdjustEvent(AoScheduleItem item, PeriodSection section)
        {
            if (section.IsEmpty)
            {
                return;
            }

            int index = 0;
            if (CancelEvent(item, out index) == false)
            {
                return;
            }

            RestartTimer(index);
            AddEvent(section);
        }

        public AoScheduleItem GetNextStartScheduleItem()
        {
            var scheds = _downSchedule.ScheduleTable;
            if (scheds != null)
            {
                foreach (var sched in scheds)
                {
                    if (sched.EventTime >= _eqp.Now && sched.Value == PeriodSection.SCHEDULE_ENTER)
                        return sched;
                }
            }
            return null;
        }

        /// <summary>
        /// ParallelChamber의 경우, nextPM이 parallel 여부에 따라 다른 곳에 있으므로, 해당 함수를 구현함
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, AoScheduleItem> GetNextStartSchedItemByParallelChamber()
        {
            var scheds = _downSchedule.ScheduleTable;
            Dictionary<string, AoScheduleItem> result = new Dictionary<string, AoScheduleItem>();

            if (scheds != null)
            {
                foreach (var sched in scheds)
                {
                    // Only the first upcoming PM per component is kept, and PMs without a
                    // ComponentID are skipped.
                    if (sched.EventTime >= _eqp.Now && sched.Value == PeriodSection.SCHEDULE_ENTER
                                                    && sched.Tag is PMSchedule)
                    {
                        PMSchedule pm = sched.Tag as PMSchedule;

                        if (!string.IsNullOrEmpty(pm.ComponentID)
                            && !result.ContainsKey(pm.ComponentID))
                            result.Add(pm.ComponentID, sched);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 현재의 시간이 속한 일(Working)이 시작되는 첫 시간을 반환한다.
        /// </summary>
        /// <param name="now"></param>
        /// <returns></returns>
        public Time GetNextWorkingTime(Time now)
        {
            IList<AoScheduleItem> scheds = _downSchedule.ScheduleTable;
            if (scheds == null) return now;

            int downCount = 0;
            AoScheduleItem next = null;

            foreach (AoScheduleItem sched in scheds)
            {
                if (sched.EventTime > now)
                {
                    next = sched;
                    break;
                }

                // A leave event lowers the count but never below zero, so a leave without an enter
                // does no harm.
                if (sched.Value == PeriodSection.DOWN_CONTINUE) downCount++;
                else if (downCount > 0) downCount--;
            }

            if (downCount == 0) return now;
            if (next == null) return DateTime.MaxValue;

            return GetNextWorkingTime(next.EventTime);
        }

        /// <summary>
        /// 현재의 시간이 속한 다운(Non_Working)이 시작되는 첫 시간을 반환한다.
        /// </summary>
        /// <param name="now"></param>
        /// <returns></returns>
        public Time GetNextNonWorkingTime(Time now)
        {
            var scheds = _downSchedule.ScheduleTable;
            if (scheds == null) return Time.MaxValue;

            int downCount = 0;
            AoScheduleItem next = null;

            foreach (var sched in scheds)
            {
                if (sched.EventTime > now)
                {
                    next = sched;
                    break;
                }

                if (sched.Value == PeriodSection.DOWN_CONTINUE) 
                    downCount++;
                else if (downCount > 0) 
                    downCount--;
            }

            if (downCount > 0) return now;
            if (next == null) return Time.MaxValue;

            if (next.Value == PeriodSection.DOWN_CONTINUE) return next.EventTime;   // 다운이 시작된 시간을 반환한다.

            return GetNextNonWorkingTime(next.EventTime);
        }

        /// <summary>
        /// 장비의 work 시간이 지난 후의 시간을 구한다.
        /// </summary>
        /// <param name="work"></param>
        /// <returns></returns>
        public Time GetNextWorkingTime(Time now, Time work)
        {
            Time time_work = work;
            Time time_next = now;

            while (time_work > Time.Zero)
            {
                // An unbounded time means no working window remains, so the result is infinite
                // instead of looping forever.
                if (time_next.IsInfinity || time_next.IsMinOrMax)
                {
                    return Time.Infinity;
                }

                /// 1.현재의 시간이 속한 work의 처음 시작시간을 구한다.
                time_next = GetNextWorkingTime(time_next);

                /// 2.현재의 시간이 속한 non_working 의 처음 시작시간을 구한다.
                Time time_nonWork = GetNextNonWorkingTime(time_next);

                /// 3.work타임이 현재의 work에서 처리될 수 있는 시간보다 작으면 처리한다.
                if (time_next + time_work < time_nonWork)
                {
                    time_next += time_work;
                    time_work = Time.Zero;
                }

                /// 4.work타임이 포함되지 않으면 다음 step으로 이동한다.
                else
                {
                    time_work -= (time_nonWork - time_next);
                    time_next = time_nonWork;
                }
            }

            // If the work ends exactly when a down starts, this moves the result past that down.
            return GetNextWorkingTime(time_next);
        }

        public PMSchedule GetLastestPMSchedule(bool containsExecuting = false)
        {
            var scheds = _downSchedule.ScheduleTable;
            if (scheds != null)
            {
                // Looks only at items before the current step, which are the ones already fired,
                // newest first.
                for (int i = _downSchedule.Step - 1; i >= 0; i--)
                {
                    AoScheduleItem item = scheds[i];
                    PMSchedule pm = item.Tag as PMSchedule;
                    if (pm != null)
                    {
                        // By default only a PM whose leave has fired counts; with
                        // containsExecuting a PM that has started but not ended counts too.
                        if (containsExecuting == true || item.Value == AoEquipment.SCHEDULE_LEAVE)
                        {
                            return pm;
                        }
                    }
                }
            }

            return null;
        }

        #endregion
        #region Virtual Methods

        #endregion
        #region Override Methods

        #endregion
        #region Implements

        #endregion
        #region Nested Class

        #endregion

        #region EventHandler

        void onDownNotify(object sendor)
        {
            AoEquipment aeqp = _eqp;
            // The schedule's Tag is the section whose event just fired.
            PeriodSection ps = (PeriodSection)_downSchedule.Tag;
            foreach (var handler in _downHandler)
            {
                // The event counts as Start when the section's fixed start equals the current
                // time; any other time is sent as End, so a section with equal start and end would
                // only ever be reported as Start.
                handler.OnEvent(aeqp, ps, (aeqp.FixTime(ps.StartTime) == _eqp.Now)? DownEventType.Start : DownEventType.End);
            }
        }

        #endregion

        /// <summary>
        /// Lists the not-yet-fired enter events before the fence, which is exclusive. Returns null
        /// only when the table is null.
        /// </summary>
        public IList<AoScheduleItem> GetStartScheduleItems(Time fence)
        {
            int step = _downSchedule.Step;
            var scheds = _downSchedule.ScheduleTable;
            if (scheds != null)
            {
                var result = new List<AoScheduleItem>();

                // The loop starts at the current step, so events that have already fired are
                // skipped.
                for (int i = step; i < scheds.Count; i++)
                {
                    AoScheduleItem sched = scheds[i];

                    // The table is ordered by time, so the first item at or after the fence ends
                    // the scan.
                    if (sched.EventTime >= fence)
                        break;

                    if (sched.Value == AoEquipment.SCHEDULE_ENTER)
                        result.Add(sched);
                }

                return result;
            }

            return null;
        }
    }
}
