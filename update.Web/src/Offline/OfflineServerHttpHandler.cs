/*
 * Dispatches offline-client HTTP requests by reading the required Mode parameter, creating the
 * request object registered as "OfflineRequest/" plus that mode, giving it a facility log and
 * running it. Any failure that does not corrupt process state becomes an HTTP error response in
 * OnError, which maps known exception types to status codes and messages. The full exception text
 * goes into the body only when debugging is enabled.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security;
using System.Web;
using System.Web.SessionState;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Services;
using update.Web.Offline.Requests;

namespace update.Web.Offline
{
    internal sealed class OfflineServerHttpHandler : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// The handler keeps no fields and holds no per-request state, so one instance can serve
        /// many requests.
        /// </summary>
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            try
            {
                var mode = context.Request.Params["Mode"];
                if (string.IsNullOrEmpty(mode))
                {
                    throw new InvalidOperationException("Missing required argument 'Mode'.");
                }

                var log = Log.CreateFacilityLog(LogFacilities.Offline, null);
                log.Debug("Request ==> '{0}', {1}", mode, context.Request.Url);

                // For example, Mode=BrowseFiles resolves the class exported as
                // "OfflineRequest/BrowseFiles", and the current HttpContext is passed as its only
                // constructor argument.
                var request = (OfflineRequestBase)ServiceManager.BestLocator.Get<IServiceFactory>().CreateInstance((ServiceId)("OfflineRequest/" + mode), new object[] { context });
                request.Log = log;
                request.Execute();

                log.Debug("Request <== '{0}', {1}", mode, context.Request.Url);
            }
            catch (Exception ex)
            {
                // Exceptions that corrupt process state are rethrown rather than turned into an
                // ordinary error response.
                if (ex.IsCorruptingState())
                {
                    throw;
                }
                OnError(context, ex);
            }
        }

        private static void OnError(HttpContext context, Exception ex)
        {
            Log.Current.Error(LogFacilities.Offline, string.Format(CultureInfo.InvariantCulture, "Request <== Processing of '{0}' failed with an exception", context.Request.Url), ex);

            HttpResponse response = context.Response;

            response.Clear();

            // The default is 400 with the exception's own message; the type checks below replace
            // both for known cases.
            HttpStatusCode httpStatusCode = HttpStatusCode.BadRequest;
            string message = ex != null ? ex.Message : "Bad request";

            if (ex is AccessDeniedException)
            {
                httpStatusCode = HttpStatusCode.Unauthorized;
                message = "Authentication required";
                // The Basic challenge header goes with the 401 so the client knows credentials are
                // expected.
                response.AddHeader("WWW-Authenticate", "BASIC Realm=update CRM");
            }
            else if (ex is FileNotFoundException)
            {
                httpStatusCode = HttpStatusCode.NotFound;
                message = "Not found";
            }
            else if (ex is Crm.Contracts.Exceptions.InvalidLoginException || ex is SecurityException)
            {
                httpStatusCode = HttpStatusCode.Forbidden;
                message = "Access denied";
            }
            // Stops IIS from replacing this status and description with its own error page.
            response.TrySkipIisCustomErrors = true;
            response.StatusCode = (int)httpStatusCode;
            response.SetStatusDescription(message);

            // The stack trace is written only in debug builds; otherwise the client sees just the
            // status line.
            if (context.IsDebuggingEnabled && ex != null)
            {
                response.ContentType = "text/plain";
                response.Write(ex.ToString());
            }
            response.Flush();
        }
    }
}
