using Alrizo.Simulation.Engine;
using Alrizo.Task.Execution;
using System.Collections.Concurrent;

namespace Alrizo.TorraTec.Simulation
{
    using WipCollection = ConcurrentHashSet<ISimEntity>;
    using WipGroupDictionary = ConcurrentDictionary<string, IWipGroup>;
    using WipCollectionDictionary = ConcurrentDictionary<string, ConcurrentHashSet<ISimEntity>>;


}
