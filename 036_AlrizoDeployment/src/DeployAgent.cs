using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using Alrizo.Common;
using Alrizo.Deployment.FileService;
using Alrizo.Deployment.WinService;
using Alrizo.Remoting.BinaryServices;
using Alrizo.Utility;

namespace Alrizo.Deployment
{
    /// <summary>
    /// The deploy agent (IDeployAgent) of a server machine: its files, drives and services through FileManager and
    /// ServiceManager, and the machine's own facts. AlrizoServiceHost serves it over WCF (deployAgentUrl).
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = Int32.MaxValue)]
    public class DeployAgent : IDeployAgent
    {
        public void Start()
        {
        }

        public void Shutdown()
        {
        }

        public bool ShutdownComputer()
        {
            return RunShutdown(RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "/s /t 0" : "-h now");
        }

        public bool RestartComputer()
        {
            return RunShutdown(RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "/r /t 0" : "-r now");
        }

        private static bool RunShutdown(string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo("shutdown", arguments) { UseShellExecute = false }))
            {
                return process != null;
            }
        }

        public string GetWorkingDirectory()
        {
            return ConfigManager.GetWorkingDirectory();
        }

        public string GetLocalDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        public string[] GetLocalDrives()
        {
            return FileManager.GetLocalDrives();
        }

        public string[] GetNetworkDrives()
        {
            return FileManager.GetNetworkDrives();
        }

        public string GetDriveInfo()
        {
            return FileManager.GetDriveInfo();
        }

        public string GetMemoryInfo()
        {
            return FileManager.GetMemoryInfo();
        }

        public DirectoryInformation GetDirectoryInformation(string path)
        {
            return FileManager.GetDirectoryInformation(path);
        }

        public FileInformation GetFileInformation(string path)
        {
            return FileManager.GetFileInformation(path);
        }

        public DirectoryInformation[] GetDirectoryInformations(string path)
        {
            return FileManager.GetDirectoryInformations(path);
        }

        public FileInformation[] GetFileInformations(string path, int count)
        {
            return FileManager.GetFileInformations(path, count);
        }

        public FileInformation[] GetFileInformationsPage(DateTime timeKey, string path, int startIndex, int pageCount)
        {
            return FileManager.GetFileInformationsPage(timeKey, path, startIndex, pageCount);
        }

        public FileInformation[] GetFileInformations3(string path, int count, string pattern, bool recursive)
        {
            return FileManager.GetFileInformations(path, count, pattern, recursive);
        }

        public bool CreateFolder(string path)
        {
            return FileManager.CreateFolder(path);
        }

        public bool DeleteFolder(string path, bool recursive)
        {
            return FileManager.DeleteFolder(path, recursive);
        }

        public bool RenameFolder(string path, string rename)
        {
            return FileManager.RenameFolder(path, rename);
        }

        public bool CopyFolder(string sourcePath, string destPath, bool recursive)
        {
            return FileManager.CopyFolder(sourcePath, destPath, recursive);
        }

        public bool DeleteFile(string path)
        {
            return FileManager.DeleteFile(path);
        }

        public bool RenameFile(string path, string rename)
        {
            return FileManager.RenameFile(path, rename);
        }

        public bool CopyFile(string sourcePath, string destPath)
        {
            return FileManager.CopyFile(sourcePath, destPath);
        }

        public ServiceInformation[] GetServiceList()
        {
            return ServiceManager.GetServiceList();
        }

        public bool IsRunService(string svcName)
        {
            return ServiceManager.IsRunService(svcName);
        }

        public bool StartService(string svcName)
        {
            return ServiceManager.StartService(svcName);
        }

        public bool StopService(string svcName)
        {
            return ServiceManager.StopService(svcName);
        }

        public BinaryObjectMessage Download(BinaryObjectMessage request)
        {
            return FileManager.Download(request);
        }

        public BinaryObjectMessage Upload(BinaryObjectMessage request)
        {
            return FileManager.Upload(request);
        }

        /// <summary>
        /// The processor's name: from the registry on Windows, from /proc/cpuinfo elsewhere.
        /// </summary>
        public string GetProcessorName()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\CentralProcessor\0", "ProcessorNameString", null) as string;
            }
            if (!File.Exists("/proc/cpuinfo"))
            {
                return null;
            }
            var line = File.ReadLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith("model name"));
            return line == null ? null : line.Substring(line.IndexOf(':') + 1).Trim();
        }

        public string GetOperatingSystemName()
        {
            return RuntimeInformation.OSDescription;
        }

        public bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// In GB, as GetMemoryInfo gives it.
        /// </summary>
        public float GetTotalPhysicalMemory()
        {
            return (float)(new ComputerInfo().TotalPhysicalMemory / 1024.0 / 1024 / 1024);
        }

        public string GetDotNetFrameworkVersion()
        {
            return Environment.Version.ToString();
        }

        public string GetInstallationPath()
        {
            return Path.GetDirectoryName(typeof(DeployAgent).Assembly.Location);
        }

        public bool DeployFile(string path)
        {
            return FileManager.DeployFile(path);
        }

        public string[] GetDeployableFolders()
        {
            return FileManager.GetDeployableFolders();
        }

        public long GetTime()
        {
            return SystemClock.Now().Ticks;
        }
    }
}
