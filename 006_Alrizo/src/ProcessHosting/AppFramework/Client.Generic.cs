/*
 * Starts a subprocess, gets a TServer proxy from it and initializes that proxy with the probing
 * set. CreateServerInternal makes one attempt. If the innermost error is a process-creation,
 * timeout, remote, cancellation or disposal error, it kills the session and retries once with
 * onRetry set; other errors are rethrown. StartSession reuses any live process, so the kill is
 * what forces the retry onto a fresh one.
 */
using System;
using System.Reflection;
using Alrizo.Threading;

namespace Alrizo.ProcessHosting.AppFramework
{
    /// <summary>
    /// The application View class.
    /// </summary>
    public class Client<TServer> : Client where TServer : Server, new()
    {
        public Client(ProcessOptions hostOptions, string shadowFolder = null, PerformanceLogger perfLog = null) : base(hostOptions, shadowFolder, perfLog)
        {
        }
        
        protected override IProxy<Server> CreateServerInternal(ProbingSet probingSet)
        {
            try
            {
                PerfLog?.Log("CreateServerInternal.TryCreateServer");
                return TryCreateServer(probingSet, false);
            }
            catch (Exception ex)
            {
                PerfLog?.Log("CreateServerInternal.TryCreateServer.fail");
                // Unwraps down to the innermost exception only to classify it; the bare throw
                // below still rethrows the originally caught exception.
                while (ex is TargetInvocationException || ex is AggregateException || ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                
                if (ex is ProcessCreationException || ex is TimeoutException || ex is RemoteException || ex is OperationCanceledException || ex is ObjectDisposedException)
                {
                    KillSession();
                    PerfLog?.Log("CreateServerInternal.TryCreateServer.2");
                    // KillSession cleared the process client, so this attempt starts a new
                    // subprocess, and any failure here propagates to the caller.
                    return TryCreateServer(probingSet, true);
                }

                throw;
            }
        }
        
        // Starts the subprocess and creates the remote server object initialized with the probing set.
        private IProxy<Server> TryCreateServer(ProbingSet probingSet, bool onRetry)
        {
            StartSession();

            var servTimeout = -1;

            var server = ProcessClient.GetNewServer<Server, TServer>(PerfLog).WithComputeTimeout(servTimeout)
                .PerfLog(PerfLog, "TryCreateServer.GetNewServer").GetResult();

            var inittask = server.RunAsync((Server s) => s.Initialize(probingSet)).WithComputeTimeout(servTimeout)
                .PerfLog(PerfLog, "TryCreateServer.Initialize");

            // Waits for initialization with timeouts suppressed, so a timeout leaves the task
            // faulted for the check below instead of throwing here.
            inittask.OnTimeout(false).WaitEx();

            // helps to distinguish between a RemoteException that may be raised and a TimeoutException.
            if (inittask.Exception?.InnerException is TimeoutException)
            {
                if (!onRetry)
                {
                    // On the first attempt, waiting again without the timeout filter lets the
                    // timeout reach CreateServerInternal, which kills the process and retries.
                    inittask.WaitEx();
                }

                // On the retry, a second initialization timeout is wrapped as the inner error of
                // this exception.
                throw ProcessInitializationException.CreateFromThreadData("",
                    inittask.Exception?.InnerException);
            }

            return server;
        }
    }
}
