/*
 * Builds serial entry positions from the most recent earlier records of the same info area as the
 * current business object. It first finds up to HistoryLength earlier records dated no later than
 * now, newest first, optionally limited to those linked to a parent record. For each one it
 * queries the positions linked to it and collects distinct source records. The same id set is
 * shared across all items, so a record that appears under several items is kept once. The combined
 * rows are then sorted and trimmed to the requested SkipRows/MaxRows page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Links;
using update.Lib.Contracts.Services;
using ErrorUids = update.Crm.Contracts.ErrorUids;

namespace update.Crm.SerialEntry
{
    internal sealed class RecentPositionsBuilder
    {
        private readonly IServiceLocator _services;

        public RecentPositionsBuilder(IServiceLocator services)
        {
            _services = services;
        }
        
        public IServiceLocator Services
        {
            get { return _services; }
        }

        public int HistoryLength { get; set; }

        public IQueryStatement Query { get; set; }

        public IBusinessObject BusinessObject { get; set; }

        public string DateField { get; set; }

        public int MaxRows { get; set; }

        public int SkipRows { get; set; }

        public string ParentInfoAreaId { get; set; }

        public SerialEntrySource Source { get; set; }

        public SerialEntryTarget Target { get; set; }

        public IQueryResultSet Build()
        {
            var businessObject = BusinessObject ?? Target.Header;

            IBusinessObject linkedBusinessObject = null;

            // An empty ParentInfoAreaId defaults to "FI". The value "-" disables the parent
            // restriction, so history is then taken from all records of the info area.
            var infoAreaId = ParentInfoAreaId;
            if (string.IsNullOrEmpty(infoAreaId))
                infoAreaId = "FI";

            if (infoAreaId != "-")
                linkedBusinessObject = businessObject.GetLinkedBusinessObject(LinkTools.FormatLinkName(infoAreaId));

            // the date field is mandatory
            var dateFieldId = GetDateFieldId(businessObject.InfoArea.Schema, DateField);

            // A negative id means neither the named field nor any DateTime field exists in the
            // schema, and without one the history can't be ordered.
            if (dateFieldId < 0)
                throw new SerialEntryException(ErrorUids.SerialEntry.MissingDateField, "Failed to build most recent list of items for serial entry! No date field is available.");

            int rowsToRetrieve = HistoryLength;

            var where = Filter.LessEqual(dateFieldId, Filter.Value(DateTime.Now));

            var infoArea = _services.FromInfoArea(businessObject.Uid.InfoAreaId);
            // The limit is HistoryLength + 1 because the current record may itself be among the
            // results and is skipped below. For example, HistoryLength 3 fetches 4 records, so 3
            // others remain even if one of the 4 is the current record.
            var find = infoArea
                .OrderDescendingBy(dateFieldId)
                .Where(where)
                .LimitTo(rowsToRetrieve + 1); // we need one additional row (the current business object)

            if (linkedBusinessObject != null)
                find.LinkedTo(linkedBusinessObject.AsLink());

            var previousItems = find.Execute();

            var resultStatement = Query.At(Source.Alias).ToStatement();
            resultStatement.At(Source.Alias).LinkType = QueryLinkType.Source;
            var resultSet = new QueryResultSet(resultStatement);

            var statement = (IQueryStatement)Query.Clone();
            statement.At(Source.Alias).LinkType = QueryLinkType.Source;

            // This set is shared by all previous items, so positions found under an older item are
            // ignored when a newer one already supplied them.
            HashSet<RecordId> recordIds = new HashSet<RecordId>();

            // add items
            foreach (var previousItem in previousItems)
            {
                // HistoryLength 0 or less processes no items and yields an empty result.
                if (rowsToRetrieve <= 0)
                    break;

                if (previousItem.RecordId.Equals(businessObject.RecordId))
                    continue;

                rowsToRetrieve--;

                var command = new QueryCommand
                {
                    CatalogValueEncoding = CatalogValueEncoding.Default,
                    Links = new IBusinessObjectLink[] { previousItem.AsLink() },
                    Statement = statement,
                };

                int skipRows = 0;
                // Each item must supply enough rows to cover the final Trim window. For example,
                // SkipRows 20 and MaxRows 10 give 31 rows per item.
                int maxRows = SkipRows + MaxRows + 1; // we need one additional row (otherwise MoreRowsExist is set to True without any further rows)

                int addedRows = 0;
                while (addedRows < maxRows)
                {
                    command.MaxRows = maxRows;
                    command.SkipRows = skipRows;

                    var positions = command.Execute(_services);

                    int index = positions.Columns.ToColumnIndex(Source.Alias);
                    foreach (var position in positions.Rows)
                    {
                        var subBusinessObject = position[index];

                        if (recordIds.Contains(subBusinessObject.RecordId))
                            continue;

                        recordIds.Add(subBusinessObject.RecordId);
                        resultSet.Rows.Add(new[] { subBusinessObject });

                        addedRows++;
                    }

                    // addedRows counts only newly seen records. Paging continues past duplicates
                    // until the per-item target is reached or the server has no more rows.
                    if (addedRows >= maxRows || !positions.MoreRowsExist)
                        break;

                    // The skip advances by the raw page size, duplicates included, so rows already
                    // read are not requested again.
                    skipRows += positions.Rows.Count;
                }
            }

            // sort and trim rows
            resultSet.Sort(statement.SortFields.Where(f => f.Alias == Source.Alias));
            // Paging is applied only after all items are merged and sorted by the statement's
            // source-alias sort fields, so the window refers to the combined, sorted list.
            resultSet.Trim(SkipRows, MaxRows);

            return resultSet;
        }

        /// <summary>
        /// The lookup order is the named field first ("Date" when empty), then the first DateTime
        /// field in schema order. It returns -1 when neither exists.
        /// </summary>
        public static int GetDateFieldId(IInfoAreaSchema schema, string dateField)
        {
            if (string.IsNullOrEmpty(dateField))
                dateField = "Date";

            int dateFieldId;
            if (schema.TryGetFieldId(dateField, out dateFieldId))
                return dateFieldId;

            // use the first best datetime field (e.g. for Lead we might be using an action date field instead)
            var field = schema.Fields.FirstOrDefault(f => f.DataType == FieldDataType.DateTime);
            if (field != null)
                return field.FieldId;

            return -1;
        }
    }
}
