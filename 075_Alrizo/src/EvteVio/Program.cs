/*
 * Command-line downloader that lists, picks or fetches zip files from a remote file service and
 * unpacks them locally. Main parses named arguments and requires a uri; Connect then builds the
 * service object that later calls use through the _service and _subDir fields. List mode prints
 * names with a time read from each name, latest picks the greatest name, and otherwise the loose
 * words are the file names. DownLoad writes each file inside the target directory through
 * CombineInsideDirectory, then UnZip extracts every archive beside it and deletes the zip.
 * Failures exit with -1, missing file or directory names with -2.
 */
using Alrizo.Deployment;
using Alrizo.Studio.TaskModel.Utility;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;


namespace EvteVio
{
    class Program
    {
        /// <summary>
        /// Created by Connect and used by every service call; null until Connect runs.
        /// </summary>
        IFDServiceHelper _service = null;
        string _subDir;
        /// <summary>
        /// Set only when a login attempt in CheckPermision throws, and cleared by each Connect.
        /// While it is set, CheckPermision and GetFileListAt return without calling the service.
        /// </summary>
        bool _failToConnect;
        static void Main(string[] args)
        {
            Thread.Sleep(100);
            // Named mode means "-uri:x" carries its value inside the token, while plain words such
            // as server file names land in m.Arguments.
            var m = CommandLineParser.Parser.ParseArg(args, CommandLineParser.ArgInputMethod.Named);
            // Without file names only list or latest can run, so anything else shows usage.
            if (m.Arguments.Length == 0 && !m.Contains("list") && !m.Contains("latest"))
            {
                ShowHelp();
                return;
            }
            var program = new Program();

            var url = m.GetOption<string>("uri", null);
            var subDir = m.GetOption<string>("sub", null);
            var localPath = m.GetOption("dir", GetExecutingPath());
            // Only presence counts, since "-m" has an empty value in named mode. The chosen enum
            // value's name is later passed to the service as text.
            OutPath outPath = m.Contains("m") ? OutPath.Manual : OutPath.Auto;
            bool wcf = m.Contains("v1");
            if (string.IsNullOrEmpty(url))
            {
                ShowHelp();
                return;
            }
            try
            {
                if (m.Contains("list"))
                {
                    program.Connect(url, subDir, wcf);
                    if (program._failToConnect)
                    {
                        Environment.Exit(-1);
                        return;
                    }

                    program.ShowList(outPath);
                }
                else if (m.Contains("latest"))
                {
                    program.Connect(url, subDir, wcf);
                    if (program._failToConnect)
                    {
                        Environment.Exit(-1);
                        return;
                    }

                    var latest = program.GetLatestFile(outPath);
                    if (latest == null)
                    {
                        Environment.Exit(-1);
                        return;
                    }

                    program.DownLoad(localPath, outPath, latest);
                }
                else
                {

                    // Each loose word is a server file name to download and unpack.
                    program.Connect(url, subDir, wcf);
                    program.DownLoad(localPath, outPath, m.Arguments);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"Exception : {e}");
                Environment.Exit(-1);
            }
        }

        private static string GetExecutingPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }



        /// <summary>
        /// Prints each name followed by ';' and, on the next line, the time read from the part
        /// after the last underscore with ".zip" removed. Names shorter than 14 characters are
        /// skipped. A name without an underscore, or with an unreadable stamp, shows
        /// DateTime.MinValue.
        /// </summary>
        void ShowList(OutPath outPath)
        {
            var result = GetFileListAt(outPath);
            foreach (var es in result)
            {
                if (es.Length < 14)
                {
                    continue;
                }
                var time = DateTime.MinValue;
                var p = es.LastIndexOf('_');
                if (p > 0)
                {
                    var str = es.Substring(p + 1).Replace(".zip", "");
                    time = StringToDateTime(str, true);
                }
                Console.Write(es);
                Console.WriteLine(";");
                Console.Write(time.ToString());
                Console.WriteLine("");
            }
        }

