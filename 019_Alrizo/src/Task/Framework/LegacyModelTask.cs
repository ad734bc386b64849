/*
 * Runs a model through a bundled AlrizoSilent.exe. DoInit copies that executable and the
 * assemblies it needs from this assembly's embedded resources into the #private-path folder,
 * skipping files already there and recording the names it wrote. DoRun then starts the executable
 * on #model-dir\#persist-key.vmodel with the #exp-name experiment, relays each output and error
 * line to the monitor and console, and returns true when the exit code is 0, throwing otherwise.
 * DeleteCopiedResources removes the recorded names and reports the first deletion that failed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace Alrizo.Task.Framework
{
    public class LegacyModelTask : SimpleTask
    {
        public LegacyModelTask() : base()
        {
        }

        /// <summary>
        /// Holds bare file names, not full paths, of files this task created; files that were
        /// already present are not listed.
        /// </summary>
        private List<string> copiedResources = new List<string>();

        protected override void DoInit()
        {
            CopyResources();
        }

        private void CopyResources()
        {
            // A missing key gives an empty string.
            var privateDir = Context.Get<string>("#private-path", string.Empty);


            if (!Directory.Exists(privateDir))
                Directory.CreateDirectory(privateDir);

            // Each name must exist as an embedded resource named Alrizo.Task.Framework.Legacy.
            // followed by the name.
            string[] copingwOne = new string[]
            {
                "AlrizoSilent.exe",  // silent
                "AlrizoSilent.exe.config",
                "AlrizoSilent.pdb",

                "Alrizo.Common.dll",  // common
                "Alrizo.Common.pdb",
                "Alrizo.Compression.dll",
                "Alrizo.Compression.pdb",

                "Alrizo.Data.dll",  // data
                "Alrizo.Data.pdb",
                "Alrizo.DataActions.dll",
                "Alrizo.DataActions.pdb",

                "Alrizo.Task.Framework.dll",  // tasks
                "Alrizo.Task.Framework.pdb",
                "Alrizo.Task.Model.dll",
                "Alrizo.Task.Model.pdb"
            };

            // Stops at the first failure; files copied before it stay on disk and in
            // copiedResources.
            foreach (var resource in copingwOne)
            {
                Exception ex = CopyResource(resource, privateDir);
                if (ex != null)
                    throw new InvalidOperationException("failed to copy resource file: " + resource, ex);
            }
        }

        /// <summary>
        /// 파일을 작업 디렉토리로 복사한다. 이미 해당 파일이 작업 디렉토리에 존재할 경우에는 덮어쓰지 않는다.
        /// </summary>
        private Exception CopyResource(string fileName, string dir)
        {
            try
            {
                var path = Path.Combine(dir, fileName);
                // No content comparison is made before skipping.
                if (File.Exists(path))
                {
                    return null;
                }
                // The resource name is the fixed prefix plus the file name, e.g.
                // Alrizo.Task.Framework.Legacy.Alrizo.Data.dll.
                var stream = GetType().Assembly.GetManifestResourceStream($"Alrizo.Task.Framework.Legacy." + fileName);
                if (stream == null)
                {
                    // Errors are returned rather than thrown so CopyResources can name the file in
                    // its own exception.
                    return new FileNotFoundException("resource file not found in assembly.");
                }
                using (var fileStream = File.Create(path))
                {
                    stream.CopyTo(fileStream);
                    // Recorded only after the copy finished without an exception.
                    copiedResources.Add(fileName);
                }
            }
            catch (Exception ex)
            {
                return ex;
            }
            return null;
        }

        /// <summary>
        /// Keeps deleting after a failure and throws once at the end, naming only the first file
        /// that failed.
        /// </summary>
        private void DeleteCopiedResources()
        {
            Exception ex = null;
            string fileName = string.Empty;
            foreach (var file in copiedResources)
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception e)
                {
                    if (ex != null)
                        continue;

                    ex = e;
                    fileName = file;
                }
            }
            if (ex != null)
                throw new InvalidOperationException("failed to delete the temp file: " + fileName, ex);
        }

        protected override object DoRun()
        {
            var privateDir = Context.Get<string>("#private-path", string.Empty);
            string silentPath = Path.Combine(privateDir, "AlrizoSilent.exe");
            var modelDirectory = Context.Get<string>("#model-dir", string.Empty); 
            var keyString = Context.Get<string>("#persist-key", string.Empty);
            var expName = Context.Get<string>("#exp-name", string.Empty);

            // A backslash joins folder and key, e.g. #model-dir C:\m and key k1 give
            // "C:\m\k1.vmodel".
            string parameters = $"\"{modelDirectory}\\{keyString}.vmodel\" -exp:\"{expName}\" -processIsolation";
            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = silentPath;
                    process.StartInfo.Arguments = parameters;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.CreateNoWindow = true;

                    // Data is null once the stream closes, so a final null line also reaches
                    // Monitor and the console.
                    process.OutputDataReceived += (sendingProcess, outLine) =>
                    {
                        this.Monitor?.Info(outLine.Data);
                        Console.WriteLine(outLine.Data);
                    };

                    process.ErrorDataReceived += (sendingProcess, errorLine) =>
                    {
                        this.Monitor?.Info(errorLine.Data);
                        Console.Error.WriteLine(errorLine.Data);
                    };

                    process.Start();
                    // Asynchronous reads begin before WaitForExit so neither pipe fills up and
                    // stalls the child.
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    // Without a timeout this also waits until both asynchronous readers have
                    // delivered their last line.
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                        throw new InvalidOperationException("process exited with code: " + process.ExitCode);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return true;
        }
    }
}
