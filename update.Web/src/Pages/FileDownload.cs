/*
 * Serves a file from the configured upload folder in answer to an HTTP GET request. OnGet calls
 * Download, which cuts the Filename parameter down to its last path segment and joins it to the
 * upload path. The overloads then pick a MIME type and answer 304 when the If-None-Match header
 * matches the file's ETag. Otherwise they stream the file through HttpFileTransmitter. OnError
 * logs any exception and shows an error text, with a separate text for access-denied failures.
 */
using System;
using update.Lib.Contracts;
using System.IO;
using System.Web;
using update.Configuration;
using update.Lib;
using update.Lib.IO;
using update.Lib.Logging;
using update.Lib.Web;
using update.Lib.Web.Http;
using update.Web.Base;
using update.Web.Contracts;
using update.Web.Lib;
using update.Web.Base.Channels;

namespace update.Web.Pages
{
	[PageParameters]
	public class FileDownload : BasePage
	{
		private string _contentDisposition = "attachment";

		[PageParameter(Name = "ContentDisposition", Default = "attachment")]
		public string ContentDisposition {
			get {
				return _contentDisposition;
			}
			set {
				_contentDisposition = value;
			}
		}

		[PageParameter(Name = "Filename")]
		public string FileName { get; set; }

		protected override void OnGet()
		{
			Download();
		}

		protected override void OnError(EventArgs e)
		{
			Exception ex = Server.GetLastError();
			var unhandled = ex as HttpUnhandledException;

			// Unwrapping HttpUnhandledException lets the UnauthorizedAccessException check below
			// see the real cause.
			if (unhandled != null && unhandled.InnerException != null)
			{
				ex = unhandled.InnerException;
			}

			Log.Current.Error(LogFacilities.Default, "An unhandled exception occurred when downloading a file.", ex);

			dynamic texts = Texts.Current;
			string errorText;

			if (ex is UnauthorizedAccessException)
			{
				errorText = texts.TXT_error_text_41;
			}
			else
			{
				errorText = texts.TXT_error_text_42;
			}

			ErrorTools.Show(errorText, ex);

			Server.ClearError();
		}

		protected void Download()
		{
			string fileName = FileName;
			
			if (string.IsNullOrEmpty(fileName))
			{
				throw new ArgumentException("Missing parameter 'Filename'.");
			}

			// Any directory part is dropped, so "sub\a.txt" becomes "a.txt", and a value ending in
			// a separator becomes empty and is rejected below.
			fileName = Path.GetFileName(fileName);

			if (string.IsNullOrEmpty(fileName))
			{
				throw new ArgumentException("Invalid value for parameter 'Filename'.");
			}

			fileName = Path.Combine(FileSystemTools.AssertPath(WebSession.Application.Settings.UploadPath), fileName);

			Download(fileName);
		}

		protected virtual void Download(string fileName)
		{
			Download(fileName, MimeTypes.GetMimeType(fileName));
		}

		protected virtual void Download(string fileName, string contentType)
		{
			if (string.IsNullOrEmpty(contentType))
			{
				contentType = "application/octet-stream";
			}

			HttpResponse response = Response;
			TimeSpan timeSpan = WebSession.Application.Settings.DocumentCacheDuration;
			
			// Cache headers are set only for a positive duration, so a zero or negative setting
			// leaves the response's default caching.
			if (timeSpan > TimeSpan.Zero)
			{
				response.Cache.SetCacheability(HttpCacheability.ServerAndPrivate);
				response.Cache.SetMaxAge(timeSpan);
			}

			string etag = HttpCachingTools.FileNameToETag(fileName);

			if (etag != null && 
				HttpCachingTools.MatchesETag(Request.Headers.Get("If-None-Match"), etag))
			{
				response.StatusCode = 304;
				response.SuppressContent = true;
				response.Close();
				return;
			}

			// With buffering off and earlier output cleared, the transmitter's bytes go straight
			// to the client.
			response.Buffer = false;
			response.Clear();

			if (etag != null)
			{
				response.Cache.SetETag(etag);
			}

			HttpFileTransmitter transmitter = new HttpFileTransmitter() {
				Response = new HttpResponseWrapper(response),
				Request = new HttpRequestWrapper(Request),
				FileName = fileName,
				ContentType = contentType,
				ContentDisposition = _contentDisposition,
			};

			transmitter.Execute();

			// Flushing before closing sends any remaining output first.
			response.Flush();
			response.Close();
		}
	}
}
