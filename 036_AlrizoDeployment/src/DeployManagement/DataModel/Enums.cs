using System.Runtime.Serialization;

namespace Alrizo.Task.DeployManagement.DataModel
{
    /// <summary>What a changeset stops before it deploys: nothing (Normal), the jobs or the triggers named in KillItems.</summary>
    [DataContract]
    public enum KillType
    {
        [EnumMember] Normal,
        [EnumMember] Job,
        [EnumMember] Trigger
    }

    /// <summary>How a changeset carries the arguments of the deployed jobs over.</summary>
    [DataContract]
    public enum SyncParameterOption
    {
        [EnumMember] None = 0,
        [EnumMember] OverrideAll = 1,
        [EnumMember] DonotSync = 2,
        [EnumMember] SyncExcept = 4
    }

    /// <summary>The change a file, job or trigger changeset records.</summary>
    [DataContract]
    public enum ChangeAction
    {
        [EnumMember] None,
        [EnumMember] Add,
        [EnumMember] Edit,
        [EnumMember] Remove
    }
}
