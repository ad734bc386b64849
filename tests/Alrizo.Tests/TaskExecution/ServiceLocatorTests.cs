using System;
using System.Linq;
using Alrizo.Task.Execution;
using Xunit;

namespace Alrizo.Tests.TaskExecution
{
    public interface IGreeter { string Greet(); }

    public class PlainGreeter : IGreeter { public string Greet() => "plain"; }

    public class LoudGreeter : IGreeter { public string Greet() => "LOUD"; }

    public class Counter { public int Count; }

    public interface IStore<T> { T Value { get; } }

    public class DefaultStore<T> : IStore<T> { public T Value => default(T); }

    /// <summary>Takes its greeter from the container.</summary>
    public class Greeting
    {
        public Greeting(IGreeter greeter) { Greeter = greeter; }
        public IGreeter Greeter { get; }
    }

    /// <summary>A runtime controller: a model registers its own subclass in its place.</summary>
    public class RuntimeController : IModelController
    {
        Type IModelController.ControllerType => typeof(RuntimeController);
    }

    public class ModelController : RuntimeController
    {
    }

    /// <summary>Two constructors of one parameter each.</summary>
    public class Label
    {
        public Label(string text) { Text = text; }
        public Label(int number) { Text = "#" + number; }
        public string Text { get; }
    }

    [Collection("TaskExecution")]
    public class ServiceLocatorTests : IDisposable
    {
        public ServiceLocatorTests() => ServiceLocator.ResetContainter();

        public void Dispose() => ServiceLocator.ResetContainter();

        [Fact]
        public void RegisteredControllerReplacesTheRuntimeDefault()
        {
            var control = new ModelController();
            ServiceLocator.RegisterController(control);

            Assert.Same(control, ServiceLocator.Resolve<RuntimeController>(true));
        }

        [Fact]
        public void ConstructorDependenciesComeFromTheContainer()
        {
            ServiceLocator.Register<IGreeter, LoudGreeter>();
            // Without a parameterless constructor a type is made only once registered.
            Assert.Null(ServiceLocator.Resolve<Greeting>());
            ServiceLocator.Register<Greeting>();

            Assert.IsType<LoudGreeter>(ServiceLocator.Resolve<Greeting>().Greeter);
        }

        [Fact]
        public void ForcedResolveMakesOneInstanceAndUnknownContractsGiveNull()
        {
            var first = ServiceLocator.Resolve<Counter>(true);
            Assert.Same(first, ServiceLocator.Resolve<Counter>(false));
            Assert.Null(ServiceLocator.Resolve<IGreeter>(true));
        }

        [Fact]
        public void OpenGenericRegistrationServesEveryClosedType()
        {
            ServiceLocator.Register(typeof(IStore<>), typeof(DefaultStore<>));

            Assert.IsType<DefaultStore<int>>(ServiceLocator.Resolve<IStore<int>>());
            Assert.IsType<DefaultStore<string>>(ServiceLocator.Resolve<IStore<string>>());
        }

        [Fact]
        public void InstanceRegisteredTwiceUnderOneNameIsRefused()
        {
            ServiceLocator.RegisterInstance<IGreeter>(new PlainGreeter(), "greeter");
            Assert.ThrowsAny<InvalidOperationException>(() => ServiceLocator.RegisterInstance<IGreeter>(new LoudGreeter(), "greeter"));
        }

        [Fact]
        public void TypeRegistryCreatesTheRegisteredSubtype()
        {
            TypeRegistry.Register<IGreeter>(typeof(LoudGreeter), "loud");
            TypeRegistry.Register<IGreeter>(typeof(PlainGreeter));

            Assert.IsType<LoudGreeter>(TypeRegistry.Create<IGreeter>("loud"));
            Assert.IsType<PlainGreeter>(TypeRegistry.Create<IGreeter>());
            Assert.Equal(typeof(PlainGreeter), TypeRegistry.Resolve<IGreeter>("unknown"));
        }

        [Fact]
        public void TypeRegistryPicksTheConstructorThatTakesTheArguments()
        {
            Assert.Equal("a", TypeRegistry.Create<Label>(new object[] { "a" }).Text);
            Assert.Equal("#5", TypeRegistry.Create<Label>(new object[] { 5 }).Text);
        }
    }
}
