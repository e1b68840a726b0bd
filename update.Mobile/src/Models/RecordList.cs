/*
 * Holds record items, actions for selecting one and for loading more, and an optional footer flag.
 */
using System.Collections.Generic;

namespace update.Mobile.Models
{
	public class RecordList
	{
		public IList<RecordListItem> Items { get; set; }
		public UrlAction SelectAction { get; set; }
		public UrlAction MoreAction { get; set; }
		public bool? ShowFooter { get; set; }
	}
}
