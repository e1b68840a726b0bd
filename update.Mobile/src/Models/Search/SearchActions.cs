/*
 * Groups search action items under a title and the values used to format that title.
 */
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Mobile.Configuration;

namespace update.Mobile.Models.Search
{
    public class SearchActions
    {
        public string Title { get; set; }
        public string[] TitleFormatValues { get; set; }
        public IList<ActionItem> Items { get; set; }
    }
}
