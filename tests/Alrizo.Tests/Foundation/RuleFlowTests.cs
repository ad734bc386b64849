using System;
using System.Collections.Generic;
using Alrizo.RuleFlow;
using Xunit;

namespace Alrizo.Tests.Foundation
{
    public class RuleFlowTests
    {
        private class Group : IStageTargetGroup
        {
            public IList<IStageTarget> TargetList { get; } = new List<IStageTarget>();
            public IStageTarget FirstTarget => TargetList.Count > 0 ? TargetList[0] : null;
            public IStage CurrentStage { get; set; }
            public object Tag { get; set; }
            public IList<IStageTargetGroup> BranchList { get; set; }
            public void AddTarget(IStageTarget target) => TargetList.Add(target);
            public void AddTargets(IEnumerable<IStageTarget> targets) { foreach (var t in targets) AddTarget(t); }
            public IStageTargetGroup Clone() => (IStageTargetGroup)MemberwiseClone();
        }

        private static IRule Log(string name) =>
            new RuleAction(g => { ((List<string>)g.Tag).Add(name); return g; }, name);

        [Fact]
        public void FlowRunsItsStagesInOrderToAResult()
        {
            using (var engine = new Engine())
            {
                var builder = engine.CreateFlowBuilder().SetName("main")
                    .SetChildStageSelector(BasicStageSelector.Default).SetNextStageSelector(BasicStageSelector.Default);
                var first = builder.CreateStage("A", true).AddRule(Log("a1")).AddRule(Log("a2"));
                var second = builder.CreateStage("B", true).AddRule(Log("b"));
                builder.AddFirstStage(first.Build());
                builder.AddStage(second);
                builder.SetNextStage("A", "B");
                var flow = builder.Build();

                var log = new List<string>();
                var group = new Group { Tag = log };
                var result = engine.ExecuteFlow(flow, new List<IStageTargetGroup> { group });

                Assert.Same(group, Assert.Single(result));
                Assert.Null(group.CurrentStage);
                Assert.Equal(new[] { "a1", "a2", "b" }, log);
            }
        }

        // Picks no next stage for any group.
        private class NoStageSelector : IStageSelector
        {
            public IEnumerable<IStageTargetGroup> Select(IStageTargetGroup target, IDictionary<string, ITransition> candidate) => null;
        }

        [Fact]
        public void AStageThatEmitsNothingEndsTheRunWithoutAResult()
        {
            using (var engine = new Engine())
            {
                var builder = engine.CreateFlowBuilder().SetName("main")
                    .SetChildStageSelector(BasicStageSelector.Default).SetNextStageSelector(new NoStageSelector());
                builder.AddFirstStage(builder.CreateStage("A", true).AddRule(Log("a")).Build());
                builder.AddStage(builder.CreateStage("B", true).AddRule(Log("b")));
                builder.SetNextStage("A", "B");
                var flow = builder.Build();

                var log = new List<string>();
                var result = engine.ExecuteFlow(flow, new List<IStageTargetGroup> { new Group { Tag = log } });

                Assert.Empty(result);
                Assert.Equal(new[] { "a" }, log);
            }
        }

        private class Target : IStageTarget
        {
            public float Qty;
            public IInput Input => null;
            public IStageTargetGroup TargetGroup { get; set; }
            public IStageTarget Clone(IStageTargetGroup newTargetGroup) => new Target { Qty = Qty, TargetGroup = newTargetGroup };
        }

        // A group whose clone holds copies of its targets.
        private class CopyingGroup : Group, IStageTargetGroup
        {
            IStageTargetGroup IStageTargetGroup.Clone()
            {
                var copy = new CopyingGroup();
                foreach (var t in TargetList) copy.AddTarget(t.Clone(copy));
                return copy;
            }
        }

        private class ScalingSelector : RatioStageSelector
        {
            public override IStageTarget ApplyRatio(IStageTarget target, float ratio) =>
                new Target { Qty = ((Target)target).Qty * ratio, TargetGroup = target.TargetGroup };
        }

        private class Candidate : ITransition
        {
            public IStage Stage { get; set; }
            public object Condition { get; set; }
        }

