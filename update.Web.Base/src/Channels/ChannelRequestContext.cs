/*
 * Request context that collects channel output either in memory or in a stream or writer assigned
 * from outside. Its defaults are a JSON content type, UTF-8 encoding and the current operation as
 * its service container. Output is a text writer over the stream when a stream exists; otherwise
 * it is a StringWriter. Assigning one side locks the other. Objects created here are marked for
 * disposal, and assigned ones are not. Headers are kept in a private dictionary keyed by name.
 */
using System;
using System.IO;
using System.Text;
using update.Lib;
using update.Lib.ComponentModel;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Base.Channels {
    internal sealed class ChannelRequestContext : ChannelRequestContextBase 
    {
        #region Fields
        TextWriter _output;
        bool _disposeOutput;
        Stream _outputStream;
        bool _disposeOutputStream;
        readonly System.Collections.Generic.Dictionary<String, String> _headers = new System.Collections.Generic.Dictionary<string, string>();
        /// <summary>
        /// This value is used only when Output first wraps the stream, so it must be set before
        /// that first read.
        /// </summary>
        System.Text.Encoding _contentEncoding = Encoding.UTF8;
        #endregion


        #region Constructors and Destructors
        public ChannelRequestContext(ChannelRequest request)
            : base(request) {
            this.ContentType = "application/json";
            this.Services = Operation.Current;
        }
        #endregion


        #region Overrides
        /// <summary>
        /// The first read creates a MemoryStream and marks it as owned. The setter is refused once
        /// CanExport is false, which assigning Output causes. An owned stream that gets replaced is
        /// disposed, and the new stream is never disposed here.
        /// </summary>
        public Stream OutputStream {
            get {
                if (_outputStream == null) {
                    _outputStream = new MemoryStream();
                    _disposeOutputStream = true;
                }
                return _outputStream;
            }
            set {
                if (!this.CanExport)
                    throw new InvalidOperationException("Property 'OutputStream' cannot be set once an output writer has been created.");
                if (Object.ReferenceEquals(_outputStream, value))
                    return;
                if (_disposeOutputStream && _outputStream != null)
                    _outputStream.Dispose();
                _outputStream = value;
                _disposeOutputStream = false;
            }
        }
        /// <summary>
        /// The writer is created on first read: a StreamWriter over the stream in the current
        /// ContentEncoding if a stream exists, else a StringWriter. Assign OutputStream before the
        /// first read, or the text goes to memory instead.
        /// </summary>
        public override TextWriter Output {
            get {
                if (_output == null) {
                    if (_outputStream != null)
                        _output = new StreamWriter(_outputStream, _contentEncoding);
                    else
                        _output = new StringWriter();
                    _disposeOutput = true;
                }
                return _output;
            }
            // Any existing stream makes this setter throw, including one created just by reading
            // OutputStream. Assigning a writer also clears CanExport, which then blocks the
            // OutputStream setter.
            set {
                if (_outputStream != null)
                    throw new InvalidOperationException("Property 'Output' cannot be set once an output stream has been created.");
                if (Object.ReferenceEquals(_output, value))
                    return;
                if (_disposeOutput && _output != null)
                    _output.Dispose();
                _output = value;
                _disposeOutput = false;
                this.CanExport = false;
            }
        }

        public override string ContentType { get; set; }
        public override String ContentDisposition { get; set; }

        public override Int32 ContentLength { get; set; }

        /// <summary>
        /// Adding a header name that already exists replaces its value instead of adding a second
        /// entry.
        /// </summary>
        public override void AddHeader(string headerName, string headerValue) { _headers[headerName] = headerValue; }

        public override System.Text.Encoding ContentEncoding { get { return _contentEncoding; } set { _contentEncoding = value; } }

        /// <summary>
        /// The path is resolved against the app domain's base directory; by Path.Combine rules, an
        /// absolute argument is returned unchanged.
        /// </summary>
        public override string MapPath(string path) { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path); }

        /// <summary>
        /// Only the stream and writer this class created are disposed; those assigned from outside
        /// are left to their owners. The channel writer is closed first, while its output is open,
        /// and a writer before the stream it wraps.
        /// </summary>
        protected override void Dispose(bool isDisposing) {
            base.Dispose(isDisposing);
            if (isDisposing) {
                if (_disposeOutput && _output != null)
                    _output.Dispose();
                if (_disposeOutputStream && _outputStream != null)
                    _outputStream.Dispose();
            }
        }

        protected override Stream GetExportStream() { return this.OutputStream; }

        protected override TextWriter GetExportWriter() { return this.Output; }

        protected override string GetResponseContentType() { return this.ContentType; }
        #endregion
    }
}
