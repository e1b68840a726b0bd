/*
 * Extends LyrisDemographic with the data needed to create one: the allowed types, a nullable
 * default type, the mapping, and the mailing list's name and URL.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class LyrisNewDemographicInfo : LyrisDemographic
    {
        public virtual IList<LyrisDemographicType> AllowedTypes { get; set; }
        public LyrisDemographicType? DefaultType { get; set; }
        public LyrisDemographicMapping Mapping { get; set; }
        public string MailingListName { get; set; }
        public string MailingListUrl { get; set; }
    }
}
