using System;
using System.Collections.Generic;
using System.ServiceModel;
using Alrizo.Task.DeployManagement.DataModel;

namespace Alrizo.Task.DeployManagement
{
    /// <summary>
    /// The deploy management service: users, projects and their files, changesets, and the recorded job and trigger
    /// changes. Counts: a call that changes something returns 1 (or the new id/number) on success, 0 or less otherwise.
    /// </summary>
    [ServiceContract]
    public interface IDeployManagementService
    {
        /// <summary>Throws UnauthorizedAccessException unless the user exists with that password.</summary>
        [OperationContract]
        void Login(string userID, string password);

        /// <summary>Adds the project and returns its new ProjectID; 0 when a project of that name exists.</summary>
        [OperationContract]
        int AddProject(Project project);

        [OperationContract]
        Project GetProjectByName(string name);

        [OperationContract]
        ProjectFile[] GetProjectFiles(int projectID);

        /// <summary>The folder that holds the project's committed files.</summary>
        [OperationContract]
        string GetProjectFolder(string projectName);

        /// <summary>Reserves the number of the next changeset.</summary>
        [OperationContract]
        int GetNewChangesetNumber();

        /// <summary>The folder into which a client puts the files of a changeset before it commits them.</summary>
        [OperationContract]
        string GetChangesetFolder(string projectName, int changeset);

        /// <summary>Commits the files of the project's pending changeset folder into the project; returns the changeset number.</summary>
        [OperationContract]
        int Commit(ProjectChangeset changeset, FileChangeInfo[] files);

        [OperationContract]
        int RemoveProject(int projectID, bool removeFiles);

        [OperationContract]
        int AddJobChangeset(JobChangeset changeset);

        [OperationContract]
        int AddTriggerChangeset(TriggerChangeset changeset);

        [OperationContract]
        FileChangeInfo[] GetFileChangeInfosByChangeset(int changeset);

        [OperationContract]
        PerformanceInfo[] GetPerformanceInfosByType(bool isTrigger, DateTime startTime, DateTime endTime);
    }
}
