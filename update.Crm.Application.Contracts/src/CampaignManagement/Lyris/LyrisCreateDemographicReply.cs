/*
 * Extends LyrisOperationBaseReply with the id and the name of the created demographic.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class LyrisCreateDemographicReply : LyrisOperationBaseReply
    {
        #region Public properties
        public string DemographicId { get; set; }
        public string DemographicName { get; set; }
        #endregion
    }
}
