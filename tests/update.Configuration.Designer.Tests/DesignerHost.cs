/*
 * Each host makes its own temporary folder, database and settings file. It sets the app domain's
 * virtual and physical paths, then creates the hosting environment and a session before any
 * request runs. Every request gets a new TestWorkerRequest and HttpContext, made current while the
 * handler runs. The response is then flushed and the written bytes returned. The database name is
 * fixed and the hosting environment is process-wide, so one host must be disposed before the next
 * is made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Xml;
using Npgsql;
using update.Lib.ComponentModel;
using update.Web.Base.Channels;

namespace update.Configuration.Designer.Tests
{
    /// <summary>
    /// Starts the host the way the web program does, with the web base, the configuration and the
    /// designer plug-ins over a fresh PostgreSQL configuration database made from the shipped
    /// ConfigurationDatabase.sql and the test's data, and keeps a session open.
    /// Send passes one request through ChannelHttpHandler inside an operation scope.
    /// </summary>
    internal sealed class DesignerHost : IDisposable
    {
        /// <summary>
        /// The server string has no database name: CreateDatabase adds postgres for the drop and
        /// create, then the test database.
        /// </summary>
        private static readonly string Server = Environment.GetEnvironmentVariable("CONFIGURATION_TEST_DB")
            ?? "Host=127.0.0.1;Port=5432;Username=notif;Password=notif";
        private static readonly string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Opened last in the constructor and disposed first in Dispose, before the hosting
        /// environment is torn down.
        /// </summary>
        private readonly IDisposable _session;

        /// <summary>Configuration 1 derives from the base configuration 0; DefaultUser works in it.</summary>
        private const string BaseData = @"
INSERT INTO portal_config (configid, name, parentid, updateable) VALUES (1, 'Custom', 0, 1);
INSERT INTO portal_user (loginname, configid, createnewgrouponchange, application, dynamicparent, processid) VALUES ('DefaultUser', 1, 0, 'update.generic', 0, -1);";

        /// <param name="settingsTemplate">A settings file (such as designer/settings.xml) to start from instead,
        /// with its database and its log moved to the test's.</param>
        public DesignerHost(string data, string designerSettings = "", string configurationSettings = "", string settingsTemplate = null)
        {
            // A new GUID-named folder per host holds the settings file and log, and Dispose
            // removes it.
            Folder = Path.Combine(Path.GetTempPath(), "update.Configuration.Designer.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // The database is made before the settings are written because its connection string
            // goes into them.
            ConnectionString = CreateDatabase(data);
            var settingsFile = Path.Combine(Folder, "settings.xml");
            if (settingsTemplate != null)
            {
                var settings = new XmlDocument();
                settings.Load(settingsTemplate);
                // Only the PostgreSql text and the log writer's filePath are changed, so the
                // template's plug-ins and other settings stay as shipped.
                settings.SelectSingleNode("//update.configuration/PostgreSql").InnerText = ConnectionString;
                ((XmlElement)settings.SelectSingleNode("//Logging/Writer")).SetAttribute("filePath", Path.Combine(Folder, "host.log"));
                settings.Save(settingsFile);
            }
            else
            File.WriteAllText(settingsFile,
                "<settings><update.lib>" +
                "<Logging logLevel='Warning'><Writer type='update.Lib.Logging.Writers.FileLogWriter, update.Lib' name='file' filePath='" + Path.Combine(Folder, "host.log") + "' closeOnIdleTimeout='0'/><Channel writerName='file'/></Logging>" +
                "<PlugIns><PlugIn assembly='update.Web.Base'/><PlugIn type='update.Web.Base.Channels.PlugIn, update.Web.Base.Channels'/>" +
                "<PlugIn type='update.Configuration.PlugIn, update.Configuration'/><PlugIn type='update.Configuration.Designer.PlugIn, update.Configuration.Designer'/></PlugIns>" +
                "</update.lib><update.configuration><PostgreSql>" + ConnectionString + "</PostgreSql><VersionCheckOff>true</VersionCheckOff>" + configurationSettings + "</update.configuration>" +
                "<update.configuration.designer>" + designerSettings + "<AuthenticationSettings validationKey='" + new string('1', 40) + "' decryptionKey='" + new string('2', 48) + "'/>" +
                "</update.configuration.designer></settings>");
            // ASP.NET reads the application's virtual path and physical folder from these
            // app-domain keys, so ~ paths resolve to the test output folder.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", BaseDirectory);
            // The settings file written above is loaded through SettingsLocation.
            HostingEnvironment.Create(() => new DefaultHostingEnvironment { Name = "test", SettingsLocation = settingsFile });
            _session = Session.CreateScope();
        }

        public string Folder { get; }

        public string ConnectionString { get; }

        /// <summary>A channel request: GET, or POST of the JSON body.</summary>
        public string Send(string url, string json = null) => Process(new ChannelHttpHandler(), url, json, "application/json");

        /// <summary>A page request: GET, or POST of the form fields.</summary>
        public string Render(IHttpHandler page, string url, string form = null) => Process(page, url, form, "application/x-www-form-urlencoded");

        private string Process(IHttpHandler handler, string url, string body, string contentType)
        {
            // A null body means GET, and anything else is posted with the given content type.
            var worker = new TestWorkerRequest(body == null ? "GET" : "POST", url, body, contentType);
            var context = new HttpContext(worker);
            // Code that reads the static context sees this request. The finally block always
            // clears it, even when the handler throws.
            HttpContext.Current = context;
            try
            {
                // Each request runs inside its own operation scope, which is disposed before the
                // response is flushed.
                using (Operation.CreateScope())
                {
                    handler.ProcessRequest(context);
                }
                // Flushing pushes the buffered output through SendResponseFromMemory into the
                // worker, which Body then decodes.
                context.Response.Flush();
            }
            finally
            {
                HttpContext.Current = null;
            }
            return worker.Body;
        }

        /// <summary>
        /// Opens a new connection for each call and returns the first column of the first row.
        /// PostgreSQL counts come back as long, which is why the tests compare with 0L.
        /// </summary>
        public object Scalar(string sql)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                return new NpgsqlCommand(sql, connection).ExecuteScalar();
            }
        }

        public void Dispose()
        {
            _session.Dispose();
            HostingEnvironment.Dispose();
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// Clears the pools so no pooled connection holds the old database. It drops the database
        /// with FORCE, which ends any other sessions on it, and then creates it empty.
        /// </summary>
        private static string CreateDatabase(string data)
        {
            const string name = "designer_test";
            NpgsqlConnection.ClearAllPools();
            // Enlist=false keeps this connection out of any ambient transaction, since PostgreSQL
            // refuses DROP DATABASE and CREATE DATABASE inside a transaction block.
            using (var connection = new NpgsqlConnection(Server + ";Database=postgres;Enlist=false"))
            {
                connection.Open();
                new NpgsqlCommand("DROP DATABASE IF EXISTS " + name + " WITH (FORCE)", connection).ExecuteNonQuery();
                new NpgsqlCommand("CREATE DATABASE " + name, connection).ExecuteNonQuery();
            }
            var connectionString = Server + ";Database=" + name;
            using (var connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                // The schema script from the output folder runs first. The base rows and the
                // test's rows then run together, so test data may refer to configuration 1 and
                // DefaultUser.
                new NpgsqlCommand(File.ReadAllText(Path.Combine(BaseDirectory, "ConfigurationDatabase.sql")), connection).ExecuteNonQuery();
                new NpgsqlCommand(BaseData + data, connection).ExecuteNonQuery();
            }
            return connectionString;
        }

        /// <summary>A request as the web server hands it to ASP.NET; the response body and status are kept.</summary>
        private sealed class TestWorkerRequest : HttpWorkerRequest
        {
            private readonly string _method, _path, _query, _contentType;
            private readonly byte[] _body;
            /// <summary>
            /// Collects every chunk the response writes, and Body decodes it as UTF-8.
            /// </summary>
            private readonly MemoryStream _output = new MemoryStream();

            public TestWorkerRequest(string method, string url, string body, string contentType)
            {
                _method = method;
                _contentType = contentType;
                // Splits at the first '?': the path comes before it and the query after it,
                // without the mark. A URL with no '?' gets an empty query.
                var question = url.IndexOf('?');
                _path = question < 0 ? url : url.Substring(0, question);
                _query = question < 0 ? string.Empty : url.Substring(question + 1);
                // A null body becomes an empty array, so a GET reports Content-Length 0 and no
                // content type.
                _body = Encoding.UTF8.GetBytes(body ?? string.Empty);
            }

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
            /// Strips leading ~ and / so Path.Combine treats the virtual path as relative. A rooted
            /// second argument would replace the base folder.
            /// </summary>
            public override string MapPath(string virtualPath) => Path.Combine(BaseDirectory, (virtualPath ?? string.Empty).TrimStart('~', '/'));
            public override string GetFilePathTranslated() => Path.Combine(BaseDirectory, _path.TrimStart('/'));
            /// <summary>
            /// The content type is reported only when there is a body, while Content-Length is
            /// always reported.
            /// </summary>
            public override string GetKnownRequestHeader(int index) =>
                index == HeaderContentType && _body.Length > 0 ? _contentType : index == HeaderContentLength ? _body.Length.ToString() : null;
            public override byte[] GetPreloadedEntityBody() => _body;
            public override int GetPreloadedEntityBodyLength() => _body.Length;
            public override int GetTotalEntityBodyLength() => _body.Length;
            /// <summary>
            /// The whole body is handed over preloaded, so ReadEntityBody has nothing more to
            /// supply and returns 0.
            /// </summary>
            public override bool IsEntireEntityBodyIsPreloaded() => true;
            public override int ReadEntityBody(byte[] buffer, int size) => 0;
            public override void SendStatus(int statusCode, string statusDescription) { }
            /// <summary>
            /// Response headers are not recorded.
            /// </summary>
            public override void SendKnownResponseHeader(int index, string value) { }
            public override void SendUnknownResponseHeader(string name, string value) { }
            public override void SendResponseFromMemory(byte[] data, int length) => _output.Write(data, 0, length);
            /// <summary>
            /// Responses sent from files are not captured, so Body holds only what was written from
            /// memory.
            /// </summary>
            public override void SendResponseFromFile(string filename, long offset, long length) { }
            public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
            public override void FlushResponse(bool finalFlush) { }
            public override void EndOfRequest() { }
        }
    }
}
