#region Designer generated code

// Proto Compile Manager generated this file, please don't modify it manually

using System;
using grpc = global::Grpc.Core;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable CS0162, CS0219, CS0612, CS1591, CS8981
namespace Alrizo.Services.Grpc {

	#region Services
	public static partial class JobScheduler {
		/// <summary>Generated client</summary>
		public partial class JobSchedulerClient : grpc::ClientBase<JobSchedulerClient> {
			/// <summary>
			/// Convenience form of the blocking GetSchedulerInfo call. It only packs its optional
			/// arguments into CallOptions and hands everything else to the CallOptions overload
			/// below, so any change in call behaviour belongs in that overload.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual SchedulerInfo GetSchedulerInfo(
			    Empty request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				// The three trailing nulls leave write options, a propagation token and per-call
				// credentials unset. With all defaults, headers and deadline are null and the
				// token is CancellationToken.None, so the call has no deadline and can wait
				// indefinitely.
				return GetSchedulerInfo(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			/// <summary>
			/// Every method in this class is virtual, so a test double can derive from
			/// JobSchedulerClient and override single calls without opening a channel.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual SchedulerInfo GetSchedulerInfo(
			    Empty request, grpc::CallOptions options) {
				// BlockingUnaryCall holds the calling thread until the server replies, and a
				// non-OK status surfaces as an RpcException rather than a null result. The null
				// argument is the host, so the channel's own target is used.
				return CallInvoker.BlockingUnaryCall(__Method_GetSchedulerInfo, null, options, request);
			}

			/// <summary>
			/// Async twin of GetSchedulerInfo: it returns once the call is started, not when the
			/// reply has arrived.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<SchedulerInfo> GetSchedulerInfoAsync(
			    Empty request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				// Builds CallOptions the same way as the blocking form, so the two forms send
				// identical call options for identical arguments.
				return GetSchedulerInfoAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			/// <summary>
			/// Use this overload when write options, credentials or a propagation token are needed,
			/// because the Metadata form always passes null for them.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<SchedulerInfo> GetSchedulerInfoAsync(
			    Empty request, grpc::CallOptions options) {
				// The returned AsyncUnaryCall must be awaited, or its ResponseAsync read, to get
				// the SchedulerInfo. Response headers, status and trailers are reached through it
				// too, and disposing it cancels the call if it is still running.
				return CallInvoker.AsyncUnaryCall(__Method_GetSchedulerInfo, null, options, request);
			}

			/// <summary>
			/// Sends a StartRequest and gets an Empty reply, so success shows only as the absence
			/// of an RpcException.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual Empty Start(StartRequest request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				// For example, Start(req, deadline: DateTime.UtcNow.AddSeconds(5)) yields
				// CallOptions whose deadline is five seconds ahead. If the server has not answered
				// by then, the call fails with DeadlineExceeded status.
				return Start(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual Empty Start(StartRequest request, grpc::CallOptions options) {
				// The __Method_Start descriptor chooses which remote method is invoked. Passing
				// another method's descriptor here would send this request to that method with
				// mismatched message types.
				return CallInvoker.BlockingUnaryCall(__Method_Start, null, options, request);
			}

			/// <summary>
			/// Cancelling the token passed here cancels the Start call in flight. The awaited task
			/// then faults with an RpcException carrying Cancelled status.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<Empty> StartAsync(StartRequest request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return StartAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<Empty> StartAsync(StartRequest request, grpc::CallOptions options) {
				// Starting the call does not block, so the caller must observe the returned task;
				// otherwise a server error goes unseen.
				return CallInvoker.AsyncUnaryCall(__Method_Start, null, options, request);
			}

