// Stand-in for DevExpress.XtraGrid.Views.Base (BaseView, ColumnView and their event arguments): a view reads the
// rows of its grid's DataSource, filters and sorts them, and keeps the focused row, the selection and the values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
    public enum ScrollVisibility { Never, Always, Auto }
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }
    public enum ColumnViewOptionsBehaviorEditingMode { Default, Inplace, EditForm, EditFormInplace }

    public class RowObjectEventArgs : EventArgs { public RowObjectEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; } public int RowHandle { get; } public object Row { get; } }
    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);
    public class RowEventArgs : EventArgs { public RowEventArgs(int rowHandle) { RowHandle = rowHandle; } public int RowHandle { get; } }
    public delegate void RowEventHandler(object sender, RowEventArgs e);
    public class FocusedRowChangedEventArgs : EventArgs { public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; } public int PrevFocusedRowHandle { get; } public int FocusedRowHandle { get; } }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public class FocusedRowObjectChangedEventArgs : EventArgs { public FocusedRowObjectChangedEventArgs(int rowHandle, object row) { FocusedRowHandle = rowHandle; Row = row; } public int FocusedRowHandle { get; } public object Row { get; } }
    public delegate void FocusedRowObjectChangedEventHandler(object sender, FocusedRowObjectChangedEventArgs e);
    public class FocusedColumnChangedEventArgs : EventArgs { public FocusedColumnChangedEventArgs(GridColumn prev, GridColumn focused) { PrevFocusedColumn = prev; FocusedColumn = focused; } public GridColumn PrevFocusedColumn { get; } public GridColumn FocusedColumn { get; } }
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
    public class CellValueChangedEventArgs : EventArgs { public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; } public int RowHandle { get; } public GridColumn Column { get; } public object Value { get; } }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object value, bool isGetAction, object row) { Column = column; ListSourceRowIndex = listSourceRowIndex; Value = value; IsGetData = isGetAction; Row = row; }
        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public object Value { get; set; }
        public bool IsGetData { get; }
        public bool IsSetData => !IsGetData;
        public object Row { get; }
    }
    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(int rowHandle, GridColumn column, object value, string displayText, int listSourceRowIndex) { RowHandle = rowHandle; GroupRowHandle = rowHandle; Column = column; Value = value; DisplayText = displayText; ListSourceRowIndex = listSourceRowIndex; }
        public int RowHandle { get; }
        public int GroupRowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
        public int ListSourceRowIndex { get; }
        public bool IsForGroupRow => false;
    }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
    public class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(GridColumn column, object value1, object value2, int row1, int row2, ColumnSortOrder order) { Column = column; Value1 = value1; Value2 = value2; ListSourceRowIndex1 = row1; ListSourceRowIndex2 = row2; SortOrder = order; }
        public GridColumn Column { get; }
        public object Value1 { get; }
        public object Value2 { get; }
        public int ListSourceRowIndex1 { get; }
        public int ListSourceRowIndex2 { get; }
        public ColumnSortOrder SortOrder { get; }
        public int Result { get; set; }
        public bool Handled { get; set; }
        public object RowObject1 { get; internal set; }
        public object RowObject2 { get; internal set; }
    }
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(GraphicsCacheLite cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText) { Cache = cache; Graphics = cache?.Graphics; Bounds = bounds; Appearance = appearance; RowHandle = rowHandle; Column = column; CellValue = cellValue; DisplayText = displayText; }
        public GraphicsCacheLite Cache { get; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public string DisplayText { get; set; }
        public bool Handled { get; set; }
        /// <summary>The DataGridView paints the cell when the handler leaves Handled unset.</summary>
        public void DefaultDraw() { }
    }
    /// <summary>The graphics of a custom draw event.</summary>
    public class GraphicsCacheLite { public GraphicsCacheLite(Graphics g) { Graphics = g; } public Graphics Graphics { get; } }
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
    public class ValidateRowEventArgs : EventArgs { public ValidateRowEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; } public int RowHandle { get; } public object Row { get; } public bool Valid { get; set; } = true; public string ErrorText { get; set; } }
    public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);
    public class InitNewRowEventArgs : EventArgs { public InitNewRowEventArgs(int rowHandle) { RowHandle = rowHandle; } public int RowHandle { get; } }
    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);
    public enum ExceptionMode { DisplayError, ThrowException, NoAction, Ignore }
    public class ExceptionEventArgs : EventArgs { public ExceptionEventArgs(string errorText, Exception exception) { ErrorText = errorText; Exception = exception; } public string ErrorText { get; set; } public Exception Exception { get; } public ExceptionMode ExceptionMode { get; set; } public string WindowCaption { get; set; } }
    public class InvalidRowExceptionEventArgs : ExceptionEventArgs { public InvalidRowExceptionEventArgs(string errorText, Exception exception, int rowHandle, object row) : base(errorText, exception) { RowHandle = rowHandle; Row = row; } public int RowHandle { get; } public object Row { get; } }
    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);
    public class InvalidValueExceptionEventArgs : ExceptionEventArgs { public InvalidValueExceptionEventArgs(string errorText, Exception exception, object value) : base(errorText, exception) { Value = value; } public object Value { get; } }
    public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);
    public class RowAllowEventArgs : EventArgs { public RowAllowEventArgs(int rowHandle, bool allow) { RowHandle = rowHandle; Allow = allow; } public int RowHandle { get; } public bool Allow { get; set; } }
    public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);
    public class ViewFocusEventArgs : EventArgs { }
    public class CellToolTipInfo { public CellToolTipInfo(int rowHandle, GridColumn column, string name) { RowHandle = rowHandle; Column = column; Name = name; } public int RowHandle { get; } public GridColumn Column { get; } public string Name { get; } public override bool Equals(object o) => o is CellToolTipInfo c && c.RowHandle == RowHandle && c.Column == Column && c.Name == Name; public override int GetHashCode() => RowHandle ^ (Column?.GetHashCode() ?? 0); }
    public class RowFilterEventArgs : EventArgs { public RowFilterEventArgs(int listSourceRow) { ListSourceRow = listSourceRow; } public int ListSourceRow { get; } public bool Visible { get; set; } public bool Handled { get; set; } }
    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);
    public class ColumnEventArgs : EventArgs { public ColumnEventArgs(GridColumn column) { Column = column; } public GridColumn Column { get; } }
    public delegate void ColumnEventHandler(object sender, ColumnEventArgs e);
    public class CustomFilterDialogEventArgs : EventArgs { public GridColumn Column { get; set; } public bool Handled { get; set; } }

    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public DefaultBoolean AllowAddRows { get; set; }
        public bool FocusLeaveOnTab { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public bool CacheValuesOnRowUpdating { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public EditorShowMode EditorShowMode { get; set; }
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
        public bool AutoFocusNewRow { get; set; }
        public bool AllowSortAnimation { get; set; }
        public bool SmartVertScrollBar { get; set; } = true;
        public bool AutoUpdateTotalSummary { get; set; } = true;
        public ColumnViewOptionsBehaviorEditingMode EditingMode { get; set; }
        public bool AllowFixedGroups { get; set; }
        public bool AllowPartialRedrawOnScrolling { get; set; }
        public bool AllowValidationErrors { get; set; }
        public bool CopyToClipboardWithColumnHeaders { get; set; }
        public bool AutoExpandAllGroups { get; set; }
        public bool AllowPixelScrolling { get; set; }
        public bool AllowHeaderSortOnClick { get; set; } = true;
    }

    public class ColumnViewOptionsSelection { public bool MultiSelect { get; set; } public bool EnableAppearanceFocusedRow { get; set; } = true; public bool EnableAppearanceFocusedCell { get; set; } = true; public bool EnableAppearanceHideSelection { get; set; } = true; }
    public class ColumnViewOptionsFilter { public bool AllowFilterEditor { get; set; } = true; public bool AllowMRUFilterList { get; set; } = true; public bool AllowColumnMRUFilterList { get; set; } = true; public bool ShowAllTableValuesInFilterPopup { get; set; } public bool AllowFilterIncrementalSearch { get; set; } = true; public bool UseNewCustomFilterDialog { get; set; } public DefaultBoolean ColumnFilterPopupMode { get; set; } public int MaxCheckedListItemCount { get; set; } public bool InHeaderSearchMode { get; set; } public DefaultBoolean DefaultFilterEditorView { get; set; } public bool FilterEditorUseMenuForOperandsAndOperators { get; set; } }
    public class ColumnViewOptionsView { public bool ShowViewCaption { get; set; } public bool ShowButtonMode { get; set; } public DevExpress.Utils.DefaultBoolean EnableAppearanceEvenRow { get; set; } public bool AnimationType { get; set; } public bool ShowFilterPanelMode { get; set; } public bool ShowIndicator { get; set; } = true; }
    public class ColumnViewPrinterOptions { public bool PrintHeader { get; set; } = true; public bool PrintFooter { get; set; } = true; public bool PrintGroupFooter { get; set; } = true; public bool PrintDetails { get; set; } public bool PrintFilterInfo { get; set; } public bool PrintHorzLines { get; set; } = true; public bool PrintVertLines { get; set; } = true; public bool AutoWidth { get; set; } = true; public bool UsePrintStyles { get; set; } = true; public bool PrintEvenRows { get; set; } public bool PrintSelectedRowsOnly { get; set; } public bool ExpandAllDetails { get; set; } public bool EnableAppearanceEvenRow { get; set; } public bool EnableAppearanceOddRow { get; set; } public bool PrintPreview { get; set; } public bool AllowMultilineHeaders { get; set; } public bool PrintRowFooterSummary { get; set; } public bool ExpandAllGroups { get; set; } = true; public bool PrintBandHeader { get; set; } = true; }
    public class OptionsFind { public bool AlwaysVisible { get; set; } public bool AllowFindPanel { get; set; } = true; public bool ShowCloseButton { get; set; } = true; public bool ShowFindButton { get; set; } = true; public bool ShowClearButton { get; set; } = true; public int FindDelay { get; set; } = 1000; public string FindNullPrompt { get; set; } public string FindFilterColumns { get; set; } = "*"; public bool HighlightFindResults { get; set; } = true; public bool SearchInPreview { get; set; } public bool ClearFindOnClose { get; set; } = true; public DefaultBoolean ShowSearchNavButtons { get; set; } }

    /// <summary>Base of the views: the grid it lives in and the layout, print and export entry points.</summary>
    public abstract class BaseView : Component, ISupportInitialize, DevExpress.XtraPrinting.IPrintable
    {
        GridControl gridControl;
        protected BaseView() { }
        public string Name { get; set; }
        public object Tag { get; set; }
        public string ViewCaption { get; set; }
        public int ViewCaptionHeight { get; set; }
        public string LevelName { get; set; }
        public bool IsLoading { get; private set; }
        public bool IsDetailView => ParentView != null;
        public BaseView ParentView { get; internal set; }
        public object SourceRow { get; internal set; }
        public int SourceRowHandle { get; internal set; } = -1;
        public virtual GridControl GridControl { get => gridControl; set { gridControl = value; } }
        public GridControl GridControlRef => gridControl;
        public DevExpress.XtraGrid.Views.Base.ViewAppearances BaseAppearance { get; } = new ViewAppearances();
        public DevExpress.XtraGrid.Views.Base.ColumnViewPrinterOptions OptionsPrint { get; } = new ColumnViewPrinterOptions();
        public OptionsLayoutGrid OptionsLayout { get; } = new OptionsLayoutGrid();
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public DevExpress.Utils.DefaultBoolean DetailTabHeaderLocation { get; set; }
        public int DetailHeight { get; set; } = 350;
        public Rectangle ViewRect => gridControl?.ClientRectangle ?? Rectangle.Empty;
        public bool IsFocusedView => gridControl?.FocusedView == this;
        public bool CanFocus => true;

        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event EventHandler MouseEnter;
        public event EventHandler MouseLeave;
        public event MouseEventHandler MouseWheel;
        public event EventHandler GotFocus;
        public event EventHandler LostFocus;
        public event EventHandler Layout;
        public event EventHandler DataSourceChanged;
        public event EventHandler Invalidated;
        public event EventHandler LayoutUpgrade;
        public event EventHandler BeforeLoadLayout;

        internal void RaiseClick(EventArgs e) => Click?.Invoke(this, e);
        internal void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);
        internal void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
        internal void RaiseKeyUp(KeyEventArgs e) => KeyUp?.Invoke(this, e);
        internal void RaiseKeyPress(KeyPressEventArgs e) => KeyPress?.Invoke(this, e);
        internal void RaiseMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);
        internal void RaiseMouseUp(MouseEventArgs e) => MouseUp?.Invoke(this, e);
        internal void RaiseMouseMove(MouseEventArgs e) => MouseMove?.Invoke(this, e);
        internal void RaiseGotFocus() => GotFocus?.Invoke(this, EventArgs.Empty);
        internal void RaiseLostFocus() => LostFocus?.Invoke(this, EventArgs.Empty);
        protected void RaiseDataSourceChanged() => DataSourceChanged?.Invoke(this, EventArgs.Empty);

        int updateCount;
        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0) updateCount--; if (updateCount == 0) RefreshData(); }
        public void CancelUpdate() { if (updateCount > 0) updateCount--; }
        public void BeginDataUpdate() => BeginUpdate();
        public void EndDataUpdate() => EndUpdate();
        public void BeginInit() { IsLoading = true; }
        public void EndInit() { IsLoading = false; (this as ColumnView)?.OnColumnsChanged(); }
        protected bool IsUpdateLocked => updateCount > 0;
        public virtual void RefreshData() { }
        public virtual object GetRow(int rowHandle) => null;
        public virtual void LayoutChanged() => RefreshData();
        public void Invalidate() => gridControl?.Invalidate();
        public void Focus() => gridControl?.Focus();
        public virtual void PopulateColumns() { }
        public virtual void PopulateColumns(object dataSource) { }
        public virtual void PopulateColumns(DataTable table) => PopulateColumns((object)table);

        public abstract string[] GetPrintHeader();
        public abstract IEnumerable<string[]> GetPrintRows();

        public void ExportToXlsx(string filePath) => GridExport.ToXlsx(this, filePath);
        public void ExportToXlsx(string filePath, DevExpress.XtraPrinting.XlsxExportOptions options) => GridExport.ToXlsx(this, filePath);
        public void ExportToXlsx(Stream stream) => GridExport.ToWorkbook(this, new NPOI.XSSF.UserModel.XSSFWorkbook(), stream);
        public void ExportToXls(string filePath) => GridExport.ToXls(this, filePath);
        public void ExportToXls(string filePath, DevExpress.XtraPrinting.XlsExportOptions options) => GridExport.ToXls(this, filePath);
        public void ExportToXls(Stream stream) => GridExport.ToWorkbook(this, new NPOI.HSSF.UserModel.HSSFWorkbook(), stream);
        public void ExportToCsv(string filePath) => GridExport.ToText(this, filePath, ";");
        public void ExportToText(string filePath) => GridExport.ToText(this, filePath, "\t");
        public void ExportToPdf(string filePath) { var link = new DevExpress.XtraPrinting.PrintableComponentLink { Component = this }; link.CreateDocument(); link.ExportToPdf(filePath); }
        public void ExportToHtml(string filePath) => GridExport.ToHtml(this, filePath);

        public void ShowPrintPreview() { var link = new DevExpress.XtraPrinting.PrintableComponentLink { Component = this }; link.CreateDocument(); link.ShowPreviewDialog(); }
        public void ShowRibbonPrintPreview() => ShowPrintPreview();
        public void Print() { var link = new DevExpress.XtraPrinting.PrintableComponentLink { Component = this }; link.CreateDocument(); link.Print(); }
        public void PrintDialog() { var link = new DevExpress.XtraPrinting.PrintableComponentLink { Component = this }; link.CreateDocument(); link.PrintDlg(); }
        public bool IsPrintingAvailable => true;

        public void SaveLayoutToXml(string xmlFile) { using (var f = File.Create(xmlFile)) SaveLayoutToStream(f); }
        public void SaveLayoutToXml(string xmlFile, OptionsLayoutBase options) => SaveLayoutToXml(xmlFile);
        public void RestoreLayoutFromXml(string xmlFile) { if (File.Exists(xmlFile)) using (var f = File.OpenRead(xmlFile)) RestoreLayoutFromStream(f); }
        public void RestoreLayoutFromXml(string xmlFile, OptionsLayoutBase options) => RestoreLayoutFromXml(xmlFile);
        public void SaveLayoutToStream(Stream stream, OptionsLayoutBase options) => SaveLayoutToStream(stream);
        public void RestoreLayoutFromStream(Stream stream, OptionsLayoutBase options) => RestoreLayoutFromStream(stream);
        public void SaveLayoutToRegistry(string path) { }
        public void RestoreLayoutFromRegistry(string path) { }
        public virtual void SaveLayoutToStream(Stream stream) { LayoutXml(this).Save(stream); }
        public virtual void RestoreLayoutFromStream(Stream stream)
        {
            if (stream == null || stream.Length - stream.Position <= 0) return;
            BeforeLoadLayout?.Invoke(this, EventArgs.Empty);
            ApplyLayoutXml(XDocument.Load(stream));
        }
        protected virtual XDocument LayoutXml(BaseView view) => new XDocument(new XElement("XtraSerializer", new XAttribute("version", OptionsLayout.LayoutVersion ?? "")));
        protected virtual void ApplyLayoutXml(XDocument doc) { }
    }

    public class ViewAppearances { }

    /// <summary>A view with columns: rows of the data source with their values, focus, selection, sorting and filter.</summary>
    public abstract class ColumnView : BaseView
    {
        public const int InvalidRowHandle = GridControl.InvalidRowHandle;
        readonly List<object> source = new List<object>();
        List<int> visible = new List<int>();
        readonly HashSet<int> selected = new HashSet<int>();
        int focusedRowHandle = GridControl.InvalidRowHandle;
        GridColumn focusedColumn;
        IList list;
        string activeFilterString = "";

        protected ColumnView()
        {
            Columns = CreateColumnCollection();
            SortInfo = new GridColumnSortInfoCollection(this);
        }
        protected virtual GridColumnCollection CreateColumnCollection() => new GridColumnCollection(this);
        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; }
        public ColumnViewOptionsBehavior OptionsBehavior { get; } = new ColumnViewOptionsBehavior();
        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
        public OptionsFind OptionsFind { get; } = new OptionsFind();
        public DevExpress.XtraGrid.FormatRules.GridFormatRuleCollection FormatRules { get; } = new DevExpress.XtraGrid.FormatRules.GridFormatRuleCollection();
        public DevExpress.XtraGrid.StyleFormatConditionCollection FormatConditions { get; } = new DevExpress.XtraGrid.StyleFormatConditionCollection();
        public DevExpress.XtraGrid.Views.Base.ViewFilter ActiveFilter => new ViewFilter(this);
        public bool ActiveFilterEnabled { get; set; } = true;
        public string ActiveFilterString { get => activeFilterString; set { activeFilterString = value ?? ""; RefreshData(); ColumnFilterChanged?.Invoke(this, EventArgs.Empty); } }
        public CriteriaOperator ActiveFilterCriteria { get => string.IsNullOrEmpty(activeFilterString) ? null : CriteriaOperator.Parse(activeFilterString); set => ActiveFilterString = ReferenceEquals(value, null) ? "" : value.ToString(); }
        public string FindFilterText { get; set; }
        public void ApplyFindFilter(string text) { FindFilterText = text; RefreshData(); }
        public int SortedColumnCount => SortInfo.Count;
        public object DataSource => list;
        public virtual object EditingValue { get; set; }
        public BaseEdit ActiveEditor { get; internal set; }
        public bool IsEditing => ActiveEditor != null;
        public GridColumn FocusedColumn { get => focusedColumn; set { var prev = focusedColumn; focusedColumn = value; if (prev != value) FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(prev, value)); GridControl?.SyncFocusToGrid(); } }
        public virtual GridColumnReadOnlyCollection VisibleColumns => new GridColumnReadOnlyCollection(Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex));
        public GridColumnReadOnlyCollection GroupedColumns => new GridColumnReadOnlyCollection(Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex));
        public int GroupCount { get => Columns.Count(c => c.GroupIndex >= 0); set { } }
        public void BeginSort() => BeginUpdate();
        public void EndSort() => EndUpdate();
        public GridColumnReadOnlyCollection SortedColumns => new GridColumnReadOnlyCollection(SortInfo.Select(s => s.Column));
        public bool IsRowLoaded(int rowHandle) => IsValidRowHandle(rowHandle);
        public void EnsureRowLoaded(int rowHandle, object callback = null) { }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event InvalidValueExceptionEventHandler InvalidValueException;
        public event ValidateRowEventHandler ValidateRow;
        public event InvalidRowExceptionEventHandler InvalidRowException;
        public event InitNewRowEventHandler InitNewRow;
        public event RowObjectEventHandler RowUpdated;
        public event DevExpress.Data.RowDeletedEventHandler RowDeleted;
        public event DevExpress.Data.RowDeletingEventHandler RowDeleting;
        public event EventHandler ColumnFilterChanged;
        public event EventHandler RowCountChanged;
        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;
        public event RowFilterEventHandler CustomRowFilter;
        public event EventHandler StartSorting;
        public event EventHandler EndSorting;
        public event EventHandler DataManagerReset;
        public event ColumnEventHandler ColumnPositionChanged;
        public event EventHandler ColumnWidthChanged;
        public event EventHandler BeforeLeaveRow;

        internal void OnColumnsChanged() => GridControl?.RebuildColumns(this);

        /// <summary>Reads the rows of the data source again and filters and sorts them.</summary>
        public override void RefreshData()
        {
            if (IsUpdateLocked) return;
            var focusedRow = focusedRowHandle >= 0 && focusedRowHandle < visible.Count ? SourceAt(visible[focusedRowHandle]) : null;
            LoadSource();
            if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns && list != null && GridControl != null && !GridControl.Initializing && GridControl.MainView == this) PopulateColumns();
            BuildVisible();
            int newFocus = focusedRow != null ? IndexOfRow(focusedRow) : -1;
            if (newFocus < 0) newFocus = visible.Count > 0 ? Math.Min(Math.Max(focusedRowHandle, 0), visible.Count - 1) : GridControl.InvalidRowHandle;
            selected.RemoveWhere(h => h >= visible.Count);
            int prev = focusedRowHandle;
            focusedRowHandle = newFocus;
            GridControl?.ShowRows(this);
            RowCountChanged?.Invoke(this, EventArgs.Empty);
            if (prev != focusedRowHandle) RaiseFocusedRowChanged(prev, focusedRowHandle);
        }
        public void RefreshRow(int rowHandle) => GridControl?.ShowRows(this);
        public void RefreshRowCell(int rowHandle, GridColumn column) => GridControl?.ShowRows(this);
        public void RefreshEditor(bool updateValue) { }
        public void UpdateSummary() => GridControl?.ShowRows(this);
        public void UpdateTotalSummary() => GridControl?.ShowRows(this);

        void LoadSource()
        {
            source.Clear();
            var ds = SourceRow != null ? null : GridControl?.DataSource;
            list = null;
            if (DetailList != null) list = DetailList;
            else if (ds != null) list = ResolveList(ds, GridControl.DataMember);
            if (list != null) foreach (var r in list) source.Add(r);
        }
        internal IList DetailList { get; set; }

        public static IList ResolveList(object ds, string member)
        {
            object l;
            try { l = ListBindingHelper.GetList(ds, string.IsNullOrEmpty(member) ? null : member); }
            catch (ArgumentException) { l = ListBindingHelper.GetList(ds); }
            if (l is IList il) return il;
            if (l is IEnumerable e && !(l is string)) return e.Cast<object>().ToList();
            return l == null ? null : new List<object> { l };
        }

        object SourceAt(int i) => i >= 0 && i < source.Count ? source[i] : null;
        int IndexOfRow(object row) { for (int i = 0; i < visible.Count; i++) if (Equals(source[visible[i]], row)) return i; return -1; }

        void BuildVisible()
        {
            IEnumerable<int> rows = Enumerable.Range(0, source.Count);
            CriteriaOperator criteria = null;
            if (ActiveFilterEnabled && !string.IsNullOrWhiteSpace(activeFilterString))
                try { criteria = CriteriaOperator.Parse(activeFilterString); } catch (Exception) { criteria = null; }
            var columnFilters = Columns.Where(c => c.FilterInfo != null && !string.IsNullOrEmpty(c.FilterInfo.FilterString)).Select(c => c.FilterInfo.FilterString).ToList();
            rows = rows.Where(i =>
            {
                var row = source[i];
                if (CustomRowFilter != null)
                {
                    var e = new RowFilterEventArgs(i) { Visible = true };
                    CustomRowFilter(this, e);
                    if (e.Handled) return e.Visible;
                }
                if (!ReferenceEquals(criteria, null) && !Fits(row, criteria)) return false;
                foreach (var f in columnFilters) { CriteriaOperator c; try { c = CriteriaOperator.Parse(f); } catch (Exception) { continue; } if (!Fits(row, c)) return false; }
                if (!string.IsNullOrEmpty(FindFilterText))
                    return VisibleColumns.Any(col => (GetListSourceRowDisplayText(i, col) ?? "").IndexOf(FindFilterText, StringComparison.CurrentCultureIgnoreCase) >= 0);
                return true;
            });
            var order = SortInfo.Where(s => s.Column != null && s.SortOrder != ColumnSortOrder.None).ToList();
            foreach (var g in Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).Reverse())
                if (!order.Any(o => o.Column == g)) order.Insert(0, new GridColumnSortInfo(g, ColumnSortOrder.Ascending));
            var result = rows.ToList();
            if (order.Count > 0)
            {
                StartSorting?.Invoke(this, EventArgs.Empty);
                result.Sort((a, b) =>
                {
                    foreach (var s in order)
                    {
                        var va = GetListSourceRowCellValue(a, s.Column); var vb = GetListSourceRowCellValue(b, s.Column);
                        int r;
                        if (s.Column.SortMode == ColumnSortMode.Custom && CustomColumnSort != null)
                        {
                            var e = new CustomColumnSortEventArgs(s.Column, va, vb, a, b, s.SortOrder) { RowObject1 = source[a], RowObject2 = source[b] };
                            CustomColumnSort(this, e);
                            r = e.Handled ? e.Result : Compare(va, vb);
                        }
                        else if (s.Column.SortMode == ColumnSortMode.DisplayText) r = string.Compare(GetListSourceRowDisplayText(a, s.Column), GetListSourceRowDisplayText(b, s.Column), StringComparison.CurrentCulture);
                        else r = Compare(va, vb);
                        if (r != 0) return s.SortOrder == ColumnSortOrder.Descending ? -r : r;
                    }
                    return a.CompareTo(b);
                });
                EndSorting?.Invoke(this, EventArgs.Empty);
            }
            visible = result;
        }

        static bool Fits(object row, CriteriaOperator criteria)
        {
            try { return new ExpressionEvaluator(TypeDescriptor.GetProperties(row), criteria, false).Fit(row); }
            catch (Exception) { return true; }
        }

        static int Compare(object a, object b)
        {
            if (a == null || a is DBNull) return b == null || b is DBNull ? 0 : -1;
            if (b == null || b is DBNull) return 1;
            if (a.GetType() == b.GetType() && a is IComparable ca) return ca.CompareTo(b);
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }
        static bool IsNumber(object o) => o is int || o is long || o is decimal || o is double || o is float || o is short || o is byte;

        // ---- rows and values ----
        public int RowCount => visible.Count;
        public int DataRowCount => visible.Count;
        public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < visible.Count;
        public bool IsDataRow(int rowHandle) => IsValidRowHandle(rowHandle);
        public bool IsGroupRow(int rowHandle) => false;
        public bool IsNewItemRow(int rowHandle) => rowHandle == GridControl.NewItemRowHandle;
        public bool IsFilterRow(int rowHandle) => rowHandle == GridControl.AutoFilterRowHandle;
        public bool IsRowVisible(int rowHandle) => IsValidRowHandle(rowHandle);
        public int GetDataSourceRowIndex(int rowHandle) => IsValidRowHandle(rowHandle) ? visible[rowHandle] : -1;
        public int GetRowHandle(int dataSourceIndex) { var i = visible.IndexOf(dataSourceIndex); return i < 0 ? GridControl.InvalidRowHandle : i; }
        public int GetVisibleIndex(int rowHandle) => rowHandle;
        public int GetVisibleRowHandle(int visibleIndex) => IsValidRowHandle(visibleIndex) ? visibleIndex : GridControl.InvalidRowHandle;
        public int GetNextVisibleRow(int visibleIndex) => visibleIndex + 1 < visible.Count ? visibleIndex + 1 : GridControl.InvalidRowHandle;
        public override object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? source[visible[rowHandle]] : null;
        public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row ?? GetRow(rowHandle) as DataRow;
        public object GetFocusedRow() => GetRow(focusedRowHandle);
        public DataRow GetFocusedDataRow() => GetDataRow(focusedRowHandle);
        public int LocateByValue(string fieldName, object value) => LocateByValue(0, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName }, value);
        public int LocateByValue(int startRowHandle, GridColumn column, object value)
        {
            for (int h = Math.Max(0, startRowHandle); h < visible.Count; h++) if (Equals(GetRowCellValue(h, column), value) || (value != null && Compare(GetRowCellValue(h, column), value) == 0)) return h;
            return GridControl.InvalidRowHandle;
        }
        public int FindRow(object row) => IndexOfRow(row);
        public int LocateByDisplayText(int startRowHandle, GridColumn column, string text)
        {
            for (int h = Math.Max(0, startRowHandle); h < visible.Count; h++) if (GetRowCellDisplayText(h, column) == text) return h;
            return GridControl.InvalidRowHandle;
        }

        public object GetRowCellValue(int rowHandle, string fieldName) => GetRowCellValue(rowHandle, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName });
        public object GetRowCellValue(int rowHandle, GridColumn column) => IsValidRowHandle(rowHandle) ? GetListSourceRowCellValue(visible[rowHandle], column) : null;
        public object GetListSourceRowCellValue(int listSourceRowIndex, string fieldName) => GetListSourceRowCellValue(listSourceRowIndex, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName });
        public object GetListSourceRowCellValue(int listSourceRowIndex, GridColumn column)
        {
            if (column == null || listSourceRowIndex < 0 || listSourceRowIndex >= source.Count) return null;
            var row = source[listSourceRowIndex];
            if (column.IsUnbound)
            {
                var e = new CustomColumnDataEventArgs(column, listSourceRowIndex, null, true, row);
                CustomUnboundColumnData?.Invoke(this, e);
                if (e.Value == null && !string.IsNullOrEmpty(column.UnboundExpression))
                    try { return new ExpressionEvaluator(TypeDescriptor.GetProperties(row), CriteriaOperator.Parse(column.UnboundExpression), false).Evaluate(row); } catch (Exception) { return null; }
                return e.Value;
            }
            return RowValues.Get(row, column.FieldName);
        }
        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(focusedRowHandle, fieldName);
        public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(focusedRowHandle, column);
        public object GetFocusedValue() => focusedColumn == null ? null : GetRowCellValue(focusedRowHandle, focusedColumn);
        public object FocusedValue => GetFocusedValue();

        public string GetRowCellDisplayText(int rowHandle, string fieldName) => GetRowCellDisplayText(rowHandle, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName });
        public string GetRowCellDisplayText(int rowHandle, GridColumn column) => IsValidRowHandle(rowHandle) ? DisplayText(rowHandle, visible[rowHandle], column) : "";
        public string GetFocusedRowCellDisplayText(string fieldName) => GetRowCellDisplayText(focusedRowHandle, fieldName);
        public string GetFocusedRowCellDisplayText(GridColumn column) => GetRowCellDisplayText(focusedRowHandle, column);
        public string GetFocusedDisplayText() => focusedColumn == null ? "" : GetRowCellDisplayText(focusedRowHandle, focusedColumn);
        string GetListSourceRowDisplayText(int listIndex, GridColumn column) => DisplayText(GetRowHandle(listIndex), listIndex, column);
        internal string DisplayText(int rowHandle, int listIndex, GridColumn column)
        {
            var value = GetListSourceRowCellValue(listIndex, column);
            string text;
            if (column.ColumnEdit != null) text = column.ColumnEdit.GetDisplayText(column.DisplayFormat.IsEmpty ? column.ColumnEdit.DisplayFormat : column.DisplayFormat, value);
            else if (!column.DisplayFormat.IsEmpty) text = column.DisplayFormat.GetDisplayText(value);
            else text = value == null || value is DBNull ? "" : Convert.ToString(value);
            if (CustomColumnDisplayText != null)
            {
                var e = new CustomColumnDisplayTextEventArgs(rowHandle, column, value, text, listIndex);
                CustomColumnDisplayText(this, e);
                text = e.DisplayText;
            }
            return text;
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value) => SetRowCellValue(rowHandle, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName }, value);
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (!IsValidRowHandle(rowHandle) || column == null) return;
            int listIndex = visible[rowHandle];
            var row = source[listIndex];
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
            if (column.IsUnbound) CustomUnboundColumnData?.Invoke(this, new CustomColumnDataEventArgs(column, listIndex, value, false, row));
            else RowValues.Set(row, column.FieldName, value);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
            GridControl?.ShowRows(this);
        }
        public void SetFocusedRowCellValue(string fieldName, object value) => SetRowCellValue(focusedRowHandle, fieldName, value);
        public void SetFocusedRowCellValue(GridColumn column, object value) => SetRowCellValue(focusedRowHandle, column, value);
        public void SetFocusedValue(object value) { if (focusedColumn != null) SetRowCellValue(focusedRowHandle, focusedColumn, value); }

        // ---- focus and selection ----
        public virtual int FocusedRowHandle
        {
            get => focusedRowHandle;
            set
            {
                if (value != GridControl.InvalidRowHandle && !IsValidRowHandle(value)) value = visible.Count == 0 ? GridControl.InvalidRowHandle : Math.Max(0, Math.Min(value, visible.Count - 1));
                if (value == focusedRowHandle) return;
                var args = new RowAllowEventArgs(focusedRowHandle, true);
                BeforeLeaveRow?.Invoke(this, args);
                int prev = focusedRowHandle;
                focusedRowHandle = value;
                if (!OptionsSelectionMulti) { selected.Clear(); if (IsValidRowHandle(value)) selected.Add(value); }
                GridControl?.SyncFocusToGrid();
                RaiseFocusedRowChanged(prev, value);
            }
        }
        protected virtual bool OptionsSelectionMulti => false;
        void RaiseFocusedRowChanged(int prev, int current)
        {
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, current));
            FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(current, GetRow(current)));
        }
        internal void SetFocusFromGrid(int rowHandle, GridColumn column)
        {
            if (column != null && column != focusedColumn) { var p = focusedColumn; focusedColumn = column; FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(p, column)); }
            if (rowHandle != focusedRowHandle && (IsValidRowHandle(rowHandle) || rowHandle == GridControl.InvalidRowHandle)) { int prev = focusedRowHandle; focusedRowHandle = rowHandle; RaiseFocusedRowChanged(prev, rowHandle); }
        }
        internal void SetSelectionFromGrid(IEnumerable<int> handles)
        {
            selected.Clear(); foreach (var h in handles) if (IsValidRowHandle(h)) selected.Add(h);
            SelectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs());
        }
        public int[] GetSelectedRows()
        {
            if (selected.Count == 0 && IsValidRowHandle(focusedRowHandle)) return new[] { focusedRowHandle };
            return selected.Where(IsValidRowHandle).OrderBy(h => h).ToArray();
        }
        public int SelectedRowsCount => GetSelectedRows().Length;
        public bool IsRowSelected(int rowHandle) => selected.Contains(rowHandle) || (selected.Count == 0 && rowHandle == focusedRowHandle);
        public void SelectRow(int rowHandle) { if (IsValidRowHandle(rowHandle) && selected.Add(rowHandle)) { GridControl?.SyncSelectionToGrid(this); SelectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs(CollectionChangeAction.Add, rowHandle)); } }
        public void UnselectRow(int rowHandle) { if (selected.Remove(rowHandle)) { GridControl?.SyncSelectionToGrid(this); SelectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs(CollectionChangeAction.Remove, rowHandle)); } }
        public void SelectRows(int startRowHandle, int endRowHandle) { for (int h = Math.Min(startRowHandle, endRowHandle); h <= Math.Max(startRowHandle, endRowHandle); h++) if (IsValidRowHandle(h)) selected.Add(h); GridControl?.SyncSelectionToGrid(this); SelectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs()); }
        public void SelectRange(int startRowHandle, int endRowHandle) => SelectRows(startRowHandle, endRowHandle);
        public void SelectAll() { for (int h = 0; h < visible.Count; h++) selected.Add(h); GridControl?.SyncSelectionToGrid(this); SelectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs()); }
        public void ClearSelection() { selected.Clear(); GridControl?.SyncSelectionToGrid(this); SelectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs()); }
        public void InvertRowSelection(int rowHandle) { if (IsRowSelected(rowHandle)) UnselectRow(rowHandle); else SelectRow(rowHandle); }

        public void MoveFirst() => FocusedRowHandle = 0;
        public void MoveLast() => FocusedRowHandle = visible.Count - 1;
        public void MoveNext() => FocusedRowHandle = focusedRowHandle + 1;
        public void MovePrev() => FocusedRowHandle = Math.Max(0, focusedRowHandle - 1);
        public void MoveBy(int delta) => FocusedRowHandle = focusedRowHandle + delta;
        public bool IsFirstRow => focusedRowHandle == 0;
        public bool IsLastRow => focusedRowHandle == visible.Count - 1;
        public void MakeRowVisible(int rowHandle) { }
        public void MakeRowVisible(int rowHandle, bool invalidate) { }
        public void MakeColumnVisible(GridColumn column) { }

        // ---- editing ----
        public virtual void ShowEditor() { var e = new CancelEventArgs(); ShowingEditor?.Invoke(this, e); if (!e.Cancel) { GridControl?.BeginEditCell(); ShownEditor?.Invoke(this, EventArgs.Empty); } }
        public void ShowEditorByMouse() => ShowEditor();
        public void HideEditor() { GridControl?.EndEditCell(); ActiveEditor = null; HiddenEditor?.Invoke(this, EventArgs.Empty); }
        public void CloseEditor() { GridControl?.EndEditCell(); ActiveEditor = null; }
        public bool PostEditor() { GridControl?.EndEditCell(); return true; }
        public bool UpdateCurrentRow()
        {
            if (!IsValidRowHandle(focusedRowHandle)) return true;
            var e = new ValidateRowEventArgs(focusedRowHandle, GetRow(focusedRowHandle));
            ValidateRow?.Invoke(this, e);
            if (!e.Valid) { InvalidRowException?.Invoke(this, new InvalidRowExceptionEventArgs(e.ErrorText, null, focusedRowHandle, e.Row)); return false; }
            RowUpdated?.Invoke(this, new RowObjectEventArgs(focusedRowHandle, e.Row));
            return true;
        }
        public void CancelUpdateCurrentRow() { }
        internal bool ValidateEditorValue(ref object value)
        {
            var e = new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs(value);
            ValidatingEditor?.Invoke(this, e);
            if (!e.Valid) { InvalidValueException?.Invoke(this, new InvalidValueExceptionEventArgs(e.ErrorText, null, e.Value)); return false; }
            value = e.Value;
            return true;
        }
        internal bool CanShowEditor()
        {
            var e = new CancelEventArgs(); ShowingEditor?.Invoke(this, e); return !e.Cancel;
        }

        public void AddNewRow()
        {
            if (list == null) return;
            object row = null;
            if (list is IBindingList bl && bl.AllowNew) row = bl.AddNew();
            else if (list is DataView dv) row = dv.AddNew();
            if (row is IEditableObject eo) eo.EndEdit();
            RefreshData();
            int h = IndexOfRow(row);
            if (h >= 0) FocusedRowHandle = h;
            InitNewRow?.Invoke(this, new InitNewRowEventArgs(FocusedRowHandle));
        }
        public void DeleteRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle) || list == null) return;
            var row = GetRow(rowHandle);
            var deleting = new DevExpress.Data.RowDeletingEventArgs(rowHandle, row);
            RowDeleting?.Invoke(this, deleting);
            if (deleting.Cancel) return;
            if (row is DataRowView drv) drv.Delete();
            else if (!list.IsReadOnly && !list.IsFixedSize) list.Remove(row);
            RefreshData();
            RowDeleted?.Invoke(this, new DevExpress.Data.RowDeletedEventArgs(rowHandle, row));
        }
        public void DeleteSelectedRows() { foreach (var h in GetSelectedRows().OrderByDescending(x => x)) DeleteRow(h); }

        // ---- columns, filter, sort ----
        public GridColumn GetVisibleColumn(int visibleIndex) => VisibleColumns.ElementAtOrDefault(visibleIndex);
        public void ClearSorting() { SortInfo.Clear(); }
        public void ClearColumnsFilter() { foreach (var c in Columns) c.FilterInfo = new ColumnFilterInfo(); activeFilterString = ""; RefreshData(); ColumnFilterChanged?.Invoke(this, EventArgs.Empty); }
        public void ClearFindFilter() { FindFilterText = null; RefreshData(); }
        public void ShowFilterEditor(GridColumn column) { }
        public void ShowFindPanel() { }
        public void HideFindPanel() { }
        public override void PopulateColumns() => PopulateColumns(GridControl?.DataSource);
        public override void PopulateColumns(object dataSource)
        {
            var l = dataSource == null ? null : ResolveList(dataSource, GridControl?.DataMember);
            var props = l is ITypedList tl ? tl.GetItemProperties(null) : (l != null && l.Count > 0 ? TypeDescriptor.GetProperties(l[0]) : (l != null ? ListBindingHelper.GetListItemProperties(l) : null));
            if (props == null) return;
            Columns.BeginUpdate();
            int vi = Columns.Count(c => c.Visible);
            foreach (PropertyDescriptor p in props)
            {
                if (Columns.ColumnByFieldName(p.Name) != null || typeof(IList).IsAssignableFrom(p.PropertyType)) continue;
                var col = CreateColumnForPopulate(); col.FieldName = p.Name; col.Caption = p.DisplayName; col.Name = "col" + p.Name; col.ColumnType = p.PropertyType;
                Columns.Add(col); col.VisibleIndex = vi++;
            }
            Columns.EndUpdate();
        }
        protected virtual GridColumn CreateColumnForPopulate() => new GridColumn();
        public void SetColumnError(GridColumn column, string errorText) { ColumnErrors[column ?? new GridColumn()] = errorText; }
        public void SetColumnError(GridColumn column, string errorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType errorType) => SetColumnError(column, errorText);
        public void ClearColumnErrors() => ColumnErrors.Clear();
        public bool HasColumnErrors => ColumnErrors.Count > 0;
        public string GetColumnError(GridColumn column) => column != null && ColumnErrors.TryGetValue(column, out var t) ? t : null;
        readonly Dictionary<GridColumn, string> ColumnErrors = new Dictionary<GridColumn, string>();

        public void CopyToClipboard()
        {
            var text = string.Join(Environment.NewLine, GetSelectedRows().Select(h => string.Join("\t", VisibleColumns.Select(c => GetRowCellDisplayText(h, c)))));
            if (!string.IsNullOrEmpty(text)) Clipboard.SetText(text);
        }

        public override string[] GetPrintHeader() => VisibleColumns.Select(c => c.Caption).ToArray();
        public override IEnumerable<string[]> GetPrintRows()
        {
            var cols = VisibleColumns.ToList();
            for (int h = 0; h < RowCount; h++) yield return cols.Select(c => GetRowCellDisplayText(h, c)).ToArray();
        }

        protected override XDocument LayoutXml(BaseView view)
        {
            var doc = base.LayoutXml(view);
            foreach (var c in Columns)
                doc.Root.Add(new XElement("Column", new XAttribute("Name", c.Name ?? c.FieldName ?? ""), new XAttribute("FieldName", c.FieldName ?? ""),
                    new XAttribute("VisibleIndex", c.VisibleIndex), new XAttribute("Width", c.Width), new XAttribute("SortOrder", c.SortOrder), new XAttribute("SortIndex", c.SortIndex), new XAttribute("GroupIndex", c.GroupIndex)));
            doc.Root.Add(new XElement("Filter", ActiveFilterString ?? ""));
            return doc;
        }
        protected override void ApplyLayoutXml(XDocument doc)
        {
            BeginUpdate();
            var sorts = new List<(int, GridColumnSortInfo)>();
            foreach (var e in doc.Root.Elements("Column"))
            {
                var name = (string)e.Attribute("Name"); var field = (string)e.Attribute("FieldName");
                var col = Columns.ColumnByName(name) ?? Columns.ColumnByFieldName(field);
                if (col == null) continue;
                col.VisibleIndex = (int?)e.Attribute("VisibleIndex") ?? col.VisibleIndex;
                col.Width = (int?)e.Attribute("Width") ?? col.Width;
                col.GroupIndexValue = (int?)e.Attribute("GroupIndex") ?? -1;
                if (Enum.TryParse((string)e.Attribute("SortOrder"), out ColumnSortOrder so) && so != ColumnSortOrder.None) sorts.Add(((int?)e.Attribute("SortIndex") ?? 0, new GridColumnSortInfo(col, so)));
            }
            SortInfo.Clear();
            SortInfo.AddRange(sorts.OrderBy(s => s.Item1).Select(s => s.Item2).ToArray());
            activeFilterString = (string)doc.Root.Element("Filter") ?? "";
            EndUpdate();
        }
    }

    public class ViewFilter
    {
        readonly ColumnView view;
        public ViewFilter(ColumnView view) { this.view = view; }
        public string Expression => view.ActiveFilterString;
        public bool IsEmpty => string.IsNullOrEmpty(view.ActiveFilterString);
        public void Clear() => view.ActiveFilterString = "";
        public void Add(GridColumn column, ColumnFilterInfo info) { column.FilterInfo = info; view.RefreshData(); }
        public CriteriaOperator Criteria { get => view.ActiveFilterCriteria; set => view.ActiveFilterCriteria = value; }
        public void NonColumnFilter(string filter) { }
    }

    /// <summary>Reads and writes a row's field, following dotted paths ("Towar.Nazwa").</summary>
    public static class RowValues
    {
        public static object Get(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            if (row is DataRowView drv) { if (drv.Row.Table.Columns.Contains(fieldName)) return drv.Row.RowState == DataRowState.Deleted || drv.Row.RowState == DataRowState.Detached && false ? null : drv[fieldName]; }
            if (row is DataRow dr) return dr.Table.Columns.Contains(fieldName) ? dr[fieldName] : null;
            object current = row;
            foreach (var part in fieldName.Split('.'))
            {
                if (current == null || current is DBNull) return null;
                if (current is DataRowView v) { current = v.Row.Table.Columns.Contains(part) ? v[part] : null; continue; }
                var p = TypeDescriptor.GetProperties(current).Find(part, true);
                if (p == null) { var f = current.GetType().GetField(part); if (f == null) return null; current = f.GetValue(current); continue; }
                current = p.GetValue(current);
            }
            return current;
        }
        public static void Set(object row, string fieldName, object value)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return;
            if (row is DataRowView drv) { drv.Row[fieldName] = value ?? DBNull.Value; return; }
            if (row is DataRow dr) { dr[fieldName] = value ?? DBNull.Value; return; }
            int dot = fieldName.LastIndexOf('.');
            var owner = dot < 0 ? row : Get(row, fieldName.Substring(0, dot));
            var name = dot < 0 ? fieldName : fieldName.Substring(dot + 1);
            if (owner == null) return;
            var p = TypeDescriptor.GetProperties(owner).Find(name, true);
            if (p == null || p.IsReadOnly) return;
            if (value != null && !p.PropertyType.IsInstanceOfType(value))
            {
                var t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                try { value = t.IsEnum ? Enum.ToObject(t, value) : Convert.ChangeType(value, t); } catch (Exception) { return; }
            }
            p.SetValue(owner, value);
        }
    }

    public class GridColumnReadOnlyCollection : IEnumerable<GridColumn>
    {
        readonly List<GridColumn> items;
        public GridColumnReadOnlyCollection(IEnumerable<GridColumn> columns) { items = columns.ToList(); }
        public int Count => items.Count;
        public GridColumn this[int index] => items[index];
        public bool Contains(GridColumn c) => items.Contains(c);
        public int IndexOf(GridColumn c) => items.IndexOf(c);
        public IEnumerator<GridColumn> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}

namespace DevExpress.XtraGrid
{
    public class StyleFormatCondition { public DevExpress.Utils.AppearanceObjectEx Appearance { get; } = new DevExpress.Utils.AppearanceObjectEx(); public DevExpress.XtraGrid.Columns.GridColumn Column { get; set; } public object Value1 { get; set; } public object Value2 { get; set; } public FormatConditionEnum Condition { get; set; } public string Expression { get; set; } public bool ApplyToRow { get; set; } }
    public enum FormatConditionEnum { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression }
    public class StyleFormatConditionCollection : List<StyleFormatCondition> { public void AddRange(StyleFormatCondition[] items) { base.AddRange(items); } }
}

namespace DevExpress.XtraGrid.FormatRules
{
    public class GridFormatRule { public string Name { get; set; } public DevExpress.XtraGrid.Columns.GridColumn Column { get; set; } public bool ApplyToRow { get; set; } public object Rule { get; set; } }
    public class GridFormatRuleCollection : List<GridFormatRule> { }
}
