// Stand-in for CefSharp.WinForms (ChromiumWebBrowser, CefSettings). The control loads its address when its handle is
// created: addresses of a registered custom scheme are answered by that scheme's factory, file:// addresses from the
// disk. Where the .NET Framework's WebBrowser works (Windows) the page is shown and scripts run in one; under Mono,
// whose WebBrowser has no engine, the control keeps the page text and the scripts run and raises the same loading
// events, so the code that drives it runs. No browser engine is rebuilt here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class CefSettings : CefSettingsBase
    {
    }

    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private readonly WebBrowser webBrowser;
        private readonly BrowserAdapter browserAdapter;
        private readonly List<string> executedScripts = new List<string>();
        private readonly ContextMenuStrip contextMenu = new ContextMenuStrip();
        private MenuModel menuModel;
        private bool menuCommandRun;

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public ChromiumWebBrowser(string address)
        {
            if (!Cef.IsInitialized)
                Cef.Initialize(new CefSettings());

            Address = address;
            browserAdapter = new BrowserAdapter(this);
            JavascriptObjectRepository = new ObjectRepository();

            // Mono's WebBrowser has no engine behind it (its Document stays null), so it is used only on the .NET
            // Framework.
            if (Type.GetType("Mono.Runtime") == null)
            {
                webBrowser = new WebBrowser { Dock = DockStyle.Fill, IsWebBrowserContextMenuEnabled = false, ScriptErrorsSuppressed = true };
                webBrowser.DocumentCompleted += (s, e) => EndLoad();
                webBrowser.ContextMenuStrip = contextMenu;
                Controls.Add(webBrowser);
            }
            ContextMenuStrip = contextMenu;
            contextMenu.Opening += OnContextMenuOpening;
            contextMenu.Closed += OnContextMenuClosed;
        }

        public string Address { get; private set; }

        public bool IsLoading { get; private set; }

        public bool IsBrowserInitialized { get { return IsHandleCreated; } }

        public bool CanExecuteJavascriptInMainFrame { get; private set; }

        public bool UseParentFormMessageInterceptor { get; set; } = true;

        public IContextMenuHandler MenuHandler { get; set; }

        public IJavascriptObjectRepository JavascriptObjectRepository { get; private set; }

        /// <summary>
        /// The text of the page last loaded (null when nothing answered the address).
        /// </summary>
        public string Html { get; private set; }

        /// <summary>
        /// The scripts run in the main frame, oldest first.
        /// </summary>
        public IReadOnlyList<string> ExecutedScripts { get { return executedScripts; } }

        public IBrowser GetBrowser()
        {
            return browserAdapter;
        }

        public void Load(string url)
        {
            Address = url;
            if (IsHandleCreated)
                BeginLoad();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            BeginLoad();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (webBrowser == null)
                TextRenderer.DrawText(e.Graphics, Address ?? string.Empty, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        private void BeginLoad()
        {
            IsLoading = true;
            CanExecuteJavascriptInMainFrame = false;
            RaiseLoadingStateChanged();

            Uri uri;
            if (!Uri.TryCreate(Address ?? string.Empty, UriKind.Absolute, out uri))
            {
                Html = null;
                EndLoad();
                return;
            }

            CefCustomScheme scheme = Cef.FindScheme(uri);
            if (scheme != null && scheme.SchemeHandlerFactory != null)
            {
                IResourceHandler resource = scheme.SchemeHandlerFactory.Create(browserAdapter, browserAdapter.MainFrame, uri.Scheme, Address);
                Html = ReadText(resource);
            }
            else if (uri.IsFile)
            {
                Html = File.Exists(uri.LocalPath) ? File.ReadAllText(uri.LocalPath) : null;
            }
            else
            {
                Html = null;
                if (webBrowser != null)
                {
                    // The WebBrowser fetches the address itself and ends the load with DocumentCompleted.
                    webBrowser.Navigate(uri);
                    return;
                }
            }

            if (webBrowser != null)
                webBrowser.DocumentText = Html ?? string.Empty;
            else
                EndLoad();
        }

        private void EndLoad()
        {
            IsLoading = false;
            CanExecuteJavascriptInMainFrame = true;
            RaiseLoadingStateChanged();
            Invalidate();
        }

        private void RaiseLoadingStateChanged()
        {
            var handler = LoadingStateChanged;
            if (handler != null)
                handler(this, new LoadingStateChangedEventArgs(browserAdapter, false, false, IsLoading));
        }

        private static string ReadText(IResourceHandler resource)
        {
            if (resource == null || resource.Stream == null)
                return null;
            using (var reader = new StreamReader(resource.Stream, Encoding.UTF8))
                return reader.ReadToEnd();
        }

        private void RunScript(string code)
        {
            executedScripts.Add(code);
            if (webBrowser != null && webBrowser.Document != null)
                webBrowser.Document.InvokeScript("eval", new object[] { code });
        }

        private void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            contextMenu.Items.Clear();
            menuCommandRun = false;
            menuModel = new MenuModel();
            var handler = MenuHandler;
            if (handler == null)
            {
                e.Cancel = true;
                return;
            }

            Point at = PointToClient(Cursor.Position);
            var parameters = new ContextMenuParams(at.X, at.Y);
            handler.OnBeforeContextMenu(this, browserAdapter, browserAdapter.MainFrame, parameters, menuModel);
            if (handler.RunContextMenu(this, browserAdapter, browserAdapter.MainFrame, parameters, menuModel, new RunContextMenuCallback(this, parameters)))
            {
                // The handler shows its own menu.
                e.Cancel = true;
                return;
            }

            for (int i = 0; i < menuModel.Count; i++)
            {
                CefMenuCommand command = menuModel.GetCommandIdAt(i);
                if (command == CefMenuCommand.NotFound)
                {
                    contextMenu.Items.Add(new ToolStripSeparator());
                    continue;
                }
                var item = new ToolStripMenuItem(menuModel.GetLabelAt(i));
                item.Click += (s, a) => RunMenuCommand(parameters, command, CefEventFlags.None);
                contextMenu.Items.Add(item);
            }
            e.Cancel = contextMenu.Items.Count == 0;
        }

        private void OnContextMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (MenuHandler != null && !menuCommandRun)
                MenuHandler.OnContextMenuDismissed(this, browserAdapter, browserAdapter.MainFrame);
        }

        private void RunMenuCommand(IContextMenuParams parameters, CefMenuCommand command, CefEventFlags flags)
        {
            menuCommandRun = true;
            if (MenuHandler != null && MenuHandler.OnContextMenuCommand(this, browserAdapter, browserAdapter.MainFrame, parameters, command, flags))
                return;
            // The default commands of a page.
            if (command == CefMenuCommand.Reload)
                browserAdapter.Reload(false);
        }

        private sealed class BrowserAdapter : IBrowser, IBrowserHost
        {
            private readonly ChromiumWebBrowser owner;

            public BrowserAdapter(ChromiumWebBrowser owner)
            {
                this.owner = owner;
                MainFrame = new MainFrameAdapter(owner);
            }

            public IFrame MainFrame { get; private set; }

            public bool IsLoading { get { return owner.IsLoading; } }

            public void Reload(bool ignoreCache = false)
            {
                if (owner.IsHandleCreated)
                    owner.BeginLoad();
            }

            public IBrowserHost GetHost()
            {
                return this;
            }

            public void ShowDevTools()
            {
                // No developer tools without a browser engine: nothing opens.
            }

            public void CloseDevTools()
            {
            }
        }

        private sealed class MainFrameAdapter : IFrame
        {
            private readonly ChromiumWebBrowser owner;

            public MainFrameAdapter(ChromiumWebBrowser owner)
            {
                this.owner = owner;
            }

            public string Url { get { return owner.Address; } }

            public bool IsMain { get { return true; } }

            public void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank", int startLine = 1)
            {
                owner.RunScript(code);
            }
        }

        private sealed class ObjectRepository : IJavascriptObjectRepository
        {
            private readonly Dictionary<string, object> objects = new Dictionary<string, object>();

            public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null)
            {
                if (objects.ContainsKey(name))
                    throw new ArgumentException("Object already bound with name: " + name, nameof(name));
                objects.Add(name, objectToBind);
            }

            public bool IsBound(string name)
            {
                return objects.ContainsKey(name);
            }

            public bool UnRegister(string name)
            {
                return objects.Remove(name);
            }
        }

        private sealed class MenuModel : IMenuModel
        {
            private readonly List<KeyValuePair<CefMenuCommand, string>> items = new List<KeyValuePair<CefMenuCommand, string>>();

            public int Count { get { return items.Count; } }

            public bool Clear()
            {
                items.Clear();
                return true;
            }

            public bool AddSeparator()
            {
                items.Add(new KeyValuePair<CefMenuCommand, string>(CefMenuCommand.NotFound, null));
                return true;
            }

            public bool AddItem(CefMenuCommand commandId, string label)
            {
                items.Add(new KeyValuePair<CefMenuCommand, string>(commandId, label));
                return true;
            }

            public CefMenuCommand GetCommandIdAt(int index)
            {
                return items[index].Key;
            }

            public string GetLabelAt(int index)
            {
                return items[index].Value;
            }
        }

        private sealed class ContextMenuParams : IContextMenuParams
        {
            public ContextMenuParams(int x, int y)
            {
                XCoord = x;
                YCoord = y;
            }

            public int XCoord { get; private set; }

            public int YCoord { get; private set; }

            public string LinkUrl { get { return null; } }

            public string SelectionText { get { return null; } }
        }

        private sealed class RunContextMenuCallback : IRunContextMenuCallback
        {
            private readonly ChromiumWebBrowser owner;
            private readonly IContextMenuParams parameters;

            public RunContextMenuCallback(ChromiumWebBrowser owner, IContextMenuParams parameters)
            {
                this.owner = owner;
                this.parameters = parameters;
            }

            public void Continue(CefMenuCommand commandId, CefEventFlags eventFlags)
            {
                owner.RunMenuCommand(parameters, commandId, eventFlags);
            }

            public void Cancel()
            {
                if (owner.MenuHandler != null)
                    owner.MenuHandler.OnContextMenuDismissed(owner, owner.browserAdapter, owner.browserAdapter.MainFrame);
            }

            public void Dispose()
            {
            }
        }
    }
}
