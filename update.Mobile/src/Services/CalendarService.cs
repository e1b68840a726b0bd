using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Mobile.Configuration;
using update.Crm.Configuration;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Extensions;
using update.Mobile.Lib;
using update.Mobile.Models;
using update.Mobile.Models.Calendar;
using update.Mobile.Models.Search;
using update.Mobile.Models.Tiles;
using update.Mobile.Services.DataContracts;
using CalendarItem = update.Mobile.Models.Calendar.CalendarItem;
using CalendarOptions = update.Mobile.Models.Calendar.CalendarOptions;
using Filter = update.Crm.Filters.Filter;

namespace update.Mobile.Services
{
	/// <summary>
	/// Provides operations for working with the calendar.
	/// </summary>
	[Export(typeof(ICalendarService), Scope = "update/Session/CrmBase")]
	partial class CalendarService : ICalendarService
	{
		/// <summary>
		/// The format string for date extensions for special dates, e.g. today
		/// </summary>
		const string SpecialDateSuffixFormat = " | {0}";
		readonly IServiceLocator _services;

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="services">The services of the session.</param>
		public CalendarService([NotNull] IServiceLocator services)
		{
			_services = services;
		}

		/// <summary>
		/// Creates the main calendar page.
		/// </summary>
		/// <param name="options">Specifies the date and the tab to create.</param>
		public CalendarIndex CreateIndex(CalendarOptions options)
		{
			var title = options.Name ?? "Calendar";
			//The action context defines the default settings for an action result
			using (IActionScope scope = ActionScope.Enter())
			{
				// The date is set in the scope before the tabs are created, so that actions built
				// inside the scope use it as a default.
				scope.Set("date", options.Date);

				var headerService = _services.Get<IHeaderService>();
				var index = headerService.CreateIndexWithTabs<CalendarIndex>(title, options.Tab);
				index.TopHeader = headerService.CreateHeader("Special:Calendar.Header");
				return index;
			}

		}

		/// <summary>
		/// Creates an agenda tile that lists the calendar items grouped by day.
		/// </summary>
		/// <param name="options">Specifies the items to show.</param>
		public CalendarAgendaTile CreateAgendaTile(CalendarAgendaOptions options)
		{
			var infoArea = _services.GetInfoAreaService(options.InfoAreaId) as IDateTimeIntervalInfoArea;
			if (infoArea == null)
			{
				throw new ArgumentException("Options must contain a vaild interval Infoarea!");
			}
			// A negative row limit means the configured mobile maximum applies, defaulting to 5.
			// The options object is changed in place.
			if (options.MaxRows < 0)
			{
				options.MaxRows = _services.Get<IConfigurationSession>().Configuration.GetWebConfigValue("Search.MaxResultsMobile", 5);
			}

			var tile = new CalendarAgendaTile();
			var rows = BuildTilesQuery(options.ToCalendarTileOptions(), infoArea).Execute(_services);
			if (rows != null)
			{
				var items = ConvertRowsToGroupedItems(rows, infoArea, options);
				// The options are updated with the new skip count before being turned into the
				// more action, so that action loads the next page.
				options.SkipRows = items.SkippedRows;
				tile.Items = new RecordList
				{
					Items = items.Items,
					SelectAction = BusinessObjects.GetDefaultSelectAction(_services, options.InfoAreaId),
					MoreAction = items.MoreItemsExist ? options.ToAction() : null
				};
			}

			// Without items, show a single entry that allows creating a new one.
			if (tile.Items == null || tile.Items.Items == null || tile.Items.Items.Count == 0)
			{
				dynamic texts = Texts.For(_services);
				tile.Items = new RecordList
				{
					Items = new[]
					{
						new RecordListHeaderItem
						{
							Text = string.Format(texts.TXT_Calendar_3, FormatDate(options.Start)),
							Actions = new[] { GetNewActionItem(null, infoArea) }
						}
					},
					ShowFooter = false
				};
			}
			return tile;
		}

