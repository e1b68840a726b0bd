/*
 * Holds one page of calendar records, with whether more records exist and how many rows were
 * skipped before this page.
 */
namespace update.Mobile.Services.DataContracts
{
    using System.Collections.Generic;

    using update.Mobile.Models;

    public class CalendarItemList<T> where T : RecordListItem
    {
        public IList<T> Items { get; set; }

        public bool MoreItemsExist { get; set; }

        public int SkippedRows { get; set; }
    }
}
