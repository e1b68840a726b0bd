/*
 * Holds rep items together with a select action and a more action.
 */
using System.Collections.Generic;

namespace update.Mobile.Models.Reps
{
	public class RepList
	{
		public IList<RepListItem> Items { get; set; }
		public UrlAction SelectAction { get; set; }
		public UrlAction MoreAction { get; set; }
	}
}