		SearchResult ConvertRowsToSearchResult(IResultSet results, CalendarAgendaOptions options)
		{
			var businessObjects = results.Rows.Select(row => row.FirstBusinessObjectOrDefault()).ToList();
			var opt = new Dictionary<string, SearchResultOptions>
			{
				{
					options.InfoAreaId, new SearchResultOptions
					{
						FieldGroupName = options.FieldGroupName,
						KeepLinefeeds = false
					}
				}
			};
			return _services.Get<ISearchService>().CreateResult(businessObjects.Select(bo => bo.Uid).ToList(), opt);
		}

		CalendarItemList<RecordListItem> ConvertRowsToGroupedItems(IQueryResultSet results, IDateTimeIntervalInfoArea infoArea, CalendarAgendaOptions options)
		{
			var businessObjects = results.Rows.Select(row => row.FirstBusinessObjectOrDefault()).ToList();
			var searchResult = ConvertRowsToSearchResult(results, options);
			var converter = _services.Get<ICrmBaseSession>().TypeConverter;
			var items = new List<RecordListItem>();
			DateTime? lastDate = null;
			DateTime today = DateTime.Today;
			DateTime tomorrow = today.AddDays(1);
			DateTime yesterday = today.AddDays(-1);
			dynamic texts = Texts.For(_services);
			var repId = _services.Get<ICrmBaseSession>().User.RepId;

			foreach (var businessObject in businessObjects)
			{
				DateTime start = infoArea.GetStart(businessObject);
				// A header starts each new day.
				if (!lastDate.HasValue || lastDate.Value.Date != start.Date)
				{
					// The start of the first item of a day is stored, and only its date part is
					// compared, so later items that day add no header.
					lastDate = start;
					string text = converter.ToString(start, TypeConverterDateStringType.Short);
					if (start.Date == today)
					{
						text += string.Format(CultureInfo.InvariantCulture, SpecialDateSuffixFormat, texts.TXT_Calendar_2);
					}
					else if (start.Date == tomorrow)
					{
						text += string.Format(CultureInfo.InvariantCulture, SpecialDateSuffixFormat, texts.TXT_Calendar_4);
					}
					else if (start.Date == yesterday)
					{
						text += string.Format(CultureInfo.InvariantCulture, SpecialDateSuffixFormat, texts.TXT_Calendar_5);
					}
					items.Add(new RecordListHeaderItem
					{
						Text = text,
						GroupId = start.ToString("d", CultureInfo.InvariantCulture),
						Actions = new[] { GetNewActionItem(GetWorkingTimes(repId, start).First().Start, infoArea) }
					});
				}
				// The header is built from the first item of each day. A matching record must
				// exist for every row, or First throws.
				items.Add(searchResult.Records.Items.First(i => i.Uid.Equals(businessObject.Uid)));
			}

			return new CalendarItemList<RecordListItem>
			{
				Items = items,
				SkippedRows = options.SkipRows + businessObjects.Count,
				MoreItemsExist = results.MoreRowsExist
			};
		}

		CalendarItemList<RecordListItem> ConvertRowsToItems(IQueryResultSet results, CalendarAgendaOptions options)
		{
			var businessObjects = results.Rows.Select(row => row.FirstBusinessObjectOrDefault()).ToList();
			var searchResult = ConvertRowsToSearchResult(results, options);
			return new CalendarItemList<RecordListItem>
			{
				Items = businessObjects.Select(bo => searchResult.Records.Items.First(i => i.Uid.Equals(bo.Uid))).ToList(),
				SkippedRows = options.SkipRows + businessObjects.Count,
				MoreItemsExist = results.MoreRowsExist
			};
		}

		string FormatDate(DateTime date)
		{
			return _services.Get<ICrmBaseSession>().TypeConverter.ToString(date, TypeConverterDateStringType.Short);
		}

		/// <summary>
		/// Creates calendar items depending on the given options.
		/// </summary>
		/// <param name="options">Specifies what items to create/</param>
		public CalendarItemList<CalendarItem> CreateItems(CalendarItemsOptions options)
		{
			var infoArea = _services.GetInfoAreaService(options.InfoAreaId) as IDateTimeIntervalInfoArea;
			if (infoArea == null)
			{
				throw new ArgumentException(string.Format(
					CultureInfo.InvariantCulture, "Failed to create calendar items! Info area {0} does not contain a date/time interval.", options.InfoAreaId));
			}
			var cmd = BuildTilesQuery(options, infoArea);
			var rows = cmd.Execute(_services);
			if (rows == null)
			{
				return null;
			}
			IList<CalendarItem> items = RowsToItems(rows.Rows, infoArea, options);
			return new CalendarItemList<CalendarItem>
			{
				Items = items, 
				SkippedRows = items.Count + options.SkipRows, 
				MoreItemsExist = rows.MoreRowsExist
			};
		}

