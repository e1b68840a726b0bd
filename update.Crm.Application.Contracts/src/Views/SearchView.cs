/*
 * Result of building a search view: the search-and-list configuration, names of related
 * configurations, the applied default values and the link record.
 */
using System.Collections.Generic;
using update.Configuration.Contracts;

namespace update.Crm.Contracts.Views
{
	public class SearchView
	{
		public SearchAndList SearchAndList { get; set; }

		public string ResultHeaderName { get; set; }

		public string MultiSelectMenuName { get; set; }

		public IList<SearchDefaultValue> Defaults { get; set; }

		public string RelatedViewHeaderName { get; set; }

		public LinkRecordUid Link { get; set; }
	}
}
