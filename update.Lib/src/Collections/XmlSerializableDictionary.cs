/*
 * Adds XML reading and writing to a generic dictionary. Each entry is written as an item element
 * holding a key element and a value element, and ReadXml walks that same shape back into entries.
 * Keys and values are written by XmlSerializer but read by per-type reader functions; both are
 * built once per closed generic type in static fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using update.Lib.Xml;

namespace update.Lib.Collections
{
    [Serializable]
    [XmlRoot("dictionary")]
    public class XmlSerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public XmlSerializableDictionary() { }

        protected XmlSerializableDictionary(SerializationInfo info,
            StreamingContext context) : base(info, context) { }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        private static readonly XmlSerializer _keySerializer = new XmlSerializer(typeof(TKey));
        private static readonly XmlSerializer _valueSerializer = new XmlSerializer(typeof(TValue));

        public void ReadXml(XmlReader reader)
        {
            // Taken before Read, because afterwards the reader has moved on; an empty wrapper
            // element has no end tag, so returning early skips the final ReadEndElement.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                var key = (TKey)_keyReader(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                var value = (TValue)_valueReader(reader);
                reader.ReadEndElement();

                // Dictionary's Add throws ArgumentException if the XML repeats a key.
                Add(key, value);

                reader.ReadEndElement();
                // Skips whitespace and comments so the loop test sees the next item or the
                // wrapper's end tag.
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }
        private static readonly Func<XmlReader, object> _keyReader = XmlTools.CreateReaderForType(typeof(TKey));
        private static readonly Func<XmlReader, object> _valueReader = XmlTools.CreateReaderForType(typeof(TValue));

        public void WriteXml(XmlWriter writer)
        {
            // Writes only the items and no enclosing element, matching ReadXml, which expects the
            // reader to start on the wrapper element.
            foreach (TKey key in Keys)
            {
                TValue value = this[key];

                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                _keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                _valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
        #endregion
    }
}
