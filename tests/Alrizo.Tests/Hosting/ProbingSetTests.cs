using System;
using System.IO;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using Alrizo.ProcessHosting;
using Alrizo.ProcessHosting.AppFramework;
using Xunit;

namespace Alrizo.Tests.Hosting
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
            var path = Path.Combine(folder, name + ".dll");
            var compiled = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters { OutputAssembly = path, GenerateInMemory = false },
                "namespace Probed { public class Marker { } }");
            Assert.False(compiled.Errors.HasErrors);

            new Server().Initialize(new ProbingSet(assemblyPaths: new[] { path }));

            var type = Type.GetType("Probed.Marker, " + name, throwOnError: true);
            Assert.Equal(Path.GetFullPath(path), Path.GetFullPath(type.Assembly.Location));
            Assert.Same(UserLoadContext.Instance.ProbingSet.RuntimePathsBySimpleName[name], path);
        }
    }
}
