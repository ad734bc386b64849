#pragma warning disable 0414, 1591
#region Designer generated code

using grpc = global::Grpc.Core;

namespace Alrizo.Services.Grpc {
  public static partial class JobScheduler
  {
    /// <summary>
    /// Every descriptor below joins this name with its method name into the call path, e.g.
    /// "/alrizo.services.JobScheduler/GetJob". Client and server match calls only by that exact,
    /// case-sensitive string, so changing it breaks every peer built with the old value. The file
    /// uses the grpc alias and global:: prefixes because inside namespace Alrizo.Services.Grpc a
    /// bare "Grpc" would bind to that namespace, not to Grpc.Core.
    /// </summary>
    static readonly string __ServiceName = "alrizo.services.JobScheduler";

    /// <summary>
    /// grpc::Marshallers.Create takes a serializer delegate and a deserializer delegate. The lambda
    /// here receives the DeserializationContext and forwards it to __Helper_DeserializeMessage
    /// together with TriggerSubscriptionRequest.Parser. The marshallers that follow differ only in
    /// their generic type and the Parser they pass. This one carries the single request that opens
    /// the server-streaming SubscribeTriggerEvent call.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.TriggerSubscriptionRequest> __Marshaller_alrizo_services_TriggerSubscriptionRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.TriggerSubscriptionRequest.Parser));
    /// <summary>
    /// Reads each event the server writes on the SubscribeTriggerEvent stream. The same marshaller
    /// instance handles every message of that stream, however many the server sends before it ends
    /// the call.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.TriggerSubscriberEvent> __Marshaller_alrizo_services_TriggerSubscriberEvent = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.TriggerSubscriberEvent.Parser));
    /// <summary>
    /// Serves the client-to-server direction of the duplex RegisterTriggerMonitor call, so each
    /// message the client writes on that open stream passes through it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.TriggerMonitorRequest> __Marshaller_alrizo_services_TriggerMonitorRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.TriggerMonitorRequest.Parser));
    /// <summary>
    /// Serves the server-to-client direction of RegisterTriggerMonitor. The two directions of a
    /// duplex call carry different message types here, so each direction needs its own marshaller.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.TriggerMonitorResponse> __Marshaller_alrizo_services_TriggerMonitorResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.TriggerMonitorResponse.Parser));
    /// <summary>
    /// This Empty is the type in Alrizo.Services.Grpc, not Google.Protobuf.WellKnownTypes.Empty. It
    /// is the most shared marshaller in the class. It is the request of calls such as GetJobs,
    /// Standby and ResumeAll, and the reply of calls such as Start, AddJob and BlockExecution.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.Empty> __Marshaller_alrizo_services_Empty = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.Empty.Parser));
    /// <summary>
    /// Only GetSchedulerInfo returns SchedulerInfo, so a change to how this type is parsed affects
    /// that one call.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.SchedulerInfo> __Marshaller_alrizo_services_SchedulerInfo = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.SchedulerInfo.Parser));
    /// <summary>
    /// Request marshaller for Start alone, whose reply is the shared Empty.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.StartRequest> __Marshaller_alrizo_services_StartRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.StartRequest.Parser));
    /// <summary>
    /// Request marshaller for Shutdown. Standby, by contrast, sends the shared Empty, so the two
    /// calls differ in request type as well as in name.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.ShutdownRequest> __Marshaller_alrizo_services_ShutdownRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.ShutdownRequest.Parser));
    /// <summary>
    /// Request for AddJob. AddJob replies with Empty, so a client learns the outcome only from the
    /// call's status, not from any returned value.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.AddJobRequest> __Marshaller_alrizo_services_AddJobRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.AddJobRequest.Parser));
    /// <summary>
    /// JobKey is the request of five calls: ContainsJob, DeleteJob, GetJob, GetTriggersOfJob and
    /// InterruptByJob. All five share this one marshaller instance.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.JobKey> __Marshaller_alrizo_services_JobKey = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.JobKey.Parser));
    /// <summary>
    /// Protobuf's BoolValue wrapper lets a single bool travel as a whole message. It is the reply
    /// of eighteen calls here, from ContainsJob down to IsJobDuplication, so it carries every
    /// yes/no answer and success flag in the service.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Google.Protobuf.WellKnownTypes.BoolValue> __Marshaller_google_protobuf_BoolValue = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Google.Protobuf.WellKnownTypes.BoolValue.Parser));
    /// <summary>
    /// Only DeleteJobOnly takes DeleteJobRequest. DeleteJob has the same BoolValue reply but takes
    /// a bare JobKey, so the two calls differ in request type as well as in name.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.DeleteJobRequest> __Marshaller_alrizo_services_DeleteJobRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.DeleteJobRequest.Parser));
    /// <summary>
    /// JobKeyArray is used in both directions. It is the request of DeleteJobs, BlockExecution and
    /// UnblockExecution, and the reply of GetJobKeys and GetAllJobKeys, all through this one
    /// instance.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.JobKeyArray> __Marshaller_alrizo_services_JobKeyArray = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.JobKeyArray.Parser));
    /// <summary>
    /// Reply of GetJobs and GetJobsByProject. The first takes Empty and the second a StringValue,
    /// but both return the same array type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.JobInfoArray> __Marshaller_alrizo_services_JobInfoArray = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.JobInfoArray.Parser));
    /// <summary>
    /// StringValue wraps one string as a message. It is the request of eleven calls that take a
    /// single text argument, among them GetJobsByProject, GetJobKeys, InterruptById,
    /// GetJobTypeInfo, DeleteJobType and the two duplication checks.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Google.Protobuf.WellKnownTypes.StringValue> __Marshaller_google_protobuf_StringValue = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Google.Protobuf.WellKnownTypes.StringValue.Parser));
    /// <summary>
    /// This type is the reply of GetJobKeysByProject, while GetJobsByProject replies with
    /// JobInfoArray. When editing either descriptor, match the types by the code below rather than
    /// by the similar names.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.GetJobsByProjectResponse> __Marshaller_alrizo_services_GetJobsByProjectResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.GetJobsByProjectResponse.Parser));
    /// <summary>
    /// Reply of GetJob only. The array form JobInfoArray has its own marshaller, because a
    /// marshaller is bound to exactly one message type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.JobInfo> __Marshaller_alrizo_services_JobInfo = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.JobInfo.Parser));
    /// <summary>
    /// Shared by eight calls. It is the reply of GetAllTriggerKeys, GetTriggerKeys,
    /// GetDependentTriggerKeys, PauseJobs, PauseTriggers and GetCurrentlyExecutingTriggerKeys, and
    /// the request of UnscheduleJobs and ResumeTriggers.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.TriggerKeyArray> __Marshaller_alrizo_services_TriggerKeyArray = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.TriggerKeyArray.Parser));
    /// <summary>
    /// Reply of GetJobGroups and GetTriggerGroups, both of which take Empty, so the two calls have
    /// identical message types.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.StringArray> __Marshaller_alrizo_services_StringArray = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.StringArray.Parser));
    /// <summary>
    /// Request of the eight calls that address a single trigger: ContainsTrigger, GetTrigger,
    /// GetDependentTriggerKeys, GetTriggerState, PauseTrigger, ResumeTrigger, IsReadyToDeploy and
    /// GetTaskEventLog.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.TriggerKey> __Marshaller_alrizo_services_TriggerKey = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.TriggerKey.Parser));
    /// <summary>
    /// Reply of GetTriggers, GetTriggersByProject and GetTriggersOfJob. Their requests differ
    /// (Empty, StringValue and JobKey), but all three share this output type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.TriggerInfoArray> __Marshaller_alrizo_services_TriggerInfoArray = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.TriggerInfoArray.Parser));
    /// <summary>
    /// One request type feeds all five dashboard calls. A field added to
    /// GetTriggersForDashboardRequest therefore reaches GetTriggersForDashboard, its Count variant
    /// and the Scheduled, Updated and LastFailed list variants alike.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.GetTriggersForDashboardRequest> __Marshaller_alrizo_services_GetTriggersForDashboardRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.GetTriggersForDashboardRequest.Parser));
    /// <summary>
    /// Reply of GetTriggersForDashboard only. Each of the other four dashboard calls has its own
    /// reply type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.GetTriggersForDashboardResponse> __Marshaller_alrizo_services_GetTriggersForDashboardResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.GetTriggersForDashboardResponse.Parser));
    /// <summary>
    /// Reply of GetTriggersCountForDashboard. It is a separate type from the list replies, so
    /// fetching the count does not return any list message.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.GetTriggersCountForDashboardResponse> __Marshaller_alrizo_services_GetTriggersCountForDashboardResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.GetTriggersCountForDashboardResponse.Parser));
    /// <summary>
    /// Reply of GetTriggersScheduledListForDashboard. The three list-style dashboard calls share a
    /// request type, but each needs its own reply marshaller.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.GetTriggersScheduledListForDashboardResponse> __Marshaller_alrizo_services_GetTriggersScheduledListForDashboardResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.GetTriggersScheduledListForDashboardResponse.Parser));
    /// <summary>
    /// Reply of GetTriggersUpdatedListForDashboard only, paired with the shared dashboard request.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.GetTriggersUpdatedListForDashboardResponse> __Marshaller_alrizo_services_GetTriggersUpdatedListForDashboardResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.GetTriggersUpdatedListForDashboardResponse.Parser));
    /// <summary>
    /// Reply of GetTriggersLastFailedListForDashboard only, the last of the five dashboard reply
    /// types.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.GetTriggersLastFailedListForDashboardResponse> __Marshaller_alrizo_services_GetTriggersLastFailedListForDashboardResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.GetTriggersLastFailedListForDashboardResponse.Parser));
    /// <summary>
    /// TriggerInfo is the reply of GetTrigger and the request of ScheduleTrigger and
    /// GetTriggerNextTime. A message read through one call can therefore be sent into the others
    /// with the same type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.TriggerInfo> __Marshaller_alrizo_services_TriggerInfo = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.TriggerInfo.Parser));
    /// <summary>
    /// Reply of GetTriggerState only, which looks the trigger up by TriggerKey.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.TriggerStateReply> __Marshaller_alrizo_services_TriggerStateReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.TriggerStateReply.Parser));
    /// <summary>
    /// Reply of ScheduleTrigger and RescheduleTrigger. Both calls take trigger data and return this
    /// same type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.TimestampReply> __Marshaller_alrizo_services_TimestampReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.TimestampReply.Parser));
    /// <summary>
    /// Reply of GetTriggerNextTime, which takes a full TriggerInfo rather than a TriggerKey.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.TriggerNextTimeRes> __Marshaller_alrizo_services_TriggerNextTimeRes = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.TriggerNextTimeRes.Parser));
    /// <summary>
    /// Request of ScheduleJobAndTriggers, whose outcome comes back as a BoolValue.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.JobAndTriggersRequest> __Marshaller_alrizo_services_JobAndTriggersRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.JobAndTriggersRequest.Parser));
    /// <summary>
    /// Request of RescheduleTrigger. It shares the TimestampReply reply with ScheduleTrigger but
    /// has its own request type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.RescheduleTriggerRequest> __Marshaller_alrizo_services_RescheduleTriggerRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.RescheduleTriggerRequest.Parser));
    /// <summary>
    /// Request of TriggerJob, which answers with a BoolValue flag.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.TriggerJobRequest> __Marshaller_alrizo_services_TriggerJobRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.TriggerJobRequest.Parser));
    /// <summary>
    /// Request of UnscheduleJob. The batch call UnscheduleJobs takes a TriggerKeyArray instead, not
    /// a list of this type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.UnscheduleJobRequest> __Marshaller_alrizo_services_UnscheduleJobRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.UnscheduleJobRequest.Parser));
    /// <summary>
    /// Request of InterruptByTrigger. The other two interrupt calls take a JobKey and a
    /// StringValue, so each interrupt call has a distinct request type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.InterruptTriggerRequest> __Marshaller_alrizo_services_InterruptTriggerRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.InterruptTriggerRequest.Parser));
    /// <summary>
    /// Request of PauseJobs, which replies with a TriggerKeyArray rather than a flag.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.PauseJobsRequest> __Marshaller_alrizo_services_PauseJobsRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.PauseJobsRequest.Parser));
    /// <summary>
    /// Request of PauseTriggers, which also replies with a TriggerKeyArray, the same reply as
    /// PauseJobs.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.PauseTriggersRequest> __Marshaller_alrizo_services_PauseTriggersRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.PauseTriggersRequest.Parser));
    /// <summary>
    /// Protobuf's Int32Value wrapper carries a single int as a message. Only
    /// GetNumJobsCurrentlyExecuting replies with it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Google.Protobuf.WellKnownTypes.Int32Value> __Marshaller_google_protobuf_Int32Value = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Google.Protobuf.WellKnownTypes.Int32Value.Parser));
    /// <summary>
    /// Reply of GetCurrentlyExecutingJobs, which takes Empty.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.ExecutingInfoArray> __Marshaller_alrizo_services_ExecutingInfoArray = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.ExecutingInfoArray.Parser));
    /// <summary>
    /// Request of IsCurrentlyExecuting, whose answer is a BoolValue.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.ExecutingCheckRequest> __Marshaller_alrizo_services_ExecutingCheckRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.ExecutingCheckRequest.Parser));
    /// <summary>
    /// Reply of GetTaskEventLog, which takes a TriggerKey.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.TaskEventLogReply> __Marshaller_alrizo_services_TaskEventLogReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.TaskEventLogReply.Parser));
    /// <summary>
    /// Reply of GetJobTypes, the array counterpart of JobTypeInfo.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.JobTypeInfoArray> __Marshaller_alrizo_services_JobTypeInfoArray = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.JobTypeInfoArray.Parser));
    /// <summary>
    /// JobTypeInfo is the reply of GetJobTypeInfo and the request of SetJobTypeInfo, so a value
    /// read by one call can be sent back through the other without conversion.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.JobTypeInfo> __Marshaller_alrizo_services_JobTypeInfo = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.JobTypeInfo.Parser));
    /// <summary>
    /// Reply of GetAssemblyTypeInfos, which takes a StringValue.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.AssemblyTypeInfoArray> __Marshaller_alrizo_services_AssemblyTypeInfoArray = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.AssemblyTypeInfoArray.Parser));
    /// <summary>
    /// Request of LoadAssemblyTypeInfos, which replies with Empty.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.AssemblyTypeInfosRequest> __Marshaller_alrizo_services_AssemblyTypeInfosRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.AssemblyTypeInfosRequest.Parser));
    /// <summary>
    /// Reply of GetJobReleatedTriggers. This is the last marshaller, and it sits above the first
    /// descriptor, so by textual initialization order all marshaller fields are set before any
    /// descriptor reads them.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<global::Alrizo.Services.Grpc.JobRelatedTriggersArray> __Marshaller_alrizo_services_JobRelatedTriggersArray = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Alrizo.Services.Grpc.JobRelatedTriggersArray.Parser));

