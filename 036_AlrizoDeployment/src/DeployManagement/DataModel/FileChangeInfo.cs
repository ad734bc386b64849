using System.Runtime.Serialization;
using LinqToDB.Mapping;

namespace Alrizo.Task.DeployManagement.DataModel
{
    /// <summary>
    /// One file's change in a changeset: a row of the "FILE_CHANGE" table. A client that commits sends them with the
    /// changeset; NeedUploadFile marks a file that it put into the changeset folder (GetChangesetFolder), FileName being
    /// relative to that folder and to the project folder.
    /// </summary>
    [DataContract]
    [Table("FILE_CHANGE")]
    public class FileChangeInfo
    {
        [DataMember, Column("CHANGESET")]
        public int Changeset { get; set; }

        [DataMember, Column("FILE_ID")]
        public int FileID { get; set; }

        [DataMember, Column("FILE_NAME")]
        public string FileName { get; set; }

        [DataMember, Column("ACTION")]
        public ChangeAction Action { get; set; }

        [DataMember, Column("NEED_UPLOAD_FILE")]
        public bool NeedUploadFile { get; set; }

        [DataMember, Column("IS_FOLDER")]
        public bool IsFolder { get; set; }

        [DataMember, Column("DESCRIPTION")]
        public string Description { get; set; }

        [DataMember, Column("FILE_VERSION")]
        public string FileVersion { get; set; }
    }
}
