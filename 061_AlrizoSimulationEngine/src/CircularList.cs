using System;
using System.Collections.Generic;

namespace Alrizo.Simulation.Engine;

/// <summary>
/// Represents a circular buffer of data; new entries overwrite the first entries when capacity is reached.
/// </summary>
[Serializable]
[System.Diagnostics.DebuggerDisplay("Count = {Count}")]
public class CircularList<T>
    : ICollection<T>,
      System.Collections.IEnumerable,
      System.Collections.ICollection
{
    /// <summary>
    /// Slots are reused in place; an overwritten slot keeps its old value until a new Add replaces
    /// it, since Clear never wipes the array.
    /// </summary>
    private T[] _items;
    private int _capacity;
    private int _start;
    private int _end;
    /// <summary>
    /// Total number of Add calls since the last Clear, not the number held. It lets Add and Count
    /// tell an empty buffer from a full one, because both have _end equal to _start.
    /// </summary>
    private int _seenCount;

    /// <summary>
    /// Initializes a new instance of the <see cref="CircularList{T}"/> class.
    /// </summary>
    /// <param name="maximum">The number of items the buffer can hold.</param>
    public CircularList(int maximum)
    {
        // A capacity of zero would leave no slot for Add to write into, so it is rejected here.
        if (maximum <= 0) {
            throw new ArgumentException(string.Format(Strings.EXCEPTION_NON_POSITIVE_ARG, "maximum"));
        }

        _capacity = maximum;
        _items = new T[maximum];

        // Sets the start, end and seen count to zero, so a new buffer begins empty.
        Clear();
    }

    public int SeenCount
    {
        get { return _seenCount; }
    }

    public int Capacity
    {
        get { return _capacity; }
    }

    #region ICollection<T>, IEnumerable<T> Implementation

    /// <summary>
    /// Gets the number of elements contained in the <see cref="CircularList{T}"/>.
    /// </summary>
    public int Count
    {
        get {
            lock (this) {
                // _end equal to _start means the buffer is empty when nothing has been added and
                // full otherwise. Before the first wrap _start stays 0, so _end is the item count,
                // for example 3 after three Adds with capacity 5.
                if (_end == _start && _seenCount > 0)
                    return _capacity;
                else
                {
                    return _end;
                }
            }
        }
    }

    /// <summary>
    /// Gets a value indicating whether access to the <see cref="CircularList{T}"/> is synchronized (thread safe).
    /// </summary>
    /// <returns>true if access to the <see cref="CircularList{T}"/> is synchronized (thread safe); otherwise, false.</returns>
    public bool IsSynchronized
    {
        get { return true; }
    }

    /// <summary>
    /// Gets a value indicating whether the <see cref="CircularList{T}"/> is read-only.
    /// </summary>
    public bool IsReadOnly
    {
        get { return false; }
    }

    /// <summary>
    /// Gets an object that can be used to synchronize access to the <see cref="CircularList{T}"/>.
    /// </summary>
    /// <returns>An object that can be used to synchronize access to the <see cref="CircularList{T}"/>.</returns>
    public object SyncRoot
    {
        get { return this; }
    }

    /// <summary>
    /// Gets the element at the specified index.
    /// </summary>
    /// <returns>The element at the specified index.</returns>
    public T this[int index]
    {
        get {
            // Maps a logical index, where 0 is the oldest entry, onto the array. With capacity 5
            // and _start 3, index 2 gives 3 + 2 = 5, which wraps to slot 0. Only one wrap is
            // subtracted, so the index is expected to be below the capacity, and there is no check
            // against Count.
            index += _start;
            if (index >= _capacity)
            {
                index -= _capacity;
            }

            return _items[index];
        }
    }

    /// <summary>
    /// Removes all items from the <see cref="CircularList{T}"/>.
    /// </summary>
    public void Clear()
    {
        lock (this) {
            _seenCount = 0;
            _start = 0;
            _end = 0;
        }
    }

    /// <summary>
    /// Adds the specified value.
    /// </summary>
    /// <param name="value">The value to add.</param>
    public void Add(T value)
    {
        lock (this) {
            // When the buffer is full the write position is also the oldest entry, so the start
            // moves on by one before that entry is overwritten. The oldest value is dropped to
            // make room.
            if (_end == _start && _seenCount > 0)
            {
                // Wraps by comparison instead of modulo. With capacity 4, a start of 3 goes to 0.
                _start = _start + 1 >= _capacity ? 0 : _start + 1;
            }

            _items[_end] = value;
            _end = _end + 1 >= _capacity ? 0 : _end + 1;
            // Keeps counting after the buffer is full, so SeenCount can exceed Capacity. For
            // example, 7 Adds into capacity 4 give SeenCount 7 and Count 4.
            _seenCount += 1;
        }
    }

    /// <summary>
    /// Determines whether the <see cref="CircularList{T}"/> contains a specific value.
    /// </summary>
    /// <param name="item">The object to locate in the <see cref="CircularList{T}"/>.</param>
    /// <returns>true if <paramref name="item"/> is found in the <see cref="CircularList{T}"/>; otherwise, false.</returns>
    public bool Contains(T item)
    {
        // A null item always gives false here, even though IndexOf can search for null.
        return item != null && IndexOf(item) > -1;
    }

    /// <summary>
    /// Determines the index of a specific item in the <see cref="CircularList{T}"/>.
    /// </summary>
    /// <param name="item">The object to locate in the <see cref="CircularList{T}"/>.</param>
    /// <returns>The index of <paramref name="item"/> if found in the list; otherwise, -1.</returns>
    public int IndexOf(T item)
    {
        if (item == null)
        {
            // The loop walks logical indices 0 up to Count through the wrapping indexer, and the
            // index returned is the logical index used by the indexer.
            for (int i = 0, n = Count; i < n; i++)
            {
                if (this[i] == null)
                {
                    return i;
                }
            }

            return -1;
        }
        else
        {
            var cmp = System.Collections.Generic.EqualityComparer<T>.Default;

            for (int i = 0, n = Count; i < n; i++)
            {
                if (cmp.Equals(this[i], item))
                {
                    return i;
                }
            }

            return -1;
        }
    }

    /// <summary>
    /// Removing single items is not supported by the <see cref="CircularList{T}"/>.
    /// </summary>
    /// <param name="item">The object to remove from the <see cref="CircularList{T}"/>.</param>
    /// <returns>Never returns.</returns>
    public bool Remove(T item)
    {
        throw new NotSupportedException("Remove");
    }
    #endregion

    #region ICollection Implementation

    /// <summary>
    /// Copies the elements of the <see cref="CircularList{T}"/> to an <see cref="Array"/>, starting at a particular <see cref="Array"/> index.
    /// </summary>
    /// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the elements copied from <see cref="CircularList{T}"/>. The <see cref="Array"/> must have zero-based indexing.</param>
    /// <param name="index">The zero-based index in <paramref name="array"/> at which copying begins.</param>
    /// <exception cref="ArgumentNullException"><paramref name="array"/> is null.</exception>
    /// <exception cref="ArgumentException"><paramref name="index"/> is less than 0 or the destination is too small.</exception>
    public void CopyTo(T[] array, int index)
    {
        int count = Count;

        // An empty buffer returns before the argument checks, so a null array with count 0 throws
        // nothing.
        if (count == 0)
        {
            return;
        }

        if (array == null)
        {
            throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, $"CircularList.CopyTo", "array"));
        }

        if (index < 0 || array.Length - index < count)
        {
            throw new ArgumentException(Strings.EXCEPTION_INVALID_INDEX_LENGTH);
        }


        // When full, the copy runs in two parts: first from _start to the end of the array, then
        // the wrapped part from slot 0 up to _end. With capacity 5 and _start = _end = 2, that is
        // slots 2 to 4 followed by slots 0 and 1, which puts the oldest entry first.
        if (_end == _start && _seenCount > 0)
        {
            Array.Copy(_items, _start, array, index, count - _start);
            Array.Copy(_items, 0, array, index + count - _start, _end);
        }
        else
        {
            // Not yet wrapped: the live entries fill slots 0 up to _end in order.
            Array.Copy(_items, 0, array, index, _end);
        }
    }

    /// <summary>
    /// Copies the elements of the <see cref="CircularList{T}"/> to an <see cref="Array"/>, starting at a particular <see cref="Array"/> index.
    /// </summary>
    /// <param name="array">The one-dimensional destination <see cref="Array"/>.</param>
    /// <param name="index">The zero-based index in <paramref name="array"/> at which copying begins.</param>
    void System.Collections.ICollection.CopyTo(System.Array array, int index)
    {
        int count = Count;

        if (count == 0)
        {
            return;
        }

        if (array == null)
        {
            throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, $"CircularList.CopyTo", "array"));
        }

        if (index < 0 || array.Length - index < count)
        {
            throw new ArgumentException(Strings.EXCEPTION_INVALID_INDEX_LENGTH);
        }


        if (_end == _start && _seenCount > 0)
        {
            Array.Copy(_items, _start, array, index, count - _start);
            Array.Copy(_items, 0, array, index + count - _start, _end);
        }
        else
        {
            Array.Copy(_items, 0, array, index, _end);
        }
    }

    #endregion

    /// <summary>
    /// Copies the elements of the <see cref="CircularList{T}"/> to a new <see cref="Array"/>.
    /// </summary>
    /// <returns>An array containing copies of the elements of the <see cref="CircularList{T}"/>.</returns>
    public T[] ToArray()
    {
        int count = Count;

        if (count == 0)
        {
            return new T[0];
        }

        T[] array = new T[count];

        CopyTo(array, 0);

        return array;
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>An <see cref="System.Collections.IEnumerator"/> object that can be used to iterate through the collection.</returns>
    public System.Collections.Generic.IEnumerator<T> GetEnumerator()
    {
        // The enumerator reads through the wrapping indexer with logical indices 0 up to Count, so
        // it yields entries from oldest to newest. Count is captured once, here.
        return new Enumerator(this, 0, Count);
    }

    ///<summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>An <see cref="System.Collections.IEnumerator"/> object that can be used to iterate through the collection.</returns>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }

    public class Enumerator
        : System.Collections.Generic.IEnumerator<T>
    {
        CircularList<T> _list;
        T _current;
        int _startIndex;
        int _endIndex;
        int _index;

        internal Enumerator(CircularList<T> list, int index, int count)
        {
            _list = list;
            _startIndex = index;
            _endIndex = index + count;
            Reset();
        }

        ///<summary>
        /// Gets the element at the current position of the enumerator.
        /// </summary>
        ///<returns>
        /// The object in the collection at the current position of the enumerator.
        /// </returns>
        public T Current
        {
            get {
                // _index counts items already returned, so Current is valid only after at least
                // one MoveNext and before MoveNext reports the end.
                if (_index <= _startIndex || _index > _endIndex)
                {
                    if (_index <= _startIndex)
                    {
                        throw new InvalidOperationException(Strings.EXCEPTION_ENUMERATION_NOT_STARTED);
                    }
                    else
                    {
                        throw new InvalidOperationException(Strings.EXCEPTION_ENUMERATION_FINISHED);
                    }
                }

                return _current;
            }
        }

        ///<summary>
        /// Gets the element at the current position of the enumerator.
        ///</summary>
        ///<exception cref="InvalidOperationException">The <see cref="Enumerator"/> is positioned before the first element of the collection or after the last element. </exception>
        object System.Collections.IEnumerator.Current
        {
            get { return Current; }
        }

        /// <summary>
        /// Advances the enumerator to the next element of the collection.
        /// </summary>
        public bool MoveNext()
        {
            if (_index < _endIndex)
            {
                _current = _list[_index];
                _index += 1;

                return true;
            }

            // Moves past _endIndex so that Current reports "finished" rather than "not started".
            _index = _endIndex + 1;
            _current = default(T);

            return false;
        }

        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first element in the collection.
        /// </summary>
        public void Reset()
        {
            _index = _startIndex;
            _current = default(T);
        }

        /// <summary>
        /// Releases all resources used by this <see cref="Enumerator"/>.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
