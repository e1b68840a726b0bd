/*
 * Turns the calendar items of an export request into a list view. It builds an in-memory result
 * set with one record column, four text columns and one row per item. It pairs that result set
 * with a field control whose fields match the columns by alias and field id.
 */
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.Views;
using update.Lib.Contracts.Services;
using update.Web.Channels;
using update.Web.Contracts;

namespace update.Web.Lib
{
    /// <summary>
    /// Builds the export list of calendar items: one row per item with its caption, start, end and participants.
    /// </summary>
    internal static class CalendarTools
    {
        /// <summary>
        /// One alias is shared by the record, the columns and the fields, which is what links the
        /// fields to the columns.
        /// </summary>
        private const string Alias = "Calendar";
        /// <summary>
        /// The index of each label is its field id: Caption 0, Start 1, End 2, Participants 3.
        /// </summary>
        private static readonly string[] Labels = { "Caption", "Start", "End", "Participants" };

        public static ListView CreateList(IServiceLocator services, CalendarChannel.ExportCalendarItemsOptions options)
        {
            // A null item array gives a list with columns but no rows.
            var items = options.CalendarItems ?? new CalendarItem[0];
            var resultSet = new ResultSet
            {
                Columns = Labels.Select((label, i) => new ResultSetColumn { Alias = Alias, FieldId = i, Label = label }).ToArray(),
                RecordsPerRow = new[] { new ResultSetRecord { Alias = Alias, Label = Alias } },
                Rows = items.Select(item => new ResultSetRow
                {
                    Values = new[]
                    {
                        item.Caption,
                        item.Start.ToString("s", CultureInfo.InvariantCulture),
                        item.End.ToString("s", CultureInfo.InvariantCulture),
                        item.Participants
                    }
                }).ToArray()
            };
            // Built with the same label-to-index pairing as the columns, so field i describes
            // column i.
            var fields = Labels.Select((label, i) => new FieldInfo { Alias = Alias, FieldId = i, Label = new TextEntry { Text = label } });
            return new ListView
            {
                ResultSet = ResultSetTools.CreateQueryResultSet(services, resultSet),
                FieldControl = new FieldControl { UnitName = "Temp", UnitSubName = "List", Panels = new[] { new FieldPanel { Fields = fields.ToArray() } } }
            };
        }
    }
}
