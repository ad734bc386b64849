/*
 * Lazily builds, once per thread, a list of aggregate function descriptions loaded from the
 * current app domain's assemblies, and looks them up by name, ignoring case.
 */
using System;
using System.Collections.Generic;

namespace Alrizo.ObjectExpressions
{
  internal class AggregateFunctionFactory
  {
    /// <summary>
    /// Each thread gets its own instance and list, so no locking is needed.
    /// </summary>
    [ThreadStatic]
    static AggregateFunctionFactory instance;

    public static AggregateFunctionFactory Instance
    {
      get
      {
        if (instance == null)
        {
          instance = new AggregateFunctionFactory();
        }
        return instance;
      }
    }

    private AggregateFunctionFactory()
    {
    }

    public bool Contains(string name)
    {
      return this.Find(name) != null;
    }

    public AggregateFunctionInfo Find(string name)
    {
      // Returns the first match, or null when none matches, which Contains tests for.
      return this.GetAggregates().Find(info => string.Compare(info.Name, name, true) == 0);
    }

    private List<AggregateFunctionInfo> aggregates;
    public List<AggregateFunctionInfo> GetAggregates()
    {
      if (this.aggregates == null)
      {
        var aggregateList = new List<AggregateFunctionInfo>();
        var loader = new AggregateFunctionLoader(aggregateList);
        // Assemblies loaded after this first call are never scanned, since the list is then
        // cached.
        loader.LoadFrom(AppDomain.CurrentDomain.GetAssemblies());
        this.aggregates = aggregateList;
      }
      return this.aggregates;
    }
  }
}
