using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Alrizo.ProcessHosting;
using Alrizo.ProcessHosting.AppFramework;
using Xunit;

namespace Alrizo.Tests.Hosting2
{
    public class ProbingSetTests
    {
        /// <summary>
        /// A server initialized with a probing set loads an assembly that lies outside the
        /// application's folders from the path that the set names.
        /// </summary>
        [Fact]
        public void ServerInitializeResolvesAssemblyFromProbingSet()
        {
            var folder = Path.Combine(Path.GetTempPath(), "probing-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var name = "Probed" + Guid.NewGuid().ToString("N");
            var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Save, folder);
            builder.DefineDynamicModule(name, name + ".dll").DefineType("Probed.Marker", TypeAttributes.Public).CreateType();
            builder.Save(name + ".dll");
            var path = Path.Combine(folder, name + ".dll");

            new Server().Initialize(new ProbingSet(assemblyPaths: new[] { path }));

            var type = Type.GetType("Probed.Marker, " + name, throwOnError: true);
            Assert.Equal(Path.GetFullPath(path), Path.GetFullPath(type.Assembly.Location));
            Assert.Same(UserLoadContext.Instance.ProbingSet.RuntimePathsBySimpleName[name], path);
        }
    }
}
