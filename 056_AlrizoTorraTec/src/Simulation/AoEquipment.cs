/*
 * Models one piece of equipment as an active simulation object wrapped around a Resource. Entities
 * arrive through Input into the loader, which tests CanEnter and calls OnLoad. They then pass into
 * the process objects chosen by the resource's SimType and leave through either a drain port or
 * the unloader, whose OnExit ends the task and routes the batch onward. The process objects pull
 * tact, flow, setup and unit-count values back from this class through delegates, and several of
 * those read CurrentProcTime, so SetupEqp must set it for an entity before the process asks. Setup
 * state is filled by PrepareSetup when a task starts and used on the SETUP and BUSY loading-state
 * changes, while open and close dates, down schedules and chamber PMs block or reopen entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

using Alrizo.DataActions;
using Alrizo.TorraTec.DataModel;
using Alrizo.Simulation.Engine;
using Alrizo.Simulation.EnterpriseLibrary;
using Alrizo.Task.Execution;

namespace Alrizo.TorraTec.Simulation
{
    /// <summary>
    /// Resource를 감싸는 ActiveObject 형태의 Equipment
    /// </summary>
    [FEBaseClass(Mandatory = false,
                 Root = "Simulation", IsTypeBinding = true,
                 Description = "DESC_FEBASE_AOEQUIPMENT")]
    [DebuggerDisplay("{EqpID,nq}")]
    public class AoEquipment : ActiveObject, ISecondResourceOwner, IEntityTrackable, IWeightPresetProvider
    {
        /// <summary>
        /// Values of the items of the equipment's down schedule (as PeriodSection).
        /// </summary>
        public const int SCHEDULE_ENTER = PeriodSection.SCHEDULE_ENTER;
        /// <summary>
        /// Mirrors PeriodSection.SCHEDULE_LEAVE, so schedule items built for PeriodSection can be
        /// compared against the equipment's constants without conversion.
        /// </summary>
        public const int SCHEDULE_LEAVE = PeriodSection.SCHEDULE_LEAVE;

        /// <summary>
        /// Dispatching buffers for this equipment. It may be null, so GetNextInBufferOutTime and
        /// IEntityTrackable.GetWips check it before reading Buffered, Queue or Queue2.
        /// </summary>
        internal DispatchingInfo DispatchingData;

        #region 필드들 - Entity, 포트 등 구성 요소들

        /// <summary>
        /// The wrapped Resource. EqpID, SimType, Utilization, open and close dates and the up/down
        /// state are all read from it, so it must be non-null from construction on.
        /// </summary>
        private Resource _target;

        private EqpDispatchInfo _dispatchInfo;

        /// <summary>
        /// Loader and unloader are created once in the constructor and mapped to Input and Output.
        /// SetProcesses connects every process between Loader.Output and either Unloader.Input or
        /// the drain port.
        /// </summary>
        private AoLoader _loader;
        private AoUnloader _unloader;

        private AoProcess[] _processes;

        /// <summary>
        /// Created only when miscController.UsesCustomOutPort is true. When present, process output
        /// goes here instead of to the unloader, and completion reaches OnDrainExit rather than
        /// OnEndProc.
        /// </summary>
        private DrainPort drainPort;

        private DownManager _downManager;

        #endregion

        private EquipmentInitiator initiator;
        private EqpDownControl downControl;
        private EqpSetupControl setupControl;
        private EqpProcessControl processController;
        private EqpEvents eventController;
        private EqpMisc miscController;
        private WipInitiator wipInitiator;
        private EntityControl router;

        private bool isDead;  // OpenDate 때문에 사용

        /// <summary>
        /// Holds the tool that was current before CurrentToolSettings was last replaced.
        /// PushSeizedTool fills it only when it is empty, and PopSeizedTool empties it, so it keeps
        /// the earliest tool not yet released by ReleaseTool.
        /// </summary>
        private ToolSettings _seizedTool;
        private ToolSettings _currentTool;
        private ToolSettings _reservedTool;

        private LoadInfo _lastPlan;

        protected bool isStarted;

        /// <summary>
        /// Batches routed by MoveNext before OnStart sets isStarted. OnStart replays them into the
        /// unloader through a zero-delay DoRunOut timeout, and DoRunOut then sets the list to null.
        /// </summary>
        private List<IHandlingBatch> outs;

        private List<ToolSettings> waitToolSettings;

        private List<SecondResource> waitSetupCrews;

        /// <summary>
        /// Simulation time at which _nextInOutTime was computed. OnEnter and OnEndProc reset it to
        /// null so that the next GetNextInBufferOutTime call recomputes instead of returning the
        /// cached pair.
        /// </summary>
        private Time? _nextInOutTimeCheck;
        private Tuple<Time, Time> _nextInOutTime;
        /// <summary>
        /// Set when a process enters SETUP and cleared on the following BUSY, so OnEndSetup runs
        /// only for processes that actually went through a setup.
        /// </summary>
        private bool setupStarted;

        /// <summary>
        /// Set only while WriteHistoryAfterBreak writes dummy BUSY records, so that
        /// CheckParallelChamberState's BUSY case compares chambers against the real batch instead
        /// of the dummy.
        /// </summary>
        private IHandlingBatch dummyOriginal;

        /// <summary>
        /// When false on BatchInline and Table equipment, tact and flow times are charged for one
        /// unit instead of the batch's unit size, and GetUnitCount reports the full size instead of
        /// 1.
        /// </summary>
        public bool UseProcessingTime { get; set; } = true;

        /// <summary>
        /// Entities recorded by AddAwaker after a failed dispatch. FailDispatch and SuccessDispatch
        /// clear it, and DispatchSkippable is true only while it is empty after a failure.
        /// </summary>
        public HashSet<ISimEntity> AwakeEntities { get; } = new HashSet<ISimEntity>();

        /// <summary>
        /// The construction order matters: the drain port must exist before SetProcesses wires the
        /// processes, because SetProcesses chooses between the drain port and the unloader by
        /// checking whether drainPort is null.
        /// </summary>
        public AoEquipment(Resource eqp, ActiveObject ao)
            :base(ao)
        {
            _target = eqp;
            _dispatchInfo = new EqpDispatchInfo(this);
            initiator = ServiceLocator.Resolve<EquipmentInitiator>(true);
            downControl = EqpDownControl.Instance;
            setupControl = EqpSetupControl.Instance;
            processController = EqpProcessControl.Instance;
            eventController = EqpEvents.Instance;
            miscController = EqpMisc.Instance;
            wipInitiator = ServiceLocator.Resolve<WipInitiator>(true);
            router = EntityControl.Instance;

            // Input and Output are the outer ports. Mapping them to the loader's input and the
            // unloader's output makes entities sent to the equipment reach the loader, and
            // entities leave from the unloader.
            Input = new Port(this);
            Output = new Port(this);
            _loader = NewLoader();
            _unloader = NewUnloader();
            Input.Map(_loader.Input);
            Output.Map(_unloader.Output);

            // With a custom out port, the drain port's HaveEntity callback becomes the completion
            // path, and OnDrainExit hands the batch to OnReallyDone.
            if(miscController.UsesCustomOutPort(this))
            {
                drainPort = new DrainPort(this);
                drainPort.HaveEntity = OnDrainExit;
            }

            // NewProcess is virtual and chooses process types by Target.SimType. It is called
            // after the loader and unloader exist because SetProcesses connects to them.
            SetProcesses(NewProcess());

            // If the open date is still in the future, the equipment starts dead. CanEnter then
            // refuses every entity until DoTimeToLive, scheduled in OnStart, clears the flag.
            if (FixTime(eqp.OpenDate) > NowDT)
            {
                isDead = true;
            }

            // BuildDownEvents runs last, after the equipment initializer, so the DownManager sees
            // a fully wired equipment when it registers the failure and PM sources.
            initiator.InitializeEquipment(this);

            BuildDownEvents();
        }

        #region 작동에 필요한 멤버변수들

        public Port Input { get; private set; }
        public Port Output { get; private set; }

        public AoFactory Factory { get { return (AoFactory)Parent; } }

        public AoLoader Loader { get { return _loader; } }

        public AoUnloader Unloader { get { return _unloader; } }

        public AoProcess[] Processes { get { return _processes; } }
        #endregion


        #region 외부에서 로직 변경이 용이하도록 만들어진 부분
        public Resource Target { get { return _target; } }

        public string EqpID { get { return _target.ResID; } }

        public IEntityDispatcher Dispatcher { get; set; }

        public DispatchingAgent DispatchingAgent { get; internal set; }

        #endregion

        #region SetupCrew 정보
        /// <summary>
        /// 셋업에 필요한 자원의 수
        /// </summary>
        public int RequiredCrews { get; set; }
        /// <summary>
        /// Setup Crew를 가져갔음.\n 
        /// ProcStartEvent가 발생하면서 받아왔거나,\n
        /// SetupTime = 0 일 때 가져갔음.
        /// </summary>
        public SecondResource SetupCrew { get; set; }
        #endregion

        #region Tool 및 Setup 정보들
        /// <summary>
        /// 사용가능한 Setup crew를 얻기까지 대기 시간 (초)
        /// </summary>
        public Time WaitSetupTime { get; protected set; }
        /// <summary>
        /// 장비를 setup할 때 사용할 Setup crew를 획득해놨음. 설비가 Setup 할 때 사용
        /// </summary>
        public SecondResource ReservedSetupCrew { get; set; }
        /// <summary>
        /// 현재 Eqp에서 사용되고 있는 Tool id
        /// </summary>
        public ToolSettings CurrentToolSettings
        {
            get { return _currentTool; }
            // The outgoing tool is pushed before being replaced, so it can still be released later
            // by ReleaseTool. If a seized tool is already waiting, PushSeizedTool keeps that older
            // one.
            set
            {
                PushSeizedTool();
                _currentTool = value;
            }
        }
        /// <summary>
        /// Tool이 필요한 로트가 Eqp로 할당됨과 동시에 Tool 점유
        /// </summary>
        public ToolSettings ReservedToolSettings
        {
            get { return _reservedTool; }
            set
            {
                 _reservedTool = value;
            }
        }

        /// <summary>
        /// 현재 Entity에 적용된 Setup 시간
        /// </summary>
        public Time SetupTime { get; protected set; }
        /// <summary>
        /// 현재 Entity에 적용된 Setup Crew 시간
        /// </summary>
        public Time SetupCrewTime { get; protected set; }

        public ProcTimeInfo CurrentProcTime { get; set; }

        /// <summary>
        /// Entity가 Eqp로 투입됨과 동시에 Setup 시간을 찾음.\n
        /// 그때 계산된 Setup 시간이 현재 Entity에 진행중인 작업과 다를 수 있기 때문에, \n
        /// 작업 시작 전 최종적으로 적용된 Setup시간을 기억함.
        /// </summary>
        public bool NeedSetup { get; internal set; }

        /// <summary>
        /// 현재 장비의 Setup이 끝났는지와 상관없이 Processing이 가능한지\n체크 ( Tool 사용중..? )
        /// </summary>
        public bool IsAvailable => CanEnter(null);

        /// <summary>
        /// True when any process reports IsProcessing. The single-process case is checked directly
        /// before falling back to the loop, which gives the same result.
        /// </summary>
        public bool IsProcessing
        {
            get
            {
                if (Processes.Length == 1)
                {
                    return Processes[0].IsProcessing();
                }
                for(int i = 0; i < Processes.Length; ++i)
                {
                    if (Processes[i].IsProcessing()) return true;
                }
                return false;
            }
        }

        public bool IsStartSetup => setupStarted;

        public LoadInfo LastPlan { get => _lastPlan; set => _lastPlan = value; }

        /// <summary>
        /// Both lists are created lazily on first access, so readers always get a non-null list
        /// even if nothing has been added.
        /// </summary>
        public List<ToolSettings> WaitToolSettings { get => waitToolSettings ?? (waitToolSettings = new List<ToolSettings>()); }
        public List<SecondResource> WaitSetupCrews { get => waitSetupCrews ?? (waitSetupCrews = new List<SecondResource>()); }

        #endregion

        public DownManager DownManager => _downManager;

        public EqpDispatchInfo EqpDispatchInfo => _dispatchInfo;

        /// <summary>
        /// 다음 Down이 Eqp에 도착하는 시간 체크함.
        /// </summary>
        /// <returns>다음 Down과 Now 간격. 다운이 끝난 경우에는 0</returns>
        public Time GetWaitDownTime()
        {
            // Takes the next down item that has not yet started. With no item the wait is
            // Time.MaxValue. A negative gap, such as an item time of 90 with Now at 100, means the
            // down has begun and is clamped to zero.
            var nextItem = DownManager.GetNextStartScheduleItem();

            Time waitTime = Time.MaxValue;
            if (nextItem != null)
            {
                waitTime = nextItem.EventTime - Now;
            }

            if(waitTime < Time.Zero) //다운 시작됨
            {
                waitTime = Time.Zero;
            }
            return waitTime;
        }


        #region 구동에 필요한 부분들
        /// <summary>
        /// Rewires the equipment to a new set of processes. Any previous processes have their
        /// callbacks cleared and their ports disconnected from the loader and from whichever output
        /// (drain port or unloader) was in use, before the new ones are connected.
        /// </summary>
        protected void SetProcesses(AoProcess[] procs)
        {
            if(_processes != null)
            {
                foreach(var proc in _processes)
                {
                    proc.Enter = null;
                    proc.LoadingStateChanged = null;
                    proc.EntityStateChanged = null;
                    proc.Exit = null;
                    Loader.Output.Disconnect(proc.Input);
                    if (drainPort != null)
                    {
                        proc.Output.Disconnect(drainPort);
                    }
                    else
                    {
                        proc.Output.Disconnect(Unloader.Input);
                    }
                }
            }

            // Every new process gets the equipment's handlers, its Performance set to
            // Target.Utilization, and input from Loader.Output. Exit is set to OnEndProc only when
            // there is no drain port, because with a drain port completion arrives through
            // OnDrainExit.
            foreach(var proc in procs)
            {
                proc.Enter = OnEnter;
                proc.Entered = OnEntered;
                proc.LoadingStateChanged = OnLoadingStateChanged;
                proc.EntityStateChanged = OnEntityStateChanged;
                if (drainPort == null)
                {
                    proc.Exit = OnEndProc;
                }
                proc.Performance = Target.Utilization;
                Loader.Output.Connect(proc.Input);
                if (drainPort != null)
                {
                    proc.Output.Connect(drainPort);
                }
                else
                {
                    proc.Output.Connect(Unloader.Input);
                }
            }

            _processes = procs;
        }

        /// <summary>
        /// The loader is of Custom type. Its TestInput delegate is the private CanEnter(object),
        /// which checks the loader's current entity, and Load runs OnLoad when an entity is
        /// admitted.
        /// </summary>
        protected virtual AoLoader NewLoader()
        {
            return new AoLoader(this)
            {
                Type = AoLoaderType.Custom,
                TestInput = CanEnter,
                Load = OnLoad,
            };
        }

        /// <summary>
        /// Unloader.Unload calls OnExit, which removes the front batch, ends its task and either
        /// unloads it through the controller or runs DoExit.
        /// </summary>
        protected virtual AoUnloader NewUnloader()
        {
            return new AoUnloader(this)
            {
                Type = AoUnloaderType.Custom,
                Unload = OnExit,   //모델의 커스트마이즈가 쉽도록 생성자에서 딜리게이트를 지정해줌
            };
        }

        /// <summary>
        /// Processes의 Factory method를 서브클래스에서 구현
        /// </summary>
        /// <returns></returns>
        protected virtual AoProcess[] NewProcess()
        {
            // Table, LotBatch, UnitBatch and any other unlisted type all get a single parallel
            // process of capacity 1. Inline and BatchInline get an inline process, Chamber a
            // chamber process, and ParallelChamber a multi-chamber process.
            AoProcess[] procs = null;
            switch(Target.SimType)
            {
                case SimEqpType.Table:
                case SimEqpType.LotBatch:
                case SimEqpType.UnitBatch:
                    procs = NewParallelProc(1);
                    break;
                case SimEqpType.Inline:
                case SimEqpType.BatchInline:
                    procs = NewInlineProc();
                    break;
                case SimEqpType.Chamber:
                    procs = NewChamberProc();
                    break;
                case SimEqpType.ParallelChamber:
                    procs = NewParallelChamberProc();
                    break;
                default:
                    procs = NewParallelProc(1);
                    break;

            }
            return procs;
        }


        /// <summary>
        /// Table 타입의 설비를 초기화 하는 부분..
        /// </summary>
        /// <param name="capacity"></param>
        /// <returns></returns>
        protected virtual AoProcess[] NewParallelProc(int capacity)
        {
            // A single AoParallelProc with the given capacity. Its tact, setup, wait-setup and
            // unit-count delegates all read values this class prepares in SetupEqp and
            // PrepareSetup.
            var proc = new AoParallelProc(this);
            proc.Capacity = capacity;
            proc.TactTime = GetTactTime;
            proc.SetupTime = GetSetupTime;
            proc.WaitSetupTime = GetWaitSetupTime;
            proc.UnitsInEntity = GetUnitCount;

            return new AoProcess[] { proc };
        }

        /// <summary>
        /// Inline 타입 설비 프로세스 초기화
        /// </summary>
        /// <returns></returns>
        protected virtual AoProcess[] NewInlineProc()
        {
            // Same as the parallel process, plus a FlowTime delegate. GetFlowTime reads
            // CurrentProcTime, so flow time depends on SetupEqp having run for the entity.
            var proc = new AoInlineProc(this);
            proc.FlowTime = GetFlowTime;
            proc.TactTime = GetTactTime;
            proc.SetupTime = GetSetupTime;
            proc.WaitSetupTime = GetWaitSetupTime;
            proc.UnitsInEntity = GetUnitCount;

            return new AoProcess[] { proc };
        }


        /// <summary>
        /// Chamber 설비 프로세스 초기화
        /// </summary>
        /// <returns></returns>
        protected virtual AoProcess[] NewChamberProc()
        {
            // The chamber count comes from miscController through GetChamberCapacity. SetChamberPM
            // later lowers and raises Capacity by a PM's DownQty.
            var proc = new AoChamberProc(this, GetChamberCapacity());
            proc.TactTime = GetTactTime;
            proc.SetupTime = GetSetupTime;
            proc.UnitsInEntity = GetUnitCount;

            return new AoProcess[] { proc };
        }

        /// <summary>
        /// Parallel Chamber 설비 프로세스 초기화
        /// </summary>
        /// <returns></returns>
        protected virtual AoProcess[] NewParallelChamberProc()
        {
            // Built from the distinct chamber IDs, and GetChamberIDs throws when none are
            // configured. Chamber selection, per-chamber setup, loading and unloading times and
            // chamber loading events are all delegated back to this class.
            var proc = new AoChamberProc2(this, GetChamberIDs());
            proc.LoadableChambers = GetLoadableChambers;
            proc.NeedSetupChambers = GetNeedSetupChambers;

            proc.LoadingTime = GetLoadingTime;
            proc.UnloadingTime = GetUnloadingTime;
            proc.NeedSetup = GetNeedSetup;
            proc.TactTime = GetTactTime;
            proc.SetupTime = GetSetupTime;
            proc.UnitsInEntity = GetUnitCount;

            proc.ChamberEntityLoading = OnChamberEntityLoading;

            return new AoProcess[] { proc };
        }
        #endregion
        #region AoEquipment 자체의 대한 정의

        #region Event Handlers

        protected override void OnCreate()
        {
            base.OnCreate();
        }

        /// <summary>
        /// Registers the equipment under its ResID on the loader input, writes a DOWN record when
        /// the resource is already down, replays batches queued in outs, and schedules the open and
        /// close transitions before marking the equipment as started.
        /// </summary>
        protected override void OnStart()
        {
            Loader.Input.Register(Target.ResID, this);
            var endTime = Factory.Context.EndTime;

            if (Target.State == ResourceState.Down)  // Previous Down Session
            {
                WriteHistory(LoadingStates.DOWN);
                // Down History를 자동으로 쓰지 못하므로
                // 강제로 설정해줌... why?
            }

            if((outs != null) && (outs.Count > 0))
            {
                // Model 시작하기 전 entity add를 한 경우
                AddTimeout(Time.Zero, DoRunOut);
            }

            // An open time at or after now blocks every process and schedules DoTimeToLive after
            // the gap. For example, an open time 2 hours ahead keeps the processes blocked for 2
            // hours, and an open time equal to now unblocks them after a zero delay.
            var openTime = FixTime(Target.OpenDate);

            if (openTime >= NowDT)
            {
                // open/down이 동시에 잡혀있는 경우... 특히 initial 구간에
                var delta = openTime - NowDT;
                foreach(var proc in Processes)
                {
                    proc.Block();
                }
                var evt = AddTimeout(delta, DoTimeToLive);
                evt.Priority = -200;
            }

            // The close transition is scheduled only when the close date falls before the run's
            // end time and is still ahead of now. A close date already in the past schedules
            // nothing.
            if (Target.CloseDate < endTime)
            {
                var delta = Target.CloseDate - NowDT;
                if (delta > TimeSpan.Zero)
                {
                    var evt = AddTimeout(delta, DoTimeToDead);
                    evt.Priority = -200;
                }
            }

            // Once isStarted is true, MoveNext hands routed batches straight to the unloader
            // instead of queuing them in outs.
            isStarted = true;
            eventController.OnEqpStart(this);
            base.OnStart();
        }

        //Process initialization 이후에 실행..
        void DoRunOut(object sender, object args)
        {
            // Runs from the zero-delay timeout in OnStart, after process initialization, so
            // batches routed before the start reach the unloader once the model is running.
            foreach(var entity in outs)
            {
                Unloader.Take(entity);
            }
            outs = null;
        }

        /// <summary>
        /// Brings the equipment up at its open date: it clears isDead, sets the resource state to
        /// Up with the change time, writes IDLE, unblocks and marks every process, and raises the
        /// state-change event. SetModified then triggers OnModified, which marks the loader so
        /// waiting entities are tested again.
        /// </summary>
        void DoTimeToLive(object sender, object args)
        {
            isDead = false;
            Target.State = ResourceState.Up;
            Target.StateChangeTime = NowDT;
            WriteHistory(LoadingStates.IDLE);
            foreach(var proc in Processes)
            {
                proc.Unblock();
                proc.SetModified();
            }
            eventController.ResourceStateChanged(this, ResourceState.Up);
            SetModified();
        }

        /// <summary>
        /// Closes the equipment. Setting isDead makes CanEnter refuse all further entities, while
        /// entities already inside are left in their processes.
        /// </summary>
        void DoTimeToDead(object sender, object args)
        {
            isDead = true;
            WriteHistory(LoadingStates.DOWN);
            Target.SetDown(NowDT);
            eventController.ResourceStateChanged(this, ResourceState.Down);
            SetModified();
        }

        /// <summary>
        /// Creates the DownManager and registers the failure and PM event sources that resolve to
        /// non-null before calling Initialize. If neither resolves, the manager is still created
        /// and initialized with no sources.
        /// </summary>
        protected virtual void BuildDownEvents()
        {
            _downManager = new DownManager(this);
            var failureEvts = ServiceLocator.Resolve<FailureEvents>(true);
            if (failureEvts != null)
            {
                _downManager.Register(failureEvts);
            }

            var pmEvts = ServiceLocator.Resolve<PMEvents>(true);
            if (pmEvts != null)
            {
                _downManager.Register(pmEvts);
            }
            _downManager.Initialize();
        }

        /// <summary>
        /// Reads only the first process, which is the sole process for every type NewProcess
        /// creates.
        /// </summary>
        public virtual Time GetRemainTimeToEnd()
        {
            return Processes[0].GetRemainTimeToEnd();
        }

        /// <summary>
        /// With an empty component or a non-parallel-chamber equipment, this falls back to the
        /// whole-equipment remaining time. Otherwise it asks the multi-chamber process for the
        /// named chamber.
        /// </summary>
        public virtual Time GetRemainTimeToEnd(string component)
        {
            if(string.IsNullOrEmpty(component) || !IsParallelChamber)
            {
                return GetRemainTimeToEnd();  //non parallel equipment
            }
            return (Processes[0] as AoChamberProc2).GetRemainTimeToEnd(component);
        }

        /// <summary>
        /// True only for a parallel-chamber equipment with a chamber labelled component whose
        /// BlockEndTime is later than Now. The first matching label decides, and an unknown label
        /// gives false.
        /// </summary>
        public virtual bool IsBlocked(string component)
        {
            if (string.IsNullOrEmpty(component) || !IsParallelChamber)
            {
                return false;
            }

            var proc = Processes[0] as AoChamberProc2;
            var chambers = proc.Chambers;

            foreach (var chamber in chambers)
            {
                if (chamber.Label == component)
                {
                    return chamber.BlockEndTime > Now;
                }
            }
            return false;
        }

        public virtual Time GetRemainTimeToLoading()
        {
            return Processes[0].GetRemainTimeToLoading();
        }

        /// <summary>
        /// Returns only the first element of the pair from GetNextInBufferOutTime: the time at
        /// which the equipment will have worked through its pending and buffered entities.
        /// </summary>
        public virtual Time GetNextInTime(bool withBuffer = true, bool withDownSchedule = false)
        {
            return GetNextInBufferOutTime(withBuffer, withDownSchedule).Item1;
        }

        /// <summary>
        /// Projects when the equipment can next take work and when the last entity will leave. The
        /// result is cached per simulation time, so repeated calls at the same Now return the
        /// stored pair until OnEnter or OnEndProc resets the check.
        /// </summary>
        internal virtual Tuple<Time, Time> GetNextInBufferOutTime(bool withBuffer = true, bool withDownSchedule = false)
        {
            var currentTime = Now;
            if (_nextInOutTimeCheck.HasValue && _nextInOutTimeCheck == currentTime)
            {
                return _nextInOutTime;
            }

            _nextInOutTimeCheck = currentTime;

            // outTime collects the smallest GetNextInTime delta over all processes. inTime
            // collects the latest GetLastEntityOutTime, with Time.Infinity as the starting value
            // that the first process replaces.
            var outTime = Time.Infinity;
            var inTime = Time.Infinity;
            foreach (var proc in Processes)
            {
                var delta = proc.GetNextInTime();
                if (delta < outTime)
                {
                    outTime = delta;
                }
                var last = proc.GetLastEntityOutTime();
                if (inTime == Time.Infinity)
                {
                    inTime = last;
                }
                else
                {
                    inTime = Time.Max(inTime, last);
                }
            }
            // If no process reports a finite next-in delta, the buffered entities are not
            // simulated, and the cached pair holds infinity as its first element.
            if (outTime.IsInfinity)
            {
                return _nextInOutTime = Tuple.Create<Time, Time>(outTime, inTime);
            }

            // now starts at the absolute time the first process frees up, for example Now 100 plus
            // a delta of 20 gives 120. It then advances by each buffered entity's processing time,
            // taking loader pending entities first and dispatching-buffer entities after them.
            var now = currentTime + outTime;
            var entities = new List<ISimEntity>();
            if (withBuffer && (Loader.Output.PendingCount > 0))
            {
                entities.AddRange(Loader.Output.Queue.ToArrayOrEmpty());
            }
            if (withBuffer && (DispatchingData != null) && (DispatchingData.Buffered != null))
            {
                entities.AddRange(DispatchingData.Buffered.ToArrayOrEmpty());
            }

            // Each entity is costed with its own unit size and process times. For example, unit
            // size 3, unit time 10 s and end time 150 s starting at 120 give an out time of 120 +
            // 150 + 2 × 10 = 290, and now moves to 120 + 30 = 150.
            foreach(var entity in entities)
            {
                var hb = entity as IHandlingBatch;
                var unitSize = GetProcessUnitSize(hb);
                var timepair = GetProcessingTime(hb, unitSize);
                var endTime = timepair.Item1;
                var unitTime = timepair.Item2;

                if (withDownSchedule)
                {
                    now = DownManager.GetNextWorkingTime(now, unitTime);
                }

                // When withDownSchedule is set, the start of each entity is first pushed past any
                // down period by DownManager.GetNextWorkingTime, so the projection skips scheduled
                // downs.
                var processTime = FixTime(unitTime * unitSize);
                var outDeltaTime = now + endTime + (unitSize - 1) * unitTime;
                now += processTime;
                if (inTime.IsInfinity)
                {
                    inTime = outDeltaTime;
                }
                else
                {
                    // If the running out time is already at or beyond this entity's projected out
                    // time, one more unit time is added. Otherwise the later projected time is
                    // taken, so inTime never moves backwards.
                    inTime = inTime >= outDeltaTime ? inTime + unitTime : outDeltaTime;
                }
            }

            // The final next-in time is also pushed to the next working time, so it never lands
            // inside a down period.
            if (withDownSchedule)
            {
                now = DownManager.GetNextWorkingTime(now);
            }

            return _nextInOutTime = Tuple.Create<Time, Time>(now, inTime);
        }

        /// <summary>
        /// Returns the pair used by the projection: flow time multiplied by units, and the per-unit
        /// tact time scaled by Target.Utilization through Time.Divide. For BatchInline and Table
        /// equipment with UseProcessingTime off, the flow time counts one unit instead.
        /// </summary>
        private Tuple<Time, Time> GetProcessingTime(IHandlingBatch hb, double units)
        {
            var pti = GetProcessTime(hb);
            Time unitTime = pti.TactTime.Divide(Target.Utilization);
            if((Target.SimType == SimEqpType.BatchInline) ||
               (Target.SimType == SimEqpType.Table))
            {
                if (UseProcessingTime == false)
                {
                    units = 1;
                }
            }
            return new Tuple<Time, Time>((Time)(pti.FlowTime.TotalSeconds * units), unitTime);
        }

        /// <summary>
        /// 입력되는 Entity에 대해 Processing이 얼마나 지속될 지를 계산함
        /// </summary>
        /// <param name="hb"></param>
        /// <returns></returns>
        public virtual Time GetTactTime(IHandlingBatch hb)
        {
            // Tact time for the batch's own unit size. The overload below also refreshes
            // CurrentProcTime as a side effect.
            double units = GetProcessUnitSize(hb); //실제 보유한 수량으로...
            return GetTactTime(hb, units);
        }


        /// <summary>
        /// 제품이 Setup을 받은 후 FlowTime 만큼 기다려 처리가 끝남을 받음.
        /// </summary>
        /// <param name="hb"></param> 처리할 Lot 정보
        /// <param name="units">Batch의 경우 정보 가지고 있음.. 그 정보-> multiplying으로 사용</param>
        /// <returns></returns>
        public virtual Time GetTactTime(IHandlingBatch hb, double units)
        {
            // Assigns CurrentProcTime before computing, so later flow, loading and unloading
            // delegates see this batch's times. For example, a tact of 12 s and units of 25 return
            // 300 s.
            var pti = CurrentProcTime = GetProcessTime(hb);
            return (Time)(pti.TactTime.TotalSeconds * units);
        }

        /// <summary>
        /// AttributeBasedAoBatchingMachine.NewProcess()에서 정의한
        /// batchProc의 TactTime 프로퍼티에 TactTime 메소드를 Assign 함
        /// </summary>
        protected virtual Time GetFlowTime(object s)
        {
            // Uses CurrentProcTime, which SetupEqp set when the entity started its task, instead
            // of looking the times up again. For example, a flow time of 40 s and a unit size of 5
            // give 200 s, or 40 s when units are forced to 1.
            var proc = s as AoProcess;

            var batch = proc.Entity as IHandlingBatch;
            double units = GetProcessUnitSize(batch);

            if((Target.SimType == SimEqpType.BatchInline) || 
                (Target.SimType == SimEqpType.Table))
            {
                if(UseProcessingTime == false)
                {
                    units = 1;
                }
            }
            var pt = CurrentProcTime.FlowTime.TotalSeconds * units;
            return (Time)pt;
        }

        /// <summary>
        /// AttributeBasedAoBatchingMachine.NewProcess()에서 정의한
        /// batchProc의 TactTime 프로퍼티에 TactTime 메소드를 Assign 함
        /// </summary>
        protected virtual Time GetTactTime(object s)
        {
            // Process delegate for tact time. Chamber equipment counts one unit because the loaded
            // chamber count does not scale the time, and BatchInline and Table equipment count one
            // unit when UseProcessingTime is off.
            var proc = s as AoProcess;

            var batch = proc.Entity as IHandlingBatch;
            
            double units = GetProcessUnitSize(batch);
            if(Target.SimType == SimEqpType.ParallelChamber || Target.SimType == SimEqpType.Chamber)
            {
                units = 1; //Loading chamber count no affect processing time!
            }

            if((Target.SimType == SimEqpType.BatchInline) ||
                (Target.SimType == SimEqpType.Table))
            {
                if (UseProcessingTime == false)
                {
                    units = 1;
                }
            }
            
            // For a parallel chamber, processController may supply a tact time based on the number
            // of chambers being loaded. Only a positive result is used, and zero or less falls
            // back to CurrentProcTime.TactTime.
            if (Target.SimType == SimEqpType.ParallelChamber)
            {
                var chamberProc = Processes[0] as AoChamberProc2;
                var count = chamberProc.LoadingChambersCountValue;

                var time = processController.GetTactTimeByChamberCount(this, chamberProc, batch, count);
                if (time > Time.Zero)
                {
                    return (Time)(time.TotalSeconds * units);
                }
            }

            return (Time)(CurrentProcTime.TactTime.TotalSeconds * units);
        }

        /// <summary>
        /// Loading and unloading delegates return CurrentProcTime's values unchanged, so they also
        /// rely on SetupEqp having run for the current entity.
        /// </summary>
        protected virtual Time GetLoadingTime(object s)
        {
            return (Time)CurrentProcTime.LoadingTime.TotalSeconds;
        }

        protected virtual Time GetUnloadingTime(object s)
        {
            return (Time)CurrentProcTime.UnloadingTime.TotalSeconds;
        }

        /// <summary>
        /// Eqp에서 Setup 시간을 계산함.
        /// CheckTime을 원래하려고 했으나, Schedule 구간 체크해야해서.
        /// </summary>
        protected virtual bool GetNeedSetup(object s)
        {
            return NeedSetup;
        }

        protected virtual Time GetSetupTime(object s)
        {
            return SetupTime;
        }

        /// <summary>
        /// Setup 시작 전에 SetupCrew를 기다린 시간
        /// </summary>
        protected virtual Time GetWaitSetupTime(object s)
        {
            return WaitSetupTime;
        }

        /// <summary>
        /// 한번에 처리되는 Unit 수량 얻는 곳
        /// Table, Inline -> 1
        /// Batch, BatchInline -> DevicePerBath (설정된 값)
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        protected virtual int GetUnitCount(object s)
        {
            // Throws when the process has no batch, because the unit count has no meaning without
            // one. A non-AoProcess sender causes a NullReferenceException before that check is
            // reached.
            var batch = (s as AoProcess).Entity as IHandlingBatch;
            if(batch == null)
            {
                throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, "AoEquipment.GetUnitCount", "Processing Entity"));
            }
            // Chamber types report the batch's unit size. BatchInline and Table report it only
            // when UseProcessingTime is off, which is the same case where GetTactTime charges one
            // unit. Every other case reports 1.
            if (Target.SimType == SimEqpType.Chamber || Target.SimType == SimEqpType.ParallelChamber)
            {
                return (int)GetProcessUnitSize(batch);
            }
            if ((Target.SimType == SimEqpType.BatchInline) || (Target.SimType == SimEqpType.Table))
            {
                if (UseProcessingTime == false)
                {
                    return (int)GetProcessUnitSize(batch);
                }
            }
            return 1;
        }

        /// <summary>
        /// The controller decides which chambers the multi-chamber process's current batch may load
        /// into.
        /// </summary>
        protected virtual string[] GetLoadableChambers(object s)
        {
            var proc = s as AoChamberProc2;
            var batch = proc.Entity as IHandlingBatch;
            return processController.GetLoadableChambers(proc, batch);
        }

        /// <summary>
        /// Passes the chambers currently being loaded so the setup controller can choose which of
        /// them need a setup for this batch.
        /// </summary>
        protected virtual ISet<string> GetNeedSetupChambers(object s)
        {
            var proc = s as AoChamberProc2;
            var batch = proc.Entity as IHandlingBatch;
            return setupControl.GetNeedSetupChambers(this, proc.LoadingChambersValue, batch);
        }

        /// <summary>
        /// Every chamber loading change is written to history, but the chamber event is raised only
        /// for ParallelChamber equipment. A null toLoad is passed on as a null batch.
        /// </summary>
        protected virtual void OnChamberEntityLoading(object sender, ChamberInfo chamber, ISimEntity toLoad, LoadingStates state)
        {
            WriteHistory(state, toLoad);

            if(Target.SimType == SimEqpType.ParallelChamber)
            {
                eventController.ChamberLoadingStateChanged(this, chamber, toLoad == null ? null : toLoad as IHandlingBatch, state);
            }

        }

        /// <summary>
        /// AoLoader로 물건이 들어올 수 있는가?
        /// IsAvailable 체크와 CanEnter 타입 체크는 다름
        /// IsAvailable은 모델 구축시 설비의 상태를 체크할 때 주로 사용됨
        /// CanEnter는 Loader로 물건이 들어올 수 있는가?
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private bool CanEnter(object s)
        {
            // Loader TestInput adapter: it checks the entity currently held by the loader. The
            // sender is expected to be an AoLoader.
            return CanEnter((s as AoLoader).Entity);
        }

        /// <summary>
        /// Gate order: a dead equipment, a blocked loader or a Down resource refuses at once. Next
        /// comes process capacity, and finally the entity rule from miscController, which runs only
        /// when an entity is given, so IsAvailable with null skips it.
        /// </summary>
        protected virtual bool CanEnter(ISimEntity entity)
        {
            if (isDead)
            {
                return false; //시작 이전이나 닫힌 경우 막음.
            }
            if (Loader.IsBlocked())
            {
                return false;
            }
            if (Target.State == ResourceState.Down)
            {
                return false;
            }

            bool result = false;
            // While the factory is initializing and the resource forces running WIP in, capacity
            // is ignored, so initial WIP can be placed beyond what the processes would accept.
            if (Factory.IsInitilizing && Target.ForceAddRunWip)
            {
                result = true;
            }
            else if (Processes.Length == 1)
            {
                result = Processes[0].CanEnter();
            }
            else
            {
                for (int i = 0; i < Processes.Length; ++i)
                {
                    var proc = Processes[i];
                    if (proc.CanEnter())
                    {
                        result = true;
                        break;
                    }
                }
            }

            if (result && entity != null)  //Processing 끝나고 엔티티가 남기도 하니까...
            {
                 result = miscController.CanEnter(this, entity as IHandlingBatch);
            }
            
            return result;
        }

        protected virtual void OnLoad(object s)
        {
            ISimEntity entity = Loader.Entity;
            var hb = entity as IHandlingBatch;

            // If a shift-forward down was just pulled to now, the loader is blocked and the entity
            // goes back to the dispatching buffer instead of being tracked in. This relies on
            // DispatchingAgent being set.
            if(ModifiyDownScheduleBeforeStart(NowDT))
            {
                Loader.Block();

                DispatchingAgent.AddToBuffer(EqpID, entity);
                return;
            }

            // Track-in happens before the load decision. With a custom load the batch leaves the
            // factory flow through Factory.Out and is handed to the controller; otherwise the
            // loader takes it toward the processes.
            processController.OnTrackIn(this, hb);
            
            if (miscController.UseCustomLoad(this, hb))
            {
                Factory.Out(hb);
                processController.OnCustomLoad(this, hb);
            }
            else
            {
                Loader.Take(hb);
            }
        }

        /// <summary>
        /// Drain port completion path, used only when a custom out port exists. The sender is
        /// treated as the finished batch.
        /// </summary>
        private void OnDrainExit(object sender)
        {
            OnReallyDone(sender as IHandlingBatch);
        }

        /// <summary>
        /// 실제로 끝났을 때 부름... 그곳에서 boh 체크 수행
        /// </summary>
        /// <param name="hb"></param>
        protected virtual void OnReallyDone(IHandlingBatch hb)
        {
            // Hands the finished batch to the controller's custom exit. Subclasses can override
            // this to add checks at the real end of processing.
            processController.OnCustomExit(this, hb);
        }

        /// <summary>
        /// 이 메소드가 실행되려면,
        /// CanEnter 에서 true가 되어야 함. AoParallelProc 클래스 참조
        /// </summary>
        /// <param name="s"></param>
        protected virtual void OnEnter(object s)
        {
            var proc = (AoProcess)s;
            ISimEntity entity = proc.Entity;
            // A new entity changes the projection, so the cached next-in/out pair is invalidated
            // before the task starts.
            _nextInOutTimeCheck = default(Time?);
            
            StartTask(proc, entity as IHandlingBatch);
        }

        /// <summary>
        /// The normal entry path: not initial, not a dummy, starting at the factory's current time.
        /// </summary>
        protected void StartTask(AoProcess proc, IHandlingBatch hb)
        {
            StartTask(proc, hb, false, false, Factory.NowDT);
        }

        /// <summary>
        /// 실제 Entity를 받아들였을 때 수행하는 메소드
        /// </summary>
        protected virtual void StartTask(AoProcess proc, IHandlingBatch hb, bool initial, bool dummy, DateTime start)
        {
            // A batch whose current plan has already started is ignored, so a repeated start call
            // neither tracks it in twice nor sets up again.
            if (hb.Sample.CurrentPlan.IsStarted) return;

            StartEntity(proc, hb, start);
            Factory.Monitor.TrackIn(hb);

            // Dummy starts, used by AddOutBuffer, skip setup, so no crew, setup time or
            // CurrentProcTime is prepared for them.
            if (!dummy)
            {
                SetupEqp(proc, hb, initial, start);
            }
        }

        protected virtual void StartEntity(AoProcess proc, IHandlingBatch hb, DateTime startTime)
        {
            // DateTime.MinValue means no start time was given, and the factory's current time is
            // used instead.
            if(startTime == DateTime.MinValue)
            {
                startTime = Factory.NowDT;
            }
            EntityControl.Instance.StartTask(hb, this, startTime);
        }

        protected virtual void SetupEqp(AoProcess proc, IHandlingBatch hb, bool initial, DateTime start)
        {
            // The order matters: setup decisions first, then the last-loading record, then
            // CurrentProcTime, which the process delegates read once processing begins.
            PrepareSetup(hb, initial);

            SetLastLoadingInfo(hb);

            //process start에서 사용될 값들 초기화
            CurrentProcTime = GetProcessTime(hb);
        }

        /// <summary>
        /// Clears every setup field first, so a batch that needs no setup never inherits the
        /// previous batch's times or crew.
        /// </summary>
        protected virtual void PrepareSetup(IHandlingBatch hb, bool initial)
        {
            NeedSetup = false;
            SetupTime = Time.Zero;
            WaitSetupTime = Time.Zero;
            SetupCrew = null;
            RequiredCrews = 0;
            SetupCrewTime = Time.Zero;

            // A crew reserved in advance forces a setup. It is taken over without a new Reserve
            // call, and the reservation is consumed by setting ReservedSetupCrew back to null.
            if(ReservedSetupCrew != null)
            {
                NeedSetup = true;
                PrepareSetupCrew(ReservedSetupCrew);
                ReservedSetupCrew = null;
                SetupTime = FindSetupTime(hb);
                SetupCrewTime = FindSetupCrewTime(this, hb, SetupCrew, RequiredCrews, SetupTime);
            }
            else
            {
                // Without a reserved crew, a crew is looked up only when a setup is needed and the
                // setup controller also requires a crew. Crew time is capped at the setup time by
                // FindSetupCrewTime.
                NeedSetup = IsNeedSetup(hb);
                if (NeedSetup)
                {
                    SetupTime = FindSetupTime(hb);
                    if (IsNeedSetupCrew(hb))
                    {
                        SecondResource setupCrew = GetSetupCrew(hb);
                        // GetSetupCrew can return null. PrepareSetupCrew then leaves SetupCrew
                        // null, and the Reserve call below is skipped.
                        PrepareSetupCrew(setupCrew);

                        SetupCrewTime = FindSetupCrewTime(this, hb, SetupCrew, RequiredCrews, SetupTime);
                        setupCrew?.Reserve(this, RequiredCrews, SetupCrewTime);
                    }
                }
            }
        }

        /// <summary>
        /// A null crew leaves RequiredCrews, WaitSetupTime and SetupCrew at the values PrepareSetup
        /// reset them to.
        /// </summary>
        protected virtual void PrepareSetupCrew(SecondResource crew)
        {
            if(crew != null)
            {
                RequiredCrews = GetRequiredSetupCrews();
                // Wait time is the crew's next availability minus now. For example, availability
                // at 10:05 with now at 10:00 gives 5 minutes, and an immediately available crew
                // gives zero.
                WaitSetupTime = crew.GetNextAvailableTime(this, RequiredCrews, NowDT) - NowDT;
                SetupCrew = crew;
            }
        }

        /// <summary>
        /// Entity를 처리하는데 사용할 Setup Crew를 임시(?) 할당
        /// (이걸 얻어놔야, Setup에 들어갈 수 있음, otherwise 다른 기법을 찾아야..
        /// getDowntime과 유사한 방식의 일을 해야함 )
        /// 4-2. Setup Crew Assign
        /// Entity 가 들어오고, Processing 되기 전에 할당 (FindSetupTime 에서 사용하므로..
        /// WaitTime이 사용가능한 Setup Resource를 확보할 때까지 기다려야 함
        /// </summary>
        public SecondResource GetSetupCrew(IHandlingBatch hb)
        {
            // A missing SetupCrew pool is reported to the model's error list and returns null, so
            // the setup then proceeds without a crew.
            var pool = Factory.GetResourcePool("SetupCrew");
            if (pool == null)
            {
                ModelContext.Current.ErrorLister.Write(nameof(GetSetupCrew), ErrorType.Error,
                    Strings.CAT_SIM_SECONDRESOURCE, Strings.ERROR_NO_REGISTERED_RESOURCEPOOL);
                return null;
            }
            // The crew key comes from the setup controller. An empty key means no crew is
            // requested, and null is returned without querying the pool.
            var key = GetSetupCrewKey(hb);
            if (!string.IsNullOrEmpty(key))
            {
                return pool.GetResource(key, this);
            }
            return null;
        }

        protected virtual void OnEntered(object s)
        {
            var proc = (AoProcess)s;
            var hb = proc.Entity as IHandlingBatch;
            // The down schedule is adjusted before the controller is notified that the entity has
            // entered.
            downControl.ModifyDownSchedule(this);
            processController.OnEntered(this, proc, hb);
        }

        protected virtual void OnLoadingStateChanged(object s)
        {
            var proc = (AoProcess)s;
            var state = proc.LoadingState;
            var hb = proc.Entity as IHandlingBatch;

            // SETUP starts the setup and sets setupStarted. A later BUSY ends the setup only if
            // that flag is set, and BUSY always starts busy processing.
            if(state == LoadingStates.SETUP)
            {
                OnStartSetup(proc);
                setupStarted = true;
            }
            if(state == LoadingStates.BUSY)
            {
                if (setupStarted)
                {
                    OnEndSetup(proc);

                    setupStarted = false;
                }
                OnStartBusy(proc);
            }

            // When the process can take more entities, the loader is marked modified so waiting
            // entities are tested again.
            if (proc.IsEntryOpen())
            {
                Loader.SetModified();
            }

            eventController.LoadingStateChanged(this, hb, state);

            // While the loader is blocked, only BUSY states reach the monitor, so other states are
            // not recorded during a block.
            if (Loader.IsBlocked() && state != LoadingStates.BUSY)
            { //process는 busy면 무조건 기록, 다른 loading state는 loader가 차음 기록 않함.
                return;
            }

            Factory.Monitor.StateChanged(this, state, hb);
        }

        /// <summary>
        /// SetupTime = 0인 Entity가 들어오는 경우에도 호출됨
        /// OnStartBusy에서 SetupState.Release()를 Reset 해줌
        /// </summary>
        /// <param name="proc"></param>
        protected virtual void OnStartSetup(AoProcess proc)
        {
            // Releases the second resources the setup controller no longer needs before seizing
            // the ones needed for this setup.
            ReleaseSecondResource(proc);
            SeizeSecondResources(proc);
            setupControl.OnBeginSetup(this, proc);
        }

        protected virtual void OnStartBusy(AoProcess proc)
        {
            // Any setup crew still held when processing begins is released here, so a crew never
            // stays seized into the BUSY state.
            if(SetupCrew != null)
            {
                SetupCrew.Release(this, -1);
                SetupCrew = null;
            }

            processController.OnBeginProcessing(this, proc);
        }

        protected virtual void OnEntityStateChanged(object s)
        {
            var proc = (AoProcess)s;

            var entity = proc.Entity;
            var state = proc.EntityState;

            // Any entity state change may free capacity, so WakeUp re-checks availability and
            // marks the equipment modified when it can accept.
            WakeUp();

            eventController.ProcessStateChanged(this, entity as IHandlingBatch, state);
        }

        protected virtual void OnEndProc(object s)
        {
            // Finishing processing changes the projection, so the cached next-in/out pair is
            // invalidated. The loader is marked only if the process can take another entity.
            _nextInOutTimeCheck = default(Time?);
            var proc = (AoProcess)s;

            processController.OnEndProcessing(this, proc);

            if (proc.IsEntryOpen())  //더 이상 들어올 entity가 없다!!
            {
                Loader.SetModified();
            }
        }

        /// <summary>
        /// Propagates the change to the loader so its pending entities are offered again.
        /// </summary>
        protected override void OnModified()
        {
            base.OnModified();

            Loader.SetModified();
        }

        /// <summary>
        /// Eqp에서 나갔을 때 하는 로직들... Router는 여기...
        /// </summary>
        /// <param name="s"></param>
        protected virtual void OnExit(object s)
        {
            // Chamber 인 경우에는 하나가 나가도 다음걸 넣지 않음
            ActivateInBuffer();

            // Takes the front batch of the unloader, so batches leave in the order they reached
            // it.
            var hb = Unloader.Remove(0) as IHandlingBatch;

            // The task is ended before the unload decision, so tool release and the shift-forward
            // down check happen for both custom and normal unloads.
            EndEntity(hb);

            if (miscController.UseCustomUnload(this, hb))
            {
                processController.OnCustomUnload(this, hb);
            }
            else
            {
                DoExit(hb);
            }
        }

        public virtual void DoExit(IHandlingBatch hb)
        {
            // Wakes the equipment this batch came from before tracking it out, since its departure
            // may let them dispatch again.
            WakePreviousIdles(hb);

            Factory.Monitor.TrackOut(hb);

            processController.OnTrackOut(this, hb);

            //split 또는 mapping chain인 경우에만 second entitiy가 생김
            IHandlingBatch[] spares = processController.InterceptMove(this, hb);
            // Only the extra batches returned by InterceptMove are routed here through MoveNext. A
            // null result means nothing more is done.
            if(spares == null)  //일반적인 경우
            {
                return;
            }
            foreach(var spare in spares)
            { //mapping으로 나온 additional entity
                MoveNext(spare);
            }
        }

        protected virtual void EndEntity(IHandlingBatch hb)
        {
            var now = Factory.NowDT;
            router.EndTask(hb, this, now);
            // The tool is detached when ToolControl allows it. The batch's ToolSettings reference
            // is then cleared if the settings report that they can be released.
            if(hb.ToolSettings != null && ToolControl.Instance.CanDetach(this, hb))
            {
                ToolControl.Instance.DetachTool(hb);
            }

            if (hb.ToolSettings != null && hb.ToolSettings.CanRelease())
            {
                hb.ToolSettings = null;
            }

            // After each exit, a shift-forward down due within its factor window is moved to start
            // now. The boolean result is not used here.
            ModifiyDownScheduleBeforeStart(now);
        }

        /// <summary>
        /// Only the first batch that has tool settings seizes them against the current tool. Null
        /// batches and batches without tools are skipped, and the rest are ignored once one has
        /// seized.
        /// </summary>
        public void SeizeToolSettings(params IHandlingBatch[] batches)
        {
            bool seized = false;
            foreach(var batch in batches)
            {
                if(batch == null || batch.ToolSettings == null || seized)
                {
                    continue;
                }
                // 가장 처음만... 점유
                batch.ToolSettings.Seize(this, CurrentToolSettings);
                seized = true;
            }
        }

        /// <summary>
        /// Keeps the current tool as the seized one only if no seized tool is already waiting, so
        /// repeated tool changes keep the oldest unreleased tool.
        /// </summary>
        protected virtual void PushSeizedTool()
        {
            if(_seizedTool == null)
            {
                _seizedTool = CurrentToolSettings;
            }
        }

        protected virtual ToolSettings PopSeizedTool()
        {
            ToolSettings tool = null;
            if (_seizedTool != null)
            {
                tool = _seizedTool;
                _seizedTool = null;
            }
            return tool;
        }

        /// <summary>
        /// Releases the seized tool, if any, against the current tool settings and empties the
        /// seized slot so it is not released twice.
        /// </summary>
        protected void ReleaseTool()
        {
            var tool = PopSeizedTool();
            if(tool != null)
            {
                tool.Release(this, CurrentToolSettings);
            }
        }

        protected virtual void MoveNext(IHandlingBatch hb)
        {
            // Routing may return several batches when mapping factors split the flow.
            var next = router.MoveNext(hb, NowDT);
            foreach(var hbNxt in next)  //복수가 나오는 경우는 MappingFactor에 대한 설정을 할 때 뿐이다.
            {
                // Before OnStart, batches are held in outs because the model is not running yet.
                // OnStart replays them through DoRunOut.
                if (isStarted == false)
                {
                    if (outs == null) outs = new List<IHandlingBatch>();
                    outs.Add(hbNxt);
                }
                else
                {
                    Unloader.Take(hbNxt);
                }
            }
        }
        #endregion

        #region External interface

        /// <summary>
        /// Simulation 시작 전에 Equipment에 Entity를 추가해줌.
        /// setup을 고려하여, 시뮬레이션 시작 전에 공정이 진행되도록 해야함
        /// </summary>
        /// <param name="entity"></param>
        public void AddInBuffer(ISimEntity entity)
        {
            // SetupInBuffer is an empty hook for subclasses. The loader takes the entity whether
            // or not the equipment can accept, and the equipment is marked modified only when
            // IsAvailable is true.
            SetupInBuffer(entity);
            Loader.Take(entity);
            if (IsAvailable)
            {
                SetModified();
            }
        }

        protected virtual void SetupInBuffer(ISimEntity entity)
        {
        }

        /// <summary>
        /// 시뮬레이션 진행 이전 첫 로트가 들어올 때
        /// Setup을 하고, 공정이 진행된 시간 히스토리를 모두 남기게 됨.
        /// </summary>
        protected void SetupRun(AoProcess proc, IHandlingBatch hb, DateTime startTime)
        {
            var lot = hb.Sample; //lot와 batch가 같은 StepID를 공유하는 경우뿐임.
            // Starts the task as an initial, non-dummy entity at the given start time, so setup is
            // evaluated for work already running before the simulation.
            StartTask(proc, hb, true, false, startTime);
        }

        /// <summary>
        /// Used when initial WIP has already finished: the task is ended and the batch exits
        /// without any further processing.
        /// </summary>
        protected virtual void RunToOut(IHandlingBatch hb)
        {
            EndEntity(hb);
            DoExit(hb);
        }

        /// <summary>
        /// Model 초기화시만 사용
        /// </summary>
        /// <param name="entity"></param>
        public void AddOutBuffer(ISimEntity entity)
        {
            var hb = entity as IHandlingBatch;
            var lot = hb.Sample;
            //lot가 아니라 batch로 해야함
            StartTask(Processes[0], hb, true, true, NowDT);
            // Initial WIP already past this equipment is started as a dummy, so no setup is done,
            // then ended and moved on immediately, leaving track-in and track-out records.
            EndEntity(hb);
            DoExit(entity as IHandlingBatch);
        }

        #endregion

        /// <summary>
        /// History records go to the factory monitor. The overload without an entity records an
        /// equipment-level state.
        /// </summary>
        public virtual void WriteHistory(LoadingStates state)
        {
            WriteHistory(state, null);
        }

        public virtual void WriteHistory(LoadingStates state, ISimEntity entity)
        {
            Factory.Monitor.StateChanged(this, state, entity);
        }

        /// <summary>
        /// Marks every process when the loader output has pending entities, so chamber equipment
        /// runs lots that are waiting while another batch leaves.
        /// </summary>
        public void ActivateInBuffer()
        {
            if (Loader.Output.PendingCount > 0)
            {
                foreach (var proc in Processes)
                {
                    proc.SetModified();   //Chamber 설비에서 wait중인 로트들을 Run 하기 위해
                }
            }
        }

        /// <summary>
        /// Marks the equipment only when it can accept, so an equipment that cannot take work is
        /// not re-evaluated.
        /// </summary>
        public void WakeUp()
        {
            if (IsAvailable)
            {
                SetModified();
            }
        }

        protected void WakePreviousIdles(IHandlingBatch hb)
        {
            if(hb == null || hb.Sample == null)
            {
                return;
            }
            // Each previous equipment ID is looked up in the factory, and IDs that are not
            // registered are skipped.
            var previousEqpSet = hb.GetPreviousEffectiveEqpList();
            if(previousEqpSet == null)
            {
                return;
            }

            foreach(var eqpID in previousEqpSet)
            {
                AoEquipment eqp;
                if(Factory.Equipments.TryGetValue(eqpID, out eqp))
                {
                    eqp.WakeUp();
                }
            }
        }

        /// <summary>
        /// ISimEntityTrackable 의 정의
        /// </summary>
        /// <returns></returns>
        private IEnumerable<ISimEntity> WipWaiting()
        {
            // Waiting WIP is the loader output queue, returned as-is rather than copied.
            return _loader.Output.Queue;
        }

        /// <summary>
        /// Yields each entity held by each process in order. The enumeration is lazy, so it
        /// reflects the process contents at the time it is iterated.
        /// </summary>
        private IEnumerable<ISimEntity> WipWorking()
        {
            foreach (AoProcess proc in _processes)
            {
                var count = proc.Count;
                for (int i = 0; i < count; ++i)
                {
                    yield return proc.Get(i);
                }
            }
        }

        IEnumerable<string> IEntityTrackable.Tags
        {
            get
            {
                yield return "Agent.Waiting";
                yield return "Eqp.Buffered";
                yield return "Eqp.Waiting";
                yield return "Eqp.Working";
            }
        }

        /// <summary>
        /// Unknown tags, and tags whose dispatching data is null, return an empty array instead of
        /// null.
        /// </summary>
        IEnumerable<ISimEntity> IEntityTrackable.GetWips(string tag)
        {
            switch (tag)
            {
                case "Eqp.Waiting":
                    return WipWaiting();
                case "Eqp.Working":
                    return WipWorking();
                case "Eqp.Buffered":
                    if (DispatchingData != null)
                    {
                        if (DispatchingData.Buffered != null)
                        {
                            return DispatchingData.Buffered;
                        }
                    }
                    break;
                case "Agent.Waiting":
                    if (DispatchingData != null)
                    {
                        return DispatchingData.Queue;
                    }
                    break;
                case "Agent.Waiting2":
                    if (DispatchingData != null)
                    {
                        if (DispatchingData.Queue2 != null)
                        {
                            return DispatchingData.Queue2;
                        }
                    }
                    break;
            }
            return Array.Empty<ISimEntity>();
        }

        #endregion

        #region ISimAggregate 의 정의

        public WeightPreset Preset => Target.Preset;

        public string LocationKey => "EQP";

        /// <summary>
        /// Casts every process to TProc, so a process of another type throws InvalidCastException
        /// during iteration.
        /// </summary>
        public IEnumerable<TProc> ProcArray<TProc>() where TProc : AoProcess
        {
            foreach (var proc in Processes)
            {
                yield return (TProc)proc;
            }
        }

        #endregion

        /// <summary>
        /// Direct cast of the first process: it throws on a type mismatch, whereas FirstProcess
        /// returns null.
        /// </summary>
        public TProc ProcFirst<TProc>() where TProc : AoProcess
        {
            return (TProc)Processes[0];
        }

        /// <summary>
        /// Returns true when the next not-yet-started down is a shift-forward schedule starting
        /// within its factor in seconds. In that case the down is rebuilt to start now with the
        /// same duration.
        /// </summary>
        private bool ModifiyDownScheduleBeforeStart(DateTime now)
        {
            if(DownManager == null)
            { //down 정보가 없는 경우...
                return false;
            }

            // A null item means a down is already running, so there is nothing to pull forward.
            var item = DownManager.GetNextStartScheduleItem();
            if(item == null)
            { //down 진행 중 (poling 시 남은 시간은 계산되지 않으므로)
                return false;
            }

            var tempSchedule = item.Tag as PeriodSection;
            var type = tempSchedule.ScheduleType;
            var factor = tempSchedule.ScheduleFactor;

            // Only shift-forward schedules with a positive factor are eligible, and every other
            // type returns false.
            if(type != DownScheduleType.ShiftForward || factor <= 0)
            {
                return false;
            }

            // Example: factor 600, start at 10:08 and now at 10:00 give a wait of 480 s, which is
            // below 600, so the down moves to 10:00. With a start at 10:15 the wait is 900 s and
            // nothing changes. A wait of zero or less also returns false.
            var waitTime = tempSchedule.StartTime - now;
            if(waitTime > TimeSpan.Zero && waitTime.TotalSeconds < factor)
            {
                // The replacement keeps the schedule kind: a PM schedule stays a PM, and anything
                // else becomes a failure schedule. Its duration is truncated to whole seconds.
                var isPM = tempSchedule is PMSchedule;
                int duration = (int)(item.Tag as PeriodSection).Duration.TotalSeconds;
                PeriodSection newSchedule = null;
                if (isPM)
                {
                    newSchedule = new PMSchedule(now, duration);
                }
                else
                {
                    newSchedule = new FailureSchedule(now, duration);
                }
                DownManager.AdjustEvent(item.EventTime, newSchedule);
                return true;
            }

            return false;
        }

        #region Working Set Data's Property
        /// <summary>
        /// Time of the last failed dispatch, or null after a successful one. It works with
        /// AwakeEntities to decide DispatchSkippable.
        /// </summary>
        public Time? DispatchFailed { get; set; }

        public Time? ForceAwake { get; internal set; }

        /// <summary>
        /// Keeps the earliest non-null wake time. With ForceAwake at 50, a time of 70 leaves it at
        /// 50 and a time of 30 sets 30, while a null argument always clears it.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SetForceAwake(Time? time)
        {
            if (time != null && ForceAwake != null && ForceAwake.Value <= time.Value)
            {
                // pass by updating
            }
            else
            {
                ForceAwake = time;
            }
        }

        /// <summary>
        /// Records an entity only while a failed dispatch is pending, and never for BatchEntity
        /// instances, so any such record makes dispatch no longer skippable.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal void AddAwaker(ISimEntity awaker)
        {
            if (DispatchFailed != null && !(awaker is BatchEntity))
            {
                AwakeEntities.Add(awaker);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal void RemoveAwaker(ISimEntity awaker)
        {
            if (!(awaker is BatchEntity))
            {
                AwakeEntities.Add(awaker);
            }
        }

        /// <summary>
        /// Both outcomes clear the awakers. A failure stores the time, and a success clears it so
        /// dispatch is never skipped afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal void FailDispatch(Time now)
        {
            DispatchFailed = now;
            AwakeEntities.Clear();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal void SuccessDispatch()
        {
            DispatchFailed = null;
            AwakeEntities.Clear();
        }

        /// <summary>
        /// Dispatch can be skipped only after a failure with no entity recorded since then.
        /// </summary>
        internal bool DispatchSkippable => DispatchFailed != null && AwakeEntities.Count == 0;

        #endregion

        #region Query
        /// <summary>
        /// The query methods below hand each decision to the shared controllers, passing this
        /// equipment along.
        /// </summary>
        public bool IsBatchType()
        {
            return miscController.IsBatchType(this);
        }

        public bool IsNeedSetup(IHandlingBatch hb)
        {
            return processController.IsNeedSetup(this, hb);
        }

        public bool IsNeedSetupCrew(IHandlingBatch hb)
        {
            return setupControl.IsNeedSetupCrew(this, hb);
        }

        public string GetSetupCrewKey(IHandlingBatch hb)
        {
            return setupControl.GetSetupCrewKey(this, hb);
        }

        /// <summary>
        /// Setup Time을 계산함. 1. ToolSetting, 2. Change Over, 3, Product ID Change
        /// </summary>
        /// <param name="hb"></param>
        /// <returns></returns>
        public Time FindSetupTime(IHandlingBatch hb)
        {
            return setupControl.GetSetupTime(this, hb);
        }

        /// <summary>
        /// Setup Crew가 해당 설비의 셋업이 끝나기 전까지 고정인지 체크
        /// Integrated인 경우 시간을 줄일 수 없음 (wait랑 terminate시 로직이 달라져야 하기에...)
        /// </summary>
        /// <returns></returns>
        public Time FindSetupCrewTime(AoEquipment aeqp, IHandlingBatch hb, SecondResource crew, int count, Time setupTime)
        {
            var newCrewTime = setupControl.GetSetupCrewTime(aeqp, hb, crew, count, setupTime);
            // The crew time never exceeds the setup time. For example, a crew time of 30 minutes
            // with a 20-minute setup gives 20 minutes.
            if (newCrewTime > setupTime)
            {
                newCrewTime = setupTime;
            }
            return newCrewTime;
        }

        /// <summary>
        /// Keeps the controller's last loading info as LastPlan for later setup decisions.
        /// </summary>
        protected virtual void SetLastLoadingInfo(IHandlingBatch hb)
        {
            _lastPlan = setupControl.SetLastLoadingInfo(this, hb);
        }

        public virtual ProcTimeInfo GetProcessTime(IHandlingBatch hb)
        {
            return processController.GetProcessTime(this, hb);
        }

        protected virtual double GetProcessUnitSize(IHandlingBatch hb)
        {
            return processController.GetProcessUnitSize(this, hb);
        }

        public int GetRequiredSetupCrews()
        {
            return setupControl.GetNeededSetupCrews(this);
        }
        #endregion

        /// <summary>
        /// proc에 진입할 때 필요한 second resource들을 획득함.
        /// SeizedResource가 필요한 경우 Seize는 하지 않고, Reserve만 시켜놓음
        /// 실제 Seize는 Loading Step을 밟아 Busy로 갈 때 이루어져야 함
        /// </summary>
        /// <param name="proc"></param>
        protected virtual void SeizeSecondResources(AoProcess proc)
        {
            // The crew is seized until now plus SetupCrewTime. If that time is positive but
            // shorter than the setup, a timeout releases the crew part-way through. Otherwise it
            // is released in OnEndSetup or OnStartBusy.
            if (SetupCrew != null)
            {
                SetupCrew.Seize(this, NowDT + SetupCrewTime, RequiredCrews);
                if ((Time.Zero < SetupCrewTime) && (SetupCrewTime < SetupTime))
                {
                    AddTimeout(SetupCrewTime, OnEndUsingSetupCrew); //within setup
                }
            }
            setupControl.SeizeSecondResources(this, proc);
        }

        /// <summary>
        /// Resource를 Busy로 넘어가기전에 필요없는 resource는 풀어줌
        /// PM Setup same full 방식과 PM PropWait이 겹치는 구간이 존재하면, 
        /// proc에 진입 후 다시 Release해줘야 함
        /// </summary>
        protected virtual void ReleaseSecondResource(AoProcess proc)
        {
            // Lets the setup controller free the second resources that are not needed before the
            // process moves on.
            setupControl.ReleaseSecondResources(this, proc);
        }

        /// <summary>
        /// Timeout callback scheduled by SeizeSecondResources when the crew finishes before the
        /// setup does.
        /// </summary>
        private void OnEndUsingSetupCrew(object sender, object args)
        {
            ReleaseSetupCrew();
        }

        /// <summary>
        /// Expects SetupCrew to be non-null. It releases the held crew count and clears both
        /// SetupCrew and RequiredCrews.
        /// </summary>
        protected virtual void ReleaseSetupCrew()
        {
            SetupCrew.Release(this, RequiredCrews);
            SetupCrew = null;
            RequiredCrews = 0;
        }

        /// <summary>
        /// Releases the crew if it is still held, so the early-release timeout and the end of setup
        /// never release it twice.
        /// </summary>
        protected virtual void OnEndSetup(AoProcess proc)
        {
            if(SetupCrew != null)
            {
                ReleaseSetupCrew();
            }
            setupControl.OnEndSetup(this, proc);
        }

        /// <summary>
        /// Places running WIP at model start: it fixes the batch, binds the lot's plan to this
        /// resource and computes its start time before trying the processes.
        /// </summary>
        public void AddRun(IHandlingBatch hb)
        {
            FixBatch(hb);

            var lot = hb.Sample;
            lot.CurrentPlan.LoadedResource = Target;
            var startTime = FixStartTime(lot);
            bool entered = false;
            bool runFinished = false;
            // The entity goes to the first process once CanEnter(hb) is true. SetupRun starts its
            // task, and AddInitial then decides whether the run continues in the process.
            for (int i = 0, length = Processes.Length; i < length; ++i)
            {
                var proc = Processes[i];
                if (CanEnter(hb))
                { //Processing에 넣을 수 없으면 BUFFER로 들어가야 함
                    SetupRun(proc, hb, startTime);
                    // A false result from AddInitial means the run would already be over. The
                    // entity is still counted as entered and is then sent out through RunToOut.
                    if (!(proc.AddInitial(hb, startTime, false)))
                    {
                        // Entity가 Processing 도중 시뮬레이션이 종료된 상황, (or precedent wip)
                        runFinished = true;
                    }
                    entered = true;
                    break;
                }
            }
            // An entity that no process accepts, for example because running WIP exceeds capacity,
            // is placed in the in-buffer instead.
            if (!entered)
            { // 공정에 투입할 수 없는 경우는 Buffer로 넣음 (running wip 초과로..)
                AddInBuffer(hb);
            }
            else if (runFinished)
            {
                RunToOut(hb);// AddInitial ->  false = RunFinished
                // running wip time over -> don't track in
                // but need to track out with task finished
            }

            // line class에서 down model 설정
            downControl.ModifyDownSchedule(this);
        }

        public int GetChamberCapacity()
        {
            return miscController.GetChamberCapacity(this);
        }

        /// <summary>
        /// Duplicate IDs are removed. For example, {"A","B","A"} becomes {"A","B"}. A null list
        /// throws with the resource ID in the message.
        /// </summary>
        public string[] GetChamberIDs()
        {
            var ids = miscController.GetChamberIDs(this);
            if(ids == null)
            {
                throw new ArgumentNullException(string.Format(Strings.ERROR_NOT_SET_CHAMBERIDS, Target.ResID));
            }
            return ids.Distinct().ToArray();
        }

        public void FixBatch(ISimEntity entity)
        {
            entity = wipInitiator.FixBatch(this, entity);
        }

        public DateTime FixStartTime(IHandlingBatch hb)
        {
            return wipInitiator.FixStartTime(this, hb);
        }

        /// <summary>
        /// Soft cast of the first process: it returns null instead of throwing when the type
        /// differs.
        /// </summary>
        public TProc FirstProcess<TProc>() where TProc : AoProcess
        {
            return Processes[0] as TProc;
        }

        /// <summary>
        /// Capacity of the first process only, which is the sole process for every type NewProcess
        /// creates.
        /// </summary>
        public int GetAvailableCapacity()
        {
            return Processes[0].AvailableCapacity;
        }

        public bool IsParallelChamber => Processes[0] is AoChamberProc2;

        /// <summary>
        /// Answers whether any named chamber, or any chamber at all when none is named, is
        /// available now and not listed in prevents. prevents is one string tested with
        /// string.Contains, so a label counts as prevented when it appears anywhere inside it.
        /// </summary>
        public bool IsParallelChamberLoadable(string[] chambers, string prevents)
        {
            var proc = FirstProcess<AoChamberProc2>();
            var now = Engine.Now;

            if (proc == null) return false;

            // With no chambers named, the result is true only if prevents is non-empty and some
            // unprevented chamber is free. A null or empty prevents then gives false.
            if(chambers == null || chambers.Length == 0 || StringUtility.IsEmptyID(chambers[0]))
            {
                if(!string.IsNullOrEmpty(prevents))
                {
                    foreach(var c in proc.Chambers)
                    {
                        if((!prevents.Contains(c.Label)) && (c.GetAvailableTime(false) <= now))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }

            // Each named chamber not in prevents is matched by label, and the first one whose
            // available time is at or before now returns true.
            foreach(var l in chambers)
            {
                if (prevents != null && prevents.Contains(l)) continue;
                foreach(var c in proc.Chambers)
                {
                    if((c.Label == l) && (c.GetAvailableTime(false) <= now))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Applies a component PM to one chamber of a parallel-chamber equipment. Without a PM,
        /// without a component ID, or on other equipment it does nothing and returns false.
        /// </summary>
        public bool SetParallelChamberPM(PMSchedule pm, DownEventType det)
        {
            if (pm == null || IsParallelChamber == false || string.IsNullOrEmpty(pm.ComponentID))
            {
                return false;
            }

            var id = pm.ComponentID;

            if(string.IsNullOrEmpty(id))
            {
                id = StringUtility.IdentityNull;
            }

            var proc = FirstProcess<AoChamberProc2>();
            // End brings the chamber back and marks the equipment so waiting entities are retried.
            // Any other event takes the chamber down until the PM's end time.
            if(det == DownEventType.End)
            {
                proc.Live(id);
                SetModified();
            }
            else
            {
                proc.Die(id, pm.EndTime);
            }
            return true;
        }

        /// <summary>
        /// On a Chamber equipment, a PM removes DownQty chambers from capacity while it lasts. For
        /// example, capacity 4 with a DownQty of 1 becomes 3 and returns to 4 at the end. Other
        /// types and zero quantities return false.
        /// </summary>
        public bool SetChamberPM(PMSchedule pm, DownEventType det)
        {
            if(Target.SimType != SimEqpType.Chamber || pm.DownQty <= 0)
            {
                return false;
            }

            var proc = FirstProcess<AoChamberProc>();
            if(det == DownEventType.Start)
            {
                proc.Capacity = proc.Capacity - pm.DownQty;
                WriteHistory(LoadingStates.PM);
            }
            else
            {
                proc.Capacity = proc.Capacity + pm.DownQty;

                WriteHistoryAfterBreak();

                SetModified();
            }
            return true;
        }

        /// <summary>
        /// Rewrites the equipment state after a break: IDLE if nothing is processing, otherwise one
        /// BUSY record per batch in the first process, each written with a dummy entity.
        /// </summary>
        public void WriteHistoryAfterBreak()
        {
            if (IsProcessing == false)
            {
                WriteHistory(LoadingStates.IDLE);
                return;
            }
            var batches = FirstProcess<AoProcess>().Contents.OfType<IHandlingBatch>();
            foreach (var hb in batches)
            {
                // Single-unit batches use a dummy of their sample, and larger batches a dummy of
                // the batch. dummyOriginal is set to the real entity before each write.
                if (hb.Count == 1)
                {
                    dummyOriginal = hb.Sample;
                    var newEntity = hb.Sample.CreateDummy();
                    WriteHistory(LoadingStates.BUSY, newEntity);
                }
                else
                {
                    dummyOriginal = hb;
                    var newEntity = (hb as BatchEntity).CreateDummy();
                    WriteHistory(LoadingStates.BUSY, newEntity);
                }
            }
            // Cleared after the loop so later BUSY checks compare against the entity they are
            // given.
            dummyOriginal = null;
        }

        /// <summary>
        /// Decides whether a state record applies to the chamber at index in the multi-chamber
        /// process. Equipment without that process returns false and leaves chamberInfo null.
        /// </summary>
        public bool CheckParallelChamberState(int index, LoadingStates state, ISimEntity entity, out ChamberInfo chamberInfo)
        {
            chamberInfo = null;

            var proc = FirstProcess<AoChamberProc2>();
            if(proc == null)
            {
                return false;
            }

            var chamber = proc.Chambers[index];
            var now = Engine.NowDT;
            chamberInfo = chamber;
            switch(state)
            {
                // BUSY applies when the chamber is active and the entity is either the current one
                // running without setup and not yet out, or current with its setup finished, or
                // the next one once the current chamber is empty or finished.
                case LoadingStates.BUSY:
                    if(dummyOriginal != null)
                    {
                        entity = dummyOriginal;
                    }
                    if (chamber.Active && 
                        ((chamber.Current != null && chamber.Current == entity && chamber.SetupStartTime == Time.Zero && chamber.OutTime >= now) ||
                        (chamber.Current != null && chamber.Current == entity && chamber.SetupEndTime > Time.Zero && chamber.SetupEndTime <= now) ||
                        (((chamber.Current == null || chamber.OutTime <= now) 
                        && chamber.Next != null && chamber.Next == entity && chamber.NextOutTime >= now))))
                    {
                        return true;
                    }
                    return false;
                // Idle states apply only to active chambers with no current entity.
                case LoadingStates.IDLE:
                case LoadingStates.IDLERUN:
                    if (chamber.Active == true && chamber.Current == null)
                    {
                        return true;
                    }
                    return false;
                // PM applies unless the loader is open and the chamber is active. A component PM
                // is shown only on the chamber whose label matches its ComponentID.
                case LoadingStates.PM:
                    {
                        if(!Loader.IsBlocked() && chamber.Active)
                        {  // NotUpdatedIfBreakdown code
                            return false;
                        }
                        var pm = _downManager.Tag as PeriodSection;
                        if (pm != null && pm is PMSchedule)
                        {
                            var pmPM = pm as PMSchedule;
                            if(pmPM.PMType == PMType.Component &&
                                chamber.Label != pmPM.ComponentID)
                            {
                                return false; //조건에 만족하지 않는 chamber에게 PM 기간 표시안해줌.
                            }
                        }
                    }
                    return true;
                // SETUP applies only when this entity is current on an active chamber whose setup
                // starts exactly now.
                case LoadingStates.SETUP:
                    if(chamber.Active && chamber.Current == entity &&
                        chamber.SetupStartTime == now)
                    {
                        return true;
                    }
                    return false;
                // DOWN and all other states apply to every chamber.
                case LoadingStates.DOWN:
                default:
                    return true;
            }
        }

        /// <summary>
        /// A FIFO dispatcher needs one WIP per dispatch. null means no fixed count is required.
        /// </summary>
        public virtual int? GetRequiredDispatchWipCount()
        {
            if(Dispatcher is FifoDispatcher)
            {
                return 1;
            }
            return null;
        }

    }
}
