using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alrizo.Task.DeployManagement.DataModel;
using Alrizo.Utility;
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.Mapping;

namespace Alrizo.Task.DeployManagement
{
    /// <summary>
    /// The deploy management service on one root folder: its records in the SQLite database DeployManagement.db
    /// (through linq2db), the committed files of each project in Projects\&lt;project&gt;, the files of a changeset that is
    /// not committed yet in Changesets\&lt;project&gt;\&lt;number&gt;.
    /// </summary>
    public class DeployManagementService : IDeployManagementService
    {
        /// <summary>A reserved changeset number: a row of "CHANGESET_NUMBER".</summary>
        [Table("CHANGESET_NUMBER")]
        private class ChangesetNumber
        {
            [Column("CHANGESET"), PrimaryKey, Identity]
            public int Changeset { get; set; }

            [Column("RESERVED_TIME")]
            public DateTime ReservedTime { get; set; }
        }

        private static readonly object sync = new object();
        private readonly string connectionString;

        public string RootDirectory { get; }

        public DeployManagementService(string rootDirectory)
        {
            RootDirectory = Path.GetFullPath(rootDirectory);
            Directory.CreateDirectory(RootDirectory);
            connectionString = "Data Source=" + Path.Combine(RootDirectory, "DeployManagement.db");
            lock (sync)
                using (var db = Open())
                {
                    db.CreateTable<User>(tableOptions: TableOptions.CreateIfNotExists);
                    db.CreateTable<Project>(tableOptions: TableOptions.CreateIfNotExists);
                    db.CreateTable<ProjectFile>(tableOptions: TableOptions.CreateIfNotExists);
                    db.CreateTable<ProjectChangeset>(tableOptions: TableOptions.CreateIfNotExists);
                    db.CreateTable<FileChangeInfo>(tableOptions: TableOptions.CreateIfNotExists);
                    db.CreateTable<JobChangeset>(tableOptions: TableOptions.CreateIfNotExists);
                    db.CreateTable<TriggerChangeset>(tableOptions: TableOptions.CreateIfNotExists);
                    db.CreateTable<PerformanceInfo>(tableOptions: TableOptions.CreateIfNotExists);
                    db.CreateTable<ChangesetNumber>(tableOptions: TableOptions.CreateIfNotExists);
                }
        }

        private DataConnection Open()
        {
            return new DataConnection("SQLite.MS", connectionString);
        }

        public void Login(string userID, string password)
        {
            User user;
            using (var db = Open())
                user = db.GetTable<User>().FirstOrDefault(u => u.UserId == userID);
            if (user == null || password == null || !PasswordUtility.Verify(password, user.Password))
                throw new UnauthorizedAccessException("Unknown user or wrong password: " + userID);
        }

        public int AddProject(Project project)
        {
            lock (sync)
                using (var db = Open())
                {
                    if (db.GetTable<Project>().Any(p => p.Name == project.Name))
                        return 0;
                    project.LastUpdateTime = DateTime.Now;
                    project.ProjectID = db.InsertWithInt32Identity(project);
                    return project.ProjectID;
                }
        }

        public Project GetProjectByName(string name)
        {
            using (var db = Open())
                return db.GetTable<Project>().FirstOrDefault(p => p.Name == name);
        }

        public ProjectFile[] GetProjectFiles(int projectID)
        {
            using (var db = Open())
                return db.GetTable<ProjectFile>().Where(f => f.ProjectID == projectID).OrderBy(f => f.FileName).ToArray();
        }

        public string GetProjectFolder(string projectName)
        {
            return Path.Combine(RootDirectory, "Projects", projectName);
        }

        public int GetNewChangesetNumber()
        {
            lock (sync)
                using (var db = Open())
                    return db.InsertWithInt32Identity(new ChangesetNumber { ReservedTime = DateTime.Now });
        }

