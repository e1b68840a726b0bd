/*
 * One demographic entry of a LyrisContact: the demographic's id and its value as a string.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class LyrisDemographicValue
    {
        #region Public properties
        public string DemographicId { get; set; } // actually called "element_id" in Lyris
        public string Value { get; set; }
        #endregion
    }
}
