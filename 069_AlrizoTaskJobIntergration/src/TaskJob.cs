/*
 * Runs a framework task as a scheduled job. Execute copies trigger and scheduling data into two
 * argument dictionaries and, when asked to, prepares a per-run folder under Execution by copying
 * the project's model folder. It then creates the task context, initialises and runs the task,
 * writes start and end records through DBLogger, and turns any failure into JobExecutionException.
 * Interrupt reads the context that Execute stored and sets a flag; while that flag is set,
 * exceptions raised by stopping the task are ignored. A marker file in a run folder shows that the
 * folder is in use: it is created when the folder is prepared and deleted after a successful run.
 */
using Microsoft.Extensions.Logging;
using Alrizo.Common;
using Alrizo.IO;
using Alrizo.Task.Framework;
using Alrizo.Task.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using I = Alrizo.JobScheduler;

namespace Alrizo.Task.JobIntergration
{
    /// <summary>
    /// The logger and the scheduler context are not serialised, so after deserialisation they are
    /// null until Execute runs again. That is why every logger call uses ?.
    /// </summary>
    [Serializable]
    internal class TaskJob : Disposable, I.IJob
    {
        [NonSerialized]
        private ILogger _logger;

        /// <summary>
        /// Both are given by the public constructor. The task is disposed together with this job.
        /// </summary>
        private ITaskService service;
        private ITask task;
        /// <summary>
        /// Set by Interrupt. GetException and the catch in Execute read it to treat errors raised
        /// while stopping as no failure.
        /// </summary>
        private bool _interrupt;
        [NonSerialized]
        private I.IJobExecutionContext _context;

        /// <summary>
        /// Chosen by GetExcuteType from argument flags; it decides how GetExecuteDirectory picks
        /// the run folder.
        /// </summary>
        private enum ExcuteType
        {
            General,
            DbToFile,
            FileToDB,
            ResultOverWirte
        }

        /// <summary>
        /// IsRunningDir treats a folder holding this file as in use. CreateRunningInfo creates the
        /// file and DeleteRunningInfo removes it.
        /// </summary>
        private const string tempFile = "__file.execute";//暫存檔名

        public TaskJob(ITaskService service, ITask task)
            : this()
        {
            this.service = service;
            this.task = task;
        }

        private TaskJob()
        {
            _logger = LogManager.GetLog("General");
        }

