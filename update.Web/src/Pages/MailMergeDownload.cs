/*
 * Sends a mail merge template from the configured download folder as an attachment on GET. The
 * file name comes from the file parameter reduced to its last path segment, and the content type
 * is derived from its extension. POST is answered with 405 and denied access with 403. Unhandled
 * errors are logged, cleared and returned as status 500 with the exception message as status
 * description.
 */
using System;
using System.Globalization;
using System.IO;
using System.Web;
using update.Lib;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Lib.Logging;
using update.Web.Base;
using update.Web.Contracts;

namespace update.Web.Pages
{
  public class MailMergeDownload : BasePage
  {
    #region Protected Methods
    protected override void OnPost()
    {
      Response.StatusCode = 405;
      Response.End();
    }

    protected override void OnGet()
    {
      string fileName = Request.Params["file"];
      if (String.IsNullOrEmpty(fileName))
        throw new ArgumentException("Failed to download mail merge template document. Missing required parameter 'file'.");

      // sanitize input
      fileName = Path.GetFileName(fileName);
      // Reducing the value to its last segment leaves nothing for input ending in a separator,
      // e.g. "dir/", which is rejected here.
      if (String.IsNullOrEmpty(fileName))
        throw new ArgumentException("Failed to download mail merge template document. Invalid value for parameter 'file'.");

      IWebApplicationSettings applicationSettings = WebApplication.Current.Settings;

      // create path to any serverside temp folder
      string filePath = Path.Combine(
          FileSystemTools.AssertPath(applicationSettings.MailMergeDownloadPath),
          fileName);

      // Discards anything already buffered so only the file and its headers are sent.
      Response.Clear();

      // Caching headers are set only for a positive configured duration; otherwise the default
      // cache policy applies.
      if (applicationSettings.DocumentCacheDuration > TimeSpan.Zero)
      {
        Response.Cache.SetCacheability(HttpCacheability.ServerAndPrivate);
        Response.Cache.SetMaxAge(applicationSettings.DocumentCacheDuration);
      }

      // An extension with no known MIME type is sent as a generic binary stream.
      Response.ContentType = MimeTypes.GetMimeType(fileName) ?? "application/octet-stream";
      Response.AddHeader("Content-Disposition", MimeTools.EncodeContentDisposition("attachment", fileName));
      // TransmitFile hands the file to the server to stream instead of loading it into memory.
      Response.TransmitFile(filePath);
    }

    protected override void OnAccessDenied()
    {
      Response.StatusCode = 403;
      Response.End();
    }

    protected override void OnError(EventArgs e)
    {
      Response.StatusCode = 500;
      Exception exception = Server.GetLastError();

      if (exception is HttpUnhandledException && exception.InnerException != null)
        exception = exception.InnerException;

      Log.Current.Error(
          LogFacilities.Default,
          string.Format(CultureInfo.InvariantCulture, "An unhandled exception occurred on page '{0}'.", GetType().Name),
          exception);

      if (exception != null)
        Response.SetStatusDescription(exception.Message);

      // With the status already 500, clearing the error makes that status and description the
      // whole reply.
      Server.ClearError();
    }
    #endregion
  }
}
