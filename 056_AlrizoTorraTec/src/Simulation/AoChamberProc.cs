using System;

using Alrizo.Simulation.Engine;
using Alrizo.Task.Execution;

namespace Alrizo.TorraTec.Simulation
{
    /// <summary>
    /// 두개의 Chamber를 가진 OBC 프로세서와 같이 
    /// 동시에 여러개의 유닛을 처리하는 역할을 할 수 있는 프로세서
    /// </summary>
    /// <seealso cref="Alrizo.TorraTec.Simulation.AoProcess" />
    public class AoChamberProc : AoProcess
    {
        #region Members

        /// <summary>
        /// Entry gate timer: while it runs, _entryClear is false and no new entity may enter.
        /// </summary>
        protected EventTimeout _inTimer;

        /// <summary>
        /// EQP의 수용력(capacity)
        /// </summary>
        private int _capacity = 1;  //Capacity of the Processing Chamber(Number of Slots in Each batch)
        /// <summary>
        /// EQP가 처리할 수 있는 capacity
        /// </summary>
        private int _availableCapacity = 1;  //Capacity of AvailableSlots in each

        /// <summary>
        /// Starts true so an idle chamber accepts its first entity at once.
        /// </summary>
        protected bool _entryClear = true;

        #endregion

        #region Properties

        #region - Capacity : Int32 - Capacity of the Processing Chamber.
        public override int Capacity
        {
            get { return _capacity; }
            set { _capacity = value; }
        }
        #endregion

        protected EventTimeout InTimer
        {
            get { return _inTimer; }
        }

        #endregion

        #region Extends :

        /// <summary>
        /// Initializes a new instance of the <see cref="AoChamberProc"/> class.
        /// </summary>
        /// <param name="co">The co.</param>
        /// <param name="capacity">The capacity.</param>
        public AoChamberProc(Coordinator co, int capacity)
            : base(co)
        {
            _capacity = capacity;

            // It is created with zero time and fires entryClear. Processing restarts it with the
            // actual remaining entry time.
            _inTimer = new EventTimeout(this, Time.Zero, entryClear);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AoChamberProc"/> class.
        /// </summary>
        /// <param name="ao">The ao.</param>
        /// <param name="capacity">The capacity.</param>
        public AoChamberProc(ActiveObject ao, int capacity)
            : this(ao.Engine, capacity)
        {
            ao.AddChild(this);
        }
        #endregion (생성자)


        /// <summary>
        /// 엔티티(HandlingBatch)가 처리될 수 있는지 판단합니다.
        /// </summary>
        /// <returns></returns>
        public override bool CanEnter()
        {
            // Entry needs three things together: the entry gate open, at least one free slot, and
            // no pending InMonitor event.
            if (_entryClear && _availableCapacity > 0 && !InMonitor.IsScheduled)
                return true;   //For CMP having multi anotherbath entities       
            return false;
        }

        /// <summary>
        /// 유틸리제이션 등을 기록합니다.
        /// </summary>
        public override void UpdateStats()
        {
            if (StatsEnabled)
                StatsUtilization.Add(_contents.Count > 0 ? 1 : 0);
        }

        /// <summary>
        /// 할당된 공간을 해제합니다.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            _inTimer.Dispose();
        }

        /// <summary>
        /// 입력시간을 만족하여 투입 가능 상태를 알림
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void entryClear(object sender, object args)
        {
            _entryClear = true;
            if (!Input.IsEntityReady()) OnLoadingStateChanged(IsProcessing() ? LoadingStates.IDLERUN : LoadingStates.IDLE);
            SetModified();
        }

        /// <summary>
        /// 진행중인 작업이 중지 됩니다.
        /// </summary>
        /// <param name="breakTime">The break time.</param>
        public override void Break(Time breakTime)
        {
            base.Break(breakTime);
            // A break pushes a pending entry clearance back by the break length. Example: 3 left
            // plus a break of 5 restarts at 8.
            if (_inTimer.IsScheduled) _inTimer.Restart(_inTimer.RestTime + breakTime);
        }

