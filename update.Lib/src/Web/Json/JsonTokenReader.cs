using System;
using System.Collections.Generic;

namespace update.Lib.Web.Json
{
    /// <summary>
    /// Represents a JSON token reader.
    /// </summary>
    public class JsonTokenReader : IJsonReader
    {
        /// <summary>
        /// Replays a sequence of pre-built tokens as an IJsonReader, without parsing any text.
        /// </summary>
        private readonly System.Collections.Generic.IEnumerator<KeyValuePair<JsonToken, object>> _enumerator;
        private bool _eof;

        /// <summary>
        /// Constructs a new <see cref="JsonTokenReader"/> instance using the specified enumerable collection of JSON tokens.
        /// </summary>
        /// <param name="tokens">The enumerable collection of JSON tokens that should be parsed.</param>
        public JsonTokenReader(System.Collections.Generic.IEnumerable<KeyValuePair<JsonToken, object>> tokens)
        {
            // The tokens are enumerated lazily. The sequence is read one step per Read call.
            if (tokens == null)
            {
                throw new ArgumentNullException("tokens");
            }
            _enumerator = tokens.GetEnumerator();
        }

        /// <summary>
        /// Indicates whether to allow comments in the input.
        /// </summary>
        /// <value>
        /// The default value is <c>false</c>. If set to <c>false</c> comments will be treated as invalid input.
        /// </value>
        /// <seealso cref="IJsonReader.AllowComments"/>
        public bool AllowComments { get; set; }

        /// <summary>
        /// Indicates whether single-quoted strings (ex: 'foo') are allowed.
        /// </summary>
        /// <value>
        /// The default value is <c>false</c>. If set to <c>false</c> single-quoted strings that are
        /// encountered in the input will be treated as invalid.
        /// </value>
        /// <seealso cref="IJsonReader.AllowSingleQuotedStrings"/>
        public bool AllowSingleQuotedStrings { get; set; }

        /// <summary>
        /// Gets the value indicating whether the input scanner has reached the end of the JSON input.
        /// </summary>
        /// <seealso cref="IJsonReader.EndOfInput"/>
        public bool EndOfInput
        {
            // EndOfInput and EndOfJson share one flag. Both become true only after Read has failed
            // once.
            get { return _eof; }
        }

        /// <summary>
        /// Gets the value indicating whether the end of the JSON sequence has been encountered. 
        /// </summary>
        /// <seealso cref="IJsonReader.EndOfJson"/>
        public bool EndOfJson
        {
            get { return _eof; }
        }

        /// <summary>
        /// Gets the current token type.
        /// </summary>
        /// <seealso cref="IJsonReader.Token"/>
        public JsonToken Token
        {
            // Before the first Read, and after the end is reached, this reads the enumerator's
            // Current, which is undefined.
            get { return _enumerator.Current.Key; }
        }

        /// <summary>
        /// Gets the current token value.
        /// </summary>
        /// <value>
        /// The token value will contain <c>null</c> for JSON tokens that do not have values.
        /// </value>
        /// <seealso cref="IJsonReader.Value"/>
        public object Value
        {
            get { return _enumerator.Current.Value; }
        }

        /// <summary>
        /// Close does nothing for this reader implementation.
        /// </summary>
        /// <seealso cref="IJsonReader.Close"/>
        public void Close()
        {
        }

        /// <summary>
        /// Attempts to fetch the next token from the token enumerator.
        /// </summary>
        /// <returns>
        /// <c>false</c> when no more JSON input is available,
        /// <c>true</c> otherwise. 
        /// </returns>
        /// <seealso cref="IJsonReader.Read"/>
        public bool Read()
        {
            if (!_enumerator.MoveNext())
            {
                // The flag stays set until Reset is called, even if more items could later appear
                // in the sequence.
                _eof = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets the position of the <see cref="JsonTokenReader"/> to its orignal position.
        /// </summary>
        /// <seealso cref="System.Collections.Generic.IEnumerator{T}.Reset"/>
        public void Reset()
        {
            _eof = false;
            // Iterator enumerators, such as yield-based ones, throw NotSupportedException from
            // Reset.
            _enumerator.Reset();
        }
    }
}
