using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CSharp.RuntimeBinder;
using Alrizo.Common;
using Alrizo.Threading;

namespace Alrizo.ProcessHosting.AppFramework
{
    /// <summary>
    /// The application View class.
    /// </summary>
    public abstract class Client : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// Timeout in milliseconds used by ExecWithTimeout and EvalWithTimeout when the caller
        /// passes none.
        /// </summary>
        private const int DefaultServerTimeout = 1000;

        private ProcessClient _processClient;
        private readonly PerformanceLogger _perfLog;
        private readonly string _shadowFolder;
        private bool _isDisposed;
        private bool _created;

        // set in the host's process
        private IProxy<Server> _server;

        // reflects the execution progress on server.
        private ExecutionProgress _executionProgress = ExecutionProgress.Uninitialized;

        // true if the host has sent a 'soft cancel' request to server.
        private bool _cancelRequest;
        /// <summary>
        /// Set once a hard cancel starts; after that, calls that honor cancel requests fail with
        /// OperationCanceledException and further Cancel calls return the outstanding task.
        /// </summary>
        private bool _killProcessRequest;

        // null if no run is in progress
        private Stopwatch _runTime;

        // true if the remote process has been disposed cleanly
        private bool _cleanlyDisposed;

        private Exception _reportedException;
        private int _execCount;

        /// <summary>
        /// Task of the soft or hard cancellation that is outstanding right now; start out with a completed task
        /// </summary>
        public Task OutstandingCancellationTask { get; private set; } = Task.CompletedTask;

        private readonly object _locker = new object();
        /// <summary>
        /// Latched once the child is seen dead or hung, so later remote calls fail fast and the
        /// status is reported only once.
        /// </summary>
        private bool _progEndedUnexpectedly;

        // true if the current session's process raised its exit event
        private bool _processExited;

        /// <summary>
        /// Status message from server.
        /// </summary>
        public EventHandler<StatusEventArgs> StatusChanged;

        /// <summary>
        /// Creates the remote server object, initialized with the given probing set.
        /// </summary>
        protected abstract IProxy<Server> CreateServerInternal(ProbingSet probingSet);

        /// <summary>
        /// Only stores its arguments; no process starts until StartSession, which runs during
        /// Prepare through CreateServerInternal.
        /// </summary>
        public Client(ProcessOptions options, string shadowFolder = null, PerformanceLogger perfLog = null)
        {
            Options = options;
            _shadowFolder = shadowFolder;
            _perfLog = perfLog;
        }

        protected ProcessClient ProcessClient
        {
            get { return _processClient; }
        }

        protected PerformanceLogger PerfLog
        {
            get { return _perfLog; }
        }

        protected bool IsDisposed
        {
            get { return _isDisposed; }
        }

        public ProcessOptions Options { get; }

        public bool IsCleanDisposed => _cleanlyDisposed;

        public Exception ReportedException => _reportedException;

        public bool HasKillProcessRequest => _killProcessRequest;

        public IProxy<Server> Server => _server;

        public virtual int? PID
        {
            get
            {
                var proc = _processClient?.Process;
                if (proc == null)
                {
                    return null;
                }

                try
                {
                    // Id is read only while the process is running, and any failure reading it
                    // yields null rather than an exception.
                    return !Util.HasExitedSafe(proc) ? (int?) proc.Id : null;
                }
                catch
                {
                    return null;
                }
            }
        }

        public virtual void Dispose()
        {
            if (_isDisposed) return;

            // Set first so that Dispose called again from a callback, or from HardCancel, returns
            // at once.
            _isDisposed = true;

            // Set all flags to that no callbacks will be called.
            _executionProgress = ExecutionProgress.Finished;

            // Marks the client as cancelled so that status events raised with honorCancelRequest
            // are dropped from here on.
            _cancelRequest = true;

            // No need to do anything at this point - this instance is cleaned up.
            if (_processClient != null)
            {
                // Unhooked before the child is disposed so that the exit handler does not clear
                // _processClient partway through this method.
                _processClient.ProcessExited -= ProcessClient_ProcessExited;
            }

            // if remote process responds, let it dispose
            if (_server != null && _created)
            {
                // Asks the server to dispose itself and blocks on the result; any error, such as a
                // dead child, counts as an unclean dispose.
                _cleanlyDisposed =
                    this.EvalAsync<bool>((Server s) => s.Dispose(), timeout: DefaultServerTimeout).OnAnyError(false).ConfigureAwait(false)
                        .GetAwaiter().GetResult();
            }
            
            _server = null;

            if (_processClient != null)
            {
                _processClient.Dispose();
                _processClient = null;
            }
        }

