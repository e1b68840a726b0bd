/*
 * Reply to a documentation save: the format name that was used and the save result.
 */
namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class SaveDocumentationReply
    {
        #region Public properties

        public string FormatName { get; set; }

        public SaveDocumentationResult  Result { get; set; }
        #endregion
    }
}
