/*
 * Holds selected values keyed by name, together with a list of link record uids.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;

namespace update.Mobile.Models.Search
{
    public class SearchSelection
    {
        public IDictionary<string, object> Values { get; set; }
        public IList<LinkRecordUid> Links { get; set; }
    }
}
