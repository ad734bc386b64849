using System;
using System.Runtime.Serialization;
using LinqToDB.Mapping;

namespace Alrizo.Task.DeployManagement.DataModel
{
    /// <summary>
    /// A deployed project (for the analyzer: one scenario, named after its GUID): a row of the "PROJECT" table.
    /// </summary>
    [DataContract]
    [Table("PROJECT")]
    public class Project
    {
        public Project()
        {
        }

        public Project(string name, string description, string sourceUri, string sourceProject, string mappingTriggers)
        {
            Name = name;
            Description = description;
            SourceUri = sourceUri;
            SourceProject = sourceProject;
            MappingTriggers = mappingTriggers;
        }

        [DataMember, Column("PROJECT_ID"), PrimaryKey, Identity]
        public int ProjectID { get; set; }

        [DataMember, Column("NAME")]
        public string Name { get; set; }

        [DataMember, Column("DESCRIPTION")]
        public string Description { get; set; }

        [DataMember, Column("SOURCE_URI")]
        public string SourceUri { get; set; }

        [DataMember, Column("SOURCE_PROJECT")]
        public string SourceProject { get; set; }

        [DataMember, Column("MAPPING_TRIGGERS")]
        public string MappingTriggers { get; set; }

        [DataMember, Column("OWNER")]
        public string Owner { get; set; }

        /// <summary>The last changeset committed to the project (0: none yet).</summary>
        [DataMember, Column("CURRENT_CHANGESET")]
        public int CurrentChangeset { get; set; }

        [DataMember, Column("LAST_UPDATE_TIME")]
        public DateTime LastUpdateTime { get; set; }
    }
}
