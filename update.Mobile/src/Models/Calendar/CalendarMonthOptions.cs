using System;
using System.Collections.Generic;

namespace update.Mobile.Models.Calendar
{
	using update.Mobile.Extensions;

	/// <summary>
	/// Options used to create month calendar for a calendar view.
	/// </summary>
	public class CalendarMonthOptions
	{
		#region Private fields

		private const string DefaultInfoAreaId = "MA";

		#endregion

		#region Constructors

		/// <summary>
		/// Create the container.
		/// </summary>
		public CalendarMonthOptions()
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="options">The options to copy.</param>
		public CalendarMonthOptions(CalendarMonthOptions options)
		{
			// Copies references only; the target shares the source's strings and date value, so
			// nothing is deep-copied.
			Date = options.Date;
			FieldGroupName = options.FieldGroupName;
			Filter = options.Filter;
			InfoAreaId = options.InfoAreaId;
		}

		/// <summary>
		/// Copy constructor with a new date.
		/// </summary>
		/// <param name="options">The options to copy.</param>
		/// <param name="newDate">The new date.</param>
		public CalendarMonthOptions(CalendarMonthOptions options, DateTime newDate)
			: this(options)
		{
			// Chained after the copy constructor, so only the date differs from the source
			// options.
			Date = newDate;
		}

		/// <summary>
		/// Create based on an <see cref="UrlAction"/>.
		/// </summary>
		/// <param name="action">The action whose arguments provide data for the month calendar.</param>
		public CalendarMonthOptions(UrlAction action)
			: this()
		{
			// Missing arguments fall back to defaults inside Apply, so a bare action still yields
			// usable options.
			Apply(action);
		}

		#endregion

		/// <summary>
		/// Applies the values from an existing <see cref="UrlAction"/>.
		/// </summary>
		/// <param name="action">The action to use.</param>
		/// <returns>These options.</returns>
		public CalendarMonthOptions Apply(UrlAction action)
		{
			// Absent info area falls back to "MA"; the other string arguments fall back to null.
			InfoAreaId = action.Arguments.GetValueOrDefault("infoAreaId", DefaultInfoAreaId);
			FieldGroupName = action.Arguments.GetValueOrDefault<string>("fieldGroupName", null);
			DateTime date;
			// An absent, empty or unparsable date becomes today, so Date is never left at
			// DateTime.MinValue.
			if (!DateTime.TryParse(action.Arguments.GetValueOrDefault("date", string.Empty), out date))
				date = DateTime.Today;
			Date = date;
			Filter = action.Arguments.GetValueOrDefault<string>("filter", null);
			return this;
		}

		/// <summary>
		/// Date.
		/// </summary>
		public DateTime Date { get; set; }

		/// <summary>
		/// InfoArea.
		/// </summary>
		public string InfoAreaId { get; set; }

		/// <summary>
		/// Field group name.
		/// </summary>
		public string FieldGroupName { get; set; }

		/// <summary>
		/// Filter.
		/// </summary>
		public string Filter { get; set; }

		/// <summary>
		/// Factory for <see cref="CalendarItemsOptions"/> for this definition.
		/// </summary>
		/// <returns>A valid <see cref="CalendarItemsOptions"/>.</returns>
		public CalendarItemsOptions ToCalendarTileOptions(DateTime? date = null)
		{
			// MaxRows -1 and SkipRows 0 request the tiles from the first row with no row limit; an
			// explicit date overrides the stored one without changing it.
			return new CalendarItemsOptions
			{
				MaxRows = -1,
				Date = date ?? Date,
				InfoAreaId = InfoAreaId,
				FieldGroupName = FieldGroupName,
				FilterName = Filter,
				PreviousItems = false,
				SkipRows = 0,
				KeepFirstStyle = false
			};
		}

		/// <summary>
		/// Factory for <see cref="CalendarDayOptions"/> for this definition.
		/// </summary>
		/// <returns>A valid <see cref="CalendarDayOptions"/>.</returns>
		public CalendarDayOptions ToCalendarDayOptions()
		{
			return new CalendarDayOptions
			{
				Date = Date,
				InfoAreaId = InfoAreaId,
				FieldGroupName = FieldGroupName,
				Filter = Filter,
			};
		}

		/// <summary>
		/// Factory for <see cref="CalendarAgendaOptions"/> for this definition.
		/// </summary>
		/// <returns>A valid <see cref="CalendarAgendaOptions"/>.</returns>
		public CalendarAgendaOptions ToCalendarAgendaOptions()
		{
			return new CalendarAgendaOptions
			{
				SkipRows = 0,
				Start = Date,
				InfoAreaId = InfoAreaId,
				FieldGroupName = FieldGroupName,
				Filter = Filter
			};
		}

		/// <summary>
		/// Factory for a <see cref="UrlAction"/>.
		/// </summary>
		/// <param name="href">An optional href for the url.</param>
		/// <returns>A valid <see cref="UrlAction"/>.</returns>
		public UrlAction ToAction(string href = null)
		{
			// Without an href the action points at the month view.
			var action = new UrlAction
			{
				Url = href ?? "calendar/monthView"
			};
			BuildActionArguments(action.Arguments);
			return action;
		}

		private void BuildActionArguments(IList<UrlActionArgument> arguments)
		{
			// The date is always written as "yyyy-MM-dd", e.g. 2024-03-05, which Apply parses
			// back; the time of day is dropped.
			arguments.Add("date", Date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
			// Empty values are left out so Apply reverts them to defaults; an empty info area
			// therefore comes back as "MA".
			arguments.AddIfNotNullOrEmpty("infoAreaId", InfoAreaId);
			arguments.AddIfNotNullOrEmpty("fieldGroupName", FieldGroupName);
			arguments.AddIfNotNullOrEmpty("filter", Filter);
		}
	}
}
