using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.RuleFlow;
using Alrizo.Task.Execution;
using Alrizo.Task.Framework;
using Alrizo.TorraTec;
using Alrizo.TorraTec.DataModel;
using Alrizo.TorraTec.General.DataModel;
using Xunit;

namespace Alrizo.Tests.TorraTec
{
    // The factory libraries as the model runtime takes them in: a model assembly is bound, its library
    // configured, and the pegger later asks the runtime for every rule the library put there.
    [Collection("TaskExecution")]
    public class LibraryBindingTests : IDisposable
    {
        public void Dispose() => ServiceLocator.ResetContainter();

        [Fact]
        public void GeneralLibraryBindsAndHandsItsRulesToThePegger()
        {
            var task = new ModelTask();
            task.Init(new TaskExecutionContext(null,
                new Dictionary<string, object> { ["#assembly"] = "Alrizo.TorraTec.General" },
                new Dictionary<string, object>()));

            Assert.Null(task.Exception);
            Assert.Equal(new[] { "BuildInPlan", "PrepareTargets", "PrepareWip", "ManipulateDemand" },
                ServiceLocator.ResolveMany<IRule>().Select(r => r.GetType().Name).ToArray());
            Assert.NotNull(ServiceLocator.Resolve<GeneralConfiguration>(false));
        }

        [Fact]
        public void TorraTecLibraryConfiguresItsRulesDispatchersAndSettings()
        {
            IModelConfigurable library = new TorraTecLibrary();
            library.Configure();

            Assert.Equal(9, ServiceLocator.ResolveMany<IRule>().Count());
            Assert.Same(TorratecConfiguration.Instance, ServiceLocator.Resolve<TorratecConfiguration>(false));
            Assert.Equal(typeof(Alrizo.TorraTec.Simulation.FifoDispatcher), TypeRegistry.Resolve<Alrizo.TorraTec.Simulation.IEntityDispatcher>("Fifo"));
        }
    }
}
