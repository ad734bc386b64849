// Stand-in for DevExpress.XtraGrid.Views.Grid (GridView, its options, appearances, events and hit info):
// a column view drawn by the GridControl's DataGridView, with the grid-specific options kept as settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Menu;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }
    public enum NewItemRowPosition { None, Top, Bottom }
    public enum GridMenuType { User, Column, Group, Summary, Row, AutoFilter, Footer }
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum GridGroupPanelText { }
    public enum GridRowCellState { Default = 0, Focused = 1, Selected = 2, FocusedAndSelected = 3, GridFocused = 4, Dirty = 8 }
    public enum ShowFilterPanelModeEnum { }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowHorizontalLines { get => ShowHorzLines != DefaultBoolean.False; set => ShowHorzLines = value ? DefaultBoolean.True : DefaultBoolean.False; }
        public DefaultBoolean ShowHorzLines { get; set; }
        public DefaultBoolean ShowVertLines { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowPreview { get; set; }
        public bool ShowViewCaption { get; set; }
        public bool ShowChildrenInGroupPanel { get; set; }
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public bool ColumnAutoWidth { get; set; } = true;
        public bool RowAutoHeight { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool AllowCellMerge { get; set; }
        public bool AllowHtmlDrawHeaders { get; set; }
        public bool AllowHtmlDrawGroups { get; set; }
        public bool AutoCalcPreviewLineCount { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public bool ShowBands { get; set; } = true;
        public bool ShowFilterPanel { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public GroupFooterShowMode GroupFooterShowMode { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public int ColumnHeaderAutoHeight { get; set; }
        public DefaultBoolean ColumnHeaderAutoHeightValue { get; set; }
        public bool WaitAnimationOptions { get; set; }
        public int PreviewIndent { get; set; }
        public bool ShowErrorPanel { get; set; }
        public string GroupPanelText { get; set; }
        public DefaultBoolean BestFitMaxRowCount { get; set; }
        public bool HeaderFilterButtonShowMode { get; set; }
        public DefaultBoolean ShowEmptyDataMessage { get; set; }
        public int RowAutoHeightMaxLines { get; set; }
    }

    public class GridOptionsBehavior : ColumnViewOptionsBehavior
    {
        public bool AllowGroupExpandAnimation { get; set; }
        public bool AutoExpandAllGroupsValue { get; set; }
        public bool AllowAddRowsValue { get; set; }
        public bool PopulateColumnsWithHiddenFields { get; set; }
        public bool AllowMouseWheelSmoothScrolling { get; set; }
    }

    public class GridOptionsSelection : ColumnViewOptionsSelection
    {
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public bool InvertSelection { get; set; }
        public bool UseIndicatorForSelection { get; set; } = true;
        public bool EnableAppearanceFocusedRowValue { get; set; }
        public bool ShowCheckBoxSelectorInColumnHeader { get => ShowCheckBoxSelectorInColumnHeaderValue == DefaultBoolean.True; set => ShowCheckBoxSelectorInColumnHeaderValue = value ? DefaultBoolean.True : DefaultBoolean.False; }
        DefaultBoolean ShowCheckBoxSelectorInColumnHeaderValue { get; set; }
        public bool CheckBoxSelectorColumnWidth { get; set; }
        public bool ResetSelectionClickOutsideCheckboxSelector { get; set; }
        public bool ShowCheckBoxSelectorInGroupRow { get; set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowRowSizing { get; set; }
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowBandMoving { get; set; } = true;
        public bool AllowBandResizing { get; set; } = true;
        public bool AllowChangeColumnParent { get; set; }
        public bool AllowChangeBandParent { get; set; }
        public bool ShowBandsInCustomizationForm { get; set; } = true;
        public DefaultBoolean AllowMergedGrouping { get; set; }
        public bool CustomizationFormSearchBoxVisible { get; set; }
    }

    public class GridOptionsMenu { public bool EnableColumnMenu { get; set; } = true; public bool EnableFooterMenu { get; set; } = true; public bool EnableGroupPanelMenu { get; set; } = true; public bool ShowGroupSortSummaryItems { get; set; } = true; public bool ShowAutoFilterRowItem { get; set; } = true; public bool ShowDateTimeGroupIntervalItems { get; set; } = true; public bool ShowGroupSummaryEditorItem { get; set; } public bool ShowAddNewSummaryItem { get; set; } public bool ShowConditionalFormattingItem { get; set; } public bool ShowSplitItem { get; set; } public bool EnableGroupRowMenu { get; set; } public bool ShowFooterItem { get; set; } }
    public class GridOptionsHint { public bool ShowColumnHeaderHints { get; set; } = true; public bool ShowCellHints { get; set; } = true; public bool ShowFooterHints { get; set; } = true; public bool ShowBandHeaderHints { get; set; } = true; }
    public class GridOptionsDetail { public bool EnableMasterViewMode { get; set; } = true; public bool ShowDetailTabs { get; set; } = true; public bool AllowExpandEmptyDetails { get; set; } public bool SmartDetailExpand { get; set; } = true; public bool AllowOnlyOneMasterRowExpanded { get; set; } public DefaultBoolean SmartDetailHeight { get; set; } public bool AutoZoomDetail { get; set; } public bool AllowZoomDetail { get; set; } = true; public bool ShowEmbeddedDetailIndent { get; set; } public bool EnableDetailToolTip { get; set; } public DefaultBoolean DetailMode { get; set; } }
    public class GridOptionsNavigation { public bool AutoFocusNewRow { get; set; } public bool EnterMoveNextColumn { get; set; } public bool AutoMoveRowFocus { get; set; } = true; public bool UseTabKey { get; set; } = true; public bool UseOfficePageNavigation { get; set; } = true; }
    public class GridOptionsPrint : ColumnViewPrinterOptions { }
    public class GridOptionsEditForm { public int ColumnCount { get; set; } = 3; public DefaultBoolean ShowOnDoubleClick { get; set; } }
    public class GridOptionsScrollAnnotations { public DefaultBoolean ShowFocusedRow { get; set; } public DefaultBoolean ShowSelectedRows { get; set; } public DefaultBoolean ShowErrors { get; set; } }
    public class GridOptionsClipboard { public DevExpress.Export.ClipboardMode ClipboardMode { get; set; } public DefaultBoolean CopyColumnHeaders { get; set; } public DefaultBoolean AllowCopy { get; set; } public DefaultBoolean PasteMode { get; set; } }

    public class GridViewAppearances : ViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupFooter { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject GroupPanel { get; } = new AppearanceObject();
        public AppearanceObject Preview { get; } = new AppearanceObject();
        public AppearanceObject ViewCaption { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject TopNewRow { get; } = new AppearanceObject();
        public AppearanceObject BandPanel { get; } = new AppearanceObject();
        public AppearanceObject HorzLine { get; } = new AppearanceObject();
        public AppearanceObject VertLine { get; } = new AppearanceObject();
        public AppearanceObject FilterPanel { get; } = new AppearanceObject();
        public AppearanceObject SelectedRowOddRow { get; } = new AppearanceObject();
        public AppearanceObject DetailTip { get; } = new AppearanceObject();
        public AppearanceObject FixedLine { get; } = new AppearanceObject();
        public AppearanceObject ColumnFilterButton { get; } = new AppearanceObject();
        public AppearanceObject RowSeparator { get; } = new AppearanceObject();
        public AppearanceObject CustomizationFormHint { get; } = new AppearanceObject();
        public AppearanceObject GroupButton { get; } = new AppearanceObject();
    }

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, GridRowCellState state, AppearanceObject appearance) { RowHandle = rowHandle; Column = column; State = state; Appearance = appearance; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public GridRowCellState State { get; }
        public AppearanceObject Appearance { get; }
        public object CellValue { get; internal set; }
        public void CombineAppearance(AppearanceObject appearance) { if (appearance == null) return; if (appearance.Options.UseBackColor) Appearance.BackColor = appearance.BackColor; if (appearance.Options.UseForeColor) Appearance.ForeColor = appearance.ForeColor; if (appearance.Options.UseFont) Appearance.Font = appearance.Font; }
    }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance, GridRowCellState state) { RowHandle = rowHandle; Appearance = appearance; State = state; }
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
        public GridRowCellState State { get; }
        public bool HighPriority { get; set; }
    }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
    public class RowCellClickEventArgs : MouseEventArgs
    {
        public RowCellClickEventArgs(MouseEventArgs e, int rowHandle, GridColumn column, object cellValue, HitInfo hitInfo = null) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; Column = column; CellValue = cellValue; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public bool Handled { get; set; }
        public Point Location => new Point(X, Y);
        public class HitInfo { }
    }
    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);
    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public bool Handled { get; set; }
        public Point Location => new Point(X, Y);
        public DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo HitInfo { get; internal set; }
    }
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, GridViewMenu menu, GridHitInfo hitInfo, bool allow) { MenuType = menuType; Menu = menu; HitInfo = hitInfo; Allow = allow; Point = hitInfo?.HitPoint ?? Point.Empty; }
        public GridMenuType MenuType { get; }
        public GridViewMenu Menu { get; set; }
        public GridHitInfo HitInfo { get; }
        public bool Allow { get; set; }
        public Point Point { get; }
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public class GridMenuEventArgs : PopupMenuShowingEventArgs { public GridMenuEventArgs(GridMenuType menuType, GridViewMenu menu, Point point, bool allow) : base(menuType, menu, null, allow) { } }
    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);
    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem) { RowHandle = rowHandle; Column = column; RepositoryItem = repositoryItem; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public RepositoryItem RepositoryItem { get; set; }
        public object CellValue { get; internal set; }
    }
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
    public class ColumnHeaderCustomDrawEventArgs : EventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(Graphics g, GridColumn column, Rectangle bounds) { Graphics = g; Column = column; Bounds = bounds; }
        public Graphics Graphics { get; }
        public GridColumn Column { get; }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool Handled { get; set; }
        public HeaderObjectInfoArgs Info { get; } = new HeaderObjectInfoArgs();
        public GraphicsCacheLite Cache => new GraphicsCacheLite(Graphics);
        public void DefaultDraw() { }
        public HeaderObjectPainter Painter { get; } = new HeaderObjectPainter();
    }
    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);
    /// <summary>What a column header draws: its caption and the inner elements (sort glyph, filter button).</summary>
    public class HeaderObjectInfoArgs { public string Caption { get; set; } public List<object> InnerElements { get; } = new List<object>(); public Rectangle Bounds { get; set; } }
    /// <summary>Header painter: the DataGridView paints the headers itself, so DrawObject adds nothing.</summary>
    public class HeaderObjectPainter { public void DrawObject(HeaderObjectInfoArgs info) { } }
    public class MasterRowEmptyEventArgs : EventArgs { public MasterRowEmptyEventArgs(int rowHandle, int relationIndex, bool isEmpty) { RowHandle = rowHandle; RelationIndex = relationIndex; IsEmpty = isEmpty; } public int RowHandle { get; } public int RelationIndex { get; } public bool IsEmpty { get; set; } }
    public delegate void MasterRowEmptyEventHandler(object sender, MasterRowEmptyEventArgs e);
    public class MasterRowGetChildListEventArgs : EventArgs { public MasterRowGetChildListEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; RelationIndex = relationIndex; } public int RowHandle { get; } public int RelationIndex { get; } public IList ChildList { get; set; } }
    public delegate void MasterRowGetChildListEventHandler(object sender, MasterRowGetChildListEventArgs e);
    public class MasterRowGetRelationCountEventArgs : EventArgs { public MasterRowGetRelationCountEventArgs(int rowHandle) { RowHandle = rowHandle; } public int RowHandle { get; } public int RelationCount { get; set; } }
    public delegate void MasterRowGetRelationCountEventHandler(object sender, MasterRowGetRelationCountEventArgs e);
    public class MasterRowGetRelationNameEventArgs : EventArgs { public MasterRowGetRelationNameEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; RelationIndex = relationIndex; } public int RowHandle { get; } public int RelationIndex { get; } public string RelationName { get; set; } }
    public delegate void MasterRowGetRelationNameEventHandler(object sender, MasterRowGetRelationNameEventArgs e);
    public class CustomMasterRowEventArgs : EventArgs { public CustomMasterRowEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; RelationIndex = relationIndex; } public int RowHandle { get; } public int RelationIndex { get; } }
    public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);
    public class MasterRowCanExpandEventArgs : CustomMasterRowEventArgs { public MasterRowCanExpandEventArgs(int rowHandle, int relationIndex, bool allow) : base(rowHandle, relationIndex) { Allow = allow; } public bool Allow { get; set; } }
    public delegate void MasterRowCanExpandEventHandler(object sender, MasterRowCanExpandEventArgs e);
    public class RowIndicatorCustomDrawEventArgs : EventArgs { public int RowHandle { get; internal set; } public bool Handled { get; set; } public Graphics Graphics { get; internal set; } public Rectangle Bounds { get; internal set; } public AppearanceObject Appearance { get; } = new AppearanceObject(); public IndicatorInfo Info { get; } = new IndicatorInfo(); public class IndicatorInfo { public string DisplayText { get; set; } public int ImageIndex { get; set; } } }
    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);
    public class FooterCellCustomDrawEventArgs : RowCellCustomDrawEventArgs { public FooterCellCustomDrawEventArgs(GraphicsCacheLite cache, int rowHandle, GridColumn column, object info) : base(cache, Rectangle.Empty, new AppearanceObject(), rowHandle, column, null, "") { Info = info; } public object Info { get; } }
    public delegate void FooterCellCustomDrawEventHandler(object sender, FooterCellCustomDrawEventArgs e);
    public class CalcRowHeightEventArgs : EventArgs { public int RowHandle { get; internal set; } public int RowHeight { get; set; } }
    public delegate void RowHeightEventHandler(object sender, CalcRowHeightEventArgs e);
    public class CustomDrawObjectEventArgs : EventArgs { public Graphics Graphics { get; internal set; } public Rectangle Bounds { get; internal set; } public bool Handled { get; set; } public AppearanceObject Appearance { get; } = new AppearanceObject(); }
    public delegate void CustomDrawEventHandler(object sender, CustomDrawObjectEventArgs e);
    public class DragObjectDropEventArgs : EventArgs { public object DragObject { get; internal set; } }

    /// <summary>The grid view: a ColumnView with grid options, appearances, grouping, master-detail and row/cell events.</summary>
    public class GridView : ColumnView
    {
        public GridView() { }
        public GridView(GridControl grid) { GridControl = grid; }
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public new GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsHint OptionsHint { get; } = new GridOptionsHint();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public new GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public GridOptionsEditForm OptionsEditForm { get; } = new GridOptionsEditForm();
        public GridOptionsClipboard OptionsClipboard { get; } = new GridOptionsClipboard();
        public GridOptionsScrollAnnotations OptionsScrollAnnotations { get; } = new GridOptionsScrollAnnotations();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridViewAppearances AppearancePrint { get; } = new GridViewAppearances();
        public GridGroupSummaryItemCollection GroupSummary { get; } = new GridGroupSummaryItemCollection();
        public string GroupFormat { get; set; }
        public string PreviewFieldName { get; set; }
        public int PreviewLineCount { get; set; }
        public int RowHeight { get; set; } = -1;
        public int ColumnPanelRowHeight { get; set; } = -1;
        public int FooterPanelHeight { get; set; }
        public int GroupRowHeight { get; set; }
        public int IndicatorWidth { get; set; } = -1;
        public int FixedLineWidth { get; set; } = 2;
        public int HorzScrollStep { get; set; }
        public int LevelIndent { get; set; }
        public int TopRowIndex { get; set; }
        public int LeftCoord { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public string GroupPanelText { get => OptionsView.GroupPanelText; set => OptionsView.GroupPanelText = value; }
        public DrawFocusRectStyle FocusRectStyle { get => OptionsView.FocusRectStyle; set => OptionsView.FocusRectStyle = value; }
        public GroupFooterShowMode GroupFooterShowMode { get => OptionsView.GroupFooterShowMode; set => OptionsView.GroupFooterShowMode = value; }
        public string VertScrollTipFieldName { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }
        public DevExpress.Data.BaseGridController DataController => new DevExpress.Data.BaseGridController(this);
        public ScrollVisibility VertScrollVisibility { get; set; }
        public DevExpress.XtraGrid.Views.Base.ColumnViewOptionsView OptionsViewBase { get; } = new ColumnViewOptionsView();
        public bool IsZoomedView => false;
        public bool IsEditorFocused => ActiveEditor != null;
        public bool IsDetailViewEmpty => false;
        public GridColumn PressedColumn { get; internal set; }
        public DevExpress.XtraGrid.Views.Grid.GridViewCustomizationForm CustomizationForm => null;
        protected override bool OptionsSelectionMulti => OptionsSelection.MultiSelect;

        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowCellCustomDrawEventHandler CustomDrawGroupRow;
        public event FooterCellCustomDrawEventHandler CustomDrawFooterCell;
        public event FooterCellCustomDrawEventHandler CustomDrawRowFooterCell;
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event CustomDrawEventHandler CustomDrawEmptyForeground;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event GridMenuEventHandler ShowGridMenu;
        public event RowCellClickEventHandler RowCellClick;
        public event RowClickEventHandler RowClick;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event CustomRowCellEditEventHandler CustomRowCellEditForEditing;
        public event MasterRowEmptyEventHandler MasterRowEmpty;
        public event MasterRowGetChildListEventHandler MasterRowGetChildList;
        public event MasterRowGetRelationCountEventHandler MasterRowGetRelationCount;
        public event MasterRowGetRelationNameEventHandler MasterRowGetRelationName;
        public event MasterRowGetRelationNameEventHandler MasterRowGetRelationDisplayCaption;
        public event CustomMasterRowEventHandler MasterRowExpanded;
        public event CustomMasterRowEventHandler MasterRowCollapsed;
        public event MasterRowCanExpandEventHandler MasterRowExpanding;
        public event DevExpress.Data.CustomSummaryEventHandler CustomSummaryCalculate;
        public event RowHeightEventHandler CalcRowHeight;
        public event EventHandler CustomDrawFooter;
        public event EventHandler GroupLevelStyle;
        public event EventHandler EndGrouping;
        public event EventHandler ShowCustomizationForm;
        public event EventHandler HideCustomizationForm;
        public event EventHandler CustomColumnGroup;
        public event EventHandler TopRowChanged;
        public event EventHandler CustomFilterDialog;
        public event EventHandler FilterEditorCreated;
        public event EventHandler ColumnChanged;
        public event EventHandler GroupRowExpanded;
        public event EventHandler GroupRowCollapsed;

        internal AppearanceObject CellAppearance(int rowHandle, GridColumn column, bool focused, bool selected)
        {
            var app = new AppearanceObject();
            app.Assign(Appearance.Row);
            if (OptionsView.EnableAppearanceEvenRow && rowHandle % 2 == 1) app.Combine(Appearance.EvenRow);
            if (OptionsView.EnableAppearanceOddRow && rowHandle % 2 == 0) app.Combine(Appearance.OddRow);
            if (column != null) { var c = new AppearanceObject(); c.Assign(column.AppearanceCell); c.Combine(app); app = c; }
            var state = (focused ? GridRowCellState.Focused : 0) | (selected ? GridRowCellState.Selected : 0);
            RowStyle?.Invoke(this, new RowStyleEventArgs(rowHandle, app, state));
            if (column != null) RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(rowHandle, column, state, app) { CellValue = GetRowCellValue(rowHandle, column) });
            return app;
        }
        internal bool HasCustomDrawCell => CustomDrawCell != null;
        internal bool HasCustomDrawColumnHeader => CustomDrawColumnHeader != null;
        internal void RaiseCustomDrawCell(RowCellCustomDrawEventArgs e) => CustomDrawCell?.Invoke(this, e);
        internal void RaiseCustomDrawColumnHeader(ColumnHeaderCustomDrawEventArgs e) => CustomDrawColumnHeader?.Invoke(this, e);
        internal RepositoryItem CellEditor(int rowHandle, GridColumn column)
        {
            var e = new CustomRowCellEditEventArgs(rowHandle, column, column.ColumnEdit);
            CustomRowCellEdit?.Invoke(this, e);
            CustomRowCellEditForEditing?.Invoke(this, e);
            return e.RepositoryItem;
        }
        internal void RaiseRowCellClick(RowCellClickEventArgs e) => RowCellClick?.Invoke(this, e);
        internal void RaiseRowClick(RowClickEventArgs e) => RowClick?.Invoke(this, e);
        internal bool RaisePopupMenuShowing(GridMenuType type, GridHitInfo hit, Point screenPoint)
        {
            var menu = new GridViewMenu(this);
            var e = new PopupMenuShowingEventArgs(type, menu, hit, true);
            PopupMenuShowing?.Invoke(this, e);
            if (ShowGridMenu != null) { var g = new GridMenuEventArgs(type, menu, hit.HitPoint, true); ShowGridMenu(this, g); }
            if (e.Allow && e.Menu != null && e.Menu.Items.Count > 0 && GridControl != null) { e.Menu.Show(GridControl, GridControl.PointToClient(screenPoint)); return true; }
            return false;
        }
        internal int RelationCount(int rowHandle) { var e = new MasterRowGetRelationCountEventArgs(rowHandle); MasterRowGetRelationCount?.Invoke(this, e); return e.RelationCount; }
        internal IList ChildList(int rowHandle, int relation) { var e = new MasterRowGetChildListEventArgs(rowHandle, relation); MasterRowGetChildList?.Invoke(this, e); return e.ChildList; }
        internal string RelationName(int rowHandle, int relation) { var e = new MasterRowGetRelationNameEventArgs(rowHandle, relation); MasterRowGetRelationName?.Invoke(this, e); return e.RelationName; }
        internal bool RelationEmpty(int rowHandle, int relation) { var e = new MasterRowEmptyEventArgs(rowHandle, relation, false); MasterRowEmpty?.Invoke(this, e); return e.IsEmpty; }

        /// <summary>Sums, counts, averages or extremes of a column over the shown rows.</summary>
        public object CalcSummary(GridSummaryItem item)
        {
            var col = Columns.ColumnByFieldName(item.FieldName);
            var values = Enumerable.Range(0, RowCount).Select(h => col != null ? GetRowCellValue(h, col) : GetRowCellValue(h, item.FieldName)).Where(v => v != null && !(v is DBNull)).ToList();
            object result;
            switch (item.SummaryType)
            {
                case DevExpress.Data.SummaryItemType.Count: result = RowCount; break;
                case DevExpress.Data.SummaryItemType.Sum: result = values.Sum(v => ToDecimal(v)); break;
                case DevExpress.Data.SummaryItemType.Average: result = values.Count == 0 ? 0m : values.Average(v => ToDecimal(v)); break;
                case DevExpress.Data.SummaryItemType.Min: result = values.Count == 0 ? null : values.Min(); break;
                case DevExpress.Data.SummaryItemType.Max: result = values.Count == 0 ? null : values.Max(); break;
                case DevExpress.Data.SummaryItemType.Custom:
                    var start = new DevExpress.Data.CustomSummaryEventArgs(0, null, item, DevExpress.Data.CustomSummaryProcess.Start);
                    CustomSummaryCalculate?.Invoke(this, start);
                    object total = start.TotalValue;
                    for (int h = 0; h < RowCount; h++) { var e = new DevExpress.Data.CustomSummaryEventArgs(h, col != null ? GetRowCellValue(h, col) : null, item, DevExpress.Data.CustomSummaryProcess.Calculate) { TotalValue = total, Row = GetRow(h) }; CustomSummaryCalculate?.Invoke(this, e); total = e.TotalValue; }
                    var fin = new DevExpress.Data.CustomSummaryEventArgs(0, null, item, DevExpress.Data.CustomSummaryProcess.Finalize) { TotalValue = total };
                    CustomSummaryCalculate?.Invoke(this, fin);
                    result = fin.TotalValue; break;
                default: result = null; break;
            }
            item.SummaryValue = result;
            return result;
        }
        static decimal ToDecimal(object v) { try { return Convert.ToDecimal(v); } catch (Exception) { return 0m; } }

        public GridHitInfo CalcHitInfo(Point point) => GridControl?.HitTest(this, point) ?? new GridHitInfo { HitPoint = point };
        public GridHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public void ExpandGroupRow(int rowHandle) { }
        public void CollapseGroupRow(int rowHandle) { }
        public void ExpandMasterRow(int rowHandle) { }
        public void ExpandMasterRow(int rowHandle, int relationIndex) { }
        public void CollapseMasterRow(int rowHandle) { }
        public void CollapseAllDetails() { }
        public bool GetMasterRowExpanded(int rowHandle) => false;
        public void SetMasterRowExpanded(int rowHandle, bool expand) { }
        public BaseView GetDetailView(int rowHandle, int relationIndex) => null;
        public BaseView GetVisibleDetailView(int rowHandle) => null;
        public int GetRowLevel(int rowHandle) => 0;
        public int GetParentRowHandle(int rowHandle) => GridControl.InvalidRowHandle;
        public int GetChildRowCount(int rowHandle) => 0;
        public int GetChildRowHandle(int rowHandle, int index) => GridControl.InvalidRowHandle;
        public bool GetRowExpanded(int rowHandle) => true;
        public void BestFitColumns() { foreach (var c in Columns) c.BestFit(); }
        public void BestFitColumns(bool useRowsLimit) => BestFitColumns();
        public void ShowCustomization() { }
        public void HideCustomization() { }
        public void ColumnsCustomization() { }
        public void ColumnsCustomization(Point location) { }
        public void FocusInvalidRow() { }
        public void SelectCell(int rowHandle, GridColumn column) => SelectRow(rowHandle);
        public void UnselectCell(int rowHandle, GridColumn column) => UnselectRow(rowHandle);
        public GridCell[] GetSelectedCells() => GetSelectedRows().SelectMany(h => VisibleColumns.Select(c => new GridCell(h, c))).ToArray();
        public GridColumn[] GetSelectedCells(int rowHandle) => VisibleColumns.ToArray();
        public void InvalidateRow(int rowHandle) => Invalidate();
        public void InvalidateRowCell(int rowHandle, GridColumn column) => Invalidate();
        public void InvalidateColumnHeader(GridColumn column) => Invalidate();
        public void InvalidateFooter() => Invalidate();
        public void InvalidateRows() => Invalidate();
        public int CalcVisibleRowCount() => RowCount;
        public GridViewInfo GetViewInfo() => new GridViewInfo(this);
        public object GetGroupRowValue(int rowHandle) => null;
        public object GetGroupRowValue(int rowHandle, GridColumn column) => null;
        public string GetGroupRowDisplayText(int rowHandle) => "";
        public object GetGroupSummaryValue(int rowHandle, GridGroupSummaryItem item) => null;
        public void ShowFilterPopup(GridColumn column) { }
    }

    public class GridCell { public GridCell(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; } public int RowHandle { get; } public GridColumn Column { get; } }
    public class GridViewCustomizationForm : Form { }

}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    using DevExpress.XtraGrid.Views.Base;

    public enum GridHitTest { None, Column, ColumnEdge, ColumnFilterButton, ColumnPanel, RowCell, RowIndicator, RowGroupButton, Row, RowPreview, RowDetail, RowDetailIndicator, EmptyRow, GroupPanel, GroupPanelColumn, Footer, CellButton, CustomizationForm, FilterPanel, VScrollBar, HScrollBar, MasterTabPageHeader, RowFooter, ViewCaption, Band, BandEdge, BandPanel, FixedLeftDiv, FixedRightDiv, RowEdge }

    public class BaseHitInfo { public Point HitPoint { get; set; } public bool InRow => false; }
    public class GridHitInfo : BaseHitInfo
    {
        public GridHitTest HitTest { get; set; }
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; set; }
        public BaseView View { get; set; }
        public new bool InRow => RowHandle >= 0 && (HitTest == GridHitTest.Row || HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator);
        public bool InRowCell => HitTest == GridHitTest.RowCell;
        public bool InColumn => HitTest == GridHitTest.Column;
        public bool InColumnPanel => HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnPanel;
        public bool InGroupPanel => HitTest == GridHitTest.GroupPanel || HitTest == GridHitTest.GroupPanelColumn;
        public bool InGroupColumn => HitTest == GridHitTest.GroupPanelColumn;
        public bool InFilterPanel => HitTest == GridHitTest.FilterPanel;
        public bool InFooter => HitTest == GridHitTest.Footer;
        public bool IsValid => HitTest != GridHitTest.None;
        public bool InDataRow => RowHandle >= 0 && InRow;
        public bool InGroupRow => false;
        public bool InRowIndicator => HitTest == GridHitTest.RowIndicator;
    }
    public class GridViewInfo { public GridViewInfo(GridView view) { View = view; } public GridView View { get; } public Rectangle ViewRects => View.ViewRect; public GridHitInfo CalcHitInfo(Point p) => View.CalcHitInfo(p); }
}

