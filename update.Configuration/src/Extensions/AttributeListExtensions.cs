using System;
using System.Globalization;
using System.Xml;
using update.Configuration.Contracts;
using update.Lib.Xml;

namespace update.Configuration.Extensions
{
    /// <summary> Defines extension methods for AttributeList objects.</summary>
    public static class AttributeListExtensions
    {
        /// <summary>Writes the XML representation of the specified item.</summary>
        /// <param name="list">The list to write.</param>
        /// <param name="writer">The writer to be used.</param>
        public static void WriteXml(this AttributeList list, XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            if (list == null)
                return;

            writer.WriteStartElement("AttributeList");
            writer.WriteAttributeString("Name", list.UnitName);
            // The id is formatted with the current culture, so the output text can differ between
            // servers.
            writer.WriteAttributeString("Id", list.UnitId.ToString(CultureInfo.CurrentCulture));
            // The InfoAreaId attribute is omitted entirely when it is empty.
            writer.WriteAttributeStringIfNotNullOrEmpty("InfoAreaId", list.InfoAreaId);

            writer.WriteStartElement("Attributes");
            if (list.Attributes != null)
            {
                // Items become XML attributes on the Attributes element, so duplicate names make
                // the writer throw.
                foreach (var attribute in list.Attributes)
                    writer.WriteAttributeString(attribute.Name, attribute.Value);
            }
            // The Attributes element is always written, even with no items.
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
