// Stand-in for DevExpress.XtraTab (XtraTabControl, XtraTabPage), DevExpress.XtraSplashScreen (SplashScreenManager),
// DevExpress.XtraWaitForm (WaitForm, ProgressPanel) and DevExpress.XtraEditors.DXErrorProvider, on TabControl,
// plain forms and ErrorProvider.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
        public XtraTabPage() { }
        public XtraTabPage(string text) : base(text) { }
        public PageAppearance Appearance { get; } = new PageAppearance();
        public bool PageVisible { get; set; } = true;
        public bool PageEnabled { get { return Enabled; } set { Enabled = value; } }
        public DefaultBoolean ShowCloseButton { get; set; }
        public DevExpress.Utils.ImageOptions ImageOptions { get; } = new DevExpress.Utils.ImageOptions();
        public string Tooltip { get { return ToolTipText; } set { ToolTipText = value; } }
    }
    public class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject HeaderActive { get; } = new AppearanceObject();
        public AppearanceObject HeaderDisabled { get; } = new AppearanceObject();
        public AppearanceObject HeaderHotTracked { get; } = new AppearanceObject();
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
        public bool Cancel { get; set; }
    }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);
    public enum TabHeaderLocation { Top, Bottom, Left, Right }

    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        readonly TabControl owner;
        internal XtraTabPageCollection(TabControl owner) { this.owner = owner; }
        public int Count { get { return owner.TabPages.Count; } }
        public XtraTabPage this[int index] { get { return (XtraTabPage)owner.TabPages[index]; } }
        public void Add(XtraTabPage page) { owner.TabPages.Add(page); }
        public XtraTabPage Add(string text) { var p = new XtraTabPage(text); owner.TabPages.Add(p); return p; }
        public void AddRange(XtraTabPage[] pages) { owner.TabPages.AddRange(pages); }
        public void Insert(int index, XtraTabPage page) { owner.TabPages.Insert(index, page); }
        public void Remove(XtraTabPage page) { owner.TabPages.Remove(page); }
        public void RemoveAt(int index) { owner.TabPages.RemoveAt(index); }
        public void Clear() { owner.TabPages.Clear(); }
        public bool Contains(XtraTabPage page) { return owner.TabPages.Contains(page); }
        public int IndexOf(XtraTabPage page) { return owner.TabPages.IndexOf(page); }
        public IEnumerator<XtraTabPage> GetEnumerator() { return owner.TabPages.Cast<XtraTabPage>().GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        XtraTabPage previous;
        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }
        public new XtraTabPageCollection TabPages { get; }
        public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } set { SelectedTab = value; } }
        public int SelectedTabPageIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }
        public DefaultBoolean ShowTabHeader { get; set; }
        public TabHeaderLocation HeaderLocation { get { return (TabHeaderLocation)(int)Alignment; } set { Alignment = (TabAlignment)(int)value; } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public PageAppearance AppearancePage { get; } = new PageAppearance();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStylePage { get; set; }
        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (e.Cancel || SelectedPageChanging == null) return;
            var a = new TabPageChangingEventArgs(SelectedTabPage, e.TabPage as XtraTabPage);
            SelectedPageChanging(this, a);
            e.Cancel = a.Cancel;
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var page = SelectedTabPage;
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(previous, page));
            previous = page;
        }
        public void BeginInit() { }
        public void EndInit() { previous = SelectedTabPage; }
    }
}

namespace DevExpress.XtraWaitForm
{
    /// <summary>A wait form: a small window with a caption and a description.</summary>
    public class WaitForm : DevExpress.XtraEditors.XtraForm
    {
        public WaitForm() { FormBorderStyle = FormBorderStyle.FixedToolWindow; StartPosition = FormStartPosition.CenterParent; ShowInTaskbar = false; ControlBox = false; }
        public virtual void SetCaption(string caption) { Text = caption; }
        public virtual void SetDescription(string description) { }
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }

