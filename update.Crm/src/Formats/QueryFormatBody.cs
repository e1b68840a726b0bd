/*
 * Converts the body's XML to and from an IQueryCommand using the query format deserializer and
 * serializer. FromQueryCommand serializes to a string, then either loads it as the whole body
 * document when no body node is found, or replaces the existing node so the surrounding
 * FormatDefinition stays intact.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Xml;
using update.Lib.Contracts.Services;
using update.Crm.Contracts.Data;

namespace update.Crm.Formats {
    public class QueryFormatBody : XmlFormatBody {
        public IQueryCommand ToQueryCommand(IServiceLocator services) {
            var deserializer = new QueryFormatXmlDeserializer(services);
            return deserializer.Deserialize(XmlNode);
        }

        public void FromQueryCommand(IServiceLocator services, IQueryCommand queryCommand) {
            var serializer = new QueryFormatXmlSerializer(services);
            var xmlNode = XmlNode;

            var sb = new StringWriter(CultureInfo.CurrentCulture);
            string queryXml;
            using (var writer = XmlWriter.Create(sb)) {
                serializer.Serialize(queryCommand, writer);
                writer.Close();
            }
            queryXml = sb.ToString();

            if (xmlNode == null) {
                ReadXml(queryXml);
            } else {
                // ReplaceSelf detaches the old node, so the next XmlNode access re-selects the new
                // one by name.
                xmlNode.CreateNavigator().ReplaceSelf(queryXml);
            }
        }
    }
}
