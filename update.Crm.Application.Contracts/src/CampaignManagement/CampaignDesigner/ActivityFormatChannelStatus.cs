/*
 * Splits channel statuses into two sequences: fixed channels, which add nothing to the base
 * status, and variable channels, which also carry an integer Order.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class ActivityFormatChannelStatus
    {
        #region Public properties
        public virtual IEnumerable<ActivityFormatFixedChannelStatus> FixedChannels { get; set; }
        public virtual IEnumerable<ActivityFormatVarChannelStatus> VarChannels { get; set; }
        #endregion
    }
}
