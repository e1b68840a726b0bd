using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("HeaderType")]
	internal class HeaderType : EntityBase
	{
		public HeaderType()
		{
		}

		public int DisplayOrder { get; set; }

		protected override string XmlElementName
		{
			get { return "HeaderType"; }
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "DisplayOrder":
					if (reader.IsEmptyElement)
					{
						DisplayOrder = default(int);
						reader.Read();
					}
					else
						DisplayOrder = reader.ReadElementContentAsInt();
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			} // switch (reader.Name)
		} // ReadXmlElement

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			writer.WriteStartElement("DisplayOrder");
			writer.WriteValue(DisplayOrder);
			writer.WriteEndElement();
		} // WriteXmlElements

		protected override object CreateClone()
		{
			return new HeaderType(this);
		}

		protected HeaderType(HeaderType obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			DisplayOrder = obj.DisplayOrder;
		}
	}
}
