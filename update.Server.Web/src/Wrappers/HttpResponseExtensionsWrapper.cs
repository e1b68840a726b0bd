/*
 * Sets a response's status description through HttpResponseExtensions; AutoUpdateDownload uses it
 * when it sets an error status.
 */
using System.Diagnostics.CodeAnalysis;
using System.Web;
using update.Lib.Extensions;
using update.Server.Web.Interfaces;

namespace update.Server.Web.Wrappers
{
   [ExcludeFromCodeCoverage]
   class HttpResponseExtensionsWrapper : IHttpResponseExtensions
   {
      public void SetStatusDescription(HttpResponseBase response, string description)
      {
         HttpResponseExtensions.SetStatusDescription(response, description);
      } // SetStatusDescription
   } // class HttpResponseExtensionsWrapper
} // namespace update.Server.Web.Wrappers