        /// <summary>
        /// EQP가 이미 load 되어 있는 경우 items를 리스트에 추가합니다.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="startTime"></param>
        /// <param name="force"></param>
        /// <returns>EQP에 해당 item 추가 성공 여부를 반환합니다.</returns>
        public override bool AddInitial(ISimEntity entity, Time startTime, bool force)
        {
            if (!CanEnter())
            {
                // A refused initial load is logged as a warning and returns false. Nothing is
                // changed.
                ModelContext.Current.ErrorLister.Write(DataActions.ErrorType.Warning, Strings.CAT_SIM_EQUIPMENT,
                    string.Format(Strings.ERROR_ADDINITIAL_FAIL_ENTER, (entity as IHandlingBatch).Sample.LotID));

                return false;
            }
                
            // The procresser is initially loaded
            _entity = entity;

            var now = Engine.Now;
            Time tacttime = OnTactTime() / Performance;
            Time setuptime = Time.Zero;
            Time waitsetuptime = Time.Zero;
            var unitsInEntity = OnUnitsInEntity();
            var processingTime = now - startTime;

            // If the elapsed time already covers all units, the entity is dropped unless forced.
            // Example: tact 2, units 3, elapsed 7 ≥ 6. A forced load runs with zero tact time.
            if (processingTime >= tacttime * unitsInEntity)
            {
                // startTime값이 tacttime * numUnits보다 큰 경우 강제 적재 여부에 따라 안함
                if (!force)
                    return false;
                // 강제 적재시 사용하는 EQP의 수율에 따라 tacttime이 변될 수 있으므로
                // 처리시간을 0으로 설정해 다시 계산하도록 하고, EQP의 현재 에이저 조건과 맞춰지도록 함.
                tacttime = Time.Zero;
            }

            // Closing the gate before Processing makes Processing compute and arm InTimer for this
            // entity.
            _entryClear = false;

            Processing(_entity, startTime, tacttime, setuptime, waitsetuptime, processingTime);

            return true;
        }

        #region Event

        /// <summary>
        /// 해당 EQP(AoProcess)에 Entity(HandlingBatch)가 들어옴.
        /// </summary>
        protected override void onEntityIn()
        {
            _entryClear = false;

            OnEnter();

            Time tacttime = OnTactTime() / Performance;
            Time setuptime = OnSetupTime();
            Time waitsetuptime = OnWaitSetupTime();

            Processing(_entity, Engine.Now, tacttime, setuptime, waitsetuptime, Time.Zero);

            OnEntered();
        }

        #endregion (Events)

        protected int GetNumOfLoad(ISimEntity entity, int numOfUnits, ref int nextAvailableCapacity)
        {
            var nextCapacity = Capacity;
            var capacity = nextAvailableCapacity;
            // The next free slot position wraps within Capacity, and 0 maps to Capacity. Example:
            // Capacity 4, available 3, units 6 give (3+6)%4=1. The load count is the ceiling of
            // 6/4, which is 2. Capacity must not be zero.
            nextAvailableCapacity = (capacity + numOfUnits) % nextCapacity;
            if (nextAvailableCapacity == 0)
                nextAvailableCapacity = nextCapacity;
            // The load count does not depend on the starting slot, only on numUnits and Capacity.
            return (numOfUnits + nextCapacity - 1) / nextCapacity;
        }
        protected Time GetRemainingTimeToUnload(int index)
        {
            var now = Engine.Now;
            // This returns the remaining unload time of the first content whose EndingIndex equals
            // index, or zero if none matches.
            foreach (EntityInfo2 ei in this.ContentList)
            {
                if (ei.EndingIndex == index)
                    return ei.GetRemainTimeToUnload(now);
            }
            return Time.Zero;
        }

