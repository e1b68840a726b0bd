/*
 * Receives a mail merged document by POST into the configured upload folder. The name comes from
 * the file or fileName parameter, reduced to its last path segment. The content is either a base64
 * fileData parameter or the raw request body copied in 64 KB chunks. GET gets 405 and denied
 * access 403; any error is logged and answered with 400, the message as status description and the
 * full exception text as plain-text body.
 */
using System;
using System.IO;
using System.Web;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Lib.Logging;
using update.Web.Base;
using update.Web.Contracts;

namespace update.Web.Pages
{
  public class MailMergeUpload : BasePage
  {
    #region Protected Methods
    protected override void OnAccessDenied()
    {
      Response.StatusCode = 403;
      Response.End();
    }

    protected override void OnGet()
    {
      Response.StatusCode = 405;
      Response.End();
    }

    protected override void OnPost()
    {
      // A request with no body ends at once and no file is written.
      if (Request.ContentLength <= 0)
      {
        Response.End();
        return;
      }

      // get name of file to upload
      string fileName = Request.Params["file"];
      if (string.IsNullOrEmpty(fileName))
      {
        fileName = Request.Params["fileName"];
      }
      if (String.IsNullOrEmpty(fileName))
      {
        throw new ArgumentException("Failed to upload the mail merged document. Missing required parameter 'file'!");
      }

      // ensure that only the file part is used to prevent sideffects
      fileName = Path.GetFileName(fileName);
      // A name ending in a separator becomes empty after reducing it to the last segment and is
      // rejected.
      if (String.IsNullOrEmpty(fileName))
      {
        throw new ArgumentException("Failed to upload the mail merged document. Invalid value for parameter 'file'!");
      }

      IWebApplicationSettings settings = WebApplication.Current.Settings;

      string fullFileName = Path.Combine(FileSystemTools.AssertPath(settings.MailMergeUploadPath), fileName);
      string data = Request.Params["fileData"];
      if (!String.IsNullOrEmpty(data))
      {
        byte[] temp = Convert.FromBase64String(data);
        // WriteAllBytes replaces any existing file of the same name.
        File.WriteAllBytes(fullFileName, temp);
        Response.End();
        return;
      }

      // FileMode.Create truncates an existing file, and FileShare.None keeps others from opening
      // it while the body is copied.
      using (var fs = new FileStream(fullFileName, FileMode.Create, FileAccess.Write, FileShare.None))
      {
        var buffer = new byte[64 * 1024];
        while (true)
        {
          // Read returns zero at the end of the body, which ends the copy loop.
          int read = Request.InputStream.Read(buffer, 0, buffer.Length);
          if (read <= 0)
            break;
          fs.Write(buffer, 0, read);
        }
      }

      Response.End();
    }

    protected override void OnError(EventArgs e)
    {
      Exception exception = Server.GetLastError();

      // The error is cleared first so ASP.NET does not replace this 400 reply with its own error
      // page.
      Server.ClearError();

      Log.Current.Error(LogFacilities.Offline, "Uploading the mail merged document failed with an exception.", exception);

      Response.Clear();
      if (exception != null)
      {
        Response.StatusCode = 400;
        Response.SetStatusDescription(exception.Message);
        Response.ContentType = "text/plain";
        // ToString includes the exception type, message and stack trace.
        Response.Write(exception.ToString());
      }
      else
      {
        Response.StatusCode = 400;
      }
      Response.Flush();
    }
    #endregion
  }
}
