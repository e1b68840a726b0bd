/*
 * Response selection state for one activity: its record Uid, display text and response catalog
 * code, plus a ResponseUsage entry for each response.
 */
namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class ActivityResponsesState
    {
        #region Properties

        public RecordUid ActivityRecordUid { get; set; }
        public ResponseUsage[] ResponseUsages { get; set; }
        public string ActivityDisplayText { get; set; }
        public int ActivityResponseCatalogCode { get; set; }
        #endregion
    }
}
