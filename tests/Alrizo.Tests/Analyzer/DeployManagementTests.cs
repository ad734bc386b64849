using System;
using System.IO;
using System.Linq;
using Alrizo.Task.DeployManagement;
using Alrizo.Task.DeployManagement.DataModel;
using Alrizo.Utility;
using LinqToDB;
using LinqToDB.Data;
using Xunit;

namespace Alrizo.Tests.Analyzer
{
    public class DeployManagementTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "dm-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        [Fact]
        public void LoginTakesTheStoredPasswordOnly()
        {
            var service = new DeployManagementService(dir);
            using (var db = new DataConnection("SQLite.MS", "Data Source=" + Path.Combine(dir, "DeployManagement.db")))
                db.Insert(new User { UserId = "analyst", Password = PasswordUtility.EncyptBase64("secret") });

            service.Login("analyst", "secret");
            Assert.Throws<UnauthorizedAccessException>(() => service.Login("analyst", "Secret"));
        }

        [Fact]
        public void ACommitTakesTheChangesetFolderAndALaterOneRemovesAFile()
        {
            var service = new DeployManagementService(dir);
            int projectID = service.AddProject(new Project("p1", "", "", "", ""));
            var first = service.GetChangesetFolder("p1", service.GetNewChangesetNumber());
            File.WriteAllText(Path.Combine(first, "a.txt"), "a");
            File.WriteAllText(Path.Combine(first, "b.txt"), "b");
            int one = service.Commit(new ProjectChangeset(projectID, "u", "first", DateTime.Now), new[]
            {
                new FileChangeInfo { FileName = "a.txt", Action = ChangeAction.Add, NeedUploadFile = true },
                new FileChangeInfo { FileName = "b.txt", Action = ChangeAction.Add, NeedUploadFile = true },
            });

            service.GetChangesetFolder("p1", service.GetNewChangesetNumber());
            int two = service.Commit(new ProjectChangeset(projectID, "u", "second", DateTime.Now), new[]
            {
                new FileChangeInfo { FileName = "a.txt", Action = ChangeAction.Remove },
            });

            Assert.True(two > one);
            Assert.Equal(new[] { "b.txt" }, Directory.GetFiles(service.GetProjectFolder("p1")).Select(Path.GetFileName));
            Assert.Equal("b.txt", Assert.Single(service.GetProjectFiles(projectID)).FileName);
            Assert.Equal(ChangeAction.Remove, Assert.Single(service.GetFileChangeInfosByChangeset(two)).Action);
            Assert.Equal(two, service.GetProjectByName("p1").CurrentChangeset);
            Assert.False(Directory.Exists(first));
        }

        [Fact]
        public void ACommitWithoutItsUploadedFileFails()
        {
            var service = new DeployManagementService(dir);
            int projectID = service.AddProject(new Project("p1", "", "", "", ""));
            service.GetChangesetFolder("p1", service.GetNewChangesetNumber());

            Assert.Throws<FileNotFoundException>(() => service.Commit(new ProjectChangeset(projectID, "u", "c", DateTime.Now),
                new[] { new FileChangeInfo { FileName = "missing.txt", Action = ChangeAction.Add, NeedUploadFile = true } }));
            Assert.Equal(0, service.GetProjectByName("p1").CurrentChangeset);
        }
    }
}