    public class ProgressPanel : Control
    {
        readonly Label caption = new Label { Dock = DockStyle.Top, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold), Height = 22 };
        readonly Label description = new Label { Dock = DockStyle.Top, Height = 20 };
        readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee, Height = 12 };
        public ProgressPanel() { Controls.Add(description); Controls.Add(caption); Controls.Add(bar); Size = new Size(246, 66); }
        public string Caption { get { return caption.Text; } set { caption.Text = value; } }
        public string Description { get { return description.Text; } set { description.Text = value; } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();
        public bool ShowCaption { get; set; } = true;
        public bool ShowDescription { get; set; } = true;
        public int ImageHorzOffset { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
    }

    /// <summary>The wait form shown by SplashScreenManager.ShowDefaultWaitForm.</summary>
    public class DemoWaitForm : WaitForm
    {
        readonly ProgressPanel panel = new ProgressPanel { Dock = DockStyle.Fill };
        public DemoWaitForm() { ClientSize = new Size(260, 80); Controls.Add(panel); panel.Caption = "Please Wait"; panel.Description = "Loading ..."; }
        public override void SetCaption(string caption) { panel.Caption = caption; }
        public override void SetDescription(string description) { panel.Description = description; }
    }
}

namespace DevExpress.XtraSplashScreen
{
    public enum SplashFormStartPosition { Default, Manual }
    public enum ParentFormState { Unlocked, Locked }

