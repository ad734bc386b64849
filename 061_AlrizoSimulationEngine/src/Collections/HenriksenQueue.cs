using System;
using System.Collections;
using System.Collections.Generic;

namespace Alrizo.Simulation.Engine.Collections
{
    /// <summary>
    /// HenriksenQueue implementation.
    /// This class is modified version of Alrizo.Collections.TreeList. 
    /// The basic operation is the same as treelist, only the index is modified based on the ReadyTime.
    /// 
    ///  <seealso href="https://citeseerx.ist.psu.edu/viewdoc/download?rep=rep1&amp;type=pdf&amp;doi=10.1.1.21.2943"/>
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Count = {Count}, Head = {Peek()}")]
    public class HenriksenQueue<T> : IPriorityQueue<T>, ICollection<T> where T : class, IEvent
    {
        private readonly Time MAX_VALUE = Time.MaxValue;
        private readonly Time MIN_VALUE = Time.MinValue;

        /// <summary>
        /// NULL index value. NIL(The NIL, pronounced "nill") in English, NIL in Korean
        /// </summary>
        internal const int NIL = 0;

        private struct Entry
        {        
            public T item;
            public int left;
            public int right;
            public Time time;

            public override string ToString()
            {
                return "[" + item?.ToString() + " |" + time.ToString() + "|]";
            }
        }

        // nodes array capacity value
        // http://msdn.microsoft.com/en-us/library/b1yfkh5e(VS.80).aspx
        private const int ARRAY_LENGTH_INIT = 256; //typeof(double) is 8 byte, so 256*8 = 2048 byte(2KB)

        private int version;
        private Memory<Entry> nodes;
        private int firstEntry;
        private int[] entries;
        private int arrayLength;
        private IComparer<T> comparer;
        private int size;
        private int count;

        public HenriksenQueue()
        {
            nodes = new Memory<Entry>();
            // The tail sentinel is created first, so entries[NIL] can always point at it; IsEmpty
            // and the enumerator use it as the end marker.
            int max = NewNode(default, NIL, NIL, MAX_VALUE);
            firstEntry = NewNode(default, NIL, max, MIN_VALUE);
            SetLeft(max, firstEntry);            
            arrayLength = ARRAY_LENGTH_INIT;            
            this.entries = new int[arrayLength];
            // The index starts with one slot, and ChangeSize fills new slots with the head
            // sentinel.
            ChangeSize(1);
            entries[NIL] = max;
        }

        private int NewNode(T item, int left, int right, Time time)
        {
            int newNodeIndex = nodes.NewNode();                    
            SetKey(newNodeIndex, item);            
            SetLeft(newNodeIndex, left);
            SetRight(newNodeIndex, right);
            SetTime(newNodeIndex, time);

            return newNodeIndex;
        }

        /// <summary>
        /// Number of queued items.
        /// </summary>
        public int Count { get { return this.count; } }

        /// <summary>
        /// Gets a value indicating whether the queue is empty.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </value>
        public bool IsEmpty { get { return Right(firstEntry) == entries[NIL]; } }

        /// <summary>
        /// Comparer used for ordering.
        /// <para> Maintains the comparer (default is Comparer&lt;T&gt;.Comapre(x,y)). 
        /// Even if the default value is used, it is maintained as a comparer(ExpressionComparer).</para>
        /// </summary>
        public IComparer<T> Comparer { get => comparer; set => comparer = value; }

        /// <summary>
        /// Copied comparer
        /// </summary>
        protected IComparer<T> ComparerResolved
        {
            get
            {
                if (comparer != null) return comparer;
                
                // else default comparer
                IComparer<T> resolved = Comparer<T>.Default;
                return resolved;
            }
        }

        /// <inheritdoc cref="Add(T)"/>
        public void Enqueue(T value)
        {
            Add(value);
        }

        public T Dequeue()
        {
            // The index is halved when its middle entry is no later than the head item, because
            // most of the index now points into the past.
            if (Time_(entries[size >> 1]) <= Time_(Right(firstEntry)) && size > 1) ChangeSize(size >> 1);

            int firstNode = Right(firstEntry);
            // An empty queue returns default(T) rather than throwing.
            if (firstNode == entries[NIL]) return default;

            SetRight(firstEntry, Right(firstNode));
            SetLeft(Right(firstNode), firstEntry);

            for (int i = 1; i < size; i++)
                if (entries[i] == firstNode) entries[i] = Right(firstNode);

            // Index slots that referenced the node are moved to its successor. The node's links are
            // cleared and its item released, but the slot is not returned to nodes.
            SetRight(firstNode, NIL);
            SetLeft(firstNode, NIL);

            T key = Key(firstNode);
            SetKey(firstNode, default);

            count--;
            version++;

            return key;
        }

