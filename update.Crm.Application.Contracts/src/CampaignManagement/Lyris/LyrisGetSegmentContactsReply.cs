/*
 * Reply for reading segment contacts: a result value and the array of LyrisContact entries.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class LyrisGetSegmentContactsReply
    {
        #region Public properties
        public LyrisGetSegmentContactsResult Result { get; set; }
        public LyrisContact[] Contacts { get; set; }
        #endregion
    }
}
