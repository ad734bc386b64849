#pragma warning disable 0414, 1591, 8981
#region Designer generated code

using grpc = global::Grpc.Core;

namespace Alrizo.Services.Grpc {
  public static partial class JobScheduler
  {
    #region Marshaller and serializer

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static void __Helper_SerializeMessage(global::Google.Protobuf.IMessage message, grpc::SerializationContext context)
    {
      #if !GRPC_DISABLE_FAST_SERIALIZATION
      if (message is global::Google.Protobuf.IBufferMessage)
      {
        context.SetPayloadLength(message.CalculateSize());
        global::Google.Protobuf.MessageExtensions.WriteTo(message, context.GetBufferWriter());
        context.Complete();
        return;
      }
      #endif
      context.Complete(global::Google.Protobuf.MessageExtensions.ToByteArray(message));
    }

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static T __Helper_DeserializeMessage<T>(grpc::DeserializationContext context, global::Google.Protobuf.MessageParser<T> parser) where T : global::Google.Protobuf.IMessage<T>
    {
      #if !GRPC_DISABLE_FAST_SERIALIZATION
      if (__Helper_MessageCache<T>.IsBufferMessage)
      {
        return parser.ParseFrom(context.PayloadAsReadOnlySequence());
      }
      #endif
      return parser.ParseFrom(context.PayloadAsNewBuffer());
    }

    #endregion

    #region Method Declarations

    /// <summary>Descriptor for service `JobScheduler`.</summary>
    public static global::Google.Protobuf.Reflection.ServiceDescriptor Descriptor {
      get { return global::Alrizo.Services.Grpc.JobSchedulerReflection.Descriptor.Services[0]; }
    }

    #endregion

    #region Server