        /// <summary>
        /// Picks the greatest name by the default string order. That is the newest file only when
        /// names share a prefix and end in a fixed-width yyyyMMddHHmmss stamp. Returns null for an
        /// empty list.
        /// </summary>
        string GetLatestFile(OutPath outPath)
        {
            var result = GetFileListAt(outPath);
            if (result.Length == 0)
                return null;
            var latest = result.OrderByDescending(f => f).First();
            return latest;
        }

        static void ShowHelp()
        {
            Console.WriteLine("alrizo model downloading program.");
            Console.WriteLine("Usage : ");
            Console.WriteLine("EvteVio {server-file| -list | -latest} -uri:uri -sub:sub-folder [-m] [-dir:local-download-dir]");

            Console.WriteLine("server-file             server file name for download");
            Console.WriteLine("-latest                 download the lastest server file");
            Console.WriteLine("-list                   show file list");
            Console.WriteLine("-url:url                alrizo server url");
            Console.WriteLine("-m                      manual server location");
            Console.WriteLine("-v1                     server is v1 wcf server");
            Console.WriteLine("-sub:sub-folder         sub-folder in server");
            Console.WriteLine("-dir:local-download-dir       saving directory fro downloaded server file. if omitted download to current directory");
        }





        /// <summary>
        /// Disposes any earlier service before creating a new one, and clears the failure flag so
        /// each connection starts without it.
        /// </summary>
        void Connect(string url, string subDir, bool wcf)
        {
            if (_service != null)
                _service.Dispose();

            _service = null;
            _failToConnect = false;
            _service = FDServiceHelperFactory.Create(url, wcf);
            _subDir = subDir;
        }

        void Close()
        {
            if (_service != null)
                _service.Dispose();
            _service = null;
        }

        /// <summary>
        /// Blocks on the async login and returns the server's answer; any exception counts as a
        /// failed connection.
        /// </summary>
        bool CheckPermision(string password)
        {
            if (_failToConnect) return false;

            try
            {
                return _service.Login(password).ConfigureAwait(false).GetAwaiter().GetResult();
            }
            catch
            {
                _failToConnect = true;
                return false;
            }
        }

