using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.DataActions;
using Alrizo.Simulation.Engine;
using Alrizo.Simulation.EnterpriseLibrary;
using Alrizo.Task.Execution;
using Alrizo.TorraTec.DataModel;

namespace Alrizo.TorraTec.Simulation
{
    /// <summary>
    /// AoChamberProc 대량 샘플러의 일종인데 한개 제품이 단위기가 여러개 존재하면서 서로 독립적으로 가공하고 필요할때 리드타임을 부여할 수 있도록 한다.
    /// 이를 위해 AoChamberProc은 Chamber라는 정보를 이용해 전체 가용유닛을 캡슐화하고 각각에 대해서 제품의 도착시간과 할당 가공시간을 부여한다.
    /// 이를 구분하기 위해서 새로운 타입인 ChamberInfo를 추가 정의한다.
    /// </summary>
    public class AoChamberProc2 : AoProcess
    {
        /// <summary>
        /// 개별 챔버가 Reserve 된 Work 정보이다. 
        /// </summary>
        /// <param name="Entity">Work Entity</param>
        /// <param name="InTime">진입시간</param>
        /// <param name="Time">진출시간</param>
        /// <param name="Units">Work의 Unit 개수</param>
        /// <param name="SetupStartTime">Setup 시작 시간</param>
        /// <param name="SetupEndTime">Setup 종료시간</param>
        public class WorkInfo
        {
            public ISimEntity Entity;
            public Time InTime;
            public Time Time;
            public int Units;
            public Time SetupStartTime;
            public Time SetupEndTime;
        }

        #region External Handler
        /// <summary>
        /// Loading 가능한 챔버의 상태가 변경되었을때 발생한다.
        /// </summary>
        public ChamberNotifyHandler ChamberEntityLoading;
        /// <summary>
        /// Loading이 가능한 챔버 목록을 가져의 위한 핸들러. null인 경우에는 모든 챔버가 Loading이 가능한 경우이고 배열의 내용이 없는 경우는 어떤 챔버도 Loading 불가능한 경우이다.
        /// </summary>
        public GetLoadableChambersHandler LoadableChambers;
        /// <summary>
        /// Setup이 필요한 챔버를 체크하는 핸들러
        /// </summary>
        public GetNeedSetupChamberHandler NeedSetupChambers;
        #endregion

        /// <summary>
        /// 각 챔버의 진입할 수 있는 상태 여부
        /// </summary>
        protected bool _entryClear = true;
        /// <summary>
        /// 진입하기 위한 Timeout Event. 챔버의 상태가 변경될때 마다 발생하여 처리한다.
        /// </summary>
        protected EventTimeout _chamberTimer;
        /// <summary>
        /// 챔버 배열
        /// </summary>
        protected ChamberInfo[] _chambers;
        /// <summary>
        /// 챔버의 가용량 초기값은 capacity와 같으나 다음 이벤트를 기해 BreakDown 등으로 capacity가 변경되면 그와 반응하여 변한다.
        /// capacity와 혼동할 수 있겠지만 보통은 이 가용량이 더 큰 상태가 된다.
        /// </summary>
        private int _availableCapacity = -1;

