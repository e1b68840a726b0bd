/*
 * Options for loading a page of calendar items: the row window, filter, date, info area, field
 * group and two display flags. Apply reads them from a UrlAction, and ToAction writes them back
 * under the same argument names. Writing omits false flags, a zero SkipRows, a null Date and empty
 * strings, so Apply's defaults take their place when the action is read again. The copy
 * constructor lets callers derive variants without touching the source instance.
 */
namespace update.Mobile.Models.Calendar
{
    using System;
    using System.Collections.Generic;

    using update.Mobile.Extensions;

    public class CalendarItemsOptions
    {
        private const int DefaultMaxRows = 5;
        private const string DefaultInfoAreaId = "MA";

        public int SkipRows { get; set; }
        public int MaxRows { get; set; }
        public string FilterName { get; set; }
        public DateTime? Date { get; set; }
        public bool PreviousItems { get; set; }
        public string InfoAreaId { get; set; }
        public string FieldGroupName { get; set; }
        public bool KeepFirstStyle { get; set; }

        /// <summary>
        /// Starts at five rows and the MA info area, the same values Apply falls back to.
        /// </summary>
        public CalendarItemsOptions()
        {
            MaxRows = DefaultMaxRows;
            InfoAreaId = DefaultInfoAreaId;
        }

        /// <summary>
        /// Copies all eight properties; they are value types or strings, so later changes to either
        /// instance do not affect the other.
        /// </summary>
        public CalendarItemsOptions(CalendarItemsOptions options)
        {
            MaxRows = options.MaxRows;
            FilterName = options.FilterName;
            PreviousItems = options.PreviousItems;
            Date = options.Date;
            InfoAreaId = options.InfoAreaId;
            FieldGroupName = options.FieldGroupName;
            KeepFirstStyle = options.KeepFirstStyle;
            SkipRows = options.SkipRows;
        }

        public CalendarItemsOptions(UrlAction action)
            : this()
        {
            Apply(action);
        }

        /// <summary>
        /// Every property except Date is overwritten. Date keeps its previous value when the date
        /// argument is missing or does not parse, so a fresh instance keeps a null Date.
        /// </summary>
        public void Apply(UrlAction action)
        {
            MaxRows = action.Arguments.GetValueOrDefault<int>("maxRows", DefaultMaxRows);
            // The filter defaults to an empty string, which AddActionArguments omits just as it
            // omits null.
            FilterName = action.Arguments.GetValueOrDefault<string>("filter", string.Empty);
            PreviousItems = action.Arguments.GetValueOrDefault<bool>("previousItems", false);
            InfoAreaId = action.Arguments.GetValueOrDefault<string>("infoAreaId", DefaultInfoAreaId);
            FieldGroupName = action.Arguments.GetValueOrDefault<string>("fieldGroupName", null);
            SkipRows = action.Arguments.GetValueOrDefault("skipRows", 0);

            DateTime date;
            if (DateTime.TryParse(action.Arguments.GetValueOrDefault<string>("date", string.Empty), out date))
            {
                Date = date;
            }

            KeepFirstStyle = action.Arguments.GetValueOrDefault<bool>("keepFirstStyle", false);
        }

        public UrlAction ToAction(string href = null)
        {
            var action = new UrlAction(href ?? "calendar/moreitems");

            AddActionArguments(action.Arguments);
            return action;
        }

        private void AddActionArguments(IList<UrlActionArgument> arguments)
        {
            // maxRows is written unconditionally, including zero or negative values.
            arguments.Add("maxRows", MaxRows);
            arguments.AddIfNotNullOrEmpty("filter", FilterName);

            if (PreviousItems)
            {
                arguments.Add("previousItems", PreviousItems);
            }

            if (Date.HasValue)
            {
                arguments.Add("date", Date.Value);
            }

            arguments.AddIfNotNullOrEmpty("infoAreaId", InfoAreaId);

            arguments.AddIfNotNullOrEmpty("fieldGroupName", FieldGroupName);

            if (KeepFirstStyle)
            {
                arguments.Add("keepFirstStyle", KeepFirstStyle);
            }

            // Any nonzero value is written, negative values included, whereas
            // CalendarAgendaOptions writes only positive skips.
            if (SkipRows != 0)
            {
                arguments.Add("skipRows", SkipRows);
            }
        }
    }
}
