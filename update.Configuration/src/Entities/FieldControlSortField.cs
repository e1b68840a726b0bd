using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("FieldControlSortField")]
	internal class FieldControlSortField : EntityBase
	{
		public FieldControlSortField()
		{
			TableId = -1;
			LinkId = -1;
		}

		public int FieldControlId { get; set; }

		public int FieldId { get; set; }

		public int SortOrder { get; set; }

		public int TableId { get; set; }

		public int LinkId { get; set; }

		protected override string XmlElementName
		{
			get { return "FieldControlSortField"; }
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
				case "FieldId":
					if (reader.IsEmptyElement)
					{
						FieldId = default(int);
						reader.Read();
					}
					else
						FieldId = reader.ReadElementContentAsInt();
					break;
				case "SortOrder":
					if (reader.IsEmptyElement)
					{
						SortOrder = default(int);
						reader.Read();
					}
					else
						SortOrder = reader.ReadElementContentAsInt();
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
			writer.WriteStartElement("FieldId");
			writer.WriteValue(FieldId);
			writer.WriteEndElement();
			writer.WriteStartElement("SortOrder");
			writer.WriteValue(SortOrder);
			writer.WriteEndElement();
			writer.WriteStartElement("TableId");
			writer.WriteValue(TableId);
			writer.WriteEndElement();
			writer.WriteStartElement("LinkId");
			writer.WriteValue(LinkId);
			writer.WriteEndElement();
		} // WriteXmlElements

		protected override object CreateClone()
		{
			return new FieldControlSortField(this);
		}

		protected FieldControlSortField(FieldControlSortField obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			FieldControlId = obj.FieldControlId;
			FieldId = obj.FieldId;
			SortOrder = obj.SortOrder;
			TableId = obj.TableId;
			LinkId = obj.LinkId;
		}
	}
}