        protected class EntityInfo2 : EntityInfo
        {
            public Time TactTime0;
            public int StartingIndex;
            public int EndingIndex;

            public EntityInfo2(ISimEntity entity, Time inTime, Time waitSetupTime, Time setupTime, Time tactTime, int numOfLoads, Time t0, int startingIndex, int endingIndex)
                : base(entity, inTime, waitSetupTime, setupTime, tactTime, numOfLoads)
            {
                this.TactTime0 = t0;
                this.StartingIndex = startingIndex;
                this.EndingIndex = endingIndex;
            }

            public Time GetRemainTimeToUnload(Time now)
            {
                var endTime = GetEventTime(ProcessStates.LastUnloading);
                return Time.Max(Time.Zero, endTime - now);
            }

            public override Time GetTactTime(int n)
            {
                // Even load counts add the offset TactTime0 taken from the preceding content.
                // Example: TactTime 3, TactTime0 1, n=2 gives 7, while n=3 gives 9.
                return (n % 2 == 0 ? TactTime0 : Time.Zero) + TactTime * n;
            }
        }

        protected virtual Time Processing(ISimEntity entity, Time inTime, Time tactTime, Time setupTime, Time waitSetupTime, Time processedTime, bool isReal = true)
        {
            if (isReal)
            {
                OutTimer.Reset();
                //InTimer는 공정에 하나이므로 Time Break에 타이머를 초기화하지 않음
                InTimer.Reset();
            }

            //타이머를 재시작할 때 진행 시각이 바뀔 수 있으므로
            //타이머를 재시작하기 전에 _entity값을 변경해야 한다.

            //CHANGING의 경우 결국 1개의 이벤트만 예약되는데 마지막 언로딩 시간을 해당 시점의 시간으로 저장하고 있음
            _entity = entity;

            var numUnits = OnUnitsInEntity();

            //numUnits가 1이면 prEntryClr가 ongoing 상태 일 때 RunIn 에서 나머지 처리 시간만 적재 된다.
            //하지만 numUnits가 1이 아니면 prEntryClr가 ongoing 상태 일 때 RunIn에서 처리 시간이 ( prTactTime * numUnits )
            //으로 적재 되기 때문에 아래 로직 적용
            if (numUnits == 1)
            {
                // Only single-unit entities have time already processed subtracted from the tact,
                // and the result is floored at zero.
                if (processedTime >= tactTime)
                {
                    tactTime = Time.Zero;
                }
                else
                {
                    tactTime -= processedTime;
                }
            }

            var oldTactTime = TactTimeValue;
            var oldSetupTime = SetupTimeValue;
            var oldWaitSetupTime = WaitSetupTimeValue;
            TactTimeValue = tactTime;
            SetupTimeValue = setupTime;
            WaitSetupTimeValue = waitSetupTime;

            bool prWaitSetup = WaitSetupTimeValue != Time.Zero;
            bool prSetup = SetupTimeValue != Time.Zero;

            //에러 확인 - posit으로 중복 처리하지 않도록 posit 인덱스를 조정함.
            //포지션을 구하기 전 개수를 구해야 함
            var prPosition = Capacity - _availableCapacity;

            var next = GetNextOutTime();

            var inTime2 = inTime;   //now 처리시간을 고려 복귀 시점 계산 시간 수정

            var availableCapacity = _availableCapacity;
            var numOfLoad = GetNumOfLoad(entity, numUnits, ref availableCapacity);
            if (isReal)
                _availableCapacity = availableCapacity;

            var capacity = Capacity;
            var postPosition = capacity - availableCapacity;

            // The new entity's offset is the unload time still left for the content that ended at
            // this entity's starting position.
            var info = new EntityInfo2(_entity, inTime2, WaitSetupTimeValue, SetupTimeValue, TactTimeValue, numOfLoad, GetRemainingTimeToUnload(prPosition), prPosition, postPosition);

            if (!isReal)
            {
                TactTimeValue = oldTactTime;
                SetupTimeValue = oldSetupTime;
                WaitSetupTimeValue = oldWaitSetupTime;
                return info.GetEventTime(ProcessStates.LastUnloading);
            }

            ContentList.Add(info);
            OnEntityStateChanged(info);
            info.SetupNextEvent();

            //LDR_Warming 공정처럼 AoChamberProcEQP(numUnits=9) 같이 사용될 때 tactTime = 0인데 si==info.TactTime이어서 다음 이벤트를 OnEntityOut에서 계산하는데 inTimer 때문에 다음 이벤트가 Schedule
            if (info.RemainTime == Time.Zero && info.State != ProcessStates.LastUnloading)
            {
                OnEntityStateChanged(info);
                info.SetupNextEvent();
            }

            // The out timer always targets the earliest pending event. NextOut then points to the
            // entity just added.
            if (info.RemainTime < next)
            {
                next = info.RemainTime;
                NextOut = ContentList.Count - 1;
            }

            if (next != Time.Infinity)
            {
                // A negative timeout is reported. If the handler suppresses the rethrow, the
                // timeout is clamped to zero and processing continues.
                if (Time.Zero > next)
                {
                    try
                    {
                        throw ExceptionUtils.GetInvalidOperationException(ExceptionType.InvalidTimeout, Parent as AoEquipment, entity, base.NowDT);
                    }
                    catch (Exception ex)
                    {
                        bool rethrow = true;
                        FactoryEvents.Instance.OnException(ex, ref rethrow);
                        if (rethrow)
                            throw;
                        next = Time.Zero;
                    }
                }
                OutTimer.Restart(next);
            }

            //CHANGING의 경우 결국 1개의 이벤트만 예약되는데 마지막 언로딩 시간을 해당 시점의 시간으로 저장하고 있음. 그래서 로직 추가
            if (!_entryClear)
            {
                // This is the time until the chamber accepts the next entity. Example: wait-setup
                // 1, setup 2, tact 3 and 2 loads give 9. With 4 already processed, InTimer
                // restarts at 5.
                var tt = info.WaitSetupTime + info.SetupTime + info.TactTime * numOfLoad;

                _entryClear = tt <= processedTime;
                if (!_entryClear)
                {
                    InTimer.Restart(tt - processedTime);
                }
                else if (processedTime > Time.Zero)
                {
                    //EntryClear로 설정하면서 InTimer가 동작하지 않았는데,
                    //Time Break의 진행하는 과정에서  OutTimer를 Reset 시키므로,
                    //InTimer의 동작과는 상관없이 OutTimer 동작시 EqpSync의 EnterEX가 제대로동작하지 못하는 현상이 발생함.
                    //즉, InList의 이전 아이템이 Loading 완료되었음에도 불구하고 InList 아이템 중 첫번째가 아닌 것이 투입되는 문제를 야기함.
                    //OutTimer의 Reset이 처리되고 나서, _entryClear를 호출할 필요가 있음.
                    InTimer.Restart(Time.Zero);
                }
            }

            // The loading state reflects the first non-empty phase: wait-setup, then setup, then
            // busy.
            if (prWaitSetup) OnLoadingStateChanged(LoadingStates.WAIT_SETUP);
            else if (prSetup) OnLoadingStateChanged(LoadingStates.SETUP);
            else OnLoadingStateChanged(LoadingStates.BUSY);

            UpdateStats();

            return info.GetEventTime(ProcessStates.LastUnloading);
        }

