using System;
using System.Xml;

namespace update.Configuration.Services.Maintenance {
	/// <summary>
	/// Table inside a template
	/// </summary>
	internal sealed class TemplateTable {
		private TemplateTable(XmlReader reader) {
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}
			
			// Read element.
			bool isEmpty = reader.IsEmptyElement;
			// The attribute must be read before ReadStartElement, because after it the reader no
			// longer sits on the Table element.
			Name = reader.GetAttribute("name");
			reader.ReadStartElement("Table");
			if (isEmpty) {
				return;
			}
			while (reader.IsStartElement()) {
				switch (reader.LocalName) {
					case "Data":
						// ReadOuterXml keeps the whole Data element, tags included, and moves the
						// reader past it, so no Skip is needed; a later Data element replaces an
						// earlier one.
						Data = reader.ReadOuterXml();
						break;
					default:
						// Skip element.
						reader.Skip();
						break;
				}
			}
			reader.ReadEndElement();
		}
		
		/// <summary>
		/// Creates new TemplateTable instance
		/// </summary>
		public static TemplateTable Create(XmlReader reader) {
			return new TemplateTable(reader);
		}

		/// <summary>
		/// Gets or sets the table data xml
		/// </summary>
		public string? Data { get; private set; }

		/// <summary>
		/// Gets or sets the name of this table
		/// </summary>
		public string? Name { get; set; }
	}
}
