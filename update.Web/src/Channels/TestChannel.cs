/*
 * Provides test endpoints for the channel stack. They cover echoes through each kind of writer,
 * deliberate exceptions after partial output, a sleep that notices disconnects, an async operation
 * polled by process id, a cancellable background job, test data set handling and reading workflow
 * XML as JSON. PreInvoke refuses calls unless the runtime environment is Test. The data set
 * methods go through AsAuthenticatedUser, which reuses the caller's session when it is
 * authenticated and otherwise runs the work in a fresh session for a special user. Async starts a
 * process whose result GetAsyncResult later polls.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Configuration.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Web.Base.Contracts.Channels;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Data.Tests;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Views;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Lib.Workflows;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Lib.Jobs;
using update.Lib.Logging;
using update.Lib.Reflection;
using update.Lib.Threading;
using update.Lib.Web.Json;
using update.Server.Web.Extensions;
using update.Web.Channels.Feeds;
using update.Web.Contracts.Services;
using update.Web.Extensions;
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Sessions;
using update.Web.Base.Contracts;
using update.Lib.Xml;
using Task = System.Threading.Tasks.Task;

namespace update.Web.Channels
{
    [ Channel ]
    [ExcludeFromCodeCoverage]
    public class TestChannel : Channel, IAllowAnonymousAccess, IChannelPreInvoke
    {
        /// <summary>
        /// Compares the configured runtime environment with "Test" ordinally, ignoring case. Any
        /// other value, including null, throws AccessDeniedException.
        /// </summary>
        public void PreInvoke ( System.Reflection.MethodInfo method, IDictionary<string, object> parameters )
        {
            if ( string.Compare( WebApplication.Current.Settings.RuntimeEnvironment, "Test", StringComparison.OrdinalIgnoreCase ) != 0 )
                throw new AccessDeniedException("Access denied");
        }

        #region CHANNEL METHOD: Echo

        /// <summary>
        /// Each echo variant returns the message through a different result type: a named value on
        /// the channel writer, an XML element, an HTML page or a serialized object.
        /// </summary>
        [ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.Post)]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "The channel framework does not support static channel methods.")]
        public void Echo(IChannelWriter writer, string message)
        {
            writer.Write("echo", message);
        }

        [ ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.Post) ]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "The channel framework does not support static channel methods.")]
        public void EchoXml(XmlWriter writer, string message)
        {
            writer.WriteElementString("echo", message);
        }

        [ ChannelMethod(HttpMethodProtection=HttpMethodProtectionOptions.Post) ]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "The channel framework does not support static channel methods.")]
        public void EchoHtml(IOutput output, string message)
        {
            // The message is HTML-encoded before it goes into the page. Disposing the StreamWriter
            // also closes the stream returned by GetOutputStream.
            output.ContentType = "text/html";

            using ( var writer = new StreamWriter ( output.GetOutputStream() ) )
                writer.Write ( "<?doctype html><html><head><title>Echo</title></head><body><h1>Echo</h1><p>" + HttpUtility.HtmlEncode(message) + "</p></body></html>" );
        }

        [ ChannelMethod ( HttpMethodProtection = HttpMethodProtectionOptions.Post ) ]
        [ SuppressMessage ( "Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "The channel framework does not support static channel methods." ) ]
        public EchoModel EchoObject ( string message )
        {
            return new EchoModel { Echo = message };
        }

        #endregion

        #region CHANNEL METHOD: EchoDate

        /// <summary>
        /// Returns the received value unchanged, so whatever the client gets back reflects only how
        /// the channel parses and serializes DateTime values.
        /// </summary>
        [ChannelMethod]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "The channel framework does not support static channel methods.")]
        public DateTime EchoDate(DateTime date)
        {
            return date;
        }

        #endregion

        #region CHANNEL METHOD: Sleep

        /// <summary>
        /// Pausing for a given amount of milliseconds. Will also stop when client disconnects.
        /// </summary>
        [ChannelMethod]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "The channel framework does not support static channel methods.")]
        public void Sleep(IChannelWriter writer, int milliseconds)
        {
            Log.Current.Debug(LogFacilities.Tests, string.Format(CultureInfo.InvariantCulture, "Waiting for {0}ms.", milliseconds));

            // Waits in steps of at most 500 ms. For 0 or a negative value the loop never runs and
            // 0 is reported. The last step is not shortened, so for 1200 ms the loop sleeps three
            // times and writes 1500.
            int remain = milliseconds;
            int interval = Math.Min(500, milliseconds);

            while (remain > 0)
            {
                // The connection is checked before every step. A disconnect therefore ends the
                // wait within one interval, and sleptFor then counts only the completed steps.
                if (!HttpContext.Current.Response.IsClientConnected)
                {
                    Log.Current.Debug(LogFacilities.Tests, "Client disconnected! Stopping wait...");
                    break;
                }

                Thread.Sleep(interval);
                remain -= interval;
            }

            var sleptFor = milliseconds - remain;

            Log.Current.Debug(LogFacilities.Tests, string.Format(CultureInfo.InvariantCulture, "Waited for {0}ms.", sleptFor));

            writer.Write("sleptFor", sleptFor);
        }

        #endregion

        #region CHANNEL METHOD: Throw

        /// <summary>
        /// Writing a result value and throws an exception.
        /// </summary>
        [ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.Post)]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "The channel framework does not support static channel methods.")]
        public void Throw(IChannelWriter writer, string message)
        {
            // The value is written first, so the exception is raised after the writer already
            // holds a result.
            writer.Write("message", message);
            throw new BusinessLogicException(ErrorUids.Default.Unspecified, message);
        }

        [ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.Post)]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "The channel framework does not support static channel methods.")]
        public void ThrowXml(XmlWriter writer, string message)
        {
            // XML counterpart of Throw: the element is written before the exception.
            writer.WriteElementString("message", message);
            throw new BusinessLogicException(ErrorUids.Default.Unspecified, message);
        }

        #endregion

        #region CHANNEL METHOD: ThrowExport

        /// <summary>
        /// Writing a result value and throws an exception.
        /// </summary>
        [ ChannelMethod ]
        [ SuppressMessage ( "Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "The channel framework does not support static channel methods." ) ]
        public void ThrowExport ( IOutput output, string message, string contentType )
        {
            // The caller's content type is set and the message flushed to the output stream before
            // the throw, so bytes are already in the stream when the error is raised. The writer
            // is not disposed, which leaves the stream open.
            output.ContentType = contentType;
            var writer = new StreamWriter ( output.GetOutputStream() );
            writer.Write ( message );
            writer.Flush();

            throw new BusinessLogicException ( ErrorUids.Default.Unspecified, message );
        }

        #endregion

        #region CHANNEL METHOD: Async

        [ChannelMethod]
        public void Async(IChannelWriter writer, int milliseconds)
        {
            Log.Current.Debug(LogFacilities.Tests, string.Format(CultureInfo.InvariantCulture, "Executing async operation for {0}ms.", milliseconds));

            var processService = Services.Get<IProcessService>();

            // Sleeps in steps of a tenth of the requested time, but at least 10 ms, and sets
            // PercentComplete before each step; it stops early once aborted. For 1000 ms that is
            // ten 100 ms steps reporting 0, 10, up to 90 percent. For 0 or less the loop is
            // skipped and 1 is returned at once, so the division by milliseconds is never reached
            // with a zero divisor.
            var operation = new AsyncOperation<int>(o =>
            {
                var remain = 0;
                var interval = Math.Max ( milliseconds/10, 10 );

                while (!o.IsAborted && remain < milliseconds)
                {
                    o.PercentComplete = remain*100.0/milliseconds;

                    Thread.Sleep(interval);
                    remain += interval;
                }

                return 1;
            });

            operation.Execute();
         
            // The operation is wrapped as a process by the process service, and
            // AsyncProcessChannel writes that process to the caller.
            var process = processService.AsProcess ( operation );

            AsyncProcessChannel.Feed ( writer, process );
        }

        [ChannelMethod]
        public void GetAsyncResult ( IChannelWriter writer, string processId, bool abort )
        {
            Log.Current.Debug ( LogFacilities.Tests, string.Format(CultureInfo.InvariantCulture, "Polling for async operation '{0}'", processId) );

            // Polling and aborting are both left to AsyncProcessChannel; the abort flag is passed
            // through with the process id.
            AsyncProcessChannel.FeedAsyncResult ( Services, writer, processId, abort );
        }

        #endregion

        #region CHANNEL METHOD: StartJob

        [ChannelMethod]
        public void StartJob ( IChannelWriter writer, int milliseconds )
        {
            var jobService = Services.Get<IJobManager>();

            // The job counts up in steps of a tenth of the requested time, at least 10 ms. It
            // checks the token before each sleep, so a cancelled job ends with an
            // OperationCanceledException within one step. ExternalKey is a new GUID on every call.
            // SessionId is null when TryGet finds no ISessionId.
            var job = new InProcJobDescription
            {
                ExternalKey = Guid.NewGuid().ToString(),
                Job = new CancellableFuncJob<object>(cancellationToken =>
                {
                    var remain = 0;
                    var interval = Math.Max ( milliseconds/10, 10 );

                    while (remain < milliseconds)
                    {
                        cancellationToken.ThrowIfCancellationRequested();                       
                        Thread.Sleep(interval);
                        remain += interval;
                    }

                    return 1;
                }),
                SessionId = Services.TryGet<ISessionId>()?.Id
            };

            // Enqueues the job and writes its state back to the caller without waiting for it to
            // finish. The job is handed on with its description, so it runs in the caller's session
            // rather than in a new server session created into it.
            jobService
                .Enqueue ( job, job.Job )
                .Feed ( writer, Services );
        }

        #endregion

        #region CHANNEL METHOD: CreateDataSet

        /// <summary>
        /// Each data set entry point wraps a static worker in AsAuthenticatedUser. The worker runs
        /// either in the caller's authenticated session or in a new session set up for a special
        /// user.
        /// </summary>
        public CreateDataSetResult CreateDataSet(string dataSet, TestDataSetCreateRecordOptions options)
        {
            return AsAuthenticatedUser(services => CreateDataSet(services, dataSet, options));
        }

        public TestDataSet LoadDataSet ( string dataSet )
        {
            return AsAuthenticatedUser(services => LoadDataSet(services, dataSet));
        }

        public TestDataSet LoadDataSetFromQuery ( string statement )
        {
            return AsAuthenticatedUser(services => LoadDataSetFromQuery(services, statement));
        }

        public void UndoCreateDataSet ( string undoToken )
        {
            AsAuthenticatedUser(services => UndoCreateDataSet(undoToken, services));
        }

        /// <summary>
        /// Unlike the other data set methods, this one uses the channel's Services directly without
        /// a session check. It returns the same instance it was given, after ReloadRecords.
        /// </summary>
        public TestDataSet ReloadDataSet(TestDataSet dataSet)
        {
            var service = Services.Get<ITestDataSetService>();

            service.ReloadRecords(dataSet);

            return dataSet;
        }

        /// <summary>
        /// Loads the set first, then creates its records. The token returned by CreateRecords is
        /// handed back with the data set so it can later be passed to UndoCreateDataSet.
        /// </summary>
        private static CreateDataSetResult CreateDataSet(IServiceLocator services, string dataSet, TestDataSetCreateRecordOptions options)
        {
            var testDataSet = LoadDataSet(services, dataSet);
            var undoToken = services.Get<ITestDataSetService>().CreateRecords(testDataSet, options);

            return new CreateDataSetResult
                {
                    DataSet = testDataSet,
                    UndoToken = undoToken
                };
        }

        private static TestDataSet LoadDataSet(IServiceLocator services, string dataSet)
        {
            var service = services.Get<ITestDataSetService>();

            // A string containing a newline is taken as the data set's content and read through a
            // StringReader. Any other string is taken as a name, looked up for the application's
            // vertical in the datasets folder under the test workflows directory.
            if ( dataSet.IndexOf("\n", StringComparison.Ordinal) >= 0 )
            {
                using ( var reader = new StringReader ( dataSet ) )
                    return service.LoadDataSet(reader, null);
            }
            else
            {
                var vertical = services.Get<ICrmBaseApplication>().Vertical;

                return service.LoadDataSet(dataSet, vertical, MakeWorkflowPath("datasets"));
            }
        }

        private static TestDataSet LoadDataSetFromQuery ( IServiceLocator services, string statement )
        {
            var query = new QueryCommand ( statement )
            {
                MaxRows = 1073741823,
            };

            // The statement runs against the given services, and its whole result is handed to the
            // data set service to build the test data set.
            var queryResult = query.Execute ( services );

            var service = services.Get<ITestDataSetService>();
            return service.LoadDataSet ( queryResult );
        }

        /// <summary>
        /// Returns true only so the method fits the Func&lt;IServiceLocator, T&gt; that
        /// AsAuthenticatedUser takes; the value carries no outcome.
        /// </summary>
        private static bool UndoCreateDataSet ( string undoToken, IServiceLocator services )
        {
            services.Get<ITestDataSetService>().UndoCreateRecords(undoToken);
            return true;
        }

        /// <summary>
        /// Locates a workflow XML file under the test workflows folder and writes it as JSON to the
        /// writer.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "The channel framework does not support static channel methods.")]
        public void GetWorkflow(IJsonWriter writer, string name, string @namespace)
        {
            var path = MakeWorkflowPath(null);

            if (!string.IsNullOrEmpty(@namespace))
            {
                // Whatever TrimStart leaves of the namespace has its leading dots removed and
                // other dots turned into directory separators. A remainder of ".Sales.Orders"
                // becomes Sales\Orders on Windows.
                var folder = @namespace.TrimStart("update.Web.Tests.Workflows");

                if (!string.IsNullOrEmpty(folder))
                {
                    folder = folder.TrimStart('.').Replace('.', Path.DirectorySeparatorChar);
                    path = Path.Combine(path, folder);
                }
            }

            // The base path gets a trailing separator before the prefix check, so a sibling folder
            // whose name merely begins with "workflows" does not pass.
            var basePath = Path.GetFullPath(MakeWorkflowPath(null));
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                basePath += Path.DirectorySeparatorChar;

            // GetFullPath resolves ".." segments, and Path.Combine returns name unchanged when it
            // is rooted. A name that leaves the base folder either way fails the check and throws
            // ArgumentException.
            var fullPath = Path.GetFullPath(Path.Combine(path, name));
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("The workflow must be located in the workflow folder.", "name");

            using (var xml = XmlReader.Create(fullPath))
                WorkflowTools.ToJson(xml, writer);
        }

        /// <summary>
        /// Gives the application base directory joined with data\tests\workflows, or that folder
        /// joined with path when one is given; MakeWorkflowPath("datasets") names the data set
        /// folder.
        /// </summary>
        private static string MakeWorkflowPath(string path = null)
        {
            var basePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"data\tests\workflows");

            return (path == null) ? basePath : Path.Combine(basePath, path);
        }

        /// <summary>
        /// With an existing, authenticated session, the delegate runs directly on the channel's
        /// Services. Otherwise it runs on a thread pool task inside a new Session scope, where a
        /// special user session is created with "Special" before the delegate runs, and the scope
        /// is disposed afterwards. The caller blocks on Wait, so an exception from the delegate
        /// reaches the caller wrapped in an AggregateException.
        /// </summary>
        private T AsAuthenticatedUser<T> ( Func<IServiceLocator, T> toExecute )
        {
            var session = Services.TryGet<ICrmBaseSession>();

            if ( session != null && session.IsAuthenticated() )
                return toExecute ( Services );

            var task = Task.Run(() =>
                {
                    using ( update.Lib.ComponentModel.Session.CreateScope() )
                    {
                        var services = update.Lib.ComponentModel.Session.Current;
                        CrmBaseApplicationExtensions.CreateSpecialUserSession ( Application.Current.Get<ICrmBaseApplication>(), services, "Special" );
                        return toExecute ( services );
                    }
                });

            task.Wait();
            return task.Result;
        }

        #region STRUCT: CreateDataSetResult

        /// <summary>
        /// Result of CreateDataSet: the loaded data set together with the token for
        /// UndoCreateDataSet.
        /// </summary>
        [ GeneratedCode ( "update.xsd.codegenerator.wcf", "8.0" ) ]
        public class CreateDataSetResult
        {
            public TestDataSet DataSet   { get; set; }
            public string      UndoToken { get; set; }
        }

        #endregion

        #region STRUCT: EchoModel

        /// <summary>
        /// Result shape of EchoObject, carrying the message in Echo.
        /// </summary>
        [ GeneratedCode ( "update.xsd.codegenerator.wcf", "8.0" ) ]
        public class EchoModel
        {
            public string Echo { get; set; }
        }

        #endregion

        #endregion
    }
}
