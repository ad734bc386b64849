/*
 * Tracks the client packages installed under the application path and the packages picked for
 * update or uninstall, and exposes both sets through BindingLists that wrap private Lists.
 * LoadInstalledPackageInfo fills the installed list and picks the base package.
 * LoadUpdatePackageFile checks manifests pulled from mdz files against that list, so it expects
 * the installed list to be loaded first. UpdateTargetPackage builds the target list from a chosen
 * set, and the check methods count or collect the checked targets.
 */
using Alrizo.Studio.Configurator;
using AlrizoClientInstaller.Common;
using AlrizoClientInstaller.Library;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace AlrizoClientInstaller.Tools
{
    public class PackageTools
    {
        private ClientPackageInfo _basePackage;

        public ClientPackageInfo BasePackage => _basePackage;

        /// <summary>
        /// The BindingList wraps this list without copying it, so direct edits to the inner list
        /// raise no list events; ResetBindings must follow them.
        /// </summary>
        private List<ClientPackageInfo> _pkgInnerLst = new List<ClientPackageInfo>();
        public BindingList<ClientPackageInfo> PackageInfoLst;

        private List<ClientPackageInfo> _targetInnerLst = new List<ClientPackageInfo>();
        public BindingList<ClientPackageInfo> TargetPackageInfoLst;

        private PackageManager _packageManager;

        #region Initialize

        public PackageTools()
        {
            this.PackageInfoLst = new BindingList<ClientPackageInfo>(_pkgInnerLst);
            this.TargetPackageInfoLst = new BindingList<ClientPackageInfo>(_targetInnerLst);
            this._packageManager = PackageManager.Instance(InstallerType.Client);
        }

        public void LoadInstalledPackageInfo()
        {
            // Clearing the list and the base package first means a reload never keeps stale
            // entries or an old base.
            _pkgInnerLst.Clear();
            _basePackage = null;
            var packageLst = this.FindInstalledPackages();
            var baseName = AppConfiguration.GetAppConfig(KnownKeys.BaseManifest);
            foreach (var pkg in packageLst)
            {
                var client = new ClientPackageInfo(pkg);
                // A substring match; if several manifests match, the last one in load order
                // becomes the base, and if none match the base stays null.
                if (client.CurManifest.FileName.Contains(baseName))
                {
                    this._basePackage = client;
                }
                _pkgInnerLst.Add(client);
            }
            // Ordering comes from ClientPackageInfo's own comparison, not from load order.
            this._pkgInnerLst.Sort();
            this.PackageInfoLst.ResetBindings();
        }

        /// <summary>
        ///  Find installed packageinfo.
        /// </summary>
        private List<PackageInfo> FindInstalledPackages()
        {
            var dic = new DirectoryInfo(PathHelper.GetApplicationPath());
            // A missing application folder yields an empty list, so the installed list ends up
            // empty rather than failing.
            if (!dic.Exists)
            {//If there is no existing path, the program will not work
                return new List<PackageInfo>();
            }
            var pkgMgr = this._packageManager;
            return pkgMgr.LoadPackage(dic);
        }

        #endregion Initialize

        #region Load Update File

        /// <summary>
        /// Gathers the manifests from every file, sorts them, then checks each in turn; the first
        /// failed check throws, and nothing is returned for the batch.
        /// </summary>
        public List<ClientPackageInfo> LoadUpdatePackageFile(string[] files)
        {
            var localPackage = new List<ClientPackageInfo>();
            var updatePackage = new List<PackageInfo>();
            foreach (var file in files)
            {
                var lst = this._packageManager.ExtractManifests(file);
                updatePackage.AddRange(lst);
            }
            // Packages are sorted by name, with "ML" packages placed after all others so that
            // their Domain packages are checked first.
            updatePackage.Sort
                (
                    (x, y) =>
                    x.PackageName == y.PackageName ? 0 : x.PackageName == "ML" ? 1 : y.PackageName == "ML" ? -1 :
                    x.PackageName.CompareTo(y.PackageName)
                );

            // With the sort above, names "ML", "Core" and "App" are handled as App, Core, ML.
            foreach (var pkg in updatePackage)
            {
                var mode = pkg.UpdateManifest.InstallMode;
                var packageFileName = pkg.PackageName + "." +
                                        pkg.DetailVersion + ".mdz";
                // Rejects base or mode-less packages, and any package whose name contains "Basic",
                // whatever its mode.
                if (mode == InstallMode.Basic || mode == InstallMode.None || pkg.PackageName.Contains("Basic"))
                {
                    throw new Exception(string.Format(" {0} is not a package for the client product. " +
                    "This package cannot be installed through Alrizo Client Installer."
                     , pkg.PackageName.ToString()));
                }
                // Only packages already accepted in this batch are compared, so two files for the
                // same component are refused even if their versions differ.
                if (ClientPackageListHelper.GetSamePackageName(localPackage, pkg) != null)
                {
                    throw new Exception(string.Format(" A mdz file with the same components as {0} has been detected. "
                        + "You cannot add multiple mdz files of the same components at the same time. "
                        + "Please choose either one version of the mdz file."
                         , packageFileName));
                }
                // Every package in one batch must pass the helper's version match against those
                // already accepted.
                if (ClientPackageListHelper.CheckSameVersion(localPackage, pkg) == false)
                {
                    throw new Exception(string.Format("Cannot add a mdz file with a version "
                        + "that is different from \n {0} "
                        + "Please check the version again.  "
                        , packageFileName));
                }
                // A package the helper finds already installed is skipped without error and is not
                // returned.
                if (ClientPackageListHelper.GetSamePackage(_pkgInnerLst, pkg) == null)
                {
                    // ML needs a Domain-mode package with the same detail version, either
                    // installed or accepted earlier in this batch, which is why ML sorts last.
                    if (pkg.PackageName == "ML" &&
                        this._pkgInnerLst.Any(x => x.InstallMode == InstallMode.Domain
                        && x.DetailVersion == pkg.DetailVersion) == false
                        && localPackage.Any(x => x.InstallMode == InstallMode.Domain
                        && x.DetailVersion == pkg.DetailVersion) == false)
                    {
                        throw new Exception(string.Format("Domain packages such as ML package version have not been installed."
                        + "\n \nPlease check the version and try again.  {0}"
                        , packageFileName));
                    }

                    var installed = ClientPackageListHelper.GetSamePackageName(this._pkgInnerLst, pkg);
                    if (installed != null)
                    {
                        // Refuses downgrades: installed 2.1.0 against 2.0.5 gives CompareTo > 0
                        // and throws, while an equal or higher version passes. A malformed
                        // DetailVersion makes the Version constructor throw.
                        if (installed.GetVersion().CompareTo(new System.Version(pkg.DetailVersion)) > 0)
                        {
                            throw new Exception(string.Format("Cannot add a mdz file with a version "
                           + "that is low version "
                           + "from {0}. Please check the version again.  "
                           , packageFileName));
                        }
                    }
                    localPackage.Add(new ClientPackageInfo(pkg));
                }
            }
            return localPackage;
        }

        #endregion Load Update File

        public void LoadUnInstallPackage()
        {
            // Fills the target list with every installed package, all unchecked.
            UpdateTargetPackage(this._pkgInnerLst, false);
        }

        public void UpdateTargetPackage(List<ClientPackageInfo> target, bool bCheck = true)
        {
            _targetInnerLst.Clear();
            foreach (var pkg in target)
            {
                // When a name matches, the installed object itself is reused, so it is shared by
                // both lists and a Check change shows in each.
                var targetInfo = ClientPackageListHelper.GetSamePackageName(_pkgInnerLst, pkg);
                if (targetInfo != null)
                {
                    // The installed entry takes the update data from pkg instead of being replaced
                    // by a new wrapper.
                    targetInfo.SetUpdateInfo(pkg);
                }
                else
                {
                    targetInfo = new ClientPackageInfo(pkg);
                }
                // Check is set on targetInfo, the item added to the target list.
                targetInfo.Check = bCheck;
                this._targetInnerLst.Add(targetInfo);
            }
            this._targetInnerLst.Sort();
            this.TargetPackageInfoLst.ResetBindings();
        }

        public int GetCheckCount()
        {
            int count = 0;
            foreach (var pkg in this.TargetPackageInfoLst)
            {
                if (pkg.Check)
                    ++count;
            }
            return count;
        }

        public void CheckPackageInfo(ClientPackageInfo pkg, bool bcheck)
        {
            pkg.Check = bcheck;
            // The state is set after Check changes so it reflects the new check value for the
            // current view type.
            pkg.SetState(MainForm.CurViewType);
        }

        public List<ClientPackageInfo> GetCheckTargetPackageInfo()
        {
            // Returns a separate list, so later changes to the bound list do not alter it.
            return this.TargetPackageInfoLst.Where(x => x.Check).ToList();
        }
    }
}
