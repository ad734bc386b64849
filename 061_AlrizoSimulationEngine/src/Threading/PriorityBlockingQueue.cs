using System;
using System.Collections.Generic;
using System.Threading;

namespace Alrizo.Simulation.Engine.Threading
{
    /// <summary>
    /// It performs the function of a queue and has the element input and output function function, which is accessible from multiple threads, as well as the sorting function according to the priority.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class PriorityBlockingQueue<T> : IPriorityQueue<T>, IDisposable
    {
        private IPriorityQueue<T> _queue;
        private bool _closed;
        
        public PriorityBlockingQueue() : this(null)
        {
        }

        private object _syncRoot = new object();

        /// <summary>
        /// A null priorityQueue falls back to a binary heap. The wrapped queue should not be used
        /// directly afterwards, because its own calls bypass this lock.
        /// </summary>
        public PriorityBlockingQueue(IPriorityQueue<T> priorityQueue)
        {
            _queue = priorityQueue;

            if (priorityQueue == null)
                _queue = new HeapPriorityQueue<T>();
        }
        public bool Closed { get => _closed; }
        /// <summary>
        /// Read without the lock, so the value may already be stale when used.
        /// </summary>
        public int Count => _queue.Count;


        public void Enqueue(T obj)
        {
            lock (_syncRoot)
            {
                if (_closed) throw new QueueClosedException();

                _queue.Enqueue(obj);
                // PulseAll wakes every waiter; each one rechecks the count under the lock.
                Monitor.PulseAll(_syncRoot);
            }
        }

        public T Dequeue(long timeout)
        {
            lock (_syncRoot)
            {
                // Rechecks the count after every wakeup, because a Clear or spurious wakeup may
                // leave the queue empty.
                while (_queue.Count == 0)
                {
                    if (_closed) throw new QueueClosedException();
                    // A timeout of -1 waits forever; other values are milliseconds truncated to
                    // int.
                    if (!Monitor.Wait(_syncRoot, (int)timeout)) throw new TimeoutException();
                }

                // Checked again after waking, because Close pulses waiters and empties the queue.
                if (_closed) throw new QueueClosedException();

                return _queue.Dequeue();
            }
        }

        /// <inheritdoc cref="Dequeue(long)"/>
        public T Dequeue()
        {
            return Dequeue(-1);
        }

        /// <inheritdoc cref="Dequeue(long)"/>
        public T Peek()
        {
            return Peek(-1);
        }

        /// <inheritdoc cref="Dequeue(long)"/>
        public T Peek(long timeout)
        {
            lock (_syncRoot)
            {
                while (_queue.Count == 0)
                {
                    if (_closed) throw new QueueClosedException();
                    if (!Monitor.Wait(_syncRoot, (int)timeout)) throw new TimeoutException();
                }

                if (_closed) throw new QueueClosedException();

                return _queue.Peek();
            }
        }

        /// <summary>
        /// all delete data
        /// </summary>
        public void Clear()
        {
            // Waiters are pulsed but stay blocked until an element arrives, since the queue is
            // still open.
            lock (_syncRoot)
            {
                _queue.Clear();
                Monitor.PulseAll(_syncRoot);
            }
        }
        /// <summary> 
        /// input all and delete all
        /// <para>Recommended to use when the queue becomes unnecessary. It doesn't matter if you are working. Once closed, it cannot be reversed.</para>
        /// </summary>
        public void Close()
        {
            lock (_syncRoot)
            {
                // Close is permanent: later Enqueue calls throw, and blocked or later Dequeue and
                // Peek calls throw QueueClosedException.
                _closed = true;
                _queue.Clear();
                Monitor.PulseAll(_syncRoot);
            }
        }

        public override string ToString()
        {
            return "PriorityBlockingQueue (" + Count.ToString() + ") messages";
        }

        void IDisposable.Dispose()
        {
            Close();
        }

        public bool IsEmpty => _queue.IsEmpty;

        public IComparer<T> Comparer { get => _queue.Comparer; set => _queue.Comparer = value; }

        public bool Remove(T value)
        {
            bool result;
            lock (_syncRoot)
            {
                // Removal is locked but sends no pulse, since it never makes an element available.
                result = _queue.Remove(value);
            }
            return result;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Enumeration is not locked; a concurrent Enqueue can make the inner enumerator throw
            // or skip items.
            return _queue.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }



}