        /// <summary>
        /// Kills the hosting process.
        /// </summary>
        protected void KillSession()
        {
            if (_processClient != null)
            {
                _processClient.ProcessExited -= ProcessClient_ProcessExited;
                // The handler is removed first so that the exit event raised by the kill cannot
                // touch a newer session.
                _processClient.Kill();

                // Cannot wait for exiting, because the process might have gotten stuck exactly where we kill it.
                _processClient.Dispose();
            }

            _processClient = null;
        }

        protected void StartSession()
        {
            if (_processClient == null)
            {
                // Does nothing if a session already exists, so it is safe to call again; a new
                // process starts only after KillSession or an exit has cleared the field.
                _processClient = ProcessClient.Start(Options, null, _perfLog);
                _processExited = false;
                _processClient.ProcessExited += ProcessClient_ProcessExited;
            }
        }

        private void ProcessClient_ProcessExited(object sender, EventArgs e)
        {
            var processClient = (ProcessClient) sender;
            processClient.ProcessExited -= ProcessClient_ProcessExited;

            // The field is cleared only if it still holds the exited client, so an exit event from
            // a process that was already replaced cannot drop the new one.
            if (ReferenceEquals(processClient, _processClient))
            {
                _processExited = true;
                _processClient = null;
            }
        }

        public virtual bool HasProcessEndedUnexpectedly()
        {
            var proc = _processClient?.Process;
            return proc != null ? Util.HasExitedSafe(proc) : _processExited;
        }

        private void CheckForHungProcessAfterTimeout()
        {
            if (_progEndedUnexpectedly)
                return;
            // Runs only after a timeout, so the thread check is made only when a call has already
            // stalled.
            if (!IsProcessTerminallySuspended())
                return;

            _progEndedUnexpectedly = true;
            var msg = "Subproccess ended because an uncatchable exception was thrown.";

            // Raised on another thread so that the timed-out call throws at once and is not held
            // up by StatusChanged handlers.
            Task.Run(() => OnStatusChanged(new StatusEventArgs(true, "Subproccess ended unexpectedly.", msg), true));
        }

        private bool IsProcessTerminallySuspended()
        {
            var p = _processClient?.Process;
            if (p == null)
                return false;

            try
            {
                var wsuspended = 0;
                foreach (ProcessThread t in p.Threads)
                {
                    if (t.ThreadState == System.Diagnostics.ThreadState.Wait && t.WaitReason == ThreadWaitReason.Suspended)
                    {
                        ++wsuspended;
                    }
                }

                // The process counts as suspended when at most two threads are not in a suspended
                // wait. For example, 8 of 10 threads suspended is enough. Any error while reading
                // the threads counts as not suspended.
                var isSuspended = wsuspended >= p.Threads.Count - 2;
                return isSuspended;
            }
            catch
            {
                return false;
            }
        }

        public void OnStatusChanged(bool completion, string statusMessage, string errorMessage)
        {
            OnStatusChanged(new StatusEventArgs(completion, statusMessage, errorMessage), false);
        }

        internal void OnStatusChanged(StatusEventArgs e, bool honorCancelRequest)
        {
            lock (_locker)
            {
                // Status events raised internally are dropped once a cancel has been requested;
                // events raised through the public overload always get through.
                if (honorCancelRequest && _cancelRequest)
                {
                    return;
                }

                if (e.ExecutionComplete)
                {
                    _executionProgress = ExecutionProgress.Finished;
                    _runTime?.Stop();

                    if (!string.IsNullOrEmpty(e.ErrorMessage))
                    {
                        _reportedException = new RemoteException(e.ErrorMessage);
                    }
                }
                else if (e.Async && _executionProgress < ExecutionProgress.Canceled)
                {
                    _executionProgress = ExecutionProgress.Async;
                }

                StatusChanged?.Invoke(this, e);
            }
        }

        internal void OnUnhandledError()
        {
        }

        internal bool OnExecutionStarting()
        {
            return false;
        }

        /// <summary>
        /// Gets the state of execution.
        /// It can check to see if the remote process died.
        /// </summary>
        public ExecutionProgress ExecutionProgress
        {
            get
            {
                lock (_locker)
                {
                    ValidateExecutionProgress();
                    return _executionProgress;
                }
            }
        }

