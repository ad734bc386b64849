// Stand-in for the DevExpress.XtraEditors editors (ComboBoxEdit, LookUpEdit, DateEdit, SpinEdit, CheckEdit,
// RadioGroup, MemoEdit, PictureEdit, ProgressBarControl, ...): each shows and edits its value through the matching
// Windows Forms control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A text editor with a drop-down list of items, on a ComboBox.</summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
        protected override bool HasOwnDropDownButton { get { return true; } }
        protected ComboBox Combo { get { return (ComboBox)Inner; } }
        protected override Control CreateInnerControl()
        {
            var c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, IntegralHeight = false };
            c.TextChanged += (s, e) => { if (c.DropDownStyle != ComboBoxStyle.DropDownList) OnInnerTextChanged(); };
            c.SelectedIndexChanged += (s, e) => OnInnerSelectedIndexChanged();
            c.DropDown += (s, e) => { if (!IsPopupOpen) ShowPopup(); };
            c.DropDownClosed += (s, e) => ClosePopup();
            return c;
        }
        protected virtual void OnInnerSelectedIndexChanged()
        {
            if (updating) return;
            var i = Combo.SelectedIndex;
            TakeValueFromInner(i >= 0 ? ItemValue(Combo.Items[i]) : null);
            Properties.RaiseSelectedIndexChanged(this);
        }
        protected override void OnInnerTextChanged()
        {
            if (updating || Combo.SelectedIndex >= 0 && Combo.Text == Convert.ToString(Combo.Items[Combo.SelectedIndex])) return;
            base.OnInnerTextChanged();
        }
        protected virtual object ItemValue(object item) { return item is ComboBoxItem ci && !(ci is ImageComboBoxItem) ? ci.Value : item; }
        protected virtual IEnumerable ListItems { get { return Properties.Items; } }
        protected void FillItems()
        {
            bool u = updating; updating = true;
            try
            {
                Combo.BeginUpdate();
                Combo.Items.Clear();
                foreach (var i in ListItems) Combo.Items.Add(i);
                Combo.Sorted = Properties.Sorted;
                Combo.EndUpdate();
            }
            finally { updating = u; }
        }
        protected override void ApplyProperties()
        {
            FillItems();
            Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard && !Properties.ReadOnly ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            Combo.Enabled = !Properties.ReadOnly || Enabled;
            Combo.MaxDropDownItems = Math.Max(1, Properties.DropDownRows);
            base.ApplyProperties();
        }
        protected override void ShowPopupCore() { if (!Combo.DroppedDown) Combo.DroppedDown = true; }
        protected override void ClosePopupCore() { if (Combo.DroppedDown) Combo.DroppedDown = false; }
        protected virtual int FindIndex(object value)
        {
            for (int i = 0; i < Combo.Items.Count; i++) if (RadioGroupItemCollection.ValuesEqual(ItemValue(Combo.Items[i]), value)) return i;
            return -1;
        }
        protected override void UpdateInner(object value)
        {
            int i = FindIndex(value);
            if (i >= 0) { Combo.SelectedIndex = i; return; }
            Combo.SelectedIndex = -1;
            if (Combo.DropDownStyle != ComboBoxStyle.DropDownList) Combo.Text = GetEditText(value);
        }
        public int SelectedIndex
        {
            get { return FindIndex(EditValue); }
            set { int old = SelectedIndex; var items = ListItems.Cast<object>().ToList(); EditValue = value >= 0 && value < items.Count ? ItemValue(items[value]) : null; RaiseIndexChangedFrom(old); }
        }
        public object SelectedItem
        {
            get { int i = SelectedIndex; return i >= 0 ? ListItems.Cast<object>().ElementAt(i) : null; }
            set { int old = SelectedIndex; EditValue = value == null ? null : ItemValue(value); RaiseIndexChangedFrom(old); }
        }
        // As in WinForms, an index set from code raises SelectedIndexChanged (the inner combo's own event is muted while the value is pushed in).
        void RaiseIndexChangedFrom(int old) { if (SelectedIndex != old) Properties.RaiseSelectedIndexChanged(this); }
        public override string Text { get { return Combo.Text; } set { if (!updating) EditValue = value; } }
        public event EventHandler SelectedIndexChanged { add { Properties.SelectedIndexChanged += value; } remove { Properties.SelectedIndexChanged -= value; } }
        public event EventHandler SelectedValueChanged { add { Properties.SelectedValueChanged += value; } remove { Properties.SelectedValueChanged -= value; } }
        protected override void OnCreateControl() { base.OnCreateControl(); }
    }

    public class MRUEdit : ComboBoxEdit { }

    /// <summary>A combo box whose items pair a description with a value; EditValue is the item's value.</summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemImageComboBox(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)base.Properties; } }
        protected override object ItemValue(object item) { return item is ImageComboBoxItem i ? i.Value : item; }
        protected override void ApplyProperties() { if (Properties.TextEditStyle != TextEditStyles.DisableTextEditor) Properties.TextEditStyle = TextEditStyles.DisableTextEditor; base.ApplyProperties(); }
        public object Value { get { return EditValue; } set { EditValue = value; } }
        public new ImageComboBoxItem SelectedItem { get { return Properties.Items.GetItem(EditValue); } set { EditValue = value?.Value; } }
    }

    /// <summary>A list of checkable items shown in a drop-down menu; EditValue is the checked values joined by the separator.</summary>
    public class CheckedComboBoxEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { var r = new RepositoryItemCheckedComboBoxEdit(); r.Buttons.Add(new EditorButton(ButtonPredefines.Combo)); r.TextEditStyle = TextEditStyles.DisableTextEditor; return r; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCheckedComboBoxEdit Properties { get { return (RepositoryItemCheckedComboBoxEdit)base.Properties; } }
        ContextMenuStrip menu;
        IEnumerable<CheckedListBoxItem> Items()
        {
            if (Properties.DataSource != null)
            {
                var tmp = new RepositoryItemLookUpEditBase { DataSource = Properties.DataSource, DisplayMember = Properties.DisplayMember, ValueMember = Properties.ValueMember };
                foreach (var r in tmp.GetRows()) yield return new CheckedListBoxItem(RepositoryItemLookUpEditBase.GetMemberValue(r, Properties.ValueMember), Convert.ToString(RepositoryItemLookUpEditBase.GetMemberValue(r, Properties.DisplayMember)));
            }
            foreach (CheckedListBoxItem i in Properties.Items) yield return i;
        }
        HashSet<string> CheckedSet()
        {
            var s = Convert.ToString(EditValue) ?? "";
            return new HashSet<string>(s.Split(Properties.SeparatorChar).Select(x => x.Trim()).Where(x => x.Length > 0));
        }
        protected override void ShowPopupCore()
        {
            menu?.Dispose();
            menu = new ContextMenuStrip();
            var set = CheckedSet();
            foreach (var i in Items())
            {
                var item = i;
                var mi = new ToolStripMenuItem(item.ToString()) { CheckOnClick = true, Checked = set.Contains(Convert.ToString(item.Value)) || item.CheckState == CheckState.Checked };
                mi.CheckedChanged += (s, e) => { item.CheckState = mi.Checked ? CheckState.Checked : CheckState.Unchecked; SetCheckedFromMenu(); };
                menu.Items.Add(mi);
            }
            menu.Closed += (s, e) => ClosePopup();
            menu.Show(this, new Point(0, Height));
        }
        void SetCheckedFromMenu()
        {
            var values = new List<string>();
            int n = 0;
            foreach (var i in Items()) { if (n < menu.Items.Count && ((ToolStripMenuItem)menu.Items[n]).Checked) values.Add(Convert.ToString(i.Value)); n++; }
            EditValue = string.Join(Properties.SeparatorChar + " ", values);
        }
        protected override void ClosePopupCore() { menu?.Close(); }
        public void SetEditValue(object value) { EditValue = value; }
        public void CheckAll() { EditValue = string.Join(Properties.SeparatorChar + " ", Items().Select(i => Convert.ToString(i.Value))); }
    }

    /// <summary>A drop-down list of the rows of a data source: shows DisplayMember, EditValue is ValueMember.</summary>
    public class LookUpEditBase : PopupBaseEdit
    {
        protected class LookUpRow
        {
            public LookUpRow(object row, object key, string text) { Row = row; Key = key; Text = text; }
            public object Row { get; }
            public object Key { get; }
            public string Text { get; }
            public override string ToString() { return Text; }
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemLookUpEditBase(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemLookUpEditBase Properties { get { return (RepositoryItemLookUpEditBase)base.Properties; } }
        protected override bool HasOwnDropDownButton { get { return true; } }
        protected ComboBox Combo { get { return (ComboBox)Inner; } }
        protected override Control CreateInnerControl()
        {
            var c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, IntegralHeight = false };
            c.SelectedIndexChanged += (s, e) =>
            {
                if (updating) return;
                TakeValueFromInner(c.SelectedItem is LookUpRow r ? r.Key : null);
            };
            c.DropDown += (s, e) => { if (!IsPopupOpen) ShowPopup(); };
            c.DropDownClosed += (s, e) => ClosePopup();
            c.KeyDown += (s, e) => { if (e.KeyCode == Keys.Delete && e.Control && !Properties.ReadOnly) { EditValue = null; e.Handled = true; } };
            return c;
        }
        protected virtual string RowText(object row) { return Convert.ToString(RepositoryItemLookUpEditBase.GetMemberValue(row, Properties.DisplayMember)); }
        protected void FillRows()
        {
            bool u = updating; updating = true;
            try
            {
                Combo.BeginUpdate();
                Combo.Items.Clear();
                foreach (var r in Properties.GetRows()) Combo.Items.Add(new LookUpRow(r, RepositoryItemLookUpEditBase.GetMemberValue(r, Properties.ValueMember), RowText(r)));
                Combo.EndUpdate();
            }
            finally { updating = u; }
        }
        protected override void ApplyProperties()
        {
            FillRows();
            Combo.Enabled = !Properties.ReadOnly;
            if (Properties.PopupWidth > 0) Combo.DropDownWidth = Math.Max(Width, Properties.PopupWidth);
            base.ApplyProperties();
        }
        protected override void UpdateInner(object value)
        {
            for (int i = 0; i < Combo.Items.Count; i++)
                if (RadioGroupItemCollection.ValuesEqual(((LookUpRow)Combo.Items[i]).Key, value)) { Combo.SelectedIndex = i; return; }
            Combo.SelectedIndex = -1;
        }
        protected override void ShowPopupCore()
        {
            FillRows();
            SyncInnerFromValue();
            if (!Combo.DroppedDown) Combo.DroppedDown = true;
        }
        protected override void ClosePopupCore() { if (Combo.DroppedDown) Combo.DroppedDown = false; }
        public override string Text { get { return Properties.GetDisplayText(EditValue); } set { if (!updating) EditValue = Properties.GetKeyValueByDisplayText(value); } }
        /// <summary>The data source row of the current value.</summary>
        public object GetSelectedDataRow() { return Properties.GetRowByKeyValue(EditValue); }
        public object GetColumnValue(string fieldName) { return RepositoryItemLookUpEditBase.GetMemberValue(GetSelectedDataRow(), fieldName); }
        public int ItemIndex
        {
            get { var rows = Properties.GetRows(); var r = GetSelectedDataRow(); return r == null ? -1 : rows.IndexOf(r); }
            set { var rows = Properties.GetRows(); EditValue = value >= 0 && value < rows.Count ? RepositoryItemLookUpEditBase.GetMemberValue(rows[value], Properties.ValueMember) : null; }
        }
        public void RefreshDataSource() { ApplyProperties(); }
        public event ProcessNewValueEventHandler ProcessNewValue { add { Properties.ProcessNewValue += value; } remove { Properties.ProcessNewValue -= value; } }
    }

    public class LookUpEdit : LookUpEditBase
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemLookUpEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }
        /// <summary>Shows the visible columns of a row side by side when there is more than one; else the display member.</summary>
        protected override string RowText(object row)
        {
            var cols = Properties.Columns.Cast<LookUpColumnInfo>().Where(c => c.Visible).ToList();
            if (cols.Count <= 1) return base.RowText(row);
            var display = cols.FirstOrDefault(c => c.FieldName == Properties.DisplayMember);
            var parts = new List<string>();
            if (display != null) parts.Add(display.GetDisplayText(RepositoryItemLookUpEditBase.GetMemberValue(row, display.FieldName)));
            foreach (var c in cols) if (c != display) parts.Add(c.GetDisplayText(RepositoryItemLookUpEditBase.GetMemberValue(row, c.FieldName)));
            return string.Join("  |  ", parts);
        }
    }

    /// <summary>A lookup whose popup in DevExpress is a grid view; here it lists the rows like LookUpEdit.</summary>
    public class GridLookUpEditBase : LookUpEditBase
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemGridLookUpEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemGridLookUpEditBase Properties { get { return (RepositoryItemGridLookUpEditBase)base.Properties; } }
    }
    public class GridLookUpEdit : GridLookUpEditBase
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemGridLookUpEdit Properties { get { return (RepositoryItemGridLookUpEdit)base.Properties; } }
    }
    public class SearchLookUpEdit : GridLookUpEditBase
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSearchLookUpEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemSearchLookUpEdit Properties { get { return (RepositoryItemSearchLookUpEdit)base.Properties; } }
        protected override Control CreateInnerControl()
        {
            var c = (ComboBox)base.CreateInnerControl();
            c.DropDownStyle = ComboBoxStyle.DropDown;
            c.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            c.AutoCompleteSource = AutoCompleteSource.ListItems;
            return c;
        }
    }

    /// <summary>A date editor on a DateTimePicker; an unchecked box means no date (null).</summary>
    public class DateEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemDateEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }
        protected override bool HasOwnDropDownButton { get { return true; } }
        protected DateTimePicker Picker { get { return (DateTimePicker)Inner; } }
        protected override Control CreateInnerControl()
        {
            var p = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };
            p.ValueChanged += (s, e) => { if (!updating) TakeValueFromInner(p.ShowCheckBox && !p.Checked ? null : (object)p.Value); };
            p.DropDown += (s, e) => { if (!IsPopupOpen) ShowPopup(); };
            p.CloseUp += (s, e) => ClosePopup();
            return p;
        }
        protected override void ApplyProperties()
        {
            var mask = Properties.Mask.EditMask;
            var fmt = !string.IsNullOrEmpty(mask) && Properties.Mask.MaskType != MaskType.None ? mask : Properties.DisplayFormat.FormatString;
            if (!string.IsNullOrEmpty(fmt) && fmt.Length > 1) { Picker.Format = DateTimePickerFormat.Custom; Picker.CustomFormat = fmt; }
            else if (fmt == "g" || fmt == "G") { Picker.Format = DateTimePickerFormat.Custom; Picker.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern; }
            else Picker.Format = DateTimePickerFormat.Short;
            Picker.ShowCheckBox = Properties.AllowNullInput != DefaultBoolean.False;
            Picker.Enabled = !Properties.ReadOnly;
            if (Properties.MinValue > DateTimePicker.MinimumDateTime) Picker.MinDate = Properties.MinValue;
            if (Properties.MaxValue > Properties.MinValue && Properties.MaxValue < DateTimePicker.MaximumDateTime) Picker.MaxDate = Properties.MaxValue;
            base.ApplyProperties();
        }
        protected override void UpdateInner(object value)
        {
            if (value is DateTime d && d >= Picker.MinDate && d <= Picker.MaxDate) { Picker.Value = d; Picker.Checked = true; }
            else if (value is string s && DateTime.TryParse(s, out var ds) && ds >= Picker.MinDate && ds <= Picker.MaxDate) { Picker.Value = ds; Picker.Checked = true; }
            else { Picker.Checked = false; }
        }
        public DateTime DateTime
        {
            get { var v = EditValue; if (v is DateTime d) return d; if (v != null && DateTime.TryParse(Convert.ToString(v), out var p)) return p; return DateTime.MinValue; }
            set { EditValue = value == DateTime.MinValue && Properties.AllowNullInput != DefaultBoolean.False ? (object)null : value; }
        }
        public override string Text { get { return EditValue == null ? "" : Picker.Text; } set { if (!updating) EditValue = DateTime.TryParse(value, out var d) ? (object)d : null; } }
        public event EventHandler DateTimeChanged { add { Properties.EditValueChanged += value; } remove { Properties.EditValueChanged -= value; } }
    }

    /// <summary>A time editor on a DateTimePicker with up/down buttons.</summary>
    public class TimeEdit : BaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTimeEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTimeEdit Properties { get { return (RepositoryItemTimeEdit)base.Properties; } }
        DateTimePicker Picker { get { return (DateTimePicker)Inner; } }
        protected override Control CreateInnerControl()
        {
            var p = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true };
            p.ValueChanged += (s, e) => TakeValueFromInner(p.Value);
            return p;
        }
        protected override void ApplyProperties()
        {
            var fmt = Properties.Mask.EditMask;
            if (!string.IsNullOrEmpty(fmt) && fmt.Length > 1) { Picker.Format = DateTimePickerFormat.Custom; Picker.CustomFormat = fmt; }
            Picker.Enabled = !Properties.ReadOnly;
            base.ApplyProperties();
        }
        protected override void UpdateInner(object value)
        {
            if (value is DateTime d) Picker.Value = d;
            else if (value is TimeSpan t) Picker.Value = DateTime.Today + t;
        }
        public DateTime Time { get { return EditValue is DateTime d ? d : EditValue is TimeSpan t ? DateTime.Today + t : DateTime.MinValue; } set { EditValue = value; } }
    }
    public class TimeSpanEdit : TimeEdit
    {
        public TimeSpan TimeSpan { get { return EditValue is TimeSpan t ? t : EditValue is DateTime d ? d.TimeOfDay : TimeSpan.Zero; } set { EditValue = value; } }
    }

    /// <summary>A number editor on a NumericUpDown; EditValue and Value are decimals.</summary>
    public class SpinEdit : BaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSpinEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }
        NumericUpDown Spin { get { return (NumericUpDown)Inner; } }
        public SpinEdit() { base.EditValue = 0m; }
        protected override Control CreateInnerControl()
        {
            var n = new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue, DecimalPlaces = 2, ThousandsSeparator = false };
            n.ValueChanged += (s, e) => TakeValueFromInner(n.Value);
            n.TextChanged += (s, e) => { if (!updating && decimal.TryParse(n.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out var d)) TakeValueFromInner(d); };
            return n;
        }
        static int DecimalsOf(string mask)
        {
            if (string.IsNullOrEmpty(mask)) return -1;
            var m = mask.Trim();
            if (m.Length >= 1 && "nNfFcCpP".IndexOf(m[0]) >= 0) return m.Length > 1 && int.TryParse(m.Substring(1), out var k) ? k : 2;
            if (m.Length >= 1 && "dD".IndexOf(m[0]) >= 0) return 0;
            int dot = m.IndexOf('.');
            return dot < 0 ? 0 : m.Substring(dot + 1).TakeWhile(ch => ch == '0' || ch == '#').Count();
        }
        protected override void ApplyProperties()
        {
            var p = Properties;
            bool limited = p.MinValue != 0 || p.MaxValue != 0;
            Spin.Minimum = limited ? p.MinValue : -1000000000000m;
            Spin.Maximum = limited ? Math.Max(p.MinValue, p.MaxValue) : 1000000000000m;
            Spin.Increment = p.Increment <= 0 ? 1 : p.Increment;
            int dec = DecimalsOf(p.Mask.EditMask);
            if (dec < 0) dec = DecimalsOf(p.DisplayFormat.FormatString);
            Spin.DecimalPlaces = p.IsFloatValue ? (dec < 0 ? 2 : Math.Min(dec, 10)) : 0;
            Spin.ReadOnly = p.ReadOnly;
            Spin.Increment = p.Increment;
            base.ApplyProperties();
        }
        protected override void UpdateInner(object value)
        {
            decimal d = 0;
            if (value != null && value != DBNull.Value) try { d = Convert.ToDecimal(value, CultureInfo.CurrentCulture); } catch (FormatException) { } catch (InvalidCastException) { }
            d = Math.Max(Spin.Minimum, Math.Min(Spin.Maximum, d));
            Spin.Value = d;
        }
        public decimal Value
        {
            get { var v = EditValue; if (v == null || v == DBNull.Value) return 0; try { return Convert.ToDecimal(v, CultureInfo.CurrentCulture); } catch (FormatException) { return 0; } }
            set { EditValue = value; }
        }
        public override string Text { get { return Spin.Text; } set { if (!updating && decimal.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out var d)) EditValue = d; } }
        public event EventHandler ValueChanged { add { Properties.EditValueChanged += value; } remove { Properties.EditValueChanged -= value; } }
    }

    /// <summary>A number editor (the calculator pop-up of DevExpress is left out): typed text is read as a decimal.</summary>
    public class CalcEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCalcEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCalcEdit Properties { get { return (RepositoryItemCalcEdit)base.Properties; } }
        public CalcEdit() { base.EditValue = 0m; }
        protected override bool HasOwnDropDownButton { get { return true; } }
        protected override void OnInnerTextChanged()
        {
            if (updating) return;
            var t = Inner.Text;
            if (string.IsNullOrWhiteSpace(t)) { TakeValueFromInner(null); return; }
            var v = ParseText(t, MaskType.Numeric, typeof(decimal));
            if (v is decimal) TakeValueFromInner(v);
        }
        public decimal Value
        {
            get { var v = EditValue; if (v == null || v == DBNull.Value) return 0; try { return Convert.ToDecimal(v, CultureInfo.CurrentCulture); } catch (FormatException) { return 0; } }
            set { EditValue = value; }
        }
        protected override void OnButtonClicked(EditorButton button) { }
        public event EventHandler ValueChanged { add { Properties.EditValueChanged += value; } remove { Properties.EditValueChanged -= value; } }
    }

    /// <summary>A multi-line text editor.</summary>
    public class MemoEdit : TextEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
        protected override Control CreateInnerControl()
        {
            var t = (TextBox)base.CreateInnerControl();
            t.Multiline = true; t.AcceptsReturn = true; t.ScrollBars = System.Windows.Forms.ScrollBars.Vertical; t.WordWrap = true;
            return t;
        }
        protected override Size DefaultEditorSize { get { return new Size(100, 96); } }
        protected override void ApplyProperties()
        {
            TextBox.WordWrap = Properties.WordWrap; TextBox.ScrollBars = Properties.ScrollBars; TextBox.AcceptsTab = Properties.AcceptsTab; TextBox.AcceptsReturn = Properties.AcceptsReturn;
            base.ApplyProperties();
        }
        public string[] Lines { get { return TextBox.Lines; } set { EditValue = string.Join(Environment.NewLine, value ?? new string[0]); } }
        public void ScrollToCaret() { TextBox.ScrollToCaret(); }
    }

    /// <summary>A text editor whose drop-down (a bigger memo) is left out: it edits the text in place.</summary>
    public class MemoExEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoExEdit(); }
        public MemoExEdit() { Inner.DoubleClick += (s, e) => OnButtonClicked(null); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMemoExEdit Properties { get { return (RepositoryItemMemoExEdit)base.Properties; } }
        protected override void OnButtonClicked(EditorButton button)
        {
            using (var f = new Form { Text = "", Size = new Size(400, 300), StartPosition = FormStartPosition.CenterParent })
            {
                var t = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = System.Windows.Forms.ScrollBars.Vertical, Text = Convert.ToString(EditValue), ReadOnly = Properties.ReadOnly };
                f.Controls.Add(t);
                f.FormClosing += (s, e) => { if (!Properties.ReadOnly) EditValue = t.Text; };
                f.ShowDialog(FindForm());
            }
        }
    }

    /// <summary>A check box; EditValue maps to ValueChecked/ValueUnchecked/ValueGrayed of its settings.</summary>
    public class CheckEdit : BaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
        CheckBox Box { get { return (CheckBox)Inner; } }
        public CheckEdit() { base.EditValue = false; }
        protected override Size DefaultEditorSize { get { return new Size(75, 19); } }
        protected override Control CreateInnerControl()
        {
            var c = new CheckBox { AutoCheck = true, AutoSize = false };
            c.CheckStateChanged += (s, e) =>
            {
                if (updating) return;
                TakeValueFromInner(Properties.GetValueByCheckState(c.CheckState));
            };
            return c;
        }
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); Properties.RaiseCheckedChanged(this); }
        protected override void ApplyProperties()
        {
            Box.Text = Properties.Caption;
            Box.ThreeState = Properties.AllowGrayed;
            Box.AutoCheck = !Properties.ReadOnly;
            Box.CheckAlign = Properties.GlyphAlignment == HorzAlignment.Far ? ContentAlignment.MiddleRight : Properties.GlyphAlignment == HorzAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            base.ApplyProperties();
        }
        protected override void UpdateInner(object value) { Box.CheckState = Properties.GetCheckState(value); }
        public bool Checked { get { return CheckState == CheckState.Checked; } set { EditValue = value ? Properties.ValueChecked : Properties.ValueUnchecked; } }
        public CheckState CheckState { get { return Properties.GetCheckState(EditValue); } set { EditValue = Properties.GetValueByCheckState(value); } }
        public override string Text { get { return Properties.Caption; } set { Properties.Caption = value; } }
        public event EventHandler CheckedChanged { add { Properties.CheckedChanged += value; } remove { Properties.CheckedChanged -= value; } }
        public event EventHandler CheckStateChanged { add { Properties.CheckStateChanged += value; } remove { Properties.CheckStateChanged -= value; } }
    }
    public class ToggleSwitch : CheckEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemToggleSwitch(); }
        public bool IsOn { get { return Checked; } set { Checked = value; } }
        public event EventHandler Toggled { add { CheckedChanged += value; } remove { CheckedChanged -= value; } }
    }

    /// <summary>A group of radio buttons made from Properties.Items; EditValue is the value of the chosen item.</summary>
    public class RadioGroup : BaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemRadioGroup(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }
        TableLayoutPanel Panel { get { return (TableLayoutPanel)Inner; } }
        readonly List<RadioButton> buttons = new List<RadioButton>();
        protected override Control CreateInnerControl() { return new TableLayoutPanel { AutoScroll = true }; }
        protected override void ApplyProperties()
        {
            Panel.SuspendLayout();
            Panel.Controls.Clear();
            foreach (var b in buttons) b.Dispose();
            buttons.Clear();
            var items = Properties.Items;
            int cols = Properties.Columns > 0 ? Properties.Columns : Math.Max(1, items.Count);
            int rows = Math.Max(1, (items.Count + cols - 1) / cols);
            Panel.ColumnStyles.Clear(); Panel.RowStyles.Clear();
            Panel.ColumnCount = cols; Panel.RowCount = rows;
            for (int c = 0; c < cols; c++) Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / cols));
            for (int r = 0; r < rows; r++) Panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / rows));
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                var rb = new RadioButton { Text = item.Description, Enabled = item.Enabled && !Properties.ReadOnly, Visible = item.Visible, AutoSize = true, Tag = item, Dock = DockStyle.Fill };
                rb.CheckedChanged += (s, e) => { if (rb.Checked && !updating) { TakeValueFromInner(item.Value); Properties.RaiseSelectedIndexChanged(this); } };
                buttons.Add(rb);
                Panel.Controls.Add(rb, i % cols, i / cols);
            }
            Panel.ResumeLayout();
            base.ApplyProperties();
        }
        protected override void UpdateInner(object value)
        {
            int idx = Properties.Items.GetItemIndexByValue(value);
            for (int i = 0; i < buttons.Count; i++) buttons[i].Checked = i == idx;
        }
        public int SelectedIndex
        {
            get { return Properties.Items.GetItemIndexByValue(EditValue); }
            set { if (value >= 0 && value < Properties.Items.Count) EditValue = Properties.Items[value].Value; else EditValue = null; }
        }
        public event EventHandler SelectedIndexChanged { add { Properties.SelectedIndexChanged += value; } remove { Properties.SelectedIndexChanged -= value; } }
        /// <summary>The chosen item's value as a string (not its caption); setting it has no effect.</summary>
        public override string Text { get { int i = SelectedIndex; return i >= 0 ? Convert.ToString(Properties.Items[i].Value) : ""; } set { } }
    }

    /// <summary>An image editor on a PictureBox; EditValue is an Image or the bytes of one.</summary>
    public class PictureEdit : BaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPictureEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }
        PictureBox Box { get { return (PictureBox)Inner; } }
        protected override Control CreateInnerControl() { return new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle }; }
        protected override void ApplyProperties()
        {
            switch (Properties.SizeMode)
            {
                case PictureSizeMode.Clip: Box.SizeMode = PictureBoxSizeMode.Normal; break;
                case PictureSizeMode.Stretch: case PictureSizeMode.StretchHorizontal: case PictureSizeMode.StretchVertical: Box.SizeMode = PictureBoxSizeMode.StretchImage; break;
                default: Box.SizeMode = PictureBoxSizeMode.Zoom; break;
            }
            base.ApplyProperties();
        }
        internal static Image ToImage(object value)
        {
            if (value is Image i) return i;
            if (value is byte[] b && b.Length > 0) { try { return Image.FromStream(new MemoryStream(b)); } catch (ArgumentException) { return null; } }
            return null;
        }
        protected override void UpdateInner(object value) { Box.Image = ToImage(value); }
        public Image Image { get { return ToImage(EditValue); } set { EditValue = value; } }
        public void LoadImage() { using (var d = new OpenFileDialog { Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff|All files|*.*" }) if (d.ShowDialog() == DialogResult.OK) Image = Image.FromFile(d.FileName); }
        public override string Text { get { return ""; } set { } }
    }

    public class ImageEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { var r = new RepositoryItemImageEdit(); r.Buttons.Add(new EditorButton(ButtonPredefines.Combo)); r.TextEditStyle = TextEditStyles.DisableTextEditor; return r; }
        public Image Image { get { return PictureEdit.ToImage(EditValue); } set { EditValue = value; } }
        protected override string GetEditText(object value) { return value == null ? "" : "(image)"; }
    }

    /// <summary>A colour editor: shows the colour and opens a ColorDialog from its button.</summary>
    public class ColorEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { var r = new RepositoryItemColorEdit(); r.TextEditStyle = TextEditStyles.DisableTextEditor; return r; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemColorEdit Properties { get { return (RepositoryItemColorEdit)base.Properties; } }
        public ColorEdit() { base.EditValue = Color.Empty; Inner.DoubleClick += (s, e) => ShowPopup(); }
        public Color Color
        {
            get { var v = EditValue; if (v is Color c) return c; if (v is int i) return Color.FromArgb(i); return Color.Empty; }
            set { EditValue = Properties.StoreColorAsInteger ? (object)value.ToArgb() : value; }
        }
        protected override string GetEditText(object value) { return Properties.GetDisplayText(value); }
        protected override void UpdateInner(object value) { base.UpdateInner(value); var c = Color; if (!c.IsEmpty) { Inner.BackColor = c.A == 255 ? c : System.Drawing.Color.FromArgb(255, c); Inner.ForeColor = c.GetBrightness() < 0.5 ? Color.White : Color.Black; } }
        protected override void ShowPopupCore()
        {
            using (var d = new ColorDialog { Color = Color, FullOpen = true })
                if (d.ShowDialog(FindForm()) == DialogResult.OK) Color = d.Color;
            ClosePopup();
        }
        public event EventHandler ColorChanged { add { Properties.EditValueChanged += value; } remove { Properties.EditValueChanged -= value; } }
    }
    public class ColorPickEdit : ColorEdit { }

    /// <summary>A text editor shown as a link; clicking it raises OpenLink and opens the link.</summary>
    public class HyperLinkEdit : ButtonEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemHyperLinkEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemHyperLinkEdit Properties { get { return (RepositoryItemHyperLinkEdit)base.Properties; } }
        public HyperLinkEdit()
        {
            Inner.ForeColor = Color.Blue; Inner.Font = new Font(Inner.Font, FontStyle.Underline); Inner.Cursor = Cursors.Hand;
            Inner.DoubleClick += (s, e) => ShowBrowser();
            Inner.Click += (s, e) => { if (Properties.SingleClick) ShowBrowser(); };
        }
        public void ShowBrowser()
        {
            var e = new OpenLinkEventArgs(EditValue);
            Properties.RaiseOpenLink(this, e);
            if (e.Handled || e.EditValue == null) return;
            try { System.Diagnostics.Process.Start(Convert.ToString(e.EditValue)); } catch (Exception ex) when (ex is Win32Exception || ex is FileNotFoundException || ex is InvalidOperationException) { }
        }
        public event OpenLinkEventHandler OpenLink { add { Properties.OpenLink += value; } remove { Properties.OpenLink -= value; } }
    }

    /// <summary>A progress bar on a Windows Forms ProgressBar; EditValue/Position is the value.</summary>
    public class ProgressBarControl : BaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemProgressBar(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }
        ProgressBar Bar { get { return (ProgressBar)Inner; } }
        public ProgressBarControl() { base.EditValue = 0; }
        protected override Size DefaultEditorSize { get { return new Size(100, 18); } }
        protected override Control CreateInnerControl() { return new ProgressBar(); }
        protected override void ApplyProperties()
        {
            Bar.Minimum = Math.Min(Properties.Minimum, Properties.Maximum); Bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum); Bar.Step = Properties.Step;
            base.ApplyProperties();
        }
        protected override void UpdateInner(object value)
        {
            int v = 0; try { v = Convert.ToInt32(value ?? 0); } catch (FormatException) { }
            Bar.Value = Math.Max(Bar.Minimum, Math.Min(Bar.Maximum, v));
        }
        public int Position { get { try { return Convert.ToInt32(EditValue ?? 0); } catch (FormatException) { return 0; } } set { EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value)); } }
        public void PerformStep() { Position = Position + Properties.Step; }
        public void Increment(int value) { Position = Position + value; }
        public void ResetProgress() { Position = Properties.Minimum; }
        public event EventHandler PositionChanged { add { Properties.EditValueChanged += value; } remove { Properties.EditValueChanged -= value; } }
    }

    /// <summary>A marquee (endless) progress bar with a text.</summary>
    public class MarqueeProgressBarControl : BaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMarqueeProgressBar(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMarqueeProgressBar Properties { get { return (RepositoryItemMarqueeProgressBar)base.Properties; } }
        protected override Size DefaultEditorSize { get { return new Size(100, 18); } }
        protected override Control CreateInnerControl() { return new ProgressBar { Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 100 }; }
        protected override void ApplyProperties() { ((ProgressBar)Inner).MarqueeAnimationSpeed = Properties.Stopped ? 0 : Properties.MarqueeAnimationSpeed; base.ApplyProperties(); }
        protected override void UpdateInner(object value) { }
        public override string Text { get { return Convert.ToString(EditValue); } set { EditValue = value; } }
    }
}
