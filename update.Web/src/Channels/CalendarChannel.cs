namespace update.Web.Channels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using update.Crm.Contracts;
    using update.Crm.Contracts.Services;
    using update.Crm.Contracts.Views;
    using update.Lib;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Annotations;
    using update.Lib.Contracts.Export;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Web.Base.Contracts.Caching;
    using update.Web.Base.Contracts.Channels;
    using update.Web.Contracts.Services;
    using update.Web.Extensions;
    using update.Web.Lib;

    /// <summary>
    /// Provides an API to retrieve calendar entries.
    /// </summary>
    [Channel]
    public class CalendarChannel : Channel
    {
        /// <summary>
        /// Gets the local start time of the record specified using the uid.
        /// </summary>
        /// <param name="writer">The output writer.</param>
        /// <param name="options">The options for the calendar.</param>
        [ChannelMethod]
        [CacheOutput(ServerTimeSpan = 3600, ClientTimeSpan = 3600, Private = true, MustRevalidate = true)]
        public void GetStartOf(IChannelWriter writer, GetStartOfOptions options)
        {
            DateTime start = update.Crm.Services.Calendar.CalendarTools.GetStartOf(this.Services, options.Uid);
            writer.Write("start", start);
        }

        internal static CalendarOptions CreateCalendarOptions(GetItemsOptions options)
        {
            var retVal = new CalendarOptions
            {
                Reps = options.Reps,
                ItemLimit = options.ItemLimit,
                FixedFilterNames = options.FixedFilterNames,
                Providers = options.Providers.Select(provider => new CalendarProviderOptions { Id = provider.Id, Filter = provider.Filter, TableCaption = provider.TableCaption }).ToList()
            };
            if (options.Days != null)
            {
                retVal.Days = options.Days;
            }
            else
            {
                int extraStart = 0;
                int extraEnd = 0;
                if (options.AdditionalRange != null)
                {
                    extraStart = options.AdditionalRange.Start;
                    extraEnd = options.AdditionalRange.End;
                }

                retVal.Range = new DateTimeInterval { Start = options.Range.Start.AddDays(-extraStart), End = options.Range.End.AddDays(extraEnd) };
            }

            return retVal;
        }

        /// <summary>
        /// Gets all available calendar entries in the specified range.
        /// </summary>
        /// <param name="writer">The output writer.</param>
        /// <param name="options">The options for the calendar.</param>
        [ChannelMethod]
        [CacheOutput(ServerTimeSpan = 3600, ClientTimeSpan = 3600, Private = true, MustRevalidate = true)]
        public void GetItems(IChannelWriter writer, GetItemsOptions options)
        {
            ICalendarService calService = this.Services.Get<ICalendarService>();

            CalendarOptions calOptions = CreateCalendarOptions(options);

            IEnumerable<CalendarItem> items = calService.ReadCalendarItems(calOptions);
            new CalendarItemsOutput { Items = items }.Feed(writer);
        }

        /// <summary>
        /// Gets a single calendar entry, optionally filtered by a range and limited by a maximum amount of items.
        /// </summary>
        /// <param name="writer">The output writer.</param>
        /// <param name="options">The item definition.</param>
        /// <param name="itemsOptions">The calendar items options.</param>
        [ChannelMethod]
        [CacheOutput(ServerTimeSpan = 3600, ClientTimeSpan = 3600, Private = true, MustRevalidate = true)]
        public void GetItem(IChannelWriter writer, GetItemOptions options, GetItemsOptions itemsOptions)
        {
            ICalendarService calService = this.Services.Get<ICalendarService>();

            CalendarOptions calOptions = itemsOptions != null ? CreateCalendarOptions(itemsOptions) : null;

            CalendarItem item = calService.ReadCalendarItem(options.ProviderId, options.Id, options.TableCaption, calOptions);
            if (item != null)
            {
                item.Feed(writer);
            }
        }

        /// <summary>
        /// Gets calendar item data for export.
        /// </summary>
        /// <param name="output">The output.</param>
        /// <param name="options">Additional options.</param>
        [ChannelMethod]
        public void Export(IOutput output, ExportCalendarItemsOptions options)
        {
            ListView data = update.Web.Lib.CalendarTools.CreateList(this.Services, options);

            var request = new ExecuteReportRequest<ListView> { Data = data, Output = output, Report = options.Report };
            this.Services.Get<IWebReportingService>().ExecuteReport(this.Services, request);
        }

        /// <summary>
        /// Gets options for the  methods <see cref="CalendarChannel.GetItems"/> and <see cref="CalendarChannel.GetItem"/>.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class GetItemsOptions
        {
            /// <summary>
            /// Gets or sets the range of dates to search for items.
            /// </summary>
            public DateTimeInterval Range { get; set; }

            /// <summary>
            /// Gets or sets an additional range of days to search for items that can be used to accommodate for entries such as birthdays that should show on the matching year (since they happened the first time).
            /// </summary>
            public Int32Range AdditionalRange { get; set; }

            /// <summary>
            /// Gets or sets the dates to search for items.
            /// </summary>
            /// <remarks><para>Do not provide a <see cref="GetItemsOptions.Range"/> if this is provided.</para></remarks>
            public DateTime[] Days { get; set; }

            /// <summary>
            /// Gets or sets the user names of the reps to filter the calendar items for, or 'null' to not filter by reps.
            /// </summary>
            public string[] Reps { get; set; }

            /// <summary>
            /// Gets or sets the maximum number of items to return, 0 for unlimited.
            /// </summary>
            public int ItemLimit { get; set; }

            /// <summary>
            /// Gets or sets the fixed filters to apply to the calendar.
            /// </summary>
            public string[] FixedFilterNames { get; set; }

            /// <summary>
            /// Gets or sets the providers that will supply the calendar items.
            /// </summary>
            public CalendarProviderSettings[] Providers { get; set; }
        }

        /// <summary>
        /// Gets an integer range.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class Int32Range
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="CalendarChannel.Int32Range"/> class.
            /// </summary>
            public Int32Range()
            {
                this.End = 0;
                this.Start = 0;
            }

            /// <summary>
            /// Gets or sets the start value of the range.
            /// </summary>
            public int Start { get; set; }

            /// <summary>
            /// Gets or sets the end value of the range.
            /// </summary>
            public int End { get; set; }
        }

        /// <summary>
        /// Gets a set of calendar provider settings.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class CalendarProviderSettings
        {
            /// <summary>
            /// Gets or sets the id of the calendar provider.
            /// <para>Components are registered using <see cref="update.Crm.Services.Calendar.CalendarTools.RegisterProvider(string,update.Crm.Contracts.Services.ICalendarProvider)"/>.</para>
            /// </summary>
            public string Id { get; set; }

            /// <summary>
            /// Gets or sets the table caption for the calendar items returned.
            /// Will default to the caption returned by <see cref="ICalendarProvider.Caption"/>.
            /// </summary>
            public string TableCaption { get; set; }

            /// <summary>
            /// Gets or sets a filter statement to pass to the provider.
            /// </summary>
            public string Filter { get; set; }
        }

        /// <summary>
        /// Gets an output for the calendar.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class CalendarItemsOutput
        {
            /// <summary>
            /// Gets or sets the items that represent dates.
            /// </summary>
            public IEnumerable<CalendarItem> Items { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether the max item count was exceeded.
            /// </summary>
            public bool MaxItemsExceeded { get; set; }
        }

        /// <summary>
        /// Gets options for <see cref="CalendarChannel.GetItem"/>.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class GetItemOptions
        {
            /// <summary>
            /// Gets or sets the id of the provider that generated the item.
            /// </summary>
            public string ProviderId { get; set; }

            /// <summary>
            /// Gets or sets a provider specific id of the calendar item.
            /// </summary>
            public string Id { get; set; }

            /// <summary>
            /// Gets or sets the table caption for the calendar item.
            /// </summary>
            public string TableCaption { get; set; }
        }

        /// <summary>
        /// Gets options for retrieving a calendar.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class GetCalendarOptions
        {
            /// <summary>
            /// Gets or sets the path.
            /// </summary>
            public string Path { get; set; }
        }

        /// <summary>
        /// Gets options for the method <see cref="CalendarChannel.GetStartOf"/>.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class GetStartOfOptions
        {
            /// <summary>
            /// Gets or sets the uid of the record to return the start time for.
            /// </summary>
            public RecordUid Uid { get; set; }
        }

        /// <summary>
        /// Gets calendar export options.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class ExportCalendarItemsOptions
        {
            /// <summary>
            /// Gets or sets the calendar items for the export.
            /// </summary>
            public CalendarItem[] CalendarItems { get; set; }

            /// <summary>
            /// Gets or sets the report to use.
            /// </summary>
            public CreateReportCommandRequest Report { get; set; }
        }
    }
}
