/*
 * A string-to-string dictionary that XmlSerializer writes as one child element per entry and reads
 * back the same way, and that also keeps the runtime-serialization constructor. WriteXml uses each
 * key as the element name, encoding characters that are not valid in XML names. When encoding
 * changes the key, it also stores the raw key in a "name" attribute. ReadXml prefers that
 * attribute over the element name, and turns empty elements into empty strings, or null when they
 * carry xsi:nil="true".
 */
namespace update.Web.Base.Collections
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    [Serializable]
    [XmlRoot("dictionary")]
    public class ValuesByNameDictionary : Dictionary<string, string>, IXmlSerializable
    {
        // ReSharper disable once MemberCanBeProtected.Global
        public ValuesByNameDictionary ()
        {
        }

        /// <summary>
        /// The base Dictionary uses this constructor to rebuild its entries during runtime
        /// deserialization.
        /// </summary>
        protected ValuesByNameDictionary (SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public XmlSchema GetSchema ()
        {
            return null;
        }

        public void ReadXml (XmlReader reader)
        {
            // IsEmptyElement must be read before Read() moves off the wrapper, since <dictionary/>
            // has no end tag for the closing ReadEndElement.
            var wasEmpty = reader.IsEmptyElement;
            reader.Read();
            if (wasEmpty) return;

            while (reader.NodeType != XmlNodeType.EndElement) {
                if (reader.IsStartElement()) {
                    var isNull = false;
                    var outerEmpty = reader.IsEmptyElement;
                    var name = reader.LocalName;

                    // Example: key "a b" is written as element a_x0020_b with name="a b", and the
                    // attribute restores the original key.
                    if (reader.MoveToAttribute("name")) name = reader.ReadContentAsString();
                    // ReadStartElement still works after MoveToAttribute because it returns to the
                    // element before consuming it.
                    if (outerEmpty && reader.MoveToAttribute("nil", "http://www.w3.org/2001/XMLSchema-instance")) isNull = reader.ReadContentAsBoolean();
                    reader.ReadStartElement();

                    if (outerEmpty) {
                        // Add throws on a duplicate key, so repeated names fail the whole read.
                        Add(name, isNull ? null : string.Empty);
                    } else {
                        var s = reader.ReadContentAsString();

                        Add(name, s);
                        reader.ReadEndElement();
                    }
                } else {
                    reader.Skip();
                }
            }

            // Consumes the wrapper's end tag so the caller's reader sits after the dictionary.
            reader.ReadEndElement();
        }
        public void WriteXml (XmlWriter writer)
        {
            // Only the children are written, because XmlSerializer writes the wrapper element
            // itself. A null value produces an empty element, which ReadXml returns as an empty
            // string.
            foreach (var key in Keys) {
                var safeKey = XmlConvert.EncodeLocalName(key);

                writer.WriteStartElement(safeKey);
                if (key != safeKey) writer.WriteAttributeString("name", key);
                writer.WriteString(this[key]);
                writer.WriteEndElement();
            }
        }
    }
}
