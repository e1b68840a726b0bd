using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("FormAttribute")]
	class FormAttribute : EntityBase
	{
		#region Constins

		public const int ItemKindDomAttr = 0;
		public const int ItemKindCss = 1;
		public const int ItemKindAttr = 2;

		#endregion
		#region Construction

		public FormAttribute()
		{
		}

		#endregion
		#region Properties

		public int FormId { get; set; }
		public int ItemId { get; set; }
		public int AttributeId { get; set; }
		public int Kind { get; set; }
		public string Key { get; set; }
		public string Value { get; set; }

		#endregion
		#region Xml

		protected override string XmlElementName
		{
			get { return "FormAttribute"; }
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "FormId":
					if (reader.IsEmptyElement)
					{
						FormId = 0;
						reader.Read();
					}
					else
					{
						FormId = reader.ReadElementContentAsInt();
					}

					break;

				case "ItemId":
					if (reader.IsEmptyElement)
					{
						ItemId = 0;
						reader.Read();
					}
					else
					{
						ItemId = reader.ReadElementContentAsInt();
					}

					break;

				case "AttributeId":
					if (reader.IsEmptyElement)
					{
						AttributeId = 0;
						reader.Read();
					}
					else
					{
						AttributeId = reader.ReadElementContentAsInt();
					}

					break;

				case "Kind":
					if (reader.IsEmptyElement)
					{
						Kind = 0;
						reader.Read();
					}
					else
					{
						Kind = reader.ReadElementContentAsInt();
					}

					break;

				case "Key":
					if (reader.IsEmptyElement)
					{
						Key = string.Empty;
						reader.Read();
					}
					else
					{
						Key = reader.ReadElementContentAsString();
					}

					break;

				case "Value":
					if (reader.IsEmptyElement)
					{
						Value = string.Empty;
						reader.Read();
					}
					else
					{
						Value = reader.ReadElementContentAsString();
					}

					break;

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			writer.WriteStartElement("FormId");
			writer.WriteValue(FormId);
			writer.WriteEndElement();

			writer.WriteStartElement("ItemId");
			writer.WriteValue(ItemId);
			writer.WriteEndElement();

			writer.WriteStartElement("AttributeId");
			writer.WriteValue(AttributeId);
			writer.WriteEndElement();

			writer.WriteStartElement("Kind");
			writer.WriteValue(Kind);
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
		}

		protected override object CreateClone()
		{
			return new FormAttribute(this);
		}

		#endregion
		#region Clone

		protected FormAttribute(FormAttribute obj)
			: base(obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			FormId = obj.FormId;
			ItemId = obj.ItemId;
			AttributeId = obj.AttributeId;
			Kind = obj.Kind;
			Key = obj.Key;
			Value = obj.Value;
		}

		#endregion
	}
}