        public T Peek()
        {
            if (Right(firstEntry) != NIL)
                return Key(Right(firstEntry));
            return default;
        }
        /// <summary>
        /// Remove specified value
        /// <para>If exists multiple, remove only 1(first) item.</para>
        /// </summary>
        /// <param name="ev">specified value</param>
        public bool Remove(T ev)
        {
            int finded = FindEntry(ev, true);
            if (finded == NIL)
                return false;

            // An index slot that points at the removed node must be moved to its left neighbour,
            // or a later search would start from a detached node.
            var key = FindIndex(ev.ReadyTime);

            // movement to future entry
            key++;
            var resolvedComparer = ComparerResolved;
            while (key < size)
            {
                // get right node
                var futureNode = Key(entries[key]); // future node's time is larger than current finding node

                // if node's time is equal?
                if (futureNode != null && resolvedComparer.Compare(ev, futureNode) == 0)
                {
                    // if same time, compare item(event) object
                    if (futureNode == ev)
                    {
                        entries[key] = Left(finded);
                    }
                }
                else break;

                key++;
            }

            //Delete item;
            SetRight(Left(finded), Right(finded));
            SetLeft(Right(finded), Left(finded));
            SetRight(finded, NIL);
            SetLeft(finded, NIL);
            SetKey(finded, default);

            count--;
            version++;

            return true;
        }

        public void Clear()
        {
            // if same state then no need to remove
            if (this.IsEmpty) return;

            // Old nodes are dropped wholesale, and the sentinels are rebuilt exactly as in the
            // constructor.
            this.nodes.Clear();
            
            // last node
            int max = NewNode(default, NIL, NIL, MAX_VALUE);
            // first terminal node
            firstEntry = NewNode(default, NIL, max, MIN_VALUE);
            SetLeft(max, firstEntry);

            ChangeSize(1);
            entries[NIL] = max;

            for (int i = 1; i < arrayLength; i++)
                entries[i] = NIL;

            count = 0;
            version++;
        }

        public IEnumerator<T> GetEnumerator()
        {
            int v = version;
            var node = Right(firstEntry);
            while (node != entries[NIL])
            {
                yield return Key(node);
                // Checked after yielding, so a change made by the consumer is detected before the
                // next step.
                if (v != version)
                throw new InvalidOperationException("queue is modified during enumeration");
                node = Right(node);
            }
        }
        
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        /// <inheritdoc cref="Enqueue(T)"/>
        public void Add(T item)
        {
            // FindEntry with false returns the rightmost node that must precede the item, so items
            // with equal ready time keep insertion order.
            int finded = FindEntry(item, false);
            int node = NewNode(item, finded, Right(finded), item.ReadyTime);
            SetLeft(Right(node), node);
            SetRight(finded, node);
            count++;
            version++;
        }

        /// <summary>
        /// Succeeds when the list holds ev, whether or not an index slot references it.
        /// </summary>
        public bool Contains(T ev)
        {
            return FindEntry(ev, true) != NIL;
        }

        public void CopyTo(T[] array, int index)
        {
            if (array == null) throw new ArgumentNullException(nameof(array));
            if (array.Rank != 1) throw new ArgumentException("multi-dimension not supported");
            // The capacity check uses Count, the number of queued items.
            if (array.Length - index < this.Count) throw new ArgumentException("invalid capacity");

            foreach (var item in this)
                array[index++] = item;
        }

        public bool IsReadOnly => false;

        private void ChangeSize(int newSize)
        {
            // Growth copies only the first size slots; the loop below fills the new slots.
            if (newSize > this.arrayLength)
            {
                // local container copy
                var newEntries = new int[newSize];
                for (int i = 0; i < this.size; i++)
                {
                    newEntries[i] = this.entries[i];
                }
                this.entries = newEntries;
                this.arrayLength = newSize;
            }

            for (int i = this.size; i < newSize; i++)
            {
                // New slots point at the head sentinel, whose MIN_VALUE time makes them route a
                // search to the later side until they are repointed.
                this.entries[i] = this.firstEntry;
            }
            this.size = newSize;
        }