			/// <summary>
			/// Shutdown follows the same shape as Start: a request message goes in, Empty comes
			/// back, and there are four overloads that forward in the same way.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual Empty Shutdown(ShutdownRequest request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return Shutdown(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual Empty Shutdown(ShutdownRequest request, grpc::CallOptions options) {
				// A blocking Shutdown on a UI or request-handling thread stalls that thread for
				// the whole round trip; ShutdownAsync avoids this.
				return CallInvoker.BlockingUnaryCall(__Method_Shutdown, null, options, request);
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<Empty> ShutdownAsync(ShutdownRequest request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				// Headers given here travel as request metadata. Passing null sends none, because
				// CallOptions accepts a null Metadata.
				return ShutdownAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<Empty> ShutdownAsync(ShutdownRequest request, grpc::CallOptions options) {
				// Returns an AsyncUnaryCall<Empty>, so awaiting it only confirms completion; no
				// data comes back.
				return CallInvoker.AsyncUnaryCall(__Method_Shutdown, null, options, request);
			}

			/// <summary>
			/// Standby takes an Empty request, so callers pass a new Empty instance. Beyond the
			/// call options, there is nothing to set.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual Empty Standby(Empty request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return Standby(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual Empty Standby(Empty request, grpc::CallOptions options) {
				// Same blocking pattern as Start and Shutdown, but keyed by the __Method_Standby
				// descriptor.
				return CallInvoker.BlockingUnaryCall(__Method_Standby, null, options, request);
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<Empty> StandbyAsync(Empty request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				// Deadline and token work as for the other async forms; either one ends the call
				// early with a non-OK status.
				return StandbyAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<Empty> StandbyAsync(Empty request, grpc::CallOptions options) {
				return CallInvoker.AsyncUnaryCall(__Method_Standby, null, options, request);
			}

			/// <summary>
			/// AddJob carries its payload in an AddJobRequest. As with Start, the reply is Empty
			/// and failures arrive only as exceptions.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual Empty AddJob(AddJobRequest request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return AddJob(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual Empty AddJob(AddJobRequest request, grpc::CallOptions options) {
				// Any RpcException from the server reaches the caller unchanged, because this
				// method adds no retry or error mapping.
				return CallInvoker.BlockingUnaryCall(__Method_AddJob, null, options, request);
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<Empty> AddJobAsync(AddJobRequest request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return AddJobAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<Empty> AddJobAsync(AddJobRequest request, grpc::CallOptions options) {
				// A caller adding many jobs can start several of these calls before awaiting any,
				// since each one returns as soon as it is sent.
				return CallInvoker.AsyncUnaryCall(__Method_AddJob, null, options, request);
			}

			/// <summary>
			/// ContainsJob returns the protobuf BoolValue wrapper rather than a bool, so callers
			/// read its Value property. A JobKey message is the lookup argument.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual global::Google.Protobuf.WellKnownTypes.BoolValue ContainsJob(JobKey request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return ContainsJob(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual global::Google.Protobuf.WellKnownTypes.BoolValue ContainsJob(JobKey request, grpc::CallOptions options) {
				// Blocks until the BoolValue arrives. The client returns the message as the server
				// sent it, with no unwrapping.
				return CallInvoker.BlockingUnaryCall(__Method_ContainsJob, null, options, request);
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<global::Google.Protobuf.WellKnownTypes.BoolValue> ContainsJobAsync(JobKey request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return ContainsJobAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<global::Google.Protobuf.WellKnownTypes.BoolValue> ContainsJobAsync(JobKey request, grpc::CallOptions options) {
				// Awaiting ResponseAsync yields the BoolValue message, and its Value holds the
				// answer.
				return CallInvoker.AsyncUnaryCall(__Method_ContainsJob, null, options, request);
			}

			/// <summary>
			/// DeleteJob also reports through a BoolValue. The client passes that value through
			/// unchanged, whatever the server put in it.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual global::Google.Protobuf.WellKnownTypes.BoolValue DeleteJob(JobKey request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return DeleteJob(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual global::Google.Protobuf.WellKnownTypes.BoolValue DeleteJob(JobKey request, grpc::CallOptions options) {
				// Uses the same JobKey request type as ContainsJob and GetJob but the
				// __Method_DeleteJob descriptor, so only the descriptor decides which remote
				// method runs.
				return CallInvoker.BlockingUnaryCall(__Method_DeleteJob, null, options, request);
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<global::Google.Protobuf.WellKnownTypes.BoolValue> DeleteJobAsync(JobKey request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return DeleteJobAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<global::Google.Protobuf.WellKnownTypes.BoolValue> DeleteJobAsync(JobKey request, grpc::CallOptions options) {
				return CallInvoker.AsyncUnaryCall(__Method_DeleteJob, null, options, request);
			}

			/// <summary>
			/// DeleteJobOnly differs from DeleteJob in its request type, DeleteJobRequest instead
			/// of JobKey; the client code for the two is otherwise the same.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual global::Google.Protobuf.WellKnownTypes.BoolValue DeleteJobOnly(DeleteJobRequest request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return DeleteJobOnly(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual global::Google.Protobuf.WellKnownTypes.BoolValue DeleteJobOnly(DeleteJobRequest request, grpc::CallOptions options) {
				// Blocking form routed through __Method_DeleteJobOnly; its result is a BoolValue,
				// as for DeleteJob.
				return CallInvoker.BlockingUnaryCall(__Method_DeleteJobOnly, null, options, request);
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<global::Google.Protobuf.WellKnownTypes.BoolValue> DeleteJobOnlyAsync(DeleteJobRequest request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return DeleteJobOnlyAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<global::Google.Protobuf.WellKnownTypes.BoolValue> DeleteJobOnlyAsync(DeleteJobRequest request, grpc::CallOptions options) {
				// The reply is read through the AsyncUnaryCall like every other async form here.
				return CallInvoker.AsyncUnaryCall(__Method_DeleteJobOnly, null, options, request);
			}

			/// <summary>
			/// DeleteJobs takes a JobKeyArray and returns a single BoolValue for the whole batch,
			/// not one result per key.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual global::Google.Protobuf.WellKnownTypes.BoolValue DeleteJobs(JobKeyArray request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return DeleteJobs(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual global::Google.Protobuf.WellKnownTypes.BoolValue DeleteJobs(JobKeyArray request, grpc::CallOptions options) {
				// The whole JobKeyArray goes in one request, so a deadline set in the options
				// covers the entire batch.
				return CallInvoker.BlockingUnaryCall(__Method_DeleteJobs, null, options, request);
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<global::Google.Protobuf.WellKnownTypes.BoolValue> DeleteJobsAsync(JobKeyArray request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return DeleteJobsAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<global::Google.Protobuf.WellKnownTypes.BoolValue> DeleteJobsAsync(JobKeyArray request, grpc::CallOptions options) {
				// One AsyncUnaryCall for the batch; cancelling it cancels the request as a whole.
				return CallInvoker.AsyncUnaryCall(__Method_DeleteJobs, null, options, request);
			}

			/// <summary>
			/// GetJobs takes an Empty request and returns a JobInfoArray. The client returns
			/// whatever message the server sends, with no filtering or paging on this side.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual JobInfoArray GetJobs(Empty request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return GetJobs(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual JobInfoArray GetJobs(Empty request, grpc::CallOptions options) {
				// The whole JobInfoArray is received as one message before this call returns.
				return CallInvoker.BlockingUnaryCall(__Method_GetJobs, null, options, request);
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<JobInfoArray> GetJobsAsync(Empty request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return GetJobsAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<JobInfoArray> GetJobsAsync(Empty request, grpc::CallOptions options) {
				return CallInvoker.AsyncUnaryCall(__Method_GetJobs, null, options, request);
			}

			/// <summary>
			/// GetJobsByProject sends its argument as a StringValue wrapper, so callers build new
			/// StringValue { Value = ... } rather than passing a string.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual JobInfoArray GetJobsByProject(global::Google.Protobuf.WellKnownTypes.StringValue request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return GetJobsByProject(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual JobInfoArray GetJobsByProject(global::Google.Protobuf.WellKnownTypes.StringValue request, grpc::CallOptions options) {
				// Blocking form of GetJobsByProject via the __Method_GetJobsByProject descriptor.
				return CallInvoker.BlockingUnaryCall(__Method_GetJobsByProject, null, options, request);
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<JobInfoArray> GetJobsByProjectAsync(global::Google.Protobuf.WellKnownTypes.StringValue request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return GetJobsByProjectAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<JobInfoArray> GetJobsByProjectAsync(global::Google.Protobuf.WellKnownTypes.StringValue request, grpc::CallOptions options) {
				return CallInvoker.AsyncUnaryCall(__Method_GetJobsByProject, null, options, request);
			}

			/// <summary>
			/// GetJobKeysByProject takes the same StringValue argument as GetJobsByProject but
			/// replies with GetJobsByProjectResponse instead of JobInfoArray.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual GetJobsByProjectResponse GetJobKeysByProject(global::Google.Protobuf.WellKnownTypes.StringValue request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return GetJobKeysByProject(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual GetJobsByProjectResponse GetJobKeysByProject(global::Google.Protobuf.WellKnownTypes.StringValue request, grpc::CallOptions options) {
				// The descriptor here is __Method_GetJobKeysByProject. It is distinct from the one
				// used by GetJobsByProject even though the request types match.
				return CallInvoker.BlockingUnaryCall(__Method_GetJobKeysByProject, null, options, request);
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<GetJobsByProjectResponse> GetJobKeysByProjectAsync(global::Google.Protobuf.WellKnownTypes.StringValue request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return GetJobKeysByProjectAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<GetJobsByProjectResponse> GetJobKeysByProjectAsync(global::Google.Protobuf.WellKnownTypes.StringValue request, grpc::CallOptions options) {
				return CallInvoker.AsyncUnaryCall(__Method_GetJobKeysByProject, null, options, request);
			}

			/// <summary>
			/// GetJob fetches one JobInfo for a JobKey, the same argument type used by ContainsJob
			/// and DeleteJob.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual JobInfo GetJob(JobKey request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return GetJob(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual JobInfo GetJob(JobKey request, grpc::CallOptions options) {
				// Whatever the server does for an unknown key reaches the caller as it is: either
				// the reply message or an RpcException.
				return CallInvoker.BlockingUnaryCall(__Method_GetJob, null, options, request);
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<JobInfo> GetJobAsync(JobKey request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return GetJobAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<JobInfo> GetJobAsync(JobKey request, grpc::CallOptions options) {
				return CallInvoker.AsyncUnaryCall(__Method_GetJob, null, options, request);
			}

			/// <summary>
			/// GetJobKeys takes a StringValue and returns a JobKeyArray. GetAllJobKeys below
			/// returns the same type from an Empty request.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual JobKeyArray GetJobKeys(global::Google.Protobuf.WellKnownTypes.StringValue request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return GetJobKeys(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual JobKeyArray GetJobKeys(global::Google.Protobuf.WellKnownTypes.StringValue request, grpc::CallOptions options) {
				// Blocking form via __Method_GetJobKeys.
				return CallInvoker.BlockingUnaryCall(__Method_GetJobKeys, null, options, request);
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<JobKeyArray> GetJobKeysAsync(global::Google.Protobuf.WellKnownTypes.StringValue request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return GetJobKeysAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<JobKeyArray> GetJobKeysAsync(global::Google.Protobuf.WellKnownTypes.StringValue request, grpc::CallOptions options) {
				return CallInvoker.AsyncUnaryCall(__Method_GetJobKeys, null, options, request);
			}

			/// <summary>
			/// GetAllJobKeys needs no argument beyond an Empty message, unlike GetJobKeys, which
			/// takes a StringValue.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual JobKeyArray GetAllJobKeys(Empty request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				return GetAllJobKeys(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}

			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual JobKeyArray GetAllJobKeys(Empty request, grpc::CallOptions options) {
				// Blocks for the full JobKeyArray, in the same way GetJobs blocks for its
				// JobInfoArray.
				return CallInvoker.BlockingUnaryCall(__Method_GetAllJobKeys, null, options, request);
			}

			/// <summary>
			/// Like the other async forms, it returns an AsyncUnaryCall&lt;JobKeyArray&gt; whose
			/// response must be awaited to get the keys.
			/// </summary>
			[global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
			public virtual grpc::AsyncUnaryCall<JobKeyArray> GetAllJobKeysAsync(Empty request, grpc::Metadata headers = null, DateTime? deadline = default, global::System.Threading.CancellationToken cancellationToken = default) {
				// Forwards to the CallOptions overload of GetAllJobKeysAsync, passing null write
				// options, propagation token and credentials as every other convenience overload
				// here does.
				return GetAllJobKeysAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken, null, null, null));
			}
		}
	}
	#endregion
}
#pragma warning restore CS0162, CS0219, CS0612, CS1591, CS8981
#endregion Designer generated code
