/*
 * Settings for building a timeline over a date range, with paging through MaxRows and SkipRows.
 */
using update.Lib.Contracts;

namespace update.Crm.Contracts.Views
{
	public class BuildTimelineViewOptions
	{
		public BuildTimelineViewOptions()
		{
			// MaxRows starts at -1 rather than 0, so an untouched options object differs from an
			// explicit zero.
			MaxRows = -1;
		}


		public string TimelineName { get; set; }

		public DateTimeInterval Range { get; set; }

		public LinkRecordUid Link { get; set; }

		public bool IncludeBounds { get; set; }

		public bool IncludeConfiguration { get; set; }

		public int MaxRows { get; set; }

		public int SkipRows { get; set; }

		public QueryAssociationMode AssociationMode { get; set; }
	}
}
