using update.Crm.Contracts.Services;

namespace update.Crm.Contracts.CampaignManagement
{
    /// <summary>
    /// Container class for a MarketingActivity (which contains ActiveResponses), Target group and Campaign (ActivityPlanner in native data model)
    /// </summary>
    public class QuickCampaign
    {
        /// <summary>
        /// MailMergeResults is created in advance so that it is never null on a new instance.
        /// </summary>
        public QuickCampaign ()
        {
            MailMergeResults = new MailMergeResults();
        }
        public MailMergeResults MailMergeResults { get; set; }
        public MailMergeDocumentOptions Options { get; set; }
        public RecordUid CampaignRecordUid { get; set; }
        public RecordUid ActivityRecordUid { get; set; }
        public string DocumentName { get; set; }
    }
}
