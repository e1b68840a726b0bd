using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("FieldGroupInfo")]
	internal class FieldGroupInfo : EntityBase
	{
		public FieldGroupInfo()
		{
			TableId = -1;
		}

		public int FieldGroupId { get; set; }

		public int TableId { get; set; }

		protected override string XmlElementName
		{
			get { return "FieldGroupInfo"; }
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "FieldGroupId":
					if (reader.IsEmptyElement)
					{
						FieldGroupId = default(int);
						reader.Read();
					}
					else
						FieldGroupId = reader.ReadElementContentAsInt();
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
				default:
					base.ReadXmlElement(reader);
					break;
			} // switch (reader.Name)
		} // ReadXmlElement

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			writer.WriteStartElement("FieldGroupId");
			writer.WriteValue(FieldGroupId);
			writer.WriteEndElement();
			writer.WriteStartElement("TableId");
			writer.WriteValue(TableId);
			writer.WriteEndElement();
		} // WriteXmlElements

		protected override object CreateClone()
		{
			return new FieldGroupInfo(this);
		}

		protected FieldGroupInfo(FieldGroupInfo obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			FieldGroupId = obj.FieldGroupId;
			TableId = obj.TableId;
		}
	}
}
