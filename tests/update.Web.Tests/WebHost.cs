using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using System.Xml.Linq;
using update.Crm.Contracts;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Sessions;
using update.Lib.Extensions;
using update.Web.Base.Channels;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace update.Web.Tests
{
    /// <summary>
    /// Starts the host the way the web program does, over a settings file whose plug-in list is the CRM part of
    /// web/settings.xml: update.Web.Base and its channels, the configuration (web/system's Config_*.xml), the CRM base
    /// on the core stand-in (over a copy of its sample data: FI, KP, user SU/crm), the application layer and update.Web.
    /// Send passes one request through ChannelHttpHandler, in the session scope of the host's session id (the cookie
    /// of the web program) and an operation scope, as the web program's Global does.
    /// </summary>
    internal sealed class WebHost : IDisposable
    {
        private static readonly string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string _currentDirectory = Environment.CurrentDirectory;
        private readonly Dictionary<string, HttpSessionStateContainer> _sessions = new Dictionary<string, HttpSessionStateContainer>();

        /// <param name="data">Adds to the copy of the sample data before the core stand-in opens it.</param>
        public WebHost(Action<XDocument> data = null)
        {
            Folder = Path.Combine(Path.GetTempPath(), "update.Web.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Folder, "system"));
            File.Copy(Path.Combine(BaseDirectory, "data", "crm-data.xml"), DataFile);
            if (data != null)
            {
                var document = XDocument.Load(DataFile);
                data(document);
                document.Save(DataFile);
            }
            foreach (var config in Directory.GetFiles(Path.Combine(BaseDirectory, "system"), "Config_*.xml"))
            {
                File.Copy(config, Path.Combine(Folder, "system", Path.GetFileName(config)));
            }
            var settingsFile = Path.Combine(Folder, "settings.xml");
            File.WriteAllText(settingsFile,
                "<settings><update.lib>" +
                "<Logging logLevel='Warning'><Writer type='update.Lib.Logging.Writers.FileLogWriter, update.Lib' name='file' filePath='" + Path.Combine(Folder, "host.log") + "' closeOnIdleTimeout='0'/><Channel writerName='file'/></Logging>" +
                "<PlugIns><PlugIn assembly='update.Web.Base'/><PlugIn type='update.Web.Base.Channels.PlugIn, update.Web.Base.Channels'/>" +
                "<PlugIn type='update.Configuration.PlugIn, update.Configuration'/><PlugIn type='update.Crm.Base.PlugIn, update.Crm'/>" +
                "<PlugIn type='update.Crm.PlugIn, update.Crm.Application'/><PlugIn type='update.Web.PlugIn, update.Web'/></PlugIns></update.lib>" +
                "<update.web><Name>CRM web</Name><SessionTempPath>" + Path.Combine(Folder, "sessions") + "</SessionTempPath></update.web>" +
                "<update.configuration><XmlStoragePath>.</XmlStoragePath><ApplicationName>update.crm</ApplicationName></update.configuration>" +
                "<update.crm.base><SystemFolder>" + Path.Combine(Folder, "system") + "</SystemFolder><CoreSystemFolder>" + Folder + "</CoreSystemFolder><ApplicationType>Web</ApplicationType>" +
                "<Users><User type='Default'><Name>SU</Name><Password>crm</Password></User><User type='Special'><Name>SU</Name><Password>crm</Password></User></Users>" +
                "<AuthenticationSettings validationKey='" + new string('a', 64) + "' decryptionKey='" + new string('b', 48) + "'/></update.crm.base>" +
                "<update.crm.core type='update.Crm.Core.CoreApplication, update.Crm.Core'><Settings><core><data><file>crm-data.xml</file></data></core></Settings></update.crm.core>" +
                "</settings>");
            // What the ASP.NET host sets for the application domain, so System.Web finds the application folder.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", BaseDirectory);
            HostingEnvironment.Create(() => new DefaultHostingEnvironment { Name = "test", SettingsLocation = settingsFile });
        }

        public string Folder { get; }

        /// <summary>The core stand-in's data file, which it rewrites when data changes.</summary>
        public string DataFile => Path.Combine(Folder, "crm-data.xml");

        /// <summary>The session cookie of the client that Send speaks for.</summary>
        public string SessionId { get; } = "client1";

        public int StatusCode { get; private set; }

        public static object Parse(string text) => new JavaScriptSerializer().DeserializeObject(text);

        /// <summary>The part of a parsed answer that the path names: a name steps into an object, a number into an array.</summary>
        public static object Value(object answer, params object[] path)
        {
            foreach (var step in path)
            {
                answer = step is int ? ((object[])answer)[(int)step] : ((Dictionary<string, object>)answer)[(string)step];
            }
            return answer;
        }

        /// <summary>The message of an error answer.</summary>
        public static string Error(Dictionary<string, object> answer) => (string)Value(answer, "error", "message");

        /// <summary>Posts to api/{method} and parses the answer, whatever its type.</summary>
        public static object Answer(WebHost host, string method, string json) => Parse(host.Send("POST", "/api/" + method, "application/json", json));

        /// <summary>The records of an info area in the core stand-in's data file.</summary>
        public static XElement[] Records(WebHost host, string area) =>
            XDocument.Load(host.DataFile).Descendants("record").Where(r => (string)r.Attribute("area") == area).ToArray();

        /// <summary>The data file's record of the id "StatNo-SeqNo"; null when there is none.</summary>
        public static XElement Record(WebHost host, string area, string id) => Records(host, area).SingleOrDefault(r => (string)r.Attribute("id") == id);

        /// <summary>A field's value in a record of the data file; null when the record has none.</summary>
        public static string Field(XElement record, int field) =>
            record.Elements("value").Where(v => (int)v.Attribute("field") == field).Select(v => v.Value).SingleOrDefault();

        /// <summary>
        /// Loads the server part (update.Crm.Server) as its plug-in does: its to-do jobs, the CRM application as the session factory of
        /// queued jobs, SU as the user of type Server.
        /// </summary>
        public void JoinServer()
        {
            var server = typeof(update.Crm.Server.Jobs.MonitorTodosJob).Assembly;
            Application.Current.Get<IServiceFactory>().Register(server, true);
            var application = Application.Current.Get<ICrmBaseApplication>();
            Application.Current.Add((ISessionFactory)application);
            // The test host's settings name no user of type Server (web/settings.xml names SU).
            var type = application.GetType();
            while (type.GetField("_reservedUserCredentials", BindingFlags.NonPublic | BindingFlags.Instance) == null)
            {
                type = type.BaseType;
            }
            var users = (IDictionary)type.GetField("_reservedUserCredentials", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(application);
            users["Server"] = users["Default"];
        }

        /// <summary>Lets EscalateTodos and MonitorTodos of the joined server part show and queue the to-do and waits for its job.</summary>
        public IQueuedJob RunTodo(object todoRecordId)
        {
            var jobs = Application.Current.Get<IJobManager>();
            var escalate = jobs.Enqueue(new ScheduledJobDescription { JobName = "EscalateTodos", JobType = typeof(update.Crm.Server.Jobs.EscalateTodosJob) });
            escalate.Wait();
            Assert.Null(escalate.Error);
            var monitor = jobs.Enqueue(new ScheduledJobDescription { JobName = "MonitorTodos", JobType = typeof(update.Crm.Server.Jobs.MonitorTodosJob) });
            monitor.Wait();
            Assert.Null(monitor.Error);
            var job = jobs.FindJobByExternalKey("TD;" + todoRecordId);
            Assert.True(job.Wait(TimeSpan.FromSeconds(20)));
            return job;
        }

        /// <summary>Posts a JSON body to a channel method, e.g. Post("crud/read", "{...}"), and returns the answer parsed.</summary>
        public Dictionary<string, object> Post(string method, string json)
        {
            var answer = Send("POST", "/api/" + method, "application/json", json);
            try
            {
                return Parse(answer) as Dictionary<string, object>;
            }
            catch (ArgumentException)
            {
                throw new InvalidOperationException("Not a JSON answer (HTTP " + StatusCode + "): " + answer);
            }
        }

        /// <summary>Logs in through the web application's authentication channel.</summary>
        public Dictionary<string, object> Login(string userName = "SU", string password = "crm") =>
            Post("authentication/login", new JavaScriptSerializer().Serialize(new { UserName = userName, Password = password }));

        public string Send(string method, string url, string contentType = null, string body = null)
        {
            var worker = new TestWorkerRequest(method, url, contentType, body);
            var context = new HttpContext(worker);
            HttpSessionStateContainer state;
            if (!_sessions.TryGetValue(SessionId, out state))
            {
                state = new HttpSessionStateContainer(SessionId, new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
                _sessions.Add(SessionId, state);
            }
            SessionStateUtility.AddHttpSessionStateToContext(context, state);
            HttpContext.Current = context;
            try
            {
                using (Session.EnsureScope(SessionId))
                using (Operation.CreateScope(Session.Current))
                {
                    new ChannelHttpHandler().ProcessRequest(context);
                }
                context.Response.Flush();
            }
            finally
            {
                HttpContext.Current = null;
            }
            StatusCode = worker.Status;
            return worker.Body;
        }

        public void Dispose()
        {
            // The sessions end first, as the web program's sessions do before the application ends.
            foreach (var sessionId in _sessions.Keys)
            {
                Application.Current.Get<ISessionManager>().AbandonSession(sessionId);
            }
            HostingEnvironment.Dispose();
            Environment.CurrentDirectory = _currentDirectory;
            Directory.Delete(Folder, true);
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
            private readonly MemoryStream _output = new MemoryStream();

            public TestWorkerRequest(string method, string url, string contentType, string body)
            {
                _method = method;
                var question = url.IndexOf('?');
                _path = question < 0 ? url : url.Substring(0, question);
                _query = question < 0 ? string.Empty : url.Substring(question + 1);
                _contentType = contentType;
                _body = Encoding.UTF8.GetBytes(body ?? string.Empty);
            }

            public int Status { get; private set; } = 200;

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
            public override string MapPath(string virtualPath) => Path.Combine(BaseDirectory, (virtualPath ?? string.Empty).TrimStart('~', '/'));
            public override string GetFilePathTranslated() => Path.Combine(BaseDirectory, _path.TrimStart('/'));

            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderContentType)
                    return _contentType;
                if (index == HeaderContentLength)
                    return _body.Length.ToString();
                if (index == HeaderUserAgent)
                    return "update.Web.Tests";
                return null;
            }

            public override byte[] GetPreloadedEntityBody() => _body;
            public override int GetPreloadedEntityBodyLength() => _body.Length;
            public override int GetTotalEntityBodyLength() => _body.Length;
            public override bool IsEntireEntityBodyIsPreloaded() => true;
            public override int ReadEntityBody(byte[] buffer, int size) => 0;

            public override void SendStatus(int statusCode, string statusDescription) => Status = statusCode;
            public override void SendKnownResponseHeader(int index, string value) { }
            public override void SendUnknownResponseHeader(string name, string value) { }
            public override void SendResponseFromMemory(byte[] data, int length) => _output.Write(data, 0, length);
            public override void SendResponseFromFile(string filename, long offset, long length) { }
            public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
            public override void FlushResponse(bool finalFlush) { }
            public override void EndOfRequest() { }
        }
    }
}
