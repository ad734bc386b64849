// Stand-in for the DevExpress.XtraEditors plain controls and forms (SimpleButton, DropDownButton, LabelControl,
// GroupControl, PanelControl, SplitContainerControl, list boxes, XtraForm, XtraUserControl, XtraMessageBox,
// XtraDialog, XtraInputBox, file/folder dialogs, WindowsFormsSettings, StyleController): subclasses of the matching
// Windows Forms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public enum BaseButtonPaintStyle { Default, Light }

    public class SimpleButton : Button, ISupportInitialize
    {
        readonly ToolTip tip = new ToolTip();
        string toolTip;
        public SimpleButton() { UseVisualStyleBackColor = true; }
        /// <summary>A press let go while a window that its focus opened was up (a message shown from Enter) keeps no
        /// mouse capture: Mono would otherwise hand every later click to this button, and its Enter again.</summary>
        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); if ((Control.MouseButtons & e.Button) == 0) Capture = false; }
        /// <summary>As the Windows Forms button: the form takes the button's DialogResult before Click runs, and a Click handler
        /// that sets it back to None keeps the form open (Mono closes a modal form the moment its DialogResult is set, so the
        /// result is only stored before Click and applied after it).</summary>
        protected override void OnClick(EventArgs e)
        {
            var result = DialogResult;
            var form = result != DialogResult.None ? FindForm() : null;
            var field = form == null ? null : typeof(Form).GetField("dialog_result", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (field == null) { base.OnClick(e); return; }
            field.SetValue(form, result);
            DialogResult = DialogResult.None;
            try { base.OnClick(e); } finally { DialogResult = result; }
            if (form.DialogResult == result) form.DialogResult = result;
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public IStyleController StyleController { get; set; }
        public string ToolTip { get { return toolTip; } set { toolTip = value; tip.SetToolTip(this, value); } }
        public string ToolTipTitle { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        SuperToolTip superTip;
        public SuperToolTip SuperTip { get { return superTip; } set { superTip = value; tip.SetToolTip(this, value?.ToString()); } }
        public ToolTipController ToolTipController { get; set; }
        public bool AllowFocus { get { return TabStop; } set { TabStop = value; } }
        public DefaultBoolean AllowHtmlDraw { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public BorderStyles ButtonStyle { get; set; }
        public BaseButtonPaintStyle PaintStyle { get; set; }
        public ImageLocation ImageLocation { get; set; }
        public bool ShowFocusRectangle { get; set; }
        public bool AutoWidthInLayoutControl { get; set; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Appearance.ApplyTo(this);
            if (ImageOptions.Image != null && Image == null)
            {
                Image = ImageOptions.Image;
                var a = ImageOptions.ImageToTextAlignment;
                TextImageRelation = a == ImageAlignToText.TopCenter || a == ImageAlignToText.TopLeft || a == ImageAlignToText.TopRight ? TextImageRelation.ImageAboveText
                    : a == ImageAlignToText.BottomCenter || a == ImageAlignToText.BottomLeft || a == ImageAlignToText.BottomRight ? TextImageRelation.TextAboveImage
                    : a == ImageAlignToText.RightCenter || a == ImageAlignToText.RightTop || a == ImageAlignToText.RightBottom ? TextImageRelation.TextBeforeImage : TextImageRelation.ImageBeforeText;
            }
        }
        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
        protected override void OnPaint(PaintEventArgs e) { base.OnPaint(e); DrawClippedText(this, e); }
        /// <summary>
        /// Mono draws no text at all on a button lower than the text and its 4-pixel margins (a 22-pixel button in
        /// the program's 9-point font); DevExpress draws it, clipped, so it is drawn here.
        /// </summary>
        internal static void DrawClippedText(Button b, PaintEventArgs e)
        {
            if (string.IsNullOrEmpty(b.Text) || b.Image != null || TextRenderer.MeasureText(b.Text, b.Font).Height <= b.ClientSize.Height - 8) return;
            TextRenderer.DrawText(e.Graphics, b.Text, b.Font, b.ClientRectangle, b.Enabled ? b.ForeColor : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SimpleButtonImageOptions : DevExpress.Utils.ImageOptions
    {
        public ImageAlignToText ImageToTextAlignment { get; set; }
        public int ImageToTextIndent { get; set; } = -1;
        public ImageLocation Location { get; set; }
        public object ImageList { get { return Images; } set { Images = value; } }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ContextItemImageOptions : DevExpress.Utils.ImageOptions
    {
        public new ContextImageAlignment Alignment { get; set; }
    }
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }

    public class CheckButton : SimpleButton
    {
        bool isChecked;
        public bool Checked { get { return isChecked; } set { if (isChecked == value) return; isChecked = value; FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard; CheckedChanged?.Invoke(this, EventArgs.Empty); } }
        public int GroupIndex { get; set; } = -1;
        public event EventHandler CheckedChanged;
        protected override void OnClick(EventArgs e) { Checked = !Checked; base.OnClick(e); }
    }

    /// <summary>A button with a drop-down (a PopupMenu): a split button shows it from its arrow part (a click elsewhere is the
    /// button's Click); with the arrow hidden or merged, from any click while ActAsDropDown is set.</summary>
    public class DropDownButton : SimpleButton
    {
        public IDXDropDownControl DropDownControl { get; set; }
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        public bool ActAsDropDown { get; set; } = true;
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public bool IsOpened { get { return DropDownControl != null && DropDownControl.Visible; } }
        public event EventHandler ArrowButtonClick;
        public event EventHandler ShowDropDownControl;
        int mouseDownX = -1;
        bool Split { get { return DropDownArrowStyle == DropDownArrowStyle.Default || DropDownArrowStyle == DropDownArrowStyle.SplitButton; } }
        protected override void OnCreateControl() { base.OnCreateControl(); if (DropDownArrowStyle == DropDownArrowStyle.Show && !Text.EndsWith(" ▾")) Text = Text + " ▾"; if (Split) Padding = new Padding(0, 0, 18, 0); }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!Split) return;
            e.Graphics.DrawLine(SystemPens.ControlDark, Width - 18, 4, Width - 18, Height - 5);
            TextRenderer.DrawText(e.Graphics, "▾", Font, new Rectangle(Width - 18, 0, 18, Height), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
        protected override void OnMouseDown(MouseEventArgs e) { mouseDownX = e.Button == MouseButtons.Left ? e.X : -1; base.OnMouseDown(e); }
        protected override void OnClick(EventArgs e)
        {
            bool onArrow = mouseDownX > Width - 18;
            mouseDownX = -1;
            if (Split ? onArrow : ActAsDropDown) { ArrowButtonClick?.Invoke(this, EventArgs.Empty); ShowDropDown(); }
            else base.OnClick(e);
        }
        public void ShowDropDown()
        {
            if (DropDownControl == null) return;
            ShowDropDownControl?.Invoke(this, EventArgs.Empty);
            DropDownControl.Show(MenuManager, this, new Point(0, Height));
        }
        public void HideDropDown() { DropDownControl?.Hide(); }
    }

    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public DevExpress.Utils.ImageOptions ImageOptions { get; } = new DevExpress.Utils.ImageOptions();
        public LabelAutoSizeMode AutoSizeMode { get { return autoSizeMode; } set { autoSizeMode = value; AutoSize = value != LabelAutoSizeMode.None && value != LabelAutoSizeMode.Vertical; } }
        LabelAutoSizeMode autoSizeMode;
        public bool AllowHtmlString { get; set; }
        public bool LineVisible { get; set; }
        public LabelLineOrientation LineOrientation { get; set; }
        public LabelLineStyle LineLocation { get; set; }
        public IStyleController StyleController { get; set; }
        public ImageAlignToText ImageAlignToText { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public bool ShowLineShadow { get; set; }
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Appearance.ApplyTo(this);
            if (Appearance.Options.UseTextOptions) TextAlign = Appearance.TextOptions.ToContentAlignment();
            if (Appearance.Options.UseImage && Appearance.Image != null) Image = Appearance.Image;
            if (Appearance.TextOptions.WordWrap == WordWrap.Wrap && AutoSizeMode == LabelAutoSizeMode.Vertical) AutoSize = false;
        }
    }
    public enum LabelLineOrientation { Default, Horizontal, Vertical }
    public enum LabelLineStyle { Default, Center, Top, Bottom, Left, Right }

    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
        public string Text { get; set; }
        public MouseEventArgs MouseArgs { get; set; }
    }
    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

    public class HyperlinkLabelControl : LabelControl
    {
        public HyperlinkLabelControl() { ForeColor = Color.Blue; Cursor = Cursors.Hand; }
        public event HyperlinkClickEventHandler HyperlinkClick;
        public AppearanceObject LinkAppearance { get; } = new AppearanceObject();
        protected override void OnCreateControl() { base.OnCreateControl(); Font = new Font(Font, FontStyle.Underline); }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            string text = Text ?? "";
            string link = text;
            int a = text.IndexOf("<href=", StringComparison.OrdinalIgnoreCase);
            if (a >= 0) { int b = text.IndexOf('>', a); if (b > a) link = text.Substring(a + 6, b - a - 6).Trim('"', '\''); }
            HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Link = link, Text = text, MouseArgs = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        BorderStyles borderStyle = BorderStyles.Default;
        public PanelControl() { }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public bool ShowCaption { get; set; }
        public IStyleController StyleController { get; set; }
        public bool ContentImageAlignment { get; set; }
        public Image ContentImage { get { return BackgroundImage; } set { BackgroundImage = value; } }
        public void BeginInit() { }
        public void EndInit() { }
        protected override void OnCreateControl() { base.OnCreateControl(); Appearance.ApplyTo(this); if (borderStyle == BorderStyles.Default) base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public GroupControl() { }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public BorderStyles BorderStyle { get; set; }
        bool showCaption = true; string caption;
        public bool ShowCaption { get { return showCaption; } set { showCaption = value; if (!value) { caption = base.Text; base.Text = ""; } else if (caption != null) base.Text = caption; } }
        public Locations CaptionLocation { get; set; }
        public DevExpress.Utils.GroupStyle GroupStyle { get; set; }
        public IStyleController StyleController { get; set; }
        public DevExpress.Utils.ImageOptions CaptionImageOptions { get; } = new DevExpress.Utils.ImageOptions();
        public void BeginInit() { }
        public void EndInit() { }
        protected override void OnCreateControl()
        {
            base.OnCreateControl(); Appearance.ApplyTo(this);
            if (AppearanceCaption.Options.UseFont && AppearanceCaption.Font != null) Font = AppearanceCaption.Font;
        }
    }

    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }
    public class SplitGroupPanel : Panel
    {
        public bool ShowCaption { get; set; }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
    }

    /// <summary>Two panels with a splitter, on SplitContainer.</summary>
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        SplitFixedPanel fixedPanel = SplitFixedPanel.Panel1;
        public SplitContainerControl() { }
        public bool Horizontal { get { return Orientation == Orientation.Vertical; } set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; } }
        public int SplitterPosition { get { return SplitterDistance; } set { if (value > 0) try { SplitterDistance = value; } catch (InvalidOperationException) { } catch (ArgumentException) { } } }
        public new SplitFixedPanel FixedPanel { get { return fixedPanel; } set { fixedPanel = value; base.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None; } }
        SplitPanelVisibility visibility;
        public SplitPanelVisibility PanelVisibility { get { return visibility; } set { visibility = value; Panel1Collapsed = value == SplitPanelVisibility.Panel2; Panel2Collapsed = value == SplitPanelVisibility.Panel1; } }
        public bool Collapsed { get { return Panel1Collapsed || Panel2Collapsed; } set { if (fixedPanel == SplitFixedPanel.Panel2) Panel2Collapsed = value; else Panel1Collapsed = value; } }
        public bool ShowSplitGlyph { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public void BeginInit() { }
        public void EndInit() { }
        public event EventHandler SplitterPositionChanged { add { SplitterMoved += (s, e) => value(s, e); } remove { } }
    }

    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl() { AutoScroll = true; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
    }

    public class BaseListBoxControl : ListBox
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public IStyleController StyleController { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public bool HotTrackItems { get; set; }
        public object GetItemValue(int index) { return index >= 0 && index < Items.Count ? (string.IsNullOrEmpty(ValueMember) ? Items[index] : FilterItemValue(Items[index])) : null; }
        object FilterItemValue(object item) { return DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase.GetMemberValue(item, ValueMember); }
        public string GetItemText(int index) { return index >= 0 && index < Items.Count ? GetItemText(Items[index]) : ""; }
    }
    public class ListBoxControl : BaseListBoxControl { }
    public class ImageListBoxControl : ListBoxControl { public object ImageList { get; set; } }

    public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        public CheckedListBoxControl() { CheckOnClick = true; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public IStyleController StyleController { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public bool HotTrackItems { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            for (int i = 0; i < Items.Count; i++) if (Items[i] is CheckedListBoxItem c && c.CheckState != CheckState.Unchecked) SetItemCheckState(i, c.CheckState);
        }
        public void CheckAll() { for (int i = 0; i < Items.Count; i++) SetItemChecked(i, true); }
        public void UnCheckAll() { for (int i = 0; i < Items.Count; i++) SetItemChecked(i, false); }
        public object GetItemValue(int index)
        {
            if (index < 0 || index >= Items.Count) return null;
            var item = Items[index];
            if (item is ListBoxItem lb) return lb.Value;
            return string.IsNullOrEmpty(ValueMember) ? item : DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase.GetMemberValue(item, ValueMember);
        }
        public List<object> CheckedItemsValues() { return CheckedIndices.Cast<int>().Select(GetItemValue).ToList(); }
    }

    public class XtraForm : Form
    {
        public XtraForm() { if (WindowsFormsSettings.DefaultFont != null) Font = WindowsFormsSettings.DefaultFont; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public bool AllowFormSkin { get; set; } = true;
        public bool AllowMdiBar { get; set; }
        public bool ShowMdiChildCaptionInParentTitle { get; set; }
        public Image IconOptionsImage { get; set; }
        public FormIconOptions IconOptions { get; } = new FormIconOptions();
        public string HtmlText { get; set; }
        protected override void OnLoad(EventArgs e) { Appearance.ApplyTo(this); base.OnLoad(e); }
        // .NET keeps a form's ClientSize as the designer set it; Mono keeps its Size when the window is made, so a
        // dialog without a control box, whose caption bar comes with the Text set after its ClientSize, lost its height.
        // A form whose Size changed meanwhile (its AutoScaleBaseSize scaled it with its controls, as .NET does) keeps it.
        protected override void CreateHandle()
        {
            var client = ClientSize; var size = Size;
            base.CreateHandle();
            if (WindowState == FormWindowState.Normal && !AutoSize && !IsMdiChild && Size == size && ClientSize != client) ClientSize = client;
        }
        // Mono sizes an AutoSize form from its docked bars alone; .NET keeps it at its MinimumSize and leaves a
        // maximized one as it is.
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (AutoSize && specified == BoundsSpecified.None)
            {
                if (WindowState != FormWindowState.Normal) return;
                width = Math.Max(width, MinimumSize.Width);
                height = Math.Max(height, MinimumSize.Height);
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }
    }
    public class FormIconOptions
    {
        public Image Image { get; set; }
        public Icon Icon { get; set; }
        public bool ShowIcon { get; set; } = true;
        public Image SvgImage { get; set; }
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl() { }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        protected override void OnLoad(EventArgs e) { Appearance.ApplyTo(this); base.OnLoad(e); }
    }

    public class XtraDialogArgs
    {
        public XtraDialogArgs() { }
        public XtraDialogArgs(IWin32Window owner, Control content, string caption) { Owner = owner; Content = content; Caption = caption; }
        public XtraDialogArgs(IWin32Window owner, Control content, string caption, DialogResult[] buttons, int defaultButtonIndex) : this(owner, content, caption) { Buttons = buttons; DefaultButtonIndex = defaultButtonIndex; }
        public XtraDialogArgs(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel, IWin32Window owner, Control content, string caption, DialogResult[] buttons, int defaultButtonIndex) : this(owner, content, caption, buttons, defaultButtonIndex) { }
        public XtraDialogArgs(IWin32Window owner, string text, string caption, DialogResult[] buttons, int defaultButtonIndex, MessageBoxIcon icon) { Owner = owner; Text = text; Caption = caption; Buttons = buttons; DefaultButtonIndex = defaultButtonIndex; Icon = icon; }
        public IWin32Window Owner { get; set; }
        public Control Content { get; set; }
        public string Caption { get; set; }
        public string Text { get; set; }
        public DialogResult[] Buttons { get; set; } = { DialogResult.OK };
        public int DefaultButtonIndex { get; set; }
        public MessageBoxIcon Icon { get; set; }
    }

    /// <summary>Shows a control in a modal dialog with the given buttons.</summary>
    public static class XtraDialog
    {
        public static DialogResult Show(Control content, string caption) { return Show(new XtraDialogArgs(null, content, caption)); }
        public static DialogResult Show(IWin32Window owner, Control content, string caption) { return Show(new XtraDialogArgs(owner, content, caption)); }
        public static DialogResult Show(Control content, string caption, MessageBoxButtons buttons) { return Show(new XtraDialogArgs(null, content, caption, ButtonsOf(buttons), 0)); }
        public static DialogResult Show(IWin32Window owner, Control content, string caption, MessageBoxButtons buttons) { return Show(new XtraDialogArgs(owner, content, caption, ButtonsOf(buttons), 0)); }
        public static DialogResult Show(IWin32Window owner, Control content, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return Show(new XtraDialogArgs(owner, content, caption, ButtonsOf(buttons), 0)); }
        internal static DialogResult[] ButtonsOf(MessageBoxButtons b)
        {
            switch (b)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                default: return new[] { DialogResult.OK };
            }
        }
        public static DialogResult Show(XtraDialogArgs args)
        {
            if (args.Content == null) return XtraMessageBox.Show(args.Owner, args.Text, args.Caption, MessageBoxButtons.OK, args.Icon);
            using (var f = new XtraForm { Text = args.Caption ?? "", StartPosition = FormStartPosition.CenterParent, FormBorderStyle = FormBorderStyle.Sizable, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            {
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
                var content = args.Content;
                f.ClientSize = new Size(Math.Max(content.Width, 240) + 12, content.Height + 50);
                content.Dock = DockStyle.Fill;
                f.Controls.Add(content);
                f.Controls.Add(buttons);
                var list = args.Buttons ?? new[] { DialogResult.OK };
                for (int i = list.Length - 1; i >= 0; i--)
                {
                    var b = new SimpleButton { Text = list[i].ToString(), DialogResult = list[i], AutoSize = true };
                    buttons.Controls.Add(b);
                    if (i == args.DefaultButtonIndex) f.AcceptButton = b;
                    if (list[i] == DialogResult.Cancel || list[i] == DialogResult.No) f.CancelButton = b;
                }
                var r = args.Owner != null ? f.ShowDialog(args.Owner) : f.ShowDialog();
                f.Controls.Remove(content);
                return r;
            }
        }
    }

    /// <summary>Message boxes, on the Windows Forms MessageBox.</summary>
    public static class XtraMessageBox
    {
        public static bool AllowCustomLookAndFeel { get; set; }
        public static bool AllowHtmlText { get; set; }
        public static DefaultBoolean SmartTextWrap { get; set; }
        static string Clean(string text) { return text ?? ""; }
        public static DialogResult Show(string text) { return MessageBox.Show(Clean(text)); }
        public static DialogResult Show(string text, string caption) { return MessageBox.Show(Clean(text), caption); }
        public static DialogResult Show(IWin32Window owner, string text) { return MessageBox.Show(owner, Clean(text)); }
        public static DialogResult Show(IWin32Window owner, string text, string caption) { return MessageBox.Show(owner, Clean(text), caption); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(Clean(text), caption, buttons); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(owner, Clean(text), caption, buttons); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(Clean(text), caption, buttons, icon); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return owner == null ? MessageBox.Show(Clean(text), caption, buttons, icon) : MessageBox.Show(owner, Clean(text), caption, buttons, icon); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(Clean(text), caption, buttons, icon, defaultButton); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return owner == null ? MessageBox.Show(Clean(text), caption, buttons, icon, defaultButton) : MessageBox.Show(owner, Clean(text), caption, buttons, icon, defaultButton); }
        public static DialogResult Show(string text, string caption, DialogResult[] buttons, MessageBoxIcon icon, int defaultButton) { return Show(null, text, caption, ToButtons(buttons), icon); }
        public static DialogResult Show(XtraMessageBoxArgs args) { return Show(args.Owner, args.Text, args.Caption, ToButtons(args.Buttons), args.Icon); }
        static MessageBoxButtons ToButtons(DialogResult[] b)
        {
            if (b == null || b.Length == 0) return MessageBoxButtons.OK;
            if (b.Contains(DialogResult.Yes) && b.Contains(DialogResult.Cancel)) return MessageBoxButtons.YesNoCancel;
            if (b.Contains(DialogResult.Yes)) return MessageBoxButtons.YesNo;
            if (b.Contains(DialogResult.Cancel)) return MessageBoxButtons.OKCancel;
            return MessageBoxButtons.OK;
        }
    }
    public class XtraMessageBoxArgs
    {
        public XtraMessageBoxArgs() { }
        public XtraMessageBoxArgs(IWin32Window owner, string text, string caption) { Owner = owner; Text = text; Caption = caption; }
        public XtraMessageBoxArgs(IWin32Window owner, string text, string caption, DialogResult[] buttons, MessageBoxIcon icon, int defaultButtonIndex) : this(owner, text, caption) { Buttons = buttons; Icon = icon; DefaultButtonIndex = defaultButtonIndex; }
        public IWin32Window Owner { get; set; }
        public string Text { get; set; }
        public string Caption { get; set; }
        public DialogResult[] Buttons { get; set; }
        public MessageBoxIcon Icon { get; set; }
        public int DefaultButtonIndex { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
    }

    /// <summary>Asks for one value in a small dialog with a text box.</summary>
    public static class XtraInputBox
    {
        public static string Show(string prompt, string title, string defaultResponse) { return Show(null, prompt, title, defaultResponse); }
        public static string Show(IWin32Window owner, string prompt, string title, string defaultResponse)
        {
            using (var f = new XtraForm { Text = title ?? "", StartPosition = FormStartPosition.CenterParent, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, ClientSize = new Size(360, 110), ShowInTaskbar = false })
            {
                var l = new Label { Text = prompt ?? "", Left = 10, Top = 10, Width = 340 };
                var t = new TextBox { Text = defaultResponse ?? "", Left = 10, Top = 34, Width = 340 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 190, Top = 70 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 275, Top = 70 };
                f.Controls.AddRange(new Control[] { l, t, ok, cancel });
                f.AcceptButton = ok; f.CancelButton = cancel;
                var r = owner != null ? f.ShowDialog(owner) : f.ShowDialog();
                return r == DialogResult.OK ? t.Text : null;
            }
        }
        public static object Show(XtraInputBoxArgs args)
        {
            var r = Show(args.Owner, args.Prompt, args.Caption, Convert.ToString(args.DefaultResponse));
            return r;
        }
    }
    public class XtraInputBoxArgs
    {
        public IWin32Window Owner { get; set; }
        public string Prompt { get; set; }
        public string Caption { get; set; }
        public object DefaultResponse { get; set; }
        public BaseEdit Editor { get; set; }
    }

    public class XtraOpenFileDialog : Component
    {
        readonly OpenFileDialog d = new OpenFileDialog();
        public XtraOpenFileDialog() { }
        public XtraOpenFileDialog(IContainer container) { container?.Add(this); }
        public string FileName { get { return d.FileName; } set { d.FileName = value; } }
        public string[] FileNames { get { return d.FileNames; } }
        public string Filter { get { return d.Filter; } set { d.Filter = value; } }
        public int FilterIndex { get { return d.FilterIndex; } set { d.FilterIndex = value; } }
        public string InitialDirectory { get { return d.InitialDirectory; } set { d.InitialDirectory = value; } }
        public string Title { get { return d.Title; } set { d.Title = value; } }
        public bool Multiselect { get { return d.Multiselect; } set { d.Multiselect = value; } }
        public bool CheckFileExists { get { return d.CheckFileExists; } set { d.CheckFileExists = value; } }
        public bool RestoreDirectory { get { return d.RestoreDirectory; } set { d.RestoreDirectory = value; } }
        public string DefaultExt { get { return d.DefaultExt; } set { d.DefaultExt = value; } }
        public DialogResult ShowDialog() { return d.ShowDialog(); }
        public DialogResult ShowDialog(IWin32Window owner) { return d.ShowDialog(owner); }
        protected override void Dispose(bool disposing) { if (disposing) d.Dispose(); base.Dispose(disposing); }
    }
    public class XtraSaveFileDialog : Component
    {
        readonly SaveFileDialog d = new SaveFileDialog();
        public XtraSaveFileDialog() { }
        public XtraSaveFileDialog(IContainer container) { container?.Add(this); }
        public string FileName { get { return d.FileName; } set { d.FileName = value; } }
        public string Filter { get { return d.Filter; } set { d.Filter = value; } }
        public int FilterIndex { get { return d.FilterIndex; } set { d.FilterIndex = value; } }
        public string InitialDirectory { get { return d.InitialDirectory; } set { d.InitialDirectory = value; } }
        public string Title { get { return d.Title; } set { d.Title = value; } }
        public bool OverwritePrompt { get { return d.OverwritePrompt; } set { d.OverwritePrompt = value; } }
        public bool RestoreDirectory { get { return d.RestoreDirectory; } set { d.RestoreDirectory = value; } }
        public string DefaultExt { get { return d.DefaultExt; } set { d.DefaultExt = value; } }
        public DialogResult ShowDialog() { return d.ShowDialog(); }
        public DialogResult ShowDialog(IWin32Window owner) { return d.ShowDialog(owner); }
        protected override void Dispose(bool disposing) { if (disposing) d.Dispose(); base.Dispose(disposing); }
    }
    public class XtraFolderBrowserDialog : Component
    {
        readonly FolderBrowserDialog d = new FolderBrowserDialog();
        public XtraFolderBrowserDialog() { }
        public XtraFolderBrowserDialog(IContainer container) { container?.Add(this); }
        public string SelectedPath { get { return d.SelectedPath; } set { d.SelectedPath = value; } }
        public string Description { get { return d.Description; } set { d.Description = value; } }
        public string Title { get { return d.Description; } set { d.Description = value; } }
        public bool ShowNewFolderButton { get { return d.ShowNewFolderButton; } set { d.ShowNewFolderButton = value; } }
        public Environment.SpecialFolder RootFolder { get { return d.RootFolder; } set { d.RootFolder = value; } }
        public DialogResult ShowDialog() { return d.ShowDialog(); }
        public DialogResult ShowDialog(IWin32Window owner) { return d.ShowDialog(owner); }
        protected override void Dispose(bool disposing) { if (disposing) d.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>Program-wide settings of the editors; DefaultFont is used by new XtraForms.</summary>
    public static class WindowsFormsSettings
    {
        public static Font DefaultFont { get { return AppearanceObject.DefaultFont; } set { AppearanceObject.DefaultFont = value; } }
        public static Font DefaultMenuFont { get; set; }
        public static void SetPerMonitorDpiAware() { }
        public static void SetDPIAware() { }
        public static void EnableFormSkins() { DevExpress.Skins.SkinManager.EnableFormSkins(); }
        public static void EnableMdiFormSkins() { }
        public static void ForceDirectXPaint() { }
        public static void ForceGDIPlusPaint() { }
        public static DefaultBoolean AllowDpiScale { get; set; }
        public static DevExpress.LookAndFeel.UserLookAndFeel DefaultLookAndFeel { get { return DevExpress.LookAndFeel.UserLookAndFeel.Default; } }
        public static DefaultBoolean AllowHoverAnimation { get; set; }
        public static System.Globalization.CultureInfo FormatCulture { get; set; }
        public static ScrollUIMode ScrollUIMode { get; set; }
        public static DefaultBoolean UseDXDialogs { get; set; }
        public static DefaultBoolean TouchUIMode { get; set; }
        public static void LoadApplicationSettings() { }
    }
    public enum ScrollUIMode { Default, Desktop, Touch, Fluent }

    /// <summary>Shared appearance for editors that point at it.</summary>
    public class StyleController : Component, IStyleController, ISupportInitialize
    {
        public StyleController() { }
        public StyleController(IContainer container) { container?.Add(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public BorderStyles BorderStyle { get; set; }
        public event EventHandler PropertiesChanged;
        public void BeginInit() { }
        public void EndInit() { PropertiesChanged?.Invoke(this, EventArgs.Empty); }
    }
}
