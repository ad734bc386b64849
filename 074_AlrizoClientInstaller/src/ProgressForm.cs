using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Alrizo.Studio.Configurator;
using AlrizoClientInstaller.Common;
using AlrizoClientInstaller.Library;
using AlrizoClientInstaller.Tools;

namespace AlrizoClientInstaller
{
    /// <summary>
    /// Unattended run: installs the given package files (isInstall) or removes the installed
    /// packages of the given names, shows the progress and closes itself when done.
    /// </summary>
    public class ProgressForm : Form, IInstallMonitor
    {
        private readonly string[] _items;
        private readonly IActionMonitor _log;
        private readonly bool _isInstall;
        private readonly ProgressBar _progressBar = new ProgressBar { Dock = DockStyle.Bottom, Height = 22, Maximum = 100 };
        private readonly Label _label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };

        public double MaxCount { get; set; }
        public double CurCount { get; set; }

        /// <summary>
        /// True when every package was installed or removed.
        /// </summary>
        public bool Succeeded { get; private set; }

        public ProgressForm(string[] items, IActionMonitor log, bool isInstall)
        {
            _items = items;
            _log = log;
            _isInstall = isInstall;

            Text = "Alrizo Client Installer";
            Size = new Size(460, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            _label.Text = isInstall ? "Installing..." : "Uninstalling...";
            Controls.Add(_label);
            Controls.Add(_progressBar);

            Shown += (s, e) => new Thread(Run) { IsBackground = true }.Start();
        }

        private void Run()
        {
            try
            {
                var tools = new PackageTools();
                MainForm.CurViewType = InterfaceUIType.InitView;
                tools.LoadInstalledPackageInfo();

                List<PackageInfo> packages;
                if (_isInstall)
                {
                    MainForm.CurViewType = InterfaceUIType.InstallingView;
                    tools.UpdateTargetPackage(tools.LoadUpdatePackageFile(_items), true);
                    packages = tools.TargetPackageInfoLst.Cast<PackageInfo>().ToList();
                    if (packages.Count == 0)
                        _log.WriteLog("The selected packages are already installed.", true);
                    Succeeded = packages.Count > 0 && InstallTools.InstallPackage(packages, _log, this);
                }
                else
                {
                    MainForm.CurViewType = InterfaceUIType.UnInstallingView;
                    packages = tools.PackageInfoLst.Where(x => _items.Contains(x.PackageName, StringComparer.OrdinalIgnoreCase)).Cast<PackageInfo>().ToList();
                    foreach (var name in _items.Where(x => !packages.Any(p => string.Equals(p.PackageName, x, StringComparison.OrdinalIgnoreCase))))
                        _log.WriteLog($"Package '{name}' is not installed.", true);
                    Succeeded = packages.Count > 0 && InstallTools.UninstallPackage(packages, _log, this);
                }
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex.Message, true);
                Succeeded = false;
            }
            finally
            {
                BeginInvoke(new Action(Close));
            }
        }

        public void UpdateProgress(object package)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object>(UpdateProgress), package);
                return;
            }
            var info = package as PackageInfo;
            if (info != null)
                _label.Text = (_isInstall ? "Installing " : "Uninstalling ") + info.Product;
            if (MaxCount > 0)
                _progressBar.Value = (int)Math.Max(0, Math.Min(100, CurCount / MaxCount * 100));
        }
    }
}