		/// <summary>
		/// Tells if there are more items to fetch.
		/// </summary>
		/// <remarks>
		/// Checks the first, previous or next item, depending on the previous items field of the given options.
		/// <br/>
		/// Only a item existents is checked, so this method should not be executed to often.
		/// </remarks>
		/// <param name="options">Specifies from which item to search.</param>
		/// <returns>True if there are more items in the local store.</returns>
		public bool HasMoreItems(CalendarItemsOptions options)
		{
			var infoArea = _services.GetInfoAreaService(options.InfoAreaId) as IDateTimeIntervalInfoArea;
			if (infoArea == null)
			{
				throw new ArgumentException(string.Format(
					CultureInfo.InvariantCulture, "Failed to create calendar items! Info area {0} does not contain a date/time interval.", options.InfoAreaId));
			}
			// A copy is made so the caller's options keep their row limit. One row is enough to
			// tell whether any item exists.
			options = new CalendarItemsOptions(options)
			{
				MaxRows = 1
			};
			var cmd = BuildTilesQuery(options, infoArea);
			var rows = cmd.Execute(_services);
			// A row that was read, or a flag that more rows exist, both count as more items.
			return rows != null && (rows.MoreRowsExist || rows.Rows.Count > 0);
		}

		IList<CalendarItem> RowsToItems(IEnumerable<IResultSetRow> rows, IDateTimeIntervalInfoArea infoArea, CalendarItemsOptions options)
		{
			IEnumerable<CalendarItem> calendarItems = rows.Select(row => new CalendarItem
			{
				Date = infoArea.GetStart(row.FirstBusinessObjectOrDefault()),
				Uid = row.FirstBusinessObjectOrDefault().Uid
			});

			if (options.PreviousItems)
			{
				// Previous items are read newest first, so the list is reversed back into
				// ascending order for display.
				calendarItems = calendarItems.Reverse();
			}

			List<CalendarItem> itemsList = calendarItems.ToList();
			var opt = new Dictionary<string, SearchResultOptions>
			{
				{
					options.InfoAreaId, new SearchResultOptions
					{
						FieldGroupName = options.FieldGroupName, 
						KeepLinefeeds = false,
						KeepFirstStyle = options.KeepFirstStyle
					}
				}
			};

			var result = _services.Get<ISearchService>().CreateResult(itemsList.Select(item => item.Uid).ToList(), opt);
			
			// Search results fill in display fields on the calendar items. Items with no matching
			// record keep only a date and a uid.
			foreach (var recordItem in result.Records.Items)
			{
				var calendarItem = itemsList.FirstOrDefault(i => i.Uid.Equals(recordItem.Uid));
				//Every calendar item should be in result set
				if (calendarItem != null)
					ComplementCalendarItem(calendarItem, recordItem);
			}

			return itemsList;
		}


		static void ComplementCalendarItem(RecordListItem calendarItem, RecordListItem item)
		{
			calendarItem.Image = item.Image;
			calendarItem.Style = item.Style;
			calendarItem.Text = item.Text;
			calendarItem.TextSpans = item.TextSpans;
		}

