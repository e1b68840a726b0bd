/*
 * Field panel tied to a record through its uid, link id and links; LinkId starts at -1 until a
 * caller sets it.
 */
using update.Crm.Contracts;
using update.Mobile.Models.Catalogs;

namespace update.Mobile.Models.Expand
{
    using System.Collections.Generic;

    public class ExpandLinkedFieldPanel : ExpandFieldPanel
    {
        public ExpandLinkedFieldPanel()
        {
            LinkId = -1;
        }

        public int LinkId { get; set; }
        public RecordUid Uid { get; set; }
        public IList<LinkRecordUid> Links { get; set; }
    }
}
