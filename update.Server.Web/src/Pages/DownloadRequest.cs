/*
 * Carries one request and its response together, so that a transmitter can read request headers
 * and write the answer. Both values are stored as given, with no null check.
 */
using System.Web;

namespace update.Server.Web.Pages
{
   /// <summary>
   /// Represents a HTTP request.
   /// </summary>
   public class DownloadRequest
   {
      /// <summary>
      /// Instantiates a new <see cref="DownloadRequest"/>.
      /// </summary>
      /// <param name="httpResponse">The response of the current context.</param>
      /// <param name="httpRequest">The request of the current context.</param>
      public DownloadRequest(HttpResponseBase httpResponse, HttpRequestBase httpRequest)
      {
         // Both fields are readonly, so a DownloadRequest always refers to the same pair.
         _httpResponse = httpResponse;
         _httpRequest = httpRequest;
      } // DownloadRequest();

      /// <summary>
      /// Get an HTTP Response Storage.
      /// </summary>
      public HttpResponseBase Response
      {
         get { return _httpResponse; }
      } // Response

      /// <summary>
      /// Get an HTTP Request Storage.
      /// </summary>
      public HttpRequestBase Request
      {
         get { return _httpRequest; }
      } // Request

      private readonly HttpResponseBase _httpResponse;
      private readonly HttpRequestBase _httpRequest;
   } // class DownloadRequest
} // namespace update.Server.Web.Pages