        /// <summary>
        /// 최초 생성자로 임시 사용하는 것이며 _chambers를 생성한다.
        /// </summary>
        /// <param name="co"></param>
        /// <param name="labels"></param>
        public AoChamberProc2(Coordinator co, string[] labels) : base(co)
        {
            _chamberTimer = new EventTimeout(this, Time.Zero, this.changeChamberState);
            _chamberTimer.Priority = -310;

            _chambers = new ChamberInfo[labels.Length];
            for (int i = 0; i < labels.Length; ++i)
                _chambers[i] = new ChamberInfo() { Label = labels[i] };

            _availableCapacity = labels.Length;
        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="ao">부모 AO</param>
        /// <param name="labels">챔버의 고유문자열</param>
        public AoChamberProc2(ActiveObject ao, string[] labels) : this(ao.Engine, labels)
        {
            // 자신을 하위로 만든다.
            ao.AddChild(this);
        }

        /// <summary>
        /// 가공정보를 담고있는 AoProcess의 디폴트 Size는 0이다.
        /// 따라서, Size 를 변경해서 가공할 수 있도록 한다.
        /// </summary>
        public override int Capacity
        {
            // Capacity always equals the number of defined chambers, and the setter ignores
            // assigned values.
            get { return _chambers.Length; }
            set { }
        }

        /// <summary>
        /// 챔버의 시간을 측정하는 Timer를 가져온다.
        /// </summary>
        protected EventTimeout ChamberTimer => _chamberTimer;

        /// <summary>
        /// 챔버의 가용량 초기값은 capacity와 같으나 다음 이벤트를 기해 BreakDown 등으로 capacity가 변경되면 그와 반응하여 변한다.
        /// capacity와 혼동할 수 있겠지만 보통은 이 가용량이 더 큰 상태가 된다.
        /// </summary>
        public override int AvailableCapacity => _availableCapacity;

        /// <summary>
        /// 정의되어있는 챔버의 개수만큼 챔버의 정보가 있는 리스트. 가공가능 여부와는 무관함.
        /// </summary>
        public ChamberInfo[] Chambers => _chambers;

        /// <summary>
        /// 속성
        /// </summary>
        public int LoadingChambersCountValue { get; private set; }
        /// <summary>
        /// 속성
        /// </summary>
        public ChamberInfo[] LoadingChambersValue { get; private set; }

        /// <summary>
        /// 상위가 진입을 승인했는지를 결정하는 핸들러를 호출한다.
        /// </summary>
        /// <returns></returns>
        protected virtual ChamberInfo[] OnLoadableChambers()
        {
            string[] labels = null;
            if (LoadableChambers != null)
                labels = LoadableChambers(this);

            List<ChamberInfo> chambers;
            // Both a null and an empty label array give every chamber. Labels that match no
            // chamber are skipped, and a repeated label adds the same chamber twice.
            if (labels == null || labels.Length == 0)
            {
                // 배열 자체가 리턴되지 않은 경우와 배열에 값이 없는 경우.
                chambers = new List<ChamberInfo>(this._chambers.Length);
                chambers.AddRange(this._chambers);
            }
            else
            {
                // 입력된 Label 정보대로 챔버 리스트를 만든다.
                int count = labels.Length; // 찾아갈 대상 챔버 개수
                chambers = new List<ChamberInfo>(count);
                foreach (var label in labels)
                {
                    foreach (var chamber in this._chambers)
                    {
                        if (chamber.Label == label)
                        {
                            chambers.Add(chamber);
                            break;
                        }
                    }
                }
            }

            return chambers.ToArray();
        }

        protected virtual ISet<string> OnNeedSetupChambers()
        {
            ISet<string> Chambers = null;
            if (NeedSetupChambers != null)
                Chambers = NeedSetupChambers(this);
            return Chambers;
        }

        /// <summary>
        /// Chamber의 Setup 혹은 Busy가 종료되었거나 진입, 진출된 정보가 발생했을때 이벤트를 발생시킨다.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="state"></param>
        protected virtual void OnChamberEntityLoading(ChamberInfo c, ISimEntity entity, LoadingStates state)
        {
            // The chamber state is updated only when a handler is attached. With no handler, the
            // State field is left unchanged.
            if (ChamberEntityLoading != null)
            {
                c.State = state;
                ChamberEntityLoading(this, c, entity, state);
            }
        }

        /// <summary>
        /// 고장등으로 Chamber의 기능이 정지되어 다음 이벤트까지의 시간을 알려준다. 점검이라면 endTime으로 계산해서 입력되어야 한다.
        /// 바로 처리되지 않고 이벤트의 우선순위가 높은 이벤트 발생되여 처리후에 이벤트가 발생된다.
        /// 시간이 쌓이게 되어 있으므로 복수의 Break가 와도 우선 이벤트가 발생하기 전에는 하나의 이벤트로 처리된다.
        /// </summary>
        /// <param name="chamber"></param>
        /// <param name="ttl"></param>
        public void Die(string chamber, Time ttl)
        {
            // ttl is an absolute end time. A ttl at or before now is ignored.
            Time remainTime = ttl - Now;
            if (remainTime <= Time.Zero)
            {
                return;
            }

            foreach (var c in _chambers)
            {
                if (c.Label == chamber)
                {
                    // A chamber that is already down keeps its first TimeToLive. A second Die
                    // before recovery does not extend it.
                    if (!c.Active)
                        break;

                    c.Active = false;
                    c.TimeToLive = ttl;
                    c.Break(Now, remainTime);

                    // AvailableCapacity counts active chambers. Die and Live keep it in step with
                    // the Active flags.
                    _availableCapacity--;

                    this.OnChamberEntityLoading(c, null, LoadingStates.PM);

                    // 중단에 의한 PM 발생시 해당 설비에 수용된 lot 의 잔여시간 조정위함
                    foreach (WorkInfo item in c.List)
                    {
                        ISimEntity entity = item.Entity;
                        Time MinTime = Time.Zero;

                        foreach (var chamb in _chambers)
                        {
                            WorkInfo work = chamb.List.Find(x => x.Entity == entity);
                            if (work != null)
                            {
                                if (MinTime < work.Time)
                                    MinTime = work.Time;
                            }
                        }

                        EntityInfo process = base.ContentList.Find(x => x.Entity == entity);
                        if(process != null)
                        {
                            base.UpdateRemainTime(process, base.Now);
                            Time totaltime = MinTime - Now;
                            process.RemainTime = totaltime;
                        }
                    }

                    break;
                }
            }

            // Both timers are moved only if already scheduled. An idle timer is not started here.
            Time chamberTime = GetNextChamberTime();
            if (ChamberTimer.IsScheduled)
                ChamberTimer.Restart(chamberTime);

            Time nextOut = GetNextOutTime();
            if (OutTimer.IsScheduled)
                OutTimer.Restart(nextOut);
        }

        /// <summary>
        /// 가동쪽으로 Mode가 전환되어 다음 이벤트까지의 시간을 재계한다.
        /// 바로 처리되지 않고 이벤트의 우선순위가 높은 이벤트 발생되여 처리후에 이벤트가 발생된다.
        /// 시간이 쌓이게 되어 있으므로 복수의 Break가 와도 우선 이벤트가 발생하기 전에는 하나의 이벤트로 처리된다.
        /// </summary>
        /// <param name="chamber"></param>
        public void Live(string chamber)
        {
            // While the chamber timer is pending, Live only makes it fire now, and the label is
            // not used. changeChamberState then reactivates every down chamber whose event time
            // has come.
            if (ChamberTimer.IsScheduled)
            {
                ChamberTimer.Restart(Time.Zero);
                return;
            }

            foreach (var c in _chambers)
            {
                if (c.Label == chamber)
                {
                    if (c.Active)
                        break;

                    c.Active = true;
                    c.TimeToLive = Time.Zero;

                    _availableCapacity++;

                    this.OnChamberEntityLoading(c, null, LoadingStates.IDLE);

                    break;
                }
            }
        }

        /// <summary>
        /// 입고진입을 할 수 있는 상태인지를 알려준다.
        /// </summary>
        /// <returns></returns>
        public override bool CanEnter()
        {
            // Entry needs an open entry flag, at least one active chamber, and no input event
            // pending.
            if (_entryClear && AvailableCapacity > 0 && !InMonitor.IsScheduled)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 현재의 통계값을 연산한다.
        /// </summary>
        public override void UpdateStats()
        {
            if (StatsEnabled)
            {
                StatsUtilization.Add(_contents.Count > 0 ? 1 : 0);
            }
        }

        /// <summary>
        /// 소멸자. 이벤트 핸들과 일부 클래스 변수를 정리한다.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();

            _chamberTimer.Dispose();
        }

        /// <summary>
        /// 우선 작업으로 _chamberTimer가 이벤트에 의해 발생된 경우에 현재 시간을 기준으로 할당되어있는 작업정보를 처리하고 챔버의 상태를 변경한다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected virtual void changeChamberState(object sender, object args)
        {
            // Timer handler. It moves each chamber through setup, busy, exit and recovery at the
            // current time, finds the earliest next chamber event, and reschedules itself.
            Time now = Engine.Now;
            Time chamberTimer = Time.MaxValue;
            bool refreshUtil = false;
            ChamberInfo expectedChamber = null;

            // Loading 처리한다.
            this._entryClear = false;

            foreach (var chamber in _chambers)
            {
                #region Chamber Status Change
                // buzy가 필요없는 경우는 어떤 인자가 들어가도 동일하게 선두 작업의 외부 진출 시간 응답
                Time eventTime = chamber.GetEventTime(now, false);

                // Chambers with an event in the future only help choose the next timer time. A
                // past event time (skipNext) is still handled as due now. A non-positive time
                // means the chamber is idle and marks the utilization for refresh.
                if (eventTime != now)
                {
                    bool skipNext = false;
                    if (eventTime <= Time.Zero)
                    {
                        refreshUtil = true;
                    }
                    else if (eventTime < now)
                    {
                        skipNext = true;
                    }
                    else if (eventTime < chamberTimer)
                    {
                        chamberTimer = eventTime;
                        expectedChamber = chamber;
                    }

                    if (!skipNext)
                        continue;
                }

                // 장애나 점검이 끝난후에 자동으로 active하게 되는 경우
                if (chamber.Active == false)
                {
                    _availableCapacity++;

                    chamber.Active = true;
                    chamber.TimeToLive = Time.Zero;
                    refreshUtil = true;

                    eventTime = chamber.GetEventTime(now, true);
                    if (eventTime > now && eventTime < chamberTimer)
                    {
                        chamberTimer = eventTime;
                        expectedChamber = chamber;
                    }

                    if (chamber.Current != null)
                    {
                        //마지막 Work에 대한 SetupStartTime 
                        if (chamber.InTime == now || chamber.SetupStartTime == now)
                            this.OnChamberEntityLoading(chamber, chamber.Current, chamber.SetupStartTime == now ? LoadingStates.SETUP : LoadingStates.BUSY);
                    }
                    else
                    {
                        this.OnChamberEntityLoading(chamber, null, LoadingStates.IDLE);
                    }
                }

                #endregion

                if (chamber.Current != null)
                {
                    // A chamber with no setup that is still running before its out time has
                    // nothing to do now.
                    if (chamber.SetupStartTime == Time.Zero && chamber.SetupEndTime == Time.Zero && chamber.OutTime > now)
                        continue;

                    if (chamber.IsReserved) //제품이 sub 모듈에서 reserved되면, 해당 모듈에 Setup이 필요한 경우
                    {
                        if (chamber.SetupStartTime == now)
                        {
                            this.OnChamberEntityLoading(chamber, chamber.Current, LoadingStates.SETUP);
                            if (chamber.SetupEndTime < chamberTimer)
                            {
                                chamberTimer = chamber.SetupEndTime;
                                expectedChamber = chamber;
                            }
                        }
                        else if (chamber.SetupEndTime == now)
                        {
                            this.OnChamberEntityLoading(chamber, chamber.Current, LoadingStates.BUSY);
                            if (chamber.OutTime < chamberTimer)
                            {
                                chamberTimer = chamber.OutTime;
                                expectedChamber = chamber;
                            }
                        }
                        else
                        {
                            //진출 처리
                            chamber.List.RemoveAt(0);

                            if (chamber.InTime == now || chamber.SetupStartTime == now)
                                this.OnChamberEntityLoading(chamber, chamber.Current, chamber.SetupStartTime == now ? LoadingStates.SETUP : LoadingStates.BUSY);

                            // Work 종료
                            eventTime = chamber.GetEventTime(now, true);
                            if (eventTime < chamberTimer)
                            {
                                chamberTimer = eventTime;
                                expectedChamber = chamber;
                            }
                        }
                    }
                    else //Setup이 필요한 경우
                    {
                        if (chamber.SetupStartTime == now || chamber.SetupEndTime == now)
                        {
                            if (chamber.SetupStartTime == now)
                            {
                                this.OnChamberEntityLoading(chamber, chamber.Current, LoadingStates.SETUP);
                                if (chamber.SetupEndTime < chamberTimer)
                                {
                                    chamberTimer = chamber.SetupEndTime;
                                    expectedChamber = chamber;
                                }
                            }
                            else if (chamber.SetupEndTime == now)
                            {
                                this.OnChamberEntityLoading(chamber, chamber.Current, LoadingStates.BUSY);
                                if (chamber.OutTime < chamberTimer)
                                {
                                    chamberTimer = chamber.OutTime;
                                    expectedChamber = chamber;
                                }
                            }

                            // Work 종료
                            eventTime = chamber.GetEventTime(now, true);
                            if (eventTime < chamberTimer)
                            {
                                chamberTimer = eventTime;
                                expectedChamber = chamber;
                            }
                        }
                        else
                        {
                            //진출 처리
                            chamber.List.RemoveAt(0);
                            refreshUtil = true;

                            if (this.Input.IsEntityReady() == false)
                            {
                                var nextState = IsProcessing() ? LoadingStates.IDLERUN : LoadingStates.IDLE;
                                OnChamberEntityLoading(chamber, null, nextState);
                            }
                        }
                    }
                }
            }

            // When any chamber frees up or recovers, entry reopens. If no input is waiting, the
            // tool reports IDLERUN while still processing and IDLE otherwise.
            if (refreshUtil)
            {
                this._entryClear = true;

                if (this.Input.IsEntityReady() == false)
                {
                    var nextState = IsProcessing() ? LoadingStates.IDLERUN : LoadingStates.IDLE;
                    base.OnLoadingStateChanged(nextState);
                }

                SetModified();
            }

            // 다음 이벤트 타이머 설정
            if (chamberTimer != Time.MaxValue)
            {
                Time sched = chamberTimer - now;
                // A next event before now is reported through FactoryEvents. A handled error is
                // rethrown, and an unhandled one schedules the timer for now.
                if (now > chamberTimer)
                {
                    if (expectedChamber != null)
                    {
                        var entity = expectedChamber.Current != null ? expectedChamber.Current as IHandlingBatch : null;
                        try
                        {
                            throw ExceptionUtils.GetInvalidOperationException(
                                ExceptionType.InvalidTimeout,
                                this.Parent as AoEquipment ,
                                expectedChamber, 
                                entity,
                                this.NowDT);
                        }
                        catch (Exception err)
                        {
                            bool isHandled = true;
                            FactoryEvents.Instance.OnException(err, ref isHandled);

                            if (isHandled == true)
                                throw;
                            else
                                sched = Time.Zero;
                        }
                    }
                }

                ChamberTimer.Restart(sched);
            }
        }

        /// <summary>
        /// 중단에 의한 각 챔버의 상태를 조정한다.
        /// </summary>
        /// <param name="breakTime"></param>
        public override void Break(Time breakTime)
        {
            // A whole-tool break shifts the pending chamber timer and every chamber's queue by
            // breakTime. Down chambers also have their recovery time pushed back by the same
            // amount.
            base.Break(breakTime);

            if (ChamberTimer.IsScheduled)
                ChamberTimer.Restart(ChamberTimer.RestTime + breakTime);

            foreach (var c in _chambers)
            {
                // active 아닌 챔버만 시간의 큐 이동을 처리한다.
                if (c.Active == false)
                    c.TimeToLive += breakTime;

                c.Break(Now, breakTime);
            }
        }

        /// <summary>
        /// ModelContext내에서 전처리의 결과로 사용자가 임의로 Entity를 초기에 공정처리중인 상태로 만드는 함수 
        /// </summary>
        /// <param name="entity">사전 삽입 Entity</param>
        /// <param name="startTime">시작 시간. 항상 현재 시간보다 늦어야 함.</param>
        /// <param name="force">AO 수용량 체크 여부</param>
        /// <returns>성공여부</returns>
        public override bool AddInitial(ISimEntity entity, Time startTime, bool force)
        {
            if (!CanEnter())
            {
                ModelContext.Current.ErrorLister.Write(ErrorType.Error, Strings.CAT_SIM_EQUIPMENT,
                    string.Format(Strings.ERROR_ADDINITIAL_FAIL_ENTER, (entity as IHandlingBatch).Sample.LotID));
                return false;
            }

            // AddInitial does a real, registering Processing run. It fails unless force is set or
            // the last unload is not in the past.
            _entity = entity;
            Time curTime = Processing(_entity, startTime, force);
            return force || curTime >= AoFactory.Current.Now;
        }
        
        #region AoProcess Override

        /// <summary>
        /// Loading시 현재 상태가 Entry가 불가능하기 때문에 processing이후에 doit을 다시 할 수 있도록 뚫는다.
        /// </summary>
        protected override void onEntityIn()
        {
            // Entry is closed while this entity is being placed. Processing or the chamber timer
            // reopens it.
            this._entryClear = false;

            // Notify
            OnEnter();

            // 처리
            Processing(_entity, Engine.Now);

            // Notify
            OnEntered();
        }

        #region Worktime Calculate

        /// <summary>
        /// One step of the loading timeline. Fence is the time up to which the section holds, and
        /// Number is how many chambers are free to take units before it.
        /// </summary>
        public class SectionInfo
        {
            public Time Fence;
            public int  Number;

        }

        /// <summary>
        /// Splits the time from inTime into sections, each ending at a fence where the set of free
        /// chambers changes. A fence comes from a chamber becoming free (after its queued work and
        /// any setup) or from the start or end of a HardStop or ShiftForward PM. Example: with
        /// inTime 0 and chambers free at 0, 0 and 30, the first fence is 30 and the first section
        /// is {Fence 30, Number 2}. If no chamber frees after inTime, one open section {MaxValue,
        /// all chambers} is returned.
        /// </summary>
        protected SectionInfo[] GetLoadingSections(Time inTime, ISet<string> needSetupChambers, Time setupTime, Dictionary<string, AoScheduleItem> scheduleStartItems)
        {
            var chambers = this.LoadingChambersValue;
            int chamberCount = chambers.Length;
            List<SectionInfo> results = new List<SectionInfo>(chambers.Length);

            Time fence = Time.MaxValue;

            // first fence를 잡는다.
            for (int i = 0; i < chamberCount; ++i)
            {
                var chamber = chambers[i];
                // The time a chamber is free is never earlier than inTime. A chamber in the setup
                // set also gets its own setup time, or the shared setupTime when it has none.
                var chamberTime = chamber.GetAvailableTime(false);

                if (inTime > chamberTime)
                    chamberTime = inTime;

                // Setup 동작이 할당된 경우
                if (needSetupChambers != null && needSetupChambers.Contains(chamber.Label) && chamberTime >= inTime)
                    chamberTime += chamber.SetupTime > Time.Zero ? chamber.SetupTime : setupTime;

                AoScheduleItem item;

                if (scheduleStartItems.TryGetValue(chamber.Label, out item))
                {
                    PMSchedule scheduleInfo = item.Tag as PMSchedule;
                    
                    // PM start Time is after inTime
                    if(scheduleInfo.ScheduleType == DownScheduleType.HardStop || scheduleInfo.ScheduleType == DownScheduleType.ShiftForward)
                    {
                        if((Time)scheduleInfo.StartTime > inTime)
                        {
                            // Check StartDateTime
                            fence = Time.Min(fence, scheduleInfo.StartTime);
                        }
                        else if((Time)scheduleInfo.StartTime == chamberTime)
                        {
                            chamber.PM = scheduleInfo;
                            chamberTime = scheduleInfo.EndTime;
                        }
                    }
                }


                if (chamberTime > inTime)
                    fence = Time.Min(fence, chamberTime);
            }

            // 연산된 fence에 대해서 배열을 생성한다.
            if (fence > inTime)
            {
                // Walks fence by fence. Each pass counts the chambers free before the current
                // fence and collects the earliest later time as the next fence. The loop ends when
                // no later time is found, so assigned stays equal to fence.
                while (true)
                {
                    int chamberCnt = 0;
                    var assigned = Time.MaxValue;

                    for (int i = 0; i < chamberCount; ++i)
                    {
                        var chamber = chambers[i];
                        var chamberTime = chamber.GetAvailableTime(false);

                        if (inTime > chamberTime)
                            chamberTime = inTime;

                        // Setup 동작이 할당된 경우
                        if (needSetupChambers != null && needSetupChambers.Contains(chamber.Label) && chamberTime >= inTime)
                            chamberTime += chamber.SetupTime > Time.Zero ? chamber.SetupTime : setupTime;

                        AoScheduleItem item;

                        if (scheduleStartItems.TryGetValue(chamber.Label, out item))
                        {
                            PMSchedule scheduleInfo = item.Tag as PMSchedule;

                            if (scheduleInfo.ScheduleType == DownScheduleType.HardStop || scheduleInfo.ScheduleType == DownScheduleType.ShiftForward)
                            {
                                if ((Time)scheduleInfo.StartTime == fence)
                                    assigned = Time.Min((Time)scheduleInfo.EndTime, assigned);
                                else if ((Time)scheduleInfo.StartTime > fence)
                                    assigned = Time.Min((Time)scheduleInfo.StartTime, assigned);
                                else if ((Time)scheduleInfo.StartTime < fence && (Time)scheduleInfo.EndTime >= fence) //fence가 inTime인 경우 대비한 추가
                                    chamberTime = scheduleInfo.EndTime;
                            }
                        }


                        if (chamberTime < fence)
                        {
                            ++chamberCnt;
                        }
                        else
                        {
                            if (chamberTime > fence)
                                assigned = Time.Min(chamberTime, assigned);
                        }
                    }

                    // A section is recorded only when at least one chamber is free before its
                    // fence. Fences where every chamber is still busy add no entry.
                    if (chamberCnt > 0 && chamberCnt <= chamberCount)
                    {
                        results.Add(new SectionInfo() { Fence = fence, Number = chamberCnt });
                    }

                    // If no chamber or PM gives a time after the fence, assigned stays MaxValue
                    // only when fence is already MaxValue. Otherwise fence moves forward, so the
                    // loop always reaches a stop.
                    if (fence == assigned)
                        break;

                    fence = assigned;
                }
            }
            else
            {
                // 다음 Fence가 없는 상태이다.
                results.Add(new SectionInfo() { Fence = Time.MaxValue, Number = chamberCount });
            }

            return results.ToArray();
        }

        #endregion
        #endregion


        #region Reserved Worktime Info

        /// <summary>
        /// Sets the loading chamber count before calling OnTactTime, so the tact can depend on it.
        /// The result is then divided by Performance. Example: tact 60 at performance 0.5 gives
        /// 120.
        /// </summary>
        private Time GetTactTime(int chamgerCout)
        {
            this.LoadingChambersCountValue = chamgerCout;

            TactTimeValue = this.OnTactTime();

            var performance = (float) Performance;

            TactTimeValue /= performance;
            return TactTimeValue;
        }
        
        /// <summary>
        /// Loading시 율을 고려한 공정시간을 계산한 후에 Reserved 정보를 연산하여 EntityInfo객체를 생성한다.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        protected virtual Time Processing(ISimEntity entity, Time inTime, bool force = false, bool isReal = true)
        {
            _entity = entity;
            Time curTime = Engine.Now; // 현재의 시간. 좀더 명목상.
            // A zero inTime means "now". Callers pass Time.Zero to load at the current time.
            if (inTime == Time.Zero)
                inTime = curTime;

            int n = this.OnUnitsInEntity();
            // What-if runs (isReal false) ignore setup and wait-setup, so their prediction assumes
            // no setup delay.
            bool isNeedSetup = isReal ? this.OnNeedSetup() : false;
            var setupTime = isReal ? this.OnSetupTime() : Time.Zero;
            var waitSetupTime = isReal ? this.OnWaitSetupTime() : Time.Zero;
            var loadingTime = this.OnLoadingTime();
            var unloadingTime = this.OnUnloadingTime();

            SetupTimeValue = setupTime;
            WaitSetupTimeValue = waitSetupTime;
            LoadingTimeValue = loadingTime;
            UnloadingTimeValue = unloadingTime;

            bool isWaitMode = WaitSetupTimeValue != Time.Zero;

            this.LoadingChambersValue = this.OnLoadableChambers();
            ISet<string> chambers = null;
            if (isNeedSetup)
                chambers = this.OnNeedSetupChambers();

            // Units can start only after the loading time has passed from entry.
            Time loadingStart = inTime + LoadingTimeValue;
            Time firstUnload = Time.Zero;
            Time lastTime = Time.Zero;
            Time lastTimeUnload = Time.Zero;
            // The shared setup delay is setup plus wait-setup. It is used for any chamber that
            // carries no setup time of its own.
            Time SetupWaitTime0 = SetupTimeValue + WaitSetupTimeValue;
            var chambersInfo = LoadingChambersValue;
            var downParent = (this.Parent as AoEquipment);
            var scheduleStartItems = downParent.DownManager.GetNextStartSchedItemByParallelChamber();
            SectionInfo[] sections = GetLoadingSections(inTime, chambers, SetupWaitTime0, scheduleStartItems);

            int chamberCount = chambersInfo.Length;
            int sectionCount = sections.Length;
            Time[] chamberOuttime = new Time[chamberCount];
            int[] assignedUnits = new int[chamberCount];
            bool isUseSetup = false;
            Time maxSetupTime = Time.Zero;
            int assignCount = 0;

            var expectedChamber = new List<SectionInfo>();

            try
            {
                // fence별로 Assign 시간을 찾으면서 방출시점을 연산한다.
                for (int k = 0; k < sectionCount && assignCount < n; ++k)
                {
                    var fence = sections[k].Fence;
                    var assign = sections[k].Number;
                    expectedChamber.Clear();
                    
                    for (int i = 0; i < chamberCount; ++i)
                    {
                        var chamber = chambersInfo[i];
                        var chamberTime = chamber.GetAvailableTime(true);

                        if (chamberTime < chamberOuttime[i])
                            chamberTime = chamberOuttime[i];

                        if (loadingStart > chamberTime)
                            chamberTime = loadingStart;

                        if (isNeedSetup && chambers != null && chambers.Contains(chamber.Label))
                        {
                            var setupTm = chamber.SetupTime > Time.Zero ? chamber.SetupTime : SetupWaitTime0;
                            // Keeps the smallest per-chamber setup time seen. Its first value is
                            // taken as-is because maxSetupTime starts at zero.
                            maxSetupTime = maxSetupTime > Time.Zero ? Time.Min(setupTm, maxSetupTime) : setupTm;

                            // Setup is added only when the chamber is free by the time loading
                            // starts. A chamber still busy after that point does not get the extra
                            // delay here.
                            if (loadingStart >= chamberTime)
                            {
                                // SetupWaitTime이 있는 경우에 한 챔버에 대해서는 1번은 SetupWaiTime만큼 Delay 발생하고 이후에는 SetupTime만큼 딜레이 발생한다.
                                if (!isUseSetup)
                                    isUseSetup = true;

                                chamberTime += setupTm;
                            }
                        }

                        expectedChamber.Add(new SectionInfo() { Fence = chamberTime, Number = i });
                    }

                    // Tact is worked out for the number of chambers in this section, so the
                    // per-unit time can differ between sections.
                    var tactTime = GetTactTime(assign);

                    #region Assigned Chamber :: fence or nextFence

                    int assignedCnt;
                    // Repeats round-robin over the chambers until all units are placed or every
                    // chamber has hit the fence or a PM in this section. Each pass places at most
                    // one unit per chamber.
                    do
                    {
                        assignedCnt = 0;
                        // The sort is by each chamber's expected free time, so the earliest free
                        // chamber takes the next unit. The ReferenceEquals check returns 0 when an
                        // item is compared with itself.
                        expectedChamber.Sort(delegate(SectionInfo p1, SectionInfo p2)
                        {
                            return ReferenceEquals(p1, p2) ? 0 : p1.Fence.CompareTo(p2.Fence);
                        });

                        foreach (var exp in expectedChamber)
                        {
                            var i = exp.Number;
                            var chamber = chambersInfo[i];
                            var chamberTime = chamber.GetAvailableTime(true);
                            bool isSetup = isNeedSetup && chambers != null && chambers.Contains(chamber.Label);
                            Time setupTm = chamber.SetupTime > Time.Zero ? chamber.SetupTime : SetupWaitTime0;

                            if (chamberTime < loadingStart)
                                chamberTime = loadingStart;

                            if (isSetup && loadingStart <= chamberTime)
                                chamberTime += setupTm;

                            if(chamberTime < chamberOuttime[i])
                                chamberTime = chamberOuttime[i];

                            #region Check Down Schedule
                            // Reservationed Chamber
                            AoScheduleItem foundScedule;
                            if (scheduleStartItems != null && scheduleStartItems.TryGetValue(chamber.Label, out foundScedule))
                            {
                                PMSchedule chamberSchedule = foundScedule.Tag as PMSchedule;

                                if (chamberSchedule.ScheduleType == DownScheduleType.HardStop || chamberSchedule.ScheduleType == DownScheduleType.ShiftForward) // Don't reserve
                                {
                                    Time calcTime = (loadingStart >= chamberTime) ? loadingStart : chamberTime;
                                    // If the next unit would overlap a HardStop or ShiftForward PM
                                    // window, in a real run the units placed so far on this chamber
                                    // are reserved at once and the chamber is marked with the PM.
                                    // The chamber's count is then cleared, so it takes no more units
                                    // in this section.
                                    if ((calcTime + tactTime) > ((Time)chamberSchedule.StartTime) && calcTime < ((Time)chamberSchedule.EndTime))
                                    {
                                        if (isReal)
                                            ReserveChamberWorkInfo(entity, chambers, chamber, loadingStart, SetupWaitTime0, chamberOuttime[i], assignedUnits[i]);

                                        assignedUnits[i] = 0;

                                        // DownSchedule 예약
                                        if (isReal)
                                            chamber.PM = chamberSchedule;

                                        assignedCnt++;
                                        continue;
                                    }
                                }
                            }
                            #endregion

                            // Already Assigned by PM
                            if (chamberTime >= fence)
                            {
                                assignedCnt++;
                                continue;
                            }

                            
                            // 할당되어있는 시간에 Loading처리를 계산한다.
                            Time startTime = chamberOuttime[i];
                            if (startTime < loadingStart)
                                startTime = loadingStart;
                            if (startTime < chamberTime)
                                startTime = chamberTime;

                            // Each unit takes one tact on its chamber. Example: start 100 and tact
                            // 40 give out time 140, and the next unit on that chamber starts at
                            // 140.
                            Time outtime = startTime + tactTime;

                            assignCount++;
                            assignedUnits[i] += 1;
                            chamberOuttime[i] = outtime;

                            // firstUnload uses zero to mean "unset", so the smallest out time
                            // across all chambers wins.
                            if (firstUnload == Time.Zero)
                                firstUnload = outtime;
                            else
                                firstUnload = Time.Min(firstUnload, outtime);

                            // The last-loaded unit is the one with the latest start. Its out time
                            // becomes the last unload, before the unloading time is added.
                            if (lastTime < startTime)
                            {
                                lastTime = startTime;
                                lastTimeUnload = outtime;
                            }

                            if (assignCount >= n)
                                break;
                        }
                    } while (assignCount < n && assignedCnt != chamberCount);

                    #endregion
                }

                // When setup was needed but no chamber actually added setup time, the whole entity
                // is treated as having no setup or wait. Otherwise the entity's setup time is the
                // smallest chamber setup seen.
                if (isNeedSetup)
                {
                    // Processing Chamber의 Setup유무에 따라서 원인 Module의 Propercessing에서 사용될 Setup 시간을 부여한다.
                    if (isUseSetup) // 설비 하위 모듈 Setup을 고려했음으로 기존 처럼 1개의 Chamber에 setup발생으로 설비 setup 체크를 못함. SubModule의 setup 값을 기입할것.
                        SetupTimeValue = maxSetupTime;
                    else
                    {
                        // Setup이 필요하지만 SetupWait 로 처리되는 경우이다.
                        isNeedSetup = false;
                        isWaitMode = false;
                        SetupTimeValue = Time.Zero;
                        WaitSetupTimeValue = Time.Zero;
                    }
                }

                lastTimeUnload += UnloadingTimeValue;

                // A last unload already in the past is returned without registering the entity,
                // unless force is set. With force, the time is clamped to now.
                if (lastTimeUnload < curTime)
                {
                    if (!isReal)
                        return lastTimeUnload;

                    if (!force)
                        return lastTimeUnload;
                    else
                        lastTimeUnload = curTime;
                }

                // BreakDown이나 PM으로 인해 SetOutTime에 변경되어 전달된 값은 체크하지 않도록 해서 EntityInfo에서 할당되도록 강제한다.
                EntityInfo2 foundEntity = new EntityInfo2(_entity, inTime, WaitSetupTimeValue, SetupTimeValue, TactTimeValue, n, LoadingTimeValue, firstUnload - loadingStart, lastTime - loadingStart, lastTimeUnload - loadingStart);
                
                if (!isReal)
                    return foundEntity.GetEventTime(ProcessStates.LastUnloading);

                // 설비의 Loading 가능한 CHamber의 State를 변경한다.
                for (int i = 0; i < chamberCount; ++i)
                {
                    var chamber = chambersInfo[i];

                    // Down 상태의 chamber인 경우
                    if (chamberOuttime[i] < curTime)
                    {
                        chamber.TimeToLive = Time.Max(chamber.TimeToLive, chamberOuttime[i]);
                        continue;
                    }

                    // 예약에 할당되어 있는 개수.
                    if (assignedUnits[i] == 0)
                        continue;

                    // 설비에 할당되어 있는 각 Chamber 의 작업정보를 최신화 한다.
                    ReserveChamberWorkInfo(entity, chambers, chamber, loadingStart, SetupWaitTime0, chamberOuttime[i], assignedUnits[i]);
                }

                foundEntity.LastTime = curTime;

                // Both timers are reset before the entity is added. They are then rescheduled from
                // the new content and chamber lists.
                OutTimer.Reset();
                ChamberTimer.Reset();

                var nextOut = GetNextOutTime();
                ContentList.Add(foundEntity);

                OnEntityStateChanged(foundEntity);
                foundEntity.SetupNextEvent();
                // Moves past any states whose event time has already passed, so the entity starts
                // in its current state. It stops at LastUnloading, which is the final state.
                while (foundEntity.RemainTime <= Time.Zero)
                {
                    if (foundEntity.State == ProcessStates.LastUnloading)
                        break;

                    OnEntityStateChanged(foundEntity);
                    foundEntity.SetupNextEvent();
                }

                // The new entity becomes the next to leave when it finishes before the current
                // next out. Its index is the last in ContentList.
                if (foundEntity.RemainTime < nextOut)
                {
                    nextOut = foundEntity.RemainTime;
                    NextOut = ContentList.Count - 1;
                }

                if (nextOut != Time.Infinity)
                {
                    // A negative delay is reported through FactoryEvents. If the handler marks it
                    // handled, the exception is rethrown. Otherwise the timer fires at once.
                    if (Time.Zero > nextOut)
                    {
                        try
                        {
                            throw ExceptionUtils.GetInvalidOperationException(
                                ExceptionType.InvalidTimeout,
                                this.Parent as AoEquipment,
                                 entity,
                                this.NowDT);
                        }
                        catch (Exception err)
                        {
                            bool isHandled = true;
                            FactoryEvents.Instance.OnException(err, ref isHandled);

                            if (isHandled == true)
                                throw;
                            else
                                nextOut = Time.Zero;
                        }
                    }
                    OutTimer.Restart(nextOut);
                }

                var chamberTimer = GetNextChamberTime();
                // Entry is reopened when any chamber is empty or already free by now. Otherwise it
                // stays closed until changeChamberState reopens it.
                if (!_entryClear)
                {
                    foreach (var item in this.Chambers)
                    {
                        if (item.Current == null || item.GetAvailableTime(false) <= curTime)
                        {
                            this._entryClear = true;
                            break;
                        }
                    }
                }

                if (chamberTimer != Time.Infinity)
                    ChamberTimer.Restart(chamberTimer);

                // The state is reported only when processing takes longer than the unloading time
                // alone. WAIT takes priority over SETUP, which takes priority over BUSY.
                if ((lastTimeUnload - curTime) > unloadingTime)
                    OnLoadingStateChanged(isWaitMode ? LoadingStates.WAIT : isNeedSetup ? LoadingStates.SETUP : LoadingStates.BUSY);

                UpdateStats();
                return lastTimeUnload;
            }
            finally
            {
                // What-if runs leave the per-chamber out times for GetChambersUnloadingTime. The
                // array index matches LoadingChambersValue.
                if (!isReal)
                    _virtualOuttimes = chamberOuttime;

                // Reserve에서 SetupTime은 ContentList => EntityInfo2에만 복사된다
                ResetChamberSetupTime();
            }
        }

        /// <summary>
        /// 개별 챔버에 대해서 할당되는 작업 정보를 업데이트 한다.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="entity"></param>
        /// <param name="fl"></param>
        /// <param name="ot"></param>
        /// <param name="unit"></param>
        private void ReserveChamberWorkInfo(ISimEntity entity, ISet<string> setupChambers, ChamberInfo c, Time fl, Time st, Time ot, int unit)
        {
            var setupStTime = Time.Zero;
            var setupEdTime = Time.Zero;

            var chamberTime = c.GetAvailableTime(true);
            if (chamberTime < fl)
                chamberTime = fl;
            // Setup을 체크
            if (setupChambers != null && setupChambers.Contains(c.Label))
            {
                Time _setupEdTime = c.SetupTime > Time.Zero ? c.SetupTime : st;

                // setup start/end time은 SubModule Equip의 isNeedSetup, NeedSetupChambers 핸들러 함수로 체크
                if ((chamberTime + _setupEdTime) >= fl)
                {
                    setupStTime = chamberTime;
                    setupEdTime = chamberTime + _setupEdTime;
                    // The label is removed from the caller's set, so a chamber is set up at most
                    // once per entity. This holds even when it is reserved twice, once before a PM
                    // and once after.
                    setupChambers.Remove(c.Label);
                }
            }
            // Work starts after setup ends, or when the chamber is free if there is no setup.
            Time StartTime = Time.Max(chamberTime, setupEdTime);

            c.Reserve(entity, StartTime, ot, unit, setupStTime, setupEdTime);
            // Any PM mark from the section pass is cleared once the work is reserved.
            if (c.PM != null)
                c.PM = null;
        }

        /// <summary>
        /// Enter된 개수만큼의 상태별로 Entry 이벤트를 반복 발생시킨다. 그래서 패키지의 수만큼 호출될 수 있다. 서브클래스에서 약간 핸들하는 것은 가능하지만 중복 실행을 못하게 하기 위해서는
        /// base의 기능을 수행하여야 한다.
        /// </summary>
        /// <param name="state"></param>
        protected override void OnLoadingStateChanged(LoadingStates state)
        {
            Time now = Engine.Now;

            foreach (var chamber in this.LoadingChambersValue)
            {
                if (chamber.Active && chamber.Current != null && this._entity == chamber.Current)
                {
                    if(chamber.SetupStartTime == now)
                    {
                        chamber.State = LoadingStates.SETUP;
                    }
                    else
                    {
                        chamber.State = LoadingStates.BUSY;
                    }
                    this.OnChamberEntityLoading(chamber, _entity as IHandlingBatch, chamber.State);
                }
            }

            base.OnLoadingStateChanged(state);
        }

        /// <summary>
        /// 할당후 SetupTime 초기화
        /// </summary>
        private void ResetChamberSetupTime()
        {
            foreach (var x in this.LoadingChambersValue)
                x.SetSetupTime(Time.Zero);
        }
        /// <summary>
        /// 챔버중에 가장 진입 시점이 빠른 것을 찾아낸다.
        /// </summary>
        /// <returns></returns>
        private Time GetNextChamberTime()
        {
            Time chamberTime = Time.MaxValue; // chamber 가 진행 된 시간.

            var curTime = Engine.Now;
            foreach (var chamber in _chambers)
            {
                var startTme = chamber.GetEventTime(curTime, true);
                if (startTme > Time.Zero && chamberTime > startTme)
                    chamberTime = startTme;
            }

            if (chamberTime == Time.MaxValue)
                return Time.Infinity;

            chamberTime = FixTime(chamberTime);
            return chamberTime >= curTime ? chamberTime - curTime : Time.Infinity;
        }

        protected override void onEntityOut()
        {
            // Each out event moves the entity one state forward. Only LastUnloading removes it and
            // passes it to Output.
            EntityInfo2 info = (EntityInfo2)ContentList[NextOut];
            OnEntityStateChanged(info);

            _entity = info.Entity;
            if (info.State == ProcessStates.LastUnloading)
            {
                ContentList.RemoveAt(NextOut);
                OnExit();
                UpdateStats();

                Output.Take(_entity);

                Time sched = GetNextOutTime();
                if (sched != Time.Infinity)
                {
                    OutTimer.Restart(sched);
                }
                else
                {
                    base.OnLoadingStateChanged(LoadingStates.IDLE);
                }
            }
            else
            {
                bool state = info.State == ProcessStates.StartSetup;
                bool state1 = info.State == ProcessStates.EndSetup;
                UpdateStats();
                info.SetupNextEvent();
                // A state due at the same instant is handled at once, so no zero-length timer
                // event is scheduled.
                if (info.RemainTime == Time.Zero && info.State != ProcessStates.LastUnloading)
                {
                    OnEntityStateChanged(info);
                    info.SetupNextEvent();
                }

                Time sched = GetNextOutTime();
                OutTimer.Restart(sched);

                if (state)
                {
                    base.OnLoadingStateChanged(LoadingStates.SETUP);
                }
                else if (state1)
                {
                    base.OnLoadingStateChanged(LoadingStates.BUSY);
                }
            }
        }
        #endregion

        #region 설비 가동 가능한 시간 체크

        /// <summary>
        /// AO묶음에서 사용되는 핸들러 메소드이다. 입고의 진입시간을 리턴한다.
        /// </summary>
        /// <returns></returns>
        public override Time GetNextInTime()
        {
            // Returns the delay until the earliest chamber becomes free. It returns zero when
            // entry is open or no future free time exists.
            if (this.IsEntryOpen())
                return Time.Zero;

            var availableTime = Time.MaxValue; // chamber 가 진행 된 시간.
            var curTime = Engine.Now;
            for (int i = 0; i < _chambers.Length; ++i)
            {
                var enTime = _chambers[i].GetAvailableTime(false);
                if (enTime > Time.Zero && availableTime > enTime)
                    availableTime = enTime;
            }

            if (availableTime != Time.MaxValue && availableTime >= curTime)
                return availableTime - curTime;

            return Time.Zero;
        }

        /// <summary>
        /// 현재 진행중인 챔버에 대해서 챔버가 작업을 완료하는데 필요한 잔여시간을 알려준다.
        /// </summary>
        /// <param name="chamber">챔버 label</param>
        /// <returns></returns>
        public Time GetRemainTimeToEnd(string chamber)
        {
            foreach (var c in _chambers)
            {
                if (c.Label == chamber)
                {
                    return c.GetAvailableTime(false) > this.Now ? c.GetAvailableTime(false) - this.Now : Time.Zero;
                }
            }

            // MinValue means the label matches no chamber. Zero means the chamber is already free.
            return Time.MinValue;
        }

        #region ReservationHandlers
        /// <summary>
        /// What-if query. It swaps in the entity and runs Processing without registering it, then
        /// restores the previous _entity. The result is MinValue when the parent is not an
        /// AoEquipment.
        /// </summary>
        public override Time GetUnloadingTime(ISimEntity entity, DateTime inTime)
        {
            ISimEntity prevEnt = _entity;
            _entity = entity;
            Time rtnVal = Time.MinValue;

            AoEquipment aoEquipment = this.Parent as AoEquipment;
            if (aoEquipment != null)
            {
                aoEquipment.CurrentProcTime = aoEquipment.GetProcessTime(entity as IHandlingBatch);
                rtnVal = Processing(_entity, inTime, false, false);
            }
            _entity = prevEnt;

            return rtnVal;
        }

        /// <summary>
        /// Per-chamber what-if out times. The array left by Processing is read by index against
        /// LoadingChambersValue and then cleared. A label repeated in the loadable list keeps only
        /// its first value.
        /// </summary>
        public Dictionary<string, Time> GetChambersUnloadingTime(ISimEntity entity, DateTime inTime)
        {
            ISimEntity prevEnt = _entity;
            _entity = entity;

            AoEquipment aoEquipment = this.Parent as AoEquipment;
            Dictionary<string, Time> rtnVal = new Dictionary<string, Time>();
            if (aoEquipment != null)
            {
                aoEquipment.CurrentProcTime = aoEquipment.GetProcessTime(entity as IHandlingBatch);
                Processing(_entity, inTime, false, false);

                var loadableChambers = this.LoadingChambersValue;
                for (int i = 0; i < loadableChambers.Length; i++)
                {
                    var currentChamber = loadableChambers[i];
                    if (!rtnVal.TryGetValue(currentChamber.Label, out _))
                    {
                        rtnVal.Add(currentChamber.Label, this._virtualOuttimes[i]);
                    }
                }
                this._virtualOuttimes = null;
            }
            _entity = prevEnt;

            return rtnVal;
        }
        #endregion
        #endregion
        private Time[] _virtualOuttimes;
        protected class EntityInfo2 : EntityInfo
        {
            public Time LoadingTime;
            public Time FU;
            public Time LL;
            public Time LU;
            public EntityInfo2(Alrizo.Simulation.Engine.ISimEntity entity, Alrizo.Simulation.Engine.Time inTime, Alrizo.Simulation.Engine.Time waitSetupTime, Alrizo.Simulation.Engine.Time setupTime, Alrizo.Simulation.Engine.Time tactTime, int numOfUnits, Alrizo.Simulation.Engine.Time loadingTime, Alrizo.Simulation.Engine.Time fu, Alrizo.Simulation.Engine.Time ll, Alrizo.Simulation.Engine.Time lu)
                : base(entity, inTime, waitSetupTime, setupTime, tactTime, numOfUnits)
            {
                this.LoadingTime = loadingTime;

                FU = fu;
                LL = ll;
                LU = lu;
            }

            /// <summary>
            /// 현재 실행되는 이벤트에 대한 이벤트 시간을 얻어온다
            /// </summary>
            public override Time GetEventTime(ProcessStates state)
            {
                switch (state)
                {
                    case ProcessStates.StartSetup:
                        return InTime + WaitSetupTime;
                    case ProcessStates.EndSetup:
                        return InTime + WaitSetupTime + SetupTime;
                    case ProcessStates.FirstLoading:
                        return InTime + GetLoadingTime();
                    case ProcessStates.FirstUnloading:
                        return InTime + FU;
                    case ProcessStates.LastLoading:
                        return InTime + LL;
                    case ProcessStates.LastUnloading:
                        return InTime + LU;
                    default:
                        throw new ArgumentException(
                            string.Format(Strings.EXCEPTION_INVALID_ENTITY_STATE, state.ToString()));
                }
            }

            /// <summary>
            /// 호출되는 시간 기준으로 마지막 entity가 출력되기 위하여 남은 시간을 알려준다.
            /// </summary>
            /// <param name="now"></param>
            /// <returns></returns>
            public Time GetRemainTimeToUnload(Time now)
            {
                Time timeUnload = GetEventTime(ProcessStates.LastUnloading);
                return Time.Max(Time.Zero, timeUnload - now);
            }

            protected override Time GetLoadingTime()
            {
                return this.LoadingTime;
            }

            /// <summary>
            /// Unit 1 returns the first-unload offset, unit NumOfUnits-1 the last-load offset, and
            /// unit NumOfUnits the last-unload offset. These are offsets from the loading start,
            /// not per-unit tacts. When NumOfUnits is 1, the first check wins and FU is returned.
            /// </summary>
            public override Time GetTactTime(int n)
            {
                if (n == 1)
                    return FU;
                else if (n == NumOfUnits - 1)
                    return LL;
                else if (n == NumOfUnits)
                    return LU;
                return base.GetTactTime(n);
            }
        }
        /// <summary>
        /// 각 Chamber의 진입은 Chamber에 Setup이 필요에 의해 대기 하는 상태가 Wait이다. 진입과 Setup 대기가 동시에 발생하는 것으로 이해하면 된다. Setup이 필요하지 않은 경우는 항상 Wait 상테가 Setup으로 보고된다.
        /// 상태 이벤트를 받을때 state는 busy, setup, idle이 된다. busy는 window에 진입되어 작업이 진행중인 경우이고 setup은 배출 대기 상태이거나 setup 중인 경우, idle은 작업이 없는 경우가 된다.
        /// </summary>
        /// <param name="state"></param>
        public delegate void ChamberNotifyHandler(object sender, ChamberInfo chamber, ISimEntity toLoad, LoadingStates state);
        
        /// <summary>
        /// 설비에 loading되는 item이 각각의 module에 loading이 가능한 module의 label 리스ㅡ트를 가져온다.
        /// 1. null을 리턴하면 챔버의 모든 Label을 주는 것과 같다.
        /// 2. empty 배열을 리턴하면 챔버에 loading 불가.
        /// 
        /// loading 가능한 챔버 리스트는 설비의 invoke 상태에 의존성이 존재한다. overalp 가능 여부를 판단후에 다시 체크한다.
        /// </summary>
        public delegate string[] GetLoadableChambersHandler(object sender);

        /// <summary>
        /// 설비에 loading되는 item이 Setup이 필요한 module의 label 리스트 
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public delegate ISet<string> GetNeedSetupChamberHandler(object sender);
    }
}
