using System;
using System.Runtime.Serialization;
using LinqToDB.Mapping;

namespace Alrizo.Task.DeployManagement.DataModel
{
    /// <summary>
    /// A file (or folder) of a project as its last commit left it: a row of the "PROJECT_FILE" table. FileName is relative
    /// to the project folder.
    /// </summary>
    [DataContract]
    [Table("PROJECT_FILE")]
    public class ProjectFile
    {
        [DataMember, Column("FILE_ID"), PrimaryKey, Identity]
        public int FileID { get; set; }

        [DataMember, Column("PROJECT_ID")]
        public int ProjectID { get; set; }

        [DataMember, Column("FILE_NAME")]
        public string FileName { get; set; }

        [DataMember, Column("IS_FOLDER")]
        public bool IsFolder { get; set; }

        [DataMember, Column("DESCRIPTION")]
        public string Description { get; set; }

        [DataMember, Column("UPDATE_TIME")]
        public DateTime UpdateTime { get; set; }
    }
}
