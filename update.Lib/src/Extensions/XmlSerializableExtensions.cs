using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace update.Lib.Extensions
{
	/// <summary>
	/// A set of convenience extension methods for <see cref="IXmlSerializable"/> instances.
	/// </summary>
	public static class XmlSerializableExtensions
	{
		/// <summary>
		/// Converts this serializable instance to textual XML.
		/// </summary>
		/// <param name="serializable">This serializable instance.</param>
		/// <returns>The textual XML.</returns>
		public static string OuterXml(this IXmlSerializable serializable)
		{
			// A null instance gives null, not an empty string.
			if (serializable == null) return null;
			var stringWriter = new StringWriter();
			// The writer is disposed before the buffer is read, so all output is flushed into the
			// StringWriter.
			using (var writer = new XmlTextWriter(stringWriter))
			{
				serializable.WriteXml(writer);
			}
			return stringWriter.ToString();
		}

		/// <summary>
		/// Converts this serializable instance to textual XML.
		/// </summary>
		/// <param name="serializable">This serializable instance.</param>
		/// <param name="formatting">Defines formatting instructions.</param>
		/// <returns>The textual XML.</returns>
		public static string OuterXml(this IXmlSerializable serializable, Formatting formatting)
		{
			if (serializable == null) return null;
			var stringWriter = new StringWriter();
			using (var writer = new XmlTextWriter(stringWriter))
			{
				// Each level is indented by one tab. This only takes effect when formatting is
				// Formatting.Indented.
				writer.Indentation = 1;
				writer.IndentChar = '\t';
				writer.Formatting = formatting;
				serializable.WriteXml(writer);
			}
			return stringWriter.ToString();
		}

		/// <summary>
		/// Reads the content of this serializable instance from the <see cref="string"/> of XML
		/// using an <see cref="XmlReader"/>.
		/// </summary>
		/// <param name="xmlSerializable">This serializable instance.</param>
		/// <param name="xml">A <see cref="string"/> containing XML.</param>
		public static void Parse(this IXmlSerializable xmlSerializable, string xml)
		{
			if (xmlSerializable == null)
				throw new ArgumentNullException("xmlSerializable");
			if (xml == null)
				throw new ArgumentNullException("xml");

			using (var reader = new XmlTextReader(new StringReader(xml)))
			{
				// With no resolver, external DTDs and entities referenced by the XML are not
				// fetched.
				reader.XmlResolver = null;
				// Skips the declaration, whitespace and comments, so ReadXml starts positioned on
				// the root element.
				reader.MoveToContent();
				xmlSerializable.ReadXml(reader);
			}
		}
	}
}
