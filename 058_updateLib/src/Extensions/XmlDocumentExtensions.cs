using System.Xml;

namespace update.Lib.Extensions
{
	public static class XmlDocumentExtensions
	{
		public static string ValueOf(this XmlDocument xdoc, string xpath)
		{
			var xnode = xdoc.SelectSingleNode(xpath);
			// A missing node gives null rather than an empty string.
			return xnode == null ? null : xnode.InnerText;
		}
		public static XmlDocument LoadXmlEx(this XmlDocument xdoc, string xml)
		{
			xdoc.LoadXml(xml);
			// Returns the same document so that loading can be chained.
			return xdoc;
		}
	}
}
