/*
 * One block of search results: header, header action, info area, record list and a flag to hide
 * the block when empty.
 */
using update.Crm.Contracts;

namespace update.Mobile.Models.Search
{
    public class SearchResult
    {
        public Header Header { get; set; }
        public UrlAction HeaderAction { get; set; }
        public string InfoAreaId { get; set; }
        public RecordList Records { get; set; }
        public bool HideIfEmpty { get; set; }
    }
}
