/*
 * Converts a JsonObject into typed XML. The root is typed object or array and declares the xsi
 * prefix. Each key becomes an <item name="..."> child with a type attribute, lists become arrays
 * of unnamed items, nested JsonObjects recurse through WriteValue and WriteXml, and null values
 * are marked xsi:nil. The type names match those read by ChannelWriterExtensions.WriteFromXml.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using update.Lib.Extensions;
using update.Lib.Web.Json.Serialization;

namespace update.Web.Base.Extensions
{
    public static class JsonObjectExtensions
    {
        /// <summary>
        /// A null jsonObject still produces the root element, typed "object" and marked
        /// xsi:nil="true" by WriteXml.
        /// </summary>
        public static string ToXmlString(this JsonObject jsonObject, string elementName)
        {
            var stringWriter = new StringWriter();
            using (var writer = XmlWriter.Create(stringWriter, _xmlWriterSettings))
            {
                writer.WriteStartElement(elementName);

                writer.WriteAttributeString("type", jsonObject != null && jsonObject.IsArray ? "array" : "object");
                // Declared on the root so that the xsi:nil attributes written below resolve to the
                // schema-instance namespace.
                writer.WriteAttributeString("xmlns", "xsi", String.Empty, "http://www.w3.org/2001/XMLSchema-instance");

                WriteXml(jsonObject, writer);

                writer.WriteEndElement();
            }
            return stringWriter.ToString();
        }

        /// <summary>
        /// Omits the XML declaration, so the returned string is just the element.
        /// </summary>
        private static readonly XmlWriterSettings _xmlWriterSettings =
            new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment };

        public static void WriteXml(this JsonObject jsonObject, XmlWriter writer)
        {
            if (jsonObject == null)
            {
                writer.WriteAttributeString("xsi", "nil", String.Empty, "true");
                return;
            }
            foreach (var pair in jsonObject)
            {
                var key = pair.Key;
                var value = pair.Value;

                writer.WriteStartElement("item");
                writer.WriteAttributeString("name", key);

                // List values are handled before WriteValue: the item is typed "array", and each
                // element gets its own unnamed <item> child.
                var valueList = value as IList;
                if (valueList != null)
                {
                    writer.WriteAttributeString("type", "array");

                    foreach (var item in valueList)
                    {
                        writer.WriteStartElement("item");
                        WriteValue(writer, item);
                        writer.WriteEndElement();
                    }
                }
                else
                {
                    WriteValue(writer, value);
                }
                writer.WriteEndElement();
            }
        }

        private static void WriteValue(XmlWriter writer, object value)
        {
            if (value == null)
            {
                writer.WriteAttributeString("xsi", "nil", string.Empty, "true");
                return;
            }

            var valueObject = value as JsonObject;

            string type;
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.String:
                    type = "string";
                    break;
                case TypeCode.Boolean:
                    type = "boolean";
                    break;
                // Char and every numeric type code map to "number", e.g. a long or a double.
                case TypeCode.Char:
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    type = "number";
                    break;
                // JsonObject lands here because it has no primitive type code, and so does any
                // other non-primitive value, which is tagged "object".
                default:
                    type = valueObject != null && valueObject.IsArray
                        ? "array"
                        : "object";
                    break;
            }
            writer.WriteAttributeString("type", type);

            // Nested JsonObjects recurse so that their keys become child items; all other values
            // are written as element text by XmlWriter.WriteValue.
            if (valueObject != null)
            {
                WriteXml(valueObject, writer);
                return;
            }

            writer.WriteValue(value);
        }
    }
}
