using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("FieldControlPanelCustomization")]
	internal class FieldControlPanelCustomization : EntityBase
	{
		public FieldControlPanelCustomization()
		{
			Order = -1;
			DisplayAs = -1;
		}

		public int FieldControlId { get; set; }

		public string PanelName { get; set; }

		public int Order { get; set; }

		public int DisplayAs { get; set; }

		public bool Collapsed { get; set; }

		protected override string XmlElementName
		{
			get { return "FieldControlPanelCustomization"; }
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
				case "PanelName":
					if (reader.IsEmptyElement)
					{
						PanelName = string.Empty;
						reader.Read();
					}
					else
						PanelName = reader.ReadElementContentAsString();
					break;
				case "Order":
					if (reader.IsEmptyElement)
					{
						Order = default(int);
						reader.Read();
					}
					else
						Order = reader.ReadElementContentAsInt();
					break;
				case "DisplayAs":
					if (reader.IsEmptyElement)
					{
						DisplayAs = default(int);
						reader.Read();
					}
					else
						DisplayAs = reader.ReadElementContentAsInt();
					break;
				case "Collapsed":
					if (reader.IsEmptyElement)
					{
						Collapsed = default(bool);
						reader.Read();
					}
					else
						Collapsed = reader.ReadElementContentAsBoolean();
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
			if (PanelName != null)
			{
				writer.WriteStartElement("PanelName");
				writer.WriteValue(PanelName);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("Order");
			writer.WriteValue(Order);
			writer.WriteEndElement();
			writer.WriteStartElement("DisplayAs");
			writer.WriteValue(DisplayAs);
			writer.WriteEndElement();
			writer.WriteStartElement("Collapsed");
			writer.WriteValue(Collapsed);
			writer.WriteEndElement();
		} // WriteXmlElements

		protected override object CreateClone()
		{
			return new FieldControlPanelCustomization(this);
		}

		protected FieldControlPanelCustomization(FieldControlPanelCustomization obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			FieldControlId = obj.FieldControlId;
			PanelName = obj.PanelName;
			Order = obj.Order;
			DisplayAs = obj.DisplayAs;
			Collapsed = obj.Collapsed;
		}
	}
}
