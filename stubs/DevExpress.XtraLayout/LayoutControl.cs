// Stand-in for DevExpress.XtraLayout.LayoutControl and DevExpress.XtraLayout.Converter.LayoutConverter: a scrolling
// panel that shows the controls of its items. A control the designer placed keeps its place; a control added at run
// time is placed from its item's position in the group tree. Item captions become labels beside their controls,
// group frames and captions are drawn, a tabbed group gets a row of tab headers and shows only its selected page.
// A layout larger (smaller) than its designer size stretches (shrinks) as the layout does: the difference in width
// (height) goes to the stretches that only items free to grow in that direction cover, and every place moves with them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public class OptionsCustomizationForm
    {
        public Rectangle? DesignTimeCustomizationFormPositionAndSize { get; set; }
        public bool ShowPropertyGrid { get; set; }
        public bool AllowHandleDeleteKey { get; set; }
        public bool ShowLoadButton { get; set; } = true;
        public bool ShowSaveButton { get; set; } = true;
        public bool EnableUndoManager { get; set; } = true;
    }
    public class OptionsView
    {
        public bool UseDefaultDragAndDropRendering { get; set; } = true;
        public bool AlwaysScrollActiveControlIntoView { get; set; } = true;
        public bool ShareLookAndFeelWithChildren { get; set; } = true;
        public bool EnableIndentsInGroupsWithoutBorders { get; set; }
        public bool UseParentAutoScaleFactor { get; set; }
        public bool AllowItemSkinning { get; set; } = true;
        public bool HighlightFocusedItem { get; set; }
        public bool DrawItemBorders { get; set; }
        public DefaultBoolean IsReadOnly { get; set; }
        public bool AllowHotTrack { get; set; }
    }
    public class OptionsFocus
    {
        public bool EnableAutoTabOrder { get; set; } = true;
        public bool AllowFocusGroups { get; set; } = true;
        public bool AllowFocusTabbedGroups { get; set; } = true;
        public bool AllowFocusControlOnLabelClick { get; set; }
        public bool ActivateSelectedControlOnGotFocus { get; set; } = true;
        public bool MoveFocusRightToLeft { get; set; }
    }
    public class OptionsItemText
    {
        public TextAlignMode TextAlignMode { get; set; }
        public int TextToControlDistance { get; set; } = 5;
        public bool AllowHtmlString { get; set; }
    }
    public class OptionsSerialization
    {
        public bool DiscardOldItems { get; set; } = true;
        public bool RestoreAppearanceItemCaption { get; set; }
        public bool RestoreLayoutItemText { get; set; }
        public bool RestoreGroupPadding { get; set; }
        public bool RestoreGroupSpacing { get; set; }
        public bool RestoreLayoutItemPadding { get; set; }
        public bool RestoreLayoutItemSpacing { get; set; }
        public bool RestoreTabbedGroupPadding { get; set; }
        public bool RestoreTabbedGroupSpacing { get; set; }
        public bool RestoreTextToControlDistance { get; set; }
        public bool RestoreRootGroupPadding { get; set; }
        public bool RestoreRootGroupSpacing { get; set; }
        public bool RestoreAppearanceTabPage { get; set; }
        public bool RestoreLayoutGroupAppearanceGroup { get; set; }
        public bool RestoreLayoutItemCustomizationFormText { get; set; }
    }
    public class LayoutAppearanceCollection
    {
        public AppearanceObject Control { get; } = new AppearanceObject();
        public AppearanceObject ControlFocused { get; } = new AppearanceObject();
        public AppearanceObject ControlDisabled { get; } = new AppearanceObject();
        public AppearanceObject ControlReadOnly { get; } = new AppearanceObject();
        public AppearanceObject ControlDropDown { get; } = new AppearanceObject();
        public AppearanceObject ControlDropDownHeader { get; } = new AppearanceObject();
        public AppearanceObject DisabledLayoutGroupCaption { get; } = new AppearanceObject();
        public AppearanceObject DisabledLayoutItem { get; } = new AppearanceObject();
    }

    public class LayoutControl : Panel, ISupportInitialize, IStyleController
    {
        LayoutControlGroup root;
        int updateCount, initCount;
        bool layoutRequested;
        readonly Dictionary<TabbedGroup, TabControl> tabHeaders = new Dictionary<TabbedGroup, TabControl>();
        readonly List<Tuple<Rectangle, string, bool>> frames = new List<Tuple<Rectangle, string, bool>>();
        readonly Dictionary<Control, bool> designerPlaced = new Dictionary<Control, bool>();
        readonly Dictionary<Control, Rectangle> designerBounds = new Dictionary<Control, Rectangle>();
        List<Tuple<Rectangle, BaseLayoutItem>> leaves;
        Func<int, int> mapX = x => x, mapY = y => y;
        Point scroll;

        public LayoutControl() { AutoScroll = true; SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true); Root = new LayoutControlGroup { Name = "Root", GroupBordersVisible = false, TextVisible = false }; }
        public LayoutControl(bool createDefaultRoot) : this() { }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LayoutControlGroup Root
        {
            get { return root; }
            set { root = value; if (value != null) value.Owner = this; RequestLayout(); }
        }
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public OptionsView OptionsView { get; } = new OptionsView();
        public OptionsFocus OptionsFocus { get; } = new OptionsFocus();
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public OptionsSerialization OptionsSerialization { get; } = new OptionsSerialization();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public bool AllowCustomization { get; set; } = true;
        public bool AllowCustomizationMenu { get; set; } = true;
        public string LayoutVersion { get; set; }
        public List<BaseLayoutItem> HiddenItems { get; } = new List<BaseLayoutItem>();
        public event EventHandler PropertiesChanged;
        /// <summary>Every item of the layout, at any depth.</summary>
        public List<BaseLayoutItem> Items { get { var l = new List<BaseLayoutItem>(); if (root != null) { l.Add(root); l.AddRange(root.FlatItems()); } return l; } }

        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0) updateCount--; if (updateCount == 0) DoLayoutItems(); }
        public void BeginInit() { initCount++; }
        public void EndInit() { if (initCount > 0) initCount--; if (initCount == 0) DoLayoutItems(); PropertiesChanged?.Invoke(this, EventArgs.Empty); }
        internal void RequestLayout()
        {
            if (updateCount > 0 || initCount > 0) return;
            if (!IsHandleCreated) { layoutRequested = true; return; }
            if (layoutRequested) return;
            layoutRequested = true;
            BeginInvoke((Action)(() => { if (layoutRequested) DoLayoutItems(); }));
        }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); DoLayoutItems(); }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); if (IsHandleCreated && root != null) DoLayoutItems(); }
        public new void Refresh() { DoLayoutItems(); base.Refresh(); }
        public void BestFit() { DoLayoutItems(); }
        public void ShowCustomizationForm() { }
        public void HideCustomizationForm() { }
        public LayoutControlGroup AddGroup() { return root.AddGroup(); }
        public LayoutControlGroup AddGroup(string text) { return root.AddGroup(text); }
        public LayoutControlItem AddItem() { return root.AddItem(); }
        public LayoutControlItem AddItem(string text, Control control) { return root.AddItem(text, control); }
        public TabbedControlGroup AddTabbedGroup() { return root.AddTabbedGroup(); }
        public BaseLayoutItem AddItem(BaseLayoutItem item) { return root.AddItem(item); }
        public void Remove(BaseLayoutItem item) { item.Parent?.Remove(item); }
        public LayoutControlItem GetItemByControl(Control control) { return Items.OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control); }
        public LayoutControlItem GetItemByControl(Control control, LayoutControlGroup group) { return group.FlatItems().OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control); }

        /// <summary>Offset of a group's content from the group's own corner.</summary>
        Point ContentOffset(LayoutGroup g, bool isRoot, bool isTabPage)
        {
            if (isTabPage) return new Point(12, 44);
            if (isRoot) return g.GroupBordersVisible ? new Point(12, 45) : new Point(10, 10);
            if (!g.GroupBordersVisible) return Point.Empty;
            return new Point(12, g.TextVisible ? 45 : 12);
        }

        /// <summary>Places the controls, captions, frames and tab headers of all items.</summary>
        public void DoLayoutItems()
        {
            layoutRequested = false;
            if (root == null || updateCount > 0 || initCount > 0) return;
            SuspendLayout();
            frames.Clear();
            var usedHeaders = new HashSet<TabbedGroup>();
            scroll = AutoScrollPosition;
            leaves = new List<Tuple<Rectangle, BaseLayoutItem>>();
            LayoutGroupItems(root, root.Location, true, false, true, usedHeaders);
            var all = leaves.Select(l => l.Item1).ToList();
            int designW = Math.Max(root.Location.X + root.Size.Width, all.Count == 0 ? 0 : all.Max(r => r.Right) + 10);
            int designH = Math.Max(root.Location.Y + root.Size.Height, all.Count == 0 ? 0 : all.Max(r => r.Bottom) + 10);
            mapX = StretchMap(leaves.Select(l => Tuple.Create(l.Item1.Left, l.Item1.Right, Grows(l.Item2, false))).ToList(), designW, ClientSize.Width - designW);
            mapY = StretchMap(leaves.Select(l => Tuple.Create(l.Item1.Top, l.Item1.Bottom, Grows(l.Item2, true))).ToList(), designH, ClientSize.Height - designH);
            leaves = null;
            LayoutGroupItems(root, root.Location, true, false, true, usedHeaders);
            foreach (var t in tabHeaders.Keys.Where(k => !usedHeaders.Contains(k)).ToList()) { tabHeaders[t].Dispose(); tabHeaders.Remove(t); }
            AutoScrollMinSize = new Size(mapX(root.Location.X + root.Size.Width), mapY(root.Location.Y + root.Size.Height));
            ResumeLayout(true);
            Invalidate();
        }

        void LayoutGroupItems(LayoutGroup g, Point groupCorner, bool isRoot, bool isTabPage, bool visible, HashSet<TabbedGroup> usedHeaders)
        {
            visible = visible && !g.IsHidden && g.Expanded | isRoot;
            if (leaves == null && visible && !g.WasShown && IsHandleCreated) { g.WasShown = true; BeginInvoke((Action)g.RaiseShown); }
            if (leaves == null && visible && !isRoot && !isTabPage && g.GroupBordersVisible)
                frames.Add(Tuple.Create(Place(new Rectangle(groupCorner, g.Size)), g.TextVisible ? g.Text : null, true));
            var off = ContentOffset(g, isRoot, isTabPage);
            var origin = new Point(groupCorner.X + off.X, groupCorner.Y + off.Y);
            foreach (var item in g.Items)
            {
                var corner = new Point(origin.X + item.Location.X, origin.Y + item.Location.Y);
                bool v = visible && !item.IsHidden;
                if (leaves != null)
                {
                    if (item is LayoutGroup lg) LayoutGroupItems(lg, corner, false, false, v, usedHeaders);
                    else if (item is TabbedGroup t) foreach (var p in t.TabPages.OfType<LayoutGroup>()) LayoutGroupItems(p, new Point(corner.X + p.Location.X, corner.Y + p.Location.Y), false, true, v, usedHeaders);
                    else if (v && item is LayoutControlItem && !(item is SimpleSeparator) && !(item is SplitterItem)) leaves.Add(Tuple.Create(new Rectangle(corner, item.Size), item));
                    continue;
                }
                switch (item)
                {
                    case SimpleSeparator _: if (v) { var r = Place(new Rectangle(corner, item.Size)); frames.Add(Tuple.Create(new Rectangle(r.X, r.Y + r.Height / 2, r.Width, 0), (string)null, false)); } break;
                    case EmptySpaceItem _: case SplitterItem _: break;
                    case LayoutControlItem ci: PlaceControlItem(ci, new Rectangle(corner, ci.Size), v); break;
                    case LayoutGroup sub: LayoutGroupItems(sub, corner, false, false, v, usedHeaders); break;
                    case TabbedGroup tg: PlaceTabbedGroup(tg, new Rectangle(corner, tg.Size), v, usedHeaders); break;
                }
            }
        }

        void PlaceTabbedGroup(TabbedGroup tg, Rectangle bounds, bool visible, HashSet<TabbedGroup> usedHeaders)
        {
            usedHeaders.Add(tg);
            if (!tabHeaders.TryGetValue(tg, out var header))
            {
                header = new TabControl { Height = 26 };
                var group = tg;
                header.SelectedIndexChanged += (s, e) =>
                {
                    var hdr = (TabControl)s;
                    if (hdr.SelectedTab?.Tag is LayoutGroup page && page != group.SelectedTabPage) group.SelectedTabPage = page;
                };
                tabHeaders[tg] = header;
                Controls.Add(header);
            }
            var pages = tg.TabPages.OfType<LayoutGroup>().Where(p => !p.IsHidden).ToList();
            if (header.TabPages.Count != pages.Count || header.TabPages.Cast<TabPage>().Select(p => p.Tag).Where((t, i) => t != pages[i]).Any())
            {
                header.TabPages.Clear();
                foreach (var p in pages) header.TabPages.Add(new TabPage(p.Text) { Tag = p });
            }
            for (int i = 0; i < pages.Count; i++) if (header.TabPages[i].Text != pages[i].Text) header.TabPages[i].Text = pages[i].Text;
            var selected = tg.SelectedTabPage;
            int idx = pages.IndexOf(selected as LayoutGroup);
            if (idx >= 0 && header.SelectedIndex != idx) header.SelectedIndex = idx;
            var placed = Place(bounds);
            header.Bounds = new Rectangle(placed.X + 2, placed.Y + 2, Math.Max(placed.Width - 4, 50), 26);
            header.Visible = visible && tg.ShowTabHeader != DefaultBoolean.False;
            frames.Add(Tuple.Create(new Rectangle(placed.X, placed.Y + 28, placed.Width, Math.Max(placed.Height - 28, 0)), (string)null, visible));
            foreach (var p in tg.TabPages.OfType<LayoutGroup>())
                LayoutGroupItems(p, new Point(bounds.X + p.Location.X, bounds.Y + p.Location.Y), false, true, visible && p == selected, usedHeaders);
        }

        void PlaceControlItem(LayoutControlItem item, Rectangle bounds, bool visible)
        {
            bounds = Place(bounds);
            var c = item.Control;
            bool showText = item.TextVisible && !string.IsNullOrEmpty(item.Text);
            var pad = item.Padding;
            int textW = 0, textH = 0;
            if (showText)
            {
                var measured = TextRenderer.MeasureText(item.Text, Font);
                textW = item.TextSize.Width > 0 ? item.TextSize.Width : measured.Width;
                textH = item.TextSize.Height > 0 ? item.TextSize.Height : measured.Height;
            }
            bool top = item.TextLocation == Locations.Top, right = item.TextLocation == Locations.Right, bottom = item.TextLocation == Locations.Bottom;
            if (c != null)
            {
                if (c.Parent == null) Controls.Add(c);
                if (!designerPlaced.ContainsKey(c)) designerPlaced[c] = c.Parent == this && c.Location != Point.Empty;
                if (designerPlaced[c] && c.Parent == this)
                {
                    // the layout, not the control's anchors, moves it when the layout control is resized
                    if (!designerBounds.ContainsKey(c)) { designerBounds[c] = new Rectangle(c.Left - scroll.X, c.Top - scroll.Y, c.Width, c.Height); c.Anchor = AnchorStyles.Top | AnchorStyles.Left; }
                    c.Bounds = Place(designerBounds[c]);
                }
                else if (c.Parent == this)
                {
                    var inner = new Rectangle(bounds.X + pad.Left, bounds.Y + pad.Top, Math.Max(bounds.Width - pad.Width, 1), Math.Max(bounds.Height - pad.Height, 1));
                    int d = showText ? item.TextToControlDistance : 0;
                    if (showText && top) inner = new Rectangle(inner.X, inner.Y + textH + d, inner.Width, Math.Max(inner.Height - textH - d, 1));
                    else if (showText && bottom) inner = new Rectangle(inner.X, inner.Y, inner.Width, Math.Max(inner.Height - textH - d, 1));
                    else if (showText && right) inner = new Rectangle(inner.X, inner.Y, Math.Max(inner.Width - textW - d, 1), inner.Height);
                    else if (showText) inner = new Rectangle(inner.X + textW + d, inner.Y, Math.Max(inner.Width - textW - d, 1), inner.Height);
                    c.Bounds = inner;
                }
                c.Visible = visible && item.ContentVisible;
            }
            if (!showText) { if (item.CaptionLabel != null) item.CaptionLabel.Visible = false; return; }
            if (item.CaptionLabel == null) { item.CaptionLabel = new Label { AutoSize = false, AutoEllipsis = true }; Controls.Add(item.CaptionLabel); }
            var l = item.CaptionLabel;
            l.Text = item.Text;
            item.AppearanceItemCaption.ApplyTo(l);
            var cb = c != null ? c.Bounds : new Rectangle(bounds.X + pad.Left + textW + item.TextToControlDistance, bounds.Y + pad.Top, 1, Math.Max(bounds.Height - pad.Height, textH));
            int dist = item.TextToControlDistance;
            if (top) { l.TextAlign = ContentAlignment.BottomLeft; l.Bounds = new Rectangle(cb.X, cb.Y - textH - dist, Math.Max(cb.Width, textW), textH + 2); }
            else if (bottom) { l.TextAlign = ContentAlignment.TopLeft; l.Bounds = new Rectangle(cb.X, cb.Bottom + dist, Math.Max(cb.Width, textW), textH + 2); }
            else if (right) { l.TextAlign = ContentAlignment.MiddleLeft; l.Bounds = new Rectangle(cb.Right + dist, cb.Y, textW, cb.Height); }
            else
            {
                var h = item.AppearanceItemCaption.TextOptions.HAlignment;
                l.TextAlign = h == HorzAlignment.Far ? ContentAlignment.MiddleRight : h == HorzAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
                // a caption squeezed by a shrunk layout keeps within its item (cut short rather than drawn outside it)
                int left = Math.Max(bounds.X + pad.Left, cb.X - dist - textW);
                l.Bounds = new Rectangle(left, cb.Y, Math.Max(cb.X - dist - left, 1), Math.Max(cb.Height, textH));
            }
            l.Visible = visible;
            l.Enabled = item.Enabled && (c == null || c.Enabled);
        }

        /// <summary>A place of the designer's layout as it stands now: stretched, and moved by the scroll position.</summary>
        Rectangle Place(Rectangle r)
        {
            int l = mapX(r.Left), t = mapY(r.Top);
            return new Rectangle(l + scroll.X, t + scroll.Y, mapX(r.Right) - l, mapY(r.Bottom) - t);
        }

        /// <summary>
        /// Whether an item may grow in a direction: not when its custom constraints cap that size; a single-line
        /// editor, a button or a label keeps its height.
        /// </summary>
        static bool Grows(BaseLayoutItem item, bool vertical)
        {
            if (item.SizeConstraintsType == SizeConstraintsType.Custom) return (vertical ? item.MaxSize.Height : item.MaxSize.Width) == 0;
            var c = (item as LayoutControlItem)?.Control;
            if (!vertical || c == null) return true;
            return !((c is TextEdit && !(c is MemoEdit)) || c is SpinEdit || c is TimeEdit || c is CheckEdit || c is ButtonBase || c is Label);
        }

        /// <summary>
        /// Maps a coordinate of the designer's layout (of size <paramref name="size"/>) onto one <paramref name="extra"/>
        /// larger (or smaller): the difference goes to the stretches between item edges that growing items cover and no
        /// fixed one does, in proportion to their lengths.
        /// </summary>
        static Func<int, int> StretchMap(List<Tuple<int, int, bool>> spans, int size, int extra)
        {
            if (extra == 0) return x => x;
            var edges = spans.SelectMany(sp => new[] { sp.Item1, sp.Item2 }).Concat(new[] { 0, size }).Where(e => e >= 0 && e <= size).Distinct().OrderBy(e => e).ToList();
            var grow = new List<double>();
            for (int i = 0; i + 1 < edges.Count; i++)
            {
                var over = spans.Where(sp => sp.Item1 <= edges[i] && sp.Item2 >= edges[i + 1]).ToList();
                grow.Add(over.Any(sp => sp.Item3) && !over.Any(sp => !sp.Item3) ? edges[i + 1] - edges[i] : 0);
            }
            double total = grow.Sum();
            if (total <= 0) return x => x;
            // a layout larger than its place shrinks those stretches too, down to a fifth; the rest scrolls
            if (extra < 0) extra = Math.Max(extra, -(int)(total * 0.8));
            return x =>
            {
                double added = 0;
                for (int i = 0; i + 1 < edges.Count; i++)
                {
                    double share = extra * grow[i] / total;
                    if (x >= edges[i + 1]) { added += share; continue; }
                    if (x > edges[i]) added += share * (x - edges[i]) / (edges[i + 1] - edges[i]);
                    break;
                }
                return x + (int)Math.Round(added);
            };
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var f in frames)
            {
                var r = f.Item1;
                if (!f.Item3) { if (r.Height == 0) e.Graphics.DrawLine(SystemPens.ControlDark, r.Left, r.Top, r.Right, r.Top); continue; }
                using (var pen = new Pen(SystemColors.ControlDark))
                    e.Graphics.DrawRectangle(pen, r.X + 1, r.Y + 1, Math.Max(r.Width - 3, 1), Math.Max(r.Height - 3, 1));
                if (!string.IsNullOrEmpty(f.Item2))
                {
                    var font = new Font(Font, FontStyle.Bold);
                    var sz = TextRenderer.MeasureText(f.Item2, font);
                    using (var b = new SolidBrush(SystemColors.ControlLight)) e.Graphics.FillRectangle(b, r.X + 2, r.Y + 2, Math.Max(r.Width - 4, 1), Math.Min(sz.Height + 8, Math.Max(r.Height - 4, 1)));
                    TextRenderer.DrawText(e.Graphics, f.Item2, font, new Point(r.X + 8, r.Y + 6), ForeColor);
                    font.Dispose();
                }
            }
        }
        protected override void OnScroll(ScrollEventArgs se) { base.OnScroll(se); Invalidate(); }
        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); }

        /// <summary>Writes the place, size, caption and visibility of every named item as XML.</summary>
        public void SaveLayoutToStream(Stream stream)
        {
            var doc = new XElement("XtraSerializer", new XAttribute("version", "1.0"), new XElement("property", new XAttribute("name", "#LayoutVersion"), LayoutVersion ?? ""),
                Items.Where(i => !string.IsNullOrEmpty(i.Name)).Select(i => new XElement("item", new XAttribute("name", i.Name),
                    new XAttribute("x", i.Location.X), new XAttribute("y", i.Location.Y), new XAttribute("width", i.Size.Width), new XAttribute("height", i.Size.Height),
                    new XAttribute("visibility", i.Visibility), new XAttribute("textVisible", i.TextVisible),
                    i is TabbedGroup t ? new XAttribute("selected", t.SelectedTabPageIndex) : null)));
            doc.Save(stream);
        }
        public void SaveLayoutToXml(string path) { using (var f = File.Create(path)) SaveLayoutToStream(f); }
        /// <summary>Reads what SaveLayoutToStream wrote back into the items of the same names.</summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            XElement doc;
            try { doc = XElement.Load(stream); } catch (System.Xml.XmlException) { return; }
            var byName = Items.Where(i => !string.IsNullOrEmpty(i.Name)).GroupBy(i => i.Name).ToDictionary(g => g.Key, g => g.First());
            BeginUpdate();
            foreach (var e in doc.Elements("item"))
            {
                if (!byName.TryGetValue((string)e.Attribute("name") ?? "", out var i)) continue;
                i.Location = new Point((int?)e.Attribute("x") ?? i.Location.X, (int?)e.Attribute("y") ?? i.Location.Y);
                i.Size = new Size((int?)e.Attribute("width") ?? i.Size.Width, (int?)e.Attribute("height") ?? i.Size.Height);
                if (Enum.TryParse((string)e.Attribute("visibility"), out LayoutVisibility v)) i.Visibility = v;
                if (bool.TryParse((string)e.Attribute("textVisible"), out var tv)) i.TextVisible = tv;
                if (i is TabbedGroup t && e.Attribute("selected") != null) t.SelectedTabPageIndex = (int)e.Attribute("selected");
            }
            EndUpdate();
        }
        public void RestoreLayoutFromXml(string path) { if (File.Exists(path)) using (var f = File.OpenRead(path)) RestoreLayoutFromStream(f); }
        public void RestoreDefaultLayout() { }
        public void SetDefaultLayout() { }
    }
}

namespace DevExpress.XtraLayout.Converter
{
    /// <summary>Design-time helper that turned a plain form into a layout; nothing to do at run time.</summary>
    public class LayoutConverter : Component
    {
        public LayoutConverter() { }
        public LayoutConverter(IContainer container) { container?.Add(this); }
    }
}
