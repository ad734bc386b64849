/*
 * Runs a single-instance WCF duplex service that manages scenarios as deploy-management projects,
 * schedules their executions as scheduler jobs and triggers, and stores and reports execution
 * results through ServiceUtils. Uploads and updates happen in steps. Prepare creates or
 * deactivates the records and hands back a changeset folder, the client fills that folder, and
 * then Done commits the files and activates the scenario, or Cancel undoes the change. Login
 * stores each client's callback channel under its user ID, and WriteScenarioExectionEndHistory
 * uses those channels to notify a schedule's owner when an execution ends. Public operations catch
 * every exception, send its text to the calling client's OnException, and return null, -1 or 0.
 * The host must call Start before use, so that the database model exists and plugin job types are
 * registered.
 */
namespace Alrizo.Task.Analyzer.Service
{
    using System;
    using System.Configuration;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.ServiceModel;
    using System.Xml;
    using Alrizo.Common;
    using Alrizo.Collections;
    using Alrizo.Deployment;
    using Alrizo.Deployment.JobScheduler;
    using Alrizo.JobScheduler;
    using Alrizo.Task.DeployManagement;
    using Alrizo.Task.DeployManagement.DataModel;
    using Alrizo.Task.Framework;
    using Alrizo.Task.Model;
    using Alrizo.Text;

    /// <summary>
    /// With a single instance, every client shares the fields below, including the callback
    /// registry. Reentrant lets another call enter while this instance is calling out to a client,
    /// and the registry is also guarded by lockObject.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Reentrant)]
    public class AnalyzerServiceDuplex : IAnalyzerServiceDuplex, IServiceInternal, IConfigurable
    {
        #region Field

        /// <summary>
        /// Created on first access and then reused. It supplies the deploy-management service, the
        /// job scheduler and the deploy agent that the operations call.
        /// </summary>
        internal ServiceHelper ServiceHelper
        {
            get
            {
                if (this.serviceHelper == null)
                {
                    this.serviceHelper = new ServiceHelper();
                }
                return this.serviceHelper;
            }
        }
        private ServiceHelper serviceHelper;

        /// <summary>
        /// Maps a user ID to any number of (callback channel, token) pairs, one for each successful
        /// Login. A user logged in from several clients therefore has several entries. Created on
        /// first access and read or changed only inside lock (lockObject).
        /// </summary>
        internal MultiDictionary<string, Tuple<IAnalyzerServiceCallback, string>> Callbacks
        {
            get
            {
                if (this.callbacks == null)
                {
                    this.callbacks = new MultiDictionary<string, Tuple<IAnalyzerServiceCallback, string>>();
                }
                return this.callbacks;
            }
        }
        private MultiDictionary<string, Tuple<IAnalyzerServiceCallback, string>> callbacks;
        /// <summary>
        /// Guards every read and change of Callbacks in Login, Logout and
        /// WriteScenarioExectionEndHistory.
        /// </summary>
        private object lockObject = new object();

        /// <summary>
        /// Configuration element set through IConfigurable.Element. In this class it is only
        /// written to the log.
        /// </summary>
        private XmlElement config;
        /// <summary>
        /// Set by Start and cleared by Stop. Its being non-null is what IsStarted reports and what
        /// Log checks before writing.
        /// </summary>
        private IServiceHost host;

        /// <summary>
        /// Becomes true only after every configured provider entry has been processed without an
        /// exception. Once it is true, later calls to TryAddExtendedDefinitions return at once.
        /// </summary>
        private bool extendedDefinitionsAdded;

        /// <summary>
        /// Plugin name, compared case-insensitively, that loads a provider from this assembly's own
        /// directory instead of from a per-user plugin folder.
        /// </summary>
        private const string SystemKey = "$system";
        /// <summary>
        /// Holds the plugin name while its provider domain is in use, and is cleared in the finally
        /// block of TryAddExtendedDefinitions.
        /// </summary>
        private string loadingPluginName;

        #endregion

        public AnalyzerServiceDuplex()
        {
        }
        
        /// <summary>
        /// Returns the duplex channel of the client that made the current call. It reads
        /// OperationContext.Current, so it only works while a service operation is running.
        /// </summary>
        private IAnalyzerServiceCallback GetCallback()
        {
            return OperationContext.Current.GetCallbackChannel<IAnalyzerServiceCallback>();
        }

        public void Test()
        {
        }

        /// <summary>
        /// Registers the caller's callback channel under userID, together with the token the client
        /// sent. If the deploy-management Login throws, the error goes to the caller and nothing is
        /// registered. The token is not checked here; it is only used later by Logout to pick which
        /// of the user's channels to drop.
        /// </summary>
        public void Login(string userID, string password, string token)
        {
            try
            {
                this.ServiceHelper.GetDeployManagementService().Login(userID, password);
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return;
            }
            lock (this.lockObject)
            {
                // Same channel that GetCallback returns. Once stored, notifications for schedules
                // owned by userID reach this client.
                var callback = OperationContext.Current.GetCallbackChannel<IAnalyzerServiceCallback>();
                if (callback != null)
                {
                    this.Callbacks.Add(userID, Tuple.Create(callback, token));
                }
            }
        }

        /// <summary>
        /// Removes every registered pair for userID whose token equals the given token, comparing
        /// with ordinal ==. An unknown user or token changes nothing. The work is done only when
        /// the current call has a callback channel.
        /// </summary>
        public void Logout(string userID, string token)
        {
            lock (this.lockObject)
            {
                if (this.GetCallback() != null)
                {
                    if (this.Callbacks.TryGetValue(userID, out var callbacks))
                    {
                        // Iterates a ToArray snapshot, so removing entries from Callbacks does not
                        // change the sequence being looped over.
                        foreach (var callback in callbacks.ToArray())
                        {
                            if (callback.Item2 == token)
                            {
                                this.Callbacks.Remove(userID, callback);
                            }
                        }
                    }
                }
            }
        }

        #region Scenario

