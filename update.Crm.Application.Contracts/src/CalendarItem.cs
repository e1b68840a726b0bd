/*
 * Data holder for one calendar entry: the rep it belongs to, its provider and record identifiers,
 * captions, start and end times, and integer-coded type, status and purpose. It has no behaviour,
 * so nothing here checks that End follows Start.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace update.Crm.Contracts
{
	public class CalendarItem
	{
		public int RepId { get; set; }
		public string Participants { get; set; }

		public string ProviderId { get; set; }
		public string Id { get; set; }
		public RecordUid Uid { get; set; }

		public string Caption { get; set; }
		public string[] AdditionalCaptions { get; set; }

		public DateTime Start { get; set; }

		public DateTime End { get; set; }

		[SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", Justification = @"The name Type is perfect in this situation")]
		public int Type { get; set; }

		public int Status { get; set; }

		public string PredecessorId { get; set; }

		public bool IsRecurring { get; set; }

		public bool IsPrivate { get; set; }

		public int Purpose { get; set; }
	}
}
