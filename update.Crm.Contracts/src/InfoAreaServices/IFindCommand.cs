/*
 * Query command over an info area. The filter, the paging values SkipRows and MaxRows, the output
 * and sort fields, the links and the read modes are set first. Execute then returns a results
 * collection that is annotated never to be null. Query has only a getter, so this interface
 * replaces it only through SetQuery.
 */
using System.Collections.Generic;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Links;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IFindCommand : IInfoAreaCommand
    {
        IQueryCommand Query { get; }
        int SkipRows { get; set; }
        int MaxRows { get; set; }
        IFilterNode Filter { get; set; }
        CatalogValueEncoding CatalogValueEncoding { get; set; }
        VirtualInfoAreaReadMode VirtualInfoAreaReadMode { get; set; }

        IOutputFieldsCollection OutputFields { get; }
        ISortFieldCollection SortFields { get; }
        IList<IBusinessObjectLink> Links { get; set; }
        IFindResultsCollection Results { get; }

        void SetQuery(IQueryCommand value);

        [NotNull]
        IFindResultsCollection Execute();
    }
}
