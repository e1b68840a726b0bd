// Stands in for the product's native CRM core engine: its query engine for the server's background queries. The query
// comes as a query format's XML (Query/Tables/Table with Prefix, Flags, IndexRel, MaxRecords, TableCondition, DataFields,
// SortFields and child tables); its conditions become the stand-in's filter text and the multi-dimensional cursor runs it
// (the parts that the batch operations read alike are in QueryFormat).
// A snapshot is a query result (Q1) with one column (Q2) per output field, one row (Q3) per result row and, in each row,
// one record (Q4) per column group holding the record id of that table's record; an export writes a ';'-separated file.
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

    internal sealed class QueryResults
    {
        private readonly CoreSession _session;

        public QueryResults(CoreSession session)
        {
            _session = session;
        }

        /// <summary>Runs the query and stores its rows as a snapshot of the rep on whose behalf it runs; the Q1 record id.</summary>
        public long CreateSnapshot(CreateQueryResultSnapshotRequest request)
        {
            if (string.IsNullOrEmpty(request.SnapshotName))
            {
                throw Errors.Internal("The query result snapshot has no name.");
            }

            DataStore store = _session.Store;
            // the data file is written once, when all records of the snapshot are written
            lock (store)
            using (store.HoldSaves())
            {
                IReadCursorMDInfoAreaSettings root = Parse(request.QueryXml);
                List<ReadCursorMDInfoAreaResult[]> rows = QueryFormat.Rows(_session, root, Math.Max(request.MaxRows, 0));
                IReadCursorMDInfoAreaSettings[] nodes = ReadCursorMD.Nodes(root).ToArray();
                SalesRep rep = Rep(request.OnBehalfOfRepId);
                User user = store.Users.FirstOrDefault(u => u.RepId == rep.Id);
                InfoArea results = store.Area("Q1"), columns = store.Area("Q2"), resultRows = store.Area("Q3"), records = store.Area("Q4");
                long snapshotId = Write(results, null, 2, request.SnapshotName, 3, Id(rep.Id), 4, Id(rep.Id), 5, request.IsPrivate ? "Y" : "N", 11, Id(rows.Count), 24, user == null ? string.Empty : user.Name, 25, rep.Name);
                LinkRecordReference snapshot = LinkRecordReference.Create(results.InfoAreaIndex, snapshotId, -1);

                // the sequence number runs across all columns; a column group is the table's place in the query
                int seqNo = 0;
                for (int group = 0; group < nodes.Length; group++)
                {
                    foreach (int fieldId in nodes[group].FieldIds ?? new int[0])
                    {
                        Write(columns, snapshot, 2, Id(seqNo++), 3, Id(group), 4, store.Area(nodes[group].InfoAreaIndex).InfoAreaId, 5, Id(fieldId));
                    }
                }

                for (int rowIndex = 0; rowIndex < rows.Count; rowIndex++)
                {
                    long rowId = Write(resultRows, snapshot, 2, Id(rowIndex));
                    LinkRecordReference row = LinkRecordReference.Create(resultRows.InfoAreaIndex, rowId, -1);
                    for (int group = 0; group < nodes.Length; group++)
                    {
                        if ((nodes[group].FieldIds ?? new int[0]).Length > 0)
                        {
                            Write(records, row, 3, Id(group), 4, rows[rowIndex][group].RecordId.ToString(CultureInfo.InvariantCulture));
                        }
                    }
                }

                return snapshotId;
            }
        }

        /// <summary>Runs the query and writes its output fields (catalog values as texts) to "&lt;Name&gt;.csv" in the temp folder; the file's path.</summary>
        public string ExportToFile(ExportQueryToFileRequest request)
        {
            if (!string.Equals(request.ContentType, "text/csv", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("The CRM core stand-in exports a query only as text/csv, not as " + request.ContentType + ".");
            }

            DataStore store = _session.Store;
            var text = new StringBuilder();
            lock (store)
            {
                IReadCursorMDInfoAreaSettings root = Parse(request.QueryXml);
                List<ReadCursorMDInfoAreaResult[]> rows = QueryFormat.Rows(_session, root, Math.Max(request.MaxRows, 0));
                var header = ReadCursorMD.Nodes(root).SelectMany(n => (n.FieldIds ?? new int[0]).Select(f => store.Area(n.InfoAreaIndex).Field(f)).Select(f => f == null ? string.Empty : f.Label ?? f.XmlName));
                text.AppendLine(string.Join(";", header.Select(Csv)));
                foreach (ReadCursorMDInfoAreaResult[] row in rows)
                {
                    text.AppendLine(string.Join(";", row.SelectMany(r => r.Values).Select(Csv)));
                }
            }

            string name = string.Join("_", (string.IsNullOrEmpty(request.Name) ? "query" : request.Name).Split(Path.GetInvalidFileNameChars()));
            string path = Path.Combine(Path.GetTempPath(), name + ".csv");
            for (int i = 2; File.Exists(path); i++)
            {
                path = Path.Combine(Path.GetTempPath(), string.Format(CultureInfo.InvariantCulture, "{0} ({1}).csv", name, i));
            }

            File.WriteAllText(path, text.ToString(), new UTF8Encoding(true));
            return path;
        }

        private long Write(InfoArea area, LinkRecordReference link, params object[] fieldsAndValues)
        {
            var fields = new List<WriteCursorField>();
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
            {
                fields.Add(new WriteCursorField { FieldId = (int)fieldsAndValues[i], Value = (string)fieldsAndValues[i + 1] });
            }

            return new WriteCursor(_session, area, 0) { Fields = fields.ToArray(), LinkRecordReferences = link == null ? null : new[] { link } }.Write();
        }

        /// <summary>The rep on whose behalf the query runs, else the session's rep.</summary>
        private SalesRep Rep(int repId)
        {
            int id = repId > 0 ? repId : _session.RepId;
            SalesRep rep = _session.GetSalesRep(id);
            if (rep == null)
            {
                throw Errors.Internal("There is no rep {0}.", id);
            }

            return rep;
        }

        private static string Id(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private static string Csv(string value)
        {
            value = value ?? string.Empty;
            return value.IndexOfAny(new[] { ';', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>The query format's first table and its child tables as cursor settings.</summary>
        private IReadCursorMDInfoAreaSettings Parse(string queryXml)
        {
            if (string.IsNullOrEmpty(queryXml))
            {
                throw Errors.Internal("The query has no XML.");
            }

            XElement document = XElement.Parse(queryXml);
            XElement query = document.DescendantsAndSelf("Query").FirstOrDefault();
            XElement table = query == null ? null : query.Elements("Tables").Elements("Table").FirstOrDefault();
            if (table == null)
            {
                throw Errors.Internal("The query XML holds no table.");
            }

            QueryFormat.AssertNoComplexFilters(table);
            return Table(table);
        }

        private InfoAreaSettings Table(XElement table)
        {
            InfoArea area = _session.Store.Area((string)table.Attribute("short"));
            XElement flags = table.Element("Flags");
            Func<string, bool> flag = name => flags != null && string.Equals((string)flags.Element(name), "true", StringComparison.OrdinalIgnoreCase);
            XElement condition = table.Element("TableCondition");
            bool active = !string.Equals((string)table.Element("ConditionActive"), "false", StringComparison.OrdinalIgnoreCase);
            return new InfoAreaSettings
                {
                    InfoAreaIndex = area.InfoAreaIndex,
                    Alias = (string)table.Element("Prefix"),
                    ParentLinkId = table.Element("IndexRel") == null ? -1 : (int)table.Element("IndexRel"),
                    MaxRecords = table.Element("MaxRecords") == null ? 0 : (int)table.Element("MaxRecords"),
                    Flags = flag("SelectNotExists") ? InfoAreaCursorFlags.NotExisting : InfoAreaCursorFlags.None,
                    Filter = QueryFormat.TableFilter(active ? condition : null, e => Filter(area, e)),
                    FieldIds = table.Elements("DataFields").Concat(table.Elements("SumFields")).Elements("Field").Select(f => (int)f.Attribute("fid")).ToArray(),
                    SortFields = table.Elements("SortFields").Elements("Field")
                        .Select(f => new SortField { FieldId = (int)f.Attribute("fid"), Descending = (((int?)f.Element("FormatFlag2") ?? 0) & 1) != 0 })
                        .ToArray(),
                    Children = table.Elements("Table").Select(Table).ToArray()
                };
        }

        /// <summary>A condition as filter text: LinkOp (AND, OR) joins its parts, a Field element compares the field (a catalog
        /// field with the code of its value attribute, else with the text).</summary>
        private string Filter(InfoArea area, XElement element)
        {
            if (element.Name == "LinkOp")
            {
                string op = ((string)element.Attribute("op") ?? "AND").ToUpperInvariant();
                if (op != "AND" && op != "OR")
                {
                    throw Errors.Internal("The query condition operator '{0}' is not supported.", op);
                }

                return "(" + string.Join(" " + op + " ", element.Elements().Select(e => Filter(area, e))) + ")";
            }

            if (element.Name != "Field")
            {
                throw Errors.Internal("The query condition element '{0}' is not supported.", element.Name);
            }

            XElement condition = element.Element("Condition");
            return QueryFormat.FieldFilter(
                element,
                e => "F" + (int)e.Attribute("fid"),
                condition == null ? "=" : (string)condition.Element("CompOp") ?? "=",
                condition != null && string.Equals((string)condition.Element("FieldCompare"), "true", StringComparison.OrdinalIgnoreCase),
                field =>
                    {
                        // each value (a code of a catalog field as "#code") is compared, several joined by OR
                        bool catalog = _session.Store.Catalog(area.Field((int)element.Attribute("fid"))) != null;
                        var values = (condition == null ? Enumerable.Empty<XElement>() : condition.Elements("Value"))
                            .Select(v => (string)v.Attribute("value") == null ? v.Value : catalog && char.IsDigit(((string)v.Attribute("value") + "x")[0]) ? "#" + (string)v.Attribute("value") : (string)v.Attribute("value"))
                            .ToList();
                        if (values.Count == 0)
                        {
                            throw Errors.Internal("The query condition on {0} has no value.", field);
                        }

                        return values;
                    });
        }
    }
}
