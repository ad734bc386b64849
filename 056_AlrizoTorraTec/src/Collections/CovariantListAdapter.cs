using System;
using System.Collections;
using System.Collections.Generic;

namespace Alrizo.Collections
{
    /// <summary>
    /// A list of TDerived seen as a list of its base TBase; it reads and writes the wrapped list, and
    /// an item put in through it must be a TDerived.
    /// </summary>
    public class CovariantListAdapter<TBase, TDerived> : IList<TBase> where TDerived : TBase
    {
        private readonly IList<TDerived> list;

        public CovariantListAdapter(IList<TDerived> list)
        {
            if (list == null)
                throw new ArgumentNullException("list");
            this.list = list;
        }

        public TBase this[int index]
        {
            get { return list[index]; }
            set { list[index] = (TDerived)value; }
        }

        public int Count { get { return list.Count; } }

        public bool IsReadOnly { get { return list.IsReadOnly; } }

        public void Add(TBase item) { list.Add((TDerived)item); }

        public void Clear() { list.Clear(); }

        public bool Contains(TBase item) { return item is TDerived && list.Contains((TDerived)item); }

        public void CopyTo(TBase[] array, int arrayIndex)
        {
            for (int i = 0; i < list.Count; i++)
                array[arrayIndex + i] = list[i];
        }

        public int IndexOf(TBase item) { return item is TDerived ? list.IndexOf((TDerived)item) : -1; }

        public void Insert(int index, TBase item) { list.Insert(index, (TDerived)item); }

        public bool Remove(TBase item) { return item is TDerived && list.Remove((TDerived)item); }

        public void RemoveAt(int index) { list.RemoveAt(index); }

        public IEnumerator<TBase> GetEnumerator()
        {
            foreach (var item in list)
                yield return item;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