    /// <summary>
    /// Creates a service definition that can be registered with a server.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    public static grpc::ServerServiceDefinition BindService(JobSchedulerBase serviceImpl)
    {
      return grpc::ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_SubscribeTriggerEvent, serviceImpl.SubscribeTriggerEvent)
          .AddMethod(__Method_RegisterTriggerMonitor, serviceImpl.RegisterTriggerMonitor)
          .AddMethod(__Method_GetSchedulerInfo, serviceImpl.GetSchedulerInfo)
          .AddMethod(__Method_Start, serviceImpl.Start)
          .AddMethod(__Method_Shutdown, serviceImpl.Shutdown)
          .AddMethod(__Method_Standby, serviceImpl.Standby)
          .AddMethod(__Method_AddJob, serviceImpl.AddJob)
          .AddMethod(__Method_ContainsJob, serviceImpl.ContainsJob)
          .AddMethod(__Method_DeleteJob, serviceImpl.DeleteJob)
          .AddMethod(__Method_DeleteJobOnly, serviceImpl.DeleteJobOnly)
          .AddMethod(__Method_DeleteJobs, serviceImpl.DeleteJobs)
          .AddMethod(__Method_GetJobs, serviceImpl.GetJobs)
          .AddMethod(__Method_GetJobsByProject, serviceImpl.GetJobsByProject)
          .AddMethod(__Method_GetJobKeysByProject, serviceImpl.GetJobKeysByProject)
          .AddMethod(__Method_GetJob, serviceImpl.GetJob)
          .AddMethod(__Method_GetJobKeys, serviceImpl.GetJobKeys)
          .AddMethod(__Method_GetAllJobKeys, serviceImpl.GetAllJobKeys)
          .AddMethod(__Method_GetAllTriggerKeys, serviceImpl.GetAllTriggerKeys)
          .AddMethod(__Method_GetJobGroups, serviceImpl.GetJobGroups)
          .AddMethod(__Method_ContainsTrigger, serviceImpl.ContainsTrigger)
          .AddMethod(__Method_GetTriggers, serviceImpl.GetTriggers)
          .AddMethod(__Method_GetTriggersByProject, serviceImpl.GetTriggersByProject)
          .AddMethod(__Method_GetTriggersForDashboard, serviceImpl.GetTriggersForDashboard)
          .AddMethod(__Method_GetTriggersCountForDashboard, serviceImpl.GetTriggersCountForDashboard)
          .AddMethod(__Method_GetTriggersScheduledListForDashboard, serviceImpl.GetTriggersScheduledListForDashboard)
          .AddMethod(__Method_GetTriggersUpdatedListForDashboard, serviceImpl.GetTriggersUpdatedListForDashboard)
          .AddMethod(__Method_GetTriggersLastFailedListForDashboard, serviceImpl.GetTriggersLastFailedListForDashboard)
          .AddMethod(__Method_GetTrigger, serviceImpl.GetTrigger)
          .AddMethod(__Method_GetTriggerGroups, serviceImpl.GetTriggerGroups)
          .AddMethod(__Method_GetTriggerKeys, serviceImpl.GetTriggerKeys)
          .AddMethod(__Method_GetDependentTriggerKeys, serviceImpl.GetDependentTriggerKeys)
          .AddMethod(__Method_GetTriggersOfJob, serviceImpl.GetTriggersOfJob)
          .AddMethod(__Method_GetTriggerState, serviceImpl.GetTriggerState)
          .AddMethod(__Method_ScheduleTrigger, serviceImpl.ScheduleTrigger)
          .AddMethod(__Method_GetTriggerNextTime, serviceImpl.GetTriggerNextTime)
          .AddMethod(__Method_ScheduleJobAndTriggers, serviceImpl.ScheduleJobAndTriggers)
          .AddMethod(__Method_RescheduleTrigger, serviceImpl.RescheduleTrigger)
          .AddMethod(__Method_TriggerJob, serviceImpl.TriggerJob)
          .AddMethod(__Method_UnscheduleJob, serviceImpl.UnscheduleJob)
          .AddMethod(__Method_UnscheduleJobs, serviceImpl.UnscheduleJobs)
          .AddMethod(__Method_PauseTrigger, serviceImpl.PauseTrigger)
          .AddMethod(__Method_ResumeTrigger, serviceImpl.ResumeTrigger)
          .AddMethod(__Method_ResumeAll, serviceImpl.ResumeAll)
          .AddMethod(__Method_ResumeTriggers, serviceImpl.ResumeTriggers)
          .AddMethod(__Method_InterruptByJob, serviceImpl.InterruptByJob)
          .AddMethod(__Method_InterruptById, serviceImpl.InterruptById)
          .AddMethod(__Method_InterruptByTrigger, serviceImpl.InterruptByTrigger)
          .AddMethod(__Method_PauseJobs, serviceImpl.PauseJobs)
          .AddMethod(__Method_PauseTriggers, serviceImpl.PauseTriggers)
          .AddMethod(__Method_GetNumJobsCurrentlyExecuting, serviceImpl.GetNumJobsCurrentlyExecuting)
          .AddMethod(__Method_GetCurrentlyExecutingJobs, serviceImpl.GetCurrentlyExecutingJobs)
          .AddMethod(__Method_IsCurrentlyExecuting, serviceImpl.IsCurrentlyExecuting)
          .AddMethod(__Method_GetCurrentlyExecutingTriggerKeys, serviceImpl.GetCurrentlyExecutingTriggerKeys)
          .AddMethod(__Method_BlockExecution, serviceImpl.BlockExecution)
          .AddMethod(__Method_UnblockExecution, serviceImpl.UnblockExecution)
          .AddMethod(__Method_IsReadyToDeploy, serviceImpl.IsReadyToDeploy)
          .AddMethod(__Method_GetTaskEventLog, serviceImpl.GetTaskEventLog)
          .AddMethod(__Method_GetJobTypes, serviceImpl.GetJobTypes)
          .AddMethod(__Method_GetJobTypeInfo, serviceImpl.GetJobTypeInfo)
          .AddMethod(__Method_SetJobTypeInfo, serviceImpl.SetJobTypeInfo)
          .AddMethod(__Method_DeleteJobType, serviceImpl.DeleteJobType)
          .AddMethod(__Method_GetAssemblyTypeInfos, serviceImpl.GetAssemblyTypeInfos)
          .AddMethod(__Method_LoadAssemblyTypeInfos, serviceImpl.LoadAssemblyTypeInfos)
          .AddMethod(__Method_GetJobReleatedTriggers, serviceImpl.GetJobReleatedTriggers)
          .AddMethod(__Method_IsTriggerDuplication, serviceImpl.IsTriggerDuplication)
          .AddMethod(__Method_IsJobDuplication, serviceImpl.IsJobDuplication)
          .Build();
    }

    #endregion

  }
}
#endregion
