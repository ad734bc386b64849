using System.Collections.Generic;

namespace System.Threading.Tasks
{
    /// <summary>
    /// The sort the capacity-bucket simulation calls on its batch, bucket and step lists.
    /// </summary>
    public static class ParallelAlgorithms
    {
        /// <summary>
        /// Sorts the list in place by the comparer. Lists of up to sequentialThreshold items are
        /// sorted on the calling thread; longer ones have their two halves sorted on two tasks and
        /// then merged.
        /// </summary>
        public static void Sort<T>(IList<T> list, IComparer<T> comparer, int sequentialThreshold)
        {
            if (list == null)
                throw new ArgumentNullException("list");
            if (list.Count < 2)
                return;

            var items = new T[list.Count];
            list.CopyTo(items, 0);
            if (items.Length <= sequentialThreshold)
                Array.Sort(items, comparer);
            else
            {
                int half = items.Length / 2;
                System.Threading.Tasks.Parallel.Invoke(
                    () => Array.Sort(items, 0, half, comparer),
                    () => Array.Sort(items, half, items.Length - half, comparer));
                var merged = new T[items.Length];
                int i = 0, j = half, k = 0;
                while (i < half && j < items.Length)
                    merged[k++] = (comparer ?? Comparer<T>.Default).Compare(items[j], items[i]) < 0 ? items[j++] : items[i++];
                while (i < half)
                    merged[k++] = items[i++];
                while (j < items.Length)
                    merged[k++] = items[j++];
                items = merged;
            }

            for (int n = 0; n < items.Length; n++)
                list[n] = items[n];
        }
    }
}
