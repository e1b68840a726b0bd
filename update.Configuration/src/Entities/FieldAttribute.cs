using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("FieldAttribute")]
	internal class FieldAttribute : EntityBase
	{
		public FieldAttribute()
		{
			TableId = -1;
			LinkId = -1;
		}

		public int FieldControlId { get; set; }

		public int TableId { get; set; }

		public int FieldId { get; set; }

		public int EditMode { get; set; }

		public int AttributeId { get; set; }

		public string AdditionalValue { get; set; }

		public int LinkId { get; set; }

		protected override string XmlElementName
		{
			get { return "FieldAttribute"; }
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "FieldControlId":
					if (reader.IsEmptyElement)
					{
						FieldControlId = default(int);
						reader.Read();
					}
					else
						FieldControlId = reader.ReadElementContentAsInt();
					break;
				case "TableId":
					if (reader.IsEmptyElement)
					{
						TableId = default(int);
						reader.Read();
					}
					else
						TableId = reader.ReadElementContentAsInt();
					break;
				case "FieldId":
					if (reader.IsEmptyElement)
					{
						FieldId = default(int);
						reader.Read();
					}
					else
						FieldId = reader.ReadElementContentAsInt();
					break;
				case "EditMode":
					if (reader.IsEmptyElement)
					{
						EditMode = default(int);
						reader.Read();
					}
					else
						EditMode = reader.ReadElementContentAsInt();
					break;
				case "AttributeId":
					if (reader.IsEmptyElement)
					{
						AttributeId = default(int);
						reader.Read();
					}
					else
						AttributeId = reader.ReadElementContentAsInt();
					break;
				case "AdditionalValue":
					if (reader.IsEmptyElement)
					{
						AdditionalValue = string.Empty;
						reader.Read();
					}
					else
						AdditionalValue = reader.ReadElementContentAsString();
					break;
				case "LinkId":
					if (reader.IsEmptyElement)
					{
						LinkId = default(int);
						reader.Read();
					}
					else
						LinkId = reader.ReadElementContentAsInt();
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			} // switch (reader.Name)
		} // ReadXmlElement

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			writer.WriteStartElement("FieldControlId");
			writer.WriteValue(FieldControlId);
			writer.WriteEndElement();
			writer.WriteStartElement("TableId");
			writer.WriteValue(TableId);
			writer.WriteEndElement();
			writer.WriteStartElement("FieldId");
			writer.WriteValue(FieldId);
			writer.WriteEndElement();
			writer.WriteStartElement("EditMode");
			writer.WriteValue(EditMode);
			writer.WriteEndElement();
			writer.WriteStartElement("AttributeId");
			writer.WriteValue(AttributeId);
			writer.WriteEndElement();
			if (AdditionalValue != null)
			{
				writer.WriteStartElement("AdditionalValue");
				writer.WriteValue(AdditionalValue);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("LinkId");
			writer.WriteValue(LinkId);
			writer.WriteEndElement();
		} // WriteXmlElements

		protected override object CreateClone()
		{
			return new FieldAttribute(this);
		}

		protected FieldAttribute(FieldAttribute obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			FieldControlId = obj.FieldControlId;
			TableId = obj.TableId;
			FieldId = obj.FieldId;
			EditMode = obj.EditMode;
			AttributeId = obj.AttributeId;
			AdditionalValue = obj.AdditionalValue;
			LinkId = obj.LinkId;
		}
	}
}
