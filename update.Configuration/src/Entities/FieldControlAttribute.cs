using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("FieldControlAttribute")]
	internal class FieldControlAttribute : EntityBase
	{
		public FieldControlAttribute()
		{
		}

		public int FieldControlId { get; set; }

		public string Value { get; set; }

		protected override string XmlElementName
		{
			get { return "FieldControlAttribute"; }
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
				case "Value":
					if (reader.IsEmptyElement)
					{
						Value = string.Empty;
						reader.Read();
					}
					else
						Value = reader.ReadElementContentAsString();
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
			if (Value != null)
			{
				writer.WriteStartElement("Value");
				writer.WriteValue(Value);
				writer.WriteEndElement();
			}
		} // WriteXmlElements

		protected override object CreateClone()
		{
			return new FieldControlAttribute(this);
		}

		protected FieldControlAttribute(FieldControlAttribute obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			FieldControlId = obj.FieldControlId;
			Value = obj.Value;
		}
	}
}
