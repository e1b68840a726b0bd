using System.IO;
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

		/// <summary>
		/// Writes the XML text again with the given writer settings (indenting, for example); empty text stays as it is.
		/// </summary>
		public static string ToXmlString(this string xml, XmlWriterSettings settings)
		{
			if (string.IsNullOrEmpty(xml)) return xml;
			var text = new StringWriter();
			using (var writer = XmlWriter.Create(text, settings))
			{
				new XmlDocument().LoadXmlEx(xml).Save(writer);
			}
			return text.ToString();
		}
	}
}
