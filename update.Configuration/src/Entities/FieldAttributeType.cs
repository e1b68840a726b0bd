using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("FieldAttributeType")]
	internal class FieldAttributeType : EntityBase
	{
		public FieldAttributeType()
		{
		}

		public int InternalId { get; set; }

		public string AdditionalLabel { get; set; }

		public string Label { get; set; }

		protected override string XmlElementName
		{
			get { return "FieldAttributeType"; }
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "InternalId":
					if (reader.IsEmptyElement)
					{
						InternalId = default(int);
						reader.Read();
					}
					else
						InternalId = reader.ReadElementContentAsInt();
					break;
				case "AdditionalLabel":
					if (reader.IsEmptyElement)
					{
						AdditionalLabel = string.Empty;
						reader.Read();
					}
					else
						AdditionalLabel = reader.ReadElementContentAsString();
					break;
				case "Label":
					if (reader.IsEmptyElement)
					{
						Label = string.Empty;
						reader.Read();
					}
					else
						Label = reader.ReadElementContentAsString();
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			} // switch (reader.Name)
		} // ReadXmlElement

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			writer.WriteStartElement("InternalId");
			writer.WriteValue(InternalId);
			writer.WriteEndElement();
			if (AdditionalLabel != null)
			{
				writer.WriteStartElement("AdditionalLabel");
				writer.WriteValue(AdditionalLabel);
				writer.WriteEndElement();
			}
			if (Label != null)
			{
				writer.WriteStartElement("Label");
				writer.WriteValue(Label);
				writer.WriteEndElement();
			}
		} // WriteXmlElements

		protected override object CreateClone()
		{
			return new FieldAttributeType(this);
		}

		protected FieldAttributeType(FieldAttributeType obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			InternalId = obj.InternalId;
			AdditionalLabel = obj.AdditionalLabel;
			Label = obj.Label;
		}
	}
}
