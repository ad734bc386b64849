/*
 * Manages component packages that are described by manifest XML files. It loads installed
 * manifests from a folder and reads manifests out of zip packages, recursing into nested .mdz
 * archives. It also installs, uninstalls and backs up those packages. A manifest that names a
 * Dependancy is not a package of its own; it is attached to the package whose manifest Name
 * matches it. Install runs in this order: the ML domain check, extraction to a temp folder, pre
 * custom actions, file copy, post custom actions, manifest copy into the application path, then an
 * optional PowerShell script. Uninstall runs the same steps in reverse. The shared state is
 * _domainsByVer, which LoadPackage rebuilds, InstallPackage extends and the ML check reads.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Studio.Configurator;
using Alrizo.Reflection;
using Alrizo.Common;
using Alrizo.Compression.Zip;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Reflection;

namespace AlrizoClientInstaller.Library
{
    public class PackageManager
    {
        /// <summary>
        /// Passed to every PathHelper.GetInstallPath call, so it decides where manifests resolve
        /// their install directory.
        /// </summary>
        private InstallerType InstallType;
        /// <summary>
        /// Static, so every instance shares it. It is held around each single file or folder copy
        /// and delete.
        /// </summary>
        private static object _lockObject = new object();

        /// <summary>
        /// Suffix of every manifest file name. LoadPackage searches for "*manifest.xml".
        /// MoveToManifestFiles turns "Foo-manifest.xml" into "Foo-2.1-manifest.xml" for domain
        /// packages, and the pattern still matches that name.
        /// </summary>
        public readonly string ComponentPackageFileName = "manifest.xml";
        /// <summary>
        /// Maps a version string to the non-ML domain packages known for it. LoadPackage clears and
        /// refills it, InstallPackage adds to it, and TryGetInstalledDependantDomainsPackages reads
        /// it.
        /// </summary>
        private Dictionary<string, List<PackageInfo>> _domainsByVer;
        
        private static PackageManager _instance;
        /// <summary>
        /// Returns the instance created on the first call, so the mode only matters then; a later
        /// call with another mode still gets the first instance. The public constructor can also
        /// create separate instances, each with its own dictionary.
        /// </summary>
        public static PackageManager Instance(InstallerType mode)
        {
            if (_instance == null)
            {
                _instance = new PackageManager(mode);
            }

            return _instance;
        }

        public PackageManager(InstallerType mode)
        {
            InstallType = mode;
            _domainsByVer = new Dictionary<string, List<PackageInfo>>();
        }

        /// <summary>
        /// Reads each "*manifest.xml" file directly inside packageDir. Subfolders are not searched.
        /// Each manifest becomes a PackageInfo, except dependency manifests, which are attached to
        /// their parent afterwards. Calling this also resets _domainsByVer to the packages found
        /// here; GetLockedFiles relies on that too.
        /// </summary>
        public List<PackageInfo> LoadPackage(DirectoryInfo packageDir)
        {
            // Cleared first so repeated loads do not list a package twice under its version.
            _domainsByVer.Clear();

            var result = new List<PackageInfo>();
            var dependencyManifests = new List<ComponentPackageManifest>();

            var fileName = "*" + ComponentPackageFileName;
            var manifests = SearchManifestFiles(packageDir, fileName);
            if(manifests == null)
            {
                return result;
            }

            // One serializer is reused for every manifest in the loop.
            var serializer = new XmlSerializer(typeof(ComponentPackageManifest));
            foreach (var manifest in manifests)
            {
                using (var sr = new StreamReader(manifest.FullName))
                {
                    var manifestData = serializer.Deserialize(sr) as ComponentPackageManifest;
                    // Directory and InstallDate are filled in only for installed manifests.
                    // UninstallPackage rejects a package whose CurManifest.Directory is null or
                    // empty.
                    manifestData.Directory = PathHelper.GetInstallPath(manifestData, this.InstallType);
                    // The real file name is kept. For a domain package it is the version-prefixed
                    // name, which DeleteManifestFile later uses to find the file.
                    manifestData.FileName = manifest.Name;
                    manifestData.InstallDate = manifestData.GetInstallDate(false);

                    // Dependency manifests are held back until every primary package is read,
                    // because a dependency may come before its parent in file order.
                    if (!string.IsNullOrEmpty(manifestData.Dependancy))
                    {
                        dependencyManifests.Add(manifestData);
                        continue;
                    }

                    PackageInfo newPackageInfo = new PackageInfo(manifestData);
                    result.Add(newPackageInfo);

                    //Add domain library(but except ML libaray) to dictioanry
                    if (newPackageInfo.InstallMode == InstallMode.Domain && newPackageInfo.PackageName != "ML")
                    {
                        // Groups non-ML domain packages by Version. For example, two domain
                        // packages at "2.1" both end up in the list under key "2.1".
                        if (!_domainsByVer.TryGetValue(newPackageInfo.Version, out var packageByOnDomainVersion))
                        {
                            _domainsByVer.Add(newPackageInfo.Version, packageByOnDomainVersion = new List<PackageInfo>());
                        }
                        packageByOnDomainVersion.Add(newPackageInfo);
                    }
                }
            }

            // Each dependency is attached to the first package whose CurManifest.Name equals its
            // Dependancy. A dependency with no match is dropped without a log entry.
            foreach (var depend in dependencyManifests)
            {
                var info = result.Where((x) => x.CurManifest.Name == depend.Dependancy);
                if (info.Count() > 0)
                {
                    info.First().SetDependencyManifest(depend);
                }
            }

            return result;
        }

        /// <summary>
        /// Whether it is possible to install the package, Encounter a package that has been installed based on the ML package
        /// </summary>
        public bool TryGetInstalledDependantDomainsPackages(PackageInfo info)
        {
            // This empty list is replaced by the TryGetValue out value below; it stays null when
            // the version has no entry.
            List<PackageInfo> packagesOnSameDomainVersion = new List<PackageInfo>();

            // Only a domain package named "ML" is checked. Every other package passes at once.
            if (info.InstallMode != InstallMode.Domain || info.PackageName != "ML")
            {
                return true;
            }
            // Looks up the version being installed, not the current one. For example, ML with
            // NewVersion "3.0" while the keys are {"2.1"} gives null, so the result is false and
            // InstallPackage stops.
            _domainsByVer.TryGetValue(info.NewVersion, out packagesOnSameDomainVersion);
            return (packagesOnSameDomainVersion != null && packagesOnSameDomainVersion.Count > 0);
        }

        /// <summary>
        /// Returns the InstallPath of each domain package recorded under targetVer, or an empty
        /// list when that version has no entry.
        /// </summary>
        public List<string> GetSameVersionDomainInstallPaths(string targetVer)
        {
            var targetPaths = new List<string>();
            if (!_domainsByVer.TryGetValue(targetVer, out var packagesOnSameDomainVersion)) return targetPaths;

            packagesOnSameDomainVersion.ForEach(x => targetPaths.Add(x.CurManifest.InstallPath));

            return targetPaths;
        }

        /// <summary>
        /// With isExecution false, returns the matching files at the top of dir only. With true, it
        /// searches each direct child folder instead, and any child that throws
        /// UnauthorizedAccessException adds nothing.
        /// </summary>
        private FileInfo[] SearchManifestFiles(DirectoryInfo dir, string pattern, bool isExecution = false)
        {
            if (isExecution)
            {
                List<FileInfo> results = new List<FileInfo>();
                foreach (var childDir in dir.GetDirectories())
                {
                    try
                    {
                        results.AddRange(childDir.GetFiles(pattern, SearchOption.TopDirectoryOnly));
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                }
                return results.ToArray();
            }

            return dir.GetFiles(pattern, SearchOption.TopDirectoryOnly);
        }

        public List<PackageInfo> ExtractManifests(string fileName)
        {
            // The outer zip path becomes the first element of every package's ZipPath chain.
            // ExtractToTempDirectory walks that chain later.
            using (ZipArchive archive = ZipArchive.OpenRead(fileName))
            {
                try
                {
                    return ExtractManifests(archive, new string[] { fileName });
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Reads every entry whose name ends in "manifest.xml", ignoring case. Entries ending in
        /// ".mdz" are opened from memory and searched the same way, with parentPath extended by the
        /// entry name. For example, "pkg.zip" containing "sub/a.mdz" gives a.mdz's packages the
        /// chain ["pkg.zip", "sub/a.mdz"].
        /// </summary>
        private List<PackageInfo> ExtractManifests(ZipArchive archive, params string[] parentPath)
        {
            var result = new List<PackageInfo>();
            var dependencyManifests = new List<ComponentPackageManifest>();

            var serializer = new XmlSerializer(typeof(ComponentPackageManifest));
            foreach (var entry in archive.Entries)
            {
                if (entry.FullName.EndsWith("manifest.xml", StringComparison.InvariantCultureIgnoreCase))
                {
                    MemoryStream ms = entry.ExtractToMemory();
                    var manifestData = serializer.Deserialize(ms) as ComponentPackageManifest;
                    // Only the bare entry name is kept. MoveToManifestFiles later looks for it at
                    // the root of the extracted temp folder.
                    manifestData.FileName = entry.Name;
                    if (!string.IsNullOrEmpty(manifestData.Dependancy))
                    {
                        dependencyManifests.Add(manifestData);
                    }
                    else
                    {
                        // Unlike LoadPackage, this does not fill Directory or InstallDate.
                        result.Add(new PackageInfo(manifestData, parentPath));
                    }
                }
                else if (entry.FullName.EndsWith(".mdz", StringComparison.InvariantCultureIgnoreCase))
                {
                    var data = new ZipArchive(entry.ExtractToMemory());
                    var path = new string[parentPath.Length + 1];
                    parentPath.CopyTo(path, 0);
                    path[path.Length - 1] = entry.FullName;
                    // The nested call attaches its own dependencies only among its own results.
                    // The results are appended before the loop below, so a dependency at this
                    // level can still attach to a package found in a nested archive.
                    var list = ExtractManifests(data, path);
                    result.AddRange(list);
                }
            }

            foreach (var depend in dependencyManifests)
            {
                var info = result.Where((x) => x.CurManifest.Name == depend.Dependancy);
                if (info.Count() > 0)
                {
                    info.First().SetDependencyManifest(depend);
                }
            }

            return result;
        }

        /// <summary>
        /// Walks ZipPath level by level, and every level extracts into the same folder,
        /// %TEMP%\PackageName. For example, with ["C:\p.zip", "a.mdz"], p.zip is unpacked into
        /// temp\Pkg, and then temp\Pkg\a.mdz is opened and unpacked into that same folder. The
        /// result stays empty only when ZipPath has no elements.
        /// </summary>
        private string ExtractToTempDirectory(PackageInfo info, IActionMonitor monitor, IInstallMonitor installView)
        {
            string result = string.Empty;
            monitor.WriteLog($"Unpacking '{info.UpdateManifest.Name}'...");
            for (int i = 0; i < info.ZipPath.Length; i++)
            {
                var fileName = info.ZipPath[i];

                // On the first pass result is empty, so the full outer zip path is used. Later
                // passes resolve the entry name inside the folder just extracted.
                var data = new ZipArchive(string.IsNullOrEmpty(result) ? fileName : Path.Combine(result, fileName));
                result = Path.Combine(Path.GetTempPath(), info.PackageName);
                data.ExtractToDirectory(result);
                data.Dispose();
            }
            monitor.WriteLog($"Unpacking complete...");

            return result;
        }

        /// <summary>
        /// Runs the whole install and returns false after logging on any exception. The steps after
        /// the failure do not run, and nothing already copied is undone here. Custom action and
        /// file step results are summed, and any positive sum is thrown as an error.
        /// </summary>
        public bool InstallPackage(PackageInfo info, IActionMonitor monitor, IInstallMonitor installMointor)
        {
            try
            {
                int ret = 0;

                //
                //With or without ML library, Installation cannot proceed if there are apps based on ml library
                //
                if (TryGetInstalledDependantDomainsPackages(info) == false)
                {
                    monitor.WriteLog($"Not installed domain library : '{info.PackageName}' package depend on it ");
                    return false;
                }

                var manifests = new List<ComponentPackageManifest>();

                installMointor.Tag = info;
                // The progress total is the main package's file count. Each dependency adds its
                // file count, or 1 when it has no files and is copied as one folder. One more step
                // is added for the end. For example, main 5, dependencies 0 and 3: 5 + 1 + 3 + 1 =
                // 10.
                installMointor.MaxCount = info.UpdateManifest.ComponentFiles.Count();
                installMointor.CurCount = 0;

                //Main Package Manifest
                manifests.Add(info.UpdateManifest);

                //Dependency Manivest(Main package has ML domain)
                foreach (var depend in info.GetDependencyManifest())
                {
                    int dependCount = depend.ComponentFiles.Count();
                    installMointor.MaxCount += (dependCount == 0) ? 1 : dependCount;
                    manifests.Add(depend);
                }

                //InstallPath.manifest folder checkpoint
                installMointor.MaxCount++;
                installMointor.UpdateProgress(installMointor.Tag);

                // Every copy step below reads its sources from this extracted folder.
                var tempDir = this.ExtractToTempDirectory(info, monitor, installMointor);
                if (string.IsNullOrEmpty(tempDir))
                {
                    throw new Exception($"Failed to unpack {info.UpdateManifest.Name} package");
                }

                //user action attribute
                if (info.IsNew)
                {
                    // IsNew picks PreInstall over PreUpgrade. Both run against the incoming
                    // UpdateManifest.
                    ret = ExecuteCustomAction(info.UpdateManifest, info.CustomActionType, CustomActionTiming.PreInstall, monitor);
                }
                else
                {
                    ret = ExecuteCustomAction(info.UpdateManifest, info.CustomActionType, CustomActionTiming.PreUpgrade, monitor);
                }
                if (ret > 0)
                {
                        throw new Exception($"An error occurred from {info.UpdateManifest.Name}");
                }

                //Copy original data to the install path
                ret = MoveToInstallFiles(info.UpdateManifest, tempDir, monitor, installMointor);

                foreach (var manifestData in info.GetDependencyManifest())
                {
                    ret += MoveToInstallFiles(manifestData, tempDir, monitor, installMointor);
                }

                //Compared to the versions for one of our domain libraries, Newly installed
                if (info.UpdateManifest.InstallMode == InstallMode.Domain)
                {
                    // For domain packages, copies the installed .vfe and .vdz component files into
                    // the feature extension folder.
                    MoveDomainFile(info.UpdateManifest, monitor);
                }

                //install date create
                info.UpdateManifest.WriteInstallDate(false);

                if (ret > 0)
                {
                    throw new Exception($"An error occured during installation. Failed to install {info.UpdateManifest.Name}");
                }
                // Refreshed so the post actions see the resolved install location.
                info.UpdateManifest.Directory = PathHelper.GetInstallPath(info.UpdateManifest, this.InstallType);

                //user action attribute
                if (info.IsNew)
                {
                    ret = ExecuteCustomAction(info.UpdateManifest, info.CustomActionType, CustomActionTiming.PostInstall, monitor);
                }
                else
                {
                    ret = ExecuteCustomAction(info.UpdateManifest, info.CustomActionType, CustomActionTiming.PostUpgrade, monitor);
                }
                if (ret > 0)
                {
                    throw new Exception($"An error occurred from {info.UpdateManifest.Name}");
                }

                //Create Manifest file
                ret = MoveToManifestFiles(info.UpdateManifest, tempDir, monitor, installMointor);

                foreach (var manifestData in info.GetDependencyManifest())
                {
                    ret += MoveToManifestFiles(manifestData, tempDir, monitor, installMointor);
                }

                if (ret > 0)
                {
                    throw new Exception($"Failed to create {info.UpdateManifest.Name} manifest file");
                }

                // Looks for "{PackageName}-Script.ps1" next to the outer zip file. For example,
                // C:\pkgs\Foo.zip gives C:\pkgs\Foo-Script.ps1. The exit code is only logged and
                // never fails the install.
                if (info.ZipPath.Length > 0)
                {
                    FileInfo scriptInfo = null;
                    var rootDir = Path.GetDirectoryName(info.ZipPath[0]);
                    string matchString = info.PackageName + @"-Script.ps1";
                    scriptInfo = new FileInfo(Path.Combine(rootDir, matchString));
                    if (scriptInfo.Exists)
                    {
                        monitor.WriteLog($"Executing script : {scriptInfo.FullName}");
                        int exitCode = ExecuteCustomScript(scriptInfo.FullName);
                        monitor.WriteLog($"Done script return value : {exitCode}");
                    }
                }

                // Completes the extra step reserved in MaxCount.
                installMointor.CurCount++;
                installMointor.UpdateProgress(installMointor.Tag);

                //Newly added domain library(oterh than ML library)
                if (info.InstallMode == InstallMode.Domain && info.PackageName != "ML")
                {
                    // Registers the package under info.Version, so a later ML install of that
                    // version passes the domain check without reloading.
                    if (!_domainsByVer.TryGetValue(info.Version, out var packagesOnSameDomainVersion))
                    {
                        _domainsByVer.Add(info.Version, packagesOnSameDomainVersion = new List<PackageInfo>());
                    }
                    packagesOnSameDomainVersion.Add(info);
                }
            }
            catch (Exception ex)
            {
                monitor.WriteLog(ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the script through cmd.exe /C powershell.exe, without a profile, with the execution
        /// policy bypassed and a hidden window, in the script's own folder. Standard output goes to
        /// "&lt;name&gt;.log" beside the script with a status line at the end. Returns the process
        /// exit code, or 1 when the script is missing or anything throws.
        /// </summary>
        private int ExecuteCustomScript(string filename)
        {
            try
            {
                var scriptInfo = new FileInfo(filename);
                if (scriptInfo.Exists == false)
                    return 1;

                var workingDir = scriptInfo.DirectoryName;
                var executeCmd = $"powershell.exe -noprofile -executionpolicy bypass -file ";
                var argument = "\"" + filename + "\"";

                //Redirecting the output of a cmd.exe powershell.exe command needs a “|” in between

                Process p = new Process();
                p.StartInfo.FileName = "cmd.exe";
                p.StartInfo.Arguments = "/C " + executeCmd + " " + argument;

                p.StartInfo.WorkingDirectory = workingDir;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.Start();
                // Reads stderr asynchronously so a full error pipe cannot stall the child while
                // stdout is read synchronously. Nothing handles the error lines, so they are not
                // kept.
                p.BeginErrorReadLine();

                // Reading to the end before WaitForExit keeps a full stdout pipe from blocking the
                // script.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();

                //Print log file
                var fileName = scriptInfo.Name.Replace(scriptInfo.Extension, string.Empty);
                // Strips the extension to name the log: Foo-Script.ps1 writes Foo-Script.log,
                // overwriting any earlier one.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(System.IO.Path.Combine(workingDir, fileName + ".log"), false))
                {
                    sw.Write(output);
                    if (p.ExitCode == 0)
                    {
                        sw.Write($"CustomScript Success =>  ExitCode : {p.ExitCode}");
                    }
                    else
                    {
                        sw.Write($"CustomScript Fail =>  ExitCode : {p.ExitCode}");
                    }
                }

                return p.ExitCode;
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// Copies one manifest's files from the temp folder. Listed files are copied one by one,
        /// and a manifest without files copies the folder temp\&lt;Name&gt; as a whole. Returns 1
        /// after logging on any exception; files copied before it stay in place.
        /// </summary>
        private int MoveToInstallFiles(ComponentPackageManifest manifest, string scrDir, IActionMonitor monitor, IInstallMonitor installMointor)
        {
            try
            {
                monitor.WriteLog($"Copying '{manifest.Name}' files...");

                var installPath = PathHelper.GetInstallPath(manifest, this.InstallType);
                var loopPaths = new List<string>();
                loopPaths.Add(installPath);
                // When files are listed, each one that is copied or kept counts one progress step.
                // A missing source or a source that is its own destination counts none.
                var files = manifest.ComponentFiles;
                if (files.Count() > 0)
                {
                    foreach (var path in loopPaths)
                    {
                        foreach (var file in files)
                        {
                            lock (_lockObject)
                            {
                                // The source is always taken from the temp root by bare file name;
                                // the relative Path shapes only the destination.
                                var source = new FileInfo(Path.Combine(scrDir, file.Name));
                                // A null Path means the install root. A Path containing '%' is
                                // resolved by GetEnvironmentPath instead of the install path.
                                // Otherwise install path C:\App, Path "bin" and Name "a.dll" give
                                // C:\App\bin\a.dll.
                                var relativePath = file.Path ?? "";

                                //path is environment variable.
                                var destFile = relativePath.Contains('%') == true ? Path.Combine(PathHelper.GetEnvironmentPath(relativePath), file.Name) :
                                    Path.Combine(path, relativePath, file.Name);

                                //Check for the presence of the source
                                if (!source.Exists)
                                {
                                    monitor.WriteLog($"warning no exist file {source.FullName}");
                                    continue;
                                }

                                //The source and destinations are the same
                                if (source.FullName == destFile)
                                {
                                    // This is an exact string comparison of full paths, so a
                                    // difference only in letter case is not treated as the same
                                    // file.
                                    monitor.WriteLog($"warning already file {source.FullName}");
                                    continue;
                                }

                                // Creates the destination folder, including nested relative
                                // folders, before copying.
                                var dir = new DirectoryInfo(Path.GetDirectoryName(destFile));
                                if (!dir.Exists)
                                {
                                    dir.Create();
                                }

                                //Cnf files are copied once from the installation
                                var checkFile = new FileInfo(destFile);
                                // A destination whose extension contains ".config" and which
                                // already exists is left untouched, so settings from an earlier
                                // install survive an upgrade.
                                if (checkFile.Extension.ToLower().Contains(".config") == true && checkFile.Exists == true)
                                {
                                    monitor.WriteLog($"Config file is not overwritten : {source.FullName}");
                                }
                                else
                                {
                                    source.CopyTo(destFile, true);
                                }
                                // Counted even when a config file was kept, so progress still
                                // reaches the file total.
                                installMointor.CurCount++;
                                installMointor.UpdateProgress(installMointor.Tag);
                                monitor.WriteLog($"Copying file : {destFile}");
                            }
                        }
                    }
                }
                else
                {
                    lock (_lockObject)
                    {
                        // Packages without listed files are expected to ship a folder named after
                        // the manifest at the temp root.
                        var sourceDir = new DirectoryInfo(Path.Combine(scrDir, manifest.Name));
                        if (sourceDir.Exists)
                        {
                            // The whole folder tree is copied into the install path, overwriting
                            // files with the same name.
                            DirectoryCopy(sourceDir.FullName, installPath, true);
                            installMointor.CurCount++;
                            installMointor.UpdateProgress(installMointor.Tag);
                            monitor.WriteLog($"Copying folder : {installPath}");
                        }
                        else
                        {
                            monitor.WriteLog($"warning not exists folder {sourceDir.FullName}");
                        }
                    }
                }



                monitor.WriteLog($"Finished copying '{manifest.Name}' files...");
            }
            catch (Exception ex)
            {
                monitor.WriteLog(ex.ToString());
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Copies the manifest from the temp root into the application path. Domain manifests get a
        /// version inserted before "manifest.xml": "Foo-manifest.xml" at Version "2.1" becomes
        /// "Foo-2.1-manifest.xml", so several domain versions can sit side by side. Returns 1 when
        /// the source is missing; a copy exception reaches InstallPackage's handler.
        /// </summary>
        private int MoveToManifestFiles(ComponentPackageManifest manifest, string scrDir, IActionMonitor monitor, IInstallMonitor installMointor)
        {
            var sourceFile = new FileInfo(Path.Combine(scrDir, manifest.FileName));
            if (sourceFile.Exists)
            {
                var targetManifestFileName = manifest.FileName;
                if (manifest.InstallMode == InstallMode.Domain)
                {
                    targetManifestFileName = targetManifestFileName.Replace(this.ComponentPackageFileName, $"{manifest.Version}-{this.ComponentPackageFileName}");
                }

                var destFile = Path.Combine(PathHelper.GetApplicationPath(), targetManifestFileName);


                sourceFile.CopyTo(destFile, true);
                monitor.WriteLog($"Creating manifest file : {destFile}");
            }
            else
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Removes a package in this order: pre action, file deletion, domain IDE folder, post
        /// action, manifest removal. It returns false after logging on any failure. Files that
        /// adjacent packages sharing the install directory still use are skipped.
        /// </summary>
        public bool UninstallPackage(PackageInfo info, IActionMonitor monitor, IInstallMonitor installMointor)
        {
            try
            {
                if (string.IsNullOrEmpty(info.CurManifest.Directory))
                {
                    throw new Exception($"{info.CurManifest.Name} is not installed. A component that is not installed cannot be removed.");
                }

                installMointor.Tag = info;
                // Same progress total as install, except the extra end step is added only after
                // the files are deleted.
                installMointor.MaxCount = info.CurManifest.ComponentFiles.Count();
                installMointor.CurCount = 0;

                foreach (var depend in info.GetDependencyManifest())
                {
                    var dependCount = depend.ComponentFiles.Count();
                    installMointor.MaxCount += (dependCount == 0) ? 1: dependCount;
                }

                int ret = 0;

                //user action attribute
                ret = ExecuteCustomAction(info.CurManifest, info.CustomActionType, CustomActionTiming.PreUninstall, monitor);
                if (ret > 0)
                {
                    throw new Exception($"An error occurred from {info.CurManifest.Name}");
                }

                // Computed before anything is deleted. It calls LoadPackage on the application
                // path, which also rebuilds _domainsByVer.
                var lockedPath = this.GetLockedFiles(info.CurManifest);

                ret = DeleteInstallFile(info.CurManifest, lockedPath, monitor, installMointor);

                foreach (var depend in info.GetDependencyManifest())
                {
                    ret += DeleteInstallFile(depend, lockedPath, monitor, installMointor);
                }

                //Compared to the versions for one of our domain libraries, newly deleted
                if (info.UpdateManifest.InstallMode == InstallMode.Domain)
                {
                    // Removes the IDE folder for the manifest's BaseLibrary and Version.
                    DeleteDomainFile(info.CurManifest, monitor);
                }

                installMointor.MaxCount++;
                if (ret > 0)
                {
                        throw new Exception($"An error occured during uninstallation. Failed to uninstall {info.CurManifest.Name}");
                }

                //user action attribute
                ret = ExecuteCustomAction(info.CurManifest, info.CustomActionType, CustomActionTiming.PostUninstall, monitor);
                if (ret > 0)
                {
                    throw new Exception($"An error occurred from {info.CurManifest.Name}");
                }

                // Uses the FileName from loading, which for domain packages is already the
                // version-prefixed name.
                ret = DeleteManifestFile(info.CurManifest, monitor, installMointor);

                foreach (var depend in info.GetDependencyManifest())
                {
                    ret += DeleteManifestFile(depend, monitor, installMointor);
                }

                if (ret > 0)
                {
                    throw new Exception($"Failed to remove {info.CurManifest.Name} manifest file");
                }

                installMointor.CurCount++;
                installMointor.UpdateProgress(installMointor.Tag);
            }
            catch (Exception ex)
            {
                monitor.WriteLog(ex.ToString());
                return false;
            }

            return true;
        }

        //Returns the path of the in-component and the file being used by another component.
        public List<String> GetLockedFiles(ComponentPackageManifest manifest)
        {
            var removePath = PathHelper.GetInstallPath(manifest, this.InstallType);
            var otherPaths = new List<string>();
            if (new DirectoryInfo(removePath).Exists == false) return otherPaths;

            //All information in the install path
            var appDir = new DirectoryInfo(PathHelper.GetApplicationPath());
            if (appDir.Exists == false) return otherPaths;
            var packages = LoadPackage(appDir);

            //List only the remaining packages that share a path.
            var adjacentPackages = packages.Where(x => x.CurManifest.Directory == removePath && x.PackageName != manifest.Name);
            foreach (var adjacentPackage in adjacentPackages)
            {
                otherPaths.AddRange(adjacentPackage.GetUsedFilePath());
            }

            return otherPaths;
        }

        /// <summary>
        /// Resolves paths the same way as MoveToInstallFiles. Paths in lockedPath and config files
        /// are left in place. Every listed file counts one progress step, even if it is missing or
        /// skipped. A manifest without listed files has its whole install folder deleted
        /// recursively. Returns 1 on any exception.
        /// </summary>
        private int DeleteInstallFile(ComponentPackageManifest manifest, List<String> lockedPath, IActionMonitor monitor, IInstallMonitor installMointor)
        {
            try
            {
                monitor.WriteLog($"Deleting '{manifest.Name}' files...");

                var files = manifest.ComponentFiles;

                var installPath = PathHelper.GetInstallPath(manifest, this.InstallType);
                var loopPaths = new List<string>();
                loopPaths.Add(installPath);

                if (files.Count() > 0)
                {
                    foreach (var path in loopPaths)
                    {
                        foreach (var file in files)
                        {
                            lock (_lockObject)
                            {
                                var relativePath = file.Path ?? "";
                                var destFile = new FileInfo(relativePath.Contains('%') == true ? Path.Combine(PathHelper.GetEnvironmentPath(relativePath), file.Name) :
                                    Path.Combine(path, relativePath, file.Name));
                                // This is a List.Contains exact string match, so a locked path
                                // must equal the built full path character for character.
                                if (lockedPath.Contains(destFile.FullName) == true)
                                {
                                    monitor.WriteLog($"Skip : {destFile.FullName}. This file is used from other components.");
                                }
                                else if (destFile.Exists)
                                {
                                    if (destFile.Extension.ToLower().Contains(".config") == true)
                                        monitor.WriteLog($" Do not delete the config file : {destFile.FullName}");
                                    else
                                        destFile.Delete();
                                    monitor.WriteLog($"Deleting file : {destFile.FullName}");
                                }
                                else
                                {
                                    monitor.WriteLog($"Warning: {destFile.FullName} does not exist!!!");
                                }
                                installMointor.CurCount++;
                                installMointor.UpdateProgress(installMointor.Tag);
                            }
                        }
                    }
                }
                else
                {
                    // If the manifest's InstallPath is in the locked list, the folder stays and
                    // the method returns success.
                    if (lockedPath.Contains(manifest.InstallPath) == true)
                    {
                        monitor.WriteLog($"This folder is used from other components :  {installPath}");
                        installMointor.CurCount++;
                        return 0;
                    }

                    lock (_lockObject)
                    {
                        var installDir = new DirectoryInfo(installPath);
                        if (installDir.Exists)
                        {
                            if (Directory.Exists(installPath))
                            {
                                Directory.Delete(installPath, true);
                            }
                            installMointor.CurCount++;
                            installMointor.UpdateProgress(installMointor.Tag);
                            monitor.WriteLog($"Deleting folder : {installPath}");
                        }
                        else
                        {
                            monitor.WriteLog($"warning not exists to folder {installPath}");
                        }
                    }
                }
 
                monitor.WriteLog($"Finished delete '{manifest.Name}' files.");
            }
            catch (Exception ex)
            {
                monitor.WriteLog(ex.ToString());
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Deletes the manifest copy in the application path. A missing file returns 1, which makes
        /// UninstallPackage fail after the component files are already gone.
        /// </summary>
        private int DeleteManifestFile(ComponentPackageManifest manifest, IActionMonitor monitor, IInstallMonitor installMointor)
        {
            var manifestFile = new FileInfo(Path.Combine(PathHelper.GetApplicationPath(), manifest.FileName));
            if (manifestFile.Exists)
            {
                manifestFile.Delete();
                monitor.WriteLog($"Deleting manifest file: {manifestFile.FullName}");
            }
            else
            {
                return 1;
            }

            return 0;
        }

        //Backup the installed version to the zip file.
        public string BackupPackage(PackageInfo info, string backupFilePath, IActionMonitor monitor)
        {
            try
            {
                if (info.CurManifest == null) return string.Empty;
                var dataDir = info.CurManifest.Directory;

                // Creates the backup file's parent folder if it does not exist.
                var backupFileDir = Path.GetDirectoryName(backupFilePath);
                if (!Directory.Exists(backupFileDir))
                {
                    Directory.CreateDirectory(backupFileDir);
                }

                var fileInfos = info.CurManifest.ComponentFiles;

                monitor.WriteLog(string.Format("start create backup file: {0} version...", info.CurManifest.Version), true);

                //file not exists to backup  zip
                if (fileInfos == null || (fileInfos != null && fileInfos.Count() == 0))
                {
                    ZipArchive.CreateFromDirectory(dataDir, backupFilePath);
                }
                else
                {

                    var zipFiles = fileInfos.Select(x => x.Name).ToList();

                    // The manifest's own file name is added so a file of that name under the data
                    // directory goes into the backup too.
                    zipFiles.Add(info.CurManifest.FileName);

                    Zip(dataDir, backupFilePath, zipFiles);
                }
                monitor.WriteLog($"backup file path : {backupFilePath} ...", true);
                monitor.WriteLog($"done..");

                return backupFilePath;
            }
            catch (Exception ex)
            {
                monitor.WriteLog(ex.ToString());
                return string.Empty;
            }
        }

        /// <param name="source">Path of root folder where components are installed</param>
        /// <param name="dest">Path of the zip file that will be saved</param>
        /// <param name="cfiles">List of files that need to backup in an component </param>
        private void Zip(string source, string dest, List<string> cfiles)
        {
            try
            {
                // Builds the archive with every matching file placed under "/" and its subfolders,
                // then saves it to dest. Any exception is dropped here, so BackupPackage still
                // returns the path.
                using (var zip = ZipArchive.OpenWrite())
                {
                    DoZip(zip, source, cfiles, "/");
                    zip.Save(dest);
                }
            }
            catch(Exception)
            {
                //Does not exist in a file to be backed up
            }
        }

        /// <summary>
        /// Walks mdir recursively and adds every file whose name is in cfiles, at any depth, with a
        /// case-sensitive comparison. The zip folder mirrors the disk folder: mdir\sub\a.dll goes
        /// under "/sub/". Folders are always walked, even if no file in them matches.
        /// </summary>
        private void DoZip(ZipArchive zip, string mdir, List<string> cfiles, string targetDir = "/")
        {
            DirectoryInfo dInfo = new DirectoryInfo(mdir);

            foreach (var fInfo in dInfo.GetFileSystemInfos())
            {
                if ((fInfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    DirectoryInfo di = new DirectoryInfo(fInfo.FullName);
                    string folderName = di.Name;
                    DoZip(zip, fInfo.FullName, cfiles, targetDir + folderName + @"/");
                }
                else
                {
                    if (cfiles.Contains(fInfo.Name) == true)
                        zip.UpdateFile(fInfo.FullName, targetDir);
                }
            }
        }

        /// <summary>
        /// Finds the public methods of type carrying a CustomActionAttribute for the given timing
        /// and runs them in ascending Priority order. Each is invoked with no target, so it must be
        /// static and take (manifest, monitor) and return an int. The results are summed; for
        /// example, returns 0 and 3 give 3, which callers treat as failure. A null type gives 0,
        /// and a thrown exception reaches the caller's handler.
        /// </summary>
        private int ExecuteCustomAction(ComponentPackageManifest manifest, Type type, CustomActionTiming timing, IActionMonitor monitor)
        {
            int ret = 0;
            if (type != null)
            {
                var mis = new List<Tuple<MethodInfo, int>>();

                foreach (MethodInfo mi in type.GetMethods())
                {
                    foreach (object attrs in mi.GetCustomAttributesEx(typeof(CustomActionAttribute), false))
                    {
                        CustomActionAttribute attr = attrs as CustomActionAttribute;
                        if (attr != null && attr.Timing == timing)
                        {
                            mis.Add(Tuple.Create(mi, attr.Priority));
                        }
                    }
                }

                // OrderBy is stable, so methods with equal Priority run in the order GetMethods
                // returned them.
                foreach (var mi in mis.OrderBy(x => x.Item2))
                {
                    ret += (int)mi.Item1.Invoke(null, new object[] { manifest, monitor });
                }
            }

            return ret;
        }

        /// <summary>
        /// Copies, without deleting, the .vfe and .vdz files in the install directory whose names
        /// match a component file name, ignoring case. They go into the feature extension folder,
        /// overwriting copies already there. It does nothing when the install directory is missing.
        /// </summary>
        internal void MoveDomainFile(ComponentPackageManifest manifest, IActionMonitor monitor)
        {
            var targetDir =new DirectoryInfo(PathHelper.GetInstallPath(manifest, this.InstallType));
            if (!targetDir.Exists) return;

            // The pattern needs at least one character before a lowercase ".vfe" or ".vdz"
            // extension; Regex.IsMatch here is case-sensitive.
            var filtered =  targetDir.GetFiles("*.*").Where(file => Regex.IsMatch(file.Name, "^.+\\.(vfe|vdz)$"));

            var compareFileName = manifest.ComponentFiles.Select(x => x.Name.ToLower()).ToList();


            var backupPath = PathHelper.GetFeatureExtentionDir();
            if (!Directory.Exists(backupPath))
            {
                Directory.CreateDirectory(backupPath);
            }

            foreach (var file in filtered)
            {
                if (compareFileName.Contains(file.Name.ToLower()))
                {
                    var backupFullName = Path.Combine(backupPath, file.Name);
                    file.CopyTo(backupFullName, true);
                }
            }
        }

        /// <summary>
        /// Recursively deletes &lt;roaming AppData&gt;\...\IDE\&lt;fileName&gt;\&lt;version&gt;.
        /// When version is null or empty, the whole &lt;fileName&gt; folder goes instead, with
        /// every version under it.
        /// </summary>
        private void DeleteDomainIdeBin(string fileName, string version, IActionMonitor monitor)
        {
            var ideDir =  Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Alrizo\IDE");

            var deleteDomainPath = string.Empty;
            if (string.IsNullOrEmpty(version))
            {
                deleteDomainPath = Path.Combine(ideDir, fileName);
            }
            else
            {
                deleteDomainPath = Path.Combine(ideDir, fileName, version);
            }
            
            if (Directory.Exists(deleteDomainPath))
            {
                Directory.Delete(deleteDomainPath, true);
                monitor.WriteLog($"Deleting ide domain directory : {ideDir}");
            }
        }

        /// <summary>
        /// Runs only if the install directory exists when it is called.
        /// </summary>
        internal void DeleteDomainFile(ComponentPackageManifest manifest, IActionMonitor monitor)
        {
            var targetDir = new DirectoryInfo(PathHelper.GetInstallPath(manifest, this.InstallType));
            if (!targetDir.Exists) return;

            DeleteDomainIdeBin(manifest.BaseLibrary, manifest.Version, monitor);
        }

        /// <summary>
        /// Combines the per-package results, keeping duplicates, in the order of pkgLst.
        /// </summary>
        public List<string> ContainFileInUseByAnotherProcess(List<PackageInfo> pkgLst)
        {
            var result = new List<string>();
            foreach (var pkg in pkgLst)
            {
                var list = this.ContainFileInUseByAnotherProcess(pkg);
                result.AddRange(list);
            }

            return result;
        }

        /// <summary>
        /// Returns the full paths of the current manifest's listed files that exist and cannot be
        /// opened exclusively. A manifest without listed files gives an empty list. Paths are built
        /// the same way as in install and uninstall.
        /// </summary>
        public List<string> ContainFileInUseByAnotherProcess(PackageInfo info)
        {
            var result = new List<string>();
            if (info.CurManifest.ComponentFiles == null || info.CurManifest.ComponentFiles.Count() == 0)
            {
                return result;
            }

            var files = info.CurManifest.ComponentFiles;
            var installPath = PathHelper.GetInstallPath(info.CurManifest, this.InstallType);
            foreach(var file in files)
            {
                var relativePath = file.Path ?? "";
                var destFile =relativePath.Contains('%') == true ? Path.Combine(PathHelper.GetEnvironmentPath(relativePath), file.Name) :
                    Path.Combine(installPath, relativePath, file.Name);
                if(new FileInfo(destFile).Exists)
                {
                    if(this.IsFileLocked(destFile))
                    {
                        result.Add(destFile);
                    }
                }
            }

            result.Count();
            return result;
        }

        /// <summary>
        /// Tries to open the file for read and write with no sharing. Any exception counts as
        /// locked, so a read-only or access-denied file is reported as well as one held by another
        /// process.
        /// </summary>
        private bool IsFileLocked(string fileName)
        {
            FileStream stream = null;

            try
            {
                stream = File.Open(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (Exception)
            {
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return false;
        }

        /// <summary>
        /// Recursively copies a folder, overwriting files with the same name and creating the
        /// destination when needed. It throws DirectoryNotFoundException when the source is
        /// missing.
        /// </summary>
        public void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirName);
            }

            // Listed before the destination is created, so a destination created here inside the
            // source is not copied into itself.
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, true);
            }

            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }
    }
}
