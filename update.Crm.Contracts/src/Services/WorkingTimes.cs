/*
 * Holds a morning and an afternoon time range that are set once in the constructor and fixed
 * afterwards by private setters.
 */
using System;
using System.Globalization;

namespace update.Crm.Contracts.Services
{
	/// <summary>Immutable working times data structure</summary>
	public class WorkingTimes
	{
		public WorkingTimes(TimeSpan fromAm, TimeSpan toAm, TimeSpan fromPm, TimeSpan toPm)
		{
			FromAm = fromAm;
			ToAm = toAm;
			FromPm = fromPm;
			ToPm = toPm;
		}

		public TimeSpan FromAm { get; private set; }

		public TimeSpan ToAm { get; private set; }

		public TimeSpan FromPm { get; private set; }

		public TimeSpan ToPm { get; private set; }

		public override string ToString()
		{
			// A half day counts as set when either of its bounds is nonzero.
			bool isAm = FromAm != TimeSpan.Zero || ToAm != TimeSpan.Zero;
			bool isPm = FromPm != TimeSpan.Zero || ToPm != TimeSpan.Zero;

			// The placeholder is returned only when all four spans are zero.
			if (!isAm && !isPm)
			{
				return "[no working hours]";
			}

			// Otherwise all four spans are printed even if one half is zero, for example
			// 08:00:00-12:00:00 00:00:00-00:00:00.
			return string.Format(CultureInfo.CurrentCulture, "{0}-{1} {2}-{3}",
			                     FromAm, ToAm, FromPm, ToPm);
		}
	}
}
