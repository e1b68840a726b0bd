/*
 * Result of building a timeline view: its items, date bounds, a more-rows flag and the timeline
 * configuration.
 */
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Views
{
	public class TimelineView
	{
		public TimelineView()
		{
			// Items starts as an empty list, so callers can add to it without a null check.
			Items = new List<TimelineViewItem>();
		}


		public IList<TimelineViewItem> Items { get; set; }

		public DateTimeInterval Bounds { get; set; }

		public bool MoreRowsExist { get; set; }

		public Timeline Timeline { get; set; }
	}
}
