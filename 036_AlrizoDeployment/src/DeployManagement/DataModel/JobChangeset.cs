using System;
using System.Runtime.Serialization;
using LinqToDB.Mapping;

namespace Alrizo.Task.DeployManagement.DataModel
{
    /// <summary>
    /// A recorded change of a job of the job scheduler: a row of the "JOB_CHANGESET" table (see Extensions.Convert).
    /// </summary>
    [DataContract]
    [Table("JOB_CHANGESET")]
    public class JobChangeset
    {
        [DataMember, Column("JOB_NAME")]
        public string JobName { get; set; }

        [DataMember, Column("JOB_GROUP")]
        public string JobGroup { get; set; }

        [DataMember, Column("CHANGESET")]
        public int Changeset { get; set; }

        [DataMember, Column("USER_ID")]
        public string UserID { get; set; }

        [DataMember, Column("DESCRIPTION")]
        public string Description { get; set; }

        [DataMember, Column("JOB_TYPE")]
        public string JobType { get; set; }

        /// <summary>The job's arguments, one "key=value" a line.</summary>
        [DataMember, Column("ARGUMENTS")]
        public string Arguments { get; set; }

        [DataMember, Column("ACTION")]
        public ChangeAction Action { get; set; }

        [DataMember, Column("COMMENT")]
        public string Comment { get; set; }

        [DataMember, Column("CHANGE_TIME")]
        public DateTime ChangeTime { get; set; }
    }
}
