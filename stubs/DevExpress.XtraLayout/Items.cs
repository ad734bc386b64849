// Stand-in for the DevExpress.XtraLayout items (BaseLayoutItem, LayoutControlItem, EmptySpaceItem, SimpleLabelItem,
// SimpleSeparator, SplitterItem, LayoutGroup/LayoutControlGroup, TabbedGroup/TabbedControlGroup) and
// DevExpress.XtraLayout.Utils: components that keep the designer's places, sizes, captions and visibility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }
    public enum LayoutType { Horizontal, Vertical }
    public enum InsertType { Left, Right, Top, Bottom }
    public enum LayoutMode { Regular, Flow, Table }

    public struct Padding
    {
        public Padding(int all) : this(all, all, all, all) { }
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int All { get { return Left == Right && Left == Top && Left == Bottom ? Left : -1; } set { Left = Right = Top = Bottom = value; } }
        public int Width { get { return Left + Right; } }
        public int Height { get { return Top + Bottom; } }
        public static readonly Padding Empty = new Padding(0);
        public static implicit operator System.Windows.Forms.Padding(Padding p) { return new System.Windows.Forms.Padding(p.Left, p.Top, p.Right, p.Bottom); }
    }

    /// <summary>The items of a group; adding an item makes the group its parent.</summary>
    public class BaseItemCollection : IEnumerable<BaseLayoutItem>, IEnumerable
    {
        readonly List<BaseLayoutItem> items = new List<BaseLayoutItem>();
        public BaseItemCollection() { }
        /// <summary>Called when an item comes in (true) or goes out (false) of the collection.</summary>
        protected virtual void OnItemAdded(BaseLayoutItem item, bool added) { }
        protected virtual void OnChanged() { }
        public int Count { get { return items.Count; } }
        public BaseLayoutItem this[int index] { get { return items[index]; } }
        public BaseLayoutItem this[string name] { get { return items.FirstOrDefault(i => i.Name == name); } }
        public void Add(BaseLayoutItem item) { if (item == null || items.Contains(item)) return; items.Add(item); OnItemAdded(item, true); OnChanged(); }
        public void AddRange(BaseLayoutItem[] list) { foreach (var i in list) { if (i == null || items.Contains(i)) continue; items.Add(i); OnItemAdded(i, true); } OnChanged(); }
        public void Insert(int index, BaseLayoutItem item) { items.Insert(index, item); OnItemAdded(item, true); OnChanged(); }
        public void Remove(BaseLayoutItem item) { if (items.Remove(item)) { OnItemAdded(item, false); OnChanged(); } }
        public bool Contains(BaseLayoutItem item) { return items.Contains(item); }
        public int IndexOf(BaseLayoutItem item) { return items.IndexOf(item); }
        public void Clear() { foreach (var i in items) OnItemAdded(i, false); items.Clear(); OnChanged(); }
        public BaseLayoutItem FindByName(string name) { return items.FirstOrDefault(i => i.Name == name); }
        public IEnumerator<BaseLayoutItem> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
        public BaseLayoutItem[] ToArray() { return items.ToArray(); }
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize, AutoSizeWithoutPadding }
    public enum TextAlignModeGroup { UseParentOptions, AlignLocal, AlignWithChildren, AutoSize, CustomSize }
    public enum TextAlignMode { AlignInGroups, AlignInLayoutControl, AlignInGroupsRecursive, CustomSize, AutoSize }

    public class OptionsTableLayoutItem
    {
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
        public int RowSpan { get; set; } = 1;
        public int ColumnSpan { get; set; } = 1;
    }
    public class OptionsToolTip
    {
        public string ToolTip { get; set; }
        public string ToolTipTitle { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public string IconToolTip { get; set; }
        public bool EnableIconToolTip { get; set; }
    }
    public class BaseLayoutItemAppearance
    {
        public AppearanceObject ItemCaption { get; } = new AppearanceObject();
    }

    /// <summary>One item of a layout: its place and size in its group, its caption and whether it shows.</summary>
    [DesignTimeVisible(false), ToolboxItem(false)]
    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        string text = "";
        LayoutVisibility visibility;
        Point location; Size size = new Size(100, 30);
        public string Name { get; set; }
        public virtual string Text { get { return text; } set { text = value ?? ""; Changed(); } }
        public string CustomizationFormText { get; set; }
        public virtual bool TextVisible { get; set; } = true;
        public Size TextSize { get; set; }
        public Locations TextLocation { get; set; }
        public TextAlignModeItem TextAlignMode { get; set; }
        public int TextToControlDistance { get; set; } = 5;
        public Point Location { get { return location; } set { location = value; Changed(); } }
        public Size Size { get { return size; } set { size = value; Changed(); } }
        public int Width { get { return size.Width; } set { Size = new Size(value, size.Height); } }
        public int Height { get { return size.Height; } set { Size = new Size(size.Width, value); } }
        public int X { get { return location.X; } set { Location = new Point(value, location.Y); } }
        public int Y { get { return location.Y; } set { Location = new Point(location.X, value); } }
        public Rectangle Bounds { get { return new Rectangle(location, size); } }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public LayoutVisibility Visibility { get { return visibility; } set { visibility = value; Changed(); } }
        /// <summary>Whether the item shows at run time (its own visibility only).</summary>
        public bool IsHidden { get { return visibility == LayoutVisibility.Never || visibility == LayoutVisibility.OnlyInCustomization; } }
        public bool Visible { get { return !IsHidden && (Parent == null || Parent.Visible); } }
        public bool AllowHotTrack { get; set; }
        public bool AllowHide { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool StartNewLine { get; set; }
        bool enabled = true;
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public object Tag { get; set; }
        public Image Image { get; set; }
        public DevExpress.Utils.ImageOptions ImageOptions { get; } = new DevExpress.Utils.ImageOptions();
        public Utils.Padding Padding { get; set; } = new Utils.Padding(2);
        public Utils.Padding Spacing { get; set; }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceItemCaptionDisabled { get; } = new AppearanceObject();
        public BaseLayoutItemAppearance Appearance { get; } = new BaseLayoutItemAppearance();
        public OptionsTableLayoutItem OptionsTableLayoutItem { get; } = new OptionsTableLayoutItem();
        public OptionsToolTip OptionsToolTip { get; } = new OptionsToolTip();
        public LayoutGroup Parent { get; private set; }
        public virtual LayoutControl Owner { get { return ownerOverride ?? Parent?.Owner; } set { ownerOverride = value; } }
        LayoutControl ownerOverride;
        public string TypeName { get { return GetType().Name; } }
        public bool IsGroup { get { return this is LayoutGroup; } }
        internal void SetParent(LayoutGroup parent) { Parent = parent; Changed(); }
        protected void Changed() { Owner?.RequestLayout(); }
        public void BeginInit() { }
        public void EndInit() { Changed(); }
        public void Update() { Changed(); }
        public void RestoreFromCustomization() { Visibility = LayoutVisibility.Always; }
        public void RestoreFromCustomization(BaseLayoutItem baseItem, InsertType insertType) { Visibility = LayoutVisibility.Always; }
        public void HideToCustomization() { Visibility = LayoutVisibility.OnlyInCustomization; }
        public void Move(BaseLayoutItem baseItem, InsertType type) { }
        public override string ToString() { return string.IsNullOrEmpty(Text) ? Name : Text; }
    }

    /// <summary>An item holding a control; its caption is shown as a label beside the control.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        Control control;
        public LayoutControlItem() { }
        public LayoutControlItem(LayoutControl layoutControl, Control control) { Owner = layoutControl; Control = control; layoutControl?.Root?.Items.Add(this); }
        public Control Control
        {
            get { return control; }
            set { control = value; var o = Owner; if (value != null && o != null && value.Parent == null) o.Controls.Add(value); Changed(); }
        }
        public bool ContentVisible { get; set; } = true;
        public DevExpress.Utils.HorzAlignment ContentHorzAlignment { get; set; }
        public DevExpress.Utils.VertAlignment ContentVertAlignment { get; set; }
        public bool FillControlToClientArea { get; set; } = true;
        public System.Drawing.ContentAlignment ControlAlignment { get; set; }
        public int ImageToTextDistance { get; set; }
        public bool TrimClientAreaToControl { get; set; }
        /// <summary>The label the layout control shows for the caption.</summary>
        internal Label CaptionLabel { get; set; }
    }

    public class EmptySpaceItem : LayoutControlItem { public EmptySpaceItem() { TextVisible = false; } public EmptySpaceItem(LayoutControlGroup parent) : this() { parent?.Items.Add(this); } }
    public class SimpleLabelItem : LayoutControlItem { }
    public class SimpleSeparator : LayoutControlItem { public SimpleSeparator() { TextVisible = false; } }
    public class SplitterItem : LayoutControlItem
    {
        public SplitterItem() { TextVisible = false; }
        public bool IsVertical { get; set; }
        public event EventHandler PositionChanged;
        internal void RaisePositionChanged() { PositionChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class OptionsTableLayoutGroup
    {
        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
    }
    public class ColumnDefinition { public double Width { get; set; } public SizeType SizeType { get; set; } }
    public class RowDefinition { public double Height { get; set; } public SizeType SizeType { get; set; } }

    /// <summary>A group of items, drawn with a frame and caption when its borders are visible.</summary>
    public class LayoutGroup : BaseLayoutItem
    {
        public LayoutGroup() { Items = new LayoutItemCollection(this); }
        public BaseItemCollection Items { get; }
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public LayoutType DefaultLayoutType { get; set; } = LayoutType.Vertical;
        public bool ExpandButtonVisible { get; set; }
        bool expanded = true;
        public bool Expanded { get { return expanded; } set { expanded = value; Changed(); } }
        public LayoutMode LayoutMode { get; set; }
        public OptionsTableLayoutGroup OptionsTableLayoutGroup { get; } = new OptionsTableLayoutGroup();
        public AppearanceObject AppearanceGroup { get; } = new AppearanceObject();
        public DevExpress.Utils.GroupStyle GroupStyle { get; set; }
        public bool AllowDrawBackground { get; set; } = true;
        public int CaptionImageIndex { get; set; } = -1;
        public DevExpress.Utils.ImageOptions CaptionImageOptions { get; } = new DevExpress.Utils.ImageOptions();
        public Locations CaptionImageLocation { get; set; }
        public int Count { get { return Items.Count; } }
        internal void OnItemsChanged() { Changed(); }
        public event EventHandler Shown;
        internal void RaiseShown() { Shown?.Invoke(this, EventArgs.Empty); }
        internal bool WasShown { get; set; }
        public void BestFit() { Owner?.DoLayoutItems(); }

        public LayoutControlItem AddItem() { var i = new LayoutControlItem(); Items.Add(i); return i; }
        public LayoutControlItem AddItem(string text) { var i = AddItem(); i.Text = text; return i; }
        public LayoutControlItem AddItem(string text, Control control)
        {
            var i = new LayoutControlItem { Text = text ?? "", Name = control?.Name + "item" };
            i.Location = new Point(0, NextFreeY());
            i.Size = new Size(Math.Max(Width - 24, 100), control != null ? Math.Max(control.Height + 4, 24) : 24);
            Items.Add(i);
            i.Control = control;
            return i;
        }
        public BaseLayoutItem AddItem(BaseLayoutItem item) { if (item.Location == Point.Empty && Items.Count > 0) item.Location = new Point(0, NextFreeY()); Items.Add(item); return item; }
        public BaseLayoutItem AddItem(BaseLayoutItem item, BaseLayoutItem baseItem, InsertType insertType)
        {
            if (baseItem != null)
            {
                var b = baseItem.Bounds;
                switch (insertType)
                {
                    case InsertType.Bottom: item.Location = new Point(b.Left, b.Bottom); break;
                    case InsertType.Top: item.Location = new Point(b.Left, Math.Max(0, b.Top - item.Height)); break;
                    case InsertType.Right: item.Location = new Point(b.Right, b.Top); break;
                    case InsertType.Left: item.Location = new Point(Math.Max(0, b.Left - item.Width), b.Top); break;
                }
            }
            Items.Add(item);
            return item;
        }
        public LayoutControlGroup AddGroup() { var g = new LayoutControlGroup(); g.Location = new Point(0, NextFreeY()); Items.Add(g); return g; }
        public LayoutControlGroup AddGroup(string text) { var g = AddGroup(); g.Text = text; return g; }
        public LayoutControlGroup AddGroup(LayoutControlGroup group) { Items.Add(group); return group; }
        public TabbedControlGroup AddTabbedGroup() { var t = new TabbedControlGroup(); t.Location = new Point(0, NextFreeY()); Items.Add(t); return t; }
        public void Remove(BaseLayoutItem item) { Items.Remove(item); }
        public void Clear() { Items.Clear(); }
        public void BeginUpdate() { Owner?.BeginUpdate(); }
        public void EndUpdate() { Owner?.EndUpdate(); }
        int NextFreeY() { return Items.Count == 0 ? 0 : Items.Max(i => i.Bounds.Bottom); }
        /// <summary>All items below this group, at any depth.</summary>
        public IEnumerable<BaseLayoutItem> FlatItems()
        {
            foreach (var i in Items)
            {
                yield return i;
                if (i is LayoutGroup g) foreach (var c in g.FlatItems()) yield return c;
                if (i is TabbedGroup t) foreach (var p in t.TabPages.OfType<LayoutGroup>()) { yield return p; foreach (var c in p.FlatItems()) yield return c; }
            }
        }
    }

    public class LayoutControlGroup : LayoutGroup
    {
        public LayoutControlGroup() { }
        public LayoutControlGroup(LayoutControl owner) { Owner = owner; }
        public bool AllowCustomizeChildren { get; set; } = true;
        public TabbedGroup ParentTabbedGroup { get; internal set; }
        public bool PageVisible { get { return !IsHidden; } set { Visibility = value ? LayoutVisibility.Always : LayoutVisibility.Never; } }
        public override LayoutControl Owner { get { return ParentTabbedGroup != null ? ParentTabbedGroup.Owner : base.Owner; } set { base.Owner = value; } }
    }

    /// <summary>The items of a group; adding an item makes the group its parent.</summary>
    public class LayoutItemCollection : BaseItemCollection
    {
        readonly LayoutGroup owner;
        internal LayoutItemCollection(LayoutGroup owner) { this.owner = owner; }
        protected override void OnItemAdded(BaseLayoutItem item, bool added) { item.SetParent(added ? owner : null); }
        protected override void OnChanged() { owner.OnItemsChanged(); }
    }

    /// <summary>The pages of a tabbed group.</summary>
    public class LayoutGroupCollection : BaseItemCollection
    {
        readonly TabbedGroup owner;
        internal LayoutGroupCollection(TabbedGroup owner) { this.owner = owner; }
        public new LayoutGroup this[int index] { get { return (LayoutGroup)base[index]; } }
        public void Add(LayoutGroup page) { base.Add(page); }
        public void Insert(int index, LayoutGroup page) { base.Insert(index, page); }
        public void Remove(LayoutGroup page) { base.Remove(page); }
        public bool Contains(LayoutGroup page) { return base.Contains(page); }
        public int IndexOf(LayoutGroup page) { return base.IndexOf(page); }
        protected override void OnItemAdded(BaseLayoutItem item, bool added) { if (item is LayoutControlGroup g) g.ParentTabbedGroup = added ? owner : null; }
        protected override void OnChanged() { owner.PagesChanged(); }
    }

    public class LayoutTabPageChangedEventArgs : EventArgs
    {
        public LayoutTabPageChangedEventArgs(LayoutGroup prevPage, LayoutGroup page) { PrevPage = prevPage; Page = page; }
        public LayoutGroup PrevPage { get; }
        public LayoutGroup Page { get; }
    }
    public delegate void LayoutTabPageChangedEventHandler(object sender, LayoutTabPageChangedEventArgs e);
    public class LayoutTabPageChangingEventArgs : LayoutTabPageChangedEventArgs
    {
        public LayoutTabPageChangingEventArgs(LayoutGroup prevPage, LayoutGroup page) : base(prevPage, page) { }
        public bool Cancel { get; set; }
    }
    public delegate void LayoutTabPageChangingEventHandler(object sender, LayoutTabPageChangingEventArgs e);

    /// <summary>Groups shown as tab pages; only the selected page's items show.</summary>
    public class TabbedGroup : BaseLayoutItem
    {
        LayoutGroup selected;
        public TabbedGroup() { TabPages = new LayoutGroupCollection(this); TextVisible = false; }
        public LayoutGroupCollection TabPages { get; }
        public LayoutGroup SelectedTabPage
        {
            get { return selected ?? TabPages.OfType<LayoutGroup>().FirstOrDefault(p => !p.IsHidden); }
            set
            {
                var prev = SelectedTabPage;
                if (prev == value) { selected = value; return; }
                if (SelectedPageChanging != null) { var a = new LayoutTabPageChangingEventArgs(prev, value); SelectedPageChanging(this, a); if (a.Cancel) return; }
                selected = value;
                Changed();
                SelectedPageChanged?.Invoke(this, new LayoutTabPageChangedEventArgs(prev, value));
            }
        }
        public int SelectedTabPageIndex { get { return TabPages.IndexOf(SelectedTabPage); } set { if (value >= 0 && value < TabPages.Count) SelectedTabPage = TabPages[value]; } }
        public DefaultBoolean ShowTabHeader { get; set; }
        public event LayoutTabPageChangedEventHandler SelectedPageChanged;
        public event LayoutTabPageChangingEventHandler SelectedPageChanging;
        internal void PagesChanged() { Changed(); }
        public LayoutControlGroup AddTabPage() { var p = new LayoutControlGroup(); TabPages.Add(p); return p; }
        public LayoutControlGroup AddTabPage(string text) { var p = AddTabPage(); p.Text = text; return p; }
        public LayoutGroup AddTabPage(LayoutGroup page) { TabPages.Add(page); return page; }
        public void RemoveTabPage(LayoutGroup page) { TabPages.Remove(page); }
    }
    public class TabbedControlGroup : TabbedGroup
    {
        public TabbedControlGroup() { }
        public TabbedControlGroup(LayoutControlGroup parent) { parent?.Items.Add(this); }
    }
}

// A namespace that the project's files name in their usings.
namespace DevExpress.XtraLayout.Customization
{
    public enum CustomizationModes { Default, Quick }
}
