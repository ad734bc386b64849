// Stand-in for DevExpress.XtraGrid.Views.BandedGrid, .Card, .Layout, XtraGrid.Localization and .Registrator:
// banded, card and layout views show their columns like a grid view (bands keep their captions and columns).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn
    {
        public GridBand OwnerBand { get; set; }
        public int RowIndex { get; set; }
        public int ColIndex { get; set; }
        public bool AutoFillDown { get; set; }
        public int RowCount { get; set; } = 1;
        public bool ShowUnboundExpressionMenu { get; set; }
    }

    public class BandedGridColumnCollection : GridColumnCollection
    {
        public BandedGridColumnCollection(ColumnView view) : base(view) { }
        protected override GridColumn CreateColumn() => new BandedGridColumn();
        public new BandedGridColumn this[int index] => (BandedGridColumn)base[index];
        public new BandedGridColumn this[string fieldName] => base[fieldName] as BandedGridColumn;
        public new BandedGridColumn AddField(string fieldName) => (BandedGridColumn)base.AddField(fieldName);
        public new BandedGridColumn AddVisible(string fieldName) => (BandedGridColumn)base.AddVisible(fieldName);
        public new BandedGridColumn AddVisible(string fieldName, string caption) => (BandedGridColumn)base.AddVisible(fieldName, caption);
        public new BandedGridColumn ColumnByFieldName(string fieldName) => base.ColumnByFieldName(fieldName) as BandedGridColumn;
        public new BandedGridColumn ColumnByName(string name) => base.ColumnByName(name) as BandedGridColumn;
        public void AddRange(BandedGridColumn[] columns) { foreach (var c in columns) Add(c); }
        public void ForEach(Action<BandedGridColumn> action) { foreach (var c in this.OfType<BandedGridColumn>().ToList()) action(c); }
    }

    public class GridBandColumnCollection : List<BandedGridColumn>
    {
        readonly GridBand band;
        public GridBandColumnCollection(GridBand band) { this.band = band; }
        public new void Add(BandedGridColumn column) { column.OwnerBand = band; if (!Contains(column)) base.Add(column); }
        public void AddRange(BandedGridColumn[] columns) { foreach (var c in columns) Add(c); }
        public BandedGridColumn VisibleColumns(int i) => this.Where(c => c.Visible).ElementAtOrDefault(i);
    }

    public class GridBand : Component
    {
        public GridBand() { Columns = new GridBandColumnCollection(this); Children = new GridBandCollection(null, this); }
        public string Name { get; set; }
        public string Caption { get; set; }
        public string CustomizationCaption { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public int VisibleIndex { get; set; }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; }
        public int RowCount { get; set; } = 1;
        public int Index => ParentBand?.Children.IndexOf(this) ?? View?.Bands.IndexOf(this) ?? -1;
        public FixedStyle Fixed { get; set; }
        public GridBandColumnCollection Columns { get; }
        public GridBandCollection Children { get; }
        public GridBand ParentBand { get; internal set; }
        public BandedGridView View { get; internal set; }
        public bool HasChildren => Children.Count > 0;
        public AppearanceObjectEx AppearanceHeader { get; } = new AppearanceObjectEx();
        public OptionsBand OptionsBand { get; } = new OptionsBand();
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public int ImageIndex { get; set; } = -1;
        public HorzAlignment ImageAlignment { get; set; }
        public bool AutoFillDown { get; set; }
        public override string ToString() => Caption;
    }
    public class OptionsBand { public bool AllowMove { get; set; } = true; public bool AllowSize { get; set; } = true; public bool AllowPress { get; set; } = true; public bool AllowHotTrack { get; set; } = true; public bool ShowCaption { get; set; } = true; public bool FixedWidth { get; set; } public bool ShowInCustomizationForm { get; set; } = true; public bool AllowChangeParent { get; set; } }

    public class GridBandCollection : List<GridBand>
    {
        readonly BandedGridView view;
        readonly GridBand parent;
        public GridBandCollection(BandedGridView view, GridBand parent) { this.view = view; this.parent = parent; }
        public new void Add(GridBand band) { band.View = view ?? parent?.View; band.ParentBand = parent; base.Add(band); }
        public GridBand AddBand(string caption) { var b = new GridBand { Caption = caption }; Add(b); return b; }
        public void AddRange(GridBand[] bands) { foreach (var b in bands) Add(b); }
        public GridBand this[string name] => this.FirstOrDefault(b => b.Name == name);
        public int VisibleBandCount => this.Count(b => b.Visible);
        public GridBand FirstVisibleBand => this.FirstOrDefault(b => b.Visible);
        public GridBand LastVisibleBand => this.LastOrDefault(b => b.Visible);
    }

    public class BandedGridOptionsView : GridOptionsView { public bool ShowBandsInCustomizationForm { get; set; } }
    public class BandedGridViewAppearances : GridViewAppearances { public AppearanceObject BandPanelBackground { get; } = new AppearanceObject(); }

    public class BandedGridView : GridView
    {
        public BandedGridView() { Bands = new GridBandCollection(this, null); }
        public BandedGridView(GridControl grid) : this() { GridControl = grid; }
        protected override GridColumnCollection CreateColumnCollection() => new BandedGridColumnCollection(this);
        public new BandedGridColumnCollection Columns => (BandedGridColumnCollection)base.Columns;
        public GridBandCollection Bands { get; }
        public int BandPanelRowHeight { get; set; } = -1;
        public int MinBandPanelRowCount { get; set; } = 1;
        public new BandedGridOptionsView OptionsView { get; } = new BandedGridOptionsView();
        protected override GridColumn CreateColumnForPopulate() => new BandedGridColumn();
        protected void OnColumnsChangedPublic() => GridControl?.RebuildColumns(this);
        public event EventHandler CustomDrawBandHeader;
        public event EventHandler BandWidthChanged;
        /// <summary>Columns in band order; columns of hidden bands, and columns in no band, are not shown.</summary>
        public override GridColumnReadOnlyCollection VisibleColumns
        {
            get
            {
                if (Bands.Count == 0) return base.VisibleColumns;
                IEnumerable<GridBand> Flat(IEnumerable<GridBand> bands) => bands.Where(b => b.Visible).SelectMany(b => b.HasChildren ? Flat(b.Children) : new[] { b });
                return new GridColumnReadOnlyCollection(Flat(Bands).SelectMany(b => b.Columns.Where(c => c.Visible)).Cast<GridColumn>());
            }
        }
        public DevExpress.XtraGrid.Views.BandedGrid.ViewInfo.BandedGridHitInfo CalcBandedHitInfo(Point p) { var h = CalcHitInfo(p); return new ViewInfo.BandedGridHitInfo { HitPoint = h.HitPoint, HitTest = h.HitTest, RowHandle = h.RowHandle, Column = h.Column as BandedGridColumn, View = h.View }; }
        public new DevExpress.XtraGrid.Views.BandedGrid.ViewInfo.BandedGridHitInfo CalcHitInfo(Point p) { var h = base.CalcHitInfo(p); return new ViewInfo.BandedGridHitInfo { HitPoint = h.HitPoint, HitTest = h.HitTest, RowHandle = h.RowHandle, Column = h.Column as BandedGridColumn, View = h.View }; }
        public new DevExpress.XtraGrid.Views.BandedGrid.ViewInfo.BandedGridHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));
    }

    public class AdvBandedGridView : BandedGridView
    {
        /// <summary>Moves a column of a band to its place there; a hidden column is shown (the order list's department columns).</summary>
        public void SetColumnPosition(BandedGridColumn column, int rowIndex, int colIndex) { if (column.OwnerBand == null) return; column.RowIndex = rowIndex; column.ColIndex = colIndex; column.OwnerBand.Columns.Remove(column); column.OwnerBand.Columns.Insert(Math.Min(Math.Max(colIndex, 0), column.OwnerBand.Columns.Count), column); column.Visible = true; OnColumnsChangedPublic(); }
        public AdvBandedGridView() { }
        public AdvBandedGridView(GridControl grid) : base(grid) { }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo
{
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    public class BandedGridHitInfo : GridHitInfo
    {
        public GridBand Band { get; set; }
        public new BandedGridColumn Column { get => base.Column as BandedGridColumn; set => base.Column = value; }
        public bool InBandPanel => HitTest == GridHitTest.BandPanel || HitTest == GridHitTest.Band;
    }
}

namespace DevExpress.XtraGrid.Views.Card
{
    public class CardOptionsView { public bool ShowCardCaption { get; set; } = true; public bool ShowQuickCustomizeButton { get; set; } = true; public bool ShowLines { get; set; } = true; public bool ShowEmptyFields { get; set; } = true; public bool ShowFieldCaptions { get; set; } = true; public bool ShowHorzScrollBar { get; set; } = true; public bool ShowLineBreaks { get; set; } }
    public class CardOptionsBehavior : ColumnViewOptionsBehavior { public bool FieldAutoHeight { get; set; } public bool AutoHorzWidth { get; set; } public bool Sizeable { get; set; } = true; }
    public class CardViewAppearances : ViewAppearances { public AppearanceObject Card { get; } = new AppearanceObject(); public AppearanceObject FieldCaption { get; } = new AppearanceObject(); public AppearanceObject FieldValue { get; } = new AppearanceObject(); public AppearanceObject CardCaption { get; } = new AppearanceObject(); public AppearanceObject FocusedCardCaption { get; } = new AppearanceObject(); }
    public class CardView : ColumnView
    {
        public CardView() { }
        public CardView(GridControl grid) { GridControl = grid; }
        public string CardCaptionFormat { get; set; }
        public int CardWidth { get; set; } = 200;
        public int CardInterval { get; set; } = 10;
        public int MaximumCardColumns { get; set; } = -1;
        public int MaximumCardRows { get; set; } = -1;
        public bool FocusedCardTopFieldIndex { get; set; }
        public CardOptionsView OptionsView { get; } = new CardOptionsView();
        public new CardOptionsBehavior OptionsBehavior { get; } = new CardOptionsBehavior();
        public CardViewAppearances Appearance { get; } = new CardViewAppearances();
        public event EventHandler CustomCardCaptionImage;
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    public class LayoutViewColumn : GridColumn { public LayoutViewField LayoutViewField { get; set; } public OptionsField OptionsField { get; } = new OptionsField(); }
    public class OptionsField { public bool SortFilterButtonShowMode { get; set; } }
    public class LayoutViewField { public string Name { get; set; } public string ColumnName { get; set; } public Size Size { get; set; } public Point Location { get; set; } public DevExpress.XtraGrid.Views.Layout.LayoutViewCard Parent { get; set; } public bool TextVisible { get; set; } = true; public int TextToControlDistance { get; set; } public Size TextSize { get; set; } public DevExpress.Utils.Locations TextLocation { get; set; } public object EditorPreferredWidth { get; set; } }
    public class LayoutViewCard { public string Name { get; set; } public string Text { get; set; } public bool ExpandButtonVisible { get; set; } public object Items { get; set; } public object GroupBordersVisible { get; set; } public object TextLocation { get; set; } public object Location { get; set; } public object Size { get; set; } public object CustomizationFormText { get; set; } public object OptionsItemText { get; } = new object(); public object ExpandButtonLocation { get; set; } }
    public class LayoutViewOptionsView { public bool ShowCardCaption { get; set; } = true; public bool ShowHeaderPanel { get; set; } = true; public bool ShowCardExpandButton { get; set; } = true; public LayoutViewMode ViewMode { get; set; } public bool ShowCardLines { get; set; } = true; public bool ShowFieldHints { get; set; } public bool ShowCardFieldBorders { get; set; } public bool ShowFilterPanelMode { get; set; } public bool CardsAlignment { get; set; } public bool ShowButtonMode { get; set; } }
    public enum LayoutViewMode { SingleRecord, Row, Column, MultiRow, MultiColumn, Carousel }
    public class LayoutView : ColumnView
    {
        public LayoutView() { }
        public LayoutView(GridControl grid) { GridControl = grid; }
        public LayoutViewCard TemplateCard { get; set; }
        public Size CardMinSize { get; set; }
        public string CardCaptionFormat { get; set; }
        public LayoutViewOptionsView OptionsView { get; } = new LayoutViewOptionsView();
        public object OptionsItemText { get; } = new object();
        public object OptionsCustomization { get; } = new object();
        public object OptionsCarouselMode { get; } = new object();
        public object OptionsHeaderPanel { get; } = new object();
        public object OptionsMultiRecordMode { get; } = new object();
        public object OptionsSingleRecordMode { get; } = new object();
        public object Appearance { get; } = new object();
        public object HiddenItems { get; } = new List<object>();
    }
}

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId { CustomFilterDialog2FieldCheck, CustomFilterDialogCancelButton, CustomFilterDialogCaption, CustomFilterDialogClearFilter, CustomFilterDialogOkButton, CustomFilterDialogRadioAnd, CustomFilterDialogRadioOr, FilterBuilderApplyButton, FilterBuilderCancelButton, FilterBuilderCaption, FilterBuilderOkButton, FilterPanelCustomizeButton, GridGroupPanelText, MenuColumnBestFit, MenuColumnBestFitAllColumns, MenuColumnClearFilter, MenuColumnClearSorting, MenuColumnColumnCustomization, MenuColumnFilter, MenuColumnFilterEditor, MenuColumnGroup, MenuColumnGroupBox, MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnUnGroup, MenuFooterCount, MenuFooterCountFormat, MenuFooterCountGroupFormat, MenuFooterCustomFormat, MenuFooterMax, MenuFooterMaxFormat, MenuFooterMin, MenuFooterMinFormat, MenuFooterNone, MenuFooterSum, MenuFooterSumFormat, MenuGroupPanelClearGrouping, MenuGroupPanelFullCollapse, MenuGroupPanelFullExpand, PopupFilterAll, PopupFilterBlanks, PopupFilterCustom, PopupFilterNonBlanks, FindControlFindButton, FindControlClearButton, FindNullPrompt, MenuFooterAverage, CheckboxSelectorColumnCaption }
    public class GridLocalizer
    {
        static GridLocalizer active = new GridLocalizer();
        public static GridLocalizer Active { get => active; set => active = value ?? new GridLocalizer(); }
        public static GridLocalizer CreateDefaultLocalizer() => new GridLocalizer();
        static readonly System.Collections.Generic.Dictionary<GridStringId, string> Defaults = new System.Collections.Generic.Dictionary<GridStringId, string>
        {
            { GridStringId.GridGroupPanelText, "Drag a column header here to group by that column" },
            { GridStringId.MenuFooterCountFormat, "{0}" }, { GridStringId.MenuFooterCountGroupFormat, "Count={0}" }, { GridStringId.MenuFooterCustomFormat, "{0}" },
            { GridStringId.MenuFooterMaxFormat, "MAX={0}" }, { GridStringId.MenuFooterMinFormat, "MIN={0}" }, { GridStringId.MenuFooterSumFormat, "SUM={0:#.##}" },
            { GridStringId.PopupFilterAll, "(All)" }, { GridStringId.PopupFilterBlanks, "(Blanks)" }, { GridStringId.PopupFilterCustom, "(Custom)" }, { GridStringId.PopupFilterNonBlanks, "(Non blanks)" },
        };
        public virtual string GetLocalizedString(GridStringId id) => Defaults.TryGetValue(id, out var s) ? s : id.ToString();
        public virtual string Language => "English";
    }
}

namespace DevExpress.XtraGrid.Registrator
{
    public class BaseViewInfoRegistrator { public virtual string ViewName => "BaseView"; }
}
