/*
 * Details section of an expand page: the linked records, an ordered list of panels of any
 * IExpandPanel kind, and whether an overview exists.
 */
namespace update.Mobile.Models.Expand
{
    using System.Collections.Generic;

    using update.Crm.Contracts;

    public class ExpandDetails
    {
        public IList<LinkRecordUid> Links { get; set; }
        public IList<IExpandPanel> Panels { get; set; }
        public bool HasOverview { get; set; }
    }
}
