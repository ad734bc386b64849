using Alrizo.Threading;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Alrizo.DataActions
{
    using System.Threading.Tasks; // Task here is System.Threading.Tasks.Task, not the Alrizo.Task namespace
    /// <summary>
    /// Base for batch runners: subclasses fill Items, then Run splits them into groups and executes
    /// them on worker tasks, keeping the first error.
    /// </summary>
    [Serializable]
    public abstract class BatchWorker
    {
        /// <summary>
        /// Exposes the same lock that guards firstEx and the executing flag, so callers can
        /// synchronize with it.
        /// </summary>
        public object SyncRoot { get { return locker; } }

        // protect first exception and executing state
        private object locker = new object();

        // execute status
        private Exception firstEx;
        private int retryCount;

        // processing items
        private List<IBatchItem> items;

        // progress monitoring
        private int itemExecuted;
        private int itemMax;

        /// <summary>
        /// Gets batch items that will be execution.
        /// </summary>
        public List<IBatchItem> Items { get { return items; } }

        /// <summary>
        /// Gets or sets retry count.
        /// </summary>
        public int RetryCount
        {
            get { return retryCount; }
            set
            {
                // Negative values are clamped to 0; at run time at least 1 attempt is still made
                // because SingleProc passes Math.Max(1, retryCount).
                if (value < 0) value = 0;
                retryCount = value;
            }
        }

        /// <summary>
        /// Gets a value has any error occurred during execution.
        /// </summary>
        public bool HasErrors { get { lock (locker) { return firstEx != null; } } }

        /// <summary>
        /// Gets first exception occurred during execution.
        /// </summary>
        public Exception Exception { get { return firstEx; } }

        // parallel execution options

        private int threadCount = 2;

        /// <summary>
        /// Gets or sets a thread count for execution.
        /// </summary>
        public int ThreadCount
        {
            get { return threadCount; }
            set
            {
                // Values below 1 become 1, so the task scheduler always gets at least one worker.
                if (value < 1) value = 1;
                threadCount = value;
            }
        }
        /// <summary>
        /// Gets or sets a value batch execution was stopped when any error was occurred during execution.
        /// </summary>
        public bool StopWithError { get; set; }

        // trace

        /// <summary>
        /// Get monitoring object.
        /// </summary>
        public IBatchMonitor Monitor { get { return monitor; } }

        /// <summary>
        /// Gets or sets operector to stop execution.
        /// </summary>
        public Func<IBatchItem, Exception, bool> CheckStop { get { return checkStop; } set { checkStop = value; } }

        public object Context { get { return context; } }

        public object Arguments { get { return arguments; } }

        private CancellationTokenSource cancellation;
        private IBatchMonitor monitor;
        private Func<IBatchItem, Exception, bool> checkStop;
        private object context;
        private object arguments;
        
        /// <summary>
        /// Both values go through the clamping setters, e.g. (0, -2) gives ThreadCount 1 and
        /// RetryCount 0.
        /// </summary>
        protected BatchWorker(int threadCount, int retryCount)
        {
            ThreadCount = threadCount;
            RetryCount = retryCount;
            items = new List<IBatchItem>();
        }

        // The flag if the batch is executing
        private bool executing = false;
        /// <summary>
        /// Execute batch items.
        /// </summary>
        public void Run(object context, object args, IBatchMonitor monitor)
        {
            // The check-and-set under the lock lets only one concurrent Run proceed; a second call
            // returns at once instead of waiting. An empty item list also returns without calling
            // OnStart or OnDone.
            lock(locker)
            {
                if (items.Count == 0) return;
                if (executing) return;
                executing = true;
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();

            try
            {
                // Per-run state is reset here, so Exception and HasErrors describe only the latest
                // run.
                firstEx = null;
                itemExecuted = 0;
                itemMax = items.Count;
                this.monitor = monitor;
                this.context = context;
                this.arguments = args;

                var groups = PrepareItems();

                // start
                OnStart(itemMax);

                var tasks = new List<Task>();
                cancellation = new CancellationTokenSource();
                var cts = cancellation;

                // With grouping and more than one group, each group runs sequentially inside one
                // task while separate groups run in parallel; otherwise every item becomes its own
                // task.
                if (GroupWork && (groups.Count > 1))
                {
                    var gset = Grouping(groups);
                    var tf = new TaskFactory(new ParallelTaskScheduler(Math.Max(1, threadCount)));
                    foreach (var set in gset)
                    {
                        foreach (var g in set)
                        {
                            var task = tf.StartNew(s => GroupProc(s), g.Items, cts.Token);
                            tasks.Add(task);
                        }
                    }
                }
                else
                {
                    int workers = threadCount;
                    // One worker makes items run strictly in list order, so a single group keeps
                    // its begin/end sequence.
                    if (GroupWork) workers = 1; // grp1 grp2 grp3 ... sequence
                    var tf = new TaskFactory(new ParallelTaskScheduler(workers));
                    foreach (var g in groups)
                    {
                        foreach (var item in g.Items)
                        {
                            var task = tf.StartNew(s => { if (StopWithError && HasErrors) return; SingleProc(s); }, item, cts.Token);
                            tasks.Add(task);
                        }
                    }
                }

                // Blocks until every task finishes; tasks not yet started when cancellation is
                // requested end as canceled without running.
                WaitComplete(tasks);
            }
            finally
            {
                sw.Stop();
                // OnDone runs even when preparation or a task start throws, so the monitor always
                // sees the end of a run.
                OnDone(sw.Elapsed);

                if (cancellation != null)
                {
                    cancellation.Dispose();
                }
                // Clearing these makes late callbacks from still running tasks see no monitor and
                // no context. Arguments is not cleared here.
                cancellation = null;
                this.monitor = null;
                this.context = null;
                // Reset outside the lock, so a new Run may start only after this point.
                executing = false;
            }
        }

        private void WaitComplete(List<Task> tasks)
        {
            SpinWait sw = new SpinWait();
            while (true)
            {
                try
                {
                    // Only unfinished tasks are awaited; faulted or canceled ones are filtered out
                    // so they do not throw from WaitAll again.
                    var waits = tasks.Where(t => !t.IsCompleted && !t.IsFaulted && !t.IsCanceled).ToArray();
                    if (waits.Length == 0) break;

                    // The 100 ms timeout makes the loop call OnWait about ten times a second while
                    // work is pending.
                    bool wait = Task.WaitAll(waits, 100);
                    if (wait) break;

                    sw.SpinOnce();
                    OnWait();
                }
                catch (Exception ex)
                {
                    // Exceptions from the wait, including those of tasks canceled after
                    // cancellation, are passed to OnException with no item; any error thrown from
                    // that handler is swallowed so the loop keeps going.
                    try
                    {
                        OnException(null, ex);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Prepare batch items to execute.
        /// </summary>
        private IList<BatchGroup> PrepareItems()
        {
            // Splits items into groups: an item with IsStartGroup opens an explicit group, and an
            // item with IsEndGroup closes the current group. Items outside any group are collected
            // into implicit groups.
            List<BatchGroup> list = new List<BatchGroup>();

            var g = new BatchGroup();
            var implictGroup = false;

            foreach (var x in items)
            {
                // start
                if (x.IsStartGroup)
                {
                    implictGroup = true;
                    // A start marker closes the pending implicit group first, so items before it
                    // are not merged into the explicit group.
                    if (g.Items.Count > 0)
                    {
                        list.Add(g);
                        g = new BatchGroup() { Explict = true };
                    }
                    else
                    {
                        g.Explict = true;
                    }
                }
                if (g == null)
                {
                    g = new BatchGroup();
                }
                g.Items.Add(x);
                if (x.IsEndGroup)
                {
                    implictGroup = false;
                    list.Add(g);
                    g = new BatchGroup();
                }
            }

            // fix unclosed group
            if (implictGroup && !g.Last.IsEndGroup)
            {
                g.Last.SetEndGroup();
            }

            if (g.Items.Count > 0)
            {
                list.Add(g);
            }

            // mark transaction scope
            list.ForEach(g => g.Mark());

            return list;
        }
        /// <summary>
        /// Buckets consecutive groups into sets. Each explicit group opens a new set, and the first
        /// implicit group after an explicit one also opens a new set. E.g. [I1, E1, E2, I2] gives
        /// [[I1], [E1], [E2, I2]].
        /// </summary>
        private IList<IList<BatchGroup>> Grouping(IList<BatchGroup> list)
        {
            var groupsList = new List<IList<BatchGroup>>();

            List<BatchGroup> groups = new List<BatchGroup>();
            bool implictGroup = false;
            foreach (var x in list)
            {
                if (x.Explict)
                {
                    implictGroup = true;
                    if (groups.Count > 0)
                    {
                        groupsList.Add(groups);
                        groups = new List<BatchGroup>();
                    }
                }
                else if (implictGroup && !x.Explict)
                {
                    implictGroup = false;
                    if (groups.Count > 0)
                    {
                        groupsList.Add(groups);
                        groups = new List<BatchGroup>();
                    }
                }
                groups.Add(x);
            }
            if (groups.Count > 0)
            {
                groupsList.Add(groups);
            }

            return groupsList;
        }

        private void SingleProc(object state)
        {
            var sw = new Stopwatch();

            // The progress value is the executed count read when the item starts, so parallel
            // items can report the same number.
            int current = itemExecuted;

            var ctx = context;
            IBatchItem item = (IBatchItem)state;
            // Items with no name get a label from that count, e.g. "Unnamed 3".
            string name = item.Name ?? ("Unnamed " + current);
            try
            {
                OnStartItem(name);

                sw.Start();
                // Always at least one attempt; the 2000 passed along with the count is handed to
                // FailureRetry.
                var fail = new FailureRetry(Math.Max(1, retryCount), 2000);
                fail.OnException = (ex) =>
                {
                    OnRetry(name, ex);
                };
                item.Run(context, arguments, fail, cancellation.Token);

                sw.Stop();
                OnEndItem(name, sw.Elapsed);

            }
            catch (Exception ex)
            {
                // Only the first failure is kept; later ones are reported through OnException but
                // not stored.
                lock (locker)
                {
                    if (firstEx == null) firstEx = ex;
                }

                try
                {
                    OnException(item, ex);
                }
                catch { }
            }

            // A monitor failure must not stop the counter increment below, or progress would
            // stall.
            try
            {
                OnProgressItem(name, current);
            }
            catch { }

            Interlocked.Increment(ref itemExecuted);
        }
        /// <summary>
        /// Runs one group's items in order and stops before the next item once cancellation is
        /// requested, or once any error exists when StopWithError is set.
        /// </summary>
        private void GroupProc(object state)
        {
            var list = (IList<IBatchItem>)state;


            foreach (var item in list)
            {
                if (cancellation.Token.IsCancellationRequested)
                {
                    return;
                }

                if (StopWithError && HasErrors) return;

                SingleProc(item);
            }
        }

        /// <summary>
        /// When true, Run keeps grouped items sequential; subclasses return false for fully
        /// parallel item execution.
        /// </summary>
        protected virtual bool GroupWork { get { return true; } }

        /// <summary>
        /// Called when any exception occurred. method would be called from worker thread.
        /// </summary>
        protected virtual void OnRetry(string name, Exception ex)
        {
            if (monitor != null)
            {
                monitor.OnRetry(name, ex);
            }
        }
        /// <summary>
        /// Called when any exception occurred. method would be called from worker thread.
        /// </summary>
        protected virtual void OnException(IBatchItem item, Exception ex)
        {
            if (monitor != null)
            {
                monitor.OnException(item?.Name, ex);
            }

            // Check stop all
            if (checkStop != null && checkStop(item, ex))
            {
                cancellation.Cancel();
            }
        }
        /// <summary>
        /// Called while waiting for batch items to complete.
        /// </summary>
        protected virtual void OnWait()
        {
            if (monitor != null)
            {
                monitor.OnWait();
            }
        }
        /// <summary>
        /// Called when Run method begins.
        /// </summary>
        protected virtual void OnStart(int count)
        {
            if (monitor != null)
            {
                monitor.OnStart(count);
            }
        }
        /// <summary>
        /// Called when all batch item execution finished.
        /// </summary>
        protected virtual void OnDone(TimeSpan elapsed)
        {
            if (monitor != null)
            {
                monitor.OnDone(elapsed);
            }
        }
        /// <summary>
        /// Called when batch item execution start.
        /// </summary>
        protected virtual void OnStartItem(string name)
        {
            if (monitor != null)
            {
                monitor.OnStartItem(name);
            }
        }
        /// <summary>
        /// Called when batch item execution finished. method would be called from worker thread.
        /// </summary>
        protected virtual void OnEndItem(string name, TimeSpan elapsed)
        {
            if (monitor != null)
            {
                monitor.OnEndItem(name, elapsed);
            }
        }
        /// <summary>
        /// Called when progressed
        /// </summary>
        protected virtual void OnProgressItem(string name, int progress)
        {
            if (monitor != null)
            {
                monitor.OnProgressItem(name, progress);
            }
        }
    }
}
