using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("FieldControlPanelAttribute")]
	internal class FieldControlPanelAttribute : EntityBase
	{
		public FieldControlPanelAttribute()
		{
		}

		public int FieldControlId { get; set; }

		public int PanelId { get; set; }

		public int Entry { get; set; }

		public int EditMode { get; set; }

		public string Key { get; set; }

		public string Value { get; set; }

		public string ValueType { get; set; }

		protected override string XmlElementName
		{
			get { return "FieldControlPanelAttribute"; }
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
				case "PanelId":
					if (reader.IsEmptyElement)
					{
						PanelId = default(int);
						reader.Read();
					}
					else
						PanelId = reader.ReadElementContentAsInt();
					break;
				case "Entry":
					if (reader.IsEmptyElement)
					{
						Entry = default(int);
						reader.Read();
					}
					else
						Entry = reader.ReadElementContentAsInt();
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
				case "Key":
					if (reader.IsEmptyElement)
					{
						Key = string.Empty;
						reader.Read();
					}
					else
						Key = reader.ReadElementContentAsString();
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
				case "ValueType":
					if (reader.IsEmptyElement)
					{
						ValueType = string.Empty;
						reader.Read();
					}
					else
						ValueType = reader.ReadElementContentAsString();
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
			writer.WriteStartElement("PanelId");
			writer.WriteValue(PanelId);
			writer.WriteEndElement();
			writer.WriteStartElement("Entry");
			writer.WriteValue(Entry);
			writer.WriteEndElement();
			writer.WriteStartElement("EditMode");
			writer.WriteValue(EditMode);
			writer.WriteEndElement();
			if (Key != null)
			{
				writer.WriteStartElement("Key");
				writer.WriteValue(Key);
				writer.WriteEndElement();
			}
			if (Value != null)
			{
				writer.WriteStartElement("Value");
				writer.WriteValue(Value);
				writer.WriteEndElement();
			}
			if (ValueType != null)
			{
				writer.WriteStartElement("ValueType");
				writer.WriteValue(ValueType);
				writer.WriteEndElement();
			}
		} // WriteXmlElements

		protected override object CreateClone()
		{
			return new FieldControlPanelAttribute(this);
		}

		protected FieldControlPanelAttribute(FieldControlPanelAttribute obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			FieldControlId = obj.FieldControlId;
			PanelId = obj.PanelId;
			Entry = obj.Entry;
			EditMode = obj.EditMode;
			Key = obj.Key;
			Value = obj.Value;
			ValueType = obj.ValueType;
		}
	}
}
