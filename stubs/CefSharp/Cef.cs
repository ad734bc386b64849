// Stand-in for CefSharp's global start-up (CefSharp.Core: Cef, CefSettingsBase, CefCustomScheme, CefSharpSettings)
// and the resource classes behind a custom scheme (ISchemeHandlerFactory, IResourceHandler, ResourceHandler).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace CefSharp
{
    /// <summary>
    /// Start-up of the browser process. Initialize may be called once per process; the schemes of its settings are
    /// kept and answer the addresses that the browsers load.
    /// </summary>
    public static class Cef
    {
        private static readonly object sync = new object();
        private static CefSettingsBase settings;

        public static bool IsInitialized { get; private set; }

        public static bool Initialize(CefSettingsBase cefSettings)
        {
            lock (sync)
            {
                if (IsInitialized)
                    throw new InvalidOperationException("Cef can only be initialized once per process.");
                settings = cefSettings ?? new CefSettingsBase();
                IsInitialized = true;
                return true;
            }
        }

        public static void Shutdown()
        {
            lock (sync)
            {
                IsInitialized = false;
            }
        }

        /// <summary>
        /// The registered scheme that serves the address, or null.
        /// </summary>
        internal static CefCustomScheme FindScheme(Uri uri)
        {
            lock (sync)
            {
                if (settings == null)
                    return null;
                return settings.CefCustomSchemes.FirstOrDefault(s =>
                    string.Equals(s.SchemeName, uri.Scheme, StringComparison.OrdinalIgnoreCase) &&
                    (string.IsNullOrEmpty(s.DomainName) || string.Equals(s.DomainName, uri.Host, StringComparison.OrdinalIgnoreCase)));
            }
        }
    }

    public class CefSettingsBase
    {
        private readonly List<CefCustomScheme> schemes = new List<CefCustomScheme>();

        public IEnumerable<CefCustomScheme> CefCustomSchemes { get { return schemes; } }

        public string Locale { get; set; }

        public string CachePath { get; set; }

        public void RegisterScheme(CefCustomScheme scheme)
        {
            if (scheme == null)
                throw new ArgumentNullException(nameof(scheme));
            schemes.Add(scheme);
        }
    }

    public class CefCustomScheme
    {
        public string SchemeName { get; set; }

        public string DomainName { get; set; }

        public ISchemeHandlerFactory SchemeHandlerFactory { get; set; }
    }

    public static class CefSharpSettings
    {
        /// <summary>
        /// Lets page script reach objects registered with the JavascriptObjectRepository by their name.
        /// </summary>
        public static bool LegacyJavascriptBindingEnabled { get; set; }
    }

    public interface ISchemeHandlerFactory
    {
        IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, string url);
    }

    public interface IResourceHandler
    {
        int StatusCode { get; }

        string MimeType { get; }

        Stream Stream { get; }
    }

    public class ResourceHandler : IResourceHandler
    {
        public int StatusCode { get; set; } = 200;

        public string MimeType { get; set; } = "text/html";

        public Stream Stream { get; set; }

        public static ResourceHandler FromFilePath(string fileName, string mimeType = null)
        {
            return new ResourceHandler { Stream = new MemoryStream(File.ReadAllBytes(fileName)), MimeType = mimeType ?? GetMimeType(Path.GetExtension(fileName)) };
        }

        public static ResourceHandler FromString(string text, string mimeType = "text/html")
        {
            return new ResourceHandler { Stream = new MemoryStream(Encoding.UTF8.GetBytes(text ?? string.Empty)), MimeType = mimeType };
        }

        public static string GetMimeType(string extension)
        {
            switch ((extension ?? string.Empty).TrimStart('.').ToLowerInvariant())
            {
                case "htm":
                case "html": return "text/html";
                case "js": return "application/javascript";
                case "css": return "text/css";
                case "json": return "application/json";
                case "svg": return "image/svg+xml";
                case "png": return "image/png";
                case "txt": return "text/plain";
                default: return "application/octet-stream";
            }
        }
    }
}

namespace CefSharp.SchemeHandler
{
    /// <summary>
    /// Serves the files of one folder: the path of the address is the file's path below rootFolder, an empty path
    /// is defaultPage. Other hosts, paths out of the folder and missing files answer 404.
    /// </summary>
    public class FolderSchemeHandlerFactory : ISchemeHandlerFactory
    {
        private readonly string rootFolder;
        private readonly string schemeName;
        private readonly string hostName;
        private readonly string defaultPage;

        public FolderSchemeHandlerFactory(string rootFolder, string schemeName = null, string hostName = null, string defaultPage = "index.html")
        {
            this.rootFolder = Path.GetFullPath(rootFolder);
            this.schemeName = schemeName;
            this.hostName = hostName;
            this.defaultPage = defaultPage;
        }

        public IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, string url)
        {
            var uri = new Uri(url);
            if (this.schemeName != null && !string.Equals(this.schemeName, schemeName, StringComparison.OrdinalIgnoreCase))
                return NotFound(url);
            if (hostName != null && !string.Equals(hostName, uri.Host, StringComparison.OrdinalIgnoreCase))
                return NotFound(url);

            string path = Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/');
            if (path.Length == 0)
                path = defaultPage;

            string file = Path.GetFullPath(Path.Combine(rootFolder, path.Replace('/', Path.DirectorySeparatorChar)));
            if (!file.StartsWith(rootFolder, StringComparison.OrdinalIgnoreCase) || !File.Exists(file))
                return NotFound(url);

            return ResourceHandler.FromFilePath(file);
        }

        private static IResourceHandler NotFound(string url)
        {
            var handler = ResourceHandler.FromString("<html><body><h1>404 Not Found</h1><p>" + System.Net.WebUtility.HtmlEncode(url) + "</p></body></html>");
            handler.StatusCode = 404;
            return handler;
        }
    }
}
