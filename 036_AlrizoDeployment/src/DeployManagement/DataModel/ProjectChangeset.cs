using System;
using System.Runtime.Serialization;
using LinqToDB.Mapping;

namespace Alrizo.Task.DeployManagement.DataModel
{
    /// <summary>
    /// A commit to a project: a row of the "PROJECT_CHANGESET" table. Changeset is the number GetNewChangesetNumber gave.
    /// </summary>
    [DataContract]
    [Table("PROJECT_CHANGESET")]
    public class ProjectChangeset
    {
        public ProjectChangeset()
        {
        }

        public ProjectChangeset(int projectID, string userID, string comment, DateTime commitTime)
            : this(projectID, userID, comment, commitTime, false, KillType.Normal, string.Empty, SyncParameterOption.None, string.Empty, true)
        {
        }

        public ProjectChangeset(int projectID, string userID, string comment, DateTime commitTime, bool killTrigger, KillType killType,
            string killItems, SyncParameterOption syncOption, string syncExceptItems, bool ignoreDependentTriggers)
        {
            ProjectID = projectID;
            UserID = userID;
            Comment = comment;
            CommitTime = commitTime;
            KillTrigger = killTrigger;
            KillType = killType;
            KillItems = killItems;
            SyncOption = syncOption;
            SyncExceptItems = syncExceptItems;
            IgnoreDependentTriggers = ignoreDependentTriggers;
        }

        [DataMember, Column("CHANGESET"), PrimaryKey]
        public int Changeset { get; set; }

        [DataMember, Column("PROJECT_ID")]
        public int ProjectID { get; set; }

        [DataMember, Column("USER_ID")]
        public string UserID { get; set; }

        [DataMember, Column("COMMENT")]
        public string Comment { get; set; }

        [DataMember, Column("COMMIT_TIME")]
        public DateTime CommitTime { get; set; }

        [DataMember, Column("KILL_TRIGGER")]
        public bool KillTrigger { get; set; }

        [DataMember, Column("KILL_TYPE")]
        public KillType KillType { get; set; }

        [DataMember, Column("KILL_ITEMS")]
        public string KillItems { get; set; }

        [DataMember, Column("SYNC_OPTION")]
        public SyncParameterOption SyncOption { get; set; }

        [DataMember, Column("SYNC_EXCEPT_ITEMS")]
        public string SyncExceptItems { get; set; }

        [DataMember, Column("IGNORE_DEPENDENT_TRIGGERS")]
        public bool IgnoreDependentTriggers { get; set; }
    }
}
