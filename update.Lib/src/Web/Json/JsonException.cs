using System;
using System.Globalization;

namespace update.Lib.Web.Json
{
    /// <summary>
    /// Represents a JSON parser exception.
    /// </summary>
    [Serializable]
    public class JsonException : Exception
    {
        /// <summary>
        /// Constructs a new <see cref="JsonException"/> instance.
        /// </summary>
        public JsonException()
        {
        }

        /// <summary>
        /// These internal constructors build the message from the lexer token, using its ToString.
        /// </summary>
        internal JsonException(LexerToken token, Exception innerException)
            : base(string.Format(CultureInfo.InvariantCulture, "Invalid token '{0}' in input string", token), innerException)
        {
        }

        internal JsonException(LexerToken token)
            : base(string.Format(CultureInfo.InvariantCulture, "Invalid token '{0}' in input string", token))
        {
        }

        /// <summary>
        /// c is cast to char, so a -1 end-of-input marker becomes U+FFFF in the message.
        /// </summary>
        internal JsonException(int c)
            : base(string.Format(CultureInfo.InvariantCulture, "Invalid character '{0}' in input string", (char)c))
        {
            
        }

        /// <summary>
        /// Constructs a new <see cref="JsonException"/> instance with the <paramref name="message"/> provided.
        /// </summary>
        public JsonException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructs a new <see cref="JsonException"/> instance with the message and inner exception provided.
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="innerException">The exception that caused this exception.</param>
        public JsonException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Constructs a new <see cref="JsonException"/> from the supplied serialization info and streaming context.
        /// </summary>
        /// <param name="serializationInfo"><see cref="System.Runtime.Serialization.SerializationInfo"/> instance.</param>
        /// <param name="streamingContext"><see cref="System.Runtime.Serialization.StreamingContext"/> instance.</param>
        protected JsonException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