        #region Event

        /// <summary>
        /// 해당 EQP(AoProcess)에 Entity(HandlingBatch)가 나감.
        /// </summary>
        protected override void onEntityOut()
        {
            // NextOut was set when the timer was armed, so it must still index the entity due now.
            var info = (EntityInfo2)ContentList[NextOut];
            OnEntityStateChanged(info); //이벤트 먼저 발생

            _entity = info.Entity;

            if (info.State == ProcessStates.LastUnloading)
            {
                // The item is completely moved out of this object.
                // delete the old from _contentList
                ContentList.RemoveAt(NextOut);

                OnExit();  //Exited();

                UpdateStats();

                Output.Take(_entity);
                
                var nextoutTime = GetNextOutTime();
                // Infinity means nothing is left to unload, so the chamber reports IDLE instead of
                // rearming.
                if (nextoutTime != Time.Infinity)
                {
                    OutTimer.Restart(nextoutTime);
                }
                else
                {
                    OnLoadingStateChanged(LoadingStates.IDLE);
                }
            }
            else
            {
                // The state is captured before SetupNextEvent advances it. The loading-state
                // change depends on the state just finished.
                var prSetupStart = info.State == ProcessStates.StartSetup;
                bool prSetupEnd = info.State == ProcessStates.EndSetup;

                UpdateStats();

                info.SetupNextEvent();

                if (info.RemainTime == Time.Zero && info.State != ProcessStates.LastUnloading)
                {
                    OnEntityStateChanged(info);
                    info.SetupNextEvent();
                }

                var nextoutTime = GetNextOutTime();
                OutTimer.Restart(nextoutTime);

                if (prSetupStart)
                {
                    OnLoadingStateChanged(LoadingStates.SETUP);
                }
                else if (prSetupEnd)
                {
                    OnLoadingStateChanged(LoadingStates.BUSY);
                }
            }
        }
        #endregion (Events)

