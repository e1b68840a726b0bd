/*
 * Contract for building captions from a TableCaption configuration. It builds for a single uid, a
 * business object, a link, a list of uids or a query result set. Its properties supply the catalog
 * cache, formatter, placeholder provider and query the builder works with. BuildQuery creates a
 * query, while ExtendQuery takes an existing query and an alias; the result-set Build overloads
 * accept that same alias, so rows read through an extended query can be turned into caption items.
 */
using System;
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Links;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Collections;
using update.Configuration.Contracts;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Table Caption Builders are a special facility for building a quick table view expression. Used in CRM when just a single column is visible.
    /// </summary>
    public interface ITableCaptionBuilder
    {
        ICatalogValuesCache CatalogValuesCache { get; set; }

        bool UseOptimizedReads { get; set; }

        TableCaption TableCaption { get; set; }

        IQueryCommand Query { get; set; }

        FieldValueFormatter FieldValueFormatter { get; set; }

        Func<string, string> PlaceholderValueProvider { get; set; }

        [NotNull]
        TableCaptionResultItem Build(RecordUid uid);

        [NotNull]
        TableCaptionResultItem Build(IBusinessObject bo);

        [NotNull]
        ITableCaptionBuilderResultCollection Build(IBusinessObjectLink link);

        /// <summary>
        /// May return null per its annotation, whereas the Build overload taking the same link is
        /// marked NotNull and returns a collection.
        /// </summary>
        [CanBeNull]
        TableCaptionResultItem BuildFirst(IBusinessObjectLink link);

        [NotNull]
        ITableCaptionBuilderResultCollection Build();

        [NotNull]
        ITableCaptionBuilderResultCollection Build(IEnumerable<RecordUid> uids);

        [NotNull]
        ITableCaptionBuilderResultCollection Build(IQueryResultSet results);

        [NotNull]
        ITableCaptionBuilderResultCollection Build(IQueryResultSet results, string alias);

        string BuildText(IResultSet results, IIndexedCollection<IBusinessObject> row);

        TableCaptionResultItem Build(
            IResultSet results,
            IIndexedCollection<IBusinessObject> row,
            string alias = null,
            bool onlyIfExists = false);

        IQueryCommand BuildQuery();

        IQueryCommand ExtendQuery(IQueryCommand query, string alias);

        IQueryCommand ExtendQuery(IQueryCommand query, string alias, bool useRootNodeIfNecessary);
    }
}
