using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AlrizoClientInstaller.Common;
using AlrizoClientInstaller.Library;
using AlrizoClientInstaller.Tools;
using AlrizoClientInstaller.UserInterface;

namespace AlrizoClientInstaller
{
    /// <summary>
    /// The installer's window: the installed packages, and the steps to add package files and
    /// install them, or to pick installed packages and remove them.
    /// </summary>
    public class MainForm : Form, IInstallMonitor
    {
        /// <summary>
        /// The step shown now; the package rows read it to set their state.
        /// </summary>
        public static InterfaceUIType CurViewType = InterfaceUIType.InitView;

        private readonly PackageTools _tools = new PackageTools();
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells };
        private readonly RichEditBoxEx _logView = new RichEditBoxEx { Dock = DockStyle.Bottom, Height = 220 };
        private readonly Button _addButton = new Button { Text = "Add package...", Width = 120 };
        private readonly Button _removeButton = new Button { Text = "Uninstall...", Width = 100 };
        private readonly Button _startButton = new Button { Text = "Start", Width = 90 };
        private readonly Button _backButton = new Button { Text = "Back", Width = 90 };

        public MainForm() : this(null)
        {
        }

        public MainForm(string[] files)
        {
            Text = "Alrizo Client Installer";
            Size = new Size(720, 620);
            StartPosition = FormStartPosition.CenterScreen;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { _backButton, _startButton, _removeButton, _addButton });
            Controls.Add(_grid);
            Controls.Add(_logView);
            Controls.Add(buttons);

            _addButton.Click += (s, e) => SelectFiles();
            _removeButton.Click += (s, e) => { _tools.LoadUnInstallPackage(); SetView(InterfaceUIType.UnInstallSetView); };
            _startButton.Click += (s, e) => Start();
            _backButton.Click += (s, e) => { _tools.LoadInstalledPackageInfo(); SetView(InterfaceUIType.InitView); };
            _grid.SelectionChanged += (s, e) =>
            {
                if (CurViewType == InterfaceUIType.InitView)
                    _logView.SetProductInfo(_grid.CurrentRow?.DataBoundItem as ClientPackageInfo);
            };
            _grid.DataBindingComplete += (s, e) => ApplyColumns();
            _grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                _grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                ChangeButton(CurViewType);
            };

            _tools.LoadInstalledPackageInfo();
            SetView(InterfaceUIType.InitView);

            if (files != null && files.Length > 0)
                Load += (s, e) => LoadFiles(files);
        }

        private void SelectFiles()
        {
            using (var dialog = new OpenFileDialog { Filter = "Alrizo component packages (*.mdz)|*.mdz", Multiselect = true })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    LoadFiles(dialog.FileNames);
            }
        }

        private void LoadFiles(string[] files)
        {
            try
            {
                var packages = _tools.LoadUpdatePackageFile(files);
                if (packages.Count == 0)
                    throw new Exception("The selected version of the component is already installed. Please select another version.");
                _tools.UpdateTargetPackage(packages, true);
                SetView(InterfaceUIType.InstallSetView);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void Start()
        {
            var install = CurViewType == InterfaceUIType.InstallSetView;
            var packages = _tools.GetCheckTargetPackageInfo().Cast<PackageInfo>().ToList();
            if (packages.Count == 0)
                return;
            SetView(install ? InterfaceUIType.InstallingView : InterfaceUIType.UnInstallingView);
            new Thread(() =>
            {
                if (install)
                    InstallTools.InstallPackage(packages, _logView, this);
                else
                    InstallTools.UninstallPackage(packages, _logView, this);
                BeginInvoke(new Action(() => SetView(install ? InterfaceUIType.InstallComplete : InterfaceUIType.UnInstallComplete)));
            }) { IsBackground = true }.Start();
        }

        private void SetView(InterfaceUIType type)
        {
            CurViewType = type;
            var list = type == InterfaceUIType.InitView ? _tools.PackageInfoLst : _tools.TargetPackageInfoLst;
            foreach (var info in list)
                info.SetState(type);
            _grid.DataSource = null;
            _grid.DataSource = list;
            ApplyColumns();
            _logView.ChangeView(type);
            ChangeButton(type);
        }

        /// <summary>
        /// Shows the columns of the step: check box, new version, state and progress only while
        /// choosing or running; the check box is editable only while choosing.
        /// </summary>
        private void ApplyColumns()
        {
            var type = CurViewType;
            foreach (DataGridViewColumn column in _grid.Columns)
            {
                column.ReadOnly = column.DataPropertyName != ColName.Check || (type != InterfaceUIType.InstallSetView && type != InterfaceUIType.UnInstallSetView);
                column.Visible = column.DataPropertyName == ColName.Product || column.DataPropertyName == ColName.Version || column.DataPropertyName == ColName.Description
                    || (type != InterfaceUIType.InitView && (column.DataPropertyName == ColName.Check || column.DataPropertyName == ColName.NewVersion || column.DataPropertyName == ColName.State || column.DataPropertyName == ColName.Progress));
            }
        }

        /// <summary>
        /// Enables the buttons that fit the step shown.
        /// </summary>
        public void ChangeButton(InterfaceUIType type)
        {
            var busy = type == InterfaceUIType.InstallingView || type == InterfaceUIType.UnInstallingView;
            var choosing = type == InterfaceUIType.InstallSetView || type == InterfaceUIType.UnInstallSetView;
            _addButton.Enabled = !busy && !choosing;
            _removeButton.Enabled = !busy && !choosing && _tools.PackageInfoLst.Count > 0;
            _startButton.Enabled = choosing && _tools.GetCheckCount() > 0;
            _backButton.Enabled = !busy && type != InterfaceUIType.InitView;
        }

        public double MaxCount { get; set; }

        public double CurCount { get; set; }

        public void UpdateProgress(object package)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object>(UpdateProgress), package);
                return;
            }
            var info = package as ClientPackageInfo;
            if (info == null || MaxCount <= 0)
                return;
            info.Progress = CurCount / MaxCount * 100;
            info.SetState(CurViewType);
            _grid.Refresh();
        }
    }
}
