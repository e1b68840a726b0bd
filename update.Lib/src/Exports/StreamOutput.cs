using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using update.Lib.Contracts.Export;

namespace update.Lib.Exports
{
    /// <summary>
    /// An output that writes to a stream; disposing it disposes the stream.
    /// </summary>
    public class StreamOutput : IOutput
    {
        private readonly Stream _stream;

        public StreamOutput(Stream stream)
            : this(stream, new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase))
        {
        }

        /// <summary>
        /// The headers are shared with the caller, such as the outer output of a report.
        /// </summary>
        public StreamOutput(Stream stream, IDictionary<string, string> headers)
        {
            if (stream == null) throw new ArgumentNullException(nameof(stream));

            _stream = stream;
            Headers = headers ?? new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public string ContentType { get; set; }

        public Encoding Encoding { get; set; }

        public IDictionary<string, string> Headers { get; private set; }

        public Stream GetOutputStream()
        {
            return _stream;
        }

        public void Dispose()
        {
            _stream.Dispose();
        }
    }

    /// <summary>
    /// An input read from a stream, or from what was written to an output (its stream rewound).
    /// </summary>
    public class StreamInput : IInput
    {
        private readonly Stream _stream;
        private readonly IOutput _output;

        public StreamInput(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException(nameof(stream));

            _stream = stream;
        }

        public StreamInput(IOutput output)
        {
            if (output == null) throw new ArgumentNullException(nameof(output));

            _output = output;
            ContentType = output.ContentType;
        }

        public string ContentType { get; set; }

        public Stream GetInputStream()
        {
            if (_output == null) return _stream;

            var stream = _output.GetOutputStream();
            stream.Position = 0;
            return stream;
        }
    }
}
