namespace update.Web.Base.Channels.FeedWriters {
	using System;
	using System.IO;
	using System.Xml;
	using Contracts.Channels;

	/// <summary>
	/// Provides methods writing to XML format.
	/// </summary>
	/// <remarks>
	/// This class is be used to feed data to the client. Using this class to send data to the client
	/// is recommended to ensure stable client communication format.
	/// </remarks>
	public class XmlWriter : IChannelWriter {
		/// <summary>
		/// When false, Open writes an XML declaration and a root "data" element and Close ends
		/// both; when true, only the caller's elements are written and nothing wraps them.
		/// </summary>
		private readonly bool _isFragment;
		private readonly TextWriter _textWriter;
		/// <summary>
		/// Null until Open runs when built from a TextWriter, and set back to null by Close, so
		/// every Write call needs Open first.
		/// </summary>
		private System.Xml.XmlWriter _xmlWriter;

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlWriter"/> class.
		/// </summary>
		/// <param name="writer">The XML output text.</param>
		public XmlWriter(TextWriter writer) : this(writer, false) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlWriter"/> class.
		/// </summary>
		/// <param name="writer">The XML output text.</param>
		/// <param name="isFragment">Determines whether to output the full XML data or fragment.</param>
		public XmlWriter(TextWriter writer, bool isFragment) {
			_isFragment = isFragment;
			_textWriter = writer;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlWriter"/> class.
		/// </summary>
		/// <param name="xmlWriter">An existing <see cref="System.Xml.XmlWriter"/> to use with this <see cref="XmlWriter"/>.</param>
		/// <param name="isFragment">Determines whether to output the full XML data or fragment.</param>
		public XmlWriter(System.Xml.XmlWriter xmlWriter, bool isFragment) {
			_isFragment = isFragment;
			_xmlWriter = xmlWriter;
		}

		public string ContentType {
			get { return "application/xml"; }
		}

		public void Open() {
			if (_xmlWriter != null) {
				Open(_xmlWriter);
			} else {
				// Only this branch writes the XML declaration; a caller-supplied writer gets just
				// the "data" root.
				var writer = new XmlTextWriter(_textWriter);

				if (!_isFragment) {
					writer.WriteStartDocument();
				}

				Open(writer);
			}
		}

		public void Close() {
			if (!_isFragment) {
				// Closes the "data" root opened in Open(XmlWriter); any element or array left open
				// by the caller is closed here instead, so Write calls must be balanced.
				_xmlWriter.WriteEndElement();
				_xmlWriter.WriteEndDocument();
			}

			_xmlWriter.Flush();
			// After Close, a Write without a new Open throws NullReferenceException.
			_xmlWriter = null;
		}

		public void Write(string valueName, long value) {
			Write(valueName, XmlConvert.ToString(value));
		}

		public void Write(string valueName, double value) {
			Write(valueName, XmlConvert.ToString(value));
		}

		public void Write(string valueName, int value) {
			Write(valueName, XmlConvert.ToString(value));
		}

		public void Write(string valueName, string value) {
			// EncodeLocalName escapes characters that are invalid in element names, so a value
			// name with a space or a leading digit still gives well-formed XML.
			_xmlWriter.WriteElementString(XmlConvert.EncodeLocalName(valueName), value);
		}

		public void Write(string valueName, bool value) {
			Write(valueName, XmlConvert.ToString(value));
		}

		public void Write(string valueName, DateTime value) {
			// RoundtripKind keeps the DateTime's Kind, so UTC values carry a "Z" and local values
			// carry their offset.
			Write(valueName, XmlConvert.ToString(value, XmlDateTimeSerializationMode.RoundtripKind));
		}

		public void WriteNull(string valueName) {
			_xmlWriter.WriteStartElement(XmlConvert.EncodeLocalName(valueName));
			_xmlWriter.WriteEndElement();
		}

		public void WriteElementStart(string elementName) {
			// Unlike the value writers, the element name is passed as is, so it must already be a
			// valid XML name.
			_xmlWriter.WriteStartElement(elementName);
		}

		public void WriteElementEnd() {
			_xmlWriter.WriteEndElement();
		}

		public void WriteArrayStart(string valueName) {
			// Arrays are always "items" elements with the value name as an "id" attribute, so
			// array names need no encoding.
			_xmlWriter.WriteStartElement("items");
			_xmlWriter.WriteAttributeString("id", valueName);
		}

		public void Write(string value) {
			_xmlWriter.WriteStartElement("item");
			_xmlWriter.WriteAttributeString("value", value);
			_xmlWriter.WriteEndElement();
		}

		public void Write(bool value) {
			Write(XmlConvert.ToString(value));
		}

		public void Write(DateTime value) {
			Write(XmlConvert.ToString(value, XmlDateTimeSerializationMode.RoundtripKind));
		}

		public void WriteNull() {
			_xmlWriter.WriteStartElement("item");
			_xmlWriter.WriteEndElement();
		}

		public void Write(IChannelFeed feed) {
			_xmlWriter.WriteStartElement("item");
			feed.Feed(this);
			_xmlWriter.WriteEndElement();
		}

		public void Write(int value) {
			// Uses the current culture through ToString, unlike the named-value overloads, which
			// use XmlConvert.
			Write(value.ToString());
		}

		public void Write(long value) {
			Write(value.ToString());
		}

		public void WriteArrayEnd() {
			_xmlWriter.WriteEndElement();
		}

		public void Open(System.Xml.XmlWriter writer) {
			_xmlWriter = writer;

			if (!_isFragment) {
				_xmlWriter.WriteStartElement("data");
			}
		}

		public void WriteRaw(string valueName, string value) {
			if (valueName != null) {
				_xmlWriter.WriteStartElement(XmlConvert.EncodeLocalName(valueName));
				// The value is written without escaping and must already be well-formed XML.
				_xmlWriter.WriteRaw(value);
				_xmlWriter.WriteEndElement();
			} else {
				_xmlWriter.WriteRaw(value);
			}
		}
	}
}
