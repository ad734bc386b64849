using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.RuleFlow;
using Alrizo.TorraTec.Pegging;
using Alrizo.TorraTec.Pegging.Rule;
using Xunit;

namespace Alrizo.Tests.TorraTec
{
    // Pegging a demand against the lots in the plan (056 Pegging: PegEngine, the PEG_WIP rule).
    public class PeggingTests
    {
        private class Lot : IMaterial
        {
            public Lot(string id, double qty) { Id = id; Qty = qty; }
            public string Id { get; }
            public double Qty { get; set; }
            public DateTime AvailableTime { get; set; }
            public string State => "WAIT";
        }

        // The model's answers to the PEG_WIP rule: the lots of the plan, and where pegs are written.
        private class PlanWips : PegWipControl
        {
            public List<IMaterial> Lots = new List<IMaterial>();
            public List<Tuple<double, string, double>> Pegs = new List<Tuple<double, string, double>>();

            public override IList<IMaterial> GetWips(PegPart pegPart, bool isRun) => Lots;

            public override void WritePeg(PegTarget target, IMaterial m, double qty)
                => Pegs.Add(Tuple.Create(target.DueDate.Day * 1.0, ((Lot)m).Id, qty));
        }

        // The model ranks the lots of the plan: the one available first comes first.
        private class RankedWips : PlanWips
        {
            public override int SortWip(MaterialInfo x, MaterialInfo y)
                => ((Lot)x.Material).AvailableTime.CompareTo(((Lot)y.Material).AvailableTime);
        }

        // The model's actual output for the APPLY_ACT rule, ranked like the lots above.
        private class RankedActs : ApplyActControl
        {
            public List<IMaterial> Acts = new List<IMaterial>();
            public List<string> Pegs = new List<string>();

            public override IList<IMaterial> GetActs(PegPart pegPart) => Acts;

            public override int SortAct(MaterialInfo x, MaterialInfo y)
                => ((Lot)x.Material).AvailableTime.CompareTo(((Lot)y.Material).AvailableTime);

            public override void WriteActPeg(PegTarget target, IMaterial m, double qty)
                => Pegs.Add(((Lot)m).Id + ":" + qty);
        }

        private class DemandModel : IPeggerModelBase
        {
            public string Name => "PLAN";
        }

        // One stage, built the way Pegger builds the stages of a normal node.
        private static void RunWipStage(PlanWips wips, PegPart part)
        {
            var engine = new PegEngine();
            engine.Rules.AddRule(new PegWip());
            engine.Rules.AddPreset(new RulePreset("WIP", new[] { "PEG_WIP" }, new StageProperties()));
            var builder = ((PegFlowBuilder)engine.CreateFlowBuilder()).SetModel(new DemandModel());
            builder.SetName("DEMAND");
            var selector = BasicStageSelector.Default;
            builder.AddFirstStage(builder.CreateStage("WIP", selector, selector, true).AddRules("WIP").Build());
            builder.SetFirstStageSelector(selector);
            engine.ExecuteFlow(builder.Build(), new List<IStageTargetGroup> { part });
        }

        [Fact]
        public void The_wip_stage_pegs_the_lot_that_its_rule_ranks_first()
        {
            var wips = new RankedWips();
            wips.Lots.Add(new Lot("L1", 60) { AvailableTime = new DateTime(2026, 12, 5) });
            wips.Lots.Add(new Lot("L2", 60) { AvailableTime = new DateTime(2026, 12, 2) });
            var part = new PegPart();
            var target = new PegTarget { PegPart = part, Qty = 40, DueDate = new DateTime(2026, 12, 10) };
            part.ReplacePegTargets(new[] { target });

            RunWipStage(wips, part);

            // L2 is listed second but available first, so the whole demand goes to it.
            Assert.Equal(new[] { Tuple.Create(10.0, "L2", 40.0) }, wips.Pegs);
            Assert.Equal(60, wips.Lots[0].Qty);
        }

        [Fact]
        public void A_demand_is_pegged_to_the_lots_in_order_until_it_is_covered()
        {
            var wips = new PlanWips();
            wips.Lots.Add(new Lot("L1", 60));
            wips.Lots.Add(new Lot("L2", 70));

            // Demand: 100 due on the 10th, 50 due on the 20th.
            var part = new PegPart();
            var first = new PegTarget { PegPart = part, Qty = 100, DueDate = new DateTime(2026, 12, 10) };
            var second = new PegTarget { PegPart = part, Qty = 50, DueDate = new DateTime(2026, 12, 20) };
            part.ReplacePegTargets(new[] { first, second });

            RunWipStage(wips, part);

            Assert.Equal(new[]
            {
                Tuple.Create(10.0, "L1", 60.0),
                Tuple.Create(10.0, "L2", 40.0),
                Tuple.Create(20.0, "L2", 30.0),
            }, wips.Pegs);
            Assert.Equal(0, first.Qty);
            Assert.Equal(20, second.Qty);
            Assert.All(wips.Lots, l => Assert.Equal(0, l.Qty));
        }

        [Fact]
        public void Actual_output_is_applied_in_the_order_its_rule_ranks()
        {
            var acts = new RankedActs();
            acts.Acts.Add(new Lot("A1", 60) { AvailableTime = new DateTime(2026, 12, 5) });
            acts.Acts.Add(new Lot("A2", 60) { AvailableTime = new DateTime(2026, 12, 2) });
            var part = new PegPart();
            part.ReplacePegTargets(new[] { new PegTarget { PegPart = part, Qty = 40, DueDate = new DateTime(2026, 12, 10) } });

            new ApplyAct().Execute(part);

            // A2 is listed second but ranked first, so the whole demand goes to it.
            Assert.Equal(new[] { "A2:40" }, acts.Pegs);
            Assert.Equal(60, acts.Acts[0].Qty);
        }

        [Fact]
        public void A_fixed_order_due_after_the_fix_fence_comes_back_as_failed()
        {
            var start = new DateTime(2026, 12, 14);
            var late = new MoPlan(10, start.AddDays(5)) { IsFixed = true };
            var bucket = new InnerBucket("K", late, start, false);
            bucket.MoPlanList.Add(late);

            var placed = bucket.Smooth1(start, 2, false, 0, 0, null, out var failed);

            Assert.Empty(placed);
            Assert.Same(late, Assert.Single(failed));
        }
    }
}
