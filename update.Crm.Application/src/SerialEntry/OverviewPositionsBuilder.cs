/*
 * Builds one page of serial entry positions by querying records linked to a business object and
 * keeping only the source-alias column, with duplicate records removed. Build runs a clone of
 * Query in pages. Each row's source record is added once, by record id, until MaxRows distinct
 * rows are collected or the query runs out. The result set reuses Query's source-alias part as its
 * statement. Query, Source and Target (or BusinessObject) must be set before Build is called.
 */
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

namespace update.Crm.SerialEntry
{
    internal sealed class OverviewPositionsBuilder
    {
        private readonly IServiceLocator _services;

        public OverviewPositionsBuilder(IServiceLocator services)
        {
            _services = services;
        }

        public IServiceLocator Services
        {
            get { return _services; }
        }

        public IQueryStatement Query { get; set; }

        public IBusinessObject BusinessObject { get; set; }

        public int MaxRows { get; set; }

        public int SkipRows { get; set; }

        public SerialEntrySource Source { get; set; }

        public SerialEntryTarget Target { get; set; }

        /// <summary>
        /// BusinessObject takes precedence, and Target.Header is the fallback parent. The command's
        /// SkipRows and MaxRows begin at the caller's values. Later pages only move SkipRows
        /// forward, so each request still asks for up to MaxRows rows.
        /// </summary>
        public IQueryResultSet Build()
        {
            var businessObject = BusinessObject ?? Target.Header;

            var resultStatement = Query.At(Source.Alias).ToStatement();
            resultStatement.At(Source.Alias).LinkType = QueryLinkType.Source;
            var resultSet = new QueryResultSet(resultStatement);

            var statement = (IQueryStatement)Query.Clone();
            statement.At(Source.Alias).LinkType = QueryLinkType.Source;

            var command = new QueryCommand
            {
                CatalogValueEncoding = CatalogValueEncoding.Default,
                Links = new IBusinessObjectLink[] { businessObject.AsLink() },
                SkipRows = SkipRows,
                MaxRows = MaxRows,
                Statement = statement,
            };

            // This counts the distinct positions still needed. Rows dropped as duplicates don't
            // reduce it, so more pages may be fetched.
            int rowsToRetrieve = MaxRows;

            HashSet<RecordId> recordIds = new HashSet<RecordId>();
            while (true)
            {
                var positions = command.Execute(_services);

                int index = positions.Columns.ToColumnIndex(Source.Alias);
                foreach (var position in positions.Rows)
                {
                    // If rows remain on the page after the quota is filled, the result is flagged
                    // as having more rows even though the server page ended here.
                    if (rowsToRetrieve <= 0)
                    {
                        positions.MoreRowsExist = true;
                        break;
                    }

                    var subBusinessObject = position[index];

                    if (recordIds.Contains(subBusinessObject.RecordId))
                        continue;

                    recordIds.Add(subBusinessObject.RecordId);
                    resultSet.Rows.Add(new[] { subBusinessObject });
                    rowsToRetrieve--;
                }

                // Stopping is based on the current page's flag only, so a full quota with no
                // further server rows reports MoreRowsExist as false.
                if (rowsToRetrieve <= 0 || !positions.MoreRowsExist)
                {
                    resultSet.MoreRowsExist = positions.MoreRowsExist;
                    break;
                }

                // The skip advances by raw rows, duplicates included. For example, with MaxRows
                // 10, a first page of 10 rows holding 3 duplicates adds 7 records. The next
                // request then skips 10 rows more and asks for 10 again.
                command.SkipRows += positions.Rows.Count;
            }

            return resultSet;
        }
    }
}