namespace DevExpress.XtraGrid.Menu
{
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    public class GridViewMenu : DXPopupMenu
    {
        public GridViewMenu(GridView view) { View = view; }
        public GridView View { get; }
        public void Init(GridHitInfo hitInfo) { }
        public void Init(object o) { }
        public void Show(Point p) { if (View?.GridControl != null) Show(View.GridControl, p); }
        public void Show(Control control, Point p)
        {
            var cms = new ContextMenuStrip();
            foreach (var item in Items) AddItem(cms.Items, item);
            cms.Show(control, p);
        }
        static void AddItem(ToolStripItemCollection target, DXMenuItem item)
        {
            if (!item.Visible) return;
            if (item.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
            if (item is DXSubMenuItem sub)
            {
                var mi = new ToolStripMenuItem(sub.Caption) { Enabled = sub.Enabled };
                foreach (var child in sub.Items) AddItem(mi.DropDownItems, child);
                target.Add(mi);
            }
            else
            {
                var mi = new ToolStripMenuItem(item.Caption) { Enabled = item.Enabled, Image = item.ImageOptions?.Image ?? item.Image };
                if (item is DXMenuCheckItem ch) mi.Checked = ch.Checked;
                mi.Click += (s, e) => item.GenerateClickEvent();
                target.Add(mi);
            }
        }
    }
    public class GridViewColumnMenu : GridViewMenu { public GridViewColumnMenu(GridView view) : base(view) { } public DevExpress.XtraGrid.Columns.GridColumn Column { get; set; } }
    public class GridViewGroupPanelMenu : GridViewMenu { public GridViewGroupPanelMenu(GridView view) : base(view) { } }
    public class GridViewFooterMenu : GridViewMenu { public GridViewFooterMenu(GridView view) : base(view) { } }
}