        [Fact]
        public void RatioSelectorSplitsTheTargetsByTheCandidatesRatios()
        {
            var group = new CopyingGroup();
            group.AddTarget(new Target { Qty = 10, TargetGroup = group });
            var candidate = new Dictionary<string, ITransition> { ["A"] = new Candidate { Condition = "0.9" }, ["B"] = new Candidate { Condition = "0.1" } };

            var result = new List<IStageTargetGroup>(new ScalingSelector().Select(group, candidate));

            Assert.Equal(2, result.Count);
            Assert.Equal(9f, ((Target)Assert.Single(result[0].TargetList)).Qty, 3);
            Assert.Equal(1f, ((Target)Assert.Single(result[1].TargetList)).Qty, 3);
            Assert.Equal(10f, ((Target)Assert.Single(group.TargetList)).Qty);
        }

        // A stage of the caller's own, not derived from Stage.
        private class OwnStage : IStage
        {
            public OwnStage(string id) { StageID = id; }
            public string StageID { get; }
            public IDictionary<string, ITransition> ChildList { get; } = new Dictionary<string, ITransition>();
            public IDictionary<string, ITransition> NextList { get; } = new Dictionary<string, ITransition>();
            public IEngine Engine => null;
            public int Level => 0;
            public IList<IRule> RuleList => null;
            public IStage Parent => null;
            public IFlow Flow => null;
            public IStageSelector ChildSelector => null;
            public IStageSelector NextSelector => null;
            public IStageProperties Properties { get; set; }
            public object Tag { get; set; }
            public bool AvailableToMerge => true;
            public string State { get; set; }
            public bool Enabled { get; set; }
            public IEnumerable<IStageTargetGroup> Execute(IStageTargetGroup target) => null;
            public IStageTargetGroup ExecuteRule(IStageTargetGroup target) => target;
            public IEnumerable<IStageTargetGroup> SelectChild(IStageTargetGroup target) => null;
            public IEnumerable<IStageTargetGroup> SelectNext(IStageTargetGroup target) => null;
            public IEnumerable<IStageTargetGroup> SelectNextOrParent(IStageTargetGroup target) => null;
        }

        [Fact]
        public void OwnStageAddedToTheFlowTakesItsNextStage()
        {
            using (var engine = new Engine())
            {
                var builder = engine.CreateFlowBuilder().SetName("main")
                    .SetChildStageSelector(BasicStageSelector.Default).SetNextStageSelector(BasicStageSelector.Default);
                var own = new OwnStage("A");
                builder.AddFirstStage(own);
                builder.AddStage(builder.CreateStage("B", true));
                builder.SetNextStage("A", "B");

                Assert.Equal("B", Assert.Single(own.NextList).Value.Stage.StageID);
            }
        }

        [Fact]
        public void OwnStagesTakeAChildFlow()
        {
            using (var engine = new Engine())
            {
                var child = engine.CreateFlowBuilder().SetName("child")
                    .SetChildStageSelector(BasicStageSelector.Default).SetNextStageSelector(BasicStageSelector.Default);
                var ownChild = new OwnStage("C");
                var stageChild = child.CreateStage("D", true).Build();
                child.AddFirstStage(ownChild);
                child.AddFirstStage(stageChild);
                var builder = engine.CreateFlowBuilder().SetName("main");
                var own = new OwnStage("P");
                builder.AddFirstStage(own);
                builder.SetChild("P", child);

                Assert.Same(ownChild, own.ChildList["C"].Stage);
                Assert.Same(stageChild, own.ChildList["D"].Stage);
                Assert.Same(own, stageChild.Parent);
            }
        }

        [Fact]
        public void FlowWithoutStagesIsRefused()
        {
            using (var engine = new Engine())
            {
                var builder = engine.CreateFlowBuilder().SetName("empty");
                Assert.Throws<InvalidOperationException>(() => builder.Build());
            }
        }

        [Fact]
        public void PresetSkipsRulesThatAreNotRegistered()
        {
            using (var engine = new Engine())
            {
                engine.Rules.AddRule(Log("known"));
                engine.Rules.AddPreset(new RulePreset("p", new[] { "known", "missing" }, null));

                var rule = Assert.Single(engine.Rules.GetPresetRules("p"));
                Assert.Equal("known", rule.Name);
                Assert.Empty(engine.Rules.GetPresetRules("no such preset"));
            }
        }
    }
}
