/*
 * One contact: its e-mail address, its demographic values as LyrisDemographicValue items, and a
 * Trashed flag.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class LyrisContact
    {
        #region Public properties
        public string Email { get; set; }
        public IList<LyrisDemographicValue> DemographicValues { get; set; }
        public bool Trashed { get; set; }
        #endregion
    }
}
