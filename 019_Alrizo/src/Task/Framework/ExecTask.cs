/*
 * Runs an external command as a task step: DoRun reads the command path, arguments and flags from
 * the context arguments, turns the remaining arguments into environment variables, and hands them
 * to RunNativeCommand. That method quotes the path, wraps .ps1 scripts in a powershell.exe call,
 * picks cmd.exe or /bin/sh from the OS version text, and starts the process. When stream
 * consumption is on, two StreamConsumer threads read stdout and stderr into the task log, one line
 * or one blank-line block per entry. The stdoutConsumer and stderrConsumer fields hold those
 * readers for a single run; they are joined and reset before the exit code is returned, which is 0
 * when the process is not awaited.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Extensions.Logging;

namespace Alrizo.Task.Framework
{
    public class ExecTask : SimpleTask
    {
        /// <summary>
        /// Context argument key for the executable or script path; a relative path is resolved
        /// against the #working-dir value.
        /// </summary>
        public const string PropertyCommand = "path";

        public const string PropertyArguments = "arguments";

        /// <summary>
        /// Defaults to true; when false the process is never polled and the result stays 0.
        /// </summary>
        public const string PropertyWaitForProcess = "waitForProcess";

        /// <summary>
        /// Only matters with consumeStreams; groups output lines into blocks ended by a blank line,
        /// one log entry per block.
        /// </summary>
        public const string PropertyBufferedStreams = "bufferedStreams";

        /// <summary>
        /// Defaults to false; without it neither stdout nor stderr is redirected, so the child
        /// writes to the console it inherits.
        /// </summary>
        public const string PropertyConsumeStreams = "consumeStreams";

        /// <summary>
        /// When empty, the folder of the command file is used instead, if that folder exists.
        /// </summary>
        public const string PropertyWorkingDirectory = "workingDirectory";

        /// <summary>
        /// Prefixes for each logged line; the stderr value also makes StreamConsumer log at warning
        /// level.
        /// </summary>
        private const string StreamTypeStandardOutput = "stdout";
        private const string StreamTypeError = "stderr";

        /// <summary>
        /// Set only while RunNativeCommand runs with consumeStreams, and reset to null before it
        /// returns.
        /// </summary>
        private StreamConsumer stdoutConsumer;
        private StreamConsumer stderrConsumer;

        public ExecTask()
        {
        }

        protected override void DoInit()
        {
        }

        protected override object DoRun()
        {
            var parameters = Context.Arguments;

            var command = parameters.GetValue(PropertyCommand, (string)null);
            // #working-dir is the project path: it anchors relative commands and is exported to
            // the child as PROJECT_PATH.
            var projectPath = parameters.GetValue("#working-dir", (string)null);
            // Example: #working-dir C:\proj with path tools\build.bat gives
            // C:\proj\tools\build.bat; a rooted path is kept as is.
            if (!string.IsNullOrEmpty(projectPath) && !Path.IsPathRooted(command))
            {
                command = Path.Combine(projectPath, command);
            }

            var arguments = parameters.GetValue(PropertyArguments, "");
            var waitForProcess = parameters.GetValue(PropertyWaitForProcess, true);

            var consumeStreams = parameters.GetValue(PropertyConsumeStreams, false);
            var bufferedStreams = parameters.GetValue(PropertyBufferedStreams, false);
            var workingDirectory = parameters.GetValue(PropertyWorkingDirectory, (string)null);

            // Keys kept out of the environment; every other argument, bufferedStreams included,
            // reaches the child as a variable holding its value's ToString().
            var excepts = new HashSet<string>(new[] { "#working-dir", PropertyCommand, PropertyArguments, PropertyWaitForProcess, PropertyConsumeStreams, PropertyWorkingDirectory });
            var envs = parameters.Where(x => !excepts.Contains(x.Key)).ToDictionary(x => x.Key, x => x.Value?.ToString());
            if (!string.IsNullOrEmpty(projectPath))
            {
                // Assigned after the copy, so it overrides an argument that is also named
                // PROJECT_PATH.
                envs["PROJECT_PATH"] = projectPath;
            }
            // The int exit code is boxed and becomes the task result.
            return this.RunNativeCommand(command, arguments, workingDirectory, waitForProcess, bufferedStreams, consumeStreams, envs);
        }

        /// <summary>
        /// Builds the platform command line, starts the process, optionally drains its streams and
        /// waits, and returns the exit code; a failure anywhere in these steps is rethrown as
        /// TaskExecutionException.
        /// </summary>
        private int RunNativeCommand(string command, string parameters, string workingDirectory, bool wait, bool bufferredStreams, bool consumeStreams, IDictionary<string, string> envs)
        {
            string[] cmd = null;
            string powerShellCmdPrefix = "";
            // Quotes the path so spaces in it survive the shell; a path that already starts with a
            // quote is left alone.
            if (!command.StartsWith("\""))
            {
                command = $"\"{command}\"";
            }

            // Both endings are checked because the path usually ends with the closing quote added
            // above, e.g. "C:\s\run.ps1".
            if (command.EndsWith("ps1\"", StringComparison.OrdinalIgnoreCase) || command.EndsWith("ps1", StringComparison.OrdinalIgnoreCase))
            {
                powerShellCmdPrefix = "powershell.exe -noprofile -executionpolicy bypass -file ";
                // Appended to the cmd.exe line, this gives the script an empty standard input.
                parameters += "  < nul";
            }

            int exitCode = 0;
            try
            {
                var osVersion = Environment.OSVersion.ToString();
                if (osVersion == null)
                {
                    throw new TaskExecutionException("Could not read environment variable for OS");
                }

                // The branch is chosen by substring of the OSVersion text, e.g. "Microsoft Windows
                // NT 10.0…" goes to cmd.exe and "Unix 5.15…" to /bin/sh.
                if (osVersion.ToLower().IndexOf("windows") > -1)
                {
                    // Windows: cmd.exe /C "path" arguments
                    cmd = new string[] {
                        "cmd.exe", "/C",
                        powerShellCmdPrefix + command + " " + parameters};
                }
                else if (osVersion.ToLower().IndexOf("unix") > -1)
                {
                    // Marks the script executable first; the text SetChmod returns is ignored
                    // here.
                    SetChmod("+x", command);

                    // The whole command line is the one argument of -c.
                    cmd = new string[] { "/bin/sh", "-c",
                        "\"" + (powerShellCmdPrefix + command + " " + parameters).Replace("\"", "\\\"") + "\""};
                }
                else
                {
                    cmd = new string[] { powerShellCmdPrefix, command, parameters };
                }

                // Everything after cmd[0] is joined with spaces into one Arguments string, so for
                // /bin/sh the escaped, quoted command line stays a single -c operand.
                string commandStr = "";
                for (int i = 1; i < cmd.Length; i++)
                {
                    commandStr += cmd[i] + " ";
                }
                commandStr = commandStr.Trim();
                Log?.LogInformation($"About to run {cmd[0]} {commandStr}...");

                Process p = new Process();
                p.StartInfo.FileName = cmd[0];
                p.StartInfo.Arguments = commandStr;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardError = consumeStreams;
                p.StartInfo.RedirectStandardOutput = consumeStreams;
                p.StartInfo.EnvironmentVariables["ProjectDirectory"] = workingDirectory;
                if (!string.IsNullOrEmpty(workingDirectory))
                {
                    p.StartInfo.WorkingDirectory = workingDirectory;
                }
                else
                {
                    // Falls back to the command file's own folder with quotes stripped, e.g.
                    // "C:\t\a.bat" gives C:\t; otherwise the current directory is inherited.
                    var dir = Path.GetDirectoryName(command.Replace("\"", ""));
                    if (Directory.Exists(dir))
                        p.StartInfo.WorkingDirectory = dir;
                }

                if (envs != null && envs.Count > 0)
                {
                    foreach (var kv in envs)
                    {
                        // Empty values are skipped rather than set.
                        SetEnvironmentVariable(p.StartInfo, kv.Key, kv.Value);
                    }
                }

                p.Start();

                // The readers start right after Start, so a full pipe buffer cannot block the
                // child while it is polled below.
                if (consumeStreams)
                {
                    stdoutConsumer = new StreamConsumer(this, p.StandardOutput, ExecTask.StreamTypeStandardOutput, bufferredStreams);
                    stdoutConsumer.Start();
                    stderrConsumer = new StreamConsumer(this, p.StandardError, ExecTask.StreamTypeError, bufferredStreams);
                    stderrConsumer.Start();
                }

                if (wait)
                {
                    // Polls every 100 ms instead of blocking; ExitCode is read only once HasExited
                    // is true.
                    p.Refresh();
                    while (!p.HasExited)
                    {
                        Thread.Sleep(100);
                    }
                    exitCode = p.ExitCode;
                }

                // Joins the reader threads so all output is logged before returning; without wait
                // this still blocks until the child closes its streams.
                if (stdoutConsumer != null)
                {
                    stdoutConsumer.Wait();
                }
                if (stderrConsumer != null)
                {
                    stderrConsumer.Wait();
                }

                stdoutConsumer = null;
                stderrConsumer = null;
                Log?.LogInformation($"Exit code {exitCode} .");
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, including a
                // TaskExecutionException thrown above.
                throw new TaskExecutionException("Error launching native command: " + ex.Message, ex);
            }
            return exitCode;
        }


        /// <summary>
        /// A null or empty value leaves any inherited variable with that key unchanged instead of
        /// clearing it.
        /// </summary>
        internal static void SetEnvironmentVariable(ProcessStartInfo startInfo, string key, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;
            startInfo.EnvironmentVariables[key] = value;
        }

        /// <summary>
        /// 파일의 권한을 수정합니다.
        /// </summary>
        public static string SetChmod(string auth, string path)
        {
            try
            {
                Process proc = new Process()
                {
                    StartInfo = new ProcessStartInfo()
                    {
                        FileName = @"/usr/bin/bash",
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        CreateNoWindow = true
                    }
                };
                // Mode and path go to a fixed sudo chmod script as $0 and $1, so each reaches
                // chmod as one word; quotes in the path are removed first, e.g. ("+x",
                // "\"/opt/a.sh\"") runs chmod +x /opt/a.sh.
                proc.StartInfo.Arguments = "-c "
                    + "\"sudo chmod \\\"$0\\\" \\\"$1\\\"\" "
                    + "\"" + (auth ?? string.Empty) + "\" "
                    + "\"" + (path?.Replace("\"", "") ?? string.Empty) + "\"";


                proc.Start();

                StringBuilder sb = new StringBuilder();
                // Stdout is read to its end before stderr, and all lines are concatenated without
                // separators into the return value.
                while (!proc.StandardOutput.EndOfStream)
                {
                    sb.Append(proc.StandardOutput.ReadLine());
                }
                while (!proc.StandardError.EndOfStream)
                {
                    sb.Append(proc.StandardError.ReadLine());
                }

                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Failures come back as text, not exceptions, so a caller sees them only in the
                // returned string.
                return ex.Message;
            }
        }

        /// <summary>
        /// Reads one redirected stream on its own thread and writes it to the owning task's log.
        /// </summary>
        private class StreamConsumer
        {
            private readonly Thread thread;
            private readonly ExecTask enclosingInstance;
            private readonly StreamReader inputStream;
            private readonly string type;
            private bool buffering;

            public StreamConsumer(ExecTask enclosingInstance, StreamReader inputStream, string type, bool buffering = false)
            {
                this.enclosingInstance = enclosingInstance;
                this.inputStream = inputStream;
                this.type = type;
                this.buffering = buffering;
                // A background thread does not keep the host process alive if its read is still
                // blocked.
                this.thread = new Thread(this.Run) { IsBackground = true };
            }

            public void Start()
            {
                this.thread.Start();
            }

            public void Wait()
            {
                if (this.thread.IsAlive)
                {
                    this.thread.Join();
                }
            }

            private void Log(StringBuilder sb)
            {
                // An empty block is not logged.
                if (sb.Length == 0)
                {
                    return;
                }
                this.Log(sb.ToString());
            }

            private void Log(string msg)
            {
                if (type == ExecTask.StreamTypeError)
                {
                    enclosingInstance.Log?.LogWarning(this.type + ": " + msg);
                }
                else
                {
                    enclosingInstance.Log?.LogInformation(this.type + ": " + msg);
                }
            }

            public void Run()
            {
                StringBuilder strBuilder = new StringBuilder();
                try
                {
                    string str;
                    // ReadLine returns null at end of stream, which ends the loop once the child
                    // closes its pipe.
                    while ((str = this.inputStream.ReadLine()) != null)
                    {
                        if (this.buffering)
                        {
                            // In buffering mode a blank line closes a block: lines "a", "b", ""
                            // log one entry "a", "b" and an empty line, each followed by a line
                            // break.
                            strBuilder.AppendLine(str);

                            if (string.IsNullOrEmpty(str))
                            {
                                this.Log(strBuilder);
                                strBuilder.Clear();
                            }
                        }
                        else
                        {
                            Log(str);
                        }
                    }
                    if (this.buffering)
                    {
                        // Logs whatever remains after the last blank line.
                        this.Log(strBuilder.ToString());
                        strBuilder.Clear();
                    }
                }
                catch (IOException ex)
                {
                    // Logs what was buffered before the read failed, then the error; the exception
                    // is not rethrown, so the run goes on.
                    this.Log(strBuilder);
                    enclosingInstance.Log?.LogError(ex, $"Error consuming {this.type} stream of spawned process.");
                }
            }
        }
    }
}
