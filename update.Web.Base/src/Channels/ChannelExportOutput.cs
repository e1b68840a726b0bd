/*
 * Lets an exporter set the encoding, content type and extra headers for a channel request context,
 * and then get the response stream to write into. Encoding and content type go straight through to
 * the context. Headers are collected in a local dictionary and are copied to the context only on
 * the first GetOutputStream call. That first call also locks encoding and content type, so both
 * must be set before the stream is requested.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using update.Lib.Contracts.Export;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Base.Channels
{
	public sealed class ChannelExportOutput : IOutput
	{
		private readonly IChannelRequestContext _context;
		/// <summary>
		/// Set by the first GetOutputStream call. After that, setting Encoding or ContentType
		/// throws, and later edits to Headers are never forwarded to the context.
		/// </summary>
		private bool _headerReadOnly;

		/// <summary>
		/// OrdinalIgnoreCase makes "X-Name" and "x-name" share one entry, which matches HTTP
		/// header-name rules.
		/// </summary>
		private readonly Dictionary<string, string> _headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public ChannelExportOutput(IChannelRequestContext context)
		{
			_context = context;
		}

		public Encoding Encoding
		{
			get { return _context.ContentEncoding; }
			set
			{
				if (_headerReadOnly)
				{
					throw new InvalidOperationException(
						"The encoding must not be modified, once GetOutputStream() has been called.");
				}

				if (value == null)
				{
					throw new ArgumentException(
						"The HTTP response encoding must not be null");
				}

				_context.ContentEncoding = value;
			}
		}

		public IDictionary<string, string> Headers
		{
			get { return _headers; }
		}

		public string ContentType
		{
			get { return _context.ContentType; }
			set
			{
				if (_headerReadOnly)
				{
					throw new InvalidOperationException(
						"The content type must not be modified, once GetOutputStream() has been called.");
				}

				_context.ContentType = value;
			}
		}

		public Stream GetOutputStream()
		{
			if (!_headerReadOnly)
			{
				_headerReadOnly = true;

				foreach (var header in _headers)
				{
					_context.Headers.AddHeader(header.Key, header.Value);
				}
			}

			// Every call reads the context's ExportStream. On a ChannelRequestContextBase this
			// throws once its channel writer exists, and otherwise marks the request as an export.
			return _context.ExportStream;
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
