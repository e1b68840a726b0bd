/*
 * Handles a SOAP-style POST by turning the route's service value into a registered type and the
 * body's first child element into a public method of that type. It passes each method parameter by
 * matching a same-named child element's text, as a string or null. The call runs inside a session
 * scope taken from the sessionId element and an operation scope. In that scope a ResponseExport is
 * registered as the export service, so whatever the service exports is written straight into the
 * HTTP response. Any failure becomes a SOAP fault with status 500.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Web;
using System.Web.Routing;
using System.Xml.Linq;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Web.WebServices
{
   /// <summary>
   /// Serves the web services registered with the service factory that answer with a download written to the operation's
   /// export stream (the CRM's DocumentsWebService and ReportingWebService) at crm/services/{service}: the body element
   /// of the posted SOAP envelope names the method, its child elements the session id and the method's parameters.
   /// The services with a WCF contract are served by their .svc files.
   /// </summary>
   internal sealed class WebServiceHttpHandler : IHttpHandler
   {
      /// <summary>
      /// SOAP 1.1 envelope namespace, used both to find the posted Body and to build the fault.
      /// </summary>
      private static readonly XNamespace SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

      /// <summary>
      /// The handler keeps no per-request state, so one instance may serve every request.
      /// </summary>
      public bool IsReusable
      {
         get { return true; }
      }

      public void ProcessRequest(HttpContext context)
      {
         var response = context.Response;
         try
         {
            // Example: a route value of "Documents" yields "DocumentsWebService", matched against
            // the type's simple name only, so the first registration with that name wins.
            var name = (string)((RouteData)context.Items["RouteData"]).Values["service"] + "WebService";
            var factory = Application.Current.Get<IServiceFactory>();
            var registration = factory.Registrations.FirstOrDefault(r => r.Id.Type != null && r.Id.Type.Name == name);
            if (registration == null)
               throw new ArgumentException(string.Format("No web service '{0}' is registered.", name));

            // Body is searched at any depth; an empty Body makes First throw, which ends in a
            // fault like any other error.
            var call = XDocument.Load(context.Request.InputStream).Descendants(SoapNamespace + "Body").Elements().First();
            // Lookup is by name alone among public methods; more than one overload of that name
            // makes GetMethod throw.
            var method = registration.Id.Type.GetMethod(call.Name.LocalName);
            if (method == null)
               throw new ArgumentException(string.Format("Web service '{0}' has no method '{1}'.", name, call.Name.LocalName));
            // Matches the first child by local name, ignoring namespaces; an absent element yields
            // null.
            Func<string, string> argument = n => (string)call.Elements().FirstOrDefault(e => e.Name.LocalName == n);

            // The session scope must open first because the operation scope is created from
            // Session.Current; both close in reverse order.
            using (Session.EnsureScope(argument("sessionId")))
            using (Operation.CreateScope(Session.Current))
            {
               // Registered before the invocation so the service's export calls reach this
               // response.
               Operation.Current.Add(typeof(IExportDataService), new ResponseExport(response));
               // A new service instance serves each call, and every argument is a string or null,
               // so a parameter of another type makes Invoke fail and produce a fault.
               method.Invoke(factory.CreateInstance(registration.Id), method.GetParameters().Select(p => (object)argument(p.Name)).ToArray());
            }
         }
         catch (Exception ex)
         {
            // Unwraps the reflection wrapper so the fault carries the service's own message.
            if (ex is TargetInvocationException && ex.InnerException != null)
               ex = ex.InnerException;
            Log.Current.Error(LogFacilities.ServiceClient, "A web service request failed with an exception.", ex);
            // Clears headers and body so output already written by a partial export is not sent
            // along with the fault.
            response.ClearHeaders();
            response.Clear();
            response.StatusCode = 500;
            response.ContentType = "text/xml; charset=utf-8";
            // The message is escaped so characters like < or & keep the fault XML well-formed.
            response.Write("<s:Envelope xmlns:s=\"" + SoapNamespace + "\"><s:Body><s:Fault><faultcode>s:Server</faultcode><faultstring>" +
               SecurityElement.Escape(ex.Message) + "</faultstring></s:Fault></s:Body></s:Envelope>");
         }
      }

      /// <summary>
      /// The export of a web service call: the response's headers and body.
      /// </summary>
      private sealed class ResponseExport : IExportDataService, IExportHeaders
      {
         private readonly HttpResponse _response;
         private int _contentLength;
         private string _contentDisposition;

         public ResponseExport(HttpResponse response)
         {
            _response = response;
         }

         public bool CanExport
         {
            get { return true; }
         }

         /// <summary>
         /// Becomes true on the first read of ExportStream or ExportWriter, so it shows that output
         /// was requested, not that anything was written.
         /// </summary>
         public bool IsExport { get; private set; }

         public Stream ExportStream
         {
            get
            {
               IsExport = true;
               return _response.OutputStream;
            }
         }

         public TextWriter ExportWriter
         {
            get
            {
               IsExport = true;
               return _response.Output;
            }
         }

         public IExportHeaders Headers
         {
            // Header setters below write directly to the response, so they take effect only while
            // its headers have not yet been sent.
            get { return this; }
         }

         public string ContentType
         {
            get { return _response.ContentType; }
            set { _response.ContentType = value; }
         }

         public Encoding ContentEncoding
         {
            get { return _response.ContentEncoding; }
            set { _response.ContentEncoding = value; }
         }

         public int ContentLength
         {
            get { return _contentLength; }
            set
            {
               // The field only backs the getter; the response never reads it.
               _contentLength = value;
               _response.AddHeader("Content-Length", value.ToString());
            }
         }

         public string ContentDisposition
         {
            get { return _contentDisposition; }
            set
            {
               _contentDisposition = value;
               _response.AddHeader("Content-Disposition", value);
            }
         }

         public void AddHeader(string headerName, string headerValue)
         {
            _response.AddHeader(headerName, headerValue);
         }
      }
   }
}