		IQueryCommand BuildItemsQuery(CalendarItemsOptions options, IDateTimeIntervalInfoArea infoArea, bool readEndDates = false)
		{
			var command = new QueryCommand();

			command.Statement.From(options.InfoAreaId);
			command.Statement.Root.As("Items");
			command.SkipRows = options.SkipRows;
			command.MaxRows = options.MaxRows;

			// We only load data that is absolutely required for creating the list items.
			command.Statement.OutputFields.Add(command.Statement.Root.Alias, new List<int>
			{
				infoArea.FieldIds.StartDateFieldId, 
				infoArea.FieldIds.StartTimeFieldId
			});

			if (readEndDates)
			{
				command.Statement.OutputFields.Add(command.Statement.Root.Alias, new List<int>
				{
					infoArea.FieldIds.EndDateFieldId,
					infoArea.FieldIds.EndTimeFieldId
				});
			}

			var sort = options.PreviousItems ? SortOrder.Descending : SortOrder.Ascending;
			command.Statement.Root.OrderBy(infoArea.FieldIds.StartDateFieldId, sort);
			command.Statement.ThenBy(command.Statement.Root.Alias, infoArea.FieldIds.StartTimeFieldId, sort);

			//If we have a search filter, apply just that one
			if (!string.IsNullOrEmpty(options.FilterName))
			{
				QueryDefinition queryDefinition = _services.Get<IUnitFactory>().GetFilter(options.FilterName);
				IQueryCommand queryCommand = QueryDefinitionAdapter.ToQueryCommand(_services, queryDefinition);
				// A named filter replaces the filter of the root entirely, so the rep filter does
				// not apply then.
				command.Statement.Root.Filter = queryCommand.Statement.Root.Filter;
			}
			else //Otherwise the default filter is the RepFilter / former pinnwand filter
			{
				command.Statement.Root.Where(Filter.And(BuildRepFilter()));
			}

			return command;
		}

		IQueryCommand BuildTilesQuery(
			CalendarItemsOptions options, IDateTimeIntervalInfoArea infoArea)
		{
			var command = BuildItemsQuery(options, infoArea);
			IFilterNode dateFilter = BuildDateFilter(infoArea, options.Date, options.PreviousItems);

			// The date filter is combined with AND with any filter already set on the root.
			command.Statement.Root.Where(Filter.And(command.Statement.Root.Filter, dateFilter));

			return command;
		}

		IFilterNode BuildRepFilter()
		{
			var ses = _services.Get<ICrmBaseSession>();
			var repIdFilter = Filter.Equals(ContactFieldIds.RepID, ses.User.RepId.ToString(CultureInfo.InvariantCulture));
			// The participant field is matched with wildcards around the rep id, so items where
			// the rep is one of several participants are included.
			var participantIdFilter = Filter.Equals(ContactFieldIds.ParticipantID, "*" +
				ses.User.RepId.ToString(CultureInfo.InvariantCulture) + "*");
			return Filter.Or(repIdFilter, participantIdFilter);
		}

		static IFilterNode BuildDateFilter(IDateTimeIntervalInfoArea infoArea, DateTime? date, bool previousItems)
		{
			// Going forward, items starting at exactly the given time are included. Going
			// backward, they are excluded, so the two directions never return the same item.
			var dateFilterOperator = previousItems ? ComparisonOperator.Less : ComparisonOperator.Greater;
			var timeFilterOperator = previousItems ? ComparisonOperator.Less : ComparisonOperator.GreaterOrEqual;
			// Without a date, the placeholders for the current day and current time are used.
			object filterDate = date.HasValue ? (object) date.Value : "$curDay";
			object filterTime = date.HasValue ? (object)date.Value.TimeOfDay : "$curTimeMin";

			return Filter.Or(
				// Date is before/after the given date.
				Filter.Create(infoArea.FieldIds.StartDateFieldId, dateFilterOperator, Filter.Value(filterDate)),
				Filter.And(
					// Date is identical to the given date.
					Filter.Equals(infoArea.FieldIds.StartDateFieldId, Filter.Value(filterDate)),
					// Time is before/after the given date.
					Filter.Create(infoArea.FieldIds.StartTimeFieldId, timeFilterOperator, Filter.Value(filterTime))));
		}

		static IFilterNode BuildIntervalFilter(
			IDateTimeIntervalInfoArea infoArea, DateTime start, DateTime end)
		{
			var dateTimeInterval = new DateTimeInterval
			{
				Start = start,
				End = end
			};
			var aux = new[] { dateTimeInterval }
				.BuildTimeFilter(infoArea.FieldIds, TimeSpan.Zero, true);
			return Filter.Or(aux);
		}

