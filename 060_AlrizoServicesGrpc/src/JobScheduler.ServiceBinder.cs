#pragma warning disable 0414, 1591, 8981
#region Designer generated code

using grpc = global::Grpc.Core;

namespace Alrizo.Services.Grpc {
  public static partial class JobScheduler
  {
    /// <summary>Register service method with a service binder with or without implementation. Useful when customizing the service binding logic.</summary>
    /// <param name="serviceBinder">Service methods will be bound by calling <c>AddMethod</c> on this object.</param>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    public static void BindService(grpc::ServiceBinderBase serviceBinder, JobSchedulerBase serviceImpl)
    {
      // Server-streaming binding: the handler receives a single TriggerSubscriptionRequest and
      // writes any number of TriggerSubscriberEvent messages to a response stream writer until its
      // task completes. The null test has to come before serviceImpl.SubscribeTriggerEvent is
      // read, since building a delegate from a method group on a null instance throws instead of
      // yielding a null handler.
      serviceBinder.AddMethod(__Method_SubscribeTriggerEvent, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<TriggerSubscriptionRequest, TriggerSubscriberEvent>(serviceImpl.SubscribeTriggerEvent));
      // Duplex binding: the handler gets a reader of TriggerMonitorRequest messages and a writer
      // for TriggerMonitorResponse messages in the same call, so requests and responses can flow
      // in both directions while the call stays open.
      serviceBinder.AddMethod(__Method_RegisterTriggerMonitor, serviceImpl == null ? null : new grpc::DuplexStreamingServerMethod<TriggerMonitorRequest, TriggerMonitorResponse>(serviceImpl.RegisterTriggerMonitor));
      // From here every binding is unary: one request message in, one response message out, as a
      // Task. The two type arguments of each delegate must match those of its descriptor, or no
      // AddMethod overload fits and the line does not compile. The Empty used here is the one in
      // Alrizo.Services.Grpc, not Google.Protobuf.WellKnownTypes.Empty.
      serviceBinder.AddMethod(__Method_GetSchedulerInfo, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Alrizo.Services.Grpc.Empty, SchedulerInfo>(serviceImpl.GetSchedulerInfo));
      // Start and Shutdown each take their own request message, while Standby below takes Empty,
      // so only the first two can carry arguments.
      serviceBinder.AddMethod(__Method_Start, serviceImpl == null ? null : new grpc::UnaryServerMethod<StartRequest, global::Alrizo.Services.Grpc.Empty>(serviceImpl.Start));
      serviceBinder.AddMethod(__Method_Shutdown, serviceImpl == null ? null : new grpc::UnaryServerMethod<ShutdownRequest, global::Alrizo.Services.Grpc.Empty>(serviceImpl.Shutdown));
      serviceBinder.AddMethod(__Method_Standby, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.Empty>(serviceImpl.Standby));
      serviceBinder.AddMethod(__Method_AddJob, serviceImpl == null ? null : new grpc::UnaryServerMethod<AddJobRequest, global::Alrizo.Services.Grpc.Empty>(serviceImpl.AddJob));
      // BoolValue wraps a single bool in a message, because each side of a gRPC method must be a
      // message type; ContainsJob and DeleteJob take the same JobKey request.
      serviceBinder.AddMethod(__Method_ContainsJob, serviceImpl == null ? null : new grpc::UnaryServerMethod<JobKey, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.ContainsJob));
      serviceBinder.AddMethod(__Method_DeleteJob, serviceImpl == null ? null : new grpc::UnaryServerMethod<JobKey, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.DeleteJob));
      // DeleteJobOnly takes a DeleteJobRequest rather than the bare JobKey used by DeleteJob, so
      // its request can carry fields beyond the key.
      serviceBinder.AddMethod(__Method_DeleteJobOnly, serviceImpl == null ? null : new grpc::UnaryServerMethod<DeleteJobRequest, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.DeleteJobOnly));
      // DeleteJobs takes a JobKeyArray, so many keys travel in one request, yet the reply is a
      // single BoolValue rather than one result per key.
      serviceBinder.AddMethod(__Method_DeleteJobs, serviceImpl == null ? null : new grpc::UnaryServerMethod<JobKeyArray, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.DeleteJobs));
      serviceBinder.AddMethod(__Method_GetJobs, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Alrizo.Services.Grpc.Empty, JobInfoArray>(serviceImpl.GetJobs));
      // GetJobsByProject and GetJobKeysByProject share a StringValue request but differ in
      // response: a JobInfoArray here and a GetJobsByProjectResponse on the next line.
      serviceBinder.AddMethod(__Method_GetJobsByProject, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Google.Protobuf.WellKnownTypes.StringValue, JobInfoArray>(serviceImpl.GetJobsByProject));
      serviceBinder.AddMethod(__Method_GetJobKeysByProject, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Google.Protobuf.WellKnownTypes.StringValue, GetJobsByProjectResponse>(serviceImpl.GetJobKeysByProject));
      serviceBinder.AddMethod(__Method_GetJob, serviceImpl == null ? null : new grpc::UnaryServerMethod<JobKey, JobInfo>(serviceImpl.GetJob));
      // GetJobKeys takes a StringValue, while GetAllJobKeys below takes Empty, so only the first
      // carries a string argument.
      serviceBinder.AddMethod(__Method_GetJobKeys, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Google.Protobuf.WellKnownTypes.StringValue, JobKeyArray>(serviceImpl.GetJobKeys));
      serviceBinder.AddMethod(__Method_GetAllJobKeys, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Alrizo.Services.Grpc.Empty, JobKeyArray>(serviceImpl.GetAllJobKeys));
      serviceBinder.AddMethod(__Method_GetAllTriggerKeys, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Alrizo.Services.Grpc.Empty, TriggerKeyArray>(serviceImpl.GetAllTriggerKeys));
      serviceBinder.AddMethod(__Method_GetJobGroups, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Alrizo.Services.Grpc.Empty, StringArray>(serviceImpl.GetJobGroups));
      serviceBinder.AddMethod(__Method_ContainsTrigger, serviceImpl == null ? null : new grpc::UnaryServerMethod<TriggerKey, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.ContainsTrigger));
      serviceBinder.AddMethod(__Method_GetTriggers, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Alrizo.Services.Grpc.Empty, TriggerInfoArray>(serviceImpl.GetTriggers));
      serviceBinder.AddMethod(__Method_GetTriggersByProject, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Google.Protobuf.WellKnownTypes.StringValue, TriggerInfoArray>(serviceImpl.GetTriggersByProject));
      // Five dashboard methods, from here through GetTriggersLastFailedListForDashboard, share
      // GetTriggersForDashboardRequest, each with its own response type; changing that request
      // message affects all five.
      serviceBinder.AddMethod(__Method_GetTriggersForDashboard, serviceImpl == null ? null : new grpc::UnaryServerMethod<GetTriggersForDashboardRequest, GetTriggersForDashboardResponse>(serviceImpl.GetTriggersForDashboard));
      serviceBinder.AddMethod(__Method_GetTriggersCountForDashboard, serviceImpl == null ? null : new grpc::UnaryServerMethod<GetTriggersForDashboardRequest, GetTriggersCountForDashboardResponse>(serviceImpl.GetTriggersCountForDashboard));
      serviceBinder.AddMethod(__Method_GetTriggersScheduledListForDashboard, serviceImpl == null ? null : new grpc::UnaryServerMethod<GetTriggersForDashboardRequest, GetTriggersScheduledListForDashboardResponse>(serviceImpl.GetTriggersScheduledListForDashboard));
      serviceBinder.AddMethod(__Method_GetTriggersUpdatedListForDashboard, serviceImpl == null ? null : new grpc::UnaryServerMethod<GetTriggersForDashboardRequest, GetTriggersUpdatedListForDashboardResponse>(serviceImpl.GetTriggersUpdatedListForDashboard));
      serviceBinder.AddMethod(__Method_GetTriggersLastFailedListForDashboard, serviceImpl == null ? null : new grpc::UnaryServerMethod<GetTriggersForDashboardRequest, GetTriggersLastFailedListForDashboardResponse>(serviceImpl.GetTriggersLastFailedListForDashboard));
      serviceBinder.AddMethod(__Method_GetTrigger, serviceImpl == null ? null : new grpc::UnaryServerMethod<TriggerKey, TriggerInfo>(serviceImpl.GetTrigger));
      serviceBinder.AddMethod(__Method_GetTriggerGroups, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Alrizo.Services.Grpc.Empty, StringArray>(serviceImpl.GetTriggerGroups));
      serviceBinder.AddMethod(__Method_GetTriggerKeys, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Google.Protobuf.WellKnownTypes.StringValue, TriggerKeyArray>(serviceImpl.GetTriggerKeys));
      // GetDependentTriggerKeys returns a TriggerKeyArray for a single TriggerKey, unlike
      // GetTrigger, which returns a single TriggerInfo.
      serviceBinder.AddMethod(__Method_GetDependentTriggerKeys, serviceImpl == null ? null : new grpc::UnaryServerMethod<TriggerKey, TriggerKeyArray>(serviceImpl.GetDependentTriggerKeys));
      serviceBinder.AddMethod(__Method_GetTriggersOfJob, serviceImpl == null ? null : new grpc::UnaryServerMethod<JobKey, TriggerInfoArray>(serviceImpl.GetTriggersOfJob));
      serviceBinder.AddMethod(__Method_GetTriggerState, serviceImpl == null ? null : new grpc::UnaryServerMethod<TriggerKey, TriggerStateReply>(serviceImpl.GetTriggerState));
      // ScheduleTrigger takes a whole TriggerInfo and replies with a TimestampReply;
      // GetTriggerNextTime below takes the same TriggerInfo type but replies with
      // TriggerNextTimeRes.
      serviceBinder.AddMethod(__Method_ScheduleTrigger, serviceImpl == null ? null : new grpc::UnaryServerMethod<TriggerInfo, TimestampReply>(serviceImpl.ScheduleTrigger));
      serviceBinder.AddMethod(__Method_GetTriggerNextTime, serviceImpl == null ? null : new grpc::UnaryServerMethod<TriggerInfo, TriggerNextTimeRes>(serviceImpl.GetTriggerNextTime));
      // ScheduleJobAndTriggers sends a job and its triggers together in one JobAndTriggersRequest
      // and gets a single BoolValue back.
      serviceBinder.AddMethod(__Method_ScheduleJobAndTriggers, serviceImpl == null ? null : new grpc::UnaryServerMethod<JobAndTriggersRequest, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.ScheduleJobAndTriggers));
      // RescheduleTrigger replies with the same TimestampReply type as ScheduleTrigger.
      serviceBinder.AddMethod(__Method_RescheduleTrigger, serviceImpl == null ? null : new grpc::UnaryServerMethod<RescheduleTriggerRequest, TimestampReply>(serviceImpl.RescheduleTrigger));
      serviceBinder.AddMethod(__Method_TriggerJob, serviceImpl == null ? null : new grpc::UnaryServerMethod<TriggerJobRequest, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.TriggerJob));
      serviceBinder.AddMethod(__Method_UnscheduleJob, serviceImpl == null ? null : new grpc::UnaryServerMethod<UnscheduleJobRequest, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.UnscheduleJob));
      // UnscheduleJobs takes a TriggerKeyArray, whereas UnscheduleJob on the line above takes an
      // UnscheduleJobRequest.
      serviceBinder.AddMethod(__Method_UnscheduleJobs, serviceImpl == null ? null : new grpc::UnaryServerMethod<TriggerKeyArray, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.UnscheduleJobs));
      serviceBinder.AddMethod(__Method_PauseTrigger, serviceImpl == null ? null : new grpc::UnaryServerMethod<TriggerKey, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.PauseTrigger));
      serviceBinder.AddMethod(__Method_ResumeTrigger, serviceImpl == null ? null : new grpc::UnaryServerMethod<TriggerKey, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.ResumeTrigger));
      // ResumeAll takes and returns Empty, so the whole call is the message; ResumeTriggers below
      // instead names its targets with a TriggerKeyArray and still returns Empty.
      serviceBinder.AddMethod(__Method_ResumeAll, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.Empty>(serviceImpl.ResumeAll));
      serviceBinder.AddMethod(__Method_ResumeTriggers, serviceImpl == null ? null : new grpc::UnaryServerMethod<TriggerKeyArray, global::Alrizo.Services.Grpc.Empty>(serviceImpl.ResumeTriggers));
      // Interrupting is bound three ways: by JobKey, by a StringValue here, and by an
      // InterruptTriggerRequest, each returning a BoolValue.
      serviceBinder.AddMethod(__Method_InterruptByJob, serviceImpl == null ? null : new grpc::UnaryServerMethod<JobKey, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.InterruptByJob));
      serviceBinder.AddMethod(__Method_InterruptById, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Google.Protobuf.WellKnownTypes.StringValue, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.InterruptById));
      serviceBinder.AddMethod(__Method_InterruptByTrigger, serviceImpl == null ? null : new grpc::UnaryServerMethod<InterruptTriggerRequest, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.InterruptByTrigger));
      // PauseJobs and PauseTriggers each take their own request message and reply with a
      // TriggerKeyArray rather than a BoolValue.
      serviceBinder.AddMethod(__Method_PauseJobs, serviceImpl == null ? null : new grpc::UnaryServerMethod<PauseJobsRequest, TriggerKeyArray>(serviceImpl.PauseJobs));
      serviceBinder.AddMethod(__Method_PauseTriggers, serviceImpl == null ? null : new grpc::UnaryServerMethod<PauseTriggersRequest, TriggerKeyArray>(serviceImpl.PauseTriggers));
      // Int32Value wraps the count in a message, as BoolValue and StringValue do for their
      // scalars.
      serviceBinder.AddMethod(__Method_GetNumJobsCurrentlyExecuting, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Alrizo.Services.Grpc.Empty, global::Google.Protobuf.WellKnownTypes.Int32Value>(serviceImpl.GetNumJobsCurrentlyExecuting));
      serviceBinder.AddMethod(__Method_GetCurrentlyExecutingJobs, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Alrizo.Services.Grpc.Empty, ExecutingInfoArray>(serviceImpl.GetCurrentlyExecutingJobs));
      // IsCurrentlyExecuting takes an ExecutingCheckRequest message rather than a bare key.
      serviceBinder.AddMethod(__Method_IsCurrentlyExecuting, serviceImpl == null ? null : new grpc::UnaryServerMethod<ExecutingCheckRequest, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.IsCurrentlyExecuting));
      serviceBinder.AddMethod(__Method_GetCurrentlyExecutingTriggerKeys, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Alrizo.Services.Grpc.Empty, TriggerKeyArray>(serviceImpl.GetCurrentlyExecutingTriggerKeys));
      // BlockExecution and UnblockExecution share the JobKeyArray request type and both return
      // Empty.
      serviceBinder.AddMethod(__Method_BlockExecution, serviceImpl == null ? null : new grpc::UnaryServerMethod<JobKeyArray, global::Alrizo.Services.Grpc.Empty>(serviceImpl.BlockExecution));
      serviceBinder.AddMethod(__Method_UnblockExecution, serviceImpl == null ? null : new grpc::UnaryServerMethod<JobKeyArray, global::Alrizo.Services.Grpc.Empty>(serviceImpl.UnblockExecution));
      serviceBinder.AddMethod(__Method_IsReadyToDeploy, serviceImpl == null ? null : new grpc::UnaryServerMethod<TriggerKey, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.IsReadyToDeploy));
      // GetTaskEventLog is keyed by a TriggerKey, not a JobKey, and replies with a
      // TaskEventLogReply.
      serviceBinder.AddMethod(__Method_GetTaskEventLog, serviceImpl == null ? null : new grpc::UnaryServerMethod<TriggerKey, TaskEventLogReply>(serviceImpl.GetTaskEventLog));
      serviceBinder.AddMethod(__Method_GetJobTypes, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Alrizo.Services.Grpc.Empty, JobTypeInfoArray>(serviceImpl.GetJobTypes));
      serviceBinder.AddMethod(__Method_GetJobTypeInfo, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Google.Protobuf.WellKnownTypes.StringValue, JobTypeInfo>(serviceImpl.GetJobTypeInfo));
      // SetJobTypeInfo takes the same JobTypeInfo type that GetJobTypeInfo returns on the line
      // above, so that message type serves both reading and writing.
      serviceBinder.AddMethod(__Method_SetJobTypeInfo, serviceImpl == null ? null : new grpc::UnaryServerMethod<JobTypeInfo, global::Alrizo.Services.Grpc.Empty>(serviceImpl.SetJobTypeInfo));
      // DeleteJobType takes a StringValue, the same request type GetJobTypeInfo uses.
      serviceBinder.AddMethod(__Method_DeleteJobType, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.Empty>(serviceImpl.DeleteJobType));
      serviceBinder.AddMethod(__Method_GetAssemblyTypeInfos, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Google.Protobuf.WellKnownTypes.StringValue, AssemblyTypeInfoArray>(serviceImpl.GetAssemblyTypeInfos));
      // LoadAssemblyTypeInfos takes an AssemblyTypeInfosRequest and returns Empty, while
      // GetAssemblyTypeInfos above takes a StringValue and returns an AssemblyTypeInfoArray.
      serviceBinder.AddMethod(__Method_LoadAssemblyTypeInfos, serviceImpl == null ? null : new grpc::UnaryServerMethod<AssemblyTypeInfosRequest, global::Alrizo.Services.Grpc.Empty>(serviceImpl.LoadAssemblyTypeInfos));
      // The descriptor field and the implementation method both carry the spelling
      // GetJobReleatedTriggers, and both must keep it for this line to compile.
      serviceBinder.AddMethod(__Method_GetJobReleatedTriggers, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Alrizo.Services.Grpc.Empty, JobRelatedTriggersArray>(serviceImpl.GetJobReleatedTriggers));
      // IsTriggerDuplication and the IsJobDuplication line below share the same
      // StringValue-to-BoolValue shape, differing only in descriptor and handler.
      serviceBinder.AddMethod(__Method_IsTriggerDuplication, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Google.Protobuf.WellKnownTypes.StringValue, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.IsTriggerDuplication));
      // Last binding; every descriptor is added once, in this fixed order.
      serviceBinder.AddMethod(__Method_IsJobDuplication, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Google.Protobuf.WellKnownTypes.StringValue, global::Google.Protobuf.WellKnownTypes.BoolValue>(serviceImpl.IsJobDuplication));
    }
  }
}
#endregion
