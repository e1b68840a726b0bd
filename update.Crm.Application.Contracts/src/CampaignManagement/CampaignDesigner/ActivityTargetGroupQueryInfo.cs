/*
 * Target group query details for one activity: whether it has a query, the query's name, quick or
 * private kind and URI, and whether a target group can be created.
 */
namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class ActivityTargetGroupQueryInfo
    {
        #region Properties
        public RecordUid ActivityUid { get; set; }
        public bool HasQuery { get; set; }
        public string QueryName { get; set; }
        public bool IsQuickQuery { get; set; }
        public bool IsPrivate { get; set; }
        public string QueryUri { get; set; }
        public bool TargetGroupCanBeCreated { get; set; }
        #endregion
    }
}