		/// <summary>
		///  Creates a month tile, used for rendering the month view.
		/// </summary>
		/// <param name="options">Specifies the month, member and tile/infoarea.</param>
		public CalendarMonthTile CreateMonthTile(CalendarMonthOptions options)
		{
			var infoArea = _services.GetInfoAreaService(options.InfoAreaId) as IDateTimeIntervalInfoArea;
			if (infoArea == null)
			{
				throw new ArgumentException("Options must contain a valid interval info area id!");
			}

			CalendarMonthTile tile = new CalendarMonthTile
			{
				Day = CreateDayTile(options.ToCalendarDayOptions()),
				Title = CreateMonthTitle(options),
				NextAction = new CalendarMonthOptions(options, options.Date.AddMonths(+1)).ToAction(),
				PreviousAction = new CalendarMonthOptions(options, options.Date.AddMonths(-1)).ToAction(),
				GridTitles = CreateGridTitles().ToArray(),
				Grid = CreateGrid(options, infoArea)
			};

			ActionItem freeTimeItemAction = null;
			foreach (var day in tile.Grid.SelectMany(row => row))
			{
				// Only a selected day that is not today takes the action of the first free-time
				// entry of the day tile. The day tile is searched at most once.
				if (!day.IsSelected || day.IsToday) 
					continue;
				freeTimeItemAction = freeTimeItemAction ?? GetFirstFreeTimeItemAction(tile.Day);
				// A fallback with no action leaves the day's own new-item action in place.
				if (freeTimeItemAction.Action != null)
				{
					day.Action = freeTimeItemAction;
				}
			}

			return tile;
		}

		/// <summary>
		/// Reads the dates of existing calendar items. Will only look for dates in the given interval.
		/// </summary>
		/// <param name="options">Options for reading the items.</param>
		/// <param name="infoArea">The info area that contains the items.</param>
		/// <param name="monthStart">The first day that may be searched.</param>
		/// <param name="monthEnd">The last day that may be searched.</param>
		ISet<DateTime> GetDaysWithItems(CalendarMonthOptions options, IDateTimeIntervalInfoArea infoArea,
			DateTime monthStart, DateTime monthEnd)
		{
			var tileOptions = options.ToCalendarTileOptions(monthStart);
			var cmd = BuildItemsQuery(tileOptions, infoArea, readEndDates: true);
			IFilterNode monthFilter = BuildIntervalFilter(infoArea, monthStart, monthEnd);

			cmd.Statement.Root.Where(Filter.And(cmd.Statement.Root.Filter, monthFilter));

			IQueryResultSet rows = cmd.Execute(_services);

			var days = new HashSet<DateTime>();
			foreach (IResultSetRow row in rows.Rows)
			{
				var item = row.FirstBusinessObjectOrDefault();
				DateTime start = infoArea.GetStart(item);
				DateTime end = infoArea.GetEnd(item);
				DateTime startDate = start.StripTime();
				DateTime endDate = end.StripTime();
				days.Add(startDate);
				// Whole days strictly between start and end are marked. The end day is handled
				// below, so an item ending exactly at midnight does not mark the following day.
				for (DateTime day = startDate.AddDays(+1); day < endDate; day = day.AddDays(+1))
				{
					days.Add(day);
				}
				// Only if however there's at least something on this day, the day will be highlighted.
				if (end.TimeOfDay != TimeSpan.Zero)
				{
					days.Add(endDate);
				}
			}
			return days;
		}

		IEnumerable<string> CreateGridTitles()
		{
			var texts = Texts.For(_services);
			for (int i = 0; i < 7; i++)
			{
				// Titles run from index 1 to 6, then 0. This matches the Monday-first rows if the
				// texts count weekdays from Sunday as 0.
				yield return (string) texts["TXT_names_of_weekdays_core_" + (i + 1) % 7];
			}
		}

