/*
 * A write-only XML form of a grid view. It writes a Columns element with each column's alias, info
 * area, field id and record index, then a Rows element. Each row holds a RecordUids element, with
 * one entry per business object in the underlying result row, followed by a Values element with
 * one entry per cell. ReadXml throws NotSupportedException.
 */
namespace update.Crm.Data.Views.Serialization
{
	using System.Globalization;
	using System.Runtime.Serialization;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using global::update.Crm.Collections;
	using update.Crm.Contracts.Serialization;

	[XmlSchemaProvider("GetXmlSchema")]
	public class GridViewXmlSerializer : IXmlSerializable
	{
		private const string XmlNamespace = "http://schema.vendor.example/crm/services";

		private readonly ResultSetGridView _view;
		/// <summary>
		/// Shared static serializers, used to write the uid entries inside RecordUids.
		/// </summary>
		private static readonly DataContractSerializer _serializerRecordUid = new DataContractSerializer(typeof(update.Crm.Contracts.RecordUid));
		private static readonly DataContractSerializer _serializerRecordUidString = new DataContractSerializer(typeof(string));

		public GridViewXmlSerializer(ResultSetGridView view)
		{
			this._view = view;
		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			throw new System.NotSupportedException();
		}

		public void WriteXml(XmlWriter writer)
		{
			// Write columns...
			writer.WriteStartElement("Columns", XmlNamespace);

			var columns = this._view.Columns;
			foreach (var column in columns)
			{
				writer.WriteStartElement("Column", XmlNamespace);
				writer.WriteElementString("Alias", XmlNamespace, column.Alias);
				writer.WriteElementString("InfoAreaId", XmlNamespace, column.InfoAreaId);
				writer.WriteElementString("FieldId", XmlNamespace, XmlConvert.ToString(column.FieldId));
				writer.WriteElementString("RecordIndex", XmlNamespace, XmlConvert.ToString(column.RecordColumnIndex));
				writer.WriteEndElement();
			}

			writer.WriteEndElement();

			// write rows...
			writer.WriteStartElement("Rows", XmlNamespace);

			var rows = this._view.Rows;
			foreach (var row in rows)
			{
				writer.WriteStartElement("Row", XmlNamespace);

				// Write record uid's...
				writer.WriteStartElement("RecordUids");
				
				foreach (var bo in row.ResultRow)
				{
					if (bo == null)
					{
						// An absent object is written as a null RecordUid entry. A present one is
						// written as a string of the form "InfoAreaId/RecordId", using the
						// invariant culture.
						_serializerRecordUid.WriteObject(writer, null);
					}
					else
					{
						_serializerRecordUidString.WriteObject(writer, string.Format(CultureInfo.InvariantCulture, "{0}/{1}", bo.Uid.InfoAreaId, bo.Uid.RecordId));
					}
				}
				writer.WriteEndElement();

				// Write values...
				writer.WriteStartElement("Values", XmlNamespace);

				foreach (var column in row)
				{
					writer.WriteStartElement("Value", XmlNamespace);
					if (column == null)
					{
						// The xsi:nil attribute separates a null cell from one whose text is
						// empty.
						writer.WriteAttributeString("nil", "http://www.w3.org/2001/XMLSchema-instance", "true");
					}
					else
					{
						writer.WriteString(column.ToString());
					}
					writer.WriteEndElement();
				}

				// These calls close the Values element and then the Row element.
				writer.WriteEndElement();
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		public static XmlQualifiedName GetXmlSchema(XmlSchemaSet xs)
		{
			return XmlSchemata.ProvideCrmSchemaFor(xs, "GridView");
		}
	}
}
