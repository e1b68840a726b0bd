/*
 * ASP.NET handler for service client traffic. Routed URLs for authorization and authentication are
 * served by dedicated methods. Every other request is parsed from a query string, from form fields
 * or from a binary body into a request code plus payload. That payload is forwarded to the
 * session's smart client, and the reply is written back as an octet stream. All processing runs
 * through Handle, which maps access denials to 403 and other failures to 500, tolerates the thread
 * aborts caused by Response.End and always flushes. The handler keeps no instance state, which is
 * why it declares itself reusable.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Routing;
using System.Web.SessionState;
using update.Crm.Core.Contracts;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Exceptions;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Web.WebServices
{
   /// <summary>
   /// Represents the HTTP handler for service client requests.
   /// </summary>
   internal sealed class ServiceClientHttpHandler : IHttpHandler, IRequiresSessionState
   {
      #region Nested Class: Request

      /// <summary>
      /// Parsed form of a service request: the request code and the raw payload bytes, which may be
      /// an empty array.
      /// </summary>
      private class Request
      {
         public RequestCode Code { get; set; }
         public byte[] InputData { get; set; }
      }

      #endregion

      /// <summary>
      /// Gets a value indicating whether another request can use the <see cref="T:System.Web.IHttpHandler"/> instance.
      /// </summary>
      /// <value>
      /// <c>true</c> if the <see cref="T:System.Web.IHttpHandler"/> instance is reusable; otherwise, <c>false</c>.
      /// </value>
      public bool IsReusable
      {
         // True is sound here because all work happens in static methods with no instance fields.
         get { return true; }
      }

      public void ProcessRequest(HttpContext context)
      {
         // get current http context's item
         var response = context.Response;
         // Disables caching first, so error responses as well as normal replies are never cached.
         response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
         Log.Current.Info(LogFacilities.ServiceClient, String.Format(CultureInfo.InvariantCulture, "Processing request '{0}'.",context.Request.RawUrl));

         // handle basic request handling
         var routeData = context.Items["RouteData"] as RouteData;
         object urlValue;
         // The url route value is only present when the request came through a route that defines
         // it; without it, every request is treated as a service request.
         if (routeData != null && routeData.Values.TryGetValue("url", out urlValue))
         {
            var url = (string)urlValue;

            // the base url for an update installation can also be plain text
            if ("authenticate.axd" == url)
            {
               Handle(context, ProcessAuthorization);
               return;
            }

            // url ends with the display name, so we have to do it this way
            if (url.EndsWith("RevolutionAuthentication.aspx", StringComparison.OrdinalIgnoreCase))
            {
               Handle(context, ProcessAuthentication);
               return;
            }
         }

         // try to parse incoming request
         var request = TryParseRequest(context);
         // Parse failures are answered with 400 directly, without going through Handle.
         if (request == null)
         {
            Log.Current.Warning(LogFacilities.ServiceClient, String.Format(CultureInfo.InvariantCulture, "Invalid request from '{0}'.",context.Request.UserHostAddress));
            HttpError(response, HttpStatusCode.BadRequest, "Invalid request.");
            return;
         }

         // handle the actual service requests
         Handle(context, c => ProcessRequest(c, request));
      }

      /// <summary>
      /// Sets the HTTP error status.
      /// </summary>
      /// <param name="response">The response.</param>
      /// <param name="statusCode">The status code.</param>
      /// <param name="statusDescription">The status description.</param>
      private static void HttpError(HttpResponse response, HttpStatusCode statusCode, string statusDescription)
      {
         // Sets the status, suppresses any body and ends the response, so nothing written earlier
         // is sent and no later code in the request runs.
         response.StatusCode = (int)statusCode;
         response.SetStatusDescription(statusDescription);
         response.SuppressContent = true;
         response.End();
      }

      /// <summary>
      /// Processes the request.
      /// </summary>
      /// <param name="context">The context.</param>
      /// <param name="request">The request.</param>
      private static void ProcessRequest(HttpContext context, Request request)
      {
         Log.Current.Info(LogFacilities.ServiceClient, String.Format(CultureInfo.InvariantCulture, "Processing service request '{0}' ({1} bytes).", request.Code, request.InputData == null ? 0 : request.InputData.Length));

         // check authenthicated session   
         var session = Session.Current.TryGet<ISession>() ?? throw new AccessDeniedException("No user has been authenticated.");

         // process
         var data = session.SmartClient.Request(request.Code, request.InputData);

         // write result
         var response = context.Response;
         response.ContentType = "application/octet-stream";
         // The length is set explicitly and is "0" when the client returns null, in which case no
         // body is written.
         response.AddHeader("Content-Length", data == null ? "0" : data.Length.ToString());
         if (data != null)
         {
            response.BinaryWrite(data);
         }

         Log.Current.Info(LogFacilities.ServiceClient, String.Format(CultureInfo.InvariantCulture, "Processed request '{0}' ({1} bytes).", request.Code, data == null ? 0 : data.Length));
      }

      private static void ProcessAuthorization(HttpContext context)
      {
         var form = context.Request.Form;
         var username = form["Username"];
         Log.Current.Info(LogFacilities.ServiceClient, String.Format(CultureInfo.InvariantCulture, "Authorization for user '{0}'.", username));

         var response = context.Response;
         // Answers with a fixed plain-text body and status 200 whatever the credentials; the
         // username is only logged.
         response.StatusCode = 200;
         response.ContentType = "text/plain";
         response.Write("update");
         response.End();
      }

      private static void ProcessAuthentication(HttpContext context)
      {
         var request = context.Request;
         var form = request.Form;
         var username = form["Username"];
         var password = form["Password"];
         var logout = form["Logout"];
         // Logout is requested only when the Logout field equals "true", ignoring case; any other
         // or missing value means login.
         var isModuleLogout = !string.IsNullOrEmpty(logout) && String.Compare(logout, "true", StringComparison.OrdinalIgnoreCase) == 0;
         Log.Current.Info(LogFacilities.ServiceClient, String.Format(CultureInfo.InvariantCulture, "Authentication for user '{0}'.", username));

         var response = context.Response;
         try
         {
            // get service locator bound to current execution thread
            var serviceComponent = Session.Current;

            var session = serviceComponent.TryGet<ISession>();
            // The first authentication on a session creates an ISession from the current
            // IApplication and stores it in the session's service locator, so later service
            // requests find it. Without an application the caller gets 503.
            if (session == null)
            {
               var application = serviceComponent.TryGet<IApplication>();
               if (application == null)
               {
                  HttpError(response, HttpStatusCode.ServiceUnavailable, "The service is currently unavailable.");
                  return;
               }

               // make new session available to service client
               session = application.CreateSession();
               serviceComponent.Add(typeof(ISession), session);
            }

            if (isModuleLogout)
            {
               session.Logout();

               // A logout answers with an empty body.
               response.Flush();
               response.End();
            }
            else
            {
               // Login uses the posted username and password plus a fixed user agent value.
               session.Login(new UserLoginRequest() { Username = username, Password = password, UserAgent = "WSC" });

               response.ContentType = "update/authentication";
               var content = session.UserName;
               var version = session.Application.GetVersionString(type: VersionStringType.Simple);

               // change verion info since legacy server expects a 7.0.7
               version = version.Replace("8.0.0-", "7.0.7-");

               // Body format is "UserName,StationNumber,version", e.g. a user "jdoe" on station 3
               // yields "jdoe,3," followed by the adjusted version string.
               content += "," + session.Application.StationNumber;
               content += "," + version;
               response.Write(content);
               response.End();
            }
         }
         catch (CoreException exc)
         {
            Log.Current.Error(LogFacilities.ServiceClient, String.Format(CultureInfo.InvariantCulture, "Authentication for user '{0}' failed.", username), exc);
            // Only CoreException is mapped here, to 403 with its message; any other exception
            // propagates to Handle.
            HttpError(response, HttpStatusCode.Forbidden, exc.Message);
         }

      }

      /// <summary>
      /// Tries the parse request.
      /// </summary>
      /// <param name="context">The context.</param>
      /// <returns></returns>
      /// <exception cref="System.ArgumentOutOfRangeException"></exception>
      private static Request TryParseRequest(HttpContext context)
      {
         // check method
         var request = context.Request;
         // GET reads the query string, form-encoded posts read the form fields, and any other body
         // is read as binary.
         if (request.HttpMethod == "GET")
            return TryParseGetRequest(context);

         // check form type
         if (request.ContentType.IndexOf("/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase) >= 0)
            return TryParseFormRequest(context);

         // otherwise parse binary request
         return TryParseBinaryRequest(context);
      }

      /// <summary>
      /// Tries the parse get request.
      /// </summary>
      /// <param name="context">The context.</param>
      /// <returns></returns>
      /// <exception cref="System.ArgumentOutOfRangeException">
      /// </exception>
      private static Request TryParseGetRequest(HttpContext context)
      {
         return TryParseRequest(context.Request.QueryString);
      }

      /// <summary>
      /// Tries the parse request.
      /// </summary>
      /// <param name="queryString">The query string.</param>
      /// <returns></returns>
      /// <exception cref="System.ArgumentOutOfRangeException">
      /// </exception>
      private static Request TryParseRequest(System.Collections.Specialized.NameValueCollection queryString)
      {
         // check form data
         var code = queryString["code"];
         // The code field is required; without it the request is rejected.
         if (String.IsNullOrEmpty(code))
            return null;

         // assign values
         RequestCode requestCode;
         // The code is parsed ignoring case.
         if (!Enum.TryParse(code, true, out requestCode))
            return null;
         byte[] data;
         try
         {
            // A missing data field decodes as an empty string, giving an empty payload, while
            // malformed Base64 rejects the whole request.
            data = Convert.FromBase64String(queryString["data"] ?? String.Empty);
         }
         catch (FormatException)
         {
            return null;
         }

         // build request
         return new Request
                {
                   Code = requestCode,
                   InputData = data
                };
      }

      /// <summary>
      /// Tries the parse form request.
      /// </summary>
      /// <param name="context">The context.</param>
      /// <returns></returns>
      /// <exception cref="System.ArgumentOutOfRangeException">
      /// </exception>
      private static Request TryParseFormRequest(HttpContext context)
      {
         return TryParseRequest(context.Request.Form);
      }

      /// <summary>
      /// Tries the parse binary request.
      /// </summary>
      /// <param name="context">The context.</param>
      /// <returns></returns>
      /// <exception cref="System.ArgumentOutOfRangeException">
      /// </exception>
      private static Request TryParseBinaryRequest(HttpContext context)
      {
         // check input stream size
         var count = context.Request.ContentLength;
         // The body must hold at least the 4-byte request code. Example: a ContentLength of 10
         // gives a code from the first 4 bytes and a 6-byte payload, while a length of 4 gives an
         // empty payload.
         if (count < 4)
            return null;

         // assign values from input stream
         using (
            var reader = new BinaryReader(context.Request.InputStream, Encoding.UTF8, true))
         {
            // BinaryReader reads the Int32 in little-endian order; the value is cast to
            // RequestCode as it is, without checking it against the enum's members.
            var requestCode = (RequestCode)reader.ReadInt32();
            var data = (count <= 4) ? new byte[] { } : reader.ReadBytes(count - 4);

            // build object
            return new Request
            {
               Code = requestCode,
               InputData = data
            };
         }
      }

      /// <summary>
      /// Handles the specified service request.
      /// </summary>
      /// <param name="context">The context.</param>
      /// <param name="action">The action.</param>
      private static void Handle(HttpContext context, Action<HttpContext> action)
      {
         try
         {
            // All per-request work, including authentication, runs inside this wrapper so that
            // every outcome ends in a flushed response.
            action(context);
         }
         catch (System.Threading.ThreadAbortException)
         {
            // we just ignore thread abort exceptions - these can occur any time due to internal .NET lifetime mechanisms
         }
         catch (AccessDeniedException exc)
         {
            Log.Current.Error(LogFacilities.ServiceClient, "A service client was denied access.", exc);
            HttpError(context.Response, HttpStatusCode.Forbidden, exc.Message);
         }
         catch (Exception exc)
         {
            // Corrupting-state exceptions are rethrown instead of being turned into a 500
            // response.
            if (exc.IsCorruptingState())
               throw;

            Log.Current.Error(LogFacilities.ServiceClient, "A service client request failed with an exception.", exc);
            // The exception message is returned as the HTTP status description.
            HttpError(context.Response, HttpStatusCode.InternalServerError, exc.Message);
         }
         finally
         {
            // flush always
            context.Response.Flush();
         }
      }
   }
}
