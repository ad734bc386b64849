using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.DataActions;
using Alrizo.Task.Execution;
using Alrizo.Task.Framework;
using Alrizo.TorraTec.DataModel;
using Alrizo.TorraTec.General.DataModel;
using Alrizo.TorraTec.Simulation;
using Xunit;
using GeneralLot = Alrizo.TorraTec.General.Simulation.Lot;

namespace Alrizo.Tests.TorraTec
{
    // A small factory model as a model assembly carries it: the general library's process, steps, tools and
    // lots (058), the simulation's controls (056) with the model's actions (the rest bound to the library's
    // default logic, as generated controls are), and a "Simulation" module that runs 056's LoadingSimulator.

    public class FabStep : GeneralStep
    {
        public FabStep(string id, string eqpID, TimeSpan procTime) : base(id)
        {
            EqpID = eqpID;
            ProcTime = procTime;
        }

        public string EqpID { get; }
        public TimeSpan ProcTime { get; }
    }

    public class FabLot : GeneralLot
    {
        public FabLot(string lotID, Product product) : base(lotID, product, "LINE1")
        {
            Route = product.Process;
        }

        public override GeneralStep GetFirstStep() => Process.FirstStep;
    }

    /// <summary>The model: one process of two steps, one tool per step, three lots released at the start.</summary>
    public static class FabModel
    {
        public static DateTime Start = new DateTime(2026, 1, 1);
        public static List<Eqp> Eqps;
        public static List<FabLot> Lots;
        public static Dictionary<string, DateTime> Finished;

        public static void Build()
        {
            var process = new Process("P1");
            process.Steps.Add(new FabStep("S1", "T1", TimeSpan.FromMinutes(10)));
            process.Steps.Add(new FabStep("S2", "T2", TimeSpan.FromMinutes(20)));
            process.LinkSteps();
            var product = new Product("PROD", process);
            Eqps = new List<Eqp> { new Eqp("T1", Start, Start.AddDays(1), "Inline"), new Eqp("T2", Start, Start.AddDays(1), "Inline") };
            Lots = new List<FabLot> { new FabLot("L1", product), new FabLot("L2", product), new FabLot("L3", product) };
            Finished = new Dictionary<string, DateTime>();
        }
    }

    public class FabEqpInit : EquipmentInitiator
    {
        protected override IEnumerable<Resource> GetEqpList() => FabModel.Eqps;
    }

    public class FabBatchInit : BatchInitiator
    {
        protected override IEnumerable<ILot> Instancing() => FabModel.Lots;

        protected override void DoReserve(List<ILot> lots)
        {
            foreach (var lot in lots)
                Reserve((IHandlingBatch)lot, FabModel.Start, 0);
        }
    }

    public class FabWipInit : WipInitiator
    {
        protected override IList<IHandlingBatch> GetWips() => new List<IHandlingBatch>();
    }

    public class FabRoute : EntityControl
    {
        public override IList<string> GetLoadableEqpList(DispatchingAgent da, IHandlingBatch hb)
            => new[] { ((FabStep)hb.CurrentStep).EqpID };

        public override LoadInfo CreateLoadInfo(ILot lot, Step task) => new PlanInfo((GeneralStep)task);

        // Bound to the library's default logic, as the model's generated controls are.
        public override Step GetNextStep(ILot lot, LoadInfo loadInfo, Step step, DateTime now)
        {
            bool handled = false;
            return new EntityLogic().GET_NEXT_STEP_DEF(lot, loadInfo, step, now, ref handled, null);
        }

        public override bool IsDone(IHandlingBatch hb)
        {
            bool handled = false;
            return new EntityLogic().IS_DONE_DEF(hb, ref handled, false);
        }

        public override void OnDone(IHandlingBatch hb) => FabModel.Finished[hb.Sample.LotID] = AoFactory.Current.NowDT;
    }

    public class FabFilter : DispatchFilterControl
    {
        public override IList<IHandlingBatch> DoFilter(AoEquipment eqp, IList<IHandlingBatch> wips, IDispatchContext ctx)
        {
            bool handled = false;
            return new DispatchingLogic().DO_FILTER_DEF(eqp, wips, ctx, ref handled, null);
        }
    }