    /// <summary>
    /// In a ServerStreaming call the client sends exactly one TriggerSubscriptionRequest and then
    /// reads TriggerSubscriberEvent messages until the server completes the call or it is
    /// cancelled. Client and server must agree on this MethodType as well as on the name; changing
    /// it on one side alone breaks the call.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.TriggerSubscriptionRequest, global::Alrizo.Services.Grpc.TriggerSubscriberEvent> __Method_SubscribeTriggerEvent = new grpc::Method<global::Alrizo.Services.Grpc.TriggerSubscriptionRequest, global::Alrizo.Services.Grpc.TriggerSubscriberEvent>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "SubscribeTriggerEvent",
        __Marshaller_alrizo_services_TriggerSubscriptionRequest,
        __Marshaller_alrizo_services_TriggerSubscriberEvent);

    /// <summary>
    /// In a DuplexStreaming call both sides hold open streams at once, with no fixed interleaving:
    /// the client writes TriggerMonitorRequest messages and the server writes
    /// TriggerMonitorResponse messages. This is one of the only two non-unary calls in the service.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.TriggerMonitorRequest, global::Alrizo.Services.Grpc.TriggerMonitorResponse> __Method_RegisterTriggerMonitor = new grpc::Method<global::Alrizo.Services.Grpc.TriggerMonitorRequest, global::Alrizo.Services.Grpc.TriggerMonitorResponse>(
        grpc::MethodType.DuplexStreaming,
        __ServiceName,
        "RegisterTriggerMonitor",
        __Marshaller_alrizo_services_TriggerMonitorRequest,
        __Marshaller_alrizo_services_TriggerMonitorResponse);

    /// <summary>
    /// A unary call: one Empty goes in and one SchedulerInfo comes out. Calls are matched on the
    /// string "GetSchedulerInfo". Renaming the field __Method_GetSchedulerInfo leaves the wire name
    /// unchanged, while editing the string does not.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.SchedulerInfo> __Method_GetSchedulerInfo = new grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.SchedulerInfo>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetSchedulerInfo",
        __Marshaller_alrizo_services_Empty,
        __Marshaller_alrizo_services_SchedulerInfo);

    /// <summary>
    /// Start replies with Empty, so its result is carried only by the call status. Its StartRequest
    /// input separates it by type from Standby, which takes Empty.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.StartRequest, global::Alrizo.Services.Grpc.Empty> __Method_Start = new grpc::Method<global::Alrizo.Services.Grpc.StartRequest, global::Alrizo.Services.Grpc.Empty>(
        grpc::MethodType.Unary,
        __ServiceName,
        "Start",
        __Marshaller_alrizo_services_StartRequest,
        __Marshaller_alrizo_services_Empty);

    /// <summary>
    /// Shutdown takes its own ShutdownRequest and, like Start, returns only Empty, so errors reach
    /// the client as a failed status.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.ShutdownRequest, global::Alrizo.Services.Grpc.Empty> __Method_Shutdown = new grpc::Method<global::Alrizo.Services.Grpc.ShutdownRequest, global::Alrizo.Services.Grpc.Empty>(
        grpc::MethodType.Unary,
        __ServiceName,
        "Shutdown",
        __Marshaller_alrizo_services_ShutdownRequest,
        __Marshaller_alrizo_services_Empty);

    /// <summary>
    /// Standby and ResumeAll both map Empty to Empty, so only the name string tells them apart.
    /// Swapping the two strings would still compile but would send each call to the other's
    /// handler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.Empty> __Method_Standby = new grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.Empty>(
        grpc::MethodType.Unary,
        __ServiceName,
        "Standby",
        __Marshaller_alrizo_services_Empty,
        __Marshaller_alrizo_services_Empty);

    /// <summary>
    /// AddJob returns Empty, so a successful status is the only confirmation that the job was
    /// taken. It is the only call whose request is AddJobRequest.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.AddJobRequest, global::Alrizo.Services.Grpc.Empty> __Method_AddJob = new grpc::Method<global::Alrizo.Services.Grpc.AddJobRequest, global::Alrizo.Services.Grpc.Empty>(
        grpc::MethodType.Unary,
        __ServiceName,
        "AddJob",
        __Marshaller_alrizo_services_AddJobRequest,
        __Marshaller_alrizo_services_Empty);

    /// <summary>
    /// Maps JobKey to BoolValue, the same pair as DeleteJob and InterruptByJob. With identical
    /// types the compiler cannot catch a mixed-up name: a ContainsJob request sent under the string
    /// "DeleteJob" would reach the delete handler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.JobKey, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_ContainsJob = new grpc::Method<global::Alrizo.Services.Grpc.JobKey, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "ContainsJob",
        __Marshaller_alrizo_services_JobKey,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// DeleteJob takes a bare JobKey, while DeleteJobOnly takes a DeleteJobRequest. Both return a
    /// single BoolValue.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.JobKey, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_DeleteJob = new grpc::Method<global::Alrizo.Services.Grpc.JobKey, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "DeleteJob",
        __Marshaller_alrizo_services_JobKey,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// DeleteJobOnly is the only call built on DeleteJobRequest. The difference in request type
    /// keeps it from being confused at the type level with DeleteJob.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.DeleteJobRequest, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_DeleteJobOnly = new grpc::Method<global::Alrizo.Services.Grpc.DeleteJobRequest, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "DeleteJobOnly",
        __Marshaller_alrizo_services_DeleteJobRequest,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// The batch form of delete: one JobKeyArray yields one BoolValue, so the reply is a single
    /// flag for the whole batch, not one flag per key.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.JobKeyArray, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_DeleteJobs = new grpc::Method<global::Alrizo.Services.Grpc.JobKeyArray, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "DeleteJobs",
        __Marshaller_alrizo_services_JobKeyArray,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// Takes Empty and returns every job in one JobInfoArray within a single unary reply, so the
    /// whole list travels as one message rather than as a stream.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.JobInfoArray> __Method_GetJobs = new grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.JobInfoArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetJobs",
        __Marshaller_alrizo_services_Empty,
        __Marshaller_alrizo_services_JobInfoArray);

    /// <summary>
    /// Takes a StringValue and returns the same JobInfoArray as GetJobs. The full path is
    /// "/alrizo.services.JobScheduler/GetJobsByProject".
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.JobInfoArray> __Method_GetJobsByProject = new grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.JobInfoArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetJobsByProject",
        __Marshaller_google_protobuf_StringValue,
        __Marshaller_alrizo_services_JobInfoArray);

    /// <summary>
    /// Takes the same StringValue request as GetJobsByProject but replies with
    /// GetJobsByProjectResponse. Only the name string and the reply marshaller separate the two
    /// descriptors.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.GetJobsByProjectResponse> __Method_GetJobKeysByProject = new grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.GetJobsByProjectResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetJobKeysByProject",
        __Marshaller_google_protobuf_StringValue,
        __Marshaller_alrizo_services_GetJobsByProjectResponse);

    /// <summary>
    /// Single-job lookup: one JobKey in and one JobInfo out. It is the only call that returns a
    /// lone JobInfo.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.JobKey, global::Alrizo.Services.Grpc.JobInfo> __Method_GetJob = new grpc::Method<global::Alrizo.Services.Grpc.JobKey, global::Alrizo.Services.Grpc.JobInfo>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetJob",
        __Marshaller_alrizo_services_JobKey,
        __Marshaller_alrizo_services_JobInfo);

    /// <summary>
    /// GetJobKeys takes a StringValue argument, while GetAllJobKeys takes Empty. Both return a
    /// JobKeyArray.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.JobKeyArray> __Method_GetJobKeys = new grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.JobKeyArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetJobKeys",
        __Marshaller_google_protobuf_StringValue,
        __Marshaller_alrizo_services_JobKeyArray);

    /// <summary>
    /// Returns every job key as one JobKeyArray, with Empty as its input.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.JobKeyArray> __Method_GetAllJobKeys = new grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.JobKeyArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetAllJobKeys",
        __Marshaller_alrizo_services_Empty,
        __Marshaller_alrizo_services_JobKeyArray);

    /// <summary>
    /// The trigger counterpart of GetAllJobKeys: Empty in, TriggerKeyArray out.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.TriggerKeyArray> __Method_GetAllTriggerKeys = new grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.TriggerKeyArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetAllTriggerKeys",
        __Marshaller_alrizo_services_Empty,
        __Marshaller_alrizo_services_TriggerKeyArray);

    /// <summary>
    /// GetJobGroups and GetTriggerGroups both map Empty to StringArray, so the name string alone
    /// routes each call. A swapped string would return the other kind of group list without any
    /// error.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.StringArray> __Method_GetJobGroups = new grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.StringArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetJobGroups",
        __Marshaller_alrizo_services_Empty,
        __Marshaller_alrizo_services_StringArray);

    /// <summary>
    /// Maps TriggerKey to BoolValue, the same signature as PauseTrigger, ResumeTrigger and
    /// IsReadyToDeploy. A wrong name here would compile and reach a handler that changes trigger
    /// state.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.TriggerKey, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_ContainsTrigger = new grpc::Method<global::Alrizo.Services.Grpc.TriggerKey, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "ContainsTrigger",
        __Marshaller_alrizo_services_TriggerKey,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// Empty in, TriggerInfoArray out. The whole list arrives in one unary message.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.TriggerInfoArray> __Method_GetTriggers = new grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.TriggerInfoArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetTriggers",
        __Marshaller_alrizo_services_Empty,
        __Marshaller_alrizo_services_TriggerInfoArray);

    /// <summary>
    /// Takes a StringValue and returns the same TriggerInfoArray as GetTriggers and
    /// GetTriggersOfJob.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.TriggerInfoArray> __Method_GetTriggersByProject = new grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.TriggerInfoArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetTriggersByProject",
        __Marshaller_google_protobuf_StringValue,
        __Marshaller_alrizo_services_TriggerInfoArray);

    /// <summary>
    /// The first of five dashboard calls that share GetTriggersForDashboardRequest. Each one is
    /// routed by its own name string and decoded by its own reply marshaller.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.GetTriggersForDashboardRequest, global::Alrizo.Services.Grpc.GetTriggersForDashboardResponse> __Method_GetTriggersForDashboard = new grpc::Method<global::Alrizo.Services.Grpc.GetTriggersForDashboardRequest, global::Alrizo.Services.Grpc.GetTriggersForDashboardResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetTriggersForDashboard",
        __Marshaller_alrizo_services_GetTriggersForDashboardRequest,
        __Marshaller_alrizo_services_GetTriggersForDashboardResponse);

    /// <summary>
    /// Takes the same dashboard request but returns GetTriggersCountForDashboardResponse, which is
    /// its own type rather than a list reply.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.GetTriggersForDashboardRequest, global::Alrizo.Services.Grpc.GetTriggersCountForDashboardResponse> __Method_GetTriggersCountForDashboard = new grpc::Method<global::Alrizo.Services.Grpc.GetTriggersForDashboardRequest, global::Alrizo.Services.Grpc.GetTriggersCountForDashboardResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetTriggersCountForDashboard",
        __Marshaller_alrizo_services_GetTriggersForDashboardRequest,
        __Marshaller_alrizo_services_GetTriggersCountForDashboardResponse);

    /// <summary>
    /// Takes the same dashboard request and replies with
    /// GetTriggersScheduledListForDashboardResponse.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.GetTriggersForDashboardRequest, global::Alrizo.Services.Grpc.GetTriggersScheduledListForDashboardResponse> __Method_GetTriggersScheduledListForDashboard = new grpc::Method<global::Alrizo.Services.Grpc.GetTriggersForDashboardRequest, global::Alrizo.Services.Grpc.GetTriggersScheduledListForDashboardResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetTriggersScheduledListForDashboard",
        __Marshaller_alrizo_services_GetTriggersForDashboardRequest,
        __Marshaller_alrizo_services_GetTriggersScheduledListForDashboardResponse);

    /// <summary>
    /// Takes the same dashboard request and replies with
    /// GetTriggersUpdatedListForDashboardResponse.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.GetTriggersForDashboardRequest, global::Alrizo.Services.Grpc.GetTriggersUpdatedListForDashboardResponse> __Method_GetTriggersUpdatedListForDashboard = new grpc::Method<global::Alrizo.Services.Grpc.GetTriggersForDashboardRequest, global::Alrizo.Services.Grpc.GetTriggersUpdatedListForDashboardResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetTriggersUpdatedListForDashboard",
        __Marshaller_alrizo_services_GetTriggersForDashboardRequest,
        __Marshaller_alrizo_services_GetTriggersUpdatedListForDashboardResponse);

    /// <summary>
    /// The last dashboard call. It takes the shared request and replies with
    /// GetTriggersLastFailedListForDashboardResponse.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.GetTriggersForDashboardRequest, global::Alrizo.Services.Grpc.GetTriggersLastFailedListForDashboardResponse> __Method_GetTriggersLastFailedListForDashboard = new grpc::Method<global::Alrizo.Services.Grpc.GetTriggersForDashboardRequest, global::Alrizo.Services.Grpc.GetTriggersLastFailedListForDashboardResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetTriggersLastFailedListForDashboard",
        __Marshaller_alrizo_services_GetTriggersForDashboardRequest,
        __Marshaller_alrizo_services_GetTriggersLastFailedListForDashboardResponse);

    /// <summary>
    /// TriggerKey in, TriggerInfo out. The returned TriggerInfo is the same type that
    /// ScheduleTrigger and GetTriggerNextTime accept as input.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.TriggerKey, global::Alrizo.Services.Grpc.TriggerInfo> __Method_GetTrigger = new grpc::Method<global::Alrizo.Services.Grpc.TriggerKey, global::Alrizo.Services.Grpc.TriggerInfo>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetTrigger",
        __Marshaller_alrizo_services_TriggerKey,
        __Marshaller_alrizo_services_TriggerInfo);

    /// <summary>
    /// Empty in, StringArray out, with the same signature as GetJobGroups.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.StringArray> __Method_GetTriggerGroups = new grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.StringArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetTriggerGroups",
        __Marshaller_alrizo_services_Empty,
        __Marshaller_alrizo_services_StringArray);

    /// <summary>
    /// StringValue in, TriggerKeyArray out. It mirrors GetJobKeys on the trigger side.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.TriggerKeyArray> __Method_GetTriggerKeys = new grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.TriggerKeyArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetTriggerKeys",
        __Marshaller_google_protobuf_StringValue,
        __Marshaller_alrizo_services_TriggerKeyArray);

    /// <summary>
    /// The only call that maps one TriggerKey to a TriggerKeyArray. It shares the reply marshaller
    /// with the other calls that return trigger keys.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.TriggerKey, global::Alrizo.Services.Grpc.TriggerKeyArray> __Method_GetDependentTriggerKeys = new grpc::Method<global::Alrizo.Services.Grpc.TriggerKey, global::Alrizo.Services.Grpc.TriggerKeyArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetDependentTriggerKeys",
        __Marshaller_alrizo_services_TriggerKey,
        __Marshaller_alrizo_services_TriggerKeyArray);

    /// <summary>
    /// Takes a JobKey but returns TriggerInfoArray, so it crosses from a job key to trigger data.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.JobKey, global::Alrizo.Services.Grpc.TriggerInfoArray> __Method_GetTriggersOfJob = new grpc::Method<global::Alrizo.Services.Grpc.JobKey, global::Alrizo.Services.Grpc.TriggerInfoArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetTriggersOfJob",
        __Marshaller_alrizo_services_JobKey,
        __Marshaller_alrizo_services_TriggerInfoArray);

    /// <summary>
    /// TriggerKey in, TriggerStateReply out. It is the only user of that reply type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.TriggerKey, global::Alrizo.Services.Grpc.TriggerStateReply> __Method_GetTriggerState = new grpc::Method<global::Alrizo.Services.Grpc.TriggerKey, global::Alrizo.Services.Grpc.TriggerStateReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetTriggerState",
        __Marshaller_alrizo_services_TriggerKey,
        __Marshaller_alrizo_services_TriggerStateReply);

    /// <summary>
    /// Takes a full TriggerInfo and returns TimestampReply. It shares its request type with
    /// GetTriggerNextTime, which replies with TriggerNextTimeRes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.TriggerInfo, global::Alrizo.Services.Grpc.TimestampReply> __Method_ScheduleTrigger = new grpc::Method<global::Alrizo.Services.Grpc.TriggerInfo, global::Alrizo.Services.Grpc.TimestampReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "ScheduleTrigger",
        __Marshaller_alrizo_services_TriggerInfo,
        __Marshaller_alrizo_services_TimestampReply);

    /// <summary>
    /// Uses the same TriggerInfo request as ScheduleTrigger, so the name string decides which
    /// handler runs. Routing this call to "ScheduleTrigger" would schedule the trigger instead of
    /// only reading a time.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.TriggerInfo, global::Alrizo.Services.Grpc.TriggerNextTimeRes> __Method_GetTriggerNextTime = new grpc::Method<global::Alrizo.Services.Grpc.TriggerInfo, global::Alrizo.Services.Grpc.TriggerNextTimeRes>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetTriggerNextTime",
        __Marshaller_alrizo_services_TriggerInfo,
        __Marshaller_alrizo_services_TriggerNextTimeRes);

    /// <summary>
    /// JobAndTriggersRequest in, BoolValue out, so the whole operation reports one success flag.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.JobAndTriggersRequest, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_ScheduleJobAndTriggers = new grpc::Method<global::Alrizo.Services.Grpc.JobAndTriggersRequest, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "ScheduleJobAndTriggers",
        __Marshaller_alrizo_services_JobAndTriggersRequest,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// Returns TimestampReply, the same reply as ScheduleTrigger, but takes its own
    /// RescheduleTriggerRequest.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.RescheduleTriggerRequest, global::Alrizo.Services.Grpc.TimestampReply> __Method_RescheduleTrigger = new grpc::Method<global::Alrizo.Services.Grpc.RescheduleTriggerRequest, global::Alrizo.Services.Grpc.TimestampReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "RescheduleTrigger",
        __Marshaller_alrizo_services_RescheduleTriggerRequest,
        __Marshaller_alrizo_services_TimestampReply);

    /// <summary>
    /// TriggerJobRequest in, BoolValue out. It is the only user of TriggerJobRequest.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.TriggerJobRequest, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_TriggerJob = new grpc::Method<global::Alrizo.Services.Grpc.TriggerJobRequest, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "TriggerJob",
        __Marshaller_alrizo_services_TriggerJobRequest,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// UnscheduleJobRequest in, BoolValue out.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.UnscheduleJobRequest, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_UnscheduleJob = new grpc::Method<global::Alrizo.Services.Grpc.UnscheduleJobRequest, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "UnscheduleJob",
        __Marshaller_alrizo_services_UnscheduleJobRequest,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// The batch counterpart of UnscheduleJob. It takes a TriggerKeyArray rather than
    /// UnscheduleJobRequest messages and still returns a single BoolValue.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.TriggerKeyArray, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_UnscheduleJobs = new grpc::Method<global::Alrizo.Services.Grpc.TriggerKeyArray, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "UnscheduleJobs",
        __Marshaller_alrizo_services_TriggerKeyArray,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// PauseTrigger and ResumeTrigger share the TriggerKey to BoolValue signature, so a swapped
    /// name string would invert the effect without any compile error.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.TriggerKey, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_PauseTrigger = new grpc::Method<global::Alrizo.Services.Grpc.TriggerKey, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "PauseTrigger",
        __Marshaller_alrizo_services_TriggerKey,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// Returns a BoolValue for one key. The batch ResumeTriggers, in contrast, returns Empty, so
    /// its only outcome signal is the call status.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.TriggerKey, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_ResumeTrigger = new grpc::Method<global::Alrizo.Services.Grpc.TriggerKey, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "ResumeTrigger",
        __Marshaller_alrizo_services_TriggerKey,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// Empty to Empty, the same signature as Standby. Only the string "ResumeAll" tells the server
    /// which handler to run.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.Empty> __Method_ResumeAll = new grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.Empty>(
        grpc::MethodType.Unary,
        __ServiceName,
        "ResumeAll",
        __Marshaller_alrizo_services_Empty,
        __Marshaller_alrizo_services_Empty);

    /// <summary>
    /// TriggerKeyArray in, Empty out. There is no per-key or overall flag in the reply.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.TriggerKeyArray, global::Alrizo.Services.Grpc.Empty> __Method_ResumeTriggers = new grpc::Method<global::Alrizo.Services.Grpc.TriggerKeyArray, global::Alrizo.Services.Grpc.Empty>(
        grpc::MethodType.Unary,
        __ServiceName,
        "ResumeTriggers",
        __Marshaller_alrizo_services_TriggerKeyArray,
        __Marshaller_alrizo_services_Empty);

    /// <summary>
    /// Interrupts by JobKey and returns a BoolValue. It has the same signature as ContainsJob and
    /// DeleteJob.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.JobKey, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_InterruptByJob = new grpc::Method<global::Alrizo.Services.Grpc.JobKey, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "InterruptByJob",
        __Marshaller_alrizo_services_JobKey,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// StringValue to BoolValue, the same signature as IsTriggerDuplication and IsJobDuplication. A
    /// name slip among these three compiles but routes a check to an interrupt or the reverse.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_InterruptById = new grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "InterruptById",
        __Marshaller_google_protobuf_StringValue,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// The only call that takes InterruptTriggerRequest. It answers with a BoolValue like the other
    /// two interrupt calls.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.InterruptTriggerRequest, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_InterruptByTrigger = new grpc::Method<global::Alrizo.Services.Grpc.InterruptTriggerRequest, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "InterruptByTrigger",
        __Marshaller_alrizo_services_InterruptTriggerRequest,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// Returns a TriggerKeyArray rather than a flag, so the caller gets a list of trigger keys back
    /// from pausing jobs.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.PauseJobsRequest, global::Alrizo.Services.Grpc.TriggerKeyArray> __Method_PauseJobs = new grpc::Method<global::Alrizo.Services.Grpc.PauseJobsRequest, global::Alrizo.Services.Grpc.TriggerKeyArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "PauseJobs",
        __Marshaller_alrizo_services_PauseJobsRequest,
        __Marshaller_alrizo_services_TriggerKeyArray);

    /// <summary>
    /// Returns a TriggerKeyArray, matching PauseJobs, but takes its own PauseTriggersRequest.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.PauseTriggersRequest, global::Alrizo.Services.Grpc.TriggerKeyArray> __Method_PauseTriggers = new grpc::Method<global::Alrizo.Services.Grpc.PauseTriggersRequest, global::Alrizo.Services.Grpc.TriggerKeyArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "PauseTriggers",
        __Marshaller_alrizo_services_PauseTriggersRequest,
        __Marshaller_alrizo_services_TriggerKeyArray);

    /// <summary>
    /// Empty in, Int32Value out. This is the only call whose reply is a wrapped int.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Google.Protobuf.WellKnownTypes.Int32Value> __Method_GetNumJobsCurrentlyExecuting = new grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Google.Protobuf.WellKnownTypes.Int32Value>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetNumJobsCurrentlyExecuting",
        __Marshaller_alrizo_services_Empty,
        __Marshaller_google_protobuf_Int32Value);

    /// <summary>
    /// Empty in, ExecutingInfoArray out, delivered in one unary reply.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.ExecutingInfoArray> __Method_GetCurrentlyExecutingJobs = new grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.ExecutingInfoArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetCurrentlyExecutingJobs",
        __Marshaller_alrizo_services_Empty,
        __Marshaller_alrizo_services_ExecutingInfoArray);

    /// <summary>
    /// ExecutingCheckRequest in, BoolValue out.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.ExecutingCheckRequest, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_IsCurrentlyExecuting = new grpc::Method<global::Alrizo.Services.Grpc.ExecutingCheckRequest, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "IsCurrentlyExecuting",
        __Marshaller_alrizo_services_ExecutingCheckRequest,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// Empty in, TriggerKeyArray out. It is the trigger-key form of the currently-executing
    /// queries.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.TriggerKeyArray> __Method_GetCurrentlyExecutingTriggerKeys = new grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.TriggerKeyArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetCurrentlyExecutingTriggerKeys",
        __Marshaller_alrizo_services_Empty,
        __Marshaller_alrizo_services_TriggerKeyArray);

    /// <summary>
    /// BlockExecution and UnblockExecution both map JobKeyArray to Empty. Nothing but the name
    /// string separates them, and the Empty reply gives no flag to reveal a mix-up.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.JobKeyArray, global::Alrizo.Services.Grpc.Empty> __Method_BlockExecution = new grpc::Method<global::Alrizo.Services.Grpc.JobKeyArray, global::Alrizo.Services.Grpc.Empty>(
        grpc::MethodType.Unary,
        __ServiceName,
        "BlockExecution",
        __Marshaller_alrizo_services_JobKeyArray,
        __Marshaller_alrizo_services_Empty);

    /// <summary>
    /// Same message types as BlockExecution. The string "UnblockExecution" alone selects this
    /// handler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.JobKeyArray, global::Alrizo.Services.Grpc.Empty> __Method_UnblockExecution = new grpc::Method<global::Alrizo.Services.Grpc.JobKeyArray, global::Alrizo.Services.Grpc.Empty>(
        grpc::MethodType.Unary,
        __ServiceName,
        "UnblockExecution",
        __Marshaller_alrizo_services_JobKeyArray,
        __Marshaller_alrizo_services_Empty);

    /// <summary>
    /// TriggerKey in, BoolValue out. It shares that signature with ContainsTrigger, PauseTrigger
    /// and ResumeTrigger.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.TriggerKey, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_IsReadyToDeploy = new grpc::Method<global::Alrizo.Services.Grpc.TriggerKey, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "IsReadyToDeploy",
        __Marshaller_alrizo_services_TriggerKey,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// TriggerKey in, TaskEventLogReply out. It is the only call returning that type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.TriggerKey, global::Alrizo.Services.Grpc.TaskEventLogReply> __Method_GetTaskEventLog = new grpc::Method<global::Alrizo.Services.Grpc.TriggerKey, global::Alrizo.Services.Grpc.TaskEventLogReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetTaskEventLog",
        __Marshaller_alrizo_services_TriggerKey,
        __Marshaller_alrizo_services_TaskEventLogReply);

    /// <summary>
    /// Empty in, JobTypeInfoArray out.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.JobTypeInfoArray> __Method_GetJobTypes = new grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.JobTypeInfoArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetJobTypes",
        __Marshaller_alrizo_services_Empty,
        __Marshaller_alrizo_services_JobTypeInfoArray);

    /// <summary>
    /// StringValue in, one JobTypeInfo out. The reply can be passed straight to SetJobTypeInfo.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.JobTypeInfo> __Method_GetJobTypeInfo = new grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.JobTypeInfo>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetJobTypeInfo",
        __Marshaller_google_protobuf_StringValue,
        __Marshaller_alrizo_services_JobTypeInfo);

    /// <summary>
    /// Takes a JobTypeInfo and returns Empty, so a successful status is the only confirmation.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.JobTypeInfo, global::Alrizo.Services.Grpc.Empty> __Method_SetJobTypeInfo = new grpc::Method<global::Alrizo.Services.Grpc.JobTypeInfo, global::Alrizo.Services.Grpc.Empty>(
        grpc::MethodType.Unary,
        __ServiceName,
        "SetJobTypeInfo",
        __Marshaller_alrizo_services_JobTypeInfo,
        __Marshaller_alrizo_services_Empty);

    /// <summary>
    /// StringValue in, Empty out. The outcome is known only from the call status.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.Empty> __Method_DeleteJobType = new grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.Empty>(
        grpc::MethodType.Unary,
        __ServiceName,
        "DeleteJobType",
        __Marshaller_google_protobuf_StringValue,
        __Marshaller_alrizo_services_Empty);

    /// <summary>
    /// StringValue in, AssemblyTypeInfoArray out.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.AssemblyTypeInfoArray> __Method_GetAssemblyTypeInfos = new grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Alrizo.Services.Grpc.AssemblyTypeInfoArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetAssemblyTypeInfos",
        __Marshaller_google_protobuf_StringValue,
        __Marshaller_alrizo_services_AssemblyTypeInfoArray);

    /// <summary>
    /// AssemblyTypeInfosRequest in, Empty out.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.AssemblyTypeInfosRequest, global::Alrizo.Services.Grpc.Empty> __Method_LoadAssemblyTypeInfos = new grpc::Method<global::Alrizo.Services.Grpc.AssemblyTypeInfosRequest, global::Alrizo.Services.Grpc.Empty>(
        grpc::MethodType.Unary,
        __ServiceName,
        "LoadAssemblyTypeInfos",
        __Marshaller_alrizo_services_AssemblyTypeInfosRequest,
        __Marshaller_alrizo_services_Empty);

    /// <summary>
    /// The field name and the wire string "GetJobReleatedTriggers" are spelled alike. Peers match
    /// on that exact string, so changing its spelling on one side only breaks the call.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.JobRelatedTriggersArray> __Method_GetJobReleatedTriggers = new grpc::Method<global::Alrizo.Services.Grpc.Empty, global::Alrizo.Services.Grpc.JobRelatedTriggersArray>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetJobReleatedTriggers",
        __Marshaller_alrizo_services_Empty,
        __Marshaller_alrizo_services_JobRelatedTriggersArray);

    /// <summary>
    /// StringValue in, BoolValue out, the same signature as IsJobDuplication and InterruptById.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_IsTriggerDuplication = new grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "IsTriggerDuplication",
        __Marshaller_google_protobuf_StringValue,
        __Marshaller_google_protobuf_BoolValue);

    /// <summary>
    /// The last descriptor in the class. Its full path is
    /// "/alrizo.services.JobScheduler/IsJobDuplication", and it shares its StringValue to BoolValue
    /// types with IsTriggerDuplication.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Google.Protobuf.WellKnownTypes.BoolValue> __Method_IsJobDuplication = new grpc::Method<global::Google.Protobuf.WellKnownTypes.StringValue, global::Google.Protobuf.WellKnownTypes.BoolValue>(
        grpc::MethodType.Unary,
        __ServiceName,
        "IsJobDuplication",
        __Marshaller_google_protobuf_StringValue,
        __Marshaller_google_protobuf_BoolValue);
  }
}
#endregion
