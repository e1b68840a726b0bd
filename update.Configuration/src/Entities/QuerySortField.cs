using System;
using System.Xml;
using update.Configuration.Schema;

namespace update.Configuration.Entities
{
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("QuerySortField")]
	class QuerySortField : EntityBase
	{
		public void InheritIds(QueryInfoArea infoArea)
		{
			QueryId = infoArea.QueryId;
			QueryInfoAreaId = infoArea.QueryInfoAreaId;
		}

		public QuerySortField()
		{
		}

		public int QueryId { get; set; }

		public int QueryInfoAreaId { get; set; }

		public int QuerySortFieldId { get; set; }

		public int FieldId { get; set; }

		public int SortOrder { get; set; }

		protected override string XmlElementName { get { return "QuerySortField"; } }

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

				case "QuerySortFieldId":

					if (reader.IsEmptyElement)
					{
						QuerySortFieldId = 0;
						reader.Read();
						break;
					}

					QuerySortFieldId = reader.ReadElementContentAsInt();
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

				case "SortOrder":

					if (reader.IsEmptyElement)
					{
						SortOrder = 0;
						reader.Read();
						break;
					}

					SortOrder = reader.ReadElementContentAsInt();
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

			writer.WriteStartElement("QuerySortFieldId");
			writer.WriteValue(QuerySortFieldId);
			writer.WriteEndElement();

			writer.WriteStartElement("FieldId");
			writer.WriteValue(FieldId);
			writer.WriteEndElement();

			writer.WriteStartElement("SortOrder");
			writer.WriteValue(SortOrder);
			writer.WriteEndElement();
		}

		protected override object CreateClone()
		{
			return new QuerySortField(this);
		}

		protected QuerySortField(QuerySortField obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			QueryId = obj.QueryId;
			QueryInfoAreaId = obj.QueryInfoAreaId;
			QuerySortFieldId = obj.QuerySortFieldId;
			FieldId = obj.FieldId;
			SortOrder = obj.SortOrder;
		}
	}
}
