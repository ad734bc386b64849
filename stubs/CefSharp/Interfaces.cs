// Stand-in for CefSharp's browser contracts (CefSharp.dll): IWebBrowser, IBrowser, IBrowserHost, IFrame, the context
// menu handler types, LoadingStateChangedEventArgs, the JavaScript object repository and the script extensions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace CefSharp
{
    public interface IWebBrowser : IDisposable
    {
        event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        string Address { get; }

        bool IsLoading { get; }

        bool CanExecuteJavascriptInMainFrame { get; }

        IJavascriptObjectRepository JavascriptObjectRepository { get; }

        IContextMenuHandler MenuHandler { get; set; }

        void Load(string url);

        IBrowser GetBrowser();
    }

    public interface IBrowser
    {
        IFrame MainFrame { get; }

        bool IsLoading { get; }

        void Reload(bool ignoreCache = false);

        IBrowserHost GetHost();
    }

    public interface IBrowserHost
    {
        void ShowDevTools();

        void CloseDevTools();
    }

    public interface IFrame
    {
        string Url { get; }

        bool IsMain { get; }

        void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank", int startLine = 1);
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public IBrowser Browser { get; private set; }

        public bool CanGoForward { get; private set; }

        public bool CanGoBack { get; private set; }

        /// <summary>
        /// A page can be reloaded once it is no longer loading.
        /// </summary>
        public bool CanReload { get; private set; }

        public bool IsLoading { get; private set; }

        public LoadingStateChangedEventArgs(IBrowser browser, bool canGoBack, bool canGoForward, bool isLoading)
        {
            Browser = browser;
            CanGoBack = canGoBack;
            CanGoForward = canGoForward;
            IsLoading = isLoading;
            CanReload = !isLoading;
        }
    }

    public enum CefMenuCommand
    {
        NotFound = -1,
        Back = 100,
        Forward = 101,
        Reload = 102,
        StopLoad = 104,
        Copy = 111,
        SelectAll = 115,
        UserFirst = 26500,
        UserLast = 28500
    }

    [Flags]
    public enum CefEventFlags : uint
    {
        None = 0,
        CapsLockOn = 1 << 0,
        ShiftDown = 1 << 1,
        ControlDown = 1 << 2,
        AltDown = 1 << 3,
        LeftMouseButton = 1 << 4,
        MiddleMouseButton = 1 << 5,
        RightMouseButton = 1 << 6
    }

    public interface IContextMenuParams
    {
        int XCoord { get; }

        int YCoord { get; }

        string LinkUrl { get; }

        string SelectionText { get; }
    }

    public interface IMenuModel
    {
        int Count { get; }

        bool Clear();

        bool AddSeparator();

        bool AddItem(CefMenuCommand commandId, string label);

        CefMenuCommand GetCommandIdAt(int index);

        string GetLabelAt(int index);
    }

    public interface IRunContextMenuCallback : IDisposable
    {
        void Continue(CefMenuCommand commandId, CefEventFlags eventFlags);

        void Cancel();
    }

    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);

        bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);

        void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame);

        bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback);
    }

    public class BindingOptions
    {
        public static BindingOptions DefaultBinder { get { return new BindingOptions(); } }

        public bool CamelCaseJavascriptNames { get; set; } = true;
    }

    public interface IJavascriptObjectRepository
    {
        void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null);

        bool IsBound(string name);

        bool UnRegister(string name);
    }

    public static class WebBrowserExtensions
    {
        public static void ExecuteScriptAsync(this IWebBrowser browser, string script)
        {
            if (!browser.CanExecuteJavascriptInMainFrame)
                throw new Exception("Unable to execute javascript at this time, scripts can only be executed within a V8Context.");
            browser.GetBrowser().MainFrame.ExecuteJavaScriptAsync(script);
        }

        /// <summary>
        /// Runs methodName with the arguments written as JavaScript literals: methodName("a", 1, true).
        /// </summary>
        public static void ExecuteScriptAsync(this IWebBrowser browser, string methodName, params object[] args)
        {
            browser.ExecuteScriptAsync(GetScriptForJavascriptMethodWithArgs(methodName, args));
        }

        public static string GetScriptForJavascriptMethodWithArgs(string methodName, object[] args)
        {
            var sb = new StringBuilder(methodName).Append('(');
            if (args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    if (i > 0)
                        sb.Append(", ");
                    AppendLiteral(sb, args[i]);
                }
            }
            return sb.Append(");").ToString();
        }

        private static void AppendLiteral(StringBuilder sb, object value)
        {
            if (value == null || value is DBNull)
            {
                sb.Append("null");
            }
            else if (value is bool)
            {
                sb.Append((bool)value ? "true" : "false");
            }
            else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is decimal)
            {
                sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else
            {
                sb.Append('"');
                foreach (char c in Convert.ToString(value, CultureInfo.InvariantCulture))
                {
                    switch (c)
                    {
                        case '\\': sb.Append("\\\\"); break;
                        case '"': sb.Append("\\\""); break;
                        case '\'': sb.Append("\\'"); break;
                        case '\n': sb.Append("\\n"); break;
                        case '\r': sb.Append("\\r"); break;
                        case '\t': sb.Append("\\t"); break;
                        default:
                            if (c < ' ' || c == '\u2028' || c == '\u2029')
                                sb.Append("\\u").Append(((int)c).ToString("x4"));
                            else
                                sb.Append(c);
                            break;
                    }
                }
                sb.Append('"');
            }
        }
    }
}
