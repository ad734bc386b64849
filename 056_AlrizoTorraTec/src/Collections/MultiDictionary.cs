using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrizo.Collections
{
    /// <summary>
    /// A dictionary holding several values per key.
    /// </summary>
    [Serializable]
    public class MultiDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, ICollection<TValue>> _dict = new Dictionary<TKey, ICollection<TValue>>();
        private readonly bool _unique;

        public MultiDictionary() : this(false) { }

        /// <param name="unique">true: a key holds each value once (a set per key).</param>
        public MultiDictionary(bool unique)
        {
            _unique = unique;
        }

        public int Count { get { return _dict.Count; } }

        public IEnumerable<TKey> Keys { get { return _dict.Keys; } }

        /// <summary>All values of all keys.</summary>
        public IEnumerable<TValue> Values { get { return _dict.Values.SelectMany(v => v); } }

        public ICollection<TValue> this[TKey key]
        {
            get
            {
                ICollection<TValue> values;
                return _dict.TryGetValue(key, out values) ? values : new List<TValue>();
            }
        }

        public void Add(TKey key, TValue value)
        {
            ICollection<TValue> values;
            if (!_dict.TryGetValue(key, out values))
            {
                values = _unique ? (ICollection<TValue>)new HashSet<TValue>() : new List<TValue>();
                _dict.Add(key, values);
            }
            values.Add(value);
        }

        public void AddMany(TKey key, IEnumerable<TValue> values)
        {
            foreach (var value in values)
                Add(key, value);
        }

        public bool Remove(TKey key, TValue value)
        {
            ICollection<TValue> values;
            if (!_dict.TryGetValue(key, out values))
                return false;
            bool removed = values.Remove(value);
            if (values.Count == 0)
                _dict.Remove(key);
            return removed;
        }

        public bool Remove(TKey key) { return _dict.Remove(key); }

        public bool ContainsKey(TKey key) { return _dict.ContainsKey(key); }

        public bool TryGetValue(TKey key, out ICollection<TValue> values)
        {
            return _dict.TryGetValue(key, out values);
        }

        public void Clear() { _dict.Clear(); }
    }

    /// <summary>
    /// A dictionary keyed by two keys.
    /// </summary>
    [Serializable]
    public class DoubleDictionary<TKey1, TKey2, TValue>
    {
        private readonly Dictionary<TKey1, Dictionary<TKey2, TValue>> _dict = new Dictionary<TKey1, Dictionary<TKey2, TValue>>();

        public IEnumerable<TKey1> Keys { get { return _dict.Keys; } }

        public IEnumerable<TValue> Values { get { return _dict.Values.SelectMany(d => d.Values); } }

        public bool TryGetValue(TKey1 key1, TKey2 key2, out TValue value)
        {
            Dictionary<TKey2, TValue> inner;
            if (_dict.TryGetValue(key1, out inner))
                return inner.TryGetValue(key2, out value);
            value = default(TValue);
            return false;
        }

        public void Set(TKey1 key1, TKey2 key2, TValue value)
        {
            Dictionary<TKey2, TValue> inner;
            if (!_dict.TryGetValue(key1, out inner))
                _dict.Add(key1, inner = new Dictionary<TKey2, TValue>());
            inner[key2] = value;
        }

        public bool Remove(TKey1 key1, TKey2 key2)
        {
            Dictionary<TKey2, TValue> inner;
            return _dict.TryGetValue(key1, out inner) && inner.Remove(key2);
        }

        public void Clear() { _dict.Clear(); }
    }
}
