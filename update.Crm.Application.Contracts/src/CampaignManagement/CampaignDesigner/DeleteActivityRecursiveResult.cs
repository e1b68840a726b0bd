/*
 * Reply to a recursive activity delete, holding the Uid of the affected campaign.
 */
namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class DeleteActivityRecursiveResult
    {
        #region Properties
        public RecordUid CampaignAffectedUid { get; set; }
        #endregion
    }
}
