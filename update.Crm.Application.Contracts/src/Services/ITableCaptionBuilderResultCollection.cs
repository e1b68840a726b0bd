/*
 * Indexed caption results plus a flag telling whether more rows exist beyond these.
 */
using update.Lib.Contracts.Collections;

namespace update.Crm.Contracts.Services
{
    public interface ITableCaptionBuilderResultCollection : IIndexedEnumerable<TableCaptionResultItem>
    {
        bool MoreRowsExist { get; }
    }
}
