using System.Linq;
using Alrizo.Task.Execution.Design.Projects;
using Alrizo.Task.Execution.Design.UIComponents;

namespace Alrizo.TorraTec.Design.Statistics
{
    /// <summary>
    /// What the expression builder of a statistics editor compiles an expression against.
    /// </summary>
    internal static class ExpressionCodeHelper
    {
        /// <summary>
        /// The assemblies of the library that statistics expressions name (the TorraTec library, the
        /// simulation engine, the model runtime) and those the project references.
        /// </summary>
        public static void AddAssemblyReferences(ExpressionBuilderHost host, VProject project)
        {
            host.AddAssemblyReference(typeof(Alrizo.TorraTec.Simulation.ILot).Assembly.Location);
            host.AddAssemblyReference(typeof(Alrizo.Simulation.Engine.Time).Assembly.Location);
            host.AddAssemblyReference(typeof(Alrizo.Task.Execution.ModelContext).Assembly.Location);
            if (project == null) return;
            foreach (var reference in project.GetAssemblyReferences() ?? Enumerable.Empty<string>())
                host.AddAssemblyReference(reference);
        }
    }
}
