/*
 * Reply listing CRM field to demographic mappings, with a Success flag and a field for the error
 * message text.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class LoadCrmFieldsDemographicsMappingsReply
    {
        #region Public properties
        public bool Success { get; set; }
        public string LyrisErrorMessage { get; set; }
        public IList<LyrisDemographicMapping> Mappings { get; set; }
        #endregion
    }
}
