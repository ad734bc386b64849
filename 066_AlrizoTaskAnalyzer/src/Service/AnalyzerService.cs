/*
 * Manages scenarios that are stored as deploy-management projects, schedules their executions on a
 * job scheduler, and records and reports execution results through ServiceUtils. Uploads and
 * updates take two steps. A Prepare call creates an inactive scenario, or deactivates an existing
 * one, and reserves a changeset folder; the client puts files there; a Done call commits them,
 * appends update history and reactivates the scenario, while a Cancel call undoes the preparation
 * instead. ExecuteScenario registers a uniquely named job and a single-shot trigger three seconds
 * ahead, then writes a schedule row. The execution later reports back through the start and end
 * history methods, and GetScenarioExecutionReport turns their stored runs, factors and KPIs into a
 * table. Each scenario's GUID also serves as its project name and as the default zip and log
 * directory argument.
 */
using Alrizo.Common;
using Alrizo.Compression;
using Alrizo.JobScheduler;
using Alrizo.Task.DeployManagement;
using Alrizo.Task.DeployManagement.DataModel;
using Alrizo.Task.Framework;
using Alrizo.Task.Model;
using Alrizo.Text;
using System.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Policy;
using System.ServiceModel;
using System.Xml;
using Alrizo.Deployment;
using Alrizo.Deployment.JobScheduler;
using JobInfo = Alrizo.Deployment.JobScheduler.JobInfo;
using TriggerInfo = Alrizo.Deployment.JobScheduler.TriggerInfo;

namespace Alrizo.Task.Analyzer.Service
{
    /// <summary>
    /// InstanceContextMode.Single makes WCF route every call through this one object, so the fields
    /// below, including the lazily built ServiceHelper and the plugin-loading state, are shared by
    /// all concurrent callers for the service's lifetime.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class AnalyzerService : IAnalyzerService, IServiceInternal, IConfigurable
    {
        /// <summary>
        /// Backing field for ServiceHelper; it stays null until the property is first read, and
        /// every later call reuses the same helper.
        /// </summary>
        private ServiceHelper serviceHelper;
        private XmlElement config;
        private IServiceHost host;
        /// <summary>
        /// Set only after every configured plugin entry has been processed without an exception, so
        /// a successful pass runs once while a failed pass keeps retrying.
        /// </summary>
        private bool extendedDefinitionsAdded;
        /// <summary>
        /// Plugin name that means "load from this assembly's own directory" instead of the per-user
        /// plugin folder; it is matched case-insensitively in TryAddExtendedDefinitions.
        /// </summary>
        private const string SystemKey = "$system";
        /// <summary>
        /// Holds the name of the plugin whose AppDomain is being built in
        /// TryAddExtendedDefinitions; the finally block there resets it to null even when loading
        /// fails.
        /// </summary>
        private string loadingPluginName;

        internal ServiceHelper ServiceHelper
        {
            get
            {
                // Lazy creation: the helper is built on first use instead of in the constructor,
                // so constructing the service touches no deploy or scheduler services.
                if (serviceHelper == null)
                {
                    serviceHelper = new ServiceHelper();
                }

                return serviceHelper;
            }
        }

        public AnalyzerService()
        {
        }

        #region Public Methods

        /// <summary>
        /// Only the user ID and password reach the deploy management service; the token argument is
        /// not passed on.
        /// </summary>
        public void Login(string userID, string password, string token)
        {
            ServiceHelper.GetDeployManagementService().Login(userID, password);
        }

        public void Logout(string userID, string token)
        {
        }

        #region Scenario

        /// <summary>
        /// First step of an upload: it creates the project and an inactive scenario row and returns
        /// the folder where the client must place its files before calling DoneUploadScenario or
        /// CancelUploadScenario.
        /// </summary>
        public ScenarioUploadInfo PrepareUploadScenario(string userID, string scenarioName, string description)
        {
            CheckAuthority(userID, ServiceFunction.UploadScenario, true);

            var deployService = ServiceHelper.GetDeployManagementService();
            // The fresh GUID becomes both the project's name and the scenario's GUID; every later
            // call finds the project again with GetProjectByName(guid).
            var guid = Guid.NewGuid().ToString();

            var project = new Project(guid, description, string.Empty, string.Empty, string.Empty);

            // A non-positive count from AddProject counts as failure, so the scenario row is not
            // written when the project insert did not take effect.
            if (deployService.AddProject(project) <= 0)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Add Project", null, "PrepareUploadScenario");
            }

            // Reserves the next changeset number and returns its folder for this project; the path
            // in the result points there, and the commit in DoneUploadScenario picks up the
            // client's files.
            var changeset = deployService.GetNewChangesetNumber();
            var path = deployService.GetChangesetFolder(guid, changeset);

            // The scenario is stored with IsActive false; it only becomes active once
            // DoneUploadScenario has committed the files and written history.
            if (ServiceUtils.AddScenario(new ScenarioInfo { Name = scenarioName, GUID = guid, Owner = userID, Description = description, LastUpdateTime = DateTime.Now, IsActive = false }) <= 0)
            {
                var detail = ServiceUtils.ToScenarioOperationInfo(scenarioName, guid);
                throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Add Scenario", detail, "PrepareUploadScenario");
            }

            return new ScenarioUploadInfo(scenarioName, guid, description, path);
        }

        /// <summary>
        /// Second step of an upload: it commits the client's file changes as the project's first
        /// changeset, records an Upload history entry tied to that changeset, then activates the
        /// scenario and returns the changeset index.
        /// </summary>
        public int DoneUploadScenario(string userID, string guid, FileChangeInfo[] files)
        {
            CheckAuthority(userID, ServiceFunction.UploadScenario, true);

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                var detail = ServiceUtils.ToScenarioOperationInfo(guid);
                throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Validate Scenario", detail, "DoneUploadScenario");
            }

            var deployService = ServiceHelper.GetDeployManagementService();

            var operationInfo = ServiceUtils.ToScenarioOperationInfo(scenario.Name, guid);

