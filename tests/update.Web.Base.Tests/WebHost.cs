/*
 * Runs the web pipeline in-process for tests. The constructor writes a settings file into a fresh
 * temporary folder and writes theme and script files under the application base folder. It then
 * points the app domain at that folder, creates the hosting environment, clears the runtime memory
 * cache and opens a session that lasts until Dispose. Send wraps a fake worker request in an
 * HttpContext, runs ChannelHttpHandler inside an operation scope, flushes, and copies the status,
 * headers and body out of the worker. The app domain data, HttpContext.Current and the cache are
 * process-wide, which is why the assembly turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Channels;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace update.Web.Base.Tests
{
    /// <summary>
    /// Starts the host the way the web program does, over a settings file whose plug-in list has
    /// update.Web.Base (its exports) and update.Web.Base.Channels, with two CSS themes and one
    /// script module under the application folder, and keeps a session open. Send passes one
    /// request through ChannelHttpHandler inside an operation scope.
    /// </summary>
    internal sealed class WebHost : IDisposable
    {
        /// <summary>
        /// Every test file, MapPath result and translated application path resolves against this
        /// folder, so what WriteFile puts here is what the channels see as the site root.
        /// </summary>
        private static readonly string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Opened last in the constructor, once the hosting environment exists, and ended first in
        /// Dispose.
        /// </summary>
        private readonly IDisposable _session;

        public WebHost()
        {
            // The "N" format gives 32 hex digits with no dashes, so each host gets a folder of its
            // own for settings.xml and host.log, and leftovers from earlier runs never clash with
            // it.
            Folder = Path.Combine(Path.GetTempPath(), "update.Web.Base.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            var settingsFile = Path.Combine(Folder, "settings.xml");
            // The log file goes to the temporary folder, and the plug-in list loads the first
            // plug-in by assembly and the second by type name.
            File.WriteAllText(settingsFile,
                "<settings><update.lib>" +
                "<Logging logLevel='Info'><Writer type='update.Lib.Logging.Writers.FileLogWriter, update.Lib' name='file' filePath='" + Path.Combine(Folder, "host.log") + "' closeOnIdleTimeout='0'/><Channel writerName='file'/></Logging>" +
                "<PlugIns><PlugIn assembly='update.Web.Base'/><PlugIn type='update.Web.Base.Channels.PlugIn, update.Web.Base.Channels'/></PlugIns>" +
                "</update.lib></settings>");
            // Theme files declare variables with "!name = value;" lines that their rules then use;
            // both themes set the main colour, and only the blue one also sets a text colour.
            WriteFile("styles/update.theme/update.css", "!u8-color-main = #336699;\nbody { color: !u8-color-main; }");
            WriteFile("styles/blue.theme/blue.css", "!u8-color-main = #0000ff;\n!u8-color-text = #222222;\nbody { color: !u8-color-text; }");
            // One script module named "core" whose single entry "$root" lists root.js.
            WriteFile("scripts/core/scriptsModule-def.json", "{\"name\":\"core\",\"entries\":[{\"name\":\"$root\",\"scripts\":[\"root.js\"]}]}");
            // What the ASP.NET host sets for the application domain, so System.Web finds the
            // application folder.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", BaseDirectory);
            // The factory's SettingsLocation points at the file written above, so the environment
            // can only be created after that write.
            HostingEnvironment.Create(() => new DefaultHostingEnvironment { Name = "test", SettingsLocation = settingsFile });
            // Channel output is cached process-wide; each host starts without it.
            Application.Current.Get<IRuntimeMemoryCache>().InvalidateAll();
            _session = Session.CreateScope();
        }

        /// <summary>
        /// Unique to this host; it holds settings.xml and host.log and is deleted with everything
        /// in it by Dispose.
        /// </summary>
        public string Folder { get; }

        public int StatusCode { get; private set; }

        public IDictionary<string, string> Headers { get; private set; }

        /// <summary>
        /// The url is split at its first '?', only four request headers are given, and the response
        /// body is returned decoded as UTF-8. For example, Send("POST", "/api/rpc?x=1",
        /// "application/json", "{}") gives path "/api/rpc" and query "x=1".
        /// </summary>
        public string Send(string method, string url, string contentType = null, string body = null, string ifNoneMatch = null, string accept = null)
        {
            var worker = new TestWorkerRequest(method, url, contentType, body, ifNoneMatch, accept);
            var context = new HttpContext(worker);
            // The handler gets the context passed in, but code it reaches can read
            // HttpContext.Current instead; the finally clears it even when the handler throws, so
            // the next Send does not see a stale context.
            HttpContext.Current = context;
            try
            {
                // The operation scope covers only the handler's work and ends before the response
                // is flushed.
                using (Operation.CreateScope())
                {
                    new ChannelHttpHandler().ProcessRequest(context);
                }
                // The flush hands buffered status, headers and output to the worker's Send
                // methods; the worker records only what reaches it there.
                context.Response.Flush();
            }
            finally
            {
                HttpContext.Current = null;
            }
            // These run only when the handler returns; after an exception, StatusCode and Headers
            // keep the values of the previous Send.
            StatusCode = worker.Status;
            Headers = worker.ResponseHeaders;
            return worker.Body;
        }

        public void Dispose()
        {
            // The session is ended before the hosting environment it was opened under.
            _session.Dispose();
            HostingEnvironment.Dispose();
            Directory.Delete(Folder, true);
            // These folders sit under the shared base folder rather than the temporary one, so
            // they are removed here and the next host starts with only its own files.
            foreach (var folder in new[] { "styles", "scripts", "images" })
            {
                if (Directory.Exists(Path.Combine(BaseDirectory, folder)))
                    Directory.Delete(Path.Combine(BaseDirectory, folder), true);
            }
        }

        /// <summary>
        /// The path is relative to the base folder; missing parent folders are created, and an
        /// existing file is overwritten.
        /// </summary>
        internal static void WriteFile(string path, string text)
        {
            var fileName = Path.Combine(BaseDirectory, path);
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            File.WriteAllText(fileName, text);
        }

        /// <summary>
        /// A request as the web server hands it to ASP.NET; the response body and status are kept.
        /// </summary>
        private sealed class TestWorkerRequest : HttpWorkerRequest
        {
            private readonly string _method;
            private readonly string _path;
            private readonly string _query;
            private readonly string _contentType;
            private readonly byte[] _body;
            private readonly string _ifNoneMatch;
            private readonly string _accept;
            /// <summary>
            /// Collects every chunk written by SendResponseFromMemory; Body decodes it all at once.
            /// </summary>
            private readonly MemoryStream _output = new MemoryStream();

            public TestWorkerRequest(string method, string url, string contentType, string body, string ifNoneMatch, string accept)
            {
                _accept = accept;
                _ifNoneMatch = ifNoneMatch;
                _method = method;
                // "/a/b?x=1&y" gives path "/a/b" and query "x=1&y"; with no '?', the query is
                // empty.
                var question = url.IndexOf('?');
                _path = question < 0 ? url : url.Substring(0, question);
                _query = question < 0 ? string.Empty : url.Substring(question + 1);
                _contentType = contentType;
                // A null body becomes a zero-length array, so Content-Length is reported as "0".
                _body = Encoding.UTF8.GetBytes(body ?? string.Empty);
            }

            /// <summary>
            /// Stays 200 when the handler never sets a status.
            /// </summary>
            public int Status { get; private set; } = 200;

            /// <summary>
            /// Header names compare case-insensitively, and a later header with the same name
            /// replaces the earlier one.
            /// </summary>
            public IDictionary<string, string> ResponseHeaders { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            public string Body => Encoding.UTF8.GetString(_output.ToArray());

            public override string GetUriPath() => _path;
            public override string GetQueryString() => _query;
            /// <summary>
            /// The '?' is added back only when there is a query, so "/a" stays "/a".
            /// </summary>
            public override string GetRawUrl() => _query.Length == 0 ? _path : _path + "?" + _query;
            public override string GetHttpVerbName() => _method;
            public override string GetHttpVersion() => "HTTP/1.0";
            public override string GetRemoteAddress() => "127.0.0.1";
            public override int GetRemotePort() => 50000;
            public override string GetLocalAddress() => "127.0.0.1";
            public override int GetLocalPort() => 80;
            public override string GetServerName() => "localhost";
            public override string GetAppPath() => "/";
            public override string GetFilePath() => _path;
            public override string GetAppPathTranslated() => BaseDirectory;
            /// <summary>
            /// Leading '~' and '/' characters are stripped: "~/styles/x.css" maps to the base
            /// folder plus "styles/x.css", and null maps to the base folder itself.
            /// </summary>
            public override string MapPath(string virtualPath) => Path.Combine(BaseDirectory, (virtualPath ?? string.Empty).TrimStart('~', '/'));
            public override string GetFilePathTranslated() => Path.Combine(BaseDirectory, _path.TrimStart('/'));

            /// <summary>
            /// Only these four known headers have values; every other known header reads as absent.
            /// </summary>
            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderContentType)
                    return _contentType;
                if (index == HeaderContentLength)
                    return _body.Length.ToString();
                if (index == HeaderIfNoneMatch)
                    return _ifNoneMatch;
                if (index == HeaderAccept)
                    return _accept;
                return null;
            }

            public override byte[] GetPreloadedEntityBody() => _body;
            public override int GetPreloadedEntityBodyLength() => _body.Length;
            public override int GetTotalEntityBodyLength() => _body.Length;
            /// <summary>
            /// The whole body is handed over as preloaded, so ReadEntityBody has nothing left to
            /// give and returns 0.
            /// </summary>
            public override bool IsEntireEntityBodyIsPreloaded() => true;
            public override int ReadEntityBody(byte[] buffer, int size) => 0;

            public override void SendStatus(int statusCode, string statusDescription) => Status = statusCode;
            public override void SendKnownResponseHeader(int index, string value) => ResponseHeaders[GetKnownResponseHeaderName(index)] = value;
            public override void SendUnknownResponseHeader(string name, string value) => ResponseHeaders[name] = value;
            public override void SendResponseFromMemory(byte[] data, int length) => _output.Write(data, 0, length);
            /// <summary>
            /// Output sent from a file or a handle does not reach Body; only memory writes are
            /// captured.
            /// </summary>
            public override void SendResponseFromFile(string filename, long offset, long length) { }
            public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
            public override void FlushResponse(bool finalFlush) { }
            public override void EndOfRequest() { }
        }
    }
}
