/*
 * Query helpers. One turns a link keyword into a QueryLinkType. One dumps a grid view as indented
 * XML framed by dashed text lines. Two build a result set from rows of business objects. The
 * result-set builder sizes each new row to the result set's own column count. For each cell it
 * uses the object the result set already holds under the same Uid, falling back to the object
 * passed in.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using update.Crm.Collections;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Data;
using update.Crm.Data.Views.Serialization;
using update.Lib;


namespace update.Crm.Base.Queries
{
    public static class QueryTools
    {
        public static QueryLinkType ParseQueryLinkType(string linkType)
        {
            // A null keyword is treated as "ROOT". Example: "withSummed" upper-cases to
            // "WITHSUMMED" and gives AllowEmptySingleValueAdd.
            linkType = linkType ?? "ROOT";
            // The upper-casing uses the invariant culture, so the match against these ASCII
            // keywords does not depend on the thread's culture.
            switch (linkType.ToUpper(CultureInfo.InvariantCulture))
            {
                case "WITH": return QueryLinkType.AllowEmptySingleValue;
                case "WITHOUT": return QueryLinkType.IgnoreEmptySingleValue;
                case "WITHSUMMED": return QueryLinkType.AllowEmptySingleValueAdd;
                case "PLUSSUMMED": return QueryLinkType.IgnoreEmptySingleValueAdd;
                case "PLUS": return QueryLinkType.IgnoreEmptySingleValueOneRecord;
                case "ROOT": return QueryLinkType.Root;
                case "WITHOPTIONAL": return QueryLinkType.AllowEmptySingleValueOptional;
                case "WITHOUTOPTIONAL": return QueryLinkType.IgnoreEmptySingleValueOptional;
                case "WITHSUMMEDOPTIONAL": return QueryLinkType.AllowEmptySingleValueAddOptional;
                case "HAVING": return QueryLinkType.AllowEmptySubValueFrom;
                case "HAVINGOPTIONAL": return QueryLinkType.AllowEmptySubValueFromOptional;
                // An unknown keyword is treated like a missing one and gives Root instead of
                // throwing.
                default:
                    {
                        return QueryLinkType.Root;
                    }
            }
        }

        /// <summary>
        /// A null writer throws. A null view writes nothing, not even the dashed frame lines.
        /// </summary>
        public static void WriteTo(this ResultSetGridView view, TextWriter writer)
        {
            if (writer == null) throw new ArgumentNullException("writer");
            if (view == null) return;

            writer.WriteLine("QueryResultGridView:");
            writer.WriteLine("-------------------------------------------------------------------");
            GridViewXmlSerializer serializer = new GridViewXmlSerializer(view);

            var settings = new XmlWriterSettings() {Indent = true};
            var xmlWriter = XmlWriter.Create(writer, settings);

            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("QueryResultGridView", "http://schema.example/crm/services");

            serializer.WriteXml(xmlWriter);

            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            // The XML writer buffers output. Flushing here moves the XML into the underlying
            // writer before the closing lines are written to it directly; without this, those
            // lines could appear ahead of the XML.
            xmlWriter.Flush();

            writer.WriteLine();
            writer.WriteLine("-------------------------------------------------------------------");
        }

        /// <summary>
        /// A null query gives null rather than an empty result set. Otherwise the work goes to the
        /// overload that takes the query's statement.
        /// </summary>
        public static IQueryResultSet CreateResultsSet(IQueryCommand query, IList<IBusinessObject[]> businessObjects)
        {
            return query != null ? CreateResultsSet(query.Statement, businessObjects) : null;
        }

        /// <summary>
        /// Each input row must hold at least as many entries as the new result set has columns, and
        /// every entry read must be non-null because its Uid is read. Entries beyond the column
        /// count are ignored.
        /// </summary>
        public static IQueryResultSet CreateResultsSet(IQueryStatement statement, IList<IBusinessObject[]> businessObjects)
        {
            IQueryResultSet resultSet = new QueryResultSet(statement);
            // A null list still gives a result set with the statement's columns and no rows.
            if (businessObjects == null) return resultSet;

            int businessObjectsCount = businessObjects.Count;
            int columnCount = resultSet.Columns.Count;
            for (int i = 0; i < businessObjectsCount; i++)
            {
                IBusinessObject[] rowBusinessObjects = businessObjects[i];
                var newRowBusinessObjects = new IBusinessObject[columnCount];
                for (int j = 0; j < columnCount; j++)
                {
                    IBusinessObject originalBo = rowBusinessObjects[j];
                    IBusinessObject newBo;
                    // If the result set holds a non-null object under the same Uid, the row gets
                    // that instance, so rows share the result set's objects. Otherwise the
                    // original object is kept.
                    if (!resultSet.BusinessObjects.TryGetValue(originalBo.Uid, out newBo) || newBo == null)
                        newBo = originalBo;
                    newRowBusinessObjects[j] = newBo;
                }
                resultSet.Rows.Add(newRowBusinessObjects);
            }
            return resultSet;
        }
    }
}