        /// <summary>
        /// First step of an upload. A new GUID is used both as the deploy-management project name
        /// and as the scenario key. The method adds the project, reserves a new changeset number,
        /// gets that changeset's folder, then adds an inactive scenario record. It returns the
        /// folder, where the client places its files, and the client then calls DoneUploadScenario
        /// or CancelUploadScenario with the same GUID. Returns null on any failure.
        /// </summary>
        public ScenarioUploadInfo PrepareUploadScenario(string userID, string scenarioName, string description)
        {
            try
            {
                this.CheckAuthority(userID, ServiceFunction.UploadScenario);

                var wsDM = this.ServiceHelper.GetDeployManagementService();

                var guid = Guid.NewGuid().ToString();
                // The project is named by the GUID. The later Done, Cancel, Update and Remove
                // steps find it again with GetProjectByName(guid). A result of 0 or less counts as
                // failure.
                var chk = wsDM.AddProject(new Project(guid, description, string.Empty, string.Empty, string.Empty));
                if (chk <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Add Project");
                }

                // Only reserves a number and its folder. Nothing is committed until
                // DoneUploadScenario calls Commit.
                var newChangeset = wsDM.GetNewChangesetNumber();
                var dirs = wsDM.GetChangesetFolder(guid, newChangeset);

                // IsActive = false marks the scenario as mid-upload. DoneUploadScenario sets it to
                // true after the commit succeeds.
                var retAdd = ServiceUtils.AddScenario(new ScenarioInfo()
                {
                    Name = scenarioName,
                    GUID = guid,
                    Owner = userID,
                    Description = description,
                    LastUpdateTime = DateTime.Now,
                    IsActive = false
                });
                if (retAdd <= 0)
                {
                    var info = ServiceUtils.ToScenarioOperationInfo(scenarioName, guid);
                    throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Add Scenario", info, "PrepareUploadScenario");
                }

                return new ScenarioUploadInfo(scenarioName, guid, description, dirs);
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Completes an upload. It commits the given file list as a changeset commented "First
        /// Upload", writes an Upload history row carrying the new changeset number, then activates
        /// the scenario. It returns the changeset number, which is positive, or -1 if any step
        /// fails. Steps run in this order, so a failure after the commit leaves the changeset
        /// committed while the scenario is still inactive.
        /// </summary>
        public int DoneUploadScenario(string userID, string guid, FileChangeInfo[] files)
        {
            try
            {
                this.CheckAuthority(userID, ServiceFunction.UploadScenario);
                var scn = ServiceUtils.GetScenario(guid);
                if (scn == null)
                {
                    var info = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Validate Scenario", info, "DoneUploadScenario");
                }

                var wsDM = this.ServiceHelper.GetDeployManagementService();

                var operationInfo = ServiceUtils.ToScenarioOperationInfo(scn.Name, guid);
                var project = wsDM.GetProjectByName(guid);
                if (project == null)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Validate Project", operationInfo, "DoneUploadScenario");
                }

                var retChangeset = new ProjectChangeset(project.ProjectID, userID, "First Upload", DateTime.Now);
                // Commit returns the new project changeset number. A value of 0 or less is treated
                // as failure.
                var projChangesetNo = wsDM.Commit(retChangeset, files);
                if (projChangesetNo <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Commit Project", operationInfo, "DoneUploadScenario");
                }

                // One timestamp is used for both the history row and the scenario's
                // LastUpdateTime, so the two records match exactly.
                var now = DateTime.Now;
                var retHistory = ServiceUtils.AddScenarioUpdateHistory(new ScenarioUpdateInfo()
                {
                    GUID = guid,
                    ProjectChangeset = projChangesetNo,
                    UpdateTime = now,
                    Action = ScenarioUpdateType.Upload,
                    UserID = userID,
                    Comment = "First Upload"
                });
                if (retHistory <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Add Scenario Upload History", operationInfo, "DoneUploadScenario");
                }

                scn.LastUpdateTime = now;
                scn.IsActive = true;
                var retUpdate = ServiceUtils.UpdateScenario(scn);
                if (retUpdate <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Activate Scenario", operationInfo, "DoneUploadScenario");
                }

                return projChangesetNo;
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Undoes PrepareUploadScenario. It removes the deploy-management project (passing true to
        /// RemoveProject) and then the scenario record. Each removal must report a positive result.
        /// Returns 1 on success and -1 after reporting an error.
        /// </summary>
        public int CancelUploadScenario(string userID, string guid)
        {
            try
            {
                this.CheckAuthority(userID, ServiceFunction.UploadScenario);

                var scn = ServiceUtils.GetScenario(guid);
                if (scn == null)
                {
                    var info = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Validate Scenario", info, "CancelUploadScenario");
                }

                var wsDM = this.ServiceHelper.GetDeployManagementService();
                var operationInfo = ServiceUtils.ToScenarioOperationInfo(scn.Name, guid);
                var project = wsDM.GetProjectByName(guid);
                if (project == null)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Validate Project", operationInfo, "CancelUploadScenario");
                }

                var chkRemoveProject = wsDM.RemoveProject(project.ProjectID, true);
                if (chkRemoveProject <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Remove Project", operationInfo, "CancelUploadScenario");
                }

                var chkRemoveScn = ServiceUtils.RemoveScenario(scn);
                if (chkRemoveScn <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Remove Scenario", operationInfo, "CancelUploadScenario");
                }
                return 1;
            }
            catch (Exception ex)
            {
                this.GetCallback().OnException(ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Gives the client what it needs to copy a scenario: its project folder, every file under
        /// that folder and the scenario's execution list. If the project folder does not exist, it
        /// returns ScenarioDownloadInfo.Empty rather than null, which lets callers tell "nothing to
        /// download" apart from an error, which returns null.
        /// </summary>
        public ScenarioDownloadInfo PrepareDownloadScenario(string userID, string guid)
        {
            try
            {
                this.CheckAuthority(userID, guid, ServiceFunction.DownloadScenario);
                var dir = this.ServiceHelper.GetDeployManagementService().GetProjectFolder(guid);
                if (!Directory.Exists(dir))
                {
                    return ScenarioDownloadInfo.Empty;
                }

                var info = ServiceUtils.GetScenario(guid);
                if (info == null)
                {
                    var infoString = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.DownloadScenario, "Validate Scenario", infoString, "PrepareDownloadScenario");
                }

                var operationInfo = ServiceUtils.ToScenarioOperationInfo(info.Name, guid);

                var file = Path.Combine(dir, info.Name);
                // The scenario file is the name plus ".vscenario", unless the name already ends
                // with it in any letter case. For example, name "Plant" gives
                // "<dir>\Plant.vscenario", and "Plant.VSCENARIO" is used unchanged.
                if (!file.EndsWith(".vscenario", StringComparison.InvariantCultureIgnoreCase))
                {
                    file += ".vscenario";
                }

                if (!File.Exists(file))
                {
                    throw new ServiceOperationFailedException(ServiceFunction.DownloadScenario, "Validate Scenario File", operationInfo, "PrepareDownloadScenario");
                }

                var allFiles = new List<string>();
                // SearchOption.AllDirectories includes files in subfolders, such as the
                // PrivatePath folder that ExecuteScenario points jobs at.
                foreach (var foundFile in Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories))
                {
                    allFiles.Add(foundFile);
                }

                // Loads the scenario file to read its execution list. A file that fails to load
                // ends in the catch and returns null.
                var scenario = ScenarioEngine.Load(file);
                var execList = scenario.GetExecutionList();
                return new ScenarioDownloadInfo(info.Name, guid, dir, execList.ToList(), allFiles);
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// First step of an update. For ScenarioUpdateType.None it returns null without changing
        /// anything. Otherwise it returns the project's current files and a newly reserved
        /// changeset folder, and deactivates the scenario until DoneUpdateScenario or
        /// CancelUpdateScenario runs. The returned info has a null description.
        /// </summary>
        public ScenarioUploadInfo PrepareUpdateScenario(string userID, string guid, ScenarioUpdateType updateType)
        {
            try
            {
                this.CheckAuthority(userID, guid, ServiceFunction.UpdateScenario);

                if (updateType == ScenarioUpdateType.None)
                {
                    return null;
                }

                var scn = ServiceUtils.GetScenario(guid);
                if (scn == null)
                {
                    var info = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Validate Scenario", info, "PrepareUpdateScenario");
                }

                var wsDM = this.ServiceHelper.GetDeployManagementService();
                var operationInfo = ServiceUtils.ToScenarioOperationInfo(scn.Name, guid);
                var project = wsDM.GetProjectByName(guid);
                if (project == null)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Validate Project", operationInfo, "PrepareUpdateScenario");
                }

                IEnumerable<ProjectFile> files = wsDM.GetProjectFiles(project.ProjectID);
                var newChangeset = wsDM.GetNewChangesetNumber();
                var dirs = wsDM.GetChangesetFolder(guid, newChangeset);

                // Deactivation is the last step, so a failed scenario or project lookup above
                // leaves the scenario active.
                scn.IsActive = false;
                var retUpdate = ServiceUtils.UpdateScenario(scn);
                if (retUpdate <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Deactivate Scenario ", operationInfo, "PrepareUpdateScenario");
                }
                return new ScenarioUploadInfo(scn.Name, guid, null, dirs, files);
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Completes an update. It commits the files with the caller's comment, records a history
        /// row with the given action and changeset number, then reactivates the scenario, returning
        /// the changeset number or -1. With action None it returns 1 at once, so a scenario already
        /// deactivated by PrepareUpdateScenario stays inactive.
        /// </summary>
        public int DoneUpdateScenario(string userID, string guid, ScenarioUpdateType action, string comment, FileChangeInfo[] files)
        {
            try
            {
                this.CheckAuthority(userID, guid, ServiceFunction.UpdateScenario);

                if (action == ScenarioUpdateType.None)
                {
                    return 1;
                }

                var scn = ServiceUtils.GetScenario(guid);
                if (scn == null)
                {
                    var info = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Validate Scenario", info, "DoneUpdateScenario");
                }

                var wsDM = this.ServiceHelper.GetDeployManagementService();

                var operationInfo = ServiceUtils.ToScenarioOperationInfo(scn.Name, guid);
                var project = wsDM.GetProjectByName(guid);
                if (project == null)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Validate Project", operationInfo, "DoneUpdateScenario");
                }

                var retChangeset = new ProjectChangeset(project.ProjectID, userID, comment, DateTime.Now);
                // A value of 0 or less from Commit means no changeset was created, and the method
                // stops before any history is written.
                var projChangesetNo = wsDM.Commit(retChangeset, files);
                if (projChangesetNo <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Commit Project", operationInfo, "DoneUpdateScenario");
                }

                var now = DateTime.Now;
                var retHistory = ServiceUtils.AddScenarioUpdateHistory(new ScenarioUpdateInfo()
                {
                    GUID = guid,
                    ProjectChangeset = projChangesetNo,
                    UpdateTime = now,
                    Action = action,
                    UserID = userID,
                    Comment = comment
                });
                if (retHistory <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Add Scenario Update History", operationInfo, "DoneUpdateScenario");
                }

                scn.LastUpdateTime = now;
                scn.IsActive = true;
                var retUpdate = ServiceUtils.UpdateScenario(scn);
                if (retUpdate <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Activate Scenario", operationInfo, "DoneUpdateScenario");
                }

                return projChangesetNo;
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Ends an update without committing anything. It only sets the scenario active again,
        /// after checking that the scenario and its project exist. The changeset folder reserved by
        /// PrepareUpdateScenario is not touched. Returns 1 or -1.
        /// </summary>
        public int CancelUpdateScenario(string userID, string guid)
        {
            try
            {
                this.CheckAuthority(userID, guid, ServiceFunction.UpdateScenario);

                var scn = ServiceUtils.GetScenario(guid);
                if (scn == null)
                {
                    var info = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Validate Scenario", info, "CancelUpdateScenario");
                }

                var wsDM = this.ServiceHelper.GetDeployManagementService();
                var operationInfo = ServiceUtils.ToScenarioOperationInfo(scn.Name, guid);
                var project = wsDM.GetProjectByName(guid);
                if (project == null)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Validate Project", operationInfo, "CancelUpdateScenario");
                }

                scn.IsActive = true;
                var retUpdate = ServiceUtils.UpdateScenario(scn);
                if (retUpdate <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Activate Scenario", operationInfo, "CancelUpdateScenario");
                }

                return 1;
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Changes only the scenario's description and update time, then records an Edit history
        /// row with the caller's comment. That row has no project changeset, because nothing is
        /// committed. The scenario is saved before the history row, so a history failure still
        /// leaves the new description in place.
        /// </summary>
        public int EditScenario(string userID, string guid, string description, string comment)
        {
            try
            {
                this.CheckAuthority(userID, ServiceFunction.UpdateScenario);

                var scn = ServiceUtils.GetScenario(guid);
                if (scn == null)
                {
                    var info = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Validate Scenario", info, "EditScenario");
                }

                var operationInfo = ServiceUtils.ToScenarioOperationInfo(scn.Name, guid);

                var now = DateTime.Now;
                scn.Description = description;
                scn.LastUpdateTime = now;

                var retUpdateScn = ServiceUtils.UpdateScenario(scn);
                if (retUpdateScn <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UpdateScenario, "Update Scenario", operationInfo, "EditScenario");
                }

                var retHistory = ServiceUtils.AddScenarioUpdateHistory(new ScenarioUpdateInfo
                {
                    GUID = guid,
                    UpdateTime = now,
                    Action = ScenarioUpdateType.Edit,
                    UserID = userID,
                    Comment = comment
                });
                if (retHistory <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.UploadScenario, "Add Scenario Update History", operationInfo, "EditScenario");
                }

                return 1;
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Returns every stored scenario that passes CheckAnyAuthority. That method returns true
        /// for every input, so the list holds all scenarios. Returns null on error.
        /// </summary>
        public IEnumerable<ScenarioInfo> GetScenarios(string userID)
        {
            try
            {
                var tmp = ServiceUtils.GetScenarios();
                var list = new List<ScenarioInfo>();
                foreach (var info in tmp)
                {
                    if (this.CheckAnyAuthority(userID, info.GUID))
                    {
                        list.Add(info);
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Like GetScenarios, but it also requires Owner == userID. That test is an ordinal,
        /// case-sensitive string comparison, so "Ann" and "ann" are different owners.
        /// </summary>
        public IEnumerable<ScenarioInfo> GetScenariosByUser(string userID)
        {
            try
            {
                IEnumerable<ScenarioInfo> scenarios = null;
                try
                {
                    scenarios = ServiceUtils.GetScenarios();
                }
                catch (Exception innerException)
                {
                    // Only the fetch is wrapped with the ListScenario context. Errors raised later
                    // while enumerating reach the outer catch unwrapped.
                    throw new ServiceOperationFailedException(ServiceFunction.ListScenario, "Get Scenarios", innerException, null, "GetScenariosByUser");
                }
                List<ScenarioInfo> list = new List<ScenarioInfo>();
                foreach (var t in scenarios)
                {
                    if (CheckAnyAuthority(userID, t.GUID) && t.Owner == userID)
                    {
                        list.Add(t);
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Returns null in three cases: when authority is refused, when no scenario has this GUID,
        /// and when the lookup fails. Callers cannot tell these cases apart. ExecuteScenario and
        /// GetScenarioSchedules call this method, so a lookup failure there is reported through
        /// OnException here and then reported again as a Validate Scenario failure by the caller.
        /// </summary>
        public ScenarioInfo GetScenario(string userID, string guid)
        {
            try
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
                    string info = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.ListScenario, "Get Scenario", info, "GetScenario");
                }
            }
            catch (Exception ex)
            {
                GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }

        #endregion

        #region Scenario Update

        /// <summary>
        /// Checks that the scenario exists, then returns its stored update history. Lookup failures
        /// are wrapped with the scenario's name and GUID.
        /// </summary>
        public IEnumerable<ScenarioUpdateInfo> GetScenarioUpdates(string userID, string guid, DateTime from, DateTime to)
        {
            try
            {
                CheckAuthority(userID, guid, ServiceFunction.ListScenarioUpdates);
                var scn = ServiceUtils.GetScenario(guid);
                if (scn == null)
                {
                    string infoString = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.ListScenarioUpdates, "Get Scenario", infoString, "GetScenarioUpdates");
                }
                try
                {
                    return ServiceUtils.GetScenarioUpdateHistory(guid);
                }
                catch (Exception innerException)
                {
                    string operationInfo = ServiceUtils.ToScenarioOperationInfo(scn.Name, guid);
                    throw new ServiceOperationFailedException(ServiceFunction.ListScenarioUpdates, "Get Scenario Updates", innerException, operationInfo, "GetScenarioUpdates");
                }
            }
            catch (Exception ex)
            {
                GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Files are looked up by changeset number alone. The GUID is used only for the authority
        /// check and the error text. ToArray forces the lookup to run inside the inner try, so its
        /// failures are wrapped here and do not surface later while the result is being serialized.
        /// </summary>
        public IEnumerable<FileChangeInfo> GetScenarioUpdateDetails(string userID, string guid, int projectChangeset)
        {
            try
            {
                if (!CheckAnyAuthority(userID, guid))
                {
                    return null;
                }
                var wsDM = ServiceHelper.GetDeployManagementService();
                try
                {
                    return wsDM.GetFileChangeInfosByChangeset(projectChangeset).ToArray();
                }
                catch (Exception innerException)
                {
                    string infoString = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.ListScenarioUpdates, "Get Scenario Update Details", innerException, infoString, "GetScenarioUpdateDetails");
                }
            }
            catch (Exception ex)
            {
                GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Deletes a scenario completely. It removes the project, the scenario record and the
        /// update history, in that order, and each must report a positive result or the method
        /// stops there. Schedules, execution histories, options, report values, factors, KPIs and
        /// run histories are then removed without checking their results. Steps already done are
        /// not rolled back when a later step fails. Returns 1 or -1.
        /// </summary>
        public int RemoveScenario(string userID, string guid)
        {
            try
            {
                CheckAuthority(userID, guid, ServiceFunction.RemoveScenario);
                var scn = ServiceUtils.GetScenario(guid);
                if (scn == null)
                {
                    string infoString = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.RemoveScenario, "Get Scenario", infoString, "RemoveScenario");
                }
                var wsDM = ServiceHelper.GetDeployManagementService();
                string operationInfo = ServiceUtils.ToScenarioOperationInfo(scn.Name, guid);
                var project = wsDM.GetProjectByName(guid);
                if (project == null)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.RemoveScenario, "Validate Project", operationInfo, "RemoveScenario");
                }
                var chkRemoveProject = wsDM.RemoveProject(project.ProjectID, true);
                if (chkRemoveProject <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.RemoveScenario, "Remove Project", operationInfo, "RemoveScenario");
                }
                var chkRemoveScn = ServiceUtils.RemoveScenario(scn);
                if (chkRemoveScn <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.RemoveScenario, "Remove Scenario", operationInfo, "RemoveScenario");
                }
                var chkRemoveHistory = ServiceUtils.RemoveScenarioUpdateHistory(guid);
                // This step needs at least one removed history row. Every scenario finished
                // through DoneUploadScenario has its Upload row.
                if (chkRemoveHistory <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.RemoveScenario, "Remove Scenario Update History", operationInfo, "RemoveScenario");
                }

                ServiceUtils.RemoveScenarioSchedules(guid);
                ServiceUtils.RemoveScenarioExecutionHistories(guid);
                ServiceUtils.RemoveScenarioExectionOptions(guid);
                ServiceUtils.RemoveScenarioExecutionReportEtcValues(guid);
                ServiceUtils.RemoveScenarioExecutionReportFactors(guid);
                ServiceUtils.RemoveScenarioExecutionReportKPIs(guid);
                ServiceUtils.RemoveScenarioExecutionRunHistories(guid);
                return 1;
            }
            catch (Exception ex)
            {
                GetCallback()?.OnException(ex.ToString());
                return -1;
            }
        }

        #endregion

        #region Schedule
        /// <summary>
        /// Starts a one-off execution about three seconds from now. It adds a uniquely named job of
        /// type "$scenarioWithDB" for the scenario and records a job changeset. It then schedules a
        /// uniquely named trigger for that job and records a trigger changeset, and finally stores
        /// a scenario schedule row. It returns the trigger name, which identifies this execution to
        /// the history and report methods, or null on failure.
        /// </summary>
        public string ExecuteScenario(string userID, string guid, string executionName, Dictionary<string, object> arguments)
        {
            try
            {
                this.CheckAuthority(userID, guid, ServiceFunction.ScheduleScenario);

                var info = GetScenario(userID, guid);
                if (info == null)
                {
                    var infoString = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Validate Scenario", infoString, "ExecuteScenario");
                }

                var jobScheduler = this.ServiceHelper.GetJobScheduler();
                var operationInfo = ServiceUtils.ToScenarioOperationInfo(info.Name, guid);

                if (this.ServiceHelper.GetDeployManagementService().GetProjectByName(guid) == null)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Validate Project", operationInfo, "ExecuteScenario");
                }

                var jobName = string.Empty;
                var triggerName = string.Empty;

                JobDefinition jobInfo = null;
                try
                {
                    jobName = GetUniqueJobName(guid);

                    jobInfo = new JobDefinition(jobName, guid, "$scenarioWithDB");
                    // Caller arguments are copied first, so the fixed keys set below replace any
                    // caller value of the same name. The exceptions are #zip.Path and #log-dir,
                    // which keep a non-empty caller value. A null arguments dictionary throws here
                    // and is reported as an Add Job failure.
                    foreach (var arg in arguments)
                    {
                        jobInfo.Arguments[arg.Key] = arg.Value;
                    }

                    var scnDir = this.ServiceHelper.GetDeployManagementService().GetProjectFolder(guid);
                    var scnpDir = Path.Combine(scnDir, "PrivatePath");

                    // The extension is always appended here, unlike in PrepareDownloadScenario,
                    // which appends it only when the name lacks it.
                    jobInfo.Arguments["#scenario-file"] = (info.Name + ".vscenario");
                    jobInfo.Arguments["#execution-name"] = executionName;
                    jobInfo.Arguments["#scenario-private-path"] = scnpDir;
                    jobInfo.Arguments["#scenario-directory"] = scnDir;
                    // The caller's #host-dir value must be a boolean. true replaces it with the
                    // scenario's PrivatePath folder. false leaves false in the arguments. Any
                    // non-boolean value throws InvalidCastException, which is reported as an Add
                    // Job failure.
                    if (arguments.TryGetValue("#host-dir", out object hostDir) && (bool)hostDir)
                    {
                        jobInfo.Arguments["#host-dir"] = scnpDir;
                    }

                    jobInfo.Arguments["#server-guid"] = guid;
                    // Defaults to the GUID when the key is missing, null, or converts to an empty
                    // string. For example, a caller value of "" becomes the GUID, while "out" is
                    // kept.
                    if (!jobInfo.Arguments.TryGetValue("#zip.Path", out object zipPath) || zipPath == null || string.IsNullOrEmpty(zipPath.ToString()))
                    {
                        jobInfo.Arguments["#zip.Path"] = guid;
                    }
                    if (!jobInfo.Arguments.TryGetValue("#log-dir", out object logDir) || logDir == null || string.IsNullOrEmpty(logDir.ToString()))
                    {
                        jobInfo.Arguments["#log-dir"] = guid;
                    }

                    jobScheduler.AddJob(jobInfo, false);

                    var jobChangeset = Alrizo.Task.DeployManagement.Extensions.Convert(jobInfo, userID, "Added by AnalyzerService", ChangeAction.Add);
                    // The deploy-management service must return exactly 1. Any other value aborts
                    // the call before a trigger is created.
                    if (this.ServiceHelper.GetDeployManagementService().AddJobChangeset(jobChangeset) != 1)
                    {
                        throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Add Job Changeset");
                    }
                }
                catch (Exception ex)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Add Job", ex, operationInfo, "ExecuteScenario");
                }

                // This same value is stored in the schedule row and given to the trigger.
                // WriteScenarioExectionEndHistory later finds the schedule by trigger name and
                // exact scheduled time, so the two must stay identical.
                var scheduledTime = DateTime.Now.AddSeconds(3);
                try
                {
                    triggerName = GetUniqueTriggerName(jobName);

                    var trigger = new SimpleTrigger(triggerName, string.Empty, jobName, guid, scheduledTime);
                    trigger.Priority = 0;
                    trigger.FailureJobKey = new GroupedName(string.Empty);
                    trigger.TimesTriggered = 0;
                    trigger.Enabled = true;

                    // The trigger carries all of the job's final arguments, plus its own name
                    // under #server-trigger-name.
                    foreach (var arg in jobInfo.Arguments)
                    {
                        trigger.Arguments.Add(arg.Key, arg.Value);
                    }

                    trigger.Arguments["#server-trigger-name"] = triggerName;

                    jobScheduler.ScheduleJob(trigger);

                    // As with the job changeset, anything other than 1 counts as failure.
                    var triggerChangeset = Alrizo.Task.DeployManagement.Extensions.Convert(trigger, userID, "Scheduled by AnalyzerService", ChangeAction.Add);
                    if (this.ServiceHelper.GetDeployManagementService().AddTriggerChangeset(triggerChangeset) != 1)
                    {
                        throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Add Trigger Changeset");
                    }
                }
                catch (Exception ex)
                {
                    // When scheduling fails, the job added above is deleted from the scheduler so
                    // no job is left without a trigger, and the error is rethrown with the
                    // ScheduleScenario context.
                    jobScheduler.DeleteJob(new GroupedName(jobName));
                    throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Schedule Trigger", ex);
                }

                // Runs only after both the job and the trigger succeeded. Its result is not
                // checked. This row is what GetScenarioSchedules lists and what
                // WriteScenarioExectionEndHistory uses to find the owner to notify.
                ServiceUtils.AddScenarioSchedule(new ScenarioScheduleInfo()
                {
                    Guid = guid,
                    TriggerName = triggerName,
                    ExecutionName = executionName,
                    Owner = userID,
                    ScheduledTime = scheduledTime
                });

                return triggerName;
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Lists the scenario's stored schedules, enriched from the live scheduler with type,
        /// state, enabled flag and next fire time. A schedule whose trigger no longer exists in the
        /// scheduler is left out. When the trigger has no next fire time, NextTime keeps whatever
        /// value the stored row had.
        /// </summary>
        public ScenarioScheduleInfo[] GetScenarioSchedules(string userID, string guid)
        {
            try
            {
                this.CheckAnyAuthority(userID, guid);

                if (this.GetScenario(userID, guid) == null)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.ListScenarioSchedule, "Validate Scenario");
                }

                var sch = this.ServiceHelper.GetJobScheduler();

                var scenarioSchedules = ServiceUtils.GetScenarioSchedules(guid);
                List<ScenarioScheduleInfo> list = new List<ScenarioScheduleInfo>();
                foreach (var schedule in scenarioSchedules)
                {
                    var trigger = sch.GetTrigger(new GroupedName(schedule.TriggerName));
                    if (trigger != null)
                    {
                        schedule.Type = ClassifyTriggerType(trigger);
                        schedule.State = GetTriggerState(trigger);
                        schedule.Enabled = trigger.Enabled;
                        var nextTime = trigger.GetNextFireTime();
                        if (nextTime.HasValue)
                        {
                            schedule.NextTime = nextTime.Value;
                        }
                        list.Add(schedule);
                    }
                }
                return list.ToArray();
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Turns a trigger into a display type. A SimpleTrigger with RepeatCount 0 and a zero
        /// interval is "OneTime". "Daily" looks only at the Hours, Minutes and Seconds parts of the
        /// interval: 1 day or 2 days has all three at zero and gives "Daily", while 1 day 2 hours
        /// gives "Simple". Any other trigger type gives its class name with every "Trigger"
        /// removed, so CronTrigger gives "Cron".
        /// </summary>
        private string ClassifyTriggerType(ITrigger trigger)
        {
            if (trigger is SimpleTrigger)
            {
                var simple = trigger as SimpleTrigger;
                if (simple.RepeatCount == 0 && simple.RepeatInterval == TimeSpan.Zero)
                {
                    return "OneTime";
                }
                if (simple.RepeatInterval.Hours == 0 && simple.RepeatInterval.Minutes == 0 && simple.RepeatInterval.Seconds == 0)
                {
                    return "Daily";
                }
                return "Simple";
            }
            return trigger.GetType().Name.Replace("Trigger", string.Empty);
        }

        /// <summary>
        /// Asks the scheduler for the state of the trigger's key and returns the enum value's name.
        /// </summary>
        private string GetTriggerState(ITrigger trigger)
        {
            return ServiceHelper.GetJobScheduler().GetTriggerState(trigger.Key).ToString();
        }

        /// <summary>
        /// Builds a job name from baseName that ServiceUtils.GetUniqueName keeps apart from the
        /// names of the job keys the scheduler returns.
        /// </summary>
        private string GetUniqueJobName(string baseName)
        {
            var existNames = GetJobNames();
            return ServiceUtils.GetUniqueName(baseName, existNames);
        }

        private string[] GetJobNames()
        {
            return ServiceHelper.GetJobScheduler().GetJobKeys(string.Empty).Select(x => x.Name).ToArray();
        }

        /// <summary>
        /// Same as GetUniqueJobName, but checked against the trigger keys.
        /// </summary>
        private string GetUniqueTriggerName(string baseName)
        {
            var existNames = GetTriggerNames();
            return ServiceUtils.GetUniqueName(baseName, existNames);
        }

        private string[] GetTriggerNames()
        {
            return ServiceHelper.GetJobScheduler().GetTriggerKeys(string.Empty).Select(x => x.Name).ToArray();
        }

        /// <summary>
        /// Merges argument definitions by name into one collection. A later definition with an
        /// already seen name overwrites the fields of the existing entry instead of adding a second
        /// one. The type is converted by name: def.Type is turned into a string and parsed as the
        /// model's ArgumentType, so a name missing from that enum makes Enum.Parse throw.
        /// </summary>
        private ArgumentInfoCollection GetArgumentInfoCollection(IList<ArgumentDefinition> definitionList)
        {
            var result = new ArgumentInfoCollection();
            foreach (var def in definitionList)
            {
                bool isNewInfo = false;
                Alrizo.Task.Model.ArgumentInfo info = null;
                if (!result.TryGetValue(def.Name, out info))
                {
                    info = new Alrizo.Task.Model.ArgumentInfo(def.Name);
                    isNewInfo = true;
                }
                info.InitialValue = def.InitialValue;
                info.Caption = def.Caption;
                info.Category = def.Category;
                info.Description = def.Description;
                info.ValueRange = def.ValueRange;
                info.TypeEnum = (Alrizo.Task.Model.ArgumentType)Enum.Parse(typeof(Alrizo.Task.Model.ArgumentType), Convert.ToString(def.Type));
                if (isNewInfo)
                {
                    result.Add(info);
                }
            }
            return result;
        }
        #endregion

        #region Execution Hisotry
        /// <summary>
        /// Fetches the histories with from and to, then filters again on StartTime. Both bounds are
        /// inclusive. Passing DateTime.MinValue for from, or DateTime.MaxValue for to, turns that
        /// bound off. For example, with from = 09:00 and to left at MaxValue, a run starting at
        /// 08:59 is dropped and one starting at 09:00 is kept.
        /// </summary>
        public IEnumerable<ScenarioExecutionHistory> GetScenarioExecutionHistories(string userID, string guid, DateTime from, DateTime to)
        {
            try
            {
                if (!this.CheckAnyAuthority(userID, guid))
                {
                    return null;
                }
                var histories = ServiceUtils.GetScenarioExecutionHistories(guid, from, to);
                var list = new List<ScenarioExecutionHistory>();
                foreach (var each in histories)
                {
                    if (from > DateTime.MinValue && each.StartTime < from)
                    {
                        continue;
                    }
                    if (to < DateTime.MaxValue && each.StartTime > to)
                    {
                        continue;
                    }
                    list.Add(each);
                }

                return list;
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Returns the history row for one execution, identified by trigger name and scheduled
        /// time, or null when there is none. Only a missing scenario is treated as an error.
        /// </summary>
        public ScenarioExecutionHistory GetScenarioExecutionHistory(string userID, string guid, string triggerName, DateTime scheduledTime)
        {
            try
            {
                if (!this.CheckAuthority(userID, guid, ServiceFunction.ListScenarioSchedule))
                {
                    return null;
                }

                var scn = ServiceUtils.GetScenario(guid);
                if (scn == null)
                {
                    string info = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.ListScenarioSchedule, "Validate Scenario", info, "GetScenarioExecutionHistory");
                }

                var h = ServiceUtils.GetScenarioExecutionHistory(guid, triggerName, scheduledTime);

                return h;
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Deletes one execution's records. It finds the schedule by execution name and scheduled
        /// time to learn its trigger name. It then removes the history, options, report values,
        /// factors, KPIs and run histories keyed by that trigger and time, and finally the schedule
        /// itself. The result of the schedule removal is returned. The other removal results are
        /// not checked. Returns 0 on refusal or error.
        /// </summary>
        public int RemoveScenarioExecutionHistory(string userID, string guid, string executionName, DateTime scheduledTime)
        {
            try
            {
                if (!this.CheckAuthority(userID, guid, ServiceFunction.ListScenarioSchedule))
                {
                    return 0;
                }

                var scn = ServiceUtils.GetScenario(guid);
                if (scn == null)
                {
                    string info = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.ListScenarioSchedule, "Validate Scenario", info, "RemoveScenarioExecutionHistory");
                }
                var operationInfo = ServiceUtils.ToScenarioOperationInfo(scn.Name, guid);

                var sch = ServiceUtils.GetScenarioSchedule(guid, executionName, scheduledTime);
                if (sch == null)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.ListScenarioSchedule, "Valudate Scenario Schedule", operationInfo, "RemoveScenarioExecutionHistory");
                }

                ServiceUtils.RemoveScenarioExecutionHistory(guid, sch.TriggerName, scheduledTime);
                ServiceUtils.RemoveScenarioExectionOptions(guid, sch.TriggerName, scheduledTime);
                ServiceUtils.RemoveScenarioExecutionReportEtcValues(guid, sch.TriggerName, scheduledTime);
                ServiceUtils.RemoveScenarioExecutionReportFactors(guid, sch.TriggerName, scheduledTime);
                ServiceUtils.RemoveScenarioExecutionReportKPIs(guid, sch.TriggerName, scheduledTime);
                ServiceUtils.RemoveScenarioExecutionRunHistories(guid, sch.TriggerName, scheduledTime);

                return ServiceUtils.RemoveScenarioSchedule(guid, executionName, scheduledTime);
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Requires a history row for the trigger and time, but then fetches the options by GUID
        /// and scheduled time only.
        /// </summary>
        public IEnumerable<ScenarioExecutionOption> GetScenarioExecutionOptions(string userID, string guid, string triggerName, DateTime scheduledTime)
        {
            try
            {
                if (!this.CheckAuthority(userID, guid, ServiceFunction.ScheduleScenario))
                {
                    return null;
                }

                var scn = ServiceUtils.GetScenario(guid);
                if (scn == null)
                {
                    var info = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Validate Scenario", info, "GetScenarioExecutionOptions");
                }
                var operationInfo = ServiceUtils.ToScenarioOperationInfo(scn.Name, guid);

                var hist = ServiceUtils.GetScenarioExecutionHistory(guid, triggerName, scheduledTime);
                if (hist == null)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Validate Scenario History", operationInfo, "GetScenarioExecutionOptions");
                }

                return ServiceUtils.GetScenarioExecutionOptions(guid, scheduledTime);
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Builds a report table with one row per run, ordered by RunIndex. The columns are the
        /// fixed run columns, then a double column for each factor name and each KPI name listed in
        /// the history row, then a text column for each distinct extra value name, and Message
        /// last. For example, Factors "A;B" and Kpis "K" add columns A, B and K. A run with no
        /// stored value for a column leaves that cell as DBNull.
        /// </summary>
        public DataTable GetScenarioExecutionReport(string userID, string guid, string triggerName, DateTime scheduledTime)
        {
            try
            {
                if (!this.CheckAnyAuthority(userID, guid))
                {
                    return null;
                }

                var scn = ServiceUtils.GetScenario(guid);
                if (scn == null)
                {
                    var info = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.ListScenarioSchedule, "Validate Scenario", info, "GetScenarioExecutionReport");
                }
                var operationInfo = ServiceUtils.ToScenarioOperationInfo(scn.Name, guid);

                var hist = ServiceUtils.GetScenarioExecutionHistory(guid, triggerName, scheduledTime);
                if (hist == null)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.ListScenarioSchedule, "Scenario History", operationInfo, "GetScenarioExecutionReport");
                }

                var report = new DataTable("Report");
                report.Columns.Add("RunIndex", typeof(int));
                report.Columns.Add("RunName");
                report.Columns.Add("LoopIndex", typeof(int));
                report.Columns.Add("Selected", typeof(bool));
                report.Columns.Add("StartTime", typeof(DateTime));
                report.Columns.Add("EndTime", typeof(DateTime));
                report.Columns.Add("ElapsedTime", typeof(TimeSpan));
                report.Columns.Add("EngineStatus");

                // The history row stores names as ';'-joined lists, written by
                // WriteScenarioExectionEndHistory. A name that repeats a fixed column, or appears
                // as both a factor and a KPI, makes Columns.Add throw DuplicateNameException, and
                // the whole call then returns null.
                var factorNames = StringUtility.SplitToList(hist.Factors, ';');
                if (factorNames != null &&
                    factorNames.Count > 0)
                {
                    foreach (var field in factorNames)
                    {
                        report.Columns.Add(field, typeof(double));
                    }
                }

                var kpiNames = StringUtility.SplitToList(hist.Kpis, ';');
                if (kpiNames != null &&
                    kpiNames.Count > 0)
                {
                    foreach (var field in kpiNames)
                    {
                        report.Columns.Add(field, typeof(double));
                    }
                }

                var runs = ServiceUtils.GetScenarioExecutionRunHistories(guid, scheduledTime);
                // The lookups are keyed by (RunIndex, name). LoopIndex is not part of the key, so
                // two stored values with the same run index and name make ToDictionary throw, and
                // the report is not built.
                var factors = ServiceUtils.GetScenarioExecutionReportFactors(guid, scheduledTime).ToDictionary(x => Tuple.Create(x.RunIndex, x.FactorName), x => x.Value);
                var kpis = ServiceUtils.GetScenarioExecutionReportKPIs(guid, scheduledTime).ToDictionary(x => Tuple.Create(x.RunIndex, x.KpiName), x => x.Value);
                var etcValueList = ServiceUtils.GetScenarioExecutionReportEtcValues(guid, scheduledTime).ToList();
                var etcValues = etcValueList.ToDictionary(x => Tuple.Create(x.RunIndex, x.Name), x => x.Value);
                // Extra-value columns follow the order in which each name first appears in the
                // stored list.
                var etcValueNames = etcValueList.Select(x => x.Name).Distinct().ToList();

                foreach (var etcname in etcValueNames)
                {
                    report.Columns.Add(etcname);
                }

                // Added after all dynamic columns, so Message is always the last column.
                report.Columns.Add("Message");

                foreach (var run in runs.OrderBy(x => x.RunIndex))
                {
                    var row = report.NewRow();
                    row["RunIndex"] = run.RunIndex;
                    row["RunName"] = run.RunName;
                    row["LoopIndex"] = run.LoopIndex;
                    row["Selected"] = run.Selected;
                    row["StartTime"] = run.StartTime;
                    row["EndTime"] = run.EndTime;
                    // Negative durations become zero. For example, a run with start 10:00:05 and
                    // end 10:00:00 reports 00:00:00.
                    row["ElapsedTime"] = run.EndTime >= run.StartTime ? (run.EndTime - run.StartTime) : TimeSpan.Zero;
                    row["EngineStatus"] = run.EngineState;
                    row["Message"] = run.Message;

                    foreach (var factorName in factorNames)
                    {
                        // The factor values are read as strings and written into the double
                        // columns added above.
                        if (factors.TryGetValue(Tuple.Create(run.RunIndex, factorName), out string value))
                        {
                            row[factorName] = value;
                        }
                    }

                    foreach (var kpiName in kpiNames)
                    {
                        if (kpis.TryGetValue(Tuple.Create(run.RunIndex, kpiName), out var value))
                        {
                            row[kpiName] = value;
                        }
                    }

                    foreach (var etcname in etcValueNames)
                    {
                        if (etcValues.TryGetValue(Tuple.Create(run.RunIndex, etcname), out var value))
                        {
                            row[etcname] = value;
                        }
                    }
                    report.Rows.Add(row);
                }

                return report;
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Finds the result archive for one execution in &lt;working
        /// directory&gt;\Results\&lt;scenario GUID&gt;. The file name must contain the scheduled
        /// time formatted as yyyyMMddHHmmss. A .zip or .7z match, in any letter case, is preferred,
        /// and otherwise the first match is returned. Returns null when there is no match. A
        /// missing folder makes Directory.GetFiles throw, which is reported, and null is returned.
        /// </summary>
        public string GetDownloadFileName(string userID, string guid, string triggerName, DateTime scheduledTime)
        {
            try
            {
                if (!this.CheckAuthority(userID, guid, ServiceFunction.DownloadScenario))
                {
                    return null;
                }

                var scn = ServiceUtils.GetScenario(guid);
                if (scn == null)
                {
                    var info = ServiceUtils.ToScenarioOperationInfo(guid);
                    throw new ServiceOperationFailedException(ServiceFunction.DownloadScenario, "Validate Scenario", info, "GetDownloadFileName");
                }
                var operationInfo = ServiceUtils.ToScenarioOperationInfo(scn.Name, guid);

                var hist = ServiceUtils.GetScenarioExecutionHistory(guid, triggerName, scheduledTime);
                if (hist == null)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.DownloadScenario, "Validate Scenario History", operationInfo, "GetDownloadFileName");
                }

                var retDir = ServiceHelper.GetDeployAgent().GetWorkingDirectory();
                var zipDir = Path.Combine(Path.Combine(retDir, "Results"), scn.GUID);
                // In a custom format string '*' is copied as is, so this yields a file pattern of
                // the form *<14 digits>*.
                var zipTimestamp = scheduledTime.ToString("*yyyyMMddHHmmss*");

                var zipPaths = Directory.GetFiles(zipDir, zipTimestamp);
                foreach (var zipPath in zipPaths)
                {
                    var ext = Path.GetExtension(zipPath);
                    if (ext.Equals(".zip", StringComparison.InvariantCultureIgnoreCase) ||
                        ext.Equals(".7z", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return zipPath;
                    }
                }

                return zipPaths.FirstOrDefault();
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Returns the scheduler's job definition for jobKey in externalized form, or null when the
        /// scheduler has none. The GUID is used only for the authority check and the existence
        /// check.
        /// </summary>
        public JobInfo GetJob(string userID, string guid, GroupedName jobKey)
        {
            try
            {
                CheckAuthority(userID, guid, ServiceFunction.ScheduleScenario);
                if (ServiceUtils.GetScenario(guid) == null)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Validate Scenario");
                }
                var jobInfo = ServiceHelper.GetJobScheduler().GetJobDefinition(jobKey);
                return jobInfo?.ToExternalize();
            }
            catch (Exception ex)
            {
                GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// Same pattern as GetJob. The trigger is looked up by name alone and returned
        /// externalized, or null.
        /// </summary>
        public TriggerInfo GetTrigger(string userID, string guid, string triggerName)
        {
            try
            {
                CheckAuthority(userID, guid, ServiceFunction.ScheduleScenario);
                if (ServiceUtils.GetScenario(guid) == null)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Validate Scenario");
                }
                var trigger = ServiceHelper.GetJobScheduler().GetTrigger(new GroupedName(triggerName));
                return trigger?.ToExternalize();
            }
            catch (Exception ex)
            {
                GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// The GUID is only checked for existence. The keys returned are whatever the scheduler
        /// gives for a null group, not just this scenario's triggers.
        /// </summary>
        public GroupedName[] GetTriggerNames(string userID, string guid)
        {
            try
            {
                CheckAuthority(userID, guid, ServiceFunction.ScheduleScenario);
                if (ServiceUtils.GetScenario(guid) == null)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Valudate Scenario");
                }
                return ServiceHelper.GetJobScheduler().GetTriggerKeys((string)null).ToArray();
            }
            catch (Exception ex)
            {
                GetCallback()?.OnException(ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// Inserts the start row of an execution history. WriteScenarioExectionEndHistory later
        /// updates it using the same GUID, trigger name and scheduled time. Returns 1, or -1 after
        /// reporting. No authority check is made.
        /// </summary>
        public int WriteScenarioExecutionStartHistory(string guid, string triggerName, DateTime scheduledTime, DateTime startTime)
        {
            try
            {
                var retAdd = ServiceUtils.AddScenarioExecutionHistory(new ScenarioExecutionHistory
                {
                    Guid = guid,
                    TriggerName = triggerName,
                    ScheduledTime = scheduledTime,
                    StartTime = startTime
                });
                if (retAdd <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.WriteDBLog, "Add Scenario Execution History");
                }
                return 1;
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Completes an execution history. It marks the result SUCCESS when exception is null or
        /// empty and FAIL otherwise. When the scenario file exists in directory, it reloads the
        /// file to read the named execution, which supplies the run count, the factor and KPI
        /// names, and the per-run option, factor, KPI and extra-value rows. Finally it notifies
        /// every registered channel of the schedule's owner. Returns 1 or -1.
        /// </summary>
        public int WriteScenarioExectionEndHistory(
            string guid,
            string triggerName,
            DateTime scheduledTime,
            DateTime endTime,
            string executionName,
            string directory,
            string exception)
        {
            try
            {
                bool successed = string.IsNullOrEmpty(exception);

                var execHistory = new ScenarioExecutionHistory();
                execHistory.Guid = guid;
                execHistory.TriggerName = triggerName;
                execHistory.ScheduledTime = scheduledTime;
                execHistory.EndTime = endTime;
                execHistory.Execution = executionName;
                execHistory.Result = (successed ? "SUCCESS" : "FAIL");
                execHistory.ErrorMessage = exception;

                IExecution execution = null;
                var scn = ServiceUtils.GetScenario(guid);
                // When directory or the scenario file is missing, execution stays null. Only the
                // base history update below is then written, with no run count, names or detail
                // rows.
                if (Directory.Exists(directory))
                {
                    var figDir = Path.Combine(directory, scn.Name + ".vscenario");
                    if (File.Exists(figDir))
                    {
                        execution = ScenarioEngine.Load(figDir).GetExecution(executionName);
                    }
                }

                if (execution != null)
                {
                    execHistory.RunCount = execution.Runs.Count;
                    // Names are joined with ';', the separator GetScenarioExecutionReport splits
                    // on.
                    execHistory.Factors = string.Join(";", execution.Scenario.Factors.GetItemList());
                    execHistory.Kpis = string.Join(";", execution.Scenario.KPIs.GetItemList());
                }

                var retUpdate = ServiceUtils.UpdateScenarioExecutionHistory(execHistory);
                if (retUpdate <= 0)
                {
                    throw new ServiceOperationFailedException(ServiceFunction.WriteDBLog, "Update Scenario Execution History");
                }

                // Detail rows are built in memory first. Each kind is then inserted as one batch,
                // only when it is non-empty, and each batch must report a positive result.
                if (execution != null)
                {
                    var optionDict = execution.Option.ToDictionary();
                    var optionList = new List<ScenarioExecutionOption>();
                    foreach (var kv in optionDict)
                    {
                        var optInfo = new ScenarioExecutionOption();
                        optInfo.Guid = guid;
                        optInfo.TriggerName = triggerName;
                        optInfo.ScheduledTime = scheduledTime;
                        optInfo.OptionName = kv.Key;
                        optInfo.OptionValue = kv.Value.ToString();
                        optionList.Add(optInfo);
                    }

                    var runHists = new List<ScenarioExecutionRunHistory>();
                    var factors = new List<ScenarioExecutionReportFactor>();
                    var kpis = new List<ScenarioExecutionReportKPI>();
                    var etcValues = new List<ScenarioExecutionReportEtcValue>();

                    foreach (var run in execution.Runs)
                    {
                        var runHist = new ScenarioExecutionRunHistory();
                        runHist.Guid = guid;
                        runHist.TriggerName = triggerName;
                        runHist.ScheduledTime = scheduledTime;

                        runHist.LoopIndex = run.LoopIndex;
                        runHist.RunIndex = run.Index;
                        runHist.RunName = run.Name;
                        // The boolean is stored as 1 or 0.
                        runHist.Selected = run.LoopSelected ? 1 : 0;
                        runHist.StartTime = run.StartTime;
                        runHist.EndTime = run.EndTime;
                        runHist.RunState = run.State.ToString();
                        // Derived from IsSuccess only. The run's own State is stored separately in
                        // RunState.
                        runHist.EngineState = run.IsSuccess ? "Success" : "Fail";
                        runHist.Message = run.ErrorLog;

                        runHists.Add(runHist);

                        foreach (var factor in run.Factors)
                        {
                            var f = new ScenarioExecutionReportFactor();
                            f.Guid = guid;
                            f.TriggerName = triggerName;
                            f.ScheduledTime = scheduledTime;
                            f.LoopIndex = run.LoopIndex;
                            f.RunIndex = run.Index;
                            f.FactorName = factor.Key;
                            f.Value = factor.Value;
                            factors.Add(f);
                        }
                        foreach (var kpi in run.KPIs)
                        {
                            var k = new ScenarioExecutionReportKPI();
                            k.Guid = guid;
                            k.TriggerName = triggerName;
                            k.ScheduledTime = scheduledTime;
                            k.LoopIndex = run.LoopIndex;
                            k.RunIndex = run.Index;
                            k.KpiName = kpi.Key;
                            k.Value = kpi.Value;
                            kpis.Add(k);
                        }
                        foreach (var etc in run.Properties)
                        {
                            var new_etc = new ScenarioExecutionReportEtcValue();
                            new_etc.Guid = guid;
                            new_etc.TriggerName = triggerName;
                            new_etc.ScheduledTime = scheduledTime;
                            new_etc.LoopIndex = run.LoopIndex;
                            new_etc.RunIndex = run.Index;
                            new_etc.Name = etc.Key;
                            // A null property value is stored as null instead of throwing.
                            new_etc.Value = etc.Value?.ToString();
                            etcValues.Add(new_etc);
                        }
                    }

                    var info = ServiceUtils.ToScenarioOperationInfo(guid);
                    if (optionList.Count > 0)
                    {
                        if (ServiceUtils.AddScenarioExecutionOptions(optionList) <= 0)
                        {
                            throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Add Options", info, "WriteScenarioExectionEndHistory");
                        }
                    }
                    if (runHists.Count > 0)
                    {
                        if (ServiceUtils.AddScenarioExecutionRunHistory(runHists) <= 0)
                        {
                            throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Add RunHistories", info, "WriteScenarioExectionEndHistory");
                        }
                    }
                    if (factors.Count > 0)
                    {
                        if (ServiceUtils.AddScenarioExecutionReportFactors(factors) <= 0)
                        {
                            throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Add Factors", info, "WriteScenarioExectionEndHistory");
                        }
                    }
                    if (kpis.Count > 0)
                    {
                        if (ServiceUtils.AddScenarioExecutionReportKPIs(kpis) <= 0)
                        {
                            throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Add KPIs", info, "WriteScenarioExectionEndHistory");
                        }
                    }
                    if (etcValues.Count > 0)
                    {
                        if (ServiceUtils.AddScenarioExecutionReportEtcValue(etcValues) <= 0)
                        {
                            throw new ServiceOperationFailedException(ServiceFunction.ScheduleScenario, "Add EtcValues", info, "WriteScenarioExectionEndHistory");
                        }
                    }
                }

                // Finds the schedule row written by ExecuteScenario by trigger name and exact
                // scheduled time. Without a match, no one is notified.
                var scenarioSchedule = ServiceUtils.GetScenarioSchedules(guid).FirstOrDefault(x => x.TriggerName == triggerName && x.ScheduledTime == scheduledTime);
                if (scenarioSchedule != null)
                {
                    lock (this.lockObject)
                    {
                        ICollection<Tuple<IAnalyzerServiceCallback, string>> collection = null;
                        if (this.Callbacks.TryGetValue(scenarioSchedule.Owner, out collection) && collection != null)
                        {
                            // Works on a snapshot so that failing channels can be removed while
                            // looping. Each Notify runs on its own, and a channel that throws,
                            // such as one from a closed client, is removed from the registry so
                            // later notifications skip it.
                            var pairs = collection.ToArray();
                            for (int i = 0; i < pairs.Length; i++)
                            {
                                var callback = pairs[i];
                                try
                                {
                                    callback.Item1.Notify(guid, scn.Name, executionName, scheduledTime, endTime);
                                }
                                catch (Exception)
                                {
                                    this.Callbacks.Remove(scenarioSchedule.Owner, callback);
                                }
                            }
                        }
                    }
                }

                return 1;
            }
            catch (Exception ex)
            {
                this.GetCallback()?.OnException(ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Passes the query straight to the scheduler. There is no try/catch, so a scheduler
        /// exception reaches the caller as a fault instead of through OnException.
        /// </summary>
        public bool IsCurrentlyExecuting(GroupedName triggerKey, DateTime scheduledTime)
        {
            return this.ServiceHelper.GetJobScheduler().IsCurrentlyExecutingWithTime(triggerKey, scheduledTime);
        }

        /// <summary>
        /// Returns true whatever the arguments. Every caller's check therefore passes, and branches
        /// that return null or 0 on a false result are never taken.
        /// </summary>
        private bool CheckAuthority(string userID, ServiceFunction serviceFunction, bool throwException = true)
        {
            return true;
        }

        /// <summary>
        /// Returns true whatever the arguments, like the overload above.
        /// </summary>
        private bool CheckAuthority(string userID, string guid, ServiceFunction serviceFunction, bool throwException = true)
        {
            return true;
        }

        /// <summary>
        /// Returns true whatever the arguments. This is why GetScenarios and similar filters keep
        /// every scenario.
        /// </summary>
        private bool CheckAnyAuthority(string userID, string guid)
        {
            return true;
        }

        #region IServiceInternal
        /// <summary>
        /// The service counts as started exactly while a host is set.
        /// </summary>
        bool IServiceInternal.IsStarted => this.host != null;

        /// <summary>
        /// Stores the host, makes sure the database model exists in the directory of the executing
        /// assembly, then registers plugin job types. If registration throws,
        /// TryAddExtendedDefinitions schedules its own background retry, so Start still returns.
        /// </summary>
        void IServiceInternal.Start(IServiceHost host)
        {
            this.host = host;
            AnalyzerDatabase.EnsureModel(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            this.TryAddExtendedDefinitions();
        }

        /// <summary>
        /// Only clears the host. Registered callbacks and job types registered with the scheduler
        /// are left as they are. Calling it when not started does nothing.
        /// </summary>
        void IServiceInternal.Stop()
        {
            if (!((IServiceInternal)this).IsStarted)
            {
                return;
            }
            this.host = null;
        }

        #endregion
        #region Extended JobScheduler

        /// <summary>
        /// Reads the extended job-type provider app setting, a ';'-separated list of "plugin/Type,
        /// Assembly" entries, for example "$system/Ns.Provider, Asm". Each valid entry gets a
        /// separate AppDomain based on the plugin's directory. The provider is created in that
        /// domain, its target definitions are registered with the scheduler by title in binary
        /// form, and the domain is unloaded. Entries without exactly two '/' parts, with an empty
        /// part, or without exactly two ',' parts are skipped.
        /// </summary>
        private void TryAddExtendedDefinitions()
        {
            if (this.extendedDefinitionsAdded)
            {
                return;
            }

            var scheduler = this.ServiceHelper.GetJobScheduler();
            try
            {
                var providerInfoSet = ConfigurationManager.AppSettings["alrizo.ExtendedJobTypeProvider"];
                if (!string.IsNullOrEmpty(providerInfoSet))
                {
                    var defs = providerInfoSet.Split(';');
                    foreach (var each in defs)
                    {
                        var def = each.Split('/');
                        if (def.Length == 2)
                        {
                            var pluginName = def[0];
                            var info = def[1];
                            if (!string.IsNullOrEmpty(pluginName) && !string.IsNullOrEmpty(info))
                            {
                                this.loadingPluginName = pluginName;

                                string execPath = Assembly.GetExecutingAssembly().Location;
                                string defaultDir = string.Empty;
                                if (pluginName.Equals(SystemKey, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    defaultDir = Path.GetDirectoryName(execPath);
                                }
                                else
                                {
                                    // Any plugin name other than $system is resolved to a folder
                                    // under the user's application-data directory.
                                    defaultDir = this.GetPluginDirectory(pluginName);
                                }

                                var setup = new AppDomainSetup
                                {
                                    ApplicationBase = defaultDir
                                };
                                
                                var evidence = AppDomain.CurrentDomain.Evidence;
                                // Each plugin gets its own domain named after the plugin, using
                                // the current domain's evidence. The domain is unloaded in the
                                // finally block below whether loading succeeds or fails.
                                AppDomain domain = AppDomain.CreateDomain(pluginName, evidence, setup);
                                var splits = info.Split(',');
                                if (splits.Length == 2)
                                {
                                    var assemblyName = splits[1].Trim();
                                    var typeName = splits[0].Trim();

                                    try
                                    {
                                        // Creates the provider inside the plugin domain by
                                        // assembly and type name, then calls it through dynamic.
                                        // The definitions are read and converted to binary before
                                        // the domain is unloaded.
                                        dynamic provider = (ScenarioExecutor)domain.CreateInstanceAndUnwrap(assemblyName, typeName);
                                        if (provider != null)
                                        {
                                            var list = provider.GetTargetDefinitions();
                                            if (list != null)
                                            {
                                                foreach (var jobDef in list)
                                                {
                                                    scheduler.SetJobTypeInfo(jobDef.Title, jobDef.ToBinary());
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        throw;
                                    }
                                    finally
                                    {
                                        // Runs on every path. It clears the plugin name and
                                        // unloads the domain, even when the provider failed and
                                        // the exception is passing up to the retry handler.
                                        this.loadingPluginName = null;
                                        AppDomain.Unload(domain);
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached only when every entry finished without an exception. An empty or missing
                // setting also counts as finished.
                this.extendedDefinitionsAdded = true;
            }
            catch
            {
                // On any failure the flag stays false and a thread-pool task calls this method
                // again after one minute. That call can schedule another retry, so attempts repeat
                // every minute until one completes. Definitions from entries processed before the
                // failure are registered again on each retry.
                System.Threading.Tasks.Task.Run(() =>
                {
                    System.Threading.Thread.Sleep(TimeSpan.FromMinutes(1));
                    this.TryAddExtendedDefinitions();
                });
            }
        }

        /// <summary>
        /// Builds &lt;application data&gt;\&lt;two fixed folders&gt;\Plugins\&lt;pluginName&gt;.
        /// The plugin name is used as given, with no check that the folder exists.
        /// </summary>
        private string GetPluginDirectory(string pluginName)
        {
            var root = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return Path.Combine(Path.Combine(Path.Combine(Path.Combine(root, "Alrizo"), "ALRIZO WISE"), "Plugins"), pluginName);
        }

        #endregion

        /// <summary>
        /// Writes to the host log with the prefix "AnalyzerService:". When no host is set, the
        /// message is dropped.
        /// </summary>
        private void Log(object value)
        {
            if (this.host != null)
            {
                this.host.Log("AnalyzerService:" + value);
            }
        }

        /// <summary>
        /// The setter logs the element's full XML when it is not null. Because Log needs a host,
        /// setting it before Start stores the element without logging it.
        /// </summary>
        XmlElement IConfigurable.Element
        {
            get
            {
                return this.config;
            }
            set
            {
                this.config = value;
                if (this.config != null)
                {
                    this.Log(this.config.OuterXml);
                }
            }
        }
    }
}