        /// <summary>
        /// 작업을 시작할 수 있는 시간을 반환합니다.
        /// </summary>
        /// <returns></returns>
        public override Time GetNextInTime()
        {
            var reval = Time.Zero;
            // An open entry means the chamber can take work now, so it returns zero.
            if (IsEntryOpen())
                return reval;
            if (_inTimer.IsActive || _inTimer.IsScheduled)
            {
                var time = _inTimer.RestTime;
                if (time > Time.Zero)
                    reval = time;
            }
            return reval;
        }

        public Time GetRemainTimeToEnd(ISimEntity entity, int position /* position of the batch, 0, 1, 2, ..*/)
        {
            var now = Engine.Now;
            foreach (EntityInfo2 ei in this.ContentList)
            {
                if (ei.Entity == entity)
                {
                    int startingIndex = ei.StartingIndex;
                    // A copy of StartingIndex is passed, so the stored EntityInfo2 is never
                    // modified by this query.
                    var numOfLoad = GetNumOfLoad(entity, position + 1, ref startingIndex);
                    return ei.InTime + ei.WaitSetupTime + ei.SetupTime + ei.GetTactTime(numOfLoad) - now;
                }
            }
            return Time.Zero;
        }

        public override Time GetUnloadingTime(ISimEntity entity, System.DateTime inTime)
        {
            // _entity is borrowed for the estimate and restored afterwards, so the actual current
            // entity is unchanged.
            var old = _entity;
            _entity = entity;
            var now = Engine.Now;
            Time nextOutTime = Time.MinValue;
            var eqp = Parent as AoEquipment;
            if (eqp != null)
            {
                // This sets CurrentProcTime on the parent equipment as a side effect, before the
                // tact time is read.
                eqp.CurrentProcTime = eqp.GetProcessTime(entity as IHandlingBatch);
                // The procresser is initially loaded
                Time tacttime = OnTactTime() / Performance;
                Time setuptime = Time.Zero;
                Time waitsetuptime = Time.Zero;
                var unitsInEntity = OnUnitsInEntity();

                Time processingTime = now - (Time)inTime;
                // A trial run (isReal false) returns the last-unloading time without adding
                // content or arming timers.
                nextOutTime = Processing(_entity, (Time)inTime, tacttime, setuptime, waitsetuptime, processingTime, false);
            }
                
            _entity = old;
            return nextOutTime;
        }
    }
}