            // Looked up by name because PrepareUploadScenario named the project after the scenario
            // GUID.
            var project = deployService.GetProjectByName(guid);
            if (project == null)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Validate Project", operationInfo, "DoneUploadScenario");
            }

            var changeset = new ProjectChangeset(project.ProjectID, userID, "First Upload", DateTime.Now, false, KillType.Normal, string.Empty, SyncParameterOption.None, string.Empty, true);

            // Commit returns the new changeset index, and any value of zero or below is treated as
            // failure. The positive index is stored in the history row, which lets
            // GetScenarioUpdateDetails list that changeset's files later.
            var result = deployService.Commit(changeset, files);
            if (result <= 0)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Commit Project", operationInfo, "DoneUploadScenario");
            }

            var now = DateTime.Now;

            if (ServiceUtils.AddScenarioUpdateHistory(new ScenarioUpdateInfo { GUID = guid, ProjectChangeset = result, UpdateTime = now, Action = ScenarioUpdateType.Upload, UserID = userID, Comment = "First Upload" }) <= 0)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Add Scenario Upload History", operationInfo, "DoneUploadScenario");
            }

            // Activation comes last, so a failure in the commit or history steps leaves the
            // scenario inactive instead of pointing at an uncommitted upload.
            scenario.LastUpdateTime = now;
            scenario.IsActive = true;

            if (ServiceUtils.UpdateScenario(scenario) <= 0)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Activate Scenario", operationInfo, "DoneUploadScenario");
            }

            return result;
        }

        /// <summary>
        /// Abandons an upload: the project is deleted first and the scenario row afterwards; the
        /// method returns 1 only when both removals report a positive count.
        /// </summary>
        public int CancelUploadScenario(string userID, string guid)
        {
            CheckAuthority(userID, ServiceFunction.UploadScenario, true);

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                var detail = ServiceUtils.ToScenarioOperationInfo(guid);
                throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Validate Scenario", detail, "CancelUploadScenario");
            }

            var deployService = ServiceHelper.GetDeployManagementService();
            var operationInfo = ServiceUtils.ToScenarioOperationInfo(scenario.Name, guid);

            var project = deployService.GetProjectByName(guid);
            if (project == null)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Validate Project", operationInfo, "CancelUploadScenario");
            }

            if (deployService.RemoveProject(project.ProjectID, true) <= 0)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Remove Project", operationInfo, "CancelUploadScenario");
            }

            // Reached only when project removal succeeded, so a failure there leaves the scenario
            // row in place together with its project.
            if (ServiceUtils.RemoveScenario(scenario) <= 0)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Remove Scenario", operationInfo, "CancelUploadScenario");
            }

            return 1;
        }

        /// <summary>
        /// Returns what a client needs to fetch a scenario: its folder, every file under it and the
        /// execution names defined in its scenario file.
        /// </summary>
        public ScenarioDownloadInfo PrepareDownloadScenario(string userID, string guid)
        {
            CheckAuthority(userID, guid, ServiceFunction.DownloadScenario, true);

            var deployService = ServiceHelper.GetDeployManagementService();

            var scenarioPath = deployService.GetProjectFolder(guid);

            // A missing project folder gives ScenarioDownloadInfo.Empty before the scenario row is
            // even looked up, so an unknown GUID without a folder does not throw.
            if (!Directory.Exists(scenarioPath))
            {
                return ScenarioDownloadInfo.Empty;
            }

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                var detail = ServiceUtils.ToScenarioOperationInfo(guid);
                throw new ServiceOperationFailedException(ServiceFunction.DownloadScenario, "Validate Scenario", detail, "PrepareDownloadScenario");
            }

            var operationInfo = ServiceUtils.ToScenarioOperationInfo(scenario.Name, guid);

            // The scenario file is the scenario name plus ".vscenario" unless the name already
            // ends with it in any case: "Plant" becomes "Plant.vscenario", while "Plant.VScenario"
            // is used unchanged.
            var scenarioFilePath = Path.Combine(scenarioPath, scenario.Name);
            if (!scenarioFilePath.EndsWith(".vscenario", StringComparison.InvariantCultureIgnoreCase))
            {
                scenarioFilePath = scenarioFilePath + ".vscenario";
            }

            if (!File.Exists(scenarioFilePath))
            {
                throw new ServiceOperationFailedException(ServiceFunction.DownloadScenario, "Validate Scenario File", operationInfo, "PrepareDownloadScenario");
            }

            var files = new List<string>();

            // Collects full paths of all files in the folder and its subfolders, not just the
            // scenario file.
            foreach (var file in Directory.GetFiles(scenarioPath, "*.*", SearchOption.AllDirectories))
            {
                files.Add(file);
            }

            // Parses the scenario file to read the names of the executions it defines; a malformed
            // file surfaces as the engine's own exception.
            var executions = ScenarioEngine.Load(scenarioFilePath).GetExecutionList();

            return new ScenarioDownloadInfo(scenario.Name, guid, scenarioPath, executions.ToList(), files);
        }

        /// <summary>
        /// First step of an update: it deactivates the scenario and returns the project's current
        /// files together with a freshly reserved changeset folder for the new content.
        /// </summary>
        public ScenarioUploadInfo PrepareUpdateScenario(string userID, string guid, ScenarioUpdateType updateType)
        {
            CheckAuthority(userID, guid, ServiceFunction.UpdateScenario, true);

            // ScenarioUpdateType.None gives null before any lookup, so nothing is deactivated or
            // reserved.
            if (updateType == ScenarioUpdateType.None)
            {
                return null;
            }

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                var detail = ServiceUtils.ToScenarioOperationInfo(guid);
                throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Validate Scenario", detail, "PrepareUpdateScenario");
            }

            var deployService = ServiceHelper.GetDeployManagementService();
            var operationInfo = ServiceUtils.ToScenarioOperationInfo(scenario.Name, guid);

            var project = deployService.GetProjectByName(guid);
            if (project == null)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Validate Project", operationInfo, "PrepareUpdateScenario");
            }

            // The current file list is returned to the client so it can work out which files to
            // add, change or delete in DoneUpdateScenario.
            var files = deployService.GetProjectFiles(project.ProjectID);
            var changeset = deployService.GetNewChangesetNumber();
            var path = deployService.GetChangesetFolder(guid, changeset);

            // The scenario stays inactive from here until DoneUpdateScenario or
            // CancelUpdateScenario sets IsActive back to true.
            scenario.IsActive = false;

            if (ServiceUtils.UpdateScenario(scenario) <= 0)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Deactivate Scenario ", operationInfo, "PrepareUpdateScenario");
            }

            return new ScenarioUploadInfo(scenario.Name, guid, null, path, files);
        }

        /// <summary>
        /// Second step of an update: it commits the changes with the caller's comment, appends a
        /// history entry with the given action and changeset index, then reactivates the scenario
        /// and returns the index.
        /// </summary>
        public int DoneUpdateScenario(string userID, string guid, ScenarioUpdateType action, string comment, FileChangeInfo[] files)
        {
            CheckAuthority(userID, guid, ServiceFunction.UpdateScenario, true);

            // With ScenarioUpdateType.None it returns 1 without committing, writing history or
            // changing the active flag.
            if (action == ScenarioUpdateType.None)
            {
                return 1;
            }

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                var detail = ServiceUtils.ToScenarioOperationInfo(guid);
                throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Validate Scenario", detail, "DoneUpdateScenario");
            }

            var deployService = ServiceHelper.GetDeployManagementService();
            var operationInfo = ServiceUtils.ToScenarioOperationInfo(scenario.Name, guid);

            var project = deployService.GetProjectByName(guid);
            if (project == null)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Validate Project", operationInfo, "DoneUpdateScenario");
            }

            // The caller's comment becomes the changeset comment, and the same comment is stored
            // again in the update history below.
            var changeset = new ProjectChangeset(project.ProjectID, userID, comment, DateTime.Now, false, KillType.Normal, string.Empty, SyncParameterOption.None, string.Empty, true);
            var index = deployService.Commit(changeset, files);

            if (index <= 0)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Commit Project", operationInfo, "DoneUpdateScenario");
            }

            var now = DateTime.Now;

            if (ServiceUtils.AddScenarioUpdateHistory(new ScenarioUpdateInfo { GUID = guid, ProjectChangeset = index, UpdateTime = now, Action = action, UserID = userID, Comment = comment }) <= 0)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Add Scenario Update History", operationInfo, "DoneUpdateScenario");
            }

            scenario.LastUpdateTime = now;
            scenario.IsActive = true;

            if (ServiceUtils.UpdateScenario(scenario) <= 0)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Activate Scenario", operationInfo, "DoneUpdateScenario");
            }

            return index;
        }

        /// <summary>
        /// Abandons an update by reactivating the scenario only; nothing is committed and no
        /// history entry is written.
        /// </summary>
        public int CancelUpdateScenario(string userID, string guid)
        {
            CheckAuthority(userID, guid, ServiceFunction.UpdateScenario, true);

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                var detail = ServiceUtils.ToScenarioOperationInfo(guid);
                throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Validate Scenario", detail, "CancelUpdateScenario");
            }

            var deployService = ServiceHelper.GetDeployManagementService();
            var operationInfo = ServiceUtils.ToScenarioOperationInfo(scenario.Name, guid);

            var project = deployService.GetProjectByName(guid);
            if (project == null)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Validate Project", operationInfo, "CancelUpdateScenario");
            }

            scenario.IsActive = true;

            if (ServiceUtils.UpdateScenario(scenario) <= 0)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Activate Scenario", operationInfo, "CancelUpdateScenario");
            }

            return 1;
        }

        /// <summary>
        /// Changes only the description and timestamp, then logs an Edit history entry; no files
        /// are committed, so that entry has no ProjectChangeset value set.
        /// </summary>
        public int EditScenario(string userID, string guid, string description, string comment)
        {
            CheckAuthority(userID, ServiceFunction.UpdateScenario, true);

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                var detail = ServiceUtils.ToScenarioOperationInfo(guid);
                throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Validate Scenario", detail, "EditScenario");
            }

            var operationInfo = ServiceUtils.ToScenarioOperationInfo(scenario.Name, guid);
            var now = DateTime.Now;

            scenario.Description = description;
            scenario.LastUpdateTime = now;

            if (ServiceUtils.UpdateScenario(scenario) <= 0)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Update Scenario", operationInfo, "EditScenario");
            }

            if (ServiceUtils.AddScenarioUpdateHistory(new ScenarioUpdateInfo { GUID = guid, UpdateTime = now, Action = ScenarioUpdateType.Edit, UserID = userID, Comment = comment }) <= 0)
            {
                throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Add Scenario Update History", operationInfo, "EditScenario");
            }

            return 1;
        }

        /// <summary>
        /// Lists every scenario row and keeps only those that pass CheckAnyAuthority for the
        /// caller.
        /// </summary>
        public IEnumerable<ScenarioInfo> GetScenarios(string userID)
        {
            var scenarios = ServiceUtils.GetScenarios();
            var list = new List<ScenarioInfo>();

            foreach (var scenario in scenarios)
            {
                if (!CheckAnyAuthority(userID, scenario.GUID))
                {
                    continue;
                }

                list.Add(scenario);
            }

            return list;
        }

        /// <summary>
        /// Like GetScenarios, but it also keeps only scenarios owned by the caller; a failure while
        /// reading the rows is wrapped with the original exception as its inner exception.
        /// </summary>
        public IEnumerable<ScenarioInfo> GetScenariosByUser(string userID)
        {
            IEnumerable<ScenarioInfo> scenarios = null;

            try
            {
                scenarios = ServiceUtils.GetScenarios();
            }
            catch (Exception ex)
            {
                throw new ServiceOperationFailedException(ServiceFunction.ListScenario, "Get Scenarios", ex, null, "GetScenariosByUser");
            }

            var list = new List<ScenarioInfo>();

            foreach (var scenario in scenarios)
            {
                if (!CheckAnyAuthority(userID, scenario.GUID))
                {
                    continue;
                }

                // String == is an exact ordinal comparison, so owner IDs that differ only in case
                // do not match.
                if (scenario.Owner == userID)
                {
                    list.Add(scenario);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns null when CheckAnyAuthority fails; any exception from the lookup is replaced by
        /// a ServiceOperationFailedException carrying only the GUID, without the inner exception.
        /// </summary>
        public ScenarioInfo GetScenario(string userID, string guid)
        {
            if (!CheckAnyAuthority(userID, guid))
            {
                return null;
            }

            try
            {
                return ServiceUtils.GetScenario(guid);
            }
            catch (Exception)
            {
                var operationInfo = ServiceUtils.ToScenarioOperationInfo(guid);
                throw new ServiceOperationFailedException(ServiceFunction.ListScenario, "Get Scenario", operationInfo, "GetScenario");
            }
        }

        /// <summary>
        /// Returns the scenario's full update history from ServiceUtils; an unknown GUID throws,
        /// and read failures are wrapped with the scenario name and the original exception.
        /// </summary>
        public IEnumerable<ScenarioUpdateInfo> GetScenarioUpdates(string userID, string guid, DateTime from, DateTime to)
        {
            CheckAuthority(userID, guid, ServiceFunction.ListScenarioUpdates, true);

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                var detail = ServiceUtils.ToScenarioOperationInfo(guid);
                throw new ServiceOperationFailedException(ServiceFunction.ListScenarioUpdates, "Get Scenario", detail, "GetScenarioUpdates");
            }

            try
            {
                return ServiceUtils.GetScenarioUpdateHistory(guid);
            }
            catch (Exception ex)
            {
                var operationInfo = ServiceUtils.ToScenarioOperationInfo(scenario.Name, guid);
                throw new ServiceOperationFailedException(ServiceFunction.ListScenarioUpdates, "Get Scenario Updates", ex, operationInfo, "GetScenarioUpdates");
            }
        }

        /// <summary>
        /// Lists the file changes of one project changeset, as stored in the update history by the
        /// Done calls.
        /// </summary>
        public IEnumerable<FileChangeInfo> GetScenarioUpdateDetails(string userID, string guid, int projectChangeset)
        {
            if (!CheckAnyAuthority(userID, guid))
            {
                return null;
            }

            var deployService = ServiceHelper.GetDeployManagementService();

            try
            {
                // ToArray forces the query to run inside the try block, so errors from a lazily
                // evaluated sequence are wrapped here instead of surfacing later during
                // serialization.
                return deployService.GetFileChangeInfosByChangeset(projectChangeset).ToArray();
            }
            catch (Exception ex)
            {
                var operationInfo = ServiceUtils.ToScenarioOperationInfo(guid);
                throw new ServiceOperationFailedException(ServiceFunction.ListScenarioUpdates, "Get Scenario Update Details", ex, operationInfo, "GetScenarioUpdateDetails");
            }
        }

        /// <summary>
        /// Deletes a scenario and everything keyed by its GUID. An unknown GUID returns 1 right
        /// away, so repeating the call is harmless.
        /// </summary>
        public int RemoveScenario(string userID, string guid)
        {
            CheckAuthority(userID, guid, ServiceFunction.RemoveScenario, true);

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                return 1;
            }

            var deployService = ServiceHelper.GetDeployManagementService();
            var operationInfo = ServiceUtils.ToScenarioOperationInfo(scenario.Name, guid);

            var project = deployService.GetProjectByName(guid);
            // A scenario whose project is already gone is still removed; the project is deleted
            // only when one exists.
            if (project != null)
            {
                deployService.RemoveProject(project.ProjectID, true);
            }

            // The counts returned by these removals are not checked, so the method returns 1 once
            // the scenario existed, whether or not each related table had rows.
            ServiceUtils.RemoveScenario(scenario);
            ServiceUtils.RemoveScenarioUpdateHistory(guid);
            ServiceUtils.RemoveScenarioSchedules(guid);
            ServiceUtils.RemoveScenarioExecutionHistories(guid);
            ServiceUtils.RemoveScenarioExectionOptions(guid);
            ServiceUtils.RemoveScenarioExecutionReportEtcValues(guid);
            ServiceUtils.RemoveScenarioExecutionReportFactors(guid);
            ServiceUtils.RemoveScenarioExecutionReportKPIs(guid);
            ServiceUtils.RemoveScenarioExecutionRunHistories(guid);

            return 1;
        }

        /// <summary>
        /// Schedules one run of a named execution. It builds a job carrying the caller's arguments
        /// plus reserved "#" keys, adds a trigger that fires once three seconds later, records both
        /// as deploy changesets and writes a schedule row. It returns the trigger name, which later
        /// identifies this run in the history methods.
        /// </summary>
        public string ExecuteScenario(
            string userID, 
            string guid, 
            string executionName,
            Dictionary<string, object> arguments)
        {
            CheckAuthority(userID, guid, ServiceFunction.ScheduleScenario, true);

            // Uses the public GetScenario, so a scenario hidden by CheckAnyAuthority is reported
            // the same way as a missing one.
            var scenario = GetScenario(userID, guid);
            if (scenario == null)
            {
                var detail = ServiceUtils.ToScenarioOperationInfo(guid);
                throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Validate Scenario", detail, "ExecuteScenario");
            }

            var jobSchedulerService = ServiceHelper.GetJobScheduler();
            var operationInfo = ServiceUtils.ToScenarioOperationInfo(scenario.Name, guid);

            var project = ServiceHelper.GetDeployManagementService().GetProjectByName(guid);
            if (project == null)
            {
                throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Validate Project", operationInfo, "ExecuteScenario");
            }

            string jobName = string.Empty;
            string triggerName = string.Empty;
            JobDefinition jobDefinition = null;

            try
            {
                // The GUID is the base for the job name, and GetUniqueJobName checks it against
                // the job names currently in the scheduler.
                jobName = GetUniqueJobName(guid);
                jobDefinition = new JobDefinition(jobName, guid, "$scenarioWithDB");

                // Add Key-Values to JobDefinition Arguments
                foreach (var kv in arguments)
                {
                    // Caller values are copied first, so the reserved "#" keys assigned below
                    // overwrite any caller value under the same key.
                    jobDefinition.Arguments[kv.Key] = kv.Value;
                }

                // fixing idential plugin path to scenario path(issue) // FUNCSVR21213718
                var scenarioLocationPath = ServiceHelper.GetDeployManagementService().GetProjectFolder(guid);
                // The private path is the "PrivatePath" subfolder of the scenario's project
                // folder.
                var privatePath = System.IO.Path.Combine(scenarioLocationPath, "PrivatePath");
                var scenarioName = $@"{scenario.Name}.vscenario";
                string scenarioFile = Path.Combine(scenarioLocationPath, scenarioName);

                // Only the file name is passed here, with ".vscenario" always appended; the folder
                // travels separately in "#scenario-directory".
                jobDefinition.Arguments["#scenario-file"] = scenario.Name + ".vscenario";

                jobDefinition.Arguments["#execution-name"] = executionName;

                jobDefinition.Arguments["#scenario-private-path"] = privatePath;
                jobDefinition.Arguments["#scenario-directory"] = scenarioLocationPath;

                // The caller's "#host-dir" entry is a flag: true is replaced by the private path,
                // false stays as copied above. A value that is not a bool makes the cast throw,
                // and the catch below reports that as an "Add Job" failure.
                if (arguments.TryGetValue("#host-dir", out var hostDir) && (bool)hostDir)
                {
                    jobDefinition.Arguments["#host-dir"] = privatePath;
                }

                jobDefinition.Arguments["#server-guid"] = guid;

                // A default applies only when the key is absent, null or renders as an empty
                // string. A caller value of "" becomes the GUID, while any non-empty value is
                // kept.
                if (!jobDefinition.Arguments.TryGetValue("#zip.Path", out var zipPath) || zipPath == null || string.IsNullOrEmpty(zipPath.ToString()))
                {
                    jobDefinition.Arguments["#zip.Path"] = guid;
                }

                if (!jobDefinition.Arguments.TryGetValue("#log-dir", out var logDir) || logDir == null || string.IsNullOrEmpty(logDir.ToString()))
                {
                    jobDefinition.Arguments["#log-dir"] = guid;
                }

                jobSchedulerService.AddJob(jobDefinition, false);

                // DB에 저장해줌으로써 Delete시 Delete 가능하게 함.
                var jobchangeSet = jobDefinition.Convert(userID, "Added by AnalyzerService", ChangeAction.None);
                // Exactly one inserted changeset row is required; any other count throws, and the
                // catch below rewraps that exception as an "Add Job" failure.
                if (ServiceHelper.GetDeployManagementService().AddJobChangeset(jobchangeSet) != 1)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Add Job Changeset", null, "ExecuteScenario");
                }
            }
            catch (Exception ex)
            {
                // Every failure in job creation, including argument errors and the changeset
                // check, ends here with the scenario name and GUID attached.
                throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Add Job", ex, operationInfo, "ExecuteScenario");
            }

            // The start time comes from this machine's local clock, not from GetServerTime, and it
            // is also stored as the schedule's ScheduledTime.
            DateTime startTime = DateTime.Now.AddSeconds(3);

            try
            {
                // The trigger name is derived from the unique job name and made unique against the
                // trigger names currently in the scheduler.
                triggerName = GetUniqueTriggerName(jobName);

                // RepeatCount 0 with a zero interval makes this a single firing, which
                // ClassifyTriggerType reports as "OneTime"; it targets the job just added under
                // the same name and GUID.
                var trigger = new SimpleTrigger(
                    triggerName, string.Empty, jobName, guid, startTime, null, 0, TimeSpan.Zero)
                {
                    Priority = 0,
                    FailureJobKey = new GroupedName(string.Empty),
                    TimesTriggered = 0,
                    Enabled = true,
                };

                // The trigger gets its own copy of all job arguments, including the reserved keys
                // set above.
                foreach (var kv in jobDefinition.Arguments)
                {
                    trigger.Arguments.Add(kv.Key, kv.Value);
                }

                // Adds the trigger's own name to its arguments; the schedule row and the execution
                // history records are keyed by this name.
                trigger.Arguments["#server-trigger-name"] = triggerName;

                jobSchedulerService.ScheduleJob(trigger);

                // DB에 저장해줌으로써 Delete시 Delete 가능하게 함.
                var triggerchangeSet = trigger.Convert(userID, "Scheduled by AnalyzerService", ChangeAction.None);
                if (ServiceHelper.GetDeployManagementService().AddTriggerChangeset(triggerchangeSet) != 1)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Add Trigger Changeset", null, "ExecuteScenario");
                }
            }
            catch (Exception ex)
            {
                // If scheduling or its changeset fails, the job is deleted from the scheduler, so
                // no job remains there without a trigger.
                jobSchedulerService.DeleteJob(new GroupedName(jobName));
                throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Schedule Trigger", ex, null, "ExecuteScenario");
            }

            // The schedule row links the execution name and start time to the trigger name;
            // RemoveScenarioExecutionHistory later uses that link to find the trigger name from an
            // execution name and time.
            ServiceUtils.AddScenarioSchedule(new ScenarioScheduleInfo
            {
                Guid = guid,
                TriggerName = triggerName,
                ExecutionName = executionName,
                Owner = userID,
                ScheduledTime = startTime
            });

            return triggerName;
        }

        /// <summary>
        /// Returns a copy of the scenario's schedule rows, or an empty array when GetScenario
        /// yields null.
        /// </summary>
        public ScenarioScheduleInfo[] GetScenarioSchedules(string userID, string guid)
        {
            CheckAnyAuthority(userID, guid);

            if (GetScenario(userID, guid) == null)
            {
                return Array.Empty<ScenarioScheduleInfo>();
            }

            var schedules = ServiceUtils.GetScenarioSchedules(guid);

            var list = new List<ScenarioScheduleInfo>();
            foreach (var schedule in schedules)
            {
                list.Add(schedule);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Maps a trigger to a display type. A SimpleTrigger with no repeats and a zero interval is
        /// "OneTime". A SimpleTrigger whose interval has zero hours, minutes and seconds parts is
        /// "Daily": an interval of one day gives Hours 0, Minutes 0 and Seconds 0. Any other
        /// SimpleTrigger, such as one with a 90-minute interval (Hours 1), is "Simple".
        /// </summary>
        private string ClassifyTriggerType(ITrigger trigger)
        {
            if (trigger is SimpleTrigger)
            {
                var simpleTrigger = trigger as SimpleTrigger;
                if (simpleTrigger.RepeatCount == 0 && simpleTrigger.RepeatInterval == TimeSpan.Zero)
                {
                    return "OneTime";
                }

                if (simpleTrigger.RepeatInterval.Hours == 0)
                {
                    if (simpleTrigger.RepeatInterval.Minutes == 0)
                    {
                        if (simpleTrigger.RepeatInterval.Seconds == 0)
                        {
                            return "Daily";
                        }
                    }
                }

                return "Simple";
            }

            // Other trigger types use their class name with every "Trigger" removed; a class named
            // CalendarIntervalTrigger would give "CalendarInterval".
            return trigger.GetType().Name.Replace("Trigger", string.Empty);
        }

        /// <summary>
        /// Asks the scheduler for the trigger's current state by its key and returns the state as
        /// text.
        /// </summary>
        private string GetTriggerState(ITrigger trigger)
        {
            return ServiceHelper.GetJobScheduler().GetTriggerState(trigger.Key).ToString();
        }

        /// <summary>
        /// Reads all job names the scheduler returns for an empty group filter and lets
        /// ServiceUtils.GetUniqueName pick a name based on baseName against them.
        /// </summary>
        private string GetUniqueJobName(string baseName)
        {
            var names = GetJobNames();
            return ServiceUtils.GetUniqueName(baseName, names);
        }

        private string[] GetJobNames()
        {
            return ServiceHelper.GetJobScheduler().GetJobKeys(string.Empty).Select(x => x.Name).ToArray();
        }

        /// <summary>
        /// Same approach as GetUniqueJobName, but checked against the scheduler's trigger names.
        /// </summary>
        private string GetUniqueTriggerName(string baseName)
        {
            var names = GetTriggerNames();
            return ServiceUtils.GetUniqueName(baseName, names);
        }

        private string[] GetTriggerNames()
        {
            return ServiceHelper.GetJobScheduler().GetTriggerKeys(string.Empty).Select(x => x.Name).ToArray();
        }

        /// <summary>
        /// Builds an argument collection from definitions, where a later definition with an already
        /// seen name overwrites the fields of the earlier entry instead of adding a second one.
        /// </summary>
        private ArgumentInfoCollection GetArgumentInfoCollection(IList<ArgumentDefinition> definitionList)
        {
            var collection = new ArgumentInfoCollection();

            foreach (var definition in definitionList)
            {
                bool toAdd = false;

                Alrizo.Task.Model.ArgumentInfo info = null;

                if (!collection.TryGetValue(definition.Name, out info))
                {
                    info = new Alrizo.Task.Model.ArgumentInfo(definition.Name);
                    toAdd = true;
                }

                info.InitialValue = definition.InitialValue;
                info.Caption = definition.Caption;
                info.Category = definition.Category;
                info.Description = definition.Description;
                info.ValueRange = definition.ValueRange;
                // The definition's type is converted through its string name, so a name that does
                // not exist in Alrizo.Task.Model.ArgumentType makes Enum.Parse throw an
                // ArgumentException.
                info.TypeEnum = (Alrizo.Task.Model.ArgumentType)Enum.Parse(typeof(Alrizo.Task.Model.ArgumentType), Convert.ToString(definition.Type));

                if (toAdd)
                {
                    collection.Add(info);
                }
            }

            return collection;
        }

        /// <summary>
        /// Returns the scenario's execution histories that fall inside [from, to], or null when
        /// CheckAnyAuthority fails.
        /// </summary>
        public IEnumerable<ScenarioExecutionHistory> GetScenarioExecutionHistories(string userID, string guid, DateTime from, DateTime to)
        {
            if (!CheckAnyAuthority(userID, guid))
            {
                return null;
            }

            var histories = ServiceUtils.GetScenarioExecutionHistories(guid, from, to);

            var list = new List<ScenarioExecutionHistory>();

            foreach (var history in histories)
            {
                // DateTime.MinValue and DateTime.MaxValue mean an open bound. Only starts strictly
                // before from or strictly after to are dropped, so a start exactly equal to either
                // bound is kept.
                if (from > DateTime.MinValue && history.StartTime < from)
                {
                    continue;
                }

                if (to < DateTime.MaxValue && history.StartTime > to)
                {
                    continue;
                }

                list.Add(history);
            }

            return list;
        }

        /// <summary>
        /// Returns null when CheckAuthority fails and throws for an unknown scenario; otherwise the
        /// history row is looked up by GUID, trigger name and scheduled time.
        /// </summary>
        public ScenarioExecutionHistory GetScenarioExecutionHistory(string userID, string guid, string triggerName, DateTime scheduledTime)
        {
            if (!CheckAuthority(userID, guid, ServiceFunction.ListScenarioSchedule, true))
            {
                return null;
            }

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                var detail = ServiceUtils.ToScenarioOperationInfo(guid);
                throw new ServiceOperationFailedException(ServiceFunction.ListScenarioSchedule, "Validate Scenario", detail, "GetScenarioExecutionHistory");
            }

            return ServiceUtils.GetScenarioExecutionHistory(guid, triggerName, scheduledTime);
        }

        /// <summary>
        /// Deletes one scheduled run. It returns 0 when CheckAuthority fails, 1 when the scenario
        /// or the schedule is already gone, and otherwise the count from removing the schedule row.
        /// </summary>
        public int RemoveScenarioExecutionHistory(string userID, string guid, string executionName, DateTime scheduledTime)
        {
            if (!CheckAuthority(userID, guid, ServiceFunction.ListScenarioSchedule, true))
            {
                return 0;
            }

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                return 1;
            }

            var operation = ServiceUtils.ToScenarioOperationInfo(scenario.Name, guid);

            // The schedule row is found by execution name and time, and it supplies the trigger
            // name that keys all of the run's result tables.
            var scheduleInfo = ServiceUtils.GetScenarioSchedule(guid, executionName, scheduledTime);
            if (scheduleInfo == null)
            {
                return 1;
            }

            // Result rows are removed first and the schedule row last, so the schedule lookup
            // above still works if the call is repeated after a partial failure.
            ServiceUtils.RemoveScenarioExecutionHistory(guid, scheduleInfo.TriggerName, scheduledTime);
            ServiceUtils.RemoveScenarioExectionOptions(guid, scheduleInfo.TriggerName, scheduledTime);
            ServiceUtils.RemoveScenarioExecutionReportEtcValues(guid, scheduleInfo.TriggerName, scheduledTime);
            ServiceUtils.RemoveScenarioExecutionReportFactors(guid, scheduleInfo.TriggerName, scheduledTime);
            ServiceUtils.RemoveScenarioExecutionReportKPIs(guid, scheduleInfo.TriggerName, scheduledTime);
            ServiceUtils.RemoveScenarioExecutionRunHistories(guid, scheduleInfo.TriggerName, scheduledTime);


            return ServiceUtils.RemoveScenarioSchedule(guid, executionName, scheduledTime);
        }

        /// <summary>
        /// Returns the options recorded for one run, but only after confirming that its execution
        /// history row exists; otherwise it throws.
        /// </summary>
        public IEnumerable<ScenarioExecutionOption> GetScenarioExecutionOptions(string userID, string guid, string triggerName, DateTime scheduledTime)
        {
            if (!CheckAuthority(userID, guid, ServiceFunction.ScheduleScenario, true))
            {
                return null;
            }

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                var detail = ServiceUtils.ToScenarioOperationInfo(guid);
                throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Validate Scenario", detail, "GetScenarioExecutionOptions");
            }

            var operation = ServiceUtils.ToScenarioOperationInfo(scenario.Name, guid);

            if (ServiceUtils.GetScenarioExecutionHistory(guid, triggerName, scheduledTime) == null)
            {
                throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Validate Scenario History", operation, "GetScenarioExecutionOptions");
            }

            // The options are fetched by GUID and scheduled time only; the trigger name serves
            // only the existence check above.
            return ServiceUtils.GetScenarioExecutionOptions(guid, scheduledTime);
        }
        
        /// <summary>
        /// Builds a report table with one row per stored run. It has fixed run columns, then one
        /// double column per factor and per KPI named in the history row, then one text column per
        /// distinct extra property name, and Message as the last column.
        /// </summary>
        public DataTable GetScenarioExecutionReport(string userID, string guid, string triggerName, DateTime scheduledTime)
        {
            if(!CheckAnyAuthority(userID, guid))
            {
                return null;
            }

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                var detail = ServiceUtils.ToScenarioOperationInfo(guid);
                throw new ServiceOperationFailedException(ServiceFunction.ListScenarioSchedule, "Validate Scenario", detail, "GetScenarioExecutionReport");
            }

            var operation = ServiceUtils.ToScenarioOperationInfo(scenario.Name, guid);

            var history = ServiceUtils.GetScenarioExecutionHistory(guid, triggerName, scheduledTime);
            if (history == null)
            {
                throw new ServiceOperationFailedException(ServiceFunction.ListScenarioSchedule, "Scenario History", operation, "GetScenarioExecutionReport");
            }

            var value = new DataTable("Report");
            value.Columns.Add("RunIndex", typeof(int));
            value.Columns.Add("RunName");
            value.Columns.Add("LoopIndex", typeof(int));
            value.Columns.Add("Selected", typeof(bool));
            value.Columns.Add("StartTime", typeof(DateTime));
            value.Columns.Add("EndTime", typeof(DateTime));
            value.Columns.Add("ElapsedTime", typeof(TimeSpan));
            value.Columns.Add("EngineStatus");

            // history.Factors holds the ';'-joined names written by
            // WriteScenarioExectionEndHistory, so "Speed;Load" becomes two double columns. A name
            // that matches an existing column makes Columns.Add throw a DuplicateNameException.
            var factors = StringUtility.SplitToList(history.Factors, ';');
            if (factors != null && factors.Count > 0)
            {
                foreach (var factor in factors)
                {
                    value.Columns.Add(factor, typeof(double));
                }
            }

            var kpis = StringUtility.SplitToList(history.Kpis, ';');
            if (kpis != null && kpis.Count > 0)
            {
                foreach (var kpi in kpis)
                {
                    value.Columns.Add(kpi, typeof(double));
                }
            }

            var runHistories = ServiceUtils.GetScenarioExecutionRunHistories(guid, scheduledTime);
            // Values are keyed by (RunIndex, name). ToDictionary throws an ArgumentException if
            // two stored rows share that pair, for example the same run index in two loops.
            var factorEntries = ServiceUtils.GetScenarioExecutionReportFactors(guid, scheduledTime).ToDictionary(x => Tuple.Create(x.RunIndex, x.FactorName), x => x.Value);
            var kpiEntries = ServiceUtils.GetScenarioExecutionReportKPIs(guid, scheduledTime).ToDictionary(x => Tuple.Create(x.RunIndex, x.KpiName), x => x.Value);

            var etcValueList = ServiceUtils.GetScenarioExecutionReportEtcValues(guid, scheduledTime).ToList();
            var etcValueEntries = etcValueList.ToDictionary(x => Tuple.Create(x.RunIndex, x.Name), x => x.Value);
            // Each distinct extra property name across all runs gets one untyped column, so runs
            // lacking that property leave the cell empty.
            var etcValueKeys = etcValueList.Select(x => x.Name).Distinct().ToList();
            foreach (var key in etcValueKeys)
            {
                value.Columns.Add(key);
            }

            value.Columns.Add("Message");

            // Rows are emitted in ascending RunIndex order, whatever order the stored run
            // histories came back in.
            foreach (var runHistory in runHistories.OrderBy(x => x.RunIndex))
            {
                var row = value.NewRow();

                row["RunIndex"] = runHistory.RunIndex;
                row["RunName"] = runHistory.RunName;
                row["LoopIndex"] = runHistory.LoopIndex;
                row["Selected"] = runHistory.Selected;
                row["StartTime"] = runHistory.StartTime;
                row["EndTime"] = runHistory.EndTime;
                // A run whose end precedes its start, for example start 10:00:05 and end 10:00:02,
                // gets a zero elapsed time instead of a negative one.
                row["ElapsedTime"] = runHistory.EndTime >= runHistory.StartTime ? runHistory.EndTime - runHistory.StartTime : TimeSpan.Zero;
                row["EngineStatus"] = runHistory.EngineState;
                row["Message"] = runHistory.Message;

                // A factor with no stored value for this run leaves the cell as DBNull.
                foreach (var factor in factors)
                {
                    string item;
                    if (factorEntries.TryGetValue(Tuple.Create(runHistory.RunIndex, factor), out item))
                    {
                        // Factor values are stored as strings, and the DataTable converts them to
                        // double on assignment because the column is typed double.
                        row[factor] = item;
                    }
                }

                foreach (var kpi in kpis)
                {
                    double kpiValue;
                    if (kpiEntries.TryGetValue(Tuple.Create(runHistory.RunIndex, kpi), out kpiValue))
                    {
                        row[kpi] = kpiValue;
                    }
                }

                foreach (var key in etcValueKeys)
                {
                    string item;
                    if (etcValueEntries.TryGetValue(Tuple.Create(runHistory.RunIndex, key), out item))
                    {
                        row[key] = item;
                    }
                }

                value.Rows.Add(row);
            }

            return value;
        }

        /// <summary>
        /// Finds the result file for one run in the deploy agent's Results\&lt;GUID&gt; folder,
        /// preferring a .zip or .7z archive. It returns null when CheckAuthority fails and throws
        /// for an unknown scenario or missing history.
        /// </summary>
        public string GetDownloadFileName(string userID, string guid, string triggerName, DateTime scheduledTime)
        {
            if (!CheckAuthority(userID, guid, ServiceFunction.DownloadScenario, true))
            {
                return null;
            }

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                var detail = ServiceUtils.ToScenarioOperationInfo(guid);
                throw new ServiceOperationFailedException(ServiceFunction.DownloadScenario, "Validate Scenario", detail, "GetDownloadFileName");
            }

            var operation = ServiceUtils.ToScenarioOperationInfo(scenario.Name, guid);

            var history = ServiceUtils.GetScenarioExecutionHistory(guid, triggerName, scheduledTime);
            if (history == null)
            {
                throw new ServiceOperationFailedException(ServiceFunction.DownloadScenario, "Validate Scenario History", operation, "GetDownloadFileName");
            }

            var resultBasePath = Path.Combine(Path.Combine(ServiceHelper.GetDeployAgent().GetWorkingDirectory(), "Results"), scenario.GUID);

            // The '*' characters are not DateTime format specifiers, so they pass through
            // literally and wrap the 14-digit timestamp in wildcards; any file whose name contains
            // the scheduled time to the second matches.
            var history_ = scheduledTime.ToString("*yyyyMMddHHmmss*");

            var files =  Directory.GetFiles(resultBasePath, history_);

            foreach (var file in files)
            {
                var extension = Path.GetExtension(file);

                // Extensions are compared case-insensitively, so ".ZIP" and ".7Z" also count as
                // archives.
                if (extension.Equals(".zip",  StringComparison.InvariantCultureIgnoreCase) || extension.Equals(".7z", StringComparison.InvariantCultureIgnoreCase))
                {
                    return file;
                }
            }

            // With no archive among the matches the first match is returned, and with no match at
            // all the result is null.
            return files.FirstOrDefault();
        }

        /// <summary>
        /// Returns the scheduler's job definition for the key in its externalized form, or null
        /// when the scheduler has no such job; an unknown scenario GUID throws.
        /// </summary>
        public Alrizo.Deployment.JobScheduler.JobInfo GetJob(string userID, string guid, GroupedName jobKey)
        {
            CheckAuthority(userID, guid, ServiceFunction.ScheduleScenario, true);

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Validate Scenario", null, "GetJob");
            }

            var job = ServiceHelper.GetJobScheduler().GetJobDefinition(jobKey);
            if (job == null)
            {
                return null;
            }

            return job.ToExternalize();
        }

        public TriggerInfo GetTrigger(string userID, string guid, string triggerName)
        {
            CheckAuthority(userID, guid, ServiceFunction.ScheduleScenario, true);

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Validate Scenario", null, "GetTrigger");
            }

            // Triggers are looked up in the empty group, which matches the empty group
            // ExecuteScenario gives its SimpleTrigger.
            var trigger = ServiceHelper.GetJobScheduler().GetTrigger(new GroupedName(triggerName, ""));
            if (trigger == null)
            {
                return null;
            }

            return trigger.ToExternalize();
        }

        public GroupedName[] GetTriggerNames(string userID, string guid)
        {
            CheckAuthority(userID, guid, ServiceFunction.ScheduleScenario, true);

            var scenario = ServiceUtils.GetScenario(guid);
            if (scenario == null)
            {
                throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Valudate Scenario", null, "GetTriggerNames");
            }

            // The cast selects the string overload of GetTriggerKeys with a null group, unlike the
            // private GetTriggerNames, which passes an empty string.
            return ServiceHelper.GetJobScheduler().GetTriggerKeys((string)null).ToArray();
        }

        /// <summary>
        /// This is the scheduler's clock, which can differ from the local DateTime.Now used for
        /// start times in ExecuteScenario.
        /// </summary>
        public DateTime GetServerTime()
        {
            return ServiceHelper.GetJobScheduler().GetServerTime();
        }

        /// <summary>
        /// Called when a run starts; it inserts the history row that
        /// WriteScenarioExectionEndHistory later completes, keyed by GUID, trigger name and
        /// scheduled time.
        /// </summary>
        public int WriteScenarioExecutionStartHistory(string guid, string triggerName, DateTime scheduledTime, DateTime startTime, string executionName)
        {
            if (ServiceUtils.AddScenarioExecutionHistory(new ScenarioExecutionHistory { Execution = executionName, Guid = guid, TriggerName = triggerName, ScheduledTime = scheduledTime, StartTime = startTime }) <= 0)
            {
                throw new ServiceOperationFailedException(ServiceFunction.WriteDBLog, "Add Scenario Execution History", null, "WriteScenarioExecutionStartHistory");
            }

            return 1;
        }

        /// <summary>
        /// Called when a run ends. It completes the history row and, when the scenario file can be
        /// reloaded from the run's directory, stores the options, per-run results, factors, KPIs
        /// and extra properties that GetScenarioExecutionReport reads back.
        /// </summary>
        public int WriteScenarioExectionEndHistory(string guid, string triggerName, DateTime scheduledTime, DateTime endTime, string executionName, string directory, string exception)
        {
            // A null or empty exception text means success; any other text marks the run "FAIL"
            // and is stored as its error message.
            var succeededEnd = string.IsNullOrEmpty(exception);

            var history = new ScenarioExecutionHistory();
            history.Guid = guid;
            history.TriggerName = triggerName;
            history.ScheduledTime = scheduledTime;
            history.EndTime = endTime;
            history.Execution = executionName;
            history.Result = succeededEnd ? "SUCCESS" : "FAIL";
            history.ErrorMessage = exception;

            IExecution executionInstance = null;
            var scenario = ServiceUtils.GetScenario(guid);
            // Results are read by reloading the scenario file from the directory the run used;
            // when that directory or file is missing, only the basic history fields are updated.
            if (Directory.Exists(directory))
            {
                var scenarioFile = Path.Combine(directory, $"{scenario.Name}.vscenario");
                if (File.Exists(scenarioFile))
                {
                    executionInstance = ScenarioEngine.Load(scenarioFile).GetExecution(executionName);
                }
            }

            if (executionInstance != null)
            {
                history.RunCount = executionInstance.Runs.Count;
                // These ';'-joined name lists are exactly what GetScenarioExecutionReport splits
                // back into its factor and KPI columns.
                history.Factors = string.Join(";", executionInstance.Scenario.Factors.GetItemList());
                history.Kpis = string.Join(";", executionInstance.Scenario.KPIs.GetItemList());
            }

            // The update carries the same GUID, trigger name and scheduled time that the start
            // call wrote, and a non-positive count throws before any result rows are stored.
            if (ServiceUtils.UpdateScenarioExecutionHistory(history) <= 0)
            {
                throw new ServiceOperationFailedException(ServiceFunction.WriteDBLog, "Update Scenario Execution History", null, "WriteScenarioExectionEndHistory");
            }

            if (executionInstance != null)
            {
                var optionDictionary = executionInstance.Option.ToDictionary();
                var options = new List<ScenarioExecutionOption>();

                foreach (var optionItem in optionDictionary)
                {
                    var option = new ScenarioExecutionOption();
                    option.Guid = guid;
                    option.TriggerName = triggerName;
                    option.ScheduledTime = scheduledTime;
                    option.OptionName = optionItem.Key;
                    option.OptionValue = optionItem.Value.ToString();
                    options.Add(option);
                }

                var runHistories = new List<ScenarioExecutionRunHistory>();
                var factors = new List<ScenarioExecutionReportFactor>();
                var kpis = new List<ScenarioExecutionReportKPI>();
                var etcValues = new List<ScenarioExecutionReportEtcValue>();

                foreach (var run in executionInstance.Runs)
                {
                    var runHistory = new ScenarioExecutionRunHistory();
                    runHistory.Guid = guid;
                    runHistory.TriggerName = triggerName;
                    runHistory.ScheduledTime = scheduledTime;
                    runHistory.LoopIndex = run.LoopIndex;
                    runHistory.RunIndex = run.Index;
                    runHistory.RunName = run.Name;
                    // The loop-selection flag is stored as 1 or 0.
                    runHistory.Selected = run.LoopSelected ? 1 : 0;
                    runHistory.StartTime = run.StartTime;
                    runHistory.EndTime = run.EndTime;
                    runHistory.RunState = run.State.ToString();
                    runHistory.EngineState = run.IsSuccess ? "Success" : "Fail";
                    runHistory.Message = run.ErrorLog;

                    runHistories.Add(runHistory);

                    foreach (var factorEntry in run.Factors)
                    {
                        var factor = new ScenarioExecutionReportFactor();
                        factor.Guid = guid;
                        factor.TriggerName = triggerName;
                        factor.ScheduledTime = scheduledTime;
                        factor.LoopIndex = run.LoopIndex;
                        factor.RunIndex = run.Index;
                        factor.FactorName = factorEntry.Key;
                        factor.Value = factorEntry.Value;

                        factors.Add(factor);
                    }

                    foreach (var kpiEntry in run.KPIs)
                    {
                        var kpi = new ScenarioExecutionReportKPI();
                        kpi.Guid = guid;
                        kpi.TriggerName = triggerName;
                        kpi.ScheduledTime = scheduledTime;
                        kpi.LoopIndex = run.LoopIndex;
                        kpi.RunIndex = run.Index;
                        kpi.KpiName = kpiEntry.Key;
                        kpi.Value = kpiEntry.Value;

                        kpis.Add(kpi);
                    }

                    foreach (var propertyEntry in run.Properties)
                    {
                        var etcValue = new ScenarioExecutionReportEtcValue();
                        etcValue.Guid = guid;
                        etcValue.TriggerName = triggerName;
                        etcValue.ScheduledTime = scheduledTime;
                        etcValue.LoopIndex = run.LoopIndex;
                        etcValue.RunIndex = run.Index;
                        etcValue.Name = propertyEntry.Key;
                        // A null property value is stored as a null string, not as the text
                        // "null".
                        etcValue.Value = propertyEntry.Value?.ToString();

                        etcValues.Add(etcValue);
                    }
                }

                var operation = ServiceUtils.ToScenarioOperationInfo(guid);

                // Each insert runs only for a non-empty list; the && short-circuit skips the call,
                // so an execution without options or runs does not hit the non-positive-count
                // failure.
                if (options.Count > 0 && ServiceUtils.AddScenarioExecutionOptions(options) <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Add Options", operation, "WriteScenarioExectionEndHistory");
                }

                if (runHistories.Count > 0 && ServiceUtils.AddScenarioExecutionRunHistory(runHistories) <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Add RunHistories", operation, "WriteScenarioExectionEndHistory");
                }

                if (factors.Count > 0 && ServiceUtils.AddScenarioExecutionReportFactors(factors) <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Add Factors", operation, "WriteScenarioExectionEndHistory");
                }

                if (kpis.Count > 0 && ServiceUtils.AddScenarioExecutionReportKPIs(kpis) <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Add KPIs", operation, "WriteScenarioExectionEndHistory");
                }

                if (etcValues.Count > 0 && ServiceUtils.AddScenarioExecutionReportEtcValue(etcValues) <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Add EtcValues", operation, "WriteScenarioExectionEndHistory");
                }
            }

            return 1;
        }

        /// <summary>
        /// Forwards to the scheduler, which checks the specific firing of the trigger at the given
        /// scheduled time.
        /// </summary>
        public bool IsCurrentlyExecuting(GroupedName triggerKey, DateTime scheduledTime)
        {
            return ServiceHelper.GetJobScheduler().IsCurrentlyExecutingWithTime(triggerKey, scheduledTime);
        }

        public int GetNumJobsCurrentlyExecuting()
        {
            return ServiceHelper.GetJobScheduler().NumJobsCurrentlyExecuting;
        }

        #endregion

        public IEnumerable<PerformanceInfo> GetPerformanceInfosByType(bool isTrigger, DateTime startTime, DateTime endTime)
        {
            return ServiceHelper.GetDeployManagementService().GetPerformanceInfosByType(isTrigger, startTime, endTime);
        }

        #endregion

        #region Privates

        private bool CheckAuthority(string userID, ServiceFunction serviceFunction, bool throwException)
        {
            return true;
        }

        private bool CheckAuthority(string userID, string guid, ServiceFunction serviceFunction, bool throwException)
        {
            return true;
        }

        private bool CheckAnyAuthority(string userID, string guid)
        {
            return true;
        }

        #endregion

        #region IServiceInternal

        /// <summary>
        /// The service counts as started exactly while it holds a host reference.
        /// </summary>
        bool IServiceInternal.IsStarted { get => host != null; }

        /// <summary>
        /// Stores the host, then makes sure the analyzer database model exists for this assembly's
        /// directory, then registers plugin job types. A failure during registration does not stop
        /// startup because of the background retry.
        /// </summary>
        void IServiceInternal.Start(IServiceHost host)
        {
            this.host = host;
            AnalyzerDatabase.EnsureModel(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            TryAddExtendedDefinitions();
        }

        /// <summary>
        /// Stopping only drops the host reference, which also turns Log into a no-op; registered
        /// job types and the helper stay as they are.
        /// </summary>
        void IServiceInternal.Stop()
        {
            if (!((IServiceInternal)this).IsStarted)
            {
                return;
            }

            host = null;
        }

        /// <summary>
        /// Registers the job types that configured plugins provide. The appSettings value
        /// "alrizo.ExtendedJobTypeProvider" is a ';'-separated list of "plugin/Type, Assembly"
        /// entries. Each plugin is loaded into its own temporary AppDomain, asked for its target
        /// definitions, and then unloaded.
        /// </summary>
        private void TryAddExtendedDefinitions()
        {
            if (extendedDefinitionsAdded)
            {
                return;
            }

            var jobScheduler = ServiceHelper.GetJobScheduler();

            try
            {
                var extendedJobTypeProvider = ConfigurationManager.AppSettings["alrizo.ExtendedJobTypeProvider"];

                if (!string.IsNullOrEmpty(extendedJobTypeProvider))
                {
                    // An entry such as "$system/Some.Type, SomeAssembly" names a plugin and a
                    // target. Entries without exactly one '/' or with an empty side are skipped
                    // without error.
                    foreach (var stem in extendedJobTypeProvider.Split(';'))
                    {
                        var parts = stem.Split('/');

                        if (parts.Length == 2)
                        {
                            var pluginName = parts[0];
                            var target = parts[1];

                            if (!string.IsNullOrEmpty(pluginName) && !string.IsNullOrEmpty(target))
                            {
                                loadingPluginName = pluginName;

                                // "$system" loads from the service's own directory; any other
                                // plugin name loads from its folder under the per-user application
                                // data directory, built by GetPluginDirectory.
                                var pluginPath = pluginName.Equals(SystemKey, StringComparison.InvariantCultureIgnoreCase) ? Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) : GetPluginDirectory(pluginName);

                                AppDomainSetup setup = new AppDomainSetup();
                                setup.ApplicationBase = pluginPath;

                                Evidence evidence = AppDomain.CurrentDomain.Evidence;
                                // A separate AppDomain with the plugin folder as its base lets the
                                // plugin's assemblies resolve from there and be released again by
                                // AppDomain.Unload; it reuses the current domain's evidence.
                                AppDomain domain = AppDomain.CreateDomain(pluginName, evidence, setup);

                                try
                                {
                                    // The target must be "TypeName, AssemblyName" with exactly one
                                    // comma; anything else is skipped after the domain has been
                                    // created and unloaded.
                                    var targetParts = target.Split(',');

                                    if (targetParts.Length == 2)
                                    {
                                        var assemblyName = targetParts[1].Trim();
                                        var typeName = targetParts[0].Trim();

                                        // The instance is created in the plugin domain and
                                        // unwrapped across the boundary. A type that cannot be
                                        // cast to ScenarioExecutor throws, and that sends the
                                        // whole pass into the retry path below.
                                        dynamic type = (ScenarioExecutor)domain.CreateInstanceAndUnwrap(assemblyName, typeName);

                                        if (type != null)
                                        {
                                            var definitions = type.GetTargetDefinitions();

                                            if (definitions != null)
                                            {
                                                foreach (var item in definitions)
                                                {
                                                    // Each definition is registered in the scheduler
                                                    // under its title in binary form; a later definition
                                                    // with the same title is passed to the scheduler
                                                    // again under that title.
                                                    jobScheduler.SetJobTypeInfo(item.Title, item.ToBinary());
                                                }
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    loadingPluginName = null;
                                    // Unloading in finally frees the plugin domain even when
                                    // creation or registration threw.
                                    AppDomain.Unload(domain);
                                }
                            }
                        }
                    }
                }

                // Reached only when no entry threw, so a failed pass is retried in full, and
                // entries that had already registered are registered again.
                extendedDefinitionsAdded = true;
            }
            catch
            {
                // On any failure the whole registration is retried on a background task after one
                // minute, repeating each minute until one pass completes.
                System.Threading.Tasks.Task.Run(() =>
                {
                    System.Threading.Thread.Sleep(TimeSpan.FromMinutes(1));
                    TryAddExtendedDefinitions();
                });
            }
        }

        /// <summary>
        /// Builds the folder of a named plugin: the roaming application-data folder, two fixed
        /// vendor subfolders, "Plugins", then the plugin name.
        /// </summary>
        private string GetPluginDirectory(string pluginName)
        {
            return Path.Combine(Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Alrizo"), "ALRIZO WISE"), "Plugins"), pluginName);
        }

        #endregion

        #region Debug

        /// <summary>
        /// Writes to the host's log with an "AnalyzerService:" prefix; messages are dropped while
        /// no host is attached.
        /// </summary>
        private void Log(object value)
        {
            if (host != null)
            {
                host.Log($"{nameof(AnalyzerService)}:" + value);
            }
        }

        #endregion

        #region IConfigurable

        /// <summary>
        /// Assigning a non-null configuration element also logs its full XML, which reaches the log
        /// only if a host is already attached.
        /// </summary>
        XmlElement IConfigurable.Element { get => config; set { config = value; if (config != null) Log(config.OuterXml); } }

        #endregion
    }
}
