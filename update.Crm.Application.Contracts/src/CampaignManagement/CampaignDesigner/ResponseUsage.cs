/*
 * One response entry in ActivityResponsesState: the response and display texts, the catalog Code,
 * and Selected and IsLocked flags.
 */
namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class ResponseUsage
    {
        #region Properties
        public string ResponseText { get; set; }
        public string DisplayText { get; set; }
        public bool Selected { get; set; }
        public int Code { get; set; }
        public bool IsLocked { get; set; }
        #endregion
    }
}
