/*
 * Writes a rep's working times as a 'workingTime' element holding a 'weekDays' array of seven
 * entries, Sunday first. Each entry has morning and afternoon from/to times that the type
 * converter formats as local time strings. An optional transformation rewrites each day's times
 * before formatting.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Lib;
using update.Lib.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Extensions
{
	internal static class RepWorkingTimesExtensions
	{
		/// <summary>
		/// Array position becomes the written 'weekDay' number, so Sunday is 0 and Saturday is 6.
		/// </summary>
		private static readonly DayOfWeek[] _weekdays = new DayOfWeek[] { DayOfWeek.Sunday, DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday };

		public static void Feed(this RepWorkingTimes workingTimes, IChannelWriter writer, ITypeConverter converter, Func<WorkingTimes, WorkingTimes> transformation = null)
		{
			writer.WriteElementStart("workingTime");
			writer.Write("repId", workingTimes.RepId);
			if (workingTimes.Days != null)
			{
				writer.WriteArrayStart("weekDays");
				for (int i = 0; i < _weekdays.Length; i++)
				{
					// Each of the seven weekdays is looked up in Days, so Days needs an entry for
					// every one of them.
					var days = workingTimes.Days[_weekdays[i]];
					if (transformation != null)
						days = transformation(days);
					writer.WriteElementStart("weekDay");
					writer.Write("weekDay", i);
					writer.WriteIfNotEmpty("fromAm", converter.ToString(days.FromAm, TypeConverterTimeStringType.LocalTime));
					writer.WriteIfNotEmpty("toAm", converter.ToString(days.ToAm, TypeConverterTimeStringType.LocalTime));
					writer.WriteIfNotEmpty("fromPm", converter.ToString(days.FromPm, TypeConverterTimeStringType.LocalTime));
					writer.WriteIfNotEmpty("toPm", converter.ToString(days.ToPm, TypeConverterTimeStringType.LocalTime));
					writer.WriteElementEnd();
				}
				writer.WriteArrayEnd();
			}
			writer.WriteElementEnd();
		}
	}
}
