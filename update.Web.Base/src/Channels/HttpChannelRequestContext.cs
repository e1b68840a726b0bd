/*
 * Binds a channel request context to an ASP.NET HttpContextBase. Content type, encoding and
 * headers map to the HTTP response, the export streams are the response's own, and paths are
 * resolved by the server. When channel trace logging is on, Output is wrapped in a LogWriter, and
 * every change of Output drops the cached channel writer. The default response type comes from the
 * Accept types first, then from the request content type, with JSON as the last resort.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using update.Lib;
using update.Lib.Logging;

namespace update.Web.Base.Channels
{
	internal class HttpChannelRequestContext : ChannelRequestContextBase
	{
		private readonly HttpContextBase _context;

		private TextWriter _output;

		public HttpChannelRequestContext(HttpContextBase context, ChannelRequest request)
			: base(request)
		{
			_context = context;
			// A call that names no accepted type (URL, form or plain JSON arguments) takes the HTTP Accept header.
			if (request.Accept == null)
				request.Accept = context.Request.Headers["Accept"];
		}

		public override string ContentType
		{
			get { return (_context.Response.ContentType); }
			set { _context.Response.ContentType = value; }
		}

		public override string ContentDisposition
		{
			get { return (_context.Response.Headers.Get("Content-Disposition")); }
			set { _context.Response.Headers.Set("Content-Disposition", value); }
		}

		public override int ContentLength
		{
			get
			{
				var contentLength = _context.Response.Headers.Get("Content-Length");
				// A missing or empty header reads as 0.
				return (string.IsNullOrEmpty(contentLength) ? 0 : int.Parse(contentLength));
			}
			set { _context.Response.Headers.Set("Content-Length", value.ToString(CultureInfo.InvariantCulture)); }
		}
		public override void AddHeader(string headerName, string headerValue)
		{
			_context.Response.AddHeader(headerName, headerValue);
		}

		public override Encoding ContentEncoding
		{
			get { return (_context.Response.ContentEncoding); }
			set { _context.Response.ContentEncoding = value; }
		}

		public override string MapPath(string path)
		{
			return (_context.Server.MapPath(path));
		}

		public override TextWriter Output
		{
			get { return (_output); }
			set
			{
				// Assigning the same writer again returns early, so the existing channel writer
				// survives.
				if (ReferenceEquals(_output, value))
				{
					return;
				}

				// Example: with trace logging on, a StringWriter is stored wrapped in a LogWriter,
				// while a LogWriter is stored as is, so it is never wrapped twice.
				if (value != null && Log.Current.IsLogged(LogFacilities.Channels, LogLevel.Trace) && !(value is LogWriter))
				{
					_output = new LogWriter(value, LogFacilities.Channels, LogLevel.Trace);
				}
				else
				{
					_output = value;
				}

				// Drops the cached channel writer so that the next Writer read builds one on the
				// new output.
				Writer = null;
			}
		}

		protected override void OnWriteError()
		{
			// Once an export has started, the buffered response is cleared and the attachment and
			// encoding headers removed, so the error document replaces the export.
			if (IsExport)
			{
				var response = _context.Response;
				response.Clear();
				response.Headers.Remove("Content-Disposition");
				response.Headers.Remove("Content-Encoding");
			}
		}

		protected override Stream GetExportStream()
		{
			return (_context.Response.OutputStream);
		}

		protected override TextWriter GetExportWriter()
		{
			return (_context.Response.Output);
		}

		protected override string GetResponseContentType()
		{
			return (GetResponseContentType(_context.Request));
		}

		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		private static string GetResponseContentType(HttpRequestBase httpRequest)
		{
			var contentType = httpRequest.ContentType;
			var acceptTypes = httpRequest.AcceptTypes;
			if (acceptTypes != null)
			{
				// The first matching Accept entry wins, in the order given. For example, text/html
				// followed by application/json gives text/html.
				foreach (var acceptType in acceptTypes)
				{
					if (MimeTypes.IsHtml(acceptType))
					{
						return ("text/html");
					}

					if (MimeTypes.IsJson(acceptType))
					{
						return ("application/json");
					}

					if (MimeTypes.IsXml(acceptType))
					{
						return ("application/xml");
					}
				}
			}

			if (MimeTypes.IsJson(contentType))
			{
				return ("application/json");
			}

			if (MimeTypes.IsXml(contentType))
			{
				return ("application/xml");
			}

			// Form posts, whether URL-encoded or multipart, get an HTML response.
			if (MimeTypes.IsUrlEncoded(contentType) || MimeTypes.IsMultipartFormData(contentType))
			{
				return ("text/html");
			}

			return "application/json";
		}
	}
}
