/*
 * Serves auto update downloads for the product and version named in the request. A GET or a
 * postback POST looks up the update through the session's IAutoUpdateService and passes the result
 * to an IDownloadTransmitter. If nothing is found, the response is cleared to an empty 404 with a
 * status description. Any exception is logged and answered the same way, with 403 for
 * AccessDeniedException and 500 for everything else. A HEAD request only announces byte range
 * support. Product and Version are filled by BasePage before OnLoad, because the class carries
 * PageParameters.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net;
using System.Web;
using update.Lib.Contracts.Exceptions;
using update.Server.Contracts;
using update.Server.Web.Interfaces;
using update.Web.Base;

namespace update.Server.Web.Pages
{
   /// <summary>
   /// Represents the auto update download page. Responsible to give the 
   /// client its AutoUpdate information.
   /// </summary>
   [PageParameters]
   public class AutoUpdateDownload : BasePage
   {
      /// <summary>
      /// Observable. Gets the product name.
      /// </summary>
      [PageParameter(Name = "product")]
      public string Product
      {
         get; set;
      } // Product

      /// <summary>
      /// Observable. Gets the product version.
      /// </summary>
      [PageParameter(Name = "version")]
      public string Version
      {
         get; set;
      } // Version

      /// <summary>
      /// Called for HTTP GET requests.
      /// </summary>
      protected override void OnGet()
      {
         // The base call runs first, then the download; Download handles its own errors.
         base.OnGet();

         Download();
      } // OnGet

      /// <summary>
      /// Gets called for HTTP POST requests which are part of a postback.
      /// </summary>
      protected override void OnPostBack()
      {
         base.OnPostBack();

         Download();
      } // OnPost

      /// <summary>
      /// Gets called on for HTTP HEAD requests.
      /// </summary>
      protected override void OnHead()
      {
         base.OnHead();

         // A HEAD answer carries headers only, so it tells clients that range requests are
         // possible without sending the file.
         SetAcceptRangesHeaders(_Response);
      } // OnHead

      /// <summary>
      /// Static class Utility method to set the Accept-Ranges header
      /// indicating that our server accepts range requests
      /// </summary>
      /// <param name="httpResponse">The response object of current context</param>
      public static void SetAcceptRangesHeaders(HttpResponseBase httpResponse)
      {
         if (httpResponse == null)
         {
            throw new ArgumentNullException("httpResponse");
         }

         // "bytes" matches the Range handling in DownloadTransmitter, which honours a single byte
         // range.
         httpResponse.Headers.Add("Accept-Ranges", "bytes");
      } // SetAcceptRangesHeaders

      /// <summary>
      /// Figures out which file to download for the requested product and version and transmits it.
      /// </summary>
      /// <param name="downloadRequest">Contains the Request and Response objects</param>
      public virtual void Download(DownloadRequest downloadRequest)
      {
         try
         {
            // Both the lookup and the transmitter setup sit inside the try, so a failure in either
            // one becomes an error status rather than an unhandled exception.
            var getAutoUpdateInfo = GetAutoUpdateInfo(Product, Version);
            var transmitter = GetDownloadTransmitter(downloadRequest);

            if (getAutoUpdateInfo != null)
            {
               transmitter.TransmitData(getAutoUpdateInfo);
            }
            else
            {
               // The placeholders are swapped: product "App" with version "2.0" gives "Version 2.0
               // of product App does not exist.".
               SetHttpReponse(downloadRequest.Response, 
                  string.Format(CultureInfo.CurrentCulture, "Version {1} of product {0} does not exist.", Product, Version), HttpStatusCode.NotFound);
            }
         }
         catch (Exception ex)
         {
            var message = string.Format(CultureInfo.CurrentCulture, "An attempt to download and update for product {0} version {1} failed with an exception ({2}).", Product, Version, ex.Message);
            ServerWebResolver.Get<ILogExtensions>().Error(LogFacilities.Default, message);
            // Only an access refusal maps to 403. Any other failure, including a version string
            // that System.Version cannot parse, ends as 500.
            if (ex is AccessDeniedException)
            {
               SetHttpReponse(downloadRequest.Response, message, HttpStatusCode.Forbidden);
            }
            else
            {
               SetHttpReponse(downloadRequest.Response, message, HttpStatusCode.InternalServerError);
            }
         }
      } // Download

      /// <summary>
      /// Gets the Request and Response objects and pass them to the <see cref="Download(DownloadRequest)"/> method.
      /// </summary>
      public virtual void Download()
      {
         // Pairs the current response and request so that the transmitter works on this request
         // only.
         var downloadRequest = new DownloadRequest(_Response, _Request);
         Download(downloadRequest);
     } // Download

     /// <summary>
     /// Sets the <see cref="HttpResponseBase"/> to indicate an 
     /// error occured.
     /// </summary>
     /// <param name="httpResponse">
     /// Response object of current context.
     /// </param>
     /// <param name="errorMessage">
     /// The description of the error <paramref name="statusCode"/> 
     /// </param>
     /// <param name="statusCode">
     /// A <see cref="HttpStatusCode"/> indicating invalid parameters, or not existant elements.
     /// </param>
     internal virtual void SetHttpReponse(HttpResponseBase httpResponse, string errorMessage, HttpStatusCode statusCode)
      {
         var exHandler = ServerWebResolver.Get<IHttpResponseExtensions>();

         // Clear comes first, so that buffered output and headers from earlier steps are not sent
         // with the error status.
         httpResponse.Clear();
         httpResponse.StatusCode = (int)statusCode;
         exHandler.SetStatusDescription(httpResponse, errorMessage);
         // SuppressContent keeps any body from being sent, so the client sees only the status code
         // and its description.
         httpResponse.SuppressContent = true;
      } // SetHttpReponse

      /// <summary>
      /// Helper function to fetch which file is to be downloaded.
      /// </summary>
      /// <param name="product">The product name</param>
      /// <param name="version">The product version</param>
      internal virtual AutoUpdateInfo GetAutoUpdateInfo(string product, string version)
      {
         // A null version is passed on as null. "1.2.3" becomes new Version(1,2,3), while a text
         // like "abc" makes System.Version throw, and Download catches that.
         return ServerWebResolver.Get<IServiceExtensions>().Get<IAutoUpdateService>(Services).GetUpdate(product, (version == null ? null : new Version(version)));
      } // GetAutoUpdateInfo

      /// <summary>
      /// Creates a download transmitter and supplies the download with request information.
      /// </summary>
      /// <param name="downloadRequest">
      /// An instance of <see cref="DownloadRequest"/> containing the current request's information.
      /// </param>
      /// <returns>
      /// An instance of <see cref="IDownloadTransmitter"/>.
      /// </returns>
      internal virtual IDownloadTransmitter GetDownloadTransmitter(DownloadRequest downloadRequest)
      {
         var transmitter = ServerWebResolver.Get<IDownloadTransmitter>();
         // A new transmitter is resolved for each call and bound to this request before it is
         // returned.
         transmitter.Initialize(downloadRequest);
         return transmitter;
      } // GetDownloadTransmitter
   } // class AutoUpdateDownload
} // namespace update.Server.Web.Pages