    public class FabDispatch : DispatchControl
    {
        public override IHandlingBatch[] DoSelect(DispatcherBase db, AoEquipment aeqp, IList<IHandlingBatch> wips, IDispatchContext ctx)
        {
            bool handled = false;
            return new DispatchingLogic().DO_SELECT_DEF(db, aeqp, wips, ctx, ref handled, null);
        }

        public override IList<IHandlingBatch> Evaluate(DispatcherBase db, IList<IHandlingBatch> wips, IDispatchContext ctx)
        {
            bool handled = false;
            return new DispatchingLogic().EVALUATE_DEF(db, wips, ctx, ref handled, null);
        }

        public override IHandlingBatch[] Select(DispatcherBase db, AoEquipment aeqp, IList<IHandlingBatch> wips)
        {
            bool handled = false;
            return new DispatchingLogic().SELECT_DEF(db, aeqp, wips, ref handled, null);
        }
    }

    public class FabProcessTimes : EqpProcessControl
    {
        public override ProcTimeInfo GetProcessTime(AoEquipment aeqp, IHandlingBatch hb)
        {
            var time = ((FabStep)hb.CurrentStep).ProcTime;
            return new ProcTimeInfo { FlowTime = time, TactTime = time };
        }
    }

    // The controls a model generates for the simulation's abstract components; this model adds nothing to them.
    public class FabFactoryEvents : FactoryEvents { }
    public class FabFactoryInit : FactoryInit { }
    public class FabTransfer : TransferControl
    {
        // Lots move between the tools without delay in this model.
        public override Alrizo.Simulation.Engine.Time GetTransferTime(IHandlingBatch hb) => Alrizo.Simulation.Engine.Time.Zero;
    }
    public class FabBucketControl : BucketControl { }
    public class FabBucketEvents : BucketEvents { }
    public class FabBucketInit : BucketInit { }
    public class FabMerge : EntityMergeControl { }
    public class FabInOut : InOutControl { }
    public class FabJobChange : JobChangeControl { }
    public class FabJobChangeEvents : JobChangeEvents { }
    public class FabJobChangeInit : JobChangeInit { }
    public class FabJobProfile : JobProfileControl { }
    public class FabJobTrade : JobTradeControl { }
    public class FabReward : RewardControl { }

    // Internal: the runtime binds the public modules of a model assembly, and this test assembly holds other models.
    internal class FabSimulation : ExecutionModule
    {
        public override string Name => "Simulation";
        protected override Type ExecutorType => typeof(LoadingSimulator);

        protected override void Configure()
        {
            ServiceLocator.RegisterController(new FabEqpInit());
            ServiceLocator.RegisterController(new FabBatchInit());
            ServiceLocator.RegisterController(new FabWipInit());
            ServiceLocator.RegisterController(new FabRoute());
            ServiceLocator.RegisterController(new FabProcessTimes());
            ServiceLocator.RegisterController(new FabFilter());
            ServiceLocator.RegisterController(new FabDispatch());
            foreach (IModelController control in new IModelController[] { new FabFactoryEvents(), new FabFactoryInit(), new FabTransfer(),
                new FabBucketControl(), new FabBucketEvents(), new FabBucketInit(), new FabMerge(), new FabInOut(), new FabJobChange(),
                new FabJobChangeEvents(), new FabJobChangeInit(), new FabJobProfile(), new FabJobTrade(), new FabReward() })
                ServiceLocator.RegisterController(control);
        }
    }

    /// <summary>The model with one calendar event whose window opens 15 minutes into the run and closes at 40.</summary>
    internal class FabLateEventSimulation : FabSimulation
    {
        public static readonly List<DateTime> Runs = new List<DateTime>();

        protected override void Configure()
        {
            base.Configure();
            ServiceLocator.RegisterInstance<ICalendarEvent>(new CalendarEventDelegator
            {
                Name = "Late",
                Duration = Alrizo.Simulation.Engine.Time.FromMinutes(10),
                StartBoundary = FabModel.Start.AddMinutes(15),
                EndBoundary = FabModel.Start.AddMinutes(40),
                RunAction = (evt, cm) => { Runs.Add(cm.NowDT); return true; },
            });
        }
    }

    /// <summary>A transport adapter that only holds its queue.</summary>
    public class FabTransport : TransportAdapter
    {
        public FabTransport() : base(null) { }
        protected override ICollection<string> GetLoadableList(Alrizo.Simulation.Engine.ISimEntity entity) => null;
    }