		IList<IList<CalendarMonthDay>> CreateGrid(CalendarMonthOptions options, IDateTimeIntervalInfoArea infoArea)
		{
			// The grid runs for 42 days (six weeks) from the week start on or before the day
			// before the first of the month. The same range bounds the query for busy days.
			var monthStart = GetExtendedStartOfMonth(options.Date);
			var monthEnd = monthStart.AddDays(42);
			var daysWithItems = GetDaysWithItems(options, infoArea, monthStart, monthEnd);

			DateTime start = monthStart;
			DateTime selectedDate = options.Date.StripTime();
			DateTime today = DateTime.Today.StripTime();

			var repId = _services.Get<ICrmBaseSession>().User.RepId;

			var rows = new List<IList<CalendarMonthDay>>();
			for (DateTime day = start; day < monthEnd; day = day.AddDays(1))
			{
				// A new row starts on each Monday. The first grid day must be a Monday, or
				// rows.Last() would have no row to return.
				if (day.DayOfWeek == DayOfWeek.Monday)
				{
					rows.Add(new List<CalendarMonthDay>());
				}
				var row = rows.Last();
				var tempDay = new CalendarMonthDay
				{
					Text = day.Day.ToString(CultureInfo.InvariantCulture),
					IsToday = day == today,
					IsSelected = day == selectedDate,
					IsOtherMonth = day.Month != selectedDate.Month,
					HasItems = daysWithItems.Contains(day),
					Action = day != selectedDate
						// Select this day in the month view
						? new ActionItem{Action = new CalendarMonthOptions(options, day).ToAction()}
						// The selected day creates a new item, starting at the first working time unless it is today.
						: GetNewActionItem((day != today)
							? GetWorkingTimes(repId, day).First().Start
							: new DateTime?(), infoArea)
				};
				row.Add(tempDay);
			}
			return rows;
		}

		string CreateMonthTitle(CalendarMonthOptions options)
		{
			dynamic texts = Texts.For(_services);
			return string.Format(
				texts.TXT_Calendar_7,
				texts["TXT_names_of_months_core_" + (options.Date.Month - 1)],
				options.Date.Year);
		}

		static DateTime GetExtendedStartOfMonth(DateTime date) 
		{
			date = date.StripTime().GetMonthStart();
			// Offset to secure that the first day is in the calendar.
			date = date.AddDays(-1);
			return date.GetWeekStart();
		}

		/// <summary>
		///  Creates a calendar tile. This tile displays all calendar items for one day, reachable via 2 arrows. Further
		///  more you can go to the month view via a header button.
		/// </summary>
		/// <param name="options">The options for the calendar items you want to render.</param>
		public CalendarTile CreateTile(CalendarItemsOptions options)
		{
			CalendarItemList<CalendarItem> items = CreateItems(options);

			var previousItems = options.PreviousItems;
			var tile = new CalendarTile
			{
				Items = items.Items,
				PreviousItems = previousItems,
				Date = options.Date,
				SelectItemAction = BusinessObjects.GetDefaultSelectAction(_services, options.InfoAreaId),
				CalendarAction = new CalendarOptions().ToAction()
			};

			//Set arrow actions
			if (!previousItems && options.SkipRows == 0)
			{
				// Show the left arrow only if there are previous items.
				if (HasMoreItems(new CalendarItemsOptions(options)
				{
					PreviousItems = true
				}))
				{
					tile.LeftAction = new CalendarItemsOptions(options)
					{
						PreviousItems = true,
						SkipRows = 0
					}.ToAction();
				}

				if (items.MoreItemsExist)
				{
					tile.RightAction = new CalendarItemsOptions(options)
					{
						PreviousItems = false,
						SkipRows = items.SkippedRows
					}.ToAction();
				}
			}
			else
			{
				if (previousItems && items.MoreItemsExist)
				{
					tile.LeftAction = new CalendarItemsOptions(options)
					{
						PreviousItems = true,
						SkipRows = items.SkippedRows
					}.ToAction();
				}
				if (!previousItems && items.MoreItemsExist)
				{
					tile.RightAction = new CalendarItemsOptions(options)
					{
						PreviousItems = false,
						SkipRows = items.SkippedRows
					}.ToAction();
				}
			}
			

			return tile;
		}


