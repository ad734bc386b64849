using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Task.Execution;
using Alrizo.Task.Framework;
using Alrizo.TorraTec.Cbsim;
using Alrizo.TorraTec.DataModel;
using Alrizo.TorraTec.TimeLibrary;
using Xunit;

namespace Alrizo.Tests.TorraTec
{
    // A small capacity-bucket model as a model assembly carries it: one plan of three batches on a
    // one-step route, the step with two resources of 1 unit a minute, bucket cycles of one hour; the
    // batch control is bound to the library's default logic, as generated controls are.

    public static class CbsModel
    {
        public static DateTime Start = new DateTime(2026, 1, 1);
        public static CbsPlan Plan;
        public static List<CbsResource> Resources;
        public static List<DateTimeInterval> Breaks;
        public static List<string> Loads;

        /// <summary>A plan of planQty in batches of batchQty, on a route through the resources' steps in order.</summary>
        public static void Build(double planQty, double batchQty, params CbsResource[] resources)
        {
            var route = new Route("R1");
            var part = new Part("A1");
            route.Activities.Add(part);
            CbsStep last = null;
            foreach (var name in resources.Select(r => r.Step).Distinct())
            {
                var step = new CbsStep(name);
                part.Steps.Add(step);
                last?.LinkTo(step);
                last = step;
            }
            Plan = new CbsPlan(planQty, Start.AddDays(1)) { Route = route };
            Plan.MakeBatches(batchQty, (plan, i) => "B" + (i + 1));
            Resources = new List<CbsResource>(resources);
            Breaks = new List<DateTimeInterval>();
            Loads = new List<string>();
        }

        /// <summary>A resource of the step giving the capacity an hour.</summary>
        public static CbsResource Resource(string name, string step, double perHour)
            => new CbsResource(name) { Step = step, Capacity = perHour, TimeUnit = 60 };
    }

    public class CbsModelInit : CbsInitiator
    {
        protected override IEnumerable<CbsResource> GetResourceList() => CbsModel.Resources;

        protected override IEnumerable<CbsPlan> GetPlanList() => new[] { CbsModel.Plan };

        // A plan loads on every step's buckets.
        protected override IEnumerable<string> GetLoadableBucketGroupList(CbsPlan plan) => CbsModel.Resources.Select(r => r.Step).Distinct();
    }

    public class CbsModelBatches : CbsBatchControl
    {
        public override CbsStep GetNextStep(ICbsBatch batch, CbsLoadInfo loadInfo, CbsStep cstep)
        {
            bool handled = false;
            return new CbsPredefines().GET_NEXT_STEP_DEF(batch, loadInfo, cstep, ref handled, null);
        }

        public override string GetBucketStepKey(ICbsBatch batch)
        {
            bool handled = false;
            return new CbsPredefines().GET_BUCKET_STEP_KEY_DEF(batch, ref handled, null);
        }

        public override bool IsBatchFinished(ICbsBatch batch)
        {
            bool handled = false;
            return new CbsPredefines().IS_BATCH_FINISHED_DEF(batch, ref handled, false);
        }

        public override void OnBatchFinished(ICbsBatch batch)
        {
            foreach (var load in ((CbsBatch)batch).Plans)
                CbsModel.Loads.Add($"{batch.Sample.LotID} {load.StepID} {load.Resource.Name} {load.StartTime:HH:mm}-{load.EndTime:HH:mm} {load.Qty}");
        }
    }

    /// <summary>The resources stop for the model's breaks.</summary>
    public class CbsModelBuckets : CbsBucketControl
    {
        public override IEnumerable<DateTimeInterval> GetNonWorkingTimes(CbsBucket bucket) => CbsModel.Breaks;
    }

    // The controls a model generates for the simulation's abstract components; this model adds nothing to them.
    public class CbsModelEvents : CbsEvents { }

    // Internal: the runtime binds the public modules of a model assembly, and this test assembly holds other models.
    internal class CbsRun : ExecutionModule
    {
        public override string Name => "Cbs";
        protected override Type ExecutorType => typeof(CbsModule);

