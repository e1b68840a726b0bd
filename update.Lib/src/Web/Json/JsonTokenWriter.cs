using System;
using System.Collections.Generic;

namespace update.Lib.Web.Json
{
    /// <summary>
    /// Represents a JSON token writer.
    /// </summary>
    public class JsonTokenWriter
    {
        /// <summary>
        /// Records tokens as pairs of token and value, the same shape that JsonTokenReader
        /// consumes.
        /// </summary>
        private readonly System.Collections.Generic.IList<KeyValuePair<JsonToken, Object>> _list;

        /// <summary>
        /// Constructs a new <see cref="JsonTokenWriter"/> with the given <see cref="List{T}"/> to store tokens.
        /// </summary>
        /// <param name="list">The list that receives the written tokens.</param>
        public JsonTokenWriter(System.Collections.Generic.IList<KeyValuePair<JsonToken, Object>> list)
        {
            // The list is not copied or null-checked. A null list fails on the first Write.
            _list = list;
        }

        /// <summary>
        /// Writes a token with the given SymbolType and value.
        /// </summary>
        /// <param name="token">The <see cref="JsonToken"/> to add to the list.</param>
        /// <param name="value">The value of the token.</param>
        public void Write(JsonToken token, Object value)
        {
            // Tokens are appended in call order. No structural validation is done.
            _list.Add(new KeyValuePair<JsonToken, object>(token, value));
        }
    }
}
