using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using update.Lib.Web.Json.Serialization;

namespace update.Lib.Web
{
    /// <summary>
    /// Implements a <see cref="HttpContent"/> that represents a request or response object serialized as JSON.
    /// </summary>

    public class JsonHttpContent : HttpContent
    {
        /// <summary>
        /// Value is serialized when the content is sent, not at construction, so changes to Value
        /// before sending are included.
        /// </summary>
        readonly JsonSerializer _serializer;

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonHttpContent"/> class with 
        /// the specified object type and value to serialize. 
        /// </summary>
        /// <param name="type">The runtime type of the <paramref name="value"/> to serialize.</param>
        /// <param name="value">The value that will be serialized.</param>
        
        public JsonHttpContent(Type type, object value)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            ObjectType = type;
            Value = value;
            _serializer = new JsonSerializer();
            Encoding = Encoding.UTF8;
            // The charset comes from Encoding.WebName ("utf-8"). Encoding is private and only set
            // here, so the header always matches the body bytes.
            Headers.ContentType = new MediaTypeHeaderValue("application/json") { CharSet = Encoding.WebName };
        }

        /// <summary>
        /// Gets or sets the encoding to use the serialize the object value.
        /// The default is <see cref="Encoding.UTF8"/>.
        /// </summary>
        
        Encoding Encoding { get; set; }

        /// <summary>
        /// Gets the <see cref="Type"/> of the instances that this <see cref="JsonHttpContent"/> serializes.
        /// </summary>
        
        public Type ObjectType { get; private set; }

        /// <summary>
        /// Gets or sets the object value that should be serialized.
        /// </summary>
        
        public object Value { get; set; }

        /// <summary>
        /// Serialize the object value to an HTTP content as an asynchronous operation.
        /// </summary>
        
        protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            // Serialization is synchronous and the whole text is built in memory. The returned
            // task has already completed.
            var text = _serializer.Serialize(Value);

            var bytes = Encoding.GetBytes(text);
            
            stream.Write(bytes, 0, bytes.Length);

            return Task.FromResult(0);
        }

        /// <summary>
        /// If the call is successful computing the length of the stream content.
        /// </summary>
        
        protected override bool TryComputeLength(out long length)
        {
            // Reporting no length leaves Content-Length unset until the body is produced.
            length = -1;
            return false;
        }
    }
}
