using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("Field")]
	class Field : EntityBase
	{
		#region Properties

		public string InfoAreaId { get; set; }

		#endregion
		#region Construction

		public Field()
		{
		}

		#endregion
		#region Properties

		public int TableId { get; set; }
		public string FieldTextId { get; set; }
		public string DataType { get; set; }
		public int AssociatedCrmFieldId { get; set; }
		public bool Sortable { get; set; }
		public int CrmFieldId { get; set; }
		public int CrmBaseFieldId { get; set; }
		public bool Deleted { get; set; }
		public int CatalogNo { get; set; }
		public int BaseCatalogNo { get; set; }

		#endregion
		#region Xml

		protected override string XmlElementName
		{
			get { return "Field"; }
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "TableId":
					if (reader.IsEmptyElement)
					{
						TableId = 0;
						reader.Read();
					}
					else
					{
						TableId = reader.ReadElementContentAsInt();
					}

					break;

				case "FieldTextId":
					if (reader.IsEmptyElement)
					{
						FieldTextId = string.Empty;
						reader.Read();
					}
					else
					{
						FieldTextId = reader.ReadElementContentAsString();
					}

					break;

				case "DataType":
					if (reader.IsEmptyElement)
					{
						DataType = string.Empty;
						reader.Read();
					}
					else
					{
						DataType = reader.ReadElementContentAsString();
					}

					break;

				case "AssociatedCrmFieldId":
					if (reader.IsEmptyElement)
					{
						AssociatedCrmFieldId = 0;
						reader.Read();
					}
					else
					{
						AssociatedCrmFieldId = reader.ReadElementContentAsInt();
					}

					break;

				case "Sortable":
					if (reader.IsEmptyElement)
					{
						Sortable = false;
						reader.Read();
					}
					else
					{
						Sortable = reader.ReadElementContentAsBoolean();
					}

					break;

				case "CrmFieldId":
					if (reader.IsEmptyElement)
					{
						CrmFieldId = 0;
						reader.Read();
					}
					else
					{
						CrmFieldId = reader.ReadElementContentAsInt();
					}

					break;

				case "CrmBaseFieldId":
					if (reader.IsEmptyElement)
					{
						CrmBaseFieldId = 0;
						reader.Read();
					}
					else
					{
						CrmBaseFieldId = reader.ReadElementContentAsInt();
					}

					break;

				case "Deleted":
					if (reader.IsEmptyElement)
					{
						Deleted = false;
						reader.Read();
					}
					else
					{
						Deleted = reader.ReadElementContentAsBoolean();
					}

					break;

				case "CatalogNo":
					if (reader.IsEmptyElement)
					{
						CatalogNo = 0;
						reader.Read();
					}
					else
					{
						CatalogNo = reader.ReadElementContentAsInt();
					}

					break;

				case "BaseCatalogNo":
					if (reader.IsEmptyElement)
					{
						BaseCatalogNo = 0;
						reader.Read();
					}
					else
					{
						BaseCatalogNo = reader.ReadElementContentAsInt();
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

			writer.WriteStartElement("TableId");
			writer.WriteValue(TableId);
			writer.WriteEndElement();

			if (FieldTextId != null)
			{
				writer.WriteStartElement("FieldTextId");
				writer.WriteValue(FieldTextId);
				writer.WriteEndElement();
			}

			if (DataType != null)
			{
				writer.WriteStartElement("DataType");
				writer.WriteValue(DataType);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("AssociatedCrmFieldId");
			writer.WriteValue(AssociatedCrmFieldId);
			writer.WriteEndElement();

			writer.WriteStartElement("Sortable");
			writer.WriteValue(Sortable);
			writer.WriteEndElement();

			writer.WriteStartElement("CrmFieldId");
			writer.WriteValue(CrmFieldId);
			writer.WriteEndElement();

			writer.WriteStartElement("CrmBaseFieldId");
			writer.WriteValue(CrmBaseFieldId);
			writer.WriteEndElement();

			writer.WriteStartElement("Deleted");
			writer.WriteValue(Deleted);
			writer.WriteEndElement();

			writer.WriteStartElement("CatalogNo");
			writer.WriteValue(CatalogNo);
			writer.WriteEndElement();

			writer.WriteStartElement("BaseCatalogNo");
			writer.WriteValue(BaseCatalogNo);
			writer.WriteEndElement();
		}

		protected override object CreateClone()
		{
			return new Field(this);
		}

		#endregion
		#region Clone

		protected Field(Field obj)
			: base(obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			InfoAreaId = obj.InfoAreaId;
			TableId = obj.TableId;
			FieldTextId = obj.FieldTextId;
			DataType = obj.DataType;
			AssociatedCrmFieldId = obj.AssociatedCrmFieldId;
			Sortable = obj.Sortable;
			CrmFieldId = obj.CrmFieldId;
			CrmBaseFieldId = obj.CrmBaseFieldId;
			Deleted = obj.Deleted;
			CatalogNo = obj.CatalogNo;
			BaseCatalogNo = obj.BaseCatalogNo;
		}

		#endregion
	}
}
