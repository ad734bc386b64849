using System;
using System.Collections.Generic;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.Persists;

namespace Alrizo.Task.Execution.Design
{
    /// <summary>
    /// Sequence helpers of the design-time model.
    /// </summary>
    public static class Tools
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (source == null) return;
            foreach (var item in source)
                action(item);
        }

        public static void AddRange<T>(this ICollection<T> target, IEnumerable<T> items)
        {
            if (items == null) return;
            foreach (var item in items)
                target.Add(item);
        }

        /// <summary>
        /// The service of type T that the provider gives, or null (also for a null provider).
        /// </summary>
        public static T GetService<T>(IServiceProvider provider) where T : class
        {
            return provider?.GetService(typeof(T)) as T;
        }

        public static bool IsSameOrParentOf(this Type parent, Type child)
        {
            return parent != null && child != null && parent.IsAssignableFrom(child);
        }

        /// <summary>
        /// The nodes below a custom entry (through its folders) that refer to a definition, and
        /// those that nodes providing holders give.
        /// </summary>
        public static IEnumerable<IFDefinitionNodeHolder> GetDefinitionHolders(this FENode node)
        {
            if (node == null || !node.HasChildren) yield break;
            foreach (var child in node.Children)
            {
                if (child is IFDefinitionNodeHolder holder)
                    yield return holder;
                if (child is IFDefinitionNodeHolderProvider provider)
                    foreach (var h in provider.GetDefinitionNodeHolders())
                        yield return h;
                foreach (var h in child.GetDefinitionHolders())
                    yield return h;
            }
        }
    }

    /// <summary>
    /// Names of the design-time model's items.
    /// </summary>
    internal static class MConstants
    {
        /// <summary>
        /// The name of the persist configuration item of the inputs or of the outputs.
        /// </summary>
        public static string GetPersistConfigName(PersistType type)
        {
            return type == PersistType.Input ? "Inputs" : "Outputs";
        }

        public static string GetPersistConfigName(bool input)
        {
            return GetPersistConfigName(input ? PersistType.Input : PersistType.Output);
        }
    }
}