    /// <summary>Shows a wait or splash form (modeless) above its parent form and closes it again.</summary>
    public class SplashScreenManager : Component
    {
        static SplashScreenManager defaultManager;
        readonly Form parent;
        readonly Type formType;
        Form form;
        public SplashScreenManager() { }
        public SplashScreenManager(IContainer container) { container?.Add(this); }
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut) { parent = parentForm; formType = splashFormType; }
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool allowGlowEffect) : this(parentForm, splashFormType, useFadeIn, useFadeOut) { }
        public static SplashScreenManager Default { get { return defaultManager; } }
        public Type ActiveSplashFormTypeInfo { get { return formType; } }
        public bool IsSplashFormVisible { get { return form != null && form.Visible; } }
        public SplashFormStartPosition SplashFormStartPosition { get; set; }
        public Point SplashFormLocation { get; set; }
        public int ClosingDelay { get; set; }

        Form Create(Type t) { return t != null && typeof(Form).IsAssignableFrom(t) ? (Form)Activator.CreateInstance(t) : new DevExpress.XtraWaitForm.DemoWaitForm(); }
        void ShowCore(Type t)
        {
            if (IsSplashFormVisible) return;
            form = Create(t);
            if (parent != null && parent.IsHandleCreated) { form.StartPosition = FormStartPosition.Manual; form.Location = new Point(parent.Left + (parent.Width - form.Width) / 2, parent.Top + (parent.Height - form.Height) / 2); form.Show(parent); }
            else { form.StartPosition = FormStartPosition.CenterScreen; form.Show(); }
            form.Refresh();
            Application.DoEvents();
            // a form's own manager shown while the static wait form is up does not take over Default, so CloseForm still closes that one
            if (defaultManager == null || !defaultManager.IsSplashFormVisible) defaultManager = this;
        }
        void CloseCore()
        {
            if (form == null) return;
            form.Close(); form.Dispose(); form = null;
            if (defaultManager == this) defaultManager = null;
        }
        public void ShowWaitForm() { ShowCore(formType); }
        public void CloseWaitForm() { CloseCore(); }
        public void SetWaitFormCaption(string caption) { (form as DevExpress.XtraWaitForm.WaitForm)?.SetCaption(caption); Application.DoEvents(); }
        public void SetWaitFormDescription(string description) { (form as DevExpress.XtraWaitForm.WaitForm)?.SetDescription(description); Application.DoEvents(); }
        public void SendCommand(Enum cmd, object arg) { (form as DevExpress.XtraWaitForm.WaitForm)?.ProcessCommand(cmd, arg); }

        public static void ShowForm(Type type) { ShowForm(null, type); }
        public static void ShowForm(Form parentForm, Type type) { ShowForm(parentForm, type, false, false, false); }
        public static void ShowForm(Form parentForm, Type type, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened)
        {
            if (defaultManager != null && defaultManager.IsSplashFormVisible) { if (throwExceptionIfAlreadyOpened) throw new InvalidOperationException("Splash form has already been displayed"); return; }
            new SplashScreenManager(parentForm, type, useFadeIn, useFadeOut).ShowCore(type);
        }
        public static void ShowDefaultWaitForm() { ShowDefaultWaitForm(null, false, false, "Please Wait", "Loading ..."); }
        public static void ShowDefaultWaitForm(string caption, string description) { ShowDefaultWaitForm(null, false, false, caption, description); }
        public static void ShowDefaultWaitForm(Form parentForm, bool useFadeIn, bool useFadeOut, string caption, string description)
        {
            ShowForm(parentForm, typeof(DevExpress.XtraWaitForm.DemoWaitForm), useFadeIn, useFadeOut, false);
            defaultManager?.SetWaitFormCaption(caption);
            defaultManager?.SetWaitFormDescription(description);
        }
        public static void CloseForm() { CloseForm(false); }
        public static void CloseForm(bool throwExceptionIfAlreadyClosed)
        {
            if (defaultManager == null) { if (throwExceptionIfAlreadyClosed) throw new InvalidOperationException("Splash form is not displayed"); return; }
            defaultManager.CloseCore();
        }
        public static void CloseForm(bool throwExceptionIfAlreadyClosed, int closingDelay, Form parentForm) { CloseForm(throwExceptionIfAlreadyClosed); }
        protected override void Dispose(bool disposing) { if (disposing) CloseCore(); base.Dispose(disposing); }
    }

    public class SplashScreen : DevExpress.XtraEditors.XtraForm
    {
        public SplashScreen() { FormBorderStyle = FormBorderStyle.None; StartPosition = FormStartPosition.CenterScreen; ShowInTaskbar = false; }
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }

    /// <summary>Shows error icons beside controls, on ErrorProvider.</summary>
    public class DXErrorProvider : Component
    {
        readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        readonly Dictionary<Control, ErrorType> errors = new Dictionary<Control, ErrorType>();
        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) { container?.Add(this); }
        public DXErrorProvider(ContainerControl parent) { ContainerControl = parent; }
        public ContainerControl ContainerControl { get { return provider.ContainerControl; } set { provider.ContainerControl = value; } }
        public object DataSource { get { return provider.DataSource; } set { provider.DataSource = value; } }
        public string DataMember { get { return provider.DataMember; } set { provider.DataMember = value; } }
        public bool HasErrors { get { return errors.Values.Any(t => t != ErrorType.None); } }
        public void SetError(Control control, string errorText) { SetError(control, errorText, string.IsNullOrEmpty(errorText) ? ErrorType.None : ErrorType.Default); }
        public void SetError(Control control, string errorText, ErrorType errorType)
        {
            provider.SetError(control, errorType == ErrorType.None ? "" : errorText ?? "");
            if (errorType == ErrorType.None || string.IsNullOrEmpty(errorText)) errors.Remove(control); else errors[control] = errorType;
        }
        public string GetError(Control control) { return provider.GetError(control); }
        public ErrorType GetErrorType(Control control) { return errors.TryGetValue(control, out var t) ? t : ErrorType.None; }
        public void ClearErrors() { foreach (var c in errors.Keys.ToList()) provider.SetError(c, ""); errors.Clear(); }
        public void SetIconAlignment(Control control, ErrorIconAlignment value) { provider.SetIconAlignment(control, value); }
        public void UpdateBinding() { provider.UpdateBinding(); }
        protected override void Dispose(bool disposing) { if (disposing) provider.Dispose(); base.Dispose(disposing); }
    }
}