		/// <summary>
		///  Creates a day tile for the picked day with the title set in the Texts file.
		/// </summary>
		/// <param name="options">The options containing the picked day as a date.</param>
		public CalendarDayTile CreateDayTile(CalendarDayOptions options)
		{
			dynamic texts = Texts.For(_services);
			var infoArea = _services.GetInfoAreaService(options.InfoAreaId) as IDateTimeIntervalInfoArea;
			if (infoArea == null)
			{
				throw new ArgumentException("Options must contain a valid interval info area id!");
			}
			var tile = new CalendarDayTile
			{
				Title = texts.TXT_Calendar_6
			};

			var day = options.Date.Date;

			// Select all items in the given day.
			var cmd = BuildItemsQuery(options.ToCalendarTileOptions(), infoArea, readEndDates: true);
			// Selects items that overlap the span from midnight to the next midnight, including
			// items that began on an earlier day.
			IFilterNode daysFilter = BuildIntervalFilter(infoArea, day, day.AddDays(1));
			cmd.Statement.Root.Where(Filter.And(cmd.Statement.Root.Filter, daysFilter));

			var rows = cmd.Execute(_services);

			// Reuse the logic for the tiles.
			var days = ConvertRowsToItems(rows, options.ToCalendarAgendaOptions());

			var startDate = options.Date.Date;
			var endDate = startDate.AddDays(1);
			var lastEnd = startDate;
			var allDayItems = new List<RecordListItem>();
			var dayItems = new List<RecordListItem>();
			var session = _services.Get<ICrmBaseSession>();
			var freeTimeIntervals = GetWorkingTimes(session.User.RepId, day).ToList();
			var converter = session.TypeConverter;
			TimeSpan minFreeTime = TimeSpan.FromHours(_services.Get<IConfigurationSession>().Configuration.GetWebConfigValue("CalendarFreeTimeSlotMinimumHours", 0.5));

			foreach (RecordListItem item in days.Items) 
			{
				// Start and end come from the business object of the query rows, because the list
				// items carry no dates.
				IBusinessObject bo = rows.BusinessObjects[item.Uid];
				DateTime itemStart = infoArea.GetStart(bo);
				DateTime itemEnd = infoArea.GetEnd(bo);
				if (IsAllDay(itemStart, itemEnd))
				{
					allDayItems.Add(item);
				}
				else
				{
					// Free time is only looked for in gaps between the end of the latest item so
					// far and the next start. Overlapping or nested items therefore never open a
					// gap.
					if (itemStart > lastEnd)
					{
						foreach (var freeTimeInterval in Intersect(lastEnd, itemStart, freeTimeIntervals))
						{
							// Gaps shorter than the configured minimum are skipped. It defaults to
							// 0.5 hours, so a 20 minute gap shows no free-time entry.
							if (freeTimeInterval.End - freeTimeInterval.Start >= minFreeTime)
								dayItems.Add(CreateFreeTimeItem(texts, infoArea, converter, freeTimeInterval));
						}
					}
					dayItems.Add(item);
					// The latest end is kept, not the end of the current item, so a short item
					// inside a long one does not shrink the busy range.
					lastEnd = lastEnd < itemEnd ? itemEnd : lastEnd;
				}
			}
			// When more rows exist than were read, the end of the day is unknown, so no free time
			// is added after the last item.
			if (!rows.MoreRowsExist)
			{
				// Fill in free time after the last item as well, but only if all elements in the range have been read.
				if (lastEnd < endDate)
				{
					foreach (var freeTimeInterval in Intersect(lastEnd, endDate, freeTimeIntervals))
					{
						if (freeTimeInterval.End - freeTimeInterval.Start >= minFreeTime)
							dayItems.Add(CreateFreeTimeItem(texts, infoArea, converter, freeTimeInterval));
					}
				}
			}


			tile.AllDayItems = new RecordList
			{
				Items = allDayItems,
				SelectAction = BusinessObjects.GetDefaultSelectAction(_services, options.InfoAreaId),
				ShowFooter = false
			
			};
				
			tile.DayItems = new RecordList
			{
				Items = dayItems,
				SelectAction = BusinessObjects.GetDefaultSelectAction(_services, options.InfoAreaId),
				ShowFooter = false
			};

			return tile;
		}

