using System.Collections.Generic;
using Alrizo.Simulation.Engine;
using Alrizo.Simulation.EnterpriseLibrary;
using Alrizo.TorraTec.DataModel;
using Alrizo.TorraTec.General.DataModel;
using Alrizo.TorraTec.Simulation;
using Xunit;

namespace Alrizo.Tests.TorraTec
{
    // The simulation's own blocks (056 Simulation/AoUnloader.cs, DispatchingAgent.cs), each on a bare engine.
    public class SimulationBlockTests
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

        /// <summary>A job each time unit into a batching unloader whose batches close after their first job.</summary>
        private class UnloaderModel : ExperimentSimulation
        {
            public AoUnloader Unloader;
            public int Arrived, Batched;

            protected override ActiveObject CreateRoot(Coordinator c)
            {
                c.StopTime = 10.5;
                var root = new ActiveObject(c);
                var source = new AoSource(c) { NewType = typeof(Job), GetInterArrivalTime = s => 1 };
                root.AddChild(source);
                Unloader = new AoUnloader(root) { Type = AoUnloaderType.Batch, BatchSize = 2 };
                Unloader.Enter = u => Arrived++;
                Unloader.Adding = u => Unloader.Position == 0;
                Unloader.Exit = u => Batched += Unloader.Container.Contents.Count;
                var sink = new AoSink(root);
                source.Output.Connect(Unloader.Input);
                Unloader.Output.Connect(sink.Input);
                return root;
            }
        }

        [Fact]
        public void A_job_the_batch_refuses_stays_queued_for_the_next_batch()
        {
            var model = new UnloaderModel();
            model.RunSync();

            Assert.Null(model.Engine.Exception);
            Assert.Equal(model.Arrived, model.Batched + model.Unloader.Count);
        }

        private class Model : ExperimentSimulation
        {
            protected override ActiveObject CreateRoot(Coordinator c) => new ActiveObject(c);
        }

        private class Agent : DispatchingAgent
        {
            public readonly List<ISimEntity> Entered = new List<ISimEntity>();
            public Agent() : base(new Model().Engine) { }
            protected override void EnterEntity(ISimEntity entity) => Entered.Add(entity);
        }

        [Fact]
        public void A_batch_of_one_lot_enters_the_agent()
        {
            var agent = new Agent();
            var batch = new LotBatch<ILot, Step> { BatchID = "B1" };
            batch.Contents.Add(new FabLot("L1", new Product("PROD", new Process("P1"))));

            agent.Add(batch);

            Assert.Same(batch, Assert.Single(agent.Entered));
        }
    }
}
