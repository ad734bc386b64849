using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Types.Fabryka.FabrykaObiektow;
using Xunit;

namespace Alrizo.Tests.Types
{
    [Collection("FabrykaObiektow")]
    public class FabrykaObiektowTests : IDisposable
    {
        public interface IRozszerzenie { }

        private class Rozszerzenie : IRozszerzenie { }

        private class Kontener : IKontenerObiektow
        {
            public object ResolveInstance(Type type) { return type == typeof(IRozszerzenie) ? new Rozszerzenie() : null; }
            public T ResolveInstance<T>() { return (T)ResolveInstance(typeof(T)); }
            public object ResolveNamedInstance(Type type, string name) { return name == "a" ? ResolveInstance(type) : null; }
            public T ResolveNamedInstance<T>(string name) { return (T)ResolveNamedInstance(typeof(T), name); }
            public IEnumerable<T> ResolveAllInstances<T>() { return typeof(T) == typeof(IRozszerzenie) ? new[] { (T)(object)new Rozszerzenie(), (T)(object)new Rozszerzenie() } : Enumerable.Empty<T>(); }
        }

        public void Dispose()
        {
            FabrykaObiektow.UstawKontener(null);
        }

        [Fact]
        public void BezKonteneraNicNieZnajdujeINigdyNieRzucaWyjatku()
        {
            FabrykaObiektow.UstawKontener(null);

            Assert.Null(Fabryka.GetInstance<IRozszerzenie>(false));
            Assert.Empty(FabrykaObiektow.Fabryka.GetAllInstances<IRozszerzenie>(false));
            Assert.Null(FabrykaObiektow.Fabryka.GetInstance<IRozszerzenie>(raiseErrorWhenNotFound: true));
        }

        [Fact]
        public void ZKontenerZnajdujeRozszerzeniaPoTypieINazwie()
        {
            FabrykaObiektow.UstawKontener(new Kontener());

            Assert.IsType<Rozszerzenie>(FabrykaObiektow.Fabryka.GetInstance<IRozszerzenie>());
            Assert.Equal(2, Fabryka.GetAllInstances<IRozszerzenie>(false).Count);
            Assert.NotNull(FabrykaObiektow.Fabryka.GetNamedInstance<IRozszerzenie>("a"));
            Assert.Null(FabrykaObiektow.Fabryka.GetNamedInstance<IRozszerzenie>("b", true));
        }
    }
}
