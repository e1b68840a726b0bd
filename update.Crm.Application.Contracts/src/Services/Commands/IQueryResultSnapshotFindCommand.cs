/*
 * Command contract for finding rows in a query result snapshot. It has settable paging, read-mode,
 * catalog-encoding and row-filter inputs, and read-only ResultSet and MoreRowsExist outputs
 * alongside Execute.
 */
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Services.Commands
{
    public interface IQueryResultSnapshotFindCommand : ICommand
    {
        int MaxRows { get; set; }

        int SkipRows { get; set; }

        VirtualInfoAreaReadMode VirtualInfoAreaReadMode { get; set; }

        CatalogValueEncoding CatalogValueEncoding { get; set; }

        IFilterNode RowFilter { get; set; }

        bool MoreRowsExist { get; }

        IQueryResultSet ResultSet { get; }

        IQueryResultSet Execute();
    }
}
