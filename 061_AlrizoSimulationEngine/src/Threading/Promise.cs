using System;
using System.Threading;

namespace Alrizo.Simulation.Engine.Threading
{
    /// <summary>
    /// Objects that are used as synchronous data transfer between threads.
    /// <para>SetResult(data) to propagate data to the other thread waiting for the result</para>
    /// <para>GetResult() or GetResult(timeout) to wait for data set by other thread</para>
    /// <para>GetResult methods wait until the result arrives.Whether or not it has been set, the result is reset as null after the wait is over. </para>
    /// </summary>
    public class Promise
    {
        
        private object _result;
        /// <summary>
        /// _has distinguishes a stored null result from no result.
        /// </summary>
        private bool _has;

        /// <summary>
        /// Returns if the Promise is a valid result.
        /// </summary>
        public bool HasResult
        {
            get
            {
                lock (_syncRoot)
                {
                    return _has;
                }
            }
        }
        /// <summary>
        /// clear result
        /// </summary>
        public void Reset()
        {
            lock (_syncRoot)
            {
                _result = null;
                _has = false;

                // Wakes waiters so that WaitResult callers recheck; they keep waiting because _has
                // is false.
                Monitor.PulseAll(_syncRoot);
            }
        }
        /// <summary>
        /// set result
        /// </summary>
        /// <param name="value"></param>
        public void SetResult(object value)
        {
            lock (_syncRoot)
            {
                _result = value;
                _has = true;
                Monitor.PulseAll(_syncRoot);
            }
        }
        /// <summary>
        /// Messsage of result
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Read without the lock, so a concurrent SetResult may not be visible.
            if (!_has) return "(empty)";
            return "result=" + _result?.ToString();
        }
        /// <summary> 
        /// Waits for the result. 
        /// If there is no result, wait for the result until there is a result indefinitely. 
        /// </summary>
        /// <returns> received to result </returns>
        public object GetResult()
        {
            lock (_syncRoot)
            {
                try
                {
                    // 0 means no limit, so the TimeoutException catch is never reached on this
                    // path.
                    return DoWaitResult(0);
                }
                catch (TimeoutException)
                {
                    return null;
                }
            }
        }
        /// <summary> 
        /// Waits for the result. 
        /// If there is no result, wait for the specified time; returns null if it times out. 
        /// </summary>
        /// <returns> received to result </returns>
        public object GetResult(long timeout)
        {
            lock (_syncRoot)
            {
                try
                {
                    return DoWaitResult(timeout);
                }
                catch (TimeoutException)
                {
                    // Timeout and a delivered null both return null; check HasResult before
                    // waiting if they must be told apart.
                    return null;
                }
            }
        }

        /// <summary>
        /// Waits for the result.       
        /// <para>If there is no result, it will wait for a specified time until the result is available.</para>
        /// <para>returns null If there is no result until you wait for the specified time. </para>
        /// </summary>
        /// <param name="timeout">milliseconds</param>
        /// <returns>result</returns>
        public object WaitResult(long timeout)
        {
            lock (_syncRoot)
            {
                try
                {
                    return DoWaitResult(timeout);
                }
                catch (TimeoutException)
                {
                    return null;
                }
                finally
                {
                    // Pulses on every exit so other waiters recheck, even after a timeout.
                    Monitor.PulseAll(_syncRoot);
                }
            }
        }

        /// <summary>
        /// Must be called with _syncRoot held. Taking the result consumes it: a single SetResult is
        /// returned to only one waiter.
        /// </summary>
        private object DoWaitResult(long timeout)
        {
            object r = null;
            long remaining = timeout;
            long t0;
            // Only a timeout of 1 or more is bounded; 0 or a negative value waits forever.
            bool timedOut = false;

            t0 = Environment.TickCount;
            while (!_has)
            {
                if (timeout <= 0)
                {
                    Monitor.Wait(_syncRoot);
                }
                else
                {
                    if (remaining <= 0)
                    {
                        timedOut = true;
                        break;
                    }
                    Monitor.Wait(_syncRoot, (int)remaining);
                    // The remaining time is measured from the start, so wakeups that find no
                    // result do not extend the total wait. With a 1000 ms limit, waking at 300 ms
                    // leaves 700 ms.
                    remaining = timeout - (Environment.TickCount - t0);
                }
            }
            r = _result;
            _result = null;
            // Cleared even on timeout. A result that arrives after the loop breaks is lost in the
            // same locked section only if it was set before this point.
            _has = false;

            if (timedOut) throw new TimeoutException();
            return r;
        }

        private object _syncRoot = new object();
    }

    /// <summary>
    /// Throw exception when take or put item from or to closed queue.
    /// </summary>
    internal class QueueClosedException : Exception
    {
        public QueueClosedException()
        {
        }

        public QueueClosedException(string msg)
            : base(msg)
        {
        }
    }

}