    /// <summary>The host's list of the run's warnings and errors.</summary>
    public class FabErrors : IErrorInfoList
    {
        public readonly List<string> Lines = new List<string>();
        public void Start() { }
        public void Write(ErrorInfo info) => Lines.Add(info.ToString());
        public void Write(ErrorType type, string category, string message) => Lines.Add(type + " " + category + ": " + message);
        public void Write(string key, ErrorType type, string category, string message) => Write(type, category, message);
        public bool IsWritten(string key) => false;
        public void AddIdentic(string key, ErrorType type, string category, string message, string item) => Write(type, category, message);
        public void Done() { }
    }

    [Collection("TaskExecution")]
    public class FactoryRunTests : IDisposable
    {
        public void Dispose() => ServiceLocator.ResetContainter();

        [Fact]
        public void Lots_finish_when_their_process_times_on_the_two_tools_imply()
        {
            FabModel.Build();
            var errors = new FabErrors();
            var values = new Dictionary<string, object> { ["#error-Info"] = errors };
            var args = new Dictionary<string, object> { ["start-time"] = FabModel.Start, ["period"] = 1.0f };
            var task = new ModelTask();
            task.Init(new TaskExecutionContext(null, values, args));

            ModelRunner.Execute(task.Context, new FabSimulation());

            Assert.True(task.Exception == null, task.Exception + string.Join("\n", errors.Lines));
            // T1 takes the lots one after another (10 min each); each then waits for T2 (20 min each).
            Assert.Equal(FabModel.Start.AddMinutes(30), FabModel.Finished["L1"]);
            Assert.Equal(FabModel.Start.AddMinutes(50), FabModel.Finished["L2"]);
            Assert.Equal(FabModel.Start.AddMinutes(70), FabModel.Finished["L3"]);
        }

        [Fact]
        public void Failures_with_a_zero_repair_time_leave_the_tool_up_and_generation_ends()
        {
            var generate = System.Threading.Tasks.Task.Run(() => FailureSchedule.Generate(
                FabModel.Start, FabModel.Start.AddDays(1), "0", "3600", DateTime.MinValue, DateTime.MinValue));

            Assert.True(generate.Wait(TimeSpan.FromSeconds(10)), "failure generation does not end");
            Assert.Empty(generate.Result);
        }

        [Fact]
        public void An_event_whose_window_opens_later_fires_from_its_start_boundary()
        {
            FabModel.Build();
            FabLateEventSimulation.Runs.Clear();
            var errors = new FabErrors();
            var values = new Dictionary<string, object> { ["#error-Info"] = errors };
            var args = new Dictionary<string, object> { ["start-time"] = FabModel.Start, ["period"] = 1.0f };
            var task = new ModelTask();
            task.Init(new TaskExecutionContext(null, values, args));

            ModelRunner.Execute(task.Context, new FabLateEventSimulation());

            Assert.True(task.Exception == null, task.Exception + string.Join("\n", errors.Lines));
            Assert.Equal(new[] { 15.0, 25.0, 35.0 }, FabLateEventSimulation.Runs.Select(t => (t - FabModel.Start).TotalMinutes));
        }

        [Fact]
        public void A_delivery_for_a_batch_that_is_not_waiting_leaves_the_transfer_alone()
        {
            var ta = new FabTransport();
            var waiting = new LotBatch<ILot, Step> { BatchID = "B1" };
            ta.Fifo.Enqueue(waiting);
            bool handled = false;

            new TransferLogic().ON_DELIVERED_DEF(ta, "B2", "S1", "S2", ref handled);

            Assert.Equal(new[] { waiting }, ta.Fifo);
        }

        private class Holder : ISecondResourceOwner
        {
            public string LocationKey => "T1";
        }

        [Fact]
        public void A_tool_released_in_two_parts_frees_exactly_what_was_seized()
        {
            var tool = new SecondResource("R1", null) { Capacity = 3 };
            var holder = new Holder();
            tool.Seize(holder, 10, 3);

            tool.Release(holder, 1);
            tool.Release(holder);

            Assert.Equal(0, tool.Uses);
            Assert.Equal(3, tool.Availables);
        }
    }
}