        /// <summary>
        /// True if all the user code has finished running and is now just waiting to be disposed.
        /// </summary>
        public bool Finished => ExecutionProgress == ExecutionProgress.Finished;

        public bool IsCancelling => ExecutionProgress == ExecutionProgress.Canceling;

        public bool IsSoftCancellable => !_cancelRequest && ListeningToCancellation;

        /// <summary>
        /// Updates the execution progress from the cancellation request and the state of the remote process.
        /// </summary>
        private void ValidateExecutionProgress()
        {
            lock (_locker)
            {
                // Only a run that is in progress is updated; every other state is final or not yet
                // started.
                if (_executionProgress != ExecutionProgress.Executing && _executionProgress != ExecutionProgress.Async)
                    return;

                if (_cancelRequest)
                {
                    // Canceling stays in place until the outstanding cancellation task completes.
                    _executionProgress = OutstandingCancellationTask.IsCompleted
                        ? ExecutionProgress.Canceled
                        : ExecutionProgress.Canceling;
                    return;
                }

                // If the process ended unexpectedly, then inform the client
                if (_created && !IsDisposed && HasProcessEndedUnexpectedly())
                {
                    _executionProgress = ExecutionProgress.Finished;

                    OnStatusChanged(true, "Subproccess ended unexpectedly.", "Subproccess ended unexpectedly.");
                }
            }
        }

        public Task Cancel(bool killProcess, bool reportStatusChange)
        {
            lock (_locker)
            {
                // Once a cancel has been requested, or the server is not listening for
                // cancellation, only a hard cancel is possible. ListeningToCancellation is a
                // blocking remote call.
                if (_cancelRequest || _server == null || !IsSoftCancellable)
                {
                    killProcess = true;
                }

                // if process was already finished and there is an outstanding cancellation request, then report Process Unload only
                var reportUnloaded = Finished && killProcess;

                // A second soft cancel, or any cancel after a kill request, reuses the task
                // already running instead of starting another.
                if (_killProcessRequest || (!killProcess && _cancelRequest))
                {
                    return OutstandingCancellationTask;
                }

                if (killProcess && _cancelRequest)
                {
                    reportUnloaded = true;
                }

                _cancelRequest = true;
                _killProcessRequest = killProcess;
                var ctask = killProcess
                    ? HardCancel(!reportStatusChange ? null :(reportUnloaded ? "Process Unloaded" : "Cancelled"))
                    : SoftCancel(reportStatusChange);
                OutstandingCancellationTask = ctask;
                return ctask;
            }
        }

        private async Task SoftCancel(bool reportStatusChange)
        {
            // A system error, an ObjectDisposedException or a timeout all count as a failed soft
            // cancel, which then escalates to a hard cancel below.
            var succeeded = await AppUtil.OnSystemError(this.EvalAsync((Server s) => s.SoftCancel()), false)
                .OnError(ex => AppUtil.WithoutWrappers(ex) is ObjectDisposedException, false)
                .OnTimeout(false)
                .ConfigureAwait(false);
            // The state is checked again after the await, because a hard cancel or a finished run
            // may have happened in the meantime.
            if (_killProcessRequest || IsDisposed || Finished)
                return; // if in the meantime the client was killed or someone else initiated canceling

            if (succeeded)
            {
                if (reportStatusChange)
                {
                    OnStatusChanged(true, "Subprocess soft-cancelled.", "");
                }
            }
            else
            {
                //Hard cancel
                AppUtil.ReportErrors(Cancel(true, reportStatusChange), ant =>
                {
                    _reportedException = ant.Exception.InnerException;
                });
            }
        }

        private Task HardCancel(string unloadMessage)
        {
            // Tell the server to hard cancel
            if (_created && !HasProcessEndedUnexpectedly())
            {
                // The call is built by reflection so that the parameterless HardCancel overload is
                // chosen. The request is fire-and-forget with a 200 ms limit, and the process is
                // killed next whatever the outcome.
                var s = Expression.Parameter(typeof(Server), "s");
                var body = Expression.Call(s, typeof (Server).GetMethod("HardCancel", Type.EmptyTypes));
                var lambda = Expression.Lambda<Action<Server>>(body, s);
                ExecAsync(lambda, timeout: 200).IgnoreErrors();
            }

            if (unloadMessage != null)
            {
                // Report the unload
                OnStatusChanged(true, unloadMessage, "");
            }

            // Finally, kill the remote process
            Dispose();

            return Task.CompletedTask;
        }

