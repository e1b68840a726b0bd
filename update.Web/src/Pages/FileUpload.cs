/*
 * Accepts one file by POST and writes it into an upload folder, by default the session temp
 * storage. The bytes come from a base64 fileData parameter, the first multipart form file, or the
 * raw request body; the name comes from the FileName parameter, the form file's name or a
 * Content-Disposition header. The Accept header decides whether the outcome is rendered as the
 * page itself or written as XML or JSON through a channel writer, for success and failure alike.
 * Subclasses can hook OnPrePost, override UploadFolder and set MaximumFileSizeParameterName to
 * enable a size limit.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Net.Mime;
using System.Web;
using System.Web.UI;
using update.Configuration.Contracts;
using update.Lib;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Lib.Logging;
using update.Lib.Services;
using update.Web.Base;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using update.Web.Channels.Feeds;

namespace update.Web.Pages
{
  [PageParameters]
  public class FileUpload : BasePage
  {
    #region Constants
    /// <summary>
    /// Limit in megabytes used when the configured value is missing, unparsable, zero or negative.
    /// </summary>
    private const int DefaultMaxFileSize = 4;
    #endregion
    #region Public Properties
    /// <summary>
    /// Set by GetRequestFileStream: true only for the MemoryStream it builds from base64 data, so
    /// streams owned by the request are never disposed here.
    /// </summary>
    protected bool DisposeStream { get; private set; }

    /// <summary>
    /// Name of the configuration entry holding the size limit in megabytes; null or empty disables
    /// the size check.
    /// </summary>
    protected string MaximumFileSizeParameterName { get; set; }
    #endregion

    #region Parameters
    [PageParameter(Name = "FileName", DeprecatedName = "DocumentFileName")]
    public string FileName { get; set; }

    [PageParameter(Name = "ContentType", DeprecatedName = "DocumentContentType")]
    public String FileContentType { get; set; }

    /// <summary>
    /// When true, errors set HTTP status codes and go through the channel writer even if the
    /// response type is HTML.
    /// </summary>
    [PageParameter]
    public Boolean AlwaysSetStatusCodes { get; set; }
    #endregion

    #region Methods
    protected virtual void OnPrePost()
    {
    }

    protected override void OnPost()
    {
      OnPrePost();

      Stream inputStream = null;
      try
      {
        inputStream = GetRequestFileStream();
        if (inputStream == null)
          throw new HttpException(400, "Failed to upload file! Missing suitable upload data.");

        // The check runs only when a limit parameter is named; e.g. a configured value of 10
        // allows 10485760 bytes and anything longer is rejected with 413.
        if (!String.IsNullOrEmpty(MaximumFileSizeParameterName) &&
          inputStream.Length > GetMaximumFileSizeInBytes(MaximumFileSizeParameterName))
        {
          throw new HttpException(413, update.Configuration.Texts.Current.TXT_import_text_39);
        }

        if (String.IsNullOrEmpty(UploadFileName))
          throw new HttpException(400, "Failed to upload file! Missing file name.");

        // Write stream to file
        string serverFilePath = PathTools.RestrainedCombinePath(UploadFolder, UploadFileName);
        Log.Current.DebugFormat(LogFacilities.Upload, "File {0} is being uploaded ...", serverFilePath);
        inputStream.WriteTo(serverFilePath);
      }
      catch (Exception ex)
      {
        // Every failure, including the 400 and 413 HttpExceptions thrown above, is reported
        // through OnError(Exception) and skips OnSuccess; the finally block still runs.
        OnError(ex);
        return;
      }
      finally
      {
        // Only the stream this page created is disposed.
        if (inputStream != null && DisposeStream)
          inputStream.Dispose();
      }

      // Output result
      OnSuccess();
    }

    /// <summary>
    /// Writes a response element carrying the stored file name; for an HTML response the page goes
    /// on rendering, otherwise the response is ended so only the writer's output is sent.
    /// </summary>
    private void OnSuccess()
    {
      Log.Current.Debug(LogFacilities.Upload, String.Format("File '{0}' has been uploaded successfully.", UploadFileName));

      IChannelWriter writer = CreateResponseWriter();
      writer.Open();
      writer.WriteElementStart("response");
      writer.Write("fileName", UploadFileName);
      writer.WriteElementEnd();
      writer.Close();

      if (!RenderPage)
        Response.End();
    }
    #endregion

    #region Protected Properties
    /// <summary>
    /// A missing Accept header gives null; otherwise HTML, JSON and XML are tested in that order,
    /// the first match wins, and a header matching none falls back to text/html.
    /// </summary>
    public string ResponseType
    {
      get
      {
        string acceptHeader = Request.Headers["Accept"];

        if (String.IsNullOrEmpty(acceptHeader))
          return null;

        if (MimeTypes.AcceptsHtml(acceptHeader))
          return "text/html";
        if (MimeTypes.AcceptsJson(acceptHeader))
          return "application/json";
        if (MimeTypes.AcceptsXml(acceptHeader))
          return "application/xml";
        return "text/html";
      }
    }

    protected bool IsFormUpload
    {
      get { return Request.ContentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase); }
    }

    /// <summary>
    /// False when no Accept header was sent, since ResponseType is then null.
    /// </summary>
    protected bool RenderPage
    {
      get { return ResponseType == "text/html"; }
    }

    private HttpPostedFile File
    {
      // Only the first posted file is ever considered; further files are ignored.
      get { return Request.Files.Count > 0 ? Request.Files[0] : null; }
    }
    #endregion

    #region Protected Methods
    /// <summary>
    /// Page-level exceptions are unwrapped and sent to the same handler used for upload failures.
    /// </summary>
    protected override void OnError(EventArgs e)
    {
      Exception exception = Server.GetLastError();

      if (exception is HttpUnhandledException && exception.InnerException != null)
        exception = exception.InnerException;

      OnError(exception);
    }

    /// <summary>
    /// Uploads are POST only, so GET is answered with 405 and nothing else.
    /// </summary>
    protected override void OnGet()
    {
      Response.StatusCode = 405;
      Response.End();
    }

    protected IChannelWriter CreateResponseWriter()
    {
      // A missing Accept header falls back to JSON here, which matches RenderPage being false in
      // that case, so no page is rendered. The HTML writer writes into the page, while XML and
      // JSON set the content type and write to Response.Output.
      string responseType = ResponseType ?? "application/json";

      // create output writer according to the Accept header
      if (MimeTypes.IsHtml(responseType))
        return new PageResponseWriter(this);
      if (MimeTypes.IsXml(responseType))
      {
        Response.ContentType = responseType;
        return new XmlWriter(Response.Output);

      }
      if (MimeTypes.IsJson(responseType))
      {
        Response.ContentType = responseType;
        return new JsonWriter(Response.Output);
      }
      throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "Failed to upload document! Unsupported response type '{0}'.", responseType));
    }

    protected void OnError(Exception error)
    {
      // For an HTML response without AlwaysSetStatusCodes the error is shown inside the page and
      // the status code is left unchanged.
      if (RenderPage && !AlwaysSetStatusCodes)
      {
        WritePageError(error);
        return;
      }
      // An HttpException carries its code and message into the status, e.g. 413 with the size
      // text; any other exception becomes 500.
      var httpException = error as HttpException;
      if (httpException != null)
      {
        Response.StatusCode = httpException.GetHttpCode();
        Response.SetStatusDescription(httpException.Message);
      }
      else
      {
        Response.StatusCode = 500;
      }

      IChannelWriter writer = CreateResponseWriter();
      writer.Open();
      // The exception is fed into the writer so the client receives it in the negotiated format.
      error.Feed(writer);
      writer.Close();

      // Ending the response stops normal page rendering after the error output.
      Response.End();
    }
    #endregion

    #region Protected Properties
    /// <summary>
    /// Precedence is the FileName parameter, then the form file's name reduced to its last segment,
    /// e.g. a posted "C:\docs\a.pdf" becomes "a.pdf", then the Content-Disposition file name; null
    /// when none applies.
    /// </summary>
    protected string UploadFileName
    {
      get
      {
        if (!String.IsNullOrEmpty(FileName))
          return FileName;
        if (IsFormUpload)
        {
          if (File == null)
            return null;
          return Path.GetFileName(File.FileName);
        }
        string contentDisposition = Request.Headers["Content-Disposition"];
        if (!String.IsNullOrEmpty(contentDisposition))
        {
          ContentDisposition disposition = MimeTools.DecodeContentDisposition(contentDisposition);
          if (disposition.FileName != null)
            return disposition.FileName;
        }
        return null;
      }
    }
    #endregion

    #region Protected Methods
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    protected Stream GetRequestFileStream()
    {
      // Reset on every call so a previous call's value cannot leak into disposal.
      DisposeStream = false;

      string data = Request.Params["fileData"];
      if (!String.IsNullOrEmpty(data))
      {
        DisposeStream = true;
        // Invalid base64 throws FormatException, which OnPost reports as a 500 through OnError.
        return new MemoryStream(Convert.FromBase64String(data));
      }

      if (IsFormUpload)
        return File != null ? File.InputStream : null;
      // Without form data the whole request body is the file.
      return Request.InputStream;
    }
    #endregion

    #region Protected Properties
    protected virtual string UploadFolder
    {
      get { return WebSession.TempStorage.Path; }
    }

    /// <summary>
    /// Follows the same precedence as the file name: explicit parameter, then the form file, then
    /// the request's own content type.
    /// </summary>
    protected string UploadContentType
    {
      get
      {
        if (!String.IsNullOrEmpty(FileContentType))
          return FileContentType;
        if (IsFormUpload)
          return File != null ? File.ContentType : null;
        return Request.ContentType;
      }
    }
    #endregion

    #region Private Methods
    private Int64 GetMaximumFileSizeInBytes(String parameterName)
    {
      int maximumFileSizeMB = ConfigurationSession.Configuration[parameterName].TryParseInt32(DefaultMaxFileSize);

      if (maximumFileSizeMB <= 0)
        maximumFileSizeMB = DefaultMaxFileSize;

      // Megabytes to bytes, e.g. the default 4 gives 4194304.
      return maximumFileSizeMB * 1024 * 1024;
    }
    #endregion
  }
}
