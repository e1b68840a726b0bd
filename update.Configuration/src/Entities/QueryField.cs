using System;
using System.Xml;
using update.Configuration.Schema;

namespace update.Configuration.Entities
{
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("QueryField")]
	class QueryField : EntityBase
	{
		public void InheritIds(QueryInfoArea infoArea)
		{
			QueryId = infoArea.QueryId;
			QueryInfoAreaId = infoArea.QueryInfoAreaId;
		}

		public QueryField()
		{
		}

		public int QueryId { get; set; }

		public int QueryInfoAreaId { get; set; }

		public int QueryFieldId { get; set; }

		public int FieldId { get; set; }

		public int Flags { get; set; }

		protected override string XmlElementName { get { return "QueryField"; } }

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "QueryId":

					if (reader.IsEmptyElement)
					{
						QueryId = 0;
						reader.Read();
						break;
					}

					QueryId = reader.ReadElementContentAsInt();
					break;

				case "QueryInfoAreaId":

					if (reader.IsEmptyElement)
					{
						QueryInfoAreaId = 0;
						reader.Read();
						break;
					}

					QueryInfoAreaId = reader.ReadElementContentAsInt();
					break;

				case "QueryFieldId":

					if (reader.IsEmptyElement)
					{
						QueryFieldId = 0;
						reader.Read();
						break;
					}

					QueryFieldId = reader.ReadElementContentAsInt();
					break;

				case "FieldId":

					if (reader.IsEmptyElement)
					{
						FieldId = 0;
						reader.Read();
						break;
					}

					FieldId = reader.ReadElementContentAsInt();
					break;

				case "Flags":

					if (reader.IsEmptyElement)
					{
						Flags = 0;
						reader.Read();
						break;
					}

					Flags = reader.ReadElementContentAsInt();
					break;

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			writer.WriteStartElement("QueryId");
			writer.WriteValue(QueryId);
			writer.WriteEndElement();

			writer.WriteStartElement("QueryInfoAreaId");
			writer.WriteValue(QueryInfoAreaId);
			writer.WriteEndElement();

			writer.WriteStartElement("QueryFieldId");
			writer.WriteValue(QueryFieldId);
			writer.WriteEndElement();

			writer.WriteStartElement("FieldId");
			writer.WriteValue(FieldId);
			writer.WriteEndElement();

			writer.WriteStartElement("Flags");
			writer.WriteValue(Flags);
			writer.WriteEndElement();
		}

		protected override object CreateClone()
		{
			return new QueryField(this);
		}

		protected QueryField(QueryField obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			QueryId = obj.QueryId;
			QueryInfoAreaId = obj.QueryInfoAreaId;
			QueryFieldId = obj.QueryFieldId;
			FieldId = obj.FieldId;
			Flags = obj.Flags;
		}
	}
}
