/*
 * Yields the four field IDs of a date-time interval as a sequence, in the order start date, start
 * time, end date, end time.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.InfoAreaServices
{
	public static class DateTimeIntervalFieldIdsExtensions
	{
		/// <summary>
		/// Enumerates all fields of an interval.
		/// </summary>
		public static IEnumerable<int> Items(this DateTimeIntervalFieldIds intervalFieldIds)
		{
			yield return intervalFieldIds.StartDateFieldId;
			yield return intervalFieldIds.StartTimeFieldId;
			yield return intervalFieldIds.EndDateFieldId;
			yield return intervalFieldIds.EndTimeFieldId;
		}
	}
}
