/*
 * Turns a stored query or a configured filter into a scalar tile that shows one caption value,
 * such as a row count, with up to two footer lines. CreateTile resolves the query by name and
 * hands it to the static CreateQueryTile, which SearchTileFactory also calls. CreateQueryTile sets
 * a row limit, extends the query with table-caption fields, and then either counts or executes it.
 * An empty result gets a synthetic row that carries the count, so the caption builder always has a
 * first row to read.
 */
namespace update.Mobile.Services.Factories.Tiles
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;

    using update.Configuration.Extensions;
    using update.Crm.BusinessObjects;
    using update.Crm.Catalogs;
    using update.Crm.Configuration;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.Data;
    using update.Crm.Contracts.Services;
    using update.Crm.Data;
    using update.Crm.Extensions;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Lib.Logging;
    using update.Mobile.Lib;
    using update.Mobile.Extensions;
    using update.Mobile.Models;
    using update.Mobile.Models.Tiles;

    [Export(Name = "Mobile/TileFactory/Query")]
    public class QueryTileFactory : ITileFactory
    {
        /// <summary>
        /// Row limit used when the query has none (MaxRows 0) and the maxRows argument gives no
        /// value.
        /// </summary>
        private const int DefaultMaxRows = 100;

        public ITile CreateTile(IServiceLocator services, TileDescriptor tileDescriptor)
        {
            IQueryCommand queryCommand = null;
            // Without a "name" argument queryCommand stays null, and CreateQueryTile then returns
            // a result with no tile.
            var queryName = tileDescriptor.Action.Arguments.GetValueOrDefault<string>("name", null);
            if (queryName != null)
            {
                // A configured filter of that name takes precedence and is converted through the
                // adapter; only when no filter exists does the query service read a stored query
                // of that name.
                update.Configuration.Contracts.QueryDefinition definition = services.Get<Configuration.IUnitFactory>().GetFilter(queryName);
                queryCommand = definition == null ? services.Get<IQueryService>().Read(queryName) : QueryDefinitionAdapter.ToQueryCommand(services, definition);
                // A missing query is only logged; the null command still goes on, and the caller
                // gets a null tile.
                if (queryCommand == null)
                {
                    Log.Current.Warning(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "Tile '{0}' contains a query '{1}' that does not exist.",
                                                                             tileDescriptor.Name, queryName));
                }
            }

            return CreateQueryTile(services, tileDescriptor, queryCommand).Tile;
        }

        /// <summary>
        /// Static so other factories can reuse it; SearchTileFactory passes its tile descriptor as
        /// the menu item. A null query returns the default struct: no tile, zero rows,
        /// MoreRowsExist false.
        /// </summary>
        public static CreateQueryTileResult CreateQueryTile(IServiceLocator services, update.Configuration.Contracts.MenuItem menuItem, IQueryCommand query)
        {
            var result = new CreateQueryTileResult();
            if (query == null)
            {
                return result;
            }

            // MaxRows 0 counts as unset; the maxRows action argument is parsed with DefaultMaxRows
            // as the fallback, so "25" gives 25.
            if (query.MaxRows == 0)
            {
                var maximumRowsText = menuItem.Action.GetArgumentValueOrDefault("maxRows");
                query.MaxRows = maximumRowsText.TryParseInt32(DefaultMaxRows);
            }

            var infoAreaId = query.Statement.Root.InfoAreaId;
            var tableCaptionService = services.Get<ITableCaptionService>();
            // The caption's first line is placeholder {1}, and its second line is the menu label,
            // or "{infoarea:1}" when there is no label. Field 4230 of the query's root info area
            // is declared as caption field 1.
            var tableCaption = new update.Configuration.Contracts.TableCaption
                                   {
                                       InfoAreaId = infoAreaId,
                                       FormatText = new update.Configuration.Contracts.TextEntry
                                                        {
                                                            Text = "{1}\r\n" + (menuItem.Label != null
                                                                                    ? menuItem.Label.GetText()
                                                                                    : "{infoarea:1}")
                                                        },

                                       // Give Table Caption Service a hint about what Fields needed
                                       Fields = new[] { new update.Configuration.Contracts.TableCaptionField(1, 4230, infoAreaId, -1) }
                                   };

            var builder = tableCaptionService.CreateBuilder(tableCaption);
            // Extending the query must happen before its output fields are inspected below,
            // because it can add the caption fields to them.
            builder.ExtendQuery(query);

            IQueryResultSet resultSet;
            var queryOutputFields = query.Statement.OutputFields;
            // With no output fields, or only field 4230, a count query replaces the full query;
            // the result set is then built empty from the statement and gets filled below.
            if (queryOutputFields.Count == 0 || (queryOutputFields.Count == 1 && queryOutputFields[0].FieldId == 4230))
            {
                // Query will not return any fields by executing numrows, only number of Rows
                var count = query.ExecuteCount(services);
                result.NumberOfRows = count.NumberOfRows;
                result.MoreRowsExist = count.MoreRowsExist;
                resultSet = new QueryResultSet(query.Statement);
            }
            else
            {
                resultSet = query.Execute(services);
                // A null result from executing the query ends here with no tile, and the row
                // counts stay zero.
                if (resultSet == null)
                {
                    return result;
                }

                result.NumberOfRows = resultSet.Rows.Count;
                result.MoreRowsExist = resultSet.MoreRowsExist;
            }

            // An empty set, whether from the count path or from a query with no rows, gets one row
            // with a business object per column and field 4230 set to the row count. For a count
            // of 37, each object holds "37", so the caption's {1} renders 37.
            if (resultSet.IsEmpty())
            {
                resultSet.Rows.Add(resultSet.Columns.Select(c =>
                    {
                        BusinessObject bo = new BusinessObject(services, c.InfoAreaId, null);
                        bo.Set(4230, result.NumberOfRows.ToString(CultureInfo.InvariantCulture));
                        return bo;
                    }).ToList<IBusinessObject>());
            }

            // Only the first row feeds the tile; any further rows are ignored.
            var item = builder.Build(resultSet, resultSet.Rows[0]);

            string text = item.Text;
            IList<string> additionalTexts = item.AdditionalTexts;
            // Footer lines past the first two are removed in place, so five additional texts leave
            // two.
            if (additionalTexts != null)
            {
                while (additionalTexts.Count > 2)
                {
                    additionalTexts.RemoveAt(2);
                }
            }

            string style = null;

            // The expand style is looked up only when the action has no style argument; otherwise
            // style stays null here.
            if (string.IsNullOrEmpty(menuItem.Action.GetArgumentValueOrDefault("style")))
            {
                // The expand unit is looked up for the info area alone, with RecordId.Invalid as
                // the record part of the uid.
                update.Configuration.Contracts.Expand unit = services.Get<IExpandService>().GetExpandUnit(RecordUid.From(infoAreaId, RecordId.Invalid));
                if (unit != null)
                {
                    style = unit.ViewManagerObject.ToStyleOrColor();
                }
            }

            // A Portal web option that allows disable/enable the result of the Query Tile
            // In case if the 'footer' text from TableCaption parameter String  is too long
            string footerOption = services.TryGet<update.Configuration.Contracts.IConfigurationSession>().Configuration.GetWebConfigValue("ShowTileFooterComplete", "false");

            // FooterSpanName is "footerfull" only when the option equals "true" ignoring case;
            // every other value gives "footer".
            result.Tile = new ScalarTile
                            {
                                Style = style,
                                Value = text,
                                Footer = additionalTexts,
                                FooterSpanName = string.Equals("true", footerOption.ToLowerInvariant()) ? "footerfull" : "footer"
                            };

            return result;
        }
    }

    /// <summary>
    /// Result of CreateQueryTile; the default value means no tile was built and no rows were
    /// counted.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
    public struct CreateQueryTileResult
    {
        public ScalarTile Tile { get; set; }
        /// <summary>
        /// Row count from the count query or from the executed result set, taken before any
        /// synthetic row is added.
        /// </summary>
        public int NumberOfRows { get; set; }
        public bool MoreRowsExist { get; set; }
    }
}
