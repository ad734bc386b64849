// Stand-in for DevExpress.XtraEditors.BaseControl / BaseEdit / TextEdit / ButtonEdit / PopupBaseEdit: an editor is a
// Windows Forms container holding a plain inner control (TextBox, ComboBox, ...); EditValue is kept in step with it and
// the settings come from its repository item (Properties).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public interface IStyleController
    {
        AppearanceObject Appearance { get; }
        DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; }
        event EventHandler PropertiesChanged;
    }

    public enum ContextImageAlignment { Near, Far }
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }
    public enum DropDownArrowStyle { Default, Show, Hide, SplitButton }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    /// <summary>The members every DevExpress control shares (tool tips, style controller, look and feel).</summary>
    public class BaseControl : Control, ISupportInitialize
    {
        ToolTipController toolTipController;
        readonly ToolTip plainTip = new ToolTip();
        string toolTip;
        public BaseControl() { }
        public IStyleController StyleController { get; set; }
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public string ToolTip { get { return toolTip; } set { toolTip = value; ApplyToolTip(); } }
        public string ToolTipTitle { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        SuperToolTip superTip;
        public SuperToolTip SuperTip { get { return superTip; } set { superTip = value; ApplyToolTip(); } }
        public ToolTipController ToolTipController { get { return toolTipController; } set { toolTipController = value; value?.Attach(this); } }
        void ApplyToolTip()
        {
            string t = superTip != null && !superTip.IsEmpty ? superTip.ToString() : toolTip;
            plainTip.SetToolTip(this, t);
            foreach (Control c in Controls) plainTip.SetToolTip(c, t);
        }
        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); if (toolTip != null || superTip != null) ApplyToolTip(); }
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
        protected override void Dispose(bool disposing) { if (disposing) plainTip.Dispose(); base.Dispose(disposing); }
    }

    public class BaseStyleControl : BaseControl
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }
    }

    public abstract class BaseEdit : BaseControl
    {
        readonly RepositoryItem properties;
        object editValue, oldEditValue;
        protected bool updating;
        ErrorProvider errorProvider;
        string errorText;

        protected BaseEdit()
        {
            properties = CreateRepositoryItem();
            properties.OwnerEdit = this;
            Inner = CreateInnerControl();
            if (Inner != null)
            {
                Inner.Dock = DockStyle.Fill;
                Controls.Add(Inner);
                Inner.KeyDown += (s, e) => { OnKeyDown(e); if (!e.Handled) properties.RaiseKeyDown(this, e); };
                Inner.KeyUp += (s, e) => { OnKeyUp(e); properties.RaiseKeyUp(this, e); };
                Inner.KeyPress += (s, e) => { OnKeyPress(e); properties.RaiseKeyPress(this, e); };
                Inner.Click += (s, e) => { OnClick(e); properties.RaiseClick(this); };
                Inner.DoubleClick += (s, e) => { OnDoubleClick(e); properties.RaiseDoubleClick(this); };
                Inner.MouseDown += (s, e) => { OnMouseDown(e); properties.RaiseMouseDown(this, e); };
                Inner.MouseUp += (s, e) => { OnMouseUp(e); properties.RaiseMouseUp(this, e); };
                Inner.MouseMove += (s, e) => OnMouseMove(e);
                Inner.MouseEnter += (s, e) => OnMouseEnter(e);
                Inner.MouseLeave += (s, e) => OnMouseLeave(e);
            }
            Size = DefaultEditorSize;
        }
        protected virtual Size DefaultEditorSize { get { return new Size(100, 20); } }
        protected virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }
        protected abstract Control CreateInnerControl();
        /// <summary>The Windows Forms control that shows and edits the value.</summary>
        [Browsable(false)] public Control Inner { get; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties { get { return properties; } }
        public virtual string EditorTypeName { get { return properties.EditorTypeName; } }
        public AppearanceObject Appearance { get { return properties.Appearance; } }

        [Bindable(true)]
        public virtual object EditValue
        {
            get { return editValue; }
            set
            {
                if (ValuesEqual(editValue, value)) return;
                SetEditValueCore(value, true);
            }
        }
        public object OldEditValue { get { return oldEditValue; } }
        public bool IsModified { get; set; }
        public bool EnterMoveNextControl { get; set; }
        public bool InplaceType { get; set; }
        public bool IsEditorActive { get { return ContainsFocus; } }
        public bool IsLoading { get { return properties.IsLoading; } }
        public bool ReadOnly { get { return properties.ReadOnly; } set { properties.ReadOnly = value; } }

        static bool ValuesEqual(object a, object b)
        {
            if (a == null || a == DBNull.Value) return b == null || b == DBNull.Value;
            return Equals(a, b);
        }

        /// <summary>Stores a new value: raises EditValueChanging (which may cancel) and EditValueChanged.</summary>
        protected bool SetEditValueCore(object value, bool fromCode)
        {
            if (ValuesEqual(editValue, value)) return true;
            var e = new ChangingEventArgs(editValue, value);
            properties.RaiseEditValueChanging(this, e);
            if (e.Cancel) { if (!fromCode) SyncInnerFromValue(); return false; }
            oldEditValue = editValue;
            editValue = e.NewValue;
            // a value set from code is shown first, so that the change handlers read the new text
            if (fromCode) SyncInnerFromValue();
            OnEditValueChanged();
            if (!fromCode) { IsModified = true; RaiseModified(); }
            return true;
        }
        protected virtual void OnEditValueChanged()
        {
            properties.RaiseEditValueChanged(this);
            base.OnTextChanged(EventArgs.Empty);
        }
        /// <summary>Shows the stored value in the inner control.</summary>
        protected void SyncInnerFromValue()
        {
            if (updating) return;
            updating = true;
            try { UpdateInner(editValue); } finally { updating = false; }
        }
        /// <summary>Takes a value that the user entered in the inner control.</summary>
        protected void TakeValueFromInner(object value)
        {
            if (updating) return;
            updating = true;
            try { SetEditValueCore(properties.RaiseParseEditValue(this, value), false); } finally { updating = false; }
        }
        protected abstract void UpdateInner(object value);

        internal void OnPropertiesChangedInternal() { ApplyProperties(); }
        /// <summary>Applies the repository item's settings to the inner control.</summary>
        protected virtual void ApplyProperties()
        {
            if (Inner == null) return;
            var a = properties.Appearance;
            if (a.Options.UseFont) Inner.Font = a.Font;
            if (a.Options.UseForeColor && !a.ForeColor.IsEmpty) Inner.ForeColor = a.ForeColor;
            if (a.Options.UseBackColor && !a.BackColor.IsEmpty) Inner.BackColor = a.BackColor;
            SyncInnerFromValue();
        }
        protected override void OnCreateControl() { ApplyProperties(); base.OnCreateControl(); }

        public override string Text
        {
            get { return properties.GetDisplayText(editValue); }
            set { EditValue = value; }
        }
        public string GetDisplayText(object value) { return properties.GetDisplayText(value); }

        public event EventHandler EditValueChanged { add { properties.EditValueChanged += value; } remove { properties.EditValueChanged -= value; } }
        public event ChangingEventHandler EditValueChanging { add { properties.EditValueChanging += value; } remove { properties.EditValueChanging -= value; } }
        public event EventHandler Modified;
        public event CustomDisplayTextEventHandler CustomDisplayText { add { properties.CustomDisplayText += value; } remove { properties.CustomDisplayText -= value; } }
        public event ConvertEditValueEventHandler FormatEditValue { add { properties.FormatEditValue += value; } remove { properties.FormatEditValue -= value; } }
        public event ConvertEditValueEventHandler ParseEditValue { add { properties.ParseEditValue += value; } remove { properties.ParseEditValue -= value; } }
        public event EventHandler PropertiesChanged { add { properties.PropertiesChanged += value; } remove { properties.PropertiesChanged -= value; } }

        protected override void OnEnter(EventArgs e) { base.OnEnter(e); properties.RaiseEnter(this); }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); properties.RaiseLeave(this); }
        protected override void OnValidating(CancelEventArgs e) { base.OnValidating(e); if (!e.Cancel) properties.RaiseValidating(this, e); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (Inner != null && Inner.CanFocus) Inner.Focus(); }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && EnterMoveNextControl && e.KeyCode == Keys.Enter && FindForm() is Form f) { f.SelectNextControl(this, true, true, true, true); e.Handled = true; }
        }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); }

        public virtual bool DoValidate() { var e = new CancelEventArgs(); OnValidating(e); if (!e.Cancel) OnValidated(EventArgs.Empty); return !e.Cancel; }
        public virtual void SelectAll() { }
        public virtual void Reset() { EditValue = null; }
        public void SendKey(object message, KeyEventArgs e) { }
        public void SendMouse(MouseEventArgs e) { }
        public void RefreshEditValue() { SyncInnerFromValue(); }
        public void ForceInitialize() { ApplyProperties(); }
        public string ErrorText
        {
            get { return errorText; }
            set
            {
                errorText = value;
                if (errorProvider == null && string.IsNullOrEmpty(value)) return;
                if (errorProvider == null) errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
                errorProvider.SetError(this, value ?? "");
            }
        }
        public Image ErrorIcon { get; set; }
        public ErrorIconAlignment ErrorIconAlignment { get; set; }
        public override void BeginInit() { properties.BeginInit(); }
        public override void EndInit() { properties.EndInit(); }
        internal void RaiseModified() { Modified?.Invoke(this, EventArgs.Empty); }
        protected override void Dispose(bool disposing) { if (disposing) errorProvider?.Dispose(); base.Dispose(disposing); }

        /// <summary>Turns text into a value of the type the editor holds (by its mask, else the type of the current value).</summary>
        protected object ParseText(string text, MaskType maskType, Type currentType)
        {
            if (string.IsNullOrEmpty(text)) return maskType == MaskType.None && (currentType == null || currentType == typeof(string)) ? (object)"" : null;
            if (maskType == MaskType.Numeric || (currentType != null && IsNumeric(currentType)))
            {
                decimal d;
                var t = text.Replace(" ", "").Replace("\u00a0", "");
                if (!decimal.TryParse(t, NumberStyles.Any, CultureInfo.CurrentCulture, out d) && !decimal.TryParse(t.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out d))
                    return currentType == typeof(string) ? (object)text : editValue;
                if (currentType != null && IsNumeric(currentType)) try { return Convert.ChangeType(d, currentType); } catch (OverflowException) { }
                return d;
            }
            if (maskType == MaskType.DateTime || maskType == MaskType.DateTimeAdvancingCaret || currentType == typeof(DateTime))
            {
                DateTime dt;
                if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt)) return dt;
                return editValue;
            }
            return text;
        }
        internal static bool IsNumeric(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t == typeof(decimal) || t == typeof(double) || t == typeof(float) || t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte) || t == typeof(uint) || t == typeof(ulong) || t == typeof(ushort);
        }
    }

    /// <summary>A one-line text editor on a TextBox.</summary>
    public class TextEdit : BaseEdit
    {
        public TextEdit() { }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }
        protected override Control CreateInnerControl()
        {
            var t = new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
            t.TextChanged += (s, e) => OnInnerTextChanged();
            return t;
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }
        protected TextBox TextBox { get { return Inner as TextBox; } }
        protected virtual void OnInnerTextChanged()
        {
            if (updating) return;
            var cur = EditValue;
            TakeValueFromInner(ParseText(Inner.Text, Properties.Mask.MaskType, cur == null || cur == DBNull.Value ? null : cur.GetType()));
        }
        /// <summary>The text shown for a value while editing: the edit format, else the display format, else the value.</summary>
        protected virtual string GetEditText(object value)
        {
            value = Properties.RaiseFormatEditValue(this, value);
            if (value == null || value == DBNull.Value) return "";
            if (!Properties.EditFormat.IsEmpty) return Properties.EditFormat.GetDisplayText(value);
            if (!Properties.DisplayFormat.IsEmpty) return Properties.DisplayFormat.GetDisplayText(value);
            var m = Properties.Mask;
            if (m.MaskType == MaskType.Numeric && !string.IsNullOrEmpty(m.EditMask) && value is IFormattable f) { try { return f.ToString(m.EditMask, CultureInfo.CurrentCulture); } catch (FormatException) { } }
            if (m.MaskType == MaskType.DateTime && !string.IsNullOrEmpty(m.EditMask) && value is DateTime d) { try { return d.ToString(m.EditMask, CultureInfo.CurrentCulture); } catch (FormatException) { } }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
        protected override void UpdateInner(object value) { if (Inner.Text != GetEditText(value)) Inner.Text = GetEditText(value); }
        protected override void ApplyProperties()
        {
            var t = TextBox;
            if (t != null)
            {
                t.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
                t.CharacterCasing = Properties.CharacterCasing;
                t.ReadOnly = Properties.ReadOnly || (Properties is RepositoryItemButtonEdit b && b.TextEditStyle != TextEditStyles.Standard);
                if (Properties.PasswordChar != '\0') t.PasswordChar = Properties.PasswordChar;
                t.UseSystemPasswordChar = Properties.UseSystemPasswordChar;
                var h = Properties.Appearance.TextOptions.HAlignment;
                t.TextAlign = h == HorzAlignment.Far ? HorizontalAlignment.Right : h == HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
            }
            base.ApplyProperties();
        }
        /// <summary>Setting the text stores it as the value, read by the mask as a user's typing is.</summary>
        public override string Text
        {
            get { return Inner.Text; }
            set
            {
                if (updating) return;
                var cur = EditValue;
                EditValue = Properties.Mask.MaskType == MaskType.None && (cur == null || cur is string) ? value : ParseText(value, Properties.Mask.MaskType, cur == null || cur == DBNull.Value ? null : cur.GetType());
            }
        }
        public int SelectionStart { get { return TextBox?.SelectionStart ?? 0; } set { if (TextBox != null) TextBox.SelectionStart = value; } }
        public int SelectionLength { get { return TextBox?.SelectionLength ?? 0; } set { if (TextBox != null) TextBox.SelectionLength = value; } }
        public string SelectedText { get { return TextBox?.SelectedText ?? ""; } set { if (TextBox != null) TextBox.SelectedText = value; } }
        public int MaxLength { get { return Properties.MaxLength; } set { Properties.MaxLength = value; } }
        public override void SelectAll() { TextBox?.SelectAll(); }
        public void Select(int start, int length) { TextBox?.Select(start, length); }
        public void DeselectAll() { if (TextBox != null) TextBox.SelectionLength = 0; }
        public void Copy() { TextBox?.Copy(); }
        public void Paste() { TextBox?.Paste(); }
        public void Cut() { TextBox?.Cut(); }
        public void Undo() { TextBox?.Undo(); }
        public TextBox MaskBox { get { return TextBox; } }
        public bool IsNeedFocus { get { return true; } }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); SyncInnerFromValue(); }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && e.KeyCode == Keys.Enter && Properties.ValidateOnEnterKey) DoValidate();
        }
    }

    /// <summary>A text editor with buttons on its right side.</summary>
    public class ButtonEdit : TextEdit
    {
        readonly FlowLayoutPanel buttonsPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
        public ButtonEdit()
        {
            Controls.Add(buttonsPanel);
            Properties.Buttons.CollectionChanged += (s, e) => RebuildButtons();
            RebuildButtons();
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
        /// <summary>True where the inner control draws its own drop-down arrow (combo boxes, date pickers).</summary>
        protected virtual bool HasOwnDropDownButton { get { return false; } }
        protected void RebuildButtons()
        {
            buttonsPanel.SuspendLayout();
            foreach (Control c in buttonsPanel.Controls) c.Dispose();
            buttonsPanel.Controls.Clear();
            foreach (EditorButton b in Properties.Buttons)
            {
                if (!b.Visible) continue;
                if (HasOwnDropDownButton && (b.Kind == ButtonPredefines.Combo || b.Kind == ButtonPredefines.DropDown)) continue;
                var eb = b;
                var btn = new Button { Text = b.DisplayText, Image = b.Image, Enabled = b.Enabled, Width = b.Width > 0 ? b.Width : Math.Max(22, TextRenderer.MeasureText(b.DisplayText, Font).Width + 10), Dock = DockStyle.None, Margin = Padding.Empty, Height = Math.Max(18, Height), TabStop = false, FlatStyle = FlatStyle.Standard };
                btn.Paint += (s, e) => SimpleButton.DrawClippedText((Button)s, e);
                btn.Click += (s, e) => PerformClick(eb);
                buttonsPanel.Controls.Add(btn);
            }
            buttonsPanel.Visible = buttonsPanel.Controls.Count > 0;
            buttonsPanel.ResumeLayout();
        }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); foreach (Control c in buttonsPanel.Controls) c.Height = Height; }
        /// <summary>Runs what pressing an editor button runs.</summary>
        public virtual void PerformClick(EditorButton button)
        {
            if (button == null) return;
            Properties.RaiseButtonPressed(this, button);
            Properties.RaiseButtonClick(this, button);
            OnButtonClicked(button);
        }
        protected virtual void OnButtonClicked(EditorButton button) { }
        protected override void ApplyProperties() { base.ApplyProperties(); RebuildButtons(); }
        public event ButtonPressedEventHandler ButtonClick { add { Properties.ButtonClick += value; } remove { Properties.ButtonClick -= value; } }
        public event ButtonPressedEventHandler ButtonPressed { add { Properties.ButtonPressed += value; } remove { Properties.ButtonPressed -= value; } }
    }

    /// <summary>A button editor with a drop-down part.</summary>
    public class PopupBaseEdit : ButtonEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPopupBase(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPopupBase Properties { get { return (RepositoryItemPopupBase)base.Properties; } }
        public bool IsPopupOpen { get; private set; }
        public virtual void ShowPopup()
        {
            if (IsPopupOpen || !Properties.RaiseQueryPopUp(this)) return;
            IsPopupOpen = true;
            Properties.RaisePopup(this);
            ShowPopupCore();
        }
        protected virtual void ShowPopupCore() { }
        public virtual void ClosePopup() { ClosePopup(PopupCloseMode.Normal); }
        public void CancelPopup() { ClosePopup(PopupCloseMode.Cancel); }
        protected void ClosePopup(PopupCloseMode mode)
        {
            if (!IsPopupOpen) return;
            IsPopupOpen = false;
            ClosePopupCore();
            var e = new CloseUpEventArgs(EditValue, mode != PopupCloseMode.Cancel, mode);
            Properties.RaiseCloseUp(this, e);
            if (e.AcceptValue && !Equals(e.Value, EditValue)) EditValue = e.Value;
            Properties.RaiseClosed(this, mode);
        }
        protected virtual void ClosePopupCore() { }
        protected override void OnButtonClicked(EditorButton button)
        {
            if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown) { if (IsPopupOpen) ClosePopup(); else ShowPopup(); }
        }
        public event EventHandler Popup { add { Properties.Popup += value; } remove { Properties.Popup -= value; } }
        public event CancelEventHandler QueryPopUp { add { Properties.QueryPopUp += value; } remove { Properties.QueryPopUp -= value; } }
        public event CloseUpEventHandler CloseUp { add { Properties.CloseUp += value; } remove { Properties.CloseUp -= value; } }
        public event ClosedEventHandler Closed { add { Properties.Closed += value; } remove { Properties.Closed -= value; } }
    }
}
