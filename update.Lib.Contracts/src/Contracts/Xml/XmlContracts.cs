using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using update.Lib.Contracts.Services;

namespace update.Lib.Contracts.Xml {
    /// <summary>
    /// A piece of XML kept as text and written as is when serialized.
    /// </summary>
    public sealed class RawXmlString : IXmlSerializable, IEquatable<RawXmlString> {
        public RawXmlString() {
        }
        public RawXmlString(string xml) {
            Xml = xml;
        }
        /// <summary>Gets or sets the XML text.</summary>
        public string Xml { get; set; }

        XmlSchema IXmlSerializable.GetSchema() {
            return null;
        }
        void IXmlSerializable.ReadXml(XmlReader reader) {
            Xml = reader.ReadInnerXml();
        }
        void IXmlSerializable.WriteXml(XmlWriter writer) {
            if (!string.IsNullOrEmpty(Xml)) {
                writer.WriteRaw(Xml);
            }
        }
        public bool Equals(RawXmlString other) {
            return other != null && string.Equals(Xml, other.Xml, StringComparison.Ordinal);
        }
        public override bool Equals(object obj) {
            return Equals(obj as RawXmlString);
        }
        public override int GetHashCode() {
            return Xml == null ? 0 : Xml.GetHashCode();
        }
    }

    /// <summary>
    /// Answers an XML request.
    /// </summary>
    public interface IXmlProcessor {
        void Process(XmlReader reader, XmlWriter writer);
        void Process(Stream stream, XmlWriter writer);
    }

    /// <summary>
    /// Dispatches XML requests to the processors named in them.
    /// </summary>
    public interface IXmlProcessorService : IXmlProcessor, IInitAndDisposableService {
    }
}
