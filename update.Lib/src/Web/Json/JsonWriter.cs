/*
 * Writes JSON text to a TextWriter one token at a time and places the commas itself. Every token
 * goes through the private Write, which records its kind in _lastToken. Before the next token it
 * adds a comma when the last token ended a value and the new one is not a closer or a colon. With
 * Pretty set, a newline and one tab per open object or array follow each opener and each comma.
 * Property names can be camel-cased, and dates follow DateTimeSerializationKind.
 */
using System;
using System.IO;
using update.Lib.Extensions;

namespace update.Lib.Web.Json {
    public sealed class JsonWriter : IJsonWriter {
        private const string Indent = "\t";

        private readonly TextWriter _writer;
        /// <summary>
        /// Starts at 0, so the first token written never gets a leading comma.
        /// </summary>
        private JsonWriterToken _lastToken;
        private int _indentLevel;

        public bool CamelCasePropertiesNames { get; set; }

        public bool Pretty { get; set; }

        public JsonDateTimeSerializationKind DateTimeSerializationKind { get; set; }

        public JsonWriter(TextWriter writer) {
            if (writer == null) {
                throw new ArgumentNullException("writer");
            }

            _writer = writer;
        }

        public void WriteObjectStart() {
            Write(JsonWriterToken.ObjectStart, "{");
            // Depth rises before the newline, so the first member is indented one level deeper
            // than the brace.
            _indentLevel++;
            WriteNewLine();
        }

        public void WriteObjectEnd() {
            // Closers carry MissingComma, so no comma is put before them, even straight after a
            // value.
            _indentLevel--;
            Write(JsonWriterToken.ObjectEnd, "}");
        }

        public void WriteArrayStart() {
            Write(JsonWriterToken.ArrayStart, "[");
            _indentLevel++;
            WriteNewLine();
        }

        public void WriteArrayEnd() {
            _indentLevel--;
            Write(JsonWriterToken.ArrayEnd, "]");
        }

        public void WritePropertyName(string name) {
            // The name goes out as a quoted string and then the colon. PropertyEnd has
            // MissingComma, so no comma lands before the colon. PropertyEnd also lacks AnyValue,
            // so the value that follows gets no comma either. After a value, name "a" gives ,"a":
            Write(JsonWriterToken.StringStart, "\"");
            Write(JsonWriterToken.PropertyName, JsonConvert.ToString(PropertyName(name)));
            Write(JsonWriterToken.StringEnd, "\"");
            Write(JsonWriterToken.PropertyEnd, ":");
        }

        public void Write(double value) {
            Write(JsonWriterToken.Double, JsonConvert.ToString(value));
        }

        public void Write(bool value) {
            Write(JsonWriterToken.Double, JsonConvert.ToString(value));
        }

        public void Write(int value) {
            Write(JsonWriterToken.Int, JsonConvert.ToString(value));
        }

        public void Write(long value) {
            Write(JsonWriterToken.Int, JsonConvert.ToString(value));
        }

        public void Write(string value) {
            Write(JsonWriterToken.StringStart, "\"");
            Write(JsonWriterToken.String, JsonConvert.ToString(value));
            Write(JsonWriterToken.StringEnd, "\"");
        }

        public void Write(DateTime value) {
            Write(JsonWriterToken.Date, JsonConvert.ToString(value, DateTimeSerializationKind));
        }

        public void WriteNull() {
            Write(JsonWriterToken.Null, "null");
        }

        public void WriteRaw(string json) {
            if (String.IsNullOrEmpty(json)) {
                return;
            }

            // Raw text is handled as one value: it gets a leading comma after a value, and it
            // counts as a value for the next token.
            if ((_lastToken & JsonWriterToken.AnyValue) != 0) {
                _writer.Write(",");
                WriteNewLine();
            }

            _writer.Write(json);
            _lastToken = JsonWriterToken.Raw;
        }

        /// <summary>
        /// For example, after an Int, ObjectEnd has MissingComma and gets no comma, while
        /// StringStart gets one.
        /// </summary>
        private void Write(JsonWriterToken token, string value) {
            if ((_lastToken & JsonWriterToken.AnyValue) != 0 &&
                (token & JsonWriterToken.MissingComma) == 0) {
                _writer.Write(",");
                WriteNewLine();
            }
            _writer.Write(value);
            _lastToken = token;
        }

        private void WriteNewLine() {
            if (!Pretty) {
                return;
            }

            _writer.WriteLine();
            for (var i = 0; i < _indentLevel; i++) {
                _writer.Write(Indent);
            }
        }

        private string PropertyName(string name) {
            if (!CamelCasePropertiesNames) {
                return name;
            }
            return name.ToCamelCase();
        }

        /// <summary>
        /// Flag bits sit in the low byte and the kind in the high byte, so each member stays
        /// distinct while masks test the flags.
        /// </summary>
        private enum JsonWriterToken {
            // Flags in the low byte, token kind in the high byte.
            AnyValue = 0x01,
            MissingComma = 0x02,

            ObjectStart = 0x100,
            ObjectEnd = 0x200 | AnyValue | MissingComma,
            ArrayStart = 0x300,
            ArrayEnd = 0x400 | AnyValue | MissingComma,
            StringStart = 0x500,
            String = 0x600,
            StringEnd = 0x700 | AnyValue,
            PropertyName = 0x800,
            PropertyEnd = 0x900 | MissingComma,
            Double = 0xA00 | AnyValue,
            Int = 0xB00 | AnyValue,
            Date = 0xC00 | AnyValue,
            Null = 0xD00 | AnyValue,
            Raw = 0xE00 | AnyValue
        }
    }
}
