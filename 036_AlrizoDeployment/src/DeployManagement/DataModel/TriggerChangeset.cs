using System;
using System.Runtime.Serialization;
using LinqToDB.Mapping;

namespace Alrizo.Task.DeployManagement.DataModel
{
    /// <summary>
    /// A recorded change of a trigger of the job scheduler: a row of the "TRIGGER_CHANGESET" table (see Extensions.Convert).
    /// </summary>
    [DataContract]
    [Table("TRIGGER_CHANGESET")]
    public class TriggerChangeset
    {
        [DataMember, Column("TRIGGER_NAME")]
        public string TriggerName { get; set; }

        [DataMember, Column("TRIGGER_GROUP")]
        public string TriggerGroup { get; set; }

        [DataMember, Column("CHANGESET")]
        public int Changeset { get; set; }

        [DataMember, Column("USER_ID")]
        public string UserID { get; set; }

        [DataMember, Column("CATEGORY")]
        public string Category { get; set; }

        [DataMember, Column("DESCRIPTION")]
        public string Description { get; set; }

        [DataMember, Column("TRIGGER_TYPE")]
        public string TriggerType { get; set; }

        [DataMember, Column("START_TIME")]
        public DateTime StartTime { get; set; }

        [DataMember, Column("TARGET_JOB")]
        public string TargetJob { get; set; }

        /// <summary>The trigger's arguments, one "key=value" a line.</summary>
        [DataMember, Column("TARGET_ARG_SETTINGS")]
        public string TargetArgSettings { get; set; }

        [DataMember, Column("FAILURE_JOB")]
        public string FailureJob { get; set; }

        [DataMember, Column("ACTION")]
        public ChangeAction Action { get; set; }

        [DataMember, Column("COMMENT")]
        public string Comment { get; set; }

        [DataMember, Column("CHANGE_TIME")]
        public DateTime ChangeTime { get; set; }
    }
}