        /// <summary>
        /// Only the managed path releases anything: it disposes the task and drops both references,
        /// so Interrupt then returns early.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.task?.Dispose();
                task = null;
                service = null;
            }
        }

        void I.IJob.Execute(I.IJobExecutionContext context)
        {
            // Stored so that Interrupt, which receives no context, can read the trigger and
            // scheduled time.
            _context = context;
            var jobDetail = context.JobDefinition;
            var trigger = context.Trigger;
            var strJobName = trigger.Key.ToString();
            var startExecutingTime = System.DateTime.Now;
            _logger?.LogInformation("Starting Execute on Task " + strJobName);
            ITaskExecutionContext taskContext = null;
            Exception runException = null;
            try
            {
                var contextArgs = new Dictionary<string, object>();
                contextArgs["#monitor"] = new NullProgressMonitor();
                // Both dictionaries get the same scheduling entries. FireTime and
                // ScheduledFireTime must both have values, or .Value throws.
                SetScheduledInfo(contextArgs, context.Trigger.Key.Name, context.FireTime.Value, context.ScheduledFireTime.Value, startExecutingTime, context.ExecuteFailureJob);
                // A copy, so that keys added below do not change context.MergedArguments.
                var taskArgs = new Dictionary<string, object>(context.MergedArguments);
                SetScheduledInfo(taskArgs, context.Trigger.Key.Name, context.FireTime.Value, context.ScheduledFireTime.Value, startExecutingTime, context.ExecuteFailureJob);

                taskArgs["#working-dir"] = Helper.GetWorkingDirectory(); //這行必需在SetExecutionDir()之前

                // Built before SetExecutionDir runs, so it holds #working-dir and the scheduling
                // keys but not #model-full-path or the rewritten #model-dll.
                contextArgs["#extended-properties"] = BuildExtendedProperties(taskArgs);
                // When #use-run-dir is false this is the original #model-file; otherwise it is the
                // model's path inside the run folder.
                taskArgs["#model-file"] = SetExecutionDir(trigger.JobKey.Name, strJobName, taskArgs);

                // TaskContext
                taskContext = service.CreateContext(contextArgs, taskArgs);
                _logger?.LogInformation("call ITask.Init " + strJobName);
                DBLogger.WriteTaskStartLog(taskContext);
                task.Init(taskContext);
                // Must follow Init, because it reads #uri or #pid from the context the task has
                // filled in.
                SetProcessInfo(context, taskContext);

                //執行任務
                {
                    _logger?.LogInformation("call ITask.Run " + strJobName);
                    task.Run();
                    // An exception the task recorded is only logged here. The finally block is
                    // what turns it into a job failure.
                    var ex = GetException();
                    if (ex != null)
                    {
                        _logger?.LogError(ex, "Task " + strJobName + " threw an Exception: ");
                    }

                    context.Result = task.Result;

                    // The marker is looked for next to #model-full-path when that key holds a
                    // value, and otherwise under the working directory joined with #model-file.
                    // This step is reached only when nothing above threw, so a failed run leaves
                    // its marker and GetLatestRunDir then treats that folder as running.
                    var modelFullPath = Path.Combine(Helper.GetWorkingDirectory(), taskArgs["#model-file"].ToString());
                    if (taskArgs.ContainsKey("#model-full-path"))
                        modelFullPath = taskArgs["#model-full-path"] != null ? taskArgs["#model-full-path"].ToString() : modelFullPath;

                    DeleteRunningInfo(modelFullPath);
                }
            }
            catch (Exception ex)
            {
                _logger?.LogError(ex, "Threw an Exception on executing task " + strJobName + ": ");
                // As in GetException, what an interrupt causes is not a failure of the job.
                if (!_interrupt) runException = ex;
            }
            finally
            {
                // Runs on every path, so the end record is written whether the run succeeded,
                // failed or was interrupted.
                _logger?.LogInformation("Ending Execute on Task " + strJobName);
                try
                {
                    //寫入執行紀錄（成功）
                    if (taskContext != null)
                        DBLogger.WriteTaskEndLog(taskContext, runException ?? GetException());

                    // An exception thrown by Execute takes precedence over the one the task
                    // recorded.
                    var ex = runException ?? GetException();
                    //非中斷引發的Exception
                    if (ex != null && !(ex is System.Threading.ThreadAbortException))
                        throw new I.JobExecutionException(string.Format("Threw an Exception on executing task {0}", strJobName), ex, false);
                }
                catch (Exception ex)
                {
                    //寫入執行紀錄（失敗）
                    if (taskContext != null)
                        DBLogger.WriteTaskEndLog(taskContext, ex);

                    // This catch also receives the JobExecutionException thrown in the try above.
                    // A task failure is therefore logged a second time and leaves wrapped under
                    // this message.
                    throw new I.JobExecutionException(string.Format("Fail get the exception of executing task {0}", strJobName), ex, false);
                }
            }
            // Errors are reported only by throwing.
            return;
        }

        /// <summary>
        /// Returns null when #model-file is missing or empty. Otherwise it loads the model from the
        /// working directory joined with that path and returns its argument list.
        /// </summary>
        private ArgumentInfoCollection GetModelArgs(ITaskExecutionContext taskContext)
        {
            taskContext.Arguments.TryGetValue("#model-file", out var mp);
            ArgumentInfoCollection argInfos = null;
            if (mp != null && !string.IsNullOrEmpty(mp.ToString()))
            {
                string modelPath = mp.ToString();

                var table = ModelEngine.Load(Path.Combine(Helper.GetWorkingDirectory(), modelPath));
                argInfos = table.Arguments;
            }

            return argInfos;
        }

        //progressMonitor.Cancel()時，會噴Not support exception，所以先把此方法與exception判斷抽出來
        private Exception GetException()
        {
            try
            {
                // Reading this property may itself throw.
                return this.task.Exception;
            }
            catch (Exception ex)
            {
                //dsGroupByJob.Cancel()或dsGroupByJobType.Cancel()會導致"Not support"的Exception，忽略
                if (_interrupt) return null;
                // Outside an interrupt the exception is rethrown with its original stack.
                throw;
            }
        }

        /// <summary>
        /// Only keys starting with '#' are copied. For example, "#trigger-name" is kept, while
        /// "Path" and "$#latest-run-dir" are not.
        /// </summary>
        private PropertyDictionary BuildExtendedProperties(IDictionary<string, object> args)
        {
            var pd = new PropertyDictionary();
            foreach (var kp in args)
            {
                if (kp.Key.StartsWith("#"))
                    pd[kp.Key] = kp.Value;
            }

            return pd;
        }

        /// <summary>
        /// The interrupt record is written even when the task has already been disposed. The flag
        /// is set before Stop so that exceptions raised by stopping are ignored.
        /// </summary>
        void I.IJob.Interrupt(bool timeLimited)
        {
            var context = _context;
            var pd = context.Trigger.Key.Name;
            var sft = context.ScheduledFireTime.Value;
            //  寫入執行紀錄
            DBLogger.WriteInterruptLog(pd, sft, timeLimited);
            //  中斷任務
            if (null == this.task)
                return;

            _interrupt = true;
            if (timeLimited)
                task.Command(new[] { "abort-zip" });

            task.Stop();
            task.Command(new[] { "abort-host" }); //先通知task main stop

            return;
        }

        /// <summary>
        /// When the scheduled time is later than the fire time by more than 0 and less than 10
        /// seconds, the fire time is reported as the scheduled time. For example, fired 09:59:55
        /// and scheduled 10:00:00 gives a 5-second span, so #fired-time becomes 10:00:00. Late
        /// firings and spans of 10 seconds or more keep the real fire time.
        /// </summary>
        private void SetScheduledInfo(IDictionary<string, object> args, string triggerName, System.DateTime fireTime, DateTime scheduledTime, DateTime now, bool executeFailureJob)
        {
            var span = scheduledTime - fireTime;
            var seconds = span.TotalSeconds;
            if (seconds > 0 && seconds < 10)
            {
                fireTime = scheduledTime;
            }

            args["#fired-time"] = fireTime;
            args["#scheduled-time"] = scheduledTime;
            args["#scheduled"] = true;
            args["#trigger-name"] = triggerName;
            args["#execute-failure-job"] = executeFailureJob;
        }

        private void SetProcessInfo(Alrizo.JobScheduler.IJobExecutionContext jctx, ITaskExecutionContext tctx)
        {
            var v = tctx.Get<string>("#uri", string.Empty);

            if (!string.IsNullOrEmpty(v))
            {
                v = v.Replace("ipc://", string.Empty);
                var s = v.IndexOf(":") + 1;
                var e = v.IndexOf("]", s);
                if (s >= 0 && e > s)
                {
                    jctx.MergedArguments["#pid"] = int.Parse(v.Substring(s, e - s));
                    return;
                }
            }
            else
            {
                var iv = tctx.Get<int>("#pid", -1);
                if (iv >= 0)
                {
                    jctx.MergedArguments["#pid"] = iv;
                    return;
                }
            }
        }

        /// <summary>
        /// Without #use-run-dir the model path is returned untouched. With it, the run folder is
        /// chosen under Execution/&lt;project path&gt;/Temp, marked and pruned. #model-full-path
        /// and #model-dll are then redirected into that folder.
        /// </summary>
        private string SetExecutionDir(string jobName, string jobDesc, IDictionary<string, object> args)
        {
            //完整路徑
            string modelFullPath = args.GetValue("#model-file", string.Empty);//Projects/A/Model/m.smdx
            string modelDll = args.GetValue("#model-dll", string.Empty);//Projects/A/Model/m.dll

            var useRunDir = args.GetValue<bool>("#use-run-dir", false);
            if (!useRunDir)
                return modelFullPath;

            var modelFile = Path.GetFileName(modelFullPath);
            var runDllFile = Path.GetFileName(modelDll);
            var execPath = GetProjectDirectory(args);// Projects/A/Model
            var runBasePath = GetRunDirectory(modelFullPath); // Execution/A/Model
            var runTempBasePath = Path.Combine(runBasePath, "Temp");
            var oldestRunDir = this.GetLatestRunDir(runTempBasePath);
            if (oldestRunDir != null)
            {
                // Stored only when the Temp folder exists and has at least one subfolder.
                args["$#latest-run-dir"] = oldestRunDir.FullName;
            }

            var runDir = GetExecuteDirectory(args: args, runDirBase: execPath, runDirTemp: runTempBasePath, latestDir: oldestRunDir);  //temp執行目錄名稱
            // Equal only for DbToFile, which runs in the project folder itself; that folder is
            // neither marked nor pruned.
            if (execPath != runDir)
            {
                this.CreateRunningInfo(runDir);  //建立User Root 路徑
                // Pruning happens after the new folder exists, so the new folder counts toward the
                // limit. The limit is never below 3.
                DeleteExecutionDir(runTempBasePath, args.GetValue<int>("#max-run-dir", 3));  //刪除舊暫存
            }

            var modelPath = Path.Combine(runDir, modelFile);
            args["#model-full-path"] = modelPath; //Execution/A/Model/Temp/20190122-175523-ztbrbjimnank/m.smdx
            var modelDllPath = Path.Combine(runDir, runDllFile);
            args["#model-dll"] = modelDllPath;

            return modelPath;
        }

        private string GetProjectDirectory(IDictionary<string, object> args)
        {
            string modelFilePath = args.GetValue("#model-file", string.Empty); //Projects/A/Model/m.smdx
            // The model path is resolved through the service before its directory is taken.
            return Path.GetDirectoryName(service.FixPath(modelFilePath, null));  //Projects/A/Model
        }

        /// <summary>
        /// Mirrors the model's folder under Execution. For example, with working directory C:\W,
        /// the model C:\W\Projects\A\Model\m.smdx maps to C:\W\Execution\A\Model.
        /// </summary>
        private string GetRunDirectory(string modelPath)
        {
            //清除WorkingDirectory
            var projectsDir = Path.Combine(Helper.GetWorkingDirectory(), "Projects"); //Projects
            var modelDir = Path.GetDirectoryName(modelPath);  // Projects/A/Model

            // Projects/A/Model -> A/Model
            var relativeModelDir = IOUtility.GetRelativePath(projectsDir, modelDir);

            //找不到就會回傳absolute path
            if (Path.IsPathRooted(relativeModelDir))
            {
                // The text after the first "Projects\" is kept, so D:\Other\Projects\B gives "B".
                // Without a "Projects" segment past the start, the name "Unknown" is used.
                var i = relativeModelDir.IndexOf("Projects");
                if (i > 0)
                    relativeModelDir = relativeModelDir.Substring(i + "Projects\\".Length);
                else
                    relativeModelDir = "Unknown";
            }

            relativeModelDir = relativeModelDir.Trim(Path.DirectorySeparatorChar);
            return Path.Combine(Path.Combine(Helper.GetWorkingDirectory(), "Execution"), relativeModelDir);  // -> Execution/A/Model
        }

        /// <summary>
        /// Only builds the path; the folder is created later by DirectoryCopy or CreateRunningInfo.
        /// The timestamp prefix makes name order chronological, and the random suffix keeps names
        /// unique within a second.
        /// </summary>
        private string CreateTempDirectory(string baseDir, DateTime time)
        {
            return Path.Combine(baseDir, time.ToString("yyyyMMdd-HHmmss-") + System.IO.Path.GetRandomFileName().Replace(".", "")); // 20190122-175523-ztbrbjimnank
        }

        private string GetExecuteDirectory(IDictionary<string, object> args, string runDirBase, string runDirTemp, DirectoryInfo latestDir = null)
        {
            var resultDir = string.Empty;
            // Falls back to the current time when #scheduled-time is absent.
            var scheduleFireTime = args.GetValue("#scheduled-time", DateTime.Now);
            var type = this.GetExcuteType(args);
            if (type == ExcuteType.DbToFile) //Db To File
            {
                resultDir = runDirBase;
            }
            else if (type == ExcuteType.General) //General
            {
                resultDir = CreateTempDirectory(runDirTemp, scheduleFireTime);//新建路徑(Model/temp/20190122-175523-ztbrbjimnank) 
                DirectoryCopy(runDirBase, resultDir, true, true);  //複製Project/Model下的東西
            }
            else
            {

                // For FileToDB and ResultOverWirte, the folder is taken from #parent-path when
                // #use-parent-path is set, otherwise from the latest run folder. A fresh copy is
                // made only when neither yields a path.
                if (args.GetValue<bool>("#use-parent-path", false))
                {
                    resultDir = args.GetValue<string>("#parent-path", string.Empty);
                }
                else if (latestDir != null)
                {
                    resultDir = latestDir.FullName;
                }

                if (string.IsNullOrEmpty(resultDir))
                {
                    resultDir = CreateTempDirectory(runDirTemp, scheduleFireTime);//新建路徑(Model/temp/20190122-175523-ztbrbjimnank) 
                    DirectoryCopy(runDirBase, resultDir, true, true);  //複製Project/Model下的東西
                }
            }

            return resultDir;
        }

        /// <summary>
        /// Folders are sorted by name, which is oldest first given the timestamp names. Deletion is
        /// recursive from the oldest until only count remain; five folders with max 3 lose the two
        /// oldest. Failures are logged and never fail the job.
        /// </summary>
        private void DeleteExecutionDir(string dir, int max)
        {
            try
            {
                var di = new DirectoryInfo(dir);
                if (!di.Exists)
                {
                    return;
                }

                var count = max;
                if (count < 3)
                {
                    count = 3;
                }
                var dirs = di.GetDirectories().OrderBy(x => x.Name).ToList();

                while (dirs.Count() > count)
                {
                    dirs.First().Delete(true);
                    dirs.RemoveAt(0);
                }
            }
            catch (Exception ex)
            {
                this._logger?.LogError(ex, $" Task threw an Exception : {ex} ");
            }
        }

        private ExcuteType GetExcuteType(IDictionary<string, object> args)
        {
            // Flags are checked in this order, and the first true one wins.
            if (args.GetValue<bool>("#db-to-file", false)) //Db To File
                return ExcuteType.DbToFile;
            else if (args.GetValue<bool>("#file-to-db", false)) //File To Db
                return ExcuteType.FileToDB;
            else if (args.GetValue<bool>("#overwrite-result", false)) // Result OverWrite
                return ExcuteType.ResultOverWirte;
            else
                return ExcuteType.General;
        }

        private DirectoryInfo GetLatestRunDir(string dir)
        {
            DirectoryInfo di = new DirectoryInfo(dir);
            if (!di.Exists)
            {
                return null;
            }
            // Returns the newest folder by name that has no marker. When every folder is marked,
            // the newest one is returned anyway; it is null when Temp is missing or empty.
            var sortList = di.GetDirectories().OrderByDescending(x => x.Name);
            var result = sortList.FirstOrDefault();
            foreach (DirectoryInfo dirItem in sortList)
            {
                if (!this.IsRunningDir(dirItem))
                {
                    result = dirItem;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// 判斷是否正在執行的資料夾
        /// </summary>
        /// <param name="dir">資料夾路徑</param>
        /// <returns>True 為執行中的資料夾，False 為執行結束的資料夾</returns>
        private bool IsRunningDir(DirectoryInfo dir)
        {
            //__file.execute 為執行中
            if (dir.GetFiles(tempFile).Count() != 0)
            {
                return true;
            }
            return false;
        }
        private void CreateRunningInfo(string dir)
        {
            DirectoryInfo di = new DirectoryInfo(dir);
            if (!di.Exists)
            {
                di.Create();
            }

            var fi = new FileInfo(Path.Combine(di.FullName, tempFile));
            if (!fi.Exists)
            {
                // Close releases the handle at once, so the empty marker file is not held open.
                fi.Create().Close();
            }
        }

        private void DeleteRunningInfo(string modelPath)
        {
            DirectoryInfo di = new DirectoryInfo(Path.GetDirectoryName(Path.GetFullPath(modelPath)));
            if (!di.Exists)
            {
                return;
            }

            var filePath = Path.Combine(di.FullName, tempFile);

            if (File.Exists(filePath))
            {
                // A full collection and a wait for finalizers run before the delete, so that
                // handles released only by finalizers are closed first.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                new FileInfo(filePath).Delete();
            }
        }

        /// <summary>
        /// Returns the folder, creating it first when absent.
        /// </summary>
        private DirectoryInfo GetDirectoryInfo(string dir)
        {
            DirectoryInfo di = new DirectoryInfo(dir);
            if (!di.Exists)
            {
                di.Create();
            }
            return di;
        }
        /// <summary>
        /// Returns baseDir joined with postfixName, creating that folder when absent.
        /// </summary>
        private string CreateRunDirPath(string baseDir, string postfixName)
        {
            string path = Path.Combine(baseDir, postfixName);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }
        /// <summary>
        /// Recursive copy. It throws DirectoryNotFoundException when the source is missing, creates
        /// the destination as needed, and copies each file with the given overwrite flag.
        /// </summary>
        private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs, bool overWrite)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirName);
            }

            // The subfolder list is taken before the destination is created.
            DirectoryInfo[] dirs = dir.GetDirectories();
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo fi in files)
            {
                string temppath = Path.Combine(destDirName, fi.Name);
                fi.CopyTo(temppath, overWrite);
            }

            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs, overWrite);
                }
            }
        }
    }
}
