/*
 * Holds the mandatory XPath strings defined for a format.
 */
namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class FormatMandatoryXPathsDefinition
    {
        #region Public properties
        public string[] Paths { get; set; }
        #endregion
    }
}