		static RecordListHeaderItem CreateFreeTimeItem(dynamic texts, IDateTimeIntervalInfoArea infoArea, ITypeConverter converter, DateTimeInterval interval)
		{
			var start = interval.Start.TimeOfDay;
			var end = interval.End.TimeOfDay;
			var item = new RecordListHeaderItem
			{
				Text = string.Format(
					CultureInfo.InvariantCulture, 
					texts.TXT_Calendar_8, 
					converter.ToString(start, TypeConverterTimeStringType.Short), 
					converter.ToString(end, TypeConverterTimeStringType.Short))
			};

			item.Actions = new[]{GetNewActionItem(interval.Start, infoArea)};
			return item;
		}

		static ActionItem GetFirstFreeTimeItemAction(CalendarDayTile tile)
		{
			var firstFreeTimeItem = tile.DayItems.Items.FirstOrDefault(i => i is RecordListHeaderItem);
			var freeTimeItemAction = 
				(firstFreeTimeItem != null ? ((RecordListHeaderItem)firstFreeTimeItem).Actions.FirstOrDefault() : null) 
				?? new ActionItem();
			return freeTimeItemAction;
		}

		/// <summary>
		/// Checks if a calendar item is an "complete day" item.
		/// </summary>
		/// <param name="start">The item's start date.</param>
		/// <param name="end">The item's end date.</param>
		static bool IsAllDay(DateTime start, DateTime end)
		{
			DateTime startDate = start.Date;
			DateTime endDate = end.Date;
			// An item that starts during a day and ends at midnight of the next day does not count as all-day.
			double days = (endDate.Subtract(startDate)).TotalDays;
			// An item from 14:00 to midnight of the next day spans one calendar day but does not
			// count as all-day. An item from midnight to midnight does count, and so does any item
			// that reaches into a later day.
			if (days == 1 && endDate == end && startDate != start)
			{
				days = 0;
			}
			return days > 0;
		}

		IEnumerable<DateTimeInterval> GetWorkingTimes(int repId, DateTime date)
	    {
			// Intervals are built from midnight of the given day, so any time part of the argument
			// is dropped first.
			date = date.Date;
	    	var config = _services.Get<IConfigurationSession>();
			double firstWorkingHour = config.Configuration.GetWebConfigValue("CalendarFirstWorkingHour", 8.0);
			double numberOfWorkingHours = config.Configuration.GetWebConfigValue("CalendarNumberOfWorkingHours", 10.0);
			var start = date.AddHours(firstWorkingHour);
			var end = date.AddHours(firstWorkingHour + numberOfWorkingHours);
			var repsService = _services.Get<update.Crm.Contracts.Services.IRepsService>();
			var repWorkingTimes = repsService.GetWorkingTimes(repId);
			if (repWorkingTimes != null && repWorkingTimes.Days != null)
			{
				// Each weekday yields two intervals, a morning and an afternoon one, from the
				// rep's stored working times. The configured window (default 8.0 plus 10.0 hours,
				// so 08:00 to 18:00) is passed along with them; the result of that check is used
				// as returned.
				var workingDay = repsService.ValidateWorkingTimes(repWorkingTimes.Days[date.DayOfWeek], start.TimeOfDay, end.TimeOfDay);
				yield return new DateTimeInterval {Start = date.Add(workingDay.FromAm), End = date.Add(workingDay.ToAm)};
				yield return new DateTimeInterval {Start = date.Add(workingDay.FromPm), End = date.Add(workingDay.ToPm)};
			}
			else
			{
				// Without stored working times the day has one interval from the configured first
				// hour over the configured number of hours. With the defaults, a day yields 08:00
				// to 18:00.
				yield return new DateTimeInterval {Start = start, End = end};
			}
	    }

		static IEnumerable<DateTimeInterval> Intersect(DateTime start, DateTime end, IEnumerable<DateTimeInterval> collection)
		{
			foreach (DateTimeInterval interval in collection)
			{
				// Only intervals that overlap the open range keep a part, and that part is clipped
				// to both ends. For example, 10:00 to 15:00 against 08:00 to 12:00 and 13:00 to
				// 17:00 yields 10:00 to 12:00 and 13:00 to 15:00. Intervals that only touch the
				// range are skipped.
				if (end > interval.Start && start < interval.End)
				{
					yield return new DateTimeInterval
					{
						Start = start > interval.Start ? start : interval.Start,
						End = end < interval.End ? end : interval.End
					};
				}
			}
		}
	}
}
