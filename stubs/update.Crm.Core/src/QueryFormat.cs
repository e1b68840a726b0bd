// Stands in for the product's native CRM core engine: what its query engine (QueryResults) and its batch operations
// (BatchOperations) share in running a query format's XML: a table's TableCondition and a Field condition as the
// stand-in's filter text, the rows that the multi-dimensional cursor reads, and the refusal of complex (aggregating)
// conditions. Where the two read a query format differently (link operators, values, dates, flags, child tables) each
// keeps its own code.
namespace update.Crm.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using update.Crm.Core.Contracts;

    internal static class QueryFormat
    {
        /// <summary>Refuses a query whose root table or a table under it has complex (aggregating) conditions, which the stand-in does not run.</summary>
        public static void AssertNoComplexFilters(XElement rootTable)
        {
            if (rootTable.DescendantsAndSelf("Table").Elements("ComplexFilters").Any())
            {
                throw new NotSupportedException("The CRM core stand-in runs no complex (aggregating) query conditions.");
            }
        }

        /// <summary>The filter text of a table's TableCondition: its conditions (not its child Table elements) joined by AND; null without a condition.</summary>
        public static string TableFilter(XElement condition, Func<XElement, string> filter)
        {
            return condition == null ? null : string.Join(" AND ", condition.Elements().Where(e => e.Name != "Table").Select(filter));
        }

        /// <summary>
        /// The filter text of a Field condition element: the field (as <paramref name="name"/> writes a Field element) alone
        /// with CompOp "()" (empty) or ")(" (not empty), compared with its Condition's Field when it compares fields, else
        /// compared with each of the value texts that <paramref name="values"/> gives for the field (joined by OR when several).
        /// </summary>
        public static string FieldFilter(XElement element, Func<XElement, string> name, string compare, bool fieldCompare, Func<string, IList<string>> values)
        {
            string field = name(element);
            if (compare == "()" || compare == ")(")
            {
                return field + compare;
            }

            if (fieldCompare)
            {
                return field + compare + name(element.Element("Condition").Element("Field"));
            }

            var comparisons = values(field).Select(v => field + compare + "'" + v.Replace("'", "''") + "'").ToList();
            return comparisons.Count == 1 ? comparisons[0] : "(" + string.Join(" OR ", comparisons) + ")";
        }

        /// <summary>The rows that the multi-dimensional cursor reads with the settings, at most maxRecords (0: all).</summary>
        public static List<ReadCursorMDInfoAreaResult[]> Rows(CoreSession session, IReadCursorMDInfoAreaSettings settings, int maxRecords)
        {
            var cursor = new ReadCursorMD(session) { InfoAreaSettings = settings, MaxRecords = maxRecords };
            var rows = new List<ReadCursorMDInfoAreaResult[]>();
            var row = new CursorMDResultRow();
            while (cursor.Read(row))
            {
                rows.Add(row.InfoAreaResults);
            }

            return rows;
        }
    }
}
