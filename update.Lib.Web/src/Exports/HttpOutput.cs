using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using update.Lib.Contracts.Export;

namespace update.Lib.Web.Exports
{
    /// <summary>
    /// Redirects an <see cref="IOutput"/> into a HTTP response via an existing <see cref="HttpResponse"/>.
    /// </summary>
    /// <example>
    /// <code>
    /// namespace update.Lib.Web.Tests.HttpOutput {
    ///		using System.IO;
    ///		using System.Threading;
    ///		using System.Web;
    ///		using update.Lib.UnitTesting;
    /// 
    ///		public class HttpOutputImpl {
    /// 
    ///			public void SampleUseOfHttpOutput() {
    ///				var context = GetHttpContext();
    ///				var output = new HttpOutput(context.Response);
    /// 
    ///				using(var stream = output.GetOutputStream()) {
    ///					// do something to output stream
    ///				}
    ///			}
    /// 
    ///		}
    /// }
    /// </code>
    /// </example>
    public sealed class HttpOutput : IOutput, IDisposable
    {
        private readonly HttpResponse _response;
        private bool _headerReadOnly;
        /// <summary>
        /// Header names are matched case-insensitively, as HTTP treats them.
        /// </summary>
        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Initializes a new instance of the update.Lib.Web.Exports.HttpOutput class.
        /// </summary>
        /// <param name="response">The existing <see cref="HttpResponse"/> to redirect output to.</param>
        public HttpOutput(HttpResponse response)
        {
            _response = response;
        }

        #region IOutput Members

        /// <summary>
        /// Gets or sets the encoding for the content if the MIME-type transmitted is text.
        /// </summary>
        /// <exception cref="ArgumentException">null is set.</exception>
        /// <exception cref="InvalidOperationException"><see cref="GetOutputStream"/> has already been invoked.</exception>
        public Encoding Encoding
        {
            get
            {
                return _response.ContentEncoding;
            }
            set
            {
                // The encoding and content type are locked once GetOutputStream has run, since
                // headers may already be committed.
                if (_headerReadOnly)
                {
                    throw new InvalidOperationException("The encoding must not be modified, once GetOutputStream() has been called.");
                }
                if (value == null)
                {
                    // Null is rejected because the response text encoding needs a concrete
                    // encoding.
                    throw new ArgumentException("The HTTP response encoding must not be null");
                }
                _response.ContentEncoding = value;
            }
        }

        /// <summary>
        /// A list of additional headers to transmit.
        /// </summary>
        /// <remarks>
        /// The headers are transmitted before the stream, exposed by <see cref="GetOutputStream"/>. If you set a header using this property after the header transmission has been committed (<see cref="GetOutputStream"/> has been called), then it will not be transmitted.
        /// </remarks>
        public IDictionary<string, string> Headers
        {
            get { return _headers; }
        }

        /// <summary>
        /// Gets or sets the MIME type of the exported object.
        /// </summary>
        /// <exception cref="InvalidOperationException">GetOutputStream has already been invoked.</exception>
        public string ContentType
        {
            get
            {
                return _response.ContentType;
            }
            set
            {
                if (_headerReadOnly)
                {
                    throw new InvalidOperationException("The content type must not be modified, once GetOutputStream() has been called.");
                }
                _response.ContentType = value;
            }
        }

        /// <summary>
        /// Gets a flat output stream of the object being exported. Transmits HTTP headers if they have not been transmitted.
        /// </summary>
        /// <returns>
        /// A stream for writing the object to be exported.
        /// </returns>
        /// <remarks>
        /// This function may be invoked repeatedly; each call returns the output stream of the HTTP response.
        /// </remarks>
        public Stream GetOutputStream()
        {
            if (!_headerReadOnly)
            {
                // The flag is set before copying so repeated calls add the headers only once;
                // later dictionary changes are ignored.
                _headerReadOnly = true;
                foreach (var pair in _headers)
                {
                    _response.AddHeader(pair.Key, pair.Value);
                }
            }
            return _response.OutputStream;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases resources used by this object.
        /// </summary>
        public void Dispose()
        {
            // No resources are released here, and the response stream is left open for the caller.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
