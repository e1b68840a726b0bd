using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("HeaderGroup")]
	internal class HeaderGroup : EntityBase
	{
		public HeaderGroup()
		{
			TableId = -1;
		}

		public int TableId { get; set; }

		public string Description { get; set; }

		public bool ExtendsParent { get; set; }

		protected override string XmlElementName
		{
			get { return "HeaderGroup"; }
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "TableId":
					if (reader.IsEmptyElement)
					{
						TableId = default(int);
						reader.Read();
					}
					else
						TableId = reader.ReadElementContentAsInt();
					break;
				case "Description":
					if (reader.IsEmptyElement)
					{
						Description = string.Empty;
						reader.Read();
					}
					else
						Description = reader.ReadElementContentAsString();
					break;
				case "ExtendsParent":
					if (reader.IsEmptyElement)
					{
						ExtendsParent = default(bool);
						reader.Read();
					}
					else
						ExtendsParent = reader.ReadElementContentAsBoolean();
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			} // switch (reader.Name)
		} // ReadXmlElement

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			writer.WriteStartElement("TableId");
			writer.WriteValue(TableId);
			writer.WriteEndElement();
			if (Description != null)
			{
				writer.WriteStartElement("Description");
				writer.WriteValue(Description);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("ExtendsParent");
			writer.WriteValue(ExtendsParent);
			writer.WriteEndElement();
		} // WriteXmlElements

		protected override object CreateClone()
		{
			return new HeaderGroup(this);
		}

		protected HeaderGroup(HeaderGroup obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			TableId = obj.TableId;
			Description = obj.Description;
			ExtendsParent = obj.ExtendsParent;
		}
	}
}
