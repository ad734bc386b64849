using System.Collections.Generic;

using Alrizo.Distributions;
using Alrizo.Simulation.Engine;
using Alrizo.Simulation.Engine.Collections;
using Alrizo.Simulation.EnterpriseLibrary;

using Xunit;

namespace Alrizo.Tests.Simulation
{
    public class FlowBlocksTests
    {
        private class Job : ISimEntity
        {
            public int Priority => 0;
            public IList<ISimResource> Resources => null;
            public bool HasResources => false;
            public IList<ISimEntity> Contents => null;
            public bool HasContents => false;
            public int NumOfUnits => 1;
        }

        /// <summary>
        /// Source (Poisson arrivals, rate 1) -> queue -> server (exponential service, rate 2) -> sink.
        /// </summary>
        private class MM1Model : ExperimentSimulation
        {
            private readonly long _seed;
            private readonly Time _stopTime;
            private readonly Dictionary<ISimEntity, Time> _entered = new Dictionary<ISimEntity, Time>();

            public AoSink Sink;
            public StatisticsDiscrete Waits = new StatisticsDiscrete();

            public MM1Model(long seed, Time stopTime)
            {
                _seed = seed;
                _stopTime = stopTime;
            }

            protected override ActiveObject CreateRoot(Coordinator c)
            {
                c.RandomGenerator = new MT19937(_seed);
                c.StopTime = _stopTime;

                var root = new ActiveObject(c);
                var source = new AoSource(c) { NewType = typeof(Job) };
                root.AddChild(source);
                var queue = new AoQueue(root);
                var server = new AoServer(c);
                root.AddChild(server);
                Sink = new AoSink(root);

                server.GetServiceTime = s => server.Exponential(2.0);
                queue.Enter = s => _entered[queue.Entity] = queue.Now;
                queue.Exit = s => Waits.Add((double)(queue.Now - _entered[queue.Entity]));

                source.Output.Connect(queue.Input);
                queue.Output.Connect(server.Input);
                server.Output.Connect(Sink.Input);
                return root;
            }
        }

        private class MM1SplayModel : MM1Model
        {
            public MM1SplayModel(long seed, Time stopTime) : base(seed, stopTime) { }

            protected override IPriorityQueue<Event> CreateEventQueue(IComparer<Event> comparer)
            {
                return new SplayTreeQueue<Event> { Comparer = comparer };
            }
        }

        private class MM1HenriksenModel : MM1Model
        {
            public MM1HenriksenModel(long seed, Time stopTime) : base(seed, stopTime) { }

            protected override IPriorityQueue<Event> CreateEventQueue(IComparer<Event> comparer)
            {
                return new HenriksenQueue<Event> { Comparer = comparer };
            }
        }

        private class FixedServiceModel : ExperimentSimulation
        {
            public AoSink Sink;

            protected override ActiveObject CreateRoot(Coordinator c)
            {
                c.StopTime = 10.5;
                var root = new ActiveObject(c);
                var source = new AoSource(c) { NewType = typeof(Job), GetInterArrivalTime = s => 1 };
                root.AddChild(source);
                var server = new AoServer(c) { ServiceTime = 0.5 };
                root.AddChild(server);
                Sink = new AoSink(root);
                source.Output.Connect(server.Input);
                server.Output.Connect(Sink.Input);
                return root;
            }
        }

        private class TimetableModel : ExperimentSimulation
        {
            public readonly List<string> Seen = new List<string>();

            protected override ActiveObject CreateRoot(Coordinator c)
            {
                c.StopTime = 10;
                var root = new ActiveObject(c);
                var schedule = new AoSchedule(root)
                {
                    ScheduleTable = new List<AoScheduleItem> { new AoScheduleItem(2, 3), new AoScheduleItem(5, 1) }
                };
                schedule.Notify += s => Seen.Add(schedule.Limit + "/" + schedule.Capacity);
                return root;
            }
        }

        [Fact]
        public void Schedule_NotifiesWithTheCapacityOfTheRowReached()
        {
            var model = new TimetableModel();
            model.RunSync();

            Assert.Null(model.Engine.Exception);
            Assert.Equal(new[] { "3/3", "1/1" }, model.Seen);
        }

        [Fact]
        public void ServerWithoutHandler_ServesInItsServiceTime()
        {
            var model = new FixedServiceModel();
            model.RunSync();

            Assert.Null(model.Engine.Exception);
            Assert.Equal(10, model.Sink.Count);
        }

        [Fact]
        public void Sink_KeepsTheLastEntityAfterTheRun()
        {
            var model = new FixedServiceModel();
            model.RunSync();

            Assert.Null(model.Engine.Exception);
            Assert.NotNull(model.Sink.Entity);
        }

        private class SelectModel : ExperimentSimulation
        {
            public AoSelectOutput Select;

            protected override ActiveObject CreateRoot(Coordinator c)
            {
                c.StopTime = 3.5;
                var root = new ActiveObject(c);
                var source = new AoSource(c) { NewType = typeof(Job), GetInterArrivalTime = s => 1 };
                root.AddChild(source);
                Select = new AoSelectOutput(root) { SelectCondition = s => true };
                source.Output.Connect(Select.Input);
                Select.OutputTrue.Connect(new AoSink(root).Input);
                Select.OutputFalse.Connect(new AoSink(root).Input);
                return root;
            }
        }

        [Fact]
        public void SelectOutput_KeepsTheLastEntityAfterTheRun()
        {
            var model = new SelectModel();
            model.RunSync();

            Assert.Null(model.Engine.Exception);
            Assert.NotNull(model.Select.Entity);
        }

        private static MM1Model Run(long seed, double stopTime)
        {
            return Run(new MM1Model(seed, stopTime));
        }

        private static MM1Model Run(MM1Model model)
        {
            model.RunSync();
            Assert.Null(model.Engine.Exception);
            Assert.Equal(CoordinatorStateType.Finished, model.Engine.State);
            return model;
        }

        [Fact]
        public void SourceQueueServerSink_GiveThroughputAndWaitOfMM1()
        {
            const double T = 20000;
            var model = Run(42, T);

            // lambda = 1, mu = 2: throughput 1 per unit, mean wait in queue lambda / (mu (mu - lambda)) = 0.5.
            Assert.InRange(model.Sink.Count / T, 0.97, 1.03);
            Assert.InRange(model.Waits.Mean, 0.45, 0.55);
            Assert.True(model.Engine.Now <= T);
        }

        [Fact]
        public void SameSeed_RepeatsExactly()
        {
            var a = Run(7, 2000);
            var b = Run(7, 2000);
            var c = Run(8, 2000);

            Assert.Equal(a.Sink.Count, b.Sink.Count);
            Assert.Equal(a.Waits.SampleCount, b.Waits.SampleCount);
            Assert.Equal(a.Waits.Mean, b.Waits.Mean);
            Assert.NotEqual(a.Waits.Mean, c.Waits.Mean);
        }
    
        [Fact]
        public void OtherEventCalendars_GiveTheSameRun()
        {
            var heap = Run(5, 2000);
            var splay = Run(new MM1SplayModel(5, 2000));
            var henriksen = Run(new MM1HenriksenModel(5, 2000));

            Assert.Equal(heap.Waits.Mean, splay.Waits.Mean);
            Assert.Equal(heap.Waits.Mean, henriksen.Waits.Mean);
            Assert.Equal(heap.Sink.Count, henriksen.Sink.Count);
        }
    }
}
