/*
 * Groups a list of action items under one style name.
 */
using System.Collections.Generic;

namespace update.Mobile.Models
{
    public class QuickActions
    {
		public string Style { get; set; }
		public IList<ActionItem> Items { get; set; }
    }
}
