using System;
using System.Collections.Generic;

namespace Alrizo.Simulation.Engine
{
    /// <summary>
    /// Histogram with uniform distribution of samples into fixed number of 
    /// buckets, i.e. if number of unique values exceeds the number
    /// of buckets supplied in constructor.
    /// </summary>
    [Serializable]
    public class HistogramSmart : Histogram
    {
        /// <summary>
        /// Lists merge methods for histogram
        /// </summary>
        public enum MergeMethods
        {
            Accumulate = 0,
            Mean = 1,
            Max = 2,
            Min = 3,
        }

        int _maxSize;
        MergeMethods _mergeMethods;

        /// <summary>
        /// Initializes new instance.
        /// </summary>
        public HistogramSmart(int maxIndex)
            : this(maxIndex, MergeMethods.Mean)
        {
        }

        /// <summary>
        /// Initializes new instance.
        /// </summary>
        public HistogramSmart(int maxIndex, MergeMethods m)
        {
            // A maxIndex of zero or less falls back to 2 buckets.
            this._maxSize = maxIndex > 0 ? maxIndex : 2;
            this._mergeMethods = m;
        }

        /// <summary>
        /// Adds data
        /// </summary>
        public override void Add(double value)
        {
            int i = FindIndex(value);
            // Merging happens only when a new distinct value would go past the limit; values that
            // are already present never trigger it.
            if (_list.Count == _maxSize && i < 0)
            {
                MergeBuckets();
                // The index must be searched again because merging replaced the list.
                i = Search(value);
            }
            if (i < 0)
                i = Search(value);
            Add(i, value);
        }

        /// <summary>
        /// Merges the buckets.
        /// </summary>
        public virtual void MergeBuckets()
        {
            List<Bucket> v = new List<Bucket>();
            Bucket merged;
            int i = 0;
            int j = 0;
            while (i < _list.Count)
            {
                j = i;
                j++;

                Bucket cur = (Bucket)this._list[i];
                // Joins neighbours in pairs, roughly halving the count; for example, 5 buckets
                // become 3, the last one carried over alone.
                if (j != this._list.Count)
                {
                    Bucket next = (Bucket)this._list[j];
                    merged = new Bucket(
                        CompositeValue(cur, next),
                        CompositeCount(cur, next));
                    i = j = j + 1;
                }
                else
                {
                    // The carried-over last bucket is rebuilt keeping its count.
                    merged = new Bucket(cur.Value, cur.Count);
                    i++;
                }
                v.Add(merged);
            }
            _list = v;
        }

        /// <summary>
        /// Gets the composite valued according to the merge method.
        /// </summary>
        protected double CompositeValue(Bucket a, Bucket b)
        {
            switch (_mergeMethods)
            {
                case MergeMethods.Accumulate:
                case MergeMethods.Max:
                    return b.Value;

                case MergeMethods.Mean:
                    // Count-weighted mean. For example, value 2 with count 1 and value 4 with
                    // count 3 give 3.5.
                    return (a.Value * a.Count + b.Value * b.Count) / (a.Count + b.Count);

                case MergeMethods.Min:
                    return a.Value;

                default:
                    // should never occur because of initialization and propoerty.
                    return 0;
            }
        }

        /// <summary>
        /// Gets the composite count according to the merge method.
        /// </summary>
        protected int CompositeCount(Bucket a, Bucket b)
        {
            switch (_mergeMethods)
            {
                case MergeMethods.Accumulate:
                    return a.Count + b.Count;

                case MergeMethods.Mean:
                    return a.Count + b.Count;

                case MergeMethods.Max:
                    return b.Count;

                case MergeMethods.Min:
                    return a.Count;

                default:
                    // should never occur because of initialization and propoerty.
                    return 0;
            }
        }
    }
}
