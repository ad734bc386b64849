using System.Collections.Generic;

using Alrizo.Simulation;
using Alrizo.Simulation.Engine;

using Xunit;

namespace Alrizo.Tests.Simulation
{
    public class EngineTests
    {
        private class Model : ExperimentSimulation
        {
            public readonly List<string> Log = new List<string>();

            protected override ActiveObject CreateRoot(Coordinator c)
            {
                c.StopTime = 10;
                var root = new ActiveObject(c);

                // A recycled timeout fires every 2 units until the stop time.
                var tick = new EventTimeout(root, 2, (s, a) => Log.Add("tick@" + (double)root.Now)) { Recycle = true };
                tick.Start();

                // Same time, lower priority first; same priority in scheduling order.
                root.AddTimeout(3, (s, a) => Log.Add("b@3"), 5);
                root.AddTimeout(3, (s, a) => Log.Add("a@3"), -5);
                root.AddTimeout(3, (s, a) => Log.Add("c@3"), 5);
                return root;
            }
        }

        [Fact]
        public void EventCalendar_RunsInTimeAndPriorityOrder_AndStopsAtStopTime()
        {
            var model = new Model();
            model.RunSync();

            Assert.Equal(new[] { "tick@2", "a@3", "b@3", "c@3", "tick@4", "tick@6", "tick@8" }, model.Log);
            Assert.Equal(CoordinatorStateType.Finished, model.Engine.State);
            Assert.Equal(8.0, (double)model.Engine.Now);
        }

        private class OneEvent : ExperimentSimulation
        {
            protected override ActiveObject CreateRoot(Coordinator c)
            {
                c.StopTime = 10;
                var root = new ActiveObject(c);
                root.AddTimeout(1, (s, a) => { });
                return root;
            }
        }

        [Fact]
        public void RunSync_EndsWhenNoEventIsLeft()
        {
            var model = new OneEvent();

            Assert.True(System.Threading.Tasks.Task.Run(() => model.RunSync()).Wait(10000));
            Assert.Equal(CoordinatorStateType.Finished, model.Engine.State);
        }

        private class ThreeRuns : ExperimentMultipleRuns
        {
            public readonly List<string> Log = new List<string>();

            protected override ActiveObject CreateRoot(Coordinator c)
            {
                c.StopTime = 10;
                var root = new ActiveObject(c);
                root.AddTimeout(1, (s, a) => Log.Add("event"));
                return root;
            }

            public override bool OnFinished(Coordinator c, int run) { Log.Add("end " + run); return true; }
            public override bool ContinueRunning(int run) => run < 3;
        }

        [Fact]
        public void MultipleRuns_RunSync_RunsEachRunOnce()
        {
            var model = new ThreeRuns();

            Assert.True(System.Threading.Tasks.Task.Run(() => model.RunSync()).Wait(10000));
            Assert.Equal(new[] { "event", "end 0", "event", "end 1", "event", "end 2" }, model.Log);
            Assert.Equal(3, model.Runs);
        }

        private class RecycledTick : ExperimentSimulation
        {
            public EventTimeout Tick;

            protected override ActiveObject CreateRoot(Coordinator c)
            {
                c.StopTime = 5;
                var root = new ActiveObject(c);
                Tick = new EventTimeout(root, 2, (s, a) => { }) { Recycle = true };
                Tick.Start();
                return root;
            }
        }

        [Fact]
        public void RecycledTimeout_LastTimeIsWhenItLastFired()
        {
            var model = new RecycledTick();
            model.RunSync();

            Assert.Equal(4.0, (double)model.Tick.LastTime);
        }

        private class ConditionChart : ExperimentSimulation
        {
            public Statechart Chart;
            public State Closed, Open;

            protected override ActiveObject CreateRoot(Coordinator c)
            {
                c.StopTime = 10;
                var root = new ActiveObject(c);
                var opened = false;
                root.AddTimeout(2, (s, a) => opened = true);
                Chart = new Statechart(root);
                Closed = Chart.AddState("Closed", true);
                Open = Chart.AddState("Open");
                Chart.AddTransition(Closed, new ConditionDelegate(s => opened), Open);
                return root;
            }
        }

        [Fact]
        public void ConditionTransition_FiresWhenItsConditionBecomesTrueLater()
        {
            var model = new ConditionChart();
            model.RunSync();

            Assert.Null(model.Engine.Exception);
            Assert.Same(model.Open, model.Chart.ActiveState);
        }

        [Fact]
        public void Delay_RejectsNegativeTimeout()
        {
            var c = new Model().Engine;
            var ao = new ActiveObject(c);

            Assert.Throws<SimulationException>(() => ao.AddTimeout(-1, (s, a) => { }));
        }
    
        [Fact]
        public void CircularList_RejectsNonPositiveSize_WithItsMessage()
        {
            var e = Assert.Throws<System.ArgumentException>(() => new CircularList<int>(0));

            Assert.Equal("<maximum> argument is non positive number", e.Message);
        }
    }
}
