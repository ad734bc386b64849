/*
 * Runs an external command as a model task step and moves data between the model and that command
 * through CSV files. Run drives the sequence: optional input loading and startup, launching the
 * command through a shell with the task arguments passed as environment variables, then shutdown,
 * converting any failure into ModelAbortException. InitPersist wraps the registered input and
 * output persisters so that CSV export, the external run and CSV import happen inside persistence,
 * before modeling (BeforeRun) or after it (AfterRun). Process output is read on background threads
 * by StreamConsumer and written to the "General" log.
 */
using Microsoft.Extensions.Logging;
using Alrizo.Common;
using Alrizo.DataActions;
using Alrizo.Task.Execution.Persists;
using Alrizo.Task.Framework;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Alrizo.Task.Execution.Framework
{
	public sealed class ExternalExecution
	{
		public const string PropertyExecMode = "#exec-mode";

		public const string PropertyInputDir = "#exec-inputDir";

		public const string PropertyOutputDir = "#exec-inputDir";

		public const string PropertyCommand = "#exec-path";

		public const string PropertyArguments = "#exec-arguments";

		public const string PropertyWaitForProcess = "#exec-waitForProcess";

		public const string PropertyBufferedStreams = "#exec-bufferedStreams";

		public const string PropertyConsumeStreams = "#exec-consumeStreams";

		public const string PropertyWorkingDirectory = "workingDirectory";

		private const string StreamTypeStandardOutput = "stdout";

		private const string StreamTypeError = "stderr";

		private StreamConsumer stdoutConsumer;

		private StreamConsumer stderrConsumer;

		private ILogger log;

		/// <summary>
		/// Returns None when no command path is set; otherwise parses the "#exec-mode" argument,
		/// and a missing or unparsable value falls back to ExternalOnly.
		/// </summary>
		public static ExternalExecutionMode GetExecutionMode(ModelContext context)
		{
			var args = context.Arguments;
			if (string.IsNullOrEmpty(args.GetValue<string>(PropertyCommand, null)))
			{
				return ExternalExecutionMode.None;
			}
			var mode = args.GetValue<string>(PropertyExecMode, null);
			if (!Enum.TryParse(mode, out ExternalExecutionMode modeValue))
			{
				modeValue = ExternalExecutionMode.ExternalOnly;
			}
			return modeValue;
		}

		/// <summary>
		/// Prefers the "#working-dir" argument; failing that, uses the folder of the command when
		/// its path is rooted (e.g. "C:\tools\run.cmd" gives "C:\tools"); otherwise returns null.
		/// </summary>
		private static string GetWorkingDir(IDictionary<string, object> args)
		{
			string path = args.GetValue<string>(PropertyCommand, null);
			string project = args.GetValue<string>("#working-dir", null);
			if (!string.IsNullOrEmpty(project))
			{
				return project;
			}
			if (Path.IsPathRooted(path))
			{
				return Path.GetDirectoryName(path);
			}
			return null;
		}

		/// <summary>
		/// Rooted paths are returned unchanged; a relative "data" becomes "&lt;working
		/// dir&gt;\data", or is resolved against the process's current directory when there is no
		/// working directory.
		/// </summary>
		private static string GetPath(IDictionary<string, object> args, string path)
		{
			if (Path.IsPathRooted(path))
			{
				return path;
			}

			string project = GetWorkingDir(args);
			if (!string.IsNullOrEmpty(project))
			{
				return Path.Combine(project, path);
			}
			return Path.GetFullPath(path);
		}


		/// <summary>
		/// run external execution
		/// </summary>
		/// <param name="context"></param>
		/// <param name="externalOnly">only external execution or execution included internal modeling</param>
		public static object Run(ModelContext context, bool externalOnly=true)
		{
			// The returned object is the boxed exit code, which stays 0 when the process is not
			// waited for.
			IModelLog log = context.Log;
			var exec = new ExternalExecution();
			int code = 0;
			try
			{
				context.WriteParameters();
				Stopwatch swatch = new Stopwatch();
				swatch.Start();
				log.MonitorInfo("External Exec. Startup ..." + SystemClock.Now().ToSortableString());
				exec.Startup(context, externalOnly);

				// Startup records errors on the context instead of throwing, so they are checked
				// here before the command is launched.
				if (context.HasErrors)
				{
					throw new ModelAbortException();
				}


				log.MonitorInfo("Elapsed Time = " + swatch.Elapsed.ToString());
				swatch.Reset();
				swatch.Start();

				code = exec.DoRun(context);


				if (context.HasErrors)
				{
					throw new ModelAbortException();
				}


				log.MonitorInfo("External Exec. Disposing ..." + SystemClock.Now().ToSortableString());
				swatch.Reset();
				swatch.Start();
				exec.Shutdown(context, externalOnly);

				log.MonitorInfo("Elapsed Time = " + swatch.Elapsed.ToString());

				log.MonitorInfo("External Exec. Done ..." + SystemClock.Now().ToSortableString());
				swatch.Stop();

			}
			catch (Exception ex)
			{
				// ModelAbortException means the error is already on the context; any other
				// exception is recorded first so it is not lost. Shutdown still runs, and callers
				// always receive ModelAbortException.
				if (!(ex is ModelAbortException))
				{
					context.SetException(ex);
				}

				exec.Shutdown(context, externalOnly);
				throw new ModelAbortException();
			}

			return code;
		}



		/// <summary>
		/// initialize persisters
		/// </summary>
		/// <param name="context"></param>
		public static void InitPersist(ModelContext context)
		{
			// initialize input
			ExternalExecutionMode mode = GetExecutionMode(context);
			// The currently registered persister is resolved before the new one is registered, so
			// the wrapper delegates to the previous instance rather than to itself.
			var underlying = ServiceLocator.Resolve<IInputPersister>(true);
			// Only BeforeRun mode makes the input side launch the command; AfterRun makes the
			// output side launch it.
			var inputPersister = new InputPersister
			{
				underlying = underlying,
				exec = mode == ExternalExecutionMode.BeforeRun
			};
			ServiceLocator.RegisterInstance<IInputPersister>(inputPersister);
			((IModelConfigurable)inputPersister).Configure();


			// initialize output
			var underlyingOutput = ServiceLocator.Resolve<IOutputPersister>(true);
			var outputPersister = new OutputPersister
			{
				underlying = underlyingOutput,
				exec = mode == ExternalExecutionMode.AfterRun
			};
			ServiceLocator.RegisterInstance<IOutputPersister>(outputPersister);
			((IModelConfigurable)outputPersister).Configure();
		}

		/// <summary>
		/// upload ex-runtime outputs using csv
		/// </summary>
		/// <param name="context"></param>
		public static void ImportOutputs(ModelContext context)
		{
			var args = context.Arguments;
			// Each output item is read from "<dir>\<key>.csv"; when no directory argument is set,
			// nothing is imported.
			string dir = args.GetValue<string>(PropertyInputDir);
			if (string.IsNullOrEmpty(dir))
			{
				return;
			}

			DBLogger.WriteActionLog(context.TaskContext, "DATA_IMPORT", true);

			TaskControl.Instance.ProgressReport(context, "DataImport_Start");

			Logger.MonitorInfo("Data Import ... ");
			dir = GetPath(args, dir);
			if (!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}


			IProgressMonitor progressMonitor = context.GetMonitor();
			foreach (string key in context.Outputs.GetItemList())
			{
				progressMonitor?.Info($"{key} import from csv ...");
				string file = Path.Combine(dir, key + ".csv");
				// A missing file is reported and skipped, leaving that output item as it was.
				if (!File.Exists(file))
				{
					progressMonitor?.Info($"'{file}' not exists ...");
					continue;
				}

				using (var fileStream = File.OpenRead(file))
				using (var reader = new StreamReader(fileStream))
				{
					context.Outputs.ImportCsv(key, reader);
				}
			}

			TaskControl.Instance.ProgressReport(context, "DataImport_End");
			DBLogger.WriteActionLog(context.TaskContext, "DATA_IMPORT", false);
		}

		public static void ExportInputs(ModelContext context, string dir="")
		{
			var args = context.Arguments;
			// An explicit dir argument takes precedence over the directory argument from the task.
			if (string.IsNullOrEmpty(dir))
			{
				dir = args.GetValue<string>(PropertyInputDir);
			}
			if (string.IsNullOrEmpty(dir))
			{
				return;
			}

			TaskControl.Instance.ProgressReport(context, "InputDataExport_Start");

			Logger.MonitorInfo("Input Data Export ... ");
			dir = GetPath(args, dir);
			if (!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}


			IProgressMonitor progressMonitor = context.GetMonitor();
			foreach (string key in context.Inputs.GetItemList())
			{
				progressMonitor?.Info($"{key} exprot to csv ...");
				string file = Path.Combine(dir, key + ".csv");
				// File.Create truncates an existing file, so each export replaces the previous CSV
				// for that key.
				using (var fileStream = File.Create(file))
				using (var writer = new StreamWriter(fileStream))
				{
					context.Inputs.ExportCsv(key, writer);
				}
			}

			TaskControl.Instance.ProgressReport(context, "InputDataExport_End");

		}

		public static void ExportOutputs(ModelContext context, string dir="")
		{
			var args = context.Arguments;
			if (string.IsNullOrEmpty(dir))
			{
				dir = args.GetValue<string>(PropertyInputDir);
			}
			if (string.IsNullOrEmpty(dir))
			{
				return;
			}

			TaskControl.Instance.ProgressReport(context, "OutputDataExport_Start");

			Logger.MonitorInfo("Output Data Export ... ");
			dir = GetPath(args, dir);
			if (!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}


			IProgressMonitor progressMonitor = context.GetMonitor();
			foreach (string key in context.Outputs.GetItemList())
			{
				progressMonitor?.Info($"{key} exprot to csv ...");
				string file = Path.Combine(dir, key + ".csv");
				using (var fileStream = File.Create(file))
				using (var writer = new StreamWriter(fileStream))
				{
					context.Outputs.ExportCsv(key, writer);
				}
			}

			TaskControl.Instance.ProgressReport(context, "OutputDataExport_End");
		}


		private void Startup(ModelContext context, bool externalOnly)
		{
			// With externalOnly false the model itself handles input loading and startup, so this
			// step only runs when the external command is the whole task.
			if (!externalOnly)
			{
				return;
			}

			RunInputPersist(context);

			context.OnStartup();
		}

		private void Shutdown(ModelContext context, bool externalOnly)
		{
			// Mirrors Startup: disposal is left to the model when externalOnly is false.
			if (!externalOnly)
			{
				return;
			}
			
			context.OnDispose();
		}


		/// <summary>
		/// run the input persister (auto download and data loading)
		/// </summary>
		/// <param name="context"></param>
		private void RunInputPersist(ModelContext context)
		{
			// 이미 다운로드 된 경우... 
			if (context.DbUploadOnly)
			{
				return;
			}

			// "#use-database" turns on a download into the inputs before they are loaded;
			// DbDownloadOnly keeps the download but skips loading.
			bool autoDownload = context.Arguments.GetValue("#use-database", false);
			bool inputPersistSkip = context.DbDownloadOnly; // skip persist input


			// The persist log handler is opened here and closed in the finally block so it is
			// released even when downloading or loading throws.
			Logger.StartHandler(context.GetLog(MConstants.LoggerPersists));
			try
			{
				using (var ctx = new PersistContext(context))
				{
					InputPersisterBase inputPersister = (InputPersisterBase)ServiceLocator.Resolve<IInputPersister>(true);

					if (autoDownload)
					{
						TaskControl.Instance.ProgressReport(context, "AutoDownload_Start");
						Logger.MonitorInfo("Auto download ... ");

						// always overwrite inputs
						inputPersister.Download(context, false);

						TaskControl.Instance.ProgressReport(context, "AutoDownload_End");

						DBLogger.WriteActionLog(context.TaskContext, "DOWNLOAD", false);

						// Download reports failures through the context rather than throwing, so
						// the last exception is logged and turned into an abort here.
						if (context.HasErrors)
						{
							Logger.Error(context.LastException.ToString());
							throw new ModelAbortException();
						}
					}

					if (!inputPersistSkip)
					{

						DBLogger.WriteActionLog(context.TaskContext, "PERSIST_IN", true);
						TaskControl.Instance.ProgressReport(context, "DataLoading_Start");
						Logger.MonitorInfo("Data Loading ... ");

						((IPersister)inputPersister).Run(ctx);

						TaskControl.Instance.ProgressReport(context, "DataLoading_End");
						DBLogger.WriteActionLog(context.TaskContext, "PERSIST_IN", false);
					}
				}
			}
			finally
			{

				Logger.EndHandler();
			}
		}


		private int DoRun(ModelContext context)
		{

			var args = context.Arguments;
			string command = args.GetValue<string>(PropertyCommand, null);
			string project = args.GetValue<string>("#working-dir", null);
			// A relative command is resolved against "#working-dir"; a rooted one is used as is.
			if (!string.IsNullOrEmpty(project) && !Path.IsPathRooted(command))
			{
				command = Path.Combine(project, command);

			}
			string parameters = args.GetValue<string>(PropertyArguments, "");
			// Defaults are: wait for the process, and do not redirect stderr.
			bool waitForProcess = args.GetValue<bool>(PropertyWaitForProcess, true);
			bool consumeStreams = args.GetValue<bool>(PropertyConsumeStreams, false);

			string workingDirectory = args.GetValue<string>(PropertyWorkingDirectory, null);

			// These keys control launching and are not forwarded; all other task arguments become
			// environment variables for the child, using each value's ToString.
			HashSet<string> excepts = new HashSet<string>(new string[]
			{
				"#working-dir",
				PropertyCommand,
				PropertyArguments,
				PropertyWaitForProcess,
				PropertyConsumeStreams,
				PropertyWorkingDirectory

			});
			var envs = args.Where(x => !excepts.Contains(x.Key)).ToDictionary(x => x.Key, x => x.Value.ToString());
			if (!string.IsNullOrEmpty(project))
			{
				envs["PROJECT_PATH"] = project;
			}

			return RunNativeCommand(command, parameters, workingDirectory, waitForProcess, consumeStreams, envs);
		}

		/// <summary>
		/// run process with command and parameters using cmd.exe
		/// </summary>
		/// <param name="command"></param>
		/// <param name="parameters"></param>
		/// <returns></returns>
		private int RunNativeCommand(string command, string parameters, string workingDirectory, bool wait, bool consumeStreams, IDictionary<string, string> envs)
		{
			string normalizedCommand = "";
			// The command is quoted so paths with spaces survive the shell.
			if (!command.StartsWith("\""))
			{
				command = string.Format("\"{0}\"", command);
			}

			// PowerShell scripts are launched through powershell.exe with no profile and a
			// bypassed execution policy; "< nul" gives the script an empty standard input.
			// Example: run.ps1 on Windows becomes cmd.exe /C powershell.exe ... -file "run.ps1"
			// <params>  < nul.
			if ((command.EndsWith("ps1\"", StringComparison.OrdinalIgnoreCase)) ||
					(command.EndsWith("ps1", StringComparison.OrdinalIgnoreCase)))
			{
				normalizedCommand = "powershell.exe -noprofile -executionpolicy bypass -file ";
				parameters += "  < nul";
			}

			int code = 0;

			try
			{

				// The OS environment variable is set on Windows; on Unix, when it is absent, the
				// platform check supplies "linux" instead.
				string os = Environment.GetEnvironmentVariable("OS");
				if (os == null && Environment.OSVersion.Platform == PlatformID.Unix)
					os = "linux";
				if (os == null)
					throw new TaskExecutionException("Could not read environment variable for OS");

				string[] cmdArray;
				if (os.ToLower().IndexOf("windows") > -1)
				{
					cmdArray = new string[] { "cmd.exe", "/C", normalizedCommand + command + " " + parameters };
				}
				else if (os.ToLower().IndexOf("linux") > -1)
				{
					cmdArray = new string[] { "/bin/sh", "-c", normalizedCommand + command + " " + parameters };
				}
				else
				{
					cmdArray = new string[] { normalizedCommand, command, parameters };
				}


				// Passing only the arguments to process because the command will be in FileName
				string arguments = "";
				// Elements after the first are joined by spaces and become the argument string;
				// the first element is the executable name.
				for (int i = 1; i < cmdArray.Length; i++)
					arguments += cmdArray[i] + " ";
				arguments = arguments.Trim();
				Log.LogInformation(string.Format("About to run {0} {1}...", cmdArray[0], arguments));


				var process = new Process();

				process.StartInfo.FileName = cmdArray[0];
				process.StartInfo.Arguments = arguments;
				process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
				process.StartInfo.CreateNoWindow = true;
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.RedirectStandardError = consumeStreams;
				// Standard output is always redirected and drained by a consumer thread; stderr is
				// redirected only when consumeStreams is set, otherwise it goes to the parent's
				// stderr.
				process.StartInfo.RedirectStandardOutput = true;
				process.StartInfo.EnvironmentVariables["ProjectDirectory"] = workingDirectory;

				if (!string.IsNullOrEmpty(workingDirectory))
				{
					process.StartInfo.WorkingDirectory = workingDirectory;
				}

				// SetEnvironmentVariable skips empty values, so arguments with empty values do not
				// reach the child.
				if (envs != null && envs.Count > 0)
				{
					foreach (var env in envs)
					{
						SetEnvironmentVariable(process.StartInfo, env.Key, env.Value);
					}
				}

				process.Start();


				stdoutConsumer = new StreamConsumer(this, process.StandardOutput, StreamTypeStandardOutput);
				stdoutConsumer.Start();

				if (consumeStreams)
				{
					stderrConsumer = new StreamConsumer(this, process.StandardError, StreamTypeError);
					stderrConsumer.Start();
				}

				// Exit state is polled every 100 ms; when not waiting, the exit code returned
				// stays 0.
				if (wait)
				{
					process.Refresh();
					while (!process.HasExited)
					{
						Thread.Sleep(100);
					}

					code = process.ExitCode;
				}

				// Joining the consumers after the wait ensures all remaining output is logged
				// before the method returns; without waiting, the join still blocks until the
				// process closes stdout.
				if (stdoutConsumer != null)
					stdoutConsumer.Wait();
				if (stderrConsumer != null)
					stderrConsumer.Wait();

				stdoutConsumer = null;
				stderrConsumer = null;

				Log.LogInformation(string.Format("Exit code {0} .", code));
			}
			catch (Exception e)
			{
				// Any launch or run failure, including the missing OS variable, is rethrown as
				// TaskExecutionException carrying the original exception.
				throw new TaskExecutionException("Error launching native command: " + e.Message, e);
			}

			return code;
		}

		internal static void SetEnvironmentVariable(ProcessStartInfo startInfo, string key, string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return;
			}

			startInfo.EnvironmentVariables[key] = value;
		}

		/// <summary>
		/// The logger is created on first use and cached in the log field.
		/// </summary>
		private ILogger Log
		{
			get
			{
				return this.log ?? (this.log = LogManager.GetLog("General"));
			}
		}


		/// <summary>
		/// Reads one redirected stream of the child process on a background thread until end of
		/// stream, logging stderr as warnings and stdout as information.
		/// </summary>
		class StreamConsumer
		{
			private readonly Thread thread;

			private readonly ExternalExecution enclosingInstance;
			private readonly StreamReader inputStream;
			private readonly string type;
			private readonly bool buffering;

			public StreamConsumer(ExternalExecution enclosingInstance, StreamReader inputStream, string type, bool buffering = false)
			{
				this.enclosingInstance = enclosingInstance;
				this.inputStream = inputStream;
				this.type = type;
				this.buffering = buffering;

				// A background thread does not keep the process alive if Wait is never called.
				thread = new Thread(this.Run) { IsBackground = true };
			}

			public void Start()
			{
				this.thread.Start();
			}

			public void Wait()
			{
				if (thread.IsAlive)
				{
					thread.Join();
				}
			}

			private void Log(StringBuilder sb)
			{
				if (sb.Length == 0)
				{
					return;
				}

				this.Log(sb.ToString());
			}

			/// <summary>
			/// Each entry is logged as two messages: the stream label ("stdout" or "stderr")
			/// followed by the text.
			/// </summary>
			private void Log(string msg)
			{
				if (type == StreamTypeError)
				{
					this.enclosingInstance.Log.LogWarning(type);
					this.enclosingInstance.Log.LogWarning(msg);
				}
				else
				{
					this.enclosingInstance.Log.LogInformation(type);
					this.enclosingInstance.Log.LogInformation(msg);
				}
			}


			public void Run()
			{
				StringBuilder buffer = new StringBuilder();
				try
				{
					string line;
					while ((line = inputStream.ReadLine()) != null)
					{
						// In buffering mode lines are collected and flushed as one message at each
						// blank line, and any remainder is flushed at end of stream; otherwise
						// each line is logged on its own.
						if (buffering)
						{
							buffer.AppendLine(line);
							if (string.IsNullOrEmpty(line))
							{
								Log(buffer);
								buffer.Clear();
							}
						}
						else
						{
							Log(line);
						}
					}

					if (buffering)
					{
						Log(buffer.ToString());
						buffer.Clear();
					}
				}
				catch (IOException ioe)
				{
					Log(buffer);
					enclosingInstance.Log.LogError(ioe, string.Format("Error consuming {0} stream of spawned process.", type));
				}
			}
		}

		/// <summary>
		/// input data persister
		/// </summary>
		class InputPersister : InputPersisterBase
		{
			internal IInputPersister underlying;
			internal bool exec;

			protected override void Configure()
			{
				this.ThreadCount = 1;
				this.RetryCount = 3;
				this.ExceptionPolicy = PersistExceptionPolicy.LogOnly;
			}

			protected override void OnRun(IPersistContext context)
			{
				if (underlying != null)
				{
					underlying.Run(context);
				}

				// export csv files
				ExternalExecution.ExportInputs(context.ModelContext);

				if (exec)
				{
					// run external execution and import outputs after
					ExternalExecution.Run(context.ModelContext, false);
					ExternalExecution.ImportOutputs(context.ModelContext);
				}

				base.OnRun(context);
			}


		}

		/// <summary>
		/// output data persister
		/// </summary>
		class OutputPersister : OutputPersisterBase
		{
			internal IOutputPersister underlying;
			internal bool exec;

			protected override void Configure()
			{
				this.ThreadCount = 1;
				this.RetryCount = 3;
				this.ExceptionPolicy = PersistExceptionPolicy.LogOnly;

				var context = ModelContext.Current;

				// Without a "db-upload.list" file every output item is uploaded in list order;
				// with one, its lines set the order.
				var keys = GetSaveOrderList().ToArray();
				if (keys.Length == 0)
				{
					foreach (var key in context.Outputs.GetItemList())
					{
						AddUpload(context, key);
					}
				}
				else
				{
					bool markGroup = false;
					foreach (string item in keys)
					{
						// Only the first comma-separated field of a line is used as the output
						// key; a line starting with "--" opens a group instead of naming a key.
						var arr = item.Split(',', StringSplitOptions.RemoveEmptyEntries);
						if (markGroup)
						{
							context.Outputs.EndGroup();
							markGroup = false;
						}
						if (arr[0].StartsWith("--"))
						{
							context.Outputs.BeginGroup();
							markGroup = false;
						}
						else
						{
							AddUpload(context, arr[0].Trim());
						}
					}

					if (markGroup)
					{
						context.Outputs.EndGroup();
					}
				}


			}


			/// <summary>
			/// Iterator body: the file is only read when the sequence is enumerated, as ToArray in
			/// Configure does. It looks in the working directory, or the current directory when
			/// there is none.
			/// </summary>
			private IEnumerable<string> GetSaveOrderList()
			{
				var context = ModelContext.Current;

				var file = "db-upload.list";
				var dir = ExternalExecution.GetWorkingDir(context.Arguments);
				if (!string.IsNullOrEmpty(dir))
				{
					file = Path.Combine(dir, file);
				}

				if (File.Exists(file))
				{
					string[] lines = File.ReadAllLines(file);
					foreach (var line in lines)
					{
						yield return line;
					}
				}
			}

			protected override void OnRun(IPersistContext context)
			{
				if (underlying != null)
				{
					underlying.Run(context);
				}

				if (exec)
				{
					// write text first
					ExternalExecution.ExportInputs(context.ModelContext);
					ExternalExecution.ExportOutputs(context.ModelContext);

					// run without modeling
					ExternalExecution.Run(context.ModelContext, false);
				}

				// Import runs in every mode, so CSV files already in the directory replace the
				// model outputs before the upload.
				ExternalExecution.ImportOutputs(context.ModelContext);


				base.OnRun(context);
			}

			/// <summary>
			/// Outputs whose options mark them Local are not uploaded; others are uploaded with the
			/// query arguments, by default wrapped in their own transaction.
			/// </summary>
			private void AddUpload(ModelContext context, string key, bool transaction = true)
			{
				var dio = context.Outputs.GetOptions(key);
				if (dio?.Local != true)
				{
					if (transaction)
					{
						context.Outputs.BeginTransaction();
					}
					context.Outputs.Upload(key, context.QueryArgs);

					if (transaction)
					{
						context.Outputs.EndTransaction();
					}
				}
			}
		}

	}
}