        protected override void Configure()
        {
            ServiceLocator.RegisterInstance(new CbsConfiguration { BucketCycleTimeMinutes = 60 });
            ServiceLocator.RegisterController(new CbsModelInit());
            ServiceLocator.RegisterController(new CbsModelBatches());
            foreach (IModelController control in new IModelController[] { new CbsControl(), new CbsModelBuckets(), new CbsModelEvents(), new CbsAgentInitControl() })
                ServiceLocator.RegisterController(control);
        }
    }

    [Collection("TaskExecution")]
    public class CbsRunTests : IDisposable
    {
        public void Dispose() => ServiceLocator.ResetContainter();

        private static void Run()
        {
            var args = new Dictionary<string, object> { ["start-time"] = CbsModel.Start, ["period"] = 1.0f };
            var task = new ModelTask();
            task.Init(new TaskExecutionContext(null, new Dictionary<string, object>(), args));

            ModelRunner.Execute(task.Context, new CbsRun());

            Assert.True(task.Exception == null, task.Exception?.ToString());
        }

        [Fact]
        public void Batches_fill_one_bucket_then_the_other_and_the_rest_waits_for_the_next_cycle()
        {
            CbsModel.Build(150, 60, CbsModel.Resource("R1", "S1", 60), CbsModel.Resource("R2", "S1", 60));

            Run();

            // B1 (60) takes R1's whole first hour, B2 (60) R2's; B3 (30) finds both full and loads on R1
            // in the second cycle.
            Assert.Equal(new[] { "B1 S1 R1 00:00-01:00 60", "B2 S1 R2 00:00-01:00 60", "B3 S1 R1 01:00-01:30 30" }, CbsModel.Loads);
        }

        [Fact]
        public void A_batch_loads_on_its_next_step_once_its_load_on_the_step_before_has_ended()
        {
            CbsModel.Build(40, 40, CbsModel.Resource("R1", "S1", 60), CbsModel.Resource("R2", "S2", 120));

            Run();

            // 40 minutes on S1; S2 (2 a minute) could take it within the first hour, but not before
            // the S1 load ends at 00:40: it loads from then for 20 minutes.
            Assert.Equal(new[] { "B1 S1 R1 00:00-00:40 40", "B1 S2 R2 00:40-01:00 40" }, CbsModel.Loads);
        }

        [Fact]
        public void A_load_stops_at_the_resource_break_and_goes_on_after_it()
        {
            CbsModel.Build(40, 40, CbsModel.Resource("R1", "S1", 60));
            CbsModel.Breaks.Add(new DateTimeInterval(CbsModel.Start.AddMinutes(20), CbsModel.Start.AddMinutes(40)));

            Run();

            Assert.Equal(new[] { "B1 S1 R1 00:00-00:20 20", "B1 S1 R1 00:40-01:00 20" }, CbsModel.Loads);
        }

        [Fact]
        public void A_link_between_two_parts_is_refused_and_leaves_the_parts_unlinked()
        {
            var from = new Part("A1");
            var to = new Part("A2");

            Assert.Throws<Exception>(() => from.LinkTo(to));
            Assert.False(from.HasSplits);
            Assert.False(to.HasJoins);
        }

        [Fact]
        public void A_date_window_refuses_moves_before_it_opens_and_after_it_closes()
        {
            var window = new CbsDateConstraint("W") { Start = CbsModel.Start.AddHours(1), End = CbsModel.Start.AddHours(2) };
            Func<DateTime, bool> canMove = now =>
            {
                double qty = 10;
                DateTime? release = null, end = null;
                return window.CanMove(null, ref qty, now, null, ref release, ref end);
            };

            Assert.False(canMove(CbsModel.Start));
            Assert.True(canMove(CbsModel.Start.AddMinutes(90)));
            Assert.False(canMove(CbsModel.Start.AddHours(2)));
        }
    }
}
