/*
 * Turns an object into request body text: XML, JSON with or without camel-cased property names, or
 * URL-encoded parameters. The XML and JSON methods return null for a null object instead of
 * producing an empty body.
 */
using System.Xml;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;
using update.Lib.Xml;

namespace update.Lib.Web.Rest
{
    internal static class RestConvert
    {
        public static string ToXml(object data)
        {
            if (data == null)
            {
                return null;
            }

            // An XmlDocument is returned as its own markup, so it is not serialized twice; any
            // other object is serialized by XmlTools.
            XmlDocument xmlDocument = data as XmlDocument;
            if (xmlDocument != null)
            {
                return xmlDocument.OuterXml;
            }

            return XmlTools.ToXmlString(data);
        }

        public static string ToJson(object data)
        {
            if (data == null)
            {
                return null;
            }

            // Property names keep their declared casing because the serializer's camel-case flag
            // is turned off. ToJsonCamelCased sets the flag on the writer instead, so the two
            // methods differ only in where casing is decided.
            var serializer = new JsonSerializer { CamelCasePropertiesNames = false };
            using (var stringWriter = new System.IO.StringWriter())
            {
                var writer = new JsonWriter(stringWriter);
                serializer.Serialize(writer, data);
                return stringWriter.ToString();
            }
        }

        public static string ToJsonCamelCased(object data)
        {
            if (data == null)
            {
                return null;
            }

            var serializer = new JsonSerializer();
            using (var stringWriter = new System.IO.StringWriter())
            {
                var writer = new JsonWriter(stringWriter) { CamelCasePropertiesNames = true };
                serializer.Serialize(writer, data);
                return stringWriter.ToString();
            }
        }

        public static string ToUrlEncoded(object data)
        {
            return UriTools.FormatParameters(data);
        }
    }
}
