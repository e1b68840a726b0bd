/*
 * Fluent helpers that configure an IFindCommand before it runs. Each one sets a property on the
 * command, adds output fields, or adds sort fields on the root statement of the command's query,
 * then returns the same command so calls can be chained. Settings build up on that one shared
 * command object, so they must be applied before Execute. ExecuteSingle is the final step: it caps
 * the rows at one and runs the command.
 */
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Data;
using update.Lib.Contracts.Annotations;
using System.Collections.Generic;
using System.Linq;

namespace update.Crm.Extensions
{
    public static class FindCommandExtensions
    {
        public static IFindCommand ReturnCatalogsAs(this IFindCommand cmd, CatalogValueEncoding catalogValueEncoding)
        {
            cmd.CatalogValueEncoding = catalogValueEncoding;
            return cmd;
        }

        public static IFindCommand UseInfoAreaReadMode(this IFindCommand cmd, VirtualInfoAreaReadMode virtualInfoAreaReadMode)
        {
            cmd.VirtualInfoAreaReadMode = virtualInfoAreaReadMode;
            return cmd;
        }

        public static IFindCommand Where(this IFindCommand cmd, IFilterNode filter)
        {
            // Assigns rather than combines, so a second Where replaces the earlier filter.
            cmd.Filter = filter;
            return cmd;
        }

        public static IFindCommand LinkedTo(this IFindCommand cmd, params IBusinessObjectLink[] links)
        {
            // Replaces any earlier links, and a call with no arguments stores an empty array.
            cmd.Links = links;
            return cmd;
        }

        public static IFindCommand SelectAll(this IFindCommand cmd)
        {
            // Using fieldIds returned from the InfoArea.Schema instead of '*' because '*' will not return fields from virtual infoareas, nor will it return ColumnId columns
            cmd.OutputFields.Add(cmd.InfoArea.Schema.FieldIds);
            return cmd;
        }

        public static IFindCommand Select(this IFindCommand cmd, params int[] fieldIds)
        {
            // A caller passing an explicit null array gets the command back unchanged.
            if (fieldIds != null)
            {
                cmd.OutputFields.Add(fieldIds);
            }

            return cmd;
        }

        public static IFindCommand Select(this IFindCommand cmd, IEnumerable<int> fieldIds)
        {
            // Unlike the params overload, this one has no null guard.
            cmd.OutputFields.Add(fieldIds);
            return cmd;
        }

        public static IFindCommand OrderBy(this IFindCommand cmd, int fieldId)
        {
            cmd.Query.Statement.Root.OrderBy(fieldId);
            return cmd;
        }

        public static IFindCommand OrderBy(this IFindCommand cmd, IEnumerable<ISortField> sortFields)
        {
            var query = cmd.Query;
            // Every sort field is bound to the root statement's alias, so the sort applies to the
            // command's own info area.
            var alias = query.Statement.Root.Alias;
            query.Statement.Root.OrderBy(sortFields.Select(f => new QuerySortField(alias, f.FieldId) { SortOrder = f.SortOrder }));
            return cmd;
        }

        public static IFindCommand OrderBy(this IFindCommand cmd, params int[] fieldIds)
        {
            var query = cmd.Query;
            var alias = query.Statement.Root.Alias;
            // No SortOrder is set here, so each field keeps QuerySortField's default order.
            query.Statement.Root.OrderBy(fieldIds.Select(f => new QuerySortField(alias, f)));
            return cmd;
        }

        public static IFindCommand OrderDescendingBy(this IFindCommand cmd, int fieldId)
        {
            cmd.Query.Statement.Root.OrderDescendingBy(fieldId);
            return cmd;
        }

        public static IFindCommand OrderDescendingBy(this IFindCommand cmd, params int[] fieldIds)
        {
            var query = cmd.Query;
            var alias = query.Statement.Root.Alias;
            // Uses the same Root.OrderBy path as the ascending overloads, but marks each field
            // Descending individually.
            query.Statement.Root.OrderBy(fieldIds.Select(f => new QuerySortField(alias, f) { SortOrder = SortOrder.Descending }));
            return cmd;
        }

        public static IFindCommand ThenBy(this IFindCommand find, int fieldId)
        {
            var q = find.Query;
            // Goes through Statement.SortFields instead of Root.OrderBy, using the root alias for
            // the added field.
            q.Statement.SortFields.ThenBy(q.Statement.Root.Alias, fieldId);
            return find;
        }

        public static IFindCommand LimitTo(this IFindCommand cmd, int maxRows)
        {
            cmd.MaxRows = maxRows;
            return cmd;
        }

        public static IFindCommand SkipInitial(this IFindCommand cmd, int skipRows)
        {
            cmd.SkipRows = skipRows;
            return cmd;
        }

        [CanBeNull]
        public static IBusinessObject ExecuteSingle(this IFindCommand cmd)
        {
            // Overrides any earlier LimitTo value. If no row matches, the result is null, as the
            // CanBeNull attribute warns.
            cmd.MaxRows = 1;
            cmd.Execute();
            return cmd.Results.FirstBusinessObjectOrDefault();
        }
    }
}
