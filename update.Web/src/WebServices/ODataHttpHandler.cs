using System;
using System.Data.Services;
using System.IO;
using System.Web;
using System.Web.SessionState;
using update.Crm.WebServices.OData;

namespace update.Web.WebServices
{
   /// <summary>
   /// Serves the CRM's OData service (<see cref="CrmDataService"/>) at crm/services/odata/ in the session of the request,
   /// so its feeds are read as the user signed in to that session.
   /// </summary>
   internal sealed class ODataHttpHandler : IHttpHandler, IRequiresSessionState
   {
      public bool IsReusable
      {
         get { return true; }
      }

      public void ProcessRequest(HttpContext context)
      {
         var service = new CrmDataService();
         service.AttachHost(new Host(context));
         service.ProcessRequest();
      }

      /// <summary>
      /// The request and response of the data service.
      /// </summary>
      private sealed class Host : IDataServiceHost
      {
         private readonly HttpContext _context;

         public Host(HttpContext context)
         {
            _context = context;
         }

         public Uri AbsoluteRequestUri
         {
            get { return _context.Request.Url; }
         }

         public Uri AbsoluteServiceUri
         {
            get { return new Uri(_context.Request.Url, VirtualPathUtility.ToAbsolute("~/crm/services/odata/")); }
         }

         public string RequestHttpMethod
         {
            get { return _context.Request.HttpMethod; }
         }

         public string ResponseContentType
         {
            get { return _context.Response.ContentType; }
            set { _context.Response.ContentType = value; }
         }

         public int ResponseStatusCode
         {
            get { return _context.Response.StatusCode; }
            set { _context.Response.StatusCode = value; }
         }

         public Stream ResponseStream
         {
            get { return _context.Response.OutputStream; }
         }

         public string GetQueryStringItem(string item)
         {
            return _context.Request.QueryString[item];
         }
      }
   }
}
