using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Alrizo.Studio.Configurator;
using AlrizoClientInstaller.Library;
using Xunit;

namespace Alrizo.Tests.StudioUi
{
    /// <summary>
    /// Custom actions of the test package; the installer finds them through the manifest's
    /// customActionType and runs them in its own process.
    /// </summary>
    public static class InstallerTestActions
    {
        [CustomAction(CustomActionTiming.PostInstall)]
        public static int MarkInstalled(ComponentPackageManifest manifest, IActionMonitor monitor)
        {
            File.WriteAllText(Path.Combine(manifest.Directory, "installed.marker"), manifest.Version);
            return 0;
        }

        [CustomAction(CustomActionTiming.PostUninstall)]
        public static int MarkUninstalled(ComponentPackageManifest manifest, IActionMonitor monitor)
        {
            File.WriteAllText(Path.Combine(manifest.Directory, "uninstalled.marker"), manifest.Name);
            return 0;
        }
    }

    /// <summary>
    /// A package file, an installer folder (the installer and its assemblies) and a Mono registry
    /// with the client path, all under one temporary folder.
    /// </summary>
    internal sealed class InstallerSandbox : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "studioui-" + Guid.NewGuid().ToString("N"));
        public string AppDir => Path.Combine(Root, "app");
        public string PackageDir => Path.Combine(Root, "packages");
        public string TargetDir => Path.Combine(Root, "target");
        public string RegistryDir => Path.Combine(Root, "registry");
        public string BinDir => Path.Combine(Root, "bin");

        public InstallerSandbox()
        {
            Directory.CreateDirectory(AppDir);
            Directory.CreateDirectory(PackageDir);
            Directory.CreateDirectory(TargetDir);
            Directory.CreateDirectory(BinDir);

            var setupKey = Path.Combine(RegistryDir, "LocalMachine", "software", "cynotec", "alrizo", "setup");
            Directory.CreateDirectory(setupKey);
            File.WriteAllText(Path.Combine(setupKey, "values.xml"),
                "<values>\n<value name=\"ClientPath\"\ntype=\"string\">" + TargetDir + "</value>\n</values>");

            // CodeBase, not Location: the test runner may shadow-copy assemblies one by one.
            var installer = new Uri(typeof(PackageManager).Assembly.CodeBase).LocalPath;
            CopyWithReferences(installer);
            var actions = new Uri(typeof(InstallerTestActions).Assembly.CodeBase).LocalPath;
            File.Copy(actions, Path.Combine(AppDir, Path.GetFileName(actions)), true);
            File.Copy(installer + ".config", Path.Combine(AppDir, Path.GetFileName(installer) + ".config"));
        }

        private void CopyWithReferences(string file)
        {
            var target = Path.Combine(AppDir, Path.GetFileName(file));
            if (File.Exists(target))
                return;
            File.Copy(file, target);
            var dir = Path.GetDirectoryName(file);
            foreach (var reference in Assembly.LoadFrom(file).GetReferencedAssemblies())
            {
                foreach (var candidate in new[] { ".dll", ".exe" }.Select(x => Path.Combine(dir, reference.Name + x)).Where(File.Exists))
                    CopyWithReferences(candidate);
            }
        }

        /// <summary>
        /// Writes Name.mdz: a manifest listing hello.txt, and hello.txt.
        /// </summary>
        public string WritePackage(string name, string version, string mode = "COPY")
        {
            var actions = typeof(InstallerTestActions);
            var manifest =
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<manifest xmlns=\"cynotec-solutions.com:v1:manifest\">\n" +
                "  <name>" + name + "</name>\n" +
                "  <version>" + version + "</version>\n" +
                "  <description>test package</description>\n" +
                "  <customActionType>" + actions.FullName + ", " + actions.Assembly.GetName().Name + "</customActionType>\n" +
                "  <install>" + mode + "</install>\n" +
                "  <installpath>%STUDIOUI_TARGET%</installpath>\n" +
                "  <files><file name=\"hello.txt\" path=\"\" /></files>\n" +
                "</manifest>\n";
            var file = Path.Combine(PackageDir, name + ".mdz");
            using (var zip = Alrizo.Compression.Zip.ZipArchive.OpenWrite())
            {
                zip.CreateEntry(name + "-manifest.xml", new MemoryStream(Encoding.UTF8.GetBytes(manifest)));
                zip.CreateEntry("hello.txt", new MemoryStream(Encoding.ASCII.GetBytes("hello")));
                zip.Save(file);
            }
            return file;
        }

        /// <summary>
        /// Runs the installer under Mono with the sandbox's registry; returns its output.
        /// </summary>
        public string Run(params string[] args)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDir, "AlrizoClientInstaller.exe") + "\" " + string.Join(" ", args.Select(x => "\"" + x + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = Root,
            };
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = RegistryDir;
            info.EnvironmentVariables["STUDIOUI_TARGET"] = TargetDir;
            // Programs that the installer starts by name (cmd.exe) are looked up here first.
            info.EnvironmentVariables["PATH"] = BinDir + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEndAsync();
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                    Assert.True(false, "installer did not finish");
                }
                return output.Result + error.Result;
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    public class ClientInstallerTests
    {
        [Fact]
        public void AutoInstallUnpacksThePackageAndRunsItsCustomAction_UninstallRemovesIt()
        {
            using (var sandbox = new InstallerSandbox())
            {
                sandbox.WritePackage("Tool", "1.2.3.4");

                var log = sandbox.Run("-install:Tool.mdz", "-basedir:" + sandbox.PackageDir, "-auto");

                Assert.True(File.Exists(Path.Combine(sandbox.TargetDir, "hello.txt")), log);
                Assert.Equal("hello", File.ReadAllText(Path.Combine(sandbox.TargetDir, "hello.txt")));
                Assert.Equal("1.2.3.4", File.ReadAllText(Path.Combine(sandbox.TargetDir, "installed.marker")));
                Assert.True(File.Exists(Path.Combine(sandbox.AppDir, "Tool-manifest.xml")), log);

                log = sandbox.Run("-uninstall:Tool", "-auto");

                Assert.False(File.Exists(Path.Combine(sandbox.TargetDir, "hello.txt")), log);
                Assert.False(File.Exists(Path.Combine(sandbox.AppDir, "Tool-manifest.xml")));
                Assert.Equal("Tool", File.ReadAllText(Path.Combine(sandbox.TargetDir, "uninstalled.marker")));
            }
        }

        [Fact]
        public void AutoInstallOfADomainPackageWithTheMLPackageOfItsVersionInstallsBoth()
        {
            using (var sandbox = new InstallerSandbox())
            {
                sandbox.WritePackage("Cosmos", "3.0.0.0", "DOMAIN");
                sandbox.WritePackage("ML", "3.0.0.0", "DOMAIN");

                var log = sandbox.Run("-install:Cosmos.mdz;ML.mdz", "-basedir:" + sandbox.PackageDir, "-auto");

                Assert.Contains("'Cosmos' package installation complete", log);
                Assert.Contains("'ML' package installation complete", log);
            }
        }

        [Fact]
        public void AutoInstallRunsThePackageScriptThatWritesMuchToStandardError()
        {
            using (var sandbox = new InstallerSandbox())
            {
                sandbox.WritePackage("Tool", "1.2.3.4");
                File.WriteAllText(Path.Combine(sandbox.PackageDir, "Tool-Script.ps1"), "Write-Warning 'check the settings'\n");
                // Stands in for cmd.exe /C powershell.exe ... -file Tool-Script.ps1: a script whose
                // warnings (standard error) outgrow the pipe's buffer, then one line of output.
                var shell = Path.Combine(sandbox.BinDir, "cmd.exe");
                File.WriteAllText(shell, "#!/bin/sh\ni=0\nwhile [ $i -lt 5000 ]; do echo \"WARNING: check the settings ($i)\" >&2; i=$((i+1)); done\necho done\n");
                Process.Start("chmod", "+x \"" + shell + "\"").WaitForExit();

                var log = sandbox.Run("-install:Tool.mdz", "-basedir:" + sandbox.PackageDir, "-auto");

                Assert.Contains("Done script return value : 0", log);
                Assert.Contains("CustomScript Success", File.ReadAllText(Path.Combine(sandbox.PackageDir, "Tool-Script.log")));
            }
        }

        [Fact]
        public void InstallOfAMissingPackageFileInstallsNothing()
        {
            using (var sandbox = new InstallerSandbox())
            {
                var log = RunWithMessageBoxes("-install:Missing.mdz", "-basedir:" + sandbox.PackageDir, "-auto");

                Assert.Contains("Package file 'Missing.mdz'  not found.", log.Output);
                Assert.Equal(new[] { "Help" }, log.Boxes);
                Assert.Empty(Directory.GetFiles(sandbox.TargetDir));
            }
        }

        [Fact]
        public void UnknownOptionShowsTheHelp()
        {
            var result = RunWithMessageBoxes("-frobnicate");

            Assert.Equal(new[] { "Help" }, result.Boxes);
        }

        [Fact]
        public void PackageManifestOfAnMdzReadsItsComponents()
        {
            using (var sandbox = new InstallerSandbox())
            {
                var file = sandbox.WritePackage("Reader", "2.0.1.0");

                var packages = new PackageManager(InstallerType.Client).ExtractManifests(file);

                var package = Assert.Single(packages);
                Assert.Equal("Reader", package.PackageName);
                Assert.Equal("2.0.1.0", package.DetailVersion);
                Assert.Equal(InstallMode.Copy, package.InstallMode);
                Assert.Equal(new[] { "hello.txt" }, package.CurManifest.ComponentFiles.Select(x => x.Name));
                Assert.Equal(new[] { file }, package.ZipPath);
            }
        }

        private class BoxRun
        {
            public List<string> Boxes = new List<string>();
            public string Output;
        }

        /// <summary>
        /// Runs the installer's Main in this process on a UI thread; every message box it opens is
        /// noted by its caption and closed.
        /// </summary>
        private static BoxRun RunWithMessageBoxes(params string[] args)
        {
            var result = new BoxRun();
            var main = typeof(PackageManager).Assembly.GetType("AlrizoClientInstaller.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            var output = new StringWriter();
            Exception error = null;
            var thread = new Thread(() =>
            {
                // a box still closing when the next tick comes is closed again but noted once
                var noted = new HashSet<Form>();
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Only the message boxes this thread opened; other tests may show forms too.
                        if (form.Modal && !form.InvokeRequired)
                        {
                            if (noted.Add(form)) result.Boxes.Add(form.Text);
                            form.Close();
                        }
                    }
                };
                timer.Start();
                var oldOut = Console.Out;
                Console.SetOut(output);
                try
                {
                    main.Invoke(null, new object[] { args });
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    Console.SetOut(oldOut);
                    timer.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(60000), "installer did not return");
            Assert.Null(error);
            result.Output = output.ToString();
            return result;
        }
    }
}
