/*
 * Holds the state of one channel call: the parsed request, the service containers, the response
 * output, and the choice between a structured channel writer and a raw export. The two modes
 * exclude each other. Reading Writer builds an XML or JSON writer and clears CanExport, after
 * which ExportStream and ExportWriter throw; reading either of those first marks the request as an
 * export. WriteError logs a failure, looks up a localized message and writes the error in a format
 * the client accepts. Subclasses supply the response-specific parts: headers, content type,
 * streams and output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Xml;
using update.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Base.Channels
{
	internal abstract class ChannelRequestContextBase : IChannelRequestContext, IExportDataService, IExportHeaders, IDisposable
	{
		public IServiceContainer ParentServices { get; set; }

		public string EndpointName { get { return _request.EndpointName; } }

		public object Channel { get { return _request.Endpoint == null ? null : _request.Endpoint.Instance; } }

		public IChannelEndpoint Endpoint { get { return _request.Endpoint; } }

		public IServiceContainer Services { get; set; }

		public IChannelTransaction Transaction
		{
			// Null when Services is unset or holds no IChannelTransaction.
			get { return Services == null ? null : Services.TryGet<IChannelTransaction>(); }
		}

		/// <summary>
		/// The context implements IExportHeaders itself, so header calls end up in the abstract
		/// AddHeader.
		/// </summary>
		public IExportHeaders Headers { get { return this; } }

		public bool IsExport { get; protected set; }

		public bool CanExport
		{
			get { return (_canExport); }
			set { _canExport = value; }
		}

		public Stream ExportStream
		{
			get
			{
				if (!CanExport)
				{
					throw new NotSupportedException("Exporting is not supported in this request context! Did you package multiple channel requests into one HTTP request?");
				}

				var stream = GetExportStream();
				// IsExport is set only after GetExportStream returns, so a failing call leaves it
				// false; OnWriteError overrides use this flag.
				IsExport = true;

				return (stream);
			}
		}

		public TextWriter ExportWriter
		{
			get
			{
				if (!CanExport)
				{
					throw new NotSupportedException("Exporting is not supported in this request context! Did you package multiple json requests into one HTTP request?");
				}

				var writer = GetExportWriter();
				IsExport = true;

				return (writer);
			}
		}

		public IDictionary<string, object> Parameters { get { return (_request.Parameters); } }

		private readonly ChannelRequest _request;

		private static readonly XmlWriterSettings _xmlWriterSettings = new XmlWriterSettings
		{
			ConformanceLevel = ConformanceLevel.Fragment,
			OmitXmlDeclaration = true
		};
		/// <summary>
		/// Starts true. The first read of Writer sets it to false for good, even if the writer is
		/// later reset through the protected setter.
		/// </summary>
		private bool _canExport = true;

		private IChannelWriter _writer;

		public IChannelWriter Writer
		{
			get
			{
				if (_writer == null)
				{
					// Built lazily on first read. A subclass can reset it to null so that the next
					// read builds a writer on a new Output.
					_writer = CreateChannelWriter();
					CanExport = false;
				}
				return _writer;
			}
			protected set { _writer = value; }
		}

		public string AcceptType { get { return (_request.Accept); } }

		/// <summary>
		/// Gets or sets a <see cref="Action"/> delegate that will be called when the current request processing has finished.
		/// </summary>
		public Action OnPostProcessRequestAction { get; set; }

		protected ChannelRequestContextBase(ChannelRequest request)
		{
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}

			_request = request;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public virtual void AddServicesTo(IServiceContainer container)
		{
			container.Add(typeof(IChannelRequestContext), this);
			container.Add(typeof(IExportDataService), this);
		}

		public void WriteError(Exception ex)
		{
			var channel = Channel;
			var channelName = channel == null ? "???" : channel.GetType().Name;
			var message = channel == null
				? string.Format("An unhandled exception occurred while processing request {0}:", _request.EndpointName ?? "???")
				: string.Format("An unhandled exception occurred while processing channel '{0}':", channelName);

			Log.Current.Error(LogFacilities.Default, message, ex);
			OnWriteError();

			// At most one HttpUnhandledException layer is unwrapped, then one
			// TargetInvocationException layer, in that order. For example, HttpUnhandledException
			// wrapping TargetInvocationException wrapping ArgumentException ends at the
			// ArgumentException.
			if (ex is HttpUnhandledException && ex.InnerException != null)
			{
				ex = ex.InnerException;
			}

			if (ex is TargetInvocationException && ex.InnerException != null)
			{
				ex = ex.InnerException;
			}

			string localizeMessage = null;

			// Services is preferred over ParentServices. A BusinessLogicException from the lookup
			// leaves localizeMessage null, while any other exception propagates out of WriteError.
			var container = Services ?? ParentServices;
			if (container != null)
			{
				try
				{
					var service = container.TryGet<IErrorMessagesService>();
					if (service != null)
					{
						localizeMessage = service.Get(ex);
					}
				}
				catch (BusinessLogicException)
				{
				}
			}

			var contentType = ContentType;

			if (string.IsNullOrEmpty(contentType))
			{
				contentType = GetResponseContentType();
			}
			else // otherwise verify that the existing content-type is something we can handle and change it to accepted if not
			{
				// Example: with ContentType application/xml and Accept application/json, Accepts
				// fails, so the type becomes the one mapped from Accept, or GetResponseContentType
				// when that mapping is null.
				if (AcceptType != null && !MimeTypes.Accepts(AcceptType, contentType))
				{
					contentType = MimeTypes.AcceptToContentType(AcceptType) ?? GetResponseContentType();
				}
			}

			ContentType = contentType;

			var output = Output;
			var writer = _writer;
			// An existing writer is reused whatever the new content type is. Otherwise a writer is
			// tried for the type, and if none fits, such as for text/html, ErrorTools writes the
			// error straight to Output.
			if (writer != null || TryCreateChannelWriter(contentType, output, out writer))
			{
				writer.Open();
				ex.Feed(writer, localizeMessage: localizeMessage);
				writer.Close();

				return;
			}

			ErrorTools.Write(output, contentType, ex, localizeMessage);
		}

		protected virtual void Dispose(bool isDisposing)
		{
			// Only the channel writer this context built is closed; Output itself is not disposed
			// here.
			if (isDisposing && _writer != null)
			{
				_writer.Close();
				_writer = null;
			}
		}

		protected virtual void OnWriteError()
		{
		}

		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[NotNull]
		protected abstract string GetResponseContentType();

		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		protected abstract Stream GetExportStream();

		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		protected abstract TextWriter GetExportWriter();

		public abstract string MapPath(string path);

		public abstract TextWriter Output { get; set; }

		public abstract string ContentType { get; set; }

		public abstract string ContentDisposition { get; set; }

		public abstract int ContentLength { get; set; }

		public abstract Encoding ContentEncoding { get; set; }

		public abstract void AddHeader(string headerName, string headerValue);

		private IChannelWriter CreateChannelWriter()
		{
			var output = Output;
			if (output == null)
			{
				throw new InvalidOperationException("Failed to create a channel writer! No underlying output writer exists.");
			}

			if (string.IsNullOrEmpty(ContentType))
			{
				var contentType = GetResponseContentType();
				// Only XML and JSON writers exist, so a derived type such as text/html falls back
				// to application/json.
				if (!MimeTypes.IsXml(contentType) && !MimeTypes.IsJson(contentType))
				{
					contentType = "application/json";
				}
				// Storing the type on the response keeps ContentType consistent with the writer
				// chosen below.
				ContentType = contentType;
			}

			IChannelWriter writer;
			if (!TryCreateChannelWriter(ContentType, output, out writer))
			{
				throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Channel writers for content type '{0}' are not supported.", ContentType));
			}

			return writer;
		}

		private static bool TryCreateChannelWriter(string contentType, TextWriter output, out IChannelWriter writer)
		{
			writer = null;

			// Returns false instead of throwing so that WriteError can fall back to ErrorTools.
			if (contentType == null || output == null)
			{
				return false;
			}

			if (MimeTypes.IsXml(contentType))
			{
				writer = new FeedWriters.XmlWriter(System.Xml.XmlWriter.Create(output, _xmlWriterSettings), true);
			}
			if (MimeTypes.IsJson(contentType))
			{
				writer = new JsonWriter(output);
			}

			return writer != null;
		}
	}
}
