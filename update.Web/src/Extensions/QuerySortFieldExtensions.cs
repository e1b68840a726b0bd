/*
 * Writes sort fields as a sortFields array of sortField elements. Each holds the alias, the field
 * id, the sort order as its enum text and, when present, the attributes.
 */
using System.Collections.Generic;
using update.Crm.Contracts.Data;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Extensions
{
    internal static class QuerySortFieldExtensions
    {
        public static void Feed(this IEnumerable<IQuerySortField> sortFields, IChannelWriter writer)
        {
            writer.WriteArrayStart("sortFields");
            foreach (IQuerySortField sortField in sortFields)
            {
                Feed(sortField, writer);
            }
            writer.WriteArrayEnd();
        }

        public static void Feed(this IQuerySortField sortField, IChannelWriter writer)
        {
            writer.WriteElementStart("sortField");
            writer.Write("alias", sortField.Alias);
            writer.Write("fieldId", sortField.FieldId);
            // SortOrder is written via ToString, so the reader gets the enum's name, not its
            // number.
            writer.Write("sortOrder", sortField.SortOrder.ToString());
            if (sortField.Attributes != null)
            {
                sortField.Attributes.Feed(writer, "attributes");
            }
            writer.WriteElementEnd();
        }
    }
}
