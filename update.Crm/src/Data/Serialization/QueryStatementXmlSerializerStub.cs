/*
 * A write-only XML form of a query statement. It writes a QueryStatement element that holds the
 * statement's node tree, with each node carrying its info area id and alias. ReadXml does nothing
 * and GetSchema returns null, while the schema itself comes from GetXmlSchema through the
 * XmlSchemaProvider attribute.
 */
namespace update.Crm.Data.Serialization
{
	using System;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using global::update.Crm.Contracts.Serialization;
	using update.Crm.Contracts.Data;

	[XmlSchemaProvider("GetXmlSchema")]
	public class QueryStatementXmlSerializerStub : IXmlSerializable
	{
		private readonly IQueryStatement _statement;

		public QueryStatementXmlSerializerStub(IQueryStatement statement)
		{
			if (statement == null) throw new ArgumentNullException("statement");

			_statement = statement;
		}


		#region IXmlSerializable

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("QueryStatement");
			WriteXml(writer, _statement.Root);
			writer.WriteEndElement();
		}

		#endregion IXmlSerializable

		public static XmlQualifiedName GetXmlSchema(XmlSchemaSet xs)
		{
			return XmlSchemata.ProvideCrmSchemaFor(xs, "QueryStatement");
		}

		/// <summary>
		/// The method recurses once per child node, and a node without children still writes an
		/// empty Children element. It is virtual so that subclasses can change how each node is
		/// written.
		/// </summary>
		protected virtual void WriteXml(XmlWriter writer, IQueryNode node)
		{
			writer.WriteStartElement("QueryNode");
			writer.WriteAttributeString("infoAreaId", node.InfoAreaId);
			writer.WriteAttributeString("alias", node.Alias);

			writer.WriteStartElement("Children");

			foreach (var childNode in node.Children)
			{
				WriteXml(writer, childNode);
			}

			writer.WriteEndElement();
			writer.WriteEndElement();
		}
	}
}
