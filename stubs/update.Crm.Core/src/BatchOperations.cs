// Stands in for the product's native CRM core engine: its batch update and batch delete. The request's query format
// (the Query body that the CRM layer writes: Tables/Table with its TableCondition and linked child tables) becomes the
// stand-in's read cursor (filter text per table, a child table with Must or SelectExists must have a linked record,
// one with SelectNotExists must have none); each record it selects gets the default values format's values (the
// DefaultValues body's Table/Field elements) through the write cursor, or is deleted, and the data file is written once
// after the loop. The log file names each record. A query with complex (aggregating) conditions is refused, as the
// query engine refuses it. The parts that the query engine reads alike are in QueryFormat.
namespace update.Crm.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;
    using update.Crm.Core.Contracts;

    internal static class BatchOperations
    {
        public static BatchOperationResponse Update(CoreSession session, BatchUpdateRequest request)
        {
            InfoArea area;
            long[] recordIds = Select(session, request, out area);
            XElement table = Body(request.DefaultValuesFormatXml, "DefaultValues").Element("Table");
            if (table == null || (string)table.Attribute("short") != area.InfoAreaId)
            {
                throw Errors.Internal("The default values format holds no values of info area {0}.", area.InfoAreaId);
            }

            WriteCursorField[] fields = table.Parent.Elements("Field")
                .Select(f => new WriteCursorField
                    {
                        FieldId = int.Parse((string)f.Attribute("fid") ?? (string)f.Attribute("fnr"), CultureInfo.InvariantCulture),
                        Value = f.Element("Catalog") != null ? (string)f.Element("Catalog").Attribute("value") : (string)f.Element("Value") ?? string.Empty
                    })
                .ToArray();
            foreach (WriteCursorField field in fields)
            {
                field.Value = Normalize(area.Field(field.FieldId), field.Value);
            }

            var log = new StringBuilder();
            DataStore store = session.Store;
            lock (store)
            using (store.HoldSaves())
            {
                foreach (long recordId in recordIds)
                {
                    new WriteCursor(session, area, recordId) { Fields = fields }.Write();
                    log.AppendLine(string.Format(CultureInfo.InvariantCulture, "Updated {0}.{1}", area.InfoAreaId, new StatSeqNo(recordId)));
                }
            }

            return Finish(request, log, string.Format(CultureInfo.InvariantCulture, "{0} record(s) of {1} updated.", recordIds.Length, area.InfoAreaId));
        }

        public static BatchOperationResponse Delete(CoreSession session, BatchUpdateRequest request)
        {
            InfoArea area;
            long[] recordIds = Select(session, request, out area);
            var log = new StringBuilder();
            var cursor = new ReadCursor(session, area);
            DataStore store = session.Store;
            lock (store)
            using (store.HoldSaves())
            {
                foreach (long recordId in recordIds)
                {
                    cursor.Delete(recordId);
                    log.AppendLine(string.Format(CultureInfo.InvariantCulture, "Deleted {0}.{1}", area.InfoAreaId, new StatSeqNo(recordId)));
                }
            }

            return Finish(request, log, string.Format(CultureInfo.InvariantCulture, "{0} record(s) of {1} deleted{2}.", recordIds.Length, area.InfoAreaId, request.NoCommunication ? " without communication" : string.Empty));
        }

        /// <summary>The ids of the root table's records that the query format selects.</summary>
        private static long[] Select(CoreSession session, BatchUpdateRequest request, out InfoArea area)
        {
            session.AssertLoggedIn();
            XElement root = Body(request.QueryFormatXml, "Query").Elements("Tables").Elements("Table").FirstOrDefault();
            if (root == null)
            {
                throw Errors.Internal("The query format has no table.");
            }

            QueryFormat.AssertNoComplexFilters(root);

            area = session.Store.Area((string)root.Attribute("short"));
            if (!string.IsNullOrEmpty(request.InfoAreaId) && request.InfoAreaId != area.InfoAreaId)
            {
                throw Errors.Internal("The query format reads {0}, not {1}.", area.InfoAreaId, request.InfoAreaId);
            }

            return QueryFormat.Rows(session, Settings(session.Store, root, -1), 0).Select(row => row[0].RecordId).Distinct().ToArray();
        }

        private static InfoAreaSettings Settings(DataStore store, XElement table, int parentLinkId)
        {
            InfoArea area = store.Area((string)table.Attribute("short"));
            XElement condition = table.Element("TableCondition");
            var children = new List<IReadCursorMDInfoAreaSettings>();
            foreach (XElement child in table.Elements("Table"))
            {
                XElement flags = child.Element("Flags");
                bool notExists = flags != null && flags.Element("SelectNotExists") != null;
                if (notExists || (flags != null && ((flags.Element("Must") != null && flags.Element("SelectOptional") == null) || flags.Element("SelectExists") != null)))
                {
                    InfoAreaSettings settings = Settings(store, child, (int?)child.Element("IndexRel") ?? -1);
                    settings.Flags = notExists ? InfoAreaCursorFlags.NotExisting : InfoAreaCursorFlags.None;
                    children.Add(settings);
                }
            }

            return new InfoAreaSettings
                {
                    InfoAreaIndex = area.InfoAreaIndex,
                    FieldIds = new int[0],
                    ParentLinkId = parentLinkId,
                    Filter = QueryFormat.TableFilter(condition, e => FilterText(store, area, e)),
                    Children = children.ToArray()
                };
        }

        /// <summary>The stand-in's filter text of a condition element: LinkOp (AND, OR, NOT) or Field with its Condition.</summary>
        private static string FilterText(DataStore store, InfoArea area, XElement element)
        {
            if (element.Name == "LinkOp")
            {
                string op = ((string)element.Attribute("op") ?? "AND").ToUpperInvariant();
                string[] terms = element.Elements().Select(e => "(" + FilterText(store, area, e) + ")").ToArray();
                return op == "NOT" ? "NOT (" + string.Join(" AND ", terms) + ")" : string.Join(" " + op + " ", terms);
            }

            if (element.Name != "Field")
            {
                throw Errors.Internal("The query format's condition element {0} is not supported.", element.Name);
            }

            XElement condition = element.Element("Condition");
            return QueryFormat.FieldFilter(
                element,
                e => "F" + (string)e.Attribute("fid"),
                (string)condition.Element("CompOp"),
                (string)condition.Element("FieldCompare") == "true",
                field =>
                    {
                        // the first value only (a catalog field's code as "#code", a date as the data file holds it)
                        DataModelFieldDetails details = area.Field(int.Parse((string)element.Attribute("fid"), CultureInfo.InvariantCulture));
                        XElement value = condition.Element("Value");
                        string text = value == null ? string.Empty : (string)value.Attribute("value") ?? value.Value;
                        if (value != null && value.Attribute("value") != null && store.Catalog(details) != null && !text.StartsWith("#", StringComparison.Ordinal))
                        {
                            text = "#" + text;
                        }

                        return new[] { Normalize(details, text) };
                    });
        }

        /// <summary>A date as the data file holds it (yyyyMMdd); other values as they are.</summary>
        private static string Normalize(DataModelFieldDetails field, string value)
        {
            DateTime date;
            if (field.DataType == FieldDataType.Date && !string.IsNullOrEmpty(value) && value.Length != 8
                && (DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out date) || DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)))
            {
                return date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            }

            return value;
        }

        /// <summary>The body element of a format (FormatDefinition/name), or the document's root when it is that element.</summary>
        private static XElement Body(string xml, string name)
        {
            if (string.IsNullOrEmpty(xml))
            {
                throw Errors.Internal("The batch request has no {0} format.", name);
            }

            XElement root = XDocument.Parse(xml).Root;
            XElement body = root.Name == name ? root : root.Element(name);
            if (body == null)
            {
                throw Errors.Internal("The format holds no {0}.", name);
            }

            return body;
        }

        private static BatchOperationResponse Finish(BatchUpdateRequest request, StringBuilder log, string summary)
        {
            log.AppendLine(summary);
            if (!string.IsNullOrEmpty(request.LogFileName))
            {
                File.WriteAllText(request.LogFileName, log.ToString());
            }

            return new BatchOperationResponse { Summary = summary };
        }
    }
}