        public bool ListeningToCancellation
        {
            // This is a blocking remote call, and it throws if no server has been created yet.
            get { return _server.EvalAsync((Server s) => s.ListeningToCancellation).GetResult(); }
        }

        private void Start()
        {
            _perfLog?.Log("Start.1");
            lock (_locker)
            {
                // A cancel that arrived before Start leaves the state Uninitialized and returns
                // without starting a run.
                if (_cancelRequest)
                    return;

                if (_executionProgress != ExecutionProgress.Uninitialized)
                    throw new InvalidOperationException("Cannot call Start twice on Client");

                _runTime = Stopwatch.StartNew();
            }
        }

        /// <summary>
        /// Creates the server object, returns on its initialization
        /// Returns true if success (process was launched and a server object initialize was called) or false if there was request for cancellation before it was successfully created.
        /// </summary>
        protected virtual bool CreateServer()
        {
            var probingSet = new ProbingSet(assemblyPaths: null, nativePaths: null, driverFolder: null,
                staticDCFolder: null, shadowFolder: _shadowFolder, aspNetFolder: null);
            IProxy<Server> server = 
                _perfLog != null ? _perfLog.Log("CreateServer", () => CreateServerInternal(probingSet)) : CreateServerInternal(probingSet);

            if (server == null)
                return false;

            lock (_locker)
            {
                if (_server != null)
                {
                    throw new InvalidOperationException("Server not null");
                }
                _server = server;
                
                // The server is stored even when cancelled, but _created stays false, so Dispose
                // does not make a remote call to it.
                if (_cancelRequest)
                {
                    // The instance is going to get killed, return immediately
                    return false;
                }
            }

            _created = true;

            return true;
        }

        /// <summary>
        /// Starts the run and creates the server object.
        /// </summary>
        public bool Prepare()
        {
            Start();
            try
            {
                lock (_locker)
                {
                    // Executing is set before the server exists, so a cancel during creation
                    // already shows as Canceling or Canceled.
                    _executionProgress = ExecutionProgress.Executing;
                }

                // No need to update execution progress at this point, server should do that properly.

                if (!CreateServer())
                {
                    // refers to cancellation/abort
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    // Errors from StatusChanged handlers are swallowed so that they cannot hide
                    // the original exception.
                    OnStatusChanged(true, "Unable to execute Subproccess" + (ex is RemoteException ? " - process has unexpectedly died" : ""), "");
                }
                catch
                {
                }

                // A child that died reports false, as a cancellation does; every other error is
                // rethrown.
                if (ex is RemoteException)
                {
                    return false;
                }

                throw;
            }
        }

        public Task ExecWithTimeout(Expression<Action<Server>> remoteAction, bool honorCancelRequest, int timeout = DefaultServerTimeout)
        {
            return ExecAsync(remoteAction, honorCancelRequest, timeout);
        }

        public Task<T> EvalWithTimeout<T>(Expression<Func<Server, T>> serverFunc, bool honorCancelRequest,
            int timeout = DefaultServerTimeout)
        {
            return EvalAsync(serverFunc, honorCancelRequest, timeout);
        }

        /// <summary>
        /// Runs an action on the server; returns a faulted task if the call was cancelled or the server is not available.
        /// </summary>
        /// <param name="remoteAction"></param>
        /// <param name="timeout"></param>
        /// <param name="honorCancelRequest"></param>
        public Task ExecAsync(Expression<Action<Server>> remoteAction, bool honorCancelRequest = false, int? timeout = null)
        {
            lock (_locker)
            {
                // Calls that honor cancel requests are refused only after a hard kill has been
                // requested; a soft cancel still lets them through.
                if (honorCancelRequest && _killProcessRequest)
                {
                    return new OperationCanceledException().ToTask();
                }
            }

            if (!_created)
            {
                return new RemoteException("Subprocess is not created.").ToTask();
            }
            
            if (_server != null)
            {
                return ExecAsyncInternal(() => _server.RunAsync(remoteAction), timeout, "[Server]" + GetOperationDescription(remoteAction.Body));
            }

            return new RemoteException("Server is null.").ToTask();
        }

        public Task<T> EvalAsync<T>(Expression<Func<Server, T>> serverFunc, bool honorCancelRequest = false, int? timeout = null)
        {
            lock (_locker)
            {
                if (honorCancelRequest && _killProcessRequest)
                {
                    return new OperationCanceledException().ToTask<T>();
                }
            }

            if (!_created)
            {
                return new RemoteException("Subprocess is not created.").ToTask<T>();
            }
            
            if (_server != null)
            {
                return EvalAsyncInternal(() =>_server.EvalAsync(serverFunc), timeout, "[Server]" + GetOperationDescription(serverFunc.Body));
            }

            return new RemoteException("Subproccess server is null.").ToTask<T>();
        }

