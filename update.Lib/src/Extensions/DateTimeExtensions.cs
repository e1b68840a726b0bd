/*
 * Calendar helpers on DateTime: month, year, quarter and week boundaries, a Monday-based week
 * number, time trimming and age in whole years. Methods that build a new DateTime from year, month
 * and day return midnight, while those using AddDays keep the original time of day.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts;

namespace update.Lib.Extensions
{
	public static class DateTimeExtensions
	{
		public static DateTime LastDayOfMonth(this DateTime date)
		{
			return date.DayOfMonth(DateTime.DaysInMonth(date.Year, date.Month));
		}
		public static DateTime FirstDayOfMonth(this DateTime date)
		{
			return date.DayOfMonth(1);
		}
		public static DateTime DayOfMonth(this DateTime date, int day)
		{
			return new DateTime(date.Year, date.Month, day);
		}

		public static DateTime LastMonday(this DateTime startDate)
		{
			return startDate.LastDayOfWeek(DayOfWeek.Monday);
		}
		/// <summary>
		/// Walks back one day at a time until the weekday matches, so a date already on that
		/// weekday comes back unchanged and at most six steps are taken.
		/// </summary>
		public static DateTime LastDayOfWeek(this DateTime startDate, DayOfWeek dayOfWeek)
		{
			while (dayOfWeek != startDate.DayOfWeek)
			{
				startDate = startDate.AddDays(-1);
			}
			return startDate;
		}
		public static DateTime FirstDayOfYear(this DateTime date)
		{
			return new DateTime(date.Year, 1, 1);
		}
		public static DateTime LastDayOfYear(this DateTime date)
		{
			return new DateTime(date.Year, 12, 31);
		}
		public static int GetQuarter(this DateTime dateTime)
		{
			// Months 1–3 give 1, months 4–6 give 2, and so on; May is (5 - 1) / 3 + 1 = 2.
			return (dateTime.Month - 1) / 3 + 1;
		}
		public static DateTime GetYearStart(this DateTime dateTime)
		{
			return new DateTime(dateTime.Year, 1, 1);
		}
		public static DateTime GetQuarterStart(this DateTime dateTime)
		{
			// Quarter 2 gives month (2 - 1) * 3 + 1 = 4, the first of April.
			return new DateTime(dateTime.Year, (dateTime.GetQuarter() - 1) * 3 + 1, 1);
		}
		public static DateTime GetMonthStart(this DateTime dateTime)
		{
			return dateTime.AddDays(1 - dateTime.Day);
		}
		public static DateTime GetWeekStart(this DateTime dateTime)
		{
			// Returns the Monday on or before the date: Sunday (0) moves (7 - 0) % 7 - 6 = -6
			// days, Monday moves 0 days and Saturday moves -5.
			return dateTime.AddDays((7 - (int)dateTime.DayOfWeek) % 7 - 6);
		}

		[SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId = "quarter-1", Justification = "We actually check for overflows but with optimization FxCop fails realize it!")]
		public static DateTimeInterval ToQuarterInterval(this DateTime dateTime, int quarter)
		{
			if (quarter == Int32.MinValue)
			{
				throw new ArgumentOutOfRangeException("quarter", "quarter must be greater than Int32.MinValue");
			}
			// Quarter 3 starts in month 1 + 3 * 2 = 7 and ends the day before three months later,
			// the last day of September. A quarter that gives a month outside 1–12 makes the
			// DateTime constructor throw.
			var start = new DateTime(dateTime.Year, 1 + (3 * (quarter - 1)), 1);
			return new DateTimeInterval { Start = start, End = start.AddMonths(3).AddDays(-1) };
		}

		public static int GetWeekNumber(this DateTime dateTime)
		{
			bool includesYearChange = false;

			// Details: http://stackoverflow.com/questions/11154673/get-the-correct-week-number-of-a-given-date#11155102

			int daysInYear = dateTime.DayOfYear;
			int weekDayOfStart = (int)(new DateTime(dateTime.Year, 1, 1)).DayOfWeek; // sun=0, sat=6
			int weekDayOfEnd = (int)(new DateTime(dateTime.Year, 12, 31)).DayOfWeek; // sun=0, sat=6
			if (weekDayOfStart == 0)
			{
				weekDayOfStart = 7;
			}
			if (weekDayOfEnd == 0)
			{
				weekDayOfEnd = 7;
			}

			// Counts the days from January 1 through the first Sunday, using Monday = 1 and Sunday
			// = 7 after the renumbering above; a Friday start gives 3.
			int daysInFirstWeek = 8 - (weekDayOfStart);

			// Only years that start or end on a Thursday are allowed a week 53 by the check below.
			if ((weekDayOfStart == 4 || weekDayOfEnd == 4))
			{
				includesYearChange = true;
			}

			var weekNumber = (int)Math.Ceiling(((daysInYear - daysInFirstWeek) / 7.0));
			// The partial first week counts as week 1 only when it holds four or more days. With a
			// Friday start, January 1 gives Ceiling((1 - 3) / 7.0) = 0 and is not incremented.
			if (daysInFirstWeek >= 4)
			{
				weekNumber++;
			}

			if (weekNumber > 52 && includesYearChange == false)
			{
				weekNumber = 1;
			}
			// Week 0 means the date belongs to the previous year's last week, which is found by
			// numbering that year's December 31. That call cannot return 0 again, so the recursion
			// stops.
			if (weekNumber == 0)
			{
				weekNumber = GetWeekNumber(new DateTime(dateTime.Year - 1, 12, 31));
			}

			return weekNumber;
		}

		public static DateTime StripTime(this DateTime dateTime)
		{
			return dateTime.Date;
		}
		public static DateTime SetTime(this DateTime dateTime, TimeSpan time)
		{
			return dateTime.Date + time;
		}
		public static DateTime StripSeconds(this DateTime dateTime)
		{
			return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0, dateTime.Kind);
		}
		public static DateTime StripMillis(this DateTime dateTime)
		{
			return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Kind);
		}

		public static int Age(this DateTime dateOfBirth)
		{
			// Save today's date.
			DateTime today = DateTime.Today;

			// Calculate the age.
			int age = today.Year - dateOfBirth.Year;

			// Subtract a year if the birthday has not been reached yet this year
			if (dateOfBirth > today.AddYears(-age)) age--;

			return age;
		}
	}
}
