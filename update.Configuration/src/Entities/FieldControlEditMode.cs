using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("FieldControlEditMode")]
	internal class FieldControlEditMode : EntityBase
	{
		public FieldControlEditMode()
		{
		}

		public string Label { get; set; }

		public int OrderNr { get; set; }

		protected override string XmlElementName
		{
			get { return "FieldControlEditMode"; }
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "Label":
					if (reader.IsEmptyElement)
					{
						Label = string.Empty;
						reader.Read();
					}
					else
						Label = reader.ReadElementContentAsString();
					break;
				case "OrderNr":
					if (reader.IsEmptyElement)
					{
						OrderNr = default(int);
						reader.Read();
					}
					else
						OrderNr = reader.ReadElementContentAsInt();
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			} // switch (reader.Name)
		} // ReadXmlElement

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			if (Label != null)
			{
				writer.WriteStartElement("Label");
				writer.WriteValue(Label);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("OrderNr");
			writer.WriteValue(OrderNr);
			writer.WriteEndElement();
		} // WriteXmlElements

		protected override object CreateClone()
		{
			return new FieldControlEditMode(this);
		}

		protected FieldControlEditMode(FieldControlEditMode obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			Label = obj.Label;
			OrderNr = obj.OrderNr;
		}
	}
}