        private Task ExecAsyncInternal(Func<Task> remoteAction, int? timeout = null, string operationName = null)
        {
            return EvalAsyncInternal(() => remoteAction().ToTaskOfT<object>(), timeout, operationName);
        }

        private Task<T> EvalAsyncInternal<T>(Func<Task<T>> remoteFunc, int? timeout = null, string operationName = null)
        {
            if (!_progEndedUnexpectedly)
            {
                // Once set, this stays set; later calls fail without touching the transport.
                _progEndedUnexpectedly = HasProcessEndedUnexpectedly();
            }

            if (_progEndedUnexpectedly)
            {
                return new RemoteException("Subproccess process ended unexpectedly. " + operationName).ToTask<T>();
            }

            var execCount = Interlocked.CompareExchange(ref _execCount, 0, 0);
            return ExecAsyncInternal(remoteFunc, timeout, operationName);
        }

        private async Task<T> ExecAsyncInternal<T>(Func<Task<T>> remoteFunc, int? timeout, string operationName)
        {
            var delwatch = new Stopwatch();

            var clworker = _processClient;
            if (clworker == null)
            {
                throw new RemoteException();
            }
            // Waits until the process client has finished starting before the remote call is made.
            clworker.WaitForInit();

            var tsk = remoteFunc();

            // We'll wait for the task to finish, the pipe to break (ProcessTransport.DroppedError), or a timeout.
            if (timeout != null)
            {
                tsk.ContinueWith(ant => Interlocked.Decrement(ref _execCount));
            }
            // With a null timeout a zero delay is created but never waited on, so the call waits
            // with no limit.
            var timeoutTask = Task.Delay(timeout.GetValueOrDefault());
            var waitTasks = (timeout == null ? new[] {tsk } : new[] {tsk, timeoutTask}).Where(task => task != null);

            delwatch = Stopwatch.StartNew();
            var t = await Task.WhenAny(waitTasks).ConfigureAwait(false);
            var timedOut = t != tsk;
            Interlocked.Increment(ref _execCount);
            if (timedOut)
            {
                // A wait that overran by more than 200 ms while a debugger is attached is reported
                // with its own exception type, so callers can tell it apart from a real server
                // timeout.
                if (Debugger.IsAttached && delwatch.ElapsedMilliseconds > timeout.Value + 200) // problem - attached VS
                {
                    throw new DebuggerInducedTimeoutException("Operation timed out upon debugger being attached.", operationName);
                }

                if (ReferenceEquals(t, timeoutTask))
                {
                    // A timeout may mean the child froze; its threads are checked so that the hang
                    // gets reported.
                    CheckForHungProcessAfterTimeout();

                    throw new ServerTimeoutException($"Timed out after {delwatch.ElapsedMilliseconds}ms.", operationName);
                }
            }

            try
            {
                // this will unwrap AggregateException and report the inner exception (which is the case if the process ended, thus caused the error - disposed object in windows?)
                if (operationName.EndsWith("HardCancel"))
                {
                    tsk = tsk.OnAnyError(default(T));
                }
                var result = await tsk.ConfigureAwait(false);
                return result;
            }
            catch
            {
                // if a transport error has occurred, investigate whether the server process has died
                if (!_progEndedUnexpectedly && await tsk.HasTransportError() && HasProcessEndedUnexpectedly())
                {
                    Task.Run(EvOnStatusChanged);
                    _progEndedUnexpectedly = true;
                }

                throw;
            }
        }

        private static string GetOperationDescription(Expression expr)
        {
            switch (expr)
            {
                case MethodCallExpression mc:
                    return mc.Method.DeclaringType.Name + "." + mc.Method.Name;
                case MemberExpression me:
                    return me.Member.DeclaringType.Name + "." + me.Member.Name;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Sets the message that informs the caller that the subproccess has unexpectedly ended.
        /// </summary>
        private void EvOnStatusChanged()
        {
            var evmsg = new StatusEventArgs(true, "Subproccess ended unexpectedly.", "Subproccess ended unexpectedly.");
            OnStatusChanged(evmsg, honorCancelRequest: true);
        }
    }
}