        #region entrys-array based methods
        /// <summary>
        /// Binary search over the index by the times of the referenced nodes, with steps of size/4,
        /// size/8 and so on down to 1. The result is a slot whose node lies at or after evtime,
        /// where the backward walk starts.
        /// </summary>
        private int FindIndex(Time evtime)
        {
            // it can index by ev.ReadyTime % Resolution

            int key = this.size >> 1;
            // With size 8 the key starts at 4 and moves by 2 and then 1, so three comparisons pick
            // a slot.
            for (int j = this.size >> 2; j > 0; j >>= 1)
            {
                // 3 before and after may be compare to left node
                //  x < left[index] ? x is shifted to the front side
                //  x >= left[index] ? x is shifted to the later side
                if (evtime >= Time_(this.entries[key]))
                    key -= j;
                else
                    key += j;
            }
            // in now, entries[i].ReadyTime <= evtime < entries[i+1].ReadyTime: 3 condition
            
            if (this.size > 0 && evtime >= Time_(this.entries[key])) 
                key--; //entries is sorted by time, so if x[i-1] < x[i] < x[i+1]. compare x < [i] not require compare x and [i+1]

            return key;
        }

        /// <summary>
        /// Walks left from the indexed node to the last node that orders at or before ev. Every
        /// fourth step it points the next index slot at the current node, growing the index when
        /// none is left, so long walks shorten later searches.
        /// </summary>
        private int FindEntry(T ev, bool findEvent)
        {
            // save to local variable
            // A local variable cannot be used as ref or out parameter.
            Time evtime = ev.ReadyTime;

            int key = FindIndex(evtime);

            // find node;
            var node = Left(entries[key]);
            if (node == NIL)
                return NIL;

            // find move performance optimisitc
            var optimisticIndex = 0;

            var cmp = ComparerResolved;

            // Continues only while the node is no earlier than evtime and the comparer places ev
            // before it, so equal-time nodes are ordered by the comparer.
            while (Time_(node) >= evtime && cmp.Compare(ev, Key(node)) < 0)
            {
                node = Left(node); // past
                optimisticIndex++;
                if (optimisticIndex == 4)
                {
                    //if pretime = currenttime then only Memory.Time_(tablepointer) comparison occurs.
                    if (key + 1 >= this.size) ChangeSize(size << 1);  // 2 (maxindex) -> 4 (entries array's length)     
                    key++;    // 0 (0 index) -> 1 (last index)      
                    optimisticIndex = 0;

                    // preventive move: event A -> event B, same time. assume index = 10 
                    // if newtime--  = oldtime:  entreis[10] = [A, B], [10] = Left(B)
                    //endtime = [(A,B)]
                    // if newtime-- != oldtime:  entires[9] = [A], entries[10] = Left(A) = B  [endtime] --> [(A), B] 
                    //                           enters[9] = [A, Left(A) = B] when consecutively "newtime-- = oldtime" 
                    entries[key] = node;
                }                
            }

            if (findEvent)
            {
                while (node != firstEntry && Time_(node) == evtime && Key(node) != ev) node = Left(node);
                if (Key(node) != ev)
                    return 0;
            }

            return node;
        }
        #endregion

        #region Memory wrapper method

        /// <summary>
        /// A node index splits into a page number in the high 16 bits and a slot in the low 16
        /// bits; index 65537 is page 1, slot 1.
        /// </summary>
        private T Key(int index) { return nodes.PageTable[index >> 16].Slots[index & 0xffff].item; }
        private void SetKey(int index, T value) { nodes.PageTable[index >> 16].Slots[index & 0xffff].item = value; }
        private Time Time_(int index) { return nodes.PageTable[index >> 16].Slots[index & 0xffff].time; }
        private void SetTime(int index, Time value) { nodes.PageTable[index >> 16].Slots[index & 0xffff].time = value; }
        private int Left(int index) { return nodes.PageTable[index >> 16].Slots[index & 0xffff].left; }
        private void SetLeft(int index, int value) { nodes.PageTable[index >> 16].Slots[index & 0xffff].left = value; }
        private int Right(int index) { return nodes.PageTable[index >> 16].Slots[index & 0xffff].right; }
        private void SetRight(int index, int value) { nodes.PageTable[index >> 16].Slots[index & 0xffff].right = value; }
        #endregion
    }

}
