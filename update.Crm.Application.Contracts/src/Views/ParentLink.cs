/*
 * Holds a record uid, link id, table caption and an IsConfigured flag.
 */
using update.Crm.Contracts.Services;

namespace update.Crm.Contracts.Views
{
    public class ParentLink
    {
        public ParentLink()
        {
            // A new instance starts at -1 rather than the int default of 0.
            LinkId = -1;
        }

        public RecordUid Uid { get; set; }
        public int LinkId { get; set; }
        public TableCaptionResultItem TableCaption { get; set; }
        public bool IsConfigured { get; set; }
    }
}
