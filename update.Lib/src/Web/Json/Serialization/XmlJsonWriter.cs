/*
 * Maps JSON writer calls onto an XmlWriter, with each property becoming an element named after it.
 * Every value, and every object or array start, opens one more element named after the last
 * property name. That name must therefore be set before them. Null becomes an element with
 * xsi:nil="true". Raw JSON is parsed and replayed through the same calls.
 */
namespace update.Lib.Web.Json.Serialization {
    using System;
    using System.Xml;
    using Contracts.Annotations;

    public class XmlJsonWriter : IJsonWriter {
        private readonly XmlWriter _writer;
        /// <summary>
        /// Holds the last name passed to WritePropertyName. The end calls do not reset it, so later
        /// array items reuse it.
        /// </summary>
        private string _lastPropertyName;
        public XmlJsonWriter([NotNull] XmlWriter writer) {
            if (writer == null) {
                throw new ArgumentNullException("writer");
            }
            _writer = writer;
        }

        public void WriteObjectStart() {
            _writer.WriteStartElement(_lastPropertyName);
        }

        public void WriteObjectEnd() {
            _writer.WriteEndElement();
        }

        public void WriteArrayStart() {
            _writer.WriteStartElement(_lastPropertyName);
        }

        public void WriteArrayEnd() {
            _writer.WriteEndElement();
        }

        public void WritePropertyName(string name) {
            _lastPropertyName = name;
            _writer.WriteStartElement(name);
        }

        public void Write(double value) {
            // Each scalar gets its own element: after WritePropertyName("n"), Write(5) writes
            // <n>5</n> inside the <n> element already open.
            _writer.WriteStartElement(_lastPropertyName);
            _writer.WriteValue(value);
            _writer.WriteEndElement();
        }

        public void Write(bool value) {
            _writer.WriteStartElement(_lastPropertyName);
            _writer.WriteValue(value);
            _writer.WriteEndElement();
        }

        public void Write(int value) {
            _writer.WriteStartElement(_lastPropertyName);
            _writer.WriteValue(value);
            _writer.WriteEndElement();
        }

        public void Write(long value) {
            _writer.WriteStartElement(_lastPropertyName);
            _writer.WriteValue(value);
            _writer.WriteEndElement();
        }

        public void Write(string value) {
            _writer.WriteStartElement(_lastPropertyName);
            _writer.WriteValue(value);
            _writer.WriteEndElement();
        }

        public void Write(DateTime value) {
            _writer.WriteStartElement(_lastPropertyName);
            _writer.WriteValue(value);
            _writer.WriteEndElement();
        }

        public void WriteNull() {
            _writer.WriteStartElement(_lastPropertyName);
            // Uses the XML Schema instance namespace for nil, and XmlWriter declares a prefix for
            // it as needed.
            _writer.WriteAttributeString("nil",
                                         "http://www.w3.org/2001/XMLSchema-instance",
                                         "true");
            _writer.WriteEndElement();
        }

        public void WriteRaw(string json) {
            // Null or empty raw text writes nothing.
            if (!string.IsNullOrEmpty(json)) {
                var jsonReader = new JsonReader(json);
                jsonReader.WriteTo(this);
            }
        }
    }
}
