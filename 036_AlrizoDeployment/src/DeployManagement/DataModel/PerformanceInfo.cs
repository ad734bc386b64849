using System;
using System.Runtime.Serialization;
using LinqToDB.Mapping;

namespace Alrizo.Task.DeployManagement.DataModel
{
    /// <summary>
    /// A sample of the load of the server while a trigger or job ran: a row of the "PERFORMANCE_INFO" table.
    /// </summary>
    [DataContract]
    [Table("PERFORMANCE_INFO")]
    public class PerformanceInfo
    {
        [DataMember, Column("NAME")]
        public string Name { get; set; }

        [DataMember, Column("TARGET_DATE")]
        public DateTime TargetDate { get; set; }

        [DataMember, Column("IS_TRIGGER")]
        public bool IsTrigger { get; set; }

        [DataMember, Column("USING_CPU")]
        public float UsingCPU { get; set; }

        [DataMember, Column("TOTAL_MEMORY")]
        public float TotalMemory { get; set; }

        [DataMember, Column("USING_MEMORY")]
        public float UsingMemory { get; set; }

        [DataMember, Column("EXECUTING_COUNT")]
        public int ExecutingCount { get; set; }
    }
}
