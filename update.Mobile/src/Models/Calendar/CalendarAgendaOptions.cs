/*
 * Holds the paging, start date, info area, field group and filter for an agenda list. Apply reads
 * these from a UrlAction's arguments, and ToAction writes them back. ToCalendarTileOptions copies
 * the same settings into a CalendarItemsOptions for loading items. MaxRows of -1 is the unset
 * value here and is left out of generated actions.
 */
namespace update.Mobile.Models.Calendar
{
    using System;
    using System.Collections.Generic;

    using update.Mobile.Extensions;

    public class CalendarAgendaOptions
    {
        public const int DefaultMaxRows = 5;
        private const string DefaultInfoAreaId = "MA";

        public CalendarAgendaOptions()
        {
            // -1 is the unset marker; BuildActionArguments skips it because it only writes
            // positive values.
            MaxRows = -1;
        }

        public CalendarAgendaOptions(UrlAction action)
            : this()
        {
            Apply(action);
        }

        /// <summary>
        /// Overwrites every property from the action, so values set earlier are replaced rather
        /// than merged, and returns this so calls can be chained.
        /// </summary>
        public CalendarAgendaOptions Apply(UrlAction action)
        {
            InfoAreaId = action.Arguments.GetValueOrDefault("infoAreaId", DefaultInfoAreaId);
            FieldGroupName = action.Arguments.GetValueOrDefault<string>("fieldGroupName", null);
            SkipRows = action.Arguments.GetValueOrDefault("skipRows", 0);
            MaxRows = action.Arguments.GetValueOrDefault("maxRows", -1);

            DateTime start;
            // When the date argument is missing or does not parse, the start falls back to
            // midnight today minus readPastDays. For example, readPastDays 3 gives the midnight
            // three days before today, and with neither argument the start is today.
            if (!DateTime.TryParse(
                action.Arguments.GetValueOrDefault("date", string.Empty), out start))
            {
                int readPastDays = action.Arguments.GetValueOrDefault("readPastDays", 0);
                start = DateTime.Today.AddDays(-readPastDays);
            }

            Start = start;

            Filter = action.Arguments.GetValueOrDefault<string>("filter", null);
            return this;
        }

        public int SkipRows { get; set; }
        public int MaxRows { get; set; }
        public DateTime Start { get; set; }
        public string InfoAreaId { get; set; }
        public string FieldGroupName { get; set; }
        public string Filter { get; set; }

        public CalendarItemsOptions ToCalendarTileOptions()
        {
            // A Start equal to DateTime.MinValue, which is what a parameterless-constructed
            // instance holds before Apply runs, becomes a null Date instead of a real date.
            return new CalendarItemsOptions
            {
                SkipRows = SkipRows,
                MaxRows = MaxRows,
                Date = DateTime.Compare(Start, DateTime.MinValue) != 0 ? Start : (DateTime?)null,
                InfoAreaId = InfoAreaId,
                FieldGroupName = FieldGroupName,
                FilterName = Filter,
                PreviousItems = false,
                KeepFirstStyle = false
            };
        }

        public UrlAction ToAction(string href = null)
        {
            var action = new UrlAction
            {
                Url = href ?? "calendar/moreAgendaItems"
            };

            BuildActionArguments(action.Arguments);
            return action;
        }

        private void BuildActionArguments(IList<UrlActionArgument> arguments)
        {
            // Zero and negative values are left out, so neither the default skip of 0 nor the -1
            // marker produces an argument.
            if (SkipRows > 0)
            {
                arguments.Add("skipRows", SkipRows);
            }

            if (MaxRows > 0)
            {
                arguments.Add("maxRows", MaxRows);
            }

            // Start is always written, in the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss), even
            // when it was never set.
            arguments.Add("start", Start.ToString("s"));
            arguments.AddIfNotNullOrEmpty("infoAreaId", InfoAreaId);
            arguments.AddIfNotNullOrEmpty("fieldGroupName", FieldGroupName);
            arguments.AddIfNotNullOrEmpty("filter", Filter);
        }
    }
}
