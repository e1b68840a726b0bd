/*
 * Selector result for a record: Type is always record, Key is a link record uid, and Fields holds
 * values by name.
 */
using System.Collections.Generic;
using update.Crm.Contracts;

namespace update.Mobile.Models.Search
{
    public class SearchSelectorResult : SelectorResult<LinkRecordUid>
    {
        public override string Type { get { return "record"; } }

        public IDictionary<string, object> Fields { get; set; }
    }
}
