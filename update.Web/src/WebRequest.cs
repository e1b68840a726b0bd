/*
 * Per-request wrapper around the ASP.NET HttpRequest, cached in HttpContext.Items so that every
 * caller within one HTTP request shares the same instance. It derives the host URI once per
 * request, preferring the configured HostUrl over the values in the request, and builds the
 * application URI and path from it.
 */
using System;
using System.Web;
using update.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

namespace update.Web
{
   /// <summary>
   /// Represents an incoming web request.
   /// </summary>
   public class WebRequest
   {
      /// <summary>
      /// The wrapped request, set once by the private constructor.
      /// </summary>
      private readonly HttpRequest _request;
      /// <summary>
      /// Lazily filled by HostUri and then reused for the rest of this request.
      /// </summary>
      private string _hostUri;

      /// <summary>
      /// Initializes a new instance of the <see cref="WebRequest"/> class.
      /// </summary>
      /// <param name="request">The request.</param>
      /// <contract>
      ///   <requires name="request" condition="not null" />
      /// </contract>
      private WebRequest([NotNull] HttpRequest request)
      {
         #region Contracts

         if (request == null)
            throw new ArgumentNullException("request");

         #endregion

         // initialize
         _request = request;
      }

      /// <summary>
      /// Gets the URI of the application (including path to application).
      /// </summary>
      /// <value>
      /// The application URI.
      /// </value>
      [NotNull]
      public string ApplicationUri
      {
         // Combines the host URI with the application's virtual path; EndWith("/") is applied to
         // the combined value.
         get { var uri = UriTools.Combine(HostUri, _request.ApplicationPath); return uri.EndWith("/"); }
      }

      /// <summary>
      /// Gets the host URI.
      /// </summary>
      /// <value>
      /// The host URI, i.e. protocol/host/port.
      /// </value>
      public string HostUri
      {
         // A configured HostUrl wins over the host derived from the request. Either value is
         // computed on first access and kept for the lifetime of this WebRequest.
         get { return _hostUri ?? (_hostUri = WebApplication.Current.Settings.HostUrl ?? UriTools.GetHostUri(_request)); }
      }

      /// <summary>
      /// Gets the application path.
      /// </summary>
      /// <value>
      /// The application path.
      /// </value>
      public string ApplicationPath
      {
         get { return _request.ApplicationPath.EndWith("/"); }
      }

      /// <summary>
      /// Gets the current <see cref="WebRequest"/>.
      /// </summary>
      public static WebRequest Current
      {
         get
         {
            WebRequest webRequest = null;

            // get current context
            var context = HttpContext.Current;
            if (context != null)
            {
               // The instance is stored under the "u8.webrequest" key; a non-WebRequest value
               // under that key is treated as missing.
               webRequest = context.Items["u8.webrequest"] as WebRequest;
               // When no instance is cached and Items is read-only, nothing can be stored, so the
               // property returns null. It also returns null outside an HTTP context.
               if (webRequest == null && !context.Items.IsReadOnly)
               {
                  webRequest = new WebRequest(context.Request);
                  context.Items["u8.webrequest"] = webRequest;
               }
            }

            return webRequest;
         }
      }
   }
}