        public string GetChangesetFolder(string projectName, int changeset)
        {
            var folder = Path.Combine(RootDirectory, "Changesets", projectName, changeset.ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        public int Commit(ProjectChangeset changeset, FileChangeInfo[] files)
        {
            lock (sync)
                using (var db = Open())
                {
                    var project = db.GetTable<Project>().FirstOrDefault(p => p.ProjectID == changeset.ProjectID);
                    if (project == null)
                        return 0;
                    // The files come from the project's newest changeset folder that is not committed yet.
                    var committed = new HashSet<int>(db.GetTable<ProjectChangeset>().Select(c => c.Changeset));
                    var pending = Path.Combine(RootDirectory, "Changesets", project.Name);
                    var number = Directory.Exists(pending)
                        ? Directory.GetDirectories(pending).Select(d => int.TryParse(Path.GetFileName(d), out var n) ? n : 0)
                            .Where(n => n > 0 && !committed.Contains(n)).DefaultIfEmpty(0).Max()
                        : 0;
                    if (number == 0)
                        number = db.InsertWithInt32Identity(new ChangesetNumber { ReservedTime = DateTime.Now });
                    var source = Path.Combine(pending, number.ToString());
                    var target = GetProjectFolder(project.Name);
                    Directory.CreateDirectory(target);

                    using (var transaction = db.BeginTransaction())
                    {
                        foreach (var file in files ?? new FileChangeInfo[0])
                        {
                            var targetPath = Path.Combine(target, file.FileName);
                            var row = db.GetTable<ProjectFile>().FirstOrDefault(f => f.ProjectID == project.ProjectID && f.FileName == file.FileName);
                            if (file.Action == ChangeAction.Remove)
                            {
                                if (file.IsFolder && Directory.Exists(targetPath))
                                    Directory.Delete(targetPath, true);
                                else if (File.Exists(targetPath))
                                    File.Delete(targetPath);
                                if (row != null)
                                    db.Delete(row);
                            }
                            else
                            {
                                if (file.IsFolder)
                                    Directory.CreateDirectory(targetPath);
                                else
                                {
                                    var sourcePath = Path.Combine(source, file.FileName);
                                    if (file.NeedUploadFile && !File.Exists(sourcePath))
                                        throw new FileNotFoundException("The changeset lacks an uploaded file.", sourcePath);
                                    if (File.Exists(sourcePath))
                                    {
                                        Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                                        File.Copy(sourcePath, targetPath, true);
                                    }
                                }
                                if (row == null)
                                    row = new ProjectFile { ProjectID = project.ProjectID, FileName = file.FileName, IsFolder = file.IsFolder };
                                row.Description = file.Description;
                                row.UpdateTime = DateTime.Now;
                                if (row.FileID == 0)
                                    row.FileID = db.InsertWithInt32Identity(row);
                                else
                                    db.Update(row);
                            }
                            file.Changeset = number;
                            file.FileID = row?.FileID ?? file.FileID;
                            db.Insert(file);
                        }

                        changeset.Changeset = number;
                        db.Insert(changeset);
                        project.CurrentChangeset = number;
                        project.LastUpdateTime = DateTime.Now;
                        db.Update(project);
                        transaction.Commit();
                    }
                    if (Directory.Exists(source))
                        Directory.Delete(source, true);
                    return number;
                }
        }

        public int RemoveProject(int projectID, bool removeFiles)
        {
            lock (sync)
                using (var db = Open())
                {
                    var project = db.GetTable<Project>().FirstOrDefault(p => p.ProjectID == projectID);
                    if (project == null)
                        return 0;
                    db.GetTable<ProjectFile>().Where(f => f.ProjectID == projectID).Delete();
                    db.Delete(project);
                    if (removeFiles)
                    {
                        foreach (var folder in new[] { GetProjectFolder(project.Name), Path.Combine(RootDirectory, "Changesets", project.Name) })
                            if (Directory.Exists(folder))
                                Directory.Delete(folder, true);
                    }
                    return 1;
                }
        }

        public int AddJobChangeset(JobChangeset changeset)
        {
            using (var db = Open())
                return db.Insert(changeset);
        }

        public int AddTriggerChangeset(TriggerChangeset changeset)
        {
            using (var db = Open())
                return db.Insert(changeset);
        }

        public FileChangeInfo[] GetFileChangeInfosByChangeset(int changeset)
        {
            using (var db = Open())
                return db.GetTable<FileChangeInfo>().Where(f => f.Changeset == changeset).ToArray();
        }

        public PerformanceInfo[] GetPerformanceInfosByType(bool isTrigger, DateTime startTime, DateTime endTime)
        {
            using (var db = Open())
                return db.GetTable<PerformanceInfo>()
                    .Where(p => p.IsTrigger == isTrigger && p.TargetDate >= startTime && p.TargetDate <= endTime)
                    .OrderBy(p => p.TargetDate).ToArray();
        }
    }
}
