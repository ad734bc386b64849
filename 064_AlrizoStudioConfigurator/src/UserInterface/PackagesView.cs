/*
 * Lists installed component packages in a grid and runs install, update, rollback and uninstall
 * through a ComponentPackageManager taken from the service provider. The grid has two modes.
 * Normal mode shows Rollback and Uninstall button columns. Update mode shows NewVersion and Update
 * check box columns, and LoadPackageFiles enters it when chosen package files hold manifests that
 * are new or newer than the installed rows. The installInfos dictionary, keyed by a row manifest's
 * Key, holds the pending install data: cell formatting reads it to shade and unlock rows, and
 * installButton_Click reads it to pick what to install. Successful rollbacks and uninstalls, and
 * install runs that reach their end, rebuild the grid through LoadPackages with a manager refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Alrizo.Common;
using Alrizo.Compression;
using Alrizo.Studio.UIComponents;

namespace Alrizo.Studio.Configurator.UserInterface
{
    /// <summary>
    /// Implements IActionMonitor and passes itself as that monitor to the package manager's
    /// extract, install, backup, rollback and uninstall calls.
    /// </summary>
    internal class PackagesView : Alrizo.Studio.UIComponents.VsUserControl, IActionMonitor
    {
        /// <summary>
        /// Pending installs keyed by the Key of the grid row they apply to. LoadPackageFiles fills
        /// it and ChangeToNormalMode clears it. A row whose key is present is shaded and its Update
        /// cell is editable.
        /// </summary>
        Dictionary<string, InstallInfo> installInfos = new Dictionary<string, InstallInfo>();

        /// <summary>
        /// Set only by the service-provider constructor; after the parameterless constructor it
        /// stays null.
        /// </summary>
        ComponentPackageManager packageManager;
        /// <summary>
        /// Each of the four mode-specific column fields is non-null only while its column is in the
        /// grid: Rollback and Uninstall in normal mode, NewVersion and Update in update mode.
        /// </summary>
        DataGridViewButtonColumn rollbackColumn = null;
        DataGridViewButtonColumn uninstallColumn = null;   
        DataGridViewTextBoxColumn newVersionColumn = null;
        DataGridViewCheckBoxColumn updateColumn = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button selectButton;
        private System.Windows.Forms.Button installButton;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.Panel logTextPanel;
        private System.Windows.Forms.RichTextBox logTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label selectedPackageLabel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button browseExecutionDirectoryButton;
        private System.Windows.Forms.TextBox executionDirectoryTextBox;
        private System.Windows.Forms.Button saveButton;
            
        /// <summary>
        /// Builds the child controls only: no manager is resolved and no packages are loaded.
        /// </summary>
        public PackagesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The manager must be resolved before InitializeUserControl, which reads IsServerMode and
        /// loads the grid from the manager.
        /// </summary>
        public PackagesView(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            packageManager = ServiceProvider.GetService<ComponentPackageManager>();
            InitializeComponent();
            InitializeUserControl();
        }

        private void InitializeUserControl()
        {
            // When the call with false yields null or empty, the call with true supplies the
            // directory instead, and that value is stored through SetRegistryExecutionDir.
            var execDir = ConfigHelper.GetExecutionParentDirectory(packageManager.IsServerMode, false);

            if (string.IsNullOrEmpty(execDir))
            {
                execDir = ConfigHelper.GetExecutionParentDirectory(packageManager.IsServerMode, true);
                ConfigHelper.SetRegistryExecutionDir(packageManager.IsServerMode, execDir);
            }
            
            executionDirectoryTextBox.Text = execDir;

            LoadPackages(false);
        }

        /// <summary>
        /// Rebuilds the grid from scratch. It clears the binding and all columns, optionally has
        /// the manager reload, then binds a fresh BindingList and leaves the grid in normal mode
        /// with all three action buttons disabled.
        /// </summary>
        private void LoadPackages(bool refreshManager)
        {
            dataGridView.DataSource = null;
            dataGridView.Columns.Clear();

            // Columns.Clear has already removed these columns. The mode switches test these
            // references to decide what to remove, so stale references must not survive.
            rollbackColumn  = null;
            uninstallColumn = null;
            newVersionColumn = null;
            updateColumn = null;

            if (refreshManager)
            {
                packageManager.LoadPackages();
            }

            var packages = new BindingList<ComponentPackageManifest>();

            // Ordering by a bool puts false first, so packages that are not execution packages
            // come before execution packages, each group sorted by Name.
            foreach (var manifest in packageManager.Packages.OrderBy(x=> ConfigHelper.IsExecutionPackage(x)).ThenBy(x=>x.Name))
            {
                packages.Add(manifest);
            }

            dataGridView.DataSource = packages;

            // Index 0 is the first column generated from the manifest's properties. It gets at
            // least 100 pixels and is sized to its content.
            dataGridView.Columns[0].MinimumWidth = 100;
            dataGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            ChangeToNormalMode();

            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                column.ReadOnly = true;

                if (column.Name == "Dependancy" || column.Name == "InstallPath")
                {
                    column.Visible = false;
                }
            }

            installButton.Enabled = false;
            cancelButton.Enabled = false;
            saveButton.Enabled = false;
        }

        /// <summary>
        /// Loads the package file the manager holds in OpenPackageFilePath, showing messages.
        /// Install and cancel set that path to null, so the file is not offered again on the next
        /// VisibleChanged.
        /// </summary>
        internal void OpenPackageFromCommandLine()
        {
            var file = packageManager.OpenPackageFilePath;

            if (string.IsNullOrEmpty(file))
            {
                return;
            }

            LoadPackageFiles(new[] { file }, true);
        }

        /// <summary>
        /// Swaps the normal-mode button columns for the NewVersion and Update columns and enables
        /// Install and Cancel. Every Update cell starts read-only; LoadPackageFiles and
        /// CellFormatting unlock it only for rows with pending install info.
        /// </summary>
        private void ChangeToUpdateMode()
        {
            installButton.Enabled = true;
            cancelButton.Enabled = true;

            dataGridView.SuspendLayout();

            if (rollbackColumn != null)
            {
                dataGridView.Columns.Remove(rollbackColumn);
                rollbackColumn = null;
            }

            if (uninstallColumn != null)
            {
                dataGridView.Columns.Remove(uninstallColumn);
                uninstallColumn = null;
            }

            // The name check stops a second call, made while already in update mode, from adding
            // the column again.
            if (!dataGridView.Columns.Contains("newVersionColumn"))
            {
                newVersionColumn = new DataGridViewTextBoxColumn();
                newVersionColumn.DataPropertyName = "NewVersion";
                newVersionColumn.Name = "newVersionColumn";
                newVersionColumn.HeaderText = "NewVersion";
                newVersionColumn.ReadOnly = true;

                dataGridView.Columns.Add(newVersionColumn);

                // The new column is appended, so setting DisplayIndex to its Index shows it at the
                // far right.
                newVersionColumn.DisplayIndex = newVersionColumn.Index;
            }

            if (!dataGridView.Columns.Contains("updateColumn"))
            {
                updateColumn = new DataGridViewCheckBoxColumn();
                updateColumn.DataPropertyName = "Update";
                updateColumn.Name = "updateColumn";
                updateColumn.HeaderText = "Update";
                updateColumn.ReadOnly = false;
                dataGridView.Columns.Add(updateColumn);

                updateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                updateColumn.DisplayIndex = updateColumn.Index;

                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    row.Cells[updateColumn.Name].ReadOnly = true;
                }
            }

            dataGridView.ResumeLayout();
        }

        /// <summary>
        /// Reverses ChangeToUpdateMode. The selected-package label is emptied, and
        /// selectButton_Click tests that text to detect a pending update. The button columns draw
        /// their fixed Text because UseColumnTextForButtonValue is set.
        /// </summary>
        private void ChangeToNormalMode()
        {
            selectedPackageLabel.Text = null;

            installButton.Enabled = false;
            cancelButton.Enabled = false;

            dataGridView.SuspendLayout();

            // With the dictionary empty, CellFormatting no longer shades any row.
            installInfos.Clear();

            if (newVersionColumn != null)
            {
                dataGridView.Columns.Remove(newVersionColumn);
                newVersionColumn = null;
            }

            if (updateColumn != null)
            {
                dataGridView.Columns.Remove(updateColumn);
                updateColumn = null;
            }

            if (!dataGridView.Columns.Contains("rollbackColumn"))
            {
                rollbackColumn = new DataGridViewButtonColumn();
                rollbackColumn.Name = "rollbackColumn";
                rollbackColumn.HeaderText = string.Empty;
                rollbackColumn.Text = "Rollback";
                rollbackColumn.UseColumnTextForButtonValue = true;
                rollbackColumn.Width = 80;
                rollbackColumn.ReadOnly = true;
                dataGridView.Columns.Add(rollbackColumn);
            }

            if (!dataGridView.Columns.Contains("uninstallColumn"))
            {
                uninstallColumn = new DataGridViewButtonColumn();
                uninstallColumn.Name = "uninstallColumn";
                uninstallColumn.HeaderText = string.Empty;
                uninstallColumn.Text = "Uninstall";
                uninstallColumn.UseColumnTextForButtonValue = true;
                uninstallColumn.Width = 80;
                uninstallColumn.ReadOnly = true;
                dataGridView.Columns.Add(uninstallColumn);
            }

            dataGridView.ResumeLayout();

            // The repaint re-runs CellFormatting against the now-empty installInfos, so every row
            // loses its shading.
            dataGridView.Refresh();
        }

        /// <summary>
        /// Removes the rows LoadPackageFiles added for packages not yet installed
        /// (installInfo.IsNew), then returns to normal mode. Matching manifests are gathered first
        /// and removed afterwards, so the bound list does not change while dataGridView.Rows is
        /// being enumerated.
        /// </summary>
        private void CancelPendingUpdate()
        {
            dataGridView.SuspendLayout();

            // While this is true, CellFormatting returns at once and does not read rows or
            // installInfos as the bound list shrinks.
            canceling = true;
            var bindingSource = dataGridView.DataSource as BindingList<ComponentPackageManifest>;

            List<ComponentPackageManifest> newManifests = new List<ComponentPackageManifest>();
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                var manifest = row.DataBoundItem as ComponentPackageManifest;
                var key = manifest.Key;

                if (installInfos.TryGetValue(key, out InstallInfo installInfo) && installInfo.IsNew)
                {
                    newManifests.Add(manifest);
                }
            }

            foreach (var manifest in newManifests)
            {
                bindingSource.Remove(manifest);
            }

            canceling = false;
            dataGridView.ResumeLayout();

            ChangeToNormalMode();
        }

        /// <summary>
        /// Appends the text, plus a line break unless newLine is false, then scrolls to the caret
        /// so the newest entry stays in view.
        /// </summary>
        public void WriteLog(string text, bool newLine = true)
        {
            logTextBox.AppendText(text);
            if (newLine) logTextBox.AppendText(System.Environment.NewLine);
            logTextBox.ScrollToCaret();
        }

        /// <summary>
        /// Each time the control becomes visible, it loads any package path still held in
        /// OpenPackageFilePath.
        /// </summary>
        private void PackagesView_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                OpenPackageFromCommandLine();
            }
        }

        /// <summary>
        /// Acts on the clicked column. The Rollback and Uninstall buttons ask for confirmation
        /// before calling the manager, and a check box cell has its value toggled when it is
        /// editable. Header clicks carry RowIndex -1 and are ignored.
        /// </summary>
        private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs args)
        {
            if (args.RowIndex < 0)
            {
                return;
            }

            dataGridView.SuspendLayout();

            var column = dataGridView.Columns[args.ColumnIndex];

            if (column == rollbackColumn)
            {
                var manifest = dataGridView.Rows[args.RowIndex].DataBoundItem as ComponentPackageManifest;

                // Rollback needs both a backup file path and a backup version. For rows lacking
                // either, CellPainting hides the button, so the click hits an empty-looking cell
                // and nothing happens.
                if(!string.IsNullOrEmpty(manifest.BackupFilePath) && !string.IsNullOrEmpty(manifest.BackupVersion))
                {
                    // In the format string, {1} is the backup version and {0} the package name.
                    // Cancel (Button2) is the default button.
                    if (ServiceProvider.GetService<IVsUIService>().ShowMessage(string.Format("Are you sure to rollback to {1} of package '{0}'?", manifest.Name, manifest.BackupVersion), "Rollback package",
                                                                        MessageBoxIcon.Question, MessageBoxButtons.OKCancel, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                    {
                        // A true result is reported as the package's service running; rollback is
                        // refused and the message is logged.
                        if (packageManager.GetServiceControllerStatus(manifest))
                        {
                            WriteLog(string.Format("'{0}' service is currently running. Please stop the service to rollback '{0}' to the previous version.", manifest.Name), true);
                        }
                        else
                        {                            
                            // A true result reloads the grid from a refreshed manager so the
                            // restored version shows. A false result is logged as the program
                            // still being open.
                            if (packageManager.RollbackPackage(manifest, this))
                            {
                                LoadPackages(refreshManager: true);
                            }
                            else
                            {
                                WriteLog(string.Format("'{0}'  is currently running. Please close the program to rollback '{0}' to the previous version.", manifest.Name), true);
                            }

                        }
                    }
                }                
            }
            else if (column == uninstallColumn)
            {
                var manifest = dataGridView.Rows[args.RowIndex].DataBoundItem as ComponentPackageManifest;

                if (ServiceProvider.GetService<IVsUIService>().ShowMessage(string.Format("Are you sure to uninstall package '{0}'?", manifest.Name), "Uninstall package",
                                                                    MessageBoxIcon.Question, MessageBoxButtons.OKCancel, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    // Only a true result reloads the grid; a failed uninstall leaves the rows as
                    // they are.
                    if (packageManager.UninstallPackage(manifest, this) == true)
                    {
                        LoadPackages(refreshManager: true);
                    }
                }
            }
            else if (column is DataGridViewCheckBoxColumn)
            {
                var row = dataGridView.Rows[args.RowIndex];
                var cell = row.Cells[column.Name];

                if (!cell.ReadOnly)
                {
                    // Convert.ToBoolean turns a null cell value into false, so the first click on
                    // an unset cell makes it true.
                    var value = Convert.ToBoolean(cell.Value);
                    row.Cells[column.Name].Value = !value;
                }
            }

            dataGridView.ResumeLayout();
        }
        /// <summary>
        /// Set only by CancelPendingUpdate, around its row removal.
        /// </summary>
        bool canceling = false;

        /// <summary>
        /// Runs for each formatted cell. It shades a row when installInfos holds its Key and keeps
        /// that row's Update cell editable only in that case. Rows whose manifest has an empty Name
        /// get the plain window colour and nothing else.
        /// </summary>
        private void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (canceling)
            {
                return;
            }

            var row = dataGridView.Rows[e.RowIndex];
            var manifest = row.DataBoundItem as ComponentPackageManifest;

            if(string.IsNullOrEmpty(manifest.Name))
            {
                row.DefaultCellStyle.BackColor = SystemColors.Window;
                return;
            }

            var key = manifest.Key;
            var exists = installInfos.ContainsKey(key);

            row.DefaultCellStyle.BackColor = exists ? SystemColors.GradientInactiveCaption : SystemColors.Window;

            if (updateColumn != null)
            {
                row.Cells[updateColumn.Name].ReadOnly = !exists;
            }
        }

        /// <summary>
        /// Rollback cells in rows that lack a backup file path or a backup version are filled with
        /// the row's background colour, or the selection colour when the row is selected. The event
        /// is marked handled so no button is drawn. Every other cell paints normally.
        /// </summary>
        private void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Index is tested against 0 because a column not yet added to a grid has Index -1.
            if (rollbackColumn != null && rollbackColumn.Index >= 0 && (e.RowIndex >= 0 && e.ColumnIndex == rollbackColumn.Index))
            {
                var row = dataGridView.Rows[e.RowIndex];
                var manifest = row.DataBoundItem as ComponentPackageManifest;
                
                if(string.IsNullOrEmpty(manifest.BackupFilePath) || string.IsNullOrEmpty(manifest.BackupVersion))
                {
                    var rect = new Rectangle(e.CellBounds.X + 1, e.CellBounds.Y + 1, e.CellBounds.Width - 4, e.CellBounds.Height - 4);
                    using (Brush gridBrush = new SolidBrush(dataGridView.GridColor), backColorBrush = row.Selected ? new SolidBrush(e.CellStyle.SelectionBackColor) : new SolidBrush(e.CellStyle.BackColor))
                    {
                        using (Pen gridLinePen = new Pen(gridBrush))
                        {
                            e.Graphics.FillRectangle(backColorBrush, e.CellBounds);

                            e.Handled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A non-empty selectedPackageLabel marks a pending update. The user must agree to cancel
        /// it before picking new files; otherwise the click does nothing. Chosen files go to
        /// LoadPackageFiles with messages shown.
        /// </summary>
        private void selectButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(selectedPackageLabel.Text))
            {
                if (ServiceProvider.GetService<IVsUIService>().ShowMessage("Pending update found. Are you sure you want to cancel pending update?", "Cancel Pending Update",
                                                                    MessageBoxIcon.Question, MessageBoxButtons.OKCancel, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    CancelPendingUpdate();
                }
                else
                {
                    return;
                }
            }
        
            var dialog = new OpenFileDialog()
            {
                Filter = "Alrizo Data Zip files(*.mdz,*.mgz)|*.mdz;*.mgz|Alrizo Plugin files(*.vplugin)|*.vplugin",
                Multiselect = true
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                var files = dialog.FileNames;
                LoadPackageFiles(files, true);
            }
        }

        /// <summary>
        /// Extracts manifests from every file through the manager, then matches each against the
        /// grid rows. Server-mode execution packages match by Key; all other packages match by
        /// Name, the key returned by ExtractManifests. A matched row with a lower installed version
        /// gets the new version, a checked and editable Update cell, and an installInfos entry. A
        /// package with no matching row gets a new bound row. If nothing ends up pending, the grid
        /// goes back to normal mode.
        /// </summary>
        internal void LoadPackageFiles(string[] files, bool showMessage)
        {
            var update = false;
            // Collects the manifests from all files before the grid changes, so a rejected package
            // ends the call while the grid is still in normal mode. A name repeated across the
            // chosen files makes Add throw ArgumentException.
            var tempCache = new Dictionary<string, InstallInfo>();

            foreach (var file in files)
            {
                var infos = packageManager.ExtractManifests(file, this);

                foreach (var kvp in infos)
                {
                    var installMode = kvp.Value.NewManifest.InstallMode;

                    // DOMAIN and PLUGIN packages install in either mode. Other packages need a
                    // matching mode: SERVER only in server mode, any other mode only in client
                    // mode. Example: a SERVER manifest in client mode compares false != true, so a
                    // message is logged and the whole call returns with nothing loaded.
                    if(installMode != InstallMode.DOMAIN && installMode != InstallMode.PLUGIN && packageManager.IsServerMode != (installMode == InstallMode.SERVER))
                    {
                        var sideType = packageManager.IsServerMode ? " Server ": "Client ";
                        WriteLog($"{sideType}Configurator 에서 {kvp.Value.NewManifest.Name} 설치 할 수 없습니다.", true);
                        return;
                    }

                    tempCache.Add(kvp.Key, kvp.Value);
                }
            }

            // No file held any manifest, so the grid and its mode are left unchanged.
            if (tempCache.Count == 0)
            {
                if (showMessage)
                {
                    MessageBox.Show("component not found.");
                }

                dataGridView.ResumeLayout();
                return;
            }

            var fileNames = files.Select(x => Path.GetFileName(x)).ToArray();
            // File names are joined with semicolons, for example "a.mdz;b.vplugin". Non-empty
            // label text is what later marks the update as pending.
            selectedPackageLabel.Text = string.Join(";", fileNames);

            ChangeToUpdateMode();

            foreach (var kvp in tempCache)
            {
                var name = kvp.Key;

                var installInfo = kvp.Value;
                var newManifest = installInfo.NewManifest;
                
                var key = newManifest.Key;
                var key2 = newManifest.Key2;
                var version = newManifest.Version;

                var isExecutionPackage = ConfigHelper.IsExecutionPackage(newManifest);
               
                // found is not reset per row; the row loop breaks as soon as it becomes true.
                var found = false;

                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    var manifest = row.DataBoundItem as ComponentPackageManifest;

                    // For a server-mode execution package, every row with a different Key is
                    // skipped, so only a Key match can set found.
                    if (packageManager.IsServerMode && isExecutionPackage)
                    {
                        if (key == manifest.Key)
                        {
                            found = true;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        var manifestName = manifest.Name;

                        if (name == manifestName)
                        {
                            found = true;
                        }
                    }

                    // Versions are compared with System.Version, and both strings must parse or
                    // the constructor throws. Example: installed 1.2.0 against new 1.10.0 compares
                    // component by component, 2 < 10, so the row is marked. An equal or older new
                    // version, or an empty installed version, still counts as found but leaves the
                    // row unmarked.
                    if (found)
                    {
                        var existingVersion = manifest.Version;
                        if (!string.IsNullOrEmpty(existingVersion))
                        {
                            var v1 = new Version(existingVersion);
                            var v2 = new Version(version);

                            var compareTo = v1.CompareTo(v2);
                            if (compareTo < 0)
                            {
                                row.Cells[newVersionColumn.Name].Value = version;
                                row.Cells[updateColumn.Name].Value = true;
                                row.Cells[updateColumn.Name].ReadOnly = false;

                                // The entry is keyed by the existing row's Key, so CellFormatting
                                // and installButton_Click find it. SetOldManifest links the
                                // install info to the installed manifest.
                                installInfos[manifest.Key] = installInfo;
                                installInfo.SetOldManifest(manifest);
                                update = true;

                                // Scrolls the grid so the marked row is visible.
                                dataGridView.FirstDisplayedScrollingRowIndex = row.Index;

                                break;
                            }
                        }

                        break;
                    }
                }


                // Packages that are not execution packages get a second pass by Name, even when
                // the first pass already matched. Here the versions are compared as
                // Version values, as in the first pass.
                if (!ConfigHelper.IsExecutionPackage(newManifest))
                {
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        var manifest = row.DataBoundItem as ComponentPackageManifest;
                        var manifestName = manifest.Name;

                        if (name == manifestName)
                        {
                            found = true;

                            var existingVersion = manifest.Version;
                            if (!string.IsNullOrEmpty(existingVersion) && new Version(existingVersion).CompareTo(new Version(version)) < 0)
                            {
                                row.Cells[newVersionColumn.Name].Value = version;
                                row.Cells[updateColumn.Name].Value = true;
                                row.Cells[updateColumn.Name].ReadOnly = false;
                                installInfos[manifest.Key] = installInfo;
                                installInfo.SetOldManifest(manifest);
                                
                                update = true;

                                dataGridView.FirstDisplayedScrollingRowIndex = row.Index;

                                break;
                            }
                        }
                    }
                }
                
                // No row matched. AddNew appends a manifest to the bound list, which the grid
                // shows as its last row. Only Name is set on it, and installInfos is keyed by that
                // new manifest's Key.
                if (!found)
                {
                    var bindingSource = dataGridView.DataSource as BindingList<ComponentPackageManifest>;
                    
                    var manifest = bindingSource.AddNew();
                    manifest.Name = name;

                    var row = dataGridView.Rows[dataGridView.Rows.Count - 1];
                    var newItem = row.DataBoundItem;

                    row.Cells[newVersionColumn.Name].Value = version;
                    row.Cells[updateColumn.Name].Value = true;
                    row.Cells[updateColumn.Name].ReadOnly = false;
                    installInfos[manifest.Key] = installInfo;

                    dataGridView.FirstDisplayedScrollingRowIndex = row.Index;

                    update = true;
                }
            }

            // Nothing new or newer was found. Leaving update mode also clears installInfos and the
            // label.
            if (!update)
            {
                ChangeToNormalMode();
                if (showMessage)
                {
                    MessageBox.Show("new component not found.");
                }
            }
        }

        /// <summary>
        /// Handles every row that has pending install info and a checked Update cell. For an
        /// update, a running service or a file in use stops the whole click early, which also skips
        /// the final reload. Otherwise backup, unload and install run in order, each only after the
        /// previous step succeeds, and a failure after a successful backup triggers a rollback. A
        /// new package is installed and, in server mode, registered as a service. All installs in
        /// one click share idMapping.
        /// </summary>
        private void installButton_Click(object sender, EventArgs e)
        {
            var idMapping = new Dictionary<string, string>();

            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                var manifest = row.DataBoundItem as ComponentPackageManifest;

                if (installInfos.ContainsKey(manifest.Key))
                {
                    if (Convert.ToBoolean(row.Cells[updateColumn.Name].Value))
                    {
                        // newManifest is the row's bound item, the same object as manifest. The
                        // manifest read from the package file is manifest2.
                        var newManifest = row.DataBoundItem as ComponentPackageManifest;
                        var installInfo = installInfos[newManifest.Key];

                        var manifest2 = installInfo.NewManifest;
                        // Updates take the install path from the installed row's manifest; new
                        // installs take it from the package's manifest.
                        var installPath = ConfigHelper.GetPackageInstallPath(packageManager.IsServerMode, installInfo.IsUpdate ? newManifest : manifest2);

                        if (installInfo.IsUpdate)
                        {
                            if (packageManager.GetServiceControllerStatus(newManifest))
                            {
                                WriteLog(string.Format("'{0}' service is currently running. Please stop the service to install '{0}'", newManifest.Name), true);
                                return;
                            }

                            if(packageManager.ContainFileInUseByAnotherProcess(newManifest, installPath, this))
                            {
                                return;
                            }

                            //--- backup
                            var backup = packageManager.BackupPackage(newManifest, installPath, this);
                            var success = backup;

                            if (success)
                            {
                                // After a successful backup, the package's manifest records the
                                // version being replaced as its BackupVersion.
                                manifest2.BackupVersion = newManifest.Version;
                                success = packageManager.UnloadPackage(newManifest, this);
                            }

                            if (success)
                            {
                                success = packageManager.InstallPackage(installInfo, installPath, idMapping, this);
                            }

                            if (success)
                            {
                                WriteLog($"Done update package '{newManifest.Name}'", true);
                                WriteLog("", true);
                            }
                            else
                            {
                                WriteLog("Error ocurred", true);
                                // Rollback is attempted only when a backup was actually made.
                                if (backup)
                                {
                                    packageManager.RollbackPackage(newManifest, this);
                                }
                            }
                        }
                        else
                        {
                            WriteLog($"Start install package '{newManifest.Name}' {manifest2.Version}...", true);

                            if (packageManager.InstallPackage(installInfo, installPath, idMapping, this))
                            {
                                if (packageManager.IsServerMode)
                                {
                                    packageManager.InstallService(installInfo.NewManifest, this);
                                }

                                WriteLog($"Done install package '{newManifest.Name}'", true);
                            }
                        }
                    }
                }
            }

            // Clearing the path keeps the next VisibleChanged from offering the same file again.
            packageManager.OpenPackageFilePath = null;
            LoadPackages(refreshManager: true);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            if (ServiceProvider.GetService<IVsUIService>().ShowMessage("Are you sure you want to cancel pending update?", "Cancel Penging Update",
                                                                MessageBoxIcon.Question, MessageBoxButtons.OKCancel, MessageBoxDefaultButton.Button2) == DialogResult.OK)
            {
                // The command-line path is cleared only when the user confirms the cancel.
                CancelPendingUpdate();
                packageManager.OpenPackageFilePath = null;
            }
        }

        /// <summary>
        /// Opens the folder dialog at the current path, or at ConfigHelper's execution directory
        /// when the box is empty. Save is enabled only when the path changed, compared in lower
        /// case, so a path that differs only in letter case leaves Save disabled.
        /// </summary>
        private void BrowseExecutionDirectoryButton_Click(object sender, EventArgs e)
        {
            var dialog = new FolderBrowserDialog();
            var serverMode = this.packageManager.IsServerMode;
            var old = executionDirectoryTextBox.Text;

            if (string.IsNullOrEmpty(executionDirectoryTextBox.Text))
            {
                dialog.SelectedPath = ConfigHelper.GetExecutionDirectory(serverMode);
            }
            else
            {
                dialog.SelectedPath = executionDirectoryTextBox.Text;
            }

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                executionDirectoryTextBox.Text = dialog.SelectedPath;
            }

            var newPath = executionDirectoryTextBox.Text.ToLower();
            saveButton.Enabled = !old.ToLower().Equals(newPath);
        }

        /// <summary>
        /// Writes the directory shown in the text box in two places: to the registry, and through
        /// SaveExecutionDirectory under ExecutionDirKey. Save then stays disabled until Browse
        /// picks a different path.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            var execDir = executionDirectoryTextBox.Text;
            ConfigHelper.SetRegistryExecutionDir(this.packageManager.IsServerMode, execDir);
            ConfigHelper.SaveExecutionDirectory(this.packageManager.IsServerMode, ConfigHelper.ExecutionDirKey, execDir);

            WriteLog("Execution folter has been changed.", true);
            saveButton.Enabled = false;
        }

        /// <summary>
        /// Disposes the designer's component container when present, then lets the base class
        /// dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a horizontal split with the title and package grid on top, and the
        /// buttons, log and execution path below. It also wires the grid's click, formatting and
        /// painting events, the button clicks and VisibleChanged. The grid selects one whole row at
        /// a time, and users cannot add, delete or resize rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.selectedPackageLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.logTextPanel = new System.Windows.Forms.Panel();
            this.logTextBox = new System.Windows.Forms.RichTextBox();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.installButton = new System.Windows.Forms.Button();
            this.selectButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.saveButton = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.browseExecutionDirectoryButton = new System.Windows.Forms.Button();
            this.executionDirectoryTextBox = new System.Windows.Forms.TextBox();
            this.logTextPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // selectedPackageLabel
            // 
            this.selectedPackageLabel.Location = new System.Drawing.Point(176, 12);
            this.selectedPackageLabel.Name = "selectedPackageLabel";
            this.selectedPackageLabel.Size = new System.Drawing.Size(214, 21);
            this.selectedPackageLabel.TabIndex = 14;
            this.selectedPackageLabel.Visible = false;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(719, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.TabIndex = 13;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 139);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(46, 17);
            this.label4.TabIndex = 12;
            this.label4.Text = "Logs: ";
            // 
            // logTextPanel
            // 
            this.logTextPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logTextPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.logTextPanel.Controls.Add(this.logTextBox);
            this.logTextPanel.Location = new System.Drawing.Point(7, 39);
            this.logTextPanel.Name = "logTextPanel";
            this.logTextPanel.Size = new System.Drawing.Size(793, 156);
            this.logTextPanel.TabIndex = 11;
            // 
            // logTextBox
            // 
            this.logTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.logTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logTextBox.Location = new System.Drawing.Point(0, 0);
            this.logTextBox.Name = "logTextBox";
            this.logTextBox.Size = new System.Drawing.Size(791, 154);
            this.logTextBox.TabIndex = 0;
            this.logTextBox.Text = "";
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Location = new System.Drawing.Point(7, 66);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowTemplate.Height = 23;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(792, 180);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellContentClick);
            this.dataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView_CellFormatting);
            this.dataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView_CellPainting);
            // 
            // installButton
            // 
            this.installButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.installButton.Location = new System.Drawing.Point(638, 8);
            this.installButton.Name = "installButton";
            this.installButton.Size = new System.Drawing.Size(75, 25);
            this.installButton.TabIndex = 2;
            this.installButton.Text = "Install";
            this.installButton.UseVisualStyleBackColor = true;
            this.installButton.Click += new System.EventHandler(this.installButton_Click);
            // 
            // selectButton
            // 
            this.selectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.selectButton.Location = new System.Drawing.Point(490, 8);
            this.selectButton.Name = "selectButton";
            this.selectButton.Size = new System.Drawing.Size(142, 25);
            this.selectButton.TabIndex = 1;
            this.selectButton.Text = "Select Package File";
            this.selectButton.UseVisualStyleBackColor = true;
            this.selectButton.Click += new System.EventHandler(this.selectButton_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 17);
            this.label3.TabIndex = 6;
            this.label3.Text = "Installation Log : ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 17);
            this.label2.TabIndex = 3;
            this.label2.Text = "Installed Packages: ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(223, 24);
            this.label1.TabIndex = 2;
            this.label1.Text = "Package Information";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.dataGridView);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.saveButton);
            this.splitContainer1.Panel2.Controls.Add(this.label5);
            this.splitContainer1.Panel2.Controls.Add(this.browseExecutionDirectoryButton);
            this.splitContainer1.Panel2.Controls.Add(this.executionDirectoryTextBox);
            this.splitContainer1.Panel2.Controls.Add(this.label3);
            this.splitContainer1.Panel2.Controls.Add(this.logTextPanel);
            this.splitContainer1.Panel2.Controls.Add(this.label4);
            this.splitContainer1.Panel2.Controls.Add(this.selectedPackageLabel);
            this.splitContainer1.Panel2.Controls.Add(this.selectButton);
            this.splitContainer1.Panel2.Controls.Add(this.cancelButton);
            this.splitContainer1.Panel2.Controls.Add(this.installButton);
            this.splitContainer1.Size = new System.Drawing.Size(803, 500);
            this.splitContainer1.SplitterDistance = 249;
            this.splitContainer1.TabIndex = 15;
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.Location = new System.Drawing.Point(715, 212);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(79, 25);
            this.saveButton.TabIndex = 40;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 216);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(114, 17);
            this.label5.TabIndex = 39;
            this.label5.Text = "Execution Path : ";
            // 
            // browseExecutionDirectoryButton
            // 
            this.browseExecutionDirectoryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.browseExecutionDirectoryButton.Location = new System.Drawing.Point(634, 212);
            this.browseExecutionDirectoryButton.Name = "browseExecutionDirectoryButton";
            this.browseExecutionDirectoryButton.Size = new System.Drawing.Size(79, 25);
            this.browseExecutionDirectoryButton.TabIndex = 38;
            this.browseExecutionDirectoryButton.Text = "Browse";
            this.browseExecutionDirectoryButton.UseVisualStyleBackColor = true;
            this.browseExecutionDirectoryButton.Click += new System.EventHandler(this.BrowseExecutionDirectoryButton_Click);
            // 
            // executionDirectoryTextBox
            // 
            this.executionDirectoryTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.executionDirectoryTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.executionDirectoryTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.executionDirectoryTextBox.Location = new System.Drawing.Point(125, 212);
            this.executionDirectoryTextBox.Name = "executionDirectoryTextBox";
            this.executionDirectoryTextBox.ReadOnly = true;
            this.executionDirectoryTextBox.Size = new System.Drawing.Size(507, 24);
            this.executionDirectoryTextBox.TabIndex = 37;
            // 
            // PackagesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.splitContainer1);
            this.Font = new System.Drawing.Font("Tahoma", 10F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(528, 500);
            this.Name = "PackagesView";
            this.Size = new System.Drawing.Size(803, 500);
            this.VisibleChanged += new System.EventHandler(this.PackagesView_VisibleChanged);
            this.logTextPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
