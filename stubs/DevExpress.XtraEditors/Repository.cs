// Stand-in for DevExpress.XtraEditors.Repository: the settings objects ("Properties") of the editors. An editor reads
// its settings from its repository item; grids use an item to format and edit a cell (GetDisplayText, CreateEditor).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        int initCount;
        public RepositoryItem()
        {
            Appearance = new AppearanceObject(); AppearanceDisabled = new AppearanceObject(); AppearanceFocused = new AppearanceObject(); AppearanceReadOnly = new AppearanceObject();
            DisplayFormat = new FormatInfo(); EditFormat = new FormatInfo(); AutoHeight = true; AllowFocused = true;
        }
        /// <summary>The editor that owns these settings (null for a grid's repository item).</summary>
        [Browsable(false)] public BaseEdit OwnerEdit { get; internal set; }
        public virtual string EditorTypeName { get { return "BaseEdit"; } }
        public string Name { get; set; }
        public object Tag { get; set; }
        public AppearanceObject Appearance { get; }
        public AppearanceObject AppearanceDisabled { get; }
        public AppearanceObject AppearanceFocused { get; }
        public AppearanceObject AppearanceReadOnly { get; }
        bool readOnly;
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnPropertiesChanged(); } }
        public bool AutoHeight { get; set; }
        public bool AllowFocused { get; set; }
        public bool AllowMouseWheel { get; set; } = true;
        public BorderStyles BorderStyle { get; set; }
        public FormatInfo DisplayFormat { get; }
        public FormatInfo EditFormat { get; }
        string nullText = "";
        public string NullText { get { return nullText; } set { nullText = value ?? ""; OnPropertiesChanged(); } }
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public int EditValueChangedDelay { get; set; }
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
        public DefaultBoolean AllowHtmlDraw { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public bool IsLoading { get { return initCount > 0; } }
        public object ExportMode { get; set; }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event CancelEventHandler Validating;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event EventHandler Enter;
        public event EventHandler Leave;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event ConvertEditValueEventHandler FormatEditValue;
        public event ConvertEditValueEventHandler ParseEditValue;
        public event CustomDisplayTextEventHandler CustomDisplayText;
        public event EventHandler PropertiesChanged;

        internal void RaiseEditValueChanged(object sender) { EditValueChanged?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseEditValueChanging(object sender, ChangingEventArgs e) { EditValueChanging?.Invoke(sender, e); }
        internal void RaiseValidating(object sender, CancelEventArgs e) { Validating?.Invoke(sender, e); }
        internal void RaiseClick(object sender) { Click?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseDoubleClick(object sender) { DoubleClick?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseEnter(object sender) { Enter?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseLeave(object sender) { Leave?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseKeyDown(object sender, KeyEventArgs e) { KeyDown?.Invoke(sender, e); }
        internal void RaiseKeyUp(object sender, KeyEventArgs e) { KeyUp?.Invoke(sender, e); }
        internal void RaiseKeyPress(object sender, KeyPressEventArgs e) { KeyPress?.Invoke(sender, e); }
        internal void RaiseMouseDown(object sender, MouseEventArgs e) { MouseDown?.Invoke(sender, e); }
        internal void RaiseMouseUp(object sender, MouseEventArgs e) { MouseUp?.Invoke(sender, e); }
        internal object RaiseFormatEditValue(object sender, object value)
        {
            if (FormatEditValue == null) return value;
            var e = new ConvertEditValueEventArgs(value); FormatEditValue(sender, e); return e.Value;
        }
        internal object RaiseParseEditValue(object sender, object value)
        {
            if (ParseEditValue == null) return value;
            var e = new ConvertEditValueEventArgs(value); ParseEditValue(sender, e); return e.Value;
        }

        /// <summary>Tells the owning editor to re-read these settings.</summary>
        protected internal void OnPropertiesChanged()
        {
            if (initCount > 0) return;
            PropertiesChanged?.Invoke(this, EventArgs.Empty);
            OwnerEdit?.OnPropertiesChangedInternal();
        }
        public virtual void BeginInit() { initCount++; }
        public virtual void EndInit() { if (initCount > 0) initCount--; if (initCount == 0) OnPropertiesChanged(); }
        public void BeginUpdate() { BeginInit(); }
        public void EndUpdate() { EndInit(); }
        public void CancelUpdate() { if (initCount > 0) initCount--; }

        /// <summary>The text a cell or editor shows for a value: the display format applied, then CustomDisplayText.</summary>
        public virtual string GetDisplayText(object editValue) { return GetDisplayText(DisplayFormat, editValue); }
        public virtual string GetDisplayText(FormatInfo format, object editValue)
        {
            string text = (editValue == null || editValue == DBNull.Value) ? NullText : GetDisplayTextCore(format, editValue);
            if (CustomDisplayText != null) { var e = new CustomDisplayTextEventArgs(editValue, text); CustomDisplayText(this, e); text = e.DisplayText; }
            return text;
        }
        protected virtual string GetDisplayTextCore(FormatInfo format, object editValue) { return (format ?? DisplayFormat).GetDisplayText(editValue); }

        /// <summary>Makes an editor that uses a copy of these settings (grids use it for in-place editing).</summary>
        public virtual BaseEdit CreateEditor()
        {
            var edit = CreateEditorCore();
            edit.Properties.Assign(this);
            return edit;
        }
        protected virtual BaseEdit CreateEditorCore() { return new TextEdit(); }

        public virtual void Assign(RepositoryItem item)
        {
            if (item == null) return;
            BeginUpdate();
            Appearance.Assign(item.Appearance); AppearanceDisabled.Assign(item.AppearanceDisabled); AppearanceFocused.Assign(item.AppearanceFocused); AppearanceReadOnly.Assign(item.AppearanceReadOnly);
            ReadOnly = item.ReadOnly; AutoHeight = item.AutoHeight; BorderStyle = item.BorderStyle; NullText = item.NullText; AllowNullInput = item.AllowNullInput;
            DisplayFormat.Assign(item.DisplayFormat); EditFormat.Assign(item.EditFormat); EditValueChangedFiringMode = item.EditValueChangedFiringMode; AllowFocused = item.AllowFocused;
            Name = item.Name; Tag = item.Tag;
            EditValueChanged += item.EditValueChanged; EditValueChanging += item.EditValueChanging; Validating += item.Validating; Click += item.Click;
            DoubleClick += item.DoubleClick; KeyDown += item.KeyDown; KeyUp += item.KeyUp; KeyPress += item.KeyPress; CustomDisplayText += item.CustomDisplayText;
            FormatEditValue += item.FormatEditValue; ParseEditValue += item.ParseEditValue; Enter += item.Enter; Leave += item.Leave;
            EndUpdate();
        }
        public virtual RepositoryItem Clone()
        {
            var r = (RepositoryItem)Activator.CreateInstance(GetType());
            r.Assign(this);
            return r;
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public override string EditorTypeName { get { return "TextEdit"; } }
        public MaskProperties Mask { get; } = new MaskProperties();
        public MaskProperties MaskSettings { get { return Mask; } }
        int maxLength; CharacterCasing casing; char passwordChar;
        public int MaxLength { get { return maxLength; } set { maxLength = value; OnPropertiesChanged(); } }
        public CharacterCasing CharacterCasing { get { return casing; } set { casing = value; OnPropertiesChanged(); } }
        public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnPropertiesChanged(); } }
        public bool UseSystemPasswordChar { get; set; }
        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public bool ValidateOnEnterKey { get; set; }
        public bool HideSelection { get; set; } = true;
        public bool UseReadOnlyAppearance { get; set; } = true;
        public TextEditAutoCompleteMode AutoCompleteMode { get; set; }
        public ContextItemImageOptions ContextImageOptions { get; } = new ContextItemImageOptions();
        public ContextImageAlignment ContextImageAlignment { get; set; }
        public HorzAlignment TextAlignment { get; set; }
        protected override BaseEdit CreateEditorCore() { return new TextEdit(); }
        protected override string GetDisplayTextCore(FormatInfo format, object editValue)
        {
            if (Mask.UseMaskAsDisplayFormat && Mask.MaskType != MaskType.None && !string.IsNullOrEmpty(Mask.EditMask) && editValue is IFormattable f)
            {
                try { return f.ToString(Mask.EditMask, System.Globalization.CultureInfo.CurrentCulture); } catch (FormatException) { }
            }
            return base.GetDisplayTextCore(format, editValue);
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemTextEdit t)
            {
                Mask.Assign(t.Mask); MaxLength = t.MaxLength; CharacterCasing = t.CharacterCasing; PasswordChar = t.PasswordChar; UseSystemPasswordChar = t.UseSystemPasswordChar;
                NullValuePrompt = t.NullValuePrompt; ValidateOnEnterKey = t.ValidateOnEnterKey;
            }
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit() { Buttons.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName { get { return "ButtonEdit"; } }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        TextEditStyles textEditStyle;
        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnPropertiesChanged(); } }
        public BorderStyles ButtonsStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;
        internal void RaiseButtonClick(object sender, EditorButton b) { ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(b)); }
        internal void RaiseButtonPressed(object sender, EditorButton b) { ButtonPressed?.Invoke(sender, new ButtonPressedEventArgs(b)); }
        protected override BaseEdit CreateEditorCore() { return new ButtonEdit(); }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemButtonEdit b)
            {
                Buttons.Clear(); foreach (EditorButton x in b.Buttons) Buttons.Add(x);
                TextEditStyle = b.TextEditStyle; ButtonClick += b.ButtonClick; ButtonPressed += b.ButtonPressed;
            }
        }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public override string EditorTypeName { get { return "PopupBaseEdit"; } }
        public bool PopupSizeable { get; set; } = true;
        public bool ShowPopupCloseButton { get; set; } = true;
        public ShowDropDown ShowDropDown { get; set; } = ShowDropDown.SingleClick;
        public Size PopupFormSize { get; set; }
        public Size PopupFormMinSize { get; set; }
        public bool ImmediatePopup { get; set; }
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public PopupBorderStyles PopupBorderStyle { get; set; }
        public ResizeMode PopupResizeMode { get; set; }
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public event CancelEventHandler QueryPopUp;
        public event CancelEventHandler QueryCloseUp;
        public event EventHandler Popup;
        public event CloseUpEventHandler CloseUp;
        public event ClosedEventHandler Closed;
        internal bool RaiseQueryPopUp(object sender) { var e = new CancelEventArgs(); QueryPopUp?.Invoke(sender, e); return !e.Cancel; }
        internal void RaisePopup(object sender) { Popup?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseCloseUp(object sender, CloseUpEventArgs e) { CloseUp?.Invoke(sender, e); }
        internal void RaiseClosed(object sender, PopupCloseMode mode) { Closed?.Invoke(sender, new ClosedEventArgs(mode)); }
        protected override BaseEdit CreateEditorCore() { return new PopupBaseEdit(); }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemPopupBase p) { QueryPopUp += p.QueryPopUp; Popup += p.Popup; CloseUp += p.CloseUp; Closed += p.Closed; PopupSizeable = p.PopupSizeable; }
        }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        readonly ComboBoxItemCollection items;
        public RepositoryItemComboBox() { items = CreateItemCollection(); items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        protected virtual ComboBoxItemCollection CreateItemCollection() { return new ComboBoxItemCollection(); }
        public override string EditorTypeName { get { return "ComboBoxEdit"; } }
        public ComboBoxItemCollection Items { get { return items; } }
        public bool Sorted { get; set; }
        public int DropDownRows { get; set; } = 7;
        public bool AutoComplete { get; set; } = true;
        public bool CaseSensitiveSearch { get; set; }
        public bool HighlightedItemStyle { get; set; }
        public bool UseCtrlScroll { get; set; }
        public bool CycleOnDblClick { get; set; } = true;
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        public event ProcessNewValueEventHandler ProcessNewValue;
        public event ListBoxDrawItemEventHandler DrawItem;
        internal void RaiseSelectedIndexChanged(object sender) { SelectedIndexChanged?.Invoke(sender, EventArgs.Empty); SelectedValueChanged?.Invoke(sender, EventArgs.Empty); }
        internal bool RaiseProcessNewValue(object sender, ProcessNewValueEventArgs e) { ProcessNewValue?.Invoke(sender, e); return e.Handled; }
        protected override BaseEdit CreateEditorCore() { return new ComboBoxEdit(); }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemComboBox c)
            {
                Items.BeginUpdate(); Items.Clear(); foreach (var i in c.Items) Items.Add(i); Items.EndUpdate();
                Sorted = c.Sorted; SelectedIndexChanged += c.SelectedIndexChanged; ProcessNewValue += c.ProcessNewValue;
            }
        }
    }

    public class RepositoryItemMRUEdit : RepositoryItemComboBox { }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public override string EditorTypeName { get { return "ImageComboBoxEdit"; } }
        protected override ComboBoxItemCollection CreateItemCollection() { return new ImageComboBoxItemCollection(); }
        public new ImageComboBoxItemCollection Items { get { return (ImageComboBoxItemCollection)base.Items; } }
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        protected override BaseEdit CreateEditorCore() { return new ImageComboBoxEdit(); }
        protected override string GetDisplayTextCore(FormatInfo format, object editValue)
        {
            var item = Items.GetItem(editValue);
            return item != null ? item.Description : base.GetDisplayTextCore(format, editValue);
        }
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
    {
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public char SeparatorChar { get; set; } = ',';
        public bool SelectAllItemVisible { get; set; } = true;
        protected override BaseEdit CreateEditorCore() { return new CheckedComboBoxEdit(); }
    }

    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        object dataSource; string displayMember = "", valueMember = "";
        public RepositoryItemLookUpEditBase() { }
        public override string EditorTypeName { get { return "LookUpEditBase"; } }
        public object DataSource { get { return dataSource; } set { dataSource = value; OnPropertiesChanged(); } }
        public string DisplayMember { get { return displayMember; } set { displayMember = value ?? ""; OnPropertiesChanged(); } }
        /// <summary>The member whose value is the editor's value (KeyMember where ValueMember is not set).</summary>
        public string ValueMember { get { return valueMember.Length > 0 ? valueMember : keyMember; } set { valueMember = value ?? ""; OnPropertiesChanged(); } }
        string keyMember = "";
        public string KeyMember { get { return keyMember; } set { keyMember = value ?? ""; OnPropertiesChanged(); } }
        public int PopupWidth { get; set; }
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public bool ShowLines { get; set; } = true;
        public bool ThrowExceptionOnInvalidLookUpEditValueType { get; set; }
        public BestFitMode BestFitMode { get; set; }
        public SearchMode SearchMode { get; set; }
        public PopupFilterMode PopupFilterMode { get; set; }
        public bool CaseSensitiveSearch { get; set; }
        public event ProcessNewValueEventHandler ProcessNewValue;
        internal bool RaiseProcessNewValue(object sender, ProcessNewValueEventArgs e) { ProcessNewValue?.Invoke(sender, e); return e.Handled; }

        /// <summary>The rows of the data source (a list, a DataTable/DataView, a binding source).</summary>
        public IList GetRows()
        {
            object src = dataSource;
            if (src is IListSource ls) src = ls.GetList();
            if (src is IList list) return list;
            if (src is IEnumerable e) return e.Cast<object>().ToList();
            return new object[0];
        }
        public static object GetMemberValue(object row, string member)
        {
            if (row == null) return null;
            if (string.IsNullOrEmpty(member)) return row;
            if (row is System.Data.DataRowView drv) return drv.Row.Table.Columns.Contains(member) ? drv[member] : null;
            if (row is System.Data.DataRow dr) return dr.Table.Columns.Contains(member) ? dr[member] : null;
            object cur = row;
            foreach (var part in member.Split('.'))
            {
                if (cur == null) return null;
                var p = TypeDescriptor.GetProperties(cur).Find(part, false);
                if (p == null) return null;
                cur = p.GetValue(cur);
            }
            return cur;
        }
        public object GetRowByKeyValue(object keyValue)
        {
            if (keyValue == null || keyValue == DBNull.Value) return null;
            foreach (var r in GetRows()) if (RadioGroupItemCollection.ValuesEqual(GetMemberValue(r, ValueMember), keyValue)) return r;
            return null;
        }
        public object GetDisplayValueByKeyValue(object keyValue)
        {
            var r = GetRowByKeyValue(keyValue);
            return r == null ? null : GetMemberValue(r, DisplayMember);
        }
        public object GetKeyValueByDisplayText(string displayText)
        {
            foreach (var r in GetRows()) if (Convert.ToString(GetMemberValue(r, DisplayMember)) == displayText) return GetMemberValue(r, ValueMember);
            return null;
        }
        public object GetKeyValueByDisplayValue(object displayValue) { return GetKeyValueByDisplayText(Convert.ToString(displayValue)); }
        public string GetDisplayTextByKeyValue(object keyValue) { return GetDisplayText(keyValue); }
        protected override string GetDisplayTextCore(FormatInfo format, object editValue)
        {
            var r = GetRowByKeyValue(editValue);
            if (r == null) return dataSource == null ? base.GetDisplayTextCore(format, editValue) : NullText;
            return Convert.ToString(GetMemberValue(r, DisplayMember));
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemLookUpEditBase l) { DataSource = l.DataSource; DisplayMember = l.DisplayMember; ValueMember = l.ValueMember; PopupWidth = l.PopupWidth; ProcessNewValue += l.ProcessNewValue; }
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        public override string EditorTypeName { get { return "LookUpEdit"; } }
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public int DropDownRows { get; set; } = 7;
        public int AutoSearchColumnIndex { get; set; }
        public int SortColumnIndex { get; set; }
        public bool AllowAsyncSelection { get; set; }
        public bool ShowDropDownOnDoubleClick { get; set; }
        public void PopulateColumns()
        {
            Columns.Clear();
            var rows = GetRows();
            PropertyDescriptorCollection props = null;
            if (rows is ITypedList tl) props = tl.GetItemProperties(null);
            else if (rows.Count > 0) props = TypeDescriptor.GetProperties(rows[0]);
            if (props == null) return;
            foreach (PropertyDescriptor p in props) Columns.Add(new LookUpColumnInfo(p.Name, p.DisplayName));
        }
        public void ForceInitialize() { }
        public object GetDataSourceValue(string fieldName, int rowIndex)
        {
            var rows = GetRows();
            return rowIndex >= 0 && rowIndex < rows.Count ? GetMemberValue(rows[rowIndex], fieldName) : null;
        }
        public object GetDataSourceRowByKeyValue(object keyValue) { return GetRowByKeyValue(keyValue); }
        public object GetDataSourceRowByDisplayValue(object displayValue)
        {
            foreach (var r in GetRows()) if (RadioGroupItemCollection.ValuesEqual(GetMemberValue(r, DisplayMember), displayValue)) return r;
            return null;
        }
        public int GetDataSourceRowIndex(string fieldName, object value)
        {
            var rows = GetRows();
            for (int i = 0; i < rows.Count; i++) if (RadioGroupItemCollection.ValuesEqual(GetMemberValue(rows[i], fieldName), value)) return i;
            return -1;
        }
        protected override BaseEdit CreateEditorCore() { return new LookUpEdit(); }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemLookUpEdit l) { Columns.Clear(); foreach (LookUpColumnInfo c in l.Columns) Columns.Add(c); }
        }
    }

    /// <summary>Settings of a lookup whose popup is a grid view; the view (PopupView) is kept as the object given.</summary>
    public class RepositoryItemGridLookUpEditBase : RepositoryItemLookUpEditBase
    {
        public object PopupView { get; set; }
        public object View { get { return PopupView; } set { PopupView = value; } }
        public bool AutoComplete { get; set; }
        public string PopupFilterModeText { get; set; }
        protected override BaseEdit CreateEditorCore() { return new GridLookUpEdit(); }
        public override void Assign(RepositoryItem item) { base.Assign(item); if (item is RepositoryItemGridLookUpEditBase g) PopupView = g.PopupView; }
    }
    public class RepositoryItemGridLookUpEdit : RepositoryItemGridLookUpEditBase { public override string EditorTypeName { get { return "GridLookUpEdit"; } } }
    public class RepositoryItemSearchLookUpEdit : RepositoryItemGridLookUpEditBase
    {
        public override string EditorTypeName { get { return "SearchLookUpEdit"; } }
        public bool ShowClearButton { get; set; } = true;
        public bool ShowAddNewButton { get; set; }
        protected override BaseEdit CreateEditorCore() { return new SearchLookUpEdit(); }
    }

    public enum VistaCalendarViewStyle { Default, MonthView, YearView, YearsGroupView, CenturyView }
    public enum CalendarView { Default, Classic, Vista, TouchUI, Fluent }
    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemDateEdit() { MinValue = DateTime.MinValue; MaxValue = DateTime.MinValue; }
        public override string EditorTypeName { get { return "DateEdit"; } }
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public RepositoryItemTimeEdit VistaTimeProperties { get { return CalendarTimeProperties; } }
        public CalendarView CalendarView { get; set; }
        public DefaultBoolean VistaDisplayMode { get; set; }
        public DefaultBoolean VistaEditTime { get; set; }
        public DefaultBoolean CalendarTimeEditing { get; set; }
        public VistaCalendarViewStyle VistaCalendarViewStyle { get; set; }
        public DateTime MinValue { get; set; }
        public DateTime MaxValue { get; set; }
        public bool ShowClear { get; set; } = true;
        public bool ShowToday { get; set; } = true;
        public bool ShowWeekNumbers { get; set; }
        public DayOfWeek FirstDayOfWeek { get; set; } = DayOfWeek.Monday;
        public DateTime NullDate { get; set; } = DateTime.MinValue;
        protected override BaseEdit CreateEditorCore() { return new DateEdit(); }
        protected override string GetDisplayTextCore(FormatInfo format, object editValue)
        {
            if (editValue is DateTime d && (format == null || format.IsEmpty)) return d.ToShortDateString();
            return base.GetDisplayTextCore(format, editValue);
        }
        public override void Assign(RepositoryItem item) { base.Assign(item); if (item is RepositoryItemDateEdit d) { MinValue = d.MinValue; MaxValue = d.MaxValue; } }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName { get { return "TimeEdit"; } }
        public bool ShowCloseButton { get; set; }
        public TimeEditStyle TimeEditStyle { get; set; }
        protected override BaseEdit CreateEditorCore() { return new TimeEdit(); }
    }
    public enum TimeEditStyle { SpinButtons, TouchUI }
    public class RepositoryItemTimeSpanEdit : RepositoryItemTimeEdit { }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName { get { return "SpinEdit"; } }
        decimal min, max; 
        public decimal MinValue { get { return min; } set { min = value; OnPropertiesChanged(); } }
        public decimal MaxValue { get { return max; } set { max = value; OnPropertiesChanged(); } }
        public decimal Increment { get; set; } = 1;
        public bool IsFloatValue { get; set; } = true;
        public SpinStyles SpinStyle { get; set; }
        protected override BaseEdit CreateEditorCore() { return new SpinEdit(); }
        public override void Assign(RepositoryItem item) { base.Assign(item); if (item is RepositoryItemSpinEdit s) { MinValue = s.MinValue; MaxValue = s.MaxValue; Increment = s.Increment; IsFloatValue = s.IsFloatValue; } }
    }

    public class RepositoryItemCalcEdit : RepositoryItemPopupBase
    {
        public RepositoryItemCalcEdit() { }
        public override string EditorTypeName { get { return "CalcEdit"; } }
        public int Precision { get; set; } = 6;
        public bool ShowCloseButton { get; set; }
        protected override BaseEdit CreateEditorCore() { return new CalcEdit(); }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public override string EditorTypeName { get { return "MemoEdit"; } }
        public bool WordWrap { get; set; } = true;
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool AcceptsTab { get; set; }
        public bool AcceptsReturn { get; set; } = true;
        public int LinesCount { get; set; }
        protected override BaseEdit CreateEditorCore() { return new MemoEdit(); }
    }
    public class RepositoryItemMemoExEdit : RepositoryItemPopupBase
    {
        public RepositoryItemMemoExEdit() { }
        public override string EditorTypeName { get { return "MemoExEdit"; } }
        public bool ShowIcon { get; set; } = true;
        public bool WordWrap { get; set; } = true;
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        protected override BaseEdit CreateEditorCore() { return new MemoExEdit(); }
    }

    public enum NullStyle { Unchecked, Inactive, Grayed }
    public enum GlyphAlignment { Default, Near, Center, Far }
    public class BaseRepositoryItemCheckEdit : RepositoryItem
    {
        string caption = "";
        public override string EditorTypeName { get { return "CheckEdit"; } }
        public string Caption { get { return caption; } set { caption = value ?? ""; OnPropertiesChanged(); } }
        public CheckStyles CheckStyle { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public HorzAlignment GlyphVAlignment { get; set; }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; } = null;
        public bool AllowGrayed { get; set; }
        public NullStyle NullStyle { get; set; }
        public int RadioGroupIndex { get; set; } = -1;
        public bool FullFocusRect { get; set; }
        public DevExpress.Utils.ImageOptions ImageOptions { get; } = new DevExpress.Utils.ImageOptions();
        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;
        internal void RaiseCheckedChanged(object sender) { CheckedChanged?.Invoke(sender, EventArgs.Empty); CheckStateChanged?.Invoke(sender, EventArgs.Empty); }
        /// <summary>The check state a value stands for.</summary>
        public CheckState GetCheckState(object value)
        {
            if (RadioGroupItemCollection.ValuesEqual(ValueChecked, value)) return CheckState.Checked;
            if (AllowGrayed && (value == null || value == DBNull.Value || RadioGroupItemCollection.ValuesEqual(ValueGrayed, value))) return CheckState.Indeterminate;
            return CheckState.Unchecked;
        }
        public object GetValueByCheckState(CheckState state) { return state == CheckState.Checked ? ValueChecked : state == CheckState.Indeterminate ? ValueGrayed : ValueUnchecked; }
        protected override string GetDisplayTextCore(FormatInfo format, object editValue) { return GetCheckState(editValue) == CheckState.Checked ? "True" : "False"; }
        protected override BaseEdit CreateEditorCore() { return new CheckEdit(); }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is BaseRepositoryItemCheckEdit c) { Caption = c.Caption; CheckStyle = c.CheckStyle; ValueChecked = c.ValueChecked; ValueUnchecked = c.ValueUnchecked; ValueGrayed = c.ValueGrayed; AllowGrayed = c.AllowGrayed; CheckedChanged += c.CheckedChanged; CheckStateChanged += c.CheckStateChanged; }
        }
    }
    public class RepositoryItemCheckEdit : BaseRepositoryItemCheckEdit { public bool AutoWidth { get; set; } }
    public class RepositoryItemToggleSwitch : BaseRepositoryItemCheckEdit { public string OnText { get; set; } public string OffText { get; set; } }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup() { Items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName { get { return "RadioGroup"; } }
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        int columns;
        public int Columns { get { return columns; } set { columns = value; OnPropertiesChanged(); } }
        public bool EnableFocusRect { get; set; }
        public bool AllowAsyncSelection { get; set; }
        public RadioGroupItemsLayout ItemsLayout { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public event EventHandler SelectedIndexChanged;
        internal void RaiseSelectedIndexChanged(object sender) { SelectedIndexChanged?.Invoke(sender, EventArgs.Empty); }
        protected override string GetDisplayTextCore(FormatInfo format, object editValue)
        {
            int i = Items.GetItemIndexByValue(editValue);
            return i >= 0 ? Items[i].Description : base.GetDisplayTextCore(format, editValue);
        }
        protected override BaseEdit CreateEditorCore() { return new RadioGroup(); }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemRadioGroup r) { Items.Clear(); foreach (RadioGroupItem i in r.Items) Items.Add(i); Columns = r.Columns; SelectedIndexChanged += r.SelectedIndexChanged; }
        }
    }
    public enum RadioGroupItemsLayout { Default, Column, Flow }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public override string EditorTypeName { get { return "PictureEdit"; } }
        PictureSizeMode sizeMode;
        public PictureSizeMode SizeMode { get { return sizeMode; } set { sizeMode = value; OnPropertiesChanged(); } }
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
        public bool ShowMenu { get; set; } = true;
        public DefaultBoolean ShowZoomSubMenu { get; set; }
        public ContentAlignment PictureAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public int PictureStoreMode { get; set; }
        public DefaultBoolean ShowEditMenuItem { get; set; }
        protected override BaseEdit CreateEditorCore() { return new PictureEdit(); }
        protected override string GetDisplayTextCore(FormatInfo format, object editValue) { return ""; }
    }
    public class RepositoryItemImageEdit : RepositoryItemPopupBase
    {
        public PictureSizeMode SizeMode { get; set; }
        public bool ShowIcon { get; set; } = true;
        protected override BaseEdit CreateEditorCore() { return new ImageEdit(); }
        protected override string GetDisplayTextCore(FormatInfo format, object editValue) { return ""; }
    }

    public class RepositoryItemBaseProgressBar : RepositoryItem
    {
        public bool ShowTitle { get; set; }
        public bool PercentView { get; set; } = true;
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public DevExpress.XtraEditors.Drawing.ProgressViewStyle ProgressViewStyle { get; set; }
        public DevExpress.XtraEditors.Controls.ProgressKind ProgressKind { get; set; }
    }
    public class RepositoryItemProgressBar : RepositoryItemBaseProgressBar
    {
        public override string EditorTypeName { get { return "ProgressBarControl"; } }
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int Step { get; set; } = 10;
        protected override BaseEdit CreateEditorCore() { return new ProgressBarControl(); }
    }
    public class RepositoryItemMarqueeProgressBar : RepositoryItemBaseProgressBar
    {
        public override string EditorTypeName { get { return "MarqueeProgressBarControl"; } }
        public int MarqueeAnimationSpeed { get; set; } = 100;
        public bool Stopped { get; set; }
        protected override BaseEdit CreateEditorCore() { return new MarqueeProgressBarControl(); }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName { get { return "HyperLinkEdit"; } }
        public string Caption { get; set; }
        public bool SingleClick { get; set; }
        public Color LinkColor { get; set; } = Color.Blue;
        public event OpenLinkEventHandler OpenLink;
        internal void RaiseOpenLink(object sender, OpenLinkEventArgs e) { OpenLink?.Invoke(sender, e); }
        protected override BaseEdit CreateEditorCore() { return new HyperLinkEdit(); }
    }

    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public RepositoryItemColorEdit() { }
        public override string EditorTypeName { get { return "ColorEdit"; } }
        public bool StoreColorAsInteger { get; set; }
        public bool ShowSystemColors { get; set; } = true;
        public bool ShowWebColors { get; set; } = true;
        public bool ShowCustomColors { get; set; } = true;
        public ColorText ColorText { get; set; }
        protected override BaseEdit CreateEditorCore() { return new ColorEdit(); }
        protected override string GetDisplayTextCore(FormatInfo format, object editValue)
        {
            if (editValue is Color c) return c.IsNamedColor ? c.Name : $"{c.R}, {c.G}, {c.B}";
            if (editValue is int i) { var col = Color.FromArgb(i); return $"{col.R}, {col.G}, {col.B}"; }
            return base.GetDisplayTextCore(format, editValue);
        }
    }
    public enum ColorText { Integer, Native }
    public class RepositoryItemColorPickEdit : RepositoryItemColorEdit { }

    /// <summary>The repository items of a container control (a grid's in-place editors).</summary>
    public class RepositoryItemCollection : CollectionBase
    {
        public RepositoryItem this[int index] { get { return (RepositoryItem)List[index]; } }
        public RepositoryItem this[string name] { get { return this.Cast<RepositoryItem>().FirstOrDefault(r => r.Name == name); } }
        public int Add(RepositoryItem item) { return List.Contains(item) ? List.IndexOf(item) : List.Add(item); }
        public RepositoryItem Add(string editorTypeName)
        {
            var t = typeof(RepositoryItem).Assembly.GetTypes().FirstOrDefault(x => typeof(RepositoryItem).IsAssignableFrom(x) && !x.IsAbstract && x.Name == "RepositoryItem" + editorTypeName.Replace("Edit", "Edit"));
            var r = t != null ? (RepositoryItem)Activator.CreateInstance(t) : new RepositoryItemTextEdit();
            Add(r); return r;
        }
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) Add(i); }
        public void Remove(RepositoryItem item) { List.Remove(item); }
        public bool Contains(RepositoryItem item) { return List.Contains(item); }
        public int IndexOf(RepositoryItem item) { return List.IndexOf(item); }
    }

    public class PersistentRepository : Component
    {
        public PersistentRepository() { }
        public PersistentRepository(IContainer container) { container?.Add(this); }
        public RepositoryItemCollection Items { get; } = new RepositoryItemCollection();
    }

    public class EditorsRepositoryBase
    {
        public RepositoryItemCollection Items { get; } = new RepositoryItemCollection();
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    public enum ProgressViewStyle { Default, Solid, Broken }
}
namespace DevExpress.XtraEditors.Controls
{
    public enum ProgressKind { Horizontal, Vertical }
}
