/*
 * Calendar item extended with a root ticket uid, parent uids and sort values.
 */
namespace update.Crm.Contracts.Services
{
    public class ResourceUtilizationItem : CalendarItem
    {
        public RecordUid RootTicketUid { get; set; }
        public RecordUid[] ParentUids { get; set; }
        public string[] SortValues { get; set; }
    }
}