        /// <summary>
        /// Returns an empty list after a failed login instead of calling the service; otherwise it
        /// blocks on the async result.
        /// </summary>
        string[] GetFileListAt(OutPath outPutPath)
        {
            if (_failToConnect)
                return Array.Empty<string>();
            return _service.GetFileList(dataOut: outPutPath.ToString(), subDir: _subDir).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Checks inputs, makes sure the directory exists, downloads the files one by one with a
        /// percentage after each, then unpacks all of them in one UnZip call. Progress uses float
        /// division and the cast truncates: 1 of 3 prints 33 % and 2 of 3 prints 66 %.
        /// </summary>
        void DownLoad(string localPath, OutPath outPath, params string[] files)
        {
            if (files.Length == 0)
            {
                Console.WriteLine("No file name.");
                Environment.Exit(-2);
                return;
            }

            if (string.IsNullOrEmpty(localPath))
            {
                Console.WriteLine("No directory name.");
                Environment.Exit(-2);
                return;
            }


            if (!Directory.Exists(localPath))
            {
                try
                {
                    Directory.CreateDirectory(localPath);
                }
                catch (Exception)
                {
                    Console.WriteLine("Fail to create directory.");
                    Environment.Exit(-1);
                    return;
                }
            }

            int progress = 0;
            float total = files.Length;

            {
                string dir = localPath;
                if (!Directory.Exists(dir))
                {
                    try
                    {
                        Directory.CreateDirectory(dir);
                    }
                    catch (Exception)
                    {
                        Console.WriteLine("Fail to create directory.");
                        Environment.Exit(-1);
                        return;
                    }
                }


                foreach (var file in files)
                {
                    Console.WriteLine(String.Format("download file '{0}' ...", file));
                    GetResultFileAtServerEx(dir, file, outPath);
                    Console.WriteLine((int)(++progress / total * 100) + " %...");
                }
                var recentDir = UnZip(dir, files);
                Console.WriteLine("Done!!");
            }
        }

        /// <summary>
        /// Extracts each archive into a folder named after it without the extension, so
        /// out/pack.zip goes to out/pack, overwriting files already there, and then deletes the
        /// zip. Progress counts two steps per file, so two files print 25, 50, 75 and 100. Returns
        /// the folder of the last archive handled, or an empty string when there were none.
        /// </summary>
        string UnZip(string targetDir, params string[] items)
        {
            int progress = 0;
            int total = items.Length * 2;

            var zipFileName = string.Empty;
            var extractTo = string.Empty;

            try
            {
                foreach (var f in items)
                {
                    zipFileName = CombineInsideDirectory(targetDir, f);
                    extractTo = zipFileName.Substring(0, zipFileName.LastIndexOf('.'));

                    using (ZipArchive archive = ZipFile.OpenRead(zipFileName))
                    {
                        Console.WriteLine("UnZip '" + f + "'  ... ");
                        archive.ExtractToDirectory(extractTo, true);
                        Console.WriteLine((++progress * 100 / total).ToString() + "%");
                    }
                    Console.WriteLine("Delete  '" + f + "'  ... ");
                    File.Delete(zipFileName);
                    Console.WriteLine((++progress * 100 / total).ToString() + "%");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"exception: {e}");
                Environment.Exit(-1);
            }

            return extractTo;
        }

        /// <summary>
        /// Truncates an existing local file to empty before the download writes to the same path,
        /// then returns that path.
        /// </summary>
        string GetResultFileAtServerEx(string dir, string fileName, OutPath outPutPath)
        {
            var ret = CombineInsideDirectory(dir, fileName);
            if (File.Exists(ret)) File.Create(ret).Close();
            _service.Download(dataOut: outPutPath.ToString(), subDir: _subDir,
                fileName: fileName, localFile: ret).ConfigureAwait(false).GetAwaiter().GetResult();
            return ret;
        }



        /// <summary>
        /// Rejects names that would land outside dir once resolved, such as "../x.zip". The prefix
        /// gets a trailing separator, so with dir "/data/out" a name resolving to
        /// "/data/out2/a.zip" is refused rather than accepted for sharing the same leading text.
        /// The returned path is the plain combination, not the resolved one.
        /// </summary>
        private static string CombineInsideDirectory(string dir, string fileName)
        {
            var baseDir = Path.GetFullPath(dir);
            var fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            var prefix = Path.EndsInDirectorySeparator(baseDir) ? baseDir : baseDir + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(prefix, StringComparison.Ordinal))
                throw new IOException($"File name '{fileName}' resolves outside of directory '{dir}'.");
            return Path.Combine(dir, fileName);
        }

        /// <summary>
        /// Reads a compact stamp laid out as yyyyMMdd, optionally followed by HHmm (12 or more
        /// characters) and ss (14 or more), after removing all spaces. Fewer than 8 characters, or
        /// any part that is not a number, gives DateTime.MinValue; with withTime false only the
        /// date is read.
        /// </summary>
        private static DateTime StringToDateTime(string value, bool withTime)
        {
            if (value == null)
                return DateTime.MinValue;

            value = value.Trim().Trim().Replace(" ", "");

            var len = value.Length;
            if (len < 8)
                return DateTime.MinValue;

            int year = 0, month = 0, day = 0, h = 0, m = 0, s = 0;
            try
            {
                year = int.Parse(value.Substring(0, 4));
                month = int.Parse(value.Substring(4, 2));
                day = int.Parse(value.Substring(6, 2));
                if (withTime)
                {
                    int start = 8;
                    if (len >= 12)
                    {
                        if (value[8] == ' ') ++start;
                        h = int.Parse(value.Substring(start, 2));
                        m = int.Parse(value.Substring(start + 2, 2));
                    }
                    if (len >= 14)
                    {
                        s = int.Parse(value.Substring(start + 4, 2));
                    }
                }
            }

            catch
            {
                return DateTime.MinValue;
            }

            // Out-of-range parts such as month 13 make the DateTime constructor throw, and are
            // then treated like any other unreadable value.
            try
            {
                return new DateTime(year, month, day, h, m, s);
            }
            catch (ArgumentOutOfRangeException)
            {
                return DateTime.MinValue;
            }
        }
    }
}
