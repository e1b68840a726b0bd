/*
 * Runs the plug-ins in-process, without a web server. The constructor creates a unique temp
 * folder, WriteConfig fills it, and Start writes settings.xml, prepares the hosting environment,
 * clears the channel cache and opens a session scope. Calls must therefore follow Start, and
 * Dispose undoes Start before deleting the folder. Send builds a fake worker request and runs
 * ChannelHttpHandler on it, while Feed calls a data source service directly. The assembly
 * attribute turns off parallel tests, because HttpContext.Current, the hosting environment, the
 * session and the cache are process-wide.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Lib.Contracts.Services;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Contracts.Services;
using update.Web.Base.Contracts.Caching;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace update.Configuration.Web.Tests
{
    /// <summary>
    /// Starts the host the way the web program does, with the web base, the configuration and the
    /// configuration web plug-ins; the configuration is read from Config_&lt;id&gt;.xml files in a
    /// temp folder (setting XmlStoragePath). Send passes one request through ChannelHttpHandler
    /// inside an operation scope of the open session.
    /// </summary>
    internal sealed class WebHost : IDisposable
    {
        /// <summary>
        /// Read once; the chart test writes data/charts under this same directory.
        /// </summary>
        private static readonly string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Opened by Start and closed by Dispose. It stays null when Start never ran, which is why
        /// Dispose uses ?.
        /// </summary>
        private IDisposable _session;

        public WebHost()
        {
            // A "N"-formatted Guid gives every host its own folder, so leftovers from another run
            // never collide.
            Folder = Path.Combine(Path.GetTempPath(), "update.Configuration.Web.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
        }

        public string Folder { get; }

        /// <summary>
        /// Set by Send from the last request; 200 unless the handler sent another status.
        /// </summary>
        public int StatusCode { get; private set; }

        /// <summary>
        /// Replaced by Send with the last request's headers, with case-insensitive names.
        /// </summary>
        public IDictionary<string, string> Headers { get; private set; }

        /// <summary>Writes a file as the configuration export does, every file ending with its catalog usages.</summary>
        public void WriteConfig(int id, string collections)
        {
            // id chooses the file name Config_<id>.xml. collections must be inner XML fragments,
            // because the root element and the CatalogUsages element are added here.
            File.WriteAllText(Path.Combine(Folder, "Config_" + id + ".xml"), "<XmlConfig>" + collections + "<CatalogUsages/></XmlConfig>");
        }

        public void Start()
        {
            var settingsFile = Path.Combine(Folder, "settings.xml");
            // Logging goes to host.log inside the folder at level Warning, and the four plug-ins
            // load in the listed order. XmlStoragePath points at the folder, with a trailing
            // directory separator.
            File.WriteAllText(settingsFile,
                "<settings><update.lib>" +
                "<Logging logLevel='Warning'><Writer type='update.Lib.Logging.Writers.FileLogWriter, update.Lib' name='file' filePath='" + Path.Combine(Folder, "host.log") + "' closeOnIdleTimeout='0'/><Channel writerName='file'/></Logging>" +
                "<PlugIns><PlugIn assembly='update.Web.Base'/><PlugIn type='update.Web.Base.Channels.PlugIn, update.Web.Base.Channels'/>" +
                "<PlugIn type='update.Configuration.PlugIn, update.Configuration'/><PlugIn type='update.Configuration.Web.PlugIn, update.Configuration.Web'/></PlugIns>" +
                "</update.lib><update.configuration><XmlStoragePath>" + Folder + Path.DirectorySeparatorChar + "</XmlStoragePath></update.configuration></settings>");
            // Sets the AppDomain data ASP.NET uses for the application's virtual and physical
            // paths, so code outside a real server sees "/" mapped to the test base directory.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", BaseDirectory);
            // The hosting environment reads the settings file written above.
            HostingEnvironment.Create(() => new DefaultHostingEnvironment { Name = "test", SettingsLocation = settingsFile });
            // Channel output is cached process-wide; each host starts without it.
            Application.Current.Get<IRuntimeMemoryCache>().InvalidateAll();
            // Tests reach this scope through Session.Current, for example to log on or register a
            // catalog provider.
            _session = Session.CreateScope();
        }

        /// <summary>
        /// JavaScriptSerializer turns JSON objects into Dictionary&lt;string, object&gt; and arrays
        /// into object[], the shapes the tests cast to.
        /// </summary>
        public static object Parse(string text) => new JavaScriptSerializer().DeserializeObject(text);

        /// <summary>
        /// Always POSTs to /api/&lt;channel&gt;/&lt;method&gt; as JSON and parses the answer; an
        /// empty answer needs Send instead.
        /// </summary>
        public object Call(string channelAndMethod, string json) => Parse(Send("POST", "/api/" + channelAndMethod, "application/json", json));

        /// <summary>Feeds a data source the way the web application's data source channel does: by its export name.</summary>
        public string Feed(string source, string parameters = null)
        {
            // Each feed runs in its own operation scope, and the service is looked up by the name
            // "DataSource/" plus the export name.
            var text = new StringWriter();
            using (Operation.CreateScope())
            {
                var writer = new JsonWriter(text);
                ((IFeedDataSource)Operation.Current.TryGet((ServiceId)("DataSource/" + source))).FeedData(Operation.Current, writer, new DataSourceRequest { Source = source, Parameters = parameters });
                // Closing the writer inside the scope makes the JSON complete before the text is
                // read.
                writer.Close();
            }
            return text.ToString();
        }

        public string Send(string method, string url, string contentType = null, string body = null)
        {
            // The worker request holds the request data and collects status, headers and body from
            // ASP.NET.
            var worker = new TestWorkerRequest(method, url, contentType, body);
            var context = new HttpContext(worker);
            // Handler code reads HttpContext.Current. It is cleared in finally, so the next
            // request starts without a stale context even after a failure.
            HttpContext.Current = context;
            try
            {
                // One operation scope covers only the handler call, mirroring one request.
                using (Operation.CreateScope())
                {
                    new ChannelHttpHandler().ProcessRequest(context);
                }
                // Flushing pushes the buffered response into SendResponseFromMemory, so Body sees
                // it.
                context.Response.Flush();
            }
            finally
            {
                HttpContext.Current = null;
            }
            // Copied after the finally block, so the values belong to this request only.
            StatusCode = worker.Status;
            Headers = worker.ResponseHeaders;
            return worker.Body;
        }

        public void Dispose()
        {
            // Teardown order is session, then hosting environment, then the folder with its log
            // and configuration files.
            _session?.Dispose();
            if (HostingEnvironment.Current != null)
                HostingEnvironment.Dispose();
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// A request as the web server hands it to ASP.NET; the response body and status are kept.
        /// </summary>
        private sealed class TestWorkerRequest : HttpWorkerRequest
        {
            /// <summary>
            /// The request data is fixed at construction; only the status, the headers and the
            /// output change while the handler runs.
            /// </summary>
            private readonly string _method;
            private readonly string _path;
            private readonly string _query;
            private readonly string _contentType;
            private readonly byte[] _body;
            private readonly MemoryStream _output = new MemoryStream();

            public TestWorkerRequest(string method, string url, string contentType, string body)
            {
                _method = method;
                // Splits at the first '?': "/api/x?a=1" gives path "/api/x" and query "a=1";
                // without '?' the query is empty.
                var question = url.IndexOf('?');
                _path = question < 0 ? url : url.Substring(0, question);
                _query = question < 0 ? string.Empty : url.Substring(question + 1);
                _contentType = contentType;
                // A null body becomes an empty byte array, so Content-Length reads "0".
                _body = Encoding.UTF8.GetBytes(body ?? string.Empty);
            }

            public int Status { get; private set; } = 200;

            /// <summary>
            /// Case-insensitive, so lookups such as "content-type" find "Content-Type".
            /// </summary>
            public IDictionary<string, string> ResponseHeaders { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            public string Body => Encoding.UTF8.GetString(_output.ToArray());

            public override string GetUriPath() => _path;
            public override string GetQueryString() => _query;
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
            /// Strips leading '~' and '/' before combining: "~/data/charts" maps to data\charts
            /// under the base directory, and null maps to the base directory itself.
            /// </summary>
            public override string MapPath(string virtualPath) => Path.Combine(BaseDirectory, (virtualPath ?? string.Empty).TrimStart('~', '/'));
            public override string GetFilePathTranslated() => Path.Combine(BaseDirectory, _path.TrimStart('/'));

            /// <summary>
            /// Only Content-Type and Content-Length are answered; every other known header reads as
            /// null.
            /// </summary>
            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderContentType)
                    return _contentType;
                if (index == HeaderContentLength)
                    return _body.Length.ToString();
                return null;
            }

            public override byte[] GetPreloadedEntityBody() => _body;
            public override int GetPreloadedEntityBodyLength() => _body.Length;
            public override int GetTotalEntityBodyLength() => _body.Length;
            /// <summary>
            /// The whole body is preloaded, so ReadEntityBody never has more to give and returns 0.
            /// </summary>
            public override bool IsEntireEntityBodyIsPreloaded() => true;
            public override int ReadEntityBody(byte[] buffer, int size) => 0;

            public override void SendStatus(int statusCode, string statusDescription) => Status = statusCode;
            /// <summary>
            /// The known header index is turned into its name through
            /// HttpWorkerRequest.GetKnownResponseHeaderName.
            /// </summary>
            public override void SendKnownResponseHeader(int index, string value) => ResponseHeaders[GetKnownResponseHeaderName(index)] = value;
            public override void SendUnknownResponseHeader(string name, string value) => ResponseHeaders[name] = value;
            public override void SendResponseFromMemory(byte[] data, int length) => _output.Write(data, 0, length);
            /// <summary>
            /// Responses sent from files are dropped and never reach Body.
            /// </summary>
            public override void SendResponseFromFile(string filename, long offset, long length) { }
            public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
            public override void FlushResponse(bool finalFlush) { }
            public override void EndOfRequest() { }
        }
    }
}
