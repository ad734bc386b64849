// Stand-in for DevExpress.XtraGrid.GridControl: a control that shows its DataSource through its main view in a
// Windows Forms DataGridView (virtual mode), forwarding focus, selection, editing, clicks and menus to the view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public class GridLevelNode
    {
        public GridLevelNode() { Nodes = new GridLevelNodeCollection(); }
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get; }
        public bool HasChildren => Nodes.Count > 0;
    }
    public class GridLevelNodeCollection : List<GridLevelNode>
    {
        public void AddRange(GridLevelNode[] nodes) { base.AddRange(nodes); }
        public GridLevelNode Add(string relationName, BaseView template) { var n = new GridLevelNode { RelationName = relationName, LevelTemplate = template }; Add(n); return n; }
    }
    public class GridLevelTree : GridLevelNode { }

    public class ViewRepositoryCollection : List<BaseView>
    {
        public void AddRange(BaseView[] views) { foreach (var v in views) if (!Contains(v)) Add(v); }
        public new void Add(BaseView v) { if (!Contains(v)) base.Add(v); }
    }

    public class ControlNavigatorButtons
    {
        public NavigatorButton Append { get; } = new NavigatorButton();
        public NavigatorButton Remove { get; } = new NavigatorButton();
        public NavigatorButton Edit { get; } = new NavigatorButton();
        public NavigatorButton EndEdit { get; } = new NavigatorButton();
        public NavigatorButton CancelEdit { get; } = new NavigatorButton();
        public NavigatorButton First { get; } = new NavigatorButton();
        public NavigatorButton Last { get; } = new NavigatorButton();
        public NavigatorButton Next { get; } = new NavigatorButton();
        public NavigatorButton Prev { get; } = new NavigatorButton();
        public NavigatorButton NextPage { get; } = new NavigatorButton();
        public NavigatorButton PrevPage { get; } = new NavigatorButton();
    }
    public class NavigatorButton { public bool Visible { get; set; } = true; public bool Enabled { get; set; } = true; public string Hint { get; set; } }
    public class ControlNavigator { public string Name { get; set; } public bool Enabled { get; set; } = true; public Padding Margin { get; set; } public ControlNavigatorButtons Buttons { get; } = new ControlNavigatorButtons(); public bool Visible { get; set; } = true; public string TextStringFormat { get; set; } public event EventHandler ButtonClick; }

    [DefaultEvent("Click")]
    public class GridControl : UserControl, ISupportInitialize, DevExpress.XtraPrinting.IPrintable
    {
        public const int InvalidRowHandle = -2147483648;
        public const int NewItemRowHandle = -2147483647;
        public const int AutoFilterRowHandle = -2147483646;

        readonly DataGridView grid;
        readonly Label footer;
        BaseView mainView;
        object dataSource;
        string dataMember = "";
        bool syncing, keepSelection;

        public GridControl()
        {
            grid = new InnerDataGridView(this)
            {
                Dock = DockStyle.Fill, VirtualMode = true, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, RowHeadersWidth = 24, BackgroundColor = SystemColors.Window,
                AllowUserToResizeRows = false, EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2
            };
            footer = new Label { Dock = DockStyle.Bottom, Height = 20, Visible = false, TextAlign = ContentAlignment.MiddleLeft };
            Controls.Add(grid);
            Controls.Add(footer);
            grid.CellValueNeeded += Grid_CellValueNeeded;
            grid.CellValuePushed += Grid_CellValuePushed;
            grid.CellFormatting += Grid_CellFormatting;
            grid.CellBeginEdit += Grid_CellBeginEdit;
            grid.CellPainting += Grid_CellPainting;
            grid.CellEndEdit += (s, e) => (FocusedView as ColumnView)?.HideEditor();
            grid.CurrentCellChanged += Grid_CurrentCellChanged;
            grid.SelectionChanged += Grid_SelectionChanged;
            grid.CellMouseClick += Grid_CellMouseClick;
            grid.ColumnHeaderMouseClick += Grid_ColumnHeaderMouseClick;
            grid.ColumnWidthChanged += (s, e) => { if (e.Column.Tag is GridColumn c) c.Width = e.Column.Width; };
            grid.DataError += (s, e) => e.ThrowException = false;
            grid.Click += (s, e) => { OnClick(e); mainView?.RaiseClick(e); };
            grid.DoubleClick += (s, e) => { OnDoubleClick(e); mainView?.RaiseDoubleClick(e); };
            grid.KeyDown += (s, e) => { OnKeyDown(e); mainView?.RaiseKeyDown(e); };
            grid.KeyUp += (s, e) => { OnKeyUp(e); mainView?.RaiseKeyUp(e); };
            grid.KeyPress += (s, e) => { OnKeyPress(e); mainView?.RaiseKeyPress(e); };
            grid.MouseDown += (s, e) => { OnMouseDown(e); mainView?.RaiseMouseDown(e); };
            grid.MouseUp += (s, e) => { OnMouseUp(e); mainView?.RaiseMouseUp(e); };
            grid.MouseMove += (s, e) => { OnMouseMove(e); mainView?.RaiseMouseMove(e); };
            grid.GotFocus += (s, e) => mainView?.RaiseGotFocus();
            grid.LostFocus += (s, e) => mainView?.RaiseLostFocus();
            Size = new Size(400, 200);
        }

        /// <summary>
        /// Mono's DataGridView makes the clicked cell current and selects its row alone on a mouse down of any button;
        /// a right-click on a selected row keeps the view's selected rows and focused row, as XtraGrid does, so the row
        /// menu (shown from the MouseDown event) acts on every selected row.
        /// </summary>
        sealed class InnerDataGridView : DataGridView
        {
            readonly GridControl owner;
            public InnerDataGridView(GridControl owner) { this.owner = owner; }
            protected override void OnMouseDown(MouseEventArgs e)
            {
                var ht = HitTest(e.X, e.Y);
                if (e.Button != MouseButtons.Right || ht.Type != DataGridViewHitTestType.Cell || !Rows[ht.RowIndex].Selected) { base.OnMouseDown(e); return; }
                owner.keepSelection = true;
                try { base.OnMouseDown(e); }
                finally { owner.keepSelection = false; }
                // the view's focus and selection, which the mouse down left alone, back on the grid
                owner.SyncFocusToGrid();
                owner.SyncSelectionToGrid(owner.MainColumnView);
            }
        }

        /// <summary>The DataGridView that shows the main view.</summary>
        [Browsable(false)] public DataGridView InnerGrid => grid;

        public object DataSource
        {
            get => dataSource;
            set
            {
                if (dataSource is IBindingList oldList) oldList.ListChanged -= Source_ListChanged;
                if (dataSource is BindingSource oldBs) oldBs.ListChanged -= Source_ListChanged;
                dataSource = value;
                if (dataSource is IBindingList newList) newList.ListChanged += Source_ListChanged;
                if (dataSource is BindingSource newBs) newBs.ListChanged += Source_ListChanged;
                if (dataSource is DataTable dt) dt.DefaultView.ListChanged += Source_ListChanged;
                WatchMember();
                EnsureMainView();
                // as DevExpress does, a grid still in its designer's BeginInit waits for the view's columns
                if (!initializing && mainView is ColumnView cv && cv.Columns.Count == 0 && cv.OptionsBehavior.AutoPopulateColumns) cv.PopulateColumns();
                mainView?.RefreshData();
                DataSourceChanged2?.Invoke(this, EventArgs.Empty);
            }
        }
        public string DataMember { get => dataMember; set { dataMember = value ?? ""; WatchMember(); mainView?.RefreshData(); } }
        IBindingList memberList;
        /// <summary>A table of a DataSet named by DataMember shows the rows added to it later too (the plan's products).</summary>
        void WatchMember()
        {
            if (memberList != null) memberList.ListChanged -= Source_ListChanged;
            memberList = dataSource is DataSet ds && ds.Tables.Contains(dataMember) ? ds.Tables[dataMember].DefaultView : null;
            if (memberList != null) memberList.ListChanged += Source_ListChanged;
        }
        void Source_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (!syncing && e.ListChangedType != ListChangedType.ItemChanged) mainView?.RefreshData();
            else { if (MainGridView is GridView gv && gv.OptionsBehavior.AutoUpdateTotalSummary) ShowFooter(gv); grid.Invalidate(); }
        }

        void EnsureMainView() { if (mainView == null) MainView = new GridView(); }

        public BaseView MainView
        {
            get => mainView;
            set
            {
                mainView = value;
                if (value != null) { value.GridControl = this; ViewCollection.Add(value); if (dataSource != null) value.RefreshData(); RebuildColumns(value as ColumnView); }
            }
        }
        public BaseView DefaultView => mainView;
        public BaseView FocusedView { get => mainView; set { } }
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public ViewRepositoryCollection Views => ViewCollection;
        public GridLevelTree LevelTree { get; } = new GridLevelTree();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public GridControl EditorContainer => this;
        public DevExpress.XtraEditors.Repository.PersistentRepository ExternalRepository { get; set; }
        public bool UseEmbeddedNavigator { get; set; }
        public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();
        public bool ShowOnlyPredefinedDetails { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public object MenuManager { get; set; }
        public bool UseDisabledStatePainter { get; set; } = true;
        public bool IsPrintingAvailable => true;
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public event EventHandler DataSourceChanged2;

        bool initializing;
        public void BeginInit() { initializing = true; }
        internal bool Initializing => initializing;
        public void EndInit() { initializing = false; if (mainView is ColumnView cv) { if (dataSource != null) cv.RefreshData(); RebuildColumns(cv); } }
        public void BeginUpdate() { mainView?.BeginUpdate(); }
        public void EndUpdate() { mainView?.EndUpdate(); }
        public void RefreshDataSource() => mainView?.RefreshData();
        public void ForceInitialize() { EnsureMainView(); if (mainView is ColumnView cv) RebuildColumns(cv); }
        public void ShowPrintPreview() => mainView?.ShowPrintPreview();
        public void ShowRibbonPrintPreview() => mainView?.ShowPrintPreview();
        public void Print() => mainView?.Print();
        public void PrintDialog() => mainView?.PrintDialog();
        public void ExportToXlsx(string path) => mainView?.ExportToXlsx(path);
        public void ExportToXls(string path) => mainView?.ExportToXls(path);
        public void ExportToPdf(string path) => mainView?.ExportToPdf(path);
        public void ExportToCsv(string path) => mainView?.ExportToCsv(path);
        public void ExportToText(string path) => mainView?.ExportToText(path);
        public void ExportToHtml(string path) => mainView?.ExportToHtml(path);
        public BaseView GetViewAt(Point p) => mainView;
        public BaseView CreateView(string name) => new GridView(this);

        public string[] GetPrintHeader() => mainView?.GetPrintHeader() ?? new string[0];
        public IEnumerable<string[]> GetPrintRows() => mainView?.GetPrintRows() ?? Enumerable.Empty<string[]>();

        // ---- view -> grid ----
        GridView MainGridView => mainView as GridView;
        ColumnView MainColumnView => mainView as ColumnView;

        internal void RebuildColumns(ColumnView view)
        {
            if (view == null || view != mainView || initializing || view.IsLoading) return;
            grid.Columns.Clear();
            foreach (var c in view.VisibleColumns)
            {
                bool check = c.ColumnEdit is BaseRepositoryItemCheckEdit || (c.ColumnEdit == null && (c.ColumnType == typeof(bool) || c.ColumnType == typeof(bool?)));
                DataGridViewColumn col = check ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                col.HeaderText = c.Caption; col.Name = c.Name ?? c.FieldName; col.Tag = c; col.Width = Math.Max(c.Width, 20); col.MinimumWidth = Math.Max(c.MinWidth, 2);
                col.SortMode = DataGridViewColumnSortMode.Programmatic;
                col.Frozen = c.Fixed == FixedStyle.Left;
                col.ReadOnly = !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly;
                col.Visible = true;
                grid.Columns.Add(col);
            }
            var gv = view as GridView;
            if (gv != null) { grid.ColumnHeadersVisible = gv.OptionsView.ShowColumnHeaders; grid.RowHeadersVisible = gv.OptionsView.ShowIndicator; grid.MultiSelect = gv.OptionsSelection.MultiSelect; }
            grid.AutoSizeColumnsMode = gv != null && gv.OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            ShowRows(view);
        }

        internal void ShowRows(ColumnView view)
        {
            if (view != mainView || initializing || view.IsLoading) return;
            syncing = true;
            try
            {
                if (grid.Columns.Count == 0 && view.VisibleColumns.Count > 0) { syncing = false; RebuildColumns(view); return; }
                if (grid.RowCount != view.RowCount) { grid.Rows.Clear(); if (grid.Columns.Count > 0) grid.RowCount = view.RowCount; }
                var gv = view as GridView;
                if (gv != null)
                {
                    grid.ReadOnly = !gv.OptionsBehavior.Editable || gv.OptionsBehavior.ReadOnly;
                    ShowFooter(gv);
                }
                grid.Invalidate();
            }
            finally { syncing = false; }
            SyncFocusToGrid();
            // Mono's DataGridView selects the current row alone when it is set (and clears all on new rows); the view's
            // selected rows, which a refresh keeps as XtraGrid does, back on the grid
            if (grid.MultiSelect) SyncSelectionToGrid(view);
        }

        void ShowFooter(GridView gv)
        {
            var sums = gv.Columns.SelectMany(c => c.Summary.Where(s => s.SummaryType != DevExpress.Data.SummaryItemType.None).Select(s => (c, s))).ToList();
            // the footer's own setting, not its Visible, which reads false while the grid's page is not in front
            bool show = gv.OptionsView.ShowFooter && sums.Count > 0;
            footer.Visible = show;
            if (show) footer.Text = string.Join("   ", sums.Select(x => x.c.Caption + ": " + x.s.GetDisplayText(gv.CalcSummary(x.s))));
        }

        internal void SyncFocusToGrid()
        {
            var view = MainColumnView;
            if (view == null || syncing || grid.Columns.Count == 0) return;
            syncing = true;
            try
            {
                int h = view.FocusedRowHandle;
                if (h >= 0 && h < grid.RowCount)
                {
                    int ci = view.FocusedColumn != null ? grid.Columns.Cast<DataGridViewColumn>().ToList().FindIndex(c => c.Tag == view.FocusedColumn) : -1;
                    if (ci < 0) ci = grid.CurrentCell?.ColumnIndex ?? 0;
                    if (ci < 0 || ci >= grid.Columns.Count) ci = 0;
                    try { grid.CurrentCell = grid.Rows[h].Cells[ci]; } catch (InvalidOperationException) { }
                    if (!grid.MultiSelect) { grid.ClearSelection(); grid.Rows[h].Selected = true; }
                }
            }
            finally { syncing = false; }
        }

        internal void SyncSelectionToGrid(ColumnView view)
        {
            if (view != mainView || syncing) return;
            syncing = true;
            try
            {
                var sel = new HashSet<int>(view.GetSelectedRows());
                for (int i = 0; i < grid.RowCount; i++) grid.Rows[i].Selected = sel.Contains(i);
            }
            finally { syncing = false; }
        }

        internal void BeginEditCell() { if (grid.CurrentCell != null && !grid.IsCurrentCellInEditMode) grid.BeginEdit(true); }
        internal void EndEditCell() { if (grid.IsCurrentCellInEditMode) grid.EndEdit(); }

        internal GridHitInfo HitTest(BaseView view, Point p)
        {
            var ht = grid.HitTest(p.X, p.Y);
            var info = new GridHitInfo { HitPoint = p, View = view };
            switch (ht.Type)
            {
                case DataGridViewHitTestType.Cell: info.HitTest = GridHitTest.RowCell; info.RowHandle = ht.RowIndex; info.Column = grid.Columns[ht.ColumnIndex].Tag as GridColumn; break;
                case DataGridViewHitTestType.RowHeader: info.HitTest = GridHitTest.RowIndicator; info.RowHandle = ht.RowIndex; break;
                case DataGridViewHitTestType.ColumnHeader: info.HitTest = GridHitTest.Column; info.Column = grid.Columns[ht.ColumnIndex].Tag as GridColumn; break;
                case DataGridViewHitTestType.None: info.HitTest = GridHitTest.EmptyRow; break;
                default: info.HitTest = GridHitTest.None; break;
            }
            return info;
        }

        // ---- grid -> view ----
        void Grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            var view = MainColumnView;
            if (view == null || !(grid.Columns[e.ColumnIndex].Tag is GridColumn col)) return;
            if (grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
            {
                var v = view.GetRowCellValue(e.RowIndex, col);
                e.Value = v is bool b ? b : (object)false;
            }
            else e.Value = view.GetRowCellDisplayText(e.RowIndex, col);
        }

        void Grid_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            var view = MainColumnView;
            if (view == null || !(grid.Columns[e.ColumnIndex].Tag is GridColumn col)) return;
            object value = e.Value;
            var current = view.GetRowCellValue(e.RowIndex, col);
            var type = current?.GetType() ?? col.ColumnType;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (value is string s && type != typeof(string) && type != typeof(object))
            {
                if (string.IsNullOrWhiteSpace(s)) value = null;
                else try { value = type.IsEnum ? Enum.Parse(type, s) : Convert.ChangeType(s, type); } catch (Exception) { return; }
            }
            view.EditingValue = value;
            if (!view.ValidateEditorValue(ref value)) return;
            syncing = true;
            try { view.SetRowCellValue(e.RowIndex, col, value); }
            finally { syncing = false; }
        }

        void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var gv = MainGridView;
            if (gv == null || e.RowIndex < 0 || e.ColumnIndex < 0 || !(grid.Columns[e.ColumnIndex].Tag is GridColumn col)) return;
            var app = gv.CellAppearance(e.RowIndex, col, e.RowIndex == gv.FocusedRowHandle, grid.Rows[e.RowIndex].Selected);
            if (app.Options.UseBackColor && !app.BackColor.IsEmpty) e.CellStyle.BackColor = app.BackColor;
            if (app.Options.UseForeColor && !app.ForeColor.IsEmpty) e.CellStyle.ForeColor = app.ForeColor;
            if (app.Options.UseFont) e.CellStyle.Font = app.Font;
        }

        /// <summary>Raises the view's custom draw events with the cell's graphics; a handled event replaces the default painting.</summary>
        void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            var gv = MainGridView;
            if (gv == null || e.ColumnIndex < 0 || !(grid.Columns[e.ColumnIndex].Tag is GridColumn col)) return;
            if (e.RowIndex < 0)
            {
                if (!gv.HasCustomDrawColumnHeader) return;
                var h = new ColumnHeaderCustomDrawEventArgs(e.Graphics, col, e.CellBounds);
                h.Info.Caption = col.Caption; h.Info.Bounds = e.CellBounds;
                gv.RaiseCustomDrawColumnHeader(h);
                e.Handled = h.Handled;
                return;
            }
            if (!gv.HasCustomDrawCell) return;
            var app = new AppearanceObject();
            app.Assign(gv.CellAppearance(e.RowIndex, col, e.RowIndex == gv.FocusedRowHandle, grid.Rows[e.RowIndex].Selected));
            var text = Convert.ToString(e.FormattedValue);
            var args = new RowCellCustomDrawEventArgs(new GraphicsCacheLite(e.Graphics), e.CellBounds, app, e.RowIndex, col, gv.GetRowCellValue(e.RowIndex, col), text);
            gv.RaiseCustomDrawCell(args);
            if (args.Handled) { e.Handled = true; return; }
            if (app.Options.UseBackColor && !app.BackColor.IsEmpty) e.CellStyle.BackColor = app.BackColor;
            if (app.Options.UseForeColor && !app.ForeColor.IsEmpty) e.CellStyle.ForeColor = app.ForeColor;
            if (app.Options.UseFont) e.CellStyle.Font = app.Font;
            if (args.DisplayText != text && !(grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn))
            {
                e.PaintBackground(e.ClipBounds, true);
                TextRenderer.DrawText(e.Graphics, args.DisplayText ?? "", e.CellStyle.Font, e.CellBounds, e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                e.Handled = true;
            }
        }

        void Grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var view = MainColumnView;
            if (view == null || !(grid.Columns[e.ColumnIndex].Tag is GridColumn col)) { e.Cancel = true; return; }
            if (!view.OptionsBehavior.Editable || view.OptionsBehavior.ReadOnly || !col.OptionsColumn.AllowEdit || col.OptionsColumn.ReadOnly) { e.Cancel = true; return; }
            if (!view.CanShowEditor()) e.Cancel = true;
        }

        void Grid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (syncing || keepSelection || MainColumnView == null || grid.CurrentCell == null) return;
            MainColumnView.SetFocusFromGrid(grid.CurrentCell.RowIndex, grid.Columns[grid.CurrentCell.ColumnIndex].Tag as GridColumn);
        }

        void Grid_SelectionChanged(object sender, EventArgs e)
        {
            if (syncing || keepSelection || MainColumnView == null) return;
            MainColumnView.SetSelectionFromGrid(grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
        }

        void Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var gv = MainGridView;
            if (gv == null) return;
            var col = e.ColumnIndex >= 0 ? grid.Columns[e.ColumnIndex].Tag as GridColumn : null;
            var rect = e.RowIndex >= 0 && e.ColumnIndex >= 0 ? grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false) : Rectangle.Empty;
            var me = new MouseEventArgs(e.Button, e.Clicks, rect.X + e.X, rect.Y + e.Y, e.Delta);
            if (e.RowIndex >= 0)
            {
                if (e.Button == MouseButtons.Right && gv.FocusedRowHandle != e.RowIndex && !grid.Rows[e.RowIndex].Selected) gv.FocusedRowHandle = e.RowIndex;
                if (col != null) gv.RaiseRowCellClick(new RowCellClickEventArgs(me, e.RowIndex, col, gv.GetRowCellValue(e.RowIndex, col)));
                gv.RaiseRowClick(new RowClickEventArgs(me, e.RowIndex) { HitInfo = HitTest(gv, me.Location) });
            }
            if (e.Button == MouseButtons.Right)
            {
                var hit = HitTest(gv, me.Location);
                var type = hit.HitTest == GridHitTest.Column ? GridMenuType.Column : GridMenuType.Row;
                gv.RaisePopupMenuShowing(type, hit, grid.PointToScreen(me.Location));
            }
        }

        void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var view = MainColumnView;
            if (view == null || e.Button != MouseButtons.Left || !(grid.Columns[e.ColumnIndex].Tag is GridColumn col)) return;
            if (view is GridView gv && (!gv.OptionsCustomization.AllowSort || col.OptionsColumn.AllowSort == DefaultBoolean.False)) return;
            var next = col.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending ? DevExpress.Data.ColumnSortOrder.Descending : DevExpress.Data.ColumnSortOrder.Ascending;
            view.BeginUpdate();
            if ((ModifierKeys & Keys.Shift) == 0) view.SortInfo.Clear();
            col.SortOrder = next;
            view.EndUpdate();
            grid.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = next == DevExpress.Data.ColumnSortOrder.Ascending ? SortOrder.Ascending : SortOrder.Descending;
        }
    }

    /// <summary>Writes a view's shown columns and rows to xlsx/xls (NPOI), text or HTML.</summary>
    internal static class GridExport
    {
        public static void ToXlsx(BaseView view, string path) { using (var fs = File.Create(path)) ToWorkbook(view, new NPOI.XSSF.UserModel.XSSFWorkbook(), fs); }
        public static void ToXls(BaseView view, string path) { using (var fs = File.Create(path)) ToWorkbook(view, new NPOI.HSSF.UserModel.HSSFWorkbook(), fs); }
        public static void ToWorkbook(BaseView view, NPOI.SS.UserModel.IWorkbook wb, Stream stream)
        {
            var sheet = wb.CreateSheet(string.IsNullOrEmpty(view.ViewCaption) ? "Sheet1" : view.ViewCaption);
            var header = sheet.CreateRow(0);
            var cols = (view as ColumnView)?.VisibleColumns.ToList();
            var caps = view.GetPrintHeader();
            for (int c = 0; c < caps.Length; c++) header.CreateCell(c).SetCellValue(caps[c]);
            if (view is ColumnView cv)
            {
                for (int h = 0; h < cv.RowCount; h++)
                {
                    var row = sheet.CreateRow(h + 1);
                    for (int c = 0; c < cols.Count; c++)
                    {
                        var cell = row.CreateCell(c);
                        var v = cv.GetRowCellValue(h, cols[c]);
                        switch (v)
                        {
                            case null: case DBNull _: break;
                            case bool b: cell.SetCellValue(b); break;
                            case DateTime d: cell.SetCellValue(d.ToString("yyyy-MM-dd HH:mm:ss")); break;
                            case byte _: case short _: case int _: case long _: case float _: case double _: case decimal _: cell.SetCellValue(Convert.ToDouble(v)); break;
                            default: cell.SetCellValue(cv.GetRowCellDisplayText(h, cols[c])); break;
                        }
                    }
                }
            }
            wb.Write(stream, true);
        }
        public static void ToText(BaseView view, string path, string sep)
        {
            var sb = new StringBuilder();
            sb.AppendLine(string.Join(sep, view.GetPrintHeader()));
            foreach (var r in view.GetPrintRows()) sb.AppendLine(string.Join(sep, r));
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }
        public static void ToHtml(BaseView view, string path)
        {
            string Esc(string s) => System.Net.WebUtility.HtmlEncode(s ?? "");
            var sb = new StringBuilder("<html><body><table border=\"1\"><tr>");
            foreach (var h in view.GetPrintHeader()) sb.Append("<th>").Append(Esc(h)).Append("</th>");
            sb.Append("</tr>");
            foreach (var r in view.GetPrintRows()) { sb.Append("<tr>"); foreach (var c in r) sb.Append("<td>").Append(Esc(c)).Append("</td>"); sb.Append("</tr>"); }
            sb.Append("</table></body></html>");
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }
    }
}

namespace DevExpress.Utils
{
    public class OptionsLayoutBase : BaseOptions { public string LayoutVersion { get; set; } = ""; public static OptionsLayoutBase FullLayout => new OptionsLayoutGrid(); }
    public class OptionsColumnLayout : BaseOptions { public bool StoreAppearance { get; set; } public bool RemoveOldColumns { get; set; } = true; public bool AddNewColumns { get; set; } = true; public bool StoreLayout { get; set; } = true; public bool StoreAllOptions { get; set; } }
    public class OptionsLayoutGrid : OptionsLayoutBase
    {
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
        public bool StoreAppearance { get; set; }
        public bool StoreDataSettings { get; set; } = true;
        public bool StoreVisualOptions { get; set; } = true;
        public bool StoreFormatRules { get; set; }
        public bool StoreAllOptions { get; set; }
        public bool StoreDetailLevels { get; set; }
    }
}
